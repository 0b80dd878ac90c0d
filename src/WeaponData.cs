/*
 * Loads the weapon table from an XML resource and computes a weapon's stats at a level. Weapons
 * reuse HatData's record but fill attack and crit instead of hp, dodge and speed. The three
 * CalculateWeaponsAttribute overloads differ only in where the record and level come from: a table
 * slot, saved progress or the caller. All apply one formula: attack grows by addattack per level
 * plus one-off c2, c3 and c4 bonuses past levels 5, 10 and 15, while hit and crit grow linearly.
 */
using UnityEngine;
using Mono.Xml;
using System.Security;


public class WeaponData : HatData
{

    //构造武器
    public WeaponData() { }

    // 读取武器数据
    public static WeaponData[] readWeaponData(string xmlName, int Length)
    {
        SecurityParser sp = new SecurityParser();
        sp.LoadXml(Resources.Load(xmlName).ToString());
        SecurityElement se = sp.ToXml();
        WeaponData[] WeaponDatas = new WeaponData[Length];
        for (int i = 0; i < Length; i++)
        {
            WeaponDatas[i] = new WeaponData();
        }
        // Ids must run 1, 2, 3 in order among the "weapon" elements. An id out of place is skipped
        // and blocks all later matches, and more matches than Length make the write throw.
        int index = 1;
        foreach (SecurityElement s in se.Children)
        {
            if (s.Tag == "weapon")
            {
                if (s.Attribute("id") == index.ToString())
                {
                    WeaponDatas[index-1].id = int.Parse(s.Attribute("id"));
                    WeaponDatas[index-1].name = s.Attribute("name");
                    WeaponDatas[index-1].attack = int.Parse(s.Attribute("attack"));
                    WeaponDatas[index-1].addattack = int.Parse(s.Attribute("addattack"));
                    WeaponDatas[index-1].hit = int.Parse(s.Attribute("hit"));
                    WeaponDatas[index-1].crit = int.Parse(s.Attribute("crit"));
                    WeaponDatas[index-1].level = int.Parse(s.Attribute("level"));
                    WeaponDatas[index-1].diamond = int.Parse(s.Attribute("diamond"));
                    WeaponDatas[index-1].money = int.Parse(s.Attribute("money"));
                    WeaponDatas[index-1].addmoney = int.Parse(s.Attribute("addmoney"));
                    WeaponDatas[index-1].weaponstone = int.Parse(s.Attribute("Crystal"));
                    WeaponDatas[index-1].addweaponstone = int.Parse(s.Attribute("addCrystal"));
                    WeaponDatas[index-1].c2 = int.Parse(s.Attribute("c2"));
                    WeaponDatas[index-1].c3 = int.Parse(s.Attribute("c3"));
                    WeaponDatas[index-1].c4 = int.Parse(s.Attribute("c4"));
                    WeaponDatas[index-1].c2money = int.Parse(s.Attribute("c2money"));
                    WeaponDatas[index-1].c3money = int.Parse(s.Attribute("c3money"));
                    WeaponDatas[index-1].c4money = int.Parse(s.Attribute("c4money"));
                    WeaponDatas[index-1].addcrit = int.Parse(s.Attribute("addcrit"));
                    WeaponDatas[index-1].addhit = int.Parse(s.Attribute("addhit"));
                    index++;
                }
            }                
        }
        return WeaponDatas;
    }


    /// <summary>
    /// 计算武器攻击
    /// </summary>
    /// <returns></returns>
    public static WeaponData CalculateWeaponsAttribute(int weaponId, int level)
    {
        // weaponId is a 0-based slot, so the element with id 1 is weaponId 0, and it must be below
        // the table length of 30.
        WeaponData weapon = Loading.weapon[weaponId];
        WeaponData weaponData = new WeaponData();
        weaponData.hp = 0;
        weaponData.attack = 0;
        // For attack 20, addattack 4, c2 10, c3 15 and c4 30: level 5 gives 20 + 20 = 40, level 6
        // gives 20 + 24 + 10 = 54, and level 16 gives 20 + 64 + 10 + 15 + 30 = 139.
        if (level <= 5)
        {
            weaponData.attack = weapon.attack + weapon.addattack * level;
        }
        else if (level <= 10)
        {
            weaponData.attack = weapon.attack + weapon.addattack * level + weapon.c2;
        }
        else if (level <= 15)
        {
            weaponData.attack = weapon.attack + weapon.addattack * level + weapon.c2 + weapon.c3;
        }
        else
        {
            weaponData.attack = weapon.attack + weapon.addattack * level + weapon.c2 + weapon.c3 + weapon.c4;
        }
        // Only attack is tiered; hit and crit rise linearly, and every other stat of the result
        // stays 0 or default.
        weaponData.hit = weapon.hit + weapon.addhit * level;
        weaponData.crit = weapon.crit + weapon.addcrit * level;
        return weaponData;
    }

    /// <summary>
    /// 计算武器属性
    /// </summary>
    /// <returns></returns>
    public static WeaponData CalculateWeaponsAttribute(HatData weapon)
    {
        // A weapon with no saved level reads as level 0 and gets its base stats.
        int level = Loading.ReadLevel(weapon.name);
        WeaponData weaponData = new WeaponData();
        weaponData.hp = 0;
        weaponData.attack = 0;
        if (level <= 5)
        {
            weaponData.attack = weapon.attack + weapon.addattack * level;
        }
        else if (level <= 10)
        {
            weaponData.attack = weapon.attack + weapon.addattack * level + weapon.c2;
        }
        else if (level <= 15)
        {
            weaponData.attack = weapon.attack + weapon.addattack * level + weapon.c2 + weapon.c3;
        }
        else
        {
            weaponData.attack = weapon.attack + weapon.addattack * level + weapon.c2 + weapon.c3 + weapon.c4;
        }
        weaponData.hit = weapon.hit + weapon.addhit * level;
        weaponData.crit = weapon.crit + weapon.addcrit * level;
        return weaponData;
    }

    /// <summary>
    /// 根据等级计算武器属性
    /// </summary>
    /// <returns></returns>
    public static WeaponData CalculateWeaponsAttribute(HatData weapon,int level)
    {
        // Takes the level from the caller, so a level of 0 or below also takes the first branch,
        // and -1 subtracts one addattack from base attack.
        WeaponData weaponData = new WeaponData();
        weaponData.hp = 0;
        weaponData.attack = 0;
        if (level <= 5)
        {
            weaponData.attack = weapon.attack + weapon.addattack * level;
        }
        else if (level <= 10)
        {
            weaponData.attack = weapon.attack + weapon.addattack * level + weapon.c2;
        }
        else if (level <= 15)
        {
            weaponData.attack = weapon.attack + weapon.addattack * level + weapon.c2 + weapon.c3;
        }
        else
        {
            weaponData.attack = weapon.attack + weapon.addattack * level + weapon.c2 + weapon.c3 + weapon.c4;
        }
        weaponData.hit = weapon.hit + weapon.addhit * level;
        weaponData.crit = weapon.crit + weapon.addcrit * level;
        return weaponData;
    }
}
