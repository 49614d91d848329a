using System.Collections.Generic;

/// <summary>
/// One pet: lock flag, starting grade and the exp each grade needs.
/// </summary>
public class PetData : ConfigDataT<PetData>
{
    public static readonly string fileName = "Data/XML/PetData";
    public int id { get; set; }
    public bool unlock { get; set; }
    public int grade { get; set; }
    public List<int> exp { get; set; }
}
