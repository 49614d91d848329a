using UnityEngine;

/// <summary>
/// A loaded prefab: pPrefab is the template to instantiate, until Destroy releases it.
/// </summary>
public class ResGameObject : ResObject
{
    private GameObject mPrefab;
    public GameObject pPrefab
    {
        get
        {
            return mPrefab;
        }
    }

    public ResGameObject(GameObject prefab)
    {
        mPrefab = prefab;
    }

    public override void Destroy()
    {
        base.Destroy();
        mPrefab = null;
    }
}
