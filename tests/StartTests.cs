/*
 * Checks start-up. Play.Start begins a first run, optionally after a callback writes prefs, and
 * Play.StartReturning begins a returning player's run. The tests read the loaded data tables, the
 * seeded first-run save, the title intro's two-second steps and the scene the start button leads
 * to.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 and 2: start-up data, first-run save, title screen.</summary>
public class StartTests
{
    [Fact]
    public void StartUpReadsEveryTableAndSeedsTheFirstRun()
    {
        Play.Start();
        Assert.Equal(new[] { 5, 5, 5, 30, 15, 15, 15, 4 }, new[] { Loading.atm.Length, Loading.equipment.Length,
            Loading.talent.Length, Loading.weapon.Length, Loading.hat.Length, Loading.clothes.Length, Loading.shoes.Length, Loading.pet.Length });
        Assert.Equal("迪迦", Loading.atm[0].name);
        // Assert.Same shows that characters hold the weapon table's own entries: atm[1]'s first
        // weapon is weapon[6] itself.
        Assert.Same(Loading.weapon[6], Loading.atm[1].weapon[0]);
        // A fresh save seeds 1000 gold, 10 RedS, level 1 for characters, and only the first
        // character bought.
        Assert.Equal(1000, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(10, PlayerPrefs.GetInt("RedS"));
        Assert.Equal(1, Loading.ReadLevel(Loading.atm[4].name));
        Assert.True(Loading.ReadisBuy(Loading.atm[0].name));
        Assert.False(Loading.ReadisBuy(Loading.atm[1].name));
        Play.NoErrors();
    }

    [Fact]
    public void ASecondStartKeepsTheSave()
    {
        // With equipmentF already set, seeding is expected to be skipped: Gold stays 5 and RedS
        // stays 0.
        Play.Start(() => { PlayerPrefs.SetInt("Gold", 5); PlayerPrefs.SetInt("equipmentF", 1); });
        Assert.Equal(5, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(0, PlayerPrefs.GetInt("RedS"));
    }

    [Fact]
    public void TitleIntroStepsEveryTwoSecondsThenStartShowsTheMainUI()
    {
        Play.StartReturning();
        Cover cover = Cover.self;
        // Intro images step every two seconds: at 2.1 s the second shows, at 4.1 s the third, and
        // at 6.1 s the cover.
        Play.Run(2.1f);
        Assert.False(cover.Dijia.gameObject.activeSelf);
        Assert.True(cover.Sailuo.gameObject.activeSelf);
        Play.Run(2f);
        Assert.True(cover.Tailuo.gameObject.activeSelf);
        Play.Run(2f);
        Assert.True(cover.cover.gameObject.activeSelf);
        cover.clickButton(); // the button group slides out on the first click
        Play.Run(0.4f);
        Assert.Equal(108, cover.buttons[0].anchoredPosition3D.x);
        cover.ButtStart();
        Play.Run(0.1f);
        Assert.True(UIManager.Self.mainUI.activeSelf);
        Assert.False(cover.gameObject.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void AFirstRunStartsTheTutorialScene()
    {
        Play.Start();
        Play.Run(6.1f);
        Cover.self.ButtStart();
        // With no isFirst in the save, start flags LoadInterface.isFirst and loads GuiderScene
        // instead of the main UI.
        Assert.True(LoadInterface.isFirst);
        Assert.True(UIManager.Self.LoadingUI.activeSelf);
        Play.Run(0.1f);
        Assert.Equal("GuiderScene", Application.loadedLevelName);
        Assert.False(UIManager.Self.mainUI.activeSelf);
        Play.NoErrors();
    }
}
