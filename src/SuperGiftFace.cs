/*
 * Runs a super gift pack panel. Awake picks the price sprite from the distribution flags. OnEnable
 * shows or hides the buy controls and plays a sound. While auto-open windows are on, Update
 * reveals the exit button only near the end of the attached audio. BtnBuy logs the click, charges
 * 1500 diamonds through GoodsManager or TopInterface, grants two roles, three items and 200
 * diamonds, records the purchase in PlayerPrefs, hides other gift entry points and opens the
 * reward window. When Loading.isGenerl is set, it opens the pay popup instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuperGiftFace : MonoBehaviour
{
    /// <summary>
    /// Assigned in OnEnable and never cleared, so it refers to the most recently enabled panel even
    /// after that panel is disabled.
    /// </summary>
    public static SuperGiftFace self;
    public GameObject BtnExit;
    public GameObject[] BuyChild;
    public Image cost;
    public Sprite costSprite;
    public Sprite costSprite20;
    public GameObject heiping;
    private void Awake()
    {
        // The first flag wins if both are set; if neither is set, the sprite assigned in the scene
        // stays.
        if (Loading.Xiaomi)
        {
            cost.sprite = costSprite;
            Debug.Log("价格14");
        }
        else if (Loading.UUC)
        {
            cost.sprite = costSprite20;
            Debug.Log("价格20");
        }
    }
    void OnEnable()
    {
        self = this;
        // BuyChild needs at least two entries, because only indices 0 and 1 are toggled.
        if (Loading.AutoOpenWindow)
        {
            // The button stays hidden here until Update sees the audio near its end.
            if (AldeniaManager.soundbananer)
                BtnExit.SetActive(false);
            if (Loading.UUC)
            {
                BuyChild[0].SetActive(false);
                BuyChild[1].SetActive(false);
            }
            else
            {
                BuyChild[0].SetActive(true);
                BuyChild[1].SetActive(true);
            }
        }
        else
        {
            BuyChild[0].SetActive(false);
            BuyChild[1].SetActive(false);
        }
        AudioManager.self.Plays(5);
    }
    private void Update()
    {
        if (Loading.AutoOpenWindow)
        {
            // The 0.1 second margin lets this fire just before playback ends, so a 3.0 s clip
            // reveals the exit button once time reaches 2.9 s.
            if (AldeniaManager.soundbananer && this.audio.time >= this.audio.clip.length - 0.1f)
                BtnExit.SetActive(true);
        }
    }
    public void Exit()
    {
        gameObject.SetActive(false);
    }
    public void BtnBuy()
    {
        // Set before any branch, so it holds even when the purchase fails or the pay popup opens.
        GetWindow.isPlay = 2;
        PageLog log = new PageLog();
        log.type = 2;
        log.OriPage = "超级礼包界面";
        log.GoalPage = "购买超级礼包按键";
        log.remark = string.Empty;
        Logment.self.setPageGoto(log);
        if (!Loading.isGenerl)
        {
            // With no TopInterface in the scene, diamonds are checked and spent directly, and the
            // return keeps the TopInterface path below from running.
            if (TopInterface.self == null)
            {
                // Cost is 1500 with 200 refunded later, so the net spend is 1300; for example,
                // 1600 diamonds end at 300.
                if (GoodsManager.Diamond < 1500)
                {
                    PopWindow.PayPoint = 104;
                    UIManager.Self.PopWindow.SetActive(true);
                }
                else
                {
                    GoodsManager.Instances.UseGoods(GoodsName.Diamond, 1500);
                    RolesManager.Instances.BuyRole("泰罗");
                    RolesManager.Instances.BuyRole("赛罗");
                    Loading.SaveIsBuy("荣耀宽刃", true);
                    Loading.SaveIsBuy("荣耀手环", true);
                    Loading.SaveIsBuy("荣耀双刃", true);
                    GoodsManager.Instances.AddGoods(GoodsName.Diamond, 200);
                    AudioManager.self.Plays(6);
                    // Stored as the string "true" under the "BigGift" key.
                    PlayerPrefs.SetString("BigGift", "true");
                    if (Cover.self != null)
                    {
                        Cover.self.SuperG.SetActive(false);
                    }
                    // The panel closes before the reward window opens with entry 19 selected.
                    Exit();
                    GetWindow.select = 19;
                    UIManager.Self.GetWindow.SetActive(true);
                }
                return;

            }
            Debug.Log("超级礼包");
            // When UseDiamond returns false, nothing is granted and the panel stays open.
            if (TopInterface.self.UseDiamond(1500, 70, -9999, 11, "1_70_0_0_" + FigureInterface.AtmLevel + "_-9999"))
            {
                RolesManager.Instances.BuyRole("泰罗");
                RolesManager.Instances.BuyRole("赛罗");
                Loading.SaveIsBuy("荣耀宽刃", true);
                Loading.SaveIsBuy("荣耀手环", true);
                Loading.SaveIsBuy("荣耀双刃", true);
                if (FigureInterface.self != null)
                {
                    FigureInterface.self.ButtLevelup.SetActive(true);
                    FigureInterface.self.ButtBuy.SetActive(false);
                    FigureInterface.self.BtnStartGame.SetActive(true);
                    for (int j = 0; j < FigureInterface.self.Rmb.Length; j++)
                    {
                        FigureInterface.self.Rmb[j].SetActive(false);
                    }
                    // atm.id is treated as 1-based, so id 1 shows Rmb[0] after all the others are
                    // hidden.
                    FigureInterface.self.Rmb[FigureInterface.atm.id - 1].SetActive(true);
                }
                if (WeaponInterface.self != null)
                {
                    WeaponInterface.self.UpdateBtn();
                }
                GoodsManager.Instances.AddGoods(GoodsName.Diamond, 200);
                AudioManager.self.Plays(6);
                PlayerPrefs.SetString("BigGift", "true");
                if (TopInterface.self != null)
                {
                    TopInterface.self.UpdateDiamond();
                    TopInterface.self.supergift0.SetActive(false);
                    TopInterface.self.supergift1.SetActive(false);
                }
                if (FailUI.self != null)
                {
                    FailUI.self.supgift.SetActive(false);
                }
                if (Cover.self != null)
                {
                    Cover.self.SuperG.SetActive(false);
                }
                Exit();
                GetWindow.select = 19;
                UIManager.Self.GetWindow.SetActive(true);
            }
        }
        else
        {
            // This pay point is 18, while the pay point for too few diamonds is 104.
            PopWindow.PayPoint = 18;
            UIManager.Self.PopWindow.SetActive(true);
        }
    }
    void OnDisable()
    {
        AudioManager.self.Stops();
        // The DoSth component is turned off here, and OnEnable does not turn it back on.
        GetComponent<DoSth>().enabled = false;
    }
    void Start()
    {
    }
}
