/*
 * Builds the clothes table from an XML text resource. The reader fills an array of ClothesData,
 * which reuses every stat field of HatData, from the "weapon2" elements whose ids run 16 to 30.
 * Clothes share that file with the hat and shoes tables and are told apart only by id range.
 */
using UnityEngine;
using Mono.Xml;
using System.Security;

public class ClothesData : HatData
{
    //构造衣服
    public ClothesData() { }

    // 读取衣服数据
    public static ClothesData[] readClothesData(string xmlName, int Length)
    {
        SecurityParser sp = new SecurityParser();
        // For a text asset, ToString yields the file's text. If no resource has this name,
        // Resources.Load returns null and the ToString call throws.
        sp.LoadXml(Resources.Load(xmlName).ToString());
        SecurityElement se = sp.ToXml();
        ClothesData[] ClothesDatas = new ClothesData[Length];
        for (int i = 0; i < Length; i++)
        {
            ClothesDatas[i] = new ClothesData();
        }
        // Ids must come in document order 16, 17, 18 and so on, because an element is taken only
        // when its id equals index. If 17 appears before 16, it is skipped, and after 16 fills its
        // slot nothing matches again. Slots never matched keep the defaults id 1 and an empty
        // name.
        int index = 16;
        foreach (SecurityElement s in se.Children)
        {
            if (s.Tag == "weapon2" && index<=30)
            {
                if (s.Attribute("id") == index.ToString())
                {
                    // Id 16 lands in slot 0. With ids 16 to 30 present in order, Length must be at
                    // least 15 or a later write goes past the end and throws.
                    ClothesDatas[index - 16].id = int.Parse(s.Attribute("id"));
                    ClothesDatas[index - 16].name = s.Attribute("name");
                    ClothesDatas[index - 16].hp = int.Parse(s.Attribute("hp"));
                    ClothesDatas[index - 16].addhp = int.Parse(s.Attribute("addhp"));
                    ClothesDatas[index - 16].hit = int.Parse(s.Attribute("hit"));
                    ClothesDatas[index - 16].dodge = int.Parse(s.Attribute("dodge"));
                    ClothesDatas[index - 16].level = int.Parse(s.Attribute("level"));
                    ClothesDatas[index - 16].diamond = int.Parse(s.Attribute("diamond"));
                    ClothesDatas[index - 16].money = int.Parse(s.Attribute("money"));
                    ClothesDatas[index - 16].addmoney = int.Parse(s.Attribute("addmoney"));
                    ClothesDatas[index - 16].weaponstone = int.Parse(s.Attribute("Crystal"));
                    ClothesDatas[index - 16].addweaponstone = int.Parse(s.Attribute("addCrystal"));
                    ClothesDatas[index - 16].c2 = int.Parse(s.Attribute("c2"));
                    ClothesDatas[index - 16].c3 = int.Parse(s.Attribute("c3"));
                    ClothesDatas[index - 16].c4 = int.Parse(s.Attribute("c4"));
                    ClothesDatas[index - 16].c2money = int.Parse(s.Attribute("c2money"));
                    ClothesDatas[index - 16].c3money = int.Parse(s.Attribute("c3money"));
                    ClothesDatas[index - 16].c4money = int.Parse(s.Attribute("c4money"));
                    ClothesDatas[index - 16].adddodge = int.Parse(s.Attribute("adddodge"));
                    ClothesDatas[index - 16].addhit = int.Parse(s.Attribute("addhit"));
                    ClothesDatas[index - 16].speed = int.Parse(s.Attribute("speed"));
                    ClothesDatas[index - 16].addsppeed = int.Parse(s.Attribute("addspeed"));
                    index++;
                }
            }
        }
        return ClothesDatas;
    }
}
