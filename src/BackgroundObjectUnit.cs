using UnityEngine;

/// <summary>
/// One copy of a background group: its root transform and the bounds of the pieces under it.
/// </summary>
public class BackgroundObjectUnit
{
    private Transform mBackgroundTrans;
    public Transform pBackgroundTrans
    {
        get { return mBackgroundTrans; }
        set { mBackgroundTrans = value; }
    }

    /// <summary>
    /// Centre is relative to the root's position, so a moved copy only adds its new position.
    /// </summary>
    private Bounds mBackgroundBounds;
    public Bounds pBackgroundBounds
    {
        get { return mBackgroundBounds; }
        set { mBackgroundBounds = value; }
    }

    /// <summary>
    /// Encloses the colliders of every piece under the root; no pieces give empty bounds.
    /// </summary>
    public void RecalculateBounds()
    {
        Bounds bounds = new Bounds();
        Collider[] colliders = mBackgroundTrans.GetComponentsInChildren<Collider>();
        for (int i = 0; i < colliders.Length; i++)
        {
            if (i == 0)
            {
                bounds = colliders[i].bounds;
            }
            else
            {
                bounds.Encapsulate(colliders[i].bounds);
            }
        }
        if (colliders.Length > 0)
        {
            bounds.center -= mBackgroundTrans.position;
        }
        mBackgroundBounds = bounds;
    }

    /// <summary>
    /// Destroys the root made for this copy.
    /// </summary>
    public void Destroy()
    {
        if (mBackgroundTrans != null)
        {
            GameObject.Destroy(mBackgroundTrans.gameObject);
        }
        mBackgroundTrans = null;
    }
}
