/// <summary>
/// One activity of the DL2 activity table.
/// </summary>
public class DL2ActivityData : ConfigDataT<DL2ActivityData>
{
    public static readonly string fileName = "Data/XML/DLXML/DL2ActivityData";
    public int id { get; set; }
}
