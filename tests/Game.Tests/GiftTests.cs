/*
 * Drives the gift and offer pages of the booted game by clicking their buttons through Host.Click,
 * and checks what the player is granted, what purchase listeners hear and how GiftManager's state
 * moves on. Store.BillingStore.Paid decides whether an order is answered as paid. Player items are
 * read through Count, which looks in the DL dictionary first. Keeping wraps each test and puts the
 * items, the gift state and the store flag back, since all tests share one PlayerData and one
 * GiftManager.
 */
using System.Collections.Generic;
using EnumDataDef;
using UnityEngine;
using Xunit;

public class GiftTests
{
    /// <summary>
    /// Told every purchase result while registered.
    /// </summary>
    class Listener : IPurchase
    {
        /// <summary>
        /// Counts failed orders; Paid keeps the type of each successful order, in order.
        /// </summary>
        public int Failed;
        public List<int> Paid = new List<int>();
        public void onPurchaseSuccessed(int type) { Paid.Add(type); }
        public void onPurchaseFailed() { Failed++; }
    }

    static GameState GS
    {
        get { return GameStateManager.Instance.pCurrentGS; }
    }

    static void Click(UIBoxBase page, string path)
    {
        // Finds the button under the page by its path in the hierarchy and clicks it through Host.
        Host.Click(page.transform.Find(path).gameObject);
    }

    static int Count(int id)
    {
        PlayerData p = DataCenter.Instance.PlayerData;
        // An id in DLPropDataInfo is read from there and any other id from PropDataInfo; an id in
        // neither gives 0.
        Dictionary<int, int> counts = p.DLPropDataInfo.ContainsKey(id) ? p.DLPropDataInfo : p.PropDataInfo;
        int n;
        counts.TryGetValue(id, out n);
        return n;
    }

    /// <summary>
    /// Runs the body and puts the player's items, the gift state and the store back.
    /// </summary>
    static void Keeping(System.Action body)
    {
        TestGame.Boot();
        PlayerData p = DataCenter.Instance.PlayerData;
        // Copies, not references, so the body's changes do not reach the kept values.
        Dictionary<int, int> props = new Dictionary<int, int>(p.PropDataInfo);
        Dictionary<int, int> dlProps = new Dictionary<int, int>(p.DLPropDataInfo);
        try
        {
            body();
        }
        finally
        {
            Store.BillingStore.Paid = false;
            GiftManager.Instance.ChangeGiftState(GiftState.Nagative);
            // Refilled in place, so anything that holds these dictionaries sees the restored
            // counts.
            p.PropDataInfo.Clear();
            foreach (KeyValuePair<int, int> kv in props) p.PropDataInfo[kv.Key] = kv.Value;
            p.DLPropDataInfo.Clear();
            foreach (KeyValuePair<int, int> kv in dlProps) p.DLPropDataInfo[kv.Key] = kv.Value;
            DataCenter.Instance.PlayerData = p;
        }
    }

