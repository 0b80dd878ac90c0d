/*
 * Keeps the player's currency and item counts in static fields, loaded from PlayerPrefs in Awake.
 * AddGoods and UseGoods change a count and write it straight back under the same key, so the
 * static value and the saved one stay equal. Gold and Diamond changes also refresh TopInterface's
 * display. Other code reaches these methods through Instances, which finds the scene's
 * GoodsManager on first use.
 */
using UnityEngine;

public class GoodsManager : MonoBehaviour
{
	public static int Gold;//金币
	public static int Diamond;//钻石
	public static int ReLiveStone;//复活石

	public static int BlueStone;//蓝色强化石
	public static int PurpleStone;//紫色强化石
	public static int RedStone;//红色强化石
	public static int GreenStone;//绿色强化石
	public static int YellowStone;//黄色强化石

	public static int BigBook;//大型武魂之书
	public static int SmallBook;//小型武魂之书

	public static int WeaponStone;//武器强化石
	public static int BlueBook;//蓝色武魂之书
	public static int PurpleBook;//紫色武魂之书
	public static int YellowBook;//黄色武魂之书

	/// <summary>
	/// Cached instance returned by Instances, set either in Start or by the lazy lookup.
	/// </summary>
	public static GoodsManager goodsManager;

	/// <summary>
	/// Number of GoodsManager objects that have run Start, shared by all of them.
	/// </summary>
	private static int instances;
	
	public static GoodsManager Instances {
		get {
			// FindObjectOfType returns null when no active GoodsManager exists, so Instances can
			// still return null.
			if (goodsManager == null) {
				goodsManager = (GoodsManager)FindObjectOfType (typeof(GoodsManager));
			}
			return goodsManager;
		}
	}

	void Start ()
	{
		// instances is shared by every object, so a second one logs an error and is not used.
		instances++;
		if (instances > 1)
			Debug.LogError ("多个GoodsManager实例");
		else
			goodsManager = this;
	}

	void Awake()
	{
		// Loading in Awake fills the counts before Start runs on objects present at scene load. A
		// second instance reloads them too, overwriting the statics with the saved values.
		LoadGoods ();
	}

	//读取物品数量
	public void LoadGoods ()
	{
		// A missing key reads as 0, so a new save starts with nothing. Each key equals the name of
		// the GoodsName member handled below, which QueryNum relies on.
		Gold = PlayerPrefs.GetInt ("Gold");
		Diamond = PlayerPrefs.GetInt ("Diamond");
		ReLiveStone = PlayerPrefs.GetInt ("ReLiveStone");
		
		BlueStone = PlayerPrefs.GetInt ("BlueS");
		PurpleStone = PlayerPrefs.GetInt ("PurpleS");
		RedStone = PlayerPrefs.GetInt ("RedS");
		GreenStone = PlayerPrefs.GetInt ("GreenS");
		YellowStone = PlayerPrefs.GetInt ("YellowS");
		
		BigBook = PlayerPrefs.GetInt ("BigBook");
		SmallBook = PlayerPrefs.GetInt ("SmallBook");
		
		WeaponStone = PlayerPrefs.GetInt ("WeaponStone");
		BlueBook = PlayerPrefs.GetInt ("BlueBook");
		PurpleBook = PlayerPrefs.GetInt ("PurpleBook");
		YellowBook = PlayerPrefs.GetInt ("YellowBook");
	}

