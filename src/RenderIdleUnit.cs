using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A stage, away from the game scene, whose role and pet models a page shows in its raw image;
/// built on a page's show and released on its hide.
/// </summary>
public class RenderIdleUnit
{
    private const string IDLE_PATH = "Prefabs/UI/Idle/";
    private static readonly Vector3 STAGE_POS = new Vector3(0, -1000, 0);

    private GameObject mStage;
    private List<GameObject> mIdles = new List<GameObject>();

    public RenderIdleUnit(UIRawImage rawImage)
    {
        mStage = new GameObject("RenderIdleUnit_" + rawImage.name);
        mStage.transform.position = STAGE_POS;
    }

    /// <summary>
    /// Takes every model off the stage and sets the height the next ones stand at.
    /// </summary>
    public void ClearIdles(float height)
    {
        for (int i = 0; i < mIdles.Count; i++)
        {
            Object.Destroy(mIdles[i]);
        }
        mIdles.Clear();
        mStage.transform.position = STAGE_POS + Vector3.up * height;
    }

    /// <summary>
    /// Puts the model of role or pet id at pos on the stage and gives its Animator; null when
    /// there is no model for the id.
    /// </summary>
    public Animator AddIdle(int id, Vector3 pos)
    {
        GameObject prefab = Resources.Load<GameObject>(IDLE_PATH + id);
        if (prefab == null)
        {
            return null;
        }
        GameObject go = Object.Instantiate(prefab, mStage.transform);
        go.transform.localPosition = pos;
        mIdles.Add(go);
        return go.GetComponent<Animator>();
    }

    /// <summary>
    /// Destroys the stage with its models.
    /// </summary>
    public void ReleaseSourse()
    {
        Object.Destroy(mStage);
        mIdles.Clear();
    }
}
