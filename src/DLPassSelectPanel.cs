/// <summary>
/// The map of passes (UIPassItem buttons) that the pass info goes back to.
/// </summary>
public class DLPassSelectPanel : UIBoxBase
{
}
