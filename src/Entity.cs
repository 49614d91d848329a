/*
 * A component with an integer Id, whose Init, Execute and Exit hooks subclasses override.
 */
using UnityEngine;

public class Entity : MonoBehaviour 
{
    public int Id;

    public virtual void Init(int id)
    {
        Id = id;
    }

    /// <summary>
    /// Unlike Init(int), this overload leaves Id unchanged.
    /// </summary>
    public virtual void Init(int id, Transform parent)
    {
        
    }

    public virtual void Execute(float deltaTime)
    {

    }

    public virtual void Exit()
    {

    }
}
