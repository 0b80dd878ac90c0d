/*
 * Reads the pet table from an XML resource into PetData records of attack, growth, level cap and
 * experience values, which Loading keeps as its pet list.
 */
using UnityEngine;
using Mono.Xml;
using System.Security;

public class PetData
{
    public int id;
    public string name;
    public int attack;
    public int addattack;
    public int maxlevel;
    public int exp;
    public int addexp;

    //构造
    public PetData() { }

    // 读取宠物数据
    public static PetData[] readPetData(string xmlName, int Length)
    {
        SecurityParser sp = new SecurityParser();
        sp.LoadXml(Resources.Load(xmlName).ToString());
        SecurityElement se = sp.ToXml();
        PetData[] petDatas = new PetData[Length];
        for (int i = 0; i < Length; i++)
        {
            petDatas[i] = new PetData();
        }
        // Only "pet" elements are read, and only when their ids come in order from 1; the first
        // match fills slot 0. There is no upper id cap, so more matching elements than Length
        // makes the write throw.
        int index = 1;
        foreach (SecurityElement s in se.Children)
        {
            if (s.Tag == "pet")
            {
                if (s.Attribute("id") == index.ToString())
                {
                    petDatas[index - 1].id = int.Parse(s.Attribute("id"));
                    petDatas[index - 1].name = s.Attribute("name");
                    petDatas[index - 1].attack = int.Parse(s.Attribute("attack"));
                    petDatas[index - 1].addattack = int.Parse(s.Attribute("addattack"));
                    petDatas[index - 1].maxlevel = int.Parse(s.Attribute("maxlevel"));
                    petDatas[index - 1].exp = int.Parse(s.Attribute("exp"));
                    petDatas[index - 1].addexp = int.Parse(s.Attribute("addexp"));
                    index++;
                }
            }
        }
        return petDatas;
    }
}
