/*
 * Drives the upgrade panel for an item of the kind chosen by WeaponInterface.PayId (0 to 3:
 * weapon, hat, clothes, shoes). OnEnable copies the selected item from WeaponInterface, picks its
 * name and portrait sprites and stat rows, then calls UpdateWeapon. UpdateWeapon reads the stored
 * level, fills current and next-level stats, and decides whether the next step is a star-up or, at
 * levels 5, 10 and 15, a promotion that consumes coloured books. ButtLevel spends gold and the
 * material counted in weaponStone, saves the new level and redraws. MaxLv buys a jump to a
 * multiple of five with diamonds. Levels and materials live in Loading or PlayerPrefs, so each
 * refresh rereads them.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Groups the image and text slots for one equipment display so the inspector can serialize them as
/// a single field.
/// </summary>
[System.Serializable]
public class HatAttribute
{
    public Image equipmentImage;
    public Image name;
    public Image need;
    public Image needLv;
    public Text  powerValue;
    public Text hp;
    public Text hit;
}

public class WeaponLvUpFace : MonoBehaviour
{
    /// <summary>
    /// Replaced from WeaponInterface.weapon on every enable. Its id picks sprite indices and its
    /// name is the key under which Loading stores the level.
    /// </summary>
    public HatData weapon = new HatData();
    /// <summary>
    /// Index 0 and index 1 always receive the same sprite, one for the current-level column and one
    /// for the next-level column.
    /// </summary>
    public Image[] Name, Head;
    public Sprite[] nameImg, headImg;
    public Text Lv, WeaponStone, attack0, attack1, hit0, hit1, crit0, crit1, needStoneNum, needGoldNum;
    public Image needMaterialImage;
    /// <summary>
    /// Indexed 0, 1 and 2 for the promotions at levels 5, 10 and 15, matching the BlueBook,
    /// PurpleBook and YellowBook keys.
    /// </summary>
    public Sprite[] needMaterialForJinjieSprite;
    public Sprite needMaterialForShengxingSprite;
    /// <summary>
    /// Set in OnEnable; MaxLv reaches the active panel's effect template and parent through it.
    /// </summary>
    public static WeaponLvUpFace self;
    public Image UUC;
    public Sprite UUCsprite;
    /// <summary>
    /// Count of whichever material the next step needs, loaded in UpdateWeapon from the PlayerPrefs
    /// key that matches the level. ButtLevel compares it with needStoneNum and subtracts from it.
    /// </summary>
    private int weaponStone;
    public Transform Atm0;
    private Transform atm;
    /// <summary>
    /// Picked by level / 5, so each block of five levels gets its own frame. In the non-max branch
    /// levels are at most 19, so indices 0 to 3 are used.
    /// </summary>
    public Sprite[] BorderBoxSprite;
    public GameObject _attackG;
    /// <summary>
    /// CritG is indexed directly by PayId, so it needs at least four entries.
    /// </summary>
    public GameObject[] HitG, CritG;
    public GameObject maxlv1, maxlv2;
    public GameObject BtnJinjie, BtnShengxing, BtnMaxlv;
    public WeaponsStar BeforeStar, AfterStar;
    /// <summary>
    /// L0 is the parent for star-up effect clones made from the Shengji template. Jinjie is the
    /// promotion effect object that is switched on.
    /// </summary>
    public Transform L0, Shengji, Jinjie;
    public GameObject Cailiaobuzu, Cailiaobuzu1;
    public Image JinjieBook;

    private void Awake()
    {
        // Swaps in the alternate UUC sprite once, when the component first wakes, if that Loading
        // flag is set.
        if (Loading.UUC) 
        {
            UUC.sprite = UUCsprite;
        }
    }

    void OnEnable()
    {
        self = this;
        // Tutorial hook: on play count 7 the panel opens teaching step 23. On play count 12, with
        // the current character's name equal to a fixed string, it opens step 36.
        if (UnityEngine.PlayerPrefs.GetInt("PlayTimes") == 7)
        {
            Teach.num = 23;
            UIManager.Self.Teach.SetActive(true);
        }
        if (UnityEngine.PlayerPrefs.GetInt("PlayTimes") == 12 && FigureInterface.CurrAtm.name == "迪迦")
        {
            Teach.num = 36;
            UIManager.Self.Teach.SetActive(true);
        }
        // Clears star-up effect clones left from a previous opening. Indexing by i works because
        // Destroy only takes effect at the end of the frame, so childCount and the child order do
        // not change during the loop.
        if (L0.childCount != 0)
        {
            for (int i = 0; i < L0.childCount; i++)
            {
                Destroy(L0.GetChild(i).gameObject);
            }
        }
        weapon = WeaponInterface.weapon;
        // Each case hides the attack row for everything but weapons, shows one of the two hit
        // rows, and leaves exactly the CritG entry for this PayId active.
        switch (WeaponInterface.PayId)
        {
            case 0:
                _attackG.SetActive(true);
                HitG[0].SetActive(true); HitG[1].SetActive(false);
                for (int i = 0; i < CritG.Length; i++)
                {
                    CritG[i].SetActive(false);
                }
                CritG[0].SetActive(true);
                // Weapon ids start at 1, so id 1 uses nameImg[0].
                Name[0].sprite = Name[1].sprite = nameImg[weapon.id - 1];
                Head[0].sprite = Head[1].sprite = headImg[weapon.id - 1];
                break;
            case 1:
                _attackG.SetActive(false);
                HitG[0].SetActive(false); HitG[1].SetActive(true);
                for (int i = 0; i < CritG.Length; i++)
                {
                    CritG[i].SetActive(false);
                }
                CritG[1].SetActive(true);
                Name[0].sprite = Name[1].sprite = WeaponInterface.self.HatNameSprite[weapon.id - 1];
                Head[0].sprite = Head[1].sprite = WeaponInterface.self.HatSprite[weapon.id - 1];
                break;
            case 2:
                _attackG.SetActive(false);
                HitG[0].SetActive(false); HitG[1].SetActive(true);
                for (int i = 0; i < CritG.Length; i++)
                {
                    CritG[i].SetActive(false);
                }
                CritG[2].SetActive(true);
                // Clothes ids follow 15 hat ids, so the offset of 15 maps clothes id 16 to sprite
                // index 0. Shoes subtract 30 the same way, so shoes id 31 maps to index 0.
                Name[0].sprite = Name[1].sprite = WeaponInterface.self.ClothesNameSprite[weapon.id - 1 - 15];
                Head[0].sprite = Head[1].sprite = WeaponInterface.self.ClothesSprite[weapon.id - 1 - 15];
                break;
            case 3:
                _attackG.SetActive(false);
                HitG[0].SetActive(false); HitG[1].SetActive(true);
                for (int i = 0; i < CritG.Length; i++)
                {
                    CritG[i].SetActive(false);
                }
                CritG[3].SetActive(true);
                Name[0].sprite = Name[1].sprite = WeaponInterface.self.ShoesNameSprite[weapon.id - 1 - 15 - 15];
                Head[0].sprite = Head[1].sprite = WeaponInterface.self.ShoesSprite[weapon.id - 1 - 15 - 15];
                break;
        }
        // Resizes each image to its new sprite, since item sprites can differ in size.
        Name[0].SetNativeSize();
        Name[1].SetNativeSize();
        Head[0].SetNativeSize();
        Head[1].SetNativeSize();
        UpdateWeapon();
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Redraws every level-dependent field: stats for now and the next level, the cost of the next
    /// step, which button shows, the material icon and count colour, and the star rows. It runs on
    /// enable, after each upgrade and after BuyStone.
    /// </summary>
    void UpdateWeapon()
    {
        // The level is stored per item name, so items sharing a name share a level.
        int currLv = Loading.ReadLevel(weapon.name);


        // Stats are computed twice, at the stored level and at currLv + 1. The max-level branch
        // below overwrites the next-level texts afterwards.
        switch (WeaponInterface.PayId)
        {
            case 0:
                WeaponData wd = WeaponData.CalculateWeaponsAttribute(weapon);
                attack0.text = wd.attack.ToString();
                hit0.text = wd.hit.ToString();
                crit0.text = wd.crit.ToString();

                WeaponData nwd = WeaponData.CalculateWeaponsAttribute(weapon, (currLv + 1));
                attack1.text = nwd.attack.ToString();
                hit1.text = nwd.hit.ToString();
                crit1.text = nwd.crit.ToString();
                break;
            case 1:
                // Hat, clothes and shoes reuse the hit and crit labels. The first shows hp, the
                // second shows hit, dodge or speed depending on PayId.
                HatData hat = HatData.CalculateHatAttribute(weapon);
                hit0.text = hat.hp.ToString();
                crit0.text = hat.hit.ToString();

                HatData nextHat = HatData.CalculateHatAttribute(weapon, 0, (currLv + 1));
                hit1.text = nextHat.hp.ToString();
                crit1.text = nextHat.hit.ToString();
                break;
            case 2:
                HatData clothes = HatData.CalculateHatAttribute(weapon);
                hit0.text = clothes.hp.ToString();
                crit0.text = clothes.dodge.ToString();

                HatData nextClothes = HatData.CalculateHatAttribute(weapon, 0, (currLv + 1));
                hit1.text = nextClothes.hp.ToString();
                crit1.text = nextClothes.dodge.ToString();
                break;
            case 3:
                HatData shoes = HatData.CalculateHatAttribute(weapon);
                hit0.text = shoes.hp.ToString();
                crit0.text = shoes.speed.ToString();

                HatData nextShoes = HatData.CalculateHatAttribute(weapon, 0, (currLv + 1));
                hit1.text = nextShoes.hp.ToString();
                crit1.text = nextShoes.speed.ToString();
                break;
            default:
                break;
        }
        // Level 20 is the cap. Both star rows are lit in full and both costs are set to "0". That
        // makes the stone comparison below check against zero.
        if (currLv >= 20)
        {
            attack1.text = "满级";
            hit1.text = "满级";
            crit1.text = "满级";
            needGoldNum.text = "0";
            needStoneNum.text = "0";
            maxlv1.SetActive(true);
            maxlv2.SetActive(true);
            BtnMaxlv.SetActive(false);
            for (int i = 0; i < AfterStar.Stars.Length; i++)
            {
                AfterStar.Stars[i].SetActive(true);
            }
            for (int i = 0; i < BeforeStar.Stars.Length; i++)
            {
                BeforeStar.Stars[i].SetActive(true);
            }
            weaponStone = PlayerPrefs.GetInt("WeaponStone");
            WeaponStone.text = weaponStone.ToString();
            if (weaponStone < int.Parse(needStoneNum.text))
            {
                WeaponStone.color = Color.red;
            }
            else
            {
                WeaponStone.color = Color.white;
            }
        }
        else
        {
            maxlv1.SetActive(false);
            maxlv2.SetActive(false);
            BtnMaxlv.SetActive(true);
            // Levels 5, 10 and 15 are promotion points. These need 3 books of the matching colour
            // plus c2money, c3money or c4money gold, and show the promotion button. Every other
            // level is a star-up paid in WeaponStone.
            switch (currLv)
            {
                case 5:
                case 10:
                case 15:
                    switch (currLv)
                    {
                        case 5:
                            needGoldNum.text = weapon.c2money.ToString();
                            needStoneNum.text = 3.ToString();
                            weaponStone = PlayerPrefs.GetInt("BlueBook");
                            needMaterialImage.sprite = needMaterialForJinjieSprite[0];
                            break;
                        case 10:
                            needGoldNum.text = weapon.c3money.ToString();
                            needStoneNum.text = 3.ToString();
                            weaponStone = PlayerPrefs.GetInt("PurpleBook");
                            needMaterialImage.sprite = needMaterialForJinjieSprite[1];
                            break;
                        case 15:
                            needGoldNum.text = weapon.c4money.ToString();
                            needStoneNum.text = 3.ToString();
                            weaponStone = PlayerPrefs.GetInt("YellowBook");
                            needMaterialImage.sprite = needMaterialForJinjieSprite[2];
                            break;
                    }
                    BtnJinjie.SetActive(true);
                    BtnShengxing.SetActive(false);
                    maxlv2.SetActive(true);
                    BtnMaxlv.SetActive(false);
                    break;
                default:
                    needMaterialImage.sprite = needMaterialForShengxingSprite;
                    weaponStone = PlayerPrefs.GetInt("WeaponStone");
                    // Star-up cost grows linearly with the current level. For example, with
                    // addmoney 100 at currLv 3 the gold cost is 100 + 3 × 100 = 400. With
                    // weaponstone 10 and addweaponstone 5, the stone cost is 10 + 15 = 25.
                    needGoldNum.text = (weapon.addmoney + currLv * weapon.addmoney).ToString();
                    needStoneNum.text = (weapon.weaponstone + currLv * weapon.addweaponstone).ToString();
                    BtnJinjie.SetActive(false);
                    BtnShengxing.SetActive(true);
                    break;
            }
            WeaponStone.text = weaponStone.ToString();
            // The count turns red when the held material is below the cost just written into
            // needStoneNum. That is the same test ButtLevel uses to allow the upgrade.
            if (weaponStone < int.Parse(needStoneNum.text))
            {
                WeaponStone.color = Color.red;
            }
            else
            {
                WeaponStone.color = Color.white;
            }

            // The border tiers lag one level behind for the before column. At currLv 5, before
            // uses |4| / 5 = 0 and after uses 5 / 5 = 1, so promotion shows the frame change. At
            // currLv 0, Mathf.Abs turns -1 into 1, giving tier 0 rather than a negative index.
            BeforeStar.BGColor.sprite = BorderBoxSprite[Mathf.Abs(currLv - 1) / 5];
            AfterStar.BGColor.sprite = BorderBoxSprite[currLv / 5];

            // Lights stars 0 through (currLv − 1) % 5. At currLv 7 that is 6 % 5 = 1, so two
            // stars. At currLv 0 it is -1 in C#, so no star is lit. At currLv 5 it is 4, so all
            // five show before the promotion.
            for (int i = 0; i < BeforeStar.Stars.Length; i++)
            {
                if (i <= (currLv - 1) % 5)
                {
                    BeforeStar.Stars[i].SetActive(true);
                }
                else
                {
                    BeforeStar.Stars[i].SetActive(false);
                }
            }
            // The after row lights stars 0 through currLv % 5. At currLv 7 that is three stars; at
            // currLv 5 it is one star on the new tier.
            for (int i = 0; i < AfterStar.Stars.Length; i++)
            {
                if (i <= currLv % 5)
                {
                    AfterStar.Stars[i].SetActive(true);
                }
                else
                {
                    AfterStar.Stars[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Upgrades by one level. type "jinjie" marks a promotion and any other value a star-up. It
    /// relies on weaponStone and needStoneNum as left by the last UpdateWeapon, so UpdateWeapon
    /// must have run since the level last changed. When material is short it only opens a shortage
    /// popup.
    /// </summary>
    public void ButtLevel(string type)
    {
        if (weaponStone >= int.Parse(needStoneNum.text))
        {
            int upgradeSz1;
            // Maps the item id into one of two code ranges per kind, passed to UseGold and
            // embedded in the remark. For example, weapon id 5 gives 10 + 4 = 14 and weapon id 20
            // gives 135 + 1 = 136.
            switch (WeaponInterface.PayId)
            {
                case 0:
                    upgradeSz1 = (weapon.id <= 18) ? (10 + weapon.id - 1) : (135 + weapon.id - 19);
                    break;
                case 1:
                    upgradeSz1 = (weapon.id <= 9) ? (105 + weapon.id - 1) : (160 + weapon.id - 1);
                    break;
                case 2:
                    upgradeSz1 = (weapon.id <= 24) ? (114 + weapon.id - 1 - 9) : (166 + weapon.id - 1 - 9);
                    break;
                default:
                    upgradeSz1 = (weapon.id <= 39) ? (123 + weapon.id - 1 - 18) : (147 + weapon.id - 1 - 18);
                    break;
            }
            // The remark string joins the fixed prefix 3, the code above, the level being bought,
            // 0, the character level and -9999 with underscores.
            string remark = "3_" + upgradeSz1 + "_" + (Loading.ReadLevel(weapon.name) + 1) + "_0_" + FigureInterface.AtmLevel + "_-9999";

            // Everything below runs only when UseGold returns true. Otherwise the level and
            // material stay unchanged.
            if (TopInterface.self.UseGold(int.Parse(needGoldNum.text), upgradeSz1, -9999, 3, remark))
            {
                // The level is reread rather than taken from the earlier UpdateWeapon, and the <
                // 20 check stops the cap from being passed.
                int wlv = Loading.ReadLevel(weapon.name);
                if (wlv < 20)
                {
                    ++wlv;
                    Loading.SaveLevel(weapon.name, wlv);
                    // Overall power is recomputed only when the upgraded item is the one currently
                    // equipped or selected for this character.
                    switch (WeaponInterface.PayId)
                    {
                        case 0:
                            if (WeaponInterface.isEquippedNum == WeaponInterface.select)
                            {
                                MainUI.self.SetBigPower();
                            }
                            break;
                        case 1:
                            if (PlayerPrefs.GetInt(WeaponInterface.atm.name + "HatID", -1) == WeaponInterface.self.selecth)
                            {
                                MainUI.self.SetBigPower();
                            }
                            break;
                        case 2:
                            if (PlayerPrefs.GetInt(WeaponInterface.atm.name + "ClothesID", -1) == WeaponInterface.self.selectc)
                            {
                                MainUI.self.SetBigPower();
                            }
                            break;
                        case 3:
                            if (PlayerPrefs.GetInt(WeaponInterface.atm.name + "ShoesID", -1) == WeaponInterface.self.selects)
                            {
                                MainUI.self.SetBigPower();
                            }
                            break;
                    }

                    if (type == "jinjie")
                    {
                        Jinjie.gameObject.SetActive(true);
                        // Delays the refresh by 1.5 s, presumably so it follows the promotion
                        // effect. UpdateWeapon also runs right away further down.
                        Invoke("UpdateWeapon", 1.5f);
                    }
                    else
                    {
                        // Each star-up spawns a fresh copy of the effect under L0. Its Image fades
                        // out over one second and the copy is then destroyed; OnEnable removes any
                        // copy still left.
                        Transform k = Instantiate(Shengji, Shengji.position, Quaternion.identity) as Transform;
                        k.SetParent(L0);
                        k.localPosition = Vector3.zero;
                        k.localScale = Vector3.one;
                        k.gameObject.SetActive(true);
                        k.FindChild("Image").GetComponent<Image>().DOFade(0, 1f).OnComplete(() =>
                        {
                            Destroy(k.gameObject);
                        });
                    }

                    // Must run before the UpdateWeapon call below, which reloads weaponStone from
                    // storage.
                    weaponStone -= int.Parse(needStoneNum.text);

                    if (type == "jinjie")
                    {
                        // wlv is already the new level, so 6, 11 and 16 are promotions from 5, 10
                        // and 15. The reduced count goes back to the same book key UpdateWeapon
                        // read at that level.
                        switch (wlv)
                        {
                            case 6:
                                PlayerPrefs.SetInt("BlueBook", weaponStone);
                                break;
                            case 11:
                                PlayerPrefs.SetInt("PurpleBook", weaponStone);
                                break;
                            case 16:
                                PlayerPrefs.SetInt("YellowBook", weaponStone);
                                break;
                        }
                    }
                    else
                    {
                        PlayerPrefs.SetInt("WeaponStone", weaponStone);
                    }
                    // Rereads all counts from PlayerPrefs, so the stored values above must be
                    // written first.
                    UpdateWeapon();
                    // Tutorial progress: play count 7 moves to 109. Play count 12 with the fixed
                    // character name opens teaching step 42 and moves to 130.
                    if (UnityEngine.PlayerPrefs.GetInt("PlayTimes") == 7)
                    {
                        UnityEngine.PlayerPrefs.SetInt("PlayTimes", 109);
                    }
                    if (UnityEngine.PlayerPrefs.GetInt("PlayTimes") == 12 && FigureInterface.CurrAtm.name == "迪迦")
                    {
                        Teach.num = 42;
                        UIManager.Self.Teach.SetActive(true);
                        UnityEngine.PlayerPrefs.SetInt("PlayTimes", 130);
                    }
                }
            }
        }
        else
        {
            if (type == "jinjie")
            {
                // Shows the book sprite for the promotion level in the shortage popup. At other
                // levels it keeps its previous sprite.
                switch (Loading.ReadLevel(weapon.name))
                {
                    case 5:
                        JinjieBook.sprite = needMaterialForJinjieSprite[0];
                        break;
                    case 10:
                        JinjieBook.sprite = needMaterialForJinjieSprite[1];
                        break;
                    case 15:
                        JinjieBook.sprite = needMaterialForJinjieSprite[2];
                        break;
                };
                Cailiaobuzu1.SetActive(true);
            }
            else
            {
                Cailiaobuzu.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Adds 999 to the stored WeaponStone count, then redraws so the cost colour and counts reflect
    /// it.
    /// </summary>
    public void BuyStone()
    {
        weaponStone = UnityEngine.PlayerPrefs.GetInt("WeaponStone");
        weaponStone += 999;
        UnityEngine.PlayerPrefs.SetInt("WeaponStone", weaponStone);
        WeaponStone.text = UnityEngine.PlayerPrefs.GetInt("WeaponStone", 0).ToString();
        UpdateWeapon();

    }
    public void UpdateWStone()
    {
        WeaponStone.text = UnityEngine.PlayerPrefs.GetInt("WeaponStone", 0).ToString();
    }
    /// <summary>
    /// Play count 8 opens teaching step 25 and advances the count to 9. The isUpdate flag and
    /// ShowWRedP refresh let the parent screens pick up level changes made here.
    /// </summary>
    public void Exit()
    {
        if (UnityEngine.PlayerPrefs.GetInt("PlayTimes") == 8)
        {
            Teach.num = 25;
            UIManager.Self.Teach.SetActive(true);
            UnityEngine.PlayerPrefs.SetInt("PlayTimes", 9);
        }
        WeaponInterface.isUpdate = true;
        FigureInterface.self.ShowWRedP();
        gameObject.SetActive(false);
    }
    public void BtnExitCailiao()
    {
        Cailiaobuzu.SetActive(false);
        Cailiaobuzu1.SetActive(false);
    }
    /// <summary>
    /// Closes this panel and the weapon screen and opens the normal screen on its elite selection,
    /// where the books can be gained.
    /// </summary>
    public void BtnGetJinjieBook()
    {
        Cailiaobuzu1.SetActive(false);
        gameObject.SetActive(false);
        MainUI.self.WeaponFace.SetActive(false);
        MainUI.self.NormalFace.SetActive(true);
        NormalInterface.self.SelectElite();
    }
    public void BtnGetCailiao()
    {
        Cailiaobuzu.SetActive(false);
        gameObject.SetActive(false);
        MainUI.self.WeaponFace.SetActive(false);
        MainUI.self.NormalFace.SetActive(true);
        int passPoint = UnityEngine.PlayerPrefs.GetInt("PassPoint");
        // The screen opens on the highest unlocked panel block by PassPoint. Above 30 it slides
        // panel 3 in, above 20 panel 2, above 10 panel 1; earlier panels are parked at x = -1280.
        // At 10 or below no panel is moved. SortPanel runs after the 0.5 s slide.
        if (passPoint > 30)
        {
            NormalInterface.self.Panels[0].transform.localPosition = new Vector3(-1280, 0, 0);
            NormalInterface.self.Panels[1].transform.localPosition = new Vector3(-1280, 0, 0);
            NormalInterface.self.Panels[2].transform.localPosition = new Vector3(-1280, 0, 0);
            NormalInterface.self.Panels[3].transform.DOLocalMoveX(0, 0.5f).OnComplete(() =>
            {
                NormalInterface.self.SortPanel();
            });
        }
        else if (passPoint > 20)
        {
            NormalInterface.self.Panels[0].transform.localPosition = new Vector3(-1280, 0, 0);
            NormalInterface.self.Panels[1].transform.localPosition = new Vector3(-1280, 0, 0);
            NormalInterface.self.Panels[2].transform.DOLocalMoveX(0, 0.5f).OnComplete(() =>
            {
                NormalInterface.self.SortPanel();
            });
        }
        else if (passPoint > 10)
        {
            NormalInterface.self.Panels[0].transform.localPosition = new Vector3(-1280, 0, 0);
            NormalInterface.self.Panels[1].transform.DOLocalMoveX(0, 0.5f).OnComplete(() =>
            {
                NormalInterface.self.SortPanel();
            });
        }
    }
    /// <summary>
    /// Logs the page jump, then, when Loading.isGenerl is false, spends 250 diamonds to raise the
    /// level. When isGenerl is true it opens the purchase popup for the weapon max-level pay point
    /// instead.
    /// </summary>
    public void MaxLv()
    {
        PageLog logPg = new PageLog();
        logPg.type = (int)PageType.小页面跳转大页面;
        logPg.OriPage = "武器升级界面";
        logPg.GoalPage = "一键满级";
        logPg.remark = " ";
        Logment.self.setPageGoto(logPg);
        if (!Loading.isGenerl)
        {
            UnityEngine.Debug.Log("武器满级");
            if (TopInterface.self.UseDiamond(250, 135, -9999, (int)ConsumType.All满级, "1_" + 135 + "_0_0_" + FigureInterface.AtmLevel + "_-9999"))
            {
                // Raises the level to the next multiple of five. Level 7 gives (6 / 5 + 1) × 5 =
                // 10. Level 5 gives (4 / 5 + 1) × 5 = 5, so it stays. Level 0 gives (1 / 5 + 1) ×
                // 5 = 5. Level 20 stays 20. EXP is reset to 0 alongside.
                Loading.SaveLevel(weapon.name, ((Mathf.Abs(Loading.ReadLevel(weapon.name) - 1) / 5) + 1) * 5);
                Loading.SaveEXP(weapon.name, 0);
                UpdateWeapon();
                switch (WeaponInterface.PayId)
                {
                    case 0:
                        if (WeaponInterface.isEquippedNum == WeaponInterface.select)
                        {
                            MainUI.self.SetBigPower();
                        }
                        if (WeaponInterface.self != null)
                        {
                            WeaponInterface.self.UpdateData();
                        }
                        break;
                    case 1:
                        if (PlayerPrefs.GetInt(WeaponInterface.atm.name + "HatID", -1) == WeaponInterface.self.selecth)
                        {
                            MainUI.self.SetBigPower();
                        }
                        if (WeaponInterface.self != null)
                        {
                            WeaponInterface.self.UpdateHat();
                        }
                        break;
                    case 2:
                        if (PlayerPrefs.GetInt(WeaponInterface.atm.name + "ClothesID", -1) == WeaponInterface.self.selectc)
                        {
                            MainUI.self.SetBigPower();
                        }
                        if (WeaponInterface.self != null)
                        {
                            WeaponInterface.self.UpdateClothes();
                        }
                        break;
                    case 3:
                        if (PlayerPrefs.GetInt(WeaponInterface.atm.name + "ShoesID", -1) == WeaponInterface.self.selects)
                        {
                            MainUI.self.SetBigPower();
                        }
                        if (WeaponInterface.self != null)
                        {
                            WeaponInterface.self.UpdateShoes();
                        }
                        break;
                }
                // Turning the panel off and on reruns OnEnable, which clears old effects and
                // reloads the item. The star-up effect is then spawned through the static self.
                if (MainUI.self.WeaponLvupface.activeSelf)
                {
                    MainUI.self.WeaponLvupface.SetActive(false);
                    MainUI.self.WeaponLvupface.SetActive(true);
                    Transform k = Instantiate(self.Shengji, self.Shengji.position, Quaternion.identity) as Transform;
                    k.SetParent(self.L0);
                    k.localPosition = Vector3.zero;
                    k.localScale = Vector3.one;
                    k.gameObject.SetActive(true);
                    k.FindChild("Image").GetComponent<Image>().DOFade(0, 1f).OnComplete(() =>
                    {
                        Destroy(k.gameObject);
                    });
                }
                return;
            }
            return;
        }
        PopWindow.PayPoint = (int)ConsumPath.武器满级;
        UIManager.Self.PopWindow.SetActive(true);
    }
}
