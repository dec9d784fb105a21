using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The battle scenes ("1-1" ... "4-10", "Boss1" ... "Boss4", "endless1" ... "endless30", "shiwan") and what
/// the UI scene holds for them: the hero and pet prefabs, the HUD's values and links, pooled effects.
/// </summary>
public static partial class SceneBuilders
{
    /// <summary>The pet prefabs every battle's PlayerManager picks from, one per pet table entry.</summary>
    public static GameObject[] PetPrefabs;

    static partial void RegisterBattles()
    {
        List<string> names = new List<string> { "shiwan" };
        for (int c = 1; c <= 4; c++)
        {
            names.Add("Boss" + c);
            for (int s = 1; s <= 10; s++)
            {
                names.Add(c + "-" + s);
            }
        }
        for (int i = 1; i <= 30; i++)
        {
            names.Add("endless" + i);
        }
        foreach (string name in names)
        {
            Engine.RegisterScene(name, () => BuildBattle(name));
        }
    }

    /// <summary>The waves, enemies and level objects of a battle: BattleEnemies.cs.</summary>
    static partial void BuildWaves(Transform root);

    /// <summary>One plain battle: data, ground, camera rig, player manager, then the level's waves.</summary>
    static void BuildBattle(string name)
    {
        UIManager ui = UIManager.Self;
        SceneKit.Add<Data>("Data").UiPool = ui.pool;
        GameObject ground = SceneKit.Obj("Ground");
        ground.layer = 8;
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.AddComponent<BoxCollider>().size = new Vector3(400, 1, 400);

        CameraFollow follow = SceneKit.Add<CameraFollow>("CameraFollow");
        follow.MinX = follow.MinY = -1000;
        follow.MaxX = follow.MaxY = 1000;
        GameObject cam = SceneKit.Obj("Main Camera", follow.transform);
        cam.tag = "MainCamera";
        cam.transform.localPosition = new Vector3(0, 14, -10);
        cam.transform.localRotation = Quaternion.Euler(55, 0, 0);
        cam.AddComponent<Camera>();
        cam.AddComponent<MotionBlur>();
        follow.mainCamera = cam;
        // The arena limits are on, as a saved battle scene has them, with the markers at the ground's edges.
        Transform edges = Points("Edge", null, new Vector3(-200, 0, 0), new Vector3(200, 0, 0), new Vector3(0, 0, 200), new Vector3(0, 0, -200));
        follow.left = edges.GetChild(0).gameObject;
        follow.right = edges.GetChild(1).gameObject;
        follow.front = edges.GetChild(2).gameObject;
        follow.back = edges.GetChild(3).gameObject;
        follow.limitarrange = true;

        PlayerManager manager = SceneKit.Add<PlayerManager>("PlayerManager");
        manager.cameraFollow = follow.gameObject;
        manager.BothPoint = SceneKit.Obj("BothPoint", manager.transform).transform;
        manager.pets = PetPrefabs;
        manager.players = new GameObject[0];
        manager.isEndLess = name.StartsWith("endless");

        BuildWaves(SceneKit.Obj("Level").transform);
        SceneKit.Finish();
    }

