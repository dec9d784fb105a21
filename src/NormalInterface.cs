/*
 * Drives a level-select screen of up to 40 checkpoints, laid out ten per sliding panel. On enable
 * it may open promotional panels. UpdateDisplay then reads progress from PlayerPrefs, fills stars,
 * marks open checkpoints, animates one new path segment and lets IconShow switch feature icons by
 * the passed count. Select tweens a marker to the tapped checkpoint, and when the tween finishes
 * it applies trial setups, star gates, boss-tip routing or a power check before loading the level
 * scene. ForcedEnter and EnterBossTip finish entry after the low-power warning. Static fields
 * share progress, the chosen checkpoint and the selection lock with other screens.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Inspector group for one boss preview panel. OpenBossTip writes MyPower and compares it with the
/// number already shown in BossPower, so BossPower's text must parse as an integer.
/// </summary>
[System.Serializable]
public class BossTip
{
	public GameObject BossTipPanel;
	public Text BossPower;
	public Text MyPower;
	public GameObject NotOpen;
	public GameObject BtnEnter;
}

/// <summary>
/// Widgets for one boss checkpoint. IconShow hides `first` once that boss is passed, and Update
/// writes a countdown to midnight into the three Texts.
/// </summary>
[System.Serializable]
public class BossFirst
{
	public GameObject first;
	public Text hour;
	public Text min;
	public Text second;
}

public class NormalInterface : MonoBehaviour 
{
	/// <summary>
	/// When OpenAll is set and openPoint is 0, progress is treated as all 40 passed without saving.
	/// Any other openPoint is saved as PassPoint, and OpenAll is cleared so this applies once.
	/// </summary>
	public bool OpenAll = false;
	public int openPoint = 0;

	public static NormalInterface self;
	/// <summary>
	/// PassPoint is the count of passed checkpoints. OpenPoint is the highest selectable 1-based
	/// checkpoint. CurrPoint is the checkpoint being entered.
	/// </summary>
	public static int PassPoint, OpenPoint, CurrPoint;
	private int StarNum;
	public CheckPoint[] checkPoint;
	public Sprite openStar;
	public GameObject _Talent, _Weapon, _Endelss, _Shose, _Hollows, _tailuo, _sailuo;
	public Image[] PointImg;
	public Sprite OpenImg;
	public int[] NeedStarNum;
	public GameObject[] Effect;
	public GameObject EndLess, BtnElite, BtnEliteRedP;

	/// <summary>
	/// This initializer reads Loading.atm when the component is constructed, so that array must
	/// already hold at least two entries by then.
	/// </summary>
	ATMData sailuo = Loading.atm[1];
	ATMData atm = new ATMData();
	/// <summary>
	/// These cap the random VIP and first-purchase popups at two each. Awake zeroes them, so the
	/// cap counts OnEnable calls within one component lifetime.
	/// </summary>
	int vipcount, fbcount;

	public BossFirst[] bossFirst;
	public List<SpecialGiftBoxData> normalBox;
	public int GiftCount;
	public GameObject Normal, Elite;
	public static bool isSpecialGiftBox = false;
	public GameObject[] icon;
	public Transform selectImg;
	private int level;
	private int WId = 0;
	Tweener selectTween;
	/// <summary>
	/// Set while the marker tween runs so further taps are ignored. It is released by the tween's
	/// completion, by the locked-checkpoint branch, and by ButtEndless, SelectElite and OnDisable.
	/// </summary>
	public static bool isSelecting = false;
	public Text tip;
	public DownLoadMap downmap;
	public GameObject downloadui;
	public GameObject[] Panels;
	public GameObject ButtLeft, ButtRight, LesserPower;
	/// <summary>
	/// The 1-based checkpoint remembered when the player's power was too low; ForcedEnter consumes
	/// it.
	/// </summary>
	int beEnter = 0;
	public static int BossGuanqia = 0;

	void Awake()
	{
		// Assigning a List shares the object, so the entries OnEnable removes also disappear from
		// Loading.normalGift.
		normalBox = Loading.normalGift;

		vipcount = 0;
		fbcount = 0;
	}
	
	void OnEnable()
	{
		self = this;
		DoubleGiftBoxDataManager.Instances.OpenDoubleGiftBox (3);
		Normal.SetActive(true);
		Elite.SetActive(false);

		// For ran in 71–99 the VIP panel may open, and for 0–19 the first-purchase panel may open.
		// Values 20–70 open nothing.
		int ran = Random.Range(0, 100);
		if(!isSpecialGiftBox&&!UIManager.Self.Teach.activeSelf&&AldeniaManager.levelbananer&&PlayerPrefs.GetInt("PlayTimes")>=9&&Loading.AutoOpenWindow)
		{
			if(ran > 70)
			{
				if(PlayerPrefs.GetString("isVip") !="true"&&vipcount<2)
				{
					UIManager.Self.VIPFace.SetActive(true);
					vipcount++;
				}
			}
			else if(ran < 20)
			{
				if(PlayerPrefs.GetString("isShouchong") !="true"&&fbcount<2)
				{
					UIManager.Self.FBPanel.SetActive(true);
					fbcount++;
				}
			}
		}
		// Only the head of normalBox is considered, rolled against its probability out of 100. The
		// else branch below runs only when this outer condition fails, not when the roll misses.
		if(normalBox.Count>0&&Loading.AutoOpenWindow&&PlayerPrefs.GetInt("PassPoint")>=1)
		{
			if(Random.Range(0,100)<normalBox[0].probability)
			{
				switch(normalBox[0].giftId)
				{
				// If the gift is already owned, times is set to 0 so the entry is dropped by the
				// count check below.
				case (int)GiftBoxType.FirstGift:
					if(PlayerPrefs.GetString("isShouchong") !="true")
					{
						UIManager.Self.FBPanel.SetActive(true);
					}
					else
					{
						normalBox[0].times = 0;
					}
					break;
				case (int)GiftBoxType.CamparitGitf:
					if(PlayerPrefs.GetString("BargainGift") !="true")
					{
						UIManager.Self.BarGiftPanel.SetActive(true);
					}
					else
					{
						normalBox[0].times = 0;
					}
					break;
				case (int)GiftBoxType.VipGift:
					if(PlayerPrefs.GetString("isVip") !="true")
					{
						UIManager.Self.VIPFace.SetActive(true);
					}
					else
					{
						normalBox[0].times = 0;
					}
					break;
				}
				// GiftCount counts successful rolls for the head entry. With times 3 the entry is
				// removed on the third hit; with times 0 it is removed on the first.
				GiftCount++;
				if(GiftCount>=normalBox[0].times)
				{
					GiftCount = 0;
					normalBox.Remove(normalBox[0]);
				}
			}
		}
		else
		{
			isSpecialGiftBox = false;
		}
		UpdateDisplay();
		SortPanel();
	}
	/// <summary>
	/// Arrow visibility follows the panel index: 0 hides the left arrow and 3 hides the right. A -1
	/// result (no panel centred) shows both.
	/// </summary>
	public void SortPanel()
	{
		int curr = GetCurrPanel();
		// Hidden while this screen is open; OnDisable shows it again.
		MainUI.self.Top_downFace.SetActive(false);
		if(curr == 0)
		{
			ButtRight.SetActive(true);
			ButtLeft.SetActive(false);
		}
		else if(curr == 3)
		{
			ButtRight.SetActive(false);
			ButtLeft.SetActive(true);
		}
		else
		{
			ButtLeft.SetActive(true);
			ButtRight.SetActive(true);
		}
	}
	void OnDisable()
	{
		MainUI.self.Top_downFace.SetActive(true);
		// Killing the tween keeps its OnComplete from entering a level after the screen is closed.
		selectTween.Kill();
		isSelecting = false;
	}
	/// <summary>
	/// id is the passed count. Effect[i] is active for every i below id, and the thresholds hide
	/// placeholders and reveal icons. For example, id 5 hides _Talent, _tailuo and _Weapon and
	/// shows icon[0] and icon[1], while EndLess stays hidden until id reaches 7.
	/// </summary>
	void IconShow(int id)
	{
		for(int i=0;i<Effect.Length;i++)
		{
			if(id > i)
			{
				if(Effect[i])
				{
					Effect[i].SetActive(true);
				}
			}
			else
			{
				if(Effect[i])
				{
					Effect[i].SetActive(false);
				}
			}
		}

		if(id >= 2)
		{
			_Talent.SetActive(false);
			icon[0].SetActive(true);
		}
		if(id >= 3)
		{
			_tailuo.SetActive(false);
		}
		if(id >= 4)
		{
			_Weapon.SetActive(false);
			icon[1].SetActive(true);
		}

		if(id >= 6)
		{
			_sailuo.SetActive(false);
			icon[2].SetActive(true);
		}

		if(id>=7)
		{
			_Endelss.SetActive(false);
			EndLess.SetActive(true);
		}
		else
		{
			EndLess.SetActive(false);
		}


		if(id >= 8)
		{
			_Shose.SetActive(false);
		}

		if(id >= 9)
		{
			_Hollows.SetActive(false);
			icon[3].SetActive(true);
		}
		if(id>=0)
		{
			// Elite slot i raises the red dot when it has attempts left and PassPoint/10-1 >= i,
			// meaning at least (i+1)*10 checkpoints are passed. With PassPoint 25 the limit is 1,
			// so only slots 0 and 1 qualify.
			int anyChallengeOpen = 0;
			for(int i=0;i<4;i++)
			{
				if(PlayerPrefs.GetInt("chanllengeTimes"+i)>0&&PlayerPrefs.GetInt("PassPoint")/10-1>=i)
				{
					BtnEliteRedP.SetActive(true);
					anyChallengeOpen = 1;
				}
			}
			if(anyChallengeOpen==0)
			{
				BtnEliteRedP.SetActive(false);
			}
		}
		// Boss marker i is hidden when i <= id/5-1. With id 12 the limit is 1, so markers 0 and 1
		// hide and 2–7 show. bossFirst needs at least 8 entries.
		for(int i = 0; i < 8; ++i)
		{
			if(i <= id/5-1)
			{
				bossFirst[i].first.SetActive(false);
			}
			else
			{
				bossFirst[i].first.SetActive(true);
			}
		}
	}
	/// <summary>
	/// The panel argument is 1-based and sums stars over checkpoint indices (panel-1)*10 to
	/// panel*10-1; panel 2 reads indices 10–19. With OpenAll set, each checkpoint adds 100, which
	/// clears every star gate.
	/// </summary>
	int CStars(int panel)
	{
		int total = 0;
		for(int i = panel * 10 - 10; i < panel * 10; i++)
		{
			total += PlayerPrefs.GetInt(checkPoint[i].name + "StarNum");
			if(OpenAll)
			{
				total += 100;
			}
		}
        return total;
	}
	public void UpdateDisplay()
	{
		if(OpenAll)
		{
			if(openPoint==0)
			{
				PassPoint = 40;
			}
			else
			{
				PassPoint = openPoint;
				PlayerPrefs.SetInt("PassPoint", PassPoint);
				OpenAll = false;
			}
		}
		else
		{
			PassPoint = PlayerPrefs.GetInt("PassPoint");
		}
		// 40 is the cap. Otherwise the next checkpoint is playable: PassPoint 7 gives OpenPoint 8.
		// checkPoint must hold at least OpenPoint entries.
		if(PassPoint == 40)
		{
			OpenPoint = 40;
		}
		else
		{
			OpenPoint = PassPoint + 1;
		}
		// The selection marker starts on the newest open checkpoint.
		selectImg.SetParent(checkPoint[OpenPoint - 1].image.transform.parent);
		selectImg.localScale = Vector3.one;
		selectImg.localPosition = Vector3.zero;
		// Each passed checkpoint shows three star slots and fills the first StarNum of them, so a
		// saved StarNum above 3 would index past Stars.
		for(int i = 0; i <= PassPoint - 1; i++)
		{
			StarNum = PlayerPrefs.GetInt(checkPoint[i].name + "StarNum");
			for(int j=0;j<3;j++)
			{
				checkPoint[i].Stars[j].gameObject.SetActive(true);
			}
			for(int j=0;j<StarNum;j++)
			{
				checkPoint[i].Stars[j].sprite = openStar;
			}
		}

		// "Opened" counts path segments already animated. Segment PointImg[i-1] appears once
		// checkpoint i is open.
		int Opened = PlayerPrefs.GetInt("Opened");
		for(int i = 0; i < OpenPoint; i ++)
		{
			checkPoint[i].image.sprite = OpenImg;
			if(i - 1 >= 0 && PointImg[i - 1] != null)
				PointImg[i - 1].gameObject.SetActive(true);
		}
		// Grows one pending segment from zero width to its full width over two seconds, then marks
		// the checkpoint after it. Opened rises by one per call, so a backlog animates one segment
		// per visit. For example, Opened 2 with OpenPoint 5 animates PointImg[2] and saves 3.
		if(Opened < OpenPoint - 1)
		{
			float fullWidth = PointImg[Opened].rectTransform.sizeDelta.x;
			PointImg[Opened].rectTransform.sizeDelta = new Vector2(0, PointImg[Opened].rectTransform.sizeDelta.y);
			PointImg[Opened].gameObject.SetActive(true);
			
			PointImg[Opened].rectTransform.DOSizeDelta(new Vector2(fullWidth, PointImg[Opened].rectTransform.sizeDelta.y),2).OnComplete(
				()=>
				{
					checkPoint[Opened + 1].image.sprite = OpenImg;
				});
			PlayerPrefs.SetInt ("Opened", Opened + 1);
		}
		IconShow (PassPoint);
	}
	/// <summary>
	/// With no network, or on mobile data, it only shows a tip. On any other connection it hides
	/// the prompt, enables the map downloader and shows an empty tip.
	/// </summary>
	public void DownLoad()
	{
		if(Application.internetReachability==NetworkReachability.NotReachable)
		{
			tip.text = "当前没有连接网络，请连接网络后重试！";
			tip.gameObject.SetActive(true);
		}
		else if(Application.internetReachability==NetworkReachability.ReachableViaCarrierDataNetwork)
		{
			tip.text = "当前正在使用数据流量";
			tip.gameObject.SetActive(true);
		}
		else
		{
			downloadui.SetActive(false);
			downmap.gameObject.SetActive(true);
			tip.text = string.Empty;
			tip.gameObject.SetActive(true);
		}
	}

	public void cancledown()
	{
		downloadui.SetActive(false);
	}

	/// <summary>
	/// names is the 1-based checkpoint. For values of 100 or more, an outdated saved version opens
	/// the download prompt instead. All entry logic runs in the tween's OnComplete, after the
	/// marker arrives.
	/// </summary>
	public void Select(int names)
	{
		if(isSelecting)
			return;
		Data.Self.curVersion = PlayerPrefs.GetInt("curVersion");

		if(Data.Self.curVersion<Data.Self.nextVersion&&names>=100)
		{
			downloadui.SetActive(true);
			return;
		}

		isSelecting = true;
		if(names <= OpenPoint)
		{
			selectImg.SetParent(checkPoint[names - 1].image.transform.parent);
			selectImg.localScale = Vector3.one;
			// A marker already within 0.5 world units snaps with a zero-length tween, so
			// OnComplete still runs.
			if(Vector2.Distance(selectImg.position, checkPoint[names - 1].image.transform.position) <= 0.5f)
			{
				selectTween = selectImg.DOLocalMove(Vector3.zero, 0).SetEase(Ease.OutQuart);
			}
			else
			{
				selectTween = selectImg.DOLocalMove(Vector3.zero, 1).SetEase(Ease.OutQuart);
			}
			selectTween.OnComplete(()=>
			             {
				isSelecting = false;
				FightUI.SetFree = 0;
				FightUI.Run = !checkPoint[names-1].isBPause;
				PlayerPrefs.SetInt("SelectPoint",names-1);
				// Only the first attempt at the newest checkpoint gets a trial setup. Levels are
				// raised temporarily, power is recomputed with Calcuiate, and then the levels are
				// restored. Cases 3 and 6 also swap FigureInterface.atm and restore it afterwards,
				// but they leave WeaponId at 5.
				if(names==OpenPoint)
				{
					if(names==3&&!Loading.ReadisBuy("银河"))
					{
						FightUI.SetFree = 1;
						atm = FigureInterface.atm;
						WId = FigureInterface.WeaponId;
						level = Loading.ReadLevel(Loading.atm[3].name);
						Loading.SaveLevel(Loading.atm[3].name,50);

						FigureInterface.atm = Loading.atm[3];
						FigureInterface.WeaponId = 5;
						FigureInterface.self.Calcuiate(null);
						Loading.SaveLevel(Loading.atm[3].name,level);
						FigureInterface.atm = atm;
					}
					else if(names==4)
					{
						FightUI.SetFree = 3;
						WId = PlayerPrefs.GetInt((atm = FigureInterface.atm).name+"EquippedID");
						PlayerPrefs.SetInt(atm.name+"EquippedID",1);
						level = Loading.ReadLevel("能量宽刃");
						Loading.SaveLevel("能量宽刃",20);
						FigureInterface.self.Calcuiate(null);
						Loading.SaveLevel("能量宽刃",level);
						PlayerPrefs.SetInt(atm.name+"EquippedID",WId);
						FigureInterface.WeaponId = 1;
					}
					else if(names==6&&!Loading.ReadisBuy("艾克斯"))
					{
						FightUI.SetFree = 2;
						atm = FigureInterface.atm;
						WId = FigureInterface.WeaponId;
						level = Loading.ReadLevel(Loading.atm[4].name);
						Loading.SaveLevel(Loading.atm[4].name,50);
						
						FigureInterface.atm = Loading.atm[4];
						FigureInterface.WeaponId = 5;
						FigureInterface.self.Calcuiate(null);
						Loading.SaveLevel(Loading.atm[4].name,level);
						FigureInterface.atm = atm;
					}
					else if(names==8&&FigureInterface.CurrAtm.name=="迪迦"&&!Loading.ReadisBuy("荣耀宽刃"))
					{
						FightUI.SetFree = 4;
						WId = PlayerPrefs.GetInt((atm = FigureInterface.atm).name+"EquippedID");
						PlayerPrefs.SetInt(atm.name+"EquippedID",5);
						level = Loading.ReadLevel("荣耀宽刃");
						Loading.SaveLevel("荣耀宽刃",20);
						FigureInterface.self.Calcuiate(null);
						Loading.SaveLevel("荣耀宽刃",level);
						PlayerPrefs.SetInt(atm.name+"EquippedID",WId);
						FigureInterface.WeaponId = 5;
					}
					else
					{
						FigureInterface.self.Calcuiate(null);
					}
				}
				// Star gates check the totals of earlier panels. If NeedStarNum[0] is 20 and panel
				// 1 holds 14 stars, the popup reports 6 missing and entry stops.
				if(names == 11 || names == 21 || names == 31)
				{
					if(names == 11 && CStars(1) < NeedStarNum[0])
					{
						PopWindow.Tips = "还差" + (NeedStarNum[0] - CStars(1)) + "颗星星解锁此关卡！请继续努力！";
						PopWindow.PayPoint = -1;

						UIManager.Self.PopWindow.SetActive(true);
						return;
					}
					if(names == 21 && CStars(1) + CStars(2) < NeedStarNum[1])
					{
						PopWindow.Tips = "还差" + (NeedStarNum[1] - (CStars(1) + CStars(2))) + "颗星星解锁此关卡！请继续努力！";
						PopWindow.PayPoint = -1;
						
						UIManager.Self.PopWindow.SetActive(true);
						return;
					}
					if(names == 31 && CStars(1) + CStars(2) + CStars(3) < NeedStarNum[2])
					{
						PopWindow.Tips = "还差" + (NeedStarNum[2] - (CStars(1) + CStars(2) + CStars(3))) + "颗星星解锁此关卡！请继续努力！";
						PopWindow.PayPoint = -1;
						
						UIManager.Self.PopWindow.SetActive(true);
						return;
					}
				}
				// Every fifth checkpoint is a boss and opens its tip instead of loading;
				// checkpoint 15 opens bossTip[2].
				if(names % 5 == 0)
				{
					OpenBossTip(names/5-1, true);
				}
				else if(FigureInterface.AtmPower >= checkPoint[names - 1].Power)
				{
					Debug.Log("enter");
					int num = GetCurrPanel();
					
					CurrPoint = names;
					SuccessUI.PointName = checkPoint[names - 1].name;
					// num is the 0-based panel. Checkpoint 23 on panel 2 gives scene "3-3" and
					// norNum "2*2*0*0*3".
					LoadInterface.Names = (num + 1) + "-" + (names - num*10);
					FightUI.norNum = num + "*" + num + "*0*" + (names/10-num)+ "*" + names%10;
					FightUI.TipText = checkPoint[names - 1].Tips;

					UIManager.Self.mainUI.SetActive(false);
					this.gameObject.SetActive(false);
					PlayerPrefs.SetInt("进过关卡",1);
					Application.LoadLevel(LoadInterface.Names);
					UIManager.Self.LoadingUI.SetActive(true);
				}
				else
				{
					// Low power: shows the warning, with its _Hollows child only while fewer than
					// 9 checkpoints are passed. The checkpoint is stored so ForcedEnter can
					// proceed.
					LesserPower.SetActive(true);
					if(PlayerPrefs.GetInt("PassPoint") < 9)
					{
						LesserPower.transform.FindChild("_Hollows").gameObject.SetActive (true);
					}
					else
					{
						LesserPower.transform.FindChild("_Hollows").gameObject.SetActive (false);
					}
					beEnter = names;
					int num = GetCurrPanel();
					FightUI.norNum = num + "*" + num + "*0*" + (names/10-num)+ "*" + names%10;
					FightUI.TipText = checkPoint[names-1].Tips;
				}
			});
		}
		else
		{
			// Locked checkpoint: the lock is released at once because no tween runs. Certain
			// checkpoints defer to MainUI, bosses get a logged locked tip, and the rest get a
			// generic popup.
			isSelecting = false;
			if(names == 3|| names == 4 || names == 6 || names == 7 || names == 9)
			{
				MainUI.self.SelectNotOpen(names);
			}
			else if(names % 5 == 0)
			{
				PageLog _PopPage = new PageLog();
				_PopPage.type= 2;				
				_PopPage.OriPage = "选关界面";
				_PopPage.GoalPage = "第" + names + "关BOSS按钮";
				Logment.self.setPageGoto(_PopPage); 
				OpenBossTip(names/5-1, false);
			}
			else
			{
				PopWindow.Tips = "关卡尚未解锁...";
				PopWindow.PayPoint = -1; 
				
				UIManager.Self.PopWindow.SetActive(true);
			}

		}
	}

	/// <summary>
	/// num -1 slides the current panel right to 1280, and num 1 slides it left to -1280, while the
	/// target moves to 0 in 0.5 s. Arrows stay hidden during the slide and reappear by index on
	/// completion. CurrNum+num must be a valid panel index.
	/// </summary>
	public void SelectPanel(int num)
	{
		ButtLeft.SetActive(false);
		ButtRight.SetActive(false);
		int CurrNum = GetCurrPanel();
		switch(num)
		{
		case -1:
			Panels[CurrNum].transform.DOLocalMoveX(1280, 0.5f);		break;
		case 1:
			Panels[CurrNum].transform.DOLocalMoveX(-1280, 0.5f);		break;
		default:	break;
		}
		Panels[CurrNum + num].transform.DOLocalMoveX(0, 0.5f).OnComplete(()=>
		    {
			if(CurrNum + num == 0)
			{
				ButtRight.SetActive(true);
				ButtLeft.SetActive(false);
			}
			else if(CurrNum + num == 3)
			{
				ButtRight.SetActive(false);
				ButtLeft.SetActive(true);
			}
			else
			{
				ButtLeft.SetActive(true);
				ButtRight.SetActive(true);
			}
		});

	}

	/// <summary>
	/// Returns the first panel whose local x lies within ±10, or -1 if none does, for example
	/// mid-slide.
	/// </summary>
	private int GetCurrPanel()
	{
		for (int i = 0; i < Panels.Length; i++)
		{
			Vector3 temp = Panels[i].transform.localPosition;
			if (temp.x <= 10)
			{
				if (Panels[i].transform.localPosition.x >= -10)
				{
					return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Rewinding returns the marker to its start without firing OnComplete, so no level is entered.
	/// </summary>
	public void ButtEndless()
	{
		PageLog _PopPage = new PageLog();
		_PopPage.type= 2;				
		_PopPage.OriPage = "关卡界面";
		_PopPage.GoalPage = "选择无尽关卡按钮";
		_PopPage.remark = " ";
		Logment.self.setPageGoto(_PopPage); 
		selectTween.Rewind();
		isSelecting = false;
		MainUI.self.EndlessFace.SetActive(true);
	}

	/// <summary>
	/// Every call closes the low-power warning; 0–3 also leave for another screen.
	/// </summary>
	public void Buttons(int num)
	{
		LesserPower.SetActive(false);
		switch (num)
		{
		case 0:
			this.gameObject.SetActive(false);
			MainUI.self.FigureFace.SetActive(true);
			break;
		case 1:
			this.gameObject.SetActive(false);
			MainUI.self.TalentFace.SetActive(true);
			break;
		case 2:
			this.gameObject.SetActive(false);
			MainUI.self.WeaponFace.SetActive(true);
			break;
		case 3:
			this.gameObject.SetActive(false);
			MainUI.self.HollowsFace.SetActive(true);
			break;
		default:break;
		}
	}

	/// <summary>
	/// Enters beEnter despite low power, reusing the norNum set when the warning opened.
	/// </summary>
	public void ForcedEnter()
	{
		LesserPower.SetActive(false);
		CurrPoint = beEnter;
		SuccessUI.PointName = checkPoint[beEnter - 1].name;
		LoadInterface.Names = (GetCurrPanel() + 1) + "-" + (beEnter - GetCurrPanel() * 10)	;
		FightUI.TipText = checkPoint[beEnter - 1].Tips;
		
		UIManager.Self.mainUI.SetActive(false);
		Application.LoadLevel(LoadInterface.Names);
		UIManager.Self.LoadingUI.SetActive(true);
	}

	IEnumerator walk(Image image)
	{
		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// setTiems refreshes the daily attempt counters before the elite view appears.
	/// </summary>
	public void SelectElite()
	{
		selectTween.Rewind();
		isSelecting = false;
		Normal.SetActive(false);
		setTiems ();
		PageLog _PopPage = new PageLog();
		_PopPage.type= 1;				
		_PopPage.OriPage = "选关界面";
		_PopPage.GoalPage = "精英挑战界面";
		Logment.self.setPageGoto(_PopPage); 
		Elite.SetActive(true);
	}

	public void ExitElite()
	{
		Normal.SetActive(true);
		Elite.SetActive(false);
	}

	/// <summary>
	/// id is 0-based: id 2 loads scene "Boss3" and sets BossGuanqia to 103.
	/// </summary>
	public void EnterElite(int id)
	{
		CurrPoint = id;
		SuccessUI.PointName = "Boss" + (id + 1);
		LoadInterface.Names = "Boss" + (id + 1);
		Debug.Log(LoadInterface.Names);
		FightUI.TipText = "击杀BOSS";

		UIManager.Self.mainUI.SetActive(false);
		this.gameObject.SetActive(false);
		LoadInterface.isEilet = true;
		BossGuanqia = 100 + id + 1;
		Application.LoadLevel(LoadInterface.Names);
		UIManager.Self.LoadingUI.SetActive(true);
	}

	public Text[] times;
	public GameObject[] BtnChanllenge, CantChanllengeImage;
	/// <summary>
	/// Remaining daily attempts per elite slot, mirrored in PlayerPrefs under "chanllengeTimes"+i.
	/// </summary>
	public int[] chanllengeTimes = new int[4];

	/// <summary>
	/// On a new day-of-year, all four slots refill to 2. Otherwise the counts are read back.
	/// BtnChanllenge[i] is active whenever slot i cannot be played, that is, when it has no
	/// attempts or fewer than (i+1)*10 checkpoints are passed.
	/// </summary>
	void setTiems()
	{
		int i;
		if(PlayerPrefs.GetInt("EveryDayTimes") != System.DateTime.Today.DayOfYear)
		{
			for(i=0;i<4;i++)
			{
				times[i].text = 2 + "/" + 2;
				PlayerPrefs.SetInt("chanllengeTimes"+i,2);
				chanllengeTimes[i] = 2;
				if(PlayerPrefs.GetInt("PassPoint")<(i+1)*10)
				{
					CantChanllengeImage[i].gameObject.SetActive(true);
					BtnChanllenge[i].gameObject.SetActive(true);
				}
				else
				{
					CantChanllengeImage[i].gameObject.SetActive(false);
					BtnChanllenge[i].gameObject.SetActive(false);
				}
			}
			PlayerPrefs.SetInt("EveryDayTimes",System.DateTime.Today.DayOfYear);
		}
		else
		{
			for(i=0;i<4;i++)
			{
				chanllengeTimes[i] = PlayerPrefs.GetInt("chanllengeTimes"+i);
				times[i].text = chanllengeTimes[i] + "/" + 2;
				if(chanllengeTimes[i]<=0||PlayerPrefs.GetInt("PassPoint")<(i+1)*10)
				{
					BtnChanllenge[i].gameObject.SetActive(true);
				}
				else
				{
					BtnChanllenge[i].gameObject.SetActive(false);
				}
				if(PlayerPrefs.GetInt("PassPoint")<(i+1)*10)
				{
					CantChanllengeImage[i].gameObject.SetActive(true);
				}
				else
				{
					CantChanllengeImage[i].gameObject.SetActive(false);
				}
			}
		}
	}
	public BossTip[] bossTip;

	public void ExitBossTip(int id)
	{
		bossTip[id].BossTipPanel.SetActive(false);
	}

	/// <summary>
	/// i is the 0-based boss index. isOpen chooses between the NotOpen cover and the enter button.
	/// The current power is written, and it turns red when the boss's number is higher; int.Parse
	/// throws on non-numeric text.
	/// </summary>
	public void OpenBossTip(int i, bool isOpen)
	{
		if(isOpen)
		{
			bossTip[i].NotOpen.SetActive(false);
			bossTip[i].BtnEnter.SetActive(true);
		}
		else
		{
			bossTip[i].NotOpen.SetActive(true);
			bossTip[i].BtnEnter.SetActive(false);
		}
		bossTip[i].BossTipPanel.SetActive(true);
		bossTip[i].MyPower.text = FigureInterface.AtmPower.ToString();
		if(int.Parse(bossTip[i].BossPower.text) > int.Parse(bossTip[i].MyPower.text))
		{
			bossTip[i].MyPower.color = Color.red;
		}
		else
		{
			bossTip[i].MyPower.color = new Color(0, 255, 255);
		}
	}

	/// <summary>
	/// Reuses the MyPower text written by OpenBossTip, so that must run first. A weaker player goes
	/// to the warning with beEnter = (id+1)*5; for example, id 1 targets checkpoint 10.
	/// </summary>
	public void EnterBossTip(int id)
	{
		if(int.Parse(bossTip[id].BossPower.text) > int.Parse(bossTip[id].MyPower.text))
		{
			ExitBossTip(id);
			LesserPower.SetActive(true);
			if(PlayerPrefs.GetInt("PassPoint") < 9)
			{
				LesserPower.transform.FindChild("_Hollows").gameObject.SetActive (true);
			}
			else
			{
				LesserPower.transform.FindChild("_Hollows").gameObject.SetActive (false);
			}
			beEnter = (id+1) * 5;
			int num = GetCurrPanel();
			FightUI.norNum = num + "*" + num + "*0*" + (beEnter/10-num)+ "*" + beEnter%10;
			FightUI.TipText = checkPoint[beEnter-1].Tips;
		}
		else
		{
			int num = GetCurrPanel();
			CurrPoint = (id+1) * 5;
			SuccessUI.PointName = checkPoint[CurrPoint - 1].name;
			LoadInterface.Names = (num + 1) + "-" + (CurrPoint - num*10);
			FightUI.norNum = num + "*" + num + "*0*" + (CurrPoint/10-num)+ "*" + CurrPoint%10;
			FightUI.TipText = checkPoint[CurrPoint - 1].Tips;
			
			UIManager.Self.mainUI.SetActive(false);
			this.gameObject.SetActive(false);
			ExitBossTip(id);
			Application.LoadLevel(LoadInterface.Names);
			UIManager.Self.LoadingUI.SetActive(true);
		}
	}

	/// <summary>
	/// Every frame writes the time left until midnight: 14:25:10 shows 9, 34, 49. Each Text needs a
	/// NumberToImage to redraw its digits.
	/// </summary>
	void Update()
	{
		for(int i = 0; i < 8; ++i)
		{
			bossFirst[i].hour.text =  (23 - System.DateTime.Now.Hour).ToString();
			bossFirst[i].min.text = (59 - System.DateTime.Now.Minute).ToString();
			bossFirst[i].second.text = (59 - System.DateTime.Now.Second).ToString();
			bossFirst[i].hour.GetComponent<NumberToImage>().SetNum2Image();
			bossFirst[i].min.GetComponent<NumberToImage>().SetNum2Image();
			bossFirst[i].second.GetComponent<NumberToImage>().SetNum2Image();
		}
	}
}
