using UnityEngine;
using Mono.Xml;
using System.Security;

/// <summary>
/// A hero row of the Hero table, with the hero's six weapons and three hats, clothes and shoes
/// that Loading hands out from the shared tables.
/// </summary>
public class ATMData
{
    public int id;//从1开始
    public string name = string.Empty;
    public int hp;
    public int mp;
    public int attack;
    public int crit;
    public int hit;
    public int dodge;
    public int speed;
    public int def;
    public int mp5s;
    public int hp5s;
    public int suckBlood;
    public int critDamage;
    public int exp;
    public int addexp;
    public SoulStone stoneAttribute;
    public WeaponData[] weapon = new WeaponData[6];
    public HatData[] hat = new HatData[3];
    public HatData[] clothes = new HatData[3];
    public HatData[] shoes = new HatData[3];

    public ATMData() { }

    // 读取英雄数据
    public static ATMData[] readATMData(string xmlName, int Length)
    {
        SecurityParser sp = new SecurityParser();
        sp.LoadXml(Resources.Load(xmlName).ToString());
        SecurityElement se = sp.ToXml();
        ATMData[] ATMDatas = new ATMData[Length];
        for (int i = 0; i < Length; i++)
        {
            ATMDatas[i] = new ATMData();
        }
        int index = 1;
        foreach (SecurityElement s in se.Children)
        {
            if (s.Tag == "hero")
            {
                if (s.Attribute("id") == index.ToString())
                {
                    ATMDatas[index - 1].id = int.Parse(s.Attribute("id"));
                    ATMDatas[index - 1].name = s.Attribute("name");
                    ATMDatas[index - 1].hp = int.Parse(s.Attribute("hp"));
                    ATMDatas[index - 1].mp = int.Parse(s.Attribute("mp"));
                    ATMDatas[index - 1].attack = int.Parse(s.Attribute("attack"));
                    ATMDatas[index - 1].crit = int.Parse(s.Attribute("crit"));
                    ATMDatas[index - 1].hit = int.Parse(s.Attribute("hit"));
                    ATMDatas[index - 1].dodge = int.Parse(s.Attribute("dodge"));
                    ATMDatas[index - 1].speed = int.Parse(s.Attribute("speed"));
                    ATMDatas[index - 1].exp = int.Parse(s.Attribute("exp"));
                    ATMDatas[index - 1].addexp = int.Parse(s.Attribute("addexp"));
                    index++;
                }
            }
        }
        return ATMDatas;
    }

    /// <summary>
    /// 计算英雄等级属性: each level above the first adds a tenth of the base hp, mp and attack;
    /// crit, hit, dodge and speed stay as the table gives them.
    /// </summary>
    public static ATMData CalculateEquipmentAttribute(ATMData atm, int level)
    {
        ATMData atmData = new ATMData();
        atmData.id = atm.id;
        atmData.name = atm.name;
        atmData.hp = atm.hp + atm.hp * level / 10;
        atmData.mp = atm.mp + atm.mp * level / 10;
        atmData.attack = atm.attack + atm.attack * level / 10;
        atmData.crit = atm.crit;
        atmData.hit = atm.hit;
        atmData.dodge = atm.dodge;
        atmData.speed = atm.speed;
        return atmData;
    }

    /// <summary>
    /// The same for the hero at index id (0-based) of the table.
    /// </summary>
    public static ATMData CalculateEquipmentAttribute(int id, int level)
    {
        return CalculateEquipmentAttribute(Loading.atm[id], level);
    }
}
