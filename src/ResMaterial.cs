using UnityEngine;

/// <summary>
/// A loaded material, until Destroy releases it.
/// </summary>
public class ResMaterial : ResObject
{
    private Material mMaterial;
    public Material pMaterial
    {
        get
        {
            return mMaterial;
        }
    }

    public ResMaterial(Material material)
    {
        mMaterial = material;
    }

    public override void Destroy()
    {
        base.Destroy();
        mMaterial = null;
    }
}
