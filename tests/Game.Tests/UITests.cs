/*
 * Drives the game's UI pages through the booted game. Each test calls TestGame.Boot and opens
 * pages with Show, Hide and Host clicks on children found by hierarchy path. It then checks text,
 * sprite names, active flags, player data and the pause state. All tests share one GameState and
 * one PlayerData through the static GS and Player properties, so each test saves the values it
 * changes and writes them back at the end. It also reassigns DataCenter.Instance.PlayerData after
 * the restore. Pages opened by a click are looked up afterwards with GetUIPage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UITests
{
    /// <summary>
    /// Read on every access, so after ChangeGS it returns the new state and that state's pages.
    /// </summary>
    static GameState GS => GameStateManager.Instance.pCurrentGS;
    static PlayerData Player => DataCenter.Instance.PlayerData;

    /// <summary>
    /// The path is slash-separated below the page. A wrong path makes Find return null, so the test
    /// fails here with an exception rather than at an assert.
    /// </summary>
    static GameObject Child(UIBoxBase page, string path) => page.transform.Find(path).gameObject;
    static string TextOf(UIBoxBase page, string path) => Child(page, path).GetComponent<Text>().text;
    /// <summary>
    /// Goes through Host so the element's click handling runs the same way a real press would.
    /// </summary>
    static void Click(UIBoxBase page, string path) => Host.Click(Child(page, path));

    /// <summary>
    /// Joins the names of the active cards under the shop's scroll content in hierarchy order, for
    /// example "GoodsItem103,GoodsItem104". Inactive cards are skipped, so the string shows which
    /// cards a tab lets through.
    /// </summary>
    static string Cards(ShopPanel shop)
    {
        var names = new List<string>();
        foreach (Transform card in shop.transform.Find("Board/ShopScroll/Content"))
        {
            if (card.gameObject.activeSelf) names.Add(card.name);
        }
        return string.Join(",", names);
    }

    [Fact]
    public void CommonPanel_RefreshesOnDataChangeOnlyWhileShownAndOpensShopTabs()
    {
        TestGame.Boot();
        // Starting gold, kept for the restore at the end.
        int gold = Player.PropDataInfo[PlayerData.GOLD_ID];
        CommonPanel common = GS.CreateAndGetUIPage<CommonPanel>();
        common.Show();
        // Writing the dictionary alone is not what the assert relies on. Reassigning PlayerData
        // next is what must refresh the shown page's gold label to gold + 5.
        Player.PropDataInfo[PlayerData.GOLD_ID] = gold + 5;
        DataCenter.Instance.PlayerData = Player;
        Assert.Equal((gold + 5).ToString(), TextOf(common, "BarInfo/GoldBtn/Num"));

        // The diamond bar button opens ShopPanel on the diamond tab. Tab state is read from the
        // page buttons' sprite names, "PageOn" or "PageNormal".
        Click(common, "BarInfo/DiamondBtn");
        ShopPanel shop = GS.GetUIPage<ShopPanel>();
        Assert.True(shop.pIsShow);
        Assert.Equal("PageOn", Child(shop, "Board/DiamondPage").GetComponent<Image>().sprite.name);
        Assert.Equal("PageNormal", Child(shop, "Board/GiftPage").GetComponent<Image>().sprite.name);
        // Clicking the energy button while the shop is already shown moves it to the physic tab.
        Click(common, "BarInfo/EnergyBtn");
        Assert.Equal("PageOn", Child(shop, "Board/PhysicPage").GetComponent<Image>().sprite.name);
        shop.Hide();

        // The page is hidden before gold is set back and PlayerData reassigned. The label must
        // still read gold + 5, which proves a hidden page ignores data changes. This step also
        // restores the starting gold.
        common.Hide();
        Player.PropDataInfo[PlayerData.GOLD_ID] = gold;
        DataCenter.Instance.PlayerData = Player;
        Assert.Equal((gold + 5).ToString(), TextOf(common, "BarInfo/GoldBtn/Num"));
    }

    [Fact]
    public void ShopPanel_OpensOnTheCallersTabAndShowsThePreviousPageOnClose()
    {
        TestGame.Boot();
        CommonPanel common = GS.CreateAndGetUIPage<CommonPanel>();
        // The extra arguments set the opening tab and the page to return to. CloseBtn later shows
        // that page.
        ShopPanel shop = GS.CreateAndGetUIPage<ShopPanel>(EnumDataDef.ShopPage.Gold, common);
        shop.Show();
        Assert.Equal("PageOn", Child(shop, "Board/GoldPage").GetComponent<Image>().sprite.name);
        Assert.Equal("GoodsItem201", Cards(shop));
        // With the single card on the gold tab, both arrow buttons must be inactive.
        Assert.False(Child(shop, "LeftBtn").activeSelf);
        Assert.False(Child(shop, "RightBtn").activeSelf);

        Click(shop, "Board/GiftPage");
        Assert.Equal("PageOn", Child(shop, "Board/GiftPage").GetComponent<Image>().sprite.name);
        Assert.Equal("PageNormal", Child(shop, "Board/GoldPage").GetComponent<Image>().sprite.name);
        // The free pass rewards 101 and 102 (type 0) stay out of every tab.
        Assert.Equal("GoodsItem103,GoodsItem104", Cards(shop));
        Click(shop, "Board/PhysicPage");
        Assert.Equal("GoodsItem301", Cards(shop));
        Click(shop, "Board/DiamondPage");
        Assert.Equal("GoodsItem401", Cards(shop));

        // Common was created but never shown in this test, so its shown state after close must
        // come from the page passed at creation.
        Click(shop, "Board/CloseBtn");
        Assert.False(shop.pIsShow);
        Assert.True(common.pIsShow);
        common.Hide();
    }

    [Fact]
    public void ShopPanel_BuysWithDiamondsRefusesTooFewAndOrdersAMoneyCardUnpaid()
    {
        TestGame.Boot();
        int gold = Player.PropDataInfo[PlayerData.GOLD_ID], diamond = Player.PropDataInfo[PlayerData.DIAMOND_ID];
        CommonPanel common = GS.CreateAndGetUIPage<CommonPanel>();
        common.Show();
        // The gold bar button opens the shop on the gold tab, where card 201 sits.
        Click(common, "BarInfo/GoldBtn");
        ShopPanel shop = GS.GetUIPage<ShopPanel>();
        // 15 diamonds allow one buy at 10, leaving 5. The second buy then needs 10 and must be
        // refused.
        Player.PropDataInfo[PlayerData.DIAMOND_ID] = 15;

        // Card 201 gives 1000 gold for 10 diamonds.
        Click(shop, "Board/ShopScroll/Content/GoodsItem201/CostBtn");
        Assert.Equal(gold + 1000, Player.PropDataInfo[PlayerData.GOLD_ID]);
        Assert.Equal(5, Player.PropDataInfo[PlayerData.DIAMOND_ID]);
        // The popup lists the amount gained, 1000, in its first row.
        DLGetPropPanel popup = GS.GetUIPage<DLGetPropPanel>();
        Assert.True(popup.pIsShow);
        Assert.Equal("1000", TextOf(popup, "Content/InfoList/ContextInfo0/Text"));
        // The popup is closed before the second buy so its hidden state afterwards shows that the
        // refused buy opened nothing.
        Click(popup, "Content/BtnSure");

        // With only 5 diamonds the buy must change neither gold nor diamonds.
        Click(shop, "Board/ShopScroll/Content/GoodsItem201/CostBtn");
        Assert.Equal(gold + 1000, Player.PropDataInfo[PlayerData.GOLD_ID]);
        Assert.Equal(5, Player.PropDataInfo[PlayerData.DIAMOND_ID]);
        Assert.False(popup.pIsShow);

        // Card 401 gives 60 diamonds for money: the store answers unpaid.
        Click(shop, "Board/DiamondPage");
        // Diamonds stay at 5 and no popup appears, so an unpaid order grants nothing.
        Click(shop, "Board/ShopScroll/Content/GoodsItem401/CostBtn");
        Assert.Equal(5, Player.PropDataInfo[PlayerData.DIAMOND_ID]);
        Assert.False(popup.pIsShow);

        shop.Hide();
        common.Hide();
        Player.PropDataInfo[PlayerData.GOLD_ID] = gold;
        Player.PropDataInfo[PlayerData.DIAMOND_ID] = diamond;
        DataCenter.Instance.PlayerData = Player;
    }

    [Fact]
    public void DailyPanel_ResetsOnANewDayOnlyAndRunsTheSignGuide()
    {
        TestGame.Boot();
        // Also records whether guide 10 was already finished, so the cleanup removes it only if
        // this test added it.
        int day = Player.GameDay, year = Player.GameYear, flags = Player.DailyRegistration;
        bool signGuided = Player.FinishedGuides.Contains(10);
        DailyPanel daily = GS.CreateAndGetUIPage<DailyPanel>();
        UIButtonDot2 sign = daily.GetElement<UIButtonDot2>("BtnClick");

        // GameDay 0 makes Show treat the visit as a new day. The flags (1<<6)|(1<<7)|(1<<8)|1,
        // which is 64+128+256+1 = 449, are cleared to 0. SystemConfig's day becomes today's
        // DayOfYear.
        Player.GameDay = 0;
        Player.DailyRegistration = (1 << 6) | (1 << 7) | (1 << 8) | 1;
        daily.Show();
        Assert.Equal(0, Player.DailyRegistration);
        Assert.Equal(DateTime.Now.DayOfYear, SystemConfig.Instance.GameDay);
        // The reset state shows no dot on BtnClick and sets a material on the sign button's image.
        Assert.False(Child(daily, "BtnClick/Dot").activeSelf);
        Assert.NotNull(sign.image.material);
        daily.Hide();

        // GameDay now equals today from the previous Show, so this Show keeps the flags 64|256 =
        // 320 untouched. It turns the dot on and clears the material.
        Player.DailyRegistration = (1 << 6) | (1 << 8);
        daily.Show();
        Assert.Equal((1 << 6) | (1 << 8), Player.DailyRegistration);
        Assert.True(Child(daily, "BtnClick/Dot").activeSelf);
        Assert.Null(sign.image.material);

        // With guide 10 removed, a reshow followed by the sign click runs the guide. That adds 10
        // back and leaves the page shown.
        Player.FinishedGuides.Remove(10);
        daily.Hide();
        daily.Show();
        Click(daily, "BtnClick");
        Assert.Contains(10, Player.FinishedGuides);
        Assert.True(daily.pIsShow);
        Click(daily, "Close");
        Assert.False(daily.pIsShow);

        Player.GameDay = day;
        Player.GameYear = year;
        Player.DailyRegistration = flags;
        // Guide 10 is only removed when it was absent at the start.
        if (!signGuided)
        {
            Player.FinishedGuides.Remove(10);
        }
        DataCenter.Instance.PlayerData = Player;
    }

    [Fact]
    public void EndlessPanel_ClaimsTheRewardAndKeepsTheSelection()
    {
        TestGame.Boot();
        // A copy, because the test writes to EndlessState. The copy is assigned back at the end.
        var states = new Dictionary<int, int>(Player.EndlessState);
        int gold = Player.PropDataInfo[PlayerData.GOLD_ID], weekly = Player.WeeklyHighScore;
        DateTime refresh = Player.EndlessRefreshTime;
        // State 2 for task 6001 makes the claim button show. Claiming moves the state to 3 and
        // adds 100 gold.
        Player.EndlessState[6001] = 2;
        // A refresh time eight days back makes Show reset the weekly high score from 50 to 0.
        Player.EndlessRefreshTime = DateTime.Now.AddDays(-8);
        Player.WeeklyHighScore = 50;
        EndlessPanel endless = GS.CreateAndGetUIPage<EndlessPanel>();
        endless.Show();
        Assert.Equal(0, Player.WeeklyHighScore);
        // Showing the endless page also brings up CommonPanel.
        Assert.True(GS.GetUIPage<CommonPanel>().pIsShow);
        Assert.True(Child(endless, "TaskBoard/GainGrid/GainRewBtn").activeSelf);

        Click(endless, "TaskBoard/GainGrid/GainRewBtn");
        Assert.Equal(gold + 100, Player.PropDataInfo[PlayerData.GOLD_ID]);
        Assert.Equal(3, Player.EndlessState[6001]);
        Assert.True(Child(endless, "TaskBoard/GainGrid/GainedTag").activeSelf);
        Assert.False(Child(endless, "TaskBoard/GainGrid/GainRewBtn").activeSelf);
        DLGetPropPanel popup = GS.GetUIPage<DLGetPropPanel>();
        Assert.True(popup.pIsShow);
        Assert.Equal("100", TextOf(popup, "Content/InfoList/ContextInfo0/Text"));
        Click(popup, "Content/BtnSure");
        // Closing the reward popup must leave the game unpaused.
        Assert.False(TimeManager.Instance.pIsPause);

        // Selecting the third task shows the lock tag. After a Hide, one frame and a Show, the
        // page must still show that task's description.
        Click(endless, "TowerScroll/Content/TaskItem3");
        Assert.True(Child(endless, "TaskBoard/LockTag").activeSelf);
        endless.Hide();
        TestGame.Frames(1);
        endless.Show();
        Assert.Equal("Pick up 3 golden stars", TextOf(endless, "TaskBoard/TaskCont/Dsc"));

        // Back hides the endless page and shows MainPanel. Both MainPanel and CommonPanel are then
        // hidden by hand.
        Click(endless, "BackBtn");
        Assert.False(endless.pIsShow);
        Assert.True(GS.GetUIPage<MainPanel>().pIsShow);
        GS.GetUIPage<MainPanel>().Hide();
        GS.GetUIPage<CommonPanel>().Hide();
        Player.EndlessState = states;
        Player.EndlessRefreshTime = refresh;
        Player.WeeklyHighScore = weekly;
        Player.PropDataInfo[PlayerData.GOLD_ID] = gold;
        DataCenter.Instance.PlayerData = Player;
    }

    [Fact]
    public void PassInfoPanel_ShowsThePassOnceAndBacksToThePassMap()
    {
        TestGame.Boot();
        // Saves the current pass and guide group entry 2 so both can be put back.
        int pass = DataCenter.Instance.PassData.curGamePass, guide = Player.GuideGroup[2];
        DataCenter.Instance.PassData.curGamePass = 1;
        Player.GuideGroup[2] = 1;
        PassInfoPanel info = GS.CreateAndGetUIPage<PassInfoPanel>();
        // The asserts run on a second Show, after a Show/Hide pair and after hiding CommonPanel.
        info.Show();
        info.Hide();
        GS.GetUIPage<CommonPanel>().Hide();
        info.Show();
        Assert.True(Child(info, "Finger").activeSelf);
        Assert.Equal("Collect 100 gold", TextOf(info, "DetailBoard/Goals/GoalItem1/Text"));
        Assert.NotNull(Child(info, "DetailBoard/Goals/GoalItem2"));
        // The true argument counts inactive children too, so all four goal items are included.
        Assert.Equal(4, info.GetComponentsInChildren<GoalItem>(true).Length);
        Assert.Equal("12", TextOf(info, "IdleBoard/PowerUp/ScorIncValue"));

        // Back opens DLPassSelectPanel with pass 2 numbered, pass 1 showing a star background but
        // no first star, and pass 3 locked.
        Click(info, "BackBtn");
        Assert.False(info.pIsShow);
        DLPassSelectPanel select = GS.GetUIPage<DLPassSelectPanel>();
        Assert.True(select.pIsShow);
        Assert.Equal("2", TextOf(select, "PassItem2/PassNum"));
        Assert.False(Child(select, "PassItem1/Star1").activeSelf);
        Assert.True(Child(select, "PassItem1/StarBg").activeSelf);
        Assert.True(Child(select, "PassItem3/LockImg").activeSelf);
        select.Hide();
        GS.GetUIPage<CommonPanel>().Hide();
        Player.GuideGroup[2] = guide;
        DataCenter.Instance.PlayerData = Player;
        DataCenter.Instance.PassData.curGamePass = pass;
    }

    [Fact]
    public void PausePanel_ContinueCountsDownBeforeResumingAndHomeGoesToMain()
    {
        TestGame.Boot();
        int pass = DataCenter.Instance.PassData.curGamePass;
        DataCenter.Instance.PassData.curGamePass = 1;
        // Two frames let GSEndless load, after which GS returns the endless state's pages.
        GameStateManager.Instance.ChangeGS<GSEndless>();
        TestGame.Frames(2);
        PausePanel pause = GS.CreateAndGetUIPage<PausePanel>();
        pause.Show();
        Assert.True(TimeManager.Instance.pIsPause);

        Click(pause, "InfoList/ContinueBtn");
        Assert.False(pause.pIsShow);
        DLGamePanel game = GS.GetUIPage<DLGamePanel>();
        Assert.Equal("3", TextOf(game, "NumFlash"));
        // At the default 0.02 per frame, 100 frames is 2 seconds and the game must still be
        // paused. 60 more frames (3.2 seconds in all) must resume it and hide NumFlash, which
        // started at "3".
        TestGame.Frames(100);
        Assert.True(TimeManager.Instance.pIsPause);
        TestGame.Frames(60);
        Assert.False(TimeManager.Instance.pIsPause);
        Assert.False(Child(game, "NumFlash").activeSelf);

        pause.Show();
        // BackMapBtn must switch to GSMain, show MainPanel and leave the game unpaused.
        Click(pause, "InfoList/BackMapBtn");
        Assert.Equal(EGameState.GSMain, GS.pGameState);
        Assert.True(GS.GetUIPage<MainPanel>().pIsShow);
        Assert.False(TimeManager.Instance.pIsPause);

        // Returns to GSMy, the state Boot waits for, and gives it five frames so later tests find
        // it loaded.
        GameStateManager.Instance.ChangeGS<GSMy>();
        TestGame.Frames(5);
        DataCenter.Instance.PassData.curGamePass = pass;
    }

    [Fact]
    public void DLGetPropPanel_HidesItselfOnceAfterItsTime()
    {
        TestGame.Boot();
        int calls = 0;
        var gains = new Dictionary<int, int> { { PlayerData.GOLD_ID, 7 } };
        // The last argument is the close callback. Counting its calls checks that it runs exactly
        // once.
        var info = new GetPropContextInfo(gains, "", "", null, ok => calls++);
        DLGetPropPanel popup = GS.CreateAndGetUIPage<DLGetPropPanel>(info);
        popup.Show();
        Assert.True(TimeManager.Instance.pIsPause);
        Assert.Equal("7", TextOf(popup, "Content/InfoList/ContextInfo0/Text"));
        // 140 frames (2.8 seconds) keep the popup shown, while 152 frames (3.04 seconds) hide it
        // and unpause. 160 further frames must not call the callback again.
        TestGame.Frames(140);
        Assert.True(popup.pIsShow);
        TestGame.Frames(12);
        Assert.False(popup.pIsShow);
        Assert.False(TimeManager.Instance.pIsPause);
        TestGame.Frames(160);
        Assert.Equal(1, calls);

        // Shown with GuideGroup[1] at 0, this popup must be gone within 32 frames (0.64 seconds).
        // The next one, shown with the entry at 1, must still be up after 32 frames and is closed
        // with BtnSure.
        Player.GuideGroup[1] = 0;
        popup = GS.CreateAndGetUIPage<DLGetPropPanel>(new GetPropContextInfo(gains, "", "", null, null));
        popup.Show();
        Player.GuideGroup[1] = 1;
        TestGame.Frames(32);
        Assert.False(popup.pIsShow);
        popup = GS.CreateAndGetUIPage<DLGetPropPanel>(new GetPropContextInfo(gains, "", "", null, null));
        popup.Show();
        TestGame.Frames(32);
        Assert.True(popup.pIsShow);
        Click(popup, "Content/BtnSure");

        // Behind a shown pause page the game stays paused, and the caller still hears of the close.
        PausePanel pause = GS.CreateAndGetUIPage<PausePanel>();
        pause.Show();
        GS.CreateAndGetUIPage<DLGetPropPanel>(new GetPropContextInfo(gains, "", "", null, ok => calls++)).Show();
        // calls reaching 2 shows the callback of the popup shown on top of the pause page ran.
        Click(popup, "Content/BtnSure");
        Assert.Equal(2, calls);
        Assert.True(TimeManager.Instance.pIsPause);
        pause.Hide();
        // Resumes explicitly so later tests start unpaused.
        TimeManager.Instance.GameResume();
    }

    [Fact]
    public void CodeActivityPanel_MirrorsTheCodeAndTipsOnAnUnreadableCode()
    {
        TestGame.Boot();
        CodeActivityPanel code = GS.CreateAndGetUIPage<CodeActivityPanel>();
        code.Show();
        // Sets the input's inner Text directly. Sure must then copy it into ExchangeTxt without
        // opening a tip.
        Child(code, "InputField/Text").GetComponent<Text>().text = "ABC123";
        Click(code, "SureBtn");
        Assert.Equal("ABC123", TextOf(code, "ExchangeTxt"));
        // The tip page may not exist yet, so either null or hidden passes.
        Assert.True(GS.GetUIPage<DLTipPanel>() == null || !GS.GetUIPage<DLTipPanel>().pIsShow);

        // A null text makes Sure show DLTipPanel with its error message. The tip's own SureBtn
        // hides it again.
        Child(code, "InputField/Text").GetComponent<Text>().text = null;
        Click(code, "SureBtn");
        DLTipPanel tip = GS.GetUIPage<DLTipPanel>();
        Assert.True(tip.pIsShow);
        Assert.Equal("验证码有误!", TextOf(tip, "Content"));
        Click(tip, "SureBtn");
        Assert.False(tip.pIsShow);
        Click(code, "CloseBtn");
        Assert.False(code.pIsShow);
    }

    [Fact]
    public void SmallPages_PerfectPaymentInfoAndBattleKills()
    {
        TestGame.Boot();
        DLPerfectUIPanel perfect = GS.CreateAndGetUIPage<DLPerfectUIPanel>();
        perfect.Show();
        Transform image = perfect.transform.Find("Image");
        // Each of the eight PlayAnimation calls must restart at alpha 0 with a "Perfect_" sprite.
        // After 20 frames (0.4 seconds) it must reach alpha 1 at unit scale, so every replay
        // resets fully.
        for (int i = 0; i < 8; i++)
        {
            perfect.PlayAnimation();
            Assert.Equal(0f, image.GetComponent<Image>().color.a);
            Assert.StartsWith("Perfect_", image.GetComponent<Image>().sprite.name);
            TestGame.Frames(20);
            Assert.Equal(1f, image.GetComponent<Image>().color.a);
            Assert.Equal(Vector3.one, image.localScale);
        }
        perfect.Hide();

        GS.CreateAndGetUIPage<MyInfoPanel>();
        // SetInfo is static and must write into the page created on the line above.
        MyInfoPanel.SetInfo("hello");
        Assert.Equal("hello", TextOf(GS.GetUIPage<MyInfoPanel>(), "InfoTxt"));

        PaymentPanel payment = GS.CreateAndGetUIPage<PaymentPanel>();
        // The payment page pauses the game on Show and resumes it on Hide.
        payment.Show();
        Assert.True(TimeManager.Instance.pIsPause);
        payment.Hide();
        Assert.False(TimeManager.Instance.pIsPause);

        int kills = GameData.Instance.BattleSpaceKillMasterNum;
        BattleSpacePanel battle = GS.CreateAndGetUIPage<BattleSpacePanel>();
        battle.Show();
        // The kill count is set after Show. One frame later the score reads it as orange rich
        // text, so the label updates during frames and not only on Show.
        GameData.Instance.BattleSpaceKillMasterNum = 4;
        TestGame.Frames(1);
        Assert.Equal("<color=orange>4</color>", TextOf(battle, "BattleBar/ScoreTxt"));
        Assert.False(Child(battle, "BattleBar/Flag").activeSelf);
        battle.Hide();
        GameData.Instance.BattleSpaceKillMasterNum = kills;
    }
}
