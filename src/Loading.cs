/*
 * Boot-time controller that loads the game's data tables and seeds saved state in PlayerPrefs.
 * Awake stores the instance in self and reads each XML table into the static arrays, whose
 * starting lengths set how many records are read. It then hands each hero in atm its slice of
 * weapons, hats, clothes and shoes, and writes first-run defaults. The Save/Read helpers store
 * per-item state under the item name plus a suffix, and Awake and other code share these keys. The
 * other methods draw numbers with digit sprites, debounce clicks, and sort gift-box strings into
 * three lists.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using LitJson;
/// <summary>
/// 控制台
/// </summary>
public class Loading : MonoBehaviour {

    public bool ClearData;
    /// <summary>
    /// Awake passes these starting lengths to the readers, so they fix the record counts: 5 heroes,
    /// 5 equipment, 5 talents, 30 weapons, 15 each of hats, clothes and shoes, and 4 pets.
    /// </summary>
    public static ATMData[] atm = new ATMData[5];
    public static EquipmentData[] equipment = new EquipmentData[5];
    public static TalentData[] talent = new TalentData[5];
    public static WeaponData[] weapon = new WeaponData[30];
    public static HatData[] hat = new HatData[15];
    public static HatData[] clothes = new ClothesData[15];
    public static HatData[] shoes = new ShoesData[15];
    public static PetData[] pet = new PetData[4];

    public static Loading self;
    public static int channelId;
    public static bool AutoOpenWindow;
    public static bool Xiaomi;
    public static bool UUC;
    public bool IsDuanxin = false;//是否是短信渠道

    public static string[] SpecialGiftBox;
    public static SpecialGiftBoxData[] specialGiftBox;
    static string[] s;
    /// <summary>
    /// True while the click-debounce window opened by SetShiled is running.
    /// </summary>
    private bool Shiled = false;


    public static bool isGenerl = true;

    //role新礼包分类四种
    public static List<SpecialGiftBoxData> figureGift = new List<SpecialGiftBoxData>();
    public static List<SpecialGiftBoxData> normalGift = new List<SpecialGiftBoxData>();
    public static List<SpecialGiftBoxData> weaponGift = new List<SpecialGiftBoxData>();

    #region save read methods
    /// <summary>
    /// Keys are the name with a suffix appended, so two items with the same name share one saved
    /// level and one purchase flag.
    /// </summary>
    public static void Save(string Name, int Level, bool isBuy)
    {
        PlayerPrefs.SetInt(Name + "level", Level);
        PlayerPrefs.SetString(Name + "isBuy", isBuy.ToString());
    }
    public static void SaveLevel(string Name, int Level)
    {
        PlayerPrefs.SetInt(Name + "level", Level);
    }

    public static void SaveEXP(string Name, int EXP)
    {
        PlayerPrefs.SetInt(Name + "EXP", EXP);
    }

    public static void SaveIsBuy(string Name, bool isBuy)
    {
        PlayerPrefs.SetString(Name + "isBuy", isBuy.ToString());
    }


    /// <summary>
    /// Returns 0 for a name that was never saved, and Awake treats that as a hero's first run.
    /// </summary>
    public static int ReadLevel(string Name)
    {
        return PlayerPrefs.GetInt(Name + "level");
    }
    public static int ReadEXP(string Name)
    {
        return PlayerPrefs.GetInt(Name + "EXP");
    }
    /// <summary>
    /// The flag is stored as the text from bool.ToString, "True" or "False". A missing key falls
    /// back to "false", so an unsaved item reads as not bought.
    /// </summary>
    public static bool ReadisBuy(string Name)
    {
        bool isBuy = bool.Parse(PlayerPrefs.GetString(Name + "isBuy", "false"));

        return isBuy;
    }
    #endregion

    // Use this for initialization
    void Awake()
    {
        self = this;

        // When ClearData is ticked in the Inspector, every saved key is erased on each Awake,
        // except on Android.
        if (ClearData && Application.platform != RuntimePlatform.Android)
        {
            PlayerPrefs.DeleteAll();
        }

        // 获取渠道ID
        channelId = AldeniaManager.self.JudgeChannel();
        AutoOpenWindow = AldeniaManager.self.JudgeChannel_2();

        // 小米渠道
        Xiaomi = false;
        UUC = false;

        #region make gold

        // Each read falls back to a default and writes the result back. On first launch music
        // becomes "True" and gold 1000, and existing values are kept.
        PlayerPrefs.SetString("isPlayMusic", PlayerPrefs.GetString("isPlayMusic", "True"));
        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold",1000));

        #region 数值读取与保存
        // hat, clothes and shoes all come from the "weapon2" resource, and their readers tell them
        // apart by id range.
        atm = ATMData.readATMData("Hero", atm.Length);
        equipment = EquipmentData.readEquipmentData("Equipment", equipment.Length);
        talent = TalentData.readTalentData("Talent", talent.Length);
        weapon = WeaponData.readWeaponData("Weapon", weapon.Length);
        hat = HatData.readHatData("weapon2", hat.Length);
        clothes = ClothesData.readClothesData("weapon2", clothes.Length);
        shoes = ShoesData.readShoesData("weapon2", shoes.Length);
        pet = PetData.readPetData("pet", pet.Length);

        for (int i = 0; i < atm.Length; i++)
        {
            // A level of 0 means the hero was never saved. The hero gets level 1 and EXP 0, and
            // only hero 0 starts as bought.
            if(PlayerPrefs.GetInt(atm[i].name + "level") == 0)
            {
                SaveEXP(atm[i].name, 0);
                if (i == 0)
                {
                    Save(atm[i].name, 1, true);
                }
                else
                {
                    Save(atm[i].name, 1, false);
                }
            }
            // Each hero takes a consecutive block of the shared table. With n slots per hero, hero
            // i gets entries i*n to i*n+n-1; with 6 weapon slots, hero 2 gets weapon[12] to
            // weapon[17]. Five heroes times the slot count must fit within the table length.
            for (int ii = 0; ii < atm[i].weapon.Length; ii++)
            {
                atm[i].weapon[ii] = weapon[i * atm[i].weapon.Length + ii];
            }
            for (int ii = 0; ii < atm[i].hat.Length; ii++)
            {
                atm[i].hat[ii] = hat[i * atm[i].hat.Length + ii];
            }
            for (int ii = 0; ii < atm[i].clothes.Length; ii++)
            {
                atm[i].clothes[ii] = clothes[i * atm[i].clothes.Length + ii];
            }
            for (int ii = 0; ii < atm[i].shoes.Length; ii++)
            {
                atm[i].shoes[ii] = shoes[i * atm[i].shoes.Length + ii];
            }

        }

        #endregion

        #region 其他道具的保存宣读
        // The first equipment is marked bought on every launch.
        SaveIsBuy(equipment[0].name, true);
        // The equipmentF flag makes this block run once per save: each stone count gains 10 and
        // all equipment starts at level 1.
        if (PlayerPrefs.GetInt("equipmentF",0) == 0)
        {
            PlayerPrefs.SetInt("PurpleS", PlayerPrefs.GetInt("PurpleS")+10);
            PlayerPrefs.SetInt("BlueS", PlayerPrefs.GetInt("BlueS") + 10);
            PlayerPrefs.SetInt("RedS", PlayerPrefs.GetInt("RedS") + 10);
            PlayerPrefs.SetInt("GreenS", PlayerPrefs.GetInt("GreenS") + 10);
            PlayerPrefs.SetInt("YellowS", PlayerPrefs.GetInt("YellowS") + 10);
            PlayerPrefs.SetInt("equipmentF", 1);
            for (int i = 0; i < equipment.Length; i++)
            {
                SaveLevel(equipment[i].name, 1);
            }
        }
        // Every talent is marked bought on every launch.
        for (int i = 0; i < talent.Length; i++)
        {
            SaveIsBuy(talent[i].name, true);
        }
        for (int i = 0; i < atm.Length; i++)
        {
            // For each hero, marks weapon i*6 as bought. That is the start of each hero's block
            // when blocks are 6 weapons long.
            SaveIsBuy(Loading.weapon[i * 6].name,true);
        }
        // Pet 0 is marked owned on every launch.
        SaveIsBuy(Loading.pet[0].name, true);
        // GetInt returns -1 both for a missing key and for a stored -1. This step therefore only
        // writes -1 when the key is absent or already -1, and any other saved pet choice is kept.
        if(PlayerPrefs.GetInt("PlayPet", -1) == -1)
        {
            PlayerPrefs.SetInt("PlayPet", -1);
        }
        #endregion
        #endregion


    }
    private IEnumerator LoadAB()
    {
        // Downloads only when the saved curVersion equals nextVersion. LoadFromCacheOrDownload
        // reuses a cached bundle with the same version number instead of fetching it again.
        if(PlayerPrefs.GetInt("curVersion") == Data.Self.nextVersion)
        {
            WWW downloadWWW = WWW.LoadFromCacheOrDownload
                (Data.Self.address, Data.Self.nextVersion);// 代表你要下载的资源和AB包的版本号

            yield return downloadWWW;
        }
    }



    /// <summary>
    /// 设置图片，通过sprite设置相应的图片，用在数值（等级，价格）上
    /// </summary>
    /// <param name="num">value5</param>
    /// <param name="image">array</param>
    /// <param name="sprite">array</param>
    public void SetImg(int num, Image[] image,Sprite[] sprite)
    {
        // digitCount is the digit count. The most significant digit goes into image[0]. This assumes num
        // is not negative and that image has at least digitCount slots.
        int digitCount = num.ToString().Length;
        for (int i = 0; i < digitCount; i++)
        {

            // Substring(i) drops the first i digits, and dividing by 10^(digitCount-1-i) keeps the
            // first remaining digit. For 472: i=0 gives 472/100=4, i=1 gives 72/10=7, i=2 gives
            // 2/1=2. sprite must therefore hold the digit sprites in order from 0 to 9.
            image[i].sprite = sprite[int.Parse(num.ToString().Substring(i)) / (int)Mathf.Pow(10, digitCount - 1 - i)];
            image[i].gameObject.SetActive(true);

        }
        // Slots past the number's digits are hidden, so no digits from an earlier, longer number
        // stay visible.
        for (int i = digitCount; i < image.Length; i++)
        {
            image[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The GameObject is switched off around the wipe, so its components receive OnDisable and then
    /// OnEnable. The wipe leaves PlayTimes set to 100.
    /// </summary>
    public void DeletAll()
    {
        transform.gameObject.SetActive(false);
        PlayerPrefs.DeleteAll();
        //保存免费次数100次
        PlayerPrefs.SetInt("PlayTimes", 100);

        transform.gameObject.SetActive(true);
    }
    /// <summary>
    /// 点击一下会短暂性采集到点击事件
    /// </summary>
    /// <returns></returns>
    public bool SetShiled()
    {
        // Returns true when a click comes within 0.3 s of the last accepted one. A click outside
        // that window returns false and starts a new one.
        if (Shiled)
        {
            return true;
        }
        else
        {
            Shiled = true;
            StartCoroutine(ShieldButton());
            return false;
        }
    }

    private IEnumerator ShieldButton()
    {
        // WaitForSeconds counts scaled game time, so the window stretches with Time.timeScale.
        yield return new WaitForSeconds(0.3f);
        Shiled = false;
    }

    //解析json格式，初始化礼包分类
    public void AnalysisSpecialGiftBox()
    {
        // The lists are rebuilt on every call, so parsing again does not duplicate entries.
        figureGift = new List<SpecialGiftBoxData>();
        normalGift = new List<SpecialGiftBoxData>();
        weaponGift = new List<SpecialGiftBoxData>();
        // SpecialGiftBox and specialGiftBox must both be set before this call, and specialGiftBox
        // must be at least as long as the string array.
        for (int i = 0; i < SpecialGiftBox.Length; i++)
        {
            // Each string has the form giftId_faceId_times_probability. For example, "3_2_5_40"
            // gives gift 3, face 2, 5 times and probability 40. Fewer than four fields, or a field
            // that is not a number, makes this throw.
            string[] fields = SpecialGiftBox[i].Split('_');
            specialGiftBox[i] = new SpecialGiftBoxData();
            specialGiftBox[i].giftId = int.Parse(fields[0]);
            specialGiftBox[i].faceId = int.Parse(fields[1]);
            specialGiftBox[i].times = int.Parse(fields[2]);
            specialGiftBox[i].probability = int.Parse(fields[3]);
        }

        Debug.Log(specialGiftBox.Length);

        for(int i = 0; i < specialGiftBox.Length; i++)
        {
            // Face 1 goes to the figure list, face 2 to the normal list, and any other value to
            // the weapon list. Each raises its screen's flag, and this method never clears those
            // flags.
            if(specialGiftBox[i].faceId == 1)
            {
                figureGift.Add(specialGiftBox[i]);
                MainUI.isSpecialGiftBox = true;
            }
            else if(specialGiftBox[i].faceId == 2)
            {
                normalGift.Add(specialGiftBox[i]);
                NormalInterface.isSpecialGiftBox = true;
            }
            else
            {
                weaponGift.Add(specialGiftBox[i]);
                WeaponInterface.isSpecialGiftBox = true;
            }
        }
    }
}

/// <summary>
/// Serializable, so Unity can show and save its fields in the Inspector when it is used in
/// serialized lists or arrays.
/// </summary>
[System.Serializable]
public class Items
{
    public string name;//物品名字
    public string CName;//物品名字
    public int min;//最小数量
    public int max;//最大数量
    public int probability;//概率
    public int num;//随机数量
    public Sprite sprite;//图片
    public int BGID;//背景
    public Sprite NameSprite;
}
