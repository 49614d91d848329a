/// <summary>
/// Base of a game object that is not a MonoBehaviour; its owner initialises and updates it.
/// </summary>
public abstract class ObjectBase
{
    public void Init()
    {
        OnInit();
    }

    public void Update(float deltaTime)
    {
        OnUpdate(deltaTime);
    }

    public void FixedUpdate(float deltaTime)
    {
        OnFixedUpdate(deltaTime);
    }

    public void LateUpdate(float deltaTime)
    {
        OnLateUpdate(deltaTime);
    }

    public void Destroy()
    {
        OnDestroy();
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnUpdate(float deltaTime)
    {
    }

    protected virtual void OnFixedUpdate(float deltaTime)
    {
    }

    protected virtual void OnLateUpdate(float deltaTime)
    {
    }

    protected virtual void OnDestroy()
    {
    }
}
