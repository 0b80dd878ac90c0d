/*
 * Runs a gem-drawing screen with five tiered draw buttons, a diamond-paid draw, and one-click
 * draw, sell and merge actions, all working on the shared bag list SnowDataManager.PackageList. A
 * tier click goes through BlessControl, which checks bag space and gold, logs the page hop, locks
 * the bulk buttons for two seconds and calls BlessMethod. BlessMethod spends a free use or gold,
 * adds a random gem from the tier's color bands, then moves the active tier up, down or back to
 * tier 0. Daily free uses, a draw counter and a first-time flag persist in PlayerPrefs. IsMoney,
 * set by ZuanShiZhuFu, changes the odds of the next tier-3 draw and its promotion step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using DG.Tweening;
using LitJson;

public class ZhuFu_UIManager : MonoBehaviour {
    /// <summary>
    /// 祝福按钮
    /// </summary>
    public Button[] BlessButton;

    /// <summary>
    /// 赞助祝福按钮
    /// </summary>
    public Button ZSZF;

    /// <summary>
    /// 一键祝福按钮
    /// </summary>
    public Button YJZF;

    /// <summary>
    /// 一键出售按钮
    /// </summary>
    public Button YJCS;

    /// <summary>
    /// 一键合成按钮
    /// </summary>
    public Button YJHC;

    /// <summary>
    /// 操作说明
    /// </summary>
    public GameObject[] ShowInformations;

    /// <summary>
    /// 免费候选按钮
    /// </summary>
    public GameObject[] ShowFree;

    /// <summary>
    /// 图标按钮
    /// </summary>
    public GameObject vortex;

    /// <summary>
    /// 免费祝福介绍
    /// </summary>
    public Text BlessIntroduce;

    /// <summary>
    /// 金币数量显示
    /// </summary>
    public Text TotalGold;

    /// <summary>
    /// 钻石数量显示
    /// </summary>
    public Text TotalDiamond;

    //祝福率设置
    public int[] SetProbablity;

    //默认祝福率
    public int[] probability;

    //祝福按钮对应价格
    public int[] BlessPrice;

    //指定下次是钻石祝福的概率
    public int MoneyProbablity;

    //钻石祝福要花费的钻石
    public int diamond_cost;

    //当日祝福使用次数
    private int UsedTimes;

    //当前天数
    private int TodayInYear;

    //当日免费次数
    private int TodayFreeTimes;

    /// <summary>
    /// Set by ZuanShiZhuFu and cleared at the end of every BlessMethod, so it covers one draw.
    /// While set, a tier-3 draw uses 75/25 orange/red odds, and the next-tier step uses
    /// MoneyProbablity once the SetProbablity phase is over.
    /// </summary>
    private bool IsMoney;

    private bool ButtonIsPressed;

    /// <summary>
    /// 祝福界面的预制体摆位
    /// </summary>
    public Vector3 PackagePosition;

    /// <summary>
    /// 钻石价格
    /// </summary>
    public GameObject diamondPrice;

    /// <summary>
    /// 免费字样
    /// </summary>
    public GameObject free;

    /// <summary>
    /// 按钮是否能用
    /// </summary>
    private bool ButtonIsUsable = true;


    /// <summary>
    /// The diamond button shows its free label until the first diamond draw. "firsttime" defaults
    /// to 1, so a fresh install shows free, and ZuanShiZhuFu writes 0 on its first use.
    /// </summary>
    private void Awake()
    {
        if (PlayerPrefs.GetInt("firsttime",1) == 1)
        {
            
            diamondPrice.SetActive(false);
            free.SetActive(true);
        }
        else
        {
            
            diamondPrice.SetActive(true);
            free.SetActive(false);
        }
    }
    /// <summary>
    /// 始终更新祝福的次数
    /// </summary>
    private void OnEnable()
    {
        // Each time the panel opens, the shared package scene is shown and moved to this panel's
        // layout slot, so its position does not depend on which panel used it last.
        SnowManager.getInstance().PackageScene.SetActive(true);

        SnowManager.getInstance().PackageScene.transform.localPosition = PackagePosition;
        // This is the same flag every bulk action sets after it changes the bag.
        SnowDataManager.PackageClear = true;
        SnowManager.inAddGemScene = false;
        MainUI.self.Top_downFace.SetActive(false);

        // Checked on every open, so a change to AldeniaManager.showButton takes effect the next
        // time the panel is shown.
        if (AldeniaManager.showButton)
        {
            YJZF.gameObject.SetActive(true);
        }
        else
        {
            YJZF.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 关闭祝福时候消失的物体
    /// </summary>
    private void OnDisable()
    {
        SnowManager.getInstance().PackageScene.SetActive(false);
        SnowManager.getInstance().Equip.SetActive(false);
        SnowManager.getInstance().IsLocked.SetActive(false);
        SnowManager.getInstance().UnLocked.SetActive(false);
        MainUI.self.Top_downFace.SetActive(true);
        // Deactivating the panel stops the waitting coroutine. Without this reset, closing the
        // panel inside the two-second lock would leave the bulk buttons disabled.
        ButtonIsUsable = true;
        YJZF.interactable = true;
        YJHC.interactable = true;
        YJCS.interactable = true;
    }



    // Use this for initialization
    void Start() {

        /***检测祝福按钮开启***/
        //初始的第一个祝福按钮始终是开启的
        BlessButton[0].interactable = true;
        //用祝福次数来判定其他的祝福按钮
        BlessButton[1].interactable = false;
        // Only tier 0 starts active. Tier state is not saved, and Start runs once per component,
        // so the active tier survives closing and reopening the panel but not the component being
        // rebuilt.
        BlessButton[2].interactable = false;
        BlessButton[3].interactable = false;
        BlessButton[4].interactable = false;
        //读取玩家的祝福次数
        UsedTimes = PlayerPrefs.GetInt("UsedTimes");
        //获取当日
        TodayInYear = PlayerPrefs.GetInt("TodayOfYear", 0);

        //比对是否同一天
        if (TodayInYear != DateTime.Today.DayOfYear)
        {
            // A new day grants 5 free uses. This count is not written back until FreeTimes spends
            // one, and that call also saves the day.
            TodayFreeTimes = 5;
        }
        else
        {
            // On the same day the saved count is used, which GetInt returns as 0 if the key is
            // missing.
            TodayFreeTimes = PlayerPrefs.GetInt("TodayFreeTimes");
        }

        // Only tier 0's label is set here, because tier 0 is the only active button at start.
        if (TodayFreeTimes > 0)
        {
            ShowFree[0].SetActive(true);
        }
        else
        {
            ShowInformations[0].SetActive(true);
        }
    }



