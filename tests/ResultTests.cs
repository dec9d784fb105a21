/*
 * Drives the battle-result flow end to end. Battle starts a returning player with PlayTimes at
 * 100, goes from the title to the figure screen and stage 1, and checks that battle 1-1 loaded.
 * DeadGift feeds death-gift settings through the manager's packs callback. Die deals a killing
 * blow and waits for the fail screen. The tests then work the win screen (stars, saved progress,
 * box picks, the VIP box and the diamond-paid take-all) or the fail screen (gift offer, stone
 * revive, countdowns, retry, leaving). Every test ends with Play.NoErrors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 23 and 24: win screen, fail screen and the death-gift offer.</summary>
public class ResultTests
{
    /// <summary>A returning player picks stage 1 on the stage screen; the battle "1-1" loads.</summary>
    public static Player Battle(System.Action saved = null)
    {
        // saved runs in the same callback as the PlayTimes write, so a caller can add its own
        // prefs, such as stars, progress or stones, to the save the run starts from.
        Play.StartReturning(() => { PlayerPrefs.SetInt("PlayTimes", 100); saved?.Invoke(); });
        Cover.self.ButtStart();
        Play.Run(0.1f);
        Play.Find<FigureInterface>().ButtNormal();
        Play.Run(0.1f);
        NormalInterface.self.Select(1);
        // The 1.5 s run lets the stage load finish before LoadInterface.Names is compared with
        // "1-1".
        Play.Run(1.5f);
        Assert.Equal("1-1", LoadInterface.Names);
        return Player.Self;
    }

    /// <summary>The server pushes the death-gift settings "probability_clickTimes_showTimes".</summary>
    public static void DeadGift(string args)
    {
        // The packet is built by hand: every banner flag is "1" and the special and double gift
        // boxes are empty, so only DeadGiftBox carries the test's settings. args is pasted into
        // the JSON as it is.
        AldeniaManager.self.getPacksListBack("{\"param\":{\"levelbananer\":\"1\",\"characterbananer\":\"1\",\"weaponbananer\":\"1\",\"failbananer\":\"1\",\"soundbananer\":\"1\","
            + "\"SpecialGiftBox\":\"\",\"DeadGiftBox\":\"" + args + "\",\"DoubleGiftBox\":\"\"}}");
    }

    /// <summary>A killing blow; the death clip plays twice, then the fail screen opens.</summary>
    public static FailUI Die(Player p)
    {
        // Damage of curHp + 1 is always more than the hero has left, so one call kills. The 2.2 s
        // run covers the death clip playing twice before FailUI is looked up.
        p.SetReceiveAttack(p.curHp + 1, Vector3.zero);
        Play.Run(2.2f);
        return Play.Find<FailUI>();
    }

    [Fact]
    public void AWonBattleShowsStarsCreditsLootAndPaysTheChosenBox()
    {
        Player p = Battle();
        // Balances are read before the battle, so the asserts below check increments whatever the
        // save held.
        int gold = PlayerPrefs.GetInt("Gold"), books = PlayerPrefs.GetInt("BigBook"), food = PlayerPrefs.GetInt("PetFood");
        // Pickups are set directly so the credit is known: the win screen must add 2 books and 3
        // food to the prefs and fold the 30 coins into SuccessUI.Money.
        p.bbooks = 2;
        p.petfoods = 3;
        p.playcoins = 30;
        // A new player's level-1 hero clears 1-1 with plain taps on the nearest enemy (issue 16.9).
        for (float t = 0; t < 90 && p._StateEnum != Player.StateEnum.Win; t += 0.6f)
        {
            // Each 0.6 s cycle targets the nearest living enemy. When none is alive, the cycle
            // only waits.
            Enemy e = Data.Self._Enemys.Where(x => x._StateEnum != Enemy.StateEnum.Dead).OrderBy(x => x.distance).FirstOrDefault();
            if (e != null)
            {
                // A press and a release 0.02 s apart make one tap. The 0.58 s wait that follows
                // keeps taps 0.6 s apart.
                Engine.SetMouse(Camera.main.WorldToScreenPoint(e.ThisTF.position), true);
                Play.Run(0.02f);
                Engine.SetMouse(Input.mousePosition, false);
            }
            Play.Run(0.58f);
        }
        // The loop is bounded by 90 s of game time. Getting here without Win means the stage was
        // not cleared.
        Assert.Equal(Player.StateEnum.Win, p._StateEnum);
        Play.Run(3.5f);
        SuccessUI win = Play.Find<SuccessUI>();
        Assert.True(win.gameObject.activeSelf);
        // The star key is the stage name plus "StarNum". A full clear is expected to record 3
        // stars and show the third star image.
        Assert.Equal(3, PlayerPrefs.GetInt(SuccessUI.PointName + "StarNum"));
        Assert.True(win.Stars[2].gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("PassPoint"));
        Assert.Equal(new[] { books + 2, food + 3 }, new[] { PlayerPrefs.GetInt("BigBook"), PlayerPrefs.GetInt("PetFood") });
        Assert.Equal("+2", win.GetValue[0].text);
        Assert.Equal(gold + SuccessUI.Money, PlayerPrefs.GetInt("Gold"));
        // Money is the wave's level coins plus the coins picked up, here levelCoins + 30, and the
        // same sum was added to Gold.
        Assert.Equal(NpcWave.npcWave.levelCoins + p.playcoins, SuccessUI.Money);

        // Continue shows the boxes. Box 0 is picked, and 1.6 s lets it open: the box hides and its
        // goods show.
        win.ButtContinue();
        Assert.True(win._clickMe.activeSelf);
        win.ClickBox(0);
        Play.Run(1.6f);
        Assert.False(win.GoodsBoxs[0].activeSelf);
        Assert.True(win.goods[0].good.activeSelf);
        // The prize kind is found from the shown count. Its balance is read before ClickBlank,
        // which is the call that pays the box.
        string prize = Prize(win.goods[0]);
        int before = PlayerPrefs.GetInt(prize);
        win.ClickBlank();
        Assert.Equal(before + int.Parse(win.goods[0].GoodsText.text), PlayerPrefs.GetInt(prize));
        // After the pay-out the battle is torn down: no Player remains and the win screen closes.
        Play.Run(0.1f);
        Assert.True(Player.Self == null);
        Assert.False(win.gameObject.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void AWeakerReplayKeepsTheBestStarsAndProgressThenReturnsToTheMenu()
    {
        // The save already holds PassPoint 3 and 3 stars on 1-1, so this weaker run must lower
        // neither.
        Player p = Battle(() => { PlayerPrefs.SetInt("PassPoint", 3); PlayerPrefs.SetInt("1-1StarNum", 3); });
        // At full HP, damage of curHp - HP/4 leaves HP/4; for example, HP 400 takes 300 and keeps
        // 100. The forced win is then expected to show two stars and a wrong mark on the second
        // condition.
        p.SetReceiveAttack(p.curHp - p.HP / 4, Vector3.zero);
        p.playerWin();
        Play.Run(3.5f);
        SuccessUI win = Play.Find<SuccessUI>();
        Assert.True(win.Stars[1].gameObject.activeSelf);
        Assert.False(win.Stars[2].gameObject.activeSelf);
        Assert.Same(win.WrongImg, win.Rights[1].sprite);
        Assert.Equal(3, PlayerPrefs.GetInt("1-1StarNum"));
        Assert.Equal(3, PlayerPrefs.GetInt("PassPoint"));
        // Return leaves for the menu without the boxes and ends the battle as the win path does.
        win.ButtReturn();
        Play.Run(0.1f);
        Assert.True(UIManager.Self.mainUI.activeSelf);
        Assert.False(win.gameObject.activeSelf);
        Assert.True(Player.Self == null);
        Play.NoErrors();
    }

    /// <summary>What a box holds, by its count (the UI scene's prize tables give each prize its own count).</summary>
    static string Prize(Goods box)
    {
        // This works only while every table count is distinct. Any count other than 2000, 2 or 3
        // is taken as BlueBook.
        switch (box.GoodsText.text)
        {
            case "2000": return "Gold";
            case "2": return "SmallBook";
            case "3": return "WeaponStone";
            default: return "BlueBook";
        }
    }

    [Fact]
    public void TheVipBoxNeedsVipAndTakingAllCostsAHundredDiamonds()
    {
        Player p = Battle();
        p.playerWin();
        Play.Run(3.5f);
        SuccessUI win = Play.Find<SuccessUI>();
        win.ButtContinue();
        // Box 6 opens the VIP window for a non-VIP player instead of opening the box.
        win.ClickBox(6);
        Assert.True(UIManager.Self.VIPFace.activeSelf);
        Assert.False(win.kai.activeSelf);
        UIManager.Self.VIPFace.SetActive(false);
        win.ClickBox(1);
        Play.Run(1.6f);

        // Expected balances are summed per prize key. A kind in several boxes starts once from its
        // stored balance, then adds each count; two Gold boxes give Gold + 4000.
        int diamond = PlayerPrefs.GetInt("Diamond");
        System.Collections.Generic.Dictionary<string, int> expected = new System.Collections.Generic.Dictionary<string, int>();
        foreach (Goods box in win.goods)
        {
            string key = Prize(box);
            expected[key] = (expected.ContainsKey(key) ? expected[key] : PlayerPrefs.GetInt(key)) + int.Parse(box.GoodsText.text);
        }
        win.ReceiveAll(); // short of diamonds: the top-up window opens, nothing is taken
        PopWindow pop = Play.Find<PopWindow>();
        Assert.True(pop.gameObject.activeSelf);
        // 103 is the diamond top-up the shop tests tie to a shortfall of up to 800.
        Assert.Equal(103, PopWindow.PayPoint);
        Assert.True(win.gameObject.activeSelf);
        Assert.Equal(diamond, PlayerPrefs.GetInt("Diamond"));
        // PaymentJoy is told to answer "1", so PayMoney completes and 800 diamonds are added.
        com.aldenia.PaymentSdkV2.PaymentJoy.NextAnswer = "1";
        pop.PayMoney();
        Play.Run(0.1f);
        Assert.Equal(diamond + 800, PlayerPrefs.GetInt("Diamond"));

        // Take-all now costs 100: diamond + 800 - 100 leaves diamond + 700, and every box's goods
        // are credited.
        win.ReceiveAll();
        Assert.Equal(diamond + 700, PlayerPrefs.GetInt("Diamond"));
        foreach (var e in expected)
        {
            Assert.Equal(e.Value, PlayerPrefs.GetInt(e.Key));
        }
        Assert.False(win.gameObject.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void AFallenHeroIsOfferedTheDeathGiftRevivesWithAStoneThenRetries()
    {
        // One revive stone is seeded. Settings "100_10_2" mean probability 100, 10 taps and up to
        // 2 showings.
        Player p = Battle(() => PlayerPrefs.SetInt("ReLiveStone", 1));
        DeadGift("100_10_2");
        FailUI fail = Die(p);
        Assert.True(fail.gameObject.activeSelf);
        DeadGiftBoxUI gift = Play.Find<DeadGiftBoxUI>();
        Assert.True(gift.gameObject.activeSelf);
        // Leaving the gift shows the first fail panel, with the stone count.
        gift.BtnExit();
        Assert.True(fail.Fail1.activeSelf);
        Assert.Equal("1", fail.StoneTxt.text);
        // Revive spends the stone, restores full HP and counts one revive.
        fail.ButtReWake();
        Assert.False(fail.gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("ReLiveStone"));
        Assert.Equal(p.HP, p.curHp);
        Assert.Equal(1, p.reviveCount);

        // The second death still shows the gift, since two showings are allowed.
        Play.Run(0.5f);
        Die(p);
        Assert.True(gift.gameObject.activeSelf);
        Play.Run(10.5f); // the gift's countdown runs out, then the revive countdown
        Assert.False(gift.gameObject.activeSelf);
        // With neither countdown answered, the fail screen moves to its second panel.
        Play.Run(10.5f);
        Assert.True(fail.Fail2.activeSelf);
        Assert.False(fail.Fail1.activeSelf);
        // Retry reloads the battle with a new Player instance.
        fail.ButtAgain();
        Play.Run(0.5f);
        Assert.True(Player.Self != null && Player.Self != p);
        Assert.False(fail.gameObject.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void TappedHeartsReviveAndTheGiftIsOfferedOnlyShowTimesTimes()
    {
        Player p = Battle(() => PlayerPrefs.SetInt("ReLiveStone", 1));
        // Settings "100_30_1" allow one showing. The loop stops after 25 taps, and the gift must
        // close within them.
        DeadGift("100_30_1");
        FailUI fail = Die(p);
        DeadGiftBoxUI gift = Play.Find<DeadGiftBoxUI>();
        for (int i = 0; i < 25 && gift.gameObject.activeSelf; i++)
        {
            gift.BtnClick();
        }
        Assert.False(gift.gameObject.activeSelf);
        Assert.False(fail.gameObject.activeSelf);
        Assert.Equal(p.HP, p.curHp);
        Assert.Equal(1, PlayerPrefs.GetInt("ReLiveStone")); // a free revive keeps the stones

        Play.Run(0.5f);
        // The single showing is used, so this death skips the gift and opens Fail1 directly.
        Die(p);
        Assert.False(gift.gameObject.activeSelf);
        Assert.True(fail.Fail1.activeSelf);
        Play.Run(10.5f);
        // Ok, pressed after the countdown, leaves for the menu with the figure screen open.
        fail.ButtOk();
        Play.Run(0.1f);
        Assert.True(UIManager.Self.mainUI.activeSelf);
        Assert.True(MainUI.self.FigureFace.activeSelf);
        Assert.True(Player.Self == null);
        Play.NoErrors();
    }

    [Fact]
    public void AFailedBattleIsLeftForTheChosenUpgradeScreen()
    {
        Player p = Battle();
        // Probability 0 keeps the gift from showing.
        DeadGift("0_10_2");
        FailUI fail = Die(p);
        Assert.True(fail.Fail1.activeSelf);
        // After the 10 s countdown, the second panel shows all four upgrade shortcuts.
        Play.Run(10.5f);
        Assert.True(fail.Fail2.activeSelf);
        Assert.True(fail._figure.activeSelf && fail._telent.activeSelf && fail._hollow.activeSelf && fail._weapon.activeSelf);
        // Butt(1) opens the talent screen and loads the "kong" scene as the battle ends.
        fail.Butt(1);
        Assert.True(MainUI.self.TalentFace.activeSelf);
        Assert.False(MainUI.self.NormalFace.activeSelf);
        Assert.Equal("kong", LoadInterface.Names);
        Play.Run(0.1f);
        Assert.True(Player.Self == null);
        Assert.False(fail.gameObject.activeSelf);
        Play.NoErrors();
    }
}
