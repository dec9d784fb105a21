/*
 * Character level-up panel. OnEnable loads the current character, its saved level and experience,
 * and its book counts, then shows its model and stats. ButtLevelUp spends one small book (10000
 * exp) or one big book (50000 exp) and converts the experience into levels up to 50. It then plays
 * one bar fill and effect per level gained, with Screen blocking Exit until the animation ends.
 * MaxLevel buys level 50 outright with diamonds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class LvUpInterface : MonoBehaviour
{
    public Image NameImg;
    public Sprite[] nameSprite;
    public int MaxLv;
    public Slider Exp;
    public Animator dijia;
    public Animator sailuo;
    public Animator tailuo;
    public GameObject[] Figure;
    public Text Lv;
    public Text hp0;
    public Text hp1;
    public Text mp0;
    public Text mp1;
    public Text attack0;
    public Text attack1;
    public Text hit0;
    public Text hit1;
    public Text dodge0;
    public Text dodge1;
    public Text crit0;
    public Text crit1;
    /// <summary>
    /// The current character's live data from FigureInterface; atm0 holds its base data with the
    /// per-level increments and experience costs.
    /// </summary>
    public ATMData atm = new ATMData();
    private ATMData atm0 = new ATMData();
    int SmallBook;
    int BigBook;
    public Text SmallNum;
    public Text BigNum;
    int AtmLevel;
    int EXP;
    float expValue;
    /// <summary>
    /// Levels gained in the current animation that atm does not yet include; it resets to 0 when
    /// the animation completes.
    /// </summary>
    int AddLevel;
    public float[] attr1, attr2, attr3;
    public GameObject[] weaponsModles;
    public static LvUpInterface self;
    void OnEnable()
    {
        self = this;
        // Clears level-up effects left under L0 from an earlier animation.
        if (L0.childCount!=0)
        {
            for (int i = 0; i < L0.childCount; i++)
            {
                Destroy(L0.GetChild(i).gameObject);
            }
        }
        if (PlayerPrefs.GetInt("PlayTimes") == 2)
        {
            Teach.num = 7;
            UIManager.Self.Teach.SetActive(true);
        }
        SmallBook = PlayerPrefs.GetInt("SmallBook");
        BigBook = PlayerPrefs.GetInt("BigBook");
        AddLevel = 0;
        atm = FigureInterface.CurrAtm;
        // Character ids are 1-based, while Loading.atm is 0-based.
        atm0 = Loading.atm[atm.id - 1];
        AtmLevel = Loading.ReadLevel(atm0.name);
        EXP = Loading.ReadEXP(atm.name);

        Lv.text = AtmLevel.ToString();
        for (int i = 0; i < Figure.Length; i++)
        {
            if (atm.id - 1 == i)
            {
                Figure[i].SetActive(true);
            }
            else
            {
                Figure[i].SetActive(false);
            }
        }
        for (int i = 0; i < weaponsModles.Length; i++)
        {
            weaponsModles[i].SetActive(false);
        }
        // Six weapon models per character: (id − 1) × 6 plus the equipped id selects the one to
        // show.
        weaponsModles[(atm0.id - 1) * 6 + PlayerPrefs.GetInt(atm0.name + "EquippedID")].SetActive(true);
        NameImg.sprite = nameSprite[atm0.id - 1];
        UpdateAttribute(AddLevel);
        // The three character animators are frozen while the panel is open, and OnDisable restores
        // speed 1.
        dijia.speed = 0;
        sailuo.speed = 0;
        tailuo.speed = 0;
        // At the level cap the bar is shown full.
        if (AtmLevel==50)
        {
            Exp.DOValue(1,1);
        }
    }
    private void UpdateAttribute(int addLevel)
    {
        SmallNum.text = SmallBook.ToString();
        BigNum.text = BigBook.ToString();
        // Shows current stats plus addLevel levels not yet in them (SetBigPower refreshes atm after
        // each level-up and AddLevel restarts). The second column previews one more level.
        hp0.text = (atm.hp + atm0.addhp * addLevel).ToString();
        mp0.text = (atm.mp + atm0.addmp * addLevel).ToString();
        attack0.text = (atm.attack + atm0.addattack * addLevel).ToString();
        hit0.text = (atm.hit + atm0.addhit * addLevel).ToString();
        dodge0.text = (atm.dodge + atm0.adddodge * addLevel).ToString();
        crit0.text = (atm.crit + atm0.crit * addLevel).ToString();
        if (AtmLevel < MaxLv)
        {
            hp1.text = (atm.hp + atm0.addhp * (addLevel+1)).ToString();
            mp1.text = (atm.mp + atm0.addmp * (addLevel+1)).ToString();
            attack1.text = (atm.attack + atm0.addattack * (addLevel+1)).ToString();
            hit1.text = (atm.hit + atm0.addhit * (addLevel+1)).ToString();
            dodge1.text = (atm.dodge + atm0.adddodge * (addLevel+1)).ToString();
            crit1.text = (atm.crit + atm0.crit * (addLevel + 1)).ToString();
            // Books needed to reach the next level. For example, exp 20000, addexp 5000, level 3
            // and EXP 4000 leave 26000 needed, which gives 26000 / 10000 + 1 = 3 small books and
            // 26000 / 50000 + 1 = 1 big book.
            needSb = (atm0.addexp * (AtmLevel - 1) + atm0.exp - EXP) / 10000 + 1;
            needBB = (atm0.addexp * (AtmLevel - 1) + atm0.exp - EXP) / 50000 + 1;
            max1.SetActive(false);
            max2.SetActive(false);
            max3.SetActive(false);
        }
        else
        {
            hp1.text = "满级";
            mp1.text = "满级";
            attack1.text = "满级";
            hit1.text ="满级";
            dodge1.text = "满级";
            crit1.text = "满级";
            Exp.value = 0;
            needSb = needBB=0;
            max1.SetActive(true);
            max2.SetActive(true);
            max3.SetActive(true);
        }
        NeedSBNum.text = 1.ToString();
        NeedBBNum.text = 1.ToString();
    }
    public void ButtLevelUp(int flag)
    {
        // At level 50 no book is spent; only the tutorial flag advances.
        if (AtmLevel<50)
        {
            // Screen blocks input and Exit until the level-up finishes.
            Screen.SetActive(true);
            if (flag == 0)
            {
                if (SmallBook>0)
                {
                    EXP += 10000;
                    SmallBook--;
                    PlayerPrefs.SetInt("SmallBook", SmallBook);
                    if (PlayerPrefs.GetInt("PlayTimes") == 2)
                    {
                        PlayerPrefs.SetInt("PlayTimes", 3);
                    }
                }
                else
                {
                    // No small book: the shortage panel opens and EXP is unchanged.
                    SCailiaobuzu.SetActive(true);
                }
            }
            else
            {
                if (BigBook>0)
                {
                    EXP += 50000;
                    BigBook--;
                    PlayerPrefs.SetInt("BigBook", BigBook);
                }
                else
                {
                    BCailiaobuzu.SetActive(true);
                    Debug.Log("买经验书");
                }
            }
                
            int addTimes = 0;
            // Level L costs atm0.exp + (L − 1) × addexp. For example, exp 20000, addexp 5000,
            // level 1 and EXP 65000 reach level 3: 65000 − 20000 − 25000 leaves 20000, short of
            // the 30000 needed for level 4.
            while (EXP>= atm0.exp + (AtmLevel-1) * atm0.addexp)
            {
                EXP -= atm0.exp + (AtmLevel -1) * atm0.addexp;
                AtmLevel++;
                AddLevel++;
                addTimes += 1;
                // The loop stops at the cap of 50.
                if (AtmLevel>=50)
                {
                    break;
                }
            }
            // Level and leftover experience are saved before the animation, so closing early
            // cannot lose them.
            Loading.SaveEXP(atm.name,EXP);
            Loading.SaveLevel(atm.name, AtmLevel);
            if (addTimes > 0)
            {
                int timesLeft = 1;
                // One bar fill per level gained. Each fill shows the next intermediate level; with
                // addTimes 2 and a final level of 3, the fills show 2 and then 3.
                Exp.DOValue(1, 0.3f).SetLoops(addTimes, LoopType.Restart).OnStepComplete(delegate {
                    Exp.value = 0;
                    Lv.text = (AtmLevel - addTimes + timesLeft).ToString();
                    int level = AddLevel - addTimes + timesLeft++;
                    UpdateAttribute(level);

                    Transform le = Instantiate(LVUPEffect, LVUPEffect.position, Quaternion.identity) as Transform;
                    le.SetParent(L0);
                    le.localPosition = Vector3.zero;
                    le.localScale = Vector3.one;
                    le.gameObject.SetActive(true);

                    // Pauses the bar until the effect's one-second fade ends, then resumes and
                    // removes the effect.
                    Exp.DOPause();
                    //此处需求需暂停 待特效播放完后再恢复执行
                    le.FindChild("Image").GetComponent<Image>().DOFade(0, 1).OnComplete(delegate {
                        Exp.DOPlay();
                        Destroy(le.gameObject);
                        });
                }).OnComplete(delegate {
                    // The bar settles at the leftover fraction of the next level's cost, e.g.
                    // 20000 / 30000.
                    Exp.DOValue((float)EXP / (atm0.exp + (AtmLevel - 1) * atm0.addexp), 0.5f);
                    Screen.SetActive(false);
                    MainUI.self.SetBigPower();
                    AddLevel = 0;
                });
            }
            else
            {
                UpdateAttribute(AddLevel);
                Exp.DOValue((float)EXP / (atm0.exp + (AtmLevel - 1) * atm0.addexp), 0.5f);
                Screen.SetActive(false);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("PlayTimes") == 2)
            {
                PlayerPrefs.SetInt("PlayTimes", 3);
            }
        }
    }
    public void BtnCailiaobuzu()
    {
        // Leaves the shortage prompt for the main screen, opening the endless panel once PassPoint
        // is 7 or more, and its not-open notice otherwise.
        BCailiaobuzu.SetActive(false);
        SCailiaobuzu.SetActive(false);
        gameObject.SetActive(false);
        MainUI.self.FigureFace.SetActive(false);
        MainUI.self.NormalFace.SetActive(true);
        if (PlayerPrefs.GetInt("PassPoint") >= 7)
        {
            MainUI.self.EndlessFace.SetActive(true);

        }
        else
        {
            MainUI.self.NotOpenEndless.SetActive(true);
        }
    }
    public void BtnExitCailiaobuzu()
    {
        BCailiaobuzu.SetActive(false);
        SCailiaobuzu.SetActive(false);
    }
    int needSb;
    int needBB;
    public Text NeedSBNum;
    public Text NeedBBNum;
    public GameObject max1;
    public GameObject max2;
    public GameObject max3;
    public GameObject SCailiaobuzu;
    public GameObject BCailiaobuzu;
    public GameObject Screen;
    public void UpdateBook()
    {
        SmallNum.text = PlayerPrefs.GetInt("SmallBook").ToString();
        BigNum.text = PlayerPrefs.GetInt("BigBook").ToString();
    }
    void OnDisable()
    {
        dijia.speed = 1;
        sailuo.speed = 1;
        tailuo.speed = 1;
    }
    public void MaxLevel()
    {
        PageLog Pagelog = new PageLog();
        Pagelog.type = (int)PageType.小页面跳转大页面;
        Pagelog.OriPage = "人物升级界面";
        Pagelog.GoalPage = "一键满级";
        Pagelog.remark = atm0.name;
        Logment.self.setPageGoto(Pagelog);
        // When Loading.isGenerl is set, the pay popup opens instead of the diamond purchase.
        if (!Loading.isGenerl)
        {
            Debug.Log("角色满级");
            // The purchase costs 500 diamonds; on success the level is saved as 50 with 0
            // experience, and the power and stats are recalculated.
            if (TopInterface.self.UseDiamond(500, 61, -9999, 6, "1_61_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999"))
            {
                Loading.SaveLevel(atm.name, 50);
                Loading.SaveEXP(atm.name, 0);
                FigureInterface.self.Calcuiate(null);
                MainUI.self.SetBigPower();
                if (MainUI.self.LevelUpFace.activeSelf)
                {
                    Debug.Log(MainUI.self.LevelUpFace.activeSelf);
                    // Turning LevelUpFace off and on runs its OnDisable and OnEnable again, so it
                    // reloads the new level.
                    MainUI.self.LevelUpFace.SetActive(false);
                    MainUI.self.LevelUpFace.SetActive(true);

                    Transform le = Instantiate(LVUPEffect, LVUPEffect.position, Quaternion.identity) as Transform;
                    le.SetParent(L0);
                    le.localPosition = Vector3.zero;
                    le.localScale = Vector3.one;
                    le.gameObject.SetActive(true);
                    le.FindChild("Image").GetComponent<Image>().DOFade(0, 1).OnComplete(delegate {
                        Destroy(le.gameObject);
                    });
                }
            }
        }
        else
        {
            PopWindow.PayPoint = 9;
            UIManager.Self.PopWindow.SetActive(true);
        }
    }
    public void Exit()
    {
        // Exit is refused while a level-up animation is running.
        if (Screen.activeSelf)
        {
            return;
        }
        gameObject.SetActive(false);
        FigureInterface.isUpdate = true;
        // The level guide step is shown only once, tracked by lvGuide.
        if (PlayerPrefs.GetInt("PlayTimes")==3 && PlayerPrefs.GetInt("lvGuide")==0)
        {
            Teach.num = 8;
            UIManager.Self.Teach.SetActive(true);
            PlayerPrefs.SetInt("lvGuide",1);
        }
        // The red dot stays on while any small or big book is left.
        if (PlayerPrefs.GetInt("SmallBook")>0 || PlayerPrefs.GetInt("BigBook")>0)
        {
            FigureInterface.self.LVRedP.SetActive(true);
        }
        else
        {
            FigureInterface.self.LVRedP.SetActive(false);
        }
    }
    public Transform LVUPEffect;
    /// <summary>
    /// Parent for spawned level-up effects; OnEnable clears it.
    /// </summary>
    public Transform L0;
}
