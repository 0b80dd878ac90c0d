/*
 * Runs the level-clear results screen. When enabled, it scores up to three stars, pays out the
 * run's loot, experience and gold, and saves progress and one-time stage rewards in PlayerPrefs.
 * It then plays a coroutine that reveals the stars one at a time. Continue switches to a card-pick
 * view, where ClickBox rolls a prize for each normal box from the NormalBox ranges and one for the
 * VIP box from the VIPBox ranges, storing them in boxData. ClickBlank banks only the chosen box,
 * while ReceiveAll spends diamonds through Account to bank every box; both then load the "kong"
 * scene. OnDisable restores sprites, positions and tweens so the next enable starts from the
 * default layout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;

public class SuccessUI : MonoBehaviour {
    public Sprite StarImg;
    public Sprite StarImg2;
    public Sprite RightImg;
    public Sprite WrongImg;
    public Image[] Stars;
    public Image[] Rights;
    public GameObject[] Get;
    public Text[] GetValue;
    public Image[] GetImg;
    /// <summary>
    /// Set elsewhere before the screen is shown; StarShow grants the third star only while this is
    /// true.
    /// </summary>
    public static bool win = true;
    public static bool time;
    public static bool blood;
    /// <summary>
    /// Prefix of the PlayerPrefs key "&lt;PointName&gt;StarNum", which keeps the best star count
    /// for the level.
    /// </summary>
    public static string PointName = "";
    /// <summary>
    /// Exp and Money are filled in OnEnable, then displayed and granted by UpdateItems.
    /// </summary>
    public static int Exp;
    public static int Money;
    public GameObject _Base;
    public GameObject _clickMe;
    public Transform top;
    public Transform below;
    public float TopY;
    public float Toptime;
    public float loopTime;
    public float loopY;
    public int loopNum;
    /// <summary>
    /// Captured on every enable and put back in OnDisable, because the end of the star animation
    /// slides top and below to fixed Y values.
    /// </summary>
    Vector3 topStartPos;
    Vector3 belowStartPos;
    public GameObject[] BtnBuyAll;
    public float delay;
    /// <summary>
    /// Ranges from 0 to 3 and is reset on each enable. StarShow fills it, the stars coroutine reads
    /// it as the number of stars to reveal, and SetDeathLog reports it.
    /// </summary>
    int StarNum = 0;
    public Image SpecailThing;
    /// <summary>
    /// Per-run item counts, copied from the current player in UpdateItems.
    /// </summary>
    int BigBook = 0;
    int SmallBook = 0;
    int PetFood = 0;
    int WeaponStone = 0;
    int PurpleS = 0;
    int BlueS = 0;
    int RedS = 0;
    int GreenS = 0;
    int YellowS = 0;
    int Diamond = 0;
    int BlueBook = 0;
    int PurpleBook = 0;
    int YellowBook = 0;
    public Sprite BigBookImg;
    public Sprite SmallBookImg;
    public Sprite PetFoodImg;
    public Sprite WeaponStoneImg;
    public Sprite PurpleSImg;
    public Sprite BlueSImg;
    public Sprite RedSImg;
    public Sprite GreenSImg;
    public Sprite YellowSImg;
    public Sprite DiamondImg;
    public Sprite BlueBookImg;
    public Sprite PurpleBookImg;
    public Sprite YellowBookImg;

    public GameObject[] GoodsBoxs;
    public Goods[] goods;
    public GameObject ScreenImg;
    public GameObject[] BeSelect;
    public Sprite norStage;
    public Sprite BeSelectStage;
    public Sprite norBox;
    public Sprite BeSelectBox;
    public Sprite BeVipBox;
    public Sprite norVipBox;
    public GameObject Get0;
    public Transform Get0_get;
    Transform get;
    public GameObject kai;
    /// <summary>
    /// Each entry covers the rolls from Min (inclusive) up to Max (exclusive); NDetermine and
    /// VDetermine pick an entry by testing a roll against these ranges.
    /// </summary>
    public ItemsRange[] NormalBox;
    public ItemsRange[] VIPBox;
    /// <summary>
    /// The box picked in ClickBox, read by SetGet0 and ClickBlank.
    /// </summary>
    int SelectId;

    /// <summary>
    /// Shows only the buy-all button whose index equals Loading.channelId. If channelId is outside
    /// the array, every button stays hidden.
    /// </summary>
    void Awake() {
        for (int i = 0; i < BtnBuyAll.Length; i++) {
            if (i == Loading.channelId) {
                BtnBuyAll[i].SetActive(true);
            } else {
                BtnBuyAll[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Both arrays hold seven slots, so the box layout must have seven boxes: OnDisable treats
    /// goods[6] as the VIP box, and ClickBox treats the last index as the VIP box.
    /// </summary>
    int[] a = new int[7];
    BoxData[] boxData = new BoxData[7];
    void OnEnable() {
        DoubleGiftBoxDataManager.Instances.OpenDoubleGiftBox(5);
        ShowGiftsBoxManager.Instances.OpenGiftOnPos(5);
        // A Boss level uses up one challenge attempt for the current point and saves the new count
        // under "chanllengeTimes" plus the point number.
        if (LoadInterface.Names.StartsWith("Boss")) {
            NormalInterface.self.chanllengeTimes[NormalInterface.CurrPoint]--;
            PlayerPrefs.SetInt("chanllengeTimes" + NormalInterface.CurrPoint, NormalInterface.self.chanllengeTimes[NormalInterface.CurrPoint]);
        }
        PlayerManager.playmanager.curPlay.automatic = false;
        AudioManager.self.WinSound();
        // Captured before any tween starts, so OnDisable can restore the resting positions.
        topStartPos = top.localPosition;
        belowStartPos = below.localPosition;
        AudioManager.self.Bgm.Stop();
        UIManager.Self.Fightui.SetActive(false);
        _Base.SetActive(true);
        _clickMe.SetActive(false);
        Exp = NpcWave.npcWave.levelExp;
        // The gold reward is the level's base coins plus the coins picked up during the run.
        Money = NpcWave.npcWave.levelCoins + PlayerManager.playmanager.curPlay.playcoins;
        // Must be reset before StarShow, which only increments it.
        StarNum = 0;
        StarShow();
        // Fresh entries on each showing, so prizes rolled during an earlier showing cannot be
        // banked again.
        for (int i = 0; i < boxData.Length; i++) {
            boxData[i] = new BoxData();
        }
        // Starts the reveal at index 0; each step of the coroutine starts the next one.
        StartCoroutine("stars", 0);
        // Runs after Exp and Money are set, because it displays and grants them.
        UpdateItems();
        // PassPoint only ever rises: replaying an earlier point leaves it unchanged.
        if (NormalInterface.PassPoint < NormalInterface.CurrPoint) {
            NormalInterface.PassPoint = NormalInterface.CurrPoint;
            PlayerPrefs.SetInt("PassPoint", NormalInterface.PassPoint);
        }
        if (PlayerPrefs.GetInt("PlayTimes") == 0) {
            PlayerPrefs.SetInt("PlayTimes", 1);
        }
        // Each PlayTimes step fires only at one exact count on one exact level; for example, at 3,
        // clearing "1-2" sets it to 4, and any other count or level leaves it as it is.
        if (PlayerPrefs.GetInt("PlayTimes") == 3 && LoadInterface.Names.Equals("1-2")) {
            PlayerPrefs.SetInt("PlayTimes", 4);
        }
        if (PlayerPrefs.GetInt("PlayTimes") == 5 && LoadInterface.Names.Equals("1-3")) {
            PlayerPrefs.SetInt("PlayTimes", 6);
        } else if (PlayerPrefs.GetInt("PlayTimes") == 6 && LoadInterface.Names.Equals("1-4")) {
            PlayerPrefs.SetInt("PlayTimes", 7);
        }

        // These three steps mark an item as bought (the last one also saves level 5 for it) and
        // move PlayTimes to 10, 11 or 12.
        if (PlayerPrefs.GetInt("PlayTimes") == 109 && LoadInterface.Names.Equals("1-5")) {
            Loading.SaveIsBuy("迪迦头盔", true);
            PlayerPrefs.SetInt("PlayTimes", 10);
        }
        if (PlayerPrefs.GetInt("PlayTimes") == 110 && LoadInterface.Names.Equals("1-8")) {
            UnityEngine.Debug.Log("1-8");
            Loading.SaveIsBuy("迪迦之靴", true);
            PlayerPrefs.SetInt("PlayTimes", 11);
        }
        if (PlayerPrefs.GetInt("PlayTimes") == 120 && LoadInterface.Names.Equals("1-10")) {
            Loading.SaveIsBuy("迪迦布甲", true);
            Loading.SaveLevel("迪迦布甲", 5);
            PlayerPrefs.SetInt("PlayTimes", 12);
        }
        #region 通关物品
        // Each listed stage pays diamonds and books only once, guarded by a PlayerPrefs flag named
        // after the stage. For example, the first clear of "2-10" adds 150 diamonds and 1 purple
        // book and sets "2-10" to 1, so later clears pay nothing.
        switch (LoadInterface.Names) {
            //第一章
            case "1-5":
                if (PlayerPrefs.GetInt("1-5") == 0) {
                    GoodsManager.Instances.AddGoods(GoodsName.Diamond, 50);
                    GoodsManager.Instances.AddGoods(GoodsName.BlueBook, 1);
                    PlayerPrefs.SetInt("1-5", 1);
                }
                break;
            case "1-10":
                if (PlayerPrefs.GetInt("1-10") == 0) {
                    GoodsManager.Instances.AddGoods(GoodsName.Diamond, 100);
                    GoodsManager.Instances.AddGoods(GoodsName.BlueBook, 3);
                    PlayerPrefs.SetInt("1-10", 1);
                }
                break;
            //第二章
            case "2-5":
                if (PlayerPrefs.GetInt("2-5") == 0) {
                    GoodsManager.Instances.AddGoods(GoodsName.Diamond, 50);
                    GoodsManager.Instances.AddGoods(GoodsName.BlueBook, 1);
                    PlayerPrefs.SetInt("2-5", 1);
                }
                break;
            case "2-10":
                if (PlayerPrefs.GetInt("2-10") == 0) {
                    GoodsManager.Instances.AddGoods(GoodsName.Diamond, 150);
                    GoodsManager.Instances.AddGoods(GoodsName.PurpleBook, 1);
                    PlayerPrefs.SetInt("2-10", 1);
                }
                break;
            //第三章
            case "3-5":
                if (PlayerPrefs.GetInt("3-5") == 0) {
                    GoodsManager.Instances.AddGoods(GoodsName.Diamond, 100);
                    GoodsManager.Instances.AddGoods(GoodsName.PurpleBook, 1);
                    PlayerPrefs.SetInt("3-5", 1);
                }
                break;
            case "3-10":
                if (PlayerPrefs.GetInt("3-10") == 0) {
                    GoodsManager.Instances.AddGoods(GoodsName.Diamond, 200);
                    GoodsManager.Instances.AddGoods(GoodsName.PurpleBook, 2);
                    PlayerPrefs.SetInt("3-10", 1);
                }
                break;
            //第四章
            case "4-5":
                if (PlayerPrefs.GetInt("4-5") == 0) {
                    GoodsManager.Instances.AddGoods(GoodsName.Diamond, 100);
                    GoodsManager.Instances.AddGoods(GoodsName.PurpleBook, 1);
                    PlayerPrefs.SetInt("4-5", 1);
                }
                break;
            case "4-10":
                if (PlayerPrefs.GetInt("4-10") == 0) {
                    GoodsManager.Instances.AddGoods(GoodsName.Diamond, 250);
                    GoodsManager.Instances.AddGoods(GoodsName.YellowBook, 2);
                    PlayerPrefs.SetInt("4-10", 1);
                }
                break;
            default:
                break;
        }
        #endregion
        PlayerPrefs.SetInt("SetFree", FightUI.SetFree);//是否免费提示
    }

    /// <summary>
    /// Undoes everything the last showing changed. The first loop indexes Rights with Stars.Length,
    /// so Rights must be at least as long as Stars.
    /// </summary>
    void OnDisable() {
        for (int i = 0; i < Stars.Length; i++) {
            Stars[i].sprite = StarImg2;
            Rights[i].sprite = WrongImg;
            Stars[i].gameObject.SetActive(false);
            Rights[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < Get.Length; i++) {
            Get[i].gameObject.SetActive(false);
        }

        // Shows the box covers again and hides their contents, reversing what DesGet did.
        for (int i = 0; i < GoodsBoxs.Length; i++) {
            GoodsBoxs[i].SetActive(true);
            BeSelect[i].GetComponent<Image>().sprite = norStage;
            goods[i].good.GetComponent<Image>().sprite = norBox;
            goods[i].good.SetActive(false);
        }
        // The VIP box needs its own closed sprite, which replaces the norBox set in the loop
        // above.
        goods[6].good.GetComponent<Image>().sprite = norVipBox;
        ScreenImg.SetActive(false);

        // Each position is restored before its tween is killed; DOKill(false) stops the tween
        // without jumping to its end, so the restored position stays.
        top.localPosition = topStartPos;
        top.DOKill(false);
        below.localPosition = belowStartPos;
        below.DOKill(false);
        // The shake tween from the stars coroutine may still be running, so the panel is forced
        // back to the origin.
        transform.localPosition = Vector3.zero;
        kai.SetActive(false);
    }

    /// <summary>
    /// Each call waits delay seconds, lights star i, and shakes the panel (six yoyo loops of 10
    /// units, 0.05 s each, after a 0.3 s delay). It then starts itself again with i + 1. When i
    /// reaches StarNum, the top and below panels slide in instead. For example, with StarNum 2 the
    /// calls run with i = 0, 1 and 2, and the panels start moving after about three delays.
    /// </summary>
    IEnumerator stars(int i) {
        yield return new WaitForSeconds(delay);
        if (i < StarNum) {
            Stars[i].sprite = StarImg;
            Stars[i++].gameObject.SetActive(true);
            transform.DOLocalMoveY(10, 0.05f).SetLoops(6, LoopType.Yoyo).SetDelay(0.3f).OnComplete(() => { transform.localPosition = Vector3.zero; });
            StartCoroutine("stars", i);
        } else {
            StopCoroutine("stars");
            top.DOLocalMoveY(247, 0.5f);
            below.DOLocalMoveY(-14, 0.5f).OnComplete(() => {
                // OnEnable has already moved a first clear's count from 0 to 1.
                if (PlayerPrefs.GetInt("PlayTimes") == 1) {
                    Teach.num = 2;
                    UIManager.Self.Teach.SetActive(true);
                }
            });
        }
    }

    //星级呈现
    void StarShow() {
        // All three marks are shown. Each one keeps WrongImg, set by OnDisable, unless its
        // condition below passes.
        for (int i = 0; i < 3; i++) {
            Rights[i].gameObject.SetActive(true);
        }
        // Three independent conditions each add one star: clearing within 300 seconds of the start
        // time, finishing with at least half HP, and win. For example, 40 HP left out of 100 gives
        // 0.4, so that star is missed.
        if (Time.time - PlayerManager.playmanager.curPlay.starttime <= 300) {
            StarNum++;
            Rights[0].sprite = RightImg;
        }
        if (((float)PlayerManager.playmanager.curPlay.curHp) / ((float)PlayerManager.playmanager.curPlay.HP) >= 0.5f) {
            StarNum++;
            Rights[1].sprite = RightImg;
        }
        if (win) {
            StarNum++;
            Rights[2].sprite = RightImg;
        }
        // Only a better result replaces the saved best.
        if (StarNum > PlayerPrefs.GetInt(PointName + "StarNum"))
            PlayerPrefs.SetInt(PointName + "StarNum", StarNum);
    }

    /// <summary>
    /// Hides pooled spawns before unloading into the "kong" scene and returns to the main UI.
    /// </summary>
    public void ButtReturn() {
        UIManager.Self.pool.HideSpawns();
        Application.LoadLevel("kong");
        this.gameObject.SetActive(false);
        UIManager.Self.mainUI.SetActive(true);
        UIManager.Self.Fightui.SetActive(false);
    }

    /// <summary>
    /// "shiwan" levels skip the box pick and leave straight away. Any other level swaps the result
    /// panel for the pick panel, logs the run and refills the HP and MP bars.
    /// </summary>
    public void ButtContinue() {
        if (LoadInterface.Names == "shiwan") {
            this.gameObject.SetActive(false);
            UIManager.Self.Fightui.SetActive(false);
            LoadInterface.isExit = true;
            LoadInterface.Names = "kong";
            Application.LoadLevel("kong");
            UIManager.Self.LoadingUI.SetActive(true);
        } else {
            _Base.SetActive(false);
            _clickMe.SetActive(true);
            UIManager.Self.Fightui.SetActive(false);
            SetDeathLog();
            UIManager.Self.playHpSlider.fillAmount = 1;
            UIManager.Self.playMpSlider.fillAmount = 1;
        }
    }

    /// <summary>
    /// The first four reward kinds fill the Get slots in order through num, so the shown slots stay
    /// packed. For example, diamonds and weapon stones alone use slots 0 and 1. Slots 4 and 5 are
    /// fixed for experience and gold.
    /// </summary>
    void UpdateItems() {
        BigBook = PlayerManager.playmanager.curPlay.bbooks;
        SmallBook = PlayerManager.playmanager.curPlay.sbooks;
        Diamond = PlayerManager.playmanager.curPlay.diamond;
        WeaponStone = PlayerManager.playmanager.curPlay.stone;
        PetFood = PlayerManager.playmanager.curPlay.petfoods;
        BlueBook = PlayerManager.playmanager.curPlay.bluejz;
        PurpleBook = PlayerManager.playmanager.curPlay.zisejz;
        YellowBook = PlayerManager.playmanager.curPlay.jinsejz;

        int num = 0;
        if (BigBook > 0) {
            GoodsManager.Instances.AddGoods(GoodsName.BigBook, BigBook);
            GetValue[num].text = "+" + BigBook;
            GetImg[num].sprite = BigBookImg;
            Get[num].SetActive(true);
            num++;
        }
        if (SmallBook > 0) {
            GoodsManager.Instances.AddGoods(GoodsName.SmallBook, SmallBook);
            GetValue[num].text = "+" + SmallBook;
            GetImg[num].sprite = SmallBookImg;
            Get[num].SetActive(true);
            num++;
        }
        if (Diamond > 0) {
            GoodsManager.Instances.AddGoods(GoodsName.Diamond, Diamond);
            GetValue[num].text = "+" + Diamond;
            GetImg[num].sprite = DiamondImg;
            Get[num].SetActive(true);
            num++;
        }
        if (WeaponStone > 0) {
            GoodsManager.Instances.AddGoods(GoodsName.WeaponStone, WeaponStone);
            GetValue[num].text = "+" + WeaponStone;
            GetImg[num].sprite = WeaponStoneImg;
            Get[num].SetActive(true);
            num++;
        }
        // Of the blue, purple and yellow books, only the first one with a nonzero count is granted
        // and shown, in that order.
        if (BlueBook > 0) {
            GoodsManager.Instances.AddGoods(GoodsName.BlueBook, BlueBook);
            SpecailThing.sprite = BlueBookImg;
            SpecailThing.transform.parent.gameObject.SetActive(true);
        } else if (PurpleBook > 0) {
            GoodsManager.Instances.AddGoods(GoodsName.PurpleBook, PurpleBook);
            SpecailThing.sprite = PurpleBookImg;
            SpecailThing.transform.parent.gameObject.SetActive(true);
        } else if (YellowBook > 0) {
            GoodsManager.Instances.AddGoods(GoodsName.YellowBook, YellowBook);
            SpecailThing.sprite = YellowBookImg;
            SpecailThing.transform.parent.gameObject.SetActive(true);
        } else {
            SpecailThing.transform.parent.gameObject.SetActive(false);
        }

        Get[4].SetActive(true);
        Get[5].SetActive(true);
        GetValue[4].text = "+" + Exp;
        GetValue[5].text = "+" + Money;
        // Adds the level's experience to the current figure's saved total, then recalculates its
        // stats.
        int roleExp = Loading.ReadEXP(FigureInterface.CurrAtm.name);
        RolesManager.Instances.SaveRoleExp(FigureInterface.CurrAtm.name, roleExp + Exp);
        FigureInterface.self.Calcuiate(null);
        GoodsManager.Instances.AddGoods(GoodsName.Gold, Money);
        TopInterface.self.UpdateGold();
    }

    /// <summary>
    /// For the VIP box (the last index), the visit is logged first; without the "isVip" flag the
    /// VIP panel opens and nothing is picked. Otherwise every box gets a rolled prize, so all the
    /// contents can be revealed once DesGet runs.
    /// </summary>
    public void ClickBox(int id) {
        PageLog pl;
        if (id == GoodsBoxs.Length - 1) {
            pl = new PageLog();
            pl.type = 2;
            pl.OriPage = "翻牌界面";
            pl.GoalPage = "VIP专属宝箱";
            pl.remark = "";
            Logment.self.setPageGoto(pl);
            if (PlayerPrefs.GetString("isVip") != "true") {
                UIManager.Self.VIPFace.SetActive(true);
                VIPInterface.oripage = "翻牌界面";
                return;
            }
        }
        kai.SetActive(true);
        SelectId = id;
        BeSelect[id].GetComponent<Image>().sprite = BeSelectStage;
        if (id != GoodsBoxs.Length - 1) {
            goods[id].good.GetComponent<Image>().sprite = BeSelectBox;
            goods[id].good.GetComponent<Image>().SetNativeSize();
        } else {
            goods[id].good.GetComponent<Image>().sprite = BeVipBox;
            goods[id].good.GetComponent<Image>().SetNativeSize();
        }
        ScreenImg.SetActive(true);
        for (int i = 0; i < GoodsBoxs.Length - 1; i++) {
            // Random.Range with ints excludes the maximum, so normal rolls run from 0 to 100.
            a[i] = Random.Range(0, 101);
            goods[i].good.GetComponent<Image>().sprite = BeSelectBox;
            goods[i].GoodsImg.sprite = NormalBox[NDetermine(a[i])].sprite;
            goods[i].GoodsText.text = "" + NormalBox[NDetermine(a[i])].num;
            boxData[i].name = NormalBox[NDetermine(a[i])].name;
            boxData[i].num = NormalBox[NDetermine(a[i])].num;
        }
        // The VIP roll runs from 0 to 110, so the VIPBox ranges should cover that span.
        int b = Random.Range(0, 111);
        goods[GoodsBoxs.Length - 1].good.GetComponent<Image>().sprite = BeVipBox;
        goods[GoodsBoxs.Length - 1].GoodsImg.sprite = VIPBox[VDetermine(b)].sprite;
        goods[GoodsBoxs.Length - 1].GoodsText.text = "" + VIPBox[VDetermine(b)].num;
         boxData[GoodsBoxs.Length - 1].name = VIPBox[VDetermine(b)].name;
        boxData[GoodsBoxs.Length - 1].num = VIPBox[VDetermine(b)].num;
        SetGet0();
    }

    /// <summary>
    /// Shows a copy of the chosen box under Get0_get for 1.5 seconds, then DesGet removes it.
    /// </summary>
    void SetGet0() {
        Get0.SetActive(true);
        get = Instantiate(goods[SelectId].good.transform) as Transform;
        get.SetParent(Get0_get);
        get.localScale = Vector3.one;
        get.localPosition = Vector3.zero;
        get.gameObject.SetActive(true);
        Invoke("DesGet", 1.5f);
    }

    /// <summary>
    /// Destroys the temporary copy and swaps every cover for its revealed contents.
    /// </summary>
    void DesGet() {
        Get0.SetActive(false);
        Destroy(get.gameObject);
        for (int i = 0; i < GoodsBoxs.Length; i++) {
            GoodsBoxs[i].gameObject.SetActive(false);
            goods[i].good.SetActive(true);
        }
    }

    /// <summary>
    /// Returns the last index whose [Min, Max) range contains num, or 0 when none does. For
    /// example, with ranges [0,50) and [50,101), a roll of 50 gives 1 and a roll of 101 gives 0.
    /// </summary>
    public int NDetermine(int num) {
        int sum = 0;
        for (int i = 0; i < NormalBox.Length; i++) {
            if (num >= NormalBox[i].Min && num < NormalBox[i].Max) {
                sum = i;
            }
        }
        return sum;
    }
    public int VDetermine(int num) {
        int sum = 0;
        for (int i = 0; i < VIPBox.Length; i++) {
            if (num >= VIPBox[i].Min && num < VIPBox[i].Max) {
                sum = i;
            }
        }
        return sum;
    }

    /// <summary>
    /// Adds the chosen box's amount to the PlayerPrefs integer named after its item, then reloads
    /// GoodsManager so it reads the new total. After that it leaves for the "kong" scene and clears
    /// the battery and enemy lists.
    /// </summary>
    public void ClickBlank() {
        int num = PlayerPrefs.GetInt(boxData[SelectId].name,0);
        num += boxData[SelectId].num;
        PlayerPrefs.SetInt(boxData[SelectId].name,num);
        GoodsManager.Instances.LoadGoods();
        this.gameObject.SetActive(false);
        UIManager.Self.Fightui.SetActive(false);
        LoadInterface.isExit = true;
        LoadInterface.Names = "kong";
        Application.LoadLevel("kong");
        UIManager.Self.LoadingUI.SetActive(true);
         Data.Self._Batterys.Clear();
        Data.Self._Enemys.Clear();
    }

    /// <summary>
    /// Leaves the screen only when Account succeeds; if it fails, the player stays on the pick
    /// view.
    /// </summary>
    public void ReceiveAll() {
        if (Account()) {
            this.gameObject.SetActive(false);
            MainUI.self.FigureFace.SetActive(true);
            UIManager.Self.Fightui.SetActive(false);
            LoadInterface.isExit = true;
            LoadInterface.Names = "kong";
            Application.LoadLevel("kong");
            UIManager.Self.LoadingUI.SetActive(true);
            Data.Self._Batterys.Clear();
            Data.Self._Enemys.Clear();
        }
    }

    /// <summary>
    /// Builds the result record of the run. When BossGuanqia is nonzero, it is used as the level
    /// and then reset to 0, so the next log falls back to CurrPoint.
    /// </summary>
    public void SetDeathLog() {
        DeathLog death = new DeathLog();
        death.score = 0;
        death.distance = 0;
        if (NormalInterface.BossGuanqia == 0) {
            death.capterLevel = NormalInterface.CurrPoint;
        } else {
            death.capterLevel = NormalInterface.BossGuanqia;
            NormalInterface.BossGuanqia = 0;
        }
        death.reviveCnt = PlayerManager.playmanager.curPlay.reviveCount;
        death.itemConsume = "28_" + PlayerManager.playmanager.curPlay.reviveCount;
        death.diamond = GoodsManager.Diamond;
        death.result = 1;
        death.itemHave = "28_" + GoodsManager.ReLiveStone;
        death.achieveStar = StarNum;
        death.coinGet = PlayerManager.playmanager.curPlay.playcoins;
        death.capterTime = (int)(Time.time - PlayerManager.playmanager.curPlay.starttime);
        death.hard = 0;
        // The fields are joined as playType_AtmLevel_0_0_weaponId_weaponLevel_0_0_level. Figure
        // ids are used as id - 1 indexes, so they start at 1.
        death.heroProperty = PlayerManager.playmanager.curPlay.playType.ToString() + "_" +
            FigureInterface.AtmLevel.ToString() + "_" + "0_0_" +
            Loading.atm[FigureInterface.CurrAtm.id - 1].weapon[FigureInterface.WeaponId].id +
            "_" + Loading.ReadLevel(Loading.atm[FigureInterface.CurrAtm.id - 1].weapon[FigureInterface.WeaponId].name) + "_0_0_" +
            death.capterLevel;
        Logment.self.setDeathLog(death);
    }

    /// <summary>
    /// Charges 100 diamonds through UseDiamond. If that fails, nothing is banked. Otherwise the
    /// prize of every box, the VIP box included, is added to its PlayerPrefs total.
    /// </summary>
    bool Account() {
        if (!TopInterface.self.UseDiamond(100, 56, -9999, 22, "1_56_0_0_" + FigureInterface.AtmLevel.ToString() + "_1")) { return false; }
        for (int i = 0; i < GoodsBoxs.Length; i++) {
            int num = PlayerPrefs.GetInt(boxData[i].name, 0);
            num += boxData[i].num;
            PlayerPrefs.SetInt(boxData[i].name, num);
        }
        GoodsManager.Instances.LoadGoods();
        return true;
    }
}
