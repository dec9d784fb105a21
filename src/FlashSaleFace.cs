/*
 * Runs an hourly rotating limited-time offer window. On enable it picks one of the Panel entries,
 * or reuses the stored one, skipping offers already marked bought. It keeps the choice in
 * PlayerPrefs under CurrPanel and the hour under SaleTime. SetPanel does the random pick among
 * unbought indices and shows only the chosen panel, while OnEnable also retires a stored offer
 * whose item Loading.ReadisBuy reports as owned. BtnBuy charges diamonds through TopInterface,
 * then BuyGet grants the reward, logs it and refreshes the weapon or stone screen if one is
 * registered; after that the offer index is marked bought and the window closes. Update shows the
 * time left until the next full hour.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using LitJson;
using UnityEngine.SceneManagement;
using System;

public class FlashSaleFace : MonoBehaviour
{

    //判断哪一个背包出现
    public GameObject[] Panel;
    /// <summary>
    /// Count of unbought candidate indices that SetPanel collects into temp.
    /// </summary>
    private int Num;
    /// <summary>
    /// Candidate panel indices; only the first Num slots are meaningful, except when nothing is
    /// left and slot 0 is set to 7.
    /// </summary>
    private int[] temp;
    /// <summary>
    /// Hour of day read back from SaleTime. It is -1 when the key has never been written, which can
    /// never equal a real hour (0 to 23), so the first opening always draws a fresh offer.
    /// </summary>
    private int tim = 0;
    /// <summary>
    /// Last enabled instance, assigned in OnEnable.
    /// </summary>
    public static FlashSaleFace self;
    private int CurrPanel;
    /// <summary>
    /// Countdown label rewritten every frame by Update.
    /// </summary>
    public Text timeshow;

    void OnEnable()
    {

        self = this;
          AudioManager.self.Plays(3);
        tim = PlayerPrefs.GetInt("SaleTime", -1);
        // A new offer is drawn whenever the stored hour differs from the current hour. Only the
        // hour of day is compared, so the same hour on another day reuses the stored offer.
        if (System.DateTime.Now.Hour-tim != 0)
        {
            // SetPanel already activates the chosen panel; the switch below shows it again or
            // replaces it.
            CurrPanel = SetPanel();
            PlayerPrefs.SetInt("CurrPanel", CurrPanel);
        }
        // Each case shows the stored offer unless Loading says its item is already owned. In that
        // case the index is marked bought and SetPanel draws and activates a replacement, without
        // the ownership check being repeated for the new pick in this call.
        switch (PlayerPrefs.GetInt("CurrPanel"))
        {
            // Offer 7 has no ownership check and is always shown.
            case 7:
                {
                    Panel[7].SetActive(true);
                }
                break;
                case 5:
                {
                    if (Loading.ReadisBuy("奥特光环") == true)
                    {
                        // Marking the index bought keeps SetPanel from drawing it again on later
                        // draws.
                        PlayerPrefs.SetInt("PanelisBuy" + 5, 1);
                        CurrPanel = SetPanel();
                        PlayerPrefs.SetInt("CurrPanel", CurrPanel);

                    }
                    else {
                        Panel[5].SetActive(true);
                    }
                    
                }
                break;
            case 2:
                {
                    if (Loading.ReadisBuy("饥寒双刃") == true)
                    {
                        PlayerPrefs.SetInt("PanelisBuy" + 2, 1);
                        CurrPanel = SetPanel();
                        PlayerPrefs.SetInt("CurrPanel", CurrPanel);
                    }
                    else {
                        Panel[2].SetActive(true);

                    }
                }
                break;
            case 1:
                {
                    if (Loading.ReadisBuy("饥寒手环") == true)
                    {
                        PlayerPrefs.SetInt("PanelisBuy" + 1, 1);
                        CurrPanel = SetPanel();
                        PlayerPrefs.SetInt("CurrPanel", CurrPanel);
                    }
                    else
                    {
                        Panel[1].SetActive(true);

                    }
                }
                break;
            case 0:
                {
                    if (Loading.ReadisBuy("饥寒宽刃") == true)
                    {
                        PlayerPrefs.SetInt("PanelisBuy" + 0, 1);
                        CurrPanel = SetPanel();
                        PlayerPrefs.SetInt("CurrPanel", CurrPanel);
                    }
                    else
                    {
                        Panel[0].SetActive(true);

                    }
                }
                break;
            case 4:
                {
                    if (Loading.ReadisBuy("银河火花") == true)
                    {
                        PlayerPrefs.SetInt("PanelisBuy" + 4, 1);
                        CurrPanel = SetPanel();
                        PlayerPrefs.SetInt("CurrPanel", CurrPanel);
                    }
                    else
                    {
                        Panel[4].SetActive(true);

                    }
                }
                break;
            case 3:
                {
                    if (Loading.ReadisBuy("梦比优斯气息") == true)
                    {
                        PlayerPrefs.SetInt("PanelisBuy" + 3, 1);
                        CurrPanel = SetPanel();
                        PlayerPrefs.SetInt("CurrPanel", CurrPanel);
                    }
                    else
                    {
                        Panel[3].SetActive(true);

                    }
                }
                break;
            case 6:
                {
                    if (Loading.ReadisBuy("泰罗徽章") == true)
                    {
                        PlayerPrefs.SetInt("PanelisBuy" + 6, 1);
                        CurrPanel = SetPanel();
                        PlayerPrefs.SetInt("CurrPanel", CurrPanel);
                    }
                    else
                    {
                        Panel[6].SetActive(true);

                    }
                }
                break;
        }

    }
    /// <summary>
    /// Returns a random unbought offer index, shows only that panel and stamps the current hour
    /// into SaleTime. Example: with PanelisBuy0 and PanelisBuy2 set and eight panels, temp holds
    /// 1,3,4,5,6,7, Num is 6 and Random.Range(0, 6) picks one of those six slots.
    /// </summary>
    int SetPanel()
    {
         
        Num = 0;
        // Sized to the panel count, which is the most candidates there can be.
        temp = new int[Panel.Length];
        for (int i = 0; i < Panel.Length; i++)
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so an offer counts as unbought until
            // its flag is exactly 1.
            if (PlayerPrefs.GetInt("PanelisBuy" + i) == 1)
            {
                continue;
            }
            else
            {
                temp[Num++] = i;

            }
        }

        // With every offer bought, Num stays 0 and Random.Range(0, 0) returns 0, so setting slot 0
        // to 7 makes the stone bundle the fallback.
        if (Num == 0)
        {
            temp[0] = 7;

        }
        int num = UnityEngine.Random.Range(0, Num);
        // All panels are hidden first so that only the chosen offer is visible.
        for (int i = 0; i < Panel.Length; i++)
        {
            Panel[i].SetActive(false);
        }
        Panel[temp[num]].SetActive(true);
        // Stamping the hour here is what stops OnEnable from redrawing until the clock shows
        // another hour.
        PlayerPrefs.SetInt("SaleTime", System.DateTime.Now.Hour);

        return temp[num];
    }
    //点击叉叉退出
    public void Exit(int num)
    {
        // The num argument is not read; deactivating runs OnDisable, which stops the audio.
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Charges diamonds for offer num and grants it only when the charge succeeds. Offers 3 to 7
    /// cost 150 and offers 0 to 2 cost 300. The second argument is num + 45, except offer 7, which
    /// passes 57. For num 4 the call is UseDiamond(150, 49, -9999, 29, "1_49_0_0_" + AtmLevel +
    /// "_-9999").
    /// </summary>
    public void BtnBuy(int num) {
        if (num == 3 || num == 4 || num == 5 || num == 6|| num == 7)
        {
            if (num == 7)
            {
                // A false result returns before any reward, flag or hiding, so a failed charge
                // leaves the offer open.
                if(TopInterface.self.UseDiamond(150, ( 57), -9999, 29, "1_" + ( 57) + "_0_0_" + FigureInterface.AtmLevel + "_-9999")==false)
                {
                return;

                }
             }
            else
            {
                if (TopInterface.self.UseDiamond(150, (num + 45), -9999, 29, "1_" + (num + 45) + "_0_0_" + FigureInterface.AtmLevel + "_-9999") == false)
                {
                    return;
                   
                }
            }
  
            // BuyGet runs before the bought flag is written, and both happen only after payment
            // succeeds.
            BuyGet(num);
            PlayerPrefs.SetInt("PanelisBuy" + num, 1);
            // Records the purchase hour under the SaleTime0 key.
            PlayerPrefs.SetInt("SaleTime0", System.DateTime.Now.Hour);
            Panel[num].SetActive(false);

            // Deactivating the window triggers OnDisable, which stops the audio started in
            // OnEnable.
            this.gameObject.SetActive(false);
        }
        else
        {

            //折扣购买
           if(TopInterface.self.UseDiamond(300, (num + 45), -9999, 29, "1_"+(num + 45)+"_0_0_"+FigureInterface.AtmLevel+"_-9999") == false)
            {
                return;
            }
            BuyGet(num);
            PlayerPrefs.SetInt("PanelisBuy" + num, 1);
            PlayerPrefs.SetInt("SaleTime0", System.DateTime.Now.Hour);
            Panel[num].SetActive(false);

            this.gameObject.SetActive(false);
            // Only this 300-diamond branch plays sound 4, and it does so after the window is
            // closed.
            AudioManager.self.Plays(4);
        }
    }
    void Update()
    {
        // Counts down to the next full hour as minutes'seconds"tenths. At 14:20:05.300 it shows
        // 39'54"6, from 59-20, 59-5 and (999-300)/100 = 6 with integer division.
        timeshow.text= (59 - System.DateTime.Now.Minute) + "'" + (59 - System.DateTime.Now.Second) + "\"" + ((999 - System.DateTime.Now.Millisecond) / 100);
    }
    /// <summary>
    /// Logs a type 2 page event through Logment, then grants the reward for offer id. Offer 7 adds
    /// 100 to each of five stone counters. Offers 0 to 6 store an owned flag through
    /// Loading.SaveIsBuy under the same name that OnEnable checks.
    /// </summary>
    void BuyGet(int id) //购买领取
    {
        PageLog pageLog = new PageLog();
        int num = id;

         switch (num)
        {
            case 7:
                {
                    pageLog.type = 2;
                    pageLog.OriPage = "限时抢购界面";
                    pageLog.GoalPage = "购买";
                    pageLog.remark = "抢购宝石";
                    Logment.self.setPageGoto(pageLog);
                    // Each counter reads as 0 when absent, so the first bundle sets them to 100.
                    PlayerPrefs.SetInt("PurpleS", PlayerPrefs.GetInt("PurpleS") + 100);
                    PlayerPrefs.SetInt("BlueS", PlayerPrefs.GetInt("BlueS") + 100);
                    PlayerPrefs.SetInt("RedS", PlayerPrefs.GetInt("RedS") + 100);
                    PlayerPrefs.SetInt("GreenS", PlayerPrefs.GetInt("GreenS") + 100);
                    PlayerPrefs.SetInt("YellowS", PlayerPrefs.GetInt("YellowS") + 100);
                    // The null check skips the refresh when no HollowsInterface instance is
                    // registered.
                    if (HollowsInterface.self != null)
                    {
                        HollowsInterface.self.UpdateStone();
                        HollowsInterface.self.BuyStonePanel.SetActive(false);
                    }
                }
                break;
            case 5:
                {
                    pageLog.type = 2;
                    pageLog.OriPage = "限时抢购界面";
                    pageLog.GoalPage = "购买";
                    pageLog.remark = "抢购奥特光环";
                    Logment.self.setPageGoto(pageLog);
                    Loading.SaveIsBuy("奥特光环", true);
                    if (HollowsInterface.self != null)
                    {
                        HollowsInterface.self.SelectHollows(0);
                    }
                }
                break;
            case 2:
                {
                    pageLog.type = 2;
                    pageLog.OriPage = "限时抢购界面";
                    pageLog.GoalPage = "购买";
                    pageLog.remark = "抢购饥寒双刃";
                    Logment.self.setPageGoto(pageLog);
                    Loading.SaveIsBuy("饥寒双刃", true);
                    // Weapon offers 0 to 2 refresh WeaponInterface's buttons instead of the stone
                    // screen.
                    if (WeaponInterface.self != null)
                    {
                        WeaponInterface.self.UpdateBtn();
                    }

                }
                break;
            case 1:
                {
                    pageLog.type = 2;
                    pageLog.OriPage = "限时抢购界面";
                    pageLog.GoalPage = "购买";
                    pageLog.remark = "抢购饥寒手环";
                    Logment.self.setPageGoto(pageLog);
                    Loading.SaveIsBuy("饥寒手环", true);
                    if (WeaponInterface.self != null)
                    {
                        WeaponInterface.self.UpdateBtn();
                    }

                }
                break;
            case 0:
                {
                    pageLog.type = 2;
                    pageLog.OriPage = "限时抢购界面";
                    pageLog.GoalPage = "购买";
                    pageLog.remark = "抢购饥寒宽刃";
                    Logment.self.setPageGoto(pageLog);
                    Loading.SaveIsBuy("饥寒宽刃", true);
                    if (WeaponInterface.self != null)
                    {
                        WeaponInterface.self.UpdateBtn();
                    }

                }
                break;
            case 4:
                {
                    pageLog.type = 2;
                    pageLog.OriPage = "限时抢购界面";
                    pageLog.GoalPage = "购买";
                    pageLog.remark = "抢购银河火花";
                    Logment.self.setPageGoto(pageLog);
                    Loading.SaveIsBuy("银河火花", true);
                    if (HollowsInterface.self != null)
                    {
                        HollowsInterface.self.SelectHollows(0);
                    }
                }
                break;
            case 3:
                {
                    pageLog.type = 2;
                    pageLog.OriPage = "限时抢购界面";
                    pageLog.GoalPage = "购买";
                    pageLog.remark = "抢购梦比优斯气息";
                    Logment.self.setPageGoto(pageLog);
                    Loading.SaveIsBuy("梦比优斯气息", true);
                    if (HollowsInterface.self != null)
                    {
                        HollowsInterface.self.SelectHollows(0);
                    }
                }
                break;
            case 6:
                {
                    pageLog.type = 2;
                    pageLog.OriPage = "限时抢购界面";
                    pageLog.GoalPage = "购买";
                    pageLog.remark = "抢购泰罗徽章";
                    Logment.self.setPageGoto(pageLog);
                    Loading.SaveIsBuy("泰罗徽章", true);
                    if (HollowsInterface.self != null)
                    {
                        HollowsInterface.self.SelectHollows(0);
                    }
                }
                break;
        }
    }


    /// <summary>
    /// Pairs with the Plays(3) call in OnEnable and runs on every close path, including BtnBuy and
    /// Exit.
    /// </summary>
    private void OnDisable()
    {
        AudioManager.self.Stops();
    }
}
