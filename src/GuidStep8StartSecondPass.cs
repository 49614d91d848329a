/// <summary>
/// Guide step 8: points at the start button of the second pass; closes guide group 2.
/// </summary>
public class GuidStep8StartSecondPass : DLGuideManager.Step
{
    public GuidStep8StartSecondPass(UIButton target) : base(target)
    {
    }

    public override int pStepID
    {
        get { return 8; }
    }

    public override int pGroup
    {
        get { return 2; }
    }
}
