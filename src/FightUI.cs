/*
 * Drives the battle screen's UI. When enabled, it marks the game as in progress. In PvP it shows
 * the versus panel and starts play after a three-second Invoke; otherwise it checks the static
 * SetFree value for a free-trial panel and starts at once. Both ToRun and BtnExit lead into
 * Continue, which fills heads, skill icons and level text and reveals the controls through ShowUI,
 * or sets up the reduced tutorial layout. Pausing, auto-play, tips and panels all gate play
 * through the shared Data.GameRun flag and Time.timeScale. Most methods reach fields through the
 * static fighUI set in Awake, so they act on the most recently awakened instance.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>战斗内UI
/// 1.血条使用UIManager管理, 刷新机制统一
/// 2.技能ICON使用skillInfo管理, 用到各角色技能ICON统一处理
/// 3.经验初始化等 
/// 4.新手引导时的UI显示
/// 5.PVP引导时的UI显示
/// 6.PVP角色UI显示
/// </summary>
public class FightUI : MonoBehaviour
{
	public Text AtmLv;
	public Slider ExpSlider;
	public GameObject[] guideTips;
	/// <summary>
	/// Static handle assigned in Awake; most members below go through it instead of this.
	/// </summary>
	public static FightUI fighUI;
	public GameObject guideSkillButton;
	#region 关卡限制界面
	public GameObject TailuoFree;
	public GameObject SailuoFree;
	public GameObject Weapon1Free;
	public GameObject Weapon2Free;
	public GameObject bosslaile;
	public GameObject Meizi1;
	/// <summary>
	/// Chooses which free-trial panel SetFreePanel may open: 1 to 4 map to the four panels, 5 only
	/// halts play, and any other value lets play start.
	/// </summary>
	public static int SetFree = 0;
	#endregion

	public GameObject PVPUI;
	public Image[] PVPEnemyRoleImage;
	public Image[] MyPVPRoleImage;
	public GameObject[] PVPEnemyDead;
	public GameObject[] MyPVPRoleDead;
	public Sprite nullSprite;
	public GameObject PVPVS;
	public Image EnemyHeadImage;
	public Text PVPAtmLv;
	public Text myName;
	public Text enemyName;
	/// <summary>
	/// Head sprite indices for my PvP team; entry 0 is the fighter shown in Head, later entries
	/// fill the side portrait slots.
	/// </summary>
	public static int[] myPvpRoleCount;
	public static roleInfo_[] myPvpRoleInfo;

	/// <summary>
	/// Read by ToRun: true starts play at timeScale 1, false freezes it at timeScale 0 until
	/// BtnExit sets it back.
	/// </summary>
	public static bool Run = true;
	#region 游戏界面设置
	public GameObject playHPslide;
	public GameObject PauseButton;
	public GameObject comboUI;
	public GameObject heavyhit;
	public GameObject dodgeTip;
	public GameObject violentTip;
	public GameObject BtnAuto;
	public GameObject BtnStopA;
	public Image Head;
	public Sprite[] HeadImg;
	public GameObject TaskTips;
	/// <summary>
	/// Static, so a value written by Tips for an endless level stays for later battles unless it is
	/// reassigned.
	/// </summary>
	public static string TipText = "击杀所有敌人";
	public Transform tipsH;
	public Transform text;
	public GameObject[] skill;
	public GameObject PlayHp;
	public GameObject SkillL;
	public GameObject ChildUI;
	#endregion

	#region 技能栏

	public SkillSprite[] DijiaSkillImg;
	public SkillSprite[] TailuoSkillImg;
	public SkillSprite[] SailuoSkillImg;
	public SkillSprite[] YinheSkillImg;
	public SkillSprite[] XSkillImg; //X

	public Image[] SkillImg;


	public GameObject[] ReadyLight;
	public GameObject[] NotOverTime;
	public GameObject[] MPLess;
	#endregion
	#region BOSS头像
	public Image Bossname;
	public Sprite[] BossNameImg;
	#endregion

	#region 穿越飞机机炮血条
	public Slider PlanePos;
	public Slider PlaneBlood;
	public GameObject nengliang;
	public GameObject weilengque;
	public GameObject nuqi;
	public Transform Point;
	#endregion
	/// <summary>
	/// While true, PauseGame and autoPlay return without doing anything.
	/// </summary>
	public bool canpause;
	#region 技能框
	public countdown[] SkiiCD;//技能CD面板
	/// <summary>
	/// Digit sprites indexed 0 to 9 by setCD.
	/// </summary>
	public Sprite[] skillCDSprite;
	#endregion
	#region 无尽模式美术数字
	public Text NorNum2Image;
	public Text EndNum2Image;
	/// <summary>
	/// Static level labels copied into the text fields by SetNImage and SetEImage; an empty string
	/// keeps the field hidden.
	/// </summary>
	public static string norNum;
	public static string EndNum;
	#endregion
	public GameObject clickEnemy;
	/// <summary>
	/// PVP时我方角色数
	/// </summary>
	private int myRoleCount;
	/// <summary>
	/// PVP时敌方角色数
	/// </summary>
	private int enemyRoleCount;

	#region PVP VS面板
	public Image[] VSMyRoleImage;
	public Image[] VSEnemyRoleImage;
	public Text VSMyName;
	public Text VSMyPower;
	public Text VSEnemyName;
	public Text VSEnmeyPower;
	#endregion
	void Awake()
	{
		// Runs before OnEnable, so fighUI is set before any code below uses it.
		fighUI = this;
	}

	void OnEnable()
	{
		VIPInterface.IsGaming = true;
		SettingInterface.isGaming = true;
		if (PVPInterfaceManager.isPvP)
		{
			// The three-second delay gives the versus panel time to show before ToRun builds the
			// PvP HUD and starts play.
			InitVSpanel();

			Invoke("ToRun", 3f);
			PauseButton.SetActive(false);
		}
		else
		{
			PauseButton.SetActive(true);
			// May set Run to false and open a panel; ToRun then freezes time and leaves the game
			// to that panel's BtnExit.
			SetFreePanel();
			ToRun();
		}

	}

	private void ToRun()
	{
		if (PVPInterfaceManager.isPvP)
		{
			InitPVPUI();
		}
		if (Run)
		{
			
			// SaveGuarder levels skip Continue here and keep GameRun false while timeScale still
			// goes to 1.
			if (NpcWave.npcWave.leveType != LevelType.SaveGuarder)
			{
				Continue();
			}
			else
			{
				Data.GameRun = false;
			}
			Time.timeScale = 1;
		}
		else
		{
			Data.GameRun = false;
			Time.timeScale = 0;
		}
	}

	public void InitPVPUI()
	{
		fighUI.PVPUI.SetActive(true);
		// myRoleCount starts at 1 because UpdatePVPUI marks the dead overlay at slot myRoleCount
		// and counts down to 0; enemyRoleCount starts at 0 and is raised before each use.
		myRoleCount = 1;                    //PVP时我方角色数
		enemyRoleCount = 0;                 //PVP时敌方角色数
		UIManager.Self.playHpSlider.fillAmount = 1f;
		UIManager.Self.playMpSlider.fillAmount = 1f;

		// Blank both side slots first, so a team with fewer than two reserves leaves nullSprite in
		// the unused slot.
		for (int i = 0; i < 2; i++)
		{
			fighUI.MyPVPRoleImage[i].sprite = fighUI.nullSprite;
			fighUI.PVPEnemyRoleImage[i].sprite = fighUI.nullSprite;
			fighUI.PVPEnemyDead[i].SetActive(false);
			fighUI.MyPVPRoleDead[i].SetActive(false);
		}
		// Entry 0 is the active fighter, so entries from 1 on shift down one slot: a three-entry
		// team fills slots 0 and 1, a two-entry team only slot 0.
		for (int i = 1; i < myPvpRoleCount.Length; i++)
		{
			fighUI.MyPVPRoleImage[i - 1].sprite = fighUI.HeadImg[myPvpRoleCount[i]];
		}
		for (int i = 1; i < PVPDataManager.roleInfo.Length; i++)
		{
			fighUI.PVPEnemyRoleImage[i - 1].sprite = fighUI.HeadImg[PVPDataManager.roleInfo[i].id];
		}

		// Any slot still holding nullSprite is hidden; the comparison against nullSprite is how
		// UpdatePVPUI later tells an empty slot from a filled one.
		for (int i = 0; i < 2; i++)
		{
			if (fighUI.MyPVPRoleImage[i].sprite == fighUI.nullSprite)
			{
				fighUI.MyPVPRoleImage[i].gameObject.SetActive(false);
			}
			else
			{
				fighUI.MyPVPRoleImage[i].gameObject.SetActive(true);
			}
			if (fighUI.PVPEnemyRoleImage[i].sprite == fighUI.nullSprite)
			{
				fighUI.PVPEnemyRoleImage[i].gameObject.SetActive(false);
			}
			else
			{
				fighUI.PVPEnemyRoleImage[i].gameObject.SetActive(true);
			}
		}
		// The stored nickname is URL-escaped, so it is unescaped before display.
		fighUI.myName.text = WWW.UnEscapeURL(PlayerPrefs.GetString("PlayerNickName"));
		fighUI.enemyName.text = PVPDataManager.Instances.UserList[PVPDataManager.userId].nickname;
	}


	public void Continue()
	{
		// Skill icons are swapped in every mode, the tutorial included.
		ChangeSkillImg(PlayerManager.playmanager.curPlayer);
		if (NpcWave.npcWave.leveType != LevelType.Newerguide)
		{
			if (!PVPInterfaceManager.isPvP)
			{
				ChangeHead();
				Tips();
				// Outside PvP, the level and experience come from FigureInterface for the selected
				// character.
				ExpSlider.value = FigureInterface.expValue;
				AtmLv.text = FigureInterface.AtmLevel.ToString();
				AtmLv.gameObject.SetActive(true);
			}
			else
			{
				// In PvP, entry 0 of each team supplies the large head and the level text.
				fighUI.Head.sprite = fighUI.HeadImg[myPvpRoleCount[0]];
				fighUI.Head.SetNativeSize();
				fighUI.EnemyHeadImage.sprite = fighUI.HeadImg[PVPDataManager.roleInfo[0].id];
				fighUI.EnemyHeadImage.SetNativeSize();
				AtmLv.text = myPvpRoleInfo[0].level.ToString();
				fighUI.PVPAtmLv.text = PVPDataManager.roleInfo[0].level.ToString();
			}
			ShowUI();
			if (NpcWave.npcWave.leveType == LevelType.SaveGuarder)
			{
				PlanePos.gameObject.SetActive(true);
			}
			else
			{
				PlanePos.gameObject.SetActive(false);
			}
		}
		else
		{
			// Tutorial steps up to 9 show only the HP bar; later steps show the full HUD without
			// the pause button.
			if (Data.guideCount <= 9)
			{
				showGuideUI();
			}
			else
			{
				ShowUI();
				PauseButton.SetActive(false);
			}
			BtnAuto.SetActive(false);
			BtnStopA.SetActive(false);
		}
		// Set even while the Tips banner is still animating; Delay sets it again when the banner
		// finishes.
		Data.GameRun = true;
	}
	public void showGuideUI()
	{
		playHPslide.SetActive(true);
		PauseButton.SetActive(false);
		comboUI.SetActive(false);
	}

	public void heavyhittip()
	{
		heavyhit.SetActive(true);
	}
	public void showDodgeTip()
	{
		dodgeTip.SetActive(true);
	}
	public void showViolentTip()
	{
		UIManager.Self.TeachPanel.SetActive(true);
		violentTip.SetActive(true);
		// Stops game logic through the flag alone; timeScale is left as it is.
		Data.GameRun = false;
	}
	void OnDisable()
	{
		fighUI.PVPUI.SetActive(false);
		fighUI.PVPVS.SetActive(false);
		// ChildUI is switched back on so the next battle starts with it visible, even if CloseUi
		// hid it.
		fighUI.ChildUI.SetActive(true);
		for (int i = 0; i < skill.Length; i++)
		{
			skill[i].SetActive(false);
		}
		PlanePos.gameObject.SetActive(false);
		BtnAuto.SetActive(false);
		BtnStopA.SetActive(false);
		PlayHp.SetActive(false);
		SkillL.SetActive(false);
		PauseButton.SetActive(false);
		comboUI.SetActive(false);
		UIManager.Self.enemyblood.gameObject.SetActive(false);
		VIPInterface.IsGaming = false;

		for (int i = 0; i < UIManager.Self.BossPanel.Length; i++)
		{
			UIManager.Self.BossPanel[i].SetActive(false);
		}
		EndNum2Image.gameObject.SetActive(false);
		NorNum2Image.gameObject.SetActive(false);
		fighUI.clickEnemy.SetActive(false);
	}
	/// <summary>
	/// 自动
	/// </summary>
	public void autoPlay()
	{
		// Ignored while play is halted or canpause is set, matching PauseGame.
		if (!Data.GameRun)
		{
			return;
		}
		if (canpause)
		{
			return;
		}

		// A player without the stored "true" VIP flag gets the VIP panel and a page-jump log entry
		// instead of auto-play.
		if (PlayerPrefs.GetString("isVip") != "true")
		{
			UIManager.Self.VIPFace.SetActive(true);
			VIPInterface.oripage = "战斗界面自动挂机";

			PageLog logpage = new PageLog();
			logpage.type = 2;
			logpage.OriPage = "战斗界面自动挂机";
			logpage.GoalPage = "至尊VIP";
			logpage.remark = "主角" + PlayerManager.playmanager.curPlay.playType;
			Logment.self.setPageGoto(logpage);
		}
		else
		{
			if (PlayerManager.playmanager.curPlay != null)
			{
				// Toggles auto-play and swaps the start and stop buttons; a log entry is written
				// only when turning it on.
				PlayerManager.playmanager.curPlay.automatic = !PlayerManager.playmanager.curPlay.automatic;
				if (PlayerManager.playmanager.curPlay.automatic)
				{
					BtnStopA.SetActive(true);
					BtnAuto.SetActive(false);

					PageLog logpage = new PageLog();
					logpage.type = 2;
					logpage.OriPage = "游戏界面";
					logpage.GoalPage = "挂机按钮";
					logpage.remark = "主角" + PlayerManager.playmanager.curPlay.playType;
					Logment.self.setPageGoto(logpage);
				}
				else
				{
					BtnStopA.SetActive(false);
					BtnAuto.SetActive(true);
				}
			}
		}
	}

	#region 新手引导
	public void Guidetips(int tip)
	{
		for (int i = 0; i < guideTips.Length; i++)
		{
			guideTips[i].SetActive(false);
		}
		// Hides every tip first so only one shows; tip must be a valid index into guideTips.
		guideTips[tip].SetActive(true);
	}
	IEnumerator start(int tip)
	{
		// Coroutine that hides the given tip one second after it starts.
		yield return new WaitForSeconds(1f);
		guideTips[tip].SetActive(false);
	}
	#endregion

	void ChangeHead()
	{
		// Uses CurrAtm.id minus one as the HeadImg index.
		Head.sprite = HeadImg[FigureInterface.CurrAtm.id - 1];
		Head.SetNativeSize();
	}

	void Tips()
	{
		TaskTips.SetActive(true);
		// Resets the banner to its start pose (large, lowered, fully opaque at once via
		// zero-length fades) before tweening, so a repeat call replays the same animation.
		tipsH.localPosition = new Vector2(-10f, -55f);
		tipsH.localScale = new Vector3(3.7f, 3.7f, 1f);
		tipsH.GetComponent<Image>().DOFade(1f,0f);
		TaskTips.GetComponent<Image>().DOFade(1f,0f);
		text.GetComponent<Text>().DOFade(1f,0f);
		if (PlayerManager.playmanager.isEndLess)
		{
			// Builds the stage label from the level name's number, e.g. "endless12" gives 12;
			// int.Parse throws if what remains is not an integer.
			TipText = "第" + int.Parse(LoadInterface.Names.Replace("endless", string.Empty)) + "关";
		}
		text.GetComponent<Text>().text = TipText;
		tipsH.DOScale(Vector3.one, 1f);
		// Shrinks and rises over one second, waits one more second, then Delay fades it out over a
		// further second.
		tipsH.DOLocalMoveY(111, 1f).OnComplete(() => Invoke("Delay", 1f));
	}
	void Delay()
	{
		tipsH.GetComponent<Image>().DOFade(0f, 1f);
		text.GetComponent<Text>().DOFade(0f, 1f);
		TaskTips.GetComponent<Image>().DOFade(0f, 1f).OnComplete(() => 
		{
			// Hides the banner and releases play once the last fade completes.
			TaskTips.SetActive(false);
			Data.GameRun = true;
		});
		
	}

	public void ShowUI()
    {
		foreach (GameObject item in skill)
		{
			item.SetActive(true);
		}
		// Every HUD reveal starts with auto-play off and the auto button showing.
		PlayerManager.playmanager.curPlay.automatic = false;
		BtnAuto.SetActive(true);
		BtnStopA.SetActive(false);
		PlayHp.SetActive(true);
		SkillL.SetActive(true);
		comboUI.SetActive(false);

		if (!PVPInterfaceManager.isPvP)
			{
				// The level-name prefix picks the number label: "endless" uses EndNum, "Boss"
				// shows none, anything else uses norNum.
				if (LoadInterface.Names.StartsWith("endless"))
				{
					SetEImage();
					OpenE();
				}
				else if (LoadInterface.Names.StartsWith("Boss"))
				{
					NorNum2Image.gameObject.SetActive(false);
					EndNum2Image.gameObject.SetActive(false);
				}
				else
				{
					SetNImage();
					OpenN();
				}

			}
			else
			{
				NorNum2Image.gameObject.SetActive(false);
				EndNum2Image.gameObject.SetActive(false);
			}
	}
	/// <summary>
	/// 关闭子ui
	/// </summary>
	public void CloseUi()
	{
		ChildUI.SetActive(false);
	}
	/// <summary>
	/// 打开子ui
	/// </summary>
	public void OpenUi()
	{
		ChildUI.SetActive(true);
	}

	public void PauseGame()
	{
		if (!Data.GameRun)
		{
			return;
		}

		if (canpause)
		{
			return;
		}
		// Halts logic through GameRun and opens the settings panel; timeScale is not changed here.
		Data.GameRun = false;
		UIManager.Self.SettingFace.SetActive(true);
		
		if (Data.Self.buildtype == 0)
		{
			BaiduInit.instance.Pause();
		}
	}


	public void ChangeSkillImg(int num)
	{
		// Values 0 to 4 pick a character's icon set; any other value leaves the current icons
		// unchanged.
		switch (num)
		{
			case 0:
				change(DijiaSkillImg);
				break;
			case 1:
				change(TailuoSkillImg);
				break;
			case 2:
				change(SailuoSkillImg);
				break;
			case 3:
				change(YinheSkillImg);
				break;
			case 4:
				change(XSkillImg);
				break;
		}

	}
	/// <summary>
	/// 改变技能部分图标
	/// </summary>
	public void change(SkillSprite[] skillsprite)
	{
		// Copies the Bright sprite of the first five entries, so both the chosen set and SkillImg
		// need at least five elements.
		for (int i = 0; i < 5; i++)
		{
			SkillImg[i].sprite = skillsprite[i].Bright;
		}
	}
	/// <summary>
	/// 设置技能图标表面
	/// </summary>
	public void SetTrue(int i)
	{
		// Shows the ready glow and hides the cooldown overlay for skill slot i; SetFalse does the
		// opposite, and MPLess is not touched by either.
		ReadyLight[i].SetActive(true);
		NotOverTime[i].SetActive(false);
	}
	/// <summary>
	/// 设置技能图标里面
	/// </summary>
	public void SetFalse(int i)
	{
		ReadyLight[i].SetActive(false);
		NotOverTime[i].SetActive(true);
	}
	/// <summary>
	/// BOSS头像
	/// </summary>
	public void SetBossName()
	{
		// Bosses not listed keep whatever sprite was shown before.
		switch (NpcWave.npcWave.bossname)
		{
			case BossName.beiliya:
				Bossname.sprite = BossNameImg[0];
				break;
			case BossName.badun:
				Bossname.sprite = BossNameImg[1];
				break;
			case BossName.baertexingren:
				Bossname.sprite = BossNameImg[2];
				break;
			case BossName.gaiouzhake:
				Bossname.sprite = BossNameImg[3];
				break;
			case BossName.guiliangui:
				Bossname.sprite = BossNameImg[4];
				break;
			case BossName.gelugelaimu:
				Bossname.sprite = BossNameImg[5];
				break;
			case BossName.geerzan:
				Bossname.sprite = BossNameImg[6];
				break;
			case BossName.qijiela:
				Bossname.sprite = BossNameImg[7];
				break;
		}
	}

	public void BtnExit(int i)
	{
		// Each case closes one free-trial panel and resumes exactly as ToRun would: timeScale 1,
		// Run true, then Continue; other values do nothing.
		switch (i)
		{
			case 1:
				TailuoFree.SetActive(false);
				Time.timeScale = 1;
				Run = true;
				Continue();
				break;
			case 2:
				SailuoFree.SetActive(false);
				Time.timeScale = 1;
				Run = true;
				Continue();
				break;
			case 3:
				Weapon1Free.SetActive(false);
				Time.timeScale = 1;
				Run = true;
				Continue();
				break;
			case 4:
				Weapon2Free.SetActive(false);
				Time.timeScale = 1;
				Run = true;
				Continue();
				break;
			case 5:
				Meizi1.SetActive(false);
				Time.timeScale = 1;
				Run = true;
				Continue();
				break;
		}
	}




	/// <summary>
	/// 穿越机炮能量不足
	/// </summary>
	public void EnergyLess()
	{
		// Spawns the prompt from the UI pool at Point rather than toggling a fixed object.
		Data.Self.UiPool.Spawn(nengliang, Point.position, Quaternion.identity);
	}
	/// <summary>
	/// 穿越机炮准备不完毕
	/// </summary>
	public void NotReady()
	{
		Data.Self.UiPool.Spawn(weilengque, Point.position, Quaternion.identity);
	}


	public void setCD(int i)
	{
		// Remaining cooldown is the skill's total CD minus time elapsed; when it is zero or less
		// the digits are left as they are.
		float cd = PlayerManager.playmanager.curPlay._playSkill[i].skillCD - PlayerManager.playmanager.curPlay._playSkill[i].curCDtime;
		if (cd > 0)
		{
			//三位倒计时技能
			SkiiCD[i].CD[0].sprite = skillCDSprite[(int)(cd / 100)];
			SkiiCD[i].CD[1].sprite = skillCDSprite[(int)((cd % 100) / 10)];
			SkiiCD[i].CD[2].sprite = skillCDSprite[(int)(cd % 10)];
		}
	}

	public void SetNImage()
	{
		NorNum2Image.text = norNum;
	}
	private void OpenN()
	{
		// An empty label stays hidden.
		if (NorNum2Image.text != string.Empty)
		{
			NorNum2Image.gameObject.SetActive(true);
		}
	}
	public void SetEImage()
	{
		EndNum2Image.text = EndNum;
	}
	private void OpenE()
	{
		if (EndNum2Image.text != string.Empty)
		{
			EndNum2Image.gameObject.SetActive(true);
		}
	}

	public void OpenClickEnemy()
	{ 
		clickEnemy.SetActive(true);
	}

	/// <summary>
	/// 免费关卡面板
	/// </summary>
	private void SetFreePanel()
	{
		// Cases 1 to 4 open their panel only when the matching item has not been bought, and 3 and
		// 4 only for CurrAtm.id 1; when skipped, Run keeps its earlier value.
		switch (SetFree)
		{
			case 1:
				//礼包2
				if (!Loading.ReadisBuy("银河"))
				{
					fighUI.TailuoFree.SetActive(true);
					// On the fifth recorded play, teaching step 15 is shown once; the F15 key is
					// then written so it never repeats.
					if (PlayerPrefs.GetInt("PlayTimes") == 5 && !Loading.ReadisBuy("银河")&& PlayerPrefs.GetInt("F15",0) == 0)
					{
						Teach.num = 15;
						UIManager.Self.Teach.SetActive(true);
						PlayerPrefs.SetInt("F15", 1);
					}

					Run = false;
				}
				break;
			case 2:
				//礼包4
				if (!Loading.ReadisBuy("艾克斯"))
				{
					fighUI.SailuoFree.SetActive(true);
					Run = false;
				}
				break;
			case 3:
				//礼包1
				if (!Loading.ReadisBuy("能量宽刃")&&FigureInterface.CurrAtm.id==1)
				{
					fighUI.Weapon1Free.SetActive(true);
					Run = false;
				}
				break;
			case 4:
				//礼包3
				if (!Loading.ReadisBuy("荣耀宽刃") && FigureInterface.CurrAtm.id == 1)
				{
					fighUI.Weapon2Free.SetActive(true);
					Run = false;
				}
				break;
			case 5:
				// Halts play without opening any panel in this method.
				Run = false;
				break;
			default:
				Run = true;
				break;
		}
	}

	/// <summary>
	///  PVP角色阵亡时 更新UI
	/// </summary>
	public void UpdatePVPUI(bool isMySelf)
	{
		if (isMySelf)
		{
			// MyPVPRoleInfo[0] is read as the fighter that comes in next; with nothing left, the
			// HUD is left unchanged.
			if (RolesManager.MyPVPRoleInfo.Count > 0)
			{
				// The incoming fighter starts with full bars and auto-play off.
				UIManager.Self.playHpSlider.fillAmount = 1f;
				UIManager.Self.playMpSlider.fillAmount = 1f;
				PlayerManager.playmanager.curPlay.automatic = false;
				fighUI.BtnStopA.SetActive(false);
				fighUI.BtnAuto.SetActive(true);
				fighUI.AtmLv.text = RolesManager.MyPVPRoleInfo[0].level.ToString();
				// One reserve: the fallen head drops into slot 0, which is marked dead. Two
				// reserves: slot 1 shifts to slot 0, the fallen head takes slot 1, and the dead
				// overlay goes to slot myRoleCount before it counts down, so slot 1 then slot 0.
				if (fighUI.MyPVPRoleImage[1].sprite == fighUI.nullSprite)
				{
					fighUI.MyPVPRoleImage[0].sprite = fighUI.Head.sprite;
					fighUI.Head.sprite = fighUI.HeadImg[RolesManager.MyPVPRoleInfo[0].id];
					fighUI.Head.SetNativeSize();
					fighUI.MyPVPRoleDead[0].SetActive(true);
				}
				else
				{
					fighUI.MyPVPRoleImage[0].sprite = fighUI.MyPVPRoleImage[1].sprite;
					fighUI.MyPVPRoleImage[1].sprite = fighUI.Head.sprite;
					fighUI.Head.sprite = fighUI.HeadImg[RolesManager.MyPVPRoleInfo[0].id];
					fighUI.Head.SetNativeSize();
					fighUI.MyPVPRoleDead[myRoleCount--].SetActive(true);
				}
			}
		}
		else
		{
			// The count moves on to the next enemy. When it reaches roleInfo.Length there is no
			// next enemy, and the portraits stay as they are. As on my side, the slot that
			// receives the fallen head is marked dead.
			enemyRoleCount++;
			if (enemyRoleCount < PVPDataManager.roleInfo.Length)
			{
				UIManager.Self.EnemyPlayHpSlider.fillAmount = 1f;
				UIManager.Self.EnemyPlayMpSlider.fillAmount = 1f;
				fighUI.PVPAtmLv.text = PVPDataManager.roleInfo[enemyRoleCount].level.ToString();
				// Same shifting as my side: with slot 1 empty, the fallen head takes slot 0;
				// otherwise slot 1 moves to 0 and the fallen head takes slot 1.
				if (fighUI.PVPEnemyRoleImage[1].sprite == fighUI.nullSprite)
				{
					fighUI.PVPEnemyRoleImage[0].sprite = fighUI.EnemyHeadImage.sprite;
					fighUI.EnemyHeadImage.sprite = fighUI.HeadImg[PVPDataManager.roleInfo[enemyRoleCount].id];
					fighUI.EnemyHeadImage.SetNativeSize();
					fighUI.PVPEnemyDead[0].SetActive(true);
				}
				else
				{
					fighUI.PVPEnemyRoleImage[0].sprite = fighUI.PVPEnemyRoleImage[1].sprite;
					fighUI.PVPEnemyRoleImage[1].sprite = fighUI.EnemyHeadImage.sprite;
					fighUI.EnemyHeadImage.sprite = fighUI.HeadImg[PVPDataManager.roleInfo[enemyRoleCount].id];
					fighUI.EnemyHeadImage.SetNativeSize();
					// The first fall marks slot 1 and the second slot 0, as myRoleCount counts down.
					fighUI.PVPEnemyDead[2 - enemyRoleCount].SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// PVP开始前  展示当前玩家相关信息
	/// </summary>
	private void InitVSpanel()
	{
		// Unlike InitPVPUI, the versus panel lists every role from index 0, the active fighter
		// included; slots beyond the team size are cleared and hidden.
		for (int i = 0; i < fighUI.VSMyRoleImage.Length; i++)
		{
			if (i < myPvpRoleCount.Length)
			{
				fighUI.VSMyRoleImage[i].sprite = fighUI.HeadImg[myPvpRoleCount[i]];
				fighUI.VSMyRoleImage[i].SetNativeSize();
				fighUI.VSMyRoleImage[i].gameObject.SetActive(true);
			}
			else
			{
				fighUI.VSMyRoleImage[i].sprite = null;
				fighUI.VSMyRoleImage[i].SetNativeSize();
				fighUI.VSMyRoleImage[i].gameObject.SetActive(false);
			}
		}
		fighUI.VSMyName.text = "玩家:" + WWW.UnEscapeURL(PlayerPrefs.GetString("PlayerNickName"));
		// My power is copied from the text already shown by PVPInterfaceManager, while the enemy's
		// comes from the user list entry at PVPDataManager.userId.
		fighUI.VSMyPower.text = PVPInterfaceManager.Instances.Power.text;
		for (int i = 0; i < fighUI.VSEnemyRoleImage.Length; i++)
		{
			if (i < PVPDataManager.roleInfo.Length)
			{
				fighUI.VSEnemyRoleImage[i].sprite = fighUI.HeadImg[PVPDataManager.roleInfo[i].id];
				fighUI.VSEnemyRoleImage[i].SetNativeSize();
				fighUI.VSEnemyRoleImage[i].gameObject.SetActive(true);
			}
			else
			{
				fighUI.VSEnemyRoleImage[i].sprite = null;
				fighUI.VSEnemyRoleImage[i].SetNativeSize();
				fighUI.VSEnemyRoleImage[i].gameObject.SetActive(false);
			}
		}
		fighUI.VSEnemyName.text = "玩家:" + PVPDataManager.Instances.UserList[PVPDataManager.userId].nickname;
		fighUI.VSEnmeyPower.text = PVPDataManager.Instances.UserList[PVPDataManager.userId].power.ToString();
		fighUI.PVPVS.SetActive(true);
	}

}
