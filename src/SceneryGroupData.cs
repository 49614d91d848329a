/*
 * The first use of Instance loads the CSV through InitData, and OnInitData turns each row into a
 * list of pieces kept by group id. Content is split on '|' into pieces, each piece on '^' into id,
 * position, rotation and an optional scale, and each of those on '*' into numbers. GetContentList
 * then only reads this map.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenery groups of the background rows. Content holds the pieces as RoadGroupData's does,
/// "id^x*y*z^x*y*z*w", with an optional fourth part for the scale, "^x*y*z".
/// </summary>
public class SceneryGroupData : IData
{
    private const string CONFIG_PATH = "Data/Config/Level/SceneryGroupConfig/SceneryGroupConfig.csv";

    private static System.Object mLock = new System.Object();
    private static SceneryGroupData mInstance = null;
    private Dictionary<int, List<ItemContentStru>> mDictContent = new Dictionary<int, List<ItemContentStru>>();

    public static SceneryGroupData Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new SceneryGroupData();
                }
                return mInstance;
            }
        }
    }

    private SceneryGroupData()
    {
        InitData(CONFIG_PATH);
    }

    protected override void OnInitData()
    {
        base.OnInitData();
        // Cleared so that ids missing from a later load do not keep their old pieces.
        mDictContent.Clear();
        for (int i = 0; i < IDList.Count; i++)
        {
            List<ItemContentStru> listContent = new List<ItemContentStru>();
            foreach (string entry in GetProperty("Content", IDList[i]).Split('|'))
            {
                string[] parts = entry.Split('^');
                ItemContentStru stru = new ItemContentStru();
                stru.prefabName = parts[0];
                // The id text is kept both as the prefab name and as a number; an id that is not
                // an integer makes int.Parse throw and stops the load.
                stru.id = int.Parse(parts[0]);
                float[] pos = ParseFloats(parts[1]);
                stru.pos = new Vector3(pos[0], pos[1], pos[2]);
                float[] rot = ParseFloats(parts[2]);
                // The four numbers go straight into x, y, z and w with no normalising, so 0*0*0*1
                // means no rotation.
                stru.rotate = new Quaternion(rot[0], rot[1], rot[2], rot[3]);
                // Without a fourth part, scale is left as ItemContentStru gives it.
                if (parts.Length > 3)
                {
                    float[] scale = ParseFloats(parts[3]);
                    stru.scale = new Vector3(scale[0], scale[1], scale[2]);
                }
                listContent.Add(stru);
            }
            mDictContent[IDList[i]] = listContent;
        }
    }

    private static float[] ParseFloats(string text)
    {
        // The invariant culture reads "1.5" as one and a half whatever the device locale; a part
        // with too few numbers makes the indexing in OnInitData throw.
        return System.Array.ConvertAll(text.Split('*'), s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// The pieces of the group, or null for an unknown id.
    /// </summary>
    public List<ItemContentStru> GetContentList(int id)
    {
        List<ItemContentStru> list;
        mDictContent.TryGetValue(id, out list);
        // The stored list itself is returned, not a copy, so a caller that changes it changes the
        // group for every later caller.
        return list;
    }
}
