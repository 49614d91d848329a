/*
 * Shows a paid gift package offer and delivers its items once the purchase reports success.
 * OnCreate caches the panel's images, buttons and effect transforms in a shared GiftControlObject.
 * SetStateData supplies the PackagePaymentInfo that the confirm button, the success check and the
 * item lookup all read. While shown, the panel is registered with PurchaseManager, so the order
 * started by the confirm button comes back through onPurchaseSuccessed or onPurchaseFailed. A
 * success grants the items, and a timer then hides the panel and opens a reward panel listing
 * them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FirePackagePanel : UIBoxBase, IPurchase
{

    /// <summary>
    /// Holds every UI reference and the per-show state (ppInfo, SureClick, timers, granted items)
    /// that both the setup code and the purchase callbacks use.
    /// </summary>
    GiftControlObject GConOB = new GiftControlObject();

    #region system
    public FirePackagePanel()
    {
    }

    protected override void OnCreate()
    {
        base.OnCreate();

        GConOB.GiftBG = this.GetElement<UIImage>("BG/BG2");
        GConOB.SureBtn = this.GetElement<UIButton>("SureBtn");
        GConOB.SureBtn.OnBindEventClick(ButtonClick);
        GConOB.CancelBtn = this.GetElement<UIButton>("CancelBtn");
        GConOB.CancelBtn.OnBindEventClick(ButtonClickCancel);
        GConOB.BGTitle = this.GetElement<UIImage>("BGTitle");
        GConOB.PayInfo = this.GetElement<UIImage>("PayInfo");
        GConOB.AdInfo = this.GetElement<UIImage>("AdInfo");
        GConOB.ButtonInfo = this.GetElement<UIImage>("SureBtn/Img");
        GConOB.InfoDetail = this.GetElement<UIImage>("InfoDetail");
        GConOB.TXTID = this.GetElement<UIText>("ID");
        GConOB.EffectTf = transform.Find("BG/Effect");
        GConOB.EffectTf2 = transform.Find("BG/Effect2");
        GConOB.EffectTf3 = transform.Find("BG/Effect3");
        GConOB.EffectTf_Btn = transform.Find("SureBtn/Effect");
        GConOB.EffectTf_Bg = transform.Find("BG/EffectBg");
        GConOB.LinquBtnSpace = this.GetElement<UIImage>("SureBtn/BtnSpace");
    }

    protected override void OnShow()
    {
        OnShow_Init();
        // Registering lets PurchaseManager call this panel's IPurchase methods, and OnHide
        // unregisters it again.
        PurchaseManager.Instance.RegisterNotify(this);
        // Gameplay pauses 0.1 seconds after showing, and only when the current scene is
        // "GameScreen" and the panel has not been closed meanwhile.
        GameInterface.Instance.StartCoroutine(StartMethod(0.1f));
    }

    private IEnumerator StartMethod(float clipLength)
    {
        yield return new WaitForSeconds(clipLength);
        // Checking pIsShow stops a panel that was hidden during the delay from pausing a game that
        // OnHide has already resumed.
        if (pIsShow && GameSceneManager.Instance.GetCurrentSceneName()== "GameScreen")
        {
            TimeManager.Instance.GamePause();
        }
    }

    private void OnShow_Init()
    {
        GConOB.Init(this);
        // Each showing starts with the confirm button armed again.
        GConOB.SureClick = false;
        GConOB.StartEffect();
        GConOB.PayInfoWithButtonControl();
    }

    protected override void OnHide()
    {
        GConOB.StopEffect();
        // Time is resumed only in the scene where OnShow could have paused it.
        if (GameSceneManager.Instance.GetCurrentSceneName()== "GameScreen")
        {
            TimeManager.Instance.GameResume();
        }
        PurchaseManager.Instance.UnRegisterNotify(this);
    }

    #endregion
    #region purple

    //传输数据
    public override void SetStateData(object data, UIBoxBase box = null)
    {
        // This must be set before the confirm button is used, because ordering and result matching
        // both read ppInfo.
        GConOB.ppInfo = data as PackagePaymentInfo;
    }

    //购买确认按钮
    private void ButtonClick(GameObject go)
    {
        // SureClick blocks repeated orders while one is pending. onPurchaseFailed clears it so the
        // player can retry, and a success leaves it set.
        if (go.name.Equals("SureBtn") && !GConOB.SureClick)
        {
            GConOB.SureClick = true;
            PurchaseManager.Instance.OrderItem((int)GConOB.ppInfo.payAction);
        }
    }

    //购买取消按钮
    private void ButtonClickCancel(GameObject go)
    {
        if (go.name.Equals("CancelBtn"))
        {
            Hide();
        }
    }

    private void Update()
    {
        GConOB.TimeControl();
    }

    public void ShowTimeAction(ParamTable pt)
    {
        Hide();
        // The reward panel lists the propDictionary filled by GameFinishPackageSendCoods, under a
        // title image taken from Image/DailyPanel/.
        GetPropContextInfo title = new GetPropContextInfo(GConOB.propDictionary, "Image/DailyPanel/", "TitleCongratulationsGet", null, null);
        DLGetPropPanel Page = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLGetPropPanel>(title);
        if (null != Page)
        {
            Page.Show();
        }
    }

    public void GameFinishPackageSendCoods()
    {
        // There are two lookups here. The ShopID entry's searchID names a second Shopdata entry,
        // and that second entry's getItem is granted: if entry ShopID has searchID S, the items
        // come from dataMap[S].
        Dictionary<int, int> getItem = ConfigDataT<Shopdata>.dataMap[ConfigDataT<Shopdata>.dataMap[GConOB.ppInfo.ShopID].searchID].getItem;
        // The dictionary is stored so that ShowTimeAction can list the granted items after the
        // delay.
        GConOB.propDictionary = getItem;
        PetDataHandle petDH = DataCenter.Instance.PetDataHandle;
        PlayerData playerData = DataCenter.Instance.PlayerData;
        foreach (KeyValuePair<int, int> kvp in getItem)
        {
            // Each pair is an item key and the amount to add.
            playerData.AllAdd(kvp.Key, kvp.Value);
        }
        DataCenter.Instance.PlayerData = playerData;
        DataCenter.Instance.PetDataHandle = petDH;
    }
    public void onPurchaseSuccessed(int type)
    {
        // The type is compared with this package's payAction, so a result for a different purchase
        // grants nothing here.
        if (type == GConOB.ppInfo.payAction)
        {
            GameFinishPackageSendCoods();
            // The items are granted at once, and the panel hides and the reward panel opens only
            // after showTime has elapsed.
            GConOB.ShowTime = Timer.CreateTimer(GConOB.showTime, ShowTimeAction, null);
        }
    }

    void AutoHide(ParamTable pt)
    {
        Hide();
    }

    public void onPurchaseFailed()
    {
        GConOB.SureClick = false;
    }
    #endregion
}
