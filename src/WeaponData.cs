/*
 * Loads weapon stats from an XML resource and computes a weapon's attack, hit and crit at a given
 * level. readWeaponData fills an array from "weapon" elements, matched by a counter that starts at
 * id 1. The two CalculateWeaponsAttribute overloads share one tiered formula. The first reads the
 * level saved under the weapon's name through Loading.ReadLevel, and the second takes the level as
 * an argument.
 */
using UnityEngine;
using System.Security;

public class WeaponData : HatData
{
    public WeaponData()
    {
    }
    /// <summary>
    /// Every slot is created first. Ids must run from 1 upward without gaps and stay within Length,
    /// since id n fills index n-1. int.Parse throws on a missing or non-integer attribute.
    /// </summary>
    public static WeaponData[] readWeaponData(string xmlName, int Length)
    {
        //获得读取该xml
        Mono.Xml.SecurityParser p = new Mono.Xml.SecurityParser();
        p.LoadXml(Resources.Load(xmlName).ToString());
        SecurityElement root = p.ToXml();
        //构建数组，长度和文件中保持一致
        WeaponData[] weapons = new WeaponData[Length];
        for (int i = 0; i < Length; i++)
        {
            weapons[i] = new WeaponData();
        }
        int LightCount = 1; //用于计数，后面用来保存到每个对象中
        //xml的属性节点，将它保存到对象中，如果节点发生变化这里也需要改变
        foreach (SecurityElement item in root.Children)
        {
            if (item.Tag == "weapon" && item.Attribute("id") == LightCount.ToString())
            {
                weapons[LightCount - 1].id = int.Parse(item.Attribute("id"));
                weapons[LightCount - 1].name = item.Attribute("name");
                weapons[LightCount - 1].attack = int.Parse(item.Attribute("attack"));
                weapons[LightCount - 1].addattack = int.Parse(item.Attribute("addattack"));
                weapons[LightCount - 1].hit = int.Parse(item.Attribute("hit"));
                weapons[LightCount - 1].crit = int.Parse(item.Attribute("crit"));
                weapons[LightCount - 1].level = int.Parse(item.Attribute("level"));
                weapons[LightCount - 1].diamond = int.Parse(item.Attribute("diamond"));
                weapons[LightCount - 1].money = int.Parse(item.Attribute("money"));
                weapons[LightCount - 1].addmoney = int.Parse(item.Attribute("addmoney"));
                weapons[LightCount - 1].weaponstone = int.Parse(item.Attribute("Crystal"));
                weapons[LightCount - 1].addweaponstone = int.Parse(item.Attribute("addCrystal"));

                weapons[LightCount - 1].c2 = int.Parse(item.Attribute("c2"));
                weapons[LightCount - 1].c3 = int.Parse(item.Attribute("c3"));
                weapons[LightCount - 1].c4 = int.Parse(item.Attribute("c4"));
                weapons[LightCount - 1].c2money = int.Parse(item.Attribute("c2money"));
                weapons[LightCount - 1].c3money = int.Parse(item.Attribute("c3money"));
                weapons[LightCount - 1].c4money = int.Parse(item.Attribute("c4money"));
                weapons[LightCount - 1].addcrit = int.Parse(item.Attribute("addcrit"));
                weapons[LightCount - 1].addhit = int.Parse(item.Attribute("addhit"));
                LightCount++;
            }
        }
        return weapons;
    }

    /// <summary>
    /// A weapon that was never saved has level 0 and so yields its base stats. The result carries
    /// only attack, hit and crit, and its other fields keep their defaults.
    /// </summary>
    public static WeaponData CalculateWeaponsAttribute(HatData weapon)
    {
        int weaponLevel = Loading.ReadLevel(weapon.name);
        WeaponData weaponData = new WeaponData();
        // Attack grows by addattack per level and gains tier bonuses: c2 above level 5, c2+c3
        // above level 10, and c2+c3+c4 above level 15. For example, attack 10, addattack 2, c2 5,
        // c3 8 at level 12 gives 10+24+5+8 = 47.
        if(weaponLevel <= 5)
        {
            weaponData.attack = (weapon.attack + weapon.addattack * weaponLevel);
        }
        else if (weaponLevel <= 10)
        {
            weaponData.attack = (weapon.attack + weapon.addattack * weaponLevel + weapon.c2);
        }
        else if (weaponLevel <= 15)
        {
            weaponData.attack = (weapon.attack + weapon.addattack * weaponLevel + weapon.c2 + weapon.c3);
        }
        else
        {
            weaponData.attack = (weapon.attack + weapon.addattack * weaponLevel + weapon.c2 + weapon.c3 + weapon.c4);
        }
        // Hit and crit grow linearly with no tier bonus. For example, hit 20 and addhit 3 at level
        // 4 give 32.
        weaponData.hit = (weapon.hit + weapon.addhit * weaponLevel);
        weaponData.crit = (weapon.crit + weapon.addcrit * weaponLevel);
        return weaponData;
    }

    /// <summary>
    /// Uses the same formula as the overload above, but the caller supplies the level. Stats for
    /// any level can therefore be computed without reading or writing saved data.
    /// </summary>
    public static WeaponData CalculateWeaponsAttribute(HatData weapon, int level)
    {
        WeaponData weaponData = new WeaponData();
        // The tier limits match the other overload: up to 5 is base plus growth, then c2, c3 and
        // c4 are added at 6, 11 and 16.
        if (level <= 5)
        {
            weaponData.attack = (weapon.attack + weapon.addattack * level);
        }
        else if (level <= 10)
        {
            weaponData.attack = (weapon.attack + weapon.addattack * level + weapon.c2);
        }
        else if (level <= 15)
        {
            weaponData.attack = (weapon.attack + weapon.addattack * level + weapon.c2 + weapon.c3);
        }
        else
        {
            weaponData.attack = (weapon.attack + weapon.addattack * level + weapon.c2 + weapon.c3 + weapon.c4);
        }
        weaponData.hit = (weapon.hit + weapon.addhit * level);
        weaponData.crit = (weapon.crit + weapon.addcrit * level);
        return weaponData;
    }
}
