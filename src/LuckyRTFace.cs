/*
 * Runs an eight-slot prize wheel. Each slot holds an entry from the item table, and a spin picks a
 * slot by weighted random, steps an arrow and a highlight around the wheel with a slowing tween,
 * then shows and grants the prize. A free spin starts a 599-second cooldown. OnDisable saves that
 * cooldown to PlayerPrefs with a timestamp, and OnEnable recomputes it. Paid spins cost
 * needDiamond. When the cooldown reaches zero and no spin is running, Update rerolls the slots and
 * resets the price to 30. A spin runs PlayOnce, Roraty, the recursive Select, then SetGet and
 * DestroyGet on timers; isPause stays false for that whole chain, which blocks new spins and Exit.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class LuckyRTFace : MonoBehaviour
{
    /// <summary>
    /// Slot images indexed by wheel position 0–7. The won slot is cloned as the prize display, and
    /// prob() sets each background from BGs.
    /// </summary>
    public Image[] RTs;
    public GameObject Get;
    public Image GetItem;
    public Text GetNum;
    public Transform Get_get;
    public Image[] itemSprite;
    public Image[] itemName;
    public Items[] item;//道具
    /// <summary>
    /// The eight wheel slots, filled from item by SelectItems or OnEnable. prob() writes their
    /// cumulative min/max ranges here, and PlayOnce draws against those ranges.
    /// </summary>
    public Items[] beitem;//选中的道具
    public Sprite beSelect;
    public Sprite unSelect;
    public Sprite[] BGs;
    /// <summary>
    /// Starts true, so the first Update with no cooldown rerolls the slots. Update sets it again
    /// while counting, and SetTimeShow clears it, so the reroll happens once per expiry.
    /// </summary>
    bool isShow=true;
    bool isfree;
    public GameObject FreePlay;
    public GameObject DiamPlay;
    public GameObject VIPFree;
    public GameObject VipPlay;
    public Text timeShow;
    /// <summary>
    /// Seconds left on the free-spin cooldown; zero or less means a free spin is available.
    /// </summary>
    private float CurrSec;
    public GameObject image;
    private TimeSpan time;
    public GameObject[] BGEffect;
    public GameObject CostFree;
    public GameObject CostDiamond;
    /// <summary>
    /// Price of a paid spin. Select adds 10 after each spin made while the free cost is hidden,
    /// capped at 100, and SetTimeShow resets it to 30.
    /// </summary>
    private int needDiamond = 30;
    /// <summary>
    /// Negative for a free spin, positive for a paid one; the magnitude (1 or 3) multiplies the
    /// reward and decides whether ThreeTimes is shown.
    /// </summary>
    int Mulit;//是否是三连抽
    public Transform Arrow;
    /// <summary>
    /// Duration of the next arrow tween; Select lengthens it after every step, which slows the
    /// wheel.
    /// </summary>
    float timeInvertal = 0.01f;
    /// <summary>
    /// Slot the next Select tween turns to; after a spin it rests one past the won slot.
    /// </summary>
    int currPos = 0;
    /// <summary>
    /// Number of Select steps beyond the first for the current spin; i counts them.
    /// </summary>
    int step = 0;
    int i;
    bool isPause = true;//当前是否操作
    public Transform SideSprite;
    /// <summary>
    /// Indices into item for the eight slots, saved under "beSelectItems" plus the slot index.
    /// </summary>
    int[] beSelectItems = new int[8];
    /// <summary>
    /// SelectItems draws in [0, MaxValue) against the min/max ranges of item.
    /// </summary>
    public int MaxValue = 100;//最大概率值
    public GameObject ThreeTimes;
    /// <summary>
    /// Clone of the won slot under Get_get, destroyed in DestroyGet.
    /// </summary>
    Transform rt;
    void OnEnable()
    {
        if (PlayerPrefs.GetInt("PlayTimes") == 1)
        {
            Teach.num = 4;
            UIManager.Self.Teach.SetActive(true);
        }
        // A missing or unparsable saved span becomes a zero span.
        if (TimeSpan.TryParse(PlayerPrefs.GetString("timeShow"), out time))
        {
        }
        else
        {
            time = new TimeSpan();
        }

        // Only minutes and seconds are counted, which covers the 599-second cooldown.
        CurrSec = time.Minutes * 60 + time.Seconds;

        if (PlayerPrefs.GetString("yyMMddHH")==string.Empty)
        {
            CurrSec = 0;
        }
        else if (DateTime.Now-DateTime.Parse(PlayerPrefs.GetString("yyMMddHH"))>=time)
        {
            CurrSec = 0;
        }
        else
        {
            // Remaining = saved time + span − now. Saved slots and price are restored only in this
            // branch; otherwise Update rerolls them.
            CurrSec = (DateTime.Parse(PlayerPrefs.GetString("yyMMddHH"))+time - DateTime.Now).Minutes * 60 + (DateTime.Parse(PlayerPrefs.GetString("yyMMddHH")) + time - DateTime.Now).Seconds;
            needDiamond=PlayerPrefs.GetInt("LRneedDiamond");
            for (int i = 0; i < 8; i++)  //恢复道具;
            {
                beSelectItems[i] = PlayerPrefs.GetInt("beSelectItems" + i);
                beitem[i].name = item[beSelectItems[i]].name;
                beitem[i].CName = item[beSelectItems[i]].CName;
                beitem[i].probability = item[beSelectItems[i]].probability;
                beitem[i].num = item[beSelectItems[i]].num;
                beitem[i].sprite = item[beSelectItems[i]].sprite;
                beitem[i].BGID = item[beSelectItems[i]].BGID;
                beitem[i].NameSprite = item[beSelectItems[i]].NameSprite;
                itemSprite[i].sprite = beitem[i].sprite;
                if (beitem[i].BGID > 0)
                {
                    BGEffect[i].SetActive(true);
                }
                else
                {
                    BGEffect[i].SetActive(false);
                }
            }
            // Rebuilds the slot ranges and labels from the restored items.
            prob();
        }
    }
    private void OnDisable()
    {
        // Saves the moment and the remaining seconds so OnEnable can subtract the time spent
        // closed.
        PlayerPrefs.SetString("yyMMddHH", DateTime.Now.ToString());
        PlayerPrefs.SetString("timeShow", new TimeSpan(0,(int)CurrSec/60,(int)CurrSec%60).ToString());
    }
    void Update()
    {
        // While counting down, only the paid buttons show, and the label reads minutes'seconds".
        if (CurrSec>0)
        {
            CurrSec-=Time.deltaTime;
            timeShow.text = (int)CurrSec / 60 + "'" + (int)CurrSec % 60 + "\"";
            FreePlay.SetActive(false);
            DiamPlay.SetActive(true);
            VIPFree.SetActive(false);
            VipPlay.SetActive(true);
            CostDiamond.GetComponent<Text>().text = needDiamond.ToString();
            isShow = true;
        }
        else if (isShow && isPause)
        {
            SetTimeShow();
        }
    }
    private void SetTimeShow()
    {
        // Rerolls the eight slots and switches the buttons back to free play.
        SelectItems();
        timeShow.text = 0 + "'" + 0 + "\"";
        FreePlay.SetActive(true);
        DiamPlay.SetActive(false);
        VIPFree.SetActive(true);
        VipPlay.SetActive(false);
        CostFree.SetActive(true);
        CostDiamond.SetActive(false);
        isShow = false;
        needDiamond = 30;
        CostDiamond.GetComponent<Text>().text = needDiamond.ToString();
    }
    public void PlayOnce(int mulit)
    {
        if (isPause)
        {
            Mulit = mulit;
            // Free spins start the 599-second (9'59") cooldown and save it at once, so closing the
            // panel cannot skip it.
            if (mulit == -1 || mulit == -3)//免费
            {
                CurrSec = 599;
                PlayerPrefs.SetString("yyMMddHH", DateTime.Now.ToString());
                PlayerPrefs.SetString("timeShow", new TimeSpan(0, (int)CurrSec / 60, (int)CurrSec % 60).ToString());
            }
            else if (mulit ==1||mulit==3)
            {
                if (mulit==1)
                {
                    // Both 1 and 3 charge needDiamond; if UseDiamond returns false the spin is
                    // cancelled before anything changes.
                    if (TopInterface.self.UseDiamond(needDiamond, 54, -9999, 10, "1_54_1_0_" + FigureInterface.AtmLevel.ToString() + "_-9999"))
                    {
                    }
                    else
                    {
                        return;
                    }
                }
                else if (TopInterface.self.UseDiamond(needDiamond, 55, -9999, 10, "1_55_1_0_" + FigureInterface.AtmLevel.ToString() + "_-9999"))
                {
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }
            // beitem[7].max is the sum of all slot probabilities after prob(), so the draw lands
            // in exactly one slot's range.
            int random = UnityEngine.Random.Range(0, beitem[7].max);
            int posMove = GetValue(random,beitem);
            // On the very first spin, the result is forced to slot 7, which SelectItems set to
            // item[1].
            if (PlayerPrefs.GetInt("LuckyRT", 0) == 0)
            {
                posMove = 7;
                PlayerPrefs.SetInt("LuckyRT", 1);
            }
            rt = Instantiate(RTs[posMove].transform) as Transform;
            rt.SetParent(Get_get);
            rt.localScale = Vector3.one;
            rt.localPosition = Vector3.zero;
            rt.FindChild("Num").GetComponent<Text>().text = (beitem[posMove].num * Mathf.Abs(mulit)) + string.Empty;
            rt.FindChild("img").GetComponent<Canvas>().sortingOrder = 6;
            rt.FindChild("name").GetComponent<Canvas>().sortingOrder = 6;
            rt.FindChild("XingYunZhuanPan").gameObject.SetActive(false);
            int num = PlayerPrefs.GetInt(beitem[posMove].name);
            // The reward is added to the PlayerPrefs count keyed by the item's name, multiplied by
            // 1 or 3.
            PlayerPrefs.SetInt(beitem[posMove].name,(beitem[posMove].num*Mathf.Abs(mulit)+num));
            // Four full turns plus the distance to the target. For example, currPos 2 and posMove
            // 5 give 3 + 32 = 35; Select highlights slots 2 through 37, and 37 % 8 = 5.
            step = ((posMove - currPos+8)%8) + 32;
            // Roraty only starts while isPause is true, so it must run before isPause is cleared.
            Roraty();
            isPause = false;
            image.SetActive(true);
        }
    }
    /// <summary>
    /// Refreshes whichever currency and material panels are open after a reward is granted.
    /// </summary>
    void UpdateGet()
    {
        if (HollowsInterface.self!=null)
        {
            HollowsInterface.self.UpdateStone();

        }
        if (TopInterface.self != null)
        {
            TopInterface.self.UpdateDiamond();
            TopInterface.self.UpdateGold();
        }
        if (LvUpInterface.self!=null)
        {
            LvUpInterface.self.UpdateBook();
        }
        if (WeaponLvUpFace.self!=null)
        {
            WeaponLvUpFace.self.UpdateWStone();
        }
    }
    /// <summary>
    /// Returns the index of the last entry whose [min, max) range holds num, or 0 if none does.
    /// </summary>
    private int GetValue(int num,Items[] items)
    {
        int value=0;
        for (int i = 0; i < items.Length; i++)
        {
            if (num>=items[i].min&&num<items[i].max)
            {
                value = i;
            }
        }
        return value;
    }
    public void Roraty()
    {
        // Resets the tween speed and the step counter before the first Select.
        timeInvertal = 0.01f;
        if (isPause)
        {
            i = 0;
            Select();
        }
    }
    private void Select()
    {
        // Each step turns the arrow by 45 degrees per slot; the callback then moves the highlight
        // and either chains the next step or ends the spin.
        Arrow.DORotate(new Vector3(0, 0, -currPos * 360 / 8), timeInvertal).SetEase(Ease.Linear).OnComplete(
        delegate
        {
            SideSprite.SetParent(RTs[currPos].transform);
            SideSprite.localScale = Vector3.one;
            SideSprite.localPosition = Vector3.zero;
            currPos++;
            currPos %= 8;
            // The last five steps add 0.2 s each, so the wheel visibly brakes before stopping.
            if (i > (step-5))
            {
                timeInvertal += 0.2f;
            }
            else
            {
                timeInvertal += 0.005f; 
            }
            // The stop happens after step + 1 callbacks, with the highlight on the drawn slot.
            if (i>=step)
            {
                // The price rises only when the free cost was not showing, so the first spin after
                // a reset does not raise it.
                if (!CostFree.activeSelf)
                {
                    needDiamond += 10;
                }
                if (needDiamond>100)
                {
                    needDiamond = 100;
                }
                PlayerPrefs.SetInt("LRneedDiamond",needDiamond);
                CostFree.SetActive(false);
                CostDiamond.SetActive(true);
                CostDiamond.GetComponent<Text>().text = needDiamond.ToString();
                Arrow.DOKill(false);
                // The prize panel appears after 0.5 s; currency panels and red dots update now.
                Invoke("SetGet",0.5f);
                UpdateGet();
                FigureInterface.self.ShowWRedP();
                // The level-up red dot follows whether any small or big book is owned.
                if (PlayerPrefs.GetInt("SmallBook")>0||PlayerPrefs.GetInt("BigBook")>0)
                {
                    FigureInterface.self.LVRedP.SetActive(true);
                }
                else
                {
                    FigureInterface.self.LVRedP.SetActive(false);
                }
            }
            else
            {
                i++;
                Select();
            }
        });
    }
    /// <summary>
    /// Shows the prize for 2 seconds, with the triple marker for 3× spins.
    /// </summary>
    void SetGet()
    {
        Get.SetActive(true);
        if (Mathf.Abs(Mulit)==3)
        {
            ThreeTimes.SetActive(true);
        }
        else
        {
            ThreeTimes.SetActive(false);
        }
        Invoke("DestroyGet", 2);
    }
    void DestroyGet()
    {
        Get.SetActive(false);
        Destroy(rt.gameObject);
        // Tutorial step: below level 50 it moves on to step 5; otherwise that part of the guide is
        // skipped.
        if (PlayerPrefs.GetInt("PlayTimes") == 1)
        {
            if (FigureInterface.AtmLevel < 50)
            {
                Teach.num = 5;
                PlayerPrefs.SetInt("PlayTimes", 2);
                UIManager.Self.Teach.SetActive(true);
            }
           else
            {
                PlayerPrefs.SetInt("PlayTimes", 3);
            }
        }
        // Only here does the spin lock release, allowing new spins and Exit.
        isPause = true;
        image.SetActive(false);
    }
    public void Exit()
    {
        // Closing is refused while a spin is in progress.
        if (!isPause)
        {
            return;
        }
        gameObject.SetActive(false);
        if (PlayerPrefs.GetInt("PlayTimes") == 2)
        {
            Teach.num = 6;
            UIManager.Self.Teach.SetActive(true);
        }
    }
    public void ButtVipPlay(int a)
    {
        PageLog Pagelog = new PageLog();
        Pagelog.type = 2;
        Pagelog.OriPage = "转盘夺宝界面";
        VIPInterface.oripage = "转盘夺宝界面";
        Pagelog.GoalPage = "Vip夺宝";
        Pagelog.remark = string.Empty;
        Logment.self.setPageGoto(Pagelog);
        if (isPause)
        {
            // VIP spins run only when the saved flag is the string "true"; otherwise the VIP panel
            // opens.
            if (PlayerPrefs.GetString("isVip")=="true")
            {
                PlayOnce(a);
            }
            else
            {
                UIManager.Self.VIPFace.SetActive(true);
            }
        }
    }
    public void ButtDiamPlay()
    {
        PageLog Pagelog = new PageLog();
        Pagelog.type = 2;
        Pagelog.OriPage = "转盘夺宝界面";
        Pagelog.GoalPage = "普通夺宝";
        Pagelog.remark = string.Empty;
        Logment.self.setPageGoto(Pagelog);
        // The button always makes a single paid spin.
        PlayOnce(1);
    }
    public void SelectItems()
    {
        for (int i = 0; i < 8; i++)
        {
            // Draws each slot from the full item table; a repeat of an earlier slot's index
            // redraws and restarts the check (j = -1 becomes 0), so all eight slots hold different
            // items. item therefore needs at least eight entries with nonzero ranges.
            int random = UnityEngine.Random.Range(0, MaxValue);
            for (int j = 0; j < i; j++)
            {
                if (GetValue(random, item) == beSelectItems[j])
                {
                    random = UnityEngine.Random.Range(0, MaxValue);
                    j = -1;
                }
            }
            beSelectItems[i] = GetValue(random, item);
            PlayerPrefs.SetInt("beSelectItems"+i, beSelectItems[i]);
            beitem[i].name = item[beSelectItems[i]].name;
            beitem[i].CName = item[beSelectItems[i]].CName;
            beitem[i].probability = item[beSelectItems[i]].probability;
            beitem[i].num = item[beSelectItems[i]].num;
            beitem[i].sprite = item[beSelectItems[i]].sprite;
            beitem[i].BGID = item[beSelectItems[i]].BGID;
            beitem[i].NameSprite = item[beSelectItems[i]].NameSprite;
            itemSprite[i].sprite = beitem[i].sprite;
            if (beitem[i].BGID > 0)
            {
                BGEffect[i].SetActive(true);
            }
            else
            {
                BGEffect[i].SetActive(false);
            }
        }
        // Before the first spin, slot 7 is forced to item[1] with its effect on, which PlayOnce's
        // forced first result relies on.
        if (PlayerPrefs.GetInt("LuckyRT")== 0)
        {
            beSelectItems[7] = 1;
            PlayerPrefs.SetInt("beSelectItems7", 1);
            beitem[7].name = item[1].name;
            beitem[7].CName = item[1].CName;
            beitem[7].probability = item[1].probability;
            beitem[7].num = item[1].num;
            beitem[7].sprite = item[1].sprite;
            beitem[7].BGID = item[1].BGID;
            beitem[7].NameSprite = item[1].NameSprite;
            itemSprite[7].sprite = beitem[7].sprite;
            BGEffect[7].SetActive(true);
        }
        prob();
    }
    /// <summary>
    /// Lays the slots end to end. For example, probabilities 10, 20 and 0 give [0,10), [10,30) and
    /// [30,30); a zero-probability slot has an empty range that GetValue can never return.
    /// </summary>
    private void prob()
    {
        beitem[0].min = 0;
        beitem[0].max = beitem[0].probability;
        Num[0].text = string.Empty+ beitem[0].num;
        for (int i = 1; i < 8; i++)
        {
            beitem[i].min = beitem[i - 1].max;
            beitem[i].max = beitem[i].min + beitem[i].probability;
            Num[i].text = string.Empty + beitem[i].num;
        }
        for (int i = 0; i < 8; i++)
        {
            // BGID picks the slot background from BGs.
            RTs[i].sprite = BGs[beitem[i].BGID];
            itemName[i].sprite = beitem[i].NameSprite;
            itemName[i].SetNativeSize();
            itemSprite[i].SetNativeSize();
            // Zero-probability slots hide their count and centre the name.
            if (beitem[i].probability == 0)
            {
                itemName[i].transform.localPosition = new Vector3(0, -46, 0);
                Num[i].gameObject.SetActive(false);
            }
            else
            {
                itemName[i].transform.localPosition = new Vector3(-30, -46, 0);
                Num[i].gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Count labels for the eight slots, filled by prob().
    /// </summary>
    public Text[] Num;
}
