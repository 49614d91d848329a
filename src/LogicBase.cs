/// <summary>
/// Base of a logic that an owner initialises, switches on and off and updates.
/// </summary>
public abstract class LogicBase
{
    /// <summary>
    /// Each public method only forwards to its protected hook. The base keeps no state and checks
    /// no call order, so these methods may run in any order and any number of times.
    /// </summary>
    public void Init()
    {
        OnLogicInit();
    }

    public void Update(float deltaTime)
    {
        OnLogicUpdate(deltaTime);
    }

    public void LateUpdate(float deltaTime)
    {
        OnLogicLateUpdate(deltaTime);
    }

    public void Active()
    {
        OnActive();
    }

    public void Deactive()
    {
        OnDeactive();
    }

    public void Destroy()
    {
        OnDestroy();
    }

    /// <summary>
    /// Every hook is empty by default, so a subclass overrides only the steps it uses.
    /// </summary>
    protected virtual void OnLogicInit()
    {
    }

    protected virtual void OnLogicUpdate(float deltaTime)
    {
    }

    protected virtual void OnLogicLateUpdate(float deltaTime)
    {
    }

    protected virtual void OnActive()
    {
    }

    protected virtual void OnDeactive()
    {
    }

    protected virtual void OnDestroy()
    {
    }
}
