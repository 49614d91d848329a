/// <summary>
/// One endless task: its kind, the count it needs (parameter), its reward and how the tower
/// shows it.
/// </summary>
public class MissionNoEndData : ConfigDataT<MissionNoEndData>
{
    public static readonly string fileName = "Data/XML/MissionNoEndData";
    public int id { get; set; }
    public EnumDataDef.EndlessTaskType type { get; set; }
    public string missionIcon { get; set; }
    public int order { get; set; }
    public int parameter { get; set; }
    public int rewardType { get; set; }
    public int rewardValue { get; set; }
    public string missionContent { get; set; }
}
