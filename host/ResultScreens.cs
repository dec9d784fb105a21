using UnityEngine;
using UnityEngine.UI;

public static partial class SceneBuilders
{
    /// <summary>
    /// The win and fail screens, the death-gift offer, the pay and reward pop-ups, and the update-pack
    /// downloader of the stage screen.
    /// </summary>
    static partial void SetUpResults(UIManager ui)
    {
        SetUpWin(ui.SuccessUI.GetComponent<SuccessUI>());
        SetUpFail(ui.FailUI.GetComponent<FailUI>());
        ui.GetComponentInChildren<DeadGiftBoxUI>(true).totalTime = 10f; // two digits of countdown
        // GetWindow.SetN shows reward pop-ups 0..66.
        ui.GetWindow.GetComponent<GetWindow>().GetS = ResultKids("Get", ui.GetWindow.transform, 67, false);

        // The stage screen's "download update" button turns this on; the pack on this machine is version 1.
        NormalInterface stages = ui.mainUI.GetComponent<MainUI>().NormalFace.GetComponent<NormalInterface>();
        if (stages.downmap == null)
        {
            stages.downmap = SceneKit.Add<DownLoadMap>("DownLoadMap", stages.transform, false);
        }
        ui.GetComponentInChildren<Data>(true).nextVersion = 1;
    }

    static void SetUpWin(SuccessUI win)
    {
        Transform t = win.transform;
        win.delay = 0.2f;
        // Three grey stars and three empty marks, hidden until the stars are counted.
        win.StarImg2 = new Sprite { name = "StarImg2" };
        win.WrongImg = new Sprite { name = "WrongImg" };
        win.Stars = new Image[3];
        win.Rights = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            win.Stars[i] = SceneKit.Add<Image>("Star" + i, t, false);
            win.Stars[i].sprite = win.StarImg2;
            win.Rights[i] = SceneKit.Add<Image>("Right" + i, t, false);
            win.Rights[i].sprite = win.WrongImg;
        }
        // The book icon sits in a frame that UpdateItems shows or hides.
        win.SpecailThing = SceneKit.Add<Image>("SpecailThing", SceneKit.Obj("Special", t, false).transform);
        // Seven prize boxes; the last is the VIP box.
        win.GoodsBoxs = ResultKids("GoodsBox", t, 7, true);
        win.BeSelect = ResultKids("BeSelect", t, 7, true);
        win.goods = new Goods[7];
        for (int i = 0; i < 7; i++)
        {
            win.BeSelect[i].AddComponent<Image>();
            Goods g = win.goods[i] = new Goods();
            g.good = SceneKit.Obj("Good" + i, t, false);
            g.good.AddComponent<Image>();
            g.GoodsImg = SceneKit.Add<Image>("Img", g.good.transform);
            g.GoodsText = SceneKit.Add<Text>("Num", g.good.transform);
        }
        // Box rolls: 0..100 for the normal boxes, 0..110 for the VIP box.
        win.NormalBox = new[] { WinPrize("Gold", 2000, 0, 50), WinPrize("SmallBook", 2, 50, 80), WinPrize("WeaponStone", 3, 80, 101) };
        win.VIPBox = new[] { WinPrize("BlueBook", 1, 0, 111) };
    }

    static void SetUpFail(FailUI fail)
    {
        // The book icon's panel is two levels above it.
        fail.SpecailThing = SceneKit.Add<Image>("SpecailThing", SceneKit.Obj("Frame", SceneKit.Obj("Special", fail.transform, false).transform).transform);
        // The upgrade shortcuts are shown; OnEnable hides them once the player is past stage 4 (hollows: 9).
        fail._figure = SceneKit.Obj("_figure", fail.transform);
        fail._telent = SceneKit.Obj("_telent", fail.transform);
        fail._hollow = SceneKit.Obj("_hollow", fail.transform);
        fail._weapon = SceneKit.Obj("_weapon", fail.transform);
    }

    static ItemsRange WinPrize(string name, int num, int min, int max)
    {
        ItemsRange r = new ItemsRange();
        r.name = name;
        r.num = num;
        r.Min = min;
        r.Max = max;
        r.sprite = new Sprite();
        return r;
    }

    /// <summary>n child objects name0 .. name(n-1).</summary>
    static GameObject[] ResultKids(string name, Transform parent, int n, bool active)
    {
        GameObject[] kids = new GameObject[n];
        for (int i = 0; i < n; i++)
        {
            kids[i] = SceneKit.Obj(name + i, parent, active);
        }
        return kids;
    }
}
