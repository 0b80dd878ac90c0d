/*
 * Shows the five talents and lets the player upgrade them with gold. On enable, the talents from
 * Loading.talent are placed into a fixed slot order by name, and ShowTDate fills each slot's
 * level, cost and current and next bonus. LvUp charges the cost through TopInterface.UseGold. Only
 * if the charge succeeds does it save the new level with Loading.SaveLevel, refresh the main power
 * value, spawn the upgrade effect and redraw. Levels are always read by talent name, so the slot
 * order must match every UI array. When PlayerPrefs "PlayTimes" is 4, tutorial steps 11 and 12 are
 * opened around the upgrade.
 */
using UnityEngine;
using UnityEngine.UI;



public class TalentInterface : MonoBehaviour {


    public Text[] Lv ;
    public Text[] NeedMoney;
    public GameObject[] BtnLvUp;
    public GameObject[] Maxlv;
    public Text[] Attr0;
    public Text[] Attr1;

    public GameObject[] point;
    public GameObject shengji;

    /// <summary>
    /// Filled by SortTalent in OnEnable. Slot i here drives Lv[i], NeedMoney[i], BtnLvUp[i],
    /// Maxlv[i], Attr0[i], Attr1[i] and point[i].
    /// </summary>
    public TalentData[] talent = new TalentData[5] ;



    void OnEnable()
    {
        // Teach.num must be set before the Teach object is activated, because Teach reads it in
        // its own OnEnable.
        if (PlayerPrefs.GetInt("PlayTimes") == 4)
        {
            Teach.num = 11;
            UIManager.Self.Teach.SetActive(true);
        }

        // The sort has to come first, since ShowTDate reads the talents by fixed index.
        talent = SortTalent(Loading.talent);  
        ShowTDate();
    }
    /// <summary>
    /// num is the slot index 0–4. Cost is level * addmoney + money; for example level 3, addmoney
    /// 100 and money 200 cost 500.
    /// </summary>
    public void LvUp(int num)
    {
        PageLog pagelog = new PageLog();
        pagelog.type = 2;
        pagelog.OriPage = "天赋界面";
        pagelog.GoalPage = "升级按钮";
        pagelog.remark = "天赋" + num;
        Logment.self.setPageGoto(pagelog);

        // On the tutorial run, 600 gold is added before the charge is attempted.
        if (PlayerPrefs.GetInt("PlayTimes") == 4)
        {
            GoodsManager.Instances.AddGoods(GoodsName.Gold, 600);
        }
	    // Arguments are the cost, id 37 + slot, level -9999, pos 26, and a play-data string built
	    // from the id, the level being bought and FigureInterface.AtmLevel. When gold is short,
	    // UseGold opens the pay popup and returns false, so nothing below runs.
	    if (TopInterface.self.UseGold((Loading.ReadLevel(talent[num].name) * talent[num].addmoney+ talent[num].money), 37 + num, -9999, 26, ("5_" + (37 + num) + "_" + (Loading.ReadLevel(talent[num].name) + 1) + "_" + "0_" + FigureInterface.AtmLevel + "_" + "-9999")))
		{	    
		    int  ll= Loading.ReadLevel(talent[num].name);
		ll++;
		Loading.SaveLevel(talent[num].name, ll);
		MainUI.self.SetBigPower();
		// The effect appears at the clicked slot's point transform.
		Data.Self.UiPool.Spawn(shengji, point[num].transform.position, Quaternion.identity);
		ShowTDate();
        // Tutorial step 12 follows only a successful upgrade.
        if (PlayerPrefs.GetInt("PlayTimes") == 4)
        {
            Teach.num = 12;
            UIManager.Self.Teach.SetActive(true);
        }
		}
	}
    /// <summary>
    /// Attr0 shows base + level * increment and Attr1 shows base + (level + 1) * increment. Slots
    /// 0–4 use mp, crit, hp, hit and dodge. For example hp 50, addhp 10 and level 2 give 70 now and
    /// 80 next.
    /// </summary>
    private void ShowTDate()
    {
        Attr0[0].text = talent[0].name + "值增加" + (talent[0].mp + Loading.ReadLevel(talent[0].name) * talent[0].addmp);
        Attr1[0].text = talent[0].name + "值增加" + (talent[0].mp + (Loading.ReadLevel(talent[0].name) + 1) * talent[0].addmp);
        Attr0[1].text = talent[1].name + "值增加" + (talent[1].crit + Loading.ReadLevel(talent[1].name) * talent[1].addcrit);
        Attr1[1].text = talent[1].name + "值增加" + (talent[1].crit + (Loading.ReadLevel(talent[1].name) + 1) * talent[1].addcrit);
        Attr0[2].text = talent[2].name + "值增加" + (talent[2].hp + Loading.ReadLevel(talent[2].name) * talent[2].addhp);
        Attr1[2].text = talent[2].name + "值增加" + (talent[2].hp + (Loading.ReadLevel(talent[2].name) + 1) * talent[2].addhp);
        Attr0[3].text = talent[3].name + "值增加" + (talent[3].hit + Loading.ReadLevel(talent[3].name) * talent[3].addhit);
        Attr1[3].text = talent[3].name + "值增加" + (talent[3].hit + (Loading.ReadLevel(talent[3].name) + 1) * talent[3].addhit);
        Attr0[4].text = talent[4].name + "值增加" + (talent[4].dodge + Loading.ReadLevel(talent[4].name) * talent[4].adddodge);
        Attr1[4].text = talent[4].name + "值增加" + (talent[4].dodge + (Loading.ReadLevel(talent[4].name) + 1) * talent[4].adddodge);
        for (int i = 0; i  < 5 ; i++)
		{
		    Lv[i].text = Loading.ReadLevel(talent[i].name).ToString();
		    NeedMoney[i].text = (Loading.ReadLevel(talent[i].name)*talent[i].addmoney + talent[i].money).ToString();
		// A level of 10 or more counts as max. The slot's upgrade button is hidden, Maxlv is
		// shown, the next-level text is replaced and the cost label is hidden.
		if (Loading.ReadLevel(talent[i].name)>= 10)
		{
		BtnLvUp[i].SetActive(false);
		Maxlv[i].SetActive(true);
		Attr1[i].text = "满级";
		NeedMoney[i].text = "0";
		NeedMoney[i].gameObject.SetActive(false);
		}
		}
       
    }
	/// <summary>
	/// Returns an array of the input's length, with each talent placed into a slot by its name. An
	/// entry with any other name is dropped. A name that is absent leaves its slot null. If a name
	/// appears twice, the later entry wins.
	/// </summary>
	TalentData[] SortTalent(TalentData[] talent)
	{
	TalentData[] cco = new TalentData[talent.Length];
	for(int i = 0 ; i < talent.Length; i++)
		{
	    if (talent[i].name == "魔法")
		     {
		     cco[0] = talent[i];
		     }

	    if (talent[i].name == "暴击")
		     {
		     cco[1] = talent[i];
		     }

	    if (talent[i].name == "生命")
		     {
		     cco[2] = talent[i];
		     }

	    if (talent[i].name == "命中")
		     {
		     cco[3] = talent[i];
		     }

	    if (talent[i].name == "闪避")
		     {
		     cco[4] = talent[i];
		     }

		}
		return cco;
	}
}
