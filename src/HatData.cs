// Stand-in for the game's HatData, missing from the sources.
using UnityEngine;
using System.Security;

/// <summary>
/// One row of the equipment tables: the base of weapons, hats, clothes and shoes. Stats grow by
/// their add... value per level, and the main stat gets the c2/c3/c4 bonus of each level band.
/// </summary>
public class HatData
{
    public int id;
    public string name;
    public int hp;
    public int addhp;
    public int attack;
    public int addattack;
    public int hit;
    public int addhit;
    public int crit;
    public int addcrit;
    public int dodge;
    public int adddodge;
    public int speed;
    public int addsppeed;
    public int level;
    public int diamond;
    public int money;
    public int addmoney;
    public int weaponstone;
    public int addweaponstone;
    public int c2;
    public int c3;
    public int c4;
    public int c2money;
    public int c3money;
    public int c4money;

    public HatData()
    {
    }

    public static HatData[] readHatData(string xmlName, int Length)
    {
        //获得读取该xml
        Mono.Xml.SecurityParser p = new Mono.Xml.SecurityParser();
        p.LoadXml(Resources.Load(xmlName).ToString());
        SecurityElement root = p.ToXml();
        HatData[] hats = new HatData[Length];
        for (int i = 0; i < Length; i++)
        {
            hats[i] = new HatData();
        }
        // Hats are ids 1-15 of the weapon2 file, so slot = id - 1; the cap stops at the clothes.
        int LightCount = 1;
        foreach (SecurityElement item in root.Children)
        {
            if (item.Tag == "weapon2" && LightCount <= 15 && item.Attribute("id") == LightCount.ToString())
            {
                hats[LightCount - 1].id = int.Parse(item.Attribute("id"));
                hats[LightCount - 1].name = item.Attribute("name");
                hats[LightCount - 1].hp = int.Parse(item.Attribute("hp"));
                hats[LightCount - 1].addhp = int.Parse(item.Attribute("addhp"));
                hats[LightCount - 1].hit = int.Parse(item.Attribute("hit"));
                hats[LightCount - 1].dodge = int.Parse(item.Attribute("dodge"));
                hats[LightCount - 1].level = int.Parse(item.Attribute("level"));
                hats[LightCount - 1].diamond = int.Parse(item.Attribute("diamond"));
                hats[LightCount - 1].money = int.Parse(item.Attribute("money"));
                hats[LightCount - 1].addmoney = int.Parse(item.Attribute("addmoney"));
                hats[LightCount - 1].weaponstone = int.Parse(item.Attribute("Crystal"));
                hats[LightCount - 1].addweaponstone = int.Parse(item.Attribute("addCrystal"));

                hats[LightCount - 1].c2 = int.Parse(item.Attribute("c2"));
                hats[LightCount - 1].c3 = int.Parse(item.Attribute("c3"));
                hats[LightCount - 1].c4 = int.Parse(item.Attribute("c4"));
                hats[LightCount - 1].c2money = int.Parse(item.Attribute("c2money"));
                hats[LightCount - 1].c3money = int.Parse(item.Attribute("c3money"));
                hats[LightCount - 1].c4money = int.Parse(item.Attribute("c4money"));

                hats[LightCount - 1].adddodge = int.Parse(item.Attribute("adddodge"));
                hats[LightCount - 1].addhit = int.Parse(item.Attribute("addhit"));
                hats[LightCount - 1].speed = int.Parse(item.Attribute("speed"));
                hats[LightCount - 1].addsppeed = int.Parse(item.Attribute("addspeed"));
                LightCount++;
            }
        }
        return hats;
    }

    /// <summary>
    /// Stats of a hat, clothes or shoes at its saved level.
    /// </summary>
    public static HatData CalculateHatAttribute(HatData hat)
    {
        return CalculateHatAttribute(hat, 0);
    }

    /// <summary>
    /// index is the saved slot of the piece; -1 means nothing is worn there, which adds nothing.
    /// </summary>
    public static HatData CalculateHatAttribute(HatData hat, int index)
    {
        return CalculateHatAttribute(hat, index, Loading.ReadLevel(hat.name));
    }

    /// <summary>
    /// Stats at the given level. hp gains c2 from level 6, c3 from 11 and c4 from 16, like the
    /// weapon's attack; hit, dodge and speed grow in a straight line.
    /// </summary>
    public static HatData CalculateHatAttribute(HatData hat, int index, int level)
    {
        HatData data = new HatData();
        if (index == -1)
        {
            return data;
        }
        data.hp = hat.hp + hat.addhp * level;
        if (level > 5)
        {
            data.hp += hat.c2;
        }
        if (level > 10)
        {
            data.hp += hat.c3;
        }
        if (level > 15)
        {
            data.hp += hat.c4;
        }
        data.hit = hat.hit + hat.addhit * level;
        data.dodge = hat.dodge + hat.adddodge * level;
        data.speed = hat.speed + hat.addsppeed * level;
        return data;
    }
}
