/*
 * Reads the pet table from an XML resource into an array. "pet" elements are matched by a counter
 * that starts at 1, and id n fills index n-1.
 */
using System;
using Mono.Xml;
using System.Security;
using UnityEngine;

public class PetData
{
    public int id;
    public string name;
    public int attack;
    public int addattack;
    public int maxlevel;
    public int exp;
    public int addexp;

    public PetData()
    {
    }

    /// <summary>
    /// Every slot is created first, so ids missing from the file leave a default PetData. Elements
    /// must come in ascending order with no gaps, and no id may exceed Length. int.Parse throws on
    /// a missing or non-numeric attribute.
    /// </summary>
    public static PetData[] readPetData(string xmlName, int Length)
    {
        SecurityParser parser = new SecurityParser();
        parser.LoadXml(Resources.Load(xmlName).ToString());
        SecurityElement root = parser.ToXml();
        PetData[] pets = new PetData[Length];
        for (int i = 0; i < Length; i++)
        {
            pets[i] = new PetData();
        }
        int petCount = 1;
        foreach (SecurityElement item in root.Children)
        {
            if (item.Tag == "pet" && item.Attribute("id") == petCount.ToString())
            {
                pets[petCount - 1].id = int.Parse(item.Attribute("id"));
                pets[petCount - 1].name = item.Attribute("name");
                pets[petCount - 1].attack = int.Parse(item.Attribute("attack"));
                pets[petCount - 1].addattack = int.Parse(item.Attribute("addattack"));
                pets[petCount - 1].maxlevel = int.Parse(item.Attribute("maxlevel"));
                pets[petCount - 1].exp = int.Parse(item.Attribute("exp"));
                pets[petCount - 1].addexp = int.Parse(item.Attribute("addexp"));
                petCount++;
            }
        }
        return pets;
    }
}
