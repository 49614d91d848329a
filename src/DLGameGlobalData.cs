using System.Xml.Linq;

/// <summary>
/// Global game values, read from the one &lt;Item .../&gt; of the XML resource at FILE_NAME (one
/// attribute a property, read as the config rows are). Reached as
/// SingletonNoMono&lt;DLGameGlobalData&gt;.Instance.
/// </summary>
public class DLGameGlobalData
{
    private const string FILE_NAME = "Data/XML/DLXML/DLGameGlobalData";

    public DLGameGlobalData()
    {
        ResTextAsset res = ObjectLoader.LoadTextAsset(FILE_NAME);
        if (res == null)
        {
            Logger.Error("DLGameGlobalData Load Failed!!!! path=" + FILE_NAME);
            return;
        }
        ConfigDataT<DLGameGlobalData>.ReadRow(this, XDocument.Parse(res.pText.text).Root.Element("Item"));
        res.Destroy();
    }

    // Starting counts of the kept props in the builds where BTOffice() is 1 or 2.
    public int BTowngold { get; set; }
    public int BTowndiamond { get; set; }
    public int BTownenergy { get; set; }
    public int BTownmagnet { get; set; }
    public int BTownshield { get; set; }
    public int BTownsprint { get; set; }
    public int BTownfreereborn { get; set; }
    /// <summary>
    /// How many eggs the egg activity drops, as text.
    /// </summary>
    public string eggDroptimes { get; set; }
    public int freeRebornTime { get; set; }
    public float getPropPanel_hideTime { get; set; }
    public float openRebornUITm { get; set; }
}
