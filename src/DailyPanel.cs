/*
 * Shows the daily sign-in box. OnCreate binds the close and sign buttons to one handler. Each
 * OnShow starts guide step 10 if the player hasn't finished it, then compares today with the saved
 * GameDay and GameYear. On a new day it clears the daily flags, clears the seven-day record too
 * when states 6 and 7 both hold, stores today and saves. On the same day it only sets the sign
 * button's look from state 8.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DailyPanel : UIBoxBase
{
    /// <summary>
    /// Kept as a field because OnShow restyles it and the guide step receives it.
    /// </summary>
    private UIButtonDot2 BtnClick;
    
    protected override void OnCreate()
    {
        base.OnCreate();
        this.GetElement<UIButton>("Close").OnBindEventClick(ButtonClick);
        BtnClick = this.GetElement<UIButtonDot2>("BtnClick");
        //为按钮绑事件
        BtnClick.OnBindEventClick(ButtonClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
        if (!DataCenter.Instance.PlayerData.FinishedGuides.Contains(10))
        {
            //打开每日面板、如果未完成引导，开始第10步引导
            DLGuideManager.Instance.StartGuide(new GuidStep10SignDaily(BtnClick));
        }

       
        // A later day of year or a later year both count as a new day, so going from day 365 to
        // day 1 of the next year still resets.
        if (DateTime.Now.DayOfYear > DataCenter.Instance.PlayerData.GameDay||DateTime.Now.Year > DataCenter.Instance.PlayerData.GameYear)
        {
            //跨天重置签到信息
            BtnClick.ShowAndHide(false);
            BtnClick.image.material = Resources.Load<Material>("Materials/UIShader/Reflection");
            //如果昨日七天完成，清理LDSdata
            if (DataCenter.Instance.PlayerData.DailyStateCheck(6)&& DataCenter.Instance.PlayerData.DailyStateCheck(7))
            {
                DataCenter.Instance.PlayerData.DailySevenClean();
                DataCenter.Instance.PlayerData.DailyFlagClean();
            }
            else
            {
                DataCenter.Instance.PlayerData.DailyFlagClean();
            }

            // Storing and saving today here makes the reset run once per day; later shows that day
            // take the else branch.
            DataCenter.Instance.PlayerData.GameDay = DateTime.Now.DayOfYear;
            DataCenter.Instance.PlayerData.GameYear = DateTime.Now.Year;
            DataCenter.Instance.PlayerData.SaveConfigData();
        }
        else
        {
            if (DataCenter.Instance.PlayerData.DailyStateCheck(8))
            {
                BtnClick.ShowAndHide(true);
                BtnClick.image.material = null;
            }
            else
            {
                BtnClick.ShowAndHide(false);
                BtnClick.image.material = Resources.Load<Material>("Materials/UIShader/Reflection");
            }
        }
    }

    protected override void OnHide()
	{
        base.OnHide();
    }

    public void ButtonClick(GameObject go)
    {
        // Only a button named Close hides the box.
        if (go.name.Equals("Close"))
		{
            Hide();
		}
	}
}
