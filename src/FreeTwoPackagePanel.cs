/*
 * Shows a free gift package whose items the player claims with one button, then hands control back
 * to GiftManager's gift sequence. OnCreate caches the panel's images, button and effect transforms
 * in a GiftControlObject. SetStateData then takes the PackagePaymentInfo, fills the ID text and
 * artwork from the Shopdata entry for its ShopID, and starts the effects. Claiming grants the
 * items, plays a collect effect and starts a timer that hides the panel. Hiding grants the items
 * if they were not claimed and advances the gift state to its follow-up gift.
 */
using UnityEngine;
using System.Collections.Generic;

public class FreeTwoPackagePanel : UIBoxBase
{
	GiftControlObject GConOB = new GiftControlObject();

	#region system
	public FreeTwoPackagePanel()
	{
	}

	protected override void OnCreate()
	{
		base.OnCreate();

		GConOB.GiftBG = this.GetElement<UIImage>("BG/BG2");
		GConOB.SureBtn = this.GetElement<UIButton>("SureBtn");
		GConOB.SureBtn.OnBindEventClick(ButtonClick);
		GConOB.BGTitle = this.GetElement<UIImage>("BGTitle");
		GConOB.PayInfo = this.GetElement<UIImage>("PayInfo");
		GConOB.InfoDetail = this.GetElement<UIImage>("InfoDetail");
		GConOB.AdInfo = this.GetElement<UIImage>("AdInfo");
		GConOB.TXTID = this.GetElement<UIText>("ID");
		GConOB.EffectTf = transform.Find("BG/Effect");
		GConOB.EffectTf2 = transform.Find("BG/Effect2");
		GConOB.EffectTf3 = transform.Find("BG/Effect3");
		GConOB.EffectTf_Bg = transform.Find("BG/EffectBg");
		GConOB.EffectTf_Btn = transform.Find("SureBtn/Effect");
	}

	void Update()
	{
		GConOB.TimeControl();		
	}

	protected override void OnShow()
	{
		OnShow_Init();
		// Unlike the paid panel, this one pauses at once, with no delay and no later pIsShow
		// check.
		if(GameSceneManager.Instance.GetCurrentSceneName()== "GameScreen")
		{
			TimeManager.Instance.GamePause();
		}
	}
	
	private void OnShow_Init()
	{
		GConOB.Init(this);
		// Each showing starts unclaimed, and OnHide_Init relies on this flag to decide whether the
		// items still need granting.
		GConOB.SureClick = false;
	}
	
	protected override void OnHide()
	{
		// Time is resumed only in the scene where OnShow could have paused it.
		if (GameSceneManager.Instance.GetCurrentSceneName()== "GameScreen")
		{
			TimeManager.Instance.GameResume();
		}
		
		OnHide_Init();
	}
	
	private void OnHide_Init()
	{
		GConOB.StopEffect();
		// A claim has granted the items already; hiding grants them only when none was made.
		if(!GConOB.SureClick)
		{
			GameFinishPackageSendCoods();
		}
		// Only these four gift states have a next step. In any other state, hiding only stops
		// effects and grants items not yet claimed.
		if(MonoSingleton<GiftManager>.Instance.giftState==EnumDataDef.GiftState.SecondPassPropGift)
		{
			MonoSingleton<GiftManager>.Instance.SecondPassPropSecondGift();
		}
		else if(MonoSingleton<GiftManager>.Instance.giftState==EnumDataDef.GiftState.ThirdPassPropGift)
		{
			MonoSingleton<GiftManager>.Instance.ThirdPassPropSecondGift();
		}
		else if(MonoSingleton<GiftManager>.Instance.giftState==EnumDataDef.GiftState.FourthPassPropGift)
		{
			MonoSingleton<GiftManager>.Instance.FourthPassPropSecondGift();
		}
		else if(MonoSingleton<GiftManager>.Instance.giftState==EnumDataDef.GiftState.FirstPassPropGift)
		{
			MonoSingleton<GiftManager>.Instance.FirstPassPropSecondGift();
		}
	}
	
