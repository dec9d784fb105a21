/*
 * Fills in the menu screens' inspector fields on the main UI. SetUpMenus fetches each screen
 * component from the MainUI face objects and hands it to a per-screen method. Those methods build
 * numbered child objects, images, sprites and star slots through the small Menu helpers at the
 * end. Each helper names children as a prefix plus an index under the owner's transform and
 * returns them in index order, so the array sizes chosen here are the counts the screens work
 * with.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu screens' inspector values (jobs 7-12, 26-29): hero, level-up, equipment, upgrade, talent,
/// pet, top bar, wheel, daily gift and offer screens. Arrays get the sizes the code indexes them by:
/// 5 heroes, 6 weapons and 3 hats/clothes/shoes per hero, 8 wheel slots, 7 gift days.
/// </summary>
public static partial class SceneBuilders
{
    static partial void SetUpMenus(UIManager ui, MainUI main)
    {
        TopInterface top = main.TopFace.GetComponent<TopInterface>();
        // The faces go in the order figure, weapon, talent, hollows, pet.
        top.AllFace = new[] { main.FigureFace.transform, main.WeaponFace.transform, main.TalentFace.transform,
            main.HollowsFace.transform, main.PetFace.transform };

        // The power digits are strips in a frame that InitBigPower shows for six-digit powers only;
        // each strip holds the digits 0 to 9 30 apart, and rises by 30 for each unit of its digit.
        main.BigPowerChild = MenuKids(SceneKit.Obj("BigPower", main.transform).transform, "Digit", 6);
        // For example, a digit of 7 raises its strip by 7 × 30 = 210.
        main.ChildLength = 30;
        SetUpFigure(main.FigureFace.GetComponent<FigureInterface>());
        SetUpLevelUp(main.LevelUpFace.GetComponent<LvUpInterface>());
        SetUpWeapons(main.WeaponFace.GetComponent<WeaponInterface>());
        SetUpWeaponLevel(main.WeaponLvupface.GetComponent<WeaponLvUpFace>());
        SetUpWheel(main.LuckyRTFace.GetComponent<LuckyRTFace>());
        SetUpDayGift(main.DayGiftFace.GetComponent<DayGiftFace>());
        // The GameObject overload of MenuObjs always builds inactive children, here "Panel0" to
        // "Panel7".
        main.FlashSale.GetComponent<FlashSaleFace>().Panel = MenuObjs(main.FlashSale, "Panel", 8);
        // The offers' voices play on the sound manager's own AudioSource.
        AudioManager sound = ui.GetComponentInChildren<AudioManager>(true);
        // The AudioSource is added only when none is present, so an existing source is kept rather
        // than doubled.
        if (sound.GetComponent<AudioSource>() == null)
        {
            sound.gameObject.AddComponent<AudioSource>();
        }
        // The offer windows play their voice on their own AudioSource; the gift windows switch off their DoSth on close.
        foreach (GameObject offer in new[] { ui.VIPFace, ui.FBPanel, ui.SuperGift, ui.WeaponGift, ui.GetComponentInChildren<BigGift>(true).gameObject })
        {
            // Each offer window gets a new AudioSource with a newly made clip, plus a DoSth
            // component.
            offer.AddComponent<AudioSource>().clip = new AudioClip();
            offer.AddComponent<DoSth>();
        }
    }

    static void SetUpFigure(FigureInterface f)
    {
        f.ATM = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            // Each of the five hero anchors is an active child that carries its own AudioSource.
            f.ATM[i] = SceneKit.Add<AudioSource>("Hero" + i, f.transform).transform;
        }
        // These five objects start inactive; the SmallButt transforms below are built active.
        f.AtmAttri = MenuObjs(f, "AtmAttri", 5);
        f.Rmb = MenuObjs(f, "Rmb", 5);
        f.names = MenuSprites("Name", 5);
        f.SmallButt = MenuKids(f, "SmallButt", 5);
        f.HeadImageSprite = MenuSprites("Head", 3);
        f.WS = MenuShows(f, 5);
        f.MoneyNum = SceneKit.Add<Text>("MoneyNum", f.transform);
        Number(f.MoneyNum);
    }

    static void SetUpLevelUp(LvUpInterface l)
    {
        l.MaxLv = 50;
        l.Figure = MenuObjs(l, "Figure", 5);
        l.nameSprite = MenuSprites("Name", 5);
        // That is 30 models: 5 heroes × 6 weapons each.
        l.weaponsModles = MenuObjs(l, "Weapon", 30);
        l.LVUPEffect = MenuEffect(l, "LVUPEffect");
    }

    static void SetUpWeapons(WeaponInterface w)
    {
        w.WS = MenuShows(w, 5);
        w.ATM = MenuKids(w, "Hero", 5);
        // The 30 weapon sprites cover 5 heroes × 6 weapons; the 15 hat, clothes and shoes sprites
        // cover 5 heroes × 3 items.
        w.WeaponsNameImg = MenuSprites("WeaponName", 30);
        w.WeaponsSprite = MenuSprites("Weapon", 30);
        w.HatSprite = MenuSprites("Hat", 15);
        w.ClothesSprite = MenuSprites("Clothes", 15);
        w.ShoesSprite = MenuSprites("Shoes", 15);
        w.HatNameSprite = MenuSprites("HatName", 15);
        w.ClothesNameSprite = MenuSprites("ClothesName", 15);
        w.ShoesNameSprite = MenuSprites("ShoesName", 15);
        // Only one hero's equipment is shown at a time: 6 weapon slots and 3 slots for each other
        // item.
        w.WeaponsImage = MenuImages(w, "WeaponImg", 6);
        w.HatImage = MenuImages(w, "HatImg", 3);
        w.ClothesImage = MenuImages(w, "ClothesImg", 3);
        w.ShoesImage = MenuImages(w, "ShoesImg", 3);
        w.MoneyShow = MenuObjs(w, "MoneyShow", 6);
        w.BeEquiped = MenuObjs(w, "BeEquiped", 6);
        w.weaponsjiage = MenuObjs(w, "Price", 5);
        w.BtnPerGiftSprite = MenuSprites("Gift", 5);
        w.GiftBag = MenuObjs(w, "GiftBag", 5);
        w.EquipmentPanel = MenuObjs(w, "Panel", 4);
        w.EquipmentBtn = MenuImages(w, "Tab", 4);
        w.liang = MenuObjs(w, "Lit", 4);
        w.weaponStar = MenuStars(w, "Weapon", 6);
        w.Hatgameobject = MenuStars(w, "Hat", 3);
        w.Clothesgameobject = MenuStars(w, "Clothes", 3);
        w.Shoesgameobject = MenuStars(w, "Shoes", 3);
        w.WPower = SceneKit.Add<Text>("WPower", w.transform);
        w.AtmPowerText = SceneKit.Add<Text>("AtmPower", w.transform);
        Number(w.WPower);
        Number(w.AtmPowerText);
        w.hatAttribute = MenuAttribute(w, "Hat");
        w.clothesAttribute = MenuAttribute(w, "Clothes");
        w.shoesAttribute = MenuAttribute(w, "Shoes");
    }

    static void SetUpWeaponLevel(WeaponLvUpFace w)
    {
        w.Name = MenuImages(w, "Name", 2);
        w.Head = MenuImages(w, "Head", 2);
        w.nameImg = MenuSprites("Name", 30);
        w.headImg = MenuSprites("Head", 30);
        w.HitG = MenuObjs(w, "HitG", 2);
        w.CritG = MenuObjs(w, "CritG", 4);
        w.BorderBoxSprite = MenuSprites("Border", 5);
        w.needMaterialForJinjieSprite = MenuSprites("Book", 3);
        // MenuStars with n = 1 returns a one-element array, and [0] takes that single slot.
        w.BeforeStar = MenuStars(w, "Before", 1)[0];
        w.AfterStar = MenuStars(w, "After", 1)[0];
        w.Shengji = MenuEffect(w, "Shengji");
    }

    /// <summary>
    /// The wheel: 8 prizes (PlayerPrefs key, amount, chance out of MaxValue 100); the 8 slots draw all
    /// of them. Each slot's frame holds the amount, picture and name that the prize pop-up copies.
    /// </summary>
    static void SetUpWheel(LuckyRTFace w)
    {
        string[] keys = { "Gold", "Diamond", "SmallBook", "BigBook", "WeaponStone", "PetFood", "BlueBook", "Gold" };
        int[] nums = { 2000, 20, 2, 1, 5, 10, 1, 5000 };
        // The chances add up to 100: 20 + 10 + 15 + 5 + 20 + 15 + 10 + 5.
        int[] chances = { 20, 10, 15, 5, 20, 15, 10, 5 };
        w.item = new Items[8];
        w.beitem = new Items[8];
        // min is a running total, so each prize's range starts where the previous one ended.
        int min = 0;
        for (int i = 0; i < 8; i++)
        {
            // Traced through the loop, the ranges are 0–20, 20–30, 30–45, 45–50, 50–70, 70–85,
            // 85–95 and 95–100. They cover 0 to 100 with no gaps. Slot 1 (Diamond) is the only one
            // with BGID 1.
            w.item[i] = new Items { name = keys[i], CName = keys[i], num = nums[i], probability = chances[i], min = min,
                max = min + chances[i], sprite = new Sprite(), NameSprite = new Sprite(), BGID = i == 1 ? 1 : 0 };
            min += chances[i];
            // beitem gets one blank Items per slot, parallel to item.
            w.beitem[i] = new Items();
        }
        w.RTs = MenuImages(w, "RT", 8);
        foreach (Image rt in w.RTs)
        {
            // Every RT frame gets the same four child names, so code that looks them up by name
            // finds them in any slot.
            SceneKit.Add<Text>("Num", rt.transform);
            SceneKit.Add<Canvas>("img", rt.transform);
            SceneKit.Add<Canvas>("name", rt.transform);
            SceneKit.Obj("XingYunZhuanPan", rt.transform);
        }
        w.itemSprite = MenuImages(w, "ItemImg", 8);
        w.itemName = MenuImages(w, "ItemName", 8);
        w.Num = new Text[8];
        for (int i = 0; i < 8; i++)
        {
            w.Num[i] = SceneKit.Add<Text>("Num" + i, w.transform);
        }
        w.BGEffect = MenuObjs(w, "BGEffect", 8);
        // Two background sprites, one for each BGID value set above (0 and 1).
        w.BGs = MenuSprites("BG", 2);
        // The diamond cost starts out hidden.
        w.CostDiamond = SceneKit.Add<Text>("CostDiamond", w.transform, false).gameObject;
    }

    /// <summary>The seven days: diamonds on the days the code adds a named amount (it refreshes only the diamond display).</summary>
    static void SetUpDayGift(DayGiftFace d)
    {
        string[] keys = { "Diamond", "", "Diamond", "", "Diamond", "", "" };
        // The days at indices 0, 2 and 4 pay 100, 200 and 300; the other four carry 0.
        int[] nums = { 100, 0, 200, 0, 300, 0, 0 };
        d.gift = new Gift[7];
        for (int i = 0; i < 7; i++)
        {
            // Each day's text object starts active, and its "Got" mark starts inactive.
            d.gift[i] = new Gift { name = keys[i], num = nums[i], text = SceneKit.Obj("Text" + i, d.transform),
                image = SceneKit.Obj("Got" + i, d.transform, false) };
        }
        d.GiftImg = MenuImages(d, "Day", 7);
        d.CurrDay = MenuObjs(d, "CurrDay", 3);
    }

    /// <summary>
    /// Children are named name + index, for example "Panel0", and start inactive unless active is
    /// true. An n of 0 returns an empty array.
    /// </summary>
    static GameObject[] MenuObjs(Component owner, string name, int n, bool active = false)
    {
        GameObject[] objs = new GameObject[n];
        for (int i = 0; i < n; i++)
        {
            objs[i] = SceneKit.Obj(name + i, owner.transform, active);
        }
        return objs;
    }

    static GameObject[] MenuObjs(GameObject owner, string name, int n)
    {
        // Forwards with the default active = false.
        return MenuObjs(owner.transform, name, n);
    }

    static Transform[] MenuKids(Component owner, string name, int n)
    {
        // The children are built active, and only their transforms are returned.
        return System.Array.ConvertAll(MenuObjs(owner, name, n, true), go => go.transform);
    }

    static Image[] MenuImages(Component owner, string name, int n)
    {
        // The children are built active, and each one gets an Image.
        return System.Array.ConvertAll(MenuObjs(owner, name, n, true), go => go.AddComponent<Image>());
    }

    static Sprite[] MenuSprites(string name, int n)
    {
        // These sprites belong to no object; each is only named prefix + index, for example
        // "Weapon0" to "Weapon29".
        Sprite[] sprites = new Sprite[n];
        for (int i = 0; i < n; i++)
        {
            sprites[i] = new Sprite();
            sprites[i].name = name + i;
        }
        return sprites;
    }

    /// <summary>Each hero's six weapon models.</summary>
    static WeaponShow[] MenuShows(Component owner, int heroes)
    {
        WeaponShow[] shows = new WeaponShow[heroes];
        for (int i = 0; i < heroes; i++)
        {
            // Each hero's models are inactive children named like "Hero2Weapon5", six per hero.
            shows[i] = new WeaponShow { Weapon = MenuObjs(owner, "Hero" + i + "Weapon", 6) };
        }
        return shows;
    }

    /// <summary>Slots with five stars, a selection frame, a colour frame and an equipped mark.</summary>
    static WeaponsStar[] MenuStars(Component owner, string name, int n)
    {
        WeaponsStar[] stars = new WeaponsStar[n];
        for (int i = 0; i < n; i++)
        {
            // The slot itself is active; its five stars, selection frame and equipped mark start
            // hidden, and the colour frame starts shown.
            Transform slot = SceneKit.Obj(name + "Slot" + i, owner.transform).transform;
            stars[i] = new WeaponsStar { Stars = MenuObjs(slot, "Star", 5), beSelect = SceneKit.Add<Image>("beSelect", slot, false),
                BGColor = SceneKit.Add<Image>("BGColor", slot), beEquiped = SceneKit.Obj("beEquiped", slot, false) };
        }
        return stars;
    }

    static HatAttribute MenuAttribute(Component owner, string name)
    {
        Transform t = SceneKit.Obj(name + "Attribute", owner.transform).transform;
        // All seven parts are active children of one "<name>Attribute" object; of the texts, only
        // powerValue goes through Number.
        HatAttribute a = new HatAttribute { equipmentImage = SceneKit.Add<Image>("Image", t), name = SceneKit.Add<Image>("Name", t),
            need = SceneKit.Add<Image>("Need", t), needLv = SceneKit.Add<Image>("NeedLv", t), powerValue = SceneKit.Add<Text>("Power", t),
            hp = SceneKit.Add<Text>("Hp", t), hit = SceneKit.Add<Text>("Hit", t) };
        Number(a.powerValue);
        return a;
    }

    /// <summary>A level-up effect the screens copy and fade through its child "Image".</summary>
    static Transform MenuEffect(Component owner, string name)
    {
        // The effect starts inactive, and its child "Image" is created under it.
        Transform effect = SceneKit.Obj(name, owner.transform, false).transform;
        SceneKit.Add<Image>("Image", effect);
        return effect;
    }
}
