/*
 * A purchase popup panel whose view parts and payment info live in one shared GiftControlObject.
 * OnCreate binds the buttons, images and effect nodes into it, OnShow starts it, Update advances
 * its timer each frame, and OnHide undoes the pause and notification registration. The confirm
 * click and OnHide both read the payment info stored by SetStateData.
 */
using UnityEngine;
using System;

public class SkillPanel : UIBoxBase, IPurchase
{
    GiftControlObject GConOB = new GiftControlObject();

    public SkillPanel()
    {
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        GConOB.SureBtn = GetElement<UIButton>("SureBtn");
        // Both buttons share ButtonClick, which tells them apart by GameObject name.
        GConOB.SureBtn.OnBindEventClick(ButtonClick);
        GConOB.CancelBtn = GetElement<UIButton>("CancelBtn");
        GConOB.CancelBtn.OnBindEventClick(ButtonClick);
        GConOB.BGTitle = GetElement<UIImage>("BGTitle");
        GConOB.PayInfo = GetElement<UIImage>("PayInfo");
        GConOB.InfoDetail = GetElement<UIImage>("InfoDetail");
        GConOB.ButtonInfo = GetElement<UIImage>("SureBtn/Img");

        GConOB.EffectTf = transform.Find("BG/Effect");
        GConOB.EffectTf2 = transform.Find("BG/Effect2");
        GConOB.EffectTf3 = transform.Find("BG/Effect3");
        GConOB.EffectTf_Btn = transform.Find("SureBtn/Effect");   
        GConOB.EffectTf_Bg = transform.Find("BG/EffectBg");
        GConOB.LinquBtnSpace = GetElement<UIImage>("SureBtn/BtnSpace");
    }

    protected override void OnShow()
    {
        base.OnShow();
        OnShow_Init();
        // Pausing only in GameScreen matches the same check in OnHide, so each pause gets a
        // resume.
        if (GameSceneManager.Instance.GetCurrentSceneName() == "GameScreen")
        {
            TimeManager.Instance.GamePause();
        }
        // Registration lets purchase callbacks reach this panel until OnHide unregisters it.
        PurchaseManager.Instance.RegisterNotify(this);
    }

    void Update()
    {
        GConOB.TimeControl();
    }

    void OnShow_Init()
    {
        GConOB.Init(this);
        GConOB.StartEffect();
        GConOB.PayInfoWithButtonControl();
    }

    protected override void OnHide()
    {
        base.OnHide();
        GConOB.StopEffect();
        if (GameSceneManager.Instance.GetCurrentSceneName() == "GameScreen")
        {
            TimeManager.Instance.GameResume();
        }
        PurchaseManager.Instance.UnRegisterNotify(this);

        // After the callback fires, the state is set to Nagative, so a later hide does not fire it
        // again.
        if (MonoSingleton<GiftManager>.Instance.giftState == EnumDataDef.GiftState.MaxLevelUpGift)
        {
            if (GConOB.ppInfo.MaxUpGiftCallBack != null)
            {
                GConOB.ppInfo.MaxUpGiftCallBack();
            }
            MonoSingleton<GiftManager>.Instance.giftState = EnumDataDef.GiftState.Nagative;
        }
    }

    public override void SetStateData(object data, UIBoxBase box = null)
    {
        // The as cast leaves ppInfo null when data is not a PackagePaymentInfo.
        GConOB.ppInfo = data as PackagePaymentInfo;
    }

    void ButtonClick(GameObject go)
    {
        if (go.name.Equals("SureBtn"))
        {
            // The order is placed with the payment action converted to its integer value.
            PurchaseManager.Instance.OrderItem((int)GConOB.ppInfo.payAction);
        }
        else if (go.name.Equals("CancelBtn"))
        {
            Hide();
        }
    }

    #region - Purchase call back -

    /// <summary>
    /// 购买的成功回复。
    /// </summary>
    /// <param name="type">Type.</param>
    public void onPurchaseSuccessed(int type)
    {

    }

    /// <summary>
    /// 购买的失败回复。
    /// </summary>
    public void onPurchaseFailed()
    {

    }

    #endregion
}
