/// <summary>
/// One environment: its name and the scenery group id of its background row.
/// </summary>
public class EnvironmentBackgroundCfgUnit
{
    public string pName { get; set; }
    public string pBackgroundId { get; set; }
}
