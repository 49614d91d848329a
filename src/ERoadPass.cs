/// <summary>
/// How an obstacle is passed: jumped over, slid under, either, or not at all.
/// </summary>
public enum ERoadPass
{
    UpSide,
    DownSide,
    UpAndDownSide,
    NoPass,
}
