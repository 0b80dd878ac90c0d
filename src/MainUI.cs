/*
 * Drives the main menu screen: each time it is enabled it picks which character the figure panel
 * shows, runs the tutorial and reward popups keyed on PlayerPrefs counters, and may open gift, VIP
 * and purchase prompts. Most popups are shown only once, because each one writes a PlayerPrefs
 * flag as it opens, and the `supVipCount` counter caps how many gift or VIP windows open
 * automatically. The Buy methods, wired to the purchase boxes, either spend diamonds through
 * `TopInterface` or open the `PopWindow` pay flow, then refresh the figure and weapon panels and
 * the gift buttons. The big-power region animates one digit strip per decimal place whenever the
 * character's power changes.
 */
using System.Text;
using UnityEngine;
using System;
using LitJson;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// Other scripts reach this component through the static `self`, which `Awake` assigns, so it must
/// be awake before they call into it.
/// </summary>
public class MainUI : MonoBehaviour
{
    public GameObject NormalFace;//主界面
    public GameObject EndlessFace;//无尽主界面
    public GameObject TopFace;//顶部资源界面
    public GameObject FigureFace;//角色界面
    public GameObject WeaponFace;//武器界面
    public GameObject TalentFace;//天赋界面
    public GameObject HollowsFace;//武装融合界面
    public GameObject PetFace;//宠物界面
    public GameObject TeachPanel;
    public GameObject LuckyRTFace;
    public GameObject LevelUpFace;
    public GameObject WeaponLvupface;//武器升级
    public GameObject DayGiftFace;//每日礼包
    public GameObject PetLvUpFace;//宠物升级
    public GameObject PVPFace;//摧毁战界面
    public GameObject PVPSetFace;//摧毁战设置界面
    public GameObject Top_downFace;
    public GameObject MallFace;
    public GameObject FlashSale;
    /// <summary>
    /// 奥特曼购买框
    /// </summary>
    public GameObject TailuoBuy, SailuoBuy, YinheBuy, Xbuy;
    /// <summary>
    /// 武器购买框
    /// </summary>
    public GameObject Weapon1Buy, Weapon2Buy;
    public GameObject BlessPanel;//祝福
    public GameObject AddGemPanel;//选择宝石
    public static MainUI self;
    /// <summary>
    /// Counts the gift and VIP windows that `OnEnable` opened automatically, capped at four. It is
    /// reset only in `Awake`, so the count carries over when the menu is hidden and shown again.
    /// </summary>
    int supVipCount = 0;
    public static MainUI Instance
    {
        get
        {
            if (self==null)
            {
                self = new MainUI();
                Debug.Log(self);
            }
            return self;
        }
    }
    int DayNum = 0;//用于判定是否已签到过此每日礼包
    /// <summary>
    /// While true, `OnEnable` skips its random gift popup.
    /// </summary>
    public static bool isSpecialGiftBox = false;//用于判定是否在跳过的关卡打开过超值礼包。
    /// <summary>
    /// A pending trial request from 1 to 4, naming which purchase box and character `OnEnable`
    /// should show. `OnEnable` clears it after reading it.
    /// </summary>
    public static int shiwan = 0;
    public GameObject NotOpenTailuo, NotOpenSailuo, NotOpenHollow, NotOpenWeapon, NotOpenEndless;
    #region 超大战力加载界面
    public GameObject BigAtmPower;//超大战力
    /// <summary>
    /// One strip per decimal digit, with index 0 as the most significant digit. Each strip moves
    /// along local Y in steps of `ChildLength` per digit value.
    /// </summary>
    public Transform[] BigPowerChild;//战力数值
    public int ChildLength = 0;
    public Text AddPower, DecPower;
    #endregion
    /// <summary>
    /// The power value last shown, used by `SetBigPower` as the baseline for the gain or loss
    /// label.
    /// </summary>
    int CurrPower = 0;
    /// <summary>
    /// `Awake` hides the weapon, talent and hollows panels so that the check at the end of
    /// `OnEnable` defaults to showing `FigureFace`.
    /// </summary>
    private void Awake()
    {
        self = this;
        supVipCount = 0;
        WeaponFace.SetActive(false);
        TalentFace.SetActive(false);
        HollowsFace.SetActive(false);
    }
    /// <summary>
    /// Runs every time the menu becomes active. Order matters: the character is chosen first, and
    /// the tutorial checks below can then override it with `atm[0]` before any popup opens.
    /// </summary>
    private void OnEnable()
    {
        if (bool.Parse(PlayerPrefs.GetString("isPlayMusic", "True")) && AudioManager.self != null)
        {
            AudioManager.self.Bgm.Play();
        }
        // `PassPoint` defaults to 0, so a new player always gets `atm[0]`.
        if (PlayerPrefs.GetInt("PassPoint") <= 4)//小于第五关默认播放迪迦
        {
            FigureInterface.atm = Loading.atm[0];
        }
        else
        {
            // The integer overload of `Random.Range` excludes its upper bound, so r is 0, 1 or 2.
            // That gives a two-in-three chance of the saved `PlayAtmId` and a one-in-three chance
            // of showcasing an unbought character.
            int r = UnityEngine.Random.Range(0, 3);
            switch (r)
            {
                case 0: case 1: Debug.Log("0,1"); FigureInterface.atm = Loading.atm[PlayerPrefs.GetInt("PlayAtmId", 0)]; break;
                case 2:
                    {
                        // The checks run in the order 艾克斯, 银河, 赛罗, 泰罗 and map to indices 4, 3, 2
                        // and 1, stopping at the first unbought one. For example, with 艾克斯 owned
                        // and 银河 not owned, the result is `atm[3]`. When all four are owned,
                        // `RolesManager` picks the index.
                        if (!Loading.ReadisBuy("艾克斯"))
                        {
                            FigureInterface.atm = Loading.atm[4];
                        }
                        else if (!Loading.ReadisBuy("银河"))
                        {
                            FigureInterface.atm = Loading.atm[3];
                        }
                        else if (!Loading.ReadisBuy("赛罗"))
                        {
                            FigureInterface.atm = Loading.atm[2];
                        }
                        else if (!Loading.ReadisBuy("泰罗"))
                        {
                            FigureInterface.atm = Loading.atm[1];
                        }
                        else
                        {
                            FigureInterface.atm = Loading.atm[RolesManager.Instances.QueryRole_N_ToPlay()];
                        }
                        break;
                    }
            }
        }
        // The `NLKR` flag limits this tutorial to a single showing.
        if (PlayerPrefs.GetInt("PlayTimes") == 7&&PlayerPrefs.GetInt("NLKR")==0&&!Loading.ReadisBuy("能量宽刃"))
        {
            FigureInterface.atm = Loading.atm[0];
            Teach.num = 18;
            UIManager.Self.Teach.SetActive(true);
            PlayerPrefs.SetInt("NLKR",1);
        }
        if (PlayerPrefs.GetInt("PlayTimes") == 7)
        {
            FigureInterface.atm = Loading.atm[0];
            Teach.num = 19;
            UIManager.Self.Teach.SetActive(true);
        }
        if (PlayerPrefs.GetInt("PlayTimes") == 10)
        {
            FigureInterface.atm = Loading.atm[0];
            // The `Gselect34` flag makes reward window 34 appear once, while tutorial 27 reopens
            // on every enable for as long as `PlayTimes` stays at 10.
            if (PlayerPrefs.GetInt("Gselect34") == 0)
            {
                GetWindow.select = 34;
                UIManager.Self.GetWindow.SetActive(true);
                PlayerPrefs.SetInt("Gselect34", 1);
            }
            Teach.num = 27;
            UIManager.Self.Teach.SetActive(true);
        }
        //第一次进入主场景弹出获得解锁岩砂光点之刃，并替换立绘
        if (PlayerPrefs.GetInt("PlayTimes") == 11)
        {
            GetWindow.select = 30;
            UIManager.Self.GetWindow.SetActive(true);
            // Writing 120 makes the `== 11` test fail on later enables, so this reward window
            // opens only once.
            PlayerPrefs.SetInt("PlayTimes", 120);
        }
        if (PlayerPrefs.GetInt("PlayTimes") == 12)
        {
            if (PlayerPrefs.GetInt("Gselect35") == 0)
            {
                GetWindow.select = 35;
                UIManager.Self.GetWindow.SetActive(true);
                PlayerPrefs.SetInt("Gselect35", 1);
            }
            FigureInterface.atm = Loading.atm[0];
            Teach.num = 32;
            UIManager.Self.Teach.SetActive(true);
        }
        // A stage flag of 1 means its reward popup is pending. Setting it to 2 after showing means
        // each popup appears once.
        if (PlayerPrefs.GetInt("2-5") == 1)//第二次通关赛文地球弹出
        {
            GetWindow.select = 36;
            UIManager.Self.GetWindow.SetActive(true);
            PlayerPrefs.SetInt("2-5", 2);
        }
        if (PlayerPrefs.GetInt("2-10") == 1)//第二次通关赛文星弹出
        {
            GetWindow.select = 37;
            UIManager.Self.GetWindow.SetActive(true);
            PlayerPrefs.SetInt("2-10", 2);
        }
        if (PlayerPrefs.GetInt("3-5") == 1)//跳关赛罗星球弹出
        {
            GetWindow.select = 38;
            UIManager.Self.GetWindow.SetActive(true);
            PlayerPrefs.SetInt("3-5", 2);
        }
        if (PlayerPrefs.GetInt("3-10") == 1)//->第二次通关赛罗星弹出
        {
            GetWindow.select = 39;
            UIManager.Self.GetWindow.SetActive(true);
            PlayerPrefs.SetInt("3-10", 2);
        }
        if (PlayerPrefs.GetInt("4-5") == 1)//->第二次通关银河星球弹出
        {
            GetWindow.select = 40;
            UIManager.Self.GetWindow.SetActive(true);
            PlayerPrefs.SetInt("4-5", 2);
        }
        if (PlayerPrefs.GetInt("4-10") == 1)//->第二次通关银河星弹出
        {
            GetWindow.select = 41;
            UIManager.Self.GetWindow.SetActive(true);
            PlayerPrefs.SetInt("4-10", 2);
        }
        //超值礼包
        if (!isSpecialGiftBox && AldeniaManager.characterbananer && PlayerPrefs.GetInt("PlayTimes") >= 130 && Loading.AutoOpenWindow&&UnityEngine.Random.Range(0,2)==1)
        {
            if (PlayerPrefs.GetString("BigGift") != "true")
            {
                if (!UIManager.Self.Teach.activeSelf && supVipCount < 4)
                {
                    UIManager.Self.SuperGift.SetActive(true);
                    supVipCount++;
                }
            }
            else
            {
                if (PlayerPrefs.GetString("WeaponsGift") != "true" && !UIManager.Self.Teach.activeSelf && supVipCount < 4)
                {
                    UIManager.Self.WeaponGift.SetActive(true);
                    supVipCount++;
                }
            }
        }
        // These two popups are tied to the first two `PassPoint` values and count against the same
        // cap of four.
        if (AldeniaManager.characterbananer && Loading.AutoOpenWindow && PlayerPrefs.GetInt("PassPoint") == 1 && PlayerPrefs.GetString("BigGift") != "true" && supVipCount < 4)
        {
            supVipCount++;
            UIManager.Self.SuperGift.SetActive(true);
        }
        if (AldeniaManager.characterbananer && Loading.AutoOpenWindow && PlayerPrefs.GetInt("PassPoint") == 2 && PlayerPrefs.GetString("isVip") != "true" && supVipCount < 4)
        {
            supVipCount++;
            UIManager.Self.VIPFace.SetActive(true);
        }
        //跳关的购买奥特曼提示
        switch (PlayerPrefs.GetInt("SetFree", 0))
        {
            case 1:
                {
                    if (!Loading.ReadisBuy("银河") && PlayerPrefs.GetInt("IsTailuoOpend") == 0)
                    {
                        YinheBuy.SetActive(true);
                        PlayerPrefs.SetInt("IsTailuoOpend", 1);
                    }
                    break;
                }
            case 2:
                {
                    if (!Loading.ReadisBuy("艾克斯")&&PlayerPrefs.GetInt("IsSailuoOpend")==0)
                    {
                        Xbuy.SetActive(true);
                        PlayerPrefs.SetInt("IsSailuoOpend", 1);
                    }
                    break;
                }
            case 3:
                {
                    if (!Loading.ReadisBuy("能量宽刃")&&PlayerPrefs.GetInt("IsWOpen")==0)
                    {
                        Weapon1Buy.SetActive(true);
                        // Showing this box also records 能量宽刃 as bought.
                        Loading.SaveIsBuy("能量宽刃",true);
                        PlayerPrefs.SetInt("IsWOpen", 1);
                    }
                    break;
                }
            case 4:
                {
                    if (!Loading.ReadisBuy("荣耀宽刃")&&PlayerPrefs.GetInt("IsOpend")==0)
                    {
                        Weapon2Buy.SetActive(true);
                        PlayerPrefs.SetInt("IsOpend", 1);
                    }
                    break;
                }
        }
        //玩法的奥特曼尝鲜提示
        if (Loading.AutoOpenWindow)
        {
            // The trial value matches the `atm` index: 1 maps to `atm[1]` with `TailuoBuy`, and 4
            // maps to `atm[4]` with `Xbuy`.
            switch (MainUI.shiwan)
            {
                case 1:
                    TailuoBuy.SetActive(true); FigureInterface.atm = Loading.atm[1]; break;
                case 2:
                    FigureInterface.atm = Loading.atm[2];
                    SailuoBuy.SetActive(true); break;
                case 3:
                    FigureInterface.atm = Loading.atm[3];
                    YinheBuy.SetActive(true); break;
                case 4:
                    FigureInterface.atm = Loading.atm[4];
                    Xbuy.SetActive(true); break;
            }
        }
        // `shiwan` is cleared even when `AutoOpenWindow` is false, so a trial request that was not
        // shown is dropped.
        MainUI.shiwan = 0;
        // If no sub-panel is open, the character panel is shown by default.
        if (!WeaponFace.activeSelf && !TalentFace.activeSelf && !HollowsFace.activeSelf)
        {
            FigureFace.SetActive(true);
        }
    }
    private void Start()
    {
    }
    //购买泰罗后主界面显示礼包的超大战力，如果本界面泰罗礼包还未加载气泡就没显示。
    public void BuyTailuo()
    {
        if (!Loading.isGenerl)
        {
            if (TopInterface.self.UseDiamond(500, 157, -9999, 5, "1_60_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999"))
            {
                RolesManager.Instances.BuyRole("泰罗");
                GetWindow.select = 16;
                UIManager.Self.GetWindow.SetActive(true);
                // If the purchase came from a skip-stage prompt, clearing `SetFree` stops
                // `OnEnable` from offering it again.
                if (TailuoBuy.activeSelf)
                {
                    TailuoBuy.SetActive(false);//这里防止跳关极端情况、可能在购买的时候获得这个泰罗
                    PlayerPrefs.SetInt("SetFree", 0);
                }
                if (FigureInterface.self != null)
                {
                    FigureInterface.self.ButtLevelup.SetActive(true);
                    FigureInterface.self.ButtBuy.SetActive(false); FigureInterface.self.BtnStartGame.SetActive(true);
                    for (int i = 0; i < FigureInterface.self.Rmb.Length; i++)
                    {
                        FigureInterface.self.Rmb[i].SetActive(false);
                    }
                    // `atm.id` is one-based, so id 1 selects `Rmb[0]`. Only the entry for the
                    // current character is left visible.
                    FigureInterface.self.Rmb[FigureInterface.atm.id - 1].SetActive(true);//显示升级按钮
                }
                if (WeaponInterface.self != null)
                {
                    WeaponInterface.self.UpdateBtn();
                }
                TailuoBuy.SetActive(false);
                self.UpdateAtmlibaoBtn();
                PlayerPrefs.SetInt("shiwan泰罗",1);
                FigureInterface.self.ShiWan.SetActive(false);
            }
        }
        else
        {
            PopWindow.PayPoint = 8;
            UIManager.Self.PopWindow.SetActive(true);
            TailuoBuy.SetActive(false);
        }
    }
    public void BuySailuo()
    {
        if (!Loading.isGenerl)
        {
            if (TopInterface.self.UseDiamond(700, 157, -9999, 5, "1_59_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999"))
            {
                RolesManager.Instances.BuyRole("赛罗");
                GetWindow.select = 17;
                UIManager.Self.GetWindow.SetActive(true);

                if (SailuoBuy.activeSelf)
                {
                    SailuoBuy.SetActive(false);//这里防止跳关极端情况、可能在购买的时候获得这个赛罗
                    PlayerPrefs.SetInt("SetFree", 0);
                }
                if (FigureInterface.self != null)
                {
                    FigureInterface.self.ButtLevelup.SetActive(true);
                    FigureInterface.self.ButtBuy.SetActive(false); FigureInterface.self.BtnStartGame.SetActive(true);
                    for (int i = 0; i < FigureInterface.self.Rmb.Length; i++)
                    {
                        FigureInterface.self.Rmb[i].SetActive(false);
                    }
                    FigureInterface.self.Rmb[FigureInterface.atm.id - 1].SetActive(true);//显示升级按钮
                }
                if (WeaponInterface.self != null)
                {
                    WeaponInterface.self.UpdateBtn();
                }
                SailuoBuy.SetActive(false);
                self.UpdateAtmlibaoBtn();
                PlayerPrefs.SetInt("shiwan赛罗", 1);
                FigureInterface.self.ShiWan.SetActive(false);
            }
        }
        else
        {
            PopWindow.PayPoint = 7;
            UIManager.Self.PopWindow.SetActive(true);
            SailuoBuy.SetActive(false);
        }
    }
    public void BuyYinhe()
    {
        if (!Loading.isGenerl)
        {
            if (TopInterface.self.UseDiamond(800, 157, -9999, 5, "1_157_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999"))
            {//材料157：购买指定角色
                RolesManager.Instances.BuyRole("银河");
                GetWindow.select = 42;
                UIManager.Self.GetWindow.SetActive(true);

                if (YinheBuy.activeSelf)
                {
                    YinheBuy.SetActive(false);//这里防止跳关极端情况、可能在购买的时候获得这个银河
                    PlayerPrefs.SetInt("SetFree", 0);
                }
                if (FigureInterface.self != null)
                {
                    FigureInterface.self.ButtLevelup.SetActive(true);
                    FigureInterface.self.ButtBuy.SetActive(false); FigureInterface.self.BtnStartGame.SetActive(true);
                    for (int i = 0; i < FigureInterface.self.Rmb.Length; i++)
                    {
                        FigureInterface.self.Rmb[i].SetActive(false);
                    }
                    FigureInterface.self.Rmb[FigureInterface.atm.id - 1].SetActive(true);//显示升级按钮
                }
                if (WeaponInterface.self != null)
                {
                    WeaponInterface.self.UpdateBtn();
                }
                YinheBuy.SetActive(false);
                self.UpdateAtmlibaoBtn();
                PlayerPrefs.SetInt("shiwan银河",1);
                FigureInterface.self.ShiWan.SetActive(false);
            }
        }
        else
        {
            PopWindow.PayPoint = 37;
            UIManager.Self.PopWindow.SetActive(true);
            YinheBuy.SetActive(false);
        }
    }
    public void BuyX()
    {
        if (!Loading.isGenerl)
        {
            if (TopInterface.self.UseDiamond(1000, 158, -9999, 5, "1_158_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999"))
            {
                RolesManager.Instances.BuyRole("艾克斯");
                GetWindow.select = 43;
                UIManager.Self.GetWindow.SetActive(true);

                if (self.Xbuy.activeSelf)
                {
                    self.Xbuy.SetActive(false);//这里防止跳关极端情况、可能在购买的时候获得这个艾克斯
                    PlayerPrefs.SetInt("SetFree", 0);
                }
                if (FigureInterface.self != null)
                {
                    FigureInterface.self.ButtLevelup.SetActive(true);
                    FigureInterface.self.ButtBuy.SetActive(false); FigureInterface.self.BtnStartGame.SetActive(true);
                    for (int i = 0; i < FigureInterface.self.Rmb.Length; i++)
                    {
                        FigureInterface.self.Rmb[i].SetActive(false);
                    }
                    FigureInterface.self.Rmb[FigureInterface.atm.id - 1].SetActive(true);//显示升级按钮
                }
                if (WeaponInterface.self != null)
                {
                    WeaponInterface.self.UpdateBtn();
                }
                Xbuy.SetActive(false);
                self.UpdateAtmlibaoBtn();
                PlayerPrefs.SetInt("shiwan艾克斯",1);
                FigureInterface.self.ShiWan.SetActive(false);
            }
        }
        else
        {
            PopWindow.PayPoint = 38;
            UIManager.Self.PopWindow.SetActive(true);
            Xbuy.SetActive(false);
        }
    }
    public void BuyWeapon2()
    {
        if (!Loading.isGenerl)
        {
            Debug.Log("荣耀宽刃");
            if (TopInterface.self.UseDiamond(500, 15, -9999, 5, "1_15_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999"))
            {//材料15:购买指定武器
                Loading.SaveIsBuy("荣耀宽刃", true);
                GetWindow.select = 54;
                UIManager.Self.GetWindow.SetActive(true);
                Weapon2Buy.SetActive(false);
                self.UpdateAtmlibaoBtn();
            }
        }
        else
        {
            PopWindow.Instance.SetPayPoint(30, string.Empty);
            Weapon2Buy.SetActive(false);
        }
    }
    public void Exit()
    {
        if (PlayerPrefs.GetInt("PlayTimes") == 6 && PlayerPrefs.GetInt("pass16") == 0 && !Xbuy.activeSelf)
        {
            Teach.num = 16;
            UIManager.Self.Teach.SetActive(true);
            PlayerPrefs.SetInt("pass16", 1);
        }
        if (PlayerPrefs.GetInt("PlayTimes") == 7 && PlayerPrefs.GetInt("pass17") == 0)
        {
            FigureInterface.atm = Loading.atm[0];
            Teach.num = 19;
            UIManager.Self.Teach.SetActive(true);
            PlayerPrefs.SetInt("pass17", 1);
        }

        PlayerPrefs.SetInt("SetFree", 0);
        TailuoBuy.SetActive(false);
        SailuoBuy.SetActive(false);
        YinheBuy.SetActive(false);
        Xbuy.SetActive(false);
        Weapon1Buy.SetActive(false);
        Weapon2Buy.SetActive(false);
        NotOpenTailuo.SetActive(false);
        NotOpenSailuo.SetActive(false);
        NotOpenHollow.SetActive(false);
        NotOpenWeapon.SetActive(false);
        NotOpenEndless.SetActive(false);
    }
    public void SelectNotOpen(int i)
    {
        switch (i)
        {
            case 3: NotOpenTailuo.SetActive(true); break;
            case 4: NotOpenWeapon.SetActive(true); break;
            case 6: NotOpenSailuo.SetActive(true); break;
            case 7: NotOpenEndless.SetActive(true); break;
            case 9: NotOpenHollow.SetActive(true); break;
        }
    }

