/*
 * Drives the talent upgrade screen for five talents. On enable it reorders Loading.talent into
 * fixed slots by name and fills the per-slot labels. LvUp charges gold through
 * TopInterface.UseGold; on success it saves the next level through Loading, refreshes power and
 * the labels, and spawns an effect. Levels are stored in Loading and keyed by talent name, so
 * every read goes through Loading.ReadLevel. A play count of 4 marks a tutorial pass that shows
 * steps 11 and 12.
 */
using UnityEngine;
using UnityEngine.UI;


public class TalentInterface : MonoBehaviour {
	public Text[] Lv;
	public Text[] NeedMoney;
	public GameObject[] BtnLvUp;
	public GameObject[] Maxlv;
	public Text[] Attr0;
	public Text[] Attr1;
	/// <summary>
	/// Talents in display order; slot i here matches index i of the Lv, NeedMoney, BtnLvUp, Maxlv,
	/// Attr0, Attr1 and point arrays.
	/// </summary>
	public TalentData[] talent=new TalentData[5];
	public GameObject[] point;
	public GameObject shengji;
	//=========================================================================
	void OnEnable()
	{
        if (PlayerPrefs.GetInt("PlayTimes") == 4)
        {
            Teach.num = 11;
            UIManager.Self.Teach.SetActive(true);
        }
        // Must run before ShowTDate, which reads talent by slot index.
        talent = SortTalent(Loading.talent);
		ShowTDate();
	}
	//=========================================================================
	public void LvUp(int num)
	{
		PageLog pglog = new PageLog ();
		pglog.type = 2;
		pglog.OriPage = "天赋界面";
		pglog.GoalPage = "升级按钮";
		pglog.remark = "天赋"+num;
		Logment.self.setPageGoto (pglog);
        if (PlayerPrefs.GetInt("PlayTimes") == 4)
        {
            // During the tutorial pass 600 gold is granted before the charge, and UpdateGold
            // refreshes the cache that UseGold checks.
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 600);
            TopInterface.self.UpdateGold();
        }
        // Cost is level times addmoney plus money; for example, level 3, addmoney 100 and money
        // 200 give 500. The log string packs 5, item id 37+num, the next level, 0, the AtmLevel
        // value and -9999. On a shortfall UseGold opens a purchase popup and returns false, and
        // nothing below runs.
        if (TopInterface.self.UseGold(Loading.ReadLevel(talent[num].name)*talent[num].addmoney+talent[num].money,37+num,-9999,26,"5_"+(37+num).ToString()+"_"+((Loading.ReadLevel(talent[num].name)+1).ToString())+"_0_"+FigureInterface.AtmLevel.ToString()+"_-9999"))
		{
			int lv=Loading.ReadLevel(talent[num].name);
			lv+=1;
			Loading.SaveLevel(talent[num].name,lv);
			MainUI.self.SetBigPower();
			Data.Self.UiPool.Spawn(shengji,point[num].transform.position,Quaternion.identity);
			ShowTDate();
            if (PlayerPrefs.GetInt("PlayTimes") == 4)
            {
                Teach.num = 12;
                UIManager.Self.Teach.SetActive(true);
                // Raising play count to 5 stops both tutorial branches of this screen from firing
                // again.
                PlayerPrefs.SetInt("PlayTimes", 5);
            }
		}
	}
	//=========================================================================
	void ShowTDate()
	{
		// Slots show mp, crit, hp, hit and dodge in that order. Attr0 is the base plus level times
		// the per-level gain, and Attr1 is the same for the next level; for example, base 10, gain
		// 5 and level 2 give 20 and 25.
		Attr0 [0].text =talent [0].name+"值增加"+(talent [0].mp + Loading.ReadLevel (talent [0].name) * talent [0].addmp);
		Attr1 [0].text = talent [0].name + "值增加" + (talent [0].mp + (Loading.ReadLevel (talent [0].name) + 1) * talent [0].addmp); 
		Attr0 [1].text = talent [1].name + "值增加" + (talent [1].crit + Loading.ReadLevel (talent [1].name) * talent [1].addcrit); 
		Attr1 [1].text = talent [1].name + "值增加" + (talent [1].crit + (Loading.ReadLevel (talent [1].name) + 1) * talent [1].addcrit); 
		Attr0 [2].text = talent [2].name + "值增加" + (talent [2].hp + Loading.ReadLevel (talent [2].name) * talent [2].addhp); 
		Attr1 [2].text = talent [2].name + "值增加" + (talent [2].hp + (Loading.ReadLevel (talent [2].name) + 1) * talent [2].addhp);
		Attr0 [3].text = talent [3].name + "值增加" + (talent [3].hit + Loading.ReadLevel (talent [3].name) * talent [3].addhit); 
		Attr1 [3].text = talent [3].name + "值增加" + (talent [3].hit + (Loading.ReadLevel (talent [3].name) + 1) * talent [3].addhit); 
		Attr0 [4].text = talent [4].name + "值增加" + (talent [4].dodge + Loading.ReadLevel (talent [4].name) * talent [4].adddodge); 
		Attr1 [4].text = talent [4].name + "值增加" + (talent [4].dodge + (Loading.ReadLevel (talent [4].name) + 1) * talent [4].adddodge);
		for(int i=0;i<5;i++)
		{
			Lv[i].text=Loading.ReadLevel(talent[i].name).ToString();
			NeedMoney[i].text=(Loading.ReadLevel(talent[i].name)*talent[i].addmoney+talent[i].money).ToString();
			// From level 10 up, the upgrade button is swapped for the max-level marker and the
			// next-level and cost labels are overridden.
			if(Loading.ReadLevel(talent[i].name)>=10)
			{
				BtnLvUp[i].SetActive(false);
				Maxlv[i].SetActive(true);
				Attr1[i].text="满级";
				NeedMoney[i].text="0";
				NeedMoney[i].gameObject.SetActive(false);
			}
		}
	}
    /// <summary>
    /// Places each talent into a fixed slot by exact name match. A slot with no matching name stays
    /// null, a repeated name overwrites the earlier match, and the output has the input's length.
    /// </summary>
    TalentData[] SortTalent(TalentData[] talent)
    {
        TalentData[] sorted = new TalentData[talent.Length];
        for (int x = 0; x < talent.Length; x++)
        {
            if (talent[x].name == "魔法")
            {
                sorted[0] = talent[x];
            }
            if (talent[x].name == "暴击")
            {
                sorted[1] = talent[x];
            }
            if (talent[x].name == "生命")
            {
                sorted[2] = talent[x];
            }
            if (talent[x].name == "命中")
            {
                sorted[3] = talent[x];
            }
            if (talent[x].name == "闪避")
            {
                sorted[4] = talent[x];
            }
        }
        return sorted;
    }
}
