using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the offer pages share: their widgets and effect transforms, the payment info they were
/// opened with, the click guard and the timer that hides a claimed or paid box.
/// </summary>
public class GiftControlObject
{
    const string GetEffectPath = "Prefabs/DLEffects/10016";

    public UIImage GiftBG { get; set; }
    public UIImage BGTitle { get; set; }
    public UIImage PayInfo { get; set; }
    public UIImage InfoDetail { get; set; }
    public UIImage AdInfo { get; set; }
    public UIImage ButtonInfo { get; set; }
    public UIImage LinquBtnSpace { get; set; }
    public UIButton SureBtn { get; set; }
    public UIButton CancelBtn { get; set; }
    public UIText TXTID { get; set; }

    public Transform EffectTf { get; set; }
    public Transform EffectTf2 { get; set; }
    public Transform EffectTf3 { get; set; }
    public Transform EffectTf_Btn { get; set; }
    public Transform EffectTf_Bg { get; set; }

    /// <summary>
    /// Ids of the effects played on EffectTf (StartEffect) and EffectTf3 (PlayGetEffect).
    /// </summary>
    public int EffectTfID { get; set; }
    public int EffectTfID3 { get; set; }

    public PackagePaymentInfo ppInfo { get; set; }
    /// <summary>
    /// Set by a sure click; further clicks do nothing until it is cleared.
    /// </summary>
    public bool SureClick { get; set; }
    /// <summary>
    /// Seconds a claimed or paid box stays before ShowTime hides it.
    /// </summary>
    public float showTime = 1f;
    public Timer ShowTime { get; set; }
    /// <summary>
    /// The items a paid offer granted, listed by the reward popup.
    /// </summary>
    public Dictionary<int, int> propDictionary { get; set; }

    private UIBoxBase mPanel;

    /// <summary>
    /// Run on each show: the object is reused, so the last show's timer and get effect are dropped.
    /// </summary>
    public void Init(UIBoxBase panel)
    {
        mPanel = panel;
        if (ShowTime != null)
        {
            ShowTime.Destroy();
            ShowTime = null;
        }
        EffectTfID3 = 0;
    }

    public void StartEffect()
    {
        SetEffectsActive(true);
        EffectTfID = MiscUIAnimationManager.Instance.PlayEffect(EffectTf, GetEffectPath, Vector3.one, mPanel, true, false).EffectID;
    }

    public void StopEffect()
    {
        SetEffectsActive(false);
        if (EffectTfID != 0)
        {
            MiscUIAnimationManager.Instance.StopEffect(EffectTfID);
        }
        if (EffectTfID3 != 0)
        {
            MiscUIAnimationManager.Instance.StopEffect(EffectTfID3);
        }
    }

    void SetEffectsActive(bool active)
    {
        foreach (Transform tf in new Transform[] { EffectTf, EffectTf2, EffectTf3, EffectTf_Btn, EffectTf_Bg })
        {
            tf.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// Plays the claim effect on EffectTf3 and gives its id.
    /// </summary>
    public int PlayGetEffect()
    {
        return MiscUIAnimationManager.Instance.PlayEffect(EffectTf3, GetEffectPath, Vector3.one, mPanel, true, false).EffectID;
    }

    /// <summary>
    /// Shows the offer row's price hint and the sure button's buy image while the shop shows buy
    /// info (ShopPanel.ShowBuyInfo); otherwise both are hidden and the button's plain claim space
    /// shows.
    /// </summary>
    public void PayInfoWithButtonControl()
    {
        PayInfo.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/ShopPanel/" + ConfigDataT<Shopdata>.dataMap[ppInfo.ShopID].costHintId));
        PayInfo.gameObject.SetActive(ShopPanel.ShowBuyInfo);
        ButtonInfo.gameObject.SetActive(ShopPanel.ShowBuyInfo);
        LinquBtnSpace.gameObject.SetActive(!ShopPanel.ShowBuyInfo);
    }

    /// <summary>
    /// Run every frame by the page. Real time: the game clock is paused while an offer shows.
    /// </summary>
    public void TimeControl()
    {
        if (ShowTime != null)
        {
            ShowTime.Update(Time.unscaledDeltaTime);
        }
    }
}
