/*
 * Builds the talent table from an XML resource: readTalentData makes Length empty rows, then fills
 * them in document order from the talent elements whose id attribute counts up from 1, parsing
 * every number with int.Parse.
 */
using UnityEngine;
using Mono.Xml;
using System.Security;

/// <summary>
/// A talent row of the Talent table: the gold a level costs (money + level * addmoney) and the
/// stat it gives (base + level * add).
/// </summary>
public class TalentData
{
    public string name = string.Empty;
    public int money;
    public int addmoney;
    public int mp;
    public int addmp;
    public int crit;
    public int addcrit;
    public int hp;
    public int addhp;
    public int hit;
    public int addhit;
    public int dodge;
    public int adddodge;

    public TalentData() { }

    // 读取天赋数据
    public static TalentData[] readTalentData(string xmlName, int Length)
    {
        SecurityParser sp = new SecurityParser();
        sp.LoadXml(Resources.Load(xmlName).ToString());
        SecurityElement se = sp.ToXml();
        // Every slot gets a fresh TalentData first, so a slot that no element reaches keeps an
        // empty name and zero costs and stats rather than being null.
        TalentData[] TalentDatas = new TalentData[Length];
        for (int i = 0; i < Length; i++)
        {
            TalentDatas[i] = new TalentData();
        }
        int index = 1;
        foreach (SecurityElement s in se.Children)
        {
            // Elements with any other tag are passed over without moving the count.
            if (s.Tag == "talent")
            {
                // Only the element whose id equals the next expected number is taken; with ids 1,
                // 3, 2 in that order, 1 and 2 are read but 3 is skipped, since it arrives while 2
                // is awaited.
                if (s.Attribute("id") == index.ToString())
                {
                    TalentDatas[index - 1].name = s.Attribute("name");
                    TalentDatas[index - 1].money = int.Parse(s.Attribute("money"));
                    TalentDatas[index - 1].addmoney = int.Parse(s.Attribute("addmoney"));
                    TalentDatas[index - 1].mp = int.Parse(s.Attribute("mp"));
                    TalentDatas[index - 1].addmp = int.Parse(s.Attribute("addmp"));
                    TalentDatas[index - 1].crit = int.Parse(s.Attribute("crit"));
                    TalentDatas[index - 1].addcrit = int.Parse(s.Attribute("addcrit"));
                    TalentDatas[index - 1].hp = int.Parse(s.Attribute("hp"));
                    TalentDatas[index - 1].addhp = int.Parse(s.Attribute("addhp"));
                    TalentDatas[index - 1].hit = int.Parse(s.Attribute("hit"));
                    TalentDatas[index - 1].addhit = int.Parse(s.Attribute("addhit"));
                    TalentDatas[index - 1].dodge = int.Parse(s.Attribute("dodge"));
                    TalentDatas[index - 1].adddodge = int.Parse(s.Attribute("adddodge"));
                    index++;
                }
            }
        }
        return TalentDatas;
    }
}
