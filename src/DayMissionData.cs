/// <summary>
/// One daily mission.
/// </summary>
public class DayMissionData : ConfigDataT<DayMissionData>
{
    public static readonly string fileName = "Data/XML/MissionDayData";
    public int id { get; set; }
}
