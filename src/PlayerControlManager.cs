/*
 * Each system update watches the left mouse button. A press records where it began, and the
 * release compares the end point with it. A move below MIN_SWIPE on both axes is dropped; any
 * other becomes one direction and goes to the listeners in the order they registered. The press
 * lives between frames in mIsPressed and mPressPos.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns a left-button swipe (down, move, up) into a gesture along its larger axis and sends it to
/// every registered IGesture.
/// </summary>
public class PlayerControlManager : SystemBase
{
    // Shorter moves, in screen pixels, are clicks rather than swipes.
    private const float MIN_SWIPE = 20f;

    private List<IGesture> mGestureList = new List<IGesture>();
    /// <summary>
    /// Set only by a press seen here, so a release whose press this system never saw sends nothing.
    /// </summary>
    private bool mIsPressed;
    private Vector3 mPressPos;

    private static System.Object mLock = new System.Object();
    private static PlayerControlManager mInstance = null;
    public static PlayerControlManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new PlayerControlManager();
                }

                return mInstance;
            }
        }
    }

    public void RegisterNotify(IGesture gesture)
    {
        if (!mGestureList.Contains(gesture))
        {
            mGestureList.Add(gesture);
        }
    }

    public void UnRegisterNotify(IGesture gesture)
    {
        mGestureList.Remove(gesture);
    }

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);
        if (Input.GetMouseButtonDown(0))
        {
            mIsPressed = true;
            mPressPos = Input.mousePosition;
        }
        if (mIsPressed && Input.GetMouseButtonUp(0))
        {
            mIsPressed = false;
            Vector3 move = Input.mousePosition - mPressPos;
            // Example: a move of (15, -12) has 15 pixels on its larger axis, below 20, so it
            // counts as a click and no gesture is sent.
            if (Mathf.Max(Mathf.Abs(move.x), Mathf.Abs(move.y)) < MIN_SWIPE)
            {
                return;
            }
            EGestureType gesture;
            // A tie, such as (30, 30), takes the vertical branch and gives Up.
            if (Mathf.Abs(move.x) > Mathf.Abs(move.y))
            {
                gesture = move.x > 0 ? EGestureType.Right : EGestureType.Left;
            }
            else
            {
                gesture = move.y > 0 ? EGestureType.Up : EGestureType.Down;
            }
            // A copy is walked so a listener may register or unregister while being told.
            foreach (IGesture g in mGestureList.ToArray())
            {
                g.onDoGesture(gesture);
            }
        }
    }
}
