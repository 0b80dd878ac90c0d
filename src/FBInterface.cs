/*
 * Runs the first-purchase gift panel. Awake swaps price sprites, and OnEnable plays a sound and
 * sets which buttons show. Buy grants the gift after a successful UseDiamond call and then
 * refreshes whichever other panels exist. When the panel opens automatically and
 * AldeniaManager.soundbananer is set, the exit button stays hidden until Update finds the audio
 * clip nearly finished.
 */
using UnityEngine;

public class FBInterface : MonoBehaviour
{
    public Transform ButtBuy;
    public GameObject BtnExit;
    public GameObject[] BuyChild;
    public UnityEngine.UI.Image cost;
    public UnityEngine.UI.Image cost0;
    public UnityEngine.UI.Image cost1;

    public Sprite costSprite;
    public Sprite costSprite1;
    /// <summary>
    /// Only when Loading.UUC is set are the three price images swapped. cost1 gets a different
    /// sprite from the other two.
    /// </summary>
    private void Awake()
    {
        if (Loading.UUC)
        {
            cost.sprite = costSprite;
            cost0.sprite = costSprite;
            cost1.sprite = costSprite1;
            Debug.Log("价格2");
        }
    }
    void OnEnable()
    {
        AudioManager.self.Plays(8);
        // Once "isShouchong" is stored as "true", the buy button stays hidden every time the panel
        // opens.
        if (PlayerPrefs.GetString("isShouchong") == "true")
        {
            ButtBuy.gameObject.SetActive(false);
        }
        else
        {
            ButtBuy.gameObject.SetActive(true);
        }

        // The BuyChild items show only when the panel opened automatically and UUC is off. In
        // every other case both are hidden.
        if (Loading.AutoOpenWindow)
        {
            if (AldeniaManager.soundbananer)
            {
                BtnExit.SetActive(false);
            }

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
    }

    public void Buy()
    {
        PageLog pl = new PageLog();
        pl.type = 2;
        pl.OriPage = "首充界面";
        pl.GoalPage = "购买首充礼包按键";
        pl.remark = string.Empty;
        Logment.self.setPageGoto(pl);

        // GetWindow.isPlay is set before the branch, so it is 3 whether or not a purchase follows.
        GetWindow.isPlay = 3;
        if (!Loading.isGenerl)
        {
            Debug.Log("首冲");
            // The goods, the saved flags and the panel refreshes below all depend on UseDiamond
            // returning true. On false, nothing changes.
            if (TopInterface.self.UseDiamond(5, 70, -9999, 9, "1_70_0_0_" + FigureInterface.AtmLevel + "_-9999"))
            {
                GoodsManager.Instances.AddGoods(GoodsName.SmallBook, 5);//添加小经验书
                GoodsManager.Instances.AddGoods(GoodsName.WeaponStone, 5);//添加武器强化石
                GoodsManager.Instances.AddGoods(GoodsName.Gold, 10000);//添加金币
                                                                       
                Loading.SaveIsBuy("能量双刃", true);//保存购买
                PlayerPrefs.SetString("isShouchong", "true");//保存购买
                AudioManager.self.Plays(4);
                // Each static instance is null-checked, because that panel may not exist at this
                // point.
                if (TopInterface.self != null)
                {
                    TopInterface.self.UpdateGold();//更新金币
                    TopInterface.self.FB.SetActive(false); //首充隐藏接口
                }

                if (WeaponLvUpFace.self != null)
                {
                    WeaponLvUpFace.self.UpdateWStone();
                }

                if (LvUpInterface.self != null)
                {
                    LvUpInterface.self.UpdateBook();
                }

                if (SettingInterface.self != null)
                {
                    SettingInterface.self.shouchong.SetActive(false);
                }

                if (FigureInterface.self != null)
                {
                    FigureInterface.self.ShowWRedP();
                    // The level-up red dot is shown when either kind of experience book is in
                    // stock, and hidden otherwise.
                    if (GoodsManager.SmallBook > 0 || GoodsManager.BigBook > 0)
                    {
                        FigureInterface.self.LVRedP.SetActive(true);
                    }
                    else
                    {
                        FigureInterface.self.LVRedP.SetActive(false);
                    }
                }

                if (WeaponInterface.self != null)
                {
                    WeaponInterface.self.UpdateBtn();
                }

                UIManager.Self.FBPanel.SetActive(false);
                // Closes this panel and opens GetWindow with select 20.
                GetWindow.select = 20;
                UIManager.Self.GetWindow.SetActive(true);
            }
        }
        else
        {
            // When Loading.isGenerl is set, no goods are granted here. PopWindow opens with pay
            // point 19 instead.
            PopWindow.PayPoint = 19;
            UIManager.Self.PopWindow.SetActive(true);
        }
    }

    public void Exit()
    {
        gameObject.SetActive(false);
    }
    void Update()
    {
        if (Loading.AutoOpenWindow)
        {
            // The exit button shows once playback is within 0.1 seconds of the clip's length.
            if (AldeniaManager.soundbananer && this.audio.time >= this.audio.clip.length - 0.1f)
            {
                BtnExit.SetActive(true);//显示关闭
            }
        }
    }
    /// <summary>
    /// Stops the audio started in OnEnable when the panel closes.
    /// </summary>
    void OnDisable()
    {
        AudioManager.self.Stops();
    }
}
