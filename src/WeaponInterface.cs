/*
 * Drives the equipment screen for the character chosen by PlayerPrefs "PlayAtmId". Each character
 * has six weapons plus three hats, three clothes and three shoes, and each item can be bought,
 * equipped, levelled up or filled to the top of its tier in one tap. OnEnable loads the character
 * into the static atm, opens the weapon tab, and may start a tutorial step, a gift or VIP pop-up,
 * or a random recommendation. The tab buttons set PayId, which sends LevelUp, MaxLv, Buy, Equip
 * and the per-frame refresh to the right item type. Purchases spend currency through TopInterface
 * and record ownership with Loading.SaveIsBuy, while equip choices and tutorial progress live in
 * PlayerPrefs. Redraws after a change are deferred: code sets the static isUpdate flag and Update
 * consumes it on the next frame.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A live instance is published through the static self in OnEnable. Most state that other code can
/// reach (atm, select, isEquippedNum, PayId, isUpdate) is static, so it keeps its value while the
/// panel is disabled.
/// </summary>
public class WeaponInterface : MonoBehaviour
{
    /// <summary>
    /// Indexed by atm.id - 1. Each entry's Weapon array holds the display models for the six weapon
    /// slots, and UpdateWeaponShow toggles them.
    /// </summary>
    public WeaponShow[] WS;
    
    /// <summary>
    /// Weapon name sprites are laid out six per character, so the name for character id c and slot
    /// s sits at (c - 1) * 6 + s.
    /// </summary>
    public Sprite[] WeaponsNameImg;
    public Image WeaponsName;
    public Image[] WeaponsImage;//角色武器
    public Image[] HatImage;
    public Image[] ClothesImage;
    public Image[] ShoesImage;
    public Image WeaponShowImage;
    public Sprite[] WeaponsSprite;//角色武器
    /// <summary>
    /// Hat, clothes and shoes sprites use three entries per character. For example, character 2's
    /// third hat is HatSprite[3 + 2] = HatSprite[5].
    /// </summary>
    public Sprite[] HatSprite;
    public Sprite[] ClothesSprite;
    public Sprite[] ShoesSprite;
    public Text LV;
    public Text WAttack;
    public Text WHit;
    public Text WCrit;
    public GameObject ButtBuy;
    public GameObject ButtLevelUp;
    public GameObject ButtEquip;
    public GameObject Equipped;
    public Sprite GoldImg;
    public Sprite DiamondImg;
    /// <summary>
    /// Written by UpdateData and read later by SetRecommend's attack comparison, so it holds the
    /// level of the last weapon drawn in the detail pane.
    /// </summary>
    int WeaponLevel;//当前武器等级
    /// <summary>
    /// Slot of the weapon equipped on the current character. OnEnable reloads it from PlayerPrefs
    /// atm.name + "EquippedID" and EquipWeapon rewrites it. It also indexes BeEquiped, so it must
    /// stay within that array's range.
    /// </summary>
    public static int isEquippedNum;
    public Transform Attribute;//武器栏位置离中心距离

    /// <summary>
    /// Set to this in OnEnable. MaxLv and BuyGift check it for null before refreshing through it.
    /// </summary>
    public static WeaponInterface self;
    /// <summary>
    /// Starts as a blank ATMData and is replaced in OnEnable from Loading.atm. Every array lookup
    /// here uses atm.id - 1, so ids are expected to start at 1.
    /// </summary>
    public static ATMData atm = new ATMData();//玩家当前使用奥特曼
    /// <summary>
    /// The equipment item picked by LevelUp or MaxLv for the open tab. LevelUp assigns it before
    /// activating the level-up face.
    /// </summary>
    public static HatData weapon = new HatData();
    /// <summary>
    /// Counts automatic VIP pop-ups. It is reset only in Awake, and OnEnable shows the VIP face
    /// only while it is below 2, so one instance pops it at most twice.
    /// </summary>
    int vipCount;

    [Header("购买选择列表")]
    public GameObject[] BtnBuy;
    [Header("spotSdk购买按钮")]
    public GameObject BtnFree;
    public Text WPower;

    public GameObject BtnUUC;
    public GameObject btnuuc1;
    public GameObject BtnDianxin;
    public GameObject btndianxin1;
    public GameObject[] BtnMaxLv;

    [Header("特殊礼包")]
    public static bool isSpecialGiftBox = false;
    /// <summary>
    /// Awake assigns the same list object as Loading.weaponGift, so removing the head entry here
    /// also shortens that shared list.
    /// </summary>
    public List<SpecialGiftBoxData> weaponBox;
    /// <summary>
    /// Counts successful rolls for the head gift box. When it reaches that entry's times, the entry
    /// is removed and the count restarts at 0.
    /// </summary>
    public int GiftCount;

    /// <summary>
    /// Dirty flag. Setting it asks Update to redraw the tab chosen by PayId on the next frame, and
    /// Update then clears it.
    /// </summary>
    public static bool isUpdate = false;

    public Transform[] ATM;
    /// <summary>
    /// Selected weapon slot, 0 to 5. SelectW writes it, and UpdateData, BuyWeapon, EquipWeapon and
    /// the recommendation comparison read it.
    /// </summary>
    public static int select;
    public Transform[] weapons;
    public GameObject[] BeSelect;
    public WeaponsStar[] weaponStar;
    /// <summary>
    /// Tier background sprites. UpdateStarShow picks one of the four entries for levels up to 5,
    /// 10, 15 and 20.
    /// </summary>
    public Sprite[] BGColor;
    bool isWBuy;
    public Image Need;
    public Image NeedLv;
    public GameObject[] beSelectEquipmentStar;
    public Text AtmPowerText;
    /// <summary>
    /// Copied from FigureInterface.AtmPower right after FigureInterface.self.Calcuiate runs, so the
    /// displayed total includes the latest stats.
    /// </summary>
    public int AtmPower;
    /// <summary>
    /// Result of WeaponData.CalculateWeaponsAttribute for the selected weapon. Its attack, hit and
    /// crit fill the stat labels and the power figure.
    /// </summary>
    WeaponData weaponStats;
    public GameObject[] weaponsjiage;
    public GameObject[] BeEquiped;
    public GameObject[] MoneyShow;
    public GameObject[] Diamond;
    /// <summary>
    /// Required-level badges. RedLv is used when the character's level is below the requirement and
    /// BlueLv when it is met; SetNeedLVImage decides which index goes with which requirement.
    /// </summary>
    public Sprite[] RedLv;
    public Sprite[] BlueLv;
    public Sprite RedNeed;
    public Sprite BlueNeed;
    public GameObject RecommendW;
    /// <summary>
    /// Recommendation models. Entries 0 to 4 serve slot 2 (index atm.id - 1), and entries from 5 on
    /// serve slot 5 (index atm.id + 4).
    /// </summary>
    public GameObject[] WeaponsModels;
    public Text attack;
    public Text hit;
    public Text crit;
    public Text addAttack;
    public Text addHit;
    public Text addCrit;
    public Image WNeedLv;

    private void Awake()
    {
        // Takes the shared gift queue by reference, so entries consumed in OnEnable stay consumed
        // across later enables.
        weaponBox = Loading.weaponGift;
        vipCount = 0;
        // Only the purchase button for the active channel is shown. With channelId 2, BtnBuy[2] is
        // active and all others are hidden.
        for (int i = 0; i < BtnBuy.Length; i++)
        {
            if (i == Loading.channelId)
            {
                BtnBuy[i].SetActive(true);
            }
            else
            {
                BtnBuy[i].SetActive(false);
            }
        }
        // Whether the purchase-shortcut buttons appear depends on AutoOpenWindow and UUC; see
        // setbuybtn.
        setbuybtn();
        // The UUC flag picks which of the two button pairs is visible. Each branch shows one pair
        // and hides the other.
        if (Loading.UUC)
        {
            BtnUUC.SetActive(true);
            btnuuc1.SetActive(true);
            btndianxin1.SetActive(false);
            BtnDianxin.SetActive(false);

        }
        else
        {
            BtnUUC.SetActive(false);
            BtnDianxin.SetActive(true);
            btnuuc1.SetActive(false);
            btndianxin1.SetActive(true);


        }

    }
    private void OnEnable()
    {
        // self is published first so that other screens can reach this panel during the calls
        // below.
        self = this;
        // The character index comes from PlayerPrefs. An unset key reads 0, which selects the
        // first entry of Loading.atm.
        atm = Loading.atm[PlayerPrefs.GetInt("PlayAtmId")];

        // Opening the weapon tab sets PayId to 0 and selects isEquippedNum. At this point that
        // field still holds the previous enable's value; the stored equip id is read a few lines
        // below and selected again.
        BtnSelectPanel(0);
        // Character models are indexed from 0, while character ids start at 1.
        UpdateAtm(atm.id-1);
        UpdateWeapon();
        isEquippedNum = PlayerPrefs.GetInt(atm.name + "EquippedID");

        // Clears every equipped marker, then lights only the one for the stored slot.
        for (int i = 0; i < BeEquiped.Length; i++)
        {
            BeEquiped[i].SetActive(false);
        }
        BeEquiped[isEquippedNum].SetActive(true);
        SelectW(isEquippedNum);

        // Tints each weapon's star frame according to its saved level.
        for (int i = 0; i < atm.weapon.Length; i++)
        {
            UpdateStarShow(Loading.ReadLevel(atm.weapon[i].name), weaponStar[i].BGColor);
        }

        // Tutorial hook keyed on the PlayTimes counter. On play 7, for the character whose name
        // matches, step 20 points at weapon 1. If that weapon is already equipped, the tutorial
        // jumps to step 22 with its dialogue turned off.
        if (PlayerPrefs.GetInt("PlayTimes") == 7 && FigureInterface.CurrAtm.name == "迪迦")
        {
            if (PlayerPrefs.GetInt(atm.name + "EquippedID") != 1)
            {
                Teach.num = 20;
            }
            else
            {
                Teach.num = 22;
                Teach.self.Step[Teach.num].HaveDia = false;
            }
            UIManager.Self.Teach.SetActive(true);
        }

        else if (PlayerPrefs.GetInt("PlayTimes") == 10)
        {
            // PlayTimes 10, 11 and 12 start steps 28, 40 and 33. Equip later moves PlayTimes to
            // 110 or 120, which stops the steps for 10 and 11 from reopening.
            Teach.num = 28;
            UIManager.Self.Teach.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("PlayTimes") == 11)
        {
            Teach.num = 40;
            UIManager.Self.Teach.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("PlayTimes") == 12)
        {
            Teach.num = 33;
            UIManager.Self.Teach.SetActive(true);
        }
        else
        {
            // The VIP face pops only outside these tutorial plays, for non-VIP players from play 9
            // on, when auto pop-ups and the banner flag are on. Random.Range(0, 100) returns 0 to
            // 99, so "> 50" passes 49 times in 100.
            if (!isSpecialGiftBox && PlayerPrefs.GetString("isVip") != "true" && AldeniaManager.weaponbananer &&
                !UIManager.Self.Teach.activeSelf && PlayerPrefs.GetInt("PlayTimes") >= 9 && Loading.AutoOpenWindow &&
                Random.Range(0, 100) > 50&&vipCount<2)
            {
                UIManager.Self.VIPFace.SetActive(true);
                vipCount++;
            }

            // Only the head entry of the gift queue is considered, and only once the player has
            // passed at least one point and auto pop-ups are on.
            if (weaponBox.Count > 0 && Loading.AutoOpenWindow &&PlayerPrefs.GetInt("PassPoint")>=1)
            {
                // The probability is a percent. With probability 30, rolls 0 to 29 pass, which is
                // 30 times in 100.
                if (Random.Range(0, 100) < weaponBox[0].probability)
                {
                    // Each gift type opens its panel only if its PlayerPrefs purchase flag is not
                    // "true". If the flag is set, times becomes 0, so the entry is dropped just
                    // below.
                    switch (weaponBox[0].giftId)
                    {
                        case (int)GiftBoxType.FirstGift:
                            if (PlayerPrefs.GetString("isShouchong") != "true")
                            {
                                UIManager.Self.FBPanel.SetActive(true);
                            }
                            else
                            {
                                weaponBox[0].times = 0;
                            }

                            break;
                        case (int)GiftBoxType.CamparitGitf:
                            if (PlayerPrefs.GetString("BargainGift") != "true")
                            {
                                UIManager.Self.BarGiftPanel.SetActive(true);
                            }
                            else
                            {
                                weaponBox[0].times = 0;
                            }

                            break;
                        case (int)GiftBoxType.VipGift:
                            if (PlayerPrefs.GetString("isVip") != "true")
                            {
                                UIManager.Self.VIPFace.SetActive(true);
                            }
                            else
                            {
                                weaponBox[0].times = 0;
                            }

                            break;
                    }
                    // Counts shows of the head entry. With times 3, the third successful roll
                    // removes it and the next entry becomes the head. With times 0, the first roll
                    // removes it, because 1 >= 0.
                    GiftCount++;
                    if (GiftCount >= weaponBox[0].times)
                    {
                        GiftCount = 0;
                        weaponBox.Remove(weaponBox[0]);
                    }
                }
            }
            else
            {
                // Reached when the queue is empty or the gate above fails.
                isSpecialGiftBox = false;
            }
        }

        // A recommendation opens only if no tutorial, VIP, first-purchase or bargain panel came up
        // in this call, and never on tutorial plays 7, 10 or 12.
        if (AldeniaManager.weaponbananer
            && !UIManager.Self.Teach.activeSelf && !UIManager.Self.VIPFace.activeSelf && Loading.AutoOpenWindow             
            && PlayerPrefs.GetInt("PlayTimes") != 7 && PlayerPrefs.GetInt("PlayTimes") != 10
            && PlayerPrefs.GetInt("PlayTimes") != 12 && !UIManager.Self.FBPanel.activeSelf && !UIManager.Self.BarGiftPanel.activeSelf)
        {
            SetRecommend();
        }
    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// Shows only the character model at index num; num must be below ATM.Length.
    /// </summary>
    private void UpdateAtm(int num)
    {
        for (int i = 0; i < ATM.Length; i++)
        {
            ATM[i].gameObject.SetActive(false);
        }
        ATM[num].gameObject.SetActive(true);
    }
    /// <summary>
    /// Shows model num of the current character's weapon models and hides the rest. The loop is
    /// fixed at six, so each WS entry needs at least six Weapon objects.
    /// </summary>
    private void UpdateWeaponShow(int num)
    {
        for (int i = 0; i < 6; i++)
        {
            if (i == num)
            {
                WS[atm.id - 1].Weapon[num].SetActive(true);
            }
            else
            {
                WS[atm.id - 1].Weapon[i].SetActive(false);
            }
        }
        
    }

    /// <summary>
    /// Handles a tap on a weapon slot. It stores the slot in the static select, then redraws the
    /// details, the 3D model and the selection frame in that order, because UpdateData and
    /// UpdateWeaponShow both read select.
    /// </summary>
    public void SelectW(int num)
    {
        // On tutorial play 7, tapping weapon 1 for the matching character while it is not yet
        // equipped advances to step 21.
        if (PlayerPrefs.GetInt("PlayTimes") == 7 && num == 1 && FigureInterface.CurrAtm.name == "迪迦" && PlayerPrefs.GetInt(atm.name + "EquippedID") != 1)
        {
            Teach.num = 21;
            UIManager.Self.Teach.SetActive(true);
        }

        select = num;
        UpdateData();
        UpdateWeaponShow(num);
        for (int i = 0; i < weaponStar.Length; i++)
        {
            weaponStar[i].beSelect.gameObject.SetActive(false);

        }
        weaponStar[num].beSelect.gameObject.SetActive(true);
    }

    /// <summary>
    /// Fills the slot icons for the current character. Weapons use six sprites per character and
    /// the other types use three, so character 3's weapon slot 4 uses WeaponsSprite[2 * 6 + 4] =
    /// [16].
    /// </summary>
    private void UpdateWeapon()
    {
        for (int i = 0; i < WeaponsImage.Length; i++)
        {
            WeaponsImage[i].sprite = WeaponsSprite[(atm.id-1)*6+i];
            WeaponsImage[i].SetNativeSize();
        }
        for (int i = 0; i < HatImage.Length; i++)
        {
            HatImage[i].sprite = HatSprite[(atm.id - 1) * 3 + i];
            HatImage[i].SetNativeSize();
        }
        for (int i = 0; i < ClothesImage.Length; i++)
        {
            ClothesImage[i].sprite = ClothesSprite[(atm.id - 1) * 3 + i];
            ClothesImage[i].SetNativeSize();

        }
        for (int i = 0; i < ShoesImage.Length; i++)
        {
            ShoesImage[i].sprite = ShoesSprite[(atm.id - 1) * 3 + i];
            ShoesImage[i].SetNativeSize();
        }
        

    }

    /// <summary>
    /// Maps a level to a tier background. Levels of 5 or less use BGColor[0], 6 to 10 use [1], 11
    /// to 15 use [2] and 16 to 20 use [3]. Levels above 20 leave the sprite unchanged.
    /// </summary>
    public void UpdateStarShow(int level,Image image)
    {
        if (level <= 5)
        {
            image.sprite = BGColor[0];
        }
        else if(level<=10)
        {
            image.sprite = BGColor[1];

        }
        else if(level <= 15)
        {
            image.sprite = BGColor[2];

        }
        else if (level <= 20)
        {
            image.sprite = BGColor[3];

        }
    }

    /// <summary>
    /// Redraws the weapon detail pane for select and caches WeaponLevel for SetRecommend. Order:
    /// level and art, tier-boundary button, stars, level requirement, stats and power, character
    /// total, then the buy, equip and level-up state.
    /// </summary>
    public void UpdateData()
    {
        WeaponLevel = Loading.ReadLevel(atm.weapon[select].name);
        WeaponsName.sprite = WeaponsNameImg[(atm.id - 1) * 6 + select];
        WeaponShowImage.sprite = WeaponsSprite[(atm.id - 1) * 6 + select];

        // At levels 5, 10 and 15 a weapon sits at the top of a tier, so BtnMaxLv[1] replaces the
        // one-tap fill button BtnMaxLv[0].
        if (WeaponLevel == 5 || WeaponLevel == 10 || WeaponLevel == 15)
        {
            BtnMaxLv[0].SetActive(false);
            BtnMaxLv[1].SetActive(true);

        }
        else
        {
            BtnMaxLv[0].SetActive(true);
            BtnMaxLv[1].SetActive(false);

        }

        // (level - 1) % 5 is the index of the last lit star in the current tier. Level 7 gives 1,
        // lighting two stars. Level 10 gives 4, lighting all five. Level 0 gives -1 in C#,
        // lighting none.
        for (int i = 0; i < 5; i++)
        {
            if (i <= (WeaponLevel - 1) % 5)
            {
                beSelectEquipmentStar[i].SetActive(true);
            }
            else
            {
                beSelectEquipmentStar[i].SetActive(false);
            }
        }
        // The badge colour compares the character's level with the weapon's required level.
        SetNeedLVImage(atm.weapon[select].level,Need,NeedLv);

        weaponStats = WeaponData.CalculateWeaponsAttribute(atm.weapon[select]);
        WAttack.text = weaponStats.attack.ToString();
        WHit.text = weaponStats.hit.ToString();
        WCrit.text = weaponStats.crit.ToString();
        // Weapon power = attack * 10 + 500 * (hit + crit). For attack 120, hit 2 and crit 3 that
        // is 1200 + 2500 = 3700. SetNum2Image then renders the text as digit images.
        WPower.text = (weaponStats.attack*10+500*(weaponStats.hit+weaponStats.crit)).ToString();
        WPower.GetComponent<NumberToImage>().SetNum2Image();

        // Recalculates the character's totals so that FigureInterface.AtmPower, read next,
        // includes this weapon's stats.
        FigureInterface.self.Calcuiate(null);

        AtmPower = (int)FigureInterface.AtmPower;
        AtmPowerText.text = AtmPower.ToString();
        AtmPowerText.GetComponent<NumberToImage>().SetNum2Image();

        isWBuy = Loading.ReadisBuy(atm.weapon[select].name);
        // Not owned: shows only this slot's price and hides the equip and level-up buttons.
        if (!isWBuy)
        {
            for (int i = 0; i < MoneyShow.Length; i++)
            {
                MoneyShow[i].SetActive(false);
            }
            MoneyShow[select].SetActive(true);
            ButtBuy.SetActive(true);
            ButtEquip.SetActive(false);
            Equipped.SetActive(false);
            ButtLevelUp.SetActive(false);
            // Character 1's slot 1 is offered through BtnFree instead of the channel buy button
            // and price.
            if (atm.id == 1 && select == 1)
            {
                BtnFree.SetActive(true);
                BtnBuy[Loading.channelId].SetActive(false);
                MoneyShow[select].SetActive(false);
            }
            else
            {
                BtnFree.SetActive(false);
                BtnBuy[Loading.channelId].SetActive(true);
                MoneyShow[select].SetActive(true);

            }

            for (int i = 0; i < weaponsjiage.Length; i++)
            {
                weaponsjiage[i].SetActive(false);
            }
            // The weaponsjiage overlay, one per character, appears only for slot 5.
            if (select == 5)
            {
                weaponsjiage[atm.id-1].SetActive(true);
            }
        }
        else
        {
            ButtBuy.SetActive(false);
            // Owned: the level-up button is hidden at level 20, the top of the fourth tier. At 5,
            // 10 and 15 the button uses the Jinjie sprite; otherwise it uses Shengxing.
            if (Loading.ReadLevel(atm.weapon[select].name) >= 20)
            {
                ButtLevelUp.SetActive(false);
            }
            else
            {
                if (Loading.ReadLevel(atm.weapon[select].name) == 5 ||
                    Loading.ReadLevel(atm.weapon[select].name) == 10 ||
                    Loading.ReadLevel(atm.weapon[select].name) == 15)
                {
                    BtnLvUpImg.sprite = Jinjie;

                }
                else
                {
                    BtnLvUpImg.sprite = Shengxing;
                }
                ButtLevelUp.SetActive(true);
            }
            
            // Equip and Equipped are mutually exclusive, chosen by whether this slot is the stored
            // equipped one.
            if (isEquippedNum != select)
            {
                ButtEquip.SetActive(true);
                Equipped.SetActive(false);
            }
            else
            {
                ButtEquip.SetActive(false);
                Equipped.SetActive(true);
            }
        }


    }

    /// <summary>
    /// Lighter button refresh for the selected weapon that reads the equip id straight from
    /// PlayerPrefs. Once this character's gift is recorded as bought, it hides the gift bag and the
    /// personal gift button. It ends by setting isUpdate, so Update runs the full redraw next
    /// frame.
    /// </summary>
    public void UpdateBtn()
    {
        if (Loading.ReadisBuy(atm.weapon[select].name))
        {
            ButtBuy.SetActive(false); 
            if (PlayerPrefs.GetInt(atm.name + "EquippedID") == select)
            {
                ButtEquip.SetActive(false);
            }
            else
            {
                ButtEquip.SetActive(true);
            }

            if (Loading.ReadLevel(atm.weapon[select].name) >= 20)
            {
                ButtLevelUp.SetActive(false);
            }
            else
            {
                ButtLevelUp.SetActive(true);
            }
        }
        else
        {
            ButtBuy.SetActive(true);
        }

        if (Loading.ReadLevel(atm.weapon[select].name) >= 20)
        {
            ButtLevelUp.SetActive(false);
        }

        if (PlayerPrefs.GetInt("个人礼包" + atm.id) == 1)
        {
            GiftBag[atm.id - 1].SetActive(false);
            BtnPersonalGift.gameObject.SetActive(false);
        }
        isUpdate = true;

    }

    /// <summary>
    /// Buys the selected weapon. Slots 1 to 4 each have fixed handling, and any other slot is
    /// matched by weapon name. In every paid path the currency call comes first, and a false result
    /// returns before anything changes, so ownership is saved only after the spend succeeds.
    /// </summary>
    public void BuyWeapon()
    {
      

        // Slot 3 costs 300 diamonds. The second argument steps by 6 per character in two runs: ids
        // 1 to 3 start at 13, ids from 4 start at 138. Character 2 gives 19 and character 5 gives
        // 144.
        if (select == 3)
        {
            int GetTimes = 0;
            if (atm.id <= 3)
            {
                GetTimes = 13 + 6 * (atm.id - 1);
            }
            else
            {
                GetTimes = 138 + 6 * (atm.id - 4);
            }
            if (!TopInterface.self.UseDiamond(300, GetTimes, -9999, 3,
                    "1_" + GetTimes + "_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                return;
            // The buttons switch at once; isUpdate makes Update redraw the rest on the next frame.
            ButtBuy.SetActive(false);
            ButtEquip.SetActive(true);
            ButtLevelUp.SetActive(true);
            Loading.SaveIsBuy(atm.weapon[select].name, true);
            // Reward window entry for this weapon: slot + 5 * (id - 1) + 49. Slot 3 of character 2
            // opens entry 57.
            GetWindow.select = 3 + 5 * (atm.id - 1) + 49;
            UIManager.Self.GetWindow.SetActive(true);
            isUpdate = true;
            return;
        }

        // Works like slot 3 but costs 400 diamonds, with bases 14 and 138's neighbour 139.
        if (select == 4)
        {
            int GetTimes = 0;
            if (atm.id <= 3)
            {
                GetTimes = 14 + 6 * (atm.id - 1);
            }
            else
            {
                GetTimes = 139 + 6 * (atm.id - 4);
            }
            if (!TopInterface.self.UseDiamond(400, GetTimes, -9999, 3,
                    "1_" + GetTimes + "_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                return;
            ButtBuy.SetActive(false);
            ButtEquip.SetActive(true);
            ButtLevelUp.SetActive(true);
            Loading.SaveIsBuy(atm.weapon[select].name, true);
            GetWindow.select = 4 + 5 * (atm.id - 1) + 49;
            UIManager.Self.GetWindow.SetActive(true);
            isUpdate = true;
            return;
        }





        // Slot 1 is paid in gold at the weapon's own money price, with bases 11 and 136. Nothing
        // changes when UseGold returns false.
        if (select == 1)
        {
            int GetTimes = 0;
            if (atm.id <= 3)
            {
                GetTimes = 11 + 6 * (atm.id - 1);
            }
            else
            {
                GetTimes = 136 + 6 * (atm.id - 4);
            }
            if (TopInterface.self.UseGold(atm.weapon[select].money, GetTimes, -9999, 3,
                    "3_" + GetTimes + "_" + 0 + "_0_" + FigureInterface.AtmLevel + "_-9999")){
                ButtBuy.SetActive(false);
                ButtEquip.SetActive(true);
                ButtLevelUp.SetActive(true);
                Loading.SaveIsBuy(atm.weapon[select].name, true);
                GetWindow.select = 1 + 5 * (atm.id - 1) + 49;
                UIManager.Self.GetWindow.SetActive(true);
                isUpdate = true;

            }

            return;
        }
        else if (select == 2)
        {
            // Slot 2 costs 400 diamonds, with bases 12 and 137.
            int GetTimes = 0;
            if (atm.id <= 3)
            {
                GetTimes = 12 + 6 * (atm.id - 1);
            }
            else
            {
                GetTimes = 137 + 6 * (atm.id - 4);
            }
            if (!TopInterface.self.UseDiamond(400, GetTimes, -9999, 3,
                    "1_" + 0 + "_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                return;
            ButtBuy.SetActive(false);
            ButtEquip.SetActive(true);
            ButtLevelUp.SetActive(true);
            Loading.SaveIsBuy(atm.weapon[select].name, true);
            GetWindow.select = 2 + 5 * (atm.id - 1) + 49;
            UIManager.Self.GetWindow.SetActive(true);
            isUpdate = true;
            return;
        }

        //购买荣耀装备
        switch (atm.weapon[select].name)
        {
            case "荣耀宽刃":
                if (!Loading.isGenerl)
                {
                    Debug.Log("荣耀宽刃");
                    if (!TopInterface.self.UseDiamond(500, 15, -9999, 3,
                        "1_15_0_0_" + FigureInterface.AtmLevel + "_-9999")) return;
                    ButtBuy.SetActive(false);
                    ButtEquip.SetActive(true);
                    ButtLevelUp.SetActive(true);
                    Loading.SaveIsBuy(atm.weapon[select].name, true);
                    GetWindow.select = 54;
                    UIManager.Self.GetWindow.SetActive(true);
                    MainUI.self.UpdateAtmlibaoBtn();
                    isUpdate = true;
                }
                else
                {
                    PopWindow.Instance.SetPayPoint(30, string.Empty);
                }
                break;

            case "荣耀手环":
                if (!Loading.isGenerl)
                {
                    Debug.Log("容颜手环");
                    if (!TopInterface.self.UseDiamond(500, 21, -9999, 3, "1_21_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                        return;
                    ButtBuy.SetActive(false);
                    ButtEquip.SetActive(true);
                    ButtLevelUp.SetActive(true);
                    Loading.SaveIsBuy(atm.weapon[select].name, true);
                    GetWindow.select = 59;
                    UIManager.Self.GetWindow.SetActive(true);
                    MainUI.self.UpdateAtmlibaoBtn();
                    isUpdate = true;
                }
                else
                {
                    // This name opens pay point 14 by setting PopWindow.PayPoint and activating
                    // the window, whereas the other names call SetPayPoint.
                    PopWindow.PayPoint = 14;
                    UIManager.Self.PopWindow.SetActive(true);
                }
              
                break;

            case "荣耀双刃":
                if (!Loading.isGenerl)
                {
                    Debug.Log("荣耀双刃");
                    if (!TopInterface.self.UseDiamond(600, 27, -9999, 3,
                        "1_27_0_0_" + FigureInterface.AtmLevel + "_-9999")) return;
                    ButtBuy.SetActive(false);
                    ButtEquip.SetActive(true);
                    ButtLevelUp.SetActive(true);
                    Loading.SaveIsBuy(atm.weapon[select].name, true);
                    GetWindow.select = 64;
                    UIManager.Self.GetWindow.SetActive(true);
                    MainUI.self.UpdateAtmlibaoBtn();
                    isUpdate = true;
                }
                else
                {
                    PopWindow.Instance.SetPayPoint(31, string.Empty);
                }
                
                break;

            case "荣耀长枪":
                if (!Loading.isGenerl)
                {
                    Debug.Log("荣耀长枪");
                    if (!TopInterface.self.UseDiamond(700, 140, -9999, 3,
                        "1_140_0_0_" + FigureInterface.AtmLevel + "_-9999")) return;
                    ButtBuy.SetActive(false);
                    ButtEquip.SetActive(true);
                    ButtLevelUp.SetActive(true);
                    Loading.SaveIsBuy(atm.weapon[select].name, true);
                    GetWindow.select = 69;
                    UIManager.Self.GetWindow.SetActive(true);
                    MainUI.self.UpdateAtmlibaoBtn();
                    isUpdate = true;
                }
                else
                {
                    PopWindow.Instance.SetPayPoint(32, string.Empty);
                }
                break;

            case "荣耀双爪":
                if (!Loading.isGenerl)
                {
                    Debug.Log("荣耀双爪");
                    if (!TopInterface.self.UseDiamond(800, 146, -9999, 3, "1_146_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                        return;
                    ButtBuy.SetActive(false);
                    ButtEquip.SetActive(true);
                    ButtLevelUp.SetActive(true);
                    Loading.SaveIsBuy(atm.weapon[select].name, true);
                    GetWindow.select = 74;
                    UIManager.Self.GetWindow.SetActive(true);
                    MainUI.self.UpdateAtmlibaoBtn();
                    isUpdate = true;
                }
                else
                {
                    PopWindow.Instance.SetPayPoint(33,string.Empty);
                }
                break;

            default:
                Debug.Log("武器匹配错误！");
                break;
        }

        

    }

    /// <summary>
    /// Equips the selected weapon after two checks, each of which shows a tip and returns. The
    /// character must be owned, and its level must reach the weapon's requirement.
    /// </summary>
    public void EquipWeapon()
    {
        if (!Loading.ReadisBuy(atm.name))
        {
            PopWindow.Tips = "武器专属角色未购买，请先购买人物！";
            PopWindow.PayPoint = -1;
            UIManager.Self.PopWindow.SetActive(true);
            return;
        }

        if (Loading.ReadLevel(atm.name) < atm.weapon[select].level)
        {
            PopWindow.Tips = "人物等级不够，请先升级人物等级！";
            PopWindow.PayPoint = -1;
            UIManager.Self.PopWindow.SetActive(true);
            return;
        }

        // On tutorial play 7 with the matching character, moves to step 22. The isPass22 flag
        // makes the stone and gold grant happen only once.
        if (PlayerPrefs.GetInt("PlayTimes") == 7 && FigureInterface.CurrAtm.name == "迪迦")
        {
            Teach.num = 22;
            UIManager.Self.Teach.SetActive(true);

            if (PlayerPrefs.GetInt("isPass22")==0)
            {
                UIManager.Self.WeaponStone.SetActive(true);
                PlayerPrefs.SetInt("WeaponStone" , PlayerPrefs.GetInt("WeaponStone")+5);
                PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 2000);
                PlayerPrefs.SetInt("isPass22",1);
            }
            
        }

        ButtEquip.SetActive(false);
        Equipped.SetActive(true);
        isEquippedNum = select;
        // Saves the choice per character name, under the same key that OnEnable and UpdateBtn
        // read.
        PlayerPrefs.SetInt(atm.name + "EquippedID", isEquippedNum);

        for (int i = 0; i < BeEquiped.Length; i++)
        {
            BeEquiped[i].SetActive(false);
        }
        BeEquiped[select].SetActive(true);
        // Equipping changes the character's total, so the main-screen power is refreshed.
        MainUI.self.SetBigPower();
        isUpdate = true;
    }

    /// <summary>
    /// Logs the tap, then stores the item for the open tab in the static weapon before activating
    /// the level-up face. PayId 0 to 3 picks the weapon, hat, clothes or shoes at that tab's
    /// selection index.
    /// </summary>
    public void LevelUp()
    {
        PageLog p = new PageLog();
        p.type = (int) Logment.logType.logTypeClick;
        p.OriPage = "武器界面";
        p.GoalPage = "升级武器";
        p.remark = " ";
        Logment.self.setPageGoto(p);

        switch (PayId)
        {
            case 0:
                weapon = atm.weapon[select];
                break;
            case 1:
                weapon = atm.hat[selecth];
                break;
            case 2:
                weapon = atm.clothes[selectc];
                break;
            case 3:
                weapon = atm.shoes[selects];
                break;
        }
        MainUI.self.WeaponLvupface.SetActive(true);
    }

    public Image BtnLvUpImg;
    public Sprite Jinjie;
    public Sprite Shengxing;
    //一键满级
    public void MaxLv()
    {
        PageLog p = new PageLog();
        p.type = (int) Logment.logType.logTypeClick;
        p.OriPage = "武器界面";
        p.GoalPage = "一键升星";
        p.remark = " ";
        Logment.self.setPageGoto(p);

        switch (PayId)
        {
            case 0:
                weapon = atm.weapon[select];
                break;
            case 1:
                weapon = atm.hat[selecth];
                break;
            case 2:
                weapon = atm.clothes[selectc];
                break;
            case 3:
                weapon = atm.shoes[selects];
                break;
        }
        // One-tap tier fill. When isGenerl is false it spends 250 diamonds; otherwise it opens pay
        // point 24 and changes nothing else.
        if (!Loading.isGenerl)
        {

            Debug.Log("武器满级");
            if (!TopInterface.self.UseDiamond(250, 159, -9999, 3, "1_159_0_0_" + FigureInterface.AtmLevel + "_-9999"))
            {
                return;
            }

            // Raises the level to the top of its current 5-level tier: (|level - 1| / 5 + 1) * 5
            // with integer division. Level 7 gives (6 / 5 + 1) * 5 = 10, level 11 gives 15 and
            // level 0 gives (1 / 5 + 1) * 5 = 5. EXP is then reset to 0.
            Loading.SaveLevel(weapon.name,
                (Mathf.Abs(Loading.ReadLevel(weapon.name) - 1) / 5 + 1) * 5);
            Loading.SaveEXP(weapon.name, 0);
            // Refreshes only the tab that was filled, and updates the main power only if the
            // filled item is the one equipped.
            switch (PayId)
            {

                case 0:
                    if (isEquippedNum == select)
                    {
                        MainUI.self.SetBigPower();
                    }
                    if (self != null)
                    {
                        self.UpdateData();
                    }
                    break;
                case 1:
                    if (PlayerPrefs.GetInt(atm.name + "HatID", -1) == self.selecth)
                    {
                        MainUI.self.SetBigPower();
                    }
                    if (self != null)
                    {
                        self.UpdateHat();
                    }
                    break;
                case 2:
                    if (PlayerPrefs.GetInt(atm.name + "ClothesID", -1) == self.selectc)
                    {
                        MainUI.self.SetBigPower();
                    }
                    if (self != null)
                    {
                        self.UpdateClothes();
                    }
                    break;
                case 3:
                    if (PlayerPrefs.GetInt(atm.name + "ShoesID", -1) == self.selects)
                    {
                        MainUI.self.SetBigPower();
                    }
                    if (self != null)
                    {
                        self.UpdateShoes();
                    }
                    break;
            }
           
        }
        else
        {
            PopWindow.PayPoint = 24;
            UIManager.Self.PopWindow.SetActive(true);
        }
        
      
    
    }

    /// <summary>
    /// Drag handler for the character view. It rotates the model about the vertical axis through
    /// its own position by -10 degrees per unit of this frame's horizontal mouse movement.
    /// </summary>
    public void onDrag()
    {
        ATM[atm.id - 1].transform.RotateAround(ATM[atm.id - 1].transform.position, Vector3.up,-Input.GetAxis("Mouse X")*10);
    }

    /// <summary>
    /// Consumes isUpdate once per setting, redrawing the tab chosen by PayId. For weapons it also
    /// retints the star frames of all six slots.
    /// </summary>
    private void Update()
    {
        if (isUpdate)
        {
            switch (PayId)
            {
                case 0:
                    UpdateData();
                    for (int i = 0; i < atm.weapon.Length; i++)
                    {
                        UpdateStarShow(Loading.ReadLevel(atm.weapon[i].name), weaponStar[i].BGColor);
                    }
                    break;
                case 1:
                    UpdateHat();
                    break;
                case 2:
                    UpdateClothes();
                    break;
                case 3:
                    UpdateShoes();
                    break;
            }
            isUpdate = false;
        }
        // Checked every frame. The personal gift button stays hidden once the gift is recorded as
        // bought, or once the slot-2 hat, clothes and shoes are all owned.
        if (PlayerPrefs.GetInt("个人礼包" + atm.id) == 1||
            (Loading.ReadisBuy(atm.hat[2].name) && Loading.ReadisBuy(atm.clothes[2].name) && Loading.ReadisBuy(atm.shoes[2].name) ))
        {
            BtnPersonalGift.gameObject.SetActive(false);
            
        }
    }

    /// <summary>
    /// Random.Range(0, 3) yields 0, 1 or 2. A value of 0 recommends slot 2, 1 recommends slot 5 and
    /// 2 shows nothing. The choice is kept in a for BtnBuyRecom, and an already owned weapon also
    /// ends without a window.
    /// </summary>
    private void SetRecommend()
    {
        a = Random.Range(0, 3);
        switch (a)
        {
            case 0:
                if (Loading.ReadisBuy(atm.weapon[2].name))
                {
                    return;
                }
                for (int i = 0; i < WeaponsModels.Length; i++)
                {
                    WeaponsModels[i].SetActive(false);
                }
                WeaponsModels[atm.id - 1].SetActive(true);
                rmb4.SetActive(true);
                rmb10.SetActive(false);

                // atm.id * 6 - 4 equals (atm.id - 1) * 6 + 2, the name sprite of slot 2.
                WName.sprite = WeaponsNameImg[atm.id * 6 - 4];
                attack.text = atm.weapon[2].attack.ToString();
                hit.text = atm.weapon[2].hit.ToString();
                crit.text = atm.weapon[2].crit.ToString();

                WNeedLv.sprite = BlueLv[0];
                WNeedLv.SetNativeSize();


                // Compares attack against the selected weapon at its cached WeaponLevel, as attack
                // + addattack * level. A recommended 150 against 100 + 5 * 4 = 120 shows a green
                // (+30). A negative difference is negated and shown in red, so -10 shows (-10).
                if ((atm.weapon[2].attack - ((atm.weapon[select].attack) +
                                             atm.weapon[select].addattack * WeaponLevel)) >= 0)
                {
                    addAttack.color = Color.green;
                    addAttack.text = "(+" + (atm.weapon[2].attack - (atm.weapon[select].attack +
                                             atm.weapon[select].addattack * WeaponLevel)) + ")";
                }
                else
                {
                    addAttack.color = Color.red;
                    addAttack.text = "(-" + -(atm.weapon[2].attack - ((atm.weapon[select].attack) +
                                          atm.weapon[select].addattack * WeaponLevel)) + ")";
                }
                
                // Hit and crit are compared on base values only, without any level term.
                if ((atm.weapon[2].hit - atm.weapon[select].hit) >= 0)
                {
                    addHit.color=Color.green;
                    addHit.text = "(+" + (atm.weapon[2].hit - atm.weapon[select].hit) + ")";
                }
                else
                {
                    addHit.color = Color.red;
                    addHit.text = "(-" + -(atm.weapon[2].hit - atm.weapon[select].hit) + ")";
                }

                if ((atm.weapon[2].crit - atm.weapon[select].crit) >= 0)
                {
                    addCrit.color = Color.green;
                    addCrit.text = "(+" + (atm.weapon[2].crit - atm.weapon[select].crit) + ")";
                }
                else
                {
                    addCrit.color = Color.red;
                    addCrit.text = "(-" + -(atm.weapon[2].crit - atm.weapon[select].crit) + ")";
                }


                RecommendW.SetActive(true);
                break;
            case 1:
                if (Loading.ReadisBuy(atm.weapon[5].name))
                {
                    return;
                }
                for (int i = 0; i < WeaponsModels.LongLength; i++)
                {
                    WeaponsModels[i].SetActive(false);
                }
                rmb10.SetActive(true);
                rmb4.SetActive(false);

                // Slot 5 models start at index 5, so character 1 uses WeaponsModels[5]. atm.id * 6
                // - 1 is the slot 5 name sprite.
                WeaponsModels[atm.id + 4].SetActive(true);
                WName.sprite = WeaponsNameImg[atm.id * 6 - 1];
                attack.text = atm.weapon[5].attack.ToString();
                hit.text = atm.weapon[5].hit.ToString();
                crit.text = atm.weapon[5].crit.ToString();

                // Requirement badge: BlueLv[4] when the character's level reaches slot 5's
                // requirement, otherwise RedLv[3].
                if (Loading.ReadLevel(atm.name) >= atm.weapon[5].level)
                {
                    WNeedLv.sprite = BlueLv[4];
                    WNeedLv.SetNativeSize();

                }
                else
                {
                    WNeedLv.sprite = RedLv[3];
                    WNeedLv.SetNativeSize();
                }

                if ((atm.weapon[5].attack - ((atm.weapon[select].attack) +
                                             atm.weapon[select].addattack * WeaponLevel)) >= 0)
                {
                    addAttack.color = Color.green;
                    addAttack.text = "(+" + (atm.weapon[5].attack - ((atm.weapon[select].attack) +
                                             atm.weapon[select].addattack * WeaponLevel)) + ")";
                }
                else
                {
                    addAttack.color = Color.red;
                    addAttack.text = "(-" + -(atm.weapon[5].attack - (atm.weapon[select].attack +
                                              atm.weapon[select].addattack * WeaponLevel)) + ")";
                }

                if ((atm.weapon[5].hit - atm.weapon[select].hit) >= 0)
                {
                    addHit.color = Color.green;
                    addHit.text = "(+" + (atm.weapon[5].hit - atm.weapon[select].hit) + ")";
                }
                else
                {
                    addHit.color = Color.red;
                    addHit.text = "(-" + -(atm.weapon[5].hit - atm.weapon[select].hit) + ")";
                }

                if ((atm.weapon[5].crit - atm.weapon[select].crit) >= 0)
                {
                    addCrit.color = Color.green;
                    addCrit.text = "(+" + (atm.weapon[5].crit - atm.weapon[select].crit) + ")";
                }
                else
                {
                    addCrit.color = Color.red;
                    addCrit.text = "(-" + -(atm.weapon[5].crit - atm.weapon[select].crit) + ")";
                }
                RecommendW.SetActive(true);

                break;
        }
    }

    public GameObject rmb10;
    public GameObject rmb4;
    int a;
    public Image WName;

    public void BtmExitRecom()
    {
        RecommendW.SetActive(false);
    }
    /// <summary>
    /// Buys whatever SetRecommend offered, using a and the character index 0 to 4. The slot-2 offer
    /// is a 400-diamond purchase. The slot-5 offer costs 500 to 800 diamonds when isGenerl is false
    /// and opens a pay point when it is true. After a successful spend, the weapon is saved as
    /// owned by name, its reward entry opens and the window closes.
    /// </summary>
    public void BtnBuyRecom()
    {

        if (!Loading.isGenerl)
        {
            if (a == 0)
            {
                switch (atm.id - 1)
                {
                    case 0:
                        Debug.Log("暗炎长剑");
                        if (!TopInterface.self.UseDiamond(400, 12, -9999, 34,
                            "1_12_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                            return;
                        // The buttons change here only when the player is viewing the same slot.
                        // Otherwise UpdateData picks up the new ownership when that slot is next
                        // selected.
                        if (select == 2)
                        {
                            ButtBuy.SetActive(false);
                            ButtEquip.SetActive(true);
                            ButtLevelUp.SetActive(true);
                        }
                        Loading.SaveIsBuy("暗炎长剑", true);
                        GetWindow.select = 51;
                        UIManager.Self.GetWindow.SetActive(true);
                        RecommendW.SetActive(false);
                        break;
                    case 1:
                        Debug.Log("暗炎手环");
                        if (!TopInterface.self.UseDiamond(400, 18, -9999, 34,
                            "1_18_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                            return;
                        if (select == 2)
                        {
                            ButtBuy.SetActive(false);
                            ButtEquip.SetActive(true);
                            ButtLevelUp.SetActive(true);
                        }
                        Loading.SaveIsBuy("暗炎手环", true);
                        GetWindow.select = 56;
                        UIManager.Self.GetWindow.SetActive(true);
                        RecommendW.SetActive(false);
                        break;
                    case 2:
                        Debug.Log("暗炎双刃");
                        if (!TopInterface.self.UseDiamond(400, 24, -9999, 34,
                            "1_24_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                            return;
                        if (select == 2)
                        {
                            ButtBuy.SetActive(false);
                            ButtEquip.SetActive(true);
                            ButtLevelUp.SetActive(true);
                        }
                        Loading.SaveIsBuy("暗炎双刃", true);
                        GetWindow.select = 61;
                        UIManager.Self.GetWindow.SetActive(true);
                        RecommendW.SetActive(false);
                        break;
                    case 3:
                        Debug.Log("暗炎长枪");
                        if (!TopInterface.self.UseDiamond(400, 137, -9999, 34,
                            "1_137_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                            return;
                        if (select == 2)
                        {
                            ButtBuy.SetActive(false);
                            ButtEquip.SetActive(true);
                            ButtLevelUp.SetActive(true);
                        }
                        Loading.SaveIsBuy("暗炎长枪", true);
                        GetWindow.select = 66;
                        UIManager.Self.GetWindow.SetActive(true);
                        RecommendW.SetActive(false);
                        break;
                    case 4:
                        Debug.Log("暗炎双爪");
                        if (!TopInterface.self.UseDiamond(400, 143, -9999, 34,
                            "1_143_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                            return;
                        if (select == 2)
                        {
                            ButtBuy.SetActive(false);
                            ButtEquip.SetActive(true);
                            ButtLevelUp.SetActive(true);
                        }
                        Loading.SaveIsBuy("暗炎双爪", true);
                        GetWindow.select = 71;
                        UIManager.Self.GetWindow.SetActive(true);
                        RecommendW.SetActive(false);
                        break;
                }
            }
            else
            {
                switch (atm.id - 1)
                {

                    case 0:
                        Debug.Log("荣耀宽刃");
                        if (!TopInterface.self.UseDiamond(500, 15, -9999, 34,
                            "1_15_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                            return;
                        if (select == 5)
                        {
                            ButtBuy.SetActive(false);
                            ButtEquip.SetActive(true);
                            ButtLevelUp.SetActive(true);
                        }
                        Loading.SaveIsBuy("荣耀宽刃", true);
                        GetWindow.select = 54;
                        UIManager.Self.GetWindow.SetActive(true);
                        RecommendW.SetActive(false);
                        MainUI.self.UpdateAtmlibaoBtn();


                        break;

                    case 1:
                        Debug.Log("荣耀手环");
                        if (!TopInterface.self.UseDiamond(500, 21, -9999, 34, "1_21_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                            return;
                        if (select == 5)
                        {
                            ButtBuy.SetActive(false);
                            ButtEquip.SetActive(true);
                            ButtLevelUp.SetActive(true);
                        }
                        Loading.SaveIsBuy("荣耀手环", true);
                        GetWindow.select = 59;
                        UIManager.Self.GetWindow.SetActive(true);
                        RecommendW.SetActive(false);
                        MainUI.self.UpdateAtmlibaoBtn();


                        break;

                    case 2:
                        Debug.Log("荣耀双刃");
                        if (!TopInterface.self.UseDiamond(600, 27, -9999, 34,
                            "1_27_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                            return;
                        if (select == 5)
                        {
                            ButtBuy.SetActive(false);
                            ButtEquip.SetActive(true);
                            ButtLevelUp.SetActive(true);
                        }
                        Loading.SaveIsBuy("荣耀双刃", true);
                        GetWindow.select = 64;
                        UIManager.Self.GetWindow.SetActive(true);
                        RecommendW.SetActive(false);
                        MainUI.self.UpdateAtmlibaoBtn();


                        break;

                    case 3:
                        Debug.Log("荣耀长枪");
                        if (!TopInterface.self.UseDiamond(700, 140, -9999, 34,
                            "1_140_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                            return;
                        if (select == 5)
                        {
                            ButtBuy.SetActive(false);
                            ButtEquip.SetActive(true);
                            ButtLevelUp.SetActive(true);
                        }
                        Loading.SaveIsBuy("荣耀长枪", true);
                        GetWindow.select = 69;
                        UIManager.Self.GetWindow.SetActive(true);
                        RecommendW.SetActive(false);
                        MainUI.self.UpdateAtmlibaoBtn();


                        break;

                    case 4:
                        Debug.Log("荣耀双爪");
                        if (!TopInterface.self.UseDiamond(800, 146, -9999, 34,
                                "1_146_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                            return;
                        if (select == 5)
                        {
                            ButtBuy.SetActive(false);
                            ButtEquip.SetActive(true);
                            ButtLevelUp.SetActive(true);
                        }
                        Loading.SaveIsBuy("荣耀双爪", true);
                        GetWindow.select = 74;
                        UIManager.Self.GetWindow.SetActive(true);
                        RecommendW.SetActive(false);
                        MainUI.self.UpdateAtmlibaoBtn();


                        break;
                }
            }
        }
        else
        {
            // With isGenerl set, the slot-2 offer still goes through diamonds; only the slot-5
            // offer switches to pay points.
            if (a == 0)
            {
                switch (atm.id - 1)
                {
                    case 0:
                        Debug.Log("暗炎长剑");
                        if (!TopInterface.self.UseDiamond(400, 12, -9999, 34,
                            "1_12_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                            return;
                        if (select == 2)
                        {
                            ButtBuy.SetActive(false);
                            ButtEquip.SetActive(true);
                            ButtLevelUp.SetActive(true);
                        }
                        Loading.SaveIsBuy("暗炎长剑", true);
                        GetWindow.select = 51;
                        UIManager.Self.GetWindow.SetActive(true);
                        RecommendW.SetActive(false);
                        break;
                    case 1:
                        Debug.Log("暗炎手环");
                        if (!TopInterface.self.UseDiamond(400, 18, -9999, 34,
                            "1_18_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                            return;
                        if (select == 2)
                        {
                            ButtBuy.SetActive(false);
                            ButtEquip.SetActive(true);
                            ButtLevelUp.SetActive(true);
                        }
                        Loading.SaveIsBuy("暗炎手环", true);
                        GetWindow.select = 56;
                        UIManager.Self.GetWindow.SetActive(true);
                        RecommendW.SetActive(false);
                        break;
                    case 2:
                        Debug.Log("暗炎双刃");
                        if (!TopInterface.self.UseDiamond(400, 24, -9999, 34,
                            "1_24_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                            return;
                        if (select == 2)
                        {
                            ButtBuy.SetActive(false);
                            ButtEquip.SetActive(true);
                            ButtLevelUp.SetActive(true);
                        }
                        Loading.SaveIsBuy("暗炎双刃", true);
                        GetWindow.select = 61;
                        UIManager.Self.GetWindow.SetActive(true);
                        RecommendW.SetActive(false);
                        break;
                    case 3:
                        Debug.Log("暗炎长枪");
                        if (!TopInterface.self.UseDiamond(400, 137, -9999, 34,
                            "1_137_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                            return;
                        if (select == 2)
                        {
                            ButtBuy.SetActive(false);
                            ButtEquip.SetActive(true);
                            ButtLevelUp.SetActive(true);
                        }
                        Loading.SaveIsBuy("暗炎长枪", true);
                        GetWindow.select = 66;
                        UIManager.Self.GetWindow.SetActive(true);
                        RecommendW.SetActive(false);
                        break;
                    case 4:
                        Debug.Log("暗炎双爪");
                        if (!TopInterface.self.UseDiamond(400, 143, -9999, 34,
                            "1_143_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                            return;
                        if (select == 2)
                        {
                            ButtBuy.SetActive(false);
                            ButtEquip.SetActive(true);
                            ButtLevelUp.SetActive(true);
                        }
                        Loading.SaveIsBuy("暗炎双爪", true);
                        GetWindow.select = 71;
                        UIManager.Self.GetWindow.SetActive(true);
                        RecommendW.SetActive(false);
                        break;
                }
            }
            else
            {
                // Pay points for characters 1 to 5 are 30, 14, 31, 32 and 33; any other index only
                // logs.
                switch (atm.id - 1)
                {
                    case 0:
                        PopWindow.Instance.SetPayPoint(30,string.Empty);
                        
                        break;

                    case 1:
                        PopWindow.Instance.SetPayPoint(14, string.Empty);
                        break;

                    case 2:
                        PopWindow.Instance.SetPayPoint(31, string.Empty);
                        break;

                    case 3:
                        PopWindow.Instance.SetPayPoint(32, string.Empty);
                        break;

                    case 4:
                        PopWindow.Instance.SetPayPoint(33, string.Empty);
                        break;

                    default:
                        Debug.Log("武器匹配错误！");
                        break;
                }
            }
        }
    }
    #region equipPanel
    /// <summary>
    /// Open tab: 0 weapons, 1 hats, 2 clothes, 3 shoes. It is static and read by LevelUp, MaxLv,
    /// Update, Buy and Equip.
    /// </summary>
    public static int PayId = 0;
    public GameObject Button;
    public GameObject[] EquipmentPanel;
    public Image[] EquipmentBtn;
    public Sprite beselect;
    public Sprite notbeselect;

    public GameObject[] GiftBag;
    /// <summary>
    /// Percent chance used by BtnSelectPanel. Random.Range(0, 100) &lt;= GiftChance passes
    /// GiftChance + 1 times in 100, so 30 gives 31.
    /// </summary>
    public int GiftChance;
    public GameObject[] liang;

    public Image BtnPersonalGift;
    public Sprite[] BtnPerGiftSprite;//礼包参数for角色

    /// <summary>
    /// Switches tabs: shows panel id, highlights its button and glow, and sets PayId. It may then
    /// pop the character's gift bag, selects the stored item for the tab and logs the visit.
    /// </summary>
    public void BtnSelectPanel(int id)
    {
        for (int i = 0; i < EquipmentPanel.Length; i++)
        {
            EquipmentPanel[i].SetActive(i == id);
        }
        for (int i = 0; i < EquipmentBtn.Length; i++)
        {
            if (i == id)
            {
                EquipmentBtn[i].sprite = beselect;
                liang[i].SetActive(true);
            }
            else
            {
                EquipmentBtn[i].sprite = notbeselect;
                liang[i].SetActive(false);
            }
            EquipmentBtn[i].SetNativeSize();

        }

        PayId = id;

        // The gift button is hidden once this character's gift is bought; otherwise it is shown
        // with the character's sprite.
        if (PlayerPrefs.GetInt("个人礼包" + atm.id) == 1)
        {
            BtnPersonalGift.gameObject.SetActive(false);

        }
        else
        {
            BtnPersonalGift.sprite = BtnPerGiftSprite[atm.id - 1];
            BtnPersonalGift.gameObject.SetActive(true);
        }

        // The gift bag may pop only on non-weapon tabs, outside tutorial plays 7, 10 and 12, while
        // the gift is unbought and at least one slot-2 piece is missing. When it pops, a marker is
        // saved under a separate per-character key.
        if (id != 0 && Random.Range(0, 100) <= GiftChance && Loading.AutoOpenWindow&& PlayerPrefs.GetInt("PlayTimes")!=7
            && PlayerPrefs.GetInt("PlayTimes")!=10 && PlayerPrefs.GetInt("PlayTimes")!=12 && PlayerPrefs.GetInt("个人礼包" + atm.id) == 0)
        {
            if (!Loading.ReadisBuy(atm.hat[2].name) || !Loading.ReadisBuy(atm.clothes[2].name) ||
                !Loading.ReadisBuy(atm.shoes[2].name))
            {
                GiftBag[atm.id - 1].SetActive(true);
                PlayerPrefs.SetInt("个人礼包弹" + atm.id, 1);                
            }
        }

        PageLog p = new PageLog();
        switch (id)
        {
            case 0:
                SelectW(isEquippedNum);
                Button.SetActive(false);
                break;
            case 1:
                // GetInt without a default reads 0 for an unset key, so item 0 is selected.
                // UpdateHat, however, uses -1 as its default, so no hat shows as equipped.
                SelectH(PlayerPrefs.GetInt(atm.name + "HatID"));
                Button.SetActive(true);
                if (PlayerPrefs.GetInt("PlayTimes") == 10)
                {
                    Teach.num = 29;
                    UIManager.Self.Teach.SetActive(true);
                }
                p.type = (int) Logment.logType.logTypeClick;
                p.OriPage = "武器界面";
                p.GoalPage = "头盔按钮";
                p.remark = " ";
                Logment.self.setPageGoto(p);
                break;
            case 2:
                SelectC(PlayerPrefs.GetInt(atm.name + "ClothesID"));
                Button.SetActive(true);
                if (PlayerPrefs.GetInt("PlayTimes") == 12)
                {
                    // On play 12 the step depends on whether clothes 0 are already equipped under
                    // the matching character's key, read with -1 for unset.
                    if (PlayerPrefs.GetInt("迪迦ClothesID", -1) == 0)
                    {
                        Teach.num = 35;
                    }
                    else
                    {
                        Teach.num = 34;
                    }
                    UIManager.Self.Teach.SetActive(true);
                }

                p.type = (int) Logment.logType.logTypeClick;
                p.OriPage = "武器界面";
                p.GoalPage = "铠甲按钮";
                p.remark = " ";
                Logment.self.setPageGoto(p);
                break;
            case 3:
                SelectS(PlayerPrefs.GetInt(atm.name + "ShoesID"));
                Button.SetActive(true);
                if (PlayerPrefs.GetInt("PlayTimes") == 11)
                {
                    Teach.num = 41;
                    UIManager.Self.Teach.SetActive(true);
                }
                p.type = (int) Logment.logType.logTypeClick;
                p.OriPage = "武器界面";
                p.GoalPage = "战靴按钮";
                p.remark = " ";
                Logment.self.setPageGoto(p);
                break;

        }

    }

    /// <summary>
    /// Opens the current character's gift bag on demand, after logging the visit.
    /// </summary>
    public void BtnOpenPersonalGift()
    {
        PageLog p = new PageLog();
        p.type = (int) Logment.logType.logTypeClick;
        p.OriPage = "武器界面";
        p.GoalPage = "礼包购买界面";
        p.remark = " ";
        Logment.self.setPageGoto(p);

        GiftBag[atm.id - 1].SetActive(true);
    }

    public Sprite[] HatNameSprite;
    public Sprite[] ClothesNameSprite;
    public Sprite[] ShoesNameSprite;
    public HatAttribute hatAttribute;
    public HatAttribute clothesAttribute;
    public HatAttribute shoesAttribute;
    public WeaponsStar[] Hatgameobject;
    public WeaponsStar[] Clothesgameobject;
    public WeaponsStar[] Shoesgameobject;
    /// <summary>
    /// Puts the selection frame on item num only, then stores selecth and redraws.
    /// </summary>
    public void SelectH(int num)
    {
        for (int i = 0; i < Hatgameobject.Length; i++)
        {
            if (i == num)
            {
                Hatgameobject[i].beSelect.gameObject.SetActive(true);
            }
            else
            {
                Hatgameobject[i].beSelect.gameObject.SetActive(false);
            }
        }
        selecth = num;
        UpdateHat();
    }

    /// <summary>
    /// Redraws the hat pane for selecth, with sprites at three per character. Power = hp + 500 *
    /// hit, so 800 + 500 * 2 = 1800. Hats, clothes and shoes share the same buy, equip and level
    /// buttons, so each redraw sets all of them.
    /// </summary>
    public void UpdateHat()
    {
        hatAttribute.equipmentImage.sprite = HatSprite[(atm.id-1)*3 + selecth];
        hatAttribute.equipmentImage.SetNativeSize();
        hatAttribute.name.sprite = HatNameSprite[(atm.id - 1) * 3 + selecth];
        hatAttribute.name.SetNativeSize();

        SetNeedLVImage(atm.hat[selecth].level,hatAttribute.need,hatAttribute.needLv);
        var hat =  HatData.CalculateHatAttribute(atm.hat[selecth]);
        hatAttribute.hp.text = hat.hp.ToString();
        hatAttribute.hit.text = hat.hit.ToString();
        hatAttribute.powerValue.text = (hat.hp+500*hat.hit).ToString();
        hatAttribute.powerValue.GetComponent<NumberToImage>().SetNum2Image();
        FigureInterface.self.Calcuiate(null);

        AtmPower = (int)FigureInterface.AtmPower;
        AtmPowerText.text = AtmPower.ToString();
        AtmPowerText.GetComponent<NumberToImage>().SetNum2Image();

        // Stars for the selected hat follow the same (level - 1) % 5 rule as weapons.
        for (int i = 0; i < Hatgameobject[selecth].Stars.Length; i++)
        {
            if (i <=((Loading.ReadLevel(atm.hat[selecth].name) -1)%5))
            {
                Hatgameobject[selecth].Stars[i].SetActive(true);

            }
            else
            {
                Hatgameobject[selecth].Stars[i].SetActive(false);

            }
        }

        // The equipped marker reads the key with default -1, so no marker shows until a hat has
        // been saved.
        for (var i = 0; i < Hatgameobject.Length; i++)
        {
            Hatgameobject[i].beEquiped.SetActive(i == PlayerPrefs.GetInt(atm.name + "HatID", -1));
            UpdateStarShow(Loading.ReadLevel(atm.hat[i].name),Hatgameobject[i].BGColor);

        }

        // Pricing when unowned: character 1's item 0 is a free get, and item 0 of other characters
        // shows a gold price. Items 1 and 2 show a diamond price with icon MoneyHatDiaImg[0] or
        // [2].
        if (!Loading.ReadisBuy(atm.hat[selecth].name))
        {
            BtnBuyHat.SetActive(true);
            if (atm.id == 1 && selecth == 0)
            {
                FreeGet.SetActive(true);
                BtnBuyHat.SetActive(false);
            }
            else if(selecth != 0)
            {
                MoneyHatDiamond.text ="x"+ atm.hat[selecth].diamond.ToString();
                for (int i = 0; i < MoneyHatDiaImg.Length; i++)
                {
                    MoneyHatDiaImg[i].SetActive(false);
                }
                switch (selecth)
                {
                    case 1:
                        MoneyHatDiaImg[0].SetActive(true);
                        break;
                    case 2:
                        MoneyHatDiaImg[2].SetActive(true);
                        break;
                }
                MoneyHatDiamond.gameObject.SetActive(true);
                MoneyHatGold.gameObject.SetActive(false);
                FreeGet.SetActive(false);

            }
            else
            {
                MoneyHatGold.text = "x" + atm.hat[selecth].money.ToString();
                MoneyHatDiamond.gameObject.SetActive(false);
                MoneyHatGold.gameObject.SetActive(true);
                FreeGet.SetActive(false);
            }
            BtnEquipHat.SetActive(false);
            BtnLUHat.SetActive(false);
            EquipedHat.SetActive(false);
        }
        else
        {
            FreeGet.SetActive(false);
            BtnBuyHat.SetActive(false);
            if (PlayerPrefs.GetInt(atm.name + "HatID", -1) == selecth)
            {
                BtnEquipHat.SetActive(false);
                EquipedHat.SetActive(true);
            }
            else
            {
                BtnEquipHat.SetActive(true);
                EquipedHat.SetActive(false);

            }
            if (Loading.ReadLevel(atm.hat[selecth].name) >= 20)
            {
                BtnLUHat.SetActive(false);
            }
            else
            {
                // Below level 20, UpdateHatButton switches the shared buttons according to the
                // tier boundary.
                UpdateHatButton(Loading.ReadLevel(atm.hat[selecth].name));
                BtnLUHat.SetActive(true);
            }
        }
    }

    public void SelectC(int num)
    {
        for (int i = 0; i < Clothesgameobject.Length; i++)
        {
            if (i == num)
            {
                Clothesgameobject[i].beSelect.gameObject.SetActive(true);
            }
            else
            {
                Clothesgameobject[i].beSelect.gameObject.SetActive(false);
            }
        }
        selectc = num;
        UpdateClothes();
    }

    /// <summary>
    /// Same flow as UpdateHat for clothes, with dodge as the second stat and power = hp + 500 *
    /// dodge. The diamond icons are MoneyHatDiaImg[1] and [3].
    /// </summary>
    public void UpdateClothes()
    {
        clothesAttribute.equipmentImage.sprite = ClothesSprite[(atm.id - 1) * 3 + selectc];
        clothesAttribute.name.sprite = ClothesNameSprite[(atm.id - 1) * 3 + selectc];
        clothesAttribute.equipmentImage.SetNativeSize();
        clothesAttribute.name.SetNativeSize();

        SetNeedLVImage(atm.clothes[selectc].level, clothesAttribute.need, clothesAttribute.needLv);
        var clothes = HatData.CalculateHatAttribute(atm.clothes[selectc]);
        clothesAttribute.hp.text = clothes.hp.ToString();
        clothesAttribute.hit.text = clothes.dodge.ToString();
        clothesAttribute.powerValue.text = (clothes.hp + 500 * clothes.dodge).ToString();
        clothesAttribute.powerValue.GetComponent<NumberToImage>().SetNum2Image();
        FigureInterface.self.Calcuiate(null);
        AtmPower = (int)FigureInterface.AtmPower;
        AtmPowerText.text = AtmPower.ToString();
        AtmPowerText.GetComponent<NumberToImage>().SetNum2Image();
        for (int i = 0; i < Clothesgameobject[selectc].Stars.Length; i++)
        {
            if (i <=((Loading.ReadLevel(atm.clothes[selectc].name) -1)%5))
            {
                Clothesgameobject[selectc].Stars[i].SetActive(true);

            }
            else
            {
                Clothesgameobject[selectc].Stars[i].SetActive(false);

            }
        }

        for (var i = 0; i < Clothesgameobject.Length; i++)
        {
            Clothesgameobject[i].beEquiped.SetActive(i== PlayerPrefs.GetInt(atm.name + "ClothesID",-1));
            UpdateStarShow(Loading.ReadLevel(atm.clothes[i].name), Clothesgameobject[i].BGColor);

        }

        if (!Loading.ReadisBuy(atm.clothes[selectc].name))
        {
            BtnBuyHat.SetActive(true);
            if (atm.id == 1 && selectc == 0)
            {
                FreeGet.SetActive(true);
                BtnBuyHat.SetActive(false);
            }
            else if (selectc != 0)
            {

                MoneyHatDiamond.text = "x" + atm.clothes[selectc].diamond.ToString();
                for (int i = 0; i < MoneyHatDiaImg.Length; i++)
                {
                    MoneyHatDiaImg[i].SetActive(false);
                }
                switch (selectc)
                {
                    case 1:
                        MoneyHatDiaImg[1].SetActive(true);
                        break;
                    case 2:
                        MoneyHatDiaImg[3].SetActive(true);
                        break;
                }
                MoneyHatDiamond.gameObject.SetActive(true);
                MoneyHatGold.gameObject.SetActive(false);
                FreeGet.SetActive(false);

            }
            else
            {
                MoneyHatGold.text = "x" + atm.clothes[selectc].money.ToString();
                MoneyHatDiamond.gameObject.SetActive(false);
                MoneyHatGold.gameObject.SetActive(true);
                FreeGet.SetActive(false);
            }
            BtnEquipHat.SetActive(false);
            BtnLUHat.SetActive(false);
            EquipedHat.SetActive(false);
        }
        else
        {
            FreeGet.SetActive(false);
            BtnBuyHat.SetActive(false);
            if (PlayerPrefs.GetInt(atm.name + "ClothesID", -1) == selectc)
            {
                BtnEquipHat.SetActive(false);
                EquipedHat.SetActive(true);
            }
            else
            {
                BtnEquipHat.SetActive(true);
                EquipedHat.SetActive(false);
            }
            if (Loading.ReadLevel(atm.clothes[selectc].name) >= 20)
            {
                BtnLUHat.SetActive(false);
            }
            else
            {
                UpdateHatButton(Loading.ReadLevel(atm.clothes[selectc].name));
                BtnLUHat.SetActive(true);
            }
        }
    }

    public void SelectS(int num)
    {
        for (int i = 0; i < Shoesgameobject.Length; i++)
        {
            if (i == num)
            {
                Shoesgameobject[i].beSelect.gameObject.SetActive(true);
            }
            else
            {
                Shoesgameobject[i].beSelect.gameObject.SetActive(false);
            }
        }
        selects = num;
        UpdateShoes();
    }

    /// <summary>
    /// Same flow for shoes, with speed as the second stat and power = hp + 300 * speed, so 600 +
    /// 300 * 3 = 1500. The diamond icons match the hat pane.
    /// </summary>
    public void UpdateShoes()
    {
        shoesAttribute.equipmentImage.sprite = ShoesSprite[(atm.id - 1) * 3 + selects];
        shoesAttribute.name.sprite = ShoesNameSprite[(atm.id - 1) * 3 + selects];
        shoesAttribute.equipmentImage.SetNativeSize();
        shoesAttribute.name.SetNativeSize();

        SetNeedLVImage(atm.shoes[selects].level, shoesAttribute.need, shoesAttribute.needLv);
        var shoes = HatData.CalculateHatAttribute(atm.shoes[selects]);
        shoesAttribute.hp.text = shoes.hp.ToString();
        shoesAttribute.hit.text = shoes.speed.ToString();
        shoesAttribute.powerValue.text = (shoes.hp + 300 * shoes.speed).ToString();
        shoesAttribute.powerValue.GetComponent<NumberToImage>().SetNum2Image();
        FigureInterface.self.Calcuiate(null);

        AtmPower = (int)FigureInterface.AtmPower;
        AtmPowerText.text = AtmPower.ToString();
        AtmPowerText.GetComponent<NumberToImage>().SetNum2Image();


        for (int i = 0; i < Shoesgameobject[selects].Stars.Length; i++)
        {
           
            if (i <=((Loading.ReadLevel(atm.shoes[selects].name) - 1)%5) )
            {
                Shoesgameobject[selects].Stars[i].SetActive(true);

            }
            else
            {
                Shoesgameobject[selects].Stars[i].SetActive(false);

            }
        }

        for (var i = 0; i < Shoesgameobject.Length; i++)
        {
            Shoesgameobject[i].beEquiped.SetActive(i == PlayerPrefs.GetInt(atm.name + "ShoesID",-1));
            UpdateStarShow(Loading.ReadLevel(atm.shoes[i].name), Shoesgameobject[i].BGColor);


        }
        if (!Loading.ReadisBuy(atm.shoes[selects].name))
        {
            BtnBuyHat.SetActive(true);
            if (atm.id == 1 && selects== 0)
            {
                FreeGet.SetActive(true);
                BtnBuyHat.SetActive(false);
            }
            else if (selects != 0)
            {
                MoneyHatDiamond.text = "x" + atm.shoes[selects].diamond.ToString();
                for (int i = 0; i < MoneyHatDiaImg.Length; i++)
                {
                    MoneyHatDiaImg[i].SetActive(false);
                }
                switch (selects)
                {
                    case 1:
                        MoneyHatDiaImg[0].SetActive(true);
                        break;
                    case 2:
                        MoneyHatDiaImg[2].SetActive(true);
                        break;
                }
                MoneyHatDiamond.gameObject.SetActive(true);
                MoneyHatGold.gameObject.SetActive(false);
                FreeGet.SetActive(false);

            }
            else
            {
                MoneyHatGold.text = "x" + atm.shoes[selects].money.ToString();
                MoneyHatDiamond.gameObject.SetActive(false);
                MoneyHatGold.gameObject.SetActive(true);
                FreeGet.SetActive(false);
            }
            BtnEquipHat.SetActive(false);
            BtnLUHat.SetActive(false);
            EquipedHat.SetActive(false);
        }
        else
        {
            BtnBuyHat.SetActive(false);
            FreeGet.SetActive(false);
            if (PlayerPrefs.GetInt(atm.name + "ShoesID", -1) == selects)
            {
                BtnEquipHat.SetActive(false);
                EquipedHat.SetActive(true);
            }
            else
            {
                BtnEquipHat.SetActive(true);
                EquipedHat.SetActive(false);
            }
            if (Loading.ReadLevel(atm.shoes[selects].name) >= 20)
            {
                BtnLUHat.SetActive(false);
            }
            else
            {
                UpdateHatButton(Loading.ReadLevel(atm.shoes[selects].name));
                BtnLUHat.SetActive(true);
            }
        }
    }

    public int selecth;
    public int selectc;
    public int selects;
    public GameObject BtnBuyHat;
    public GameObject BtnEquipHat;
    public GameObject BtnLUHat;
    public GameObject EquipedHat;
    public GameObject MaxLevel;
    public GameObject BtnMaxLevel;
    public Image BtnLevelUp;
    public Text MoneyHatDiamond;
    public Text MoneyHatGold;
    public GameObject FreeGet;
    public GameObject[] MoneyHatDiaImg;
    /// <summary>
    /// Buys the selected item of the open tab. Item 0 costs gold and items 1 and 2 cost diamonds at
    /// the item's own price. Character 1's item 0 returns at once, since it is offered through
    /// FreeGet. The second argument steps by 3 per character, with separate bases for ids up to 3
    /// and from 4: hat item 1 for character 5 gives 161 + 3 = 164. A failed spend returns before
    /// ownership is saved, and PayId 0 does nothing.
    /// </summary>
    public void Buy()
    {
        switch (PayId)
        {
            case 1:
                if (selecth == 0)
                {
                    if (atm.id == 1)
                    {
                        return;
                    }
                    else
                    {
                        int GetTimes = 0;
                        if (atm.id <= 3)
                        {
                            GetTimes = 105 + 3 * (atm.id - 1);
                        }
                        else
                        {
                            GetTimes = 160 + 3 * (atm.id - 4);
                        }
                        if (!TopInterface.self.UseGold(atm.hat[selecth].money, GetTimes, -9999, 35,
                                "1_" + GetTimes + "_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                            return;
                    }
                }
                else if (selecth == 1)
                {
                    int GetTimes = 0;
                    if (atm.id <= 3)
                    {
                        GetTimes = 106 + 3 * (atm.id - 1);
                    }
                    else
                    {
                        GetTimes = 161 + 3 * (atm.id - 4);
                    }
                    if (!TopInterface.self.UseDiamond(atm.hat[selecth].diamond, GetTimes, -9999, 35,
                            "1_" + GetTimes + "_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                        return;
                }
                else if (selecth == 2)
                {
                    int GetTimes = 0;
                    if (atm.id <= 3)
                    {
                        GetTimes = 107 + 3 * (atm.id - 1);
                    }
                    else
                    {
                        GetTimes = 162 + 3 * (atm.id - 4);
                    }
                    if (!TopInterface.self.UseDiamond(atm.hat[selecth].diamond, GetTimes, -9999, 35,
                            "1_" + GetTimes + "_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                        return;
                }
                Loading.SaveIsBuy(atm.hat[selecth].name, true);
                UpdateHat();
                break;
            case 2:
                if (selectc == 0)
                {
                    if (atm.id == 1)
                    {
                        return;
                    }
                    else
                    {
                        int GetTimes = 0;
                        if (atm.id <= 3)
                        {
                            GetTimes = 114 + 3 * (atm.id - 1);
                        }
                        else
                        {
                            GetTimes = 166 + 3 * (atm.id - 4);
                        }
                        if (!TopInterface.self.UseGold(atm.clothes[selectc].money, GetTimes, -9999, 36,
                                "1_" + GetTimes + "_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                            return;
                    }
                }
                else if (selectc == 1)
                {
                    int GetTimes = 0;
                    if (atm.id <= 3)
                    {
                        GetTimes = 115 + 3 * (atm.id - 1);
                    }
                    else
                    {
                        GetTimes = 167 + 3 * (atm.id - 4);
                    }
                    if (!TopInterface.self.UseDiamond(atm.clothes[selectc].diamond, GetTimes, -9999, 36,
                            "1_" + GetTimes + "_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                        return;
                }
                else if (selectc == 2)
                {
                    int GetTimes = 0;
                    if (atm.id <= 3)
                    {
                        GetTimes = 116 + 3 * (atm.id - 1);
                    }
                    else
                    {
                        GetTimes = 168 + 3 * (atm.id - 4);
                    }
                    if (!TopInterface.self.UseDiamond(atm.clothes[selectc].diamond, GetTimes, -9999, 36,
                            "1_" + GetTimes + "_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                        return;
                }
                Loading.SaveIsBuy(atm.clothes[selectc].name, true);
                UpdateClothes();
                break;
            case 3:
                if (selects == 0)
                {
                    if (atm.id == 1)
                    {
                        return;
                    }
                    else
                    {
                        int GetTimes = 0;
                        if (atm.id <= 3)
                        {
                            GetTimes = 123 + 3 * (atm.id - 1);
                        }
                        else
                        {
                            GetTimes = 147 + 3 * (atm.id - 4);
                        }
                        if (!TopInterface.self.UseGold(atm.shoes[selects].money, GetTimes, -9999, 37,
                                "1_" + GetTimes + "_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                            return;
                    }
                }
                else if (selects == 1)
                {
                    int GetTimes = 0;
                    if (atm.id <= 3)
                    {
                        GetTimes = 124 + 3 * (atm.id - 1);
                    }
                    else
                    {
                        GetTimes = 148 + 3 * (atm.id - 4);
                    }
                    if (!TopInterface.self.UseDiamond(atm.shoes[selects].diamond, GetTimes, -9999, 37,
                            "1_" + GetTimes + "_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                        return;
                }
                else if (selects == 2)
                {
                    int GetTimes = 0;
                    if (atm.id <= 3)
                    {
                        GetTimes = 125 + 3 * (atm.id - 1);
                    }
                    else
                    {
                        GetTimes = 149 + 3 * (atm.id - 4);
                    }
                    if (!TopInterface.self.UseDiamond(atm.shoes[selects].diamond, GetTimes, -9999, 37,
                            "1_" + GetTimes + "_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                        return;
                }
                Loading.SaveIsBuy(atm.shoes[selects].name, true);
                UpdateShoes();
                break;
        }
    }
    /// <summary>
    /// Equips the open tab's item with the same ownership and level checks as EquipWeapon. It saves
    /// the index under atm.name plus HatID, ClothesID or ShoesID, then refreshes the pane and the
    /// main power.
    /// </summary>
    public void Equip()
    {
        if (!Loading.ReadisBuy(atm.name))
        {
            PopWindow.Tips = "专属角色未购买，请先购买人物！";
            PopWindow.PayPoint = -1;
            UIManager.Self.PopWindow.SetActive(true);
            return;
        }
        switch (PayId)
        {
            case 1:
                if (Loading.ReadLevel(atm.name) < atm.hat[selecth].level)
                {
                    PopWindow.Tips = "人物等级不够，请先升级人物等级！";
                    PopWindow.PayPoint = -1;
                    UIManager.Self.PopWindow.SetActive(true);
                    return;
                }
                PlayerPrefs.SetInt(atm.name + "HatID", selecth);
                UpdateHat();
                MainUI.self.SetBigPower();
                // The hat tutorial on play 10 shows step 43 and moves PlayTimes to 110, so the
                // play-10 steps in OnEnable and BtnSelectPanel no longer fire.
                if (PlayerPrefs.GetInt("PlayTimes") ==10)
                {
                    Teach.num = 43;
                    UIManager.Self.Teach.SetActive(true);
                    PlayerPrefs.SetInt("PlayTimes",110);
                }

                break;
            case 2:
                if (Loading.ReadLevel(atm.name) < atm.clothes[selectc].level)
                {
                    PopWindow.Tips = "人物等级不够，请先升级人物等级！";
                    PopWindow.PayPoint = -1;
                    UIManager.Self.PopWindow.SetActive(true);
                    return;
                }
                PlayerPrefs.SetInt(atm.name + "ClothesID", selectc);
                UpdateClothes();
                MainUI.self.SetBigPower();
                if (PlayerPrefs.GetInt("PlayTimes") == 12)
                {
                    Teach.num = 35;
                    UIManager.Self.Teach.SetActive(true);
                }
                

                break;
            case 3:
                if (Loading.ReadLevel(atm.name) < atm.shoes[selects].level)
                {
                    PopWindow.Tips = "人物等级不够，请先升级人物等级！";
                    PopWindow.PayPoint = -1;
                    UIManager.Self.PopWindow.SetActive(true);
                    return;
                }
                // Play 11 is ended by moving PlayTimes to 120 before the shoes are saved.
                if (PlayerPrefs.GetInt("PlayTimes") == 11)
                {
                        PlayerPrefs.SetInt("PlayTimes", 120);
                }
                PlayerPrefs.SetInt(atm.name + "ShoesID", selects);
                UpdateShoes();
                MainUI.self.SetBigPower();

                break;

        }
    }

    /// <summary>
    /// Colours the requirement badge: red when the character's level is below level, blue
    /// otherwise. Only requirements 5, 15, 25 and 30 (plus 0 in blue) have a sprite. Any other
    /// value keeps the previous sprite, though it is still resized.
    /// </summary>
    public void SetNeedLVImage(int level, Image NeedImage, Image NeedLvImage)
    {
        if (Loading.ReadLevel(atm.name) < level)
        {
            //红色
            NeedImage.sprite = RedNeed;
            switch (level)
            {
                case 5:
                    NeedLvImage.sprite = RedLv[0];
                    break;
                case 15:
                    NeedLvImage.sprite = RedLv[1];
                    break;
                case 25:
                    NeedLvImage.sprite = RedLv[2];
                    break;
                case 30:
                    NeedLvImage.sprite = RedLv[3];
                    break;
            }

            NeedLvImage.SetNativeSize();
        }
        else
        {
            //蓝色
            NeedImage.sprite = BlueNeed;
            switch (level)
            {
                case 0:
                    NeedLvImage.sprite = BlueLv[0];
                    break;
                case 5:
                    NeedLvImage.sprite = BlueLv[1];
                    break;
                case 15:
                    NeedLvImage.sprite = BlueLv[2];
                    break;
                case 25:
                    NeedLvImage.sprite = BlueLv[3];
                    break;
                case 30:
                    NeedLvImage.sprite = BlueLv[4];
                    break;
            }

            NeedLvImage.SetNativeSize();
        }
    }

    /// <summary>
    /// At tier boundaries 5, 10 and 15, the one-tap fill button is swapped for MaxLevel and the
    /// level button uses Jinjie. Other levels use Shengxing.
    /// </summary>
    void UpdateHatButton(int level)
    {
        switch (level)
        {
            case 5:
            case 10:
            case 15:
                BtnMaxLevel.SetActive(false);
                MaxLevel.SetActive(true);
                BtnLevelUp.sprite = Jinjie;

                break;
            default:
                BtnMaxLevel.SetActive(true);
                MaxLevel.SetActive(false);
                BtnLevelUp.sprite = Shengxing;
                break;
        }
    }

    /// <summary>
    /// Personal gift bag for the current character, costing 750 diamonds when isGenerl is false.
    /// The counter id is 132 + id - 1 for ids up to 3 and 153 + id - 4 above, while the log string
    /// uses 131 + atm.id.
    /// </summary>
    public void BuyGift(int id)
    {
        
        if (!Loading.isGenerl)
        {
            int GetTimes = 0;
            if (atm.id<=3)
            {
                GetTimes = 132 + atm.id - 1;
            }
            else
            {
                GetTimes = 153 + atm.id - 4;
            }
            if (!TopInterface.self.UseDiamond(750, GetTimes, -9999, 38,
                    "1_" + (131+atm.id) + "_0_0_" + FigureInterface.AtmLevel + "_-9999"))
                return;
            // Gift ids 41, 42, 43, 39 and 40 set the flags with suffixes 1 to 5. Each unlocks
            // three named pieces, refreshes through self and opens its reward entry.
            switch (id)
            {
                case 41:
                    Loading.SaveIsBuy("迪迦圣盔", true);
                    Loading.SaveIsBuy("迪迦圣铠", true);
                    Loading.SaveIsBuy("迪迦圣靴", true);
                    PlayerPrefs.SetInt("个人礼包1", 1);
                    if (self != null)
                    {
                        self.UpdateBtn();
                        isUpdate = true;
                    }
                GetWindow.select = 27;
                    UIManager.Self.GetWindow.SetActive(true);
                    break;
                case 42:
                    Loading.SaveIsBuy("泰罗圣盔", true);
                    Loading.SaveIsBuy("泰罗圣铠", true);
                    Loading.SaveIsBuy("泰罗圣靴", true);
                    PlayerPrefs.SetInt("个人礼包2", 1);
                    if (self != null)
                    {
                        self.UpdateBtn();
                        isUpdate = true;
                    }
                GetWindow.select = 28;
                    UIManager.Self.GetWindow.SetActive(true);
                    break;
                case 43:
                    Loading.SaveIsBuy("赛罗圣盔", true);
                    Loading.SaveIsBuy("赛罗圣铠", true);
                    Loading.SaveIsBuy("赛罗圣靴", true);
                    PlayerPrefs.SetInt("个人礼包3", 1);
                    if (self != null)
                    {
                        self.UpdateBtn();
                        isUpdate = true;
                    }
                GetWindow.select = 29;
                    UIManager.Self.GetWindow.SetActive(true);
                    break;
                case 39:
                    Loading.SaveIsBuy("银河圣盔", true);
                    Loading.SaveIsBuy("银河圣铠", true);
                    Loading.SaveIsBuy("银河圣靴", true);
                    PlayerPrefs.SetInt("个人礼包4", 1);
                    if (self != null)
                    {
                        self.UpdateBtn();
                        isUpdate = true;
                    }
                GetWindow.select = 46;
                    UIManager.Self.GetWindow.SetActive(true);
                    break;
                case 40:
                    Loading.SaveIsBuy("艾克斯圣盔", true);
                    Loading.SaveIsBuy("艾克斯圣铠", true);
                    Loading.SaveIsBuy("艾克斯圣靴", true);
                    PlayerPrefs.SetInt("个人礼包5", 1);
                    if (self != null)
                    {
                        self.UpdateBtn();
                        isUpdate = true;
                    }
                GetWindow.select = 47;
                    UIManager.Self.GetWindow.SetActive(true);
                    break;
            }
        }
        else
        {
            // With isGenerl set, the pay point is the gift id itself.
            PopWindow.PayPoint = id;
            UIManager.Self.PopWindow.SetActive(true);
        }
        
    }

    /// <summary>
    /// Closing animation with DOTween. It moves the bag back to its DoSth startPos and scales it to
    /// zero over 0.3 seconds. SetUpdate(true) makes it ignore time scale, and the bag is
    /// deactivated when the scale tween completes.
    /// </summary>
    public void ExitGift(int id)
    {
        GiftBag[id].transform.DOLocalMove(GiftBag[id].GetComponent<DoSth>().startPos, 0.3f).SetUpdate(true);
        GiftBag[id].transform.DOScale(Vector3.zero, 0.3f).SetUpdate(true).OnComplete(() =>
        {
            GiftBag[id].SetActive(false);
        });
    }

    #endregion
    #region 支付宽刃充钻

    public GameObject[] buyBtn;
    /// <summary>
    /// The buyBtn objects show only when auto pop-ups are on and UUC is off.
    /// </summary>
    public void setbuybtn()
    {
        if (!Loading.AutoOpenWindow)
        {
            for (int i = 0; i < buyBtn.Length; i++)
            {
                buyBtn[i].SetActive(false);
            }
        }
        else
        {
            if (Loading.UUC)
            {
                for (int i = 0; i < buyBtn.Length; i++)
                {
                    buyBtn[i].SetActive(false);
                }
            }
            else
            {
                for (int i = 0; i < buyBtn.Length; i++)
                {
                    buyBtn[i].SetActive(true);
                }
            }
        }

        
    }
    #endregion
}
