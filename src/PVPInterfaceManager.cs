/*
 * Drives the arena screen. On enable it fills the player's name, icon, rank, score, team
 * portraits, power and the daily reward bars from PlayerPrefs, PVPDataManager and RolesManager.
 * Buttons let the player pick up to three owned heroes, buy extra challenges, and claim milestone
 * and rank rewards. Challenge runs network, team, count and date checks, then calls
 * PVPDataManager.GetUsersData. EnterFightScene copies the team into FightUI statics and loads the
 * "PVP" scene. InitEnemyPlayer and InitRankList read PVPDataManager.UserList and RankList, so
 * those lists must be filled before either runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.UI;
using DG.Tweening;

public class PVPInterfaceManager : MonoBehaviour
{
	/// <summary>
	/// Set in OnEnable from PlayerPrefs. icon indexes PlayerHeadSprite, so a stored value outside
	/// that array's range throws there.
	/// </summary>
	public static int icon;
	public static string nickName;
	private bool isFirstEnter = false;
	public Text NickName;
	public Text Rank;
	public GameObject notInRank;
	public Text Score;
	public Text Power;
	public Image PlayerHeadImage;
	public Sprite[] PlayerHeadSprite;
	public GameObject SelectToPlayRolePanel;
	public GameObject TipsOfBuyAoteman;
	public GameObject RankPanel;
	public Image[] RoleHeadImage;
	public Sprite NullofRoleSprite;
	public Sprite[] RoleHeadSprite;
	/// <summary>
	/// Indexed by role id. An active entry marks that role as chosen for the arena, and
	/// BtnSelectRole reads it to decide whether a tap adds or removes the role.
	/// </summary>
	public GameObject[] beSelect;
	/// <summary>
	/// Four milestone bars. GetChallengeAward treats an active bar as the milestone being reached,
	/// so these double as the claim condition.
	/// </summary>
	public GameObject[] ProgressBra;
	public GameObject[] HighLight;
	public GameObject[] GotImage;
	/// <summary>
	/// One entry per role id, shown over roles not yet bought. It shares its index with
	/// Loading.atm, so it must not be longer than that array.
	/// </summary>
	public GameObject[] NotHave;
	public Text ChallengeNum;
	public GameObject BuyChallengeTimesButton;
	/// <summary>
	/// Each card is filled from UserList at the same index, so UserList needs at least as many
	/// entries as this array.
	/// </summary>
	public EnemyRoleInfo[] EnemyRole;
	public Text TipsOFMoney, TipsOfName;
	public RankListInfo[] rankList;
	/// <summary>
	/// Reward brackets, each covering the ranks DownEdge to UpEdge inclusive.
	/// </summary>
	public RankAwardInfo[] rankAward;
	public Text Ranking;
	public Text DiamondNum;
	public Text GoldNum;
	public GameObject Geted;
	public GameObject BtnGet;

	[SerializeField]
	public static int ToPlayRoleNum = 0;
	/// <summary>
	/// Set true in EnterFightScene; nothing in this class sets it back to false.
	/// </summary>
	public static bool isPvP;
	public GameObject buyCNPanel;
	public static PVPInterfaceManager Instances;
	/// <summary>
	/// Remembers which unbought role the purchase prompt is for, so BtnBuyTipfOfBuy knows which pay
	/// point to start.
	/// </summary>
	int TipsOfBuyId;

	/// <summary>
	/// Blocks repeated Challenge taps. It is cleared on each failed check, in EnterFightScene, and
	/// in OnDisable.
	/// </summary>
	bool Entering;

	void Awake()
	{
		Instances = this;

		// A nonzero purchase count means extra challenges were already bought, so the buy button
		// starts hidden. This check runs only once per instance, in Awake.
		if (PVPDataManager.Instances.QueryBuyTimes() != 0)
		{
			BuyChallengeTimesButton.SetActive(false);
		}
	}
	void OnEnable()
	{

		// Passes the stored standard date to PVPDataManager before the challenge count is read
		// further down, so the displayed count reflects whatever that call updates.
		PVPDataManager.Instances.FreeChallengeNum(StandardTime.time);

		// The nickname is stored URL-escaped and is unescaped here for display.
		nickName = WWW.UnEscapeURL(PlayerPrefs.GetString("PlayerNickName"));
		icon = PlayerPrefs.GetInt("PlayerIcon");
		PlayerHeadImage.sprite = PlayerHeadSprite[icon];
		PlayerHeadImage.SetNativeSize();
		NickName.text = nickName;
		// The rank is passed as text so that SetRankImage can match its placeholder case before
		// parsing a number.
		SetRankImage(PVPDataManager.myRank.ToString());
		Score.text = PVPDataManager.myScore.ToString();
		UpdateRoleHeadImage();
		// Hides the main top bar while this screen is open; OnDisable shows it again.
		MainUI.self.Top_downFace.SetActive(false);

		ChallengeNum.text = PVPDataManager.Instances.QueryChallengeNum().ToString();
		UpdateChallengeAward();

	}
	void OnDisable()
	{
		Entering = false;
		SelectToPlayRolePanel.SetActive(false);
		RankPanel.SetActive(false);
		MainUI.self.Top_downFace.SetActive(true);
	}
	/// <summary>
	/// Shows the rank as images through NumberToImage, or shows the not-ranked marker for the
	/// placeholder text or any rank above 9999. For example, "42" shows 42, and "12000" shows the
	/// marker. Any other non-numeric text throws at int.Parse.
	/// </summary>
	void SetRankImage(string rankNum)
	{
		switch (rankNum)
		{
			case "未入围":
				Rank.gameObject.SetActive(false);
				notInRank.SetActive(true);
				return;
		}
		if (int.Parse(rankNum) > 9999)
		{
			Rank.gameObject.SetActive(false);
			notInRank.SetActive(true);
		}
		else
		{
			Rank.gameObject.SetActive(true);
			notInRank.SetActive(false);
			Rank.text = rankNum;
			Rank.GetComponent<NumberToImage>().SetNum2Image();
		}

	}
	/// <summary>
	/// Opens the team picker. It logs the visit, marks each role sitting in one of the three arena
	/// slots, and covers every unbought role with its NotHave image.
	/// </summary>
	public void ChangeToPlayRole()
	{
		PageLog pl = new PageLog();
		pl.type = 2;
		pl.OriPage = "PVP界面";
		pl.GoalPage = "更改";
		pl.remark = string.Empty;
		Logment.self.setPageGoto(pl);

		// Reset before recounting, so reopening the picker does not add to the old count.
		ToPlayRoleNum = 0;
		for (int i = 0; i < 3; i++)
		{
			//出战的为奥特曼种类0-3　没有出战的为-1
			if (RolesManager.Instances.QueryRolePVPToPlay(i) != -1)
			{
				ToPlayRoleNum ++;
				//beSelect是被选中图片物体容器 
				beSelect[RolesManager.Instances.QueryRolePVPToPlay(i)].SetActive(true);
			}
		}

		for (int i = 0; i < NotHave.Length; i++)
		{
			if (!Loading.ReadisBuy(Loading.atm[i].name))
			{
				NotHave[i].SetActive(true);
			}
			else
			{
				NotHave[i].SetActive(false);
			}
		}
		SelectToPlayRolePanel.SetActive(true);
	}
	/// <summary>
	/// For an unbought role, shows the purchase prompt and returns. Ids 1 to 4 get their own text,
	/// and any other id keeps the previous text. A role already marked is removed. Otherwise the
	/// role is added if fewer than three are chosen.
	/// </summary>
	public void BtnSelectRole(int id)
	{
		if (!Loading.ReadisBuy(Loading.atm[id].name))
		{
			TipsOfBuyId = id;
			switch (id)
			{
				case 1:
					TipsOFMoney.text = "是否花费10元立即购买";
					TipsOfName.text = "泰罗奥特曼";
					break;
				case 2:
					TipsOFMoney.text = "是否花费14元立即购买";
					TipsOfName.text = "赛罗奥特曼";
					break;
				case 3:
					TipsOFMoney.text = "是否花费16元立即购买";
					TipsOfName.text = "银河奥特曼";
					break;
				case 4:
					TipsOFMoney.text = "是否花费20元立即购买";
					TipsOfName.text = "X.奥特曼";
					break;
			}
			TipsOfBuyAoteman.SetActive(true);


			return;
		}

		// An active marker means this tap deselects the role.
		if (beSelect[id].activeSelf)
		{
			BtnCancelRole(id);
			return;
		}

		if (ToPlayRoleNum >= 3)
			//3为出战上限
			return;

		PageLog pl = new PageLog();
		pl.type = 2;
		pl.OriPage = "出战英雄界面";
		pl.GoalPage = "奥特曼头像" + id;
		pl.remark = string.Empty;
		Logment.self.setPageGoto(pl);
	
		// The marker, the RolesManager slot and the count change together, which keeps
		// ToPlayRoleNum equal to the number of marked roles.
		beSelect[id].SetActive(true);

		//PVP出战的奥特曼
		RolesManager.Instances.PVPToPlay(id);

		ToPlayRoleNum ++;
	}
	/// <summary>
	/// When reached from BtnSelectRole, the role's marker is active, so decrementing keeps the
	/// count in step with the markers.
	/// </summary>
	public void BtnCancelRole(int id)
	{
		ToPlayRoleNum --;
		beSelect[id].SetActive(false);

		RolesManager.Instances.CancelPVPToPlay(id);

	}
	public void BtnExitTipsOfBuy()
	{
		TipsOfBuyAoteman.SetActive(false);
	}
	/// <summary>
	/// Maps the pending role id to a fixed pay point and hands it to PopWindow. Ids outside 1 to 4
	/// start no payment, and the prompt closes either way.
	/// </summary>
	public void BtnBuyTipfOfBuy()
	{
		switch (TipsOfBuyId)
		{
			case 1:
				PopWindow.Instance.SetPayPoint(8);
				break;
			case 2:
				PopWindow.Instance.SetPayPoint(7);
				break;
			case 3:
				PopWindow.Instance.SetPayPoint(37);
				break;
			case 4:
				PopWindow.Instance.SetPayPoint(38);
				break;
		}
		TipsOfBuyAoteman.SetActive(false);
	}

	/// <summary>
	/// Clears every portrait, then packs the chosen roles from the left. RolePos only advances for
	/// a filled slot, so if slot 0 is empty and slot 1 holds role 2, the first image shows role 2.
	/// Power is the sum of CalculateRolePower over all three slots, including the -1 returned for
	/// empty ones.
	/// </summary>
	void UpdateRoleHeadImage()
	{
		int RolePos = 0;
		//将所有显示的头像置空
		for (int i = 0; i < RoleHeadImage.Length; i++)
		{
			RoleHeadImage[i].sprite = NullofRoleSprite;
			RoleHeadImage[i].SetNativeSize();
		}
		//为出战奥特曼选择相应头像
		if (RolesManager.Instances.QueryRolePVPToPlay(0) != -1)
		{
			//调用类RolesManager中方法0－3表示出战奥特曼 -1表示没有
			RoleHeadImage[RolePos].sprite = RoleHeadSprite[RolesManager.Instances.QueryRolePVPToPlay(0)];
			RoleHeadImage[RolePos].SetNativeSize();
			RolePos++;
		}
		if (RolesManager.Instances.QueryRolePVPToPlay(1) != -1)
		{
			RoleHeadImage[RolePos].sprite = RoleHeadSprite[RolesManager.Instances.QueryRolePVPToPlay(1)];
			RoleHeadImage[RolePos].SetNativeSize();
			RolePos++;
		}
		if (RolesManager.Instances.QueryRolePVPToPlay(2) != -1)
		{
			RoleHeadImage[RolePos].sprite = RoleHeadSprite[RolesManager.Instances.QueryRolePVPToPlay(2)];
			RoleHeadImage[RolePos].SetNativeSize();
			RolePos++;
		}
		//计算出战奥特曼战斗力
		int RolePower1 = RolesManager.Instances.CalculateRolePower(RolesManager.Instances.QueryRolePVPToPlay(0));
		int RolePower2 = RolesManager.Instances.CalculateRolePower(RolesManager.Instances.QueryRolePVPToPlay(1));
		int RolePower3 = RolesManager.Instances.CalculateRolePower(RolesManager.Instances.QueryRolePVPToPlay(2));
		Power.text = (RolePower1 + RolePower2 + RolePower3).ToString();
	}
	/// <summary>
	/// Closes the picker and requests an opponent list sized to the player's strength. The value
	/// sent is WinTimes * (int)(WinTimesAddPower * power) + power. For example, power 1000,
	/// multiplier 0.1 and 2 wins give 2 * 100 + 1000 = 1200. The cast truncates before multiplying
	/// by the win count.
	/// </summary>
	public void BtnExitSelectRolePanel()
	{
		UpdateRoleHeadImage();
		SelectToPlayRolePanel.SetActive(false);
		//自己的战力需要重新计算
		int RolePower1 = RolesManager.Instances.CalculateRolePower(RolesManager.Instances.QueryRolePVPToPlay(0));
		int RolePower2 = RolesManager.Instances.CalculateRolePower(RolesManager.Instances.QueryRolePVPToPlay(1));
		int RolePower3 = RolesManager.Instances.CalculateRolePower(RolesManager.Instances.QueryRolePVPToPlay(2));
		int RolePower = RolePower1 + RolePower2 + RolePower3;
		//获得每日胜利场数
		 int WinTimes = PVPDataManager.Instances.QueryChallengeWin();
		PVPDataManager.Instances.GetUsersList(WinTimes, WinTimes * (int)(PVPDataManager.Instances.WinTimesAddPower * RolePower) + RolePower);
	}
	void UpdateChallengeAward()
	{
		int ChallengeTimes = PVPDataManager.Instances.QueryChallengeTimes();
		// All bars go off first, so a lower count after a daily reset leaves none lit.
		for (int i = 0; i < 4; i++)
		{
			ProgressBra[i].SetActive(false);
			HighLight[i].SetActive(false);
		}
		// The loop body runs once, because every case sets i to 4. Counts 0 to 1 light bar 0, 2 to
		// 3 light bars 0 to 1, 4 to 5 light bars 0 to 2, and any other count lights all four. For
		// example, 3 challenges light two bars.
		for (int i = 0; i < 4; )
		{
			switch (ChallengeTimes)
			{
				case 0:
				case 1:
					ProgressBra[0].SetActive(true);
					HighLight[0].SetActive(true);
					i = 4;
					break;
				case 2:
				case 3:
					ProgressBra[0].SetActive(true);
					HighLight[0].SetActive(true);
					ProgressBra[1].SetActive(true);
					HighLight[1].SetActive(true);
					i = 4;
					break;
				case 4:
				case 5:
					ProgressBra[0].SetActive(true);
					HighLight[0].SetActive(true);
					ProgressBra[1].SetActive(true);
					HighLight[1].SetActive(true);
					ProgressBra[2].SetActive(true);
					HighLight[2].SetActive(true);
					i = 4;
					break;
				default:
					ProgressBra[0].SetActive(true);
					HighLight[0].SetActive(true);
					ProgressBra[1].SetActive(true);
					HighLight[1].SetActive(true);
					ProgressBra[2].SetActive(true);
					HighLight[2].SetActive(true);
					ProgressBra[3].SetActive(true);
					HighLight[3].SetActive(true);
					i = 4;
					break;
			}
		}
		// The claimed markers follow PVPDataManager's stored state, not the bars.
		for (int i = 0; i < 4; i++)
		{
			if (PVPDataManager.Instances.QueryGot(i)==true)
			{
				GotImage[i].SetActive(true);
			}
			else
			{
				GotImage[i].SetActive(false);
			}
		}
	}
	/// <summary>
	/// Grants milestone id 0 to 3 at most once. It gives that id's goods, logs the visit, shows the
	/// claimed marker, and records the claim so that QueryGot stops later taps.
	/// </summary>
	public void GetChallengeAward(int id)
	{
		//进度条变色即挑战满足条件才可以获得奖励
		if (ProgressBra[id].activeSelf == false)
			return;
		//已得
		if (PVPDataManager.Instances.QueryGot(id))
			return;
		// GoalPage is left unset here because each case below fills it in.
		PageLog p = new PageLog();
		p.type = 2;
		p.OriPage = "PVP界面";
		p.remark = string.Empty;
		switch (id)
		{
			case 0:
				p.GoalPage = "登录即送";
				GoodsManager.Instances.AddGoods(GoodsName.Gold, 500);
				TipsWindow.Instances.CreatTips("恭喜您获得金币*500");
				break;
			case 1:
				p.GoalPage = "挑战2次";
				GoodsManager.Instances.AddGoods(GoodsName.WeaponStone, 2);
				GoodsManager.Instances.AddGoods(GoodsName.Gold, 500);
				TipsWindow.Instances.CreatTips("恭喜您获得金币*500,锻造石*2");

				break;
			case 2:
				p.GoalPage = "挑战4次";
				GoodsManager.Instances.AddGoods(GoodsName.SmallBook, 1);
				GoodsManager.Instances.AddGoods(GoodsName.Gold, 1000);
				TipsWindow.Instances.CreatTips("恭喜您获得金币*1000,小经验书*1");
				break;
			case 3:
				p.GoalPage = "挑战6次";
				GoodsManager.Instances.AddGoods(GoodsName.BigBook, 1);
				GoodsManager.Instances.AddGoods(GoodsName.Gold, 2000);
				TipsWindow.Instances.CreatTips("恭喜您获得金币*2000,大经验书*1");
				break;
		}
		Logment.self.setPageGoto(p);
		GotImage[id].SetActive(true);
		//以获得记录
		PVPDataManager.Instances.RecordGot(id);
	}
	public void BtnBuyChallengeNum()
	{
		// This check only logs; the panel opens whether or not a purchase is already recorded.
		if(PVPDataManager.Instances.QueryBuyTimes()!=0)
		{
			Debug.Log("今日已经购买次数");
		}
		buyCNPanel.SetActive(true);
	}
	/// <summary>
	/// UseDiamond's result gates the purchase: on false nothing changes and the panel stays open.
	/// On success it adds five challenges, refreshes the count, records the purchase so Awake hides
	/// the button on later loads, and hides it now.
	/// </summary>
	public void BuyChallengeNum()
	{
		if (!TopInterface.Instance.UseDiamond(100, 205, -9999, 45, "1_205_0_0_" + FigureInterface.AtmLevel + "_-9999"))
			return;
		PVPDataManager.Instances.AddChallengeNum(5);
		ChallengeNum.text = PVPDataManager.Instances.QueryChallengeNum().ToString();
		PVPDataManager.Instances.SaveBuyTimes();
		BuyChallengeTimesButton.SetActive(false);//购买完了以后按钮隐藏
		buyCNPanel.SetActive(false);
	}
	public void BtnExitBCNPanel()
	{
		buyCNPanel.SetActive(false);
	}
	/// <summary>
	/// Portraits are cleared before being filled from roleId, so an opponent with fewer roles
	/// leaves the trailing slots empty. Each card's RoleHeadImage needs at least as many slots as
	/// that opponent's roleId.
	/// </summary>
	public void InitEnemyPlayer()
	{

		for (int i = 0; i < EnemyRole.Length; i++)
		{
			EnemyRole[i].HeadImage.sprite = PlayerHeadSprite[PVPDataManager.Instances.UserList[i].icon];
			EnemyRole[i].HeadImage.SetNativeSize();
			EnemyRole[i].Name.text = PVPDataManager.Instances.UserList[i].nickname;
			EnemyRole[i].Score.text = PVPDataManager.Instances.UserList[i].score.ToString();
			EnemyRole[i].Power.text = PVPDataManager.Instances.UserList[i].power.ToString();
			//初始化个人头像显示
			for (int j = 0; j < EnemyRole[i].RoleHeadImage.Length; j++)
			{
				EnemyRole[i].RoleHeadImage[j].sprite = NullofRoleSprite;
				EnemyRole[i].RoleHeadImage[j].SetNativeSize();
			}
			for (int j = 0; j < PVPDataManager.Instances.UserList[i].roleId.Length; j++)
			{
				//由id编号得到对应集合RoleHeadSprite中的头像
				EnemyRole[i].RoleHeadImage[j].sprite = RoleHeadSprite[PVPDataManager.Instances.UserList[i].roleId[j]];
				EnemyRole[i].RoleHeadImage[j].SetNativeSize();
			}
		}
	}
	//挑战按钮被点击　
	public void Challenge(int id)
	{
		// A tap while the flag is set does nothing until the fight is entered, a check refuses
		// or the screen closes.
		if (Entering)
		{
			return;
		}
		// The flag is set before the checks below so that taps during them are ignored. Every
		// refusal clears it. After the checks pass, it stays set through GetUsersData until
		// EnterFightScene or OnDisable clears it.
		Entering = true;

		if (!PVPDataManager.Instances.CheckNetwork())
		{
			PopWindow.PayPoint = -1;
			PopWindow.Tips = "竞技场功能需要连接网络！";
			UIManager.Self.PopWindow.SetActive(true);
			Entering = false;
			return;
		}
		//出战霸主没有进行编辑
		if (RolesManager.Instances.CalculateRolePower(RolesManager.Instances.QueryRolePVPToPlay(0)) <= 0)
		{
			// A power of zero or less in slot 0 is treated as no team, so the picker opens instead
			// of a fight.
			ChangeToPlayRole();
			Entering = false;
			return;
		}
		//无挑战次数
		if (PVPDataManager.Instances.QueryChallengeNum() <= 0)
		{
			TipsWindow.Instances.CreatTips("挑战次数不足！");
			Entering = false;
			return;
		}
		/////////更新当天标准时间
		StandardTime.Instances.UpdateStandardTime();
		// UpdateStandardTime waits for the fetch itself, so it has succeeded or failed by now.
		if (!StandardTime.GetTimeSuccess)
		{
			Debug.Log("连接网络超时，请重新尝试！");
			TipsWindow.Instances.CreatTips("连接网络超时，请重新尝试！");
			Entering = false;
			return;
		}
		// Compares the fetched date with the device date, both as yyyyMMdd strings, so a device
		// clock set to another day refuses the fight.
		if (StandardTime.time != System.DateTime.Today.ToString("yyyyMMdd"))
		{
			TipsWindow.Instances.CreatTips("本地时间异常，请重新尝试！");
			Entering = false;
			return;
		}
		PVPDataManager.Instances.GetUsersData(id);
	}
	/// <summary>
	/// Sets the flag, has RolesManager build the player's arena role data, sends game data, counts
	/// one challenge and spends one, and copies the role data into FightUI statics before loading
	/// the scene.
	/// </summary>
	public void EnterFightScene()
	{
		isPvP = true;
		RolesManager.Instances.CalCulMyPVPRoleInfo();
		UnityEngine.Debug.Log("进入挑战");
		//挑战数次＋1
		SendPlayerData.Instances.SendGameData();
		PVPDataManager.Instances.AddChallengeTimes();
		PVPDataManager.Instances.DecChallengeNum();
		//战斗中读取自己出战数组
		FightUI.myPvpRoleCount = new int[RolesManager.MyPVPRoleList.Count];
		FightUI.myPvpRoleInfo = new roleInfo_[RolesManager.MyPVPRoleInfo.Count];
		for (int i = 0; i < RolesManager.MyPVPRoleList.Count; i++)
		{
			FightUI.myPvpRoleCount[i] = RolesManager.MyPVPRoleList[i];
		}
		for (int i = 0; i < RolesManager.MyPVPRoleInfo.Count; i++)
		{
			FightUI.myPvpRoleInfo[i] = new roleInfo_();
			FightUI.myPvpRoleInfo[i] = RolesManager.MyPVPRoleInfo[i];
		}

		LoadInterface.Names = "PVP";
		// The scene name is stored in LoadInterface.Names before loading, and the loading UI
		// replaces the main UI.
		Application.LoadLevel(LoadInterface.Names);
		UIManager.Self.LoadingUI.SetActive(true);
		UIManager.Self.mainUI.SetActive(false);
		MainUI.self.PVPFace.SetActive(false);

		Entering = false;

		PageLog pl = new PageLog();
		pl.type = 1;
		pl.OriPage = "PVP界面";
		pl.GoalPage = "战斗界面";
		// The remark carries the user id from AldeniaManager.
		pl.remark = AldeniaManager.self.GetUserId();
		Logment.self.setPageGoto(pl);
	}
	public void OpenRankAward()
	{
		// The network check mirrors Challenge, but there is no flag to clear here.
		if (!PVPDataManager.Instances.CheckNetwork())
		{
			PopWindow.PayPoint = -1;
			PopWindow.Tips = "竞技场功能需要连接网络！";
			UIManager.Self.PopWindow.SetActive(true);
			return;
		}
		PageLog pl = new PageLog();
		pl.type = 2;
		pl.OriPage = "PVP界面";
		pl.GoalPage = "排名奖励";
		pl.remark = string.Empty;
		Logment.self.setPageGoto(pl);

		//开启排行奖励
		PVPDataManager.Instances.GetPvPRank(1, 10);
	}
	public void BtnExitRankAward()
	{
		RankPanel.SetActive(false);
	}
	//初始化排行榜中玩家信息
	public void InitRankList()
	{
		// Entries ranked 1 to 10 go to row Rank - 1, so rank 3 fills rankList[2]. The bracket
		// containing myRank then sets the texts. If several brackets match, the last one wins; if
		// none match, the texts keep their previous values. Amounts are prefixed with "x", which
		// BtnGetRankAward strips.
		for (int i = 0; i < PVPDataManager.Instances.RankList.Length; i++)
		{
			if (PVPDataManager.Instances.RankList[i].Rank <= 10)
			{
				rankList[PVPDataManager.Instances.RankList[i].Rank - 1].Name.text = PVPDataManager.Instances.RankList[i].nickname;
				rankList[PVPDataManager.Instances.RankList[i].Rank - 1].Power.text = PVPDataManager.Instances.RankList[i].power.ToString();
			}
		}
		for (int i = 0; i < rankAward.Length; i++)
		{
			if (PVPDataManager.myRank >= rankAward[i].DownEdge && PVPDataManager.myRank <= rankAward[i].UpEdge)
			{
				// Brackets starting at 10000 or above show the not-ranked text instead of a range
				// like "11-50".
				if (rankAward[i].DownEdge >= 10000)
				{
					Ranking.text = "未入围";
				}
				else
				{
					Ranking.text = rankAward[i].DownEdge + "-" + rankAward[i].UpEdge;
				}
				DiamondNum.text = "x" + rankAward[i].Diamond.ToString();
				GoldNum.text = "x" + rankAward[i].Gold.ToString();
			}

		}
	}
	public void BtnGetRankAward()
	{
		// The amounts are parsed back from the displayed texts after dropping the leading "x", so
		// "x200" gives 200. InitRankList must therefore have filled these texts first.
		// ReceiveRankAward is called before the goods are added.
		if (PVPDataManager.Instances.QueryCanRecive())
		{
			PVPDataManager.Instances.ReceiveRankAward();
			GoodsManager.Instances.AddGoods(GoodsName.Diamond, int.Parse(DiamondNum.text.Remove(0, 1)));
			GoodsManager.Instances.AddGoods(GoodsName.Gold, int.Parse(GoldNum.text.Remove(0, 1)));
			TipsWindow.Instances.CreatTips("恭喜您获得金币*" + (int.Parse(GoldNum.text.Remove(0, 1))) + ",钻石*" + (int.Parse(DiamondNum.text.Remove(0, 1))));
		}
		else
		{
			PopWindow.PayPoint = -1;
			PopWindow.Tips = "今天已经领取奖励，请明天再来！";
			UIManager.Self.PopWindow.SetActive(true);
		}
	}
}
