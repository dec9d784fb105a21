using UnityEngine;
using Xunit;

/// <summary>Jobs 14 and 25: update-pack download, real-money purchases.</summary>
public class PurchaseTests
{
    static NormalInterface OpenStages()
    {
        Play.StartReturning(() => PlayerPrefs.SetInt("PlayTimes", 100));
        Cover.self.ButtStart();
        Play.Run(0.1f);
        Play.Find<FigureInterface>().ButtNormal();
        Play.Run(0.1f);
        return NormalInterface.self;
    }

    [Fact]
    public void DownloadFetchesThePackAndSavesTheVersion()
    {
        NormalInterface stages = OpenStages();
        stages.Select(101);
        Assert.True(stages.downloadui.activeSelf);
        stages.DownLoad();
        Play.Run(1f);
        Assert.Equal("下载更新包成功", stages.tip.text);
        Assert.Equal(1, PlayerPrefs.GetInt("curVersion"));
        Assert.False(stages.downmap.gameObject.activeSelf);
        Play.Run(2f);
        Assert.False(stages.tip.gameObject.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void AFailedDownloadSavesNoVersion()
    {
        NormalInterface stages = OpenStages();
        Data.Self.address = "file:///nonexistent/pack.txt";
        stages.Select(101);
        stages.DownLoad();
        Play.Run(1f);
        Assert.Equal("下载更新包失败", stages.tip.text);
        Assert.Equal(0, PlayerPrefs.GetInt("curVersion"));
        Assert.False(stages.downmap.gameObject.activeSelf);
        Play.Run(2f);
        Assert.False(stages.tip.gameObject.activeSelf);
        Play.NoErrors();
    }

    static void Menu(System.Action saved = null)
    {
        Play.StartReturning(() => { PlayerPrefs.SetInt("PlayTimes", 100); saved?.Invoke(); });
        Cover.self.ButtStart();
        Play.Run(0.1f);
    }

    [Fact]
    public void AShopChargeGrantsGoldOnlyWhenPaid()
    {
        Menu();
        Play.Find<TopInterface>().BuyGold(0);
        MallFace mall = Play.Find<MallFace>();
        Assert.True(mall.gameObject.activeInHierarchy);
        mall.Buy(1);
        Assert.True(Payment.self.isPaying);
        Assert.False(UIManager.Self.PopWindow.activeSelf);
        Play.Run(0.1f);
        Assert.False(Payment.self.isPaying);
        Assert.Equal(1000, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("", PlayerPrefs.GetString("YetBuy"));

        com.aldenia.PaymentSdkV2.PaymentJoy.NextAnswer = "1";
        mall.Buy(1);
        Play.Run(0.1f);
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
        notice.PayMoney();
        Assert.False(notice.gameObject.activeSelf);
        Play.NoErrors();
    }
}
