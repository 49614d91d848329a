/*
 * Shows a free gift box for one shop entry and hands over its items once. SetStateData reads the
 * ShopID from a PackagePaymentInfo and loads the box art. OnShow resets the click guard and starts
 * the effects. The confirm button grants the items, plays the get effect and starts a timer that
 * hides the box. Hiding stops the effects and moves the GiftManager's pass-win gift state one step
 * along the bronze, silver, gold, unfree chain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


//Boss优惠包 以及通关奖励给予 
public class FreePackagePanel : UIBoxBase
{

    /// <summary>
    /// Shared holder for this panel's elements, effect transforms, timer and click flag, used by
    /// every step from OnCreate to OnHide.
    /// </summary>
    GiftControlObject GConOB = new GiftControlObject();

    protected override void OnCreate()
    {
        base.OnCreate();
        GConOB.GiftBG = this.GetElement<UIImage>("BG/BG2");
        GConOB.SureBtn = this.GetElement<UIButton>("SureBtn");
        GConOB.SureBtn.OnBindEventClick(ButtonClick);
        GConOB.BGTitle = this.GetElement<UIImage>("BGTitle");
        GConOB.InfoDetail = this.GetElement<UIImage>("InfoDetail");
        GConOB.AdInfo = this.GetElement<UIImage>("AdInfo");
        GConOB.TXTID = this.GetElement<UIText>("ID");
        GConOB.EffectTf = this.transform.Find("BG/Effect");
        GConOB.EffectTf2 = this.transform.Find("BG/Effect2");
        GConOB.EffectTf3 = this.transform.Find("BG/Effect3");
        GConOB.EffectTf_Bg = this.transform.Find("BG/EffectBg");
        GConOB.EffectTf_Btn = this.transform.Find("SureBtn/Effect");
    }

    /// <summary>
    /// GConOB.TimeControl runs every frame while the panel's object is active.
    /// </summary>
    private void Update()
    {
        GConOB.TimeControl();
    }

    protected override void OnShow()
    {
        OnShow_Init();
    }

    private void OnShow_Init()
    {
        GConOB.Init(this);
        GConOB.SureClick = false;//防止二次点击
        GConOB.StartEffect();
    }

    protected override void OnHide()
    {
        OnHide_Init();
    }

    private void OnHide_Init()
    {
        //一定要关！
        GConOB.StopEffect();
        // Only the three pass-win states advance one step; any other state is left unchanged.
        EnumDataDef.GiftState giftState = MonoSingleton<GiftManager>.Instance.giftState;
        switch (giftState)
        {
            case EnumDataDef.GiftState.PassWinBronzeGift:
                MonoSingleton<GiftManager>.Instance.ChangeGiftState(EnumDataDef.GiftState.PassWinSilverGift);
                break;
            case EnumDataDef.GiftState.PassWinSilverGift:
                MonoSingleton<GiftManager>.Instance.ChangeGiftState(EnumDataDef.GiftState.PassWinGoldGift);
                break;
            case EnumDataDef.GiftState.PassWinGoldGift:
                MonoSingleton<GiftManager>.Instance.ChangeGiftState(EnumDataDef.GiftState.PassWinUnFreeGift);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// base.SetStateData 重置方法 一般显示场景选择一些数据
    /// </summary>
    /// <param name="data"></param>
    public override void SetStateData(object data, UIBoxBase box = null)
    {
        // data must be a PackagePaymentInfo, since for any other object `as` yields null and
        // reading ShopID throws. Each sprite path is Image/CommonIcon/ plus a Shopdata field, so
        // baseMapId 7 gives Image/CommonIcon/7.
        GConOB.ppInfo = data as PackagePaymentInfo;
        
        int code = GConOB.ppInfo.ShopID;
        GConOB.TXTID.SetText(code.ToString());
        GConOB.GiftBG.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/"
            + ConfigDataT<Shopdata>.dataMap[code].baseMapId));
        GConOB.BGTitle.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/"
            + ConfigDataT<Shopdata>.dataMap[code].giftTitleId));
        GConOB.AdInfo.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/"
            + ConfigDataT<Shopdata>.dataMap[code].adInfo));
        GConOB.InfoDetail.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/"
            + ConfigDataT<Shopdata>.dataMap[code].artId));
    }

    private void ButtonClick(GameObject go)
    {

        // SureClick is set before anything else, so a second tap before the box hides does
        // nothing; OnShow clears it again.
        if (go.name.Equals("SureBtn") && false == GConOB.SureClick)
        {
            GConOB.SureClick = true;
            // After showTime the timer calls ShowTimeAction, which hides the box and so runs
            // OnHide.
            GConOB.ShowTime = Timer.CreateTimer(GConOB.showTime, ShowTimeAction, null);
            GConOB.EffectTfID3 = GConOB.PlayGetEffect();
            FreePackageSendCoods();

        }
    }

    public void ShowTimeAction(ParamTable pt)
    {
        Hide();
    }

    /// <summary>
    /// Adds every item in a copy of the shop entry's getItem through AllAdd. Before that, it sets
    /// the copy's amount of item 10046 to 0 when the 通关奖励 ActivityIndexControl check returns
    /// false. The player data and pet handle are then assigned back to DataCenter.
    /// </summary>
    public void FreePackageSendCoods()
    {
        //不用检测开关重复打开之前未领取礼包 状态 ，到此解锁为止
        Dictionary<int, int> getItem = new Dictionary<int, int>(ConfigDataT<Shopdata>.dataMap[GConOB.ppInfo.ShopID].getItem);


        if (!DataCenter.Instance.PlayerData.ActivityIndexControl((int)EnumDataDef.PacketClassification.通关奖励))
        {
            if (getItem.ContainsKey(10046))
            {
                getItem[10046] = 0;
            }
        }
        PetDataHandle petDH = DataCenter.Instance.PetDataHandle;
        PlayerData playerData = DataCenter.Instance.PlayerData;
        foreach (KeyValuePair<int, int> kvp  in getItem)
        {
            playerData.AllAdd(kvp.Key, kvp.Value);
        }
        DataCenter.Instance.PlayerData = playerData;
        DataCenter.Instance.PetDataHandle = petDH;
    }
}
