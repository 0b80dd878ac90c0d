/*
 * Runs the endless-challenge panel, which allows a set number of entries per day. When the panel
 * is enabled, GetTime resets the stored count to 2 on a new day. The count is then shown, and it
 * decides which of two button pairs is visible. ButtBegin and Onekey both log the page change and
 * may charge through TopInterface.UseDiamond. Each then picks an "endless" scene name and calls
 * EnterGame. EnterGame spends one entry, saves the current pet's hp and mp, and loads that scene.
 */
using UnityEngine;

public class EndlessInterface : MonoBehaviour
{
    private int Best;
    public UnityEngine.UI.Text TSurplusTimes;
    /// <summary>
    /// Static, so other scripts can read it. It mirrors the "SurplusTimes" PlayerPrefs key, which
    /// holds the real value.
    /// </summary>
    public static int SurplusTimes;//剩余次数
    public GameObject jipo;
    public GameObject jipo1;

    public GameObject yijian;
    public GameObject yijian1;

    public UnityEngine.UI.Text BestSC;

    public GameObject zuanhsi1;
    public GameObject zuanshi2;

    private System.TimeSpan time;//时间
 
    /// <summary>
    /// GetTime must run before the read below, so that the daily reset is already saved when the
    /// count is loaded.
    /// </summary>
    void OnEnable()
    {
        GetTime();//获取时间
        SurplusTimes = PlayerPrefs.GetInt("SurplusTimes");//剩余次数=历史数值
        TSurplusTimes.text = SurplusTimes.ToString();
        Best = PlayerPrefs.GetInt("BestScore");
        // With entries left, jipo1 and yijian1 are shown; at zero, jipo and yijian are shown
        // instead.
        if (SurplusTimes > 0)
        {
            jipo.SetActive(false);
            jipo1.SetActive(true);
            yijian.SetActive(false);
            yijian1.SetActive(true);
        }
        else
        {
            jipo1.SetActive(false);
            jipo.SetActive(true);
            yijian1.SetActive(false);
            yijian.SetActive(true);
        }
        BestSC.text = Best.ToString();
    }
    void OnDisable() { }
    /// <summary>
    /// 无尽挑战点击事件
    /// </summary>
    /// <param name="i">0:消耗道具,1:不消耗</param>
    public void ButtBegin(int i)
    {
        PageLog pl = new PageLog();
        pl.type = 2;
        pl.OriPage = "无尽挑战界面";
        pl.GoalPage = "开始突破";
        pl.remark = " ";
        Logment.self.setPageGoto(pl);

        // Only i == 0 charges. If UseDiamond returns false, no scene is loaded and no entry is
        // spent.
        if (i == 0)
        {
            if (TopInterface.self.UseDiamond(50, 52, -9999, 28, "1_52_0_0_" + FigureInterface.AtmLevel + "_-9999") == false)
            {
                return;
            }
        }
        LoadInterface.Names = "endless" + 1;
        EnterGame();
    }

    /// <summary>
    /// 一键突破
    /// </summary>
    /// <param name="i">0:消耗道具,1:不消耗</param>
    public void Onekey(int i)
    {
        PageLog pl = new PageLog();
        pl.type = 2;
        pl.OriPage = "无尽挑战界面";
        pl.GoalPage = "一键突破";
        pl.remark = " ";
        Logment.self.setPageGoto(pl);

        // VIP status is stored as the string "true"; any other value, including a missing key,
        // counts as non-VIP.
        bool istrue = PlayerPrefs.GetString("isVip") == "true" ? true : false;
        if (istrue)
        {
            if (i == 0)
            {
                if (TopInterface.self.UseDiamond(50, 53, -9999, 28, "1_53_0_0_" + FigureInterface.AtmLevel + "_-9999") == false)
                {
                    return;
                }
            }
            // A best score of 0 starts at endless1. Otherwise play resumes at the best level, so a
            // best of 23 loads "endless23".
            if (Best == 0)
                LoadInterface.Names = "endless" + 1;
            else
                LoadInterface.Names = "endless" + Best;
            EnterGame();
            gameObject.SetActive(false);
        }
        else
        {
            UIManager.Self.VIPFace.SetActive(true);
        }
    }
    private void EnterGame()
    {
        // The count is re-read from PlayerPrefs rather than taken from the static field. It is
        // clamped so that it never goes below 0.
        SurplusTimes = PlayerPrefs.GetInt("SurplusTimes") - 1;//游戏开始剩余次数-1
        if (SurplusTimes < 0)
        {
            SurplusTimes = 0;
        }
        PlayerPrefs.SetInt("SurplusTimes", SurplusTimes);//更新剩余次数
        //保存宠物血量魔量
        PlayerPrefs.SetInt("Player" + (FigureInterface.CurrAtm.id - 1), FigureInterface.CurrAtm.hp);
        PlayerPrefs.SetInt("PlayerMp" + (FigureInterface.CurrAtm.id - 1), FigureInterface.CurrAtm.mp);
        gameObject.SetActive(false);
        MainUI.self.NormalFace.SetActive(false);
        UIManager.Self.mainUI.SetActive(false);
        Application.LoadLevel(LoadInterface.Names);
        UIManager.Self.LoadingUI.SetActive(true);
        FightUI.SetFree = 0;
        // Splits the scene number into tens and ones. For "endless23" this gives "0*2*3"; for
        // "endless1", 1/10 = 0 and 1%10 = 1, giving "0*0*1".
        FightUI.EndNum = "0" + "" + "*" + int.Parse(LoadInterface.Names.Replace("endless", string.Empty)) / 10 + "*" + int.Parse(LoadInterface.Names.Replace("endless", string.Empty)) % 10;
    }

    /// <summary>
    /// The reset is keyed on day of year alone, so any change of that number refills the count to
    /// 2.
    /// </summary>
    private void GetTime()
    {
        int temp = PlayerPrefs.GetInt("DayOfYear", 0);
        if (temp != System.DateTime.Today.DayOfYear)
        {
            SurplusTimes = 2;
            PlayerPrefs.SetInt("SurplusTimes", SurplusTimes);
            PlayerPrefs.SetInt("DayOfYear", System.DateTime.Today.DayOfYear);
        }
        else
        {
            SurplusTimes = PlayerPrefs.GetInt("SurplusTimes", 0);
            if (SurplusTimes < 0)
            {
                SurplusTimes = 0;
            }
        }
    }
    public void Exit()
    {
        gameObject.SetActive(false);
    }
}
