using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// "GuiderScene", the first run's tutorial, on top of the plain battle (BattleScene.cs). In order:
/// Guide's intro cutscenes 0-3, guide1's wave, Guide's cutscene 4 (dialogue 0, then point 1), and the
/// guide points of the Newerguide level: 0 the first fight, 1 a waypoint, 2 a group to tap, 3 a group
/// for the skill button, 4 a fade, 5 a cutscene (dialogue 1, the fade into the guide), 6 a waypoint,
/// 7 the last fade, which sets isFirst and shows the main UI.
/// </summary>
public static partial class SceneBuilders
{
    static partial void RegisterTutorial()
    {
        Engine.RegisterScene("GuiderScene", BuildTutorial);
    }

    static void BuildTutorial()
    {
        FirstHero();
        BuildBattle("GuiderScene");
        UIManager ui = UIManager.Self;
        SetUpGuideUI(ui);

        NpcWave npc = Object.FindObjectOfType<NpcWave>();
        npc.leveType = LevelType.Newerguide;
        Transform root = SceneKit.Obj("Tutorial").transform;
        Transform course = SceneKit.Obj("Course", root, false).transform;

        GameObject[] points = new GameObject[8];
        points[0] = SceneKit.Obj("Point0", course, false);
        points[1] = Waypoint(1, course, new Vector3(0, 0, 10));
        points[2] = Group(2, course, clickEnum.emyPoint, new Vector3(0, 0, 14), new Vector3(2, 0, 16), new Vector3(-2, 0, 16));
        points[3] = Group(3, course, clickEnum.skillPoint, new Vector3(0, 0, 14), new Vector3(0, 0, 17));
        points[4] = Fade(4, course);
        points[5] = Cutscene("Talk1", course, false,
            new ClipEvents.Event(0.1f, "pause"), new ClipEvents.Event(0.1f, "stopanima"), new ClipEvents.Event(0.1f, "CloseAnima", 1),
            new ClipEvents.Event(0.1f, "nextNotend"), new ClipEvents.Event(0.9f, "screenDofade", 0));
        W_BUI fade = points[5].AddComponent<W_BUI>();
        fade.img = SceneKit.Add<Image>("Black", points[5].transform);
        fade.time = 0.3f;
        points[6] = Waypoint(6, course, new Vector3(8, 0, 26));
        points[7] = Fade(7, course);
        npc.guiderPoints = points;
        npc.guideBithPoint = new Transform[points.Length];

        // Guide: intro cutscenes 0-3, then the course; 4 after guide1's wave; 5 would follow a second wave.
        Guide guide = SceneKit.Add<Guide>("Guide", root);
        guide.Scene = course.gameObject;
        guide.UI = ui.GuideUI;
        guide.scene = new Scenes[6];
        for (int i = 0; i < guide.scene.Length; i++)
        {
            GameObject cut = i == 4
                ? Cutscene("Talk0", root, false, new ClipEvents.Event(0.1f, "stopanima"), new ClipEvents.Event(0.1f, "CloseAnima", 0),
                    new ClipEvents.Event(0.5f, "startGuide", 0))
                : Cutscene("Intro" + i, root, i == 0);
            Scenes s = guide.scene[i] = new Scenes { Anim = cut.GetComponent<Animator>(), Scene = cut, Dia = new dialogue[0] };
            if (i == 0)
            {
                s.Dia = new[] { new dialogue { str = "欢迎来到光之国", time = 0.2f, text = SceneKit.Add<Text>("Line", cut.transform, false) } };
            }
        }
        guide.S5Canver = guide.scene[4].Scene;
        guide.S6Canver = guide.scene[5].Scene;
        npc.sceneAnima = new[] { guide.S5Canver, points[5] };

        guide1 waves = SceneKit.Add<guide1>("guide1", root);
        waves.maxEnemyCount = 6;
        waves.Area = new[] { Points("GuideArea", root, new Vector3(0, 0, 6), new Vector3(3, 0, 6)) };
        waves.waves = new[] { Wave(WaveType.normal, Entry(GruntPrefab, 2, 0, false, 1)) };

        SceneKit.Finish();
    }

    /// <summary>
    /// A first run reaches the tutorial without ever opening the hero face, whose Calcuiate sets the
    /// hero the battle spawns and its stats (FigureInterface.CurrAtm): the first hero at its level
    /// (local stand-in until the UI scene computes it).
    /// </summary>
    static void FirstHero()
    {
        if (FigureInterface.CurrAtm.id != 0)
        {
            return;
        }
        ATMData hero = FigureInterface.atm = Loading.atm[0];
        ATMData a = ATMData.CalculateEquipmentAttribute(hero, Loading.ReadLevel(hero.name) - 1);
        FigureInterface.CurrAtm = new ATMData { id = hero.id, name = hero.name, hp = a.hp, mp = a.mp, attack = a.attack, crit = a.crit,
            hit = a.hit, dodge = a.dodge, speed = a.speed };
    }

