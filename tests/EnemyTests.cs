/*
 * Covers enemy waves and bosses, drops, the pet and the summon, the escort levels and several
 * enemy behaviours by playing whole battles. Battle starts a returning player, opens the hero
 * screen and loads a named level directly. Until then steps the engine by Program.Step until a
 * condition holds or the time runs out. Strike deals damage through Enemy.SetReceiveAttack, Living
 * drops entries in the Dead state from Data.Self._Enemys, and Fired counts enemy bullets that
 * appear while waiting. Most waits are asserted, so a condition that never holds fails at the
 * timeout rather than hanging.
 */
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
        // PlayPet is written before the returning start: -1 by default, 0 in
        // PetAndSummonsAttackEnemies.
        Play.StartReturning(() => PlayerPrefs.SetInt("PlayPet", pet));
        Cover.self.ButtStart();
        Play.Run(0.1f);
        MainUI.self.FigureFace.SetActive(true);
        Play.Run(0.1f);
        // LoadInterface.Names and the loaded level get the same name, and the loading UI is turned
        // on before the first 0.1 s of frames.
        LoadInterface.Names = level;
        Application.LoadLevel(level);
        UIManager.Self.LoadingUI.SetActive(true);
        Play.Run(0.1f);
    }

    /// <summary>Runs frames until cond holds (at most seconds); true when it held.</summary>
    static bool Until(Func<bool> cond, float seconds)
    {
        // cond is checked before each step and once more after the last one, so a condition met on
        // the final step still counts. With seconds at 0 no step runs and cond is checked once. 3
        // s at a step of 0.02 gives about 150 steps; the count can be off by one because t adds up
        // as a float.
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
        // The default of 100000 is used as a sure kill. A damage of 1, as in the boss test, hurts
        // without killing.
        e.SetReceiveAttack(damage, Vector3.zero, EnemyHurtType.normalHurt);
    }

    static Enemy[] Living()
    {
        // The filter is by state, so enemies in Dead that are still in the list are left out.
        return Data.Self._Enemys.Where(e => e._StateEnum != Enemy.StateEnum.Dead).ToArray();
    }

    static T[] Live<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>();
    }

    /// <summary>Runs frames until cond holds (at most seconds); the enemy bullets fired meanwhile.</summary>
    static int Fired(Func<bool> cond, float seconds)
    {
        // A bullet counts as fired when it is in this step's set but not in the last step's, so
        // each bullet is counted once however long it flies. One that vanishes for a step and
        // comes back would count again. Because Until calls the lambda once more after its last
        // step, bullets present then are counted too.
        HashSet<SkillBullet> flying = new HashSet<SkillBullet>();
        int fired = 0;
        Until(() =>
        {
            SkillBullet[] now = Live<SkillBullet>().Where(b => b.bulletType == BulletType.Enemy).ToArray();
            fired += now.Count(b => !flying.Contains(b));
            flying = new HashSet<SkillBullet>(now);
            return cond();
        }, seconds);
        return fired;
    }

    [Fact]
    public void WavesSpawnChaseAndHitThePlayerBossesUseSkillsTheLastWaveWins()
    {
        Battle("1-1");
        // 1-1 must have three enemies within 3 s, and the hero must lose hp within 8 s.
        Assert.True(Until(() => Data.Self._Enemys.Count == 3, 3));
        Assert.True(Until(() => Player.Self.curHp < Player.Self.HP, 8));
        foreach (Enemy e in Living())
        {
            Strike(e);
        }
        Play.Run(0.1f);
        // 0.1 s after the wave is killed, at least one Prop or moveToPlay object must exist.
        Assert.True(Live<Prop>().Length + Live<moveToPlay>().Length > 0);
        // The boss warning must appear, and the enemy list must shrink to the single boss.
        Assert.True(Until(() => FightUI.fighUI.bosslaile.activeSelf, 3.5f));
        Assert.True(Until(() => Data.Self._Enemys.Count == 1, 4));
        Enemy boss = Data.Self._Enemys[0];
        Assert.Equal(EnemyType.Boss, boss.enemyType);
        HashSet<int> used = new HashSet<int>();
        // For up to 40 s, the boss's CurSkillI is recorded whenever it is in the Skill state,
        // until three different indices have been seen.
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
        // hp 1 and mp 0 leave room for each drop's gain to show.
        hero.curHp = 1;
        hero.curMp = 0;
        Enemy[] grunts = Living();
        for (int i = 0; i < 3; i++)
        {
            // The grunts are placed at x -2.5, 0 and 2.5, 2 ahead of the hero. Exactly three drops
            // must result.
            grunts[i].ThisTF.position = hero.ThisTF.position + new Vector3(2.5f * (i - 1), 0, 2); // slain beside the hero
            Strike(grunts[i]);
        }
        Play.Run(0.1f);
        Prop[] drops = Live<Prop>();
        Assert.Equal(3, drops.Length);
        // The three kills must bring curViolent to 3.
        Assert.True(Until(() => hero.curViolent == 3, 3));
        foreach (Prop p in drops)
        {
            // The hero is moved over each drop, keeping its own height. Within 0.1 s the prop must
            // be picked up and hidden.
            hero.ThisTF.position = new Vector3(p.transform.position.x, hero.ThisTF.position.y, p.transform.position.z); // standing under it
            Play.Run(0.1f);
            Assert.False(p.gameObject.activeSelf);
        }
        // Each hp drop adds a quarter of HP, truncated; each mp drop adds a quarter of MP; each
        // other drop adds 10 coins. With HP 500 and one hp drop, curHp goes from 1 to 126.
        int hp = drops.Count(p => p.proptype == PropType.Hp), mp = drops.Count(p => p.proptype == PropType.Mp);
        Assert.Equal(1 + hp * (int)(hero.HP * 0.25f), hero.curHp);
        Assert.Equal(mp * (int)(hero.MP * 0.25f), hero.curMp);
        Assert.Equal(10 * (3 - hp - mp), hero.playcoins);

        // Boss1: the boss is killed once it runs. It must drop exactly one weapon Prop and bring
        // the hero's coins to 30.
        Battle("Boss1");
        Assert.True(Until(() => Living().Length == 1 && Living()[0]._StateEnum == Enemy.StateEnum.Run, 10));
        int damage = Player.Self._Attacks[0].damage;
        Strike(Living()[0]);
        Assert.True(Until(() => Player.Self._StateEnum == Player.StateEnum.Win, 3));
        Prop weapon = Live<Prop>().Single(p => p.proptype == PropType.Weapon);
        Assert.True(Until(() => Player.Self.playcoins == 30, 2)); // the boss's coins fly to the winner
        // Standing on the weapon must activate weapons[1] and raise the first attack's damage by
        // 20 over the value read before the kill.
        Player.Self.ThisTF.position = new Vector3(weapon.transform.position.x, 0, weapon.transform.position.z);
        Play.Run(0.1f);
        Assert.True(Player.Self.weapons[1].activeSelf);
        Assert.Equal(damage + 20, Player.Self._Attacks[0].damage);
        Play.NoErrors();
    }

    [Fact]
    public void PetAndSummonsAttackEnemies()
    {
        // Pet 0 comes along and must kill an enemy within 30 s. It is then hidden so the hero's
        // own skills can be checked against enemies that have closed to within 6.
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
        // The summon must appear within 2 s and reach its attack state within 10 s.
        Assert.True(Until(() => hero.Summoners.Count == 1, 2));
        Assert.True(Until(() => hero.Summoners[0].summonerState == Summoner.SummonerState.attack, 10));
        Assert.True(Until(free, 5));
        hero.curHp = 1;
        // From hp 1, skill 2 must heal to 1 plus 30% of HP, truncated: 151 with HP 500.
        UIManager.Self.SetSkill(2); // heals
        Assert.True(Until(() => hero.curHp == 1 + (int)(hero.HP * 0.3f), 2));
        Play.NoErrors();
    }

    [Fact]
    public void TheGuardedCraftTakesHitsAndReachesItsGoal()
    {
        Battle("1-5");
        // 1-5 must be a SaveGuarder level.
        Assert.Equal(LevelType.SaveGuarder, NpcWave.npcWave.leveType);
        Play.Run(1f);
        Assert.True(!Data.GameRun && Guarder.guarder.transform.position.z == 5); // the briefing holds the battle (issue 14.1)
        UnityEngine.Object.FindObjectOfType<ClickClose>().GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
        FightUI hud = FightUI.fighUI;
        Assert.True(hud.PlanePos.gameObject.activeSelf && hud.PauseButton.activeSelf && hud.PlayHp.activeSelf && hud.skill.All(s => s.activeSelf)); // issue 19.1
        Guarder craft = Guarder.guarder;
        Player hero = Player.Self;
        // Presses and releases alternate, making two full taps at the same point 5 ahead of the
        // hero.
        for (int i = 0; i < 4; i++) // two taps ahead dodge through the craft: its trigger is no obstacle
        {
            Engine.SetMouse(Camera.main.WorldToScreenPoint(hero.ThisTF.position + Vector3.forward * 5), i % 2 == 0);
            Play.Run(0.02f);
        }
        Assert.True(Until(() => hero._StateEnum != Player.StateEnum.Dodge, 2));
        // After the dodges the hero must be more than 4 past the craft's z.
        Assert.True(hero.ThisTF.position.z > craft.transform.position.z + 4);
        // The craft must lose hp within 20 s. Its z is then recorded so the win can be checked to
        // have moved it more than 30 further with hp left.
        Assert.True(Until(() => craft.curHp < craft.hp, 20));
        float z = craft.transform.position.z;
        // autoPlay needs isVip true, so isVip is set first.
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
        // Only the briefing is closed and nothing defends the craft. The fail UI must appear
        // within 90 s with the craft at 0 hp or below and no revive offered.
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
        // MissRate 1000, applied by data_instatiate, makes the first strike miss. The rate is
        // reset to 0 before the second strike, so it is the miss window, not the rate, that keeps
        // the grunt alive.
        grunt._Levels.MissRate = 1000;
        grunt.data_instatiate();
        Strike(grunt);
        grunt._Levels.MissRate = 0;
        grunt.data_instatiate();
        Strike(grunt);
        Assert.NotEqual(Enemy.StateEnum.Dead, grunt._StateEnum);
        // Waiting MissKeepTime plus 0.1 s closes the window, so the third strike must kill.
        Play.Run(grunt.MissKeepTime + 0.1f);
        Strike(grunt);
        Assert.Equal(Enemy.StateEnum.Dead, grunt._StateEnum);
    }

    /// <summary>Issue 24 finds 36, 2: a mini boss hit mid-cast fires its next volley; a charge cut short
    /// by the hero's rage attack starts the next with its warning.</summary>
    [Fact]
    public void BossCastsFireOnceAndStartCleanAfterAnInterruption()
    {
        Battle("Boss1");
        Assert.True(Until(() => Living().Length == 1 && Living()[0]._StateEnum == Enemy.StateEnum.Run, 10));
        Enemy boss = Living()[0];
        Player.Self.invincible = true;
        boss.AttackCD = 1000; // it only casts
        boss.skills[0].curskillcd = boss.skills[1].curskillcd = 1000; // only the volley is ready
        // volley holds while the boss is casting skill index 2.
        Func<bool> volley = () => boss._StateEnum == Enemy.StateEnum.Skill && boss.CurSkillI == 2;
        Assert.True(Until(volley, 10));
        // As a Boss, one whole volley must fire exactly 3 bullets.
        Assert.Equal(3, Fired(() => !volley(), 3));
        boss.enemyType = EnemyType.miniBoss;
        boss.skills[2].curskillcd = 0;
        Assert.True(Until(volley, 10));
        // Fired with a condition that never holds simply waits. 3 bullets must come within the
        // first 0.4 s of the miniBoss volley before a 1-damage strike puts the boss into Hurt.
        Assert.Equal(3, Fired(() => false, 0.4f));
        Strike(boss, 1);
        Assert.Equal(Enemy.StateEnum.Hurt, boss._StateEnum);
        boss.skills[2].curskillcd = 0;
        Assert.True(Until(volley, 10));
        // After that interruption, the next volley must again fire exactly 3.
        Assert.Equal(3, Fired(() => !volley(), 3));

        boss.enemyType = EnemyType.Boss;
        boss.skills[2].curskillcd = 1000;
        boss.skills[0].curskillcd = 0;
        // With only skill 0 ready, the test waits for the Crash animation. skillrest then cuts it
        // off, and CrashSKill must be hidden 0.1 s later.
        CrashSKill crash = boss.GetComponentInChildren<CrashSKill>(true);
        Assert.True(Until(() => boss._Animator.GetCurrentAnimatorStateInfo(0).IsName("Crash"), 10));
        boss.skillrest(); // as the hero's rage attack does to the enemies it slices
        Play.Run(0.1f);
        Assert.False(crash.gameObject.activeSelf);
        boss.skills[0].curskillcd = 0;
        // When the next charge shows CrashSKill again, the boss must not move more than 0.01 in
        // the next 0.2 s.
        Assert.True(Until(() => crash.gameObject.activeSelf, 10));
        Vector3 at = boss.ThisTF.position;
        Play.Run(0.2f); // within the 0.3 s warning
        Assert.True(Vector3.Distance(at, boss.ThisTF.position) < 0.01f);
        Play.NoErrors();
    }

    /// <summary>Issue 24 finds 32, 33: a grunt between the hero and the craft strikes only the one it
    /// faces, and its anchored attack fires one bullet a point with both in reach.</summary>
    [Fact]
    public void AGruntBetweenTheHeroAndTheCraftStrikesTheOneItFaces()
    {
        Battle("1-5");
        UnityEngine.Object.FindObjectOfType<ClickClose>().Close();
        // Two enemies must come within 10 s. The second is killed so only one grunt acts.
        Assert.True(Until(() => Living().Length == 2, 10));
        Strike(Living()[1]);
        Enemy grunt = Living()[0];
        Guarder craft = Guarder.guarder;
        Player hero = Player.Self;
        Vector3 c = craft.transform.position;
        grunt.ThisTF.position = c + Vector3.forward * 3; // the craft 3 behind it, the hero 2 ahead
        grunt.ThisTF.rotation = Quaternion.identity;
        hero.ThisTF.position = c + Vector3.forward * 5;
        // The grunt is aimed at the hero with GuarderTime cleared. The hero must lose hp within 5
        // s while the craft keeps its full hp.
        grunt.TargetTF = hero.ThisTF;
        grunt.GuarderTime = 0;
        Assert.True(Until(() => hero.curHp < hero.HP, 5));
        Assert.Equal(craft.hp, craft.curHp);

        // The first attack becomes an anchored shot from bodyCenter alone, using the boss prefab's
        // skill 2 bullet, with a reach of 20. One attack must then fire exactly one bullet.
        Enemy.AttackClass strike = grunt._Attacks[0];
        strike.isAncher = true;
        strike.attactPrefab = SceneBuilders.BossPrefab.GetComponent<Enemy>().skills[2].bullet;
        strike.attackPoints = new Transform[] { grunt.bodyCenter };
        strike.Distance = 20; // both stay in reach
        hero.invincible = true;
        Assert.True(Until(() => grunt._StateEnum == Enemy.StateEnum.Idle, 3));
        Assert.True(Until(() => grunt._StateEnum == Enemy.StateEnum.Attack, 3));
        Assert.Equal(1, Fired(() => grunt._StateEnum != Enemy.StateEnum.Attack, 3));
    }

    /// <summary>Issue 24 finds 12, 26: the summon strikes the grunt beside it far from the hero, and
    /// after its target falls mid-swing its next target's first swing lands.</summary>
    [Fact]
    public void TheSummonStrikesTheGruntBesideItAndItsNextTargetAtOnce()
    {
        Battle("1-1");
        Assert.True(Until(() => Living().Length == 3, 3));
        Enemy[] grunts = Living();
        // The third grunt is killed. The other two stand 10 from the hero, are held with canmove
        // false, and the summon is called with skill 1.
        Strike(grunts[2]);
        Player hero = Player.Self;
        hero.invincible = true;
        hero.ThisTF.position = Vector3.zero;
        grunts[0].ThisTF.position = new Vector3(10, 0, 0); // 10 from the hero, 8 apart
        grunts[1].ThisTF.position = new Vector3(10, 0, -8);
        grunts[0].canmove = grunts[1].canmove = false;
        Assert.True(Until(() => hero._StateEnum == Player.StateEnum.Move || hero._StateEnum == Player.StateEnum.Idle, 5));
        UIManager.Self.SetSkill(1);
        Assert.True(Until(() => hero.Summoners.Count == 1, 2));
        Summoner summon = hero.Summoners[0];
        // hit finds the first of the two grunts seen Hurt or Dead, which is the one the summon
        // reached first. The other becomes next.
        Func<Enemy> hit = () => grunts.Take(2).FirstOrDefault(g => g._StateEnum == Enemy.StateEnum.Hurt || g._StateEnum == Enemy.StateEnum.Dead);
        Assert.True(Until(() => hit() != null, 10));
        Enemy first = hit(), next = grunts[0] == first ? grunts[1] : grunts[0];
        // The first grunt is killed and the test waits for it to be hidden. The summon must attack
        // again, and next must be hurt or dead within 1 s.
        Strike(first);
        Assert.True(Until(() => !first.gameObject.activeSelf, 3));
        Assert.True(Until(() => summon.summonerState == Summoner.SummonerState.attack, 5));
        Assert.True(Until(() => next._StateEnum == Enemy.StateEnum.Hurt || next._StateEnum == Enemy.StateEnum.Dead, 1)); // within its first swing
        Play.NoErrors();
    }

    /// <summary>Issue 24 find 28: each group spawns at the area nearest the hero now.</summary>
    [Fact]
    public void GruntsSpawnAtTheAreaNearestTheHero()
    {
        Battle("1-1");
        // No enemies exist right after loading, so the spawn areas can be changed before the first
        // group appears.
        Assert.Empty(Data.Self._Enemys);
        NpcWave npc = NpcWave.npcWave;
        // A second area at z -18 with a one-point road is added, and the hero is put at z -15, 3
        // from it. All three grunts must then appear within 4 of that area.
        Transform far = new GameObject("Far").transform;
        far.position = new Vector3(0, 0, -18);
        npc.Area = new Transform[] { npc.Area[0], far };
        npc.roads = new Road[] { npc.roads[0], new Road { roadPoint = new List<Transform> { far } } };
        Player.Self.ThisTF.position = new Vector3(0, 0, -15);
        Assert.True(Until(() => Living().Length == 3, 3));
        Assert.All(Living(), e => Assert.True(Vector3.Distance(e.ThisTF.position, far.position) < 4));
    }

    /// <summary>Issue 24 find 27: a box leaves the box list when the pool takes it back.</summary>
    [Fact]
    public void APooledBoxLeavesTheBoxList()
    {
        Battle("1-1");
        Assert.True(Until(() => Living().Length == 3, 3));
        Enemy box = Living()[0];
        // The enemy is hidden before its type becomes Box and then shown, so turning it on with
        // the new type must put it in _Boxs. Hiding it again must take it out.
        box.gameObject.SetActive(false);
        box.enemyType = EnemyType.Box;
        box.gameObject.SetActive(true);
        Assert.Contains(box, Data.Self._Boxs);
        box.gameObject.SetActive(false);
        Assert.DoesNotContain(box, Data.Self._Boxs);
    }
}