    [Fact]
    public void OfferGrantsOnlyAPaidOrderOnceAndReenablesTheSureButtonAfterAFailure()
    {
        Keeping(() =>
        {
            Listener listener = new Listener();
            PurchaseManager.Instance.RegisterNotify(listener);
            // Row 103 with pay type 7; 7 is what a successful order reports to listeners.
            FirePackagePanel page = GS.CreateAndGetUIPage<FirePackagePanel>(new PackagePaymentInfo { ShopID = 103, payAction = 7 });
            page.Show();
            int gold = Count(PlayerData.GOLD_ID);
            try
            {
                Click(page, "SureBtn");
                Click(page, "SureBtn");
                // Each order was answered unpaid, and the failure let the next click order again.
                Assert.Equal(2, listener.Failed);
                Assert.Equal(gold, Count(PlayerData.GOLD_ID));

                // From here on, orders are answered as paid.
                Store.BillingStore.Paid = true;
                Click(page, "SureBtn");
                Click(page, "SureBtn");
                // A paid order leaves the button blocked for the rest of this showing.
                Assert.Equal(new List<int> { 7 }, listener.Paid);
                // Row 103 grants row 104's items, then the page hides after its show time.
                Assert.Equal(gold + 500, Count(PlayerData.GOLD_ID));
                // Sixty frames are run to let the page hide; the reward popup is then open and is
                // hidden so that later checks start clean.
                TestGame.Frames(60);
                Assert.False(page.pIsShow);
                Assert.True(GS.GetUIPage<DLGetPropPanel>().pIsShow);
                GS.GetUIPage<DLGetPropPanel>().Hide();

                // Cancel only hides the page; once unregistered, the listener hears nothing of a
                // further order, so Failed stays 2.
                page.Show();
                Click(page, "CancelBtn");
                Assert.False(page.pIsShow);
                PurchaseManager.Instance.UnRegisterNotify(listener);
                PurchaseManager.Instance.OrderItem(7);
                Assert.Equal(2, listener.Failed);
            }
            finally
            {
                // Unregistered again in case a check failed before the first call.
                PurchaseManager.Instance.UnRegisterNotify(listener);
                page.Hide();
            }
        });
    }

    [Fact]
    public void RoleOfferCancelFollowsGiftStateAndJumpFlag()
    {
        Keeping(() =>
        {
            // JumpFlag 1 is what makes cancel go on to the failure page.
            RolePackagePanel page = GS.CreateAndGetUIPage<RolePackagePanel>(new PackagePaymentInfo { ShopID = 103, JumpFlag = 1 });
            try
            {
                // A character gift: cancel refreshes the rush mode page, then JumpFlag 1 shows the
                // failure page.
                GiftManager.Instance.ChangeGiftState(GiftState.CharaterFeiFei);
                page.Show();
                Click(page, "CancelBtn");
                Assert.False(page.pIsShow);
                Assert.NotNull(GS.GetUIPage<DLRushModPanel>());
                Assert.True(GS.GetUIPage<DLFailurePanel>().pIsShow);
                GS.GetUIPage<DLFailurePanel>().Hide();

                // Ordering a character gift removes it, whatever the store answers.
                page.Show();
                Click(page, "SureBtn");
                Assert.Equal(GiftState.Nagative, GiftManager.Instance.giftState);

                // Closing a first-open gift runs the gift-over step; without JumpFlag only the offer hides.
                GiftManager.Instance.ChangeGiftState(GiftState.PetUIFirstOpenGift);
                // The clicks below still go through page and the failure page stays hidden, so
                // this call gives the new info, without JumpFlag, to that same page.
                GS.CreateAndGetUIPage<RolePackagePanel>(new PackagePaymentInfo { ShopID = 103 });
                Click(page, "CancelBtn");
                Assert.Equal(GiftState.Nagative, GiftManager.Instance.giftState);
                Assert.False(GS.GetUIPage<DLFailurePanel>().pIsShow);
            }
            finally
            {
                page.Hide();
            }
        });
    }

    [Fact]
    public void SkillOfferHiddenInMaxLevelUpGiftRunsItsCallBackOnce()
    {
        Keeping(() =>
        {
            int calls = 0;
            SkillPanel page = GS.CreateAndGetUIPage<SkillPanel>(new PackagePaymentInfo { ShopID = 103, MaxUpGiftCallBack = () => calls++ });
            GiftManager.Instance.ChangeGiftState(GiftState.MaxLevelUpGift);
            page.Show();
            // The first cancel runs the callback and clears the gift state, so the second cancel,
            // no longer in MaxLevelUpGift, runs nothing.
            Click(page, "CancelBtn");
            page.Show();
            Click(page, "CancelBtn");
            Assert.Equal(1, calls);
            Assert.Equal(GiftState.Nagative, GiftManager.Instance.giftState);
        });
    }

