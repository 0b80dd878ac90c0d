using UnityEngine;
using Mono.Xml;
using System.Security;

/// <summary>
/// An armament piece of the Equipment table; every hero gets the sum of all pieces at their
/// saved levels.
/// </summary>
public class EquipmentData
{
    public string name = string.Empty;
    public int hp;
    public int mp;
    public int attack;
    public int dodge;
    public int speed;

    public EquipmentData() { }

    // 读取装备数据
    public static EquipmentData[] readEquipmentData(string xmlName, int Length)
    {
        SecurityParser sp = new SecurityParser();
        sp.LoadXml(Resources.Load(xmlName).ToString());
        SecurityElement se = sp.ToXml();
        EquipmentData[] EquipmentDatas = new EquipmentData[Length];
        for (int i = 0; i < Length; i++)
        {
            EquipmentDatas[i] = new EquipmentData();
        }
        int index = 1;
        foreach (SecurityElement s in se.Children)
        {
            if (s.Tag == "equipment")
            {
                if (s.Attribute("id") == index.ToString())
                {
                    EquipmentDatas[index - 1].name = s.Attribute("name");
                    EquipmentDatas[index - 1].hp = int.Parse(s.Attribute("hp"));
                    EquipmentDatas[index - 1].mp = int.Parse(s.Attribute("mp"));
                    EquipmentDatas[index - 1].attack = int.Parse(s.Attribute("attack"));
                    EquipmentDatas[index - 1].dodge = int.Parse(s.Attribute("dodge"));
                    EquipmentDatas[index - 1].speed = int.Parse(s.Attribute("speed"));
                    index++;
                }
            }
        }
        return EquipmentDatas;
    }

    /// <summary>
    /// 计算装备属性: a piece at level 1 gives its table values, and each level above adds a
    /// tenth of them.
    /// </summary>
    static void Add(EquipmentData sum, EquipmentData piece, int level)
    {
        if (level <= 0)
        {
            return;
        }
        sum.hp += piece.hp + piece.hp * (level - 1) / 10;
        sum.mp += piece.mp + piece.mp * (level - 1) / 10;
        sum.attack += piece.attack + piece.attack * (level - 1) / 10;
        sum.dodge += piece.dodge + piece.dodge * (level - 1) / 10;
        sum.speed += piece.speed + piece.speed * (level - 1) / 10;
    }

    /// <summary>
    /// The player's own pieces, those bought, at the levels saved under their names.
    /// </summary>
    public static EquipmentData CalculateEquipmentAttribute(EquipmentData[] equipments)
    {
        EquipmentData sum = new EquipmentData();
        for (int i = 0; i < equipments.Length; i++)
        {
            if (Loading.ReadisBuy(equipments[i].name))
            {
                Add(sum, equipments[i], Loading.ReadLevel(equipments[i].name));
            }
        }
        return sum;
    }

    /// <summary>
    /// An arena player's pieces: ids into the Equipment table with their levels.
    /// </summary>
    public static EquipmentData CalculateEquipmentAttribute(OtherInfo_[] hollows)
    {
        EquipmentData sum = new EquipmentData();
        if (hollows == null)
        {
            return sum;
        }
        for (int i = 0; i < hollows.Length; i++)
        {
            Add(sum, Loading.equipment[hollows[i].id], hollows[i].Level);
        }
        return sum;
    }
}
