/*
 * A top bar that shows the player's gold and diamond counts and has three buttons that open
 * ShopPanel on the matching page. OnShow fills the labels and registers GameInfoParam as a watcher
 * on PlayeData binding data, so changes to that data refresh the labels. OnHide removes the same
 * watcher, which keeps updates limited to the time the bar is visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonPanel : UIBoxBase
{
    private Text GoldNum;
    private Text DiamondNum;

    private int temp;
    public CommonPanel()
    {

    }
    protected override void OnCreate()
    {
        // All three buttons share ButtonClick, which picks the shop page by the GameObject name.
        // Renaming a child in the hierarchy breaks that match.
        this.GetElement<UIButton>("BarInfo/GoldBtn").OnBindEventClick(ButtonClick);
        this.GetElement<UIButton>("BarInfo/DiamondBtn").OnBindEventClick(ButtonClick);
        this.GetElement<UIButton>("BarInfo/EnergyBtn").OnBindEventClick(ButtonClick);
        GoldNum              = transform.Find("BarInfo/GoldBtn/Num").GetComponent<Text>();
        DiamondNum           = transform.Find("BarInfo/DiamondBtn/Num").GetComponent<Text>();
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Refreshing before the watch starts makes the labels correct as soon as the bar is shown.
        InfoRefresh();

        SingletonNoMono<BindingWatcher>.Instance.Watch(BindingDataBase.ClassType.PlayeData, GameInfoParam);
    }

    protected override void OnHide()
    {
        base.OnHide();
        SingletonNoMono<BindingWatcher>.Instance.UnWatch(BindingDataBase.ClassType.PlayeData, GameInfoParam);
    }

    public void InfoRefresh()
    {
        // Counts are looked up in PropDataInfo by the GOLD_ID and DIAMOND_ID keys. Energy has no
        // label here.
        GoldNum.text                = LocalNum(DataCenter.Instance.PlayerData.PropDataInfo[PlayerData.GOLD_ID], 0, false);
        DiamondNum.text             = LocalNum(DataCenter.Instance.PlayerData.PropDataInfo[PlayerData.DIAMOND_ID], 0, false);
      
    }
    void ButtonClick(GameObject go)
    {
        if (go.name.Equals("GoldBtn"))
        {
            // The shop page enum goes to CreateAndGetUIPage as its data argument, and Show is
            // skipped if no panel comes back.
            ShopPanel xShopPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<ShopPanel>(EnumDataDef.ShopPage.Gold, null);
            if (null != xShopPanel)
            {
                xShopPanel.Show();
            }
        }
        else if (go.name.Equals("DiamondBtn"))
        {
            ShopPanel xShopPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<ShopPanel>(EnumDataDef.ShopPage.Diamond, null);
            if (null != xShopPanel)
            {
                xShopPanel.Show();
            }
        }
        else if (go.name.Equals("EnergyBtn"))
        {
            ShopPanel xShopPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<ShopPanel>(EnumDataDef.ShopPage.Physic, null);
            if (null != xShopPanel)
            {
                xShopPanel.Show();
            }
        }
    }
    /// <summary>
    /// Any exception from InfoRefresh is swallowed, so the watcher call never throws and the labels
    /// keep their previous text.
    /// </summary>
    public void GameInfoParam(object param)
    {
        try
        {
            InfoRefresh();
        }
        catch (System.Exception)
        {
        }
    }
}
