/// <summary>
/// Swipe directions.
/// </summary>
public enum EGestureType
{
    Left,
    Right,
    Up,
    Down,
}
