using System.Collections.Generic;

/// <summary>
/// One shop or gift offer: what it grants (getItem, or the getItem of the row named by searchID),
/// what it costs and the art the panels show.
/// </summary>
public class Shopdata : ConfigDataT<Shopdata>
{
    public static readonly string fileName = "Data/XML/ShopData";
    public int id { get; set; }
    public int type { get; set; }
    public bool spill { get; set; }
    public Dictionary<int, int> getItem { get; set; }
    public int costItem { get; set; }
    public float costValue { get; set; }
    public int giftTitleId { get; set; }
    public string baseMapId { get; set; }
    public int artId { get; set; }
    public string adInfo { get; set; }
    public string costHintId { get; set; }
    public int searchID { get; set; }
}
