/*
 * Runs the defeat screen shown when the player dies in a fight. On enable it turns off auto-play
 * and the music and hides upgrade shortcuts based on the saved PassPoint progress. When canRevive
 * is set it offers a paid revive: a gift box may appear first, otherwise CRevive shows Fail1 with
 * a ticking countdown. When canRevive is not set, or the countdown runs out, it clears pooled
 * spawns, writes a death log and shows Fail2. Revive spends one ReLiveStone kept in PlayerPrefs,
 * and the button handlers leave the fight by loading a scene and logging the page change.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using System;
using System.Text;
using System.Security.Cryptography;
using DG.Tweening;

public class FailUI : MonoBehaviour {
	public GameObject Fail1, Fail2;
	public GameObject Rotary;
	public Sprite[] NumImgs;
	public Image Num;
	/// <summary>
	/// Static flag read only in OnEnable to choose between the revive offer and the final defeat
	/// panel; nothing in this class assigns it.
	/// </summary>
	public static bool canRevive;
	public GameObject[] Get;
	public Text[] GetValue;
	public Image[] GetImg;
	public Text StoneTxt;
	/// <summary>
	/// Working copy of the "ReLiveStone" count: reloaded from PlayerPrefs in CRevive and
	/// ButtReWake, written back only in Revive, and reported by SetDeathLog.
	/// </summary>
	public int StoneNum;
	public static FailUI self;
	public GameObject _figure, _telent, _hollow, _weapon, supgift;
	int supCount=0;

	private void Awake()
	{
		supCount=0;
	}

	void OnEnable() {
		FightUI.fighUI.BtnAuto.SetActive(true);
		FightUI.fighUI.BtnStopA.SetActive(false);
		Player.Self.automatic=false;

		// Progress thresholds: at PassPoint 4 or more the figure, talent and weapon shortcuts are
		// hidden, and from 9 the hollow one too; e.g. PassPoint 5 hides three and keeps hollow.
		// Nothing here turns them back on.
		if (PlayerPrefs.GetInt("PassPoint")>=9) {
			_hollow.SetActive(false);
		}

		if (PlayerPrefs.GetInt("PassPoint")>=4) {
			_figure.SetActive(false);
			_telent.SetActive(false);
			_weapon.SetActive(false);
		}
		self=this;
		AudioManager.self.Bgm.Stop();
		AudioManager.self.FailureSound();

		if(canRevive){
			// The gift box is considered only when neither purchase flag is "true", AutoOpenWindow
			// is set and the network is reachable; in every other case the revive panel opens at
			// once.
			if(PlayerPrefs.GetString("isShouchong")!="true" && PlayerPrefs.GetString("YetBuy")!="true" && Loading.AutoOpenWindow && Application.internetReachability!=NetworkReachability.NotReachable){
				int probabity=UnityEngine.Random.Range(0, 100);
				// Roll 0..99 against the configured percentage; the box appears showTimes times at most.
				if(probabity<DeadGiftBoxDataManager.probability && DeadGiftBoxDataManager.showCount<DeadGiftBoxDataManager.showTimes){
					// When the box is shown, CRevive is not called here, so no countdown starts
					// from this path.
					DeadGiftBoxDataManager.self.deadGiftBoxUI.SetActive(true);
					DeadGiftBoxDataManager.showCount+=1;
				}
				else{
					CRevive ();
				}
			}
			else{
				CRevive ();
			}
		}
		else{
			// Every pooled spawn is hidden before the final panel so nothing stays visible behind
			// it.
			for(int i=0;i<UIManager.Self.pool._Targets.Length;i++){
				for(int k=0;k<UIManager.Self.pool._Targets[i].SpawnObjs.Count;k++){
					UIManager.Self.pool._Targets[i].SpawnObjs[k].SetActive(false);
				}
			}
			Fail1.SetActive(false);
			Fail2.SetActive(true);
			SetDeathLog();
			UIManager.Self.playHpSlider.fillAmount=1;
			Debug.Log(UIManager.Self.playHpSlider.fillAmount);
			UIManager.Self.playMpSlider.fillAmount=1;
			UIManager.Self.Fightui.SetActive(false);
		}
	}

	/// <summary>
	/// Starts the revive offer: loads the stone count, fills the reward slots, shows Fail1 and
	/// schedules ChangeNum every second after a 1.5 s delay. It is public, so it can also be
	/// started outside OnEnable.
	/// </summary>
	public void CRevive(){
		DoubleGiftBoxDataManager.Instances.OpenDoubleGiftBox(4);
		AudioManager.self.Plays(7);
		StoneNum = PlayerPrefs.GetInt ("ReLiveStone", 0);
		// Starting at 9 needs at least ten NumImgs. Ticks at 1.5 s, 2.5 s … 9.5 s show 8 down to
		// 0, and the tick at 10.5 s reaches -1 and ends the offer.
		CurrNum = 9;
		StoneTxt.text = StoneNum.ToString ();
		UpdateItems ();
		Fail1.SetActive(true);
		Fail2.SetActive (false);
		Num.sprite = NumImgs [CurrNum];
		InvokeRepeating ("ChangeNum", 1.5f, 1);
	}

	/// <summary>
	/// UpdateItems only ever enables slots, so hiding them all here makes each showing start from
	/// empty slots.
	/// </summary>
	void OnDisable() {
		for (int i=0; i<Get.Length; i++) {
			Get[i].gameObject.SetActive(false);
		}
	}

	int CurrNum;
	void ChangeNum(){
		CurrNum--;
		if (CurrNum >= 0) {
			Num.sprite = NumImgs [CurrNum];
		} else {
			// The countdown is cancelled as soon as it passes 0 so the timeout branch runs once.
			CancelInvoke ("ChangeNum");
			// Endless runs skip the defeat panel and show the endless result screen instead.
			if (PlayerManager.playmanager.isEndLess) {
				gameObject.SetActive (false);
				UIManager.Self.endlesSuccUI.SetActive (true);
			} else {
				for(int i=0;i<UIManager.Self.pool._Targets.Length;i++){
					for(int k=0;k<UIManager.Self.pool._Targets[i].SpawnObjs.Count;k++){
						UIManager.Self.pool._Targets[i].SpawnObjs[k].SetActive(false);
					}
				}
				Fail2.SetActive(true);
				SetDeathLog();
				// The super gift needs the purchase flag unset, failbananer, PlayTimes of 9 or
				// more, AutoOpenWindow, and a roll above 40, which is 59 of the 100 values 0..99.
				if(PlayerPrefs.GetString("SuperGift")!="true" && AldeniaManager.failbananer && PlayerPrefs.GetInt("PlayTimes")>=9 && Loading.AutoOpenWindow && UnityEngine.Random.Range(0,100)>40){
					UIManager.Self.SuperGift.SetActive(true);
				}
			}
			UIManager.Self.Fightui.SetActive(false);
			Fail1.SetActive(false);
		}
	}

	/// <summary>
	/// Re-reads the stone count so stones gained while the panel is open are counted. With none it
	/// opens pay point 34 and leaves the countdown running.
	/// </summary>
	public void ButtReWake(){
		StoneNum = PlayerPrefs.GetInt ("ReLiveStone", 0);
		AudioManager.self.Stops();
		if (StoneNum <= 0) {
			PopWindow.Instance.SetPayPoint(34,string.Empty);
			return;
		}
		// Only the local count drops here; Revive persists it.
		StoneNum--;
		StoneTxt.text = StoneNum.ToString ();
		Revive ();
	}

	/// <summary>
	/// Restores the player, persists StoneNum and logs the revive. The countdown is cancelled
	/// before the panel closes so a pending ChangeNum cannot later time out a fight that has
	/// resumed.
	/// </summary>
	public void Revive(){
		if (PlayerPrefs.GetString ("isPlayMusic") == "True") {
			AudioManager.self.Bgm.Play ();
		}
		Player.Self.revive ();
		PlayerPrefs.SetInt ("ReLiveStone", StoneNum);

		PageLog plog = new PageLog ();
		plog.type = 2;
		plog.OriPage = "战斗界面";
		plog.GoalPage = "普通模式复活";
		plog.remark = "复活石剩余数量："+StoneNum;
		Logment.self.setPageGoto (plog);

		CancelInvoke ("ChangeNum");
		gameObject.SetActive (false);
	}

	public void UpdateStone(){
		StoneTxt.text = PlayerPrefs.GetInt ("ReLiveStone", 0).ToString ();
	}

	/// <summary>
	/// Leaves the fight for the main menu: loads the "kong" scene, clears the battery and enemy
	/// lists and refills the HP/MP bars.
	/// </summary>
	public void ButtOk(){
		gameObject.SetActive (false);
		UIManager.Self.mainUI.SetActive (true);
		MainUI.self.FigureFace.SetActive(true);
		UIManager.Self.Fightui.SetActive (false);
		LoadInterface.isExit = true;
		LoadInterface.Names = "kong";
		Application.LoadLevel ("kong");
		UIManager.Self.LoadingUI.SetActive (true);
		Data.Self._Batterys.Clear ();
		Data.Self._Enemys.Clear ();
		UIManager.Self.playHpSlider.fillAmount=1;
		UIManager.Self.playMpSlider.fillAmount=1;
	}

	/// <summary>
	/// capterLevel takes NormalInterface.BossGuanqia when it is nonzero and then clears it, so the
	/// next log falls back to CurrPoint. Item fields use "28_" plus a count, e.g. reviveCount 2
	/// gives "28_2". capterTime is whole seconds since starttime, truncated.
	/// </summary>
	public void SetDeathLog(){
		DeathLog deathlog = new DeathLog ();
		deathlog.score = 0;
		deathlog.distance = 0;
		if (NormalInterface.BossGuanqia != 0) {
			deathlog.capterLevel=NormalInterface.BossGuanqia;
			NormalInterface.BossGuanqia=0;
		} else {
			deathlog.capterLevel=NormalInterface.CurrPoint;
		}
		deathlog.reviveCnt = Player.Self.reviveCount;
		deathlog.itemConsume ="28_"+Player.Self.reviveCount.ToString();
		deathlog.diamond = TopInterface.Diamond;
		deathlog.result = 0;
		deathlog.itemHave = "28_"+StoneNum.ToString();
		deathlog.achieveStar = 0;
		deathlog.coinGet = Player.Self.playcoins;
		deathlog.capterTime = (int)(Time.time-Player.Self.starttime);
		deathlog.hard = 0;
		// The weapon is looked up with CurrAtm.id - 1, so atm ids start at 1; the fields are
		// joined with underscores, and the last field is the chapter level.
		deathlog.heroProperty = Player.Self.playType+"_"+
			FigureInterface.AtmLevel.ToString()+"_"+
				"0"+"_"+"0"+"_"+
				Loading.atm[FigureInterface.CurrAtm.id-1].weapon[FigureInterface.WeaponId].id.ToString()+"_"+
				Loading.ReadLevel(Loading.atm[FigureInterface.CurrAtm.id-1].weapon[FigureInterface.WeaponId].name).ToString()+"_"+"0"+"_"+"0"+"_"+deathlog.capterLevel.ToString();
		Logment.self.setDeathLog (deathlog);
	}

	public void SetConsumeLog(){

	}

	/// <summary>
	/// In endless mode the level number is parsed from the scene name and negated after adding one,
	/// e.g. "endless3" gives -4; a non-numeric suffix makes int.Parse throw. capterMaxLevel adds
	/// two saved counters.
	/// </summary>
	public void SetCharge(){
		ChargeLog chargelog = new ChargeLog ();
		chargelog.chargeCnt = 3;
		chargelog.sdkId = 20;
		if (PlayerManager.playmanager.isEndLess) {
			chargelog.capterLevel = -(int.Parse (LoadInterface.Names.Replace ("endless", "")) + 1);
		} else {
			chargelog.capterLevel=NormalInterface.CurrPoint;
		}
		chargelog.capterMaxLevel = PlayerPrefs.GetInt ("PassPoint") + PlayerPrefs.GetInt ("进过关卡");
		chargelog.consumeItem = "1_28_0_0_"+
			FigureInterface.AtmLevel.ToString()+"_-9999";
		chargelog.uiPos = 23;
		Logment.self.setCharge (chargelog);
	}

	/// <summary>
	/// Retries the same level: hides pooled spawns, clears the battery and enemy lists, logs, then
	/// reloads the scene named in LoadInterface.Names.
	/// </summary>
	public void ButtAgain(){
		for(int i=0;i<UIManager.Self.pool._Targets.Length;i++){
			for(int k=0;k<UIManager.Self.pool._Targets[i].SpawnObjs.Count;k++){
				UIManager.Self.pool._Targets[i].SpawnObjs[k].SetActive(false);
			}
		}
		Data.Self._Batterys.Clear ();
		Data.Self._Enemys.Clear ();
		PageLog plog = new PageLog ();
		plog.type = 2;
		plog.OriPage = "失败界面";
		plog.GoalPage = "再来一次";
		plog.remark = "主角" + Player.Self.playType;
		Logment.self.setPageGoto (plog);
		gameObject.SetActive (false);
		Application.LoadLevel (LoadInterface.Names);
		UIManager.Self.LoadingUI.SetActive (true);
		UIManager.Self.playHpSlider.fillAmount=1;
		UIManager.Self.playMpSlider.fillAmount=1;
	}

	/// <summary>
	/// num 0..3 opens the figure, talent, hollows or weapon page on the main UI and logs it. Any
	/// other value just leaves. Every value ends by loading "kong".
	/// </summary>
	public void Butt(int num){
		LoadInterface.isExit = true;
		MainUI.self.NormalFace.SetActive (false);
		gameObject.SetActive (false);
		UIManager.Self.Fightui.SetActive (false);
		PageLog plog = new PageLog ();
		UIManager.Self.playHpSlider.fillAmount=1;
		UIManager.Self.playMpSlider.fillAmount=1;
		switch (num) {
		case 0:
			MainUI.self.FigureFace.SetActive (true);
			plog.type = 2;
			plog.OriPage = "失败界面";
			plog.GoalPage = "升级角色";
			plog.remark = "主角" + Player.Self.playType;
			Logment.self.setPageGoto (plog);
			break;
		case 1:
			MainUI.self.TalentFace.SetActive (true);
			plog.type = 2;
			plog.OriPage = "失败界面";
			plog.GoalPage = "升级天赋";
			plog.remark = "主角" + Player.Self.playType;
			Logment.self.setPageGoto (plog);
			break;
		case 2:
			MainUI.self.HollowsFace.SetActive(true);
			plog.type = 2;
			plog.OriPage = "失败界面";
			plog.GoalPage = "升级圣器";
			plog.remark = "主角" + Player.Self.playType;
			Logment.self.setPageGoto (plog);
			break;
		case 3:
			MainUI.self.WeaponFace.SetActive(true);
			plog.type = 2;
			plog.OriPage = "失败界面";
			plog.GoalPage = "升级武器";
			plog.remark = "主角" + Player.Self.playType;
			Logment.self.setPageGoto (plog);
			break;
		}
		LoadInterface.Names = "kong";
		Application.LoadLevel ("kong");
		UIManager.Self.LoadingUI.SetActive (true);
	} 

	/// <summary>
	/// Packs the nonzero rewards into slots 0..3 in a fixed order: big book, small book, diamond,
	/// weapon stone. E.g. BigBook 0, SmallBook 2, Diamond 5 puts "+2" small book in slot 0 and "+5"
	/// diamond in slot 1.
	/// </summary>
	void UpdateItems(){
		Exp = NpcWave.npcWave.levelExp;
		// Money adds the level's coins to the coins the player has already collected.
		Money = NpcWave.npcWave.levelCoins + Player.Self.playcoins;
		BigBook = Player.Self.bbooks;
		SmallBook = Player.Self.sbooks;
		Diamond = Player.Self.diamond;
		WeaponStone = Player.Self.stone;

		BlueBook = Player.Self.bluejz;
		PurpleBook = Player.Self.zisejz;
		YellowBook = Player.Self.jinsejz;

		int num = 0;
		if (BigBook > 0) {
			GetValue [num].text = "+" + BigBook;
			GetImg [num].sprite = BigBookImg;
			Get [num].SetActive (true);
			num++;
		}
		if (SmallBook > 0) {
			GetValue [num].text = "+" + SmallBook;
			GetImg [num].sprite = SmallBookImg;
			Get [num].SetActive (true);
			num++;
		}
		if (Diamond > 0) {
			GetValue [num].text = "+" + Diamond;
			GetImg [num].sprite = DiamondImg;
			Get [num].SetActive (true);
			num++;
		}
		if (WeaponStone > 0) {
			GetValue [num].text = "+" + WeaponStone;
			GetImg [num].sprite = WeaponStoneImg;
			Get [num].SetActive (true);
			num++;
		}

		// Only the first nonzero of blue, purple and yellow is shown; the icon's grandparent
		// object is what gets toggled.
		if (BlueBook > 0) {
			SpecailThing.sprite = BlueBookImg;
			SpecailThing.transform.parent.parent.gameObject.SetActive (true);
		} else if (PurpleBook > 0) {
			SpecailThing.sprite = PurpleBookImg;
			SpecailThing.transform.parent.parent.gameObject.SetActive (true);
		} else if (YellowBook > 0) {
			SpecailThing.sprite = YellowBookImg;
			SpecailThing.transform.parent.parent.gameObject.SetActive (true);
		} else {
			SpecailThing.transform.parent.parent.gameObject.SetActive (false);
		}

		// Slots 4 and 5 are always experience and money, so Get and GetValue need at least six
		// entries.
		Get [4].SetActive (true);
		Get [5].SetActive (true);
		GetValue [4].text = "+" + Exp;
		GetValue [5].text = "+" + Money;
	}

	public Image SpecailThing;
	int BigBook, SmallBook, WeaponStone, Diamond, Money, Exp;
	int BlueBook, PurpleBook, YellowBook;
	public Sprite BigBookImg, SmallBookImg, WeaponStoneImg, DiamondImg,
	BlueBookImg, PurpleBookImg, YellowBookImg;
}
