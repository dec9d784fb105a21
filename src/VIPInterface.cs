/*
 * Runs the VIP purchase panel. On enable it shows an effect and plays a sound, sets the exit and
 * buy-option buttons from Loading and AldeniaManager flags, pauses the game when IsGaming is set,
 * and hides the buy button for an existing VIP. Buy charges 750 diamonds through TopInterface,
 * grants the rewards, updates other open screens, writes a charge log and closes. OnDisable
 * restores the time scale and pause flags, and Update keeps the game paused while IsGaming is set.
 */
using UnityEngine;
using DG.Tweening;
using KV;
using UnityEngine.UI;

public class VIPInterface : MonoBehaviour {
	public Transform ButtBuy;
	public static bool IsGaming;
	public static VIPInterface self;
    public GameObject BtnExit;
    public GameObject[] BuyChild;
    public Image cost;
    public Sprite costSprite;
    public static string oripage;
    public GameObject xingx;
    public GameObject heiping;
    void Awake()
    {
        // Under either Loading flag the price image is swapped for costSprite; because this runs
        // in Awake, it happens once per instance.
        if(Loading.Xiaomi || Loading.UUC)
        {
            cost.sprite=costSprite;
            Debug.Log("价格14");
        }
    }
    void OnEnable()
    {
        xingx.SetActive(true);
		self=this;
		AudioManager.self.Plays(1);
        // The buy options are shown only when AutoOpenWindow is on and UUC is off. The exit button
        // is hidden when soundbananer is set, and Update shows it again near the end of the audio
        // clip.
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
        Data.GameRun = false;
        if (IsGaming)
        {
            Time.timeScale = 0;
            SoundPauce.pause = true;
            Enemy.pause = true;
            transform.localPosition = Vector3.zero;
            // SetUpdate(true) runs the tween on unscaled time, so it still plays while timeScale
            // is 0.
            transform.DOScale(Vector3.one, 0.3f).SetUpdate(true);
        }
        if(PlayerPrefs.GetString("isVip")=="true")
        {
            ButtBuy.gameObject.SetActive(false);
        }
        else
        {
            ButtBuy.gameObject.SetActive(true);
        }
	}
	public void Buy()
	{
		PageLog pglog = new PageLog ();
		pglog.type = 2;
		pglog.OriPage = oripage;
		pglog.GoalPage = "购买VIp按键";
		pglog.remark = string.Empty;
		Logment.self.setPageGoto (pglog);
        GetWindow.isPlay = 1;
		if(!Loading.isGenerl)
		{
           	// Charges 750 diamonds as item 69 at UI position 12. On a shortfall UseDiamond opens a
           	// popup and returns false, and no reward is given.
           	if(TopInterface.Instance.UseDiamond(750,69,-9999,12,"1_69_0_0_"+FigureInterface.AtmLevel.ToString()+"_-9999"))
			{
				PlayerPrefs.SetString("isVip","true");
				// The bonus is added on top of the total UseDiamond already stored, so 1000
				// diamonds end at 750. UpdateDiamond below then reloads the cache from the pref.
				PlayerPrefs.SetInt("Diamond",PlayerPrefs.GetInt("Diamond")+500);
				PlayerPrefs.SetInt("Gold",PlayerPrefs.GetInt("Gold")+50000);
				if(Cover.self!=null)
					Cover.self.Vip.SetActive(false);		   
				if(MainUI.self!=null)
				{
					FigureInterface.self.VipSign.SetActive(true);
					FigureInterface.self.darkVIP.SetActive(false);
				}
				AudioManager.self.Plays(2);
				if(TopInterface.self!=null)
				{
					TopInterface.self.UpdateDiamond();
					TopInterface.self.UpdateGold();
					TopInterface.self.vip0.SetActive(false);
					TopInterface.self.vip1.SetActive(false);
				}
				ChargeLog cglog=new ChargeLog();
				cglog.chargeCnt=15;
				cglog.sdkId=25;
				if(PlayerManager.playmanager)
				{
					if(PlayerManager.playmanager.isEndLess)
					{
						// In endless mode the level is minus one more than the number left after
						// removing "endless" from LoadInterface.Names; for example, "endless2"
						// gives -3. int.Parse throws if the rest is not a number.
						cglog.capterLevel=-(int.Parse(LoadInterface.Names.Replace("endless",string.Empty))+1);
						cglog.consumeItem="1_69_0_0_"+FigureInterface.AtmLevel.ToString()+"_"+cglog.capterLevel;
					}
					else
					{
						cglog.capterLevel=NormalInterface.CurrPoint;
						cglog.consumeItem="1_69_0_0_"+FigureInterface.AtmLevel.ToString()+"_"+cglog.capterLevel;
					}
				}
				else
				{
					cglog.capterLevel=-9999;
					cglog.consumeItem="1_69_0_0_"+FigureInterface.AtmLevel.ToString()+"_-9999";
				}
				// The max level logged is the sum of the PassPoint pref and a second stored
				// counter.
				cglog.capterMaxLevel=PlayerPrefs.GetInt("PassPoint")+PlayerPrefs.GetInt("进过关卡");

                // The origin page chosen in TopInterface.VIP or elsewhere decides uiPos; any
                // unmatched page logs 12.
                switch (oripage)
                {
                    case "封面界面":
                        {
                            cglog.uiPos = 1;
                            break;
                        }
                    case "人物界面":
                        {
                            cglog.uiPos =5;
                            break;
                        }
                    case "战斗界面自动挂机":
                        {
                            cglog.uiPos = 42;
                            break;
                        }
                    case "转盘夺宝界面":
                        {
                            cglog.uiPos = 10;
                            break;
                        }
                    case "翻牌界面":
                        {
                            cglog.uiPos = 21;
                            break;
                        }
                    default:
                        {
                            cglog.uiPos = 12;
                            break;
                        }
                }
				Logment.self.setCharge(cglog);
				Exit();
			}
		}
		else
		{
			// When isGenerl is true, no diamonds are spent; pay point 25 is opened in the popup
			// instead.
			PopWindow.PayPoint=25;
			UIManager.Self.PopWindow.SetActive(true);
		}
	}

