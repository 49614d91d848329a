/*
 * Shop with four tab buttons over a horizontal scroll of goods cards cloned from the GoodsItem
 * template. A caller may set the opening tab and the panel to return to through SetStateData;
 * otherwise the gift tab is used. Each show resets the scroll and runs RefreshUI, which highlights
 * the active tab, rebuilds the cards and updates the left and right arrows; LateUpdate keeps the
 * arrows current while the list moves. After a grant, a card calls back so the panel rebuilds,
 * unless the item is marked spill. Hiding removes the cards and shows the previous panel again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System.Text;
using EnumDataDef;

public class ShopPanel : UIBoxBase, IScrollHandler
{
    public  Sprite       pageOnSprite; 
    public  Sprite       pageNormalSprite;
    private UIButton     PhysicPage{get;set;}
    private UIButton     GoldPage{get;set;}
    private UIButton     DiamondPage{get;set;}
    private UIButton     GiftPage{get;set;}
    /// <summary>
    /// Order matters: SetPages treats the button at index i as the tab whose ShopPage value is i +
    /// 1.
    /// </summary>
    private List<UIButton>    Pages{get;set;}
    private GameObject   LeftBtn{get;set;}
    private GameObject   RightBtn{get;set;}
    private ShopPage     onShowPage{get;set;}
    /// <summary>
    /// needScroll is set in InitGoodsItem and gates both arrow buttons and the refresh in
    /// LateUpdate.
    /// </summary>
    private List<int>    onShowGoods;
    private bool         needScroll;

    private ScrollRect   ShopScroll                  {get;set;}
    private GameObject   GoodsSample                 {get;set;}

    /// <summary>
    /// OnCreate reads these once, from the scroll view's rect and from the template's LayoutElement
    /// minWidth.
    /// </summary>
    private float        ScrollWidth                 {get;set;}
    private float        ItemWidth                   {get;set;}

    private RectTransform Content                     {get;set;}
    private HorizontalLayoutGroup contenLayout         {get;set;}

    /// <summary>
    /// Static, so every shop panel shares it. SetUI reads it when it sets up a card whose cost item
    /// is 10045, so it must be set before the cards are built.
    /// </summary>
    public static bool   ShowBuyInfo;
    protected override void OnCreate()
    {
        base.OnCreate();
        needScroll = false;
        onShowGoods = new List<int>();
        Pages = new List<UIButton>();
        PhysicPage = GetElement<UIButton>("Board/PhysicPage");
        PhysicPage.OnBindEventClick(OnClickPage);
        GoldPage = GetElement<UIButton>("Board/GoldPage");
        GoldPage.OnBindEventClick(OnClickPage);
        DiamondPage = GetElement<UIButton>("Board/DiamondPage");
        DiamondPage.OnBindEventClick(OnClickPage);
        GiftPage = GetElement<UIButton>("Board/GiftPage");
        GiftPage.OnBindEventClick(OnClickPage);
      
        Pages.Add(PhysicPage);
        Pages.Add(GoldPage);
        Pages.Add(DiamondPage);
        Pages.Add(GiftPage);


        LeftBtn = transform.Find("LeftBtn").gameObject;
        RightBtn = transform.Find("RightBtn").gameObject;
        GetElement<UIButton>("Board/CloseBtn").OnBindEventClick(OnClickClose);

        ShopScroll = transform.Find("Board/ShopScroll").GetComponent<ScrollRect>();
        ScrollWidth = ShopScroll.GetComponent<RectTransform>().rect.width;


        Content = ShopScroll.transform.Find("Content").GetComponent<RectTransform>();
        contenLayout = Content.GetComponent<HorizontalLayoutGroup>();
        GoodsSample = Content.transform.Find("GoodsItem").gameObject;
        ItemWidth = GoodsSample.GetComponent<LayoutElement>().minWidth;
        //预设为礼包界面
        onShowPage = ShopPage.Gift;
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Resetting to 0 scrolls to the left end before RefreshUI, so the arrows are computed for
        // that start position.
        ShopScroll.horizontalNormalizedPosition = 0;
        RefreshUI();
    }

    public override void SetStateData(object data, UIBoxBase box = null)
    {
        // data must be a boxed int or a boxed ShopPage. Any other type throws
        // InvalidCastException, and null throws NullReferenceException on unboxing. The box is
        // kept as prePanel and shown again in OnHide.
        onShowPage = (ShopPage)(int)data;
        prePanel = box;
    }


    void RefreshUI()
    {
        // Tabs first, then cards, then arrows: the arrow state depends on the needScroll value set
        // while the cards are built.
        SetPages();
        CacheGoodsItems();
        SetLeftRightBtn();
    }

    void SetPages()
    {
        for(int i=0;i<Pages.Count;i++)
        {
            // With onShowPage at value 2, the button at index 1 (GoldPage) is highlighted.
            // SetNativeSize then resizes each button to its new sprite.
            if(i+1 == (int)onShowPage)
            {
                Pages[i].SetSprit(pageOnSprite);
            }
            else
            {
                Pages[i].SetSprit(pageNormalSprite);
            }
            Pages[i].image.SetNativeSize();
        }
    } 

    void LateUpdate()
    {
        // The arrows are refreshed only while the scroll has horizontal velocity, which covers
        // dragging and inertia, and only when the list is long enough to scroll.
        if(ShopScroll.velocity.x != 0)
        {
          if(needScroll)
          {
             SetLeftRightBtn();
          }
        }
    }

    void SetLeftRightBtn()
    {
        float ScrollPos = ShopScroll.horizontalNormalizedPosition;
        // At position 0 only the right arrow shows, at 1 only the left, and in between both; with
        // needScroll false both stay hidden.
        LeftBtn.SetActive(ScrollPos>0 && needScroll);
        RightBtn.SetActive(ScrollPos<1 && needScroll);
    }


    void CacheGoodsItems()
    {
        // The ID list is refilled with the rows of the shown tab's type before InitGoodsItem
        // rebuilds the cards from it.
        onShowGoods.Clear();
        foreach(Shopdata goods in ConfigDataT<Shopdata>.dataMap.Values)
        {
            if(goods.type == (int)onShowPage)
            {
                onShowGoods.Add(goods.id);
            }
        }
        InitGoodsItem(onShowGoods);
    }

    void InitGoodsItem(List<int> idList)
    {
        RemoveDynamicElements(true);

        StringBuilder str = new StringBuilder();
        for(int i = 0;i<idList.Count;i++)
        {
            str.Length = 0;
            str.AppendFormat("GoodsItem{0}",idList[i]);
            GoodsItem goodItem = AddElement<GoodsItem>(GoodsSample, str.ToString());
            goodItem.SetUI(idList[i]);
            goodItem.OnGoodBuySucess = OnBuyGoodsSuceess;
            goodItem.Show();
        }

        // Content width is the padding plus the items plus the gaps. With padding of 20 on each
        // side, 5 items of 300 and spacing of 10: 20 + 20 + 1500 + 40 = 1580.
        float contentWidth = contenLayout.padding.left + contenLayout.padding.right + idList.Count * ItemWidth
          + (idList.Count-1) * contenLayout.spacing;

        Content.sizeDelta = new Vector2(contentWidth,475);
        // The height is fixed at 475. Scrolling turns on only when the content is wider than the
        // view by more than one item: with a 1200-wide view and 300-wide items, 1580 > 1500 turns
        // it on.
        needScroll = Content.rect.width > (ScrollWidth + ItemWidth);
    }


    void OnBuyGoodsSuceess(int goodsId)
    {
        // Items whose spill flag is set leave the cards as they are; all other items trigger a
        // full rebuild.
        if (ConfigDataT<Shopdata>.dataMap[goodsId].spill)
        {
            return;
        }
        RefreshUI();
    }




    void OnClickPage(GameObject go)
    {

        bool ChangePage = false;

        // Tabs are matched by GameObject name. Clicking the tab already shown changes nothing and
        // skips the refresh.
        switch (go.name)
        {
              case "PhysicPage":
              {
                 if (onShowPage != ShopPage.Physic)
                  {
                   onShowPage = ShopPage.Physic;
                    ChangePage = true;
                    }
                }
                 break;

              case "GoldPage":
              {
                       if (onShowPage != ShopPage.Gold)
                       {
                               onShowPage = ShopPage.Gold;
                                ChangePage = true;
                        }
                }
                  break;


               case "DiamondPage":
                {
                       if (onShowPage != ShopPage.Diamond)
                       {
                                onShowPage = ShopPage.Diamond;
                                ChangePage = true;
                        }
                 }
                   break;


                case "GiftPage":
                  {
                        if (onShowPage != ShopPage.Gift)
                        {
                            onShowPage = ShopPage.Gift;
                         ChangePage = true;
                        }
                    }
                     break;
                default:
                break;
                }
               if (ChangePage){
                      RefreshUI();

                    }
        }

   




    void OnClickClose(GameObject go)
    {
        Hide();
    }

    protected override void OnHide()
    {
        // The cards are removed here, so each show starts with an empty list until RefreshUI runs.
        // prePanel is shown again only when a caller set it.
        RemoveDynamicElements(true);

        if(prePanel != null)
        {
            prePanel.Show();
        }
    }


    public void OnScroll(PointerEventData eventData)
    {
    }
    /// <summary>
    /// One goods card. SetUI must run first because it stores the Shopdata id that PayCost and
    /// SendGoods use. The card registers for purchase results on every show and unregisters only
    /// when it is destroyed.
    /// </summary>
    class GoodsItem : UIElement, IPurchase
    {
        const string ShopImagesPath = "Image/ShopPanel/{0}";
        int id;
        public GoodsDelegate OnGoodBuySucess;


        UIImage BG{get;set;}
        UIImage GainTitle{get;set;}
        UIImage GainType{get;set;}
        UIText GainValue{get;set;}
        UIImage Content{get;set;}
        UIImage costHint{get; set;}
        UIButton CostBtn{get;set;}
        UIImage CostType{get;set;}
        UIText CostValue{get;set;}
        GameObject ExchangeImg{get;set;}


        UIImage BuyImg {get;set;}
        
        int costId;

        public delegate void GoodsDelegate(int GooodsId);

        /// <summary>
        /// Local positions for the gain icon and its value: the top pair at y 140 and the bottom
        /// pair at y -125, each 50 left or right of centre.
        /// </summary>
        Vector3 topGain = new Vector3(-50,140,0);
        Vector3 topValue = new Vector3(50,140,0);

        Vector3 buttomGain = new Vector3(-50,-125,0);
        Vector3 buttomValue = new Vector3(50,-125,0);


        protected override void OnCreate()
        {
            base.OnCreate();
            BG = GetElement<UIImage>("BG");
            GainTitle = GetElement<UIImage>("GainTitle");
            GainType = GetElement<UIImage>("GainType");
            GainValue = GetElement<UIText>("GainValue");
            Content = GetElement<UIImage>("Content");
            costHint = GetElement<UIImage>("costHint");
            CostBtn = GetElement<UIButton>("CostBtn");
            CostBtn.OnBindEventClick(OnBuyGoodsClick);
            CostType = GetElement<UIImage>("CostBtn/CostType");
            CostValue = GetElement<UIText>("CostBtn/CostValue");
            ExchangeImg = transform.Find("CostBtn/ExchangeImg").gameObject;
            BuyImg = GetElement<UIImage>("CostBtn/BuyImg");

        }

        void OnBuyGoodsClick(GameObject go)
        {
            // A money card is ordered under its own id; onPurchaseSuccessed grants the paid answer.
            if(ConfigDataT<Shopdata>.dataMap[id].costItem == 10045)
            {
                PurchaseManager.Instance.OrderItem(id);
            }
            else if(PayCost())
            {
                SendGoods();
            }
        }

        bool PayCost()
        {
            bool ok = false; 
            // For any cost item other than 10045, the cost is taken from the player through
            // MinusProp and its result is returned. costValue is truncated to int, so 99.9 becomes
            // 99. For 10045 nothing is deducted and the result is always true.
            costId = ConfigDataT<Shopdata>.dataMap[id].costItem;
            float costValue = ConfigDataT<Shopdata>.dataMap[id].costValue;
            PlayerData _Player = DataCenter.Instance.PlayerData;
            if(costId != 10045)
            {
                ok = _Player.MinusProp(costId,(int)costValue);
                DataCenter.Instance.PlayerData = _Player;
            }
            else
            {
                ok = true;
            }

            return ok;
        }


        /// <summary>
        /// Adds every entry of the item's getItem map to the player by item ID and count, then
        /// assigns the player data back. The pet handle is read and assigned back unchanged.
        /// </summary>
        void SendGoods()
        {
            Dictionary<int, int> awards = ConfigDataT<Shopdata>.dataMap[id].getItem;
            PetDataHandle _PetDataHandle = DataCenter.Instance.PetDataHandle;
            PlayerData _Player = DataCenter.Instance.PlayerData;

            foreach (KeyValuePair<int, int> kv in awards)
            {
                _Player.AllAdd(kv.Key, kv.Value);
            }

            DataCenter.Instance.PlayerData = _Player;

            DataCenter.Instance.PetDataHandle = _PetDataHandle;
            // The buy callback runs before the reward panel is created, so the shop may already be
            // rebuilding its cards at that point.
            if(OnGoodBuySucess != null)
            {
                OnGoodBuySucess(id);
            }

            // The reward panel receives the same awards map that was just granted, along with an
            // image folder and a title sprite name.
            GetPropContextInfo info = new GetPropContextInfo(awards, "Image/DailyPanel/",
                "TitleCongratulationsGet", null, null);


            DLGetPropPanel dlPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLGetPropPanel>(info, null);
            if (null != dlPanel)
            {
                dlPanel.Show();
            }

        }



        public void SetUI(int goodsId)
        {
            // id is stored first because every later lookup here, and in PayCost and SendGoods,
            // uses it.
            id = goodsId;
            StringBuilder str = new StringBuilder();
            int gainTitleId = ConfigDataT<Shopdata>.dataMap[id].giftTitleId;


            int gainKey = ConfigDataT<Shopdata>.dataMap[id].type;
            int costKey = ConfigDataT<Shopdata>.dataMap[id].costItem;

            if (gainTitleId > 0)
            {
                str.Length = 0;
                str.AppendFormat(ShopImagesPath, gainTitleId);
                GainTitle.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(str.ToString()));
                GainTitle.image.SetNativeSize();
                GainTitle.Show();
            }

            // Types below 4 show a single reward. The loop breaks after the first getItem entry in
            // enumeration order and uses its key for the icon and its count for the text. Types 0
            // to 2 place the reward at the top, type 3 at the bottom, and types 4 and above hide
            // it.
            if(gainKey <4)
            {
                str.Length = 0;
                
                int shownCount = 0;
                foreach(KeyValuePair<int,int> item in ConfigDataT<Shopdata>.dataMap[id].getItem)
                {
                    if(shownCount>0)
                       break;
                    str.AppendFormat("Image/CommonIcon/{0}",item.Key);
                    GainType.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(str.ToString()));

                    GainValue.SetText(item.Value.ToString());
                    shownCount ++;
                }

                if(gainKey < 3)
                {
                    GainType.transform.localPosition = topGain;
                    GainValue.transform.localPosition = topValue;
                 }
                 else
                 {
                    GainType.transform.localPosition = buttomGain;
                    GainValue.transform.localPosition = buttomValue;
                 }

                 GainType.Show();
                 GainValue.Show();

            }
            else
            {
                GainType.Hide();
                GainValue.Hide();
            }

            str.Length = 0;
            str.AppendFormat(ShopImagesPath, ConfigDataT<Shopdata>.dataMap[id].baseMapId);
            BG.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(str.ToString()));

            str.Length = 0;
            int artId = ConfigDataT<Shopdata>.dataMap[id].artId;
            Content.gameObject.SetActive(artId > 0);
            if(artId > 0)
            {
                str.AppendFormat(ShopImagesPath,artId);
                Content.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(str.ToString()));
                Content.image.SetNativeSize();
            }
                     

            str.Length = 0;
            float costValue = ConfigDataT<Shopdata>.dataMap[id].costValue;

            // Cost item 10045 swaps the price display for the buy image and the hint. Every other
            // cost item shows its icon and amount; for example, a costValue of 6.5 displays as
            // 6.5.
            if(costKey != 10045)
            { 
               CostType.gameObject.SetActive(true); 
               ExchangeImg.SetActive(true);
               BuyImg.gameObject.SetActive(false);
               CostValue.gameObject.SetActive(true); 
               costHint.Hide();
                
               str.AppendFormat("Image/CommonIcon/{0}",costKey);
               Sprite costIcon = ObjectLoader.GetSpriteBySpriteHolder(str.ToString());
               // The cost icon is replaced only when the sprite loads; otherwise the previous icon
               // stays.
               if(costIcon != null)
                {
                    CostType.SetSprit(costIcon);
                }
               CostValue.SetText(costValue.ToString());
            }
            else
            {
               CostType.gameObject.SetActive(false); 
               ExchangeImg.SetActive(false); 
               BuyImg.gameObject.SetActive(true);
               CostValue.gameObject.SetActive(false);
               costHint.Show();

               str.AppendFormat(ShopImagesPath, ConfigDataT<Shopdata>.dataMap[id].costHintId);
               Sprite costIcon = ObjectLoader.GetSpriteBySpriteHolder(str.ToString());

               if(costIcon != null)
               {
                  costHint.SetSprit(costIcon);
               }
               // The static ShowBuyInfo decides the hint's final visibility, overriding the Show
               // call above.
               costHint.gameObject.SetActive(ShopPanel.ShowBuyInfo);
            }
        
        }

        protected override void OnShow()
        {
            base.OnShow();
            PurchaseManager.Instance.RegisterNotify(this);
        }   

        void OnDestroy()
        {
            PurchaseManager.Instance.UnRegisterNotify(this);
        }

        #region OverrideIPurchase
        public void onPurchaseSuccessed(int type)
        {
            if(type == id)
            {
                SendGoods();
            }
        }

        public void onPurchaseFailed()
        {
        }
        
        #endregion
    }

}
