/// <summary>
/// One boss dead entry of the boss logic JSON, found by id.
/// </summary>
public class BL_DeadData
{
    public int id;
}
