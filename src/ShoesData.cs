/*
 * Builds the shoes table from a Unity XML resource. Each "weapon2" element whose id matches a
 * running counter is copied into a ready-made ShoesData. The counter starts at 31, so shoes follow
 * the clothes ids in the shared file, and id 31 fills index 0.
 */
using UnityEngine;
using System.Security;

public class ShoesData : HatData
{
    public ShoesData()
    {
    }
    /// <summary>
    /// Length sets the array size and every slot is created first, so an id missing from the file
    /// leaves default values rather than null.
    /// </summary>
    public static ShoesData[] readShoesData(string xmlName, int Length)
    {

        //获得读取该xml
        Mono.Xml.SecurityParser p = new Mono.Xml.SecurityParser();
        p.LoadXml(Resources.Load(xmlName).ToString());
        SecurityElement root = p.ToXml();
        //构建数组，长度和文件中保持一致
        ShoesData[] shoes = new ShoesData[Length];
        for (int i = 0; i < Length; i++)
        {
            shoes[i] = new ShoesData();
        }
        // The counter minus 31 is the array index: with Length 15, ids 31 to 45 fill shoes[0] to
        // shoes[14]. The file must hold no consecutive id beyond 30 + Length.
        int LightCount = 31; //用于计数，后面用来保存到每个对象中
        //xml的属性节点，将它保存到对象中，如果节点发生变化这里也需要改变
        foreach (SecurityElement item in root.Children)
        {
            // Only an element with exactly the expected id is taken, so records must run in
            // ascending order without gaps. One missing id stops every later match.
            if (item.Tag == "weapon2" && item.Attribute("id") == LightCount.ToString())
            {
                // int.Parse throws on a missing or non-integer attribute, which ends the load.
                shoes[LightCount - 31].id = int.Parse(item.Attribute("id"));
                shoes[LightCount - 31].name = item.Attribute("name");
                shoes[LightCount - 31].hp = int.Parse(item.Attribute("hp"));
                shoes[LightCount - 31].addhp = int.Parse(item.Attribute("addhp"));
                shoes[LightCount - 31].hit = int.Parse(item.Attribute("hit"));
                shoes[LightCount - 31].dodge = int.Parse(item.Attribute("dodge"));
                shoes[LightCount - 31].level = int.Parse(item.Attribute("level"));
                shoes[LightCount - 31].diamond = int.Parse(item.Attribute("diamond"));
                shoes[LightCount - 31].money = int.Parse(item.Attribute("money"));
                shoes[LightCount - 31].addmoney = int.Parse(item.Attribute("addmoney"));
                shoes[LightCount - 31].weaponstone = int.Parse(item.Attribute("Crystal"));
                shoes[LightCount - 31].addweaponstone = int.Parse(item.Attribute("addCrystal"));

                shoes[LightCount - 31].c2 = int.Parse(item.Attribute("c2"));
                shoes[LightCount - 31].c3 = int.Parse(item.Attribute("c3"));
                shoes[LightCount - 31].c4 = int.Parse(item.Attribute("c4"));
                shoes[LightCount - 31].c2money = int.Parse(item.Attribute("c2money"));
                shoes[LightCount - 31].c3money = int.Parse(item.Attribute("c3money"));
                shoes[LightCount - 31].c4money = int.Parse(item.Attribute("c4money"));

                shoes[LightCount - 31].adddodge = int.Parse(item.Attribute("adddodge"));
                shoes[LightCount - 31].addhit = int.Parse(item.Attribute("addhit"));
                shoes[LightCount - 31].speed = int.Parse(item.Attribute("speed"));
                shoes[LightCount - 31].addsppeed = int.Parse(item.Attribute("addspeed"));
                LightCount++;
            }
        }
        return shoes;
    }
}
