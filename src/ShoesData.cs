/*
 * Builds the shoes table from the "weapon2" XML resource, the same file as hats and clothes,
 * taking only elements whose ids start at 31. Each ShoesData carries the HatData stat fields, and
 * HatData's formulas compute its stats through Loading.shoes.
 */
using UnityEngine;
using Mono.Xml;
using System.Security;
public class ShoesData : HatData
{
    //构造鞋子
    public ShoesData() { }

    // 读取鞋子数据
    public static ShoesData[] readShoesData(string xmlName, int Length)
    {
        SecurityParser sp = new SecurityParser();
        sp.LoadXml(Resources.Load(xmlName).ToString());
        SecurityElement se = sp.ToXml();
        ShoesData[] ShoesDatas = new ShoesData[Length];
        for (int i = 0; i < Length; i++)
        {
            ShoesDatas[i] = new ShoesData();
        }
        // Id 31 fills slot 0, and ids must follow in order: 31, 32, 33 and so on. An out-of-order
        // id is skipped and stops every later match. Unlike the hat and clothes readers, there is
        // no upper cap, so more matching elements than Length make the write throw.
        int index = 31;
        foreach (SecurityElement s in se.Children)
        {
            if (s.Tag == "weapon2" && s.Attribute("id") == index.ToString())
            {
                ShoesDatas[index - 31].id = int.Parse(s.Attribute("id"));
                ShoesDatas[index - 31].name = s.Attribute("name");
                ShoesDatas[index - 31].hp = int.Parse(s.Attribute("hp"));
                ShoesDatas[index - 31].addhp = int.Parse(s.Attribute("addhp"));
                ShoesDatas[index - 31].hit = int.Parse(s.Attribute("hit"));
                ShoesDatas[index - 31].dodge = int.Parse(s.Attribute("dodge"));
                ShoesDatas[index - 31].level = int.Parse(s.Attribute("level"));
                ShoesDatas[index - 31].diamond = int.Parse(s.Attribute("diamond"));
                ShoesDatas[index - 31].money = int.Parse(s.Attribute("money"));
                ShoesDatas[index - 31].addmoney = int.Parse(s.Attribute("addmoney"));
                // The attributes Crystal and addCrystal go into weaponstone and addweaponstone,
                // and addspeed goes into addsppeed.
                ShoesDatas[index - 31].weaponstone = int.Parse(s.Attribute("Crystal"));
                ShoesDatas[index - 31].addweaponstone = int.Parse(s.Attribute("addCrystal"));
                ShoesDatas[index - 31].c2 = int.Parse(s.Attribute("c2"));
                ShoesDatas[index - 31].c3 = int.Parse(s.Attribute("c3"));
                ShoesDatas[index - 31].c4 = int.Parse(s.Attribute("c4"));
                ShoesDatas[index - 31].c2money = int.Parse(s.Attribute("c2money"));
                ShoesDatas[index - 31].c3money = int.Parse(s.Attribute("c3money"));
                ShoesDatas[index - 31].c4money = int.Parse(s.Attribute("c4money"));
                ShoesDatas[index - 31].adddodge = int.Parse(s.Attribute("adddodge"));
                ShoesDatas[index - 31].addhit = int.Parse(s.Attribute("addhit"));
                ShoesDatas[index - 31].speed = int.Parse(s.Attribute("speed"));
                ShoesDatas[index - 31].addsppeed = int.Parse(s.Attribute("addspeed"));
                index++;
            }
        }
        return ShoesDatas;
    }
}
