/// <summary>
/// One boss stand entry of the boss logic JSON, found by id.
/// </summary>
public class BL_StandData
{
    public int id;
}
