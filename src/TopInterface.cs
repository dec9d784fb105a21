/*
 * Runs the top bar shared by the character screens. It shows gold and diamond totals, spends them,
 * and opens the shop, VIP, gift and sub-screen panels, logging each navigation through Logment.
 * Gold and Diamond are static caches that UpdateGold and UpdateDiamond reload from PlayerPrefs.
 * UseGold and UseDiamond deduct from the cache, persist, log the spend and, on a shortfall, set a
 * PopWindow pay point and open it. Update drives two countdown labels each frame, and ButtReturn
 * triggers tutorial steps by setting Teach.num before activating the tutorial object.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TopInterface : MonoBehaviour {
	public Text ShowGold;
	/// <summary>
	/// Cached copy of the Gold pref. UseGold tests against this cache, so code that writes the pref
	/// directly calls UpdateGold afterwards, as LvUp and Buy do.
	/// </summary>
	public static int Gold;
	public Text ShowDiamond;
	public static int Diamond;
	/// <summary>
	/// Sub-screens switched by ButtLeft; GetCurFace treats the first active entry as the current
	/// one.
	/// </summary>
	public Transform[] AllFace;
	public static TopInterface self;
	public GameObject vip0;
	public GameObject vip1;
	public GameObject supergift0;
	public GameObject supergift1;
	public static int KeepOneFace;
	public Text timeshow;
	public Text LuckyTimeShow;
	public GameObject LRedP;
	public static TopInterface Instance
	{
		get
		{
			if (self == null)
			{
				self = new TopInterface();
			}
			return self;
		}
	}
	void OnEnable()
	{
		self = this;
		UpdateGold();
		UpdateDiamond();
		// The first-purchase button FB is hidden once the isShouchong pref reads "true".
		if(PlayerPrefs.GetString("isShouchong")=="true")
		{
			FB.SetActive(false);
		}
        // The VIP and super-gift entry buttons stay visible until their purchase pref reads
        // "true".
        if (PlayerPrefs.GetString("isVip") != "true")
        {
            vip0.SetActive(true);
            vip1.SetActive(true);
        }
        else
        {
            vip0.SetActive(false);
            vip1.SetActive(false);
        }
        if (PlayerPrefs.GetString("SuperGift") != "true")
        {
            supergift0.SetActive(true);
            supergift1.SetActive(true);
        }
        else
        {
            supergift0.SetActive(false);
            supergift1.SetActive(false);
        }
	}
	//=============================================
	public void BuyGold(int num)
	{
		MainUI.self.MallFace.SetActive(true);
	}

	public void UpdateGold()
	{
		Gold=PlayerPrefs.GetInt("Gold",0);
		// The static total is reloaded even without a registered instance; the label is written
		// only when self is set.
		if(self!=null)
		ShowGold.text=Gold.ToString();
	}
	/// <summary>
	/// On success it deducts, persists, writes a consume log with ConsumeCardNum 2 and the amount
	/// in consumeDiamond, refreshes the label and returns true.
	/// </summary>
	public bool UseGold(int num,int id=0,int level=0,int pos=0,string playdata="")
	{
		if(Gold>=num)
		{
			Gold-=num;
			PlayerPrefs.SetInt("Gold",Gold);
			ConsumeLog csmlog=new ConsumeLog();
			csmlog.itemID=id;
			csmlog.capterLevel=level;
			csmlog.capterMaxLevel=PlayerPrefs.GetInt("PassPoint")+1;
			csmlog.ConsumeCardNum=2;
			csmlog.consumeDiamond=num;
			csmlog.consumeItem=playdata;
			csmlog.uiPos=pos;
			Logment.self.setConsumeLog(csmlog);
			UpdateGold();

			return true;
		}
		else
        {
			// The shortfall is measured against the stored pref, not the cache. Up to 30000 short
			// gives pay point 1 and more gives 2; for example, a cost of 50000 with 10000 gold is
			// 40000 short, so pay point 2.
			if(num-PlayerPrefs.GetInt("Gold")<=30000)
			{
				PopWindow.PayPoint=1;
                PopWindow.GoldUIPos=pos;
				UIManager.Self.PopWindow.SetActive(true);
			}
			else
			{
				PopWindow.PayPoint=2;
                PopWindow.GoldUIPos=pos;
				UIManager.Self.PopWindow.SetActive(true);
			}

			return false;
		}
	}
	//=================================================
	public void BuyDiamond(int num)
	{
		MainUI.self.MallFace.SetActive(true);
	}
	public void UpdateDiamond()
	{
		Diamond=PlayerPrefs.GetInt("Diamond",0);
		if(self!=null)
			ShowDiamond.text=Diamond.ToString();
	}
	/// <summary>
	/// Mirrors UseGold but logs ConsumeCardNum 1 and persists the new total after the log is
	/// written.
	/// </summary>
	public bool UseDiamond(int num,int id=0,int level=0,int pos=0,string playdata="")
	{

		Debug.Log(num);
		if(Diamond>=num)
		{
			Diamond-=num;
			ConsumeLog csmlog=new ConsumeLog();
			csmlog.itemID=id;
			csmlog.capterLevel=level;
			csmlog.ConsumeCardNum=1;
			csmlog.consumeDiamond=num;
			csmlog.consumeItem=playdata;
			csmlog.uiPos=pos;
			csmlog.capterMaxLevel=PlayerPrefs.GetInt("PassPoint")+1;
			Logment.self.setConsumeLog(csmlog);		
			PlayerPrefs.SetInt("Diamond",Diamond);
			UpdateDiamond();

			return true;
		}
		else
		{
            if (!Loading.isGenerl)
            {
                Debug.Log("买很多很多钻石");
                // The popup is deactivated before the pay point is set and it is activated again,
                // so it is re-enabled even if it was already open.
                UIManager.Self.PopWindow.SetActive(false);
                // Shortfall tiers: up to 800 gives 103, up to 1600 gives 104, and more gives 105;
                // for example, 1000 short gives 104.
                if (num - PlayerPrefs.GetInt("Diamond") <= 800)
                {
                    Debug.Log("买很多很多钻石800");
                    PopWindow.PayPoint = 103;
                    PopWindow.DiamongUIPos = pos;
                    UIManager.Self.PopWindow.SetActive(true);
                }
                else if (num - PlayerPrefs.GetInt("Diamond") <= 1600)
                {
                    Debug.Log("买很多很多钻石1600");
                    PopWindow.PayPoint = 104;
                    PopWindow.DiamongUIPos = pos;
                    UIManager.Self.PopWindow.SetActive(true);
                }
                else
                {
                    Debug.Log("买很多很多钻石");
                    PopWindow.PayPoint = 105;
                    PopWindow.DiamongUIPos = pos;
                    UIManager.Self.PopWindow.SetActive(true);
                }
                return false;
            }
            else
            {
                // When isGenerl is true, the tiers are up to 50, 165 and 375, and anything above
                // maps to SetPayPoint 26 to 29; for example, 200 short gives 28.
                if (num - PlayerPrefs.GetInt("Diamond") <= 50)
                {
                    PopWindow.DiamongUIPos = pos;
                    PopWindow.Instance.SetPayPoint(26, string.Empty);
                }
                else if (num - PlayerPrefs.GetInt("Diamond") <= 165)
                {
                    PopWindow.DiamongUIPos = pos;
                    PopWindow.Instance.SetPayPoint(27, string.Empty);
                }
                else if (num - PlayerPrefs.GetInt("Diamond") <= 375)
                {
                    PopWindow.DiamongUIPos = pos;
                    PopWindow.Instance.SetPayPoint(28, string.Empty);
                }
                else
                {
                    PopWindow.DiamongUIPos = pos;
                    PopWindow.Instance.SetPayPoint(29,string.Empty);
                }
                return false;
            }
        }
	}
    public void Shop(string oripage)
    {
        // Every navigation handler here returns early when Loading.self.SetShiled() is true.
        if(Loading.self.SetShiled())
        {
            return;
        }
        // If already bought, a tip is shown with pay point -1 and the gift panel is not opened;
        // otherwise the origin page is stored for BigGift before the panel opens.
        if (PlayerPrefs.GetString("SuperGift") == "true")
        {
            PopWindow.Tips = "您已经购买过奥特曼全明星了";
            PopWindow.PayPoint = -1;
            UIManager.Self.PopWindow.SetActive(true);
            return;
        }
        BigGift.oripage = oripage;
		PageLog pglog = new PageLog ();
		pglog.type = 2;
		pglog.OriPage = oripage;
		pglog.GoalPage = "奥特曼全明星";
		Logment.self.setPageGoto (pglog);
        UIManager.Self.SuperGift.SetActive(true);
    }
    //VIP按钮
    public void VIP(string oripage)
    {
        if(Loading.self.SetShiled())
        {
            return;
        }
        // Same pattern as Shop: an existing VIP gets a tip, and otherwise VIPInterface.oripage is
        // set so its purchase log knows where it was opened from.
        if (PlayerPrefs.GetString("isVip") == "true")
        {
            PopWindow.Tips = "您已经是超级VIP了";
            PopWindow.PayPoint = -1;
            UIManager.Self.PopWindow.SetActive(true);
            return;
        }
        VIPInterface.oripage = oripage;
		PageLog pglog = new PageLog ();
		pglog.type = 2;
		pglog.OriPage = oripage;
		pglog.GoalPage = "至尊VIP";
		Logment.self.setPageGoto (pglog);
        UIManager.Self.VIPFace.SetActive(true);
    }
	/// <summary>
	/// Returns null when no face is active.
	/// </summary>
	Transform GetCurFace()
	{
		for(int i=0;i<AllFace.Length;i++)
		{
			if(AllFace[i].gameObject.activeSelf)
			{
				return AllFace[i];
			}
		}
		return null;
	}
	public void ButtLeft(int num)
	{
        if(Loading.self.SetShiled())
        {
            return;
        }

		// Switches only when the target is not already current, hiding the current face first.
		// Values 1 to 4 choose the logged goal page, and any other value leaves GoalPage unset.
		if(GetCurFace()!=AllFace[num])
		{
			if(GetCurFace()!=null)
				GetCurFace().gameObject.SetActive (false);
			AllFace[num].gameObject.SetActive(true);
		}
		PageLog pglog = new PageLog ();
		pglog.type = 1;
        pglog.OriPage = "人物界面";
        switch(num)
        {
            case 1:
                {
                    pglog.GoalPage = "武器界面";
                    break;
                }
            case 2:
                {
                    pglog.GoalPage = "天赋界面";
                    break;
                }
            case 3:
                {
                    pglog.GoalPage = "圣器界面";
                    break;
                }
            case 4:
                {
                    pglog.GoalPage = "宠物界面";
                    break;
                }
        }
        pglog.remark = AldeniaManager.self.GetUserId();
		Logment.self.setPageGoto (pglog);

	}
	public void ButtReturn()
	{

		// From a sub-screen it returns to the figure screen; from the figure screen it leaves the
		// main UI for the cover.
		if(GetCurFace()!=MainUI.self.FigureFace.transform)
		{
            // Step 13 runs once at play count 5, guarded by the Pass13 pref. Play count 9 shows
            // step 26 and moves the counter to 109 so that branch does not repeat.
            if (PlayerPrefs.GetInt("PlayTimes")==5 && PlayerPrefs.GetInt("Pass13") == 0 )
            {
                Teach.num = 13;
                UIManager.Self.Teach.SetActive(true);
                PlayerPrefs.SetInt("Pass13", 1);
            }
            if (PlayerPrefs.GetInt("PlayTimes") == 9)
            {
                Teach.num = 26;
                UIManager.Self.Teach.SetActive(true);
                PlayerPrefs.SetInt("PlayTimes", 109);
            }
			GetCurFace().gameObject.SetActive(false);
			MainUI.self.FigureFace.SetActive(true);
		}
		else
		{
			UIManager.Self.mainUI.SetActive(false);
			UIManager.Self.CoverUi.SetActive(true);
		}

	}
    public void Setting()
    {
		SettingInterface.isGaming=false;
        UIManager.Self.SettingFace.SetActive(true);
    }
    public void Pur()
    {
        if (Loading.self.SetShiled())
        {
            return;
        }

		// Whether the sale timer label is active, which Update sets every frame, decides whether
		// the sale panel can open.
		if(timeshow.gameObject.activeSelf)
        {
			MainUI.self.FlashSale.SetActive(true);
			PageLog pglog = new PageLog();
			pglog.type = 2;
			pglog.OriPage = "人物界面";
			pglog.GoalPage = "限时抢购";
			Logment.self.setPageGoto(pglog );
        }
        else
        {
            PopWindow.Tips = "本轮已抢购，请期待下轮抢购！";
            PopWindow.PayPoint = -1;
            UIManager.Self.PopWindow.SetActive(true);
        }
    }
    void Update()
    {
		DateTime DT=DateTime.Now;
		// SaleTime0 defaults to -1, so the timer shows until the stored hour matches the current
		// one. It counts to the end of the hour; for example, 14:20:30.400 shows 39'29"5.
		if(DT.Hour-PlayerPrefs.GetInt("SaleTime0",-1)!=0)
		{
			timeshow.gameObject.SetActive(true);
			timeshow.text=(59-DateTime.Now.Minute).ToString()+"'"+(59-DateTime.Now.Second).ToString()+"\""+((999-DateTime.Now.Millisecond)/100).ToString();
		}
		else
		{
			timeshow.gameObject.SetActive(false);
		}

		// The timeShow pref is the cooldown length; an empty or unparsable value becomes zero.
		if (TimeSpan.TryParse(PlayerPrefs.GetString("timeShow"), out parsedTime))
		{
			time = parsedTime;
		}
		else
		{
			 time = new TimeSpan (00, 00, 00);
		}
			
		// yyMMddHH holds the cooldown start time. If it is empty or the cooldown has elapsed,
		// nothing remains; otherwise the remaining minutes times 60, plus seconds, plus 0.5 are
		// used, so 3 min 20 s gives 200.5.
		if(PlayerPrefs.GetString("yyMMddHH")==string.Empty)
		{
			CurrSec=0;
		}
		else if(DateTime.Now -DateTime.Parse(PlayerPrefs.GetString("yyMMddHH"))>=time)
		{
			CurrSec=0;
		}
		else
        {
            CurrSec = (DateTime.Parse(PlayerPrefs.GetString("yyMMddHH")) + time - DateTime.Now).Minutes * 60 + (DateTime.Parse(PlayerPrefs.GetString("yyMMddHH")) + time - DateTime.Now).Seconds+0.5f;
        }
        // With no time left the timer hides and the LRedP marker shows; otherwise the label shows
        // minutes'seconds"tenths.
        if (CurrSec <= 0)
        {
            LuckyTimeShow.gameObject.SetActive(false);
            LRedP.SetActive(true);
        }
        else
        {
            LuckyTimeShow.text = ((int)CurrSec / 60).ToString() + "'" + ((int)CurrSec % 60).ToString() + "\"" + ((999 - DateTime.Now.Millisecond) / 100).ToString();
            LuckyTimeShow.gameObject.SetActive(true);
            LRedP.SetActive(false);
        }

    }
    public GameObject FB;
    public void FirstBuy()
    {
        if (Loading.self.SetShiled())
        {
            return;
        }

		PageLog pglog = new PageLog ();
		pglog.type = 1;
		pglog.OriPage = "人物界面";
		pglog.GoalPage = "首冲界面";
		Logment.self.setPageGoto (pglog);
        UIManager.Self.FBPanel.SetActive(true);
    }


    public void BuyWeaponGift()
    {
        if (Loading.self.SetShiled())
        {
            return;
        }

		PageLog pglog = new PageLog ();
		pglog.type = 1;
		pglog.OriPage = "人物界面";
		pglog.GoalPage = "武器礼包界面";
		Logment.self.setPageGoto (pglog);
        UIManager.Self.WeaponGift.SetActive(true);
    }

    /// <summary>
    /// Both fields are reassigned in every Update and are kept between frames only as scratch
    /// values.
    /// </summary>
    System.TimeSpan time;
    System.TimeSpan parsedTime;
    public  float CurrSec;
    public int Num;
}