	void OnDisable()
	{
        Data.GameRun = true;
		// Normal time and the pause flags are restored whenever IsGaming is set or time is frozen.
		if(IsGaming||Time.timeScale==0)
		{
			Time.timeScale=1;
            Data.GameRun = true;
			SoundPauce.pause=false;
			Enemy.pause=false;
		}
		AudioManager.self.Stops();
	}
	public void Exit()
	{
        Data.GameRun = true;
        xingx.SetActive(false);
		this.gameObject.SetActive(false);
	}
    void Update()
    {
        // While IsGaming stays true the pause is applied again each frame.
        if (IsGaming)
        {
            Time.timeScale = 0;
            SoundPauce.pause = true;
			Enemy.pause=true;
			Data.GameRun = false;
        }
        if (Loading.AutoOpenWindow)
        {
            if (AldeniaManager.soundbananer)
            {
                // The exit button appears once playback is within 0.1 s of the clip's end.
                if (GetComponent<AudioSource>().time >= GetComponent<AudioSource>().clip.length-0.1f)
                {
                    BtnExit.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Writes the same charge log as Buy, with an empty consumeItem and uiPos 12, but grants
    /// nothing and spends nothing.
    /// </summary>
    public void SetCharge()
    {
        ChargeLog cglog = new ChargeLog();
        cglog.chargeCnt = 15;
        cglog.sdkId = 25;
        if (PlayerManager.playmanager)
        {
            if (PlayerManager.playmanager.isEndLess)
            {
                cglog.capterLevel = -(int.Parse(LoadInterface.Names.Replace("endless", string.Empty)) + 1);
            }
            else
            {
                cglog.capterLevel = NormalInterface.CurrPoint;
            }
        }
        else
        {
            cglog.capterLevel = -9999;
        }
        cglog.consumeItem = string.Empty;
        cglog.uiPos = 12;
        Logment.self.setCharge(cglog);
    }
}
