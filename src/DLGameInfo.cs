/// <summary>
/// The run events a prop detail shows: HP gained, HP lost, a star taken.
/// </summary>
public enum DLGameInfo
{
    HP_Add,
    HP_S,
    PropStar,
}
