using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The enemy side of the battle scenes: the wave spawner with its waves, the enemy and boss prefabs
/// (made in the UI scene, as the UI pool that spawns them registers its prefabs in its Awake), the
/// props the dead drop, the summons, and on escort levels the guarded craft, its route and its goal.
/// </summary>
public static partial class SceneBuilders
{
    /// <summary>No scene or table of the code names the escort (SaveGuarder) levels: the fifth stage of each chapter.</summary>
    public static readonly HashSet<string> EscortLevels = new HashSet<string> { "1-5", "2-5", "3-5", "4-5" };

    public static GameObject GruntPrefab, BossPrefab, SummonerPrefab, HealPrefab, OrbPrefab;
    /// <summary>Drops: Hp, Mp, Coin, Weapon (playType 0, weapon 1, +20 damage).</summary>
    public static GameObject[] PropPrefabs;

    /// <summary>The enemy-side prefabs, registered with the UI pool that spawns them (call from SetUpBattleAssets).</summary>
    static void MakeEnemyAssets(Pool pool)
    {
        GameObject hurtNum = Asset(SceneKit.Add<UINumber>("EnemyHurtNum").gameObject);
        GameObject miss = Asset(SceneKit.Add<RectTransform>("EnemyMiss").gameObject);
        GameObject blood = Asset(SceneKit.Add<Slider>("EnemyBlood").gameObject);

        OrbPrefab = SceneKit.Obj("RageOrb");
        OrbPrefab.AddComponent<moveToPlay>();
        Trigger(OrbPrefab, 2);
        Asset(OrbPrefab);

        PropPrefabs = new GameObject[4];
        PropType[] types = { PropType.Hp, PropType.Mp, PropType.Coin, PropType.Weapon };
        for (int i = 0; i < types.Length; i++)
        {
            Prop prop = SceneKit.Add<Prop>("Prop" + types[i]);
            prop.proptype = types[i];
            prop.weapon = 1;
            prop.addDamage = 20;
            Trigger(prop.gameObject, 1.5f);
            PropPrefabs[i] = Asset(prop.gameObject);
        }

        GruntPrefab = Asset(MakeEnemy("Grunt", EnemyType.normalEnemy, hurtNum, miss, blood).gameObject);
        Enemy boss = MakeEnemy("BossEnemy", EnemyType.Boss, hurtNum, miss, blood);
        boss._Levels = new Enemy.LevelClass { Hp = 3000, addHp = 500, dagame = 10, adddamage = 2 };
        boss.BodyRadius = 1;
        boss.skillCD = 3;
        boss.skills = new Enemy.Skill[3];
        for (int i = 0; i < boss.skills.Length; i++)
        {
            boss.skills[i] = new Enemy.Skill { canSkill = 30, stopSkill = -100, fireAnima = 0.1f, damageAnima = 0.2f, endAnima = 1,
                skillDamageBase = 1.5f, Move = 1000, distance = 0, dotTime = 1, preskills = new GameObject[0], points = new Transform[0],
                selfEffect = new GameObject[0], effects = new GameObject[0], AoeGmae = new GameObject[0] };
        }
        // Skill 0: the charge; CrashSKill runs it to its end.
        CrashSKill crash = SceneKit.Add<CrashSKill>("Crash", boss.transform, false);
        crash.enemy = boss;
        crash.rushcount = 2;
        crash.speed = 15;
        crash.t = 0.4f;
        crash.rushPretime = 0.3f;
        crash.trace = SceneKit.Add<test>("Trace", boss.transform);
        crash.trace.enabled = false;
        crash.trace.notChangeColor = true;
        crash.trace.frame = 5;
        crash.trace.destroyTime = 0.3f;
        Trigger(crash.gameObject, 1.5f);
        boss.skills[0].selfEffect = new GameObject[] { crash.gameObject };
        boss.skills[0].skillcd = 10;
        boss.skills[0].endAnima = 100;
        // Skill 1: two pools of harm under the player; the boss heals itself by 30 % as it casts, once in 40 s.
        AoeDamage aoe = SceneKit.Add<AoeDamage>("BossAoe");
        aoe.distance = 3;
        aoe.gameObject.AddComponent<autoDestroy>().t = 2;
        AddHp heal = SceneKit.Add<AddHp>("BossHeal", boss.transform, false);
        heal.isEnemy = true;
        heal.enemy = boss;
        boss.skills[1].isAncher = true;
        boss.skills[1].skillcd = 40;
        boss.skills[1].AoeGmae = new GameObject[] { Asset(aoe.gameObject) };
        boss.skills[1].selfEffect = new GameObject[] { heal.gameObject };
        // Skill 2: a volley of three bullets from the muzzles.
        SkillBullet bullet = SceneKit.Add<SkillBullet>("BossBullet");
        bullet.bulletType = BulletType.Enemy;
        bullet.speed = 20;
        bullet.durationTime = 2;
        Trigger(bullet.gameObject, 0.5f);
        boss.skills[2].isAncher = true;
        boss.skills[2].skillcd = 8;
        boss.skills[2].bullet = Asset(bullet.gameObject);
        boss.skills[2].points = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            boss.skills[2].points[i] = SceneKit.Obj("Muzzle" + i, boss.transform).transform;
            boss.skills[2].points[i].localPosition = new Vector3(0, 1, 1.5f);
            boss.skills[2].points[i].localRotation = Quaternion.Euler(0, (i - 1) * 20, 0);
        }
        BossPrefab = Asset(boss.gameObject);

