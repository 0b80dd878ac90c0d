/*
 * Drives the character screen: it selects one of five roles, shows its model, weapon, level,
 * experience and power, and offers purchase, level-up, trial, weapon recommendation, PVP and gift
 * entry points. Awake copies shared data from Loading, and OnEnable then runs tutorial steps and
 * refreshes the shown role through ChangeAtm. ChangeAtm calls UpdateAtm, which calls Calcuiate,
 * which calls UpdateAll and ShowWRedP. The static atm, CurrAtm, AtmLevel, EXP, WeaponId and
 * AtmPower fields carry the selected role's state between these calls and to other screens. A
 * separate timed red-envelope feature is driven from Update using a saved time string and a
 * 20-minute cooldown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class FigureInterface : MonoBehaviour {

    public GameObject VipSign;
    public GameObject darkVIP;
	/// <summary>
	/// Channel-specific buttons; only the entry whose index equals Loading.channelId is shown, and
	/// MaxLv is indexed in parallel, so it must be at least as long as BtnBuy.
	/// </summary>
	public GameObject[] BtnBuy;
	public GameObject[] MaxLv;
    /// <summary>
    /// Queue of automatic gift popups; the head entry is rolled against its probability each time
    /// the screen is enabled and removed once shown its set number of times.
    /// </summary>
    public List<SpecialGiftBoxData> figureBox;
    /// <summary>
    /// Counts how many times the head gift box has been shown; it is reset to zero whenever that
    /// box is removed.
    /// </summary>
    public int GiftCount = 0;

    /// <summary>
    /// Computed attributes of the selected role, as returned by RolesManager.CalculateRoleAttribute
    /// for the current weapon and level; this differs from atm, which holds the base data.
    /// </summary>
    public static ATMData CurrAtm = new ATMData();

    public Transform[] ATM;
    public GameObject[] AtmAttri;
    public Transform[] SmallButt;
    public Transform SmallImg;

    
    public static float expValue = 0;
    public static float AtmPower = 0;
    /// <summary>
    /// Base data of the selected role, taken from Loading.atm; its id is one greater than its
    /// index, so atm.id - 1 indexes ATM, WS, Rmb, names, Weapons and the other per-role arrays.
    /// </summary>
    public static ATMData atm = new ATMData();
	/// <summary>
	/// Index of the equipped weapon within atm.weapon, as reported by RolesManager for the role's
	/// name.
	/// </summary>
	public static int WeaponId = 0;
    
	public static int PetAttack = 0;
	public static int AtmLevel = 0;
	public static int EXP = 0;
	public WeaponShow[] WS;
    public Image Name;
    public Text LV;
    public Slider ExpSlider;
    public Text Power;
    //奥特曼头像
    public GameObject[] Rmb;
    public GameObject ButtLevelup;
    public GameObject ButtBuy;
    public GameObject BtnStartGame;
    public Sprite[] names;
    /// <summary>
    /// Other screens read these statics; nothing in this class writes them.
    /// </summary>
    public static int PlayPetId=0;
	public static int PlayPetPower=0;
	public GameObject WRedP;
	public GameObject LVRedP;
	public GameObject _hollow;
    public GameObject _Talent;
    public GameObject _PVP;
    public static FigureInterface self;

    //每日活跃
    public GameObject huodong;
    /// <summary>
    /// Tracks whether the daily-activity panel is slid in; Btnhuodong flips it after each move.
    /// </summary>
    bool isOpen;

    //红包雨
    public GameObject zheping;
    public GameObject HRed;
    public GameObject hongBao;
    public GameObject hongBaoEffect;
    public Image Head;
    public Sprite[] HeadImageSprite;
    /// <summary>
    /// Starting value of the envelope countdown, drawn from 500 to 799 each round; Update scales it
    /// down to zero over 60 seconds.
    /// </summary>
    int HongbaoNum;
    /// <summary>
    /// Time.time at which the current envelope round started, used as the zero point of the
    /// countdown.
    /// </summary>
    float addTime;
    public Text Daojishi;
    NumberToImage dao;
    /// <summary>
    /// True while an envelope may be opened; it is cleared when a round ends or is claimed, and set
    /// again after the 20-minute cooldown.
    /// </summary>
    bool CanOpen = false;
    float BeginTime;
    NumberToImage fen, miao;
    public Text Fen, Miao;
    public GameObject Get;
    public Text MoneyNum;
    /// <summary>
    /// Random index shared by the head sprite and money, chosen in BtnOpenHongBaoPanel and used in
    /// OpenHongbao to pay the matching amount.
    /// </summary>
    int a;

    public GameObject qiangwan;
    public GameObject ShiWan;
    public GameObject btnWeaponGift;
    #region 推荐
    //side
    public GameObject RecommondWeapon;

    public Image WeaponName;

    public Sprite[] WeaponNameSprite;

    public GameObject[] Weapons;


    public Text Attack;

    public Text Hit;

    public Text Crit;

    public Text deAttack;

    public Text deHit;

    public Text deCrit;

    /// <summary>
    /// Other code sets this flag to request a recalculation; Update runs Calcuiate once and clears
    /// it.
    /// </summary>
    public static bool isUpdate = false;
    #endregion
    //加载本地化节点数据
    TalentData[] talent = new TalentData[5];
    EquipmentData[] hollows = new EquipmentData[5];
    PetData[] pet = new PetData[4];

    /// <summary>
    /// Cooldown between envelope rounds, measured from the time saved under HongbaoTime.
    /// </summary>
    private System.TimeSpan time = new System.TimeSpan(0, 20, 0);

    /// <summary>
    /// Lets the weapon recommendation popup appear from ButtNormal; it is cleared when the popup
    /// opens, so it does not reopen while it stays false.
    /// </summary>
    public static bool canOpenRecom = true;

    void Awake()
    {
        // Shares the list held by Loading rather than copying it, so removals in OnEnable also
        // shorten Loading.figureGift.
        figureBox = Loading.figureGift;

        talent = Loading.talent;
        hollows = Loading.equipment;
        pet = Loading.pet;

        // The daily gift face opens automatically only while fewer than six rewards are recorded
        // and the saved day of year is not today.
        if (PlayerPrefs.GetInt("Received") < 6)
        {
            int dayNum = PlayerPrefs.GetInt("DayNum");
            if (dayNum != System.DateTime.Today.DayOfYear)
            {
                MainUI.self.DayGiftFace.SetActive(true);
            }
        }

        for (int i = 0; i < BtnBuy.Length; i++)
        {
            if (i == Loading.channelId)
            {
                BtnBuy[i].SetActive(true);
				MaxLv[i].SetActive(true);
            }
            else
            {
                BtnBuy[i].SetActive(false);
				MaxLv[i].SetActive(false);
            }
        }

        fen = Fen.GetComponent<NumberToImage>();
        miao = Miao.GetComponent<NumberToImage>();

        // When no HongbaoTime is saved, the default is the current time's string, so it normally
        // matches ss and a first envelope is available straight away; once a real time is stored
        // it matches only within the same second.
        System.DateTime ss = System.DateTime.Now;

        if (ss.ToString().Equals(PlayerPrefs.GetString("HongbaoTime", System.DateTime.Now.ToString())))
        {
            Fen.text = "0";
            fen.SetNum2Image();
            Miao.text = "0";
            miao.SetNum2Image();
            CanOpen = true;
            HRed.SetActive(true);
        }

    }

    void OnEnable()
    {
        // Set before anything else so that other classes reach this instance through
        // FigureInterface.self during the rest of OnEnable.
        self = this;

        DoubleGiftBoxDataManager.Instances.OpenDoubleGiftBox(2);
        ShowGiftsBoxManager.Instances.OpenGiftOnPos(2);

        
		// PassPoint gates feature cover overlays: the hollow cover shows below 9, the talent cover
		// below 2 and the PVP cover below 5.
		if (PlayerPrefs.GetInt("PassPoint")>=9)
		{
			_hollow.SetActive(false);
		}
		else
		{
			_hollow.SetActive(true);
		}
        if (PlayerPrefs.GetInt("PassPoint") < 2)
        {
            _Talent.SetActive(true);
        }
        else
        {
            _Talent.SetActive(false);
        }

        if (PlayerPrefs.GetInt("PassPoint") < 5)
        {
            _PVP.SetActive(true);
        }
        else
        {
            _PVP.SetActive(false);
        }

        // Tutorial steps tied to PlayTimes values 0, 1, 2 and 4 start again on every enable while
        // the count matches, while the steps for 3, 5 and 6 also check a saved flag and set it, so
        // each of those runs once.
        if (PlayerPrefs.GetInt("PlayTimes") == 0)
        {
            Teach.num = 0;
            UIManager.Self.Teach.SetActive(true);
        }
        if (PlayerPrefs.GetInt("PlayTimes") == 1)
        {
            Teach.num = 3;
            UIManager.Self.Teach.SetActive(true);
        }
        if (PlayerPrefs.GetInt("PlayTimes") == 2)
        {
            Teach.num = 6;
            UIManager.Self.Teach.SetActive(true);
        }

        // Step 8 also requires that the tutorial has not already passed step 8.
        if (PlayerPrefs.GetInt("PlayTimes") == 3 && Teach.num<8 && PlayerPrefs.GetInt("lvGuide") == 0)
        {
            Teach.num = 8;
            UIManager.Self.Teach.SetActive(true);
            PlayerPrefs.SetInt("lvGuide", 1);
        }
        if (PlayerPrefs.GetInt("PlayTimes") == 4)
        {
            Teach.num = 10;
            UIManager.Self.Teach.SetActive(true);
        }

        if (PlayerPrefs.GetInt("PlayTimes") == 5 && PlayerPrefs.GetInt("Pass13") == 0)
        {
            Teach.num = 13;
            UIManager.Self.Teach.SetActive(true);
            PlayerPrefs.SetInt("Pass13", 1);
        }
        if (PlayerPrefs.GetInt("PlayTimes") == 6 && !MainUI.self.TailuoBuy.activeSelf && PlayerPrefs.GetInt("pass16") == 0)
        {
            Teach.num = 16;
            UIManager.Self.Teach.SetActive(true);
            PlayerPrefs.SetInt("pass16", 1);
        }
		#region 

        // A delta of zero keeps the current role and refreshes its display, model and stats
        // without playing the role's audio.
        ChangeAtm(0);
		#endregion
        // The level red dot shows when the player holds at least one small or big book.
        if (GoodsManager.SmallBook > 0 || GoodsManager.BigBook > 0)
        {
            LVRedP.SetActive(true);
        }
        else
        {
            LVRedP.SetActive(false);
        }

        if (PlayerPrefs.GetString("isVip") == "true")
        {
            VipSign.SetActive(true);
            darkVIP.SetActive(false);
        }
        else
        {
            VipSign.SetActive(false);
            darkVIP.SetActive(true);
        }

        if (PlayerPrefs.GetString("WeaponsGift") == "true")
        {
            btnWeaponGift.SetActive(false);
        }
        else
        {
            btnWeaponGift.SetActive(true);
        }

        //二次防屏蔽
        if (figureBox.Count > 0 && Loading.AutoOpenWindow && (PlayerPrefs.GetInt("PassPoint") >= 1))
        {
            // probability acts as a percentage: Random.Range(0, 100) returns 0 to 99, so a value
            // of 30 shows the box on about 30 of every 100 enables.
            if (Random.Range(0, 100) < figureBox[0].probability)
            {
                switch (figureBox[0].giftId)
                {
                    case 1://首充礼包
                        if (PlayerPrefs.GetString("isShouchong") != "true")
                        {
                            UIManager.Self.FBPanel.SetActive(true);
                        }
                        else
                        {
                            // The gift is already owned, so times is set to zero and the GiftCount
                            // check below removes this box in the same call.
                            figureBox[0].times = 0;
                        }
                        break;

                    case 2://特惠礼包
                        if (PlayerPrefs.GetString("BargainGift") != "true")
                        {
                            UIManager.Self.BarGiftPanel.SetActive(true);
                        }
                        else
                        {
                            figureBox[0].times = 0;
                        }
                        break;
                    case 3://VIP礼包
                        if (PlayerPrefs.GetString("isVip") != "true")
                        {
                            UIManager.Self.VIPFace.SetActive(true);
                        }
                        else
                        {
                            figureBox[0].times = 0;
                        }
                        break;
                }

                // With times 3, the box is removed on its third successful roll and the next entry
                // becomes the head.
                GiftCount++;
                if (GiftCount >= figureBox[0].times)
                {
                    GiftCount = 0;
                    figureBox.Remove(figureBox[0]);
                }
            }
        }
        else
        {
            MainUI.isSpecialGiftBox = false;
        }
		
    }

	public void ShowWRedP()
	{
		// Lights the weapon red dot when the player can afford the equipped weapon's next upgrade.
		int WeaponID=RolesManager.Instances.QueryRole_WeaponID(atm.name);
		HatData hatdata = atm.weapon[WeaponID];

		// Cost grows with the weapon's level: with weaponstone 10, addweaponstone 5 and level 4,
		// it needs 30 stones, and gold follows the same base plus level times step rule.
		if (GoodsManager.WeaponStone >= hatdata.weaponstone + Loading.ReadLevel(hatdata.name) * hatdata.addweaponstone &&
			GoodsManager.Gold >= hatdata.money + Loading.ReadLevel(hatdata.name) * hatdata.addmoney)
		{
			WRedP.SetActive(true);
		}
		else
		{
			WRedP.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the role at index num and makes it the current one, hiding every other model, stopping
	/// its audio and hiding its attribute panel first so that only one stays visible.
	/// </summary>
	private void UpdateAtm(int num)
	{
		for (int i = 0; i < ATM.Length; i++)
		{
			ATM[i].gameObject.SetActive(false);
			ATM[i].GetComponent<AudioSource>().Stop();
			AtmAttri[i].SetActive(false);
		}
		
		AtmAttri[num].SetActive(true);
		ATM[num].gameObject.SetActive(true);
		
		// atm must be set before the weapon lookup, the button states and Calcuiate, since each of
		// them reads it.
		atm = Loading.atm[num]; 
		
		WeaponId = RolesManager.Instances.QueryRole_WeaponID(atm.name);
		UpdateWeapon(WeaponId);
		// An unowned role shows the buy button and its own price badge and hides level-up and
		// start; an owned one shows level-up and start.
		if (!Loading.ReadisBuy(atm.name))
        {
            ButtLevelup.SetActive(false);
            ButtBuy.SetActive(true);
			
			for (int i = 0; i < Rmb.Length; i++)
			{
				Rmb[i].SetActive(false);
			}
			Rmb[atm.id-1].SetActive(true);
			
            BtnStartGame.SetActive(false);
        }
		else
		{
			ButtLevelup.SetActive(true);
            ButtBuy.SetActive(false);
            BtnStartGame.SetActive(true);
		}
		Calcuiate();

		UpdateAll(atm.id - 1);
	}

    private void UpdateWeapon(int num)
    {
        // Clears six weapon slots on the current role's WeaponShow before showing the equipped
        // one, so each WeaponShow needs at least six Weapon entries.
        for (int i = 0; i < 6; i++)
        {
            WS[atm.id - 1].Weapon[i].SetActive(false);
        }
        //当穿上武器以后，人物模型上专属武器才会隐藏
        WS[atm.id - 1].Weapon[num].SetActive(true);
    }

    /// <summary>
    /// Moves the selection by value steps from the current role and wraps across five roles: from
    /// id 1 with value -1, j becomes -1 and wraps to 4; from id 5 with value 1, j becomes 5 and
    /// wraps to 0.
    /// </summary>
    public void ChangeAtm(int value)
	{
        int j = atm.id - 1;
		j += value;
		if (j == -1)
		{
			j = 4;
		}
		if (j == 5)
		{
			j = 0;
		}

        // The small highlight moves first; UpdateAtm then replaces atm, so later lines here refer
        // to the new role.
        ButtSmall(j);
		
		UpdateAtm(j);
		
		if (value != 0)
		{
            ATM[j].GetComponent<AudioSource>().Play();
		}
		RolesManager.Instances.ToPlay(j);
		
		MainUI.self.InitBigPower();
        //显示试玩界面
        if (PlayerPrefs.GetInt("shiwan" + atm.name) == 1 || Loading.ReadisBuy(atm.name))
        {
            ShiWan.SetActive(false);
        }
        else
        {
            ShiWan.SetActive(true);
        }
	}

    public void ButtSmall(int num)
    {
        // Reparents the selection highlight under the chosen small button and resets its local
        // position and scale so it sits centred on that button at normal size.
        SmallImg.SetParent(SmallButt[num]);
        SmallImg.localPosition = Vector2.zero;
        SmallImg.localScale = Vector3.one;
    }

    public void LevelUp()
	{
        // Each button handler stops when SetShiled returns true, before any logging or UI change.
        if (Loading.self.SetShiled())
        {
            return;
        }
		PageLog goto1 = new PageLog();
		goto1.type = 2;
		goto1.OriPage = "角色界面";
		goto1.GoalPage = "升级角色";
		goto1.remark = atm.name;
		Logment.self.setPageGoto(goto1);

		MainUI.self.LevelUpFace.SetActive(true);
	}

	/// <summary>
	/// Buys the current role: in the diamond path it spends a per-role diamond price and then
	/// unlocks the role, and in the other path it opens the pay point for that role.
	/// </summary>
	public void BuyAtm()
	{
        if (Loading.self.SetShiled())
        {
            return;
        }

		PageLog goto1 = new PageLog();
		goto1.type = 2;
		goto1.OriPage = "角色界面";
		goto1.GoalPage = "购买角色按钮";
		goto1.remark = atm.name;
		Logment.self.setPageGoto(goto1);

		if (!Loading.isGenerl)
        {
            Debug.Log("买奥特曼");
			if (atm.name == "赛罗")
			{
				// The role is bought only if UseDiamond returns true; it then marks the trial as
				// used, opens the reward window with a per-role selection, hides the role's
				// promotion and switches the buttons to the owned state.
				if (TopInterface.self.UseDiamond(700, 59, -9999, 5, "1_59_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999"))
				{
					
					RolesManager.Instances.BuyRole("赛罗");
                    PlayerPrefs.SetInt("shiwan" + atm.name, 1);
                    ShiWan.SetActive(false);
                    GetWindow.select = 17;
					UIManager.Self.GetWindow.SetActive(true);
                    if (MainUI.self.SailuoBuy.activeSelf)
                    {
                        MainUI.self.SailuoBuy.SetActive(false);
                        PlayerPrefs.SetInt("SetFree", 0);
                    }
                    ButtLevelup.SetActive(true);
					ButtBuy.SetActive(false);
					BtnStartGame.SetActive(true);
					for (int i = 0; i < Rmb.Length; i++)
					{
						Rmb[i].SetActive(false);
					}
					Rmb[atm.id-1].SetActive(true);
					MainUI.self.UpdateAtmlibaoBtn();
				}

			}
			else if (atm.name == "泰罗")
			{
				if (TopInterface.self.UseDiamond(500, 60, -9999, 5, "1_60_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999"))
				{
                    PlayerPrefs.SetInt("shiwan" + atm.name, 1);
                    ShiWan.SetActive(false);
                    
					RolesManager.Instances.BuyRole("泰罗");
					GetWindow.select = 16;
					UIManager.Self.GetWindow.SetActive(true);
                    if (MainUI.self.TailuoBuy.activeSelf)
                    {
                        MainUI.self.TailuoBuy.SetActive(false);
                        PlayerPrefs.SetInt("SetFree", 0);
                    }
                    ButtLevelup.SetActive(true);
					ButtBuy.SetActive(false);
					BtnStartGame.SetActive(true);
					for (int i = 0; i < Rmb.Length; i++)
					{
						Rmb[i].SetActive(false);
					}
					Rmb[atm.id-1].SetActive(true);
					MainUI.self.UpdateAtmlibaoBtn();

				}
			}
            else if (atm.name == "银河")
            {
                if (TopInterface.self.UseDiamond(900, 157, -9999, 5, "1_60_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999"))
                {

                    RolesManager.Instances.BuyRole("银河");
                    PlayerPrefs.SetInt("shiwan" + atm.name, 1);
                    ShiWan.SetActive(false);
                    GetWindow.select = 42;
                    UIManager.Self.GetWindow.SetActive(true);
                    ButtLevelup.SetActive(true);
                    ButtBuy.SetActive(false);
                    BtnStartGame.SetActive(true);
                    for (int i = 0; i < Rmb.Length; i++)
                    {
                        Rmb[i].SetActive(false);
                    }
                    Rmb[atm.id - 1].SetActive(true);
                    MainUI.self.UpdateAtmlibaoBtn();

                }
            }
            else if (atm.name == "艾克斯")
            {
                if (TopInterface.self.UseDiamond(1000, 158, -9999, 5, "1_60_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999"))
                {

                    RolesManager.Instances.BuyRole("艾克斯");
                    PlayerPrefs.SetInt("shiwan" + atm.name, 1);
                    ShiWan.SetActive(false);
                    GetWindow.select = 43;
                    UIManager.Self.GetWindow.SetActive(true);
                    ButtLevelup.SetActive(true);
                    ButtBuy.SetActive(false);
                    BtnStartGame.SetActive(true);
                    for (int i = 0; i < Rmb.Length; i++)
                    {
                        Rmb[i].SetActive(false);
                    }
                    Rmb[atm.id - 1].SetActive(true);
                    MainUI.self.UpdateAtmlibaoBtn();

                }
            }
            else
            {
                Debug.Log("人物界面购买错误！");
            }
		}
		else
		{
            if (atm.name == "赛罗")
            {
                PopWindow.Instance.SetPayPoint(7, string.Empty);
            }
            else if (atm.name == "泰罗")
            {
                PopWindow.Instance.SetPayPoint(8, string.Empty);
            }
            else if (atm.name == "银河")
            {
                PopWindow.Instance.SetPayPoint(37, string.Empty);
            }
            else if (atm.name == "艾克斯")
            {
                PopWindow.Instance.SetPayPoint(38, string.Empty);

            }
            else
            {
                Debug.Log("人物界面购买错误！");
            }
		}
	}

	public void ButtNormal()
	{
        if (Loading.self.SetShiled())
        {
            return;
        }
        // The recommendation appears only for an owned role that does not yet own weapon slot 5,
        // with no tutorial showing; otherwise an owned role goes on to stage selection and an
        // unowned one opens its pay point.
        if (Loading.AutoOpenWindow && AldeniaManager.showweapon && canOpenRecom && Random.Range(0, 100)<100
            && !UIManager.Self.Teach.activeSelf && Loading.ReadisBuy(CurrAtm.name) && !Loading.ReadisBuy(Loading.atm[CurrAtm.id - 1].weapon[5].name))
        {
            FigureInterface.canOpenRecom = false;
            Recommond();
        }
        else
        {
            if (Loading.ReadisBuy(CurrAtm.name))
            {
                this.gameObject.SetActive(false);

                MainUI.self.NormalFace.SetActive(true);

                PageLog goto1 = new PageLog();
                goto1.type = 2;
                goto1.OriPage = "人物界面";
                goto1.GoalPage = "选关界面";
                goto1.remark = atm.name;
                Logment.self.setPageGoto(goto1);

                // Stage-selection tutorial steps follow the same PlayTimes values as those started
                // in OnEnable.
                if (PlayerPrefs.GetInt("PlayTimes") == 0)
                {
                    Teach.num = 1;
                    UIManager.Self.Teach.SetActive(true);
                }

                if (PlayerPrefs.GetInt("PlayTimes") == 3)
                {
                    Teach.num = 9;
                    UIManager.Self.Teach.SetActive(true);
                }
                if (PlayerPrefs.GetInt("PlayTimes") == 5)
                {
                    Teach.num = 14;
                    UIManager.Self.Teach.SetActive(true);
                }
                if (PlayerPrefs.GetInt("PlayTimes") == 6)
                {
                    Teach.num = 17;
                    UIManager.Self.Teach.SetActive(true);
                }
            }
            else
            {
                if (CurrAtm.name == "赛罗")
                {
                    PopWindow.Instance.SetPayPoint(7, string.Empty);
                }
                else if (CurrAtm.name == "泰罗")
                {
                    PopWindow.Instance.SetPayPoint(8, string.Empty);
                }
                else if (CurrAtm.name == "银河")
                {
                    PopWindow.Instance.SetPayPoint(37, string.Empty);
                }
                else if (CurrAtm.name == "艾克斯")
                {
                    PopWindow.Instance.SetPayPoint(38, string.Empty);

                }
                else
                {
                    Debug.Log("人物界面购买错误！");
                }
            }
        }

	}

    /// <summary>
    /// Rebuilds level, experience and stats for the given role, or for the current atm when called
    /// with none, then saves the results and refreshes the display.
    /// </summary>
    public void Calcuiate(ATMData atm = null)
	{
        if (atm == null)
        {
            atm = FigureInterface.atm;
        }
        
        
		EXP = Loading.ReadEXP(atm.name);
		AtmLevel = Loading.ReadLevel(atm.name);
		// Level 50 is the cap: at or above it, experience is held at zero and level-up is hidden.
		if (AtmLevel < 50)
		{
			if (Loading.ReadisBuy(atm.name))
            {
                ButtLevelup.SetActive(true);
            }
			// Spends stored experience on levels while it covers the next threshold, which is exp
			// + (level - 1) * addexp. With exp 100, addexp 50, level 1 and EXP 260: 260 pays 100
			// to reach level 2 with 160, then 150 to reach level 3 with 10, and 10 is less than
			// 200, so the loop stops.
			while (EXP >= (atm.exp + (AtmLevel - 1) * atm.addexp))
			{
				EXP -= atm.exp + (AtmLevel - 1) * atm.addexp;
				AtmLevel += 1;
				if (AtmLevel >= 50)
				{
					// Zeroing EXP on reaching the cap ends the loop as long as the threshold is
					// above zero.
					EXP = 0;
				}
			}
		}
		else
		{
			EXP = 0;
			ButtLevelup.SetActive(false);
		}
		// Leftover experience and the new level are written back so the next read starts from the
		// settled values.
		RolesManager.Instances.SaveRoleExp(atm.name, EXP);
		
		RolesManager.Instances.UpgradeRole(atm.name, AtmLevel);

		// WeaponId comes from the last UpdateAtm, so the computed attributes use the weapon
		// equipped on the current role.
		CurrAtm = RolesManager.Instances.CalculateRoleAttribute(atm, WeaponId, AtmLevel);
		AtmPower = RolesManager.Instances.CalculateRolePower(CurrAtm.id - 1);
		// Fill fraction for the slider: in the example above, 10 / 200 gives 0.05.
		expValue = (float)EXP / (float)(atm.exp + (AtmLevel - 1) * atm.addexp);
		UpdateAll(atm.id - 1);
		ShowWRedP();

	}

    /// <summary>
    /// Pushes the role's name sprite, level, experience fill and power into the UI from the static
    /// fields set by Calcuiate.
    /// </summary>
    public void UpdateAll(int num)
    {
        Name.sprite = names[num];
        LV.text = AtmLevel.ToString();
        ExpSlider.value = expValue;

        int Showpower = CurrAtm.mp;
		Power.text = AtmPower.ToString();


    }

    public void onDrag()
    {
		// Spins the current model about the vertical axis through its own position, ten degrees
		// per unit of horizontal mouse movement, in the opposite direction.
		ATM[atm.id - 1].transform.RotateAround(ATM[atm.id-1].transform.position, Vector3.up, -Input.GetAxis("Mouse X") * 10);
    }

	public void MaxLevel()
	{
        if (Loading.self.SetShiled())
        {
            return;
        }

		PageLog goto1 = new PageLog();
		goto1.type = 2;
		goto1.OriPage = "角色界面";
		goto1.GoalPage = "一键满级";
		goto1.remark = atm.name;
		Logment.self.setPageGoto(goto1);

		if (!Loading.isGenerl)
		{
			Debug.Log("角色满级");
			if (TopInterface.self.UseDiamond(500, 61, -9999, 5, "1_61_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999"))
			{
				// Sets level 50 with zero experience; Calcuiate then reloads these values and
				// rebuilds the stats.
				RolesManager.Instances.UpgradeRole(atm.name, 50);
				RolesManager.Instances.SaveRoleExp(atm.name, 0);
				Calcuiate();
				MainUI.self.SetBigPower();
			}
		}
		else{
			PopWindow.PayPoint = 9;
			UIManager.Self.PopWindow.SetActive(true);
		}
	}

	public void LuckyRT()
	{
        if (Loading.self.SetShiled())
        {
            return;
        }

		PageLog goto1 = new PageLog();
		goto1.type = 1;
		goto1.OriPage = "人物界面";
		goto1.GoalPage = "转盘界面";
		Logment.self.setPageGoto(goto1);

		MainUI.self.LuckyRTFace.SetActive(true);
	}

    // Update is called once per frame
    void Update()
    {
        if (isUpdate)
        {
            Calcuiate();
            isUpdate = false;
        }
        
        // Envelope countdown, read back from the displayed text: above zero it is recomputed, and
        // below zero it is clamped and the round ends.
        if (int.Parse(Daojishi.text) > 0)
        {
            // Updates happen only on frames whose whole-second Time.time is divisible by 3, so the
            // shown number moves in steps about three seconds apart.
            if ((int)Time.time % 3 == 0)
            {
                // Falls linearly to zero over 60 seconds: with HongbaoNum 600 and 15 seconds
                // elapsed, it shows 600 - 150 = 450.
                Daojishi.text = ((int)(HongbaoNum - (HongbaoNum * (Time.time - addTime) / 60))).ToString();
                dao.SetNum2Image();
                if (int.Parse(Daojishi.text) < 0)
                {
                    Daojishi.text = "0";
                    qiangwan.SetActive(true);
                    Invoke("BtnExitHongBaoPanel", 3);
                    CanOpen = false;
                    HRed.SetActive(false);
                    // Saving the end time starts the 20-minute cooldown that the block below
                    // counts down.
                    PlayerPrefs.SetString("HongbaoTime", System.DateTime.Now.ToString());

                }
                else if(int.Parse(Daojishi.text) == 0)
                {
                    qiangwan.SetActive(true);
                    Invoke("BtnExitHongBaoPanel", 3);
                    CanOpen = false;
                    HRed.SetActive(false);
                    PlayerPrefs.SetString("HongbaoTime", System.DateTime.Now.ToString());
                }
            }
        }
        else if (int.Parse(Daojishi.text) < 0)
        {
            Daojishi.text = "0";
            qiangwan.SetActive(true);
            Invoke("BtnExitHongBaoPanel", 3);
            CanOpen = false;
            HRed.SetActive(false);
            PlayerPrefs.SetString("HongbaoTime", System.DateTime.Now.ToString());
            dao.SetNum2Image();
        }
         
        // During cooldown, shows the minutes and seconds left until the saved time plus 20
        // minutes: saved at 10:00:00 and now 10:05:30 shows 14 and 30.
        if (!CanOpen)
        {
            Fen.text = (((System.DateTime.Parse(PlayerPrefs.GetString("HongbaoTime", System.DateTime.Now.ToString())) + time) - System.DateTime.Now).Minutes).ToString();
            Miao.text = (((System.DateTime.Parse(PlayerPrefs.GetString("HongbaoTime", System.DateTime.Now.ToString())) + time) - System.DateTime.Now).Seconds).ToString();
            // The saved time minus now is at most minus 20 minutes once 20 minutes have passed,
            // which makes the envelope available again.
            if (System.DateTime.Parse(PlayerPrefs.GetString("HongbaoTime", System.DateTime.Now.ToString())) - System.DateTime.Now <= -time)
            {
                Fen.text = "0";
                Miao.text = "0";
                CanOpen = true;
                HRed.SetActive(true);
                
            }
            else
            {
                HRed.SetActive(false);
            }
            fen.SetNum2Image();
            miao.SetNum2Image();
        }
    }

    /// <summary>
    /// Slides the daily-activity panel in or out over 0.2 seconds, switching raycast blocking and
    /// the overlay with it; it does nothing while the lucky wheel or the envelope panel is open.
    /// </summary>
    public void Btnhuodong()
    {
        if (MainUI.self.LuckyRTFace.activeSelf || hongBao.activeSelf)
        {
            return;
        }
        if (!isOpen)
        {
            PageLog goto1 = new PageLog();
            goto1.type = 2;
            goto1.OriPage = "人物界面";
            goto1.GoalPage = "每日活跃按钮";
            Logment.self.setPageGoto(goto1);
            huodong.transform.DOLocalMoveX(-7, 0.2f);
            huodong.transform.parent.GetComponent<CanvasGroup>().blocksRaycasts = true;
            zheping.SetActive(true);
        }
        else
        {
            huodong.transform.DOLocalMoveX(307, 0.2f);
            huodong.transform.parent.GetComponent<CanvasGroup>().blocksRaycasts = false;
            zheping.SetActive(false);
        }
        isOpen = !isOpen;
    }

    
    /// <summary>
    /// Opens the envelope panel when one is available; a new round is set up only when the
    /// countdown reads 0, so reopening during a round keeps its amounts and timer.
    /// </summary>
    public void BtnOpenHongBaoPanel()
    {
        if (hongBao.activeSelf)
            return;
        if (CanOpen)
        {
            if (Daojishi.text.Equals("0"))
            {
                PageLog goto1 = new PageLog();
                goto1.type = 2;
                goto1.OriPage = "人物界面";
                goto1.GoalPage = "在线红包按钮";
                Logment.self.setPageGoto(goto1);
                
                for (int i = 0; i < 3;i++ )
                {
                    // Three amounts, each from a range of 1000 values: 1000 to 1999, 1500 to 2499
                    // and 2000 to 2999.
                    money[i] = Random.Range((i+2)*500,(i+4)*500);
                }
                // a indexes both the sprites and money, so HeadImageSprite must hold no more than
                // three sprites.
                a = Random.Range(0, HeadImageSprite.Length);
                Head.sprite = HeadImageSprite[a];
                MoneyNum.text = money[a].ToString();
                MoneyNum.GetComponent<NumberToImage>().SetNum2Image();
                HongbaoNum = UnityEngine.Random.Range(500, 800);
                addTime = Time.time;
                Daojishi.text = HongbaoNum.ToString();
                
                // dao is assigned only here, and Update uses it in its countdown branches, so
                // those branches rely on a round having been set up first.
                dao = Daojishi.GetComponent<NumberToImage>();
                dao.SetNum2Image();
                qiangwan.SetActive(false);
            }
            hongBao.SetActive(true);
            Get.SetActive(false);
            
        }
    }

    public void BtnExitHongBaoPanel()
    {
        hongBao.SetActive(false);
        qiangwan.SetActive(false);
    }

    int[] money = new int[3];
    /// <summary>
    /// Claims the envelope: it pays money[a] in gold, ends the round, starts the cooldown and
    /// closes the panel after 2 seconds; when none is available it only shows the message and
    /// closes.
    /// </summary>
    public void OpenHongbao()
    {
        if (!CanOpen)
        {
            qiangwan.SetActive(true);
            Invoke("BtnExitHongBaoPanel", 2);
            return;
        }
        Daojishi.text = "0";
        hongBaoEffect.SetActive(true);
        Invoke("BtnExitHongBaoPanel", 2);
        CanOpen = false;
        HRed.SetActive(false);
        Get.SetActive(true);
        GoodsManager.Instances.AddGoods(GoodsName.Gold, money[a]);
        TopInterface.self.UpdateGold();
        PlayerPrefs.SetString("HongbaoTime", System.DateTime.Now.ToString());
    }

    public void BtnOpenMeiriPanel()
    {
        if (hongBao.activeSelf)
            return;
        PageLog goto1 = new PageLog();
        goto1.type = 2;
        goto1.OriPage = "人物界面";
        goto1.GoalPage = "每日奖励按钮";
        Logment.self.setPageGoto(goto1);
        MainUI.self.DayGiftFace.SetActive(true);
    }

    public void BtnExitMeiriPanel()
    {
        MainUI.self.DayGiftFace.SetActive(false);
    }

    /// <summary>
    /// Starts a free trial of the current role: it marks the trial used, resets the fight screen's
    /// statics, records the role index in MainUI.shiwan and loads the scene named shiwan.
    /// </summary>
    public void shiWan()
    {
        PlayerPrefs.SetInt("shiwan" + atm.name, 1);
        ShiWan.SetActive(false);
        FightUI.norNum = string.Empty;
        FightUI.EndNum = string.Empty;
        FightUI.SetFree = 0;
        FightUI.TipText = "消灭所有敌人";
        PageLog goto1 = new PageLog();
        goto1.type = 1;
        goto1.OriPage = "人物界面";
        goto1.GoalPage = "免费体验"+atm.name;
        Logment.self.setPageGoto(goto1);
        LoadInterface.Names = "shiwan";
        UIManager.Self.mainUI.SetActive(false);
        MainUI.shiwan = atm.id - 1;
        this.gameObject.SetActive(false);
        Application.LoadLevel(LoadInterface.Names);
        UIManager.Self.LoadingUI.SetActive(true);
        
    }

    #region recommond
    /// <summary>
    /// Shows the recommendation popup for the current role's weapon slot 5, with its name and
    /// model, and fills in the stat comparison.
    /// </summary>
    private void Recommond()
    {
        RecommondWeapon.SetActive(true);
        
        WeaponName.sprite = WeaponNameSprite[atm.id - 1];

        for (int i = 0; i < Weapons.Length; i++)
        {
            Weapons[i].SetActive(false);
        }

        Weapons[atm.id - 1].SetActive(true);

        CalculateAttribute();
    }

    private void CalculateAttribute()
    {
        //获取当前武器属性
        HatData hatCur = WeaponData.CalculateWeaponsAttribute(atm.weapon[WeaponId]);

        //获取要插的武器属性
        HatData hat = WeaponData.CalculateWeaponsAttribute(atm.weapon[5]);

        Attack.text = hat.attack.ToString();
        Hit.text = hat.hit.ToString();
        Crit.text = hat.crit.ToString();

        // Each stat shows the slot-5 value and its difference from the equipped weapon: attack 120
        // against 80 shows green +(40), against 140 red (-20), and an equal value green +(0).
        if (hat.attack - hatCur.attack >= 0)
        {
            deAttack.color = Color.green;
            deAttack.text = "+(" + (hat.attack - hatCur.attack) + ")";
        }
        else
        {
            deAttack.color = Color.red;
            deAttack.text = "(" + (hat.attack - hatCur.attack) + ")";
        }

        if (hat.hit - hatCur.hit >= 0)
        {
            deHit.color = Color.green;
            deHit.text = "+(" + (hat.hit - hatCur.hit) + ")";
        }
        else
        {
            deHit.color = Color.red;
            deHit.text = "(" + (hat.hit - hatCur.hit) + ")";
        }

        if (hat.crit - hatCur.crit >= 0)
        {
            deCrit.color = Color.green;
            deCrit.text = "+(" + (hat.crit - hatCur.crit) + ")";
        }
        else
        {
            deCrit.color = Color.red;
            deCrit.text = "(" + (hat.crit - hatCur.crit) + ")";
        }
    }

    /// <summary>
    /// Buys the recommended weapon for the current role: in the diamond path it uses a per-role
    /// price and saves the weapon as owned, and in the other path it opens the pay point chosen by
    /// atm.id.
    /// </summary>
    public void BtnBuyRecom()
    {
        if (!Loading.isGenerl)
        {
            switch (atm.id - 1)
            {
                case 0:
                    Debug.Log("荣耀宽刃");
                    if (TopInterface.self.UseDiamond(500, 15, -9999, 5, "1_15_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999"))
                    {
                        Loading.SaveIsBuy("荣耀宽刃", true);
                        GetWindow.select = 54;
                        UIManager.Self.GetWindow.SetActive(true);
                        RecommondWeapon.SetActive(false);
                        MainUI.self.UpdateAtmlibaoBtn();
                    }
                    break;

                case 1:
                    Debug.Log("荣耀手环");
                    if (TopInterface.self.UseDiamond(500, 21, -9999, 5, "1_21_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999"))
                    {
                        Loading.SaveIsBuy("荣耀手环", true);
                        GetWindow.select = 59;
                        UIManager.Self.GetWindow.SetActive(true);
                        RecommondWeapon.SetActive(false);
                        MainUI.self.UpdateAtmlibaoBtn();
                    }
                    break;

                case 2:
                    Debug.Log("荣耀双刃");
                    if (TopInterface.self.UseDiamond(600, 27, -9999, 5, "1_27_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999"))
                    {
                        Loading.SaveIsBuy("荣耀双刃", true);
                        GetWindow.select = 64;
                        UIManager.Self.GetWindow.SetActive(true);
                        RecommondWeapon.SetActive(false);
                        MainUI.self.UpdateAtmlibaoBtn();
                    }
                    break;

                case 3:
                    Debug.Log("荣耀长枪");
                    if (TopInterface.self.UseDiamond(700, 140, -9999, 5, "1_140_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999"))
                    {
                        Loading.SaveIsBuy("荣耀长枪", true);
                        GetWindow.select = 69;
                        UIManager.Self.GetWindow.SetActive(true);
                        RecommondWeapon.SetActive(false);
                        MainUI.self.UpdateAtmlibaoBtn();
                    }
                    break;
                case 4:
                    Debug.Log("荣耀双爪");
                    if (TopInterface.self.UseDiamond(800, 146, -9999, 5, "1_146_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999"))
                    {
                        Loading.SaveIsBuy("荣耀双爪", true);
                        GetWindow.select = 74;
                        UIManager.Self.GetWindow.SetActive(true);
                        RecommondWeapon.SetActive(false);
                        MainUI.self.UpdateAtmlibaoBtn();
                    }
                    break;
            }
        }
        else
        {
            switch (atm.id)
            {
                case 1:
                    PopWindow.Instance.SetPayPoint(30, string.Empty);
                    break;

                case 2:
                    PopWindow.Instance.SetPayPoint(14, string.Empty);
                    break;

                case 3:
                    PopWindow.Instance.SetPayPoint(31, string.Empty);
                    break;
                case 4:
                    PopWindow.Instance.SetPayPoint(32, string.Empty);
                    break;

                case 5:
                    PopWindow.Instance.SetPayPoint(33, string.Empty);
                    break;
            }
        }
    }

    public void ExitRecom()
    {
        RecommondWeapon.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Opens PVP only with a network connection and a refreshed standard time: it polls
    /// GetTimeSuccess for up to 3 seconds of real time and on timeout shows a tip and stays on this
    /// screen.
    /// </summary>
    public void BtnPVP()
    {
        if (!PVPDataManager.Instances.CheckNetwork())
        {
            PopWindow.PayPoint = -1;
            PopWindow.Tips = "竞技场功能需要连接网络！";
            UIManager.Self.PopWindow.SetActive(true);
            return;
        }

        StandardTime.Instances.UpdateStandardTime();

        float startTimeEx = Time.realtimeSinceStartup;
        
        while (!StandardTime.GetTimeSuccess)
        {
            Debug.Log(Time.realtimeSinceStartup);
            Debug.Log(startTimeEx);
            if (Time.realtimeSinceStartup - startTimeEx > 3)
            {
                TipsWindow.Instances.CreatTips("连接网络超时，请重新尝试！");
                return;
            }
            Debug.Log(System.DateTime.Now.Second - startTimeEx);
        }
        
        PageLog goto1 = new PageLog();
        goto1.type = 1;
        goto1.OriPage = "人物界面";
        goto1.GoalPage = "PVP界面";
        goto1.remark = AldeniaManager.self.GetUserId();
        Logment.self.setPageGoto(goto1);

        MainUI.self.FigureFace.SetActive(false);
        MainUI.self.PVPSetFace.SetActive(true);
    }

    public void de()
    {
        
    }
}
