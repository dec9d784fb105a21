/*
 * Runs the endless-mode entry screen: it shows today's remaining attempts and the best stage
 * reached, and its buttons start a run from stage 1 or, for VIP players, from the best stage.
 * Attempts reset to two whenever the stored day-of-year differs from today's. Every entry through
 * EnterGame spends one attempt, stores the character's hp and mp, and loads the stage scene by
 * name.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class EndlessInterface : MonoBehaviour
{
    int Best;
    public Text TSurplusTimes;

    public static int SurplusTimes;

    public GameObject jipo;

    public GameObject jipo1;

    public GameObject yijian;

    public GameObject yijian1;

    public Text BestSC;

    public GameObject zuanhsi1;

    public GameObject zuanshi2;

    TimeSpan time;

    void OnEnable()
    {
        // GetTime has to run first so that a new day's reset is stored before the count is read
        // back.
        GetTime();
        SurplusTimes = PlayerPrefs.GetInt("SurplusTimes");
        TSurplusTimes.text = SurplusTimes.ToString();
        Best = PlayerPrefs.GetInt("BestScore");
        // Each pair of objects swaps between the version of a button shown with attempts left and
        // the version shown without.
        if (SurplusTimes > 0)
        {
            jipo.SetActive(false);
            jipo1.SetActive(true);
            yijian.SetActive(false);
            yijian1.SetActive(true);
        }
        else
        {
            jipo1.SetActive(false);
            jipo.SetActive(true);

            yijian1.SetActive(false);
            yijian.SetActive(true);
        }
        BestSC.text = Best.ToString();
    }

    void OnDisable()
    {
    }

    public void ButtBegin(int i)
    {
        PageLog log = new PageLog();
        log.type = 2;
        log.OriPage = "无尽挑战界面";
        log.GoalPage = "开始突破";
        log.remark = " ";
        Logment.self.setPageGoto(log);

        // i == 0 is the paid path, where the run starts only if UseDiamond succeeds; any other
        // value enters without a charge.
        if (i == 0)
        {
            if (!TopInterface.self.UseDiamond(50,52,-9999,28,"1_52_0_0_" + FigureInterface.AtmLevel.ToString()+ "_-9999"))
            {
                return;
            }
        }
        LoadInterface.Names = "endless" + 1;
        EnterGame();
    }

    public void Onekey(int i)
    {
        PageLog log = new PageLog();
        log.type = 2;
        log.OriPage = "无尽挑战界面";
        log.GoalPage = "一键突破";
        log.remark = " ";
        Logment.self.setPageGoto(log);

        if (PlayerPrefs.GetString("isVip") == "true")
        {
            if (i == 0)
            {
                if (!TopInterface.self.UseDiamond(50,53,-9999,28,"1_53_0_0_" + FigureInterface.AtmLevel.ToString()+ "_-9999"))
                {
                    return;
                }
            }
            // A Best of 0 means no record yet, so the run starts at stage 1 rather than stage 0.
            if (Best == 0)
                LoadInterface.Names = "endless" + 1;
            else LoadInterface.Names = "endless" + Best;
            EnterGame();
            this.gameObject.SetActive(false);
        }
        else
            UIManager.Self.VIPFace.SetActive(true);
    }

    void EnterGame()
    {
        SurplusTimes = PlayerPrefs.GetInt("SurplusTimes") - 1;
        // Clamped so that entering with no attempts left stores 0 rather than a negative count.
        if (SurplusTimes < 0) SurplusTimes = 0;
        PlayerPrefs.SetInt("SurplusTimes", SurplusTimes);
        PlayerPrefs.SetInt("Player" + (FigureInterface.CurrAtm.id - 1), FigureInterface.CurrAtm.hp);
        PlayerPrefs.SetInt("PlayerMp" + (FigureInterface.CurrAtm.id - 1), FigureInterface.CurrAtm.mp);
        this.gameObject.SetActive(false);
        MainUI.self.NormalFace.SetActive(false);
        UIManager.Self.mainUI.SetActive(false);
        Application.LoadLevel(LoadInterface.Names);
        UIManager.Self.LoadingUI.SetActive(true);
        FightUI.SetFree = 0;
        // Splits the stage into its digits: "endless12" gives "0*1*2".
        FightUI.EndNum = "0*" + (int.Parse(LoadInterface.Names.Replace("endless", string.Empty)) / 10) + "*" + (int.Parse(LoadInterface.Names.Replace("endless", string.Empty)) % 10);

    }

    void GetTime()
    {
        int dateBefore = PlayerPrefs.GetInt("DayOfYear", 0);

        // Only the day number within the year is compared, so the reset happens on the first
        // opening of each new day.
        if (dateBefore != DateTime.Today.DayOfYear)
        {
            SurplusTimes = 2;
            PlayerPrefs.SetInt("SurplusTimes", SurplusTimes);
            PlayerPrefs.SetInt("DayOfYear", DateTime.Today.DayOfYear);
        }
        else
        {
            SurplusTimes = PlayerPrefs.GetInt("SurplusTimes", 0);
            if (SurplusTimes < 0) SurplusTimes = 0;
        }
    }

    public void Exit()
    {
        this.gameObject.SetActive(false);
    }
}
