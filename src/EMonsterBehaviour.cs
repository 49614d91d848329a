/// <summary>
/// The logic a monster runs: taunt in place, run at the role, or run and drop an item.
/// </summary>
public enum EMonsterBehaviour
{
    Stand,
    RunAway,
    DropObstacle,
}
