/*
 * Drives the failure screen shown when the player dies. On enable it either starts the revive flow
 * or goes straight to the final failure panel, based on the static canRevive flag; the revive flow
 * may first show a death gift box instead. CRevive fills the reward list and starts a 10-step
 * countdown. ChangeNum ticks that countdown; when it runs out, the final failure panel or the
 * endless result opens and a death log is sent. Revive and the button handlers leave the screen,
 * either back into the fight or by loading a scene, and they also reset the HP/MP bars and clear
 * spawned objects.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable so Unity's Inspector can edit the image array inline on a field of this type.
/// </summary>
[System.Serializable]
public class countdown
{
    public Image[] CD;
}
[System.Serializable]
public class SkillSprite
{
    public Sprite Bright;
    public Sprite Dark;
}
public class FailUI : MonoBehaviour
{

    /// <summary>
    /// Fail1 is the revive panel with the countdown, and Fail2 is the final failure panel; the code
    /// shows one and hides the other.
    /// </summary>
    public GameObject Fail1;
    public GameObject Fail2;
    public GameObject Rotary;

    /// <summary>
    /// Indexed by CurrNum from 9 down to 0, so it needs at least ten sprites.
    /// </summary>
    public Sprite[] NumImgs;
    public Image Num;

    /// <summary>
    /// Static, so whoever sets it before this object is enabled decides which branch OnEnable
    /// takes.
    /// </summary>
    public static bool canRevive = false;

    /// <summary>
    /// Get, GetValue and GetImg are parallel arrays with at least six entries: slots 0-3 take
    /// optional rewards, slot 4 experience and slot 5 money.
    /// </summary>
    public GameObject[] Get;
    public Text[] GetValue;
    public Image[] GetImg;
    public Text StoneTxt;

    /// <summary>
    /// Assigned in OnEnable, so it stays null until the first time the screen is shown.
    /// </summary>
    public static FailUI self;
    #region 新手礼包
    public GameObject _figure;
    public GameObject _telent;
    public GameObject _hollow;
    public GameObject _weapon;

    public GameObject supgift;

    private int supCount;
    #endregion
    /// <summary>
    /// Countdown value shown through NumImgs; CRevive sets it to 9, and ChangeNum stops the
    /// countdown at -1.
    /// </summary>
    private int CurrNum;

    public Image SpecailThing;
    private int BigBook;
    private int SmallBook;
    private int WeaponStone;
    private int Diamond;
    private int Money;
    private int Exp;

    private int BlueBook;
    private int PurpleBook;
    private int YellowBook;

    public Sprite BigBookImg;
    public Sprite SmallBookImg;
    public Sprite WeaponStoneImg;
    public Sprite DiamondImg;

    public Sprite BlueBookImg;
    public Sprite PurpleBookImg;
    public Sprite YellowBookImg;
    void Awake()
    {
        supCount = 0;
    }
    void OnEnable()
    {
        FightUI.fighUI.BtnAuto.SetActive(true);
        FightUI.fighUI.BtnStopA.SetActive(false);
        PlayerManager.playmanager.curPlay.automatic = false;
        // Progress-based hiding: at 9 or more the hollow shortcut is hidden, and at 4 or more the
        // figure, talent and weapon shortcuts are hidden too.
        if (PlayerPrefs.GetInt("PassPoint") >= 9) { _hollow.SetActive(false); }
        if (PlayerPrefs.GetInt("PassPoint") >= 4)
        {
            _figure.SetActive(false);
            _telent.SetActive(false);
            _weapon.SetActive(false);
        }
        self = this;
        AudioManager.self.Bgm.Stop();
        AudioManager.self.FailureSound();
        if (canRevive)
        {
            // The gift box is only considered if neither flag is set, auto windows are allowed and
            // the network is reachable; otherwise the player goes straight to the revive
            // countdown.
            if (PlayerPrefs.GetString("isShouchong") != "true" && PlayerPrefs.GetString("YetBuy") != "true"
                && Loading.AutoOpenWindow && Application.internetReachability != NetworkReachability.NotReachable)
            {
                // Range(0, 100) returns 0-99, so probability acts as a percentage chance.
                // showCount is compared with <=, so the box can appear up to showTimes+1 times.
                int val = UnityEngine.Random.Range(0, 100);
                
                if (val<DeadGiftBoxDataManager.probability && DeadGiftBoxDataManager.showCount <= DeadGiftBoxDataManager.showTimes)
                {
                    DeadGiftBoxDataManager.self.deadGiftBoxUI.SetActive(true);
                    DeadGiftBoxDataManager.showCount++;

                }
                else
                {
                    CRevive();
                }
            }
            else
            {
                CRevive();
            }
        }
        else
        {
            // Without revival, every pooled spawn is hidden and the final panel opens right away,
            // the same way the countdown does when it expires.
            for (int i = 0; i < UIManager.Self.pool._Targets.Length; i++)
            {
                for (int j = 0; j < UIManager.Self.pool._Targets[i].SpawnObjs.Count; j++)
                {
                    UIManager.Self.pool._Targets[i].SpawnObjs[j].SetActive(false);
                }
            }
            Fail1.SetActive(false);
            Fail2.SetActive(true);

            SetDeathLog();
            UIManager.Self.playHpSlider.fillAmount = 1;
            UIManager.Self.playMpSlider.fillAmount = 1;
            UIManager.Self.Fightui.SetActive(false);
        }
    }
    /// <summary>
    /// Entry point for revival; Revive is only reached through it when a revive button is pressed.
    /// </summary>
    public void CRevive()  //复活入口
    {
        DoubleGiftBoxDataManager.Instances.OpenDoubleGiftBox(4); //打开双金弹窗

        ShowGiftsBoxManager.Instances.OpenGiftOnPos(4);
        AudioManager.self.Plays(7);
        CurrNum = 9;
        StoneTxt.text = GoodsManager.ReLiveStone.ToString();
        UpdateItems();
        Fail1.SetActive(true);
        Fail2.SetActive(false);
        Num.sprite = NumImgs[CurrNum];
        // The first tick comes 1.5 s after the call and the rest come every second. Digit 9 shows
        // at once, 8 through 0 follow, and the timeout runs on the tick where CurrNum reaches -1,
        // about 10.5 s in.
        InvokeRepeating("ChangeNum", 1.5f, 1f);
    }
    void OnDisable()
    {
        // Hides every reward slot so the next UpdateItems starts from an empty list.
        for (int i = 0; i < Get.Length; i++)
        {
            Get[i].gameObject.SetActive(false);
        }
    }
    void ChangeNum()
    {
        CurrNum--;
        if (CurrNum >= 0)
        {
            Num.sprite = NumImgs[CurrNum];
        }
        else
        {
            CancelInvoke("ChangeNum");
            // When the count runs out, endless mode hands off to the endless result screen instead
            // of the failure panel.
            if (PlayerManager.playmanager.isEndLess)
            {
                this.gameObject.SetActive(false);
                UIManager.Self.endlesSuccUI.SetActive(true);
            }
            else
            {
                for (int i = 0; i < UIManager.Self.pool._Targets.Length; i++)
                {
                    for (int j = 0; j < UIManager.Self.pool._Targets[i].SpawnObjs.Count; j++)
                    {
                        UIManager.Self.pool._Targets[i].SpawnObjs[j].SetActive(false);
                    }
                }
                Fail2.SetActive(true);
                SetDeathLog();

                // The super gift opens only if BigGift is not "true", failbananer is set, the
                // player has played at least 9 times, auto windows are on, and a roll of 41-99
                // comes up (about a 59% chance).
                if (PlayerPrefs.GetString("BigGift") != "true" && AldeniaManager.failbananer && 
                    PlayerPrefs.GetInt("PlayTimes")>=9 && Loading.AutoOpenWindow && UnityEngine.Random.Range(0,100)>40)
                {
                    UIManager.Self.SuperGift.SetActive(true);
                }
            }
            UIManager.Self.Fightui.SetActive(false);
            Fail1.SetActive(false);
        }
    }

    public void ButtReWake()         //复活石复活
    {
        AudioManager.self.Stops();
        // With no stones it opens the purchase prompt and returns. The countdown is not cancelled
        // here, so it keeps running behind the prompt.
        if (GoodsManager.ReLiveStone <= 0)
        {
            PopWindow.Instance.SetPayPoint(34, "");
            return;
        }
        GoodsManager.Instances.UseGoods(GoodsName.ReLiveStone, 1);
        StoneTxt.text = GoodsManager.ReLiveStone.ToString();
        Revive();
    }

    public void Revive()     //复活
    {
        if (PlayerPrefs.GetString("isPlayMusic") == "True")
        {
            AudioManager.self.Bgm.Play();
        }
        // The death log is not written here; the page log records the stones left after use.
        PlayerManager.playmanager.curPlay.revive();

        PageLog _thisLog = new PageLog();
        _thisLog.type = 2;
        _thisLog.OriPage = "战斗界面";
        _thisLog.GoalPage = "普通模式复活";
        _thisLog.remark = "复活石剩余数量：" + GoodsManager.ReLiveStone;
        Logment.self.setPageGoto(_thisLog);
        // Stopping the countdown before hiding the screen keeps a later tick from running the
        // failure path after the player has been revived.
        CancelInvoke("ChangeNum");
        this.gameObject.SetActive(false);
    }
    public void UpdateStone()
    {
        StoneTxt.text = GoodsManager.ReLiveStone.ToString();
    }
    /// <summary>
    /// Returns to the main UI with the figure panel open and loads the scene named "kong". Battery
    /// and enemy lists are cleared so the next level starts empty.
    /// </summary>
    public void ButtOk()      //退回出生关
    {
        this.gameObject.SetActive(false);
        UIManager.Self.mainUI.SetActive(true);
        MainUI.self.FigureFace.SetActive(true);
        UIManager.Self.Fightui.SetActive(false);
        LoadInterface.isExit = true;
        LoadInterface.Names = "kong";
        Application.LoadLevel("kong");
        UIManager.Self.LoadingUI.SetActive(true);
        Data.Self._Batterys.Clear();
        Data.Self._Enemys.Clear();
        UIManager.Self.playHpSlider.fillAmount = 1;
        UIManager.Self.playMpSlider.fillAmount = 1;
    }
    public void SetDeathLog()
    {
        DeathLog thisLog = new DeathLog();
        thisLog.score = 0;
        thisLog.distance = 0;
        // A nonzero BossGuanqia takes priority and is reset to 0, so it is logged once and later
        // deaths fall back to CurrPoint.
        if (NormalInterface.BossGuanqia != 0)
        {
            thisLog.capterLevel = NormalInterface.BossGuanqia;
            NormalInterface.BossGuanqia = 0;
        }
        else
        {
            thisLog.capterLevel = NormalInterface.CurrPoint;
        }
        thisLog.reviveCnt = PlayerManager.playmanager.curPlay.reviveCount;
        thisLog.itemConsume = "28_" + PlayerManager.playmanager.curPlay.reviveCount;
        thisLog.diamond = GoodsManager.Diamond;
        thisLog.result = 0;
        thisLog.itemHave = "28_" + GoodsManager.ReLiveStone;
        thisLog.achieveStar = 0;
        thisLog.coinGet = PlayerManager.playmanager.curPlay.playcoins;
        // Seconds since curPlay.starttime, cut to a whole number.
        thisLog.capterTime = (int)(Time.time - PlayerManager.playmanager.curPlay.starttime);
        thisLog.hard = 0;
        // CurrAtm.id is used minus one to index Loading.atm, so ids count from 1. The weapon entry
        // found by WeaponId gives both the id and the name passed to ReadLevel.
        thisLog.heroProperty = PlayerManager.playmanager.curPlay.playType.ToString() + "_" + FigureInterface.AtmLevel
                            + "_0_0_" + Loading.atm[FigureInterface.CurrAtm.id - 1].weapon[FigureInterface.WeaponId].id + "_" + Loading.ReadLevel(Loading.atm[FigureInterface.CurrAtm.id - 1].weapon[FigureInterface.WeaponId].name) + "_0_0_" + thisLog.capterLevel;

        Logment.self.setDeathLog(thisLog);
    }
    public void SetCharge()
    {
        ChargeLog thisLog = new ChargeLog();
        thisLog.chargeCnt = 3;
        thisLog.sdkId = 20;
        if (PlayerManager.playmanager.isEndLess)
        {
            // Endless scene names are "endless" plus a number; for "endless2" this gives -(2+1) =
            // -3. int.Parse throws if what is left is not an integer.
            thisLog.capterLevel = -(int.Parse(LoadInterface.Names.Replace("endless", "")) + 1);
        }
        else
        {
            thisLog.capterLevel = NormalInterface.CurrPoint;
        }
        thisLog.capterMaxLevel = PlayerPrefs.GetInt("PassPoint") + PlayerPrefs.GetInt("进过关卡");
        thisLog.consumeItem = "1_28_0_0_" + FigureInterface.AtmLevel + "_-9999";
        thisLog.uiPos = 23;
        Logment.self.setCharge(thisLog);
    }
    public void ButtAgain()          //重置
    {
        // Hides pooled spawns and clears the battery and enemy lists before the current level,
        // named in LoadInterface.Names, is loaded again.
        for (int i = 0; i < UIManager.Self.pool._Targets.Length; i++)
        {
            for (int j = 0; j < UIManager.Self.pool._Targets[i].SpawnObjs.Count; j++)
            {
                UIManager.Self.pool._Targets[i].SpawnObjs[j].SetActive(false);
            }
        }
        Data.Self._Batterys.Clear();
        Data.Self._Enemys.Clear();

        PageLog _thisLog = new PageLog();
        _thisLog.type = 2;
        _thisLog.OriPage = "失败界面";
        _thisLog.GoalPage = "再来一次";
        _thisLog.remark = "主角" + PlayerManager.playmanager.curPlay.playType;
        Logment.self.setPageGoto(_thisLog);
        this.gameObject.SetActive(false);
        Application.LoadLevel(LoadInterface.Names);
        UIManager.Self.LoadingUI.SetActive(true);
        UIManager.Self.playHpSlider.fillAmount = 1;
        UIManager.Self.playMpSlider.fillAmount = 1; ;
    }
    /// <summary>
    /// num selects the main-UI panel to open: 0 figure, 1 talent, 2 hollow, 3 weapon. For any other
    /// value no panel opens and no page log is sent, but the "kong" scene still loads.
    /// </summary>
    public void Butt(int num)
    {
        LoadInterface.isExit = true;
        MainUI.self.NormalFace.SetActive(false);
        this.gameObject.SetActive(false);
        UIManager.Self.Fightui.SetActive(false);
        PageLog _thisLog = new PageLog();
        UIManager.Self.playHpSlider.fillAmount = 1;
        UIManager.Self.playMpSlider.fillAmount = 1; ;
        switch (num)
        {
            case 0:
                MainUI.self.FigureFace.SetActive(true);
                _thisLog.type = 2;
                _thisLog.OriPage = "失败界面";
                _thisLog.GoalPage = "升级角色";
                _thisLog.remark = "主角" + PlayerManager.playmanager.curPlay.playType;
                Logment.self.setPageGoto(_thisLog);
                break;
            case 1:
                MainUI.self.TalentFace.SetActive(true);
                _thisLog.type = 2;
                _thisLog.OriPage = "失败界面";
                _thisLog.GoalPage = "升级天赋";
                _thisLog.remark = "主角" + PlayerManager.playmanager.curPlay.playType;
                Logment.self.setPageGoto(_thisLog);
                break;
            case 2:
                MainUI.self.HollowsFace.SetActive(true);

                _thisLog.type = 2;
                _thisLog.OriPage = "失败界面";
                _thisLog.GoalPage = "升级圣器";
                _thisLog.remark = "主角" + PlayerManager.playmanager.curPlay.playType;
                Logment.self.setPageGoto(_thisLog);
                break;
            case 3:
                MainUI.self.WeaponFace.SetActive(true);


                _thisLog.type = 2;
                _thisLog.OriPage = "失败界面";
                _thisLog.GoalPage = "升级武器";
                _thisLog.remark = "主角" + PlayerManager.playmanager.curPlay.playType;
                Logment.self.setPageGoto(_thisLog);
                break;
            default:
                break;
        }
        LoadInterface.Names = "kong";
        Application.LoadLevel("kong");
        UIManager.Self.LoadingUI.SetActive(true);

    }
    /// <summary>
    /// Reads the level's totals from NpcWave and the current player. Money is the level coins plus
    /// the player's collected coins.
    /// </summary>
    private void UpdateItems()
    {
        Exp = NpcWave.npcWave.levelExp;
        Money = NpcWave.npcWave.levelCoins + PlayerManager.playmanager.curPlay.playcoins;
        BigBook = PlayerManager.playmanager.curPlay.bbooks;
        SmallBook = PlayerManager.playmanager.curPlay.sbooks;
        Diamond = PlayerManager.playmanager.curPlay.diamond;
        WeaponStone = PlayerManager.playmanager.curPlay.stone;
        BlueBook = PlayerManager.playmanager.curPlay.bluejz;
        PurpleBook = PlayerManager.playmanager.curPlay.zisejz;
        YellowBook = PlayerManager.playmanager.curPlay.jinsejz;

        // i packs shown rewards into consecutive slots in the order big book, small book, diamond,
        // stone. With all four present it reaches 3, so slots 4 and 5 are never used here.
        int i = 0;
        if (BigBook > 0)
        {
            GetValue[i].text = "+" + BigBook;
            GetImg[i].sprite = BigBookImg;
            Get[i].SetActive(true);
            i++;
        }
        if (SmallBook > 0)
        {
            GetValue[i].text = "+" + SmallBook;
            GetImg[i].sprite = SmallBookImg;
            Get[i].SetActive(true);
            i++;
        }
        if (Diamond > 0)
        {
            GetValue[i].text = "+" + Diamond;
            GetImg[i].sprite = DiamondImg;
            Get[i].SetActive(true);
            i++;
        }
        if (WeaponStone > 0)
        {
            GetValue[i].text = "+" + WeaponStone;
            GetImg[i].sprite = WeaponStoneImg;
            Get[i].SetActive(true);
            i++;
        }

        // Only one special book is shown, with blue first, then purple, then yellow. The toggle
        // acts on the image's grandparent, so its container must be two levels up.
        if (BlueBook > 0)
        {
            SpecailThing.sprite = BlueBookImg;
            SpecailThing.transform.parent.parent.gameObject.SetActive(true);
        }
        else if (PurpleBook > 0)
        {
            SpecailThing.sprite = PurpleBookImg;
            SpecailThing.transform.parent.parent.gameObject.SetActive(true);
        }
        else if (YellowBook > 0)
        {
            SpecailThing.sprite = YellowBookImg;
            SpecailThing.transform.parent.parent.gameObject.SetActive(true);
        }
        else
        {
            SpecailThing.transform.parent.parent.gameObject.SetActive(false);
        }

        // Experience and money are always shown, even when zero.
        Get[4].SetActive(true);
        Get[5].SetActive(true);
        GetValue[4].text = "+" + Exp;
        GetValue[5].text = "+" + Money;

    }
}
