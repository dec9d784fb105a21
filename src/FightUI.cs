/*
 * Runs the in-fight HUD. OnEnable registers the static fighUI instance, then uses the static
 * SetFree code to either open an offer panel and freeze time, or start play through Continue.
 * Continue sets skill icons, HUD parts and the level banner. Data.GameRun gates pausing and
 * auto-play, and is set true by Continue and again when the banner fades in Delay. BtnExit closes
 * an offer panel and resumes through Continue. The rest feeds skill cooldown digits, ready lights,
 * the boss name and pooled warning pop-ups.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using UnityEngine.UI;
using DG.Tweening;

public class FightUI : MonoBehaviour {

	public Text AtmLv;
	public Slider ExpSlider;
	public GameObject[] guideTips;
	/// <summary>
	/// Static run flag decided in OnEnable and set back to true by BtnExit.
	/// </summary>
	public static bool Run = true;
	/// <summary>
	/// Banner text shown by Tips; in endless mode Tips overwrites it, and being static, the new
	/// value persists.
	/// </summary>
	public static string TipText = "击杀所有敌人";
	public static FightUI fighUI;
	public GameObject guideSkillButton;

	public GameObject TailuoFree;

	public GameObject SailuoFree;
	public GameObject Weapon1Free;
	public GameObject Weapon2Free;
	public GameObject bosslaile;
	public GameObject Meizi1;
	/// <summary>
	/// Selects which offer OnEnable checks: 1..5 match the BtnExit cases, and any other value runs
	/// the game.
	/// </summary>
	public static int SetFree;
	public GameObject playHPslide;
	public GameObject pauseButton;
	public GameObject comboUI;
	public Text test;
	public GameObject heavyhit;
	public GameObject dodgeTip;
	public GameObject violentTip;

	public GameObject BtnAuto, BtnStopA;
	public Image Head;
	public Sprite[] HeadImg;
	public GameObject TaskTips;
	public Transform tipsH, text;
	public GameObject[] skill;
	public GameObject PlayHp, SkillL, PauseButton, ChildUI;
	public SkillSprite[] YinheSkillImg, DijiaSkillImg, TailuoSkillImg, SailuoSkillImg, XSkillImg;
	public Image[] SkillImg;
	public GameObject[] ReadyLight, NotOverTime, MPLess;
	public Image Bossname;
	public Sprite[] BossNameImg;
	public Slider PlanePos, PlaneBlood;
	public GameObject nengliang, weilengque, nuqi;
	public Transform Point;
	/// <summary>
	/// While true, PauseGame and autoPlay return without doing anything.
	/// </summary>
	public bool canpause;
	void OnEnable() {
		VIPInterface.IsGaming = true;
		SettingInterface.isGaming = true;
		fighUI = this;

		//内购的关卡界面开启特定数值，设置界面内购详情使用
		switch (SetFree) {
		case 1:
			if (!Loading.ReadisBuy ("银河")) {
				TailuoFree.SetActive (true);
				// This tutorial shows at most once, since F15 is set to 1 as soon as it opens.
				if(PlayerPrefs.GetInt("PlayTimes")==5&&!Loading.ReadisBuy ("银河")&&PlayerPrefs.GetInt("F15",0)==0){
					Teach.num=15;
					UIManager.Self.Teach.SetActive (true);
					PlayerPrefs.SetInt("F15",1);
				}
				Run = false;
			}
			break;
		case 2:
			if(!Loading.ReadisBuy ("艾克斯")){
				SailuoFree.SetActive (true);
				Run = false;
			}
			break;
		case 3:
			if(!Loading.ReadisBuy ("能量宽刃") && FigureInterface.CurrAtm.id==1){
				Weapon1Free.SetActive (true);
				Run = false;
			}
			break;
		case 4:
			if(!Loading.ReadisBuy ("荣耀宽刃") && FigureInterface.CurrAtm.id==1){
				Weapon2Free.SetActive (true);
				Run = false;
			}
			break;
		case 5:
			Run = false;
			break;
		default:
			Run = true;
			break;
		}

		if (Run) {
			// SaveGuarder levels do not call Continue here and start with GameRun false.
			if (NpcWave.npcWave.leveType != LevelType.SaveGuarder) {
				Continue ();
				Data.GameRun = true;
			} else {
				Data.GameRun = false;
			}
			Time.timeScale = 1;
		} else {
			Data.GameRun = false;
			Time.timeScale = 0;
		}
	}

	/// <summary>
	/// Newer-guide levels with guideCount up to 9 get the reduced guide HUD, and later guide steps
	/// get the full HUD without a pause button. All other levels get the full HUD and banner.
	/// </summary>
	public void Continue(){
		ChangeSkillImg (PlayerManager.playmanager.curPlayer);
		if (NpcWave.npcWave.leveType != LevelType.Newerguide) {
			ShowUI ();
			TaskTips.SetActive (true);
			// The banner is reset to its start pose and full alpha so the Tips animation replays
			// the same way each time: from scale 3.7 at y -55 to scale 1 at y 111.
			tipsH.localPosition = new Vector2 (-10, -55);
			tipsH.localScale = new Vector3 (3.7f, 3.7f, 1);
			tipsH.GetComponent<Image>().DOFade(1, 0);
			TaskTips.GetComponent<Image>().DOFade(1, 0);
			text.GetComponent<Text>().DOFade(1,0);
			ExpSlider.value = FigureInterface.expValue;
			AtmLv.text = FigureInterface.AtmLevel.ToString ();
			ChangeHead ();
			Tips ();

			if (NpcWave.npcWave.leveType == LevelType.SaveGuarder) {
				PlanePos.gameObject.SetActive (true);
			} else {
				PlanePos.gameObject.SetActive (false);
			}
		} else {
			if (Data.guideCount <= 9) {
				showGuideUI ();
			} else {
				ShowUI ();
				pauseButton.SetActive (false);
			}
			BtnAuto.SetActive (false);
			BtnStopA.SetActive (false);
		}
		Data.GameRun = true;
	}

	public void showGuideUI(){
		playHPslide.SetActive (true);
		pauseButton.SetActive (false);
		comboUI.SetActive (false);
	}

	public void heavyhittip(){
		heavyhit.SetActive (true); 
	}

	public void showDodgeTip(){
		dodgeTip.SetActive (true);
	}

	public void showViolentTip(){
		UIManager.Self.TeachPanel.SetActive (true);
		violentTip.SetActive (true);
		Data.GameRun = false;
	}

	/// <summary>
	/// Hides the whole HUD, every boss panel and both counters so the next OnEnable starts from a
	/// hidden state; ChildUI is re-enabled to undo CloseUi.
	/// </summary>
	void OnDisable() {
		ChildUI.SetActive(true);
		for (int i = 0; i < skill.Length; i++) {
			skill [i].SetActive (false);
		}
		PlanePos.gameObject.SetActive (false);

		BtnAuto.SetActive (false);
		BtnStopA.SetActive (false);

		PlayHp.SetActive (false);
		SkillL.SetActive (false);
		PauseButton.SetActive (false);
		comboUI.SetActive (false);
		UIManager.Self.enemyblood.gameObject.SetActive (false);
		VIPInterface.IsGaming = false;
		for (int i=0; i<UIManager.Self.BossPanel.Length; i++) {
			UIManager.Self.BossPanel[i].SetActive(false);
		}
		EndNum2Image.gameObject.SetActive (false);
		NorNum2Image.gameObject.SetActive (false);
	}

	/// <summary>
	/// A non-VIP player is sent to the VIP page with a log entry and auto-play does not change. For
	/// VIPs each press toggles automatic and swaps the two buttons.
	/// </summary>
	public void autoPlay(){
		if (Data.GameRun == false){
			return;
		}
		if(canpause){
			return;
		}
		if (PlayerPrefs.GetString ("isVip") != "true") {
			UIManager.Self.VIPFace.SetActive (true);
			VIPInterface.oripage = "战斗界面自动挂机";
			PageLog plog = new PageLog ();
			plog.type = 2;
			plog.OriPage = "战斗界面自动挂机";
			plog.GoalPage = "至尊VIP";
			plog.remark = "主角" + Player.Self.playType;
			Logment.self.setPageGoto (plog);
			return;
		}
		if (Player.Self) {
			Player.Self.automatic = !Player.Self.automatic;
			if (Player.Self.automatic) {
				BtnStopA.SetActive (true);
				BtnAuto.SetActive (false);
				PageLog plog = new PageLog ();
				plog.type = 2;
				plog.OriPage = "游戏界面";
				plog.GoalPage = "挂机按钮";
				plog.remark = "主角" + Player.Self.playType;
				Logment.self.setPageGoto (plog);
			} else {
				BtnStopA.SetActive (false);
				BtnAuto.SetActive (true);
			}
		}
	}
	/// <summary>
	/// Shows only the tip at index tip and hides the others.
	/// </summary>
	public void Guidetips(int tip){
		for (int i = 0; i < guideTips.Length; i++) {
			guideTips [i].SetActive (false);
		}
		guideTips [tip].SetActive (true);
	}

	/// <summary>
	/// Waits one second, then hides the given tip.
	/// </summary>
	IEnumerator start(int tip){
		yield return new WaitForSeconds (1);
		guideTips [tip].SetActive (false);
	}

	void ChangeHead(){
		// HeadImg is indexed by atm id - 1.
		Head.sprite = HeadImg [FigureInterface.CurrAtm.id - 1];
		Head.SetNativeSize ();
	}

	/// <summary>
	/// In endless mode the banner shows the number parsed from the scene name. Scale and move take
	/// 1 s, Delay is invoked 1 s later and fades for 1 s, so play resumes about 3 s after Tips
	/// starts.
	/// </summary>
	void Tips(){
		if (PlayerManager.playmanager.isEndLess) {
			TipText = "第" + int.Parse (LoadInterface.Names.Replace ("endless", "")) + "关";
		}
		text.GetComponent<Text> ().text = TipText;
		tipsH.DOScale (Vector3.one, 1);
		tipsH.DOLocalMoveY (111, 1).OnComplete (delegate {
			Invoke("Delay",1);
		});
	}

	void Delay(){
		tipsH.GetComponent<Image> ().DOFade (0, 1);
		text.GetComponent<Text> ().DOFade (0, 1);
		TaskTips.GetComponent<Image> ().DOFade (0, 1).OnComplete (delegate {
			TaskTips.SetActive(false);
			Data.GameRun=true;
		});
	}

	/// <summary>
	/// The scene name chooses the counter: names starting with "endless" show EndNum, names
	/// starting with "Boss" show neither, and all others show norNum.
	/// </summary>
	public void ShowUI(){
		for (int i = 0; i < skill.Length; i++) {
			skill [i].SetActive (true);
		}
		Player.Self.automatic = false;
		BtnAuto.SetActive (true);
		BtnStopA.SetActive (false);
		PlayHp.SetActive (true);
		SkillL.SetActive (true);
		PauseButton.SetActive (true);
		comboUI.SetActive (false);

		if (LoadInterface.Names.StartsWith ("endless")) {
			SetEImage ();
			OpenE ();
		} else if (LoadInterface.Names.StartsWith ("Boss")) {
			NorNum2Image.gameObject.SetActive (false);
			EndNum2Image.gameObject.SetActive (false);
		} else {
			SetNImage ();
			OpenN ();
		}
	}

	public void CloseUi(){
		ChildUI.SetActive (false);
	}

	public void OpenUi(){
		ChildUI.SetActive (true);
	}

	public void PauseGame(){
		if (Data.GameRun == false){
			return;
		}
		if(canpause){
			return;
		}
		Data.GameRun = false;
		UIManager.Self.SettingFace.SetActive (true);

		if (Data.Self.buildtype == Data.BuildType.INJOY) {
			BaiduInit.instance.Pause();
		}
	}

	/// <summary>
	/// curPlayer values 0..4 choose an icon set; any other value leaves the icons unchanged.
	/// </summary>
	public void ChangeSkillImg(int num){
		switch (num) {
		case 0:
			change (DijiaSkillImg);
			break;
		case 1:
			change (TailuoSkillImg);
			break;
		case 2:
			change (SailuoSkillImg);
			break;
		case 3:
			change (YinheSkillImg);
			break;
		case 4:
			change (XSkillImg);
			break;
		}
	}

	/// <summary>
	/// Copies the Bright sprite of the first five entries, so both arrays need at least five
	/// elements.
	/// </summary>
	public void change(SkillSprite[] skillsprite){
		for (int i = 0; i < 5; i++) {
			SkillImg [i].sprite = skillsprite [i].Bright;
		}
	}

	public static class UINum { public const int ViolenceUI = 4; }
	/// <summary>
	/// Shows skill i as ready; SetFalse is the reverse.
	/// </summary>
	public void SetTrue(int i){
		ReadyLight [i].SetActive (true);
		NotOverTime [i].SetActive (false);
	}

	public void SetFalse(int i){
		ReadyLight [i].SetActive (false);
		NotOverTime [i].SetActive (true);
	}

	/// <summary>
	/// Bosses not listed leave the previous sprite in place.
	/// </summary>
	public void SetBossName(){
		switch (NpcWave.npcWave.bossname) {
		case BossName.beiliya:
			Bossname.sprite = BossNameImg [0];
			break;
		case BossName.badun:
			Bossname.sprite = BossNameImg [1];
			break;
		case BossName.baertexingren:
			Bossname.sprite = BossNameImg [2];
			break;
		case BossName.gaiouzhake:
			Bossname.sprite = BossNameImg [3];
			break;
		case BossName.guiliangui:
			Bossname.sprite = BossNameImg [4];
			break;
		case BossName.gelugelaimu:
			Bossname.sprite = BossNameImg [5];
			break;
		case BossName.geerzan:
			Bossname.sprite = BossNameImg [6];
			break;
		case BossName.qijiela:
			Bossname.sprite = BossNameImg [7];
			break;
		}
	}

	/// <summary>
	/// Each case hides its panel, restores timeScale and Run, and resumes through Continue.
	/// </summary>
	public void BtnExit(int i){
		switch (i) {
		case 1:
			TailuoFree.SetActive (false);
			Time.timeScale=1;
			Run = true;
			Continue ();
			break;
		case 2:
			SailuoFree.SetActive (false);
			Time.timeScale=1;
			Run = true;
			Continue ();
			break;
		case 3:
			Weapon1Free.SetActive (false);
			Time.timeScale=1;
			Run = true;
			Continue ();
			break;
		case 4:
			Weapon2Free.SetActive (false);
			Time.timeScale=1;
			Run = true;
			Continue ();
			break;
		case 5:
			Meizi1.SetActive (false);
			Time.timeScale=1;
			Run = true;
			Continue ();
			break;
		}
	}

	/// <summary>
	/// Spawns the warning pop-up from the UI pool at Point; NotReady does the same with another
	/// prefab.
	/// </summary>
	public void EnergyLess(){
		Data.Self.UiPool.Spawn (nengliang,Point.position,Quaternion.identity);
	}

	public void NotReady(){
		Data.Self.UiPool.Spawn (weilengque,Point.position,Quaternion.identity);
	}

	public GameObject clickEnemy;

	public countdown[] SkiiCD;	// cd倒计时
	public Sprite[] skillCDSprite;

	/// <summary>
	/// Remaining time is split into hundreds, tens and units digits: 127.6 gives 1, 2 and 7. This
	/// holds for values under 1000 with ten digit sprites. When nothing remains, the digits are not
	/// updated.
	/// </summary>
	public void setCD(int i){
		float num = Player.Self._playSkill [i].skillCD - Player.Self._playSkill [i].curCDtime;
		if (num > 0) {
			SkiiCD [i].CD [0].sprite = skillCDSprite [(int)(num / 100)];
	
			// (1234567 % 100) / 10
			SkiiCD [i].CD [1].sprite = skillCDSprite[(int)(num % 100 / 10)];
			SkiiCD [i].CD [2].sprite = skillCDSprite[(int)(num % 10)];
		}
	}

	public Text NorNum2Image;
	public Text EndNum2Image;
	public static string norNum;
	public static string EndNum;
	/// <summary>
	/// Copies the static counter text into the label; OpenN shows it only when the text is not
	/// empty, and SetEImage/OpenE do the same for endless.
	/// </summary>
	public void SetNImage(){
		NorNum2Image.text = norNum;
	}

	void OpenN(){
		if (NorNum2Image.text != string.Empty) {
			NorNum2Image.gameObject.SetActive (true);
		}
	}

	public void SetEImage(){
		EndNum2Image.text = EndNum;
	}

	void OpenE(){
		if (EndNum2Image.text != string.Empty) {
			EndNum2Image.gameObject.SetActive (true);
		}
	}
	// 强制技能指示框
	public void OpenClickEnemy(){
		clickEnemy.SetActive (true);
	}	
}
/// <summary>
/// Inspector-serializable bright/dark sprite pair for one skill icon.
/// </summary>
[System.Serializable]
public class SkillSprite{
	public Sprite Bright;
	public Sprite Dark;
}
/// <summary>
/// The digit images for one skill's cooldown, in the order hundreds, tens, units.
/// </summary>
[System.Serializable]
public class countdown{
	public Image[] CD;
}
[System.Serializable]
public class WeaponShow{
	public GameObject[] Weapon;
}
