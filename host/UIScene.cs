using UnityEngine;
using UnityEngine.UI;

public static partial class SceneBuilders
{
    /// <summary>The title and main UI, with the managers kept across scenes.</summary>
    static void BuildUI()
    {
        if (UIManager.Self != null)
        {
            return; // the UI and its managers are kept from the first load
        }
        SceneKit.Add<AldeniaManager>("AldeniaManager");
        SceneKit.Add<Payment>("JavaInterface");
        Pool pool = SceneKit.Add<Pool>("Pool");

        UIManager ui = SceneKit.Add<UIManager>("UI");
        ui.isDontDestroy = true;
        ui.pool = pool;
        Transform root = ui.transform;
        SceneKit.Add<Loading>("Loading", root);
        SceneKit.Add<Logment>("Logment", root);
        AudioManager audio = SceneKit.Add<AudioManager>("AudioManager", root);
        SceneKit.Add<SanLiuLing>("SanLiuLing", root);
        SceneKit.Add<Tool>("Tool", root);
        Data data = SceneKit.Add<Data>("Data", root);
        data.UiPool = pool;
        data.address = "file://" + System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", "pack.txt");

        ui.mainUI = SceneKit.Obj("MainUI", root, false);
        MainUI main = ui.mainUI.AddComponent<MainUI>();
        Transform menu = ui.mainUI.transform;
        main.TopFace = Screen<TopInterface>("TopFace", menu, true);
        main.NormalFace = Screen<NormalInterface>("NormalFace", menu);
        main.EndlessFace = Screen<EndlessInterface>("EndlessFace", menu);
        main.FigureFace = Screen<FigureInterface>("FigureFace", menu);
        main.WeaponFace = Screen<WeaponInterface>("WeaponFace", menu);
        main.TalentFace = Screen<TalentInterface>("TalentFace", menu);
        main.HollowsFace = Screen<HollowsInterface>("HollowsFace", menu);
        main.PetFace = Screen<PetInterface>("PetFace", menu);
        main.PetLvUpFace = Screen<PetLvUpFace>("PetLvUpFace", menu);
        main.LevelUpFace = Screen<LvUpInterface>("LevelUpFace", menu);
        main.WeaponLvupface = Screen<WeaponLvUpFace>("WeaponLvupface", menu);
        main.LuckyRTFace = Screen<LuckyRTFace>("LuckyRTFace", menu);
        main.DayGiftFace = Screen<DayGiftFace>("DayGiftFace", menu);
        main.MallFace = Screen<MallFace>("MallFace", menu);
        main.FlashSale = Screen<FlashSaleFace>("FlashSale", menu);

        ui.CoverUi = Screen<Cover>("Cover", root, true);
        ui.Fightui = Screen<FightUI>("FightUI", root);
        ui.FailUI = Screen<FailUI>("FailUI", root);
        ui.SuccessUI = Screen<SuccessUI>("SuccessUI", root);
        ui.endlesSuccUI = Screen<EDAccountFace>("EDAccountFace", root);
        ui.PopWindow = Screen<PopWindow>("PopWindow", root);
        ui.GetWindow = Screen<GetWindow>("GetWindow", root);
        ui.Teach = Screen<Teach>("Teach", root);
        ui.LoadingUI = Screen<LoadInterface>("LoadingUI", root);
        ui.SettingFace = Screen<SettingInterface>("SettingFace", root);
        SceneKit.Add<Button>("Close", ui.SettingFace.transform).onClick.AddListener(ui.SettingFace.GetComponent<SettingInterface>().Close);
        ui.VIPFace = Screen<VIPInterface>("VIPFace", root);
        ui.FBPanel = Screen<FBInterface>("FBPanel", root);
        ui.BarGiftPanel = Screen<bargainGiftface>("BarGiftPanel", root);
        ui.SuperGift = Screen<SuperGiftFace>("SuperGift", root);
        ui.WeaponGift = Screen<WeaponsGift>("WeaponGift", root);
        Screen<BigGift>("BigGift", root);
        SceneKit.Add<DeadGiftBoxDataManager>("DeadGiftBoxDataManager", root).deadGiftBoxUI = Screen<DeadGiftBoxUI>("DeadGiftBoxUI", root);
        SceneKit.Add<DoubleGiftBoxDataManager>("DoubleGiftBoxDataManager", root).DoubleGiftBoxUI = Screen<DoubleGiftBoxUI>("DoubleGiftBoxUI", root);

        SetUpMenus(ui, main);
        SetUpResults(ui);
        SetUpBattleAssets(ui, pool);
        SceneKit.Finish();
        SetUpStart(ui, main);
        SceneKit.Targets(pool, ui.gameObject);
        ui.YellowNumSprites = ui.RedNumSprites = ui.WhiteNumSprites = Digits();
        audio.Bgm.clip = audio.guiBGM;
    }

