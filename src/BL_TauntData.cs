/// <summary>
/// One boss taunt entry of the boss logic JSON, found by id.
/// </summary>
public class BL_TauntData
{
    public int id;
}
