/// <summary>
/// Guides sent with the GuideCheck message.
/// </summary>
public enum EGuide
{
    EPutting,
}