    /// <summary>
    /// Values the title and the main menu's arrival read (jobs 2-6, 31, 32): the title's intro pictures,
    /// the tutorial's steps (Teach.num runs up to 43; each step highlights a copy of one button whose
    /// click closes it), the hero face's countdown texts, the sound clips, and the title panels' back key.
    /// </summary>
    static void SetUpStart(UIManager ui, MainUI main)
    {
        Cover cover = ui.CoverUi.GetComponent<Cover>();
        cover.Sailuo.gameObject.SetActive(false);
        cover.Tailuo.gameObject.SetActive(false);
        cover.cover.gameObject.SetActive(false);
        Number(cover.SurPlusDay);
        // The button group is folded away until its first click; the 360 sign-in button is shown.
        foreach (RectTransform button in cover.buttons)
        {
            button.gameObject.SetActive(false);
        }
        cover.loadBt.SetActive(true);

        Teach teach = ui.Teach.GetComponent<Teach>();
        Transform target = SceneKit.Add<Button>("Target", ui.Teach.transform, false).transform;
        teach.Step = new TeachStep[44];
        for (int i = 0; i < teach.Step.Length; i++)
        {
            teach.Step[i] = new TeachStep { Sth = target };
        }

        FigureInterface figure = main.FigureFace.GetComponent<FigureInterface>();
        Number(figure.Daojishi);
        Number(figure.Fen);
        Number(figure.Miao);

        // The title's sound buttons and the voices: every source has a clip that plays for a while.
        AudioManager audio = ui.GetComponentInChildren<AudioManager>(true);
        if (audio.GetComponent<AudioSource>() == null)
        {
            audio.gameObject.AddComponent<AudioSource>();
        }
        foreach (System.Reflection.FieldInfo f in typeof(AudioManager).GetFields())
        {
            if (f.GetValue(audio) is AudioSource source && source.clip == null)
            {
                source.clip = new AudioClip { name = f.Name, length = 1 };
            }
            if (f.GetValue(audio) is AudioClip clip)
            {
                clip.length = 60;
            }
        }
        audio.Bgm.loop = true;

        // The title's panels close with the back key.
        foreach (GameObject panel in new[] { cover.aboutUI, cover.helpUI, cover.soundUI, cover.CDkeyUI })
        {
            panel.AddComponent<getfuntion>().function = new UnityEngine.Events.UnityEvent();
        }
    }

    /// <summary>A Text drawn as digit images, as NumberToImage reads it: blank text starts at "0".</summary>
    public static NumberToImage Number(Text text, int digits = 6)
    {
        NumberToImage number = text.GetComponent<NumberToImage>();
        if (number != null)
        {
            return number;
        }
        if (text.text == "")
        {
            text.text = "0";
        }
        number = text.gameObject.AddComponent<NumberToImage>();
        number.UseSameImageArray = true;
        number.imageArray = new[] { new ImageArray { sprite = Digits() } };
        number.image = new Image[digits];
        for (int i = 0; i < digits; i++)
        {
            number.image[i] = SceneKit.Add<Image>("Digit" + i, text.transform);
        }
        return number;
    }

    /// <summary>Values and objects of the menu screens: MenuScreens.cs.</summary>
    static partial void SetUpMenus(UIManager ui, MainUI main);

    /// <summary>Values and objects of the win, fail and purchase screens: ResultScreens.cs.</summary>
    static partial void SetUpResults(UIManager ui);

    /// <summary>What the UI scene holds for battles (hero prefabs, the HUD, pooled effects): BattleScene.cs.</summary>
    static partial void SetUpBattleAssets(UIManager ui, Pool pool);

    /// <summary>A screen: an object holding the game's component, hidden until the code shows it.</summary>
    static GameObject Screen<T>(string name, Transform parent, bool active = false) where T : Component
    {
        return SceneKit.Add<T>(name, parent, active).gameObject;
    }

    /// <summary>Ten digit sprites, named 0 to 9.</summary>
    public static Sprite[] Digits()
    {
        Sprite[] digits = new Sprite[10];
        for (int i = 0; i < 10; i++)
        {
            digits[i] = new Sprite();
            digits[i].name = i.ToString();
        }
        return digits;
    }
}