	//添加物品
	public void AddGoods (GoodsName Name, int GoodsNum)
	{
		// Adds to the count and saves it at once, and a negative GoodsNum lowers it. Example: with
		// Gold at 500, AddGoods(GoodsName.Gold, 120) stores 620 under "Gold".
		switch (Name) {
		case GoodsName.Gold:
			Gold += GoodsNum;
			PlayerPrefs.SetInt ("Gold", Gold);
			if (TopInterface.self != null)
				TopInterface.self.UpdateGold ();
			break;
		case GoodsName.Diamond:
			Diamond += GoodsNum;
			PlayerPrefs.SetInt ("Diamond", Diamond);
			if (TopInterface.self != null) {
				TopInterface.self.UpdateDiamond ();
			}
			break;
		case GoodsName.ReLiveStone:
			ReLiveStone += GoodsNum;
			PlayerPrefs.SetInt ("ReLiveStone", ReLiveStone);
			break;
		case GoodsName.BlueS:
			BlueStone += GoodsNum;
			PlayerPrefs.SetInt ("BlueS", BlueStone);
			break;
		case GoodsName.PurpleS:
			PurpleStone += GoodsNum;
			PlayerPrefs.SetInt ("PurpleS", PurpleStone);
			break;
		case GoodsName.RedS:
			RedStone += GoodsNum;
			PlayerPrefs.SetInt("RedS", RedStone);
				break;
		case GoodsName.GreenS:
			GreenStone += GoodsNum;
			PlayerPrefs.SetInt ("GreenS", GreenStone);
			break;
		case GoodsName.YellowS:
			YellowStone += GoodsNum;
			PlayerPrefs.SetInt ("YellowS", YellowStone);
			break;
		case GoodsName.BigBook:
			BigBook += GoodsNum;
			PlayerPrefs.SetInt ("BigBook", BigBook);
			break;
		case GoodsName.SmallBook:
			SmallBook += GoodsNum;
			PlayerPrefs.SetInt ("SmallBook", SmallBook);
			break;
		case GoodsName.WeaponStone:
			WeaponStone += GoodsNum;
			PlayerPrefs.SetInt ("WeaponStone", WeaponStone);
			break;
		case GoodsName.BlueBook:
			BlueBook += GoodsNum;
			PlayerPrefs.SetInt ("BlueBook", BlueBook);
			break;
		case GoodsName.PurpleBook:
			PurpleBook += GoodsNum;
			PlayerPrefs.SetInt ("PurpleBook", PurpleBook);
			break;
		case GoodsName.YellowBook:
			YellowBook += GoodsNum;
			PlayerPrefs.SetInt ("YellowBook", YellowBook);
			break;
		}
	}

	//消耗物品
	public void UseGoods (GoodsName Name, int GoodsNum)
	{
		// Subtracts without checking the balance, so a caller that needs a floor must compare the
		// count first. Results below zero are stored as they are.
		switch (Name) {
		case GoodsName.Gold:
			Gold -= GoodsNum;
			PlayerPrefs.SetInt ("Gold", Gold);
			TopInterface.self.UpdateGold ();
			break;
		case GoodsName.Diamond:
			Diamond -= GoodsNum;
			PlayerPrefs.SetInt ("Diamond", Diamond);
			TopInterface.self.UpdateDiamond ();
			break;
		case GoodsName.ReLiveStone:
			ReLiveStone -= GoodsNum;
			PlayerPrefs.SetInt ("ReLiveStone", ReLiveStone);
			break;
		case GoodsName.BlueS:
			BlueStone -= GoodsNum;
			PlayerPrefs.SetInt ("BlueS", BlueStone);
			break;
		case GoodsName.PurpleS:
			PurpleStone -= GoodsNum;
			PlayerPrefs.SetInt ("PurpleS", PurpleStone);
			break;
		case GoodsName.RedS:
			RedStone -= GoodsNum;
			PlayerPrefs.SetInt("RedS", RedStone);
				break;
		case GoodsName.GreenS:
			GreenStone -= GoodsNum;
			PlayerPrefs.SetInt ("GreenS", GreenStone);
			break;
		case GoodsName.YellowS:
			YellowStone -= GoodsNum;
			PlayerPrefs.SetInt ("YellowS", YellowStone);
			break;
		case GoodsName.BigBook:
			BigBook -= GoodsNum;
			PlayerPrefs.SetInt ("BigBook", BigBook);
			break;
		case GoodsName.SmallBook:
			SmallBook -= GoodsNum;
			PlayerPrefs.SetInt ("SmallBook", SmallBook);
			break;
		case GoodsName.WeaponStone:
			WeaponStone -= GoodsNum;
			PlayerPrefs.SetInt ("WeaponStone", WeaponStone);
			break;
		case GoodsName.BlueBook:
			BlueBook -= GoodsNum;
			PlayerPrefs.SetInt ("BlueBook", BlueBook);
			break;
		case GoodsName.PurpleBook:
			PurpleBook -= GoodsNum;
			PlayerPrefs.SetInt ("PurpleBook", PurpleBook);
			break;
		case GoodsName.YellowBook:
			YellowBook -= GoodsNum;
			PlayerPrefs.SetInt ("YellowBook", YellowBook);
			break;
		}
	}

	/// <summary>
	/// Reads the saved count by the member's name, so GoodsName.RedS reads "RedS". Since each
	/// change above is saved at once, this matches the static field for those members, and it
	/// returns 0 for a name with no saved key.
	/// </summary>
	public int QueryNum(GoodsName Name){
		return PlayerPrefs.GetInt (Name.ToString());
	}
}
