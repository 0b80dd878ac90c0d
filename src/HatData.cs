/*
 * Holds the stat record shared by hats, clothes, shoes and weapons, reads the hat rows of an XML
 * resource into it, and turns a record plus an upgrade level into the stats it gives. Each
 * CalculateHatAttribute overload gets a level, either from saved progress via Loading.ReadLevel or
 * from the caller, and applies one tiered formula. hp grows by addhp per level and gains c2, c3
 * and c4 as one-off bonuses past levels 5, 10 and 15, while hit, dodge and speed grow linearly.
 * The result is a fresh HatData, so the table entry itself is not changed.
 */
using UnityEngine;
using Mono.Xml;
using System.Security;

public class HatData
{
    /// <summary>
    /// Defaults id 1 and an empty name stay on any slot the readers leave unfilled.
    /// </summary>
    public int id = 1;
    public string name = string.Empty;
    public int dodge;
    public int adddodge;
    public int hp;
    public int addhp;
    public int speed;
    public int addsppeed;
    public int hit;
    public int addhit;
    public int level;
    public int diamond;
    public int money;
    public int addmoney;
    public int weaponstone; //精魄石
    public int addweaponstone;//增加精魄石
    public int c2;
    public int c3;
    public int c4;
    public int c2money;
    public int c3money;
    public int c4money;
    public int attack;
    public int addattack;
    public int crit;
    public int addcrit;

    public HatData() { }

    // 读取帽子数据
    public static HatData[] readHatData(string xmlName, int Length)
    {
        SecurityParser sp = new SecurityParser();
        sp.LoadXml(Resources.Load(xmlName).ToString());
        SecurityElement se = sp.ToXml();
        HatData[] HatDatas = new HatData[Length];
        for (int i = 0; i < Length; i++)
        {
            HatDatas[i] = new HatData();
        }
        // Only "weapon2" elements with ids 1 to 15, in ascending order, fill slots 0 to 14. An id
        // out of order is skipped and blocks every later match, and unmatched slots stay default.
        // The cap of 15 leaves ids from 16 up to the clothes and shoes readers.
        int index = 1;
        foreach (SecurityElement s in se.Children)
        {
            if (s.Tag == "weapon2" && index <= 15)
            {
                if (s.Attribute("id") == index.ToString())
                {
                    // int.Parse throws on a missing or non-numeric attribute, which stops the
                    // whole read.
                    HatDatas[index - 1].id = int.Parse(s.Attribute("id"));
                    HatDatas[index - 1].name = s.Attribute("name");
                    HatDatas[index - 1].hp = int.Parse(s.Attribute("hp"));
                    HatDatas[index - 1].addhp = int.Parse(s.Attribute("addhp"));
                    HatDatas[index - 1].hit = int.Parse(s.Attribute("hit"));
                    HatDatas[index - 1].dodge = int.Parse(s.Attribute("dodge"));
                    HatDatas[index - 1].level = int.Parse(s.Attribute("level"));
                    HatDatas[index - 1].diamond = int.Parse(s.Attribute("diamond"));
                    HatDatas[index - 1].money = int.Parse(s.Attribute("money"));
                    HatDatas[index - 1].addmoney = int.Parse(s.Attribute("addmoney"));
                    HatDatas[index - 1].weaponstone = int.Parse(s.Attribute("Crystal"));
                    HatDatas[index - 1].addweaponstone = int.Parse(s.Attribute("addCrystal"));
                    HatDatas[index - 1].c2 = int.Parse(s.Attribute("c2"));
                    HatDatas[index - 1].c3 = int.Parse(s.Attribute("c3"));
                    HatDatas[index - 1].c4 = int.Parse(s.Attribute("c4"));
                    HatDatas[index - 1].c2money = int.Parse(s.Attribute("c2money"));
                    HatDatas[index - 1].c3money = int.Parse(s.Attribute("c3money"));
                    HatDatas[index - 1].c4money = int.Parse(s.Attribute("c4money"));
                    HatDatas[index - 1].adddodge = int.Parse(s.Attribute("adddodge"));
                    HatDatas[index - 1].addhit = int.Parse(s.Attribute("addhit"));
                    HatDatas[index - 1].speed = int.Parse(s.Attribute("speed"));
                    HatDatas[index - 1].addsppeed = int.Parse(s.Attribute("addspeed"));
                    index++;
                }

            }
        }
        return HatDatas;
    }

