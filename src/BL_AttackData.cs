/// <summary>
/// One boss attack entry of the boss logic JSON, found by id.
/// </summary>
public class BL_AttackData
{
    public int id;
}
