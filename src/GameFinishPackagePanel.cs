/*
 * Runs a post-round gift-pack popup whose UI references, effects, timer and purchase state all
 * live in one GiftControlObject. OnCreate binds the child elements once. OnShow resets that state,
 * starts the effects and subscribes to purchase notifications, and OnHide undoes both.
 * GameFinishPackageSendCoods grants the pack's items and records them so ShowTimeAction can list
 * them in a reward panel.
 */
using System ;
using System.Collections.Generic ;
using UnityEngine;
public class GameFinishPackagePanel:UIBoxBase,IPurchase
{
    /// <summary>
    /// Created once with the panel and reused across shows, so OnShow_Init must reinitialise it
    /// every time.
    /// </summary>
    private GiftControlObject GConOB=new GiftControlObject();
    public GameFinishPackagePanel()
    {
    }
    protected override void OnCreate()
    {
        base.OnCreate();
        GConOB.GiftBG =GetElement<UIImage >("BG/BG2");
        GConOB.SureBtn =GetElement<UIButton >("SureBtn");
        GConOB.SureBtn .OnBindEventClick (new UIButton .VoidDelegate (ButtonClick));
        GConOB.CancelBtn =GetElement<UIButton >("CancelBtn");
        GConOB.CancelBtn .OnBindEventClick (new UIButton .VoidDelegate (ButtonClick));
        GConOB.BGTitle =GetElement<UIImage >("BGTitle");
        GConOB.PayInfo =GetElement<UIImage >("PayInfo");
        GConOB.ButtonInfo =GetElement<UIImage >("SureBtn/Img");
        GConOB.InfoDetail =GetElement<UIImage >("InfoDetail");
        GConOB.AdInfo =GetElement<UIImage >("AdInfo");
        GConOB.EffectTf =transform .Find ("BG/Effect");
        GConOB.EffectTf2=transform .Find ("BG/Effect2");
        GConOB.EffectTf3=transform .Find ("BG/Effect3");
        GConOB.EffectTf_Btn=transform .Find ("SureBtn/Effect");
        GConOB.EffectTf_Bg=transform .Find ("BG/EffectBg");
        GConOB.LinquBtnSpace=GetElement<UIImage >("SureBtn/BtnSpace");
    }
    /// <summary>
    /// Runs every frame while the panel is active so the control object can advance its timer.
    /// </summary>
    private void Update()
    {
        GConOB.TimeControl();
    }
    protected override void OnShow()
    {
        OnShow_Init();
        // The panel is registered only while shown, so purchase callbacks reach it; OnHide must
        // unregister it.
        PurchaseManager .Instance .RegisterNotify (this );
    }
    private void OnShow_Init()
    {
        GConOB.Init(this );
        GConOB.SureClick=false;
        GConOB.StartEffect();
        GConOB.PayInfoWithButtonControl();
    }
    protected override void OnHide()
    {
        GConOB.StopEffect();
        PurchaseManager .Instance .UnRegisterNotify (this );
    }
    public override void SetStateData(object data,UIBoxBase box=null)
    {
        GConOB.ppInfo = data as PackagePaymentInfo;
    }
    /// <summary>
    /// Both buttons share this handler, so the clicked object's name selects the action.
    /// </summary>
    private void ButtonClick(GameObject go)
    {
        if (go .name .Equals ("SureBtn")==true )
        {
            // SureClick blocks repeat orders. It is cleared on show and on purchase failure.
            if (GConOB.SureClick ==false)
            {
                GConOB.SureClick=true;
                PurchaseManager .Instance .OrderItem (((int )GConOB.ppInfo.payAction));
            }
        }
        if (go .name .Equals ("CancelBtn")==true )
        {
        GiftManager .Instance .ExcuteGiftOverCallBack ();
        Hide ();
        }
    }
    public void ShowTimeAction(ParamTable pt)
    {
        Hide ();
        // Reads propDictionary, which GameFinishPackageSendCoods fills, so the grant must run
        // first or the panel has no items to list.
        GetPropContextInfo contextInfo=new GetPropContextInfo(GConOB.propDictionary,"Image/DailyPanel/","TitleCongratulationsGet",null,null);
        DLGetPropPanel propPanel=GameStateManager .Instance .pCurrentGS .CreateAndGetUIPage <DLGetPropPanel >(contextInfo,null);
        if (null !=propPanel)
        {
            propPanel .Show ();
        }
    }
    public void GameFinishPackageSendCoods()
    {
        // Two lookups: the entry for ShopID gives a searchID, and that entry's getItem maps item
        // id to count.
        Dictionary <int,int >items=ConfigDataT<Shopdata >.dataMap[ConfigDataT<Shopdata >.dataMap[GConOB.ppInfo.ShopID ].searchID].getItem;
        GConOB.propDictionary=items;
        PetDataHandle petData=DataCenter.Instance.PetDataHandle;
        PlayerData playerData=DataCenter.Instance.PlayerData;
        foreach (KeyValuePair<int ,int >item in items)
        {
            playerData .AllAdd (item.Key ,item.Value );
        }
        DataCenter.Instance.PlayerData=playerData;
        DataCenter.Instance.PetDataHandle=petData;
    }
    public void onPurchaseSuccessed(int type)
    {
        if (type ==GConOB.ppInfo.payAction)
        {
            GameFinishPackageSendCoods ();
            GConOB.ShowTime =Timer .CreateTimer (GConOB.showTime ,ShowTimeAction ,null );
        }
    }
    public void onPurchaseFailed()
    {
        // Lets the player press confirm again and retry the order.
        GConOB.SureClick=false;
    }
}
