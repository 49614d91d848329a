/*
 * Shows a reward popup that lists item and count pairs, pausing normal-game time while open and
 * resuming it on close. SetStateData sets the title sprite and builds one row per reward entry,
 * and OnShow arms an optional auto-hide timer and starts a particle effect. Update drives both the
 * effect and the timer by real elapsed time. Closing, whether by timer or by the confirm button,
 * clears the rows, stops the effect, may resume play and pending gifts, and runs the stored
 * completion action.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class DLGetPropPanel : UIBoxBase
{
    public UIButton BtnSure;
    private Transform tfContext;
    
    public Transform TfEffect;
    public int TfEffectID;

    private GetPropContextInfo mGetPropContextInfo;
    public Timer panelHideTimer;
    /// <summary>
    /// OnShow reads this global value again on every show, so this initial value only applies
    /// before the first show.
    /// </summary>
    public float automaticHideTime = SingletonNoMono<DLGameGlobalData>.Instance.getPropPanel_hideTime;

    Image Title;

    List<UIImageTextDot> ImageTextList = new List<UIImageTextDot>();

    public EffectSometing instEffect = new EffectSometing();

    #region 初始化
    protected override void OnCreate()
    {
        base.OnCreate();

        BtnSure = GetElement<UIButton>("Content/BtnSure");
        BtnSure.OnBindEventClick(ButtonClick);

        tfContext = transform.Find("Content/InfoList/ContextInfo");
        Title = transform.Find("Content/BG/Title").GetComponent<Image>();

        TfEffect = transform.Find("Content/BG/Effect");
    }

    protected override void OnHide()
    {
        RemoveDynamicElements(true, 1);

        if (null != ImageTextList)
        {
            ImageTextList.Clear();
        }

        StopEffect();

        // Resume play and pending gifts only if no pause or gift panel is still showing; those
        // panels own the paused state and resume it themselves. The caller is notified either way.
        if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.NormalGame
            && !(GameStateManager.Instance.pCurrentGS.GetUIPage<PausePanel>() && GameStateManager.Instance.pCurrentGS.GetUIPage<PausePanel>().pIsShow)
            && !(GameStateManager.Instance.pCurrentGS.GetUIPage<DLGiftPanel>() && GameStateManager.Instance.pCurrentGS.GetUIPage<DLGiftPanel>().pIsShow))
        {
            DLGamePanel gamePanel = GameStateManager.Instance.pCurrentGS.GetUIPage<DLGamePanel>();
            if (null != gamePanel)
            {
                gamePanel.GetGift();
            }

            TimeManager.Instance.GameResume();
        }

        // The action is invoked with true and then cleared, so it runs once per shown request.
        if (null != this.mGetPropContextInfo && null != this.mGetPropContextInfo.action)
        {
            this.mGetPropContextInfo.action(true);
            this.mGetPropContextInfo.action = null;
        }
        mGetPropContextInfo = null;
    }

    protected override void OnShow()
    {
        base.OnShow();
        automaticHideTime = SingletonNoMono<DLGameGlobalData>.Instance.getPropPanel_hideTime;
        // Zero disables auto-hide; Update checks the same value, so the timer is only advanced
        // when it was created here.
        if (automaticHideTime != 0) 
        {
            // Both overrides can apply; the first-lottery check comes second, so its 0.2 seconds
            // wins and also consumes the flag.
            if (DLGuideManager.Instance.SectionOneFinish() == false)
                automaticHideTime = 0.6f;

            if (GameData.Instance.IsFirstLotteryGift)
            {
                automaticHideTime = 0.2f;
                GameData.Instance.IsFirstLotteryGift = false;
            }

            panelHideTimer = Timer.CreateTimer(automaticHideTime, panelHideAction, null);
            panelHideTimer.Start();
        }

        if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.NormalGame)
        {
            TimeManager.Instance.GamePause();
        }

        StartEffect();

    }
    void Update()
    {
        if (instEffect.pSystem != null)
        { 
            // The particle system is stepped by hand with unscaled delta time, so it keeps
            // animating even when the game's time scale changes.
            instEffect.pSystem.Simulate(Time.unscaledDeltaTime, true, false);
        }
        if (automaticHideTime != 0)
        { 
            panelHideTimer.Update(Time.unscaledDeltaTime);
        }
    }


    /// <summary>
    /// The timer is stopped and destroyed before hiding, so it does not fire again.
    /// </summary>
    void panelHideAction(ParamTable pd)
    {
        panelHideTimer.Stop();
        panelHideTimer.Destroy();
        Hide();
    }

    IEnumerator StartMethod(float clipLength)
    {

        // Even a zero wait delays the effect by at least one frame; the coroutine runs on
        // GameInterface, not on this panel.
        yield return new WaitForSeconds(clipLength);
        instEffect = MiscUIAnimationManager.Instance.PlayEffect( TfEffect, "Prefabs/DLEffects/10016", Vector3.one, this, true, false);
        // A zero ID means no effect has started yet, which StopEffect checks.
        TfEffectID = instEffect.EffectID;
    }



    public void StartEffect()
    {
        GameInterface.Instance.StartCoroutine(StartMethod(0f));
    }

    public void StopEffect()
    {
        if (TfEffectID != 0)
        {
            MiscUIAnimationManager.Instance.StopEffect(TfEffectID);
        }
    }
    public override void SetStateData(object data, UIBoxBase box = null)
    {
        this.mGetPropContextInfo = data as GetPropContextInfo;
        if (null == mGetPropContextInfo) return;

        Dictionary<int, int> rewards = this.mGetPropContextInfo.dictionary;
        // An empty Path keeps the current title sprite; otherwise Path and ImgName are joined
        // directly, with no separator added.
        if (!mGetPropContextInfo.Path.Equals(string.Empty))
        {
            Title.overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(mGetPropContextInfo.Path + mGetPropContextInfo.ImgName);
        }

        int q = 0;

        // q indexes ImageTextList on the assumption that the list was empty beforehand, which
        // OnHide ensures. Rows are named ContextInfo0, ContextInfo1, and so on, and each row shows
        // the key as its image and the value as its text.
        foreach (KeyValuePair<int, int> entry in rewards)
        {
            ImageTextList.Add(AddElement<UIImageTextDot>(tfContext.gameObject, string.Format("ContextInfo{0}", q)));
            ImageTextList[q].gameObject.SetActive(true);
            ImageTextList[q].refresh("Image/DLCommon/", entry.Key, entry.Value.ToString(), true, this);
            q++;
        }

        AudioManager.Instance.PlayAudio("huojiang", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
    }

    #endregion

    #region 事件

    private void ButtonClick(GameObject go)
    {
        if (go.name.Equals("BtnSure"))
        {
            // Only the button notifies the listener; Hide then triggers OnHide, which also runs
            // the completion action.
            if (mGetPropContextInfo != null && mGetPropContextInfo.mListener != null)
            {
                mGetPropContextInfo.mListener.onFinish();
            }
            Hide();
        }
    }

    #endregion
}
