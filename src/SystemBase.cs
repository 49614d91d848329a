/// <summary>
/// Base of the game's systems (managers that GameInterface initialises and drives every frame).
/// </summary>
public abstract class SystemBase
{
    /// <summary>
    /// Each public phase only forwards to its protected OnSystem hook, passing deltaTime through
    /// unchanged, so systems override the hooks while their driver calls these methods.
    /// </summary>
    public void Init()
    {
        OnSystemInit();
    }

    public void Update(float deltaTime)
    {
        OnSystemUpdate(deltaTime);
    }

    public void FixedUpdate(float deltaTime)
    {
        OnSystemFixedUpdate(deltaTime);
    }

    public void LateUpdate(float deltaTime)
    {
        OnSystemLateUpdate(deltaTime);
    }

    public void Destroy()
    {
        OnSystemDestroy();
    }

    /// <summary>
    /// The hooks are empty here, so a system overrides only the phases it needs.
    /// </summary>
    protected virtual void OnSystemInit()
    {
    }

    protected virtual void OnSystemUpdate(float deltaTime)
    {
    }

    protected virtual void OnSystemFixedUpdate(float deltaTime)
    {
    }

    protected virtual void OnSystemLateUpdate(float deltaTime)
    {
    }

    protected virtual void OnSystemDestroy()
    {
    }
}