/// <summary>
/// 祝福按钮点击
/// </summary>
/// <param name="i"></param>
    public void BlessControl(int i)
    {
        // ButtonIsUsable is false during the two-second lock after a draw, so clicks in that
        // window do nothing.
        if (ButtonIsUsable)
        {
            // The bag-space check comes before any spend, so a full bag costs neither a free use
            // nor gold.
            if (SnowDataManager.PackageList.Count >= PackageManager.PackageCapacity)
            {
                TipsWindow.Instances.CreatTips("背包空间不足！");
                return;
            }

            // Gold is checked only when no free use is left, so free draws ignore the tier price.
            if (TodayFreeTimes <= 0)
            {
                if (GoodsManager.Gold < BlessPrice[i])
                {
                    // PayPoint is set before the pop window opens. Nothing else happens, so the
                    // draw is abandoned.
                    PopWindow.PayPoint = 1;
                    UIManager.Self.PopWindow.SetActive(true);
                    return;
                }
            }


            PageLog log = new PageLog();
            log.type = 2;
            log.OriPage = "祝福界面";
            log.GoalPage = "奥特曼祝福按钮" + i;
            log.remark = string.Empty;
            Logment.self.setPageGoto(log);


            // A PlayTimes value of 4 opens tutorial step 44. Writing 5 makes sure this fires only
            // once.
            if (PlayerPrefs.GetInt("PlayTimes") == 4)
            {
                Teach.num = 44;
                UIManager.Self.Teach.SetActive(true);
                PlayerPrefs.SetInt("PlayTimes",5);
            }
            // The lock covers this button and the three bulk buttons, so a bulk action cannot run
            // on the bag while the stone animation is playing.
            ButtonIsUsable = false;
            YJZF.interactable = false;
            YJHC.interactable = false;
            YJCS.interactable = false;

            // The gem is added to the bag at once. The spin below is only visual and then raises
            // NewStoneMove.
            BlessMethod(i);




            // Two full turns (-720 degrees about z) over one second, after which
            // SnowDataManager.NewStoneMove is set.
            vortex.transform.DOLocalRotate(new Vector3(0, 0, -720), 1f).OnComplete(delegate ()
            {
                
               SnowDataManager.NewStoneMove = true;
            });

            // The two-second wait outlasts the one-second spin, so the buttons unlock after the
            // stone flag is raised.
            StartCoroutine(waitting(2f));

        }
    }

    /// <summary>
    /// If the panel is disabled before the wait ends, this coroutine stops and OnDisable does the
    /// same unlock instead.
    /// </summary>
    IEnumerator waitting(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        ButtonIsUsable = true;
        YJZF.interactable = true;
        YJHC.interactable = true;
        YJCS.interactable = true;
    }


    /// <summary>
    /// 祝福
    /// </summary>
    /// <param name="i"></param>
    private void BlessMethod(int i)
    {
        // Order matters. The free count is spent first, so the next-button step shows the free or
        // priced labels according to the count after this draw. A pending diamond draw is used by
        // both the draw and the next-button step, and cleared after them.
        FreeTimes(i);

        TheStoneColorCreated(i);

        IsNextButtonOpen(i);

        IsMoney = false;
    }

    /// <summary>
    /// 免费的时候次数减少
    /// </summary>
    /// <param name="i"></param>
    private void FreeTimes(int i)
    {
        ConsumeLog consumelog;
        // A free use is always taken before gold, even when the player could pay.
        if (TodayFreeTimes > 0)
        {
            // The day is saved together with the count, so the next Start can tell whether the
            // saved count belongs to today.
            PlayerPrefs.SetInt("TodayOfYear", DateTime.Today.DayOfYear);
            --TodayFreeTimes;
            PlayerPrefs.SetInt("TodayFreeTimes", TodayFreeTimes);
        }
        else
        {
            // Affordability was checked by the caller, BlessControl or YiJianZhuFu. This call only
            // deducts the tier price.
            GoodsManager.Instances.UseGoods(GoodsName.Gold, BlessPrice[i]);
            // The item id is i + 199, so tier 0 logs 199 and tier 4 logs 203. For tier 2 the
            // string is "1_201_0_0_" + AtmLevel + "_-9999".
            consumelog = new ConsumeLog(i + 199, BlessPrice[i], 2, -9999, 44, "1_" + (i + 199).ToString() + "_0_0_" +
                FigureInterface.AtmLevel.ToString()+"_-9999");
        }
    }

    /// <summary>
    /// 产生一个随机石头给仓库
    /// </summary>
    private void TheStoneColorCreated(int i)
    {
        /***指定石头品质方法***/
        int probability = UnityEngine.Random.Range(0, 100);
        // probability is 0 to 99, and each tier splits it into color bands. Each band then picks a
        // random template index within its range. For example, a roll of 72 on tier 1 falls in 40
        // to 79, so an index from 3 to 5 is drawn.
        switch (i)
        {
            case 0: //第一个祝福按钮，百分之60产生蓝色，百分之40产生紫色
                if (probability < 60)
                {
                    // Integer Random.Range excludes the upper bound, so this picks index 0, 1 or
                    // 2.
                    var rand = UnityEngine.Random.Range(0, 3);
                    SnowDataManager.PackageList.Add(SnowDataManager.CopyBlessGood(SnowDataManager.BlessGoods[rand]));
                }
                else
                {
                    var rand1 = UnityEngine.Random.Range(3, 6);
                    SnowDataManager.PackageList.Add(SnowDataManager.CopyBlessGood(SnowDataManager.BlessGoods[rand1]));
                }
                break;
            case 1: //第二个祝福按钮，百分之40产生蓝色，百分之40产生紫色，剩余百分之20产生橙色
                if (probability < 40)
                {
                    var rand = UnityEngine.Random.Range(0, 3);
                    SnowDataManager.PackageList.Add(SnowDataManager.CopyBlessGood(SnowDataManager.BlessGoods[rand]));
                }
                else if (probability >= 40 && probability < 80)
                {
                    var rand1 = UnityEngine.Random.Range(3, 6);
                    SnowDataManager.PackageList.Add(SnowDataManager.CopyBlessGood(SnowDataManager.BlessGoods[rand1]));
                }
                else
                {
                    // Indices 6 to 10 make up the orange band of five templates.
                    var rand2 = UnityEngine.Random.Range(6, 11);
                    SnowDataManager.PackageList.Add(SnowDataManager.CopyBlessGood(SnowDataManager.BlessGoods[rand2]));
                }
                break;
            case 2: //第三个祝福按钮，百分之30产生蓝色，百分之40产生紫色，剩余百分之30产生橙色
                if (probability < 30)
                {
                    var rand = UnityEngine.Random.Range(0, 3);
                    SnowDataManager.PackageList.Add(SnowDataManager.CopyBlessGood(SnowDataManager.BlessGoods[rand]));
                }
                else if (probability >= 30 && probability < 70)
                {
                    var rand1 = UnityEngine.Random.Range(3, 6);
                    SnowDataManager.PackageList.Add(SnowDataManager.CopyBlessGood(SnowDataManager.BlessGoods[rand1]));
                }
                else
                {
                    var rand2 = UnityEngine.Random.Range(6, 11);
                    SnowDataManager.PackageList.Add(SnowDataManager.CopyBlessGood(SnowDataManager.BlessGoods[rand2]));
                }
                break;
            case 3://第四个祝福按钮，如果非指定状态，百分之40产生紫色，百分之40产生橙色，剩余百分之20产生红色
                // A diamond draw skips the purple band: a roll of 0 to 74 gives orange (6 to 10),
                // and 75 to 99 gives red (11 to 17).
                if (IsMoney)
                {
                    if (probability < 75)
                    {
                        var rand = UnityEngine.Random.Range(6, 11);
                        SnowDataManager.PackageList.Add(SnowDataManager.CopyBlessGood(SnowDataManager.BlessGoods[rand]));
                    }
                    else
                    {
                        // Indices 11 to 17 make up the red band of seven templates.
                        var rand = UnityEngine.Random.Range(11, 18);
                        SnowDataManager.PackageList.Add(SnowDataManager.CopyBlessGood(SnowDataManager.BlessGoods[rand]));
                    }
                }
                else if (probability < 40)
                {
                    var rand = UnityEngine.Random.Range(3, 6);
                    SnowDataManager.PackageList.Add(SnowDataManager.CopyBlessGood(SnowDataManager.BlessGoods[rand]));
                }
                else if (probability >= 40 && probability < 80)
                {
                    var rand1 = UnityEngine.Random.Range(6, 11);
                    SnowDataManager.PackageList.Add(SnowDataManager.CopyBlessGood(SnowDataManager.BlessGoods[rand1]));
                }
                else
                {
                    var rand2 = UnityEngine.Random.Range(11, 18);
                    SnowDataManager.PackageList.Add(SnowDataManager.CopyBlessGood(SnowDataManager.BlessGoods[rand2]));
                }
                break;
            case 4://第五个祝福按钮，百分之30产生紫色，30百分产生橙色，百分之20产生红色，剩余20百分之产生金色
                if (probability < 30)
                {
                    var rand = UnityEngine.Random.Range(3, 6);
                    SnowDataManager.PackageList.Add(SnowDataManager.CopyBlessGood(SnowDataManager.BlessGoods[rand]));
                }
                else if (probability >= 30 && probability < 60)
                {
                    var rand1 = UnityEngine.Random.Range(6, 11);
                    SnowDataManager.PackageList.Add(SnowDataManager.CopyBlessGood(SnowDataManager.BlessGoods[rand1]));
                }
                else if (probability >= 60 && probability < 80)
                {
                    var rand2 = UnityEngine.Random.Range(11, 18);
                    SnowDataManager.PackageList.Add(SnowDataManager.CopyBlessGood(SnowDataManager.BlessGoods[rand2]));
                }
                else
                {
                    // Indices 18 to 26 make up the gold band, which only tier 4 can reach.
                    var rand3 = UnityEngine.Random.Range(18, 27);
                    SnowDataManager.PackageList.Add(SnowDataManager.CopyBlessGood(SnowDataManager.BlessGoods[rand3]));
                }
                break;
        }
    }

    /// <summary>
    /// Runs after every draw to choose the single active tier. On a hit against the chance roll the
    /// tier moves up one. On a miss it moves down one, or stays put at tier 0. Tier 4 always falls
    /// back to tier 0. The matching free or priced label is switched along with the buttons.
    /// </summary>
    private void IsNextButtonOpen(int i)
    {
        //指定下次再次按到钻石祝福的概率
        int JudgeProbablity = UnityEngine.Random.Range(0, 100);
        /***检测下个按鈕是否开启***/
        if (i < 4)//如果能找到下一个祝福按钮
        {
            // For the first SetProbablity.Length draws overall, the promotion chance is
            // SetProbablity[UsedTimes], whatever the tier or IsMoney. After that, the per-tier
            // table applies. For example, with SetProbablity {100, 50}, the first draw always
            // promotes and the second promotes half the time.
            if (UsedTimes < SetProbablity.Length) //固定概率范围
            {
                // JudgeProbablity is 0 to 99, so an entry of 100 always promotes and an entry of 0
                // never does.
                if (JudgeProbablity < SetProbablity[UsedTimes])
                {
                    BlessButton[i + 1].interactable = true;
                    BlessButton[i].interactable = false;
                    if (TodayFreeTimes > 0)
                    {
                        ShowFree[i].SetActive(false);
                        ShowFree[i + 1].SetActive(true);
                    }
                    else
                    {
                        // ShowFree[i] is hidden as well, because the draw just taken may have used
                        // the last free use while its free label was still shown.
                        ShowFree[i].SetActive(false);
                        ShowInformations[i].SetActive(false);
                        ShowInformations[i + 1].SetActive(true);
                    }
                }
                else if (i == 0)
                {
                    BlessButton[i].interactable = true;
                    if (TodayFreeTimes > 0)
                    {
                        ShowFree[i].SetActive(true);
                    }
                    else
                    {
                        ShowFree[i].SetActive(false);
                        ShowInformations[i].SetActive(true);
                    }
                }
                else
                {
                    // A miss above tier 0 drops one tier.
                    BlessButton[i - 1].interactable = true;
                    BlessButton[i].interactable = false;
                    if (TodayFreeTimes > 0)
                    {
                        ShowFree[i - 1].SetActive(true);
                        ShowFree[i].SetActive(false);
                    }
                    else
                    {
                        ShowFree[i].SetActive(false);
                        ShowInformations[i - 1].SetActive(true);
                        ShowInformations[i].SetActive(false);
                    }
                }
                // The counter only advances inside this branch, so it stops at
                // SetProbablity.Length. It is saved at once, so the fixed phase does not restart
                // on the next run.
                ++UsedTimes;
                PlayerPrefs.SetInt("UsedTimes", UsedTimes);
            }
            else if (!IsMoney)//如果不是钻石祝福
            {
                // probability is indexed by tier. Because i is below 4 here, only entries 0 to 3
                // are read.
                if (JudgeProbablity < probability[i])
                {
                    BlessButton[i + 1].interactable = true;
                    BlessButton[i].interactable = false;
                    if (TodayFreeTimes > 0)
                    {
                        ShowFree[i].SetActive(false);
                        ShowFree[i + 1].SetActive(true);
                    }
                    else
                    {
                        ShowInformations[i].SetActive(false);
                        ShowFree[i].SetActive(false);
                        ShowInformations[i + 1].SetActive(true);
                    }
                }
                else if (i == 0)
                {
                    BlessButton[i].interactable = true;
                    if (TodayFreeTimes > 0)
                    {
                        ShowFree[i].SetActive(true);
                    }
                    else
                    {
                        ShowInformations[i].SetActive(true);
                        ShowFree[i].SetActive(false);
                    }
                }
                else
                {
                    BlessButton[i - 1].interactable = true;
                    BlessButton[i].interactable = false;
                    if (TodayFreeTimes > 0)
                    {
                        ShowFree[i].SetActive(false);
                        ShowFree[i - 1].SetActive(true);
                    }
                    else
                    {
                        ShowInformations[i].SetActive(false);
                        ShowFree[i].SetActive(false);
                        ShowInformations[i - 1].SetActive(true);
                    }
                }

            }
            else
            {
                // For a diamond draw, MoneyProbablity is the chance to move from tier 3 to tier 4.
                // Otherwise the tier drops one.
                if (JudgeProbablity < MoneyProbablity)
                {
                    BlessButton[i + 1].interactable = true;
                    BlessButton[i].interactable = false;
                    if (TodayFreeTimes > 0)
                    {
                        ShowFree[i].SetActive(false);
                        ShowFree[i + 1].SetActive(true);
                    }
                    else
                    {
                        ShowFree[i].SetActive(false);
                        ShowInformations[i].SetActive(false);
                        ShowInformations[i + 1].SetActive(true);
                    }
                }
                else
                {
                    BlessButton[i - 1].interactable = true;
                    BlessButton[i].interactable = false;
                    if (TodayFreeTimes > 0)
                    {
                        ShowFree[i].SetActive(false);
                        ShowFree[i - 1].SetActive(true);
                    }
                    else
                    {
                        ShowFree[i].SetActive(false);
                        ShowInformations[i].SetActive(false);
                        ShowInformations[i - 1].SetActive(true);
                    }
                }
            }
        }
        else
        {
            // Reaching here means i is 4: after a top-tier draw, tier 0 becomes active again with
            // no roll.
            BlessButton[0].interactable = true;
            BlessButton[i].interactable = false;
            if (TodayFreeTimes > 0)
            {
                ShowFree[0].SetActive(true);
                ShowFree[i].SetActive(false);
            }
            else
            {
                ShowFree[i].SetActive(false);
                ShowInformations[0].SetActive(true);
                ShowInformations[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 钻石祝福预备
    /// </summary>
    public void ZuanShiZhuFu()
    {

        // Ignored while a diamond draw is already pending, so diamonds cannot be charged twice for
        // one draw.
        if (!IsMoney)
        {
            int firsttime = PlayerPrefs.GetInt("firsttime", 1);
            // The first use is free: it only flips the flag and swaps the free label for the
            // diamond price.
            if (firsttime == 1)
            {
                
                firsttime = 0;
                PlayerPrefs.SetInt("firsttime",0);
                diamondPrice.SetActive(true);
                free.SetActive(false);
                
            }
            else if (!TopInterface.self.UseDiamond(diamond_cost,204,-9999,44,"1_204_0_0_" + 
                                                   FigureInterface.AtmLevel.ToString() + "_-9999"))
            {
                // When UseDiamond returns false, nothing is logged and the tiers stay as they
                // were.
                return;
            }

            PageLog log = new PageLog();
            log.type = 2;
            log.OriPage = "祝福界面";
            log.GoalPage = "钻石祝福";
            log.remark = string.Empty;
            Logment.self.setPageGoto(log);


            // Tier 3 becomes the only active tier, and only its label is shown.
            if (TodayFreeTimes > 0)
            {
                ShowFree[0].SetActive(false);
                ShowFree[1].SetActive(false);
                ShowFree[2].SetActive(false);
                ShowFree[3].SetActive(true);
                ShowFree[4].SetActive(false);
            }
            else
            {
                ShowInformations[0].SetActive(false);
                ShowInformations[1].SetActive(false);
                ShowInformations[2].SetActive(false);
                ShowInformations[3].SetActive(true);
                ShowInformations[4].SetActive(false);
            }
            BlessButton[3].interactable = true;
            BlessButton[0].interactable = false;
            BlessButton[1].interactable = false;
            BlessButton[2].interactable = false;
            BlessButton[4].interactable = false;
            // This only arms the draw. The player still has to take a tier-3 draw, by click or
            // one-click draw, which spends a free use or the tier-3 gold price as usual.
            IsMoney = true;
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// 一键祝福
    /// </summary>
    /// <returns></returns>
    public void YiJianZhuFu()
    {
        int pay = 0;
        if (SnowDataManager.PackageList.Count >= PackageManager.PackageCapacity)
        {
            // No return follows. With a full bag the loop below does not run, but the log and
            // selection steps still do.
            TipsWindow.Instances.CreatTips("背包空间不足！");
        }
        // Draws until the bag is full. On each pass it picks the lowest active button the player
        // can afford: a free use left, or gold strictly above the price. Free uses are spent
        // first, through FreeTimes. The loop also stops when no active button is affordable.
        while (SnowDataManager.PackageList.Count < PackageManager.PackageCapacity)
        {
            // The conditions are re-checked on every pass, because each BlessMethod call can
            // change the active tier and lower the free count and gold.
            if (BlessButton[0].interactable && (TodayFreeTimes > 0 || GoodsManager.Gold > BlessPrice[0]))
            {
                pay += BlessPrice[0];
                BlessMethod(0);
            }
            else if (BlessButton[1].interactable && (TodayFreeTimes > 0 || GoodsManager.Gold > BlessPrice[1]))
            {
                pay += BlessPrice[1];
                BlessMethod(1);
            }
            else if (BlessButton[2].interactable && (TodayFreeTimes > 0 || GoodsManager.Gold > BlessPrice[2]))
            {
                pay += BlessPrice[2];
                BlessMethod(2);
            }
            else if (BlessButton[3].interactable && (TodayFreeTimes > 0 || GoodsManager.Gold > BlessPrice[3]))
            {
                pay += BlessPrice[3];
                BlessMethod(3);
            }
            else if (BlessButton[4].interactable && (TodayFreeTimes > 0 || GoodsManager.Gold > BlessPrice[4]))
            {
                pay += BlessPrice[4];
                BlessMethod(4);
            }
            else
            {
                // Also reached when free uses run out partway through and the remaining gold no
                // longer strictly exceeds the active tier's price.
                TipsWindow.Instances.CreatTips("您的金币不足！");
                break;
            }
        }

        PageLog log = new PageLog();
        log.type = 2;
        log.OriPage = "祝福界面";
        log.GoalPage = "一键祝福";
        log.remark = string.Empty;
        Logment.self.setPageGoto(log);

        // The flag is set once, after the whole batch, not after each draw.
        SnowDataManager.PackageClear = true;
        // Selects the last gem, which is the most recent draw, or slot 0 if the bag is empty.
        PackageManager.PackageID = Mathf.Max(SnowDataManager.PackageList.Count - 1, 0);
        SnowDataManager.ShowChoose = true;
    }

    /// <summary>
    /// 一键出售
    /// </summary>
    public void YiJianChuShou()
    {
        // i only moves forward past kept gems. A removal leaves i where it is, so the gem that
        // slides into slot i is checked next.
        int i = 0;
        while (i < SnowDataManager.PackageList.Count)
        {
            if (SnowDataManager.PackageList[i].isLocked)
            {
                ++i;
            }
            else
            {
                // Unlocked gems with color below 1 are sold for their money value. Locked gems and
                // gems of higher color stay.
                if (SnowDataManager.PackageList[i].color < 1)
                {
                    GoodsManager.Instances.AddGoods(GoodsName.Gold, SnowDataManager.PackageList[i].money);
                    SnowDataManager.PackageList.Remove(SnowDataManager.PackageList[i]);
                    // --i followed by the ++i below leaves i unchanged. For example, with [color
                    // 0, color 0, color 2]: slot 0 is sold, the second gem moves to slot 0 and is
                    // sold, the color-2 gem is kept at slot 0, and i becomes 1 and the loop ends.
                    --i;
                }
                ++i;
            }
        }

        PageLog log = new PageLog();
        log.type = 2;
        log.OriPage = "祝福界面";
        log.GoalPage = "一键出售";
        log.remark = string.Empty;
        Logment.self.setPageGoto(log);

        SnowDataManager.PackageClear = true;
        // Slot 0 is selected, because the previous selection may have been sold.
        PackageManager.PackageID = 0;
        SnowDataManager.ShowChoose = true;
    }


    /// <summary>
    /// 一键合成
    /// </summary>
    public void YiJianHeCheng()
    {
        // i is the current candidate, k is the offset of the gem it is compared with, b gathers
        // exp from removed gems, and j is used by the second pass. Unlocked gems with color above
        // 0 are compared in pairs: the lower color loses, on equal color the lower totalExp loses,
        // and on a full tie the later gem loses. The loser's exp goes into b and the loser is
        // removed.
        int i = 0, j = 0, k = 1, b = 0;
        while (i < SnowDataManager.PackageList.Count - 1)
        {
            // When k runs past the end, candidate i has beaten every later mergeable gem, so the
            // scan moves on to the next slot.
            if (i + k < SnowDataManager.PackageList.Count)
            {
                if (!SnowDataManager.PackageList[i].isLocked)
                {
                    // Gems with color 0 neither absorb others nor get absorbed. They stay in the
                    // bag.
                    if (SnowDataManager.PackageList[i].color > 0)
                    {
                        if (!SnowDataManager.PackageList[i + k].isLocked)
                        {
                            if (SnowDataManager.PackageList[i + k].color > 0)
                            {
                                // Removing the gem at slot i slides the next gem into slot i. With
                                // k reset to 1, the new candidate is compared from the very next
                                // slot. For example, [color 1 exp 5, color 2]: the first gem is
                                // removed, b becomes 5, and the loop ends with one gem left.
                                if (SnowDataManager.PackageList[i].color < SnowDataManager.PackageList[i + k].color)
                                {
                                    b = b + SnowDataManager.PackageList[i].exp;
                                    SnowDataManager.PackageList.Remove(SnowDataManager.PackageList[i]);
                                    k = 1;
                                }
                                else if (SnowDataManager.PackageList[i].color > SnowDataManager.PackageList[i + k].color)
                                {
                                    b = b + SnowDataManager.PackageList[i + k].exp;
                                    SnowDataManager.PackageList.Remove(SnowDataManager.PackageList[i + k]);
                                    k = 1;
                                }
                                else if (SnowDataManager.PackageList[i].totalExp < SnowDataManager.PackageList[i + k].totalExp)
                                {
                                    b = b + SnowDataManager.PackageList[i].exp;
                                    SnowDataManager.PackageList.Remove(SnowDataManager.PackageList[i]);
                                    k = 1;
                                }
                                else
                                {
                                    b = b + SnowDataManager.PackageList[i + k].exp;
                                    SnowDataManager.PackageList.Remove(SnowDataManager.PackageList[i + k]);
                                    k = 1;
                                }
                            }
                            else
                            {
                                // A color-0 partner is stepped over by widening the offset, not by
                                // moving the candidate.
                                ++k;
                            }
                        }
                        else
                        {
                            ++k;
                        }
                    }
                    else
                    {
                        ++i;
                    }
                }
                else
                {
                    ++i;
                }
            }
            else
            {
                // The pass leaves at most one unlocked gem with color above 0, because every
                // candidate is compared against all later mergeable gems before i moves on.
                k = 1;
                ++i;
            }
        }
        SnowDataManager.PackageClear = true;
        // All the gathered exp goes to the first unlocked gem with color above 0, which is the
        // survivor of the pass above. If none exists, b is dropped and the selection is left
        // unchanged.
        while (j < SnowDataManager.PackageList.Count)
        {
            if (SnowDataManager.PackageList[j].color > 0)
            {
                if (!SnowDataManager.PackageList[j].isLocked)
                {
                    // The exp is added before setLevel and SoulStoneAbility run, so both see the
                    // new total.
                    SnowDataManager.PackageList[j].totalExp += b;
                    SnowDataManager.getInstance().setLevel(SnowDataManager.PackageList[j]);

                    SnowDataManager.SoulStoneAbility(SnowDataManager.PackageList[j]);

                    // The merged gem becomes the selected bag slot.
                    PackageManager.PackageID = j;
                    SnowDataManager.ShowChoose = true;
                    break;
                }
                ++j;
            }
            else
            {
                ++j;
            }
        }

        PageLog log = new PageLog();
        log.type = 2;
        log.OriPage = "祝福界面";
        log.GoalPage = "一键合成";
        log.remark = string.Empty;
        Logment.self.setPageGoto(log);
    }


    void Update()
    {
        // Written every frame, so the free-use count stays current after draws made by any path.
        BlessIntroduce.text = TodayFreeTimes.ToString();
    }

    /// <summary>
    /// 返回按钮
    /// </summary>
    public void BtnReturn()
    {
        // Hiding this panel triggers OnDisable, which restores the package scene and the unlock
        // state before the add-gem panel opens.
        this.gameObject.SetActive(false);
        MainUI.self.AddGemPanel.SetActive(true);
    }
}