        // The summon a hero's skill 1 spawns: fights beside the hero for 30 s.
        GameObject summon = SceneKit.Obj("Summon");
        summon.AddComponent<Rigidbody>().drag = 10;
        summon.AddComponent<Animator>();
        Summoner s = summon.AddComponent<Summoner>();
        s.anima = summon.GetComponent<Animator>();
        summon.AddComponent<SummonerStates>();
        s.farAway = 15;
        s.findEnemyDistance = 15;
        s.AttackDistance = 3;
        s.rotateSpeed = 10;
        s.moveSpeed = 6;
        s.Attacks = new Summoner.AttackClass[] { new Summoner.AttackClass { FireWithAima = 0.3f, Distance = 5, Angle = 90, Force = 1,
            archerPoints = new Transform[0], enemyEffet = new GameObject[0] } };
        SummonerPrefab = Asset(summon);

        // The heal effect a hero's skill 2 spawns: +30 % HP.
        HealPrefab = Asset(SceneKit.Add<AddHp>("HealEffect", null, false).gameObject);

        SceneKit.Finish();
        List<Pool.TargetClass> targets = new List<Pool.TargetClass>(pool._Targets ?? new Pool.TargetClass[0]);
        foreach (GameObject go in assets)
        {
            targets.Add(new Pool.TargetClass { Obj = go, isUInumber = go.GetComponent<UINumber>() != null,
                isSlide = go.GetComponent<Slider>() != null, isBullet = go.GetComponent<SkillBullet>() != null });
        }
        pool._Targets = targets.ToArray();
        SceneKit.Targets(pool, assets.ToArray());
        assets.Clear();
    }

    static readonly List<GameObject> assets = new List<GameObject>();

    static GameObject Asset(GameObject go)
    {
        assets.Add(go);
        return Engine.Prefab(go);
    }

    static void Trigger(GameObject go, float radius)
    {
        SphereCollider c = go.AddComponent<SphereCollider>();
        c.radius = radius;
        c.isTrigger = true;
    }

    /// <summary>An enemy on layer 9 "Enemy": runs at the target, strikes within 3 once a second.</summary>
    static Enemy MakeEnemy(string name, EnemyType type, GameObject hurtNum, GameObject miss, GameObject blood)
    {
        GameObject go = SceneKit.Obj(name);
        go.tag = "Enemy";
        go.layer = 9;
        Rigidbody body = go.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.drag = 10;
        SphereCollider collider = go.AddComponent<SphereCollider>();
        collider.center = Vector3.up;
        collider.radius = 1;
        go.AddComponent<Animator>();
        Enemy e = go.AddComponent<Enemy>();
        e.enemyType = type;
        e.ThisRigidbody = body;
        e.ThisCapsuleCollider = collider;
        e._Animator = go.GetComponent<Animator>();
        e.renders = e.notbodyrenders = new Renderer[0];
        e.bodyskinnes = e.notbodyskinnes = new SkinnedMeshRenderer[0];
        e.HurtEffectObjs = new GameObject[0];
        e.bossprops = new Enemy.BossProp[0];
        e.skills = new Enemy.Skill[0];
        e.WalkSpeed = 3;
        e.RunSpeed = 6;
        e.MissKeepTime = 0.5f;
        e.runR = e.attackR = 3;
        e.stopDistance = 1;
        e.BodyRadius = 0.5f;
        e.AttackCD = 1;
        e._Levels = new Enemy.LevelClass { Hp = 100, addHp = 20, dagame = 10, adddamage = 2 };
        e._Attacks = new Enemy.AttackClass[] { new Enemy.AttackClass { Distance = 3.5f, Angle = 60, attackDamageBase = 1, Weight = 1,
            domove = new Enemy.DMove { stopDistance = 1 }, dodamage = new Enemy.Damage { Force = 30 }, // a 3-unit knock-back under the hero's drag
            doanima = new Enemy.Anima { FireWithAima = 0.5f, EndWithAnim = 1 }, attackPoints = new Transform[0],
            selfEffect = new GameObject[0], effects = new GameObject[0] } };
        e._Defense = new Enemy.DefenseClass();
        e._Dead = new Enemy.DeadClass { selfeffect = new GameObject[0] };
        e.bodyCenter = SceneKit.Obj("Center", go.transform).transform;
        e.bodyCenter.localPosition = Vector3.up;
        e.head = SceneKit.Obj("Head", go.transform).transform;
        e.head.localPosition = Vector3.up * 2;
        e.bip = e.bodyCenter;
        e.HurtNumOgj = e.critPre = hurtNum;
        e.missPre = miss;
        e.bloodPfe = blood;
        e.violentPrefab = OrbPrefab;
        return e;
    }

    /// <summary>The level's waves: normal stages end with a boss wave; "BossN" is the boss alone; escort
    /// stages send grunts at the craft until it reaches its goal.</summary>
    static partial void BuildWaves(Transform root)
    {
        string level = Application.loadedLevelName ?? "";
        NpcWave npc = SceneKit.Add<NpcWave>("NpcWave", root);
        npc.maxEnemyCount = 6;
        npc.levelExp = 100;
        npc.levelCoins = 100;
        npc.norMalLevel = !level.StartsWith("Boss") && !level.StartsWith("endless");
        bool escort = EscortLevels.Contains(level);
        // Escort waves come from ahead of the craft's route.
        npc.Area = new Transform[] { escort ? Points("Route", root, new Vector3(4, 0, 20), new Vector3(-4, 0, 20), new Vector3(0, 0, 25))
            : Points("Area0", root, new Vector3(12, 0, 0), new Vector3(-12, 0, 0), new Vector3(0, 0, 12)) };
        npc.bossPoints = new Transform[] { Points("BossPoints", root, new Vector3(0, 0, 15)).GetChild(0) };
        npc.props = new Props[3];
        for (int i = 0; i < 3; i++)
        {
            npc.props[i] = new Props { weight = 1, prop = PropPrefabs[i] };
        }
        npc.bossprops = new BossProps[] { new BossProps { propPrefab = PropPrefabs[2], propability = 100, count = 3 },
            new BossProps { propPrefab = PropPrefabs[3], propability = 100, count = 1 } };
        npc.door = SceneKit.Obj("Door", root, false);
        npc.door.transform.position = new Vector3(0, 2.1f, 10);
        npc.door.AddComponent<door>();
        Trigger(npc.door, 2);
        npc.sceneAnima = npc.guiderPoints = new GameObject[0];
        npc.guideBithPoint = new Transform[0];
        int stage = 1;
        int.TryParse(level.Substring(level.IndexOf('-') + 1).Replace("Boss", "").Replace("endless", ""), out stage);
        if (level.StartsWith("Boss"))
        {
            npc.leveType = LevelType.KillBoss;
            npc.bossname = (BossName)((stage + 8) % 9);
            npc.waves = new EnemyWave[] { Wave(WaveType.boss, Entry(BossPrefab, 1, 1, true, stage)) };
        }
        else if (escort)
        {
            npc.leveType = LevelType.SaveGuarder;
            npc.waves = new EnemyWave[] { Wave(WaveType.normal, Entry(GruntPrefab, 2, 1, false, 1)) };
            BuildEscort(root);
        }
        else
        {
            npc.leveType = LevelType.AllKill;
            npc.waves = new EnemyWave[] { Wave(WaveType.normal, Entry(GruntPrefab, 3, 0.5f, false, 1)),
                Wave(WaveType.boss, Entry(BossPrefab, 1, 0.5f, true, 1)) };
        }
    }

    /// <summary>The guarded craft 40 units from its goal, halted while enemies are near it; its briefing
    /// holds the battle until closed.</summary>
    static void BuildEscort(Transform root)
    {
        GameObject craft = SceneKit.Obj("Guarder", root);
        craft.tag = "Guarder";
        craft.layer = 10; // out of the hero's obstacle ray (layer 0), as the bodies
        craft.transform.position = new Vector3(0, 0, 5);
        craft.AddComponent<SphereCollider>().radius = 1;
        Guarder guarder = craft.AddComponent<Guarder>();
        guarder.hp = 300;
        guarder.radius = 1;
        guarder.deadEffect = new GameObject[0];
        guarder.head = SceneKit.Obj("Head", craft.transform).transform;
        MoveAI move = craft.AddComponent<MoveAI>();
        move.speed = 4;
        move.guarder = guarder;
        move.center = craft.transform;
        move.Target = SceneKit.Obj("Goal", root).transform;
        move.Target.position = new Vector3(0, 0, 45);
        MoveTrg near = SceneKit.Add<MoveTrg>("Near", craft.transform);
        near.guarder = guarder;
        near.gameObject.layer = 2; // Ignore Raycast
        Trigger(near.gameObject, 4);
        WinTrg win = SceneKit.Add<WinTrg>("WinTrg", move.Target);
        win.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        ClickClose briefing = SceneKit.Add<ClickClose>("Briefing", root);
        Button close = SceneKit.Add<Button>("Close", briefing.transform);
        close.onClick.AddListener(briefing.Close);
        close.onClick.AddListener(() => FightUI.fighUI.Continue());
    }

    static Transform Points(string name, Transform root, params Vector3[] points)
    {
        Transform area = SceneKit.Obj(name, root).transform;
        for (int i = 0; i < points.Length; i++)
        {
            SceneKit.Obj(name + i, area).transform.position = points[i];
        }
        return area;
    }

    static Enemys Entry(GameObject enemy, int count, float delay, bool boss, int level)
    {
        return new Enemys { enemy = enemy, count = count, deley = delay, showUIblood = boss, level = level };
    }

    static EnemyWave Wave(WaveType type, params Enemys[] enemys)
    {
        return new EnemyWave { wavetype = type, enemys = enemys };
    }
}

/// <summary>
/// What the summon's animator controller asset does: its states follow the parameters Summoner sets
/// ("attack" n plays "Attack"n, else "run" plays "Run", else "Idle").
/// </summary>
public class SummonerStates : MonoBehaviour
{
    void LateUpdate()
    {
        Animator a = GetComponent<Animator>();
        int attack = a.GetInteger("attack");
        string state = attack >= 0 && GetComponent<Summoner>().summonerState == Summoner.SummonerState.attack ? "Attack" + attack : a.GetBool("run") ? "Run" : "Idle";
        if (!a.GetCurrentAnimatorStateInfo(0).IsName(state))
        {
            a.Play(state, -1, 0);
        }
    }
}
