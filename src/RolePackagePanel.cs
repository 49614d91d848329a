/*
 * Shows a paid gift offer whose widgets and effects are kept in a GiftControlObject. OnCreate
 * fills that object. OnShow initializes it, starts its effects and registers for purchase results,
 * and Update lets it run its timing every frame. The sure button places an order; cancel routes by
 * gift state and the offer's JumpFlag. OnHide undoes the show: it stops the effects, ends purchase
 * notifications, and resumes game time unless a pause or failure panel is still showing.
 */
using EnumDataDef;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RolePackagePanel : UIBoxBase, IPurchase
{
    /// <summary>
    /// OnCreate stores every widget of the offer on this object before any show uses it.
    /// </summary>
    GiftControlObject GConOB = new GiftControlObject();


    protected override void OnCreate()
    {
        base.OnCreate();
        GConOB.GiftBG = GetElement<UIImage>("BG/BG2");
        GConOB.SureBtn = GetElement<UIButton>("SureBtn");
        GConOB.SureBtn.OnBindEventClick(ButtonClick);
        GConOB.CancelBtn = GetElement<UIButton>("CancelBtn");
        GConOB.CancelBtn.OnBindEventClick(ButtonClick);

        GConOB.BGTitle = GetElement<UIImage>("BGTitle");
        GConOB.PayInfo = GetElement<UIImage>("PayInfo");
        GConOB.InfoDetail = GetElement<UIImage>("InfoDetail");
        GConOB.ButtonInfo = GetElement<UIImage>("SureBtn/Img");

        GConOB.TXTID = GetElement<UIText>("ID");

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
        // Time is paused only inside the GameScreen scene; OnHide checks the same scene name
        // before it resumes time.
        if (GameSceneManager.Instance.GetCurrentSceneName() == "GameScreen")
        {
            TimeManager.Instance.GamePause();
        }
        PurchaseManager.Instance.RegisterNotify(this);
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
        MiscUIAnimationManager.Instance.StopEffect(GConOB.EffectTfID);

        if (GameSceneManager.Instance.GetCurrentSceneName() == "GameScreen")
        {
            // The empty branches leave time paused while the pause panel or the failure panel is
            // showing. Time resumes only when neither is visible.
            if (GameStateManager.Instance.pCurrentGS.GetUIPage<PausePanel>() && GameStateManager.Instance.pCurrentGS.GetUIPage<PausePanel>().pIsShow)
            { 
            }
            else if (GameStateManager.Instance.pCurrentGS.GetUIPage<DLFailurePanel>() && GameStateManager.Instance.pCurrentGS.GetUIPage<DLFailurePanel>().pIsShow)
            {

            }
            else
            {
                TimeManager.Instance.GameResume();
            }
        }
        PurchaseManager.Instance.UnRegisterNotify(this);

        // For the two first-open gift states, closing the offer runs the gift manager's completion
        // callback.
        if (MonoSingleton<GiftManager>.Instance.giftState == GiftState.CharacterUIFirstOpenGfit||
            MonoSingleton<GiftManager>.Instance.giftState == GiftState.PetUIFirstOpenGift)
        {
            MonoSingleton<GiftManager>.Instance.ExcuteGiftOverCallBack();
        }

    }


    void Update()
    {
        GConOB.TimeControl();
    }
    public override void SetStateData(object data, UIBoxBase box = null)
    {
        GConOB.ppInfo = data as PackagePaymentInfo;
    }
    void ButtonClick(GameObject go)
    {
        if (go.name.Equals("SureBtn"))
        {
            // The order is keyed by the offer's payAction, and its outcome comes back through the
            // IPurchase callbacks registered in OnShow. The panel stays open after this click.
            PurchaseManager.Instance.OrderItem((int)GConOB.ppInfo.payAction);


            if (MonoSingleton<GiftManager>.Instance.giftState == GiftState.CharaterFeiFei ||
                MonoSingleton<GiftManager>.Instance.giftState == GiftState.CharaterChaorenqiang ||
                MonoSingleton<GiftManager>.Instance.giftState == GiftState.CharacterXiaodaidai)
            {
                // Each character gift state maps to one fixed role ID. The outer condition
                // guarantees that one branch sets it before RemoveRoleGift is called.
                int RoleId = 0;
                if (MonoSingleton<GiftManager>.Instance.giftState == GiftState.CharaterFeiFei)
                {
                    RoleId = 2101;
                }
                else if (MonoSingleton<GiftManager>.Instance.giftState == GiftState.CharaterChaorenqiang)
                {
                    RoleId = 3101;
                }
                else if (MonoSingleton<GiftManager>.Instance.giftState == GiftState.CharacterXiaodaidai)
                {
                    RoleId = 4101;
                }

                MonoSingleton<GiftManager>.Instance.RemoveRoleGift(RoleId);
            }

        }
        else if (go.name.Equals("CancelBtn"))
        {
            // In the EnterSecondPassGift state, cancel only triggers the energy pass-info action
            // and returns, leaving this panel open.
            if (MonoSingleton<GiftManager>.Instance.giftState == GiftState.EnterSecondPassGift)
            {
                EnergyManager.Instance.EneryPassInfoAction();
                return;
            }
            else if (MonoSingleton<GiftManager>.Instance.giftState == GiftState.CharaterFeiFei ||
                     MonoSingleton<GiftManager>.Instance.giftState == GiftState.CharaterChaorenqiang ||
                     MonoSingleton<GiftManager>.Instance.giftState == GiftState.CharacterXiaodaidai)
            {
                // For a character gift, the rush mode page is created if needed and refreshes its
                // shown role; the JumpFlag check below still runs afterwards.
                DLRushModPanel dLRushModPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLRushModPanel>();
                dLRushModPanel.RefreshOnShowRole();


            }


            // With JumpFlag 1 the panel hides before the failure panel is shown, so OnHide's
            // visibility check sees the failure panel as it was before this click.
            if (GConOB.ppInfo.JumpFlag == 1)
            {
                Hide();
                DLFailurePanel DLpPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLFailurePanel>();
                if (null != DLpPanel)
                {
                    DLpPanel.Show();
                }
            }
            else
            {
                Hide();
            }



        }
    }

    /// <summary>
    /// Rewards come from a two-step lookup: the offer's ShopID entry gives a searchID, and that
    /// entry's getItem map is granted. For example, ShopID 5 with searchID 9 grants the items of
    /// entry 9. Each item ID and count goes through AllAdd, and the player data is assigned back to
    /// DataCenter. The pet handle is read and assigned back unchanged.
    /// </summary>
    public void RolePackageSendCoods()
    {
        Dictionary<int, int> awards = ConfigDataT<Shopdata>.dataMap[ConfigDataT<Shopdata>.dataMap[GConOB.ppInfo.ShopID].searchID].getItem;
        PetDataHandle _PetDataHandle = DataCenter.Instance.PetDataHandle;
        PlayerData _Player = DataCenter.Instance.PlayerData;

        foreach (KeyValuePair<int, int> kv in awards)
        {
            _Player.AllAdd(kv.Key, kv.Value);
        }

        DataCenter.Instance.PlayerData = _Player;

        DataCenter.Instance.PetDataHandle = _PetDataHandle;
    }




    #region PurchaseCallBack
    public void onPurchaseSuccessed(int type)
    {
        if (type == GConOB.ppInfo.payAction)
        {
            RolePackageSendCoods();
        }
    }

    public void onPurchaseFailed()
    {

    }
    #endregion
}
