/// <summary>
/// Where a prop's detail is shown.
/// </summary>
public enum UseInScope
{
    UIScope,
}
