/*
 * Title starts a returning player's game and waits 6.1 s for the intro to end. Each test then
 * works one title feature: the weekly card claim, gift codes answered through
 * UnityPlayer.UnitySendMessage, the music and sound switches with their AudioManager clips, and
 * the sign-in calls recorded in SDK360API.Calls.
 */
using System;
using com.letang.sdk360.api;
using com.unity3d.player;
using UnityEngine;
using Xunit;

/// <summary>Jobs 3, 4, 31 and 34: weekly card, gift code, sound, 360 sign-in on the title.</summary>
public class TitleTests
{
    /// <summary>A returning player's title, intro played.</summary>
    static Cover Title(Action saved = null)
    {
        Play.StartReturning(saved);
        Play.Run(6.1f);
        return Cover.self;
    }

    [Fact]
    public void TheWeeklyCardGivesFiveHundredDiamondsOnceADay()
    {
        // The weekly card has 7 days left and is not yet claimed today, so start shows the card
        // window instead of the menu.
        Cover cover = Title(() => { PlayerPrefs.SetInt("zhoukaSurplusDay", 7); PlayerPrefs.SetInt("周卡", 1); PlayerPrefs.SetInt("Diamond", 100); });
        cover.ButtStart();
        Assert.True(cover.zhouka.activeSelf);
        Assert.Equal("7", cover.SurPlusDay.text);
        Assert.False(UIManager.Self.mainUI.activeSelf);
        // Claiming adds 500 diamonds (100 to 600) and takes one day off the card.
        cover.BtnGet();
        Assert.Equal(600, PlayerPrefs.GetInt("Diamond"));
        Assert.Equal(6, PlayerPrefs.GetInt("zhoukaSurplusDay"));
        Assert.False(cover.zhouka.activeSelf);
        cover.ButtStart(); // claimed today: start goes on to the menu
        Play.Run(0.1f);
        Assert.True(UIManager.Self.mainUI.activeSelf);
        Assert.Equal(600, PlayerPrefs.GetInt("Diamond"));
        Play.NoErrors();
    }

    [Fact]
    public void ARefusedGiftCodeShowsTheFailureNoticeAndAnAcceptedAnswerAddsItsItems()
    {
        Cover cover = Title(() => PlayerPrefs.SetInt("Diamond", 0));
        cover.showCDkeyUI();
        cover.cdkeyInput.text = "GIFT2016";
        // The code is refused: the window closes, the failure notice shows and Diamond stays 0.
        cover.UseCdkey();
        Play.Run(0.1f);
        Assert.False(cover.CDkeyUI.activeSelf);
        Assert.True(UIManager.Self.PopWindow.activeSelf);
        Assert.Equal("兑换失败！", Play.Find<PopWindow>().PayTips.text);
        Assert.Equal(0, PlayerPrefs.GetInt("Diamond"));

        int red = PlayerPrefs.GetInt("RedS");
        cover.showCDkeyUI();
        // The answer arrives as a native message to the manager object. Its four entries must
        // credit 100 diamonds and 5 RedS, buy one weapon and raise PassPoint to 12, and the notice
        // lists them in that order.
        UnityPlayer.UnitySendMessage("AldeniaManager", "getCdkeyBack", "{\"status\":1,\"data\":[\"1_1_100\",\"1_7_5\",\"1_15_1\",\"3_1_12\"]}");
        Play.Run(0.1f);
        Assert.Equal(100, PlayerPrefs.GetInt("Diamond"));
        Assert.Equal(red + 5, PlayerPrefs.GetInt("RedS"));
        Assert.True(Loading.ReadisBuy("荣耀宽刃"));
        Assert.Equal(12, PlayerPrefs.GetInt("PassPoint"));
        Assert.Equal("钻石*100个  红宝石*5个  荣耀宽刃*1个  解锁到12关", cover.CDKTips.text);
        Assert.True(cover.cdko.activeSelf);
        Assert.False(cover.CDkeyUI.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void MusicAndSoundSwitchAndTheirClipsPlay()
    {
        Cover cover = Title();
        AudioManager audio = AudioManager.self;
        Assert.True(audio.Bgm.isPlaying);
        Assert.Same(audio.guiBGM, audio.Bgm.clip);
        cover.Sound();
        Assert.True(cover.soundUI.activeSelf);
        // backsound toggles: the first call stops the BGM and shows the off image, and the second
        // restarts it.
        cover.backsound();
        Assert.False(audio.Bgm.isPlaying);
        Assert.True(cover.backGroundSoundImage[1].activeSelf);
        cover.backsound();
        Assert.True(audio.Bgm.isPlaying);
        audio.General();
        audio.Plays(5);
        Play.Run(0.1f);
        Assert.True(audio.general.isPlaying);
        AudioSource voice = audio.GetComponent<AudioSource>();
        // Plays(5) puts chaoji1 on the manager's own AudioSource and starts it.
        Assert.Same(audio.chaoji1, voice.clip);
        Assert.True(voice.isPlaying);

        cover.gamesound();
        Assert.False(AudioManager.isPlaySound);
        Assert.True(cover.gameSoundImage[1].activeSelf);
        // With game sound off, Return does not play, and Plays(1) leaves the voice clip unchanged.
        audio.Return();
        audio.Plays(1);
        Assert.False(audio.retur.isPlaying);
        Assert.Same(audio.chaoji1, voice.clip);
        cover.gamesound();
        Assert.True(AudioManager.isPlaySound);
        Play.NoErrors();
    }

    [Fact]
    public void TheSignInSdkStartsWithTheGameAndTheTitleSignsIn()
    {
        // Calls is a static list that keeps growing, so it is cleared before the title starts;
        // start-up then adds only "init".
        SDK360API.Calls.Clear();
        Cover cover = Title();
        Assert.Equal(new[] { "init" }, SDK360API.Calls);
        Assert.True(cover.loadBt.activeInHierarchy);
        // log adds the landscape sign-in call, and the answer hides the sign-in button.
        cover.log();
        Assert.Equal(new[] { "init", "isLandScapeLogin" }, SDK360API.Calls);
        Play.Run(0.1f);
        Assert.False(cover.loadBt.activeSelf); // the SDK answered: signed in
        Play.NoErrors();
    }
}
