/*
 * Runs the results screen for an endless-mode run. On enable it first offers a revive with a
 * countdown that Update drives, if FailUI.canRevive is set. If the countdown runs out, or no
 * revive is offered, end() shows the results panel. The results panel works out the reached level
 * from LoadInterface.Names, adds up that many rows of PointsItem into rewards, grants them and
 * shows the level as two digit sprites. ButtReWake spends a revive stone and closes the screen.
 * ButtSure logs the run, clears the static totals and loads the "kong" scene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 无尽结算界面
/// </summary>
[System.Serializable]
public class EDDate
{
    /// <summary>
    /// One row of rewards for one cleared level. The book and diamond amounts are floats, so
    /// fractions add up across levels and are rounded only after summing.
    /// </summary>
    public float BigBook;
    public float SmallBook;
    public int Money;
    public int Exp;
    public float Diamond;

}

/// <summary>
/// 无尽战斗结算界面
/// </summary>
public class EDAccountFace : MonoBehaviour
{
    public Image[] Points;
    public Sprite[] NumImgs;
    public GameObject NewRcord;
    /// <summary>
    /// 0--大宝箱  1---小宝箱  2----食物(屎) 3---复活石 4---紫晶 5---蓝晶 6---红晶 7---绿晶 8---橙晶 9---钻石 10---Exp  11---Money
    /// </summary>
    public GameObject[] Get;
    public Text[] GetValue;
    public Image[] GetImg;
    /// <summary>
    /// 道具信息 数值req
    /// </summary>
    public EDDate[] PointsItem;
    /// <summary>
    /// 当前上榜数字
    /// </summary>
    int CurrPoint;
    public Text StoneTxt;
    #region ItemImg
    /// <summary>
    /// 胜负判定
    /// </summary>
    /// 
    public static bool isWin;
    /// <summary>
    /// Set in OnEnable to the instance that was enabled most recently.
    /// </summary>
    public static EDAccountFace self;

    /// <summary>
    /// Static totals survive between screens; ButtSure sets them back to zero before the next run.
    /// </summary>
    public static int Exp;
    public static int Money;
    public static int BigBook;
    public static int SmallBook;
    public static int Diamond;
    /// <summary>
    /// 复活石
    /// </summary>
    public static int WeaponStone;
    /// <summary>
    /// 紫晶
    /// </summary>
    public static int PurpleS;
    /// <summary>
    /// 蓝晶
    /// </summary>
    public static int BlueS;
    /// <summary>
    /// 红晶
    /// </summary>
    public static int RedS;
    /// <summary>
    /// 绿晶
    /// </summary>
    public static int GreenS;
    /// <summary>
    /// 黄晶
    /// </summary>
    public static int YellowS;
    /// <summary>
    /// 战斗大宝箱
    /// </summary>
    public Sprite BigBookImg;
    /// <summary>
    /// 战斗小宝箱
    /// </summary>
    public Sprite SmallBookImg;
    /// <summary>
    /// 贴片
    /// </summary>
    public Sprite PetFoodImg;
    /// <summary>
    /// 复活石
    /// </summary>
    public Sprite WeaponStoneImg;
    /// <summary>
    /// 紫晶图
    /// </summary>
    public Sprite PurpleSImg;
    /// <summary>
    /// 蓝晶图
    /// </summary>
    public Sprite BlueSImg;
    /// <summary>
    /// 红晶图
    /// </summary>
    public Sprite RedSImg;
    /// <summary>
    /// 绿晶图
    /// </summary>
    public Sprite GreenSImg;
    /// <summary>
    /// 黄晶图
    /// </summary>
    public Sprite YellowSImg;
    /// <summary>
    /// 钻石图
    /// </summary>
    public Sprite DiamondImg;
    #endregion

    #region UI
    float CurrNum;
    public Image Num;
    public Sprite[] Ni;

    ///Over过场
    public GameObject end0;
    public GameObject end1;
    #endregion

    private void OnEnable()
    {
        FightUI.fighUI.BtnAuto.SetActive(true);
        FightUI.fighUI.BtnStopA.SetActive(false);
        PlayerManager.playmanager.curPlay.automatic = false;
        self = this;
        AudioManager.self.Bgm.Stop();

        // canRevive is cleared at once, so the revive offer appears only once for each time it is
        // set.
        if (FailUI.canRevive)
        {
            AudioManager.self.Plays(7);
            // Update counts this down and ChangeNum shows its whole part: 9.9 shows Ni[9] for
            // about 0.9 s, then 8, down to 0.
            CurrNum = 9.9f;
            StoneTxt.text = GoodsManager.ReLiveStone.ToString();
            end0.SetActive(true);
            end1.SetActive(false);
            Num.sprite = Ni[(int)CurrNum];
            FailUI.canRevive = false;
        }
        else
        {
            end();
        }

    }

    /// <summary>
    /// 日志
    /// </summary>
    public void SetDeathLog()
    {
        DeathLog _deathLog = new DeathLog();
        _deathLog.score = 0;
        _deathLog.distance = 0;
        // capterLevel is the negated level number, e.g. "endless12" gives -12.
        _deathLog.capterLevel = -(int.Parse(LoadInterface.Names.Replace("endless", string.Empty)));
        _deathLog.reviveCnt = PlayerManager.playmanager.curPlay.reviveCount;
        _deathLog.itemConsume = "28_" + PlayerManager.playmanager.curPlay.reviveCount.ToString();//死亡进入结算界面时，复活石的消耗量
        _deathLog.diamond = GoodsManager.Diamond;
        _deathLog.result = 1;
        _deathLog.itemHave = "28_" + GoodsManager.ReLiveStone;
        _deathLog.achieveStar = 0;
        _deathLog.coinGet = PlayerManager.playmanager.curPlay.playcoins;
        _deathLog.capterTime = (int)(Time.time - PlayerManager.playmanager.curPlay.starttime);
        _deathLog.hard = 0;
        _deathLog.heroProperty = PlayerManager.playmanager.curPlay.playType.ToString() + "_" + FigureInterface.AtmLevel.ToString() + "_" + 0 + "_" + 0 + "_" + Loading.atm[FigureInterface.CurrAtm.id - 1].weapon[FigureInterface.WeaponId].id + "_" + Loading.ReadLevel(Loading.atm[FigureInterface.CurrAtm.id - 1].weapon[FigureInterface.WeaponId].name) + "_" + 0 + "_" + 0 + "_" + _deathLog.capterLevel;
        Logment.self.setDeathLog(_deathLog);
    }

    public void ButtReWake()
    {
        AudioManager.self.Stops();
        // With no stones left, a pay window opens and the screen stays up, so the countdown keeps
        // running.
        if (GoodsManager.ReLiveStone <= 0)
        {
            PopWindow.Instance.SetPayPoint(34, string.Empty);
            return;
        }
        // Background music resumes only if the "isPlayMusic" preference is the string "True".
        if (PlayerPrefs.GetString("isPlayMusic") == "True")
            AudioManager.self.Bgm.Play();
        PlayerManager.playmanager.curPlay.revive();
        GoodsManager.Instances.UseGoods(GoodsName.ReLiveStone, 1);
        PageLog pageLog = new PageLog();
        pageLog.type = 2;
        pageLog.OriPage = "战斗界面";
        pageLog.GoalPage = "无尽模式复活";
        pageLog.remark = "复活石剩余数量：" + GoodsManager.ReLiveStone;
        Logment.self.setPageGoto(pageLog);
        // Hiding the screen runs OnDisable, which clears the reward slots.
        this.gameObject.SetActive(false);
    }

    public void UpdateStone()
    {
        StoneTxt.text = GoodsManager.ReLiveStone.ToString();
    }

    private void end()
    {
        end0.SetActive(false);
        end1.SetActive(true);

        UIManager.Self.Fightui.SetActive(false);
        UIManager.Self.playHpSlider.fillAmount = 1f;
        UIManager.Self.playMpSlider.fillAmount = 1f;
        if (isWin)
        {
            // A win counts the current level and a loss the level before it; "endless12" gives 12
            // or 11.
            CurrPoint = int.Parse(LoadInterface.Names.Replace("endless", string.Empty));
        }
        else
        {
            CurrPoint = int.Parse(LoadInterface.Names.Replace("endless", string.Empty)) - 1;
        }
        UpdateItems();
        // Two digit sprites cover 0 to 99: 12 shows NumImgs[1] then NumImgs[2].
        Points[0].sprite = NumImgs[CurrPoint / 10];
        Points[1].sprite = NumImgs[CurrPoint % 10];
        // GetInt returns 0 when "BestScore" is missing, so any positive first result sets a
        // record; ties are not records.
        if (CurrPoint > PlayerPrefs.GetInt("BestScore"))
        {
            PlayerPrefs.SetInt("BestScore", CurrPoint);
            NewRcord.SetActive(true);
        }
        else
        {
            NewRcord.SetActive(false);
        }
    }

    public void UpdateItems()
    {
        // CountCurrPoint reads PointsItem[0] to PointsItem[CurrPoint - 1], so PointsItem needs at
        // least CurrPoint rows.
        EDDate Items = CountCurrPoint(CurrPoint);
        // Rounds half up: books of 0.3 and 0.4 sum to 0.7, and (int)(0.7 + 0.5) gives 1.
        BigBook += (int)(Items.BigBook + 0.5f);
        SmallBook += (int)(Items.SmallBook + 0.5f);
        Diamond += (int)(Items.Diamond + 0.5f);
        Exp += Items.Exp;
        Money += Items.Money;
        // i is the next free reward slot among 0 to 2, so non-zero books and diamonds fill slots
        // in order with no gaps. Slots 4 and 5 always show Exp and Money.
        int i = 0;
        if (BigBook > 0)
        {
            GoodsManager.Instances.AddGoods(GoodsName.BigBook, BigBook);
            GetValue[i].text = "+" + BigBook;
            GetImg[i].sprite = BigBookImg;
            Get[i].SetActive(true);
            i++;
        }
        if (SmallBook > 0)
        {
            GoodsManager.Instances.AddGoods(GoodsName.SmallBook, SmallBook);
            GetValue[i].text = "+" + SmallBook;
            GetImg[i].sprite = SmallBookImg;
            Get[i].SetActive(true);
            i++;
        }
        if (Diamond > 0)
        {
            GoodsManager.Instances.AddGoods(GoodsName.Diamond, Diamond);
            GetValue[i].text = "+" + Diamond;
            GetImg[i].sprite = DiamondImg;
            Get[i].SetActive(true);
            i++;
        }
        Get[4].SetActive(true);
        Get[5].SetActive(true);
        GetValue[4].text = "+" + Exp;
        GetValue[5].text = "+" + Money;
        int CurrExp = Loading.ReadEXP(FigureInterface.CurrAtm.name);
        // Experience is added to the current hero's saved value before FigureInterface
        // recalculates.
        RolesManager.Instances.SaveRoleExp(FigureInterface.CurrAtm.name, CurrExp + Exp);
        FigureInterface.self.Calcuiate(null);
        GoodsManager.Instances.AddGoods(GoodsName.Gold, Money);
    }

    public void ButtSure()
    {
        // The run's totals are cleared once paid, not when a revive closes the screen mid-run.
        BigBook = SmallBook = Money = Exp = Diamond = 0;
        // SetDeathLog parses the level from LoadInterface.Names, so it has to run before Names is
        // set to "kong".
        SetDeathLog();
        this.gameObject.SetActive(false);
        LoadInterface.isExit = true;
        LoadInterface.Names = "kong";
        Application.LoadLevel("kong");
        UIManager.Self.LoadingUI.SetActive(true);
        Data.Self._Batterys.Clear();
        Data.Self._Enemys.Clear();
        UIManager.Self.playHpSlider.fillAmount = 1f;
        UIManager.Self.playMpSlider.fillAmount = 1f;
    }

    private EDDate CountCurrPoint(int CurrPoint)
    {
        EDDate CurrLoot = new EDDate();
        for (int i = 0; i < CurrPoint; i++)
        {
            CurrLoot.Money += PointsItem[i].Money;
            CurrLoot.SmallBook += PointsItem[i].SmallBook;
            CurrLoot.Diamond += PointsItem[i].Diamond;
            CurrLoot.BigBook += PointsItem[i].BigBook;
            CurrLoot.Exp += PointsItem[i].Exp;
        }
        return CurrLoot;
    }

    private void OnDisable()
    {
        for (int i = 0; i < Get.Length; i++)
            Get[i].gameObject.SetActive(false);
    }

    /// <summary>
    /// 改变结束对话数字显示
    /// </summary>
    /// <param name="num"></param>
    private void ChangeNum(float num)
    {
        // (int) truncates toward zero, so num reaches -1 only once CurrNum is at or below -1; 0
        // therefore shows for a full second.
        if (num >= -0.01f)
            Num.sprite = Ni[(int)num];
        else
        {
            // The end1 check makes end() run only once, even though Update keeps calling this.
            if (!end1.activeSelf)
                end();
        }
    }
    void Update()
    {
        CurrNum -= Time.deltaTime;
        ChangeNum((int)CurrNum);
    }
}
