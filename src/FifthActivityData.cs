/// <summary>
/// One fifth-day activity.
/// </summary>
public class FifthActivityData : ConfigDataT<FifthActivityData>
{
    public static readonly string fileName = "Data/XML/FifthActivityData";
    public int id { get; set; }
    public int ActivityTimeID { get; set; }
}
