/// <summary>
/// The widget a RenderIdleUnit shows its models in.
/// </summary>
public class UIRawImage : UIElement
{
}
