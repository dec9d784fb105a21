/*
 * Builds the clothes table from a Unity XML resource. readClothesData parses the text with Mono's
 * SecurityParser, walks the root's children in document order, and copies the attributes of each
 * matching "weapon2" element into a ready-made ClothesData. A running id counter that starts at 16
 * does the matching, so clothes share one file with other items and take ids 16 to 30.
 */
using UnityEngine;
using System.Security;

public class ClothesData : HatData
{
    public ClothesData()
    {

    }
    /// <summary>
    /// Length sets the array size. Every slot is created up front, so an id missing from the file
    /// leaves a default ClothesData rather than null.
    /// </summary>
    public static ClothesData[] readClothesData(string xmlName, int Length)
    {
        
        //获得读取该xml
        Mono.Xml.SecurityParser p = new Mono.Xml.SecurityParser();
        p.LoadXml(Resources.Load(xmlName).ToString());
        SecurityElement root = p.ToXml();
        //构建数组，长度和文件中保持一致
        ClothesData[] clothes = new ClothesData[Length];
        for (int i = 0; i < Length; i++)
        {
            clothes[i] = new ClothesData();
        }
        // The counter is both the next expected id and, minus 16, the array index: id 16 fills
        // clothes[0] and id 30 fills clothes[14].
        int LightCount = 16; //用于计数，后面用来保存到每个对象中
        //xml的属性节点，将它保存到对象中，如果节点发生变化这里也需要改变
        foreach (SecurityElement item in root.Children)
        {
            // An element is taken only when its id equals the counter, so records must come in
            // ascending order with no gaps. One missing id stops every later match. The cap of 30
            // limits the table to 15 records.
            if (item.Tag == "weapon2" && LightCount <=30 && item.Attribute("id") == LightCount.ToString())
            {
                // int.Parse throws if any of these attributes is missing or is not an integer,
                // which ends the whole load.
                clothes[LightCount - 16].id = int.Parse(item.Attribute("id"));
                clothes[LightCount - 16].name = item.Attribute("name");
                clothes[LightCount - 16].hp = int.Parse(item.Attribute("hp"));
                clothes[LightCount - 16].addhp = int.Parse(item.Attribute("addhp"));
                clothes[LightCount - 16].hit = int.Parse(item.Attribute("hit"));
                clothes[LightCount - 16].dodge = int.Parse(item.Attribute("dodge"));
                clothes[LightCount - 16].level = int.Parse(item.Attribute("level"));
                clothes[LightCount - 16].diamond = int.Parse(item.Attribute("diamond"));
                clothes[LightCount - 16].money = int.Parse(item.Attribute("money"));
                clothes[LightCount - 16].addmoney = int.Parse(item.Attribute("addmoney"));
                clothes[LightCount - 16].weaponstone = int.Parse(item.Attribute("Crystal"));
                clothes[LightCount - 16].addweaponstone = int.Parse(item.Attribute("addCrystal"));

                clothes[LightCount - 16].c2 = int.Parse(item.Attribute("c2"));
                clothes[LightCount - 16].c3 = int.Parse(item.Attribute("c3"));
                clothes[LightCount - 16].c4 = int.Parse(item.Attribute("c4"));
                clothes[LightCount - 16].c2money = int.Parse(item.Attribute("c2money"));
                clothes[LightCount - 16].c3money = int.Parse(item.Attribute("c3money"));
                clothes[LightCount - 16].c4money = int.Parse(item.Attribute("c4money"));

                clothes[LightCount - 16].adddodge = int.Parse(item.Attribute("adddodge"));
                clothes[LightCount - 16].addhit = int.Parse(item.Attribute("addhit"));
                clothes[LightCount - 16].speed = int.Parse(item.Attribute("speed"));
                clothes[LightCount - 16].addsppeed = int.Parse(item.Attribute("addspeed"));
                LightCount++;
            }
        }
        return clothes;
    }
}
