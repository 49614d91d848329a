/// <summary>
/// One animation state of a role: entered, run each frame, then left.
/// </summary>
public interface IFSM
{
    void Enter();

    void Execute();

    void Exit();

    string GetAnimationName();
}
