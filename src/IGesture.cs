/// <summary>
/// Receives the swipes that PlayerControlManager recognises.
/// </summary>
public interface IGesture
{
    void onDoGesture(EGestureType gesture);
}
