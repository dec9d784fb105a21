/*
 * Drives the main menu. Each enable picks the character to feature, opens one-time tutorial and
 * reward windows keyed on PlayerPrefs counters, and may pop gift or discount offers; flags written
 * once a window shows keep it from reopening. The Buy methods spend diamonds through TopInterface
 * or fall back to the pay window, then refresh other panels and the bundle buttons. InitBigPower
 * seeds a digit-wheel power display, SetBigPower shows the change, and Delay then rolls the
 * wheels.
 */
using UnityEngine.UI;
using UnityEngine;
using LitJson;
using System;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class MainUI : MonoBehaviour
{
	public GameObject NormalFace;
	public GameObject EndlessFace;
	public GameObject TopFace;
	public GameObject FigureFace;
	public GameObject WeaponFace;
	public GameObject TalentFace;
	public GameObject HollowsFace;
	public GameObject PetFace;
	public GameObject TeachPanel;
	public GameObject LuckyRTFace;
	public GameObject LevelUpFace;
	public GameObject WeaponLvupface;
	public GameObject DayGiftFace;
	public GameObject PetLvUpFace;
	public GameObject Top_downFace;
	public GameObject MallFace;
	public GameObject FlashSale;
	public GameObject TailuoBuy;
	public GameObject SailuoBuy;
	public GameObject Weapon1Buy;
	public GameObject Weapon2Buy;

	public static MainUI self;
	/// <summary>
	/// Counts super or weapon gift popups since Awake; OnEnable stops offering them at 3.
	/// </summary>
	private int supVipCount;
	private int DayNum;
	/// <summary>
	/// When true, OnEnable skips the random super or weapon gift popup.
	/// </summary>
	public static bool isSpecialGiftBox;

	public GameObject NotOpenTailuo;
	public GameObject NotOpenSailuo;
	public GameObject NotOpenHollow;
	public GameObject NotOpenWeapon;
	public GameObject NotOpenEndless;

	public static MainUI Instance {
		get {
			if (self == null) {
				self = new MainUI ();
				Debug.Log (self);
			}
			return self;
		}
	}

	void Awake ()
	{
		self = this;
		supVipCount = 0;
		// Starting these hidden lets OnEnable find none open and show FigureFace.
		WeaponFace.SetActive (false);
        TalentFace.SetActive(false);
        HollowsFace.SetActive(false);
	}

	void OnEnable ()
	{
		// The music setting is stored as the string "True" or "False" and is treated as on when
		// never saved.
		if (bool.Parse (PlayerPrefs.GetString ("isPlayMusic", "True")) && AudioManager.self != null)
			AudioManager.self.Bgm.Play ();
		// Up to PassPoint 4 the first character is always featured. Later, Random.Range(0, 3)
		// yields 0, 1 or 2, so two thirds of the time the saved PlayAtmId is used and one third
		// the first unbought character, checked from index 4 down to 1.
		if (PlayerPrefs.GetInt ("PassPoint") <= 4)
			FigureInterface.atm = Loading.atm [0];
		else {
			switch (UnityEngine.Random.Range (0, 3)) {
			case 0:
			case 1:
                    Debug.Log("0,1");//泰罗 赛罗 银河 艾克斯 轮流提示购买
				FigureInterface.atm = Loading.atm [PlayerPrefs.GetInt ("PlayAtmId", 0)];
				break;			
			case 2:
                    Debug.Log(2);
				if (!Loading.ReadisBuy ("艾克斯")) {
					FigureInterface.atm = Loading.atm [4];
				} else if (!Loading.ReadisBuy ("银河")) {
					FigureInterface.atm = Loading.atm [3];
				} else if (!Loading.ReadisBuy ("赛罗")) {
					FigureInterface.atm = Loading.atm [2];
				} else if (!Loading.ReadisBuy ("泰罗")) {
					FigureInterface.atm = Loading.atm [1];
				} else
					FigureInterface.atm = Loading.atm [PlayerPrefs.GetInt ("PlayAtmId", 0)];
				break;
			}

		}
		// These gates compare PlayTimes exactly, so each fires only at that count; at 7 both this
		// block and the next run, and Teach.num ends as 19.
		if (PlayerPrefs.GetInt ("PlayTimes") == 7 && PlayerPrefs.GetInt ("NLKR", 0) == 0 && !Loading.ReadisBuy ("能量宽刃")) {
			FigureInterface.atm = Loading.atm [0];
			Teach.num = 18;
            UIManager.Self.Teach.SetActive(true);
            PlayerPrefs.SetInt("NLKR", 1);
		}


		if (PlayerPrefs.GetInt ("PlayTimes") == 7) {
			FigureInterface.atm = Loading.atm [0];
			Teach.num = 19;
            UIManager.Self.Teach.SetActive(true);
		}

		if (PlayerPrefs.GetInt ("PlayTimes") == 10) {
			FigureInterface.atm = Loading.atm [0];
			if (PlayerPrefs.GetInt ("Gselect34") == 0) {
				GetWindow.select = 34;
				UIManager.Self.GetWindow.SetActive (true);
				PlayerPrefs.SetInt ("Gselect34", 1);
			}

			Teach.num = 27;
			UIManager.Self.Teach.SetActive(true);
		}

		if (PlayerPrefs.GetInt ("PlayTimes") == 11) {
			GetWindow.select = 30;
			UIManager.Self.GetWindow.SetActive(true);

			// With PlayTimes now 120, the check for 12 below is false in this same call, and so is
			// the gift check that needs at least 130.
			PlayerPrefs.SetInt ("PlayTimes", 120);						
		}

		if (PlayerPrefs.GetInt ("PlayTimes") == 12) {
			if (PlayerPrefs.GetInt ("Gselect35") == 0) {
				GetWindow.select = 35;
                UIManager.Self.GetWindow.SetActive(true);
                PlayerPrefs.SetInt("Gselect35", 1);
			}
			FigureInterface.atm = Loading.atm [0];
			Teach.num = 32;
            UIManager.Self.Teach.SetActive(true);
		}

		// Each flag opens its reward window only while it equals 1 and is then moved to 2 so later
		// enables skip it; if several equal 1, the last one's GetWindow.select remains.
		if (PlayerPrefs.GetInt ("2-5") == 1) {
			GetWindow.select = 36;
			UIManager.Self.GetWindow.SetActive (true);
			PlayerPrefs.SetInt ("2-5", 2);
		}
		if (PlayerPrefs.GetInt ("2-10") == 1) {
			GetWindow.select = 37;
			UIManager.Self.GetWindow.SetActive (true);
			PlayerPrefs.SetInt ("2-10", 2);
		}
		if (PlayerPrefs.GetInt ("3-5") == 1) {
			GetWindow.select = 38;
			UIManager.Self.GetWindow.SetActive (true);
			PlayerPrefs.SetInt ("3-5", 2);
		}
		if (PlayerPrefs.GetInt ("3-10") == 1) {
			GetWindow.select = 39;
			UIManager.Self.GetWindow.SetActive (true);
			PlayerPrefs.SetInt ("3-10", 2);
		}
		if (PlayerPrefs.GetInt ("4-5") == 1) {
			GetWindow.select = 40;
			UIManager.Self.GetWindow.SetActive (true);
			PlayerPrefs.SetInt ("4-5", 2);
		}
		if (PlayerPrefs.GetInt ("4-10") == 1) {
			GetWindow.select = 41;
			UIManager.Self.GetWindow.SetActive (true);
			PlayerPrefs.SetInt ("4-10", 2);
		}

		// FigureFace is the default view when none of the other three sub-panels is open.
		if (!WeaponFace.activeSelf && !TalentFace.activeSelf && !HollowsFace.activeSelf)
			FigureFace.SetActive (true);

		// Random.Range(0, 2) == 1 gives a one-in-two chance per enable. The super gift is offered
		// until SuperGift is "true", which UpdateAtmlibaoBtn writes, and the weapon gift after
		// that; neither shows over an open tutorial or after three showings.
		if (!isSpecialGiftBox && (AldeniaManager.characterbananer == true) && (PlayerPrefs.GetInt ("PlayTimes") >= 130) && Loading.AutoOpenWindow && (UnityEngine.Random.Range (0, 2) == 1)) {
			if (PlayerPrefs.GetString ("SuperGift") != "true") {
				if (!UIManager.Self.Teach.activeSelf && supVipCount < 3) {
					UIManager.Self.SuperGift.SetActive (true);
					supVipCount++;
				}
			} else if (PlayerPrefs.GetString ("WeaponsGift") != "true" && !UIManager.Self.Teach.activeSelf && supVipCount<3) {
				UIManager.Self.WeaponGift.SetActive (true);
				supVipCount++;
			}

		}

        //推送
        if (AldeniaManager.characterbananer && Loading.AutoOpenWindow && PlayerPrefs.GetInt("PassPoint") == 1)
        {
            // At PassPoint 1 the super gift opens on every enable until SuperGift is "true", with
            // no supVipCount limit.
            if (PlayerPrefs.GetString("SuperGift") != "true")
            {
                UIManager.Self.SuperGift.SetActive(true);
            }
        }
        if (AldeniaManager.characterbananer && Loading.AutoOpenWindow && PlayerPrefs.GetInt("PassPoint") == 2)
        {
            if (PlayerPrefs.GetString("isVip") != "true")
            {
                UIManager.Self.VIPFace.SetActive(true);
            }
        }

        //限时打折
        switch (PlayerPrefs.GetInt("SetFree", 0)) {
		// Each offer's own flag limits it to one showing; Exit, and BuyTailuo or BuySailuo on
		// success, reset SetFree to 0.
		case 1:
			if (!Loading.ReadisBuy ("银河") && PlayerPrefs.GetInt ("IsTailuoOpend") == 0) {
				TailuoBuy.SetActive (true);
				PlayerPrefs.SetInt ("IsTailuoOpend", 1);
			}
			break;
		case 2:
			if (!Loading.ReadisBuy ("艾克斯") && PlayerPrefs.GetInt ("IsSailuoOpend") == 0) {
				SailuoBuy.SetActive (true);
				PlayerPrefs.SetInt ("IsSailuoOpend", 1);
			}
			break;
		case 3:
			if (!Loading.ReadisBuy ("能量宽刃") && PlayerPrefs.GetInt ("IsWOpen") == 0) {
				Weapon1Buy.SetActive (true);
				Loading.SaveIsBuy ("能量宽刃", true);
				PlayerPrefs.SetInt ("IsWOpen", 1);
			}
			break;
		case 4:
			if (!Loading.ReadisBuy ("荣耀宽刃") && PlayerPrefs.GetInt ("IsOpend") == 0) {
				Weapon2Buy.SetActive (true);
				PlayerPrefs.SetInt ("IsOpend", 1);
			}
			break;
		}
	}

	void Start ()
	{
	}

	/// <summary>
	/// When Loading.isGenerl is false, 800 diamonds are spent through UseDiamond, and only on
	/// success is the key checked by SetFree case 1 marked bought and the UI updated. Otherwise the
	/// pay window opens with PayPoint 37.
	/// </summary>
	public void BuyTailuo ()
	{
		if (!Loading.isGenerl) {
			if (TopInterface.self.UseDiamond (800, 157, -9999, 5, "1_157_0_0_" + FigureInterface.AtmLevel.ToString () + "_-9999")) {
				{
					Loading.SaveIsBuy ("银河", true);
					GetWindow.select = 42;
					UIManager.Self.GetWindow.SetActive (true);
					// SetFree is cleared only if this offer panel was open, so buying from
					// elsewhere leaves a pending discount in place.
					if (self.TailuoBuy.activeSelf) {
						self.TailuoBuy.SetActive (false);
						PlayerPrefs.SetInt ("SetFree", 0);
					}
					if (FigureInterface.self != null) {
						FigureInterface.self.ButtLevelup.SetActive (true);
						FigureInterface.self.ButtBuy.SetActive (false);
						FigureInterface.self.BtnStartGame.SetActive (true);
						// All Rmb markers are hidden, then the featured character's is shown;
						// atm.id starts at 1, so id 3 maps to Rmb[2].
						for (int i = 0; i < FigureInterface.self.Rmb.Length; i++) {
							FigureInterface.self.Rmb [i].SetActive (false);
						}
						FigureInterface.self.Rmb [FigureInterface.atm.id - 1].SetActive (true);
					}
					if (WeaponInterface.self != null) {
						WeaponInterface.self.UpdateBtn ();
					}
					TailuoBuy.SetActive (false);
					// Completing the set here also writes SuperGift as "true".
					self.UpdateAtmlibaoBtn ();
					PlayerPrefs.SetInt ("shiwan银河", 1);
					FigureInterface.self.ShiWan.SetActive (false);
				}
			}
			return;
		}
		PopWindow.PayPoint = 37;
		UIManager.Self.PopWindow.SetActive (true);
		TailuoBuy.SetActive (false);
	}

	/// <summary>
	/// Same flow as BuyTailuo for the key checked by SetFree case 2, at 1000 diamonds, with reward
	/// window 43 and PayPoint 38.
	/// </summary>
	public void BuySailuo ()
	{
		if (!Loading.isGenerl) {
			if (TopInterface.self.UseDiamond (1000, 158, -9999, 5, "1_158_0_0_" + FigureInterface.AtmLevel.ToString () + "_-9999")) {
				{
					Loading.SaveIsBuy ("艾克斯", true);
					GetWindow.select = 43;
					UIManager.Self.GetWindow.SetActive (true);
					if (self.SailuoBuy.activeSelf) {
						self.SailuoBuy.SetActive (false);
						PlayerPrefs.SetInt ("SetFree", 0);
					}
					if (FigureInterface.self != null) {
						FigureInterface.self.ButtLevelup.SetActive (true);
						FigureInterface.self.ButtBuy.SetActive (false);
						FigureInterface.self.BtnStartGame.SetActive (true);
						for (int i = 0; i < FigureInterface.self.Rmb.Length; i++) {
							FigureInterface.self.Rmb [i].SetActive (false);
						}
						FigureInterface.self.Rmb [FigureInterface.atm.id - 1].SetActive (true);
					}
					if (WeaponInterface.self != null) {
						WeaponInterface.self.UpdateBtn ();
					}
					SailuoBuy.SetActive (false);
					self.UpdateAtmlibaoBtn ();
					PlayerPrefs.SetInt ("shiwan艾克斯", 1);
					FigureInterface.self.ShiWan.SetActive (false);
				}
			}
			return;
		}
		PopWindow.PayPoint = 38;
		UIManager.Self.PopWindow.SetActive (true);
		SailuoBuy.SetActive (false);
	}

	/// <summary>
	/// The diamond path mirrors BuyTailuo at 500 diamonds but leaves FigureInterface alone; the
	/// fallback calls PopWindow.Instance.SetPayPoint instead of setting PayPoint and opening the
	/// window.
	/// </summary>
	public void BuyWeapon2 ()
	{
		if (!Loading.isGenerl) {
			Debug.Log ("荣耀宽刃");
			if (TopInterface.self.UseDiamond (500, 15, -9999, 5, "1_15_0_0_" + FigureInterface.AtmLevel.ToString () + "_-9999")) {
				{
					Loading.SaveIsBuy ("荣耀宽刃", true);
					GetWindow.select = 54;
					UIManager.Self.GetWindow.SetActive (true);
					Weapon2Buy.SetActive (false);
					self.UpdateAtmlibaoBtn ();
				}
			}
			return;
		}
		PopWindow.Instance.SetPayPoint (30, string.Empty);
		Weapon2Buy.SetActive (false);
	}


	public void Exit ()
	{
		// The PlayTimes 6 and 7 tutorials show once each, guarded by pass16 and pass17; the first
		// is skipped while the SailuoBuy offer is still visible, because this check runs before
		// the panels below are hidden.
		if (PlayerPrefs.GetInt ("PlayTimes") == 6 && PlayerPrefs.GetInt ("pass16") == 0 && !SailuoBuy.activeSelf) {
			Teach.num = 16;
            UIManager.Self.Teach.SetActive(true);
            PlayerPrefs.SetInt("pass16", 1);

        }

		if (PlayerPrefs.GetInt ("PlayTimes") == 7 && PlayerPrefs.GetInt ("pass17") == 0) {
			FigureInterface.atm = Loading.atm [0];
			Teach.num = 19;
            UIManager.Self.Teach.SetActive(true);
            PlayerPrefs.SetInt("pass17", 1);

        }

        // Clearing SetFree keeps the discount switch in OnEnable from reopening an offer.
        PlayerPrefs.SetInt("SetFree", 0);

        TailuoBuy.SetActive(false);
        SailuoBuy.SetActive(false);
        Weapon1Buy.SetActive(false);
        Weapon2Buy.SetActive(false);

		NotOpenTailuo.SetActive (false);
		NotOpenSailuo.SetActive (false);
		NotOpenHollow.SetActive (false);
		NotOpenWeapon.SetActive (false);
		NotOpenEndless.SetActive (false);
		

	}

	/// <summary>
	/// Codes other than 3, 4, 6, 7 and 9 do nothing; Exit hides every notice.
	/// </summary>
	public void SelectNotOpen (int i)
	{
		switch (i) {
		case 3:
			NotOpenTailuo.SetActive (true);
			break;
		case 4:
			NotOpenWeapon.SetActive (true);
			break;
		case 6:
			NotOpenSailuo.SetActive (true);
			break;
		case 7:
			NotOpenEndless.SetActive (true);
			break;
		case 9:
			NotOpenHollow.SetActive (true);
			break;
		}
	}

	public GameObject BigAtmPower;
	public Transform[] BigPowerChild;
	/// <summary>
	/// A wheel showing digit d sits at local Y = ChildLength * d.
	/// </summary>
	public int ChildLength;

	/// <summary>
	/// Power last shown, the baseline SetBigPower compares against.
	/// </summary>
	private int CurrPower;
	public Text AddPower;
	public Text DecPower;

	/// <summary>
	/// With n wheels, wheel i shows the digit at place 10^(n-1-i): with n = 6 and power 123456,
	/// wheel 0 gets (123456 % 10^6) / 10^5 = 1 and wheel 5 gets 6. Call this before SetBigPower, or
	/// the baseline is 0 and the whole power shows as a gain.
	/// </summary>
	public void InitBigPower ()
	{
		CurrPower = (int)FigureInterface.AtmPower;
		for (int i = 0; i < BigPowerChild.Length; i++) {
			BigPowerChild [i].DOLocalMoveY (ChildLength * (int)((CurrPower % Mathf.Pow (10, BigPowerChild.Length - i)) / Mathf.Pow (10, BigPowerChild.Length - 1 - i)), 0.1f);
		}

		if (CurrPower >= 100000) {
			BigPowerChild [0].parent.gameObject.SetActive (true);
		} else {
			BigPowerChild [0].parent.gameObject.SetActive (false);

		}
	}

	/// <summary>
	/// Calcuiate recomputes the power, then the change is shown: from 1200 to 1500 AddPower reads
	/// 300, from 1500 to 1200 DecPower reads 300, and no change hides both. The baseline updates at
	/// once, and the roll starts 0.5 s later in Delay.
	/// </summary>
	public void SetBigPower ()
	{
		FigureInterface.self.Calcuiate (null);
		int Change = (int)FigureInterface.AtmPower - CurrPower;
		if (Change > 0) {
			AddPower.text = Change.ToString ();
			AddPower.gameObject.SetActive (true);
			DecPower.gameObject.SetActive (false);
		} else if (Change < 0) {
			DecPower.text = Mathf.Abs (Change).ToString ();
			AddPower.gameObject.SetActive (false);
			DecPower.gameObject.SetActive (true);
		} else {
			AddPower.gameObject.SetActive (false);
			DecPower.gameObject.SetActive (false);
			
		}

		CurrPower = (int)FigureInterface.AtmPower;
		BigAtmPower.SetActive (true);
		Invoke ("Delay", 0.5f);
	}

	void Delay ()
	{

		// This local hides the field and rereads AtmPower when Delay runs.
		int CurrPower = (int)FigureInterface.AtmPower;
		// When the leading digit is 0, its wheel's parent is hidden and only the other wheels
		// roll; otherwise all of them roll.
		if ((int)((CurrPower % Mathf.Pow (10, BigPowerChild.Length)) / Mathf.Pow (10, BigPowerChild.Length - 1)) == 0) {
			BigPowerChild [0].parent.gameObject.SetActive (false);
			for (int i = 1; i < BigPowerChild.Length; i++) {
				int index = i;
				// Each wheel spins to 9 * ChildLength with a loop count equal to its index, then
				// on completion snaps to 0 and eases to its digit; index is copied so each closure
				// keeps its own wheel.
				BigPowerChild [index].DOLocalMoveY (ChildLength * 9, 0.15f).SetLoops (index).OnComplete (() => {
					BigPowerChild [index].localPosition = Vector3.zero;
					BigPowerChild [index].DOLocalMoveY (ChildLength * (int)((CurrPower % Mathf.Pow (10, BigPowerChild.Length - index)) / Mathf.Pow (10, BigPowerChild.Length - 1 - index)), 0.25f);
				});

			}
		} else {
			BigPowerChild [0].parent.gameObject.SetActive (true);
			for (int i = 0; i < BigPowerChild.Length; i++) {
				int index = i;
				BigPowerChild [index].DOLocalMoveY (ChildLength * 9, 0.15f).SetLoops (index).OnComplete (() => {
					BigPowerChild [index].localPosition = Vector3.zero;
					BigPowerChild [index].DOLocalMoveY (ChildLength * (int)((CurrPower % Mathf.Pow (10, BigPowerChild.Length - index)) / Mathf.Pow (10, BigPowerChild.Length - 1 - index)), 0.25f);
				});

			}
		}
	}

	public GameObject BtnAtmlibao;
	public GameObject BtnWeaponlibao;

	/// <summary>
	/// The "true" strings written here are what OnEnable reads to move from the super gift to the
	/// weapon gift and then stop both.
	/// </summary>
	public void UpdateAtmlibaoBtn ()
	{
		if (Loading.ReadisBuy ("泰罗") && Loading.ReadisBuy ("赛罗") && Loading.ReadisBuy ("银河") && Loading.ReadisBuy ("艾克斯")) {
			BtnAtmlibao.SetActive (false);
			PlayerPrefs.SetString ("SuperGift", "true");
		}

		if (Loading.ReadisBuy ("荣耀宽刃") && Loading.ReadisBuy ("荣耀手环") && Loading.ReadisBuy ("荣耀双刃") && Loading.ReadisBuy ("荣耀长枪") && Loading.ReadisBuy ("荣耀双爪")) {
			BtnWeaponlibao.SetActive (false);
			PlayerPrefs.SetString ("WeaponsGift", "true");
		}
	}
}