    #region 超大战力显示
    public void InitBigPower()
    {
        CurrPower = (int)FigureInterface.AtmPower;
        int i = 0;
        for (; i < BigPowerChild.Length; i++)
        {
            BigPowerChild[i].DOLocalMoveY(ChildLength * (int)(CurrPower % Mathf.Pow(10, BigPowerChild.Length - i) / Mathf.Pow(10, BigPowerChild.Length - 1 - i)), 0.1F);
        }
        // The leading strip's parent is shown only for powers of at least 100000.
        if (CurrPower >= 100000)
        {
            BigPowerChild[0].parent.gameObject.SetActive(true);
        }
        else
        {
            BigPowerChild[0].parent.gameObject.SetActive(false);
        }
    }
    public void SetBigPower()
    {
        FigureInterface.self.Calcuiate(null);
        int dif = (int)FigureInterface.AtmPower - CurrPower;
        if (dif > 0)
        {
            AddPower.text = dif.ToString();
            AddPower.gameObject.SetActive(true);
            DecPower.gameObject.SetActive(false);
        }
        else if (dif < 0)
        {
            DecPower.text = Mathf.Abs(dif).ToString();
            AddPower.gameObject.SetActive(false);
            DecPower.gameObject.SetActive(true);
        }
        else
        {
            AddPower.gameObject.SetActive(false);
            DecPower.gameObject.SetActive(false);
        }
        CurrPower = (int)FigureInterface.AtmPower;
        BigAtmPower.SetActive(true);
        // `Invoke` looks up `Delay` by its string name, so renaming `Delay` stops the rolling
        // animation.
        Invoke("Delay", 0.5F);
    }
    void Delay()
    {
        int CurrPower = (int)FigureInterface.AtmPower;
        // When the leading digit is 0, the leading strip's parent is hidden and only strips 1
        // onward are animated.
        if ((int)(CurrPower % Mathf.Pow(10, BigPowerChild.Length) / Mathf.Pow(10, BigPowerChild.Length - 1)) == 0)
        {
            BigPowerChild[0].parent.gameObject.SetActive(false);
            for (int i = 1; i < BigPowerChild.Length; i++)
            {
                // The loop index is copied into `j` so that each completion callback keeps its own
                // strip index. A callback that captured `i` directly would read the value `i`
                // holds after the loop has finished.
                int j = i;
                // Each strip rolls to the 9 position for `j` loops of 0.15 s, so lower digits spin
                // longer. Its callback then snaps the strip to zero and tweens it to its digit
                // with the same formula as `InitBigPower`.
                BigPowerChild[j].DOLocalMoveY(ChildLength * 9, 0.15F).SetLoops(j).OnComplete(delegate ()
                {
                    BigPowerChild[j].localPosition = Vector3.zero;
                    BigPowerChild[j].DOLocalMoveY(ChildLength * (int)(CurrPower % Mathf.Pow(10, BigPowerChild.Length - j) / Mathf.Pow(10, BigPowerChild.Length - 1 - j)), 0.25F);
                });
            }
        }
        else
        {
            BigPowerChild[0].parent.gameObject.SetActive(true);
            for (int i = 0; i < BigPowerChild.Length; i++)
            {
                int j = i;
                BigPowerChild[j].DOLocalMoveY(ChildLength * 9, 0.15F).SetLoops(j).OnComplete(delegate ()
                {
                    BigPowerChild[j].localPosition = Vector3.zero;
                    BigPowerChild[j].DOLocalMoveY(ChildLength * (int)(CurrPower % Mathf.Pow(10, BigPowerChild.Length - j) / Mathf.Pow(10, BigPowerChild.Length - 1 - j)), 0.25F);
                });
            }
        }
    }
    #endregion
    /// <summary>
    /// 检测和控制超值礼包按钮是否显示
    /// </summary>
    public void UpdateAtmlibaoBtn()
    {
        if (Loading.ReadisBuy("泰罗") && Loading.ReadisBuy("赛罗") && Loading.ReadisBuy("银河") && Loading.ReadisBuy("艾克斯"))
        {
            BtnAtmlibao.SetActive(false);
            PlayerPrefs.SetString("BigGift", "true");
        }
        if (Loading.ReadisBuy("荣耀宽刃") && Loading.ReadisBuy("荣耀手环") && Loading.ReadisBuy("荣耀双刃") && Loading.ReadisBuy("荣耀长枪") && Loading.ReadisBuy("荣耀双爪"))
        {
            BtnWeaponlibao.SetActive(false);
            PlayerPrefs.SetString("WeaponsGift", "true");
        }
    }
    public GameObject BtnAtmlibao;
    public GameObject BtnWeaponlibao;
}
[System.Serializable]
public class CheckPoint
{
    public string name;
    public int Power;
    public bool isBPause;
    public Image[] Stars;
    public string Tips;
    public Image image;
}
