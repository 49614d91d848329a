/*
 * Plain record for one shop entry: settable properties hold ids, a cost item and amount, an
 * int-to-int item map and an int list.
 */
using System.Collections.Generic;

/// <summary>
/// Passes its own type to ConfigDataT as the type argument.
/// </summary>
public class DLShopData : ConfigDataT<DLShopData>
{
    //XML基础路径
    public static readonly string fileName = "Data/XML/DLXML/DLShopData";
    public int id { get; set; }
    public int type { get; set; }
    public bool spill { get; set; }
    public Dictionary<int, int> getItem { get; set; }
    public int costItem { get; set; }
    public int costValue { get; set; }
    public string baseMapId { get; set; }
    public string costHintId { get; set; }
    public string artId { get; set; }
    public List<int> showGetItem { get; set; }
    public int giftid { get; set; }
}
