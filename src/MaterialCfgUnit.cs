/// <summary>
/// One skin material: its id and the resource path it loads from.
/// </summary>
public class MaterialCfgUnit
{
    public int pId { get; set; }
    public string pResPath { get; set; }
}
