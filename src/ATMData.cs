// Stand-in for the game's ATMData, missing from the sources.
using UnityEngine;
using System.Security;

/// <summary>
/// A hero: base stats, growth per level, the EXP curve and the hero's share of the equipment
/// tables (6 weapons, 3 hats, 3 clothes, 3 shoes), filled by Loading.
/// </summary>
public class ATMData
{
    public int id;
    public string name;
    public int exp;
    public int addexp;
    public int hp;
    public int addhp;
    public int mp;
    public int addmp;
    public int attack;
    public int addattack;
    public int crit;
    public int hit;
    public int addhit;
    public int dodge;
    public int adddodge;
    public int speed;
    public WeaponData[] weapon = new WeaponData[6];
    public HatData[] hat = new HatData[3];
    public HatData[] clothes = new HatData[3];
    public HatData[] shoes = new HatData[3];

    public ATMData()
    {
    }

    public static ATMData[] readATMData(string xmlName, int Length)
    {
        //获得读取该xml
        Mono.Xml.SecurityParser p = new Mono.Xml.SecurityParser();
        p.LoadXml(Resources.Load(xmlName).ToString());
        SecurityElement root = p.ToXml();
        ATMData[] atms = new ATMData[Length];
        for (int i = 0; i < Length; i++)
        {
            atms[i] = new ATMData();
        }
        int LightCount = 1;
        foreach (SecurityElement item in root.Children)
        {
            if (item.Tag == "hero" && item.Attribute("id") == LightCount.ToString())
            {
                atms[LightCount - 1].id = int.Parse(item.Attribute("id"));
                atms[LightCount - 1].name = item.Attribute("name");
                atms[LightCount - 1].exp = int.Parse(item.Attribute("exp"));
                atms[LightCount - 1].addexp = int.Parse(item.Attribute("addexp"));
                atms[LightCount - 1].hp = int.Parse(item.Attribute("hp"));
                atms[LightCount - 1].addhp = int.Parse(item.Attribute("addhp"));
                atms[LightCount - 1].mp = int.Parse(item.Attribute("mp"));
                atms[LightCount - 1].addmp = int.Parse(item.Attribute("addmp"));
                atms[LightCount - 1].attack = int.Parse(item.Attribute("attack"));
                atms[LightCount - 1].addattack = int.Parse(item.Attribute("addattack"));
                atms[LightCount - 1].crit = int.Parse(item.Attribute("crit"));
                atms[LightCount - 1].hit = int.Parse(item.Attribute("hit"));
                atms[LightCount - 1].addhit = int.Parse(item.Attribute("addhit"));
                atms[LightCount - 1].dodge = int.Parse(item.Attribute("dodge"));
                atms[LightCount - 1].adddodge = int.Parse(item.Attribute("adddodge"));
                atms[LightCount - 1].speed = int.Parse(item.Attribute("speed"));
                LightCount++;
            }
        }
        return atms;
    }

    /// <summary>
    /// The hero's own stats after level more levels of growth (FigureInterface passes the saved
    /// level minus one). As LvUpInterface shows it, crit grows by its base value each level and
    /// speed does not grow.
    /// </summary>
    public static ATMData CalculateEquipmentAttribute(ATMData atm, int level)
    {
        ATMData data = new ATMData();
        data.hp = atm.hp + atm.addhp * level;
        data.mp = atm.mp + atm.addmp * level;
        data.attack = atm.attack + atm.addattack * level;
        data.crit = atm.crit + atm.crit * level;
        data.hit = atm.hit + atm.addhit * level;
        data.dodge = atm.dodge + atm.adddodge * level;
        data.speed = atm.speed;
        return data;
    }
}
