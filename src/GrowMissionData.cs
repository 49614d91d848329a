/// <summary>
/// One growth mission.
/// </summary>
public class GrowMissionData : ConfigDataT<GrowMissionData>
{
    public static readonly string fileName = "Data/XML/MissionGrowData";
    public int id { get; set; }
}
