using System.Collections.Generic;
using LitJson;

/// <summary>
/// Reads the skin material list from JSON; GetData looks a material up by id.
/// </summary>
public class MaterialCfgReader : CfgCollector
{
    private const string CONFIG_PATH = "Data/Json/Material/Material.json";

    private List<MaterialCfgUnit> mList = new List<MaterialCfgUnit>();

    /// <summary>
    /// On a failed load an error is logged and the previous list is kept.
    /// </summary>
    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        ResTextAsset res = ObjectLoader.LoadTextAsset(CONFIG_PATH);
        if (res == null)
        {
            Logger.Error("Material Load Failed!!!! path=" + CONFIG_PATH);
            return;
        }

        mList = JsonMapper.ToObject<List<MaterialCfgUnit>>(res.pText.text);
        res.Destroy();
    }

    protected override void InternalClearCfg()
    {
        base.InternalClearCfg();
        mList.Clear();
    }

    /// <summary>
    /// First entry with the id, or null.
    /// </summary>
    public MaterialCfgUnit GetData(int id)
    {
        for (int i = 0; i < mList.Count; i++)
        {
            if (mList[i].pId == id)
            {
                return mList[i];
            }
        }
        return null;
    }
}
