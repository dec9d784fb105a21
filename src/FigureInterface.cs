/*
 * Drives the hero selection screen: it shows one of five heroes with its model, equipped weapon,
 * name sprite, level, experience bar and power score, and switches between buy, level-up and start
 * buttons depending on whether Loading.ReadisBuy reports the hero bought. ChangeAtm wraps the
 * index, ButtSmall moves the highlight, and UpdateAtm swaps the visible model and sets the static
 * atm. Calcuiate then sums stats from hero level, weapon, hat, clothes, shoes, equipment and
 * talents, folds stored experience into levels and refreshes the labels through UpdateAll. Static
 * fields such as atm, CurrAtm, AtmLevel, AtmPower and PetAttack carry the result to other screens,
 * and setting isUpdate makes the next Update recalculate. Update also runs a timed red-envelope
 * gold reward, whose 20-minute cooldown is stored as a date string under the PlayerPrefs key
 * HongbaoTime.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;


/// <summary>
/// 角色界面
/// </summary>
public class FigureInterface : MonoBehaviour
{
    public GameObject VipSign;
    public GameObject darkVIP;
    /// <summary>
    /// One entry per hero, indexed by atm.id - 1; each entry's Weapon array must hold at least six
    /// objects, because UpdateWeapon toggles indices 0 to 5.
    /// </summary>
    public WeaponShow[] WS;
    public Image Name;
    public Text LV;
    public Slider ExpSlider;
    public Text Power;
    public GameObject ButtLevelup;
    public GameObject ButtBuy;
    public GameObject BtnStartGame;
    /// <summary>
    /// Name sprites indexed by the zero-based hero index that UpdateAll receives.
    /// </summary>
    public Sprite[] names;
    /// <summary>
    /// Filled by Calcuiate with the summed stats of the selected hero; id and name are copied from
    /// that hero, and ButtNormal reads the name to decide between starting and paying.
    /// </summary>
    public static ATMData CurrAtm = new ATMData();
    /// <summary>
    /// Level and leftover experience of the selected hero after Calcuiate has folded stored
    /// experience into levels.
    /// </summary>
    public static int AtmLevel;
    public static int EXP;
    /// <summary>
    /// -1 means no pet is in play; any other value indexes the pet array loaded from Loading.
    /// </summary>
    public static int PlayPetId = 0;
    public static int PlayPetPower = 0;
    public static FigureInterface self;
	public GameObject WRedP;
	public GameObject LVRedP;
	public GameObject _hollow;
	public GameObject _Talent;
    /// <summary>
    /// Parallel to MaxLv; Awake shows only the entry whose index equals Loading.channelId, so MaxLv
    /// must be at least as long as BtnBuy.
    /// </summary>
    public GameObject[] BtnBuy;
    public GameObject[] MaxLv;

    /// <summary>
    /// Receives the same List object as Loading.figureGift, so removing the head entry in OnEnable
    /// also removes it from Loading's list.
    /// </summary>
    public List<SpecialGiftBoxData> figureBox;
    /// <summary>
    /// Counts how often the head gift of figureBox has been shown; it is reset when it reaches that
    /// gift's times value.
    /// </summary>
    public int GiftCount = 0;

    public static int bargainGiftBag = 0;
    public static int firstGiftBag = 0;

    public static int WeaponId = 0;

    /// <summary>
    /// The array sizes here only matter until Awake replaces these with Loading's arrays; OnEnable
    /// reads five talents and five equipment entries.
    /// </summary>
    TalentData[] talent = new TalentData[5];
    EquipmentData[] hollows = new EquipmentData[5];
    PetData[] pet = new PetData[4];
    int[] TalentLv = new int[5];
    int[] HollowsLv = new int[5];

    /// <summary>
    /// Cooldown between two red-envelope rounds: 20 minutes.
    /// </summary>
    System.TimeSpan time = new System.TimeSpan(0, 20, 0);
    /// <summary>
    /// One model per hero, each with an AudioSource; ChangeAtm wraps indices within 0 to 4, so five
    /// entries are expected, matched by AtmAttri.
    /// </summary>
    public Transform[] ATM;
    public GameObject[] AtmAttri;
    public Transform[] SmallButt;
    public Transform SmallImg;
    /// <summary>
    /// Three random gold amounts rolled when a red-envelope round starts; one is picked by
    /// selectedIndex.
    /// </summary>
    int[] money = new int[3];

    public static float AtmPower = 0;
    public static int PetAttack = 0;

    ATMData heroStats;
    HatData weaponStats;
    EquipmentData hollowStats;
    TalentData talentStats;
    HatData hatStats;
    HatData clothesStats;
    HatData shoesStats;
    /// <summary>
    /// The hero currently shown; its id is one-based, so array indices everywhere use atm.id - 1.
    /// </summary>
    public static ATMData atm = new ATMData();
    /// <summary>
    /// Progress toward the next level as a fraction, shown on ExpSlider.
    /// </summary>
    public static float expValue = 0;
    public GameObject[] Rmb;

    private void Awake()
    {
        // Other screens and the purchase code in BuyAtm reach this instance through self.
        self = this;

        figureBox = Loading.figureGift;


        talent = Loading.talent;
        hollows = Loading.equipment;
        pet = Loading.pet;

        // The daily gift panel opens while fewer than 6 rewards are recorded and the stored DayNum
        // differs from today's day of year.
        if(PlayerPrefs.GetInt("Received")<6){  
            int dayNum = PlayerPrefs.GetInt("DayNum");
            if(dayNum != System.DateTime.Today.DayOfYear)
                MainUI.self.DayGiftFace.SetActive(true);
        }

        // Only the buttons for the current channel stay visible; all others are hidden.
        for (int i = 0; i < BtnBuy.Length; ++i)
        {
            if (i == Loading.channelId)
            {
                BtnBuy[i].SetActive(true);
                MaxLv[i].SetActive(true);
            }
            else
            {
                BtnBuy[i].SetActive(false);
                MaxLv[i].SetActive(false);
            }
        }

        // Caches the components that render the minute and second text as images; Update calls
        // them every frame while the cooldown runs.
        fen = Fen.GetComponent<NumberToImage>();
        miao = Miao.GetComponent<NumberToImage>();

        // HongbaoTime is read with the current time as its default, so without a stored value the
        // strings match and the envelope starts ready with 0:0 shown; otherwise CanOpen stays
        // false and Update counts down the cooldown.
        System.DateTime dt = System.DateTime.Now;
        if (dt.ToString().Equals(PlayerPrefs.GetString("HongbaoTime", System.DateTime.Now.ToString())))
        {
            Fen.text = "0";
            fen.SetNum2Image();
            Miao.text = "0";
            miao.SetNum2Image();
            CanOpen = true;
            HRed.SetActive(true);
        }
    }
    private void OnEnable()
    {
        DoubleGiftBoxDataManager.Instances.OpenDoubleGiftBox(2);
		// The _hollow hint stays visible until PassPoint reaches 9, and _Talent only while
		// PassPoint is below 2.
		if(PlayerPrefs.GetInt("PassPoint")>=9)
		{
			_hollow.SetActive(false);
		}
		else
		{
			_hollow.SetActive(true);
		}
		if(PlayerPrefs.GetInt("PassPoint")<2)
		{
			_Talent.SetActive(true);
		}
		else
		{
			_Talent.SetActive(false);
		}

        //新手引导界面
        if (PlayerPrefs.GetInt("PlayTimes") == 0)
        {
            // The tutorial step is picked from PlayTimes. Steps 8, 13 and 16 are guarded by the
            // one-shot keys lvGuide, Pass13 and pass16, which are set here, so those steps show
            // only once. Step 16 also waits until the TailuoBuy panel is closed. The other steps
            // reappear on every enable.
            Teach.num = 0;
            UIManager.Self.Teach.SetActive(true);
        }
        if (PlayerPrefs.GetInt("PlayTimes") == 1)
        {
            Teach.num = 3;
            UIManager.Self.Teach.SetActive(true);
        }
        if (PlayerPrefs.GetInt("PlayTimes") == 2)
        {
            Teach.num = 6;
            UIManager.Self.Teach.SetActive(true);
        }
        if (PlayerPrefs.GetInt("PlayTimes") == 3 && Teach.num < 8 && PlayerPrefs.GetInt("lvGuide")==0)
        {
            Teach.num = 8;
            UIManager.Self.Teach.SetActive(true);
            PlayerPrefs.SetInt("lvGuide", 1);
        }
        if (PlayerPrefs.GetInt("PlayTimes") == 4)
        {
            Teach.num = 10;
            UIManager.Self.Teach.SetActive(true);
        }
        if (PlayerPrefs.GetInt("PlayTimes") == 5&&PlayerPrefs.GetInt("Pass13")==0)
        {
            Teach.num = 13;
            UIManager.Self.Teach.SetActive(true);
            PlayerPrefs.SetInt("Pass13", 1);
        }
        if (PlayerPrefs.GetInt("PlayTimes") == 6 &&
            !MainUI.self.TailuoBuy.activeSelf &&
            PlayerPrefs.GetInt("pass16") == 0)
        {
            Teach.num = 16;
            UIManager.Self.Teach.SetActive(true);
            PlayerPrefs.SetInt("pass16", 1);
        }

        // A zero step reselects the current hero silently, which rebuilds the model, buttons and
        // stats before the levels and pet are read below.
        ChangeAtm(0);
		// Stores the level of each of the five talents and equipment pieces; equipment that is not
		// bought counts as level 0.
		for(int i=0;i<5;i++)
		{
			TalentLv[i] = Loading.ReadLevel(talent[i].name);
			if(Loading.ReadisBuy(hollows[i].name))
			{
				HollowsLv[i] = Loading.ReadLevel(hollows[i].name);
			}
			else
			{
				HollowsLv[i] = 0;
			}
		}
		// PlayerPrefs.GetInt returns 0 for a missing key, so without a stored PlayPet the first
		// pet is used. Power is base attack plus level times addattack, for example 100 + 3 × 20 =
		// 160.
		if(PlayerPrefs.GetInt("PlayPet")==-1)
		{
			PlayPetId = -1;
		}
		else
		{
			PlayPetId = PlayerPrefs.GetInt("PlayPet");
            PlayPetPower = pet[PlayPetId].attack + (Loading.ReadLevel(pet[PlayPetId].name) * pet[PlayPetId].addattack);
		}
        // Recalculates now that PlayPetId is current, so PetAttack reflects the chosen pet.
        Calcuiate();

        // The level-up red dot shows while any SmallBook or BigBook is held.
        if (PlayerPrefs.GetInt("SmallBook") > 0 || PlayerPrefs.GetInt("BigBook") > 0)
        {
            LVRedP.SetActive(true);
		}
		else
		{
            LVRedP.SetActive(false);
		}

        if (PlayerPrefs.GetString("isVip") == "true")
        {
            VipSign.SetActive(true);
            darkVIP.SetActive(false);
        }
        else
        {
            VipSign.SetActive(false);
            darkVIP.SetActive(true); 
        }
        if (PlayerPrefs.GetString("WeaponsGift") == "true")
        {
            btnWeaponGift.SetActive(false);
        }
        else
        {
            btnWeaponGift.SetActive(true);
        }

        // A popup is only tried when the queue is not empty, auto-opening is allowed and PassPoint
        // is at least 1. Random.Range(0, 100) yields 0 to 99, so a probability of 30 passes on 30
        // of 100 values and 100 always passes.
        if (figureBox.Count > 0 && Loading.AutoOpenWindow && PlayerPrefs.GetInt("PassPoint") >= 1)
        {
            if (UnityEngine.Random.Range(0, 100) < figureBox[0].probability)
            {
                // If the matching purchase was already made, times is set to 0, so the check below
                // removes the entry at once.
                switch (figureBox[0].giftId)
                {
                    case (int)GiftBoxType.FirstGift:
                        if (PlayerPrefs.GetString("isShouchong") != "true")
                            UIManager.Self.FBPanel.SetActive(true);
                        else
                            figureBox[0].times = 0;
                        break;
                    case (int)GiftBoxType.CamparitGitf:
                        if(PlayerPrefs.GetString("BargainGift")!="true")
                            UIManager.Self.BarGiftPanel.SetActive(true);
                        else
                            figureBox[0].times = 0;
                        break;
                    case (int)GiftBoxType.VipGift:
                        if (PlayerPrefs.GetString("isVip") != "true")
                            UIManager.Self.VIPFace.SetActive(true);
                        else
                            figureBox[0].times = 0;
                        break;
                }

                // Each successful roll counts as one showing. With times 2 the gift appears on two
                // passing enables and is removed on the second.
                GiftCount += 1;

                if (GiftCount >= figureBox[0].times)
                {
                    GiftCount = 0;
                    figureBox.Remove(figureBox[0]);
                }
            }
        }
        else
        {
            // Reached when the queue is empty or the gating conditions fail, not when the roll
            // fails.
            MainUI.isSpecialGiftBox = false;
        }
    }
    public void ShowWRedP()
    {
        // The red dot shows when both weapon stones and gold cover the next upgrade. Each cost is
        // base plus level times increment, for example 10 + 2 × 5 = 20 stones.
        int wID = PlayerPrefs.GetInt(atm.name + "EquippedID");
        HatData hatData = atm.weapon[wID];
        if (PlayerPrefs.GetInt("WeaponStone") >= hatData.weaponstone + Loading.ReadLevel(hatData.name) * hatData.addweaponstone &&
            PlayerPrefs.GetInt("Gold") >= hatData.money + Loading.ReadLevel(hatData.name) * hatData.addmoney)
        {
            WRedP.SetActive(true);
        }
        else
        {
            WRedP.SetActive(false);
		}
    }
    private void OnDisable()
    {
    }
    void UpdateAtm(int num)
    {
        // Hides and silences every model and attribute panel first, so exactly one hero is visible
        // afterwards.
        for (int i = 0; i < ATM.Length; i++)
        {
            ATM[i].gameObject.SetActive(false);
            ATM[i].GetComponent<AudioSource>().Stop();
            AtmAttri[i].SetActive(false);
        }
        AtmAttri[num].SetActive(true);
        ATM[num].gameObject.SetActive(true);
        // Sets the static atm, which UpdateWeapon, Calcuiate and the purchase handlers all read.
        atm = Loading.atm[num];

        // The weapon choice is stored per hero under its name plus EquippedID; it defaults to 0.
        WeaponId = PlayerPrefs.GetInt(atm.name + "EquippedID");
        UpdateWeapon(WeaponId);

        // For a hero not yet bought, only the price label Rmb[atm.id - 1] is shown and the start
        // button is hidden.
        if (!Loading.ReadisBuy(atm.name))
        {
            ButtLevelup.SetActive(false);
            ButtBuy.SetActive(true);
            for (int i = 0; i < Rmb.Length; i++)
            {
                Rmb[i].SetActive(false);
            }
            Rmb[atm.id - 1].SetActive(true);
            BtnStartGame.SetActive(false);
        }
        else
        {
            ButtLevelup.SetActive(true);
            ButtBuy.SetActive(false);
            BtnStartGame.SetActive(true);
        }
        Calcuiate();
        UpdateAll(atm.id - 1);
    }

    void UpdateWeapon(int num)
    {
        // Hides the six weapon objects of the current hero, then shows the one at num, which must
        // be 0 to 5.
        for (int i = 0; i < 6; ++i)
        {
            WS[atm.id - 1].Weapon[i].SetActive(false);
        }
        WS[atm.id - 1].Weapon[num].SetActive(true);
    }

    public void ChangeAtm(int value)
    {
        // value is -1, 0 or 1 from the arrow buttons. The index wraps once in either direction: id
        // 1 with -1 gives -1, which becomes 4, and id 5 with +1 gives 5, which becomes 0.
        int num = atm.id - 1;
        num += value;
        if (num == -1)
            num = 4;
        if (num == 5)
            num = 0;
        ButtSmall(num);
        UpdateAtm(num);

		// The voice only plays on an actual switch, so the silent reselect in OnEnable stays
		// quiet.
		if(value != 0)
        	ATM[num].GetComponent<AudioSource>().Play();
        // The selected index is stored zero-based under PlayAtmId.
        PlayerPrefs.SetInt("PlayAtmId", num);
        MainUI.self.InitBigPower();

        // The trial button hides once the trial was used or the hero is bought.
        if (PlayerPrefs.GetInt("shiwan" + atm.name) == 1 || Loading.ReadisBuy(atm.name))
            ShiWan.SetActive(false);
        else
            ShiWan.SetActive(true);
    }

    public void ButtSmall(int num)
    {
        // Moves the highlight under the chosen small button and resets its local position and
        // scale, so it sits centered at unit size whatever its previous parent was.
        SmallImg.SetParent(SmallButt[num]);
        SmallImg.localPosition = Vector2.zero;
        SmallImg.localScale = Vector3.one;
    }

    public void LevelUp()
    {
        // When SetShiled returns true the click is ignored; the other button handlers use the same
        // guard.
        if (Loading.self.SetShiled())
            return;

        PageLog pagelog = new PageLog();
        pagelog.type = 2;
        pagelog.OriPage = "角色界面";
        pagelog.GoalPage = "升级角色";
        pagelog.remark = atm.name;
        Logment.self.setPageGoto(pagelog);

        // Logs the page change, then opens the level-up panel for the current hero.
        MainUI.self.LevelUpFace.SetActive(true);
    }

    /// <summary>
    /// When Loading.isGenerl is false, each known hero name maps to its own UseDiamond call. On
    /// success the hero is marked bought, its trial flag is set, GetWindow opens with a
    /// hero-specific select value, and the buy, level-up, start and price widgets are switched.
    /// When isGenerl is true, the purchase is handed to PopWindow.SetPayPoint with a pay point per
    /// hero. Any other name only logs a message.
    /// </summary>
    public void BuyAtm()
    {
        if (Loading.self.SetShiled())
            return;

        PageLog pagelog = new PageLog();
        pagelog.type = 2;
        pagelog.OriPage = "角色界面";
        pagelog.GoalPage = "购买角色";
        pagelog.remark = atm.name;
        Logment.self.setPageGoto(pagelog);

        if (!Loading.isGenerl)  //  根据当前渠道
        {
            Debug.Log("买奥特曼");

            if (atm.name == "赛罗")
            {
                if (TopInterface.self.UseDiamond(700, 59, -9999, 5, "1_59_" + "0_0" + "_" + AtmLevel.ToString() + "_" + "-9999"))
                {
                    Loading.SaveIsBuy("赛罗", true);
                    PlayerPrefs.SetInt("shiwan" + atm.name, 1);
                    ShiWan.SetActive(false);
                    GetWindow.select = 17;
                    UIManager.Self.GetWindow.SetActive(true);
                    // If the matching promotion panel is open, it is closed and SetFree is reset
                    // to 0.
                    if (MainUI.self.SailuoBuy.activeSelf)
                    {
                        MainUI.self.SailuoBuy.SetActive(false);
                        PlayerPrefs.SetInt("SetFree", 0);
                    }

                    if (self != null)
                    {
                        self.ButtLevelup.SetActive(true);
                        self.ButtBuy.SetActive(false);
                        self.BtnStartGame.SetActive(true);

                        for (int i = 0; i < self.Rmb.Length; i++)
                        {
                            self.Rmb[i].SetActive(false);
                        }
                        self.Rmb[atm.id - 1].SetActive(true);
                    }

                    // The weapon screen may not exist yet, so it is only refreshed when present.
                    if (WeaponInterface.self != null)
                    {
                        WeaponInterface.self.UpdateBtn();
                    }

                    MainUI.self.UpdateAtmlibaoBtn();
                }
            }
            else if (atm.name == "泰罗")
            {
                if (TopInterface.self.UseDiamond(500, 60, -9999, 5, "1_60_" + "0_0" + "_" + AtmLevel.ToString() + "_" + "-9999"))
                {
                    PlayerPrefs.SetInt("shiwan" + atm.name, 1);
                    ShiWan.SetActive(false);
                    Loading.SaveIsBuy("泰罗", true);
                    GetWindow.select = 16;
                    UIManager.Self.GetWindow.SetActive(true);
                    if (MainUI.self.TailuoBuy.activeSelf)
                    {
                        MainUI.self.TailuoBuy.SetActive(false);
                        PlayerPrefs.SetInt("SetFree", 0);
                    }

                    if (self != null)
                    {

                        self.ButtLevelup.SetActive(true);
                        self.ButtBuy.SetActive(false);
                        self.BtnStartGame.SetActive(true);
                        
                        for (int i = 0; i < self.Rmb.Length; i++)
                        {
                            self.Rmb[i].SetActive(false);
                        }
                        self.Rmb[atm.id - 1].SetActive(true);
                    }
                    
                    if (WeaponInterface.self != null)
                    {
                        WeaponInterface.self.UpdateBtn();
                    }

                    MainUI.self.UpdateAtmlibaoBtn();
                }
            }
            else if (atm.name == "银河")
            {
                if (TopInterface.self.UseDiamond(900, 157, -9999, 5, "1_60_" + "0_0" + "_" + AtmLevel.ToString() + "_" + "-9999"))
                {
                    Loading.SaveIsBuy("银河", true);
                    PlayerPrefs.SetInt("shiwan" + atm.name, 1);
                    ShiWan.SetActive(false);
                    GetWindow.select = 42;
                    UIManager.Self.GetWindow.SetActive(true);


                    if (self != null)
                    {

                        self.ButtLevelup.SetActive(true);
                        self.ButtBuy.SetActive(false);
                        self.BtnStartGame.SetActive(true);

                        for (int i = 0; i < self.Rmb.Length; i++)
                        {
                            self.Rmb[i].SetActive(false);
                        }
                        self.Rmb[atm.id - 1].SetActive(true);
                    }

                    MainUI.self.UpdateAtmlibaoBtn();
                }
            }
            else if (atm.name == "艾克斯")
            {
                if (TopInterface.self.UseDiamond(1000, 158, -9999, 5, "1_60_" + "0_0" + "_" + AtmLevel.ToString() + "_" + "-9999"))
                {
                    Loading.SaveIsBuy("艾克斯", true);
                    PlayerPrefs.SetInt("shiwan" + atm.name, 1);
                    ShiWan.SetActive(false);
                    GetWindow.select = 43;
                    UIManager.Self.GetWindow.SetActive(true);


                    if (self != null)
                    {

                        self.ButtLevelup.SetActive(true);
                        self.ButtBuy.SetActive(false);
                        self.BtnStartGame.SetActive(true);

                        for (int i = 0; i < self.Rmb.Length; i++)
                        {
                            self.Rmb[i].SetActive(false);
                        }
                        self.Rmb[atm.id - 1].SetActive(true);
                    }

                    MainUI.self.UpdateAtmlibaoBtn();
                }
            }
            else
            {
                Debug.Log("人物界面购买错误！");
            }
        }
        else
        {
            if (atm.name == "赛罗")
            {
                PopWindow.Instance.SetPayPoint(7);
            }
            else if (atm.name == "泰罗")
            {
                PopWindow.Instance.SetPayPoint(8);
            }
            else if (atm.name == "银河")
            {
                PopWindow.Instance.SetPayPoint(37);
            }
            else if (atm.name == "艾克斯")
            {
                PopWindow.Instance.SetPayPoint(38);
            }
            else
            {
                Debug.Log("人物界面购买错误！");
            }
        }
    }

    public void ButtNormal()
    {
        if (Loading.self.SetShiled())
            return;

        // Reads CurrAtm, which Calcuiate fills. A bought hero leads to the level-select screen
        // with tutorial steps 1, 9, 14 or 17 chosen by PlayTimes. Otherwise a pay point is set
        // through the static PayPoint and PopWindow is opened directly, unlike BuyAtm, which calls
        // SetPayPoint.
        if (Loading.ReadisBuy(CurrAtm.name))
        {
            gameObject.SetActive(false);
            MainUI.self.NormalFace.SetActive(true);
            PageLog pagelog = new PageLog();
            pagelog.type = 2;
            pagelog.OriPage = "人物界面";
            pagelog.GoalPage = "选关界面";
            pagelog.remark = atm.name;
            Logment.self.setPageGoto(pagelog);

            //新手引导界面
            if (PlayerPrefs.GetInt("PlayTimes") == 0)
            {
                Teach.num = 1;
                UIManager.Self.Teach.SetActive(true);
            }
            if (PlayerPrefs.GetInt("PlayTimes") == 3)
            {
                Teach.num = 9;
                UIManager.Self.Teach.SetActive(true);
            }
            if (PlayerPrefs.GetInt("PlayTimes") == 5)
            {
                Teach.num = 14;
                UIManager.Self.Teach.SetActive(true);
            }
            if (PlayerPrefs.GetInt("PlayTimes") == 6)
            {
                Teach.num = 17;
                UIManager.Self.Teach.SetActive(true);
            }

        }
        else
        {
            if (CurrAtm.name == "赛罗")
            {
                PopWindow.PayPoint = 7;
                UIManager.Self.PopWindow.SetActive(true);
                
            }
            else if (CurrAtm.name == "泰罗")
            {
                PopWindow.PayPoint = 8;
                UIManager.Self.PopWindow.SetActive(true);
            }
            else if (CurrAtm.name == "银河")
            {
                PopWindow.PayPoint = 37;
                UIManager.Self.PopWindow.SetActive(true);
            }
            else if (CurrAtm.name == "艾克斯")
            {
                PopWindow.PayPoint = 38;
                UIManager.Self.PopWindow.SetActive(true);
            }
            else
            {
                Debug.Log("人物界面购买错误！");
            }
        }

    }

    public void Calcuiate(ATMData atm = null)
    {
        // The parameter shadows the static field, so the field is named explicitly when no hero is
        // passed.
        if (atm == null)
        {
            atm = FigureInterface.atm;
        }

        EXP = Loading.ReadEXP(atm.name);
        AtmLevel = Loading.ReadLevel(atm.name);

        CurrAtm.id = atm.id;
        CurrAtm.name = atm.name;
        // Hero stats are taken at level index AtmLevel - 1, so level 1 uses entry 0.
        heroStats = ATMData.CalculateEquipmentAttribute(atm, Loading.ReadLevel(atm.name) - 1);
        weaponStats = WeaponData.CalculateWeaponsAttribute(atm.weapon[PlayerPrefs.GetInt(atm.name + "EquippedID")]);
        hollowStats = EquipmentData.CalculateEquipmentAttribute(hollows);
        talentStats = TalentData.CalculateTalentAttribute(talent);
        // Each clothing array is indexed by the saved id, which defaults to 0, while the raw saved
        // id with a default of -1 is passed as the second argument.
        hatStats = HatData.CalculateHatAttribute(atm.hat[PlayerPrefs.GetInt(atm.name + "HatID")], PlayerPrefs.GetInt(atm.name + "HatID", -1));
        clothesStats = HatData.CalculateHatAttribute(atm.clothes[PlayerPrefs.GetInt(atm.name + "ClothesID")], PlayerPrefs.GetInt(atm.name + "ClothesID", -1));
        shoesStats = HatData.CalculateHatAttribute(atm.shoes[PlayerPrefs.GetInt(atm.name + "ShoesID")], PlayerPrefs.GetInt(atm.name + "ShoesID", -1));

        // Each total sums only certain sources. HP uses all six, MP uses hero, equipment and
        // talents, attack uses hero, equipment and weapon, and speed uses hero, equipment and
        // shoes.
        CurrAtm.hp = heroStats.hp + hollowStats.hp + talentStats.hp + hatStats.hp + clothesStats.hp + shoesStats.hp;
        CurrAtm.mp = heroStats.mp + hollowStats.mp + talentStats.mp;
        CurrAtm.attack = heroStats.attack + hollowStats.attack + weaponStats.attack;
        CurrAtm.crit = heroStats.crit + weaponStats.crit + talentStats.crit;
        CurrAtm.hit = heroStats.hit + weaponStats.hit + talentStats.hit + hatStats.hit;
        CurrAtm.dodge = heroStats.dodge + hollowStats.dodge + talentStats.dodge + clothesStats.dodge;
        CurrAtm.speed = heroStats.speed + hollowStats.speed + shoesStats.speed;

        // Example: 1000 HP, MP plus attack of 300, hit plus crit plus dodge of 1 and speed 1 give
        // 1000 + 3000 + 500 + 300 = 4800.
        AtmPower = (CurrAtm.hp) + 10 * (CurrAtm.mp + CurrAtm.attack) + 500 * (CurrAtm.hit + CurrAtm.crit + CurrAtm.dodge) + 300 * CurrAtm.speed;

        // Level L needs exp + (L - 1) × addexp. With exp 100, addexp 50, level 2 and 400
        // experience: 150 is spent for level 3 (250 left), then 200 for level 4 (50 left), and the
        // 250 needed next stops the loop.
        while (EXP >= atm.exp + (AtmLevel - 1) * atm.addexp)
        {
            if (AtmLevel < 50)
            {
                EXP -= atm.exp + (AtmLevel - 1) * atm.addexp;
                AtmLevel += 1;
            }
            else
            {
                AtmLevel = 50;
                Loading.SaveEXP(atm.name, 0);
                break;
            }
        }
        Loading.SaveEXP(atm.name, EXP);
        Loading.SaveLevel(atm.name, AtmLevel);

        // At the cap of 50, experience is zeroed and the level-up button hidden; below it the
        // button shows only for a bought hero, and otherwise it is left as it was.
        if (AtmLevel >= 50)
        {
            EXP = 0;
            Loading.SaveEXP(atm.name, 0);
            ButtLevelup.SetActive(false);
        }
        else if (Loading.ReadisBuy(atm.name))
        {
            ButtLevelup.SetActive(true);
        }

        // In the example above, 50 of 250 gives 0.2; at level 50 experience is 0, so the bar is
        // empty.
        expValue = (float)EXP / (atm.exp + (AtmLevel - 1) * atm.addexp);

        UpdateAll(atm.id - 1);
        if (PlayPetId > -1)
        {
            // Uses the same formula as PlayPetPower in OnEnable: base attack plus addattack times
            // the stored pet level.
            PetAttack = this.pet[PlayPetId].attack + (this.pet[PlayPetId].addattack * Loading.ReadLevel(pet[PlayPetId].name));
        }
        else
        {
            PetAttack = 0;
        }
        ShowWRedP();
    }

    public void UpdateAll(int num)
    {
        // Reads the static level, experience fraction and power, so it shows the values of the
        // most recent Calcuiate.
        Name.sprite = names[num];
        LV.text = AtmLevel.ToString();
        ExpSlider.value = expValue;

        Power.text = AtmPower.ToString();
    }

    public void onDrag()
    {
        // Turns the current model around its own vertical axis by ten times the horizontal mouse
        // movement, with the sign reversed.
        ATM[atm.id - 1].RotateAround(ATM[atm.id - 1].position, Vector3.up, -Input.GetAxis("Mouse X") * 10);
    }

    public void MaxLevel()
    {
        if (Loading.self.SetShiled())
            return;

        PageLog pagelog = new PageLog();
        pagelog.type = 2;
        pagelog.OriPage = "角色界面";
        pagelog.GoalPage = "一键满级";
        pagelog.remark = atm.name;
        Logment.self.setPageGoto(pagelog);

        // With a direct diamond payment, the level is set to 50 and experience to 0, then
        // Calcuiate applies the cap and the main screen's power is refreshed; the other channel
        // path opens PopWindow with pay point 9.
        if (!Loading.isGenerl)
        {
            Debug.Log("角色满级");
            if (TopInterface.self.UseDiamond(500, 61, -9999, 5, "1_61_" + "0_0" + "_" + AtmLevel.ToString() + "_" + "-9999"))//角色满级
            {
                Loading.SaveLevel(atm.name, 50);
                Loading.SaveEXP(atm.name, 0);
                self.Calcuiate();
                MainUI.self.SetBigPower();
            }
        }
        else
        {
            PopWindow.PayPoint = 9;
            UIManager.Self.PopWindow.SetActive(true);
        }
    }

    public void LuckyRT()
    {
        if (Loading.self.SetShiled())
            return;

        PageLog pagelog = new PageLog();
        pagelog.type = 1;
        pagelog.OriPage = "人物界面";
        pagelog.GoalPage = "转盘界面";
        Logment.self.setPageGoto(pagelog);

        // Logs the change to the wheel page and opens it.
        MainUI.self.LuckyRTFace.SetActive(true);
    }

    /// <summary>
    /// Other code sets this to request one recalculation; Update clears it after Calcuiate runs.
    /// </summary>
    public static bool isUpdate = false;
    // Update is called once per frame
    void Update()
    {
        if (isUpdate)
        {
            Calcuiate();
            isUpdate = false;
        }

        // Daojishi holds the remaining envelope count as text and must always parse as an integer,
        // because int.Parse throws otherwise.
        if (int.Parse(Daojishi.text) > 0)
        {
            // Refreshes during every third whole second of Time.time. The count falls linearly to
            // zero 60 seconds after the round opened: with HongbaoNum 600, it shows 300 after 30
            // seconds.
            if ((int)Time.time % 3 == 0)
            {   
                Daojishi.text = ((int)(HongbaoNum - HongbaoNum * (Time.time - addTime) / 60.0f)).ToString();
                dao.SetNum2Image();
                // When the count ends, the panel shows qiangwan, closes after 3 seconds, the
                // envelope locks, and the current time is stored so the 20-minute cooldown starts.
                if (int.Parse(Daojishi.text) < 0)
                {
                    Daojishi.text = "0";
                    qiangwan.SetActive(true);
                    Invoke("BtnExitHongBaoPanel", 3);
                    CanOpen = false;
                    HRed.SetActive(false);
                    PlayerPrefs.SetString("HongbaoTime", System.DateTime.Now.ToString());
                }
                else if (int.Parse(Daojishi.text) == 0)
                {
                    qiangwan.SetActive(true);
                    Invoke("BtnExitHongBaoPanel", 3);
                    CanOpen = false;
                    HRed.SetActive(false);
                    PlayerPrefs.SetString("HongbaoTime", System.DateTime.Now.ToString());
                }
            }
        }
        else if(int.Parse(Daojishi.text)<0)
        {
            Daojishi.text = "0";
            qiangwan.SetActive(true);
            Invoke("BtnExitHongBaoPanel", 3);
            CanOpen = false;
            HRed.SetActive(false);
            PlayerPrefs.SetString("HongbaoTime", System.DateTime.Now.ToString());
            dao.SetNum2Image();
        }


        if (!CanOpen)
        {
            System.DateTime dt = System.DateTime.Now;
            // Shows the time left until the stored time plus 20 minutes. A round ended at
            // 10:00:00, viewed at 10:12:30, shows 7 and 30.
            Fen.text = ((System.DateTime.Parse(PlayerPrefs.GetString("HongbaoTime")) + time) - dt).Minutes.ToString();
            Miao.text = ((System.DateTime.Parse(PlayerPrefs.GetString("HongbaoTime")) + time) - dt).Seconds.ToString();
            // The envelope becomes ready once the stored time lies at least 20 minutes in the
            // past.
            if (System.DateTime.Parse(PlayerPrefs.GetString("HongbaoTime", System.DateTime.Now.ToString())) - System.DateTime.Now <= -time)
            {
                Fen.text = "0";
                Miao.text = "0";
                CanOpen = true;
                HRed.SetActive(true);
            }
            else
            {
                HRed.SetActive(false);
            }
            fen.SetNum2Image();
            miao.SetNum2Image();
        }
    }

    bool isOpen = false;
    public GameObject huodong;
    public GameObject zheping;

    public void Btnhuodong()
    {
        // The daily-activity panel does not toggle while the wheel or the envelope is open.
        if (MainUI.self.LuckyRTFace.activeSelf || hongBao.activeSelf)
            return;
        if (!isOpen)
        {
            PageLog pagelog = new PageLog();
            pagelog.type = 2;
            pagelog.OriPage = "人物界面";
            pagelog.GoalPage = "每日活跃按钮";
            Logment.self.setPageGoto(pagelog);

            // Opening slides the panel to x -7 over 0.2 seconds with DOTween, lets its CanvasGroup
            // take clicks and shows the zheping overlay; closing reverses all three, moving it to
            // x 307.
            huodong.transform.DOLocalMoveX(-7f, 0.2f);
            huodong.transform.parent.GetComponent<CanvasGroup>().blocksRaycasts = true;
            zheping.SetActive(true);
        }
        else
        {
            huodong.transform.DOLocalMoveX(307f, 0.2f);
            huodong.transform.parent.GetComponent<CanvasGroup>().blocksRaycasts = false;
            zheping.SetActive(false);
        }
        isOpen = !isOpen;
    }

    //红包
    public GameObject HRed;
    public GameObject hongBao;
    public GameObject hongBaoEffect;
    public Image Head;
    public Sprite[] HeadImageSprite;
    /// <summary>
    /// True once the cooldown has passed; opening the envelope or the countdown ending sets it back
    /// to false.
    /// </summary>
    private bool CanOpen = false;
    public Text Daojishi;
    public Text Fen;
    public Text Miao;
    private float BeginTime;
    private NumberToImage dao;
    private NumberToImage fen;
    private NumberToImage miao;
    public GameObject Get;
    public Text MoneyNum;
    public GameObject qiangwan;
    int selectedIndex = 0;
    /// <summary>
    /// Starting count of a round, 500 to 799, since Random.Range with integers excludes the upper
    /// bound.
    /// </summary>
    int HongbaoNum;
    float addTime;//标记时间
    public void BtnOpenHongBaoPanel()
    {
        if (hongBao.activeSelf)
            return;
        // A new round is only rolled while the countdown reads 0, so reopening the panel during a
        // round keeps its amounts and timer.
        if (CanOpen)
        {
            if(Daojishi.text.Equals("0"))
            {
                PageLog pagelog = new PageLog();
                pagelog.type = 2;
                pagelog.OriPage = "人物界面";
                pagelog.GoalPage = "在线红包按钮";
                Logment.self.setPageGoto(pagelog);
                for (int i = 0; i < 3; i++)
                {
                    // The three amounts fall in 1000 to 1999, 1500 to 2499 and 2000 to 2999.
                    // selectedIndex is drawn from HeadImageSprite but also indexes money, so that
                    // array may hold at most three sprites.
                    money[i] = UnityEngine.Random.Range((i + 2) * 500, (i + 4) * 500);
                }
                selectedIndex = UnityEngine.Random.Range(0, HeadImageSprite.Length);
                Head.sprite = HeadImageSprite[selectedIndex];
                MoneyNum.text = money[selectedIndex].ToString();
                MoneyNum.GetComponent<NumberToImage>().SetNum2Image();
                HongbaoNum = UnityEngine.Random.Range(500, 800);
                addTime = UnityEngine.Time.time;
                Daojishi.text = HongbaoNum.ToString();
                // dao is assigned here and used by Update while the countdown runs.
                dao = Daojishi.GetComponent<NumberToImage>();
                dao.SetNum2Image();
                
                qiangwan.SetActive(false);
            }
            
            hongBao.SetActive(true);
            Get.SetActive(false);
        }
    }
    public void BtnExitHongBaoPanel()
    {
        hongBao.SetActive(false);
        qiangwan.SetActive(false);
    }
    /// <summary>
    /// 点击打开红包
    /// </summary>
    public void OpenHongbao()
    {
        // Clicking when the envelope is locked shows qiangwan and closes the panel after 2
        // seconds.
        if (!CanOpen)
        {
            qiangwan.SetActive(true);
            Invoke("BtnExitHongBaoPanel", 2);
            return;
        }
        // Setting the count to 0 stops the Update countdown. The chosen gold amount is added, and
        // the current time is saved to start the next cooldown.
        Daojishi.text = "0";
        hongBaoEffect.SetActive(true);
        Invoke("BtnExitHongBaoPanel", 2);
        CanOpen = false;
        HRed.SetActive(false);
        Get.SetActive(true);

        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold")+money[selectedIndex]);
		TopInterface.self.UpdateGold();
        PlayerPrefs.SetString("HongbaoTime", System.DateTime.Now.ToString());
    }

    public void BtnOpenMeiriPanel()
    {
        // Ignored while the red-envelope panel is open.
        if (hongBao.activeSelf)
            return;
        PageLog pagelog = new PageLog();
        pagelog.type = 2;
        pagelog.OriPage = "人物界面";
        pagelog.GoalPage = "每日奖励按钮";
        Logment.self.setPageGoto(pagelog);
        MainUI.self.DayGiftFace.SetActive(true);
    }
    public void BtnExitMeiriPanel()
    {
        MainUI.self.DayGiftFace.SetActive(false);
    }
    public GameObject ShiWan;
    public void shiWan()
    {
        // Marks the trial of this hero as used, so ChangeAtm and BuyAtm keep its button hidden.
        PlayerPrefs.SetInt("shiwan" + atm.name, 1);
        ShiWan.SetActive(false);

        // Resets the static fight settings to the values for the trial stage before loading the
        // scene named by LoadInterface.Names.
        FightUI.norNum = "";
        FightUI.EndNum = "";
        FightUI.SetFree = 0;
        FightUI.TipText = "消灭所有敌人";

        PageLog pagelog = new PageLog();
        pagelog.type = 1;
        pagelog.OriPage = "人物界面";
        pagelog.GoalPage = "免费体验" + atm.name;
        Logment.self.setPageGoto(pagelog);

        LoadInterface.Names = "shiwan";
        // The main UI and this screen are hidden, and the loading UI is shown after the load call.
        UIManager.Self.mainUI.SetActive(false);
        this.gameObject.SetActive(false);
        Application.LoadLevel(LoadInterface.Names);
        UIManager.Self.LoadingUI.SetActive(true);
    }
    /// <summary>
    /// Shown by OnEnable until WeaponsGift is stored as true.
    /// </summary>
    public GameObject btnWeaponGift;
}
