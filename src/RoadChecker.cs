/*
 * Tracks the player's lane as an index from -1 to 1. The half size is 1 in every game state.
 */
using UnityEngine;

public class RoadChecker
{
    private int mCurrentIndex;

    private int mHalfRoadSize;

    public RoadChecker()
    {
        mHalfRoadSize = GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSGame ? 1 : 1;
    }

    public int pCurrentIndex
    {
        get { return mCurrentIndex; }
        set { mCurrentIndex = value; }
    }

    public void ChangeSide(int side)
    {
        // Stepping past an edge clamps the index, so 1 + 1 stays 1.
        mCurrentIndex = Mathf.Clamp(mCurrentIndex + side, -mHalfRoadSize, mHalfRoadSize);
    }

    public void ResetRoadPos(Vector3 pos)
    {
        // Lanes are 5 units apart on x, so x = 4.9 rounds to 1. This result is not clamped.
        mCurrentIndex = Mathf.RoundToInt(pos.x / 5f);
        Logger.Warning("Reset road index = " + mCurrentIndex);
    }
}
