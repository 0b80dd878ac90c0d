/*
 * Runs the top bar of the main UI. It shows the gold and diamond balances read from PlayerPrefs
 * and spends them, logging each spend and opening a pay popup whose pay point depends on the
 * shortfall. It switches among the side faces in AllFace and handles the return button with its
 * tutorial triggers. It opens the shop, VIP and gift panels with page logs. Every frame it updates
 * a flash-sale countdown and a lucky-time countdown. Many entry points return early when
 * Loading.self.SetShiled() is true.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Nirvana;






public class TopInterface : MonoBehaviour
{

    public Text ShowGold;
    public Text ShowDiamond;

    public Transform[] AllFace;
    /// <summary>
    /// Returns the first active face in AllFace, or null when none is active.
    /// </summary>
    private Transform GetCurFace()
    {

        for (int i = 0; i < AllFace.Length; i++)
        {

            if (AllFace[i].gameObject.activeSelf) { return AllFace[i]; }

        }

        return null;
    }
    /// <summary>
    /// Returns the instance set in OnEnable, or finds one in the scene.
    /// </summary>
    public static TopInterface Instance
    {

        get
        {

            if (self == null)
            {

                self = FindObjectOfType(typeof(TopInterface)) as TopInterface;

            }

            return self;

        }
    }

    public static TopInterface self;
    public GameObject vip0, vip1;
    public GameObject supergift0, supergift1;
    public static int KeepOneFace = 0;
    public Text timeshow;
    public Text LuckyTimeShow;
    public GameObject LRedP;
    private TimeSpan time;
    private TimeSpan time0;
    /// <summary>
    /// Seconds left on the lucky timer, recomputed each frame in Update.
    /// </summary>
    public float CurrSec;
    public int Num;

    /// <summary>
    /// The purchase flags are compared with the string "true". Any other stored value shows the VIP
    /// and big-gift entries.
    /// </summary>
    void OnEnable()
    {

        self = this;
        UpdateGold();
        UpdateDiamond();

        if (PlayerPrefs.GetString("isShouchong") == "true")
        {
            FB.SetActive(false);
        }

        if (PlayerPrefs.GetString("isVip") != "true")
        {
            vip0.SetActive(true);
            vip1.SetActive(true);
        }
        else
        {
            vip0.SetActive(false);
            vip1.SetActive(false);
        }

        if (PlayerPrefs.GetString("BigGift") != "true")
        {
            supergift0.SetActive(true);
            supergift1.SetActive(true);
        }
        else
        {
            supergift0.SetActive(false);
            supergift1.SetActive(false);
        }

    }

    /// <summary>
    /// Opens the mall regardless of num.
    /// </summary>
    public void BuyGold(int num)
    {
        MainUI.self.MallFace.SetActive(true);
    }

    /// <summary>
    /// Reloads the balance from PlayerPrefs key "Gold", defaulting to 0. The label is written only
    /// once self has been set.
    /// </summary>
    public void UpdateGold()
    {
        GoodsManager.Gold = PlayerPrefs.GetInt("Gold", 0);
        if (self != null)
        {
            ShowGold.text = GoodsManager.Gold.ToString();
        }
    }

    /// <summary>
    /// With enough gold, the amount is deducted, a ConsumeLog of type 2 is built and the display
    /// refreshed. Otherwise the pay point is chosen from the shortfall: 1 for up to 30000, 2 above
    /// that. For example, a cost of 35000 against a balance of 10000 is short by 25000, giving pay
    /// point 1.
    /// </summary>
    public bool UseGold(int num, int id = 0, int level = 0, int pos = 0,string playdata = "")
    {
        if (GoodsManager.Gold >= num)
        {
            GoodsManager.Instances.UseGoods(GoodsName.Gold, num);
            ConsumeLog consumelog = new ConsumeLog(id, num, 2, level, pos,playdata);
            UpdateGold();
            return true;
        }
        else
        {
            if (num - GoodsManager.Gold <= 30000)
            {

                PopWindow.PayPoint = 1;
                PopWindow.GoldUIPos = pos;
                UIManager.Self.PopWindow.SetActive(true);
            }
            else
            {
                PopWindow.PayPoint = 2;
                PopWindow.GoldUIPos = pos;
                UIManager.Self.PopWindow.SetActive(true);
            }
            return false;
        }
    }

    public void BuyDiamond(int num)
    {
        MainUI.self.MallFace.SetActive(true);
    }

    public void UpdateDiamond()
    {
        GoodsManager.Diamond = PlayerPrefs.GetInt("Diamond", 0);
        if (self != null)
        {
            ShowDiamond.text = GoodsManager.Diamond.ToString();
        }
    }

    /// <summary>
    /// Same flow as UseGold, with ConsumeLog type 1. The pay point on a shortfall depends on
    /// Loading.isGenerl. For example, a shortfall of 200 gives 104 when it is false and 28 when it
    /// is true.
    /// </summary>
    public bool UseDiamond(int num, int id = 0, int level = 0, int pos = 0, string playdata = "")
    {
        if (GoodsManager.Diamond >= num)
        {
            GoodsManager.Instances.UseGoods(GoodsName.Diamond, num);
            ConsumeLog consumelog = new ConsumeLog(id, num, 1, level, pos,playdata);
            UpdateDiamond();
            return true;
        }
        else
        {
			if (Loading.isGenerl == false)
			{
				// Turning the popup off first means the SetActive(true) below enables it afresh
				// even if it was already open.
				UIManager.Self.PopWindow.SetActive(false);
				if (num - GoodsManager.Diamond <= 800)
				{

					PopWindow.PayPoint = 103;
					PopWindow.DiamongUIPos = pos;
					UIManager.Self.PopWindow.SetActive(true);
				}
				else if (num - GoodsManager.Diamond <= 1600)
				{
					PopWindow.PayPoint = 104;
					PopWindow.DiamongUIPos = pos;
					UIManager.Self.PopWindow.SetActive(true);
				}
				else
				{
					PopWindow.PayPoint = 105;
					PopWindow.DiamongUIPos = pos;
					UIManager.Self.PopWindow.SetActive(true);
				}
				return false;
			}
			else
			{
				// Shortfall bands are up to 50, up to 165, up to 375 and above, mapped to pay
				// points 26–29 through SetPayPoint.
				if (num - GoodsManager.Diamond <= 50)
				{
                    PopWindow.DiamongUIPos = pos;
                    PopWindow.Instance.SetPayPoint(26, string.Empty);
                }
				else if (num - GoodsManager.Diamond <= 165)
				{
                    PopWindow.DiamongUIPos = pos;
                    PopWindow.Instance.SetPayPoint(27, string.Empty);
                }
				else if (num - GoodsManager.Diamond <= 375)
				{
                    PopWindow.DiamongUIPos = pos;
                    PopWindow.Instance.SetPayPoint(28, string.Empty);
                }
				else
				{
                    PopWindow.DiamongUIPos = pos;
                    PopWindow.Instance.SetPayPoint(29, string.Empty);
                }
				return false;
			}

        }
    }

    /// <summary>
    /// Shows a tip instead of the gift panel if the big gift was already bought. Otherwise it
    /// records oripage on BigGift before opening.
    /// </summary>
    public void Shop(string oripage)
    {
		if (Loading.self.SetShiled())
		{
			return;
		}
        if (PlayerPrefs.GetString("BigGift") == "true")
        {
            PopWindow.Tips = "您已经购买过奥特曼全明星了";
            UIManager.Self.PopWindow.SetActive(true);
            return;
        }
        BigGift.oripage = oripage;
        PageLog pagelog = new PageLog();
        pagelog.type = 2;
        pagelog.OriPage = oripage;
        pagelog.GoalPage = "奥特曼全明星";
        Logment.self.setPageGoto(pagelog);
        UIManager.Self.SuperGift.SetActive(true);
    }

    /// <summary>
    /// Same pattern as Shop, for the VIP panel.
    /// </summary>
    public void VIP(string oripage)
    {
		if (Loading.self.SetShiled())
		{
			return;
		}
        if (PlayerPrefs.GetString("isVip") == "true")
        {
            PopWindow.Tips = "您已经是超级VIP了";
            UIManager.Self.PopWindow.SetActive(true);
            return;
        }
        VIPInterface.oripage = oripage;
        PageLog pagelog = new PageLog();
        pagelog.type = 2;
        pagelog.OriPage = oripage;
        pagelog.GoalPage = "至尊VIP";
        Logment.self.setPageGoto(pagelog);
        UIManager.Self.VIPFace.SetActive(true);
    }
    /// <summary>
    /// num indexes AllFace. The current face is hidden and the target shown only when they differ.
    /// The log's goal page is set for 1–4 only, and the remark is the user id.
    /// </summary>
    public void ButtLeft(int num)
    {
		if (Loading.self.SetShiled())
		{
			return;
		}
        if (GetCurFace() != AllFace[num])
        {
            if (GetCurFace() != null)
            {
                GetCurFace().gameObject.SetActive(false);
            }
            AllFace[num].gameObject.SetActive(true);
        }
        PageLog pagelog = new PageLog();
        pagelog.type = 1;
        pagelog.OriPage = "人物界面";
        switch (num)
        {
            case 1:
                pagelog.GoalPage = "武器界面";
                break;
            case 2:
                pagelog.GoalPage = "祝福装备界面";
                break;
 case 3:
                pagelog.GoalPage = "圣器界面";
                break;
              case 4:
                pagelog.GoalPage = "PVP界面";
                break;
        }
        pagelog.remark = AldeniaManager.self.GetUserId();
        Logment.self.setPageGoto(pagelog);
    }

    /// <summary>
    /// There are three cases. An open bless panel returns to the gem panel. Any face other than
    /// FigureFace returns to FigureFace. On FigureFace itself, the main UI is swapped for the cover
    /// UI.
    /// </summary>
    public void ButtReturn()
    {
        
        if (MainUI.self.BlessPanel.activeSelf)
        {
            MainUI.self.AddGemPanel.SetActive(true);
            MainUI.self.BlessPanel.SetActive(false);
        }
        else if (GetCurFace() != MainUI.self.FigureFace.transform)
        {
            // The Pass13 flag makes step 13 fire only once on the fifth play.
            if (PlayerPrefs.GetInt("PlayTimes") == 5 && PlayerPrefs.GetInt("Pass13") == 0)
            {
                Teach.num = 13;
                UIManager.Self.Teach.SetActive(true);
                PlayerPrefs.SetInt("Pass13", 1);
            }
            // Rewriting PlayTimes to 109 keeps step 26 from firing again.
            if (PlayerPrefs.GetInt("PlayTimes") == 9)
            {
                Teach.num = 26;
                UIManager.Self.Teach.SetActive(true);
                PlayerPrefs.SetInt("PlayTimes", 109);
            }
            GetCurFace().gameObject.SetActive(false);
            MainUI.self.FigureFace.SetActive(true);
        }
        else
        {
            UIManager.Self.mainUI.SetActive(false);
            UIManager.Self.CoverUi.SetActive(true);
        }

    }

    public void Setting()
    {
        SettingInterface.isGaming = false;
        UIManager.Self.SettingFace.SetActive(true);
    }

    /// <summary>
    /// An active countdown means the flash sale is open, so the sale panel opens. Otherwise a "wait
    /// for the next round" tip is shown with pay point -1.
    /// </summary>
    public void Pur()
    {
		if (Loading.self.SetShiled())
		{
			return;
		}

        if (timeshow.gameObject.activeSelf)
        {
            MainUI.self.FlashSale.SetActive(true);
            PageLog pagelog = new PageLog();
            pagelog.type = 2;
            pagelog.OriPage = "人物界面";
            pagelog.GoalPage = "限时抢购";
            Logment.self.setPageGoto(pagelog);
        }
        else
        {
            PopWindow.Tips = "本轮已抢购，请期待下轮抢购！";
            PopWindow.PayPoint = -1;
            UIManager.Self.PopWindow.SetActive(true);
        }
    }

    /// <summary>
    /// The sale countdown is hidden while the current hour equals the stored "SaleTime0". Otherwise
    /// it shows time left in the hour. For example, 14:20:05.300 shows 39'54"6.
    /// </summary>
    void Update()
    { 
        DateTime now = System.DateTime.Now;
        if (now.Hour - PlayerPrefs.GetInt("SaleTime0", -1) != 0)
        {
            timeshow.gameObject.SetActive(true);
            timeshow.text = 59 - System.DateTime.Now.Minute + "'" + (59 - System.DateTime.Now.Second) + "\"" + ((999 - System.DateTime.Now.Millisecond) / 100);
        }
        else
        {
            timeshow.gameObject.SetActive(false);
        }
        // "timeShow" holds the lucky timer's duration, taken as zero when it cannot be parsed.
        if (TimeSpan.TryParse(PlayerPrefs.GetString("timeShow"), out time0))
        {
            time = time0;
        }
        else
        {
            time = new TimeSpan(0, 0, 0);
        }
        // "yyMMddHH" holds the timer's start. The remainder is start + duration - now, counted
        // from its minutes and seconds plus 0.5. For example, 2 min 30 s gives 150.5.
        if (PlayerPrefs.GetString("yyMMddHH") == string.Empty)
        {
            CurrSec = 0;
        }
        else if (System.DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("yyMMddHH")) >= time)
        {
            CurrSec = 0;
        }
        else
        {
            CurrSec = (DateTime.Parse(PlayerPrefs.GetString("yyMMddHH")) + time - System.DateTime.Now).Minutes * 60 + (DateTime.Parse(PlayerPrefs.GetString("yyMMddHH")) + time - System.DateTime.Now).Seconds + 0.5f;
        }
        // An expired timer hides the countdown and shows the LRedP marker.
        if (CurrSec <= 0)
        {
            LuckyTimeShow.gameObject.SetActive(false);
            LRedP.SetActive(true);
        }
        else
        {
            // The whole seconds are split into minutes and seconds, so 150.5 shows 2'30" followed
            // by a tenths digit.
            LuckyTimeShow.text = (int)CurrSec/60 + "'" + (int)CurrSec%60 + "\"" + ((999 - System.DateTime.Now.Millisecond) / 100);
            LuckyTimeShow.gameObject.SetActive(true);
            LRedP.SetActive(false);
        }
    }

    /// <summary>
    /// First-buy entry, hidden in OnEnable once "isShouchong" is "true".
    /// </summary>
    public GameObject FB;
    public void FirstBuy()
    {
		if (Loading.self.SetShiled())
		{
			return;
		}
        PageLog pagelog = new PageLog();
        pagelog.type = 1;
        pagelog.OriPage = "人物界面";
        pagelog.GoalPage = "首冲界面";
        Logment.self.setPageGoto(pagelog);
        UIManager.Self.FBPanel.SetActive(true);
    }

    public void BuyWeaponGift()
    {
		if (Loading.self.SetShiled())
		{
			return;
		}
        PageLog pagelog = new PageLog();
        pagelog.type = 1;
        pagelog.OriPage = "人物界面";
        pagelog.GoalPage = "武器礼包界面";
        Logment.self.setPageGoto(pagelog);
        UIManager.Self.WeaponGift.SetActive(true);
    }
}
