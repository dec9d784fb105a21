using System;
using UnityEngine;
using Xunit;

/// <summary>Job 30: the first run's tutorial, "GuiderScene".</summary>
public class TutorialTests
{
    /// <summary>A first run: start on the title loads the tutorial.</summary>
    static void FirstRun()
    {
        Play.Start();
        Play.Find<Cover>().ButtStart();
        Play.Run(0.1f);
    }

    /// <summary>A tap on the ground at a world point, as a finger would give it.</summary>
    static void Tap(Vector3 at)
    {
        Vector3 screen = Camera.main.WorldToScreenPoint(at);
        Engine.SetMouse(screen, true);
        Play.Run(0.02f);
        Engine.SetMouse(screen, false);
        Play.Run(0.02f);
    }

    /// <summary>Runs frames, doing step every 0.6 s (two taps closer in time are a double tap), until done.</summary>
    static void Until(Func<bool> done, Action step = null)
    {
        for (int i = 0; i < 60 && !done(); i++)
        {
            step?.Invoke();
            Play.Run(0.6f);
        }
        Assert.True(done());
    }

    static GameObject Point(int i)
    {
        return NpcWave.npcWave.guiderPoints[i];
    }

    /// <summary>Taps an enemy until none is left (a tap near one lets the hero run at it and strike).</summary>
    static void Fight()
    {
        Until(() => Data.Self._Enemys.Count == 0, () => Tap(Data.Self._Enemys[0].transform.position));
    }

    /// <summary>Taps the dialogue box until it closes.</summary>
    static void Talk()
    {
        Until(() => UIManager.Self.DialogueUI.activeSelf);
        Until(() => !UIManager.Self.DialogueUI.activeSelf, () => Tap(Player.Self.transform.position));
    }

    /// <summary>Taps the guide target until the player has walked into point i.</summary>
    static void Walk(int i)
    {
        Until(() => !Point(i).activeSelf, () => Tap(Point(i).transform.position));
    }

    [Fact]
    public void TheTutorialWalksItsStepsInOrderThenSetsIsFirstAndShowsTheMainUI()
    {
        FirstRun();
        Assert.Equal("GuiderScene", Application.loadedLevelName);
        GuideUI tips = Play.Find<GuideUI>();
        Until(() => Point(0).activeSelf);
        Assert.True(tips.guideTips[0].activeSelf);
        Until(() => Data.Self._Enemys.Count == 2);
        Vector3 away = Player.Self.transform.position + new Vector3(-4, 0, -4);
        Tap(away); // a double tap dodges (issue 14.2)
        Tap(away);
        Assert.Equal(Player.StateEnum.Dodge, Player.Self._StateEnum);
        Fight();
        Talk();
        Until(() => Point(1).activeSelf && tips.gameObject.activeSelf);
        Assert.Equal(1, Data.guideCount);
        Assert.False(Point(0).activeSelf);
        Assert.Equal(clickEnum.guidePoint, Player.Self.playclick);
        Tap(Point(1).transform.position + new Vector3(4, 0, 0));
        Assert.True(tips.guideTips[1].activeSelf); // a tap away from the point is swallowed
        Play.Run(0.6f);
        Walk(1);
        Assert.True(Point(2).activeSelf);
        Assert.Equal(clickEnum.emyPoint, Player.Self.playclick);
        Assert.Equal(2, Data.Self._Enemys.Count);
        Fight();
        Until(() => Point(3).activeSelf);
        Assert.Equal(3, Data.guideCount);
        Assert.Equal(clickEnum.skillPoint, Player.Self.playclick);
        UIManager.Self.SetSkill(0);
        Assert.Equal(clickEnum.all, Player.Self.playclick);
        Fight();
        Until(() => Point(5).activeSelf);
        Assert.Equal(5, Data.guideCount);
        Talk();
        Assert.True(Point(6).activeSelf);
        Until(() => !Point(5).activeSelf && tips.gameObject.activeSelf);
        Walk(6);
        Until(() => Application.loadedLevelName == "kong");
        Assert.Equal(7, Data.guideCount);
        Assert.Equal(1, PlayerPrefs.GetInt("isFirst"));
        Assert.True(UIManager.Self.mainUI.activeSelf);
        Assert.True(UIManager.Self.Teach.activeSelf);
        Assert.Equal(0, Teach.num);
        Play.NoErrors();
    }

    [Fact]
    public void TheLeaveButtonEndsTheTutorialAtItsLastPoint()
    {
        FirstRun();
        Until(() => Data.Self._Enemys.Count == 2);
        UIManager.Self.leavescene();
        Assert.Equal(1, PlayerPrefs.GetInt("isFirst"));
        Assert.False(Point(0).activeSelf);
        Assert.Empty(Data.Self._Enemys);
        Until(() => Application.loadedLevelName == "kong");
        Assert.True(UIManager.Self.mainUI.activeSelf);
        Assert.True(UIManager.Self.animatests[4].activeSelf);
        Play.NoErrors();
    }
}
