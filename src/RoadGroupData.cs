/*
 * Singleton that loads the road group CSV and turns each row's Content string into a list of
 * placed items. The first Instance access builds it and calls InitData, and RefreshData loads the
 * same file again. OnInitData clears mDictContent and rebuilds it, keyed by row ID, for
 * GetContentList.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RoadGroupData : IData
{
	private const string CONFIG_PATH = "Data/Config/Level/RoadGroupConfig/RoadGroupConfig.csv";

	private static RoadGroupData instance;
	private Dictionary<int, System.Collections.Generic.List<ItemContentStru>> mDictContent = new Dictionary<int, List<ItemContentStru>> ();

	private RoadGroupData ()
	{
		InitData (CONFIG_PATH);
	}

	public static RoadGroupData Instance {
		get {
			if (instance == null) {
				instance = new RoadGroupData ();
			}
			return instance;
		}
	}

	public void RefreshData ()
	{
		InitData (CONFIG_PATH);
	}

	public string GetContent (int Id)
	{
		return GetProperty ("Content", Id);
	}

	protected override void OnInitData ()
	{
		base.OnInitData ();
		mDictContent.Clear ();
		int key = 0;
		for (int i = 0; i < IDList.Count; i++) {
			key = IDList [i];
			string str = GetContent (key);
			if (string.IsNullOrEmpty (str)) {
				Logger.Error ("string null ID-" + key);
				continue;
			}
	
			List<ItemContentStru> listContent = new List<ItemContentStru> ();

			// Items are separated by '|' and each has the form prefab^x*y*z^qx*qy*qz*qw. For
			// example, "1001^1*0*2.5^0*0*0*1" gives id 1001 at (1,0,2.5) with identity rotation.
			// The prefab name must parse as an integer, and a missing field makes the indexing
			// throw.
			string[] strCotList = str.Split ('|');
			for (int j = 0; j < strCotList.Length; j++) {
				string[] strCot = strCotList [j].Split ('^');
				ItemContentStru stru = new ItemContentStru ();
				stru.prefabName = strCot [0];
				stru.id = int.Parse (stru.prefabName);

				string[] strPos = strCot [1].Split ('*');
				Vector3 pos = new Vector3 (float.Parse (strPos [0]), float.Parse (strPos [1]), float.Parse (strPos [2]));
				stru.pos = pos;

				string[] strRotate = strCot [2].Split ('*');
				Quaternion quart = new Quaternion (float.Parse (strRotate [0]), float.Parse (strRotate [1]),
					                   float.Parse (strRotate [2]), float.Parse (strRotate [3]));
				stru.rotate = quart;

				listContent.Add (stru);
				// The list is stored on its first item, and later items land in it through the
				// same reference. If an ID repeats, the first row's list is kept.
				if (!mDictContent.ContainsKey (key)) {
					mDictContent.Add (key, listContent);
				}
			}

		}
	}

	public List<ItemContentStru> GetContentList (int Id)
	{
		if (mDictContent.ContainsKey (Id)) {
			return mDictContent [Id];
		}

		// Null is also returned for rows whose Content was empty and was skipped above.
		return null;
	}

}
