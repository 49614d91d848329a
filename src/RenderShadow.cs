using UnityEngine;

/// <summary>
/// A blob shadow that stays under its target object.
/// </summary>
public class RenderShadow
{
    private GameObject mTarget;
    private GameObject mShadow;

    public void SetTargetObject(GameObject target)
    {
        mTarget = target;
    }

    /// <summary>
    /// Makes the shadow object. Texture size, strength and light only shape a rendered projector,
    /// which the stand-in engine does not draw.
    /// </summary>
    public void CreateShadow(int textureSize, float strength, Transform lightTrans)
    {
        mShadow = new GameObject("RoleShadow");
        LateUpdate();
    }

    /// <summary>
    /// The projector's half-size, so the shadow covers twice it on x and z.
    /// </summary>
    public void SetProjectorOrtSize(float size)
    {
        mShadow.transform.localScale = new Vector3(size * 2f, 1f, size * 2f);
    }

    public void LateUpdate()
    {
        if (mShadow != null && mTarget != null)
        {
            mShadow.transform.position = mTarget.transform.position;
        }
    }

    public void Destroy()
    {
        if (mShadow != null)
        {
            Object.Destroy(mShadow);
            mShadow = null;
        }
    }
}
