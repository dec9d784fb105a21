/*
 * Exercises spending and purchases from the main menu, which MenuTests.Menu opens after a seeding
 * callback. UseGold and UseDiamond on TopInterface either deduct and refresh the shown balance, or
 * open the pop-up with PopWindow.PayPoint chosen by the shortfall. The tests read that static to
 * learn which top-up or offer was requested, and ClosePop dismisses the window between checks. The
 * offer, wheel, daily-gift and red-packet tests follow the balances each screen writes to
 * PlayerPrefs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 26-29: spending gold and diamonds, offer screens, lucky wheel, daily gift and red packet.</summary>
public class ShopTests
{
    static void Set(string key, int value) => PlayerPrefs.SetInt(key, value);

    static void ClosePop()
    {
        Play.Find<PopWindow>().Exit();
    }

    [Fact]
    public void SpendingTakesTheBalanceOrOpensTopUp()
    {
        MenuTests.Menu(() => { Set("Gold", 500); Set("Diamond", 10); });
        TopInterface top = Play.Find<TopInterface>();
        Assert.True(top.UseGold(200));
        Assert.Equal(300, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("300", top.ShowGold.text);
        // A failed spend leaves Gold at 300 and asks for gold pay point 1. Next, 900 diamonds
        // against a balance of 10 asks for point 104.
        Assert.False(top.UseGold(1000));
        Assert.True(UIManager.Self.PopWindow.activeSelf);
        Assert.Equal(1, PopWindow.PayPoint);
        Assert.Equal(300, PlayerPrefs.GetInt("Gold"));
        ClosePop();
        Assert.False(top.UseDiamond(900));
        Assert.Equal(104, PopWindow.PayPoint);
        Assert.Equal(10, PlayerPrefs.GetInt("Diamond"));
        ClosePop();
        top.Setting();
        UIManager.Self.SettingFace.GetComponentInChildren<Button>().onClick.Invoke(); // issue 14.3
        Assert.False(UIManager.Self.SettingFace.activeSelf);
        // BuyGold goes to the mall screen rather than paying.
        top.BuyGold(0);
        Assert.True(MainUI.self.MallFace.activeSelf);
        Play.Run(0.5f);
        Play.NoErrors();
    }

    [Fact]
    public void TopUpIsSizedByTheShortfall()
    {
        MenuTests.Menu(() => { Set("Gold", 0); Set("Diamond", 0); });
        TopInterface top = Play.Find<TopInterface>();
        (Func<bool> spend, int point)[] cases =
        {
            (() => top.UseGold(30000), 1), (() => top.UseGold(30001), 2),
            (() => top.UseDiamond(800), 103), (() => top.UseDiamond(801), 104), (() => top.UseDiamond(1601), 105),
        };
        // With both balances at 0, the shortfall equals the amount. Each pair marks a boundary:
        // gold up to 30000 gives point 1 and 30001 gives 2; diamonds 800 give 103, 801 give 104
        // and 1601 give 105.
        foreach (var c in cases)
        {
            Assert.False(c.spend());
            Assert.Equal(c.point, PopWindow.PayPoint);
            ClosePop();
        }
    }

    [Fact]
    public void OffersBoughtWithDiamondsGrantTheirGoodsAndPayPointsEndUnpaid()
    {
        // The running balance traces each price: VIP 250 (5000 to 4750), super gift 1300 (to
        // 3450), first-buy and weapon gift 1505 together (to 1945), flash-sale item 7 150 (to
        // 1795).
        MenuTests.Menu(() => Set("Diamond", 5000));
        TopInterface top = Play.Find<TopInterface>();
        top.VIP("人物界面");
        Play.Find<VIPInterface>().Buy();
        Assert.Equal("true", PlayerPrefs.GetString("isVip"));
        Assert.Equal(4750, PlayerPrefs.GetInt("Diamond"));
        Play.Run(0.4f);
        top.Shop("人物界面");
        Play.Find<SuperGiftFace>().BtnBuy();
        Assert.True(Loading.ReadisBuy("赛罗") && Loading.ReadisBuy("荣耀双刃"));
        Assert.Equal(3450, PlayerPrefs.GetInt("Diamond"));
        Play.Run(0.4f);
        top.FirstBuy();
        Play.Find<FBInterface>().Buy();
        Assert.Equal(5, PlayerPrefs.GetInt("SmallBook"));
        Play.Run(0.4f);
        top.BuyWeaponGift();
        Play.Find<WeaponsGift>().BtnBuy();
        Assert.True(Loading.ReadisBuy("荣耀长枪"));
        Assert.Equal(1945, PlayerPrefs.GetInt("Diamond"));
        Play.Run(0.4f);
        top.Pur();
        Play.Find<FlashSaleFace>().BtnBuy(7);
        Assert.Equal(1795, PlayerPrefs.GetInt("Diamond"));
        Assert.Equal(110, PlayerPrefs.GetInt("RedS"));
        Play.Run(0.4f);
        Set("PassPoint", 1); // the stage screen pushes the gifts the remote config names
        // Each hide-and-show of the stage screen reruns its opening logic. Up to eight tries are
        // allowed for the bargain gift panel to appear.
        for (int i = 0; i < 8 && !UIManager.Self.BarGiftPanel.activeSelf; i++)
        {
            MainUI.self.NormalFace.SetActive(false);
            MainUI.self.NormalFace.SetActive(true);
        }
        Assert.True(UIManager.Self.BarGiftPanel.activeSelf);
        Play.Find<bargainGiftface>().Buy();
        // This offer asks for pay point 200 instead of spending diamonds.
        Assert.Equal(200, PopWindow.PayPoint);
        ClosePop();
        top.VIP("人物界面"); // bought already: a notice, not the last pay point
        Assert.Equal(-1, PopWindow.PayPoint);
        ClosePop();
        Play.Run(0.4f);
        top.BuyDiamond(0);
        Play.Find<MallFace>().Buy(2);
        // Mall item 2 asks for point 26. PayMoney here is expected to end unpaid, so diamonds stay
        // at 1795.
        Assert.Equal(26, PopWindow.PayPoint);
        Play.Find<PopWindow>().PayMoney();
        Play.Run(0.5f);
        Assert.Equal(1795, PlayerPrefs.GetInt("Diamond"));
        top.Shop("人物界面");
        // With the super gift already bought, Shop shows a notice with pay point -1.
        Assert.Equal(-1, PopWindow.PayPoint);
        Play.NoErrors();
    }

    [Fact]
    public void TheAllStarGiftBuysWithDiamondsAndTheDoubleGiftSendsItsPayPoint()
    {
        MenuTests.Menu(() => Set("Diamond", 1600));
        GameObject allStars = Play.Find<BigGift>().gameObject; // nothing in the code opens it: shown as the scene would
        allStars.SetActive(true);
        allStars.GetComponent<BigGift>().BtnBuy();
        Assert.True(Loading.ReadisBuy("艾克斯") && PlayerPrefs.GetString("SuperGift") == "true");
        // The all-star gift costs 1300 diamonds, 1600 to 300, and the panel closes itself.
        Assert.Equal(300, PlayerPrefs.GetInt("Diamond"));
        Assert.False(allStars.activeSelf);
        Play.Run(0.4f);
        UIManager.Self.GetWindow.SetActive(false);
        DoubleGiftBoxUI box = Play.Find<DoubleGiftBoxUI>();
        box.gameObject.SetActive(true); // as DoubleGiftBoxDataManager.OpenDoubleGiftBox shows it
        int gold = PlayerPrefs.GetInt("Gold");
        box.BtnGetFreeGift1();
        Assert.Equal(gold + 100, PlayerPrefs.GetInt("Gold"));
        // The paid double gift asks for point 202. After PayMoney the paying flag is cleared and
        // diamonds are unchanged.
        box.BtnBuyGift();
        Assert.Equal(202, PopWindow.PayPoint);
        Play.Find<PopWindow>().PayMoney();
        Play.Run(0.5f);
        Assert.False(Payment.self.isPaying);
        Assert.Equal(300, PlayerPrefs.GetInt("Diamond"));
        Play.NoErrors();
    }

    [Fact]
    public void AWheelSpinAddsItsPrizeAndRaisesThePrice()
    {
        FigureInterface figure = MenuTests.Menu(() => Set("Diamond", 100));
        figure.LuckyRT();
        Play.Run(0.1f);
        LuckyRTFace wheel = Play.Find<LuckyRTFace>();
        int Total() => wheel.item.Sum(i => PlayerPrefs.GetInt(i.name));
        wheel.PlayOnce(-1); // the free spin; the first one lands on slot 7, which holds item 1
        Assert.Equal(100 + wheel.item[1].num, PlayerPrefs.GetInt(wheel.item[1].name));
        Play.Run(12f);
        int total = Total();
        // A paid spin costs 30. Total sums every wheel item's balance, so total - 30 + prize holds
        // only because Diamond is one of the item keys.
        wheel.ButtDiamPlay();
        // The newest prize display is the last child of Get_get, and its Num text gives the amount
        // won.
        Transform shown = wheel.Get_get.GetChild(wheel.Get_get.childCount - 1);
        int prize = int.Parse(shown.FindChild("Num").GetComponent<Text>().text);
        Assert.Contains(wheel.item, i => i.num == prize);
        Assert.Equal(total - 30 + prize, Total());
        Play.Run(12f);
        // The price rises from 30 to 40 after the paid spin and is saved, so reopening the wheel
        // shows 40.
        Assert.Equal(40, PlayerPrefs.GetInt("LRneedDiamond"));
        wheel.Exit();
        figure.LuckyRT();
        Play.Run(0.1f);
        Assert.True(wheel.DiamPlay.activeSelf); // the free spin's cooldown is kept
        Assert.Equal("40", wheel.CostDiamond.GetComponent<Text>().text);
        Play.NoErrors();
    }

    [Fact]
    public void TheDailyGiftIsGrantedOnceADayAndTheRedPacketPaysAfterItsCountdown()
    {
        // A HongbaoTime 21 minutes in the past is beyond the 20-minute wait, so the red packet can
        // open. Received 2 marks two daily gifts taken.
        FigureInterface figure = MenuTests.Menu(() => { PlayerPrefs.SetString("HongbaoTime", DateTime.Now.AddMinutes(-21).ToString()); Set("Received", 2); });
        DayGiftFace day = Play.Find<DayGiftFace>();
        Assert.True(day.gameObject.activeSelf && day.buttGet.activeSelf);
        day.ButtGet();
        // Claiming sets Diamond to 200, and the top bar shows the new value at once.
        Assert.Equal(200, PlayerPrefs.GetInt("Diamond"));
        Assert.Equal("200", Play.Find<TopInterface>().ShowDiamond.text);
        Play.Run(2.5f);
        Assert.False(day.gameObject.activeSelf);
        figure.BtnOpenMeiriPanel();
        // Once today's gift is taken, reopening the panel hides the claim button.
        Assert.False(day.buttGet.activeSelf);
        day.BtnExit();
        Set("Received", 6); Set("DayNum", 0); // all six gifts taken, the last on an earlier day
        figure.BtnOpenMeiriPanel();
        Assert.False(day.buttGet.activeSelf);
        day.BtnExit();

        int gold = PlayerPrefs.GetInt("Gold");
        figure.BtnOpenHongBaoPanel();
        Assert.True(figure.hongBao.activeSelf);
        figure.OpenHongbao();
        // The packet's amount is read from MoneyNum and must equal the gold added.
        Assert.Equal(gold + int.Parse(figure.MoneyNum.text), PlayerPrefs.GetInt("Gold"));
        Play.Run(2.5f);
        figure.BtnOpenHongBaoPanel();
        Assert.False(figure.hongBao.activeSelf); // the next packet waits 20 minutes
        Play.NoErrors();
    }
}