    [Fact]
    public void FreeClaimGrantsOnceThenHidesAfterShowTimeAndStepsTheGiftChain()
    {
        Keeping(() =>
        {
            GiftManager.Instance.ChangeGiftState(GiftState.PassWinBronzeGift);
            // Row 101 grants 100 gold and one of item 10046.
            FreePackagePanel page = GS.CreateAndGetUIPage<FreePackagePanel>(new PackagePaymentInfo { ShopID = 101 });
            page.Show();
            PlayerData player = DataCenter.Instance.PlayerData;
            int gameCtl = player.GameCtl;
            int gold = Count(PlayerData.GOLD_ID);
            int item = Count(10046);
            Dictionary<int, int> row = ConfigDataT<Shopdata>.dataMap[101].getItem;
            try
            {
                // A second click on the same showing grants nothing.
                Click(page, "SureBtn");
                Click(page, "SureBtn");
                Assert.Equal(gold + 100, Count(PlayerData.GOLD_ID));
                Assert.Equal(item + 1, Count(10046));

                // Ten frames of 0.05 (0.5 in all) leave the page showing; after 25 frames (1.25)
                // it has hidden, and the gift state has stepped from bronze to silver.
                TestGame.Frames(10, 0.05f);
                Assert.True(page.pIsShow);
                TestGame.Frames(15, 0.05f);
                Assert.False(page.pIsShow);
                Assert.Equal(GiftState.PassWinSilverGift, GiftManager.Instance.giftState);

                // With the pass-clear packet off, item 10046 is given as 0.
                player.GameCtl &= ~(1 << (int)PacketClassification.通关奖励);
                page.Show();
                Click(page, "SureBtn");
                // Gold still rises by 100, to gold + 200, while 10046 stays at item + 1.
                Assert.Equal(gold + 200, Count(PlayerData.GOLD_ID));
                Assert.Equal(item + 1, Count(10046));

                // Turned on again, the next claim gives the row's item as before.
                player.GameCtl = gameCtl;
                page.Show();
                Click(page, "SureBtn");
                // One more, so item + 2, and gold is now gold + 300.
                Assert.Equal(item + 2, Count(10046));

                // The second free box grants once, when it is claimed, not again when it hides.
                FreeTwoPackagePanel two = GS.CreateAndGetUIPage<FreeTwoPackagePanel>(new PackagePaymentInfo { ShopID = 101 });
                two.Show();
                Click(two, "SureBtn");
                TestGame.Frames(25, 0.05f);
                Assert.False(two.pIsShow);
                // 300 from the three claims above plus 100 from this one gives 400; a second grant
                // on hiding would give 500.
                Assert.Equal(gold + 400, Count(PlayerData.GOLD_ID));
            }
            finally
            {
                player.GameCtl = gameCtl;
                // The row is shared config, so its 10046 count is set back to 1, the value the
                // first claim granted.
                row[10046] = 1;
                page.Hide();
            }
        });
    }

    [Fact]
    public void PaidGrantGoesThroughSearchIdAndListsItInTheRewardPopup()
    {
        Keeping(() =>
        {
            GameFinishPackagePanel page = GS.CreateAndGetUIPage<GameFinishPackagePanel>(new PackagePaymentInfo { ShopID = 103 });
            page.Show();
            int gold = Count(PlayerData.GOLD_ID);
            int diamond = Count(PlayerData.DIAMOND_ID);
            try
            {
                // Called directly, so no order and no store answer is involved in this grant.
                page.GameFinishPackageSendCoods();
                // Row 103 points at row 104, whose items are granted instead of its own.
                Assert.Equal(gold + 500, Count(PlayerData.GOLD_ID));
                Assert.Equal(diamond + 20, Count(PlayerData.DIAMOND_ID));

                // The show-time step hides the page and lists the grant in the reward popup.
                page.ShowTimeAction(null);
                Assert.False(page.pIsShow);
                Assert.True(GS.GetUIPage<DLGetPropPanel>().pIsShow);
            }
            finally
            {
                page.Hide();
                // Uses Unity's object truth test, which is false when there is no page.
                if (GS.GetUIPage<DLGetPropPanel>()) GS.GetUIPage<DLGetPropPanel>().Hide();
            }
        });
    }
}
