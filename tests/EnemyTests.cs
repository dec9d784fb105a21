using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 18-21: enemies and waves, pickups, allies, escort level.</summary>
public class EnemyTests
{
    /// <summary>A returning player with hero 1 (no pet unless told) enters the level.</summary>
    static void Battle(string level, int pet = -1)
    {
        Play.StartReturning(() => PlayerPrefs.SetInt("PlayPet", pet));
        Cover.self.ButtStart();
        Play.Run(0.1f);
        MainUI.self.FigureFace.SetActive(true);
        Play.Run(0.1f);
        LoadInterface.Names = level;
        Application.LoadLevel(level);
        UIManager.Self.LoadingUI.SetActive(true);
        Play.Run(0.1f);
    }

    /// <summary>Runs frames until cond holds (at most seconds); true when it held.</summary>
    static bool Until(Func<bool> cond, float seconds)
    {
        for (float t = 0; t < seconds; t += Program.Step)
        {
            if (cond())
            {
                return true;
            }
            Engine.Step(Program.Step);
        }
        return cond();
    }

    /// <summary>A killing blow, as the hero's strike deals it.</summary>
    static void Strike(Enemy e, int damage = 100000)
    {
        e.SetReceiveAttack(damage, Vector3.zero, EnemyHurtType.normalHurt);
    }

    static Enemy[] Living()
    {
        return Data.Self._Enemys.Where(e => e._StateEnum != Enemy.StateEnum.Dead).ToArray();
    }

