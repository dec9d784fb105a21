/*
 * Drives the main menu as a returning player would. Each test writes preferences through the
 * callback passed to Arrive, presses start on the title, then acts on MainUI. It then checks
 * PlayerPrefs, which windows are active, and static values such as Teach.num, PopWindow.PayPoint
 * and FigureInterface.AtmPower. Frames advance only through Play.Run, so every press is followed
 * by a short run before anything is read. Again turns the menu off and on to replay its showing,
 * which is how the tests find out whether an offer is pushed a second time. All three tests close
 * with Play.NoErrors.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Job 6: the main menu's arrival, its offers and the power display.</summary>
public class ArrivalTests
{
    /// <summary>A returning player presses start on the title.</summary>
    static MainUI Arrive(Action saved)
    {
        // The values that saved writes decide what the menu shows on arrival, and every assertion
        // after an Arrive call depends on them.
        Play.StartReturning(saved);
        // Frames run for 6.1 s on the title before start is pressed. Another 0.1 s runs after the
        // press, so the menu's first frames are done before MainUI.self is returned.
        Play.Run(6.1f);
        Cover.self.ButtStart();
        Play.Run(0.1f);
        return MainUI.self;
    }

    /// <summary>The menu is left (a battle, the title) and shown again.</summary>
    static void Again()
    {
        // mainUI is turned off and on in the same frame, then 0.1 s runs. This repeats whatever
        // the menu does each time it is shown, without going through a battle or the title.
        UIManager.Self.mainUI.SetActive(false);
        UIManager.Self.mainUI.SetActive(true);
        Play.Run(0.1f);
    }

    [Fact]
    public void TheMenuShowsItsTutorialStepPushesItsOfferAndShowsThePowerGained()
    {
        // PlayTimes 7, SetFree 1 and 1000 diamonds make up the arrival that must land on tutorial
        // step 19 with the TailuoBuy offer showing.
        MainUI main = Arrive(() => { PlayerPrefs.SetInt("PlayTimes", 7); PlayerPrefs.SetInt("SetFree", 1); PlayerPrefs.SetInt("Diamond", 1000); });
        Assert.Equal(19, Teach.num);
        Assert.True(UIManager.Self.Teach.activeSelf);
        Assert.True(main.TailuoBuy.activeSelf);
        // The purchase costs 800, so Diamond falls from 1000 to 200. It also clears SetFree to 0,
        // hides the offer and opens the gain window.
        main.BuyTailuo();
        Assert.True(Loading.ReadisBuy("银河"));
        Assert.Equal(200, PlayerPrefs.GetInt("Diamond"));
        Assert.False(main.TailuoBuy.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("SetFree"));
        Assert.True(UIManager.Self.GetWindow.activeSelf);

        // The power gain is measured around saving level 10 for the current hero. Both values are
        // cast to int before subtracting: 1234.7 before and 1500.2 after would show "266".
        float before = FigureInterface.AtmPower;
        Loading.SaveLevel(FigureInterface.atm.name, 10);
        main.SetBigPower();
        Assert.True(main.BigAtmPower.activeSelf);
        Assert.True(FigureInterface.AtmPower > before);
        Assert.Equal(((int)FigureInterface.AtmPower - (int)before).ToString(), main.AddPower.text);
        Assert.True(main.AddPower.gameObject.activeSelf);
        Play.Run(1.6f); // the digit strips roll, then rest on the power's digits
        // Each BigPowerChild strip must rest at a y of its digit times ChildLength, so dividing by
        // ChildLength and joining the results reads the power back. D6 pads the power to six
        // digits, so a power of 1234 must read 0,0,1,2,3,4 across six strips.
        Assert.Equal(((int)FigureInterface.AtmPower).ToString("D6"), string.Concat(Array.ConvertAll(main.BigPowerChild, s => (int)(s.localPosition.y / main.ChildLength))));
        Play.NoErrors();
    }

    [Fact]
    public void AnOfferIsPushedOnceAndBoughtOnlyWithEnoughDiamonds()
    {
        // SetFree 2 with 900 diamonds shows the SailuoBuy offer. Buying it does not go through:
        // nothing is bought, Diamond stays at 900, and the pay pop-up opens with PayPoint 103.
        MainUI main = Arrive(() => { PlayerPrefs.SetInt("PlayTimes", 100); PlayerPrefs.SetInt("SetFree", 2); PlayerPrefs.SetInt("Diamond", 900); });
        Assert.True(main.SailuoBuy.activeSelf);
        main.BuySailuo();
        Assert.False(Loading.ReadisBuy("艾克斯"));
        Assert.Equal(900, PlayerPrefs.GetInt("Diamond"));
        Assert.True(UIManager.Self.PopWindow.activeSelf);
        Assert.Equal(103, PopWindow.PayPoint);
        // After Exit, SetFree is put back to 2 and the menu is shown again. The offer must still
        // stay hidden, so an offer that has been pushed once is not pushed on a later showing.
        main.Exit();
        Assert.False(main.SailuoBuy.activeSelf);
        PlayerPrefs.SetInt("SetFree", 2);
        Again();
        Assert.False(main.SailuoBuy.activeSelf);

        // The Weapon2Buy offer is turned on by hand. UpdateDiamond refreshes the top bar from the
        // new 500 first. The purchase then takes all 500, leaving 0, and hides the offer.
        main.Weapon2Buy.SetActive(true);
        PlayerPrefs.SetInt("Diamond", 500);
        TopInterface.self.UpdateDiamond();
        main.BuyWeapon2();
        Assert.True(Loading.ReadisBuy("荣耀宽刃"));
        Assert.Equal(0, PlayerPrefs.GetInt("Diamond"));
        Assert.False(main.Weapon2Buy.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void TheWeaponGiftIsNotPushedOnceBought()
    {
        Arrive(() =>
        {
            // PlayTimes 130 with both gift keys holding "true" is the state in which the weapon
            // gift must never be pushed.
            PlayerPrefs.SetInt("PlayTimes", 130);
            PlayerPrefs.SetString("SuperGift", "true");
            PlayerPrefs.SetString("WeaponsGift", "true");
        });
        // The push rests on a coin flip (the seeded one comes up on the third showing), so show it often.
        for (int i = 0; i < 8; i++)
        {
            // Each of the eight showings must leave WeaponGift hidden, so a single showing that
            // pushes it fails the test.
            Again();
            Assert.False(UIManager.Self.WeaponGift.activeSelf);
        }
        Play.NoErrors();
    }
}
