using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The new-player guide: answers from the player's guide state (GuideGroup: group to finished
/// flag, FinishedGuides: finished step numbers) and runs one step at a time.
/// </summary>
public class DLGuideManager
{
    /// <summary>
    /// One guide step: it points at a button and is finished by that button's click.
    /// </summary>
    public abstract class Step
    {
        private UIButton mTarget;

        protected Step(UIButton target)
        {
            mTarget = target;
        }

        /// <summary>
        /// The number kept in FinishedGuides.
        /// </summary>
        public abstract int pStepID { get; }

        /// <summary>
        /// The guide group this step closes, -1 for none.
        /// </summary>
        public virtual int pGroup
        {
            get { return -1; }
        }

        public void Start()
        {
            mTarget.OnBindEventClick(OnTargetClick);
        }

        public void Stop()
        {
            mTarget.onClick -= OnTargetClick;
        }

        private void OnTargetClick(GameObject go)
        {
            Instance.FinishGuide(this);
        }
    }

    private Step mCurStep;

    private static System.Object mLock = new System.Object();
    private static DLGuideManager mInstance = null;
    public static DLGuideManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new DLGuideManager();
                }
                return mInstance;
            }
        }
    }

    /// <summary>
    /// The gesture a running gesture step waits for; others are dropped while IsInGestureGuide.
    /// </summary>
    public EGestureType GuideGesture { get; set; }
    public bool IsInGestureGuide { get; set; }

    public bool IsAllFinished()
    {
        foreach (KeyValuePair<int, int> group in DataCenter.Instance.PlayerData.GuideGroup)
        {
            if (group.Value == 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Whether guide group 1, the first section (the first pass up to its battle), is done.
    /// </summary>
    public bool SectionOneFinish()
    {
        return DataCenter.Instance.PlayerData.GuideGroup[1] != 0;
    }

    /// <summary>
    /// Runs step in place of the one running.
    /// </summary>
    public void StartGuide(Step step)
    {
        if (mCurStep != null)
        {
            mCurStep.Stop();
        }
        mCurStep = step;
        step.Start();
    }

    /// <summary>
    /// Records the step (and its group) as finished in the player's data, which saves it.
    /// </summary>
    private void FinishGuide(Step step)
    {
        step.Stop();
        mCurStep = null;
        PlayerData player = DataCenter.Instance.PlayerData;
        player.FinishedGuides.Add(step.pStepID);
        if (step.pGroup >= 0)
        {
            player.GuideGroup[step.pGroup] = 1;
        }
        DataCenter.Instance.PlayerData = player;
    }
}