	#endregion
	#region purple


	public void ShowTimeAction(ParamTable pt)
	{
		// Hide runs OnHide_Init, which stops the effects and advances the gift sequence.
		Hide();
	}

	public void GameFinishPackageSendCoods()
	{
		// getItem is looked up directly by ShopID, with no searchID step, and each item key is
		// added with its amount.
		Dictionary<int, int> getItem = ConfigDataT<Shopdata>.dataMap[GConOB.ppInfo.ShopID].getItem;
		PetDataHandle petDH = DataCenter.Instance.PetDataHandle;
		PlayerData playerData = DataCenter.Instance.PlayerData;
		foreach (KeyValuePair<int, int> kvp in getItem)
		{
			playerData.AllAdd(kvp.Key, kvp.Value);
		}
		DataCenter.Instance.PlayerData = playerData;
		DataCenter.Instance.PetDataHandle = petDH;
	}
	
	//传输数据
	public override void SetStateData(object data, UIBoxBase box = null)
	{
		GConOB.ppInfo = data as PackagePaymentInfo;
		// ShopID drives both the displayed ID and every sprite lookup below.
		int iD = GConOB.ppInfo.ShopID;

		GConOB.TXTID.SetText(iD.ToString());

		switch(iD)
		{
		case  101:		
			break;
			
		case  102:			
			break;

		case  103:			
			break;

		case  104:			
			break;
		}
		// Each sprite path is a fixed folder plus a field of the shop entry, for example
		// Image/CommonIcon/ followed by baseMapId.
		GConOB.GiftBG.SetSprit( ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/"+ ConfigDataT<Shopdata>.dataMap[iD].baseMapId));
		GConOB.BGTitle.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/"+ ConfigDataT<Shopdata>.dataMap[iD].giftTitleId));
		GConOB.PayInfo.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/ShopPanel/"+ ConfigDataT<Shopdata>.dataMap[iD].costHintId));
		GConOB.InfoDetail.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/"+ ConfigDataT<Shopdata>.dataMap[iD].artId));
		GConOB.AdInfo.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/"+ ConfigDataT<Shopdata>.dataMap[iD].adInfo));
		
		// Effects start when the data is supplied, because OnShow_Init in this panel does not
		// start them.
		GConOB.StartEffect();
	}

	//购买确认按钮
	private void ButtonClick(GameObject go)
	{
		if (go.name.Equals("SureBtn"))
		{
			// SureClick limits the claim to once per showing and tells OnHide_Init that the items
			// were already granted.
			if(!GConOB.SureClick)
			{
				GConOB.SureClick = true;
				// The panel closes by itself after showTime, while the items are granted
				// immediately below rather than when the timer fires.
				GConOB.ShowTime = Timer.CreateTimer(GConOB.showTime, ShowTimeAction, null);
				GConOB.EffectTfID3 = GConOB.PlayGetEffect();
				FreePackageSendCoods();
			}
		}

		else if(go.name.Equals("CancelBtn"))
		{
			Hide();
		}
	}

	public void FreePackageSendCoods()
	{
		// This is the same grant as GameFinishPackageSendCoods. Which of the two runs depends on
		// whether the player claimed before the panel was hidden.
		Dictionary<int, int> getItem = ConfigDataT<Shopdata>.dataMap[GConOB.ppInfo.ShopID].getItem;
		PetDataHandle petDH = DataCenter.Instance.PetDataHandle;
		PlayerData playerData = DataCenter.Instance.PlayerData;
		foreach (KeyValuePair<int, int> kvp in getItem)
		{
			playerData.AllAdd(kvp.Key, kvp.Value);
		}
		DataCenter.Instance.PlayerData = playerData;
		DataCenter.Instance.PetDataHandle = petDH;
	}

	#endregion
}
