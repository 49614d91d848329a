using UnityEngine;

/// <summary>
/// One playing effect: its object, named after the effect id.
/// </summary>
public class EffectItem
{
    private GameObject mEffectObject;
    public GameObject pEffectObject
    {
        get
        {
            return mEffectObject;
        }
    }

    public EffectItem(GameObject effectObject)
    {
        mEffectObject = effectObject;
    }
}
