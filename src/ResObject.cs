/// <summary>
/// A resource handed out by ObjectLoader; Destroy releases the handle.
/// </summary>
public class ResObject
{
    public virtual void Destroy()
    {
    }
}
