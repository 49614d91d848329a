/// <summary>
/// What an item on the road is, which decides how the runner meets it.
/// </summary>
public enum EItemType
{
    Prop,
    Obstacle,
    Monster,
}
