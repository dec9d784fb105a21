/*
 * Checks the main menu's screens by booting a returning player through Menu, with each fact's own
 * PlayerPrefs written before boot. It then calls the screens' button methods directly and reads
 * balances, levels and ownership back from PlayerPrefs and Loading. Screens are found with
 * Play.Find, which searches under UIManager first, and TopInterface.ButtLeft switches between
 * tabs. Costs in gold, diamonds, books, stones and food are checked as differences from the saved
 * balances. Each fact ends with Play.NoErrors.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Jobs 7-12: hero screen, hero level-up, equipment, upgrade, talents, pets; issue 3's hero stats.</summary>
public class MenuTests
{
    /// <summary>A returning player past the tutorial presses start: the main menu shows the hero face.</summary>
    public static FigureInterface Menu(Action saved = null)
    {
        Play.StartReturning(() =>
        {
            // PlayTimes 100 keeps start from opening tutorial steps. TalentsCostGoldAndStopAtTen
            // lowers it to 4 later to reach one.
            PlayerPrefs.SetInt("PlayTimes", 100);
            // saved runs after PlayTimes is written, so a fact can overwrite it.
            saved?.Invoke();
        });
        Cover.self.ButtStart();
        Play.Run(0.1f);
        return Play.Find<FigureInterface>();
    }

    static void Set(string key, int value) => PlayerPrefs.SetInt(key, value);

    /// <summary>The first hero as an earlier run left it: owned, at a level.</summary>
    static void FirstHeroAt(int level)
    {
        Set("迪迦level", level);
        // Ownership is saved as the string "True", not as an int.
        PlayerPrefs.SetString("迪迦isBuy", "True");
    }

    [Fact]
    public void HeroStatsAndPowerSumLevelWeaponHollowsTalentsAndArmour()
    {
        FigureInterface figure = Menu(() =>
        {
            // These keys name the hero that ChangeAtm(1) selects, so the stats read from CurrAtm
            // include them.
            Set("泰罗level", 11);
            Set("泰罗EquippedID", 1);
            Set("能量手环level", 6);
            Set("生命level", 2);
            Set("泰罗HatID", 0);
            Set("泰罗头盔level", 7);
        });
        figure.ChangeAtm(1);
        ATMData a = FigureInterface.CurrAtm;
        // hero level 11 (+10 growth), 能量手环 at 6 (band bonus c2), 光之石 level 1, 生命 level 2, 泰罗头盔 at 7 (c2).
        Assert.Equal(new[] { 2190, 140, 316, 11, 2, 1, 1 }, new[] { a.hp, a.mp, a.attack, a.crit, a.hit, a.dodge, a.speed });
        // The power label shows the float AtmPower as text, so 14050f prints as "14050" with no
        // decimals.
        Assert.Equal(14050f, FigureInterface.AtmPower);
        Assert.Equal("14050", figure.Power.text);
        Play.NoErrors();
    }

    [Fact]
    public void HeroScreenBuysAHeroWithDiamondsAndStartsATrial()
    {
        FigureInterface figure = Menu(() => Set("Diamond", 1000));
        Assert.True(figure.gameObject.activeInHierarchy);
        figure.ChangeAtm(2);
        Assert.Equal("赛罗", FigureInterface.CurrAtm.name);
        Assert.Equal(FigureInterface.AtmPower.ToString(), figure.Power.text);
        Assert.True(figure.ButtBuy.activeSelf);
        // 1000 - 300 means the purchase cost 700 diamonds. Afterwards the level-up button replaces
        // the buy button.
        figure.BuyAtm();
        Assert.True(Loading.ReadisBuy("赛罗"));
        Assert.Equal(300, PlayerPrefs.GetInt("Diamond"));
        Assert.True(figure.ButtLevelup.activeSelf && !figure.ButtBuy.activeSelf);
        figure.ChangeAtm(1);
        // Hero 1 shows its trial button. Trying it loads the shiwan scene and sets shiwan银河 to 1.
        Assert.True(figure.ShiWan.activeSelf);
        figure.shiWan();
        Play.Run(0.1f);
        Assert.Equal("shiwan", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("shiwan银河"));
        Play.NoErrors();
    }

    [Fact]
    public void BooksLevelTheHeroAndDiamondsMaxIt()
    {
        FigureInterface figure = Menu(() => { Set("SmallBook", 1); Set("BigBook", 1); Set("Diamond", 500); });
        figure.LevelUp();
        LvUpInterface up = Play.Find<LvUpInterface>();
        Assert.True(up.gameObject.activeInHierarchy);
        up.ButtLevelUp(0);
        Play.Run(2f);
        up.ButtLevelUp(1);
        Play.Run(5f);
        // 10000 buys level 2; 50000 pays 12000 + 14000 + 16000 for levels 3-5 and keeps 8000.
        Assert.Equal(new[] { 5, 8000, 0, 0 }, new[] { Loading.ReadLevel("迪迦"), Loading.ReadEXP("迪迦"),
            PlayerPrefs.GetInt("SmallBook"), PlayerPrefs.GetInt("BigBook") });
        Assert.Equal(FigureInterface.CurrAtm.hp.ToString(), up.hp0.text); // the preview counts each level once
        Assert.False(up.Screen.activeSelf);
        // Both books have been spent, so a third press shows SCailiaobuzu instead of levelling.
        up.ButtLevelUp(0);
        Assert.True(up.SCailiaobuzu.activeSelf);
        // MaxLevel spends all 500 diamonds to take the hero from 5 to the cap of 50.
        up.MaxLevel();
        Assert.Equal(50, Loading.ReadLevel("迪迦"));
        Assert.Equal(0, PlayerPrefs.GetInt("Diamond"));
        Play.Run(2f);
        Play.NoErrors();
    }

    [Fact]
    public void ABookThatCrossesTheCapStopsAtFifty()
    {
        FigureInterface figure = Menu(() => { FirstHeroAt(49); Set("BigBook", 1); });
        Loading.atm[0].exp = 20000; // a flat table, so one 50000 book spans two levels
        Loading.atm[0].addexp = 0;
        figure.LevelUp();
        Play.Find<LvUpInterface>().ButtLevelUp(1);
        // Going from 49 to 50 takes 20000 of the 50000, leaving 30000 that would buy another
        // level, yet the level must still read 50.
        Assert.Equal(50, Loading.ReadLevel("迪迦"));
    }

    static WeaponInterface OpenEquipment()
    {
        Play.Find<TopInterface>().ButtLeft(1);
        return Play.Find<WeaponInterface>();
    }

    [Fact]
    public void EquipmentIsBoughtEquippedAndSaved()
    {
        Menu(() => { Set("Gold", 20000); Set("Diamond", 1100); FirstHeroAt(15); });
        WeaponInterface w = OpenEquipment();
        Assert.True(w.gameObject.activeInHierarchy);
        w.SelectW(1);
        w.BuyWeapon();
        w.EquipWeapon();
        // 20000 - 13000 means the weapon cost 7000 gold. It is equipped under the current hero's
        // 迪迦EquippedID key.
        Assert.Equal(13000, PlayerPrefs.GetInt("Gold"));
        Assert.True(Loading.ReadisBuy("能量宽刃"));
        Assert.Equal(1, PlayerPrefs.GetInt("迪迦EquippedID"));
        w.BtnSelectPanel(2);
        w.SelectC(1);
        w.Buy();
        w.Equip();
        // 1100 - 800 means the armour cost 300 diamonds.
        Assert.Equal(800, PlayerPrefs.GetInt("Diamond"));
        Assert.True(Loading.ReadisBuy("迪迦战铠"));
        Assert.Equal(1, PlayerPrefs.GetInt("迪迦ClothesID"));
        // Gift 41 costs 750 more diamonds, from 800 to 50, and grants three pieces at once.
        w.BuyGift(41);
        Assert.Equal(50, PlayerPrefs.GetInt("Diamond"));
        Assert.True(Loading.ReadisBuy("迪迦圣盔") && Loading.ReadisBuy("迪迦圣铠") && Loading.ReadisBuy("迪迦圣靴"));
        Play.Run(0.5f);
        Play.NoErrors();
    }

    [Fact]
    public void UpgradesSpendGoldStonesDiamondsAndBooks()
    {
        Menu(() => { Set("Gold", 10000); Set("WeaponStone", 10); Set("Diamond", 250); Set("BlueBook", 3); });
        WeaponInterface w = OpenEquipment();
        w.SelectW(0);
        w.LevelUp();
        WeaponLvUpFace up = Play.Find<WeaponLvUpFace>();
        Assert.True(up.gameObject.activeInHierarchy);
        up.ButtLevel("shengxing");
        // One shengxing step costs 100 gold and one WeaponStone, taking the weapon from level 0 to
        // 1.
        Assert.Equal(new[] { 1, 9900, 9 }, new[] { Loading.ReadLevel("迪迦长剑"), PlayerPrefs.GetInt("Gold"), PlayerPrefs.GetInt("WeaponStone") });
        up.MaxLv();
        // MaxLv takes the weapon from level 1 to 5 for all 250 diamonds.
        Assert.Equal(new[] { 5, 0 }, new[] { Loading.ReadLevel("迪迦长剑"), PlayerPrefs.GetInt("Diamond") });
        up.BuyStone(); // stones bought at a promotion level: the promotion still spends books
        up.ButtLevel("jinjie");
        // Gold falls from 9900 to 4900 over BuyStone and the jinjie step, all 3 BlueBook are
        // spent, and the stones end at 1008.
        Assert.Equal(new[] { 6, 4900, 0, 1008 }, new[] { Loading.ReadLevel("迪迦长剑"), PlayerPrefs.GetInt("Gold"), PlayerPrefs.GetInt("BlueBook"), PlayerPrefs.GetInt("WeaponStone") });
        up.MaxLv(); // no diamonds left: the top-up window keeps the shortfall's point
        Assert.Equal(103, PopWindow.PayPoint);
        Play.Run(2f);
        Play.NoErrors();
    }

    [Fact]
    public void TalentsCostGoldAndStopAtTen()
    {
        Menu(() => { Set("Gold", 5500); Set("闪避level", 9); });
        Play.Find<TopInterface>().ButtLeft(2);
        TalentInterface t = Play.Find<TalentInterface>();
        Assert.True(t.gameObject.activeInHierarchy);
        // LvUp(2) raises 生命 from 0 to 1 for 500 gold, taking 5500 to 5000.
        t.LvUp(2);
        Assert.Equal(1, Loading.ReadLevel("生命"));
        Assert.Equal(5000, PlayerPrefs.GetInt("Gold"));
        // Raising 闪避 from 9 to 10 costs the remaining 5000. At 10 the upgrade button hides and the
        // max marker shows.
        t.LvUp(4);
        Assert.Equal(10, Loading.ReadLevel("闪避"));
        Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
        Assert.False(t.BtnLvUp[4].activeSelf);
        Assert.True(t.Maxlv[4].activeSelf);
        Set("PlayTimes", 4); // the talent tutorial grants 600 gold for its guided 500-gold upgrade
        t.LvUp(0);
        // 0 + 600 granted - 500 spent leaves 100 gold, and the tutorial moves PlayTimes from 4 to
        // 5.
        Assert.Equal(new[] { 1, 100, 5 }, new[] { Loading.ReadLevel("魔法"), PlayerPrefs.GetInt("Gold"), PlayerPrefs.GetInt("PlayTimes") });
        Play.Run(1f);
        Play.NoErrors();
    }

    [Fact]
    public void APetIsChosenAndFed()
    {
        Menu(() => { Set("PetFood", 5); Set("小雷EXP", 200); });
        Play.Find<TopInterface>().ButtLeft(4);
        PetInterface p = Play.Find<PetInterface>();
        Assert.True(p.gameObject.activeInHierarchy);
        // DeBlack(0) followed by Play(0) chooses pet 0, which is saved as PlayPet.
        p.DeBlack(0);
        p.Play(0);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayPet"));
        p.LevelUp();
        PetLvUpFace feed = Play.Find<PetLvUpFace>();
        Assert.Equal(0.4f, feed.ExpValue.value); // 200 of level 1's 500
        feed.ButtLvUp();
        // Two portions (600 EXP) with the 200 pay level 1's 500.
        Assert.Equal(new[] { 1, 300, 3 }, new[] { Loading.ReadLevel("小雷"), Loading.ReadEXP("小雷"), PlayerPrefs.GetInt("PetFood") });
        feed.Exit();
        // After Exit, the pet list shows the new level.
        Assert.Equal("1", p.LVText[0].text);
        Play.NoErrors();
    }
}
