/*
 * Reads gem definitions from an XML text asset in Resources into a BlessData array of fixed size.
 * Only direct children of the parsed root are scanned, in document order. An element is taken only
 * when its tag matches and its id equals the next expected number, so the array fills for ids 1,
 * 2, 3 and so on. Slots that are never matched stay as blank BlessData with id 0.
 */
#pragma warning disable 0219

using UnityEngine;
using Mono.Xml;
using System.Security;
using System;

/// <summary>
/// The fields from id to lvup come from the XML. isLocked, totalExp and SoulStoneLv are per-copy
/// state that LoadData leaves at their defaults. The description and level-up code read only the
/// first nonzero stat field.
/// </summary>
public class BlessData
{
    public int id;//宝石id
    public string name;//宝石名字
    public int color;//宝石颜色
    public int exp;//宝石炼化经验
    public int money;//宝石出售价格
    public int attack;//宝石属性
    public int crit;
    public int hit;
    public int hp;
    public int def;
    public int dodge;
    public int hp5s;
    public int mp5s;
    public int blood;
    public int lvup;
    public bool isLocked;//宝石上锁属性
    public int totalExp;//宝石总经验
    public int SoulStoneLv;//宝石等级
}

public class ReadData : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Fixed form: reads resource zf and elements tagged zf1.
    /// </summary>
    public static BlessData[] LoadData(int lenth)
    {
        SecurityElement se;
        SecurityParser parser = new SecurityParser();
        //获取已添加的xml资源文件
        UnityEngine.Object obj = Resources.Load("zf");
        // The asset's ToString supplies the XML text; if the resource is missing, obj is null and
        // this line throws.
        parser.LoadXml(obj.ToString());
        se = parser.ToXml();
        BlessData[] bd = new BlessData[lenth];
        int i;
        for (i = 0; i < lenth; i++)
        {
            bd[i] = new BlessData();
        }
        int m = 0;
        foreach (SecurityElement sen in se.Children)//查找的文件为层状结构，每个标签下都有子标签
        {

            // With ids 1, 2, 4, 3: ids 1 and 2 fill slots 0 and 1, id 4 is skipped because 3 is
            // expected, then id 3 fills slot 2. Matching stops once m reaches lenth.
            if (sen.Tag == "zf1" && m < lenth)//foreach会循环所有标签，要求一个个按顺序自增，否则会被覆盖
            {
                if (sen.Attribute("id") == (m + 1).ToString())//id对应了数组的下标
                {
                    // Each attribute must be present and numeric, or int.Parse throws and the
                    // whole load fails. blood is read from the capitalized Blood attribute.
                    bd[m].id = int.Parse(sen.Attribute("id"));
                    bd[m].name = sen.Attribute("name");
                    bd[m].color = int.Parse(sen.Attribute("color"));
                    bd[m].exp = int.Parse(sen.Attribute("exp"));
                    bd[m].money = int.Parse(sen.Attribute("money"));
                    bd[m].attack = int.Parse(sen.Attribute("attack"));
                    bd[m].crit = int.Parse(sen.Attribute("crit"));
                    bd[m].hit = int.Parse(sen.Attribute("hit"));
                    bd[m].hp = int.Parse(sen.Attribute("hp"));
                    bd[m].def = int.Parse(sen.Attribute("def"));
                    bd[m].dodge = int.Parse(sen.Attribute("dodge"));
                    bd[m].hp5s = int.Parse(sen.Attribute("hp5s"));
                    bd[m].mp5s = int.Parse(sen.Attribute("mp5s"));
                    bd[m].blood = int.Parse(sen.Attribute("Blood"));
                    bd[m].lvup = int.Parse(sen.Attribute("lvup"));
                    m++;

                }
            }
        }
        return bd;
    }

    /// <summary>
    /// Same rules, with the resource name and element tag supplied by the caller.
    /// </summary>
    public static BlessData[] LoadData(string name, string tag, int lenth)
    {
        SecurityElement se;
        SecurityParser parser = new SecurityParser();
        //获取已添加的xml资源文件
        UnityEngine.Object obj = Resources.Load(name);
        parser.LoadXml(obj.ToString());
        se = parser.ToXml();
        BlessData[] bd = new BlessData[lenth];

        int i;
        for (i = 0; i < lenth; i++)
        {
            bd[i] = new BlessData();
        }
        int m = 0;

        foreach (SecurityElement sen in se.Children)//查找的文件为层状结构，每个标签下都有子标签
        {

            if (sen.Tag == tag && m < lenth)//foreach会循环所有标签，要求一个个按顺序自增，否则会被覆盖
            {
                if (sen.Attribute("id") == (m + 1).ToString())//id对应了数组的下标
                {
                    bd[m].id = int.Parse(sen.Attribute("id"));
                    bd[m].name = sen.Attribute("name");
                    bd[m].color = int.Parse(sen.Attribute("color"));
                    bd[m].exp = int.Parse(sen.Attribute("exp"));
                    bd[m].money = int.Parse(sen.Attribute("money"));
                    bd[m].attack = int.Parse(sen.Attribute("attack"));
                    bd[m].crit = int.Parse(sen.Attribute("crit"));
                    bd[m].hit = int.Parse(sen.Attribute("hit"));
                    bd[m].hp = int.Parse(sen.Attribute("hp"));
                    bd[m].def = int.Parse(sen.Attribute("def"));
                    bd[m].dodge = int.Parse(sen.Attribute("dodge"));
                    bd[m].hp5s = int.Parse(sen.Attribute("hp5s"));
                    bd[m].mp5s = int.Parse(sen.Attribute("mp5s"));
                    bd[m].blood = int.Parse(sen.Attribute("Blood"));
                    bd[m].lvup = int.Parse(sen.Attribute("lvup"));
                    m++;

                }
            }
        }
        return bd;
    }
}
