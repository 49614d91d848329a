using UnityEngine;

/// <summary>
/// Plays effects by id at a transform. An effect is an object named after its id (the stand-in
/// engine has no particle art): one that follows is a child of the transform, otherwise it is
/// placed at its position. A looped effect plays until StopEffect; another ends with the frame.
/// </summary>
public class EffectManager : MonoSingleton<EffectManager>
{
    public EffectItem PlayEffect(Transform target, string effectId, bool isLoop = false, bool isFollow = true, bool isUI = false)
    {
        GameObject go = new GameObject(effectId);
        if (isFollow)
        {
            go.transform.SetParent(target, false);
        }
        else
        {
            go.transform.position = target.position;
        }

        if (!isLoop)
        {
            Destroy(go);
        }
        return new EffectItem(go);
    }

    public void StopEffect(EffectItem item)
    {
        if (item != null && item.pEffectObject)
        {
            Destroy(item.pEffectObject);
        }
    }
}
