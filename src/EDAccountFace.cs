/*
 * Runs the end-of-run screen for endless mode. On enable it either offers a revive, showing the
 * stone count and a countdown of about ten seconds driven by Update, or goes straight to the
 * result panel; if the countdown runs out, the result panel follows. The result panel takes the
 * stage reached from LoadInterface.Names, adds up the per-stage rewards in PointsItem, writes them
 * to PlayerPrefs and shows them. Reward totals live in static fields that OnDisable zeroes, and
 * ButtSure logs the run and loads the "kong" scene.
 */
using KV;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reward amounts for one stage. The float fields are summed across stages and rounded once at the
/// end.
/// </summary>
[System.Serializable]
public class EDDate
{
    public float BigBook;
    public float SmallBook;
    public int Money;
    public int Exp;
    public float Diamond;
}

public class EDAccountFace : MonoBehaviour
{

    public Image[] Points;

    public Sprite[] NumImgs;

    public GameObject NewRcord;

    public GameObject[] Get;

    public Text[] GetValue;

    public Image[] GetImg;

    /// <summary>
    /// Entry i holds the rewards for stage i+1, and CountCurrPoint sums the first CurrPoint
    /// entries, so the array needs at least as many entries as the highest stage reached.
    /// </summary>
    public EDDate[] PointsItem;

    int CurrPoint;

    public Text StoneTxt;

    public int StoneNum;

    /// <summary>
    /// Decides whether the stage in the level name counts as reached (true) or only the stage
    /// before it (false).
    /// </summary>
    public static bool isWin;

    public static EDAccountFace self;

    public static int Exp;

    public static int Money;

    public static int BigBook;

    public static int SmallBook;

    public static int Diamond;

    public static int WeaponStone;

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

    public static int PurpleS;

    public static int BlueS;

    public static int RedS;

    public static int GreenS;

    public static int YellowS;

    /// <summary>
    /// Seconds left on the revive countdown, lowered by Update every frame.
    /// </summary>
    float CurrNum;

    public Image Num;

    public Sprite[] Ni;

    public GameObject end0, end1;


    void OnEnable()
    {
        FightUI.fighUI.BtnAuto.SetActive(true);
        FightUI.fighUI.BtnStopA.SetActive(false);
        Player.Self.automatic = false;
        self = this;
        AudioManager.self.Bgm.Stop();
        if (FailUI.canRevive)
        {
            AudioManager.self.Plays (7);
            // The stone count is read from storage here and written back only after a successful
            // revive.
            StoneNum = PlayerPrefs.GetInt ("ReLiveStone", 0);
            // Starting at 9.9 makes the first digit shown Ni[9]; ChangeNum decides when the
            // countdown ends.
            CurrNum = 9.9f;
            StoneTxt.text = StoneNum.ToString ();

            end0.SetActive (true);
            end1.SetActive (false);
            Num.sprite = Ni [(int)CurrNum];
            // Cleared here so the revive offer appears once, until something sets the flag again.
            FailUI.canRevive = false;
        }
        else
        {
            end();

        }
    }

    public void SetDeathLog()
    {
        DeathLog log = new DeathLog();
        log.score = 0;
        log.distance = 0;
        // The level number from the name, negated: "endless12" gives -12.
        log.capterLevel = -int.Parse (LoadInterface.Names.Replace ("endless", string.Empty));
        log.reviveCnt = Player.Self.reviveCount;
        log.itemConsume = "28_" + Player.Self.reviveCount.ToString ();
        log.diamond = TopInterface.Diamond;
        log.result = 1;
        log.itemHave = "28_" + StoneNum.ToString ();
        log.achieveStar = 0;
        log.coinGet = Player.Self.playcoins;
        log.capterTime = (int)(Time.time - Player.Self.starttime);
        log.hard = 0;
        log.heroProperty = Player.Self.playType.ToString () + "_" + FigureInterface.AtmLevel.ToString () + "_" + "0_0_" + Loading.atm [FigureInterface.CurrAtm.id - 1].weapon [FigureInterface.WeaponId].id +
        "_" + Loading.ReadLevel (Loading.atm [FigureInterface.CurrAtm.id - 1].weapon [FigureInterface.WeaponId].name) + "_0_0_" + log.capterLevel.ToString ();
        Logment.self.setDeathLog (log);
    }

    public void  ButtReWake()
    {
        AudioManager.self.Stops();


        // With no stones left, the pay window opens and the method returns before logging, saving
        // or closing, so the revive screen stays up.
        if (StoneNum <= 0)
        {
            PopWindow.Instance.SetPayPoint (34, string.Empty);

            return;
        }
        else//复活成功
        {
            if (PlayerPrefs.GetString ("isPlayMusic") == "True")
                AudioManager.self.Bgm.Play();
            Player.Self.revive();
            StoneNum--;
        }

        PageLog log = new PageLog();
        log.type = 2;
        log.OriPage = "战斗界面";
        log.GoalPage = "无尽模式复活";
        log.remark = "复活石剩余数量：" + StoneNum;
        Logment.self.setPageGoto(log);

        // Saving after the decrement keeps the stored count in step with the one shown.
        PlayerPrefs.SetInt("ReLiveStone", StoneNum);

        this.gameObject.SetActive(false);
    }

    public void UpdateStone()
    {
        StoneNum = PlayerPrefs.GetInt ("ReLiveStone");
        StoneTxt.text = StoneNum.ToString ();
    }

