using System.Collections.Generic;
using LitJson;

/// <summary>
/// Reads the environment list from JSON; GetData looks an environment up by name.
/// </summary>
public class EnvironmentBackgroundCfgReader : CfgCollector
{
    private const string CONFIG_PATH = "Data/Json/Environment/EnvironmentBackground.json";

    private List<EnvironmentBackgroundCfgUnit> mList = new List<EnvironmentBackgroundCfgUnit>();

    /// <summary>
    /// On a failed load an error is logged and the previous list is kept.
    /// </summary>
    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        ResTextAsset res = ObjectLoader.LoadTextAsset(CONFIG_PATH);
        if (res == null)
        {
            Logger.Error("EnvironmentBackground Load Failed!!!! path=" + CONFIG_PATH);
            return;
        }

        mList = JsonMapper.ToObject<List<EnvironmentBackgroundCfgUnit>>(res.pText.text);
        res.Destroy();
    }

    protected override void InternalClearCfg()
    {
        base.InternalClearCfg();
        mList.Clear();
    }

    /// <summary>
    /// First entry with the name, or null.
    /// </summary>
    public EnvironmentBackgroundCfgUnit GetData(string name)
    {
        for (int i = 0; i < mList.Count; i++)
        {
            if (mList[i].pName == name)
            {
                return mList[i];
            }
        }
        return null;
    }
}
