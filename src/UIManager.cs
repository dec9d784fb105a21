/*
 * Central UI controller reached through the static Self. It switches result panels, draws numbers
 * as digit sprites, starts the rage skill, manages boss and elite head icons, the enemy health bar
 * and the combo counter, clears the scene on leave, and routes the Escape key. The rage path runs
 * VoilentAttack, then showSkillUI, then waitTime, which freezes the player and enemies for 1.5
 * seconds before calling Player.SetViolent. Escape first calls the newest handler in the static
 * action list, then falls back to whichever of the main, fight or cover screens is active. Other
 * scripts such as UINumber depend on Self being set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so if several instances wake, the last one wins.
    /// </summary>
    public static UIManager Self;
    public Camera UICamera;
    /// <summary>
    /// Indexed by a single digit in GetnumberSprite, so each array needs ten sprites for digits 0
    /// to 9.
    /// </summary>
    public Sprite[] YellowNumSprites;
    public Sprite[] RedNumSprites;
    public Sprite[] WhiteNumSprites;

    public GameObject JoystickObj;
    public GameObject GamePanelObj;
    public GameObject CutObj;
    public GameObject GameMenuPanelObj;
    public GameObject GameWinPanelObj;
    public GameObject DeadPanelObj;
    public GameObject CapterPanelObj;
    public GameObject GiftPlaneObj;
    public GameObject AboutPlaneObj;
    public GameObject panel;
    public Image violentBar;
	public Image[] skillCD;

    public enum NumSpriteEnum
    {
        Yellow,
        Red,
        White
    }
	
	int PauseNum=0;
    public static bool canclick;
    public Image playHpSlider,playMpSlider;
    public GameObject[] waitEffects;
    public Slider ClickSlide;
    public Image blackscene;
    public GameObject[] blackscenetexts;
    public bool isDontDestroy;
    public Text idtext;
    public Text text, text1;
    public GameObject ComboUI;
    public Image comboUIslider;
    public GameObject[] skillUIeffect;
    public Sprite[] BossImg;
    public Sprite[] EliteImg;
    public GameObject[] BossPanel;
    public Sprite[] NormalImg;
    public Slider enemyblood;
    public Animator combo;
    public GameObject DialogueUI;
    public GameObject mainUI;
    public GameObject Fightui;
    public GameObject FailUI;
    public GameObject SuccessUI;
    public GameObject LoadingUI;
    public GameObject GuideUI;
    public GameObject TeachPanel;
    public GameObject SettingFace;
    public GameObject BossUI;
    public GameObject[] animatests;
    public GameObject endlesSuccUI;
    public GameObject CoverUi;
    public Pool pool;
    public GameObject PopWindow, GetWindow,Teach,VIPFace,FBPanel,BarGiftPanel,WeaponStone,SuperGift;
    public GameObject WeaponGift;
    public Text About ,help;
    public GameObject leaveBt;
    
    public GameObject onIntenetGift;
    /// <summary>
    /// Back-button handlers shared across scenes; Update only calls the last entry on Escape and
    /// never removes it.
    /// </summary>
    public static List<Action> action = new List<Action>();

    public GameObject cutPoint;
    public Camera cuttcamera;
    public GameObject cuttrial;
    public Slider cutslide;
    public GameObject[] characters;

    private void Awake()
    {
        if (isDontDestroy)
        {
            DontDestroyOnLoad(gameObject);
        }
        Self = this;
        // -1 is SleepTimeout.NeverSleep, which keeps the screen from dimming during play.
        Screen.sleepTimeout = -1;
        canclick = true;
    }
    void Start()
    {
        // Runs after every Awake, so Payment.self must already exist in the scene.
        About.text = Payment.self.GetAbout();
        help.text = Payment.self.GetHelp();
    }
	
	public void SetSkill(int skill)
	{
		// Writes a page-navigation log entry (type 2, from the battle page to skill N, with the
		// hero type) before the skill is forwarded to the player.
		PageLog p = new PageLog();
		p.type = 2;
		p.OriPage = "战斗界面";
		p.GoalPage = "技能" + skill;
		p.remark = "主角" + Player.Self.playType;
		Logment.self.setPageGoto(p);
		Player.Self.SetSkill(skill);
	}
    public void GameWin()
    {
        ComboUI.SetActive(false);
        SuccessUI.SetActive(true);
    }
    public void GameFail()
    {
        ComboUI.SetActive(false);
        // In endless mode a loss opens the endless result panel instead of the failure panel.
        if (PlayerManager.playmanager.isEndLess)
        {
            endlesSuccUI.SetActive(true);
        }
        else
        {
            FailUI.SetActive(true);
        }
    }

    public void GameAgain()
    {
        
    }
    /// <summary>
    /// 将数字转为图片表现
    /// </summary>
    /// <param name="number">转换的数字</param>
    /// <param name="images">对应图片数组</param>
    /// <param name="numSpriteEnum">数字图片颜色</param>
    /// <param name="isCell">true，显示或隐藏父物体；false，显示或隐藏自身</param>
    public void SetImageNumber(int number, Image[] images, NumSpriteEnum numSpriteEnum, bool isCell, bool isShowZero)
    {
        //将数字拆成位数对应的单个数字存入表
        int[] numArray = new int[images.Length];//存放数字的表容量是预设图片组的长度
        // Fills from the last slot backwards, so digits line up right to left; digits beyond
        // images.Length are dropped. For example, 12345 with four images gives 2,3,4,5. A negative
        // number gives negative remainders that cannot index the sprite arrays.
        for (int i = numArray.Length - 1; i >= 0; i--)//为了数字排序存储，倒序存储
        {
            numArray[i] = number % 10;//取余得到最后一位数字
            number /= 10;//数字除以10去掉最后一位
        }
        //部分功能没有前面的零显示，部分功能有前面的0显示
        bool isUse = false;
        for (int j = 0; j < numArray.Length; j++)
        {
            // isUse latches on the first non-zero digit, so only leading zeros hide. Example: 305
            // in four slots gives 0,3,0,5, and with isShowZero false only the first slot hides. A
            // value of 0 with isShowZero false hides every slot.
            if (numArray[j] > 0 || isShowZero || isUse)
            {
                isUse = true;
                images[j].sprite = GetnumberSprite(numSpriteEnum, numArray[j]);
                // isCell toggles the digit's parent, for layouts where each digit sits in its own
                // frame.
                if (isCell)
                {
                    images[j].transform.parent.gameObject.SetActive(true);
                }
                else
                {
                    images[j].gameObject.SetActive(true);
                }

            }
            else
            {
                if (isCell)
                {
                    images[j].transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    images[j].gameObject.SetActive(false);
                }

            }
        }
    }

    Sprite GetnumberSprite(NumSpriteEnum numSpriteType, int i)
    {
        switch (numSpriteType)
        {
            case NumSpriteEnum.Yellow:
                return YellowNumSprites[i];
            case NumSpriteEnum.Red:
                return RedNumSprites[i];
            case NumSpriteEnum.White:
                return WhiteNumSprites[i];
            // Only reached by enum values cast from other integers; it falls back to yellow.
            default:
                return YellowNumSprites[i];
        }
    }

    public void VoilentAttack()
    {
        PageLog p = new PageLog();
        p.type = 2;
        p.OriPage = "战斗界面";
        p.GoalPage = "怒气技能";
        p.remark = "主角" + Player.Self.playType;
        Logment.self.setPageGoto(p);
        // Rage fires only when the meter is full; otherwise the else branch spawns the nuqi
        // feedback object from the UI pool.
        if (Player.Self.curViolent >= Player.Self.playViolent)
        {
			
			if (FightUI.fighUI)
			{
				FightUI.fighUI.canpause = true;
			}
			 Data.GameRun = true;
            // Persists a "violent" flag on first use, so the rage tip stays hidden in later
            // sessions.
            if (Data.ViolentPre == 0)
            {
                PlayerPrefs.SetInt("violent", 1);
                Data.ViolentPre = 1;
                FightUI.fighUI.violentTip.SetActive(false);
            }
            showSkillUI();
		    FightUI.fighUI.SetFalse(FightUI.UINum.ViolenceUI);
		    Player.Self.skillsound[4].SetActive(true);
        }else{Data.Self.UiPool.Spawn(FightUI.fighUI.nuqi,FightUI.fighUI.nuqi.transform.position,Quaternion.identity);}
    }

    public void showSkillUI()
    {
        if (Player.Self.IsViolent == false)
        {
            // Nothing happens, not even SetViolent, when the player is already violent or in any
            // state other than Idle, Move or Attack.
            if (Player.Self._StateEnum == Player.StateEnum.Idle || Player.Self._StateEnum == Player.StateEnum.Move || Player.Self._StateEnum == Player.StateEnum.Attack)
            {
                skillUIeffect[PlayerManager.playmanager.curPlayer].SetActive(true);
                Player.Self.pause = true;
                Enemy.pause = true;
                // Player and enemies stay frozen until waitTime ends 1.5 seconds later.
                StartCoroutine(waitTime(1.5f));
            }
        }
    }

    IEnumerator waitTime(float s)
    {
        yield return new WaitForSeconds(s);
        Player.Self.pause = false;
        Enemy.pause = false;
        // The effect is looked up again by the current player index, and SetViolent runs only
        // after the freeze lifts.
        skillUIeffect[PlayerManager.playmanager.curPlayer].SetActive(false);
        Player.Self.SetViolent();
    }
	public void changeWeapon()
	{		Player.Self.SetChangeWeapon();}
	
    

    public void ButtExit()
    {
    }

    public void BossNum(int bossNum)
    {
        // Save-guard levels keep their icons unchanged.
        if (NpcWave.npcWave.leveType == LevelType.SaveGuarder)
        {
            return;
        }
        // Switches the first bossNum icons from the index-0 sprite of their set to the index-1
        // sprite, and leaves any other sprite alone; bossNum must not exceed BossPanel.Length.
        for (int i = 0; i < bossNum; i++)
        {
            if (BossPanel[i].GetComponent<Image>().sprite == BossImg[0])
            {
                BossPanel[i].GetComponent<Image>().sprite = BossImg[1];
                continue;
            }
            if (BossPanel[i].GetComponent<Image>().sprite == EliteImg[0])
            {
                BossPanel[i].GetComponent<Image>().sprite = EliteImg[1];
                continue;
            }
            if (BossPanel[i].GetComponent<Image>().sprite == NormalImg[0])
            {
                BossPanel[i].GetComponent<Image>().sprite = NormalImg[1];
            }
        }
    }

    public void BossHead(int BossAmount)
    {
        // Resets every icon to hidden and to the normal sprite, so Boss and Elite marks must be
        // applied after this call.
        for (int i = 0; i < BossPanel.Length; i++)
        {        
            BossPanel[i].SetActive(false);
            BossPanel[i].GetComponent<Image>().sprite = NormalImg[0];
        }
        for (int i = 0; i < BossAmount; i++)
        {         
            BossPanel[i].gameObject.SetActive(true);
        }
    }

    public void Boss(int id)
    {
        // The id is 1-based: Boss(1) marks BossPanel[0].
        BossPanel[id-1].GetComponent<Image>().sprite = BossImg[0];
    }

    public void Elite(int id)
    {
        BossPanel[id-1].GetComponent<Image>().sprite = EliteImg[0];
    }
    public void UIbloodshow(float f)
    {
        enemyblood.gameObject.SetActive(true);       
        enemyblood.value = f;
        // A value of zero or below hides the bar again in the same call.
        if (f <= 0)
        {
            enemyblood.gameObject.SetActive(false);
        }
    }
    public void showCombo()
    {
        ComboUI.gameObject.SetActive(true);
        // Shows the current combo count in red without leading zeros, using GamePanel's digit
        // images.
        SetImageNumber(Data.Self.CurComboNum, GamePanel.self.ComboNumImage, NumSpriteEnum.Red, false, false);

        combo.Play(0);
    }
    /// <summary>
    /// 退出场景
    /// </summary>
    public void leavescene()
    {
        leaveBt.SetActive(false);
        Self.Fightui.SetActive(false);
        PlayerPrefs.SetInt("isFirst",1);
        Self.animatests[4].SetActive(true);
        // The clip is swapped to the UI music but not started here.
        AudioManager.self.Bgm.Stop();
        AudioManager.self.Bgm.clip = AudioManager.self.UIBGM;
        GuideUI.SetActive(false);
        for (int i = 0; i < animatests.Length; i++)
        {
            animatests[i].SetActive(false);
        }
        // Deactivates every spawned object of each pool target without removing it from its
        // SpawnObjs list.
        for (int j = 0; j < Self.pool._Targets.Length; j++)
        {
            for (int k = 0; k < Self.pool._Targets[j].SpawnObjs.Count; k++)
            {
                Self.pool._Targets[j].SpawnObjs[k].SetActive(false);
            }
        }
        DialogueUI.SetActive(false);
        TeachPanel.SetActive(false);
        // Hides the guide point for the current guide step and shows the final one.
        NpcWave.npcWave.guiderPoints[Data.guideCount].SetActive(false);
        NpcWave.npcWave.guiderPoints[NpcWave.npcWave.guiderPoints.Length - 1].SetActive(true);
    }

    public void showIntenet()
    {
        onIntenetGift.SetActive(true);
    }

    public void clickGift()
    {
        PaymentSDK.getInstance.setMobileNet();
        // GetInt returns 0 when the key is missing, so the first reward yields 100 gold.
        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 100);
        // The operator re-init runs 3 seconds later on this component, so it still happens after
        // the gift panel is hidden.
        StartCoroutine(init());
        onIntenetGift.SetActive(false);
    }
    /// <summary>
    /// 退出领取游戏点
    /// </summary>
    public void exitgift()
    {
        PaymentSDK.getInstance.InitOperator();
        onIntenetGift.SetActive(false);
    }

    IEnumerator init()
    {
        yield return new WaitForSeconds(3);
        PaymentSDK.getInstance.InitOperator();
    }

    void Update()
    {
        // Escape is ignored while a payment is in progress or the loading, teaching or AtmPowerUi
        // panels are showing.
        if (!Payment.self.isPaying && !Self.LoadingUI.activeSelf && !Self.Teach.activeSelf &&!AtmPowerUi.activeSelf)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (action.Count > 0)
                {
                    action[action.Count - 1]();
                }
                else if (mainUI.activeSelf)
                {
                    TopInterface.self.ButtReturn();
                }
                else if (Fightui.activeSelf)
                {
                    FightUI.fighUI.PauseGame();
                }
                else if (CoverUi.activeSelf)
                {
                    Payment.self.ExitGame();
                }
            }
        }
        // GetKey holds true every frame the key is down, so PauseGame is called repeatedly while
        // Home stays pressed.
        if (Input.GetKey(KeyCode.Home) && Fightui.activeSelf)
        {
            FightUI.fighUI.PauseGame();
        }
    }
    public GameObject AtmPowerUi;

    public GameObject Fuhuoshi;
}
