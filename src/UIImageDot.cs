/// <summary>
/// A small marker image.
/// </summary>
public class UIImageDot : UIImage
{
}