    /// <summary>The kept UI's guide tips and dialogue box, made on the first tutorial load.</summary>
    static void SetUpGuideUI(UIManager ui)
    {
        if (ui.GuideUI.GetComponent<GuideUI>() != null)
        {
            return;
        }
        GuideUI guideUI = ui.GuideUI.AddComponent<GuideUI>();
        guideUI.guideTips = new GameObject[8];
        for (int i = 0; i < guideUI.guideTips.Length; i++)
        {
            guideUI.guideTips[i] = SceneKit.Obj("Tip" + i, ui.GuideUI.transform, false);
        }
        DialogueMG talk = ui.DialogueUI.AddComponent<DialogueMG>();
        talk.dia = new Dialogue[2];
        for (int i = 0; i < talk.dia.Length; i++)
        {
            talk.dia[i] = new Dialogue { conte = new Content[2] };
            for (int j = 0; j < 2; j++)
            {
                talk.dia[i].conte[j] = new Content { content = "台词" + i + j, diaText = SceneKit.Add<Text>("Line" + i + j, ui.DialogueUI.transform, false) };
            }
        }
    }

    /// <summary>A cutscene: an animator whose clip (with its events) plays when the object is shown; the
    /// AnimaControl its events call.</summary>
    static GameObject Cutscene(string name, Transform parent, bool active, params ClipEvents.Event[] events)
    {
        GameObject go = SceneKit.Obj(name, parent, active);
        Animator anim = go.AddComponent<Animator>();
        go.AddComponent<ClipEvents>().events.AddRange(events);
        if (events.Length > 0)
        {
            go.AddComponent<AnimaControl>().anima = anim;
        }
        return go;
    }

    /// <summary>Guide point i: a marker the player walks into (trigger 2 wide).</summary>
    static GameObject Waypoint(int i, Transform parent, Vector3 at)
    {
        GuideTrag trag = SceneKit.Add<GuideTrag>("Point" + i, parent, false);
        trag.curTip = i;
        trag.transform.position = at;
        BoxCollider box = trag.gameObject.AddComponent<BoxCollider>();
        box.size = new Vector3(2, 2, 2);
        box.isTrigger = true;
        return trag.gameObject;
    }

    /// <summary>Guide point i: a grunt at each spot, cleared the way the click type asks.</summary>
    static GameObject Group(int i, Transform parent, clickEnum click, Vector3 at, params Vector3[] spots)
    {
        guiderCreat group = SceneKit.Add<guiderCreat>("Point" + i, parent, false);
        group.transform.position = at;
        group.clickenum = click;
        group.waves = Wave(WaveType.normal, Entry(GruntPrefab, 1, 0, false, 1));
        group.Points = new Transform[spots.Length];
        for (int j = 0; j < spots.Length; j++)
        {
            group.Points[j] = SceneKit.Obj("Spot" + j, group.transform).transform;
            group.Points[j].position = spots[j];
        }
        return group.gameObject;
    }

    /// <summary>Guide point i: a fade to black that moves the guide on (or, at the last point, ends it).</summary>
    static GameObject Fade(int i, Transform parent)
    {
        SceneFade fade = SceneKit.Add<SceneFade>("Point" + i, parent, false);
        fade.isguiade = true;
        fade.guidePoint = i;
        fade.time = 0.3f;
        return fade.gameObject;
    }
}

/// <summary>
/// What an animation clip does here, as there are no clip assets: showing the object plays its state
/// from the start, and each event is sent to the object (as Unity's animation events are) once the
/// state's normalized time passes it.
/// </summary>
public class ClipEvents : MonoBehaviour
{
    public class Event
    {
        public float time;
        public string method;
        public object arg;

        public Event(float time, string method, object arg = null)
        {
            this.time = time;
            this.method = method;
            this.arg = arg;
        }
    }

    [System.NonSerialized]
    public List<Event> events = new List<Event>();
    int next;

    void OnEnable()
    {
        GetComponent<Animator>().Play("Take", -1, 0);
        next = 0;
    }

    void Update()
    {
        float t = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime;
        while (next < events.Count && t >= events[next].time && gameObject.activeInHierarchy)
        {
            Event e = events[next++];
            gameObject.SendMessage(e.method, e.arg);
        }
    }
}
