/*
 * Drives the booted game through xUnit facts. Pushed SDK callbacks go through Push, which sends a
 * message and then runs frames. The back key goes through Back, which presses Escape and then runs
 * frames. Each fact starts its own returning player with chosen PlayerPrefs and reads the results
 * back from PlayerPrefs and public statics. Each ends with Play.NoErrors, so a script exception
 * anywhere in the run fails the test.
 */
using System.Linq;
using com.aldenia.gamecenter.sdk.offline.api;
using com.unity3d.player;
using UnityEngine;
using Xunit;

/// <summary>Jobs 5, 32 and 33: remote config and pushed grants, the back key, analytics.</summary>
public class ManagerTests
{
    /// <summary>A callback as the game-centre SDK sends it: to AldeniaManager by name, a frame later.</summary>
    static void Push(string method, string json)
    {
        UnityPlayer.UnitySendMessage("AldeniaManager", method, json);
        // The handler's changes are only in PlayerPrefs after frames have run, so the caller's
        // assertions depend on this short run.
        Play.Run(0.04f);
    }

    static int Pref(string key) => PlayerPrefs.GetInt(key);

    [Fact]
    public void RemoteConfigSetsBannersAndGiftBoxesAndPushedGrantsChangeItemCounts()
    {
        // Diamond 0 and Gold 1000 fix the starting balances, so the grants below can be checked as
        // absolute values.
        Play.StartReturning(() => { PlayerPrefs.SetInt("Diamond", 0); PlayerPrefs.SetInt("Gold", 1000); });
        Play.Run(0.1f);
        Assert.True(AldeniaManager.characterbananer && AldeniaManager.weaponbananer && AldeniaManager.levelbananer
            && AldeniaManager.failbananer && AldeniaManager.soundbananer);
        Assert.Equal(new[] { 3, 3, 3 }, new[] { Loading.figureGift.Count, Loading.normalGift.Count, Loading.weaponGift.Count });
        Assert.Equal(50, Loading.figureGift[0].probability);
        Assert.Equal(new[] { 30, 10, 2 }, new[] { DeadGiftBoxDataManager.probability, (int)DeadGiftBoxDataManager.clickTimes, DeadGiftBoxDataManager.showTimes });
        Assert.Equal(new[] { 0, 1 }, DoubleGiftBoxDataManager.doubleGiftBoxList.Select(b => b.boxPosition));

        // BlueS is not set by the test, so its value is read before the grant and the checks
        // compare against it.
        int blue = Pref("BlueS");
        Push("addUserItem", "{\"status\":1,\"data\":\"1_1_100,6_6_5,11_11_1\"}");
        Assert.Equal(new[] { 100, blue + 5 }, new[] { Pref("Diamond"), Pref("BlueS") });
        Assert.True(Loading.ReadisBuy("能量宽刃"));
        // Diamond goes from 100 to 200, and Gold goes from 1000 plus 500 to 1500.
        Push("giveUserReward", "{\"status\":1,\"data\":\"2_2_500,65_65_2\"}");
        Assert.Equal(new[] { 200, 1500 }, new[] { Pref("Diamond"), Pref("Gold") });
        // Subtracting gives 200 - 50 = 150 diamonds, 1500 - 300 = 1200 gold, and BlueS back to its
        // value before the first grant.
        Push("reduceUserItems", "{\"status\":1,\"data\":\"1_1_50,2_2_300,6_6_5\"}");
        Assert.Equal(new[] { 150, 1200, blue }, new[] { Pref("Diamond"), Pref("Gold"), Pref("BlueS") });
        Play.NoErrors();
    }

    [Fact]
    public void ADiscountGrantsItsGoodsOnlyWhenPaidAndARefusedPushChangesNothing()
    {
        Play.StartReturning(() => PlayerPrefs.SetInt("Diamond", 0));
        Play.Run(0.1f);
        // Play.Start reset NextAnswer to null, so this first discount is not paid and Diamond
        // stays 0.
        Push("discount", "{\"chargeId\":5,\"data\":\"1_1_100\"}");
        Assert.Equal(0, Pref("Diamond"));
        com.aldenia.PaymentSdkV2.PaymentJoy.NextAnswer = "1";
        Push("discount", "{\"chargeId\":5,\"data\":\"1_1_100\"}");
        Assert.Equal(100, Pref("Diamond"));
        // Status 0 marks a refused push, so the 100 diamonds in its data must not be added.
        Push("addUserItem", "{\"status\":0,\"data\":\"1_1_100\"}");
        Assert.Equal(100, Pref("Diamond"));
        Play.NoErrors();
    }

    static void Back()
    {
        Engine.PressKey(KeyCode.Escape);
        Play.Run(0.06f);
    }

    [Fact]
    public void TheBackKeyRunsTheLastBackActionElseTheScreensReturn()
    {
        Play.StartReturning(() => PlayerPrefs.SetInt("PlayTimes", 100));
        Play.Run(6.1f);
        Cover cover = Cover.self;
        cover.About();
        cover.Help();
        // Help was opened after About, so the first back closes help and leaves about open; the
        // second back closes about.
        Back();
        Assert.False(cover.helpUI.activeSelf);
        Assert.True(cover.aboutUI.activeSelf);
        Back();
        Assert.False(cover.aboutUI.activeSelf);

        cover.ButtStart();
        Play.Run(0.1f);
        // ButtLeft(1) switches from the hero face to equipment. The first back returns to the hero
        // face, and a second back leaves the main UI for the cover.
        MainUI.self.TopFace.GetComponent<TopInterface>().ButtLeft(1);
        Back();
        Assert.True(MainUI.self.FigureFace.activeSelf);
        Assert.False(MainUI.self.WeaponFace.activeSelf);
        Back();
        Assert.False(UIManager.Self.mainUI.activeSelf);
        Assert.True(cover.gameObject.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void WhileATutorialStepIsShownTheBackKeyDoesNothing()
    {
        Play.StartReturning();
        Play.Run(6.1f);
        Cover.self.ButtStart();
        Play.Run(0.1f);
        // No PlayTimes is saved here, so start opens a tutorial step, and back must keep both the
        // step and the main UI showing.
        Assert.True(UIManager.Self.Teach.activeSelf);
        Back();
        Assert.True(UIManager.Self.Teach.activeSelf);
        Assert.True(UIManager.Self.mainUI.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void LogsReachTheAnalytics()
    {
        Play.StartReturning(() => PlayerPrefs.SetInt("PlayTimes", 100));
        Play.Run(6.1f);
        Cover.self.ButtStart();
        Play.Run(0.1f);
        // Boot and start have already logged. Clearing makes index 0 the wheel page's log, and the
        // four types then follow call order: 8, 1, 2, 3.
        LogAPI.Sent.Clear();
        Play.Find<FigureInterface>().LuckyRT();
        Logment.self.setDeathLog(new DeathLog { score = 7 });
        Logment.self.setConsumeLog(new ConsumeLog(1, 50, 0, 0, 0));
        Logment.self.setCharge(new ChargeLog { chargeCnt = 6 });
        Assert.Equal(new[] { 8, 1, 2, 3 }, LogAPI.Sent.Select(l => l.type));
        Assert.Equal("转盘界面", LogAPI.Sent[0].fields["PageTo"]);
        Assert.Equal(7, LogAPI.Sent[1].fields["DeathScore"]);
        Assert.Equal(50, LogAPI.Sent[2].fields["ConsumeDiamondNum"]);
        Assert.Equal(6f, LogAPI.Sent[3].fields["ChargeMoney"]);
        Play.NoErrors();
    }
}
