// Stand-in for the game's TalentData, missing from the sources.
using UnityEngine;
using System.Security;

/// <summary>
/// A talent: each stat is its base plus its add... value per talent level.
/// </summary>
public class TalentData
{
    public string name;
    public int mp;
    public int addmp;
    public int crit;
    public int addcrit;
    public int hp;
    public int addhp;
    public int hit;
    public int addhit;
    public int dodge;
    public int adddodge;
    public int money;
    public int addmoney;

    public TalentData()
    {
    }

    /// <summary>
    /// Each "talent" element fills slot id-1 only if its id attribute equals the next expected id,
    /// counting up from 1, so the rows must come in rising order. With ids 1, 2, 4, the 4 never
    /// matches, and slots 3 onward keep their defaults. More matching rows than Length throw on the
    /// array index, and a missing or non-numeric attribute makes int.Parse throw.
    /// </summary>
    public static TalentData[] readTalentData(string xmlName, int Length)
    {
        //获得读取该xml
        Mono.Xml.SecurityParser p = new Mono.Xml.SecurityParser();
        p.LoadXml(Resources.Load(xmlName).ToString());
        SecurityElement root = p.ToXml();
        TalentData[] talents = new TalentData[Length];
        // Every slot gets an object first, so a slot that no row fills still has a null name and
        // zero stats rather than being null.
        for (int i = 0; i < Length; i++)
        {
            talents[i] = new TalentData();
        }
        int LightCount = 1;
        foreach (SecurityElement item in root.Children)
        {
            // The id is compared as text, so an id written as "01" does not match 1.
            if (item.Tag == "talent" && item.Attribute("id") == LightCount.ToString())
            {
                talents[LightCount - 1].name = item.Attribute("name");
                talents[LightCount - 1].mp = int.Parse(item.Attribute("mp"));
                talents[LightCount - 1].addmp = int.Parse(item.Attribute("addmp"));
                talents[LightCount - 1].crit = int.Parse(item.Attribute("crit"));
                talents[LightCount - 1].addcrit = int.Parse(item.Attribute("addcrit"));
                talents[LightCount - 1].hp = int.Parse(item.Attribute("hp"));
                talents[LightCount - 1].addhp = int.Parse(item.Attribute("addhp"));
                talents[LightCount - 1].hit = int.Parse(item.Attribute("hit"));
                talents[LightCount - 1].addhit = int.Parse(item.Attribute("addhit"));
                talents[LightCount - 1].dodge = int.Parse(item.Attribute("dodge"));
                talents[LightCount - 1].adddodge = int.Parse(item.Attribute("adddodge"));
                talents[LightCount - 1].money = int.Parse(item.Attribute("money"));
                talents[LightCount - 1].addmoney = int.Parse(item.Attribute("addmoney"));
                LightCount++;
            }
        }
        return talents;
    }

    /// <summary>
    /// Sum of all talents at their saved levels, as TalentInterface shows each one.
    /// </summary>
    public static TalentData CalculateTalentAttribute(TalentData[] talents)
    {
        TalentData data = new TalentData();
        for (int i = 0; i < talents.Length; i++)
        {
            // Each talent adds its base even at level 0; with hp 10, addhp 5 and level 3, it adds
            // 10 + 5 * 3 = 25. Only mp, crit, hp, hit and dodge are summed, and money stays 0 in
            // the result.
            int level = Loading.ReadLevel(talents[i].name);
            data.mp += talents[i].mp + talents[i].addmp * level;
            data.crit += talents[i].crit + talents[i].addcrit * level;
            data.hp += talents[i].hp + talents[i].addhp * level;
            data.hit += talents[i].hit + talents[i].addhit * level;
            data.dodge += talents[i].dodge + talents[i].adddodge * level;
        }
        return data;
    }
}
