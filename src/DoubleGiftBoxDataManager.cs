/*
 * Holds a static list of gift box entries parsed from a comma-separated config string. For a given
 * screen position, it decides whether to show the double gift box popup. OpenDoubleGiftBox gives
 * up if a purchase flag is saved, no entry has that position, auto-open is off, the network is
 * unreachable, or the random roll fails. Otherwise it activates the popup and publishes the
 * entry's type in boxType for DoubleGiftBoxUI. It then spends one of the entry's remaining shows.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One parsed entry. Its fields follow the type_position_probability_showTimes order of each
/// comma-separated item.
/// </summary>
public class DoubleGiftBoxInfo
{
    public int boxType;
    public int boxPosition;
    public int boxProbability;
    public int boxShowTimes;
}

public class DoubleGiftBoxDataManager : MonoBehaviour
{
    public GameObject DoubleGiftBoxUI;
    public static DoubleGiftBoxDataManager self;
    private string DoubleGiftArgs;
    /// <summary>
    /// Static and never cleared here, so each GetArgs call appends its entries to whatever is
    /// already in the list.
    /// </summary>
    public static List<DoubleGiftBoxInfo> doubleGiftBoxList = new List<DoubleGiftBoxInfo>();
    public static int boxType;
    public static DoubleGiftBoxDataManager Instances
    {
        get
        {
            if (self == null)
                self = FindObjectOfType(typeof(DoubleGiftBoxDataManager)) as DoubleGiftBoxDataManager;
            return self;
        }
    }

    void Awake()
    {
        self = this;
    }

    public void GetArgs(string args)
    {
        DoubleGiftArgs = args;
        AnalysisArgs(DoubleGiftArgs);
    }

    void AnalysisArgs(string args)  //120002_0_10_2,200002_1_10_2,400002_2_10_2,500002_3_10_1,10017_4_10_3,10018_5_10_3
    {
        // Each item needs four underscore-separated integers. A short or non-numeric item throws,
        // and any items before it stay added.
        string[] entries = args.Split(',');
        foreach (string item in entries)
        {
            string[] fields = item.Split('_');
            DoubleGiftBoxInfo info = new DoubleGiftBoxInfo();
            info.boxType = int.Parse(fields[0]);
            info.boxPosition = int.Parse(fields[1]);
            info.boxProbability = int.Parse(fields[2]);
            info.boxShowTimes = int.Parse(fields[3]);
            doubleGiftBoxList.Add(info);
        }
    }

    int GetDoubleGiftBox(int pos)//获取位置为pos的礼包
    {
        // Returns the index of the first entry at pos, or -1 if there is none. When two entries
        // share a position, only the earlier one is ever used.
        int index = -1;
        for (int i = 0; i < doubleGiftBoxList.Count; i++)
        {
            if (doubleGiftBoxList[i].boxPosition == pos)
            {
                index = i;
                break;
            }
        }
        return index;
    }

    public void OpenDoubleGiftBox(int pos)
    {
        // Either saved flag equal to "true" stops the popup for every position.
        if (PlayerPrefs.GetString("isShouchong") == "true" || PlayerPrefs.GetString("YetBuy") == "true" )
        {
            return;
        }
        int index = GetDoubleGiftBox(pos);
        if (index == -1)
            return;
		if (Loading.AutoOpenWindow == false || Application.internetReachability == NetworkReachability.NotReachable)
            return;
        // Range(0,100) gives 0 to 99, and the box shows on a roll below the probability. A
        // probability of 10 therefore shows on 10 out of 100 rolls.
        if (Random.Range(0, 100) >= doubleGiftBoxList[index].boxProbability)
            return;
        Debug.Log(pos);
        DoubleGiftBoxUI.SetActive(true);
        boxType = doubleGiftBoxList[index].boxType;
        // When the show count reaches 0, the entry is removed and its position stops matching. A
        // count that starts at 0 or below goes negative instead and is never removed.
        doubleGiftBoxList[index].boxShowTimes--;
        if(doubleGiftBoxList[index].boxShowTimes == 0)
        {
            doubleGiftBoxList.RemoveAt(index);
        }
    }
}
