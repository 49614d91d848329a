/*
 * Swaps every MeshRenderer under this object, inactive ones included, to one material loaded from
 * a numeric config id, and can put the original materials back. Start records each renderer's
 * shared material by its position in the child search. ResetMaterial later walks the same search
 * and restores by position, so it needs Start to have run and the same renderers found in the same
 * order. Only one loaded material is held at a time, in resMat, and it is released when replaced,
 * reset or destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeSkinBehavior : MonoBehaviour
{
    /// <summary>
    /// Key is the renderer's index in GetComponentsInChildren(true) at Start; value is the shared
    /// material it had then.
    /// </summary>
    private Dictionary<int, Material> mDictMatOriginal;
    private bool mInit = false;
    /// <summary>
    /// The material currently applied by ChangeMaterial, or null when none is loaded.
    /// </summary>
    ResMaterial resMat;

	void Start ()
    {
        if (!mInit)
        {
            mDictMatOriginal = new Dictionary<int, Material>();
            GetAllMaterials();
            mInit = true;
        }
	}

    void OnDestroy()
    {
        if (resMat != null)
        {
            resMat.Destroy();
        }
        resMat = null;
    }

    void GetAllMaterials()
    {
        MeshRenderer[] meshArray = this.gameObject.GetComponentsInChildren<MeshRenderer>(true);
        if(meshArray!=null)
        {
            for(int i = 0;i<meshArray.Length;i++)
            {
                mDictMatOriginal.Add(i, meshArray[i].sharedMaterial);
            }
        }
    }

    /// <summary>
    /// The id must parse as an int, so null, empty or text like "12a" returns with nothing changed.
    /// An id whose config lookup gives null also leaves the materials as they are.
    /// </summary>
    public void ChangeMaterial(string materialId)
    {
        if(string.IsNullOrEmpty(materialId))
        {
            return;
        }

        int mid = 0;
        try
        {
            mid = int.Parse(materialId);
        }
        catch (System.Exception)
        {
            return;
        }

        MaterialCfgUnit unit = CfgCollectorManager.Instance.pMaterialCfgReader.GetData(mid);
        if (unit != null)
        {

            // The loaded material is released in ResetMaterial, OnDestroy or here by the next one.
            if (resMat != null)
            {
                resMat.Destroy();
            }
            resMat = ObjectLoader.LoadMaterial(unit.pResPath);

            MeshRenderer[] meshArray = this.gameObject.GetComponentsInChildren<MeshRenderer>(true);
            if (meshArray != null)
            {
                for (int i = 0; i < meshArray.Length; i++)
                {
                    // Assigning sharedMaterial makes every renderer use the one loaded material
                    // rather than a per-renderer instance.
                    meshArray[i].sharedMaterial = resMat.pMaterial;
                }
            }
        }
    }

    /// <summary>
    /// Restores each renderer from mDictMatOriginal by index, then releases the loaded material. A
    /// renderer index not recorded at Start makes the dictionary lookup throw KeyNotFoundException.
    /// </summary>
    public void ResetMaterial()
    {
        MeshRenderer[] meshArray = this.gameObject.GetComponentsInChildren<MeshRenderer>(true);
        if (meshArray != null)
        {
            for (int i = 0; i < meshArray.Length; i++)
            {
                meshArray[i].sharedMaterial = mDictMatOriginal[i];
            }
        }

        if (resMat != null)
        {
            resMat.Destroy();
        }
        resMat = null;
    }

}