    /// <summary>
    /// 计算帽子的属性
    /// </summary>
    /// <returns></returns>
    public static HatData CalculateHatAttribute(HatData hat)
    {
        // ReadLevel returns 0 for an item with no saved level, so an unsaved hat gets its base
        // stats.
        int level = Loading.ReadLevel(hat.name);
        HatData hatData = new HatData();
        hatData.hp = 0;
        hatData.attack = 0;
        // For hp 100, addhp 10, c2 50, c3 80 and level 12, the third branch gives 100 + 120 + 50 +
        // 80 = 350. Level 10 gives 100 + 100 + 50 = 250, so c2 and c3 each arrive as a jump at
        // levels 6 and 11.
        if (level <= 5)
        {
            hatData.hp = hat.hp + hat.addhp * level;
        }
        else if (level <= 10)
        {
            hatData.hp = hat.hp + hat.addhp * level + hat.c2;
        }
        else if (level <= 15)
        {
            hatData.hp = hat.hp + hat.addhp * level + hat.c2 + hat.c3;
        }
        else
        {
            hatData.hp = hat.hp + hat.addhp * level + hat.c2 + hat.c3 + hat.c4;
        }
        // Only hp is tiered; these three rise linearly, and attack and every other field of the
        // result keep 0 or their defaults.
        hatData.hit = hat.hit + hat.addhit * level;
        hatData.dodge = hat.dodge + hat.adddodge * level;
        hatData.speed = hat.speed + hat.addsppeed * level;
        return hatData;
    }

    /// <summary>
    /// Picks the record from Loading's hat, clothes or shoes table by hatId, a 0-based slot that
    /// must be below the table length of 15. A negative hatId or an equip of -1 returns zero stats.
    /// For any other Equip value the record stays a blank HatData, so the formula yields zeros.
    /// </summary>
    public static HatData CalculateHatAttribute(Equip e, int hatId, int level, int equip)
    {

        HatData hatData = new HatData();
        hatData.hp = 0;
        hatData.attack = 0;
        if (hatId < 0)
        {
            return hatData;
        }
        HatData hat = new HatData();
        switch (e)
        {
            case Equip.hat:
                hat = Loading.hat[hatId];
                break;
            case Equip.clothes:
                hat = Loading.clothes[hatId];
                break;
            case Equip.shoes:
                hat = Loading.shoes[hatId];
                break;
        }
        hatData = new HatData();
        hatData.hp = 0;
        hatData.attack = 0;
        if (equip == -1)
        {
            return hatData;
        }
        if (level <= 5)
        {
            hatData.hp = hat.hp + hat.addhp * level;
        }
        else if (level <= 10)
        {
            hatData.hp = hat.hp + hat.addhp * level + hat.c2;
        }
        else if (level <= 15)
        {
            hatData.hp = hat.hp + hat.addhp * level + hat.c2 + hat.c3;
        }
        else
        {
            hatData.hp = hat.hp + hat.addhp * level + hat.c2 + hat.c3 + hat.c4;
        }
        hatData.hit = hat.hit + hat.addhit * level;
        hatData.dodge = hat.dodge + hat.adddodge * level;
        hatData.speed = hat.speed + hat.addsppeed * level;
        return hatData;
    }


    /// <summary>
    /// Works like the first overload, but an equip of -1 returns zero stats without applying the
    /// formula.
    /// </summary>
    public static HatData CalculateHatAttribute(HatData hat, int equip)
    {
        int level = Loading.ReadLevel(hat.name);
        HatData hatData = new HatData();
        hatData.hp = 0;
        hatData.attack = 0;
        if (equip == -1)
        {
            return hatData;
        }
        if (level <= 5)
        {
            hatData.hp = hat.hp + hat.addhp * level;
        }
        else if (level <= 10)
        {
            hatData.hp = hat.hp + hat.addhp * level + hat.c2;
        }
        else if (level <= 15)
        {
            hatData.hp = hat.hp + hat.addhp * level + hat.c2 + hat.c3;
        }
        else
        {
            hatData.hp = hat.hp + hat.addhp * level + hat.c2 + hat.c3 + hat.c4;
        }
        hatData.hit = hat.hit + hat.addhit * level;
        hatData.dodge = hat.dodge + hat.adddodge * level;
        hatData.speed = hat.speed + hat.addsppeed * level;
        return hatData;
    }

    /// <summary>
    /// Applies the formula to the caller's level rather than the saved one, with no early return. A
    /// level of 0 or below takes the first branch, so -1 gives hp minus one addhp.
    /// </summary>
    public static HatData CalculateHatAttribute(HatData hat,int equip,int level)
    {
        HatData hatData = new HatData();
        hatData.hp = 0;
        hatData.attack = 0;
        if (level <= 5)
        {
            hatData.hp = hat.hp + hat.addhp * level;
        }
        else if (level <= 10)
        {
            hatData.hp = hat.hp + hat.addhp * level + hat.c2;
        }
        else if (level <= 15)
        {
            hatData.hp = hat.hp + hat.addhp * level + hat.c2 + hat.c3;
        }
        else
        {
            hatData.hp = hat.hp + hat.addhp * level + hat.c2 + hat.c3 + hat.c4;
        }
        hatData.hit = hat.hit + hat.addhit * level;
        hatData.dodge = hat.dodge + hat.adddodge * level;
        hatData.speed = hat.speed + hat.addsppeed * level;
        return hatData;
    }
}
