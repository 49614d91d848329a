/// <summary>
/// String keys that name the animation states, with each value equal to its constant's name. Bed1
/// and Bed2 are the only keys without the FSM suffix, even though their state classes, Bed1FSM and
/// Bed2FSM, carry it.
/// </summary>
public class AnimationDef
{
    public const string AttackFSM = "AttackFSM";
    public const string BehitFSM = "BehitFSM";
    public const string DashFSM = "DashFSM";
    public const string FlyFSM = "FlyFSM";
    public const string FlyLeftFSM = "FlyLeftFSM";
    public const string FlyRightFSM = "FlyRightFSM";
    public const string Jump1FSM = "Jump1FSM";
    public const string LoseFSM = "LoseFSM";
    public const string RebornFSM = "RebornFSM";
    public const string RunFSM = "RunFSM";
    public const string WinFSM = "WinFSM";
    public const string DownFSM = "DownFSM";
    public const string TurnLeftFSM = "TurnLeftFSM";
    public const string TurnRightFSM = "TurnRightFSM";
    public const string ShowFSM = "ShowFSM";
    public const string HeadBackFSM = "HeadBackFSM";
    public const string HeadBack2FSM = "HeadBack2FSM";
    public const string Bed1 = "Bed1";
    public const string Bed2 = "Bed2";
    public const string SkillFSM = "SkillFSM";
}
