/*
 * Runs a limited-time offer window that shows one offer panel, indexed 0 to 7. The panel is drawn
 * at random from the offers not yet bought, and the pick is kept in PlayerPrefs under "CurrPanel".
 * OnEnable redraws through SetPanel when the hour stored in "SaleTime" differs from the current
 * hour, or when Loading already records the stored offer as owned. BtnBuy charges diamonds through
 * TopInterface, and BuyGet then grants the item and logs the purchase. The offer is then flagged
 * under "PanelisBuy"+index, which keeps it out of SetPanel's random pool. Update shows the time
 * left until the next hour.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class FlashSaleFace : MonoBehaviour {

	/// <summary>
	/// Offer panels indexed by offer id; OnEnable, SetPanel, BtnBuy and BuyGet all use the same
	/// index, so element 7 has to be the panel whose purchase grants the five stone kinds.
	/// </summary>
	public GameObject[] Panel;
	/// <summary>
	/// num and n are scratch for SetPanel: n holds the indices still for sale and num says how many
	/// of its leading slots are filled.
	/// </summary>
	private int num;
	private int[] n;
	/// <summary>
	/// Hour stored in "SaleTime" by the last SetPanel call, or -1 when none was stored, so the
	/// first open always redraws.
	/// </summary>
	private int tim;
	public static FlashSaleFace self;
	private int CurrPanel;
	

	void OnEnable () 
	{
		self = this;
		AudioManager.self.Plays (3);

		tim = PlayerPrefs.GetInt ("SaleTime",-1);
		// The offer lasts for the clock hour it was drawn in. A draw at 13:50 is redrawn when the
		// window opens at 14:05 (14 - 13 = 1) and kept at 13:59. A new day at the same hour keeps
		// the old pick.
		if(DateTime.Now.Hour - tim != 0)
		{
			CurrPanel = SetPanel();
			PlayerPrefs.SetInt("CurrPanel", CurrPanel);
		}

		// Shows the stored offer, but if Loading reports it owned, flags it bought and draws a
		// replacement, which SetPanel activates itself. Offer 7 is shown without an ownership
		// check.
		switch(PlayerPrefs.GetInt ("CurrPanel"))
		{

		case 7:
			Panel[7].SetActive (true);
			break;
		case 5:
			if(Loading.ReadisBuy("奥特光环")){
				PlayerPrefs.SetInt ("PanelisBuy"+5, 1);
				CurrPanel = SetPanel();
				PlayerPrefs.SetInt("CurrPanel", CurrPanel);
			}else{
				Panel[5].SetActive (true);
			}
			break;
		case 2:
			if(Loading.ReadisBuy("饥寒双刃")){
				PlayerPrefs.SetInt ("PanelisBuy"+2, 1);
				CurrPanel = SetPanel();
				PlayerPrefs.SetInt("CurrPanel", CurrPanel);
			}else{
				Panel[2].SetActive (true);
			}
			break;
		case 1:
			if(Loading.ReadisBuy("饥寒手环")){
				PlayerPrefs.SetInt ("PanelisBuy"+1, 1);
				CurrPanel = SetPanel();
				PlayerPrefs.SetInt("CurrPanel", CurrPanel);
			}else{
				Panel[1].SetActive (true);
			}
			break;
		case 0:
			if(Loading.ReadisBuy("饥寒宽刃")){
				PlayerPrefs.SetInt ("PanelisBuy"+0, 1);
				CurrPanel = SetPanel();
				PlayerPrefs.SetInt("CurrPanel", CurrPanel);
			}else{
				Panel[0].SetActive (true);
			}
			break;
		case 4:
			if(Loading.ReadisBuy("银河火花")){
				PlayerPrefs.SetInt ("PanelisBuy"+4, 1);
				CurrPanel = SetPanel();
				PlayerPrefs.SetInt("CurrPanel", CurrPanel);
			}else{
				Panel[4].SetActive (true);
			}
			break;
		case 3:
			if(Loading.ReadisBuy("梦比优斯气息")){
				PlayerPrefs.SetInt ("PanelisBuy"+3, 1);
				CurrPanel = SetPanel();
				PlayerPrefs.SetInt("CurrPanel", CurrPanel);
			}else{
				Panel[3].SetActive (true);
			}
			break;
		case 6:
			if(Loading.ReadisBuy("泰罗徽章")){
				PlayerPrefs.SetInt ("PanelisBuy"+6, 1);
				CurrPanel = SetPanel();
				PlayerPrefs.SetInt("CurrPanel", CurrPanel);
			}else{
				Panel[6].SetActive (true);
			}
			break;

		}

	}
	
	int SetPanel()
	{

		// With eight panels and offers 0 and 2 bought, n starts {1,3,4,5,6,7} and num is 6, so a
		// is drawn from 0 to 5.
		num = 0;
		n = new int[Panel.Length];
		for (int i = 0; i < Panel.Length; i++) {
			
			if(PlayerPrefs.GetInt("PanelisBuy"+i) == 1)
				continue;
			n[num++] = i;
		}
		// When every offer is bought, n[0] becomes 7 and num stays 0; Unity's Random.Range(0, 0)
		// returns 0, so panel 7 is shown.
		if(num == 0)
			n [0] = 7;
		int a = UnityEngine.Random.Range (0, num);
		// Hides every panel first so only the drawn one stays visible.
		for (int i1 = 0; i1 < Panel.Length; i1++) {
			Panel[i1].SetActive(false);
		}
		Panel [n [a]].SetActive (true);
		// Restamps the hour so OnEnable keeps this pick until the clock hour changes.
		PlayerPrefs.SetInt ("SaleTime",DateTime.Now.Hour);
		return n [a];
	}
	

	/// <summary>
	/// Hides the window, which makes OnDisable stop the audio.
	/// </summary>
	public void Exit (int num)
	{

		gameObject.SetActive (false);

	}
	public void BtnBuy(int num)
	{
		// Offers 3 to 7 cost 150 diamonds and 0 to 2 cost 300. The second UseDiamond argument is
		// the offer id plus 45: offer 4 gives 49 and the tag "1_49_0_0_<AtmLevel>_-9999". Offer 7
		// passes 57 instead. When UseDiamond returns false, nothing is granted or flagged.
		if (num == 3 ||num == 4 ||num == 5||num == 6||num == 7) 
		{
			if(num == 7) {
				if(!TopInterface.self.UseDiamond(150,57, -9999, 29, "1_" + 57 + "_0_0_" + FigureInterface.AtmLevel + "_-9999"))
					return;
			}
			else
			if(!TopInterface.self.UseDiamond(150,num + 45, -9999, 29, "1_" + (num + 45).ToString() + "_0_0_" + FigureInterface.AtmLevel + "_-9999"))
				return;
			
			// Grants first, then saves the bought flag so SetPanel leaves this offer out of later
			// draws.
			BuyGet(num);
			PlayerPrefs.SetInt ("PanelisBuy"+num, 1);
			PlayerPrefs.SetInt ("SaleTime0",DateTime.Now.Hour);
			Panel[num].SetActive(false);
			gameObject.SetActive(false);
			
		}
		else
		{
			if(!TopInterface.self.UseDiamond(300,num + 45, -9999, 29, "1_" + (num + 45).ToString() + "_0_0_" + FigureInterface.AtmLevel + "_-9999"))
				return;
			BuyGet(num);
			PlayerPrefs.SetInt ("PanelisBuy"+num, 1);
			PlayerPrefs.SetInt ("SaleTime0",DateTime.Now.Hour);
			Panel[num].SetActive(false);
			gameObject.SetActive(false);
			AudioManager.self.Plays (4);
		}
	}
	

	public Text timeshow;
	void Update () {
		// Counts down to the next full hour, when OnEnable would draw a new offer. At 10:42:15.300
		// it shows 17'44"6, where the last digit is tenths: (999 - 300) / 100 = 6 in integer
		// division.
		timeshow.text = "" + (59 - DateTime.Now.Minute) + "'" + (59 - DateTime.Now.Second) + "\"" + ((999 - DateTime.Now.Millisecond) /100);

	}

	/// <summary>
	/// Logs a page record through Logment and grants the offer. Offer 7 adds 100 of each of the
	/// five stone kinds. Offers 0 to 6 save ownership through Loading.SaveIsBuy under the same name
	/// OnEnable checks. HollowsInterface or WeaponInterface is refreshed only when its static
	/// instance exists.
	/// </summary>
	void BuyGet(int id)
	{
		PageLog pagelog = new PageLog ();
		switch (id) {
		case 7:
			pagelog.type = 2;
			pagelog.OriPage = "限时抢购界面";
			pagelog.GoalPage = "购买宝石";
			pagelog.remark = "抢购宝石";
			Logment.self.setPageGoto(pagelog);
			GoodsManager.Instances.AddGoods (GoodsName.PurpleS, 100);
			GoodsManager.Instances.AddGoods (GoodsName.BlueS, 100);
			GoodsManager.Instances.AddGoods (GoodsName.RedS, 100);
			GoodsManager.Instances.AddGoods (GoodsName.GreenS, 100);
			GoodsManager.Instances.AddGoods (GoodsName.YellowS, 100);
			if(HollowsInterface.self != null)
			{
				HollowsInterface.self.UpdateStone();
				HollowsInterface.self.BuyStonePanel.SetActive(false);
			}
			break;
		case 5:
			pagelog.type = 2;
			pagelog.OriPage = "限时抢购界面";
			pagelog.GoalPage = "购买奥特光环";
			pagelog.remark = "抢购奥特光环";
			Logment.self.setPageGoto(pagelog);
			Loading.SaveIsBuy("奥特光环",true);
			if(HollowsInterface.self != null)
			{
				HollowsInterface.self.SelectHollows(0);
			}
			break;
		case 2:
			pagelog.type = 2;
			pagelog.OriPage = "限时抢购界面";
			pagelog.GoalPage = "购买饥寒双刃";
			pagelog.remark = "抢购饥寒双刃";
			Logment.self.setPageGoto(pagelog);
			Loading.SaveIsBuy("饥寒双刃",true);
			if(WeaponInterface.self != null)
			{
				WeaponInterface.self.UpdateBtn();
			}
			break;
		case 1:
			pagelog.type = 2;
			pagelog.OriPage = "限时抢购界面";
			pagelog.GoalPage = "购买饥寒手环";
			pagelog.remark = "抢购饥寒手环";
			Logment.self.setPageGoto(pagelog);
			Loading.SaveIsBuy("饥寒手环",true);
			if(WeaponInterface.self != null)
			{
				WeaponInterface.self.UpdateBtn();
			}
			break;
		case 0:
			pagelog.type = 2;
			pagelog.OriPage = "限时抢购界面";
			pagelog.GoalPage = "购买饥寒宽刃";
			pagelog.remark = "抢购饥寒宽刃";
			Logment.self.setPageGoto(pagelog);
			Loading.SaveIsBuy("饥寒宽刃",true);
			if(WeaponInterface.self != null)
			{
				WeaponInterface.self.UpdateBtn();
			}
			break;
		case 4:
			pagelog.type = 2;
			pagelog.OriPage = "限时抢购界面";
			pagelog.GoalPage = "购买银河火花";
			pagelog.remark = "抢购银河火花";
			Logment.self.setPageGoto(pagelog);
			Loading.SaveIsBuy("银河火花",true);
			if(HollowsInterface.self != null)
			{
				HollowsInterface.self.SelectHollows(0);
			}
			break;
		case 3:
			pagelog.type = 2;
			pagelog.OriPage = "限时抢购界面";
			pagelog.GoalPage = "购买梦比优斯气息";
			pagelog.remark = "抢购梦比优斯气息";
			Logment.self.setPageGoto(pagelog);
			Loading.SaveIsBuy("梦比优斯气息",true);
			if(HollowsInterface.self != null)
			{
				HollowsInterface.self.SelectHollows(0);
			}
			break;
		case 6:
			pagelog.type = 2;
			pagelog.OriPage = "限时抢购界面";
			pagelog.GoalPage = "购买泰罗徽章";
			pagelog.remark = "抢购泰罗徽章";
			Logment.self.setPageGoto(pagelog);
			Loading.SaveIsBuy("泰罗徽章",true);
			if(HollowsInterface.self != null)
			{
				HollowsInterface.self.SelectHollows(0);
			}
			break;
		}
	}

	void OnDisable()
	{
		AudioManager.self.Stops ();
	}

}
