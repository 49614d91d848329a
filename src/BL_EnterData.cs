/// <summary>
/// One boss enter entry of the boss logic JSON, found by id.
/// </summary>
public class BL_EnterData
{
    public int id;
}