    static partial void SetUpBattleAssets(UIManager ui, Pool pool)
    {
        Transform root = ui.transform;
        ui.characters = new GameObject[Loading.atm.Length];
        for (int i = 0; i < ui.characters.Length; i++)
        {
            ui.characters[i] = Hero(i);
        }
        PetPrefabs = new GameObject[Loading.pet.Length];
        for (int i = 0; i < PetPrefabs.Length; i++)
        {
            PetPrefabs[i] = Pet(i);
        }

        ui.GamePanelObj = SceneKit.Add<GamePanel>("GamePanel", root).gameObject;
        ui.cuttcamera = SceneKit.Add<Camera>("cuttcamera", root, false);
        ui.cuttcamera.gameObject.AddComponent<AudioSource>(); // the slicing rage's swipe sounds
        ui.cuttrial = SceneKit.Add<AudioSource>("cuttrial", root).gameObject;
        ui.BossPanel = new GameObject[10];
        for (int i = 0; i < ui.BossPanel.Length; i++)
        {
            ui.BossPanel[i] = SceneKit.Add<Image>("BossPanel" + i, root, false).gameObject;
        }

        FightUI fight = ui.Fightui.GetComponent<FightUI>();
        Transform hud = fight.transform;
        fight.DijiaSkillImg = SkillSprites();
        fight.TailuoSkillImg = SkillSprites();
        fight.SailuoSkillImg = SkillSprites();
        fight.YinheSkillImg = SkillSprites();
        fight.XSkillImg = SkillSprites();
        fight.SkiiCD = new countdown[5];
        for (int i = 0; i < fight.SkiiCD.Length; i++)
        {
            fight.SkiiCD[i] = new countdown { CD = new Image[3] };
            for (int j = 0; j < 3; j++)
            {
                fight.SkiiCD[i].CD[j] = SceneKit.Add<Image>("CD" + i + j, hud);
            }
        }
        fight.TaskTips = SceneKit.Add<Image>("TaskTips", hud, false).gameObject;
        fight.tipsH = SceneKit.Add<Image>("tipsH", fight.TaskTips.transform).transform;
        fight.text = SceneKit.Add<Text>("text", fight.tipsH).transform;

        MainUI main = ui.mainUI.GetComponent<MainUI>();
        SetUpStages(main.NormalFace.GetComponent<NormalInterface>());
        EDAccountFace endless = ui.endlesSuccUI.GetComponent<EDAccountFace>();
        if (endless.PointsItem == null)
        {
            // Each endless level cleared pays 100 gold, 10 EXP and half a small book.
            endless.PointsItem = new EDDate[30];
            for (int i = 0; i < endless.PointsItem.Length; i++)
            {
                endless.PointsItem[i] = new EDDate { Money = 100, Exp = 10, SmallBook = 0.5f };
            }
        }

        MakeEnemyAssets(pool);
        foreach (GameObject hero in ui.characters)
        {
            // Each hero's skill 1 calls up the summon and skill 2 spawns the heal effect.
            hero.GetComponent<Player>()._playSkill[1].effect = new GameObject[] { SummonerPrefab };
            hero.GetComponent<Player>()._playSkill[2].effect = new GameObject[] { HealPrefab };
        }
        SceneKit.Finish();
        List<GameObject> prefabs = new List<GameObject>(ui.characters);
        prefabs.AddRange(PetPrefabs);
        SceneKit.Targets(pool, prefabs.ToArray());
    }

