/*
 * Shows a one-off gift offer and buys it for 1500 diamonds. A successful purchase marks five named
 * items as bought, records the purchase in PlayerPrefs, hides gift buttons and adjusts buttons on
 * whichever screens exist, then opens the reward window. When the panel was opened automatically
 * with the Aldenia sound flag set, the exit button stays hidden until the audio is within 0.1 s of
 * its end. Enabling starts sound 9 and disabling stops the sound and the DoSth component.
 */
using System;
using UnityEngine;

public class WeaponsGift : MonoBehaviour
{
    public static WeaponsGift self;
    public GameObject BtnExit;
    public GameObject[] BuyChild;
    public UnityEngine.UI.Image cost;
    public Sprite costSprite, costSprite20;
    /// <summary>
    /// Returns the static self that OnEnable assigns. When none is set yet, it creates one with
    /// new.
    /// </summary>
    public static WeaponsGift Instance
    {
        get
        {
            if (WeaponsGift.self == null)
            {
                WeaponsGift.self = new WeaponsGift();
            }
            return WeaponsGift.self;
        }
    }
    public GameObject heiping;
    /// <summary>
    /// Picks the price sprite once, from the first Loading flag or, failing that, from Loading.UUC.
    /// When neither is set, the inspector sprite stays.
    /// </summary>
    private void Awake()
    {
        if (Loading.Xiaomi)
        {
            cost.sprite = costSprite;
            Debug.Log("价格14");
        }
        else
        {
            if (Loading.UUC)
            {
                cost.sprite = costSprite20;
                Debug.Log("价格20");
            }
        }
    }
    private void OnEnable()
    {
        self = this;
        // The buy children show only when the window opened automatically and Loading.UUC is not
        // set. Otherwise they are hidden.
        if (Loading.AutoOpenWindow)
        {
            if (AldeniaManager.soundbananer)
            {
                BtnExit.SetActive(false);
            }
            if (Loading.UUC)
            {
                BuyChild[0].SetActive(false);
                BuyChild[1].SetActive(false);
            }
            else
            {
                BuyChild[0].SetActive(true);
                BuyChild[1].SetActive(true);
            }
        }
        else
        {
            BuyChild[0].SetActive(false);
            BuyChild[1].SetActive(false);
        }
        AudioManager.self.Plays(9);
    }
    private void Update()
    {
        if (Loading.AutoOpenWindow)
        {
            // Re-shows the exit button that OnEnable hid once playback reaches the last 0.1 s of
            // the clip.
            if (AldeniaManager.soundbananer && audio.time >= (audio.clip.length - 0.1f))
            {
                BtnExit.SetActive(true);
            }
        }
    }
    public void Exit()
    {
        gameObject.SetActive(false);
    }
    public void BtnBuy()
    {
        GetWindow.isPlay = 2;
        PageLog logPg = new PageLog();
        logPg.type = (int)PageType.小页面跳转大页面;
        logPg.OriPage = "超级礼包界面";
        logPg.GoalPage = "购买按键";
        logPg.remark = String.Empty;
        Logment.self.setPageGoto(logPg);
        // With isGenerl false the purchase is paid in diamonds here. Otherwise the purchase popup
        // for the weapon gift pay point opens instead.
        if (!Loading.isGenerl)
        {
            Debug.Log("武器礼包");
            if (TopInterface.self.UseDiamond(1500, 155, -9999, (int)ConsumType.All买, "1_" + 155 + "_0_0_" + FigureInterface.AtmLevel + "_-9999"))
            {

                Loading.SaveIsBuy("荣耀宽刃", true);
                Loading.SaveIsBuy("荣耀手环", true);
                Loading.SaveIsBuy("荣耀双刃", true);
                Loading.SaveIsBuy("荣耀长枪", true);
                Loading.SaveIsBuy("荣耀双爪", true);
                PlayerPrefs.SetString("WeaponsGift", "true");
                if (MainUI.self.FigureFace.activeSelf)
                {
                    FigureInterface.self.btnWeaponGift.SetActive(false);
                }
                if (FigureInterface.self != null)
                {
                    FigureInterface.self.ButtLevelup.SetActive(true);
                    FigureInterface.self.ButtBuy.SetActive(false);
                    FigureInterface.self.BtnStartGame.SetActive(true);
                    for (int i = 0; i < FigureInterface.self.Rmb.Length; i++)
                    {
                        FigureInterface.self.Rmb[i].SetActive(false);
                    }
                    // Shows only the entry for the current character, whose ids start at 1.
                    FigureInterface.self.Rmb[FigureInterface.atm.id - 1].SetActive(true);
                }
                if (WeaponInterface.self != null)
                {
                    WeaponInterface.self.UpdateBtn();
                }
                if (TopInterface.self != null)
                {
                    TopInterface.self.UpdateDiamond();
                    TopInterface.self.supergift0.SetActive(false);
                    TopInterface.self.supergift1.SetActive(false);
                }
                if (FailUI.self != null)
                {
                    FailUI.self.supgift.SetActive(false);
                }
                if (Cover.self != null)
                {
                    Cover.self.SuperG.SetActive(false);
                }
                // Exit runs before the reward window opens. GetWindow.select and isPlay, set at
                // the start, tell that window what to show.
                Exit();
                GetWindow.select = 49;
                UIManager.Self.GetWindow.SetActive(true);
            }
        }
        else
        {
            PopWindow.PayPoint = (int)ConsumPath.武器礼包;
            UIManager.Self.PopWindow.SetActive(true);
        }
    }
    private void OnDisable()
    {
        AudioManager.self.Stops();
        GetComponent<DoSth>().enabled = false;
    }
    void Start()
    {
    }
}
