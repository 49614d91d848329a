using System.Collections.Generic;

/// <summary>
/// One role row, keyed by base id (x101) and level ids after it: lock flag, gravity, level cap,
/// the levels that unlock skills 1, 2, ... and the model shown beside it.
/// </summary>
public class RoleData : ConfigDataT<RoleData>
{
    public static readonly string fileName = "Data/XML/RoleData";
    public int id { get; set; }
    public bool unLock { get; set; }
    public float gravity { get; set; }
    public int maxGrde { get; set; }
    public List<int> skillLockGrade { get; set; }
    public int changerId { get; set; }
}
