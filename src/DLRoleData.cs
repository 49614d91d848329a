using System.Collections.Generic;

/// <summary>
/// One role of the run: HP, score bonus, gravity, jump speed per jump count and sounds by key.
/// </summary>
public class DLRoleData : ConfigDataT<DLRoleData>
{
    public static readonly string fileName = "Data/XML/DLXML/DLRoleData";
    public int id { get; set; }
    public int maxHp { get; set; }
    public int AddPerScore { get; set; }
    public float gravity { get; set; }
    public Dictionary<int, float> jumpCountY { get; set; }
    public Dictionary<string, string> audio { get; set; }
}