    /// <summary>
    /// What stage select reads, unless the menu screens set it: 40 stages "1-1" ... "4-10" on four panels
    /// (the first in view), each needing 500 power per stage before it; star gates 20, 50 and 80 for
    /// chapters 2 to 4; a boss panel per fifth stage; four elite challenges.
    /// </summary>
    static void SetUpStages(NormalInterface n)
    {
        if (n.checkPoint != null && n.checkPoint.Length > 0)
        {
            return;
        }
        Transform t = n.transform;
        n.checkPoint = new CheckPoint[40];
        n.PointImg = new Image[40];
        for (int i = 0; i < 40; i++)
        {
            Transform slot = SceneKit.Obj("Stage" + (i + 1), t).transform;
            CheckPoint c = n.checkPoint[i] = new CheckPoint { name = (i / 10 + 1) + "-" + (i % 10 + 1), Power = 500 * i, Tips = "击杀所有敌人" };
            c.image = SceneKit.Add<Image>("Image", slot);
            c.Stars = new[] { SceneKit.Add<Image>("Star0", slot), SceneKit.Add<Image>("Star1", slot), SceneKit.Add<Image>("Star2", slot) };
            n.PointImg[i] = SceneKit.Add<RectTransform>("Path" + i, t, false).gameObject.AddComponent<Image>();
        }
        n.NeedStarNum = new[] { 20, 50, 80 };
        n.Panels = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            n.Panels[i] = SceneKit.Obj("Panel" + i, t);
            n.Panels[i].transform.localPosition = new Vector3(i == 0 ? 0 : 1280, 0, 0);
        }
        n.LesserPower = SceneKit.Obj("LesserPower", t, false);
        SceneKit.Obj("_Hollows", n.LesserPower.transform, false);
        n.times = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            n.times[i] = SceneKit.Add<Text>("Times" + i, t);
        }
        n.bossFirst = new BossFirst[8];
        n.bossTip = new BossTip[8];
        for (int i = 0; i < 8; i++)
        {
            Transform first = SceneKit.Obj("BossFirst" + i, t).transform;
            n.bossFirst[i] = new BossFirst { first = SceneKit.Obj("First", first, false), hour = Clock("Hour", first), min = Clock("Min", first), second = Clock("Second", first) };
            Transform tip = SceneKit.Obj("BossTip" + i, t).transform;
            n.bossTip[i] = new BossTip { BossTipPanel = SceneKit.Obj("Panel", tip, false), NotOpen = SceneKit.Obj("NotOpen", tip, false), BtnEnter = SceneKit.Obj("BtnEnter", tip, false),
                BossPower = SceneKit.Add<Text>("BossPower", tip), MyPower = SceneKit.Add<Text>("MyPower", tip) };
            n.bossTip[i].BossPower.text = (500 * (i * 5 + 4)).ToString();
        }
    }

    /// <summary>A countdown text drawn as two digit images.</summary>
    static Text Clock(string name, Transform parent)
    {
        Text text = SceneKit.Add<Text>(name, parent);
        NumberToImage digits = text.gameObject.AddComponent<NumberToImage>();
        digits.UseSameImageArray = true;
        digits.image = new[] { SceneKit.Add<Image>("Tens", text.transform), SceneKit.Add<Image>("Units", text.transform) };
        digits.imageArray = new[] { new ImageArray { sprite = Digits() } };
        return text;
    }

    /// <summary>
    /// The blank inspector values of a move set up in code (as Finish gives a component's own fields): an
    /// inactive child for each object, a child for each transform, an empty list for each array, and an
    /// ease curve for each curve.
    /// </summary>
    static void Blanks(object part, Transform owner)
    {
        foreach (System.Reflection.FieldInfo f in part.GetType().GetFields())
        {
            if (f.GetValue(part) != null)
            {
                continue;
            }
            if (f.FieldType == typeof(GameObject))
            {
                f.SetValue(part, SceneKit.Obj(f.Name, owner, false));
            }
            else if (f.FieldType == typeof(Transform))
            {
                f.SetValue(part, SceneKit.Obj(f.Name, owner).transform);
            }
            else if (f.FieldType.IsArray)
            {
                f.SetValue(part, System.Array.CreateInstance(f.FieldType.GetElementType(), 0));
            }
            else if (f.FieldType == typeof(AnimationCurve))
            {
                f.SetValue(part, new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)));
            }
        }
    }

    static SkillSprite[] SkillSprites()
    {
        SkillSprite[] sprites = new SkillSprite[5];
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i] = new SkillSprite { Bright = new Sprite(), Dark = new Sprite() };
        }
        return sprites;
    }

    /// <summary>A body for the prefabs: tagged, on layer 10 (out of the ground and scenery masks), with a
    /// rigidbody, a collider around the body (not at the feet), an audio source and an animator.</summary>
    static GameObject Body(string name, string tag)
    {
        GameObject go = SceneKit.Obj(name);
        go.tag = tag;
        go.layer = 10;
        go.AddComponent<Rigidbody>();
        go.AddComponent<CapsuleCollider>().center = Vector3.up;
        go.AddComponent<AudioSource>();
        go.AddComponent<Animator>();
        return go;
    }

    /// <summary>Hero prefab i (hero id i + 1, playType i): three swings, four skills, heavy hit, rage.</summary>
    static GameObject Hero(int i)
    {
        GameObject go = Body("Hero" + i, "Player");
        go.GetComponent<Rigidbody>().drag = 10; // a lunge or knock-back dies down, as on a Unity ground
        Player p = go.AddComponent<Player>();
        p.playType = i;
        p.MoveSpeed = 6;
        p.ViolentSpeed = 1.5f;
        p.playViolent = 100;
        p.WaitTime = 0.5f;
        p.canMouveAttack = 2;
        p.bodyCenter = SceneKit.Obj("Center", go.transform).transform;
        p.bodyCenter.localPosition = Vector3.up;
        p.tt = SceneKit.Add<test>("Trail", go.transform);
        p.tt.enabled = false;
        p._Attacks = new Player.AttackClass[3];
        for (int a = 0; a < p._Attacks.Length; a++)
        {
            p._Attacks[a] = new Player.AttackClass { FireWithAima = 0.3f, endAnima = 0.9f, Distance = 4, Angle = 120, damage_base = 1, Force = 1, Move = 30 }; // a 3-unit lunge under the drag
        }
        p._playSkill = new Player.PlaySkill[4];
        for (int s = 0; s < p._playSkill.Length; s++)
        {
            p._playSkill[s] = new Player.PlaySkill { mp = 20, skillCD = 5, Distance = 6, Angle = 360, damage_base = 2, Force = 1,
                FireWithAima = 0.3f, EndAnima = 0.9f, changeTrailAnima = 0.2f, DotTime = 0.2f, isDOT = s == 3 };
        }
        p._HeavyAttack = new Player.HeavyClass { Distance = 5, damage_base = 2, FireWithAima = 0.3f, Force = 1, firePt = new Transform[0] };
        p._ViolentAttack = new Player.ViolentClass { Distance = 8, damageBase = 3, FireWithAima = 0.3f, Force = 1, shootCount = 1 };
        p._LeapAttack = new Player.LeapAttackClass { Distance = 4, MoveSpeed = 10 };
        p._ComboAttack = new Player.ComboAttackClass { Distance = 12, angele = 60, attckCount = 3, duration = 0.2f, fireAnima = 0.3f,
            flySpeed = 0.3f, lifeTime = 0.5f, wait_to_down = 0.2f, yForce = 3 };
        foreach (object part in new object[] { p._HeavyAttack, p._ViolentAttack, p._LeapAttack, p._ComboAttack })
        {
            Blanks(part, go.transform);
        }
        foreach (object part in p._Attacks)
        {
            Blanks(part, go.transform);
        }
        foreach (object part in p._playSkill)
        {
            Blanks(part, go.transform);
        }
        p.hurtNum = SceneKit.Add<UINumber>("PlayerHurtNum", go.transform, false).gameObject;
        go.AddComponent<HeroStates>();
        Engine.Prefab(go);
        return go;
    }

    /// <summary>Pet prefab i: walks near the hero, hunts enemies within 15 and strikes within 3.</summary>
    static GameObject Pet(int i)
    {
        GameObject go = Body("Pet" + i, "pet");
        pet p = go.AddComponent<pet>();
        p.animator = go.GetComponent<Animator>();
        p.idleTime = 1;
        p.walkTime = 1;
        p.speed = 5;
        p.Rxz = 3;
        p.limitY = true;
        p.findEnemyDistance = 15;
        p.attackDistance = 3;
        p.attacks = new pet.AttackClass[3];
        for (int a = 0; a < p.attacks.Length; a++)
        {
            p.attacks[a] = new pet.AttackClass { FireWithAima = 0.3f, Distance = 4, Angle = 90, Force = 1 };
            Blanks(p.attacks[a], go.transform);
        }
        Engine.Prefab(go);
        return go;
    }
}

/// <summary>
/// What the hero's animator controller asset does: the states its parameters lead to ("HeavyHit", then
/// "WaitHeavyHit", then "IsDodge" play the state of that name); the code plays every other state itself.
/// </summary>
public class HeroStates : MonoBehaviour
{
    void LateUpdate()
    {
        Animator a = GetComponent<Animator>();
        string state = a.GetBool("HeavyHit") ? "HeavyHit" : a.GetBool("WaitHeavyHit") ? "WaitHeavyHit" : a.GetBool("IsDodge") ? "Dodge" : null;
        if (state != null && !a.GetCurrentAnimatorStateInfo(0).IsName(state))
        {
            a.Play(state, -1, 0);
        }
    }
}
