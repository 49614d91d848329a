/// <summary>
/// One prop: the score it gives, how long its effect lasts, and its type ("1" for props the
/// player keeps).
/// </summary>
public class DLPropData : ConfigDataT<DLPropData>
{
    public static readonly string fileName = "Data/XML/DLXML/DLPropData";
    public int id { get; set; }
    public string type { get; set; }
    public int getScore { get; set; }
    public float basisTime { get; set; }
}
