/// <summary>
/// The gift page shown during a run; the reward popup leaves the run paused while it shows.
/// </summary>
public class DLGiftPanel : UIBoxBase
{
}
