/// <summary>
/// Guide step 16: points at the start button of the fourth pass; closes guide group 4.
/// </summary>
public class GuidStep16Start4thPass : DLGuideManager.Step
{
    public GuidStep16Start4thPass(UIButton target) : base(target)
    {
    }

    public override int pStepID
    {
        get { return 16; }
    }

    public override int pGroup
    {
        get { return 4; }
    }
}
