/*
 * Parses a server string of gift-box rules and, when a screen calls OpenGiftOnPos, may open
 * matching gift-box windows and log the page jump. Each rule holds a box id, a screen position, a
 * percent chance and a remaining show count.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ShowGiftsBoxInfo
{
	public int GiftBoxId;
	public int PosId;
	public int Probability;
	public int ShowTimes;
}

public class ShowGiftsBoxManager : MonoBehaviour 
{
	private static ShowGiftsBoxManager self;
	private List<ShowGiftsBoxInfo> GiftsBoxInfo = new List<ShowGiftsBoxInfo>();
	public GameObject[] GiftsBoxs;
	
	public static ShowGiftsBoxManager Instances
	{
		get 
		{
			if (self == null) 
			{
				self = FindObjectOfType(typeof(ShowGiftsBoxManager)) as ShowGiftsBoxManager;
			}
			return self;
		}
	}
	
	public void GetArgs(string jsonData)
	{
		string[] str = jsonData.Split(',');
		foreach (string i in str)
		{
			AnalysisData(i);
		}
	}
	
	private void AnalysisData(string data)
	{
		string[] str = data.Split('_');
			
		ShowGiftsBoxInfo giftinfo = new ShowGiftsBoxInfo();
		giftinfo.GiftBoxId = int.Parse(str[0]);
		giftinfo.PosId = int.Parse(str[1]);
		giftinfo.Probability = int.Parse(str[2]);
		giftinfo.ShowTimes = int.Parse(str[3]);
		GiftsBoxInfo.Add(giftinfo);
	}
	
	public void OpenGiftOnPos(int pos)
	{
		if (!Loading.AutoOpenWindow || Application.internetReachability == NetworkReachability.NotReachable)
		{
			return;
		}
		// Iterates a copy so the Remove below does not break the enumeration.
		foreach (ShowGiftsBoxInfo i in GiftsBoxInfo.ToArray())
		{
			if (i.PosId != pos)
			{
				continue;
			}
			else
			{
				// Random.Range with ints yields 0 to 99, so chance 50 passes on rolls 0 to 50,
				// which is 51 of 100.
				if (i.ShowTimes <= 0 || Random.Range(0, 100) > i.Probability)
				{
					continue;
				}
				PageLog pgLog = new PageLog();
				pgLog.type = 1;
				switch (pos)
				{
				case 1:
					pgLog.OriPage = "封面界面";
					break;
				case 2:
					pgLog.OriPage = "人物选择界面";
					break;
				case 3:
					pgLog.OriPage = "关卡选择界面";
					break;
				case 4:
					pgLog.OriPage = "战斗失败界面";
					break;
				case 5:
					pgLog.OriPage = "战斗胜利界面";
					break;
				}
				// An already open or already bought box is not opened, yet the log is still sent,
				// without a goal page, and a show is still used up.
				switch (i.GiftBoxId)
				{
				case 1:
					if (GiftsBoxs[0].activeSelf || PlayerPrefs.GetString("isVip") == "true")
					{
						break;
					}
					GiftsBoxs[0].SetActive(true);
					pgLog.GoalPage = "至尊VIP界面";
					break;
				case 2:
					if (GiftsBoxs[1].activeSelf || PlayerPrefs.GetString("BigGift") == "true")
					{
						break;
					}
					GiftsBoxs[1].SetActive(true);
					pgLog.GoalPage = "奥特曼全明星界面";
					break;
				case 3:
					if (GiftsBoxs[2].activeSelf || PlayerPrefs.GetString("WeaponsGift") == "true")
					{
						break;
					}
					GiftsBoxs[2].SetActive(true);
					pgLog.GoalPage = "超神武器大礼包界面";
					break;
				case 4:
					if (GiftsBoxs[3].activeSelf || PlayerPrefs.GetString("isShouchong") == "true")
					{
						break;
					}
					GiftsBoxs[3].SetActive(true);
					pgLog.GoalPage = "首冲礼包界面";
					break;
				}
				pgLog.remark = string.Empty;
				Logment.self.setPageGoto(pgLog);

				i.ShowTimes --;
				if (i.ShowTimes <= 0)
				{
					GiftsBoxInfo.Remove(i);
				}
			}
		}
	}
}
