/// <summary>
/// Guide step 10: points at the daily sign button.
/// </summary>
public class GuidStep10SignDaily : DLGuideManager.Step
{
    public GuidStep10SignDaily(UIButtonDot2 target) : base(target)
    {
    }

    public override int pStepID
    {
        get { return 10; }
    }
}
