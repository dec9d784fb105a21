/*
 * Drives the stage-pack download and the paid purchases of a returning player. Payment results
 * come from PaymentJoy.NextAnswer, which Play.Start resets to null. A purchase made while it is
 * null stays unpaid, while one made after it is set to "1" is paid. The facts check both what a
 * payment grants and that an unpaid one grants nothing. Downloads and payments settle during
 * Play.Run, so state is asserted only after frames have run.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 14 and 25: update-pack download, real-money purchases.</summary>
public class PurchaseTests
{
    /// <summary>A returning player presses start: the main menu shows.</summary>
    static void Menu()
    {
        Play.StartReturning(() => PlayerPrefs.SetInt("PlayTimes", 100));
        Cover.self.ButtStart();
        Play.Run(0.1f);
    }

    static NormalInterface OpenStages()
    {
        Menu();
        // ButtNormal opens the stage list, and NormalInterface.self is returned after a run of
        // frames.
        Play.Find<FigureInterface>().ButtNormal();
        Play.Run(0.1f);
        return NormalInterface.self;
    }

    [Fact]
    public void DownloadFetchesThePackAndSavesTheVersion()
    {
        NormalInterface stages = OpenStages();
        // curVersion starts at 0, and selecting stage 101 shows the download window.
        stages.Select(101);
        Assert.True(stages.downloadui.activeSelf);
        stages.DownLoad();
        Play.Run(1f);
        Assert.Equal("下载更新包成功", stages.tip.text);
        Assert.Equal(1, PlayerPrefs.GetInt("curVersion"));
        Assert.False(stages.downmap.gameObject.activeSelf);
        // The tip hides during the following two seconds.
        Play.Run(2f);
        Assert.False(stages.tip.gameObject.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void AFailedDownloadSavesNoVersionAndARetryFetches()
    {
        NormalInterface stages = OpenStages();
        string address = Data.Self.address;
        // The address points at a missing file so the fetch fails. The saved address is put back
        // before the retry.
        Data.Self.address = "file:///nonexistent/pack.txt";
        stages.Select(101);
        stages.DownLoad();
        Play.Run(1f);
        Assert.Equal("下载更新包失败", stages.tip.text);
        Assert.Equal(0, PlayerPrefs.GetInt("curVersion"));
        Assert.False(stages.downmap.gameObject.activeSelf);
        Play.Run(2f);
        Assert.False(stages.tip.gameObject.activeSelf);
        Data.Self.address = address;
        // The retry calls DownLoad directly, without selecting the stage again, and the restored
        // address saves version 1.
        stages.DownLoad();
        Play.Run(1f);
        Assert.Equal(1, PlayerPrefs.GetInt("curVersion"));
        Play.NoErrors();
    }

    [Fact]
    public void AShopChargeGrantsGoldOnlyWhenPaid()
    {
        Menu();
        Play.Find<TopInterface>().BuyGold(0);
        MallFace mall = Play.Find<MallFace>();
        Assert.True(mall.gameObject.activeInHierarchy);
        // Buy marks the payment as in progress at once and opens no popup. The unpaid answer is
        // handled during the run.
        mall.Buy(1);
        Assert.True(Payment.self.isPaying);
        Assert.False(UIManager.Self.PopWindow.activeSelf);
        Play.Run(0.1f);
        Assert.False(Payment.self.isPaying);
        // While unpaid, Gold stays at 1000 and YetBuy stays empty.
        Assert.Equal(1000, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("", PlayerPrefs.GetString("YetBuy"));

        com.aldenia.PaymentSdkV2.PaymentJoy.NextAnswer = "1";
        mall.Buy(1);
        Play.Run(0.1f);
        // Once paid, the same item adds 30000, from 1000 to 31000. The top bar shows it, YetBuy is
        // set, and the time scale is back at 1.
        Assert.Equal(31000, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("31000", TopInterface.self.ShowGold.text);
        Assert.Equal("true", PlayerPrefs.GetString("YetBuy"));
        Assert.Equal(1f, Time.timeScale);
        Play.NoErrors();
    }

    [Fact]
    public void APaidWeeklyCardGivesDiamondsAndItsNotice()
    {
        Menu();
        Play.Find<TopInterface>().BuyGold(0);
        int diamond = PlayerPrefs.GetInt("Diamond");
        com.aldenia.PaymentSdkV2.PaymentJoy.NextAnswer = "1";
        // Weekly card 106 adds today's 1000 diamonds and saves 6 remaining days.
        Play.Find<MallFace>().Buy1(106);
        Play.Run(0.1f);
        Assert.Equal(diamond + 1000, PlayerPrefs.GetInt("Diamond"));
        Assert.Equal(1, PlayerPrefs.GetInt("周卡"));
        Assert.Equal(6, PlayerPrefs.GetInt("zhoukaSurplusDay"));
        Assert.Equal("恭喜您成为周卡用户！已为您发放今日的1000钻石奖励", PopWindow.Tips);
        PopWindow notice = Play.Find<PopWindow>();
        Assert.True(notice.gameObject.activeSelf);
        Assert.Equal(PopWindow.Tips, notice.PayTips.text);
        Assert.True(notice.BtnSure.activeSelf);
        // On this notice, PayMoney closes the window.
        notice.PayMoney();
        Assert.False(notice.gameObject.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void TheDeathGiftAndReviveStonesAreSoldForMoney()
    {
        // a billing channel that sells goods for money (pay info other than "1")
        Player p = ResultTests.Battle(() => { com.aldenia.PaymentSdkV2.PaymentJoy.PayInfo = "2"; PlayerPrefs.SetInt("ReLiveStone", 1); });
        ResultTests.DeadGift("100_10_2");
        FailUI fail = ResultTests.Die(p);
        DeadGiftBoxUI gift = Play.Find<DeadGiftBoxUI>();
        BuyGift(gift);
        Play.Run(0.1f); // unpaid: the revive countdown instead
        Assert.False(gift.gameObject.activeSelf);
        Assert.True(fail.Fail1.activeSelf);
        // The unpaid purchase must not mark isShouchong.
        Assert.NotEqual("true", PlayerPrefs.GetString("isShouchong"));
        // This revive uses the one saved ReLiveStone, which is why the third death finds none.
        fail.ButtReWake();
        Play.Run(0.5f);

        ResultTests.Die(p);
        int gold = PlayerPrefs.GetInt("Gold"), books = PlayerPrefs.GetInt("SmallBook");
        com.aldenia.PaymentSdkV2.PaymentJoy.NextAnswer = "1";
        BuyGift(gift);
        Play.Run(0.1f);
        // Once paid, 10000 gold, 5 SmallBook and 能量双刃 are granted, the fail screen closes, and HP
        // is back to full.
        Assert.Equal(gold + 10000, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(books + 5, PlayerPrefs.GetInt("SmallBook"));
        Assert.True(Loading.ReadisBuy("能量双刃"));
        Assert.True(UIManager.Self.GetWindow.activeSelf);
        Assert.False(fail.gameObject.activeSelf);
        Assert.Equal(p.HP, p.curHp);
        Play.Find<GetWindow>().Click();
        Play.Find<GetWindow>().Click();
        Play.Find<GetWindow>().Click();
        // GetWindow closes after the three clicks.
        Assert.False(UIManager.Self.GetWindow.activeSelf);
        Play.Run(0.5f);

        ResultTests.Die(p); // a buyer is offered no gift; without stones, stones are offered
        Assert.False(gift.gameObject.activeSelf);
        fail.ButtReWake();
        PopWindow pop = Play.Find<PopWindow>();
        Assert.Equal("复活石不足,是否\n花费10元购买5个复活石?", pop.PayTips.text);
        Assert.True(UIManager.Self.Fuhuoshi.activeSelf);
        com.aldenia.PaymentSdkV2.PaymentJoy.NextAnswer = "1";
        pop.PayMoney();
        Play.Run(0.1f);
        // Paying adds five stones to the zero left, so five are shown.
        Assert.Equal("5", fail.StoneTxt.text);
        fail.ButtReWake();
        // Five bought minus one spent by this revive leaves 4.
        Assert.Equal(4, PlayerPrefs.GetInt("ReLiveStone"));
        Assert.False(fail.gameObject.activeSelf);
        Play.NoErrors();
    }

    /// <summary>Taps the heart until the buy button shows, then buys.</summary>
    static void BuyGift(DeadGiftBoxUI gift)
    {
        // The gift must already be open. After ten taps the buy button must show before the helper
        // buys.
        Assert.True(gift.gameObject.activeSelf);
        for (int i = 0; i < 10; i++)
        {
            gift.BtnClick();
        }
        Assert.True(gift.BuyButton.activeSelf);
        gift.BtnBuyGift();
    }
}
