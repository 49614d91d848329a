/*
 * Scrolling background made of two tiles, each a group of pooled scenery pieces built from a
 * scenery-group id using the group data's positions, rotations and scales. CreateBackground builds
 * the tiles and lines them up along x with SortList. LateUpdate keeps them at a fixed z distance
 * from the main camera. Once the camera has moved far enough past the first tile, LateUpdate moves
 * it to the end of the list and lines them up again. Release returns the pieces to the
 * SpawnManager and destroys the tiles; Destroy also frees the held resource objects.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GameBackgroundControl
{
    private const string TAG = "Background";

    private const int MAX_BACKGROUND_COUNT = 2;

    /// <summary>
    /// Every scenery piece spawned for any tile, kept so Release can despawn them all.
    /// </summary>
    private List<Transform> mSceneryList = new List<Transform>();
    /// <summary>
    /// Width of a tile's bounds along x, overwritten by each tile made; LateUpdate's recycle test
    /// uses it.
    /// </summary>
    private float mWidthSize = 0;

    private List<ResObject> mResObjList = new List<ResObject>();

    /// <summary>
    /// Tiles in placement order; SortList leaves index 0 as the anchor the others follow.
    /// </summary>
    private List<BackgroundObjectUnit> mBackgroundList = new List<BackgroundObjectUnit>();

    public GameBackgroundControl()
    { }

    public void Init()
    { }

    public void Release()
    {
        for (int i=0;i<mSceneryList.Count;i++)
        {
            SpawnManager.Instance.DespawnScenery(mSceneryList[i]);
        }
        mSceneryList.Clear();

        for (int i = 0; i < mBackgroundList.Count; i++)
        {
            mBackgroundList[i].Destroy();
        }
        mBackgroundList.Clear();
    }

    public void Destroy()
    {
        Release();
        for (int i=0;i<mResObjList.Count;i++)
        {
            mResObjList[i].Destroy();
        }
        mResObjList.Clear();
    }

    /// <summary>
    /// An empty ID does nothing, and a non-numeric one makes int.Parse throw while building the
    /// first tile. Calling this again adds two more tiles to the list rather than replacing them.
    /// </summary>
    public void CreateBackground(string ID)
    {
        if(string.IsNullOrEmpty(ID))
        {
            return;
        }

        for (int i = 0; i < MAX_BACKGROUND_COUNT; i++)
        {
            Transform pTrans = GenerateSceneryGameObjectByID(ID);
            BackgroundObjectUnit unit = new BackgroundObjectUnit();
            unit.pBackgroundTrans = pTrans;

            Vector3 pos = unit.pBackgroundTrans.position;
            // Tiles start at z 15.4; LateUpdate then keeps that same 15.4 offset from the camera's
            // z.
            pos.z = 15.4f;
            unit.pBackgroundTrans.position = pos;

            unit.RecalculateBounds();
            mWidthSize = unit.pBackgroundBounds.size.x;
            mBackgroundList.Add(unit);
        }

        SortList();
    }

    public void LateUpdate(float deltaTime)
    {
        if (mBackgroundList.Count > 0)
        {
            Vector3 camPos = Camera.main.transform.position;
            for (int i = 0; i < mBackgroundList.Count; i++)
            {
                Vector3 pos = mBackgroundList[i].pBackgroundTrans.position;
                pos.z = camPos.z + 15.4f;
                mBackgroundList[i].pBackgroundTrans.position = pos;
            }

            // Casting to int drops the fraction. Example: width 20, first tile at x 0, camera at x
            // 31.5 gives pastEdge 11, which is above 10, so the first tile is recycled. A camera
            // at 30.5 gives 10 and nothing moves.
            int pastEdge = (int)(camPos.x - (mBackgroundList[0].pBackgroundTrans.position.x + mWidthSize));
            if (pastEdge > mWidthSize/2)
            {
                BackgroundObjectUnit unit = mBackgroundList[0];
                mBackgroundList.RemoveAt(0);
                // Bounds are recalculated before SortList places this tile after the new first
                // one.
                unit.RecalculateBounds();
                mBackgroundList.Add(unit);

                SortList();
            }
        }
    }

    private Transform GenerateSceneryGameObjectByID(string ID)
    {
        List<ItemContentStru> contentList = SceneryGroupData.Instance.GetContentList(int.Parse(ID));

        GameObject group = new GameObject();
        group.name = "Background:" + ID;

        for (int i = 0; i < contentList.Count; ++i)
        {
            ItemContentStru itemContent = contentList[i];

            // The new piece comes from the SpawnManager pool under the Background tag.
            Transform ts = SpawnManager.Instance.SpawnScenery(TAG, itemContent.id, 5);
            ts.parent = group.transform;
            ts.localPosition = contentList[i].pos;
            ts.localRotation = contentList[i].rotate;
            ts.localScale = contentList[i].scale;
            mSceneryList.Add(ts);

        }

        return group.transform;
    }

    private void SortList()
    {
        // Needs at least one tile, and the first tile stays where it is. prePos starts at the
        // first tile's x plus its half width, and each later tile adds another half width of the
        // first tile. For example, a first tile at x 0 with extents 10 puts the next tile at x 20.
        // Infinite extents count as 0.
        Vector3 prePos = mBackgroundList[0].pBackgroundTrans.position;
        float halfWidth = mBackgroundList[0].pBackgroundBounds.extents.x;
        prePos.x += Single.IsInfinity(halfWidth) ? 0 : halfWidth;
        for (int i = 1; i < mBackgroundList.Count;i++)
        {
            halfWidth = mBackgroundList[0].pBackgroundBounds.extents.x;
            prePos.x += Single.IsInfinity(halfWidth) ? 0 : halfWidth;
            mBackgroundList[i].pBackgroundTrans.position = prePos;

            Bounds bounds = mBackgroundList[i].pBackgroundBounds;
            // The stored bounds centre is shifted by prePos along with the moved transform.
            bounds.center = bounds.center + prePos;
            mBackgroundList[i].pBackgroundBounds = bounds; 
        }
    }
}
