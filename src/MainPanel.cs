/// <summary>
/// The main menu page.
/// </summary>
public class MainPanel : UIBoxBase
{
}
