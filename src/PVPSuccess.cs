/*
 * Runs when the PvP victory screen is enabled. It writes a death log, stops automatic play, plays
 * the win sound, hides the fight UI and counts one more win. After that, a network check picks one
 * of two paths. With no connection, the labels show that the score cannot be uploaded and 0 gold.
 * With a connection, the labels are filled and the score and gold reward are granted. BtnExit
 * clears the PvP flag and loads the "kong" scene.
 */
using UnityEngine;

public class PVPSuccess : MonoBehaviour
{
	public UnityEngine.UI.Text AddScore;
	public UnityEngine.UI.Text AddMoney;
	private int power;

	void OnEnable()
	{
		if (!PVPDataManager.Instances.CheckNetwork())
		{
			PopWindow.PayPoint = -1;
			PopWindow.Tips = "网络连接未开启，将无法上传积分和获取奖励！";
			UIManager.Self.PopWindow.SetActive(true);
		}
		//死亡日志
		SetDeathLog();

		PlayerManager.playmanager.curPlay.automatic = false;
		//胜利的音效
		AudioManager.self.WinSound();
		AudioManager.self.Bgm.Stop();
		//界面的关闭
		UIManager.Self.Fightui.SetActive(false);
		//挑战胜利场数＋1
		PVPDataManager.Instances.AddChallengeWin();
		// This second check decides whether any reward is granted. The popup may appear again here
		// after the first check.
		if (!PVPDataManager.Instances.CheckNetwork())
		{
			PopWindow.PayPoint = -1;
			PopWindow.Tips = "网络连接未开启，将无法上传积分和获取奖励！";
			UIManager.Self.PopWindow.SetActive(true);
			AddScore.text = "您的积分无法上传!";
			AddMoney.text = "0";
		}
		else
		{
			// SetUI must run before GetAward because it fills the power field that the score
			// upload sends.
			SetUI();
			GetAward();
		}
	}
	void SetUI()
	{
		// The ScoreOfWin index is the win count read after AddChallengeWin has run in OnEnable.
		AddScore.text = "您的积分上升了" + PVPDataManager.Instances.ScoreOfWin[PVPDataManager.Instances.QueryChallengeWin()] + "分!";
		power = RolesManager.Instances.CalculateRolePower(RolesManager.Instances.QueryRolePVPToPlay(0)) +
				RolesManager.Instances.CalculateRolePower(RolesManager.Instances.QueryRolePVPToPlay(1)) +
				RolesManager.Instances.CalculateRolePower(RolesManager.Instances.QueryRolePVPToPlay(2));
		// Gold = opponent power / 1000 (integer division) + 200. For example, 45678 gives 45+200 =
		// 245.
		AddMoney.text = ((PVPDataManager.Instances.UserList[PVPDataManager.userId].power / 1000) + 200).ToString();
	}
	void GetAward()
	{
		// On Android the result goes through AldeniaManager. On other platforms a URL carrying the
		// result and power is opened instead.
		if (Loading.isAndroid)
		{
			AldeniaManager.self.addPvpScore(PVPDataManager.Instances.QueryChallengeWin(), power,
											PVPDataManager.Instances.ScoreOfWin[PVPDataManager.Instances.QueryChallengeWin()]);
		}
		else
		{
			string url = "http://scores.example:8100/newgame/addPvpScore?app_id=YOUR_APP_ID&uid=123456789&result=" + PVPDataManager.Instances.ScoreOfWin[PVPDataManager.Instances.QueryChallengeWin()] + "&score=" + power;
			Application.OpenURL(url);
		}

		// Uses the same formula as the AddMoney label and the death log's coinGet.
		GoodsManager.Instances.AddGoods(GoodsName.Gold, ((PVPDataManager.Instances.UserList[PVPDataManager.userId].power / 1000) + 200));
	}
	public void BtnExit()
	{
		PVPInterfaceManager.isPvP = false;
		///////关闭胜利界面
		this.gameObject.SetActive(false);
		//加载界面
		LoadInterface.isExit = true;
		LoadInterface.Names = "kong";
		Application.LoadLevel("kong");
		UIManager.Self.LoadingUI.SetActive(true);
	}
	public void SetDeathLog()
	{
		DeathLog d = new DeathLog();
		d.score = 0;
		d.distance = 0;
		d.capterLevel = 200;
		d.reviveCnt = 0;
		d.itemConsume = "28" + "_" + 0;
		d.diamond = GoodsManager.Diamond;
		d.result = 1;
		d.itemHave = "28" + "_" + GoodsManager.ReLiveStone;
		d.achieveStar = 0;
		d.coinGet = ((PVPDataManager.Instances.UserList[PVPDataManager.userId].power / 1000) + 200);
		// The fight duration is truncated to whole seconds by the cast. For example, 95.8 seconds
		// becomes 95.
		d.capterTime = (int)(Time.time - PlayerManager.playmanager.curPlay.starttime);
		d.hard = 0;
		// CurrAtm.id is one-based here, so id-1 indexes Loading.atm.
		d.heroProperty = (FigureInterface.CurrAtm.id - 1) + "_" + FigureInterface.AtmLevel + "_" + 0 + "_" + 0 + "_" + Loading.atm[FigureInterface.CurrAtm.id - 1].weapon[FigureInterface.WeaponId].id + "_" + Loading.ReadLevel(Loading.atm[FigureInterface.CurrAtm.id - 1].weapon[FigureInterface.WeaponId].name) + "_" + 0 + "_" + 0 + "_" + 200;

		Logment.self.setDeathLog(d);
	}
}