    static T[] Live<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>();
    }

    [Fact]
    public void WavesSpawnChaseAndHitThePlayerBossesUseSkillsTheLastWaveWins()
    {
        Battle("1-1");
        Assert.True(Until(() => Data.Self._Enemys.Count == 3, 3));
        Assert.True(Until(() => Player.Self.curHp < Player.Self.HP, 8));
        foreach (Enemy e in Living())
        {
            Strike(e);
        }
        Play.Run(0.1f);
        Assert.True(Live<Prop>().Length + Live<moveToPlay>().Length > 0);
        Assert.True(Until(() => FightUI.fighUI.bosslaile.activeSelf, 3.5f));
        Assert.True(Until(() => Data.Self._Enemys.Count == 1, 4));
        Enemy boss = Data.Self._Enemys[0];
        Assert.Equal(EnemyType.Boss, boss.enemyType);
        HashSet<int> used = new HashSet<int>();
        Until(() =>
        {
            if (boss._StateEnum == Enemy.StateEnum.Skill)
            {
                used.Add(boss.CurSkillI);
            }
            return used.Count == 3;
        }, 40);
        Assert.Equal(3, used.Count);
        Strike(boss);
        Assert.True(Until(() => Player.Self._StateEnum == Player.StateEnum.Win, 3));
        Play.NoErrors();
    }

    [Fact]
    public void PickupsAddHpMpCoinsRageAndAWeapon()
    {
        Battle("1-1");
        Assert.True(Until(() => Living().Length == 3, 3));
        Player hero = Player.Self;
        hero.curHp = 1;
        hero.curMp = 0;
        Enemy[] grunts = Living();
        for (int i = 0; i < 3; i++)
        {
            grunts[i].ThisTF.position = hero.ThisTF.position + new Vector3(2.5f * (i - 1), 0, 2); // slain beside the hero
            Strike(grunts[i]);
        }
        Play.Run(0.1f);
        Prop[] drops = Live<Prop>();
        Assert.Equal(3, drops.Length);
        Assert.True(Until(() => hero.curViolent == 3, 3));
        foreach (Prop p in drops)
        {
            hero.ThisTF.position = new Vector3(p.transform.position.x, hero.ThisTF.position.y, p.transform.position.z); // standing under it
            Play.Run(0.1f);
            Assert.False(p.gameObject.activeSelf);
        }
        int hp = drops.Count(p => p.proptype == PropType.Hp), mp = drops.Count(p => p.proptype == PropType.Mp);
        Assert.Equal(1 + hp * (int)(hero.HP * 0.25f), hero.curHp);
        Assert.Equal(mp * (int)(hero.MP * 0.25f), hero.curMp);
        Assert.Equal(10 * (3 - hp - mp), hero.playcoins);

        Battle("Boss1");
        Assert.True(Until(() => Living().Length == 1 && Living()[0]._StateEnum == Enemy.StateEnum.Run, 10));
        int damage = Player.Self._Attacks[0].damage;
        Strike(Living()[0]);
        Assert.True(Until(() => Player.Self._StateEnum == Player.StateEnum.Win, 3));
        Prop weapon = Live<Prop>().Single(p => p.proptype == PropType.Weapon);
        Assert.True(Until(() => Player.Self.playcoins == 30, 2)); // the boss's coins fly to the winner
        Player.Self.ThisTF.position = new Vector3(weapon.transform.position.x, 0, weapon.transform.position.z);
        Play.Run(0.1f);
        Assert.True(Player.Self.weapons[1].activeSelf);
        Assert.Equal(damage + 20, Player.Self._Attacks[0].damage);
        Play.NoErrors();
    }

    [Fact]
    public void PetAndSummonsAttackEnemies()
    {
        Battle("1-1", 0);
        pet buddy = Live<pet>().Single();
        Assert.True(Until(() => Data.Self._Enemys.Any(e => e._StateEnum == Enemy.StateEnum.Dead), 30));
        buddy.gameObject.SetActive(false);
        Assert.True(Until(() => Living().Length > 0 && Living().All(e => Vector3.Distance(e.ThisTF.position, Player.Self.ThisTF.position) < 6), 10));
        Player hero = Player.Self;
        hero.invincible = true;
        Func<bool> free = () => hero._StateEnum == Player.StateEnum.Move || hero._StateEnum == Player.StateEnum.Idle;
        Assert.True(Until(free, 5));
        UIManager.Self.SetSkill(1); // calls up the summon
        Assert.True(Until(() => hero.Summoners.Count == 1, 2));
        Assert.True(Until(() => hero.Summoners[0].summonerState == Summoner.SummonerState.attack, 10));
        Assert.True(Until(free, 5));
        hero.curHp = 1;
        UIManager.Self.SetSkill(2); // heals
        Assert.True(Until(() => hero.curHp == 1 + (int)(hero.HP * 0.3f), 2));
        Play.NoErrors();
    }

    [Fact]
    public void TheGuardedCraftTakesHitsAndReachesItsGoal()
    {
        Battle("1-5");
        Assert.Equal(LevelType.SaveGuarder, NpcWave.npcWave.leveType);
        Play.Run(1f);
        Assert.True(!Data.GameRun && Guarder.guarder.transform.position.z == 5); // the briefing holds the battle (issue 14.1)
        UnityEngine.Object.FindObjectOfType<ClickClose>().GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
        FightUI hud = FightUI.fighUI;
        Assert.True(hud.PlanePos.gameObject.activeSelf && hud.PauseButton.activeSelf && hud.PlayHp.activeSelf && hud.skill.All(s => s.activeSelf)); // issue 19.1
        Guarder craft = Guarder.guarder;
        Player hero = Player.Self;
        for (int i = 0; i < 4; i++) // two taps ahead dodge through the craft: its trigger is no obstacle
        {
            Engine.SetMouse(Camera.main.WorldToScreenPoint(hero.ThisTF.position + Vector3.forward * 5), i % 2 == 0);
            Play.Run(0.02f);
        }
        Assert.True(Until(() => hero._StateEnum != Player.StateEnum.Dodge, 2));
        Assert.True(hero.ThisTF.position.z > craft.transform.position.z + 4);
        Assert.True(Until(() => craft.curHp < craft.hp, 20));
        float z = craft.transform.position.z;
        PlayerPrefs.SetString("isVip", "true");
        FightUI.fighUI.autoPlay(); // the hero's swings reach the grunts at the craft
        Assert.True(Until(() => hero._StateEnum == Player.StateEnum.Win, 40));
        Assert.True(craft.transform.position.z > z + 30);
        Assert.True(craft.curHp > 0);
        Play.NoErrors();
    }

    [Fact]
    public void AnUnguardedCraftFallsAndTheLevelFails()
    {
        Battle("2-5");
        UnityEngine.Object.FindObjectOfType<ClickClose>().Close();
        Assert.True(Until(() => UIManager.Self.FailUI.activeSelf, 90));
        Assert.True(Guarder.guarder.curHp <= 0);
        Assert.False(FailUI.canRevive);
    }

    /// <summary>Issue 11 slip 1: a miss is a window of MissKeepTime; after it hits land again.</summary>
    [Fact]
    public void AMissShieldsTheEnemyOnlyForMissKeepTime()
    {
        Battle("1-1");
        Assert.True(Until(() => Living().Length > 0, 3));
        Enemy grunt = Living()[0];
        grunt._Levels.MissRate = 1000;
        grunt.data_instatiate();
        Strike(grunt);
        grunt._Levels.MissRate = 0;
        grunt.data_instatiate();
        Strike(grunt);
        Assert.NotEqual(Enemy.StateEnum.Dead, grunt._StateEnum);
        Play.Run(grunt.MissKeepTime + 0.1f);
        Strike(grunt);
        Assert.Equal(Enemy.StateEnum.Dead, grunt._StateEnum);
    }
}
