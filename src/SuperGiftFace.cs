/*
 * Drives the super gift bundle window. Awake picks the price sprite from two Loading channel
 * flags, and OnEnable registers the static instance and shows or hides the buy controls by
 * channel. When the window auto-opens with soundbananer set, Update keeps the exit button hidden
 * until this object's audio nearly ends. BtnBuy logs the page jump, then on non-general channels
 * pays 1500 diamonds, unlocks five items, refunds 200 and hides every open gift entry. The general
 * channel opens the pay popup instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuperGiftFace : MonoBehaviour {
    public static SuperGiftFace self;
    public GameObject BtnExit;
    public GameObject[] BuyChild;

    public Image cost;
    public Sprite costSprite;
    public Sprite costSprite20;

    public GameObject heiping;
    private void Awake()
    {
        if (Loading.Xiaomi)
        {
            cost.sprite = costSprite;
            Debug.Log("价格14");
        }
        else if (Loading.UUC)
        {
            cost.sprite = costSprite20;
            Debug.Log("价格20");
        }
    }

    void OnEnable()
    {
        // Set on every enable so other scripts reach the open instance.
        self = this;
        if (Loading.AutoOpenWindow)
        {
            // When the window auto-opens and soundbananer is set, the exit button is hidden until
            // Update sees the audio close to its end.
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
        AudioManager.self.Plays(5);
    }

    void Update()
    {
        if (Loading.AutoOpenWindow && AldeniaManager.soundbananer)
        {
            // The exit button reappears once playback is within 0.1 s of the clip's length.
            if (GetComponent<AudioSource>().time >= GetComponent<AudioSource>().clip.length - .1f)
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
        //打开获得道具界面
        GetWindow.isPlay = 2;
        PageLog l = new PageLog();
        l.type = 2;//1页面响应时间，2页面跳转行为
        l.OriPage = "超级礼包界面";//原始页面
        l.GoalPage = "购买按键";//跳转页面
        l.remark = "";//备注(选填)
        Logment.self.setPageGoto(l);

        // Non-general channels pay with diamonds; the general channel falls through to the pay
        // popup with PayPoint 18.
        if (!Loading.isGenerl)  //如果不是通用渠道
        {
            if (TopInterface.self == null)
            {
                // Without a top bar, the balance is read straight from PlayerPrefs. Below 1500,
                // the pay popup opens with PayPoint 104 instead.
                if (PlayerPrefs.GetInt("Diamond") < 1500)
                {
                    PopWindow.PayPoint = 104;
                    UIManager.Self.PopWindow.SetActive(true);
                }
                else
                {
                    PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") - 1500);

                    Loading.SaveIsBuy("泰罗", true);
                    Loading.SaveIsBuy("赛罗", true);
                    Loading.SaveIsBuy("荣耀宽刃", true);
                    Loading.SaveIsBuy("荣耀手环", true);
                    Loading.SaveIsBuy("荣耀双刃", true);

                    // Refunds 200, so a balance of 2000 ends at 700: 2000 - 1500 + 200.
                    PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") + 200);
                    AudioManager.self.Plays(6);
                    PlayerPrefs.SetString("SuperGift", "true");

                    if (Cover.self != null)
                    {
                        Cover.self.SuperG.SetActive(false);
                    }

                    Exit();
                    GetWindow.select = 19;
                    UIManager.Self.GetWindow.SetActive(true);
                }
                return;
            }

            Debug.Log("超级礼包");
            // With a top bar, UseDiamond decides the purchase. On false, nothing is granted and
            // the method returns.
            if (TopInterface.self.UseDiamond(1500, 70, -9999, 11, "1_70_0_0_" + FigureInterface.AtmLevel + "_-9999"))
            {
                Loading.SaveIsBuy("泰罗", true);
                Loading.SaveIsBuy("赛罗", true);
                Loading.SaveIsBuy("荣耀宽刃", true);
                Loading.SaveIsBuy("荣耀手环", true);
                Loading.SaveIsBuy("荣耀双刃", true);

                // Refreshes any open character panel: upgrade and start are shown, buy is hidden,
                // and only the price marker at atm.id - 1 stays visible.
                if (FigureInterface.self != null)
                {
                    FigureInterface.self.ButtLevelup.SetActive(true);
                    FigureInterface.self.ButtBuy.SetActive(false);
                    FigureInterface.self.BtnStartGame.SetActive(true);
                    
                    for (int i = 0; i < FigureInterface.self.Rmb.Length; i++)
                    {
                        FigureInterface.self.Rmb[i].SetActive(false);
                    }
                    FigureInterface.self.Rmb[FigureInterface.atm.id - 1].SetActive(true);
                }

                if (WeaponInterface.self != null)
                {
                    WeaponInterface.self.UpdateBtn();
                }

                PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") + 200);
                AudioManager.self.Plays(6);
                PlayerPrefs.SetString("SuperGift", "true");

                // Hides each open gift entry point, while the SuperGift key records the purchase.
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

                Exit();
                GetWindow.select = 19;
                UIManager.Self.GetWindow.SetActive(true);
            }
            return;
        }

        PopWindow.PayPoint = 18;
        UIManager.Self.PopWindow.SetActive(true);
    }

    void OnDisable()
    {
        AudioManager.self.Stops();
        // Also disables the DoSth component on this object.
        GetComponent<DoSth>().enabled = false;
    }

	void Start () 
    {

	}
}
