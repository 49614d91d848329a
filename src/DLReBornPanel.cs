/// <summary>
/// The page the role opens to offer a rebirth after it falls.
/// </summary>
public class DLReBornPanel : UIBoxBase
{
}
