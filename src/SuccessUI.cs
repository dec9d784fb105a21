/*
 * Runs the victory screen after a level. On enable it scores up to three stars, credits the run's
 * drops, experience and coins to PlayerPrefs, applies one-time level rewards and advances
 * progress. The stars coroutine then lights the stars one by one before sliding the top and bottom
 * panels in. ButtContinue leads to a box stage where ClickBox rolls contents for six normal boxes
 * and one VIP box into boxData. ClickBlank credits the chosen box, or ReceiveAll charges diamonds
 * and credits every box, before the "kong" scene loads. OnDisable restores sprites, panel
 * positions and active states so the next enable starts from the same layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using LitJson;

public class SuccessUI : MonoBehaviour {

    public Sprite StarImg; //星星
    public Sprite StarImg2;  //灰色星星
    public Sprite RightImg; //实心圈
    public Sprite WrongImg;  //空心圈
    /// <summary>
    /// Stars and Rights are walked in parallel. StarShow uses Rights 0 to 2 for the time, health
    /// and win checks, and OnDisable loops both by Stars.Length.
    /// </summary>
    public Image[] Stars;
    public Image[] Rights;

    //获取物品
    public GameObject[] Get;
    /// <summary>
    /// Get, GetValue and GetImg are parallel slots. UpdateItems packs item drops into slots 0 to 3,
    /// and slots 4 and 5 always show experience and coins.
    /// </summary>
    public Text[] GetValue;
    public Image[] GetImg;

    public static bool time;
    public static bool blood;
    /// <summary>
    /// Static, and set from the wave totals in OnEnable before UpdateItems reads them.
    /// </summary>
    public static int Exp;
    public static int Money;

    public GameObject _Base;
    public GameObject _clickMe;
    public Transform top;
    public Transform below;
    public float TopY;//向上动画过程距离
    public float Toptime;//动画总耗时
    public float loopTime;
    public float loopY;
    public int loopNum;
    /// <summary>
    /// Captured in OnEnable before any tween moves the panels, so OnDisable can put them back.
    /// </summary>
    private Vector3 topStartPos;
    private Vector3 belowStartPos;

    /// <summary>
    /// One button per channel; Awake activates only the entry whose index equals Loading.channelId.
    /// </summary>
    public GameObject[] BtnBuyAll;

    public float delay;
    /// <summary>
    /// Stars earned this run, 0 to 3. StarShow sets it, and the stars coroutine and the victory log
    /// read it.
    /// </summary>
    private int StarNum;
    public Image SpecailThing;
    private int BigBook;
    private int SmallBook;
    private int PetFood;
    private int WeaponStone;
    private int PurpleS;
    private int BlueS;
    private int RedS;
    private int GreenS;
    private int YellowS;
    private int Diamond;
    private int BlueBook;
    private int PurpleBook;
    private int YellowBook;
    public Sprite BigBookImg;
    public Sprite SmallBookImg;
    public Sprite PetFoodImg;
    public Sprite WeaponStoneImg;
    public Sprite PurpleSImg;
    public Sprite BlueSImg;
    public Sprite RedSImg;
    public Sprite GreenSImg;
    public Sprite YellowSImg;
    public Sprite DiamondImg;
    public Sprite BlueBookImg;
    public Sprite PurpleBookImg;
    public Sprite YellowBookImg;

    public GameObject[] GoodsBoxs;
    public Goods[] goods;
    public GameObject ScreenImg;
    public GameObject[] BeSelect;
    public Sprite norStage;
    public Sprite BeSelectStage;
    public Sprite norBox;
    public Sprite BeSelectBox;
    public Sprite BeVipBox;
    public Sprite norVipBox;
    public GameObject Get0;
    public Transform Get0_get;
    private Transform get;
    public GameObject kai;

    /// <summary>
    /// Roll-to-reward tables. Each entry covers rolls in the half-open range [Min, Max); see
    /// NDetermine and VDetermine.
    /// </summary>
    public ItemsRange[] NormalBox;
    public ItemsRange[] VIPBox;
    /// <summary>
    /// Index of the opened box. The last index of GoodsBoxs is the VIP box.
    /// </summary>
    private int SelectId;

    //盒子随机数
    private int[] boxRolls = new int[7];
    //个数
    private BoxData[] boxData = new BoxData[7];

    /// <summary>
    /// Set before this screen is enabled. win grants the third star, and PointName prefixes the
    /// PlayerPrefs key for the best star count.
    /// </summary>
    public static bool win = true;
    public static string PointName = string.Empty;

    void Awake()
    {
        // If channelId matches no index, every buy-all button stays hidden.
        for (int i = 0; i < BtnBuyAll.Length; i++)
        {
            if (i == Loading.channelId)
            {
                BtnBuyAll[i].SetActive(true);
            }
            else
            {
                BtnBuyAll[i].SetActive(false);
            }
        }
    }



    void OnEnable()
    {
        DoubleGiftBoxDataManager.Instances.OpenDoubleGiftBox(5);     
        // Boss levels spend one challenge attempt of the current point and store the new count
        // under a per-point key.
        if (LoadInterface.Names.StartsWith("Boss"))
        {
            NormalInterface.self.chanllengeTimes[NormalInterface.CurrPoint]--;
            PlayerPrefs.SetInt("chanllengeTimes" + NormalInterface.CurrPoint, NormalInterface.self.chanllengeTimes[NormalInterface.CurrPoint]);
        }
        Player.Self.automatic = false;
        AudioManager.self.WinSound();
        topStartPos = top.localPosition;
        belowStartPos = below.localPosition;
        AudioManager.self.Bgm.Stop();
        UIManager.Self.Fightui.SetActive(false);
        _Base.SetActive(true);
        _clickMe.SetActive(false);
        //经验金币
        Exp = NpcWave.npcWave.levelExp;
        // Money adds the coins picked up during play to the wave's level reward.
        Money = NpcWave.npcWave.levelCoins + Player.Self.playcoins;
        //星级判定
        StarNum = 0;
        StarShow();


        //宝箱数组
        for (int i = 0; i < boxData.Length; i++)
        {
            //生成宝箱数据
            boxData[i] = new BoxData();
        }
        // Started by name so the coroutine can later stop itself with StopCoroutine and the same
        // name.
        StartCoroutine("stars", 0);

        UpdateItems();

        // Progress only moves forward; replaying an earlier point leaves PassPoint unchanged.
        if (NormalInterface.PassPoint < NormalInterface.CurrPoint)
        {
            NormalInterface.PassPoint = NormalInterface.CurrPoint;
            PlayerPrefs.SetInt("PassPoint", NormalInterface.PassPoint);
        }
        // The PlayTimes key works as a stepwise counter. Each check below advances it only when it
        // holds the expected value and the named level was just cleared, so each step happens
        // once.
        if (PlayerPrefs.GetInt("PlayTimes") == 0)
        {
            PlayerPrefs.SetInt("PlayTimes", 1);
        }
        if (PlayerPrefs.GetInt("PlayTimes") == 3 && LoadInterface.Names.Equals("1-2"))
        {
            PlayerPrefs.SetInt("PlayTimes", 4);
        }
        if (PlayerPrefs.GetInt("PlayTimes") == 5 && LoadInterface.Names.Equals("1-3"))
        {
            PlayerPrefs.SetInt("PlayTimes", 6);
        }else if (PlayerPrefs.GetInt("PlayTimes") == 6 && LoadInterface.Names.Equals("1-4"))
        {
            PlayerPrefs.SetInt("PlayTimes", 7);
        }

        //获得物品: 于第5关结算
        if (PlayerPrefs.GetInt("PlayTimes") == 109 && LoadInterface.Names.Equals("1-5"))
        {
            // Marks an equipment item as owned and moves the counter on, so the grant is not
            // repeated.
            Loading.SaveIsBuy("迪迦头盔", true);
            PlayerPrefs.SetInt("PlayTimes", 10);
        }
        //获得物品: 于第8关结算
        if (PlayerPrefs.GetInt("PlayTimes") == 110 && LoadInterface.Names.Equals("1-8"))
        {
            Debug.Log("1-8");
            Loading.SaveIsBuy("迪迦之靴", true);
            PlayerPrefs.SetInt("PlayTimes", 11);
        }
        //获得物品: 于第10关结算
        if (PlayerPrefs.GetInt("PlayTimes") == 120 && LoadInterface.Names.Equals("1-10"))
        {
            Loading.SaveIsBuy("迪迦布甲", true);
            // This grant also sets the item's level to 5.
            Loading.SaveLevel("迪迦布甲", 5);
            PlayerPrefs.SetInt("PlayTimes", 12);
        }
        //通关宝石奖励

        switch (LoadInterface.Names)
        {
            // First-clear rewards use the level name itself as a PlayerPrefs flag: 0 until paid,
            // then 1, so replays pay nothing. For example, the first clear of 2-10 adds 150
            // diamonds and one purple book.
            case "1-5":
                if (PlayerPrefs.GetInt(LoadInterface.Names) == 0)
                {
                    PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") + 50);
                    PlayerPrefs.SetInt("BlueBook", PlayerPrefs.GetInt("BlueBook") + 1);
                    PlayerPrefs.SetInt(LoadInterface.Names, 1);
                }
                break;
            case "1-10":
                if (PlayerPrefs.GetInt(LoadInterface.Names) == 0)
                {
                    PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") + 100);
                    PlayerPrefs.SetInt("BlueBook", PlayerPrefs.GetInt("BlueBook") + 3);
                    PlayerPrefs.SetInt(LoadInterface.Names, 1);
                }
                break;
            case "2-5":
                if (PlayerPrefs.GetInt(LoadInterface.Names) == 0)
                {
                    PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") + 50);
                    PlayerPrefs.SetInt("BlueBook", PlayerPrefs.GetInt("BlueBook") + 1);
                    PlayerPrefs.SetInt(LoadInterface.Names, 1);
                }
                break;
            case "2-10":
                if (PlayerPrefs.GetInt(LoadInterface.Names) == 0)
                {
                    PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") + 150);
                    PlayerPrefs.SetInt("PurpleBook", PlayerPrefs.GetInt("PurpleBook") + 1);
                    PlayerPrefs.SetInt(LoadInterface.Names, 1);
                }
                break;
            case "3-5":
                if (PlayerPrefs.GetInt(LoadInterface.Names) == 0)
                {
                    PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") + 100);
                    PlayerPrefs.SetInt("PurpleBook", PlayerPrefs.GetInt("PurpleBook") + 1);
                    PlayerPrefs.SetInt(LoadInterface.Names, 1);
                }
                break;
            case "3-10":
                if (PlayerPrefs.GetInt(LoadInterface.Names) == 0)
                {
                    PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") + 200);
                    PlayerPrefs.SetInt("PurpleBook", PlayerPrefs.GetInt("PurpleBook") + 2);
                    PlayerPrefs.SetInt(LoadInterface.Names, 1);
                }
                break;
            case "4-5":
                if (PlayerPrefs.GetInt(LoadInterface.Names) == 0)
                {
                    PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") + 100);
                    PlayerPrefs.SetInt("PurpleBook", PlayerPrefs.GetInt("PurpleBook") + 1);
                    PlayerPrefs.SetInt(LoadInterface.Names, 1);
                }
                break;
            case "4-10":
                if (PlayerPrefs.GetInt(LoadInterface.Names) == 0)
                {
                    PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") + 250);
                    PlayerPrefs.SetInt("YellowBook", PlayerPrefs.GetInt("YellowBook") + 2);
                    PlayerPrefs.SetInt(LoadInterface.Names, 1);
                }
                break;
        }
        // Stores FightUI.SetFree on every victory.
        PlayerPrefs.SetInt("SetFree", FightUI.SetFree);
    }
    void OnDisable()
    {
        // Puts every star back to the grey sprite and every mark back to the hollow circle, then
        // hides them, ready for StarShow on the next enable.
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].sprite = StarImg2;
            Rights[i].sprite = WrongImg;
            Stars[i].gameObject.SetActive(false);
            Rights[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < Get.Length; i++)
        {
            Get[i].gameObject.SetActive(false);
        }

        // Restores the closed-box layout: box panels shown, stages and boxes on their normal
        // sprites, and revealed goods hidden.
        for (int i = 0; i < GoodsBoxs.Length; i++)
        {
            GoodsBoxs[i].SetActive(true);
            BeSelect[i].GetComponent<Image>().sprite = norStage;
            goods[i].good.GetComponent<Image>().sprite = norBox;
            goods[i].good.SetActive(false);
        }
        // Index 6 is the VIP slot, matching the seven-entry boxRolls and boxData arrays, so it
        // gets the closed VIP sprite instead of the normal one.
        goods[6].good.GetComponent<Image>().sprite = norVipBox;
        ScreenImg.SetActive(false);

        top.localPosition = topStartPos;
        // DOKill stops any tween still running so it cannot move the panel off its restored start
        // position.
        top.DOKill();
        below.localPosition = belowStartPos;
        below.DOKill();
        // Undoes any offset left by the shake tween in the stars coroutine.
        transform.localPosition = Vector3.zero;
        kai.SetActive(false);
    }

    /// <summary>
    /// Lights one star per call and chains itself. Each call waits delay seconds, lights star i,
    /// shakes the screen and starts a new run for i + 1; once i reaches StarNum it slides the
    /// panels in. For example, StarNum 2 with delay 0.5 lights star 0 at 0.5 s and star 1 at 1 s,
    /// then moves the panels at 1.5 s.
    /// </summary>
    IEnumerator stars(int i)
    {

        yield return new WaitForSeconds(delay);

        int a = i;
        if (a < StarNum)
        {
            Stars[a].sprite = StarImg;
            Stars[a++].gameObject.SetActive(true);

            // The shake is six 0.05 s yoyo moves to local Y 10, starting after 0.3 s, followed by
            // an exact snap back to zero.
            transform.DOLocalMoveY(10, 0.05f).SetLoops(6, LoopType.Yoyo).SetDelay(0.3f).OnComplete(() => { transform.localPosition = Vector3.zero; });
            StartCoroutine("stars", a);
        }
        else
        {
            StopCoroutine("stars");

            // Slides top to local Y 247 and below to -14 over 0.5 s. The tutorial opens only after
            // the lower panel arrives, and only while PlayTimes is still 1.
            top.DOLocalMoveY(247, 0.5f);
            below.DOLocalMoveY(-14, 0.5f).OnComplete(() =>
            {
                if (PlayerPrefs.GetInt("PlayTimes") == 1)
                {
                    Teach.num = 2;
                    UIManager.Self.Teach.SetActive(true);
                }
            });
        }
    }

    /// <summary>
    /// Awards up to three stars: for finishing within 300 seconds of Player.Self.starttime, for
    /// ending with at least half health, and for the static win flag. Each condition met fills its
    /// matching Rights mark. Health is divided as floats, so 40 of 100 gives 0.4 and misses the
    /// second star. The stored best under PointName + "StarNum" is only raised, never lowered.
    /// </summary>
    private void StarShow()
    {
        for (int i = 0; i < 3; i++)
        {
            Rights[i].gameObject.SetActive(true);
        }
        if (Time.time - Player.Self.starttime <= 300)
        {
            StarNum++;
            Rights[0].sprite = RightImg;
        }
        if ((float)Player.Self.curHp / (float)Player.Self.HP >= .5f)
        {
            StarNum++;
            Rights[1].sprite = RightImg;
        }
        if (win)
        {
            StarNum++;
            Rights[2].sprite = RightImg;
        }

        if (StarNum > PlayerPrefs.GetInt(PointName + "StarNum"))
        {
            PlayerPrefs.SetInt(PointName + "StarNum", StarNum);
        }
    }

    /// <summary>
    /// Leaves for the "kong" scene and the main menu without the box stage, so no box reward is
    /// credited.
    /// </summary>
    public void ButtReturn()
    {
        Application.LoadLevel("kong");
        gameObject.SetActive(false);
        UIManager.Self.mainUI.SetActive(true);
        UIManager.Self.Fightui.SetActive(false);
    }

    public void ButtContinue()
    {
        // The "shiwan" level skips the box stage and exits straight to the "kong" scene with the
        // loading screen shown.
        if (LoadInterface.Names == "shiwan")
        {
            gameObject.SetActive(false);
            UIManager.Self.Fightui.SetActive(false);
            LoadInterface.isExit = true;
            LoadInterface.Names = "kong";
            Application.LoadLevel("kong");
            UIManager.Self.LoadingUI.SetActive(true);
            return;
        }

        // Otherwise the result panel is swapped for the box panel, the victory log is sent, and
        // the HP and MP bars are refilled for display.
        _Base.SetActive(false);
        _clickMe.SetActive(true);
        UIManager.Self.Fightui.SetActive(false);

        SetDeathLog();

        UIManager.Self.playHpSlider.fillAmount = 1;
        UIManager.Self.playMpSlider.fillAmount = 1;
    }

    /// <summary>
    /// Copies the run's pickups from Player.Self, adds each positive count to its PlayerPrefs total
    /// and lists it in the next free Get slot. j packs the slots: if only diamonds and weapon
    /// stones were found, diamonds take slot 0 and stones slot 1.
    /// </summary>
    private void UpdateItems()
    {
        BigBook = Player.Self.bbooks;
        SmallBook = Player.Self.sbooks;
        Diamond = Player.Self.diamond;
        WeaponStone = Player.Self.stone;
        PetFood = Player.Self.petfoods;
        BlueBook = Player.Self.bluejz;
        PurpleBook = Player.Self.zisejz;
        YellowBook = Player.Self.jinsejz;

        int j = 0;
        if (BigBook > 0)
        {
            int OldBigBook = PlayerPrefs.GetInt("BigBook");
            PlayerPrefs.SetInt("BigBook", BigBook + OldBigBook);
            GetValue[j].text = "+" + BigBook;
            GetImg[j].sprite = BigBookImg;
            Get[j].SetActive(true);
            j++;
        }

        if (SmallBook > 0)
        {
            int OldSmallBook = PlayerPrefs.GetInt("SmallBook");
            PlayerPrefs.SetInt("SmallBook", SmallBook + OldSmallBook);
            GetValue[j].text = "+" + SmallBook;
            GetImg[j].sprite = SmallBookImg;
            Get[j].SetActive(true);
            j++;
        }
        if (Diamond > 0)
        {
            int OldDiamond = PlayerPrefs.GetInt("Diamond");
            PlayerPrefs.SetInt("Diamond", Diamond + OldDiamond);
            GetValue[j].text = "+" + Diamond;
            GetImg[j].sprite = DiamondImg;
            Get[j].SetActive(true);
            j++;
        }
        if (WeaponStone > 0)
        {
            int OldWeaponStone = PlayerPrefs.GetInt("WeaponStone");
            PlayerPrefs.SetInt("WeaponStone", WeaponStone + OldWeaponStone);
            GetValue[j].text = "+" + WeaponStone;
            GetImg[j].sprite = WeaponStoneImg;
            Get[j].SetActive(true);
            j++;
        }
        // Pet food has no slot of its own here; it is saved without being shown.
        if (PetFood > 0)
        {
            PlayerPrefs.SetInt("PetFood", PetFood + PlayerPrefs.GetInt("PetFood"));
        }
        // The book chain is exclusive. Only the first of blue, purple and yellow with a positive
        // count, in that order, is added and shown in SpecailThing; if none is positive, its
        // parent is hidden.
        if (BlueBook > 0)
        {
            int OldBlueBook = PlayerPrefs.GetInt("BlueBook");
            PlayerPrefs.SetInt("BlueBook", BlueBook + OldBlueBook);
            SpecailThing.sprite = BlueBookImg;
            SpecailThing.transform.parent.gameObject.SetActive(true);
        }
        else if (PurpleBook > 0)
        {
            int OldPurpleBook = PlayerPrefs.GetInt("PurpleBook");
            PlayerPrefs.SetInt("PurpleBook", PurpleBook + OldPurpleBook);
            SpecailThing.sprite = PurpleBookImg;
            SpecailThing.transform.parent.gameObject.SetActive(true);
        }
        else if (YellowBook > 0)
        {
            int OldYellowBook = PlayerPrefs.GetInt("YellowBook");
            PlayerPrefs.SetInt("YellowBook", YellowBook + OldYellowBook);
            SpecailThing.sprite = YellowBookImg;
            SpecailThing.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            SpecailThing.transform.parent.gameObject.SetActive(false);
        }

        //加经验加金币
        Get[4].SetActive(true);
        Get[5].SetActive(true);
        GetValue[4].text = "+" + Exp;
        GetValue[5].text = "+" + Money;
        // Experience is stored under the current character's name, then Calcuiate(null) runs on
        // FigureInterface.self. Coins go to the shared Gold total, and the top bar is refreshed.
        int oldexp = Loading.ReadEXP(FigureInterface.CurrAtm.name);
        Loading.SaveEXP(FigureInterface.CurrAtm.name, oldexp + Exp);
        FigureInterface.self.Calcuiate(null);
        int oldGold = PlayerPrefs.GetInt("Gold");
        PlayerPrefs.SetInt("Gold", oldGold + Money);
        TopInterface.self.UpdateGold();
    }

    public void ClickBox(int id)
    {
        // Opening the last box needs the isVip string to be exactly "true". Otherwise the VIP
        // window opens with its origin page set, and nothing is rolled.
        if (id == GoodsBoxs.Length - 1 && PlayerPrefs.GetString("isVip") != "true")
        {
            UIManager.Self.VIPFace.SetActive(true);
            VIPInterface.oripage = "翻牌界面";
            return;
        }

        kai.SetActive(true);

        SelectId = id;
        // Marks the chosen stage and box. SetNativeSize resizes the image to the new sprite.
        BeSelect[id].GetComponent<Image>().sprite = BeSelectStage;
        if (id != GoodsBoxs.Length - 1)
        {
            goods[id].good.GetComponent<Image>().sprite = BeSelectBox;
            goods[id].good.GetComponent<Image>().SetNativeSize();
        }
        else
        {
            goods[id].good.GetComponent<Image>().sprite = BeVipBox;
            goods[id].good.GetComponent<Image>().SetNativeSize();
        }
        ScreenImg.SetActive(true);

        #region 普通盒子随机
        //开前6个普通箱子
        for (int i = 0; i < GoodsBoxs.Length - 1; i++)
        {
            // Every normal box is rolled, not only the chosen one, so DesGet can reveal them all
            // and ReceiveAll can credit them all. Integer Range(0, 101) returns 0 to 100
            // inclusive.
            boxRolls[i] = UnityEngine.Random.Range(0, 101);
            goods[i].good.GetComponent<Image>().sprite = BeSelectBox;
            // NDetermine is called again for each field, but it is deterministic for the same
            // boxRolls[i], so sprite, text, name and count all agree.
            goods[i].GoodsImg.sprite = NormalBox[NDetermine(boxRolls[i])].sprite;
            goods[i].GoodsText.text = NormalBox[NDetermine(boxRolls[i])].num.ToString();
            boxData[i].name = NormalBox[NDetermine(boxRolls[i])].name;
            boxData[i].num = NormalBox[NDetermine(boxRolls[i])].num;
        }
        #endregion

        #region VIP盒子随机
        //开VIP箱子
        int vipRoll = UnityEngine.Random.Range(0, 111);
        // The VIP roll runs from 0 to 110 inclusive and uses the VIP table. It is filled even when
        // a normal box was chosen.
        goods[GoodsBoxs.Length - 1].good.GetComponent<Image>().sprite = BeVipBox;
        goods[GoodsBoxs.Length - 1].GoodsImg.sprite = VIPBox[VDetermine(vipRoll)].sprite;
        goods[GoodsBoxs.Length - 1].GoodsText.text = VIPBox[VDetermine(vipRoll)].num.ToString();
        boxData[GoodsBoxs.Length - 1].name = VIPBox[VDetermine(vipRoll)].name;
        boxData[GoodsBoxs.Length - 1].num = VIPBox[VDetermine(vipRoll)].num;
        #endregion

        // Runs after the sprites above are set, so the copy it makes shows the opened box.
        SetGet0();
    }

    private void SetGet0()
    {
        // Shows a copy of the chosen box under Get0_get at unit scale and the local origin, then
        // schedules DesGet by name 1.5 seconds later.
        Get0.SetActive(true);
        get = Instantiate(goods[SelectId].good.transform) as Transform;
        get.SetParent(Get0_get);
        get.localScale = Vector3.one;
        get.localPosition = Vector3.zero;
        get.gameObject.SetActive(true);
        Invoke("DesGet", 1.5f);
    }

    private void DesGet()
    {
        // Removes the copy, hides every box panel and shows every revealed item, so the player
        // sees what each box held.
        Get0.SetActive(false);
        Destroy(get.gameObject);
        for (int i = 0; i < GoodsBoxs.Length; i++)
        {
            GoodsBoxs[i].gameObject.SetActive(false);
            goods[i].good.SetActive(true);
        }
    }

    //普通盒子+VIP盒子随机数
    public int NDetermine(int num)
    {
        // Scans the whole table and keeps the last entry whose [Min, Max) holds num; with no match
        // the result stays 0. For example, with [0,60), [60,90) and [90,101), a roll of 90 maps to
        // 2 and a roll of 59 maps to 0.
        int j = 0;
        for (int i = 0; i < NormalBox.Length; i++)
        {
            if (num >= NormalBox[i].Min && num < NormalBox[i].Max)
            {
                j = i;
            }
        }
        return j;
    }
    public int VDetermine(int num)
    {
        // Same lookup over VIPBox, used with rolls from 0 to 110.
        int j = 0;
        for (int i = 0; i < VIPBox.Length; i++)
        {
            if (num >= VIPBox[i].Min && num < VIPBox[i].Max)
            {
                j = i;
            }
        }
        return j;
    }

    /// <summary>
    /// Credits only the chosen box, adding its count to the PlayerPrefs total keyed by the item
    /// name; a key never set reads as 0. It then exits to the "kong" scene and clears the battle
    /// lists.
    /// </summary>
    public void ClickBlank()
    {
        //读取该物品总数
        int sum = PlayerPrefs.GetInt(boxData[SelectId].name, 0);
        //加上物品数量
        sum += boxData[SelectId].num;
        PlayerPrefs.SetInt(boxData[SelectId].name, sum);

        gameObject.SetActive(false);
        UIManager.Self.Fightui.SetActive(false);
        LoadInterface.isExit = true;
        LoadInterface.Names = "kong";
        Application.LoadLevel("kong");
        UIManager.Self.LoadingUI.SetActive(true);
        Data.Self._Batterys.Clear();
        Data.Self._Enemys.Clear();
    }

    public void ReceiveAll()
    {
        // Account both charges diamonds and credits the boxes. If the charge fails, this screen
        // stays open and nothing changes.
        if (Account())
        {
            gameObject.SetActive(false);
            // Same exit as ClickBlank, with the character panel opened as well.
            MainUI.self.FigureFace.SetActive(true);
            UIManager.Self.Fightui.SetActive(false);
            LoadInterface.isExit = true;
            LoadInterface.Names = "kong";
            Application.LoadLevel("kong");
            UIManager.Self.LoadingUI.SetActive(true);
            Data.Self._Batterys.Clear();
            Data.Self._Enemys.Clear();
        }
    }

    public void SetDeathLog()
    {
        // Builds a victory record for Logment. A nonzero BossGuanqia becomes the chapter level and
        // is then reset to 0, so it applies to one log only; otherwise CurrPoint is used.
        DeathLog deathlog = new DeathLog();
        deathlog.score = 0;//出现0分
        deathlog.distance = 0;//出现0米
        if (NormalInterface.BossGuanqia != 0)
        {
            deathlog.capterLevel = NormalInterface.BossGuanqia;
            NormalInterface.BossGuanqia = 0;
        }
        else
        {
            deathlog.capterLevel = NormalInterface.CurrPoint;
        }
        deathlog.reviveCnt = Player.Self.reviveCount;
        // Revive counts are written after the "28_" prefix; for example, 2 revives gives "28_2".
        deathlog.itemConsume = "28_" + Player.Self.reviveCount;
        deathlog.diamond = TopInterface.Diamond;
        deathlog.result = 1;//胜利
        deathlog.itemHave = "28_" + PlayerPrefs.GetInt("ReLiveStone");
        deathlog.achieveStar = StarNum;
        deathlog.coinGet = Player.Self.playcoins;
        // Play time in whole seconds, truncated by the int cast.
        deathlog.capterTime = (int)(Time.time - Player.Self.starttime);
        deathlog.hard = 0;//玩家选择的难度
        // Underscore-joined fields: play type, character level, two zeros, weapon id, weapon
        // level, two zeros, chapter level. The atm table is indexed by CurrAtm.id - 1.
        deathlog.heroProperty = Player.Self.playType + "_" +
            FigureInterface.AtmLevel + "_0_0_" +
            Loading.atm[FigureInterface.CurrAtm.id - 1].weapon[FigureInterface.WeaponId].id + "_" +
            Loading.ReadLevel(Loading.atm[FigureInterface.CurrAtm.id - 1].weapon[FigureInterface.WeaponId].name) + "_0_0_" +
            deathlog.capterLevel;
        Logment.self.setDeathLog(deathlog);
    }

    private bool Account()
    {
        bool btn;

        // Charges through UseDiamond first. Only when it returns true is every box in GoodsBoxs
        // credited from its boxData entry.
        btn = TopInterface.self.UseDiamond(100, 56, -9999, 22, "1_56_0_0_" + FigureInterface.AtmLevel + "_1");
        if (btn == false)
        {
            return false;
        }

        for (int i = 0; i < GoodsBoxs.Length; i++)
        {
            //读取该物品总数
            int sum = PlayerPrefs.GetInt(boxData[i].name, 0);
            //加上物品数量
            sum += boxData[i].num;
            PlayerPrefs.SetInt(boxData[i].name, sum);
        }

        return true;
    }
}
