/// <summary>
/// One first-day activity.
/// </summary>
public class FirstActivityData : ConfigDataT<FirstActivityData>
{
    public static readonly string fileName = "Data/XML/FirstActivityData";
    public int id { get; set; }
    public int ActivityTimeID { get; set; }
}
