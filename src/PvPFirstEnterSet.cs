/*
 * Runs the PvP entry screen. On the first visit it leads the player through three panels in order:
 * head icon, then nickname, then up to three fighters. On later visits it goes straight to
 * requesting opponents. Choices go to PlayerPrefs and to RolesManager's three PvP slots, and the
 * static ToPlayRoleNum counts the filled slots. Confirming the fighters sets the "PVPFirstEnter"
 * flag, after which OnEnable skips the setup panels. Both paths end by passing the win count and a
 * power score to PVPDataManager.GetUsersList.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PvPFirstEnterSet : MonoBehaviour 
{
	public GameObject SetNickNmaePanel;		//设置昵称面板

	public GameObject SelectHeadImagePanel;		//选择头像面板

	public GameObject SelectToPlayRolePanel;	//选择角色面板

	/// <summary>
	/// Counts the filled PvP slots. ChangeToPlayRole recounts it from RolesManager, BtnSelectRole
	/// and BtnCancelRole move it by one, and selection stops at 3.
	/// </summary>
	public static int ToPlayRoleNum;			//选择出战角色数

	public GameObject[] NotHave;				//未拥有的角色列表

	public GameObject TipsOfBuyAoteman;			//没有角色时购买

	public InputField InputNickName;			//输入昵称

	public Image HeadImage;						//头像

	public Sprite[] HeadSprite;					//头像精灵数组

	public GameObject[] beSelect;				//角色标记

	public static PvPFirstEnterSet Instances;	//single本例

	private int TipsOfBuyId = 0;				//购买面板Tips中所需id

	public Text TipsOFMoney;					//购买面板所需钱数

	public Text TipsOfName;						//购买面板角色名称

	void Awake()
	{
		Instances = this;
	}

	void OnEnable()
	{
		if(CheckFirstEnter())
			SelectHeadImage();
		else
		{
			// Sums the power of the three slots; an empty slot reads -1, which CalculateRolePower
			// turns into 0.
			int PowerAdd = RolesManager.Instances.CalculateRolePower(RolesManager.Instances.QueryRolePVPToPlay(0)) + 
						   RolesManager.Instances.CalculateRolePower(RolesManager.Instances.QueryRolePVPToPlay(1)) +
						   RolesManager.Instances.CalculateRolePower(RolesManager.Instances.QueryRolePVPToPlay(2));
			int WinTimes = PVPDataManager.Instances.QueryChallengeWin();
			// The score grows with wins as WinTimes * (int)(WinTimesAddPower * PowerAdd) +
			// PowerAdd; with power 1000, a rate of 0.1 and 3 wins it is 3 * 100 + 1000 = 1300.
			PVPDataManager.Instances.GetUsersList(WinTimes, WinTimes * (int)(PVPDataManager.Instances.WinTimesAddPower * PowerAdd) + PowerAdd);
		}

		MainUI.self.Top_downFace.SetActive(false);
	}

	void OnDisable()
	{
		SetNickNmaePanel.SetActive(false);
		SelectHeadImagePanel.SetActive(false);
		SelectToPlayRolePanel.SetActive(false);

		// Restores the bar hidden in OnEnable; the setup panels are hidden so the next visit
		// starts from whatever state OnEnable picks.
		MainUI.self.Top_downFace.SetActive(true);
	}


	//判断是否第一次进入
	bool CheckFirstEnter()
	{
		if(PlayerPrefs.GetInt("PVPFirstEnter")==1)
			return false;
		else
			return true;
	}

	//选择头像
	void SelectHeadImage()
	{
		SelectHeadImagePanel.SetActive(true);
	}

	//选择头像确定按钮
	public void BtnSelectHeadImage(int id){
		// SetNickName later uses this index to pick from HeadSprite.
		PlayerPrefs.SetInt("PlayerIcon",id);

		SelectHeadImagePanel.SetActive(false);
		SetNickName();
	}

	//设置昵称
	void SetNickName()
	{
		HeadImage.sprite = HeadSprite[PlayerPrefs.GetInt("PlayerIcon")];
		HeadImage.SetNativeSize();

		SetNickNmaePanel.SetActive(true);
	}


	//设置昵称确定按钮
	public void BtnSureNickName()
	{
		// On Android the name goes through PVPDataManager.UpdateNickname; elsewhere it is accepted
		// at once.
		if(Loading.isAndroid)
			PVPDataManager.Instances.UpdateNickname(InputNickName.text);
		else
			UpdateNickNameSuccess(InputNickName.text);
	}

	//更新昵称成功
	public void UpdateNickNameSuccess(string value)
	{
		// The nickname is stored URL-escaped, not as typed.
		string value1 = WWW.EscapeURL(value);
		
		PlayerPrefs.SetString("PlayerNickName",value1);
		
		SetNickNmaePanel.SetActive(false);

		ChangeToPlayRole();
	}

	//选择出战角色
	public void ChangeToPlayRole()
	{
		ToPlayRoleNum = 0;

		for(int i =0;i<3;i++)
		{
			if(RolesManager.Instances.QueryRolePVPToPlay(i)!=-1)
			{
				ToPlayRoleNum++;
				// Each slot holds a role index, which also indexes the beSelect marks.
				beSelect[RolesManager.Instances.QueryRolePVPToPlay(i)].SetActive(true);
			}
		}

		// NotHave[i] pairs with Loading.atm[i]; the cover shows for each role not yet bought.
		for(int i = 0;i<NotHave.Length;i++){
			if(!Loading.ReadisBuy(Loading.atm[i].name))
				NotHave[i].SetActive(true);
			else
				NotHave[i].SetActive(false);
		}

		SelectToPlayRolePanel.SetActive(true);
	}

	//选择某个角色
	public void BtnSelectRole(int id)
	{
		// Tapping an unbought role opens the buy tip; only ids 1 to 4 set its text, so other ids
		// keep the previous text.
		if(!Loading.ReadisBuy(Loading.atm[id].name))
		{
			TipsOfBuyId = id;
			switch(id){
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
		}
		else
		{
			// Tapping a marked role deselects it; an unmarked one fills the first empty slot
			// unless three are taken.
			if(beSelect[id].activeSelf)
				BtnCancelRole(id);
			else
			{
				if(ToPlayRoleNum >=3)
					return;
				
				beSelect[id].SetActive(true);
				RolesManager.Instances.PVPToPlay(id);
				ToPlayRoleNum++;
			}
		}
	}

	//取消后选择某个角色
	public void BtnCancelRole(int id)
	{
		ToPlayRoleNum--;
		beSelect[id].SetActive(false);
		RolesManager.Instances.CancelPVPToPlay(id);
	}

	//选择角色确定按钮
	public void BtnExitSelectRolePanel()
	{
		if(ToPlayRoleNum == 0)
		{
			TipsWindow.Instances.CreatTips("请至少选择一个奥特曼出战！");
			return;
		}

		// Once this flag is set, later visits skip the setup panels.
		PlayerPrefs.SetInt("PVPFirstEnter",1);
		SelectToPlayRolePanel.SetActive(false);


		int PowerAdd = RolesManager.Instances.CalculateRolePower(RolesManager.Instances.QueryRolePVPToPlay(0)) + 
					   RolesManager.Instances.CalculateRolePower(RolesManager.Instances.QueryRolePVPToPlay(1)) +
					   RolesManager.Instances.CalculateRolePower(RolesManager.Instances.QueryRolePVPToPlay(2));
		int WinTimes = PVPDataManager.Instances.QueryChallengeWin();
		PVPDataManager.Instances.GetUsersList(WinTimes, WinTimes * (int)(PVPDataManager.Instances.WinTimesAddPower * PowerAdd) + PowerAdd);
	}
	
	//点击购买按钮时退出购买提示
	public void BtnExitTipsOfBuy()
	{
		TipsOfBuyAoteman.SetActive(false);
	}

	//购买提示购买按钮
	public void BtnBuyTipfOfBuy()
	{
		// TipsOfBuyId, set in BtnSelectRole, picks the pay point; any other id only closes the
		// tip.
		switch(TipsOfBuyId)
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

}
