/*
 * Covers stage select, endless and elite modes, the battle HUD and the hero's combat by driving
 * the game through its buttons and through screen taps sent with Engine.SetMouse. The helpers
 * chain together: Stages goes from the title through the hero screen to the stage screen, Battle
 * picks stage 1 from there, and Trial starts a hero trial instead. Time advances only through
 * Play.Run, so each step either waits a fixed time or polls with Until before asserting. Private
 * fields are read with Field and set through one direct reflection call, so renaming those fields
 * breaks the tests at run time rather than at compile time.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 13, 15, 16, 17, 22: stage select, endless mode, battle start and HUD, player combat, auto battle and pause.</summary>
public class BattleTests
{
    /// <summary>A returning player on the stage screen, reached from the title through the hero screen.</summary>
    static NormalInterface Stages(System.Action saved = null)
    {
        // saved runs after the three flags are set, so a test can override any of them.
        // AutoBattleIsForVipsAndPauseOpensTheSettings, for example, sets isVip back to false.
        Play.StartReturning(() =>
        {
            // Offers bought, so the stage screen pushes none.
            PlayerPrefs.SetString("isShouchong", "true");
            PlayerPrefs.SetString("BargainGift", "true");
            PlayerPrefs.SetString("isVip", "true");
            saved?.Invoke();
        });
        Cover.self.ButtStart();
        Play.Run(0.1f);
        MainUI.self.FigureFace.SetActive(true);
        FigureInterface figure = Play.Find<FigureInterface>();
        // The argument is the target id minus the current id, as in Trial. Starting from hero 3 it
        // passes -2, which reaches id 1 from any hero.
        figure.ChangeAtm(1 - FigureInterface.atm.id); // back to the first hero: the menu may feature one not yet bought
        figure.ButtNormal();
        Play.Run(0.1f);
        return Play.Find<NormalInterface>();
    }

    /// <summary>Stage 1 chosen and its battle begun.</summary>
    static Player Battle(System.Action saved = null)
    {
        // 1.5 s of frames is the time allowed for stage 1 to load and its battle to start before
        // Player.Self is read.
        Stages(saved).Select(1);
        Play.Run(1.5f);
        return Player.Self;
    }

    /// <summary>
    /// Press and release each get their own 0.02 s frame, so the game sees them in separate frames.
    /// With release false the button stays down, and AHeavyHitReachesTheEdgeOfALargeEnemy relies on
    /// that held press.
    /// </summary>
    static void Tap(Vector3 world, bool release = true)
    {
        Engine.SetMouse(Camera.main.WorldToScreenPoint(world), true);
        Play.Run(0.02f);
        if (release)
        {
            Engine.SetMouse(Camera.main.WorldToScreenPoint(world), false);
            Play.Run(0.02f);
        }
    }

    /// <summary>Runs frames until the condition holds (at most 5 s).</summary>
    static void Until(System.Func<bool> done)
    {
        // 250 frames of 0.02 s give the 5 s cap. At the cap the loop stops without failing, so a
        // caller that needs the condition must assert it afterwards, as several callers do.
        for (int i = 0; i < 250 && !done(); i++)
        {
            Play.Run(0.02f);
        }
    }

    /// <summary>Until the battle runs and the hero is free to act.</summary>
    static void Free(Player hero)
    {
        // Move and Idle are the two states the tests treat as the hero being free to take a new
        // command.
        Until(() => Data.GameRun && (hero._StateEnum == Player.StateEnum.Move || hero._StateEnum == Player.StateEnum.Idle));
    }

    static T Field<T>(object o, string name)
    {
        // The lookup uses the object's runtime type with Instance and NonPublic, so private fields
        // declared on a base class are not found. A wrong name makes GetField return null and the
        // GetValue call throw; a wrong T makes the cast throw.
        return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
    }

    [Fact]
    public void AChosenStageLoadsItsBattleWithTheHeroPetAndHud()
    {
        // PlayPet 0 is the setting under which a pet must be present in the battle.
        Player hero = Battle(() => PlayerPrefs.SetInt("PlayPet", 0));
        Assert.Equal("1-1", Application.loadedLevelName);
        Assert.False(UIManager.Self.mainUI.activeSelf);
        // The battle hero must carry the current hero's stats: curHp equals its hp, and the first
        // attack's damage equals its attack.
        Assert.Equal(0, hero.playType);
        Assert.Equal(FigureInterface.CurrAtm.hp, hero.curHp);
        Assert.Equal(FigureInterface.CurrAtm.attack, hero._Attacks[0].damage);
        Assert.NotNull(Object.FindObjectOfType<pet>());
        Assert.True(UIManager.Self.Fightui.activeSelf && FightUI.fighUI.PauseButton.activeSelf && Data.GameRun);
        Play.NoErrors();
    }

    [Fact]
    public void ADuelPlayerLeavesTheMainHeroInPlace()
    {
        Player hero = Battle();
        // isBattlePlayer is true only around the Instantiate call and is cleared straight after,
        // so the source object is left unflagged.
        Player duel = UIManager.Self.characters[1].GetComponent<Player>();
        duel.isBattlePlayer = true; // as a duel prefab is set
        Object.Instantiate(duel.gameObject);
        duel.isBattlePlayer = false;
        Assert.Same(hero, Player.Self); // the duel player took it (issue 26.7)
    }

    [Fact]
    public void APooledEffectStaysWithTheEnemyItWasPutOnWhileThatEnemyIsHidden()
    {
        Battle();
        Pool pool = UIManager.Self.pool;
        // The effect is taken from the pool's first target, spawned at the enemy's bodyCenter and
        // parented there.
        GameObject effect = pool._Targets[0].Obj;
        Enemy enemy = Data.Self._Enemys[0];
        Transform hit = pool.Spawn(effect, enemy.bodyCenter.position, Quaternion.identity); // as a pet's hit effect is put on an enemy
        hit.SetParent(enemy.bodyCenter);
        // The next Spawn of the same prefab comes after the enemy carrying the effect is hidden.
        // It must return another Transform and leave the first one under bodyCenter.
        enemy.gameObject.SetActive(false);
        Assert.NotSame(hit, pool.Spawn(effect, Vector3.zero, Quaternion.identity)); // it was handed out again (issue 26.25)
        Assert.Same(enemy.bodyCenter, hit.parent);
    }

    [Fact]
    public void StarGatesPowerAndBossPanelsHoldStagesBackAndTheNewPathOpens()
    {
        // PassPoint 15 with Opened 14 is saved before arrival. The check right after expects the
        // stage screen to have raised Opened by one.
        NormalInterface stages = Stages(() => { PlayerPrefs.SetInt("PassPoint", 15); PlayerPrefs.SetInt("Opened", 14); });
        Assert.Equal(15, PlayerPrefs.GetInt("Opened")); // the path to the newly opened stage 16 grows (issue 11.6)
        // Stage 11 must be refused with a pop-up whose tips contain "20". Only that substring is
        // checked, and the pop-up is closed before the next choice.
        stages.Select(11);
        Play.Run(1.2f);
        Assert.True(UIManager.Self.PopWindow.activeSelf);
        Assert.Contains("20", PopWindow.Tips);
        Play.Find<PopWindow>().Exit();
        stages.Select(15);
        Play.Run(1.2f);
        // Choosing stage 15 shows the boss panel at index 2. Entering it without enough power
        // shows LesserPower instead of starting the battle.
        Assert.True(stages.bossTip[2].BossTipPanel.activeSelf);
        stages.EnterBossTip(2); // 7000 power needed
        Assert.True(stages.LesserPower.activeSelf);
        stages.SelectPanel(1);
        Play.Run(0.6f);
        stages.Select(14); // 6500 power needed
        Play.Run(1.2f);
        Assert.True(stages.LesserPower.activeSelf);
        // While LesserPower is showing, the stage screen stays loaded. ForcedEnter then loads 2-4,
        // which is the level stage 14 maps to.
        Assert.Equal("UIScene", Application.loadedLevelName);
        stages.ForcedEnter();
        Play.Run(0.1f);
        Assert.Equal("2-4", Application.loadedLevelName);
        Play.NoErrors();
    }

    [Fact]
    public void EndlessRunsMoveThroughLevelsThenScoreAndReward()
    {
        // PassPoint 7 gives access to endless mode here. The single ReLiveStone pays for exactly
        // one revival later in the run.
        NormalInterface stages = Stages(() => { PlayerPrefs.SetInt("PassPoint", 7); PlayerPrefs.SetInt("ReLiveStone", 1); });
        stages.ButtEndless();
        EndlessInterface endless = Play.Find<EndlessInterface>();
        // The counter reads 2 before the run and SurplusTimes is 1 after ButtBegin, so starting a
        // run spends one try.
        Assert.Equal("2", endless.TSurplusTimes.text);
        endless.ButtBegin(1);
        Play.Run(0.1f);
        Assert.Equal("endless1", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("SurplusTimes"));
        Assert.True(PlayerManager.playmanager.isEndLess);
        Player.Self.playerWin(); // the last wave falls
        Play.Run(2.5f);
        Assert.Equal("endless2", Application.loadedLevelName);
        // After the first endless level is cleared and endless2 loads, EndNum must read 0*0*2.
        Assert.Equal("0*0*2", FightUI.EndNum);
        int gold = PlayerPrefs.GetInt("Gold");
        // A 1,000,000-damage hit serves as a sure kill. The results face must then open on its
        // end0 page.
        Player.Self.SetReceiveAttack(1000000, Vector3.zero);
        Play.Run(2.5f);
        EDAccountFace face = Play.Find<EDAccountFace>();
        Assert.True(face.gameObject.activeSelf && face.end0.activeSelf);
        // Reviving must restore curHp to HP and use up the only stone, so the second sure kill
        // below ends the run for good.
        face.ButtReWake();
        Assert.Equal(Player.Self.HP, Player.Self.curHp);
        Assert.Equal(0, PlayerPrefs.GetInt("ReLiveStone"));
        Player.Self.SetReceiveAttack(1000000, Vector3.zero);
        // 13 s is allowed for the end1 page. By then BestScore must be 1, Gold must have grown by
        // exactly 100 from the value read before the first kill, and SmallBook must be 1.
        Play.Run(13f);
        Assert.True(face.end1.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal(gold + 100, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(1, PlayerPrefs.GetInt("SmallBook"));
        // Confirming the results must load the level named kong.
        face.ButtSure();
        Play.Run(0.1f);
        Assert.Equal("kong", Application.loadedLevelName);
        Play.NoErrors();
    }

    [Fact]
    public void OneKeyEndlessIsForVipsAndStartsAtTheBest()
    {
        // With isVip false, the one-key start must only open the VIP face. Once isVip is true it
        // loads endless6, matching the saved BestScore of 6.
        NormalInterface stages = Stages(() => { PlayerPrefs.SetString("isVip", "false"); PlayerPrefs.SetInt("BestScore", 6); });
        stages.ButtEndless();
        EndlessInterface endless = Play.Find<EndlessInterface>();
        endless.Onekey(1);
        Assert.True(UIManager.Self.VIPFace.activeSelf);
        PlayerPrefs.SetString("isVip", "true");
        endless.Onekey(1);
        Play.Run(0.1f);
        Assert.Equal("endless6", Application.loadedLevelName);
        Play.NoErrors();
    }

    [Fact]
    public void TheHeroMovesAttacksDodgesChargesCastsAndRages()
    {
        Player hero = Battle();
        hero.invincible = true; // the grunts' blows would break the moves off

        // A tap on the first enemy starts an attack. After 3 s its private CurHp must be below HP,
        // or the enemy must be dead.
        Enemy enemy = Data.Self._Enemys[0];
        int hp = enemy.HP;
        Tap(enemy.ThisTF.position);
        Play.Run(3f);
        Assert.True(Field<int>(enemy, "CurHp") < hp || enemy.IsDead);


        Free(hero);
        // Skill 0 costs 20 mp. A second press one second later, while the skill cools down, must
        // cost nothing, so mp goes for example from 100 to 80 and stays at 80.
        int mp = hero.curMp;
        UIManager.Self.SetSkill(0);
        Assert.Equal(Player.StateEnum.Skill, hero._StateEnum);
        Assert.Equal(mp - 20, hero.curMp);
        Play.Run(1f);
        UIManager.Self.SetSkill(0); // cooling down
        Assert.Equal(mp - 20, hero.curMp);

        Free(hero);
        // Setting curViolent to playViolent fills the rage bar. VoilentAttack must then start the
        // rage and empty the bar to 0.
        hero.curViolent = hero.playViolent;
        UIManager.Self.VoilentAttack();
        Until(() => hero.IsViolent);
        Assert.True(hero.IsViolent);
        Assert.Equal(0, hero.curViolent);

        // changeWeapon must make weapons[1] the active weapon and hide weapons[0].
        UIManager.Self.changeWeapon();
        Assert.True(hero.weapons[1].activeSelf && !hero.weapons[0].activeSelf);

        Free(hero);
        Tap(hero.ThisTF.position + hero.ThisTF.forward * 5); // a double tap dodges
        Tap(hero.ThisTF.position + hero.ThisTF.forward * 5);
        Assert.Equal(Player.StateEnum.Dodge, hero._StateEnum);
        Play.NoErrors();
    }

    /// <summary>The hero screen's free trial of hero id (playType id - 1) begun, with a full rage bar.</summary>
    static Player Trial(int id)
    {
        // Unlike Stages, no preferences are written first, and the trial starts from the hero
        // screen with shiWan rather than from a stage.
        Play.StartReturning();
        Cover.self.ButtStart();
        Play.Run(0.1f);
        MainUI.self.FigureFace.SetActive(true);
        FigureInterface figure = Play.Find<FigureInterface>();
        // The offset from the current hero reaches hero id. 1.5 s is then allowed for the trial
        // battle to start.
        figure.ChangeAtm(id - FigureInterface.atm.id);
        figure.shiWan();
        Play.Run(1.5f);
        Player hero = Player.Self;
        Free(hero);
        // The returned hero is invincible and has a full rage bar, so callers can call
        // VoilentAttack at once.
        hero.invincible = true;
        hero.curViolent = hero.playViolent;
        return hero;
    }

    [Fact]
    public void RagesThatEndNormallyLeaveTheArenaLimitsOnAndTheNextRageWhole()
    {
        Player hero = Trial(5); // class 4: the slicing rage
        Assert.Equal(4, hero.playType);
        UIManager.Self.VoilentAttack();
        Until(() => hero._StateEnum == Player.StateEnum.ViolentAttack);
        // The hero may leave and re-enter ViolentAttack during one rage, so up to three spells of
        // that state are waited out before the hero must be Idle.
        for (int i = 0; i < 3 && hero._StateEnum == Player.StateEnum.ViolentAttack; i++)
        {
            Until(() => hero._StateEnum != Player.StateEnum.ViolentAttack);
        }
        Assert.Equal(Player.StateEnum.Idle, hero._StateEnum);
        Assert.True(CameraFollow.follow.limitarrange); // left off after the rage (issue 26.37)
        Play.NoErrors();

        hero = Trial(4); // class 3: lifted up, a tap fires, then the descent
        Assert.Equal(3, hero.playType);
        UIManager.Self.VoilentAttack();
        Until(() => hero._StateEnum == Player.StateEnum.ViolentAttack);
        Play.Run(1f);
        hero._Animator.Play("ViolentKeep", -1, 0); // as the animator controller goes on from Violent
        Play.Run(0.5f);
        // A tap 5 ahead while the animator is in ViolentKeep must switch the animator to
        // ViolentHit.
        Tap(hero.ThisTF.position + Vector3.forward * 5);
        Assert.True(hero._Animator.GetCurrentAnimatorStateInfo(0).IsName("ViolentHit"));
        Play.Run(0.5f);
        hero._Animator.Play("ViolentDown", -1, 0);
        // Forcing ViolentDown ends the rage. The hero must come out in Move, with the private
        // violentTime at 0.
        Until(() => hero._StateEnum != Player.StateEnum.ViolentAttack);
        Assert.Equal(Player.StateEnum.Move, hero._StateEnum);
        Assert.Equal(0f, Field<float>(hero, "violentTime")); // the next rage was cut short (issue 26.23)
        Play.NoErrors();
    }

    /// <summary>The grunts held still, all but the first sent far off; the first is returned.</summary>
    static Enemy Quiet()
    {
        // Each grunt is paused with siglepause, set to Idle and moved to (100, 0, 100) with
        // distance 100, so none acts or stands near the hero. The caller then places the first one
        // where the test needs it.
        foreach (Enemy e in Data.Self._Enemys)
        {
            e.siglepause = true;
            e._StateEnum = Enemy.StateEnum.Idle; // not blocking or dodging
            e.ThisTF.position = new Vector3(100, 0, 100);
            e.distance = 100;
        }
        return Data.Self._Enemys[0];
    }

    [Fact]
    public void AHeavyHitReachesTheEdgeOfALargeEnemy()
    {
        Player hero = Battle();
        Play.Run(1f);
        Enemy enemy = Quiet();
        Free(hero);
        // BodyRadius is raised to 2 before the heavy hit, and CurHp is read beforehand to compare
        // with afterwards.
        enemy.BodyRadius = 2;
        int hp = Field<int>(enemy, "CurHp");
        hero.invincible = true;
        // The press is held 3 behind the hero without a release, and the test waits until the hero
        // reaches HeavyHit.
        Tap(hero.ThisTF.position + Vector3.forward * -3, false);
        Until(() => hero._StateEnum == Player.StateEnum.HeavyHit);
        Assert.Equal(Player.StateEnum.HeavyHit, hero._StateEnum);
        enemy.ThisTF.position = hero.ThisTF.position + Vector3.right * 6.5f; // 4.5 from its edge, the strike reaches 5
        // Releasing at the current mouse position lets the heavy hit strike. 0.5 s is allowed for
        // the damage to land.
        Engine.SetMouse(Input.mousePosition, false);
        Play.Run(0.5f);
        Assert.True(Field<int>(enemy, "CurHp") < hp);
        Play.NoErrors();
    }

    [Fact]
    public void ADotSkillMeasuresEachEnemyAndEndsItsOwnEffects()
    {
        Player hero = Battle();
        Play.Run(1f);
        Enemy enemy = Quiet();
        // The loop walks a copy, so it stays valid even if hiding an enemy takes it out of
        // _Enemys. Only the first enemy is left shown.
        foreach (Enemy e in Data.Self._Enemys.ToArray())
        {
            e.gameObject.SetActive(e == enemy);
        }
        enemy.ThisTF.position = hero.ThisTF.position + Vector3.right * 3.5f;
        UIManager.Self.SetSkill(3); // the DOT skill
        Play.Run(0.5f);
        Assert.True(hero._playSkill[3].weaponEffect.activeSelf);
        // The private distance field must be the gap to the enemy's edge: 3.5 to its centre minus
        // BodyRadius, for example 2.5 with a radius of 1. It is compared to one decimal place.
        Assert.Equal(3.5f - enemy.BodyRadius, Field<float>(hero, "distance"), 1);
        // 0.6 s later the skill must be over and its weaponEffect hidden.
        Play.Run(0.6f);
        Assert.NotEqual(Player.StateEnum.Skill, hero._StateEnum);
        Assert.False(hero._playSkill[3].weaponEffect.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void DotSwingsStopTickingWhenTheChainEnds()
    {
        Player hero = Battle();
        Play.Run(1f);
        Enemy enemy = Quiet();
        Free(hero);
        hero.invincible = true;
        // Every attack in the chain becomes a DOT of 10 ticks 0.5 s apart, which is 5 s of ticks.
        // That is longer than the 4 s run below, so ticks are still due after the swings stop.
        foreach (Player.AttackClass a in hero._Attacks)
        {
            a.isDot = true;
            a.dottime = 0.5f;
            a.dotCount = 10;
        }
        enemy.ThisTF.position = hero.ThisTF.position + Vector3.forward * 2;
        enemy.distance = 2;
        int hp = Field<int>(enemy, "CurHp");
        Tap(enemy.ThisTF.position);
        Play.Run(4f);
        Assert.True(Field<int>(enemy, "CurHp") < hp);
        Play.NoErrors(); // a tick after the chain ended threw (issue 26.34)
    }

    [Fact]
    public void AutoBattleIsForVipsAndPauseOpensTheSettings()
    {
        // With isVip false, autoPlay must only open the VIP face and leave automatic off. The face
        // is then closed and isVip set to true.
        Player hero = Battle(() => PlayerPrefs.SetString("isVip", "false"));
        FightUI.fighUI.autoPlay();
        Assert.True(UIManager.Self.VIPFace.activeSelf);
        Assert.False(hero.automatic);
        UIManager.Self.VIPFace.SetActive(false);
        PlayerPrefs.SetString("isVip", "true");
        FightUI.fighUI.autoPlay();
        Assert.True(hero.automatic && FightUI.fighUI.BtnStopA.activeSelf);
        // Up to 60 steps of 0.25 s, 15 s in all, wait for any enemy's CurHp to fall below its HP.
        for (int i = 0; i < 60 && Data.Self._Enemys.TrueForAll(e => Field<int>(e, "CurHp") == e.HP); i++)
        {
            Play.Run(0.25f);
        }
        Assert.False(Data.Self._Enemys.TrueForAll(e => Field<int>(e, "CurHp") == e.HP));
        Rigidbody body = hero.GetComponent<Rigidbody>();
        Until(() => body.velocity.magnitude > 1); // just after a swing's lunge
        FightUI.fighUI.PauseGame();
        Assert.True(UIManager.Self.SettingFace.activeSelf && SettingInterface.isGaming);
        Assert.False(Data.GameRun);
        // 0.5 s passes after pausing before the position is sampled. Over the next 1.5 s the hero
        // must then move less than 0.05.
        Play.Run(0.5f);
        Vector3 glided = hero.ThisTF.position;
        Play.Run(1.5f);
        Assert.True((hero.ThisTF.position - glided).magnitude < 0.05f); // the paused hero holds still (issue 19.2)
        // The first Button found under SettingFace is clicked. It must close the face and set
        // GameRun back to true.
        UIManager.Self.SettingFace.GetComponentInChildren<Button>().onClick.Invoke(); // issue 14.3
        Assert.True(!UIManager.Self.SettingFace.activeSelf && Data.GameRun);
        Play.NoErrors();
    }

    [Fact]
    public void AutoBattleSwingsWhileTheChosenSkillCoolsDown()
    {
        Player hero = Battle();
        Play.Run(1f);
        Enemy enemy = Quiet();
        hero.invincible = true;
        enemy.ThisTF.position = hero.ThisTF.position + Vector3.forward * 2;
        enemy.distance = 2;
        FightUI.fighUI.autoPlay();
        // Every skill cool-down is cleared, then the private autoskillTime is set through
        // reflection. The test only requires that the enemy 2 ahead loses hp within 3 s.
        foreach (Player.PlaySkill s in hero._playSkill)
        {
            s.curCDtime = 0;
        }
        typeof(Player).GetField("autoskillTime", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(hero, 11f); // 10 s of attacking
        int hp = Field<int>(enemy, "CurHp");
        Play.Run(3f);
        Assert.True(Field<int>(enemy, "CurHp") < hp); // the hero stood still in Attack (issue 26.30)
        Play.NoErrors();
    }

    [Fact]
    public void EliteChallengesHaveTwoTriesADayAndLoadTheBoss()
    {
        NormalInterface stages = Stages(() =>
        {
            // EveryDayTimes equal to today's DayOfYear, with chanllengeTimes0 at 0, must show 0/2
            // and the first challenge button.
            PlayerPrefs.SetInt("PassPoint", 10);
            PlayerPrefs.SetInt("EveryDayTimes", System.DateTime.Today.DayOfYear);
            PlayerPrefs.SetInt("chanllengeTimes0", 0);
        });
        stages.SelectElite();
        Assert.Equal("0/2", stages.times[0].text);
        Assert.True(stages.BtnChanllenge[0].activeSelf);
        // 0 never equals a DayOfYear, which runs from 1 to 366. The next SelectElite must show
        // 2/2, hide button 0 and show button 1.
        PlayerPrefs.SetInt("EveryDayTimes", 0);
        stages.SelectElite();
        Assert.Equal("2/2", stages.times[0].text);
        Assert.False(stages.BtnChanllenge[0].activeSelf);
        Assert.True(stages.BtnChanllenge[1].activeSelf);
        // Entering elite 0 must load Boss1 with the fight HUD showing.
        stages.EnterElite(0);
        Play.Run(0.1f);
        Assert.Equal("Boss1", Application.loadedLevelName);
        Assert.True(UIManager.Self.Fightui.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void TrialStagesLendTheHeroOrWeaponBehindAPopUp()
    {
        // PassPoint 3 lets stage 4 be chosen. The current hero's attack is read beforehand to
        // compare with the battle's damage.
        NormalInterface stages = Stages(() => PlayerPrefs.SetInt("PassPoint", 3));
        int attack = FigureInterface.CurrAtm.attack;
        stages.Select(4);
        Play.Run(1.2f);
        // Stage 4 lends 能量宽刃 at level 20 for the battle (issue 11.7), and puts the own weapon back.
        Assert.True(Player.Self._Attacks[0].damage > attack);
        // The saved EquippedID value for this key must read 0 while the lent weapon is in use, and
        // the Weapon1Free pop-up must be showing.
        Assert.Equal(0, PlayerPrefs.GetInt("迪迦EquippedID"));
        Assert.True(FightUI.fighUI.Weapon1Free.activeSelf);
        Tap(Player.Self.ThisTF.position + Vector3.forward * 5); // the pop-up holds the battle (issue 14.1)
        // With the pop-up open, a tap must leave timeScale at 0 and GameRun false. BtnExit(3)
        // closes the pop-up and must bring back the pause button and GameRun.
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Data.GameRun);
        FightUI.fighUI.BtnExit(3);
        Assert.True(FightUI.fighUI.PauseButton.activeSelf && Data.GameRun);
        Play.NoErrors();
    }

    [Fact]
    public void StageSixLendsTheFifthHeroAndClosingItsPopUpStartsTheBattle()
    {
        NormalInterface stages = Stages(() => PlayerPrefs.SetInt("PassPoint", 5));
        // SelectPanel(0) returns to the first panel before stage 6 is chosen. The battle must use
        // playType 4 with HP equal to CurrAtm.hp, and show no pause button while the SailuoFree
        // pop-up is open.
        stages.SelectPanel(0);
        stages.Select(6);
        Play.Run(1.2f);
        Assert.Equal(4, Player.Self.playType);
        Assert.Equal(FigureInterface.CurrAtm.hp, Player.Self.HP);
        Assert.True(FightUI.fighUI.SailuoFree.activeSelf);
        Assert.False(FightUI.fighUI.PauseButton.activeSelf);
        // BtnExit(2) closes that pop-up. It must restore the pause button, GameRun and a timeScale
        // of 1.
        FightUI.fighUI.BtnExit(2); // issue 11.4
        Assert.True(FightUI.fighUI.PauseButton.activeSelf && Data.GameRun);
        Assert.Equal(1f, Time.timeScale);
        Play.NoErrors();
    }
}
