// Stand-in for the game's EquipmentData, missing from the sources.
using UnityEngine;
using System.Security;

/// <summary>
/// A hollow (the hero's stone-powered trinket): stats per level, counted only once bought.
/// </summary>
public class EquipmentData
{
    public string name;
    public int hp;
    public int mp;
    public int attack;
    public int dodge;
    public int speed;

    public EquipmentData()
    {
    }

    public static EquipmentData[] readEquipmentData(string xmlName, int Length)
    {
        //获得读取该xml
        Mono.Xml.SecurityParser p = new Mono.Xml.SecurityParser();
        p.LoadXml(Resources.Load(xmlName).ToString());
        SecurityElement root = p.ToXml();
        EquipmentData[] equipments = new EquipmentData[Length];
        for (int i = 0; i < Length; i++)
        {
            equipments[i] = new EquipmentData();
        }
        int LightCount = 1;
        foreach (SecurityElement item in root.Children)
        {
            if (item.Tag == "equipment" && item.Attribute("id") == LightCount.ToString())
            {
                equipments[LightCount - 1].name = item.Attribute("name");
                equipments[LightCount - 1].hp = int.Parse(item.Attribute("hp"));
                equipments[LightCount - 1].mp = int.Parse(item.Attribute("mp"));
                equipments[LightCount - 1].attack = int.Parse(item.Attribute("attack"));
                equipments[LightCount - 1].dodge = int.Parse(item.Attribute("dodge"));
                equipments[LightCount - 1].speed = int.Parse(item.Attribute("speed"));
                LightCount++;
            }
        }
        return equipments;
    }

    /// <summary>
    /// Sum of all hollows: each adds its stats times its saved level, and an unbought one adds
    /// nothing.
    /// </summary>
    public static EquipmentData CalculateEquipmentAttribute(EquipmentData[] equipments)
    {
        EquipmentData data = new EquipmentData();
        for (int i = 0; i < equipments.Length; i++)
        {
            int level = Loading.ReadisBuy(equipments[i].name) ? Loading.ReadLevel(equipments[i].name) : 0;
            data.hp += equipments[i].hp * level;
            data.mp += equipments[i].mp * level;
            data.attack += equipments[i].attack * level;
            data.dodge += equipments[i].dodge * level;
            data.speed += equipments[i].speed * level;
        }
        return data;
    }
}
