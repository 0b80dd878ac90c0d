using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stage select screen (MainUI.NormalFace). The stages run 1 to 40, ten a chapter, and a
/// stage opens once the one before it is passed (PassPoint). Every fifth stage also has a boss
/// stage, open once that stage is passed, with a few challenges a day; the challenges left are
/// kept per stage in chanllengeTimes, which SuccessUI counts down. Choosing a stage sets
/// CurrPoint (and BossGuanqia for a boss run, 0 otherwise) and opens the loading screen on its
/// scene.
/// </summary>
public class NormalInterface : MonoBehaviour
{
    public static NormalInterface self;
    public static int CurrPoint;//当前关卡
    public static int PassPoint;//已通过的关卡
    public static int BossGuanqia;//0: 不是Boss关
    public static bool isSpecialGiftBox;
    public const int MaxPoint = 40;
    public const int BossTimes = 3;//每日Boss挑战次数
    public Text tip;
    public DownLoadMap update;//地图更新
    public int[] chanllengeTimes = new int[MaxPoint + 1];
    public Text[] Stages;
    public Text[] Bosses;

    void Awake()
    {
        self = this;
    }

    void OnEnable()
    {
        self = this;
        PassPoint = PlayerPrefs.GetInt("PassPoint");
        // The challenges of the boss stages come back each day.
        bool newDay = PlayerPrefs.GetInt("chanllengeDay") != DateTime.Today.DayOfYear;
        for (int i = 5; i <= MaxPoint; i += 5)
        {
            if (newDay)
            {
                PlayerPrefs.SetInt("chanllengeTimes" + i, BossTimes);
            }
            chanllengeTimes[i] = PlayerPrefs.GetInt("chanllengeTimes" + i, BossTimes);
        }
        PlayerPrefs.SetInt("chanllengeDay", DateTime.Today.DayOfYear);
        tip.text = string.Empty;
        // The next map package is downloaded while its version is not yet recorded.
        if (PlayerPrefs.GetInt("curVersion") < Data.Self.nextVersion)
        {
            tip.gameObject.SetActive(true);
            update.gameObject.SetActive(true);
        }
        for (int i = 0; i < Stages.Length; i++)
        {
            Stages[i].gameObject.SetActive(i + 1 <= PassPoint + 1);
            Stages[i].text = SceneName(i + 1);
        }
        for (int i = 0; i < Bosses.Length; i++)
        {
            int point = (i + 1) * 5;
            Bosses[i].gameObject.SetActive(point <= PassPoint);
            Bosses[i].text = "Boss" + (i + 1) + " " + chanllengeTimes[point] + "/" + BossTimes;
        }
    }

    /// <summary>
    /// Stage 12 is the scene "2-2": chapter, then the stage in it.
    /// </summary>
    public static string SceneName(int point)
    {
        return ((point - 1) / 10 + 1) + "-" + ((point - 1) % 10 + 1);
    }

    public void ChooseStage(int point)
    {
        if (point < 1 || point > MaxPoint || point > PassPoint + 1)
        {
            tip.text = "关卡未开启";
            tip.gameObject.SetActive(true);
            return;
        }
        CurrPoint = point;
        BossGuanqia = 0;
        FightUI.norNum = point.ToString();
        Load(SceneName(point));
    }

    /// <summary>
    /// Boss stage n belongs to stage 5n.
    /// </summary>
    public void ChooseBoss(int n)
    {
        int point = n * 5;
        if (n < 1 || point > MaxPoint || point > PassPoint)
        {
            tip.text = "关卡未开启";
            tip.gameObject.SetActive(true);
            return;
        }
        if (chanllengeTimes[point] <= 0)
        {
            tip.text = "今日挑战次数已用完";
            tip.gameObject.SetActive(true);
            return;
        }
        CurrPoint = point;
        BossGuanqia = point;
        Load("Boss" + n);
    }

    void Load(string scene)
    {
        LoadInterface.Names = scene;
        SuccessUI.PointName = scene;
        PageLog log = new PageLog();
        log.type = 2;
        log.OriPage = "选关界面";
        log.GoalPage = scene;
        Logment.self.setPageGoto(log);
        UIManager.Self.LoadingUI.SetActive(true);
    }
}
