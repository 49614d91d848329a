/// <summary>
/// The page shown when a run is lost; an offer closing leaves the run paused while it shows.
/// </summary>
public class DLFailurePanel : UIBoxBase
{
}