    void end()
    {
        end0.SetActive (false);
        end1.SetActive (true);

        UIManager.Self.Fightui.SetActive(false);
        UIManager.Self.playHpSlider.fillAmount = 1;
        UIManager.Self.playMpSlider.fillAmount = 1;

        // "endless12" gives 12 on a win and 11 otherwise.
        if (isWin) CurrPoint = int.Parse(LoadInterface.Names.Replace("endless", string.Empty));
        else CurrPoint = int.Parse(LoadInterface.Names.Replace("endless", string.Empty)) - 1;

        UpdateItems();

        // Two digit sprites are used: stage 23 shows NumImgs[2] and then NumImgs[3].
        Points[0].sprite = NumImgs[CurrPoint / 10];
        Points[1].sprite = NumImgs[CurrPoint % 10];

        // A missing BestScore key reads as 0, so any stage above 0 sets the first record.
        if (CurrPoint > PlayerPrefs.GetInt("BestScore"))
        {
            PlayerPrefs.SetInt("BestScore", CurrPoint);
            NewRcord.SetActive(true);
        }
        else
            NewRcord.SetActive(false);

    }

    public void  UpdateItems()
    {
        EDDate temp = CountCurrPoint(CurrPoint);

        // Adding 0.5 before the cast rounds non-negative totals to the nearest whole number, so
        // 2.5 becomes 3 and 2.4 becomes 2. The += adds onto whatever the static totals already
        // hold until OnDisable zeroes them.
        BigBook += (int)(temp.BigBook + 0.5f);
        SmallBook += (int)(temp.SmallBook + 0.5f);
        Diamond += (int)(temp.Diamond + 0.5f);
        Exp += temp.Exp;
        Money += temp.Money;

        // i packs the optional rewards into the first free slots, so with no big books the small
        // books take slot 0. Slots 4 and 5 always show experience and money.
        int i = 0;

        if (BigBook > 0)
        {
            int savedBigBook = PlayerPrefs.GetInt("BigBook");
            PlayerPrefs.SetInt("BigBook", BigBook + savedBigBook);

            GetValue[i].text = "+" + BigBook.ToString();
            GetImg[i].sprite = BigBookImg;
            Get[i].SetActive(true);
            ++i;
        }

        if (SmallBook > 0)
        {
            int savedSmallBook = PlayerPrefs.GetInt("SmallBook");
            PlayerPrefs.SetInt("SmallBook", SmallBook + savedSmallBook);

            GetValue[i].text = "+" + SmallBook.ToString();
            GetImg[i].sprite = SmallBookImg;
            Get[i].SetActive(true);
            ++i;
        }

        if (Diamond > 0)   //Diamond
        {
            int savedDiamond = PlayerPrefs.GetInt("Diamond");
            PlayerPrefs.SetInt("Diamond", Diamond + savedDiamond);

            GetValue[i].text = "+" + Diamond.ToString();
            GetImg[i].sprite = DiamondImg;
            Get[i].SetActive(true);
            ++i;
        }

        Get[4].SetActive(true);     //Exp
        Get[5].SetActive(true);     //Money

        GetValue[4].text = "+" + Exp.ToString();
        GetValue[5].text = "+" + Money.ToString();

        // Experience is stored per character name through Loading, not under a shared PlayerPrefs
        // key.
        int savedExp = Loading.ReadEXP(FigureInterface.CurrAtm.name);
        Loading.SaveEXP(FigureInterface.CurrAtm.name, savedExp + Exp);

        FigureInterface.self.Calcuiate (null);

        int savedGold = PlayerPrefs.GetInt("Gold");
        PlayerPrefs.SetInt("Gold", savedGold + Money);
    }

    public void ButtSure()
    {
        SetDeathLog ();

        this.gameObject.SetActive(false);
        LoadInterface.isExit = true;
        LoadInterface.Names = "kong";
        Application.LoadLevel("kong");
        UIManager.Self.LoadingUI.SetActive (true);
        Data.Self._Batterys.Clear();
        Data.Self._Enemys.Clear();

        UIManager.Self.playHpSlider.fillAmount = 1;
        UIManager.Self.playMpSlider.fillAmount = 1;
    }

    EDDate CountCurrPoint(int CurrPoint)
    {
        EDDate temp = new EDDate();

        for (int i = 0; i < CurrPoint; ++i)
        {
            temp.Money += PointsItem[i].Money;
            temp.SmallBook += PointsItem[i].SmallBook;
            temp.Diamond += PointsItem[i].Diamond;

            temp.BigBook += PointsItem[i].BigBook;
            temp.Exp += PointsItem[i].Exp;
        }

        return temp;
    }

    void OnDisable()
    {
        // Zeroing the static totals here stops the next result from adding onto this one's
        // rewards.
        BigBook = 0;
        SmallBook = 0;
        Money = 0;
        Exp = 0;
        Diamond = 0;

        for (int i = 0; i < Get.Length; ++i)
        {
            Get[i].gameObject.SetActive(false);
        }
    }

    void ChangeNum(float num)
    {
        // Update passes in the truncated countdown. Starting from 9.9 the digit runs from 9 down
        // to 0, and because the cast truncates toward zero it stays at 0 while CurrNum is between
        // -1 and 0. Only at -1 or below does end() run, about 10.9 seconds after enable. The end1
        // check keeps end() from running more than once.
        if (num >= -0.01f)
        {
            Num.sprite = Ni[(int)num];
        }
        else if (!end1.activeSelf)
        {
            end();
        }

    }

    void Update()
    {
            CurrNum -= Time.deltaTime;
            ChangeNum ((int)CurrNum);
    }
}
