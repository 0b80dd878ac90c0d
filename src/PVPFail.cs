/*
 * Runs the PVP defeat screen. When enabled, it logs the loss, resets the fight controls and audio,
 * clears the arena win count, and hides upgrade shortcuts according to PassPoint. Its buttons
 * leave PVP and load the "kong" scene, and may open an upgrade page first.
 */
using UnityEngine;
using LitJson;

public class PVPFail : MonoBehaviour 
{

    /// <summary>
    /// One of the four upgrade shortcuts that OnEnable hides according to PassPoint.
    /// </summary>
    public GameObject _figure;


    public GameObject _telent;
    

    public GameObject _hollow;

    public GameObject _weapon;

    void OnEnable()
    {
        // Each enable repeats the whole sequence, including writing a new death log.
        SetDeathLog();
        FightUI.fighUI.BtnAuto.SetActive(true);
        FightUI.fighUI.BtnStopA.SetActive(false);
        PlayerManager.playmanager.curPlay.automatic = false;
        AudioManager.self.Bgm.Stop();
        AudioManager.self.FailureSound();

        UIManager.Self.Fightui.SetActive(false);
        //竞技场
        PVPDataManager.Instances.ResetChallengeWin();
        //开启界面
        if (PlayerPrefs.GetInt("PassPoint") >= 9)
        {
            // At PassPoint 9 or more all four shortcuts end hidden, because the next check also
            // passes. From 4 to 8 only the hollow shortcut is left visible, and below 4 none is
            // changed here.
            _hollow.SetActive(false);
        }
        if (PlayerPrefs.GetInt("PassPoint") >= 4)
        {
            _figure.SetActive(false);
            _telent.SetActive(false);
            _weapon.SetActive(false);
        }
    }

    public void BtnExit()
    {
        // Clears the PVP flag and the enemy list before loading the scene, so the next scene
        // starts outside PVP.
        PVPInterfaceManager.isPvP = false;
        Data.Self._Enemys.Clear();
        this.gameObject.SetActive(false);
        LoadInterface.isExit = true;
        LoadInterface.Names = "kong";
        Application.LoadLevel("kong");
        UIManager.Self.LoadingUI.SetActive(true);

    }

    public void Butt(int num)
    {
        // num 0 to 3 opens the role, talent, hollows or weapon page and logs the jump. Any other
        // value opens nothing but still loads the "kong" scene. Unlike BtnExit, this leaves the
        // enemy list as it is.
        PVPInterfaceManager.isPvP = false;
        LoadInterface.isExit = true;
        this.gameObject.SetActive(false);
        // The log is sent only inside a case, so a value outside 0 to 3 sends no log.
        PageLog log = new PageLog();
        switch (num)
        {
            case 0:
                MainUI.self.FigureFace.SetActive(true);
                log.type = 2;
                log.OriPage = "失败界面";
                log.GoalPage = "升级角色";
                log.remark = "主角" + PlayerManager.playmanager.curPlay.playType;
                Logment.self.setPageGoto(log);
                break;
            case 1:
                MainUI.self.TalentFace.SetActive(true);
                log.type = 2;
                log.OriPage = "失败界面";
                log.GoalPage = "升级天赋";
                log.remark = "主角" + PlayerManager.playmanager.curPlay.playType;
                Logment.self.setPageGoto(log);
                break;
            case 2:
                MainUI.self.HollowsFace.SetActive(true);
                log.type = 2;
                log.OriPage = "失败界面";
                log.GoalPage = "升级圣器";
                log.remark = "主角" + PlayerManager.playmanager.curPlay.playType;
                Logment.self.setPageGoto(log);
                break;
            case 3:
                MainUI.self.WeaponFace.SetActive(true);
                log.type = 2;
                log.OriPage = "失败界面";
                log.GoalPage = "升级武器";
                log.remark = "主角" + PlayerManager.playmanager.curPlay.playType;
                Logment.self.setPageGoto(log);
                break;
        }
        LoadInterface.Names = "kong";
        Application.LoadLevel("kong");
        UIManager.Self.LoadingUI.SetActive(true);
    }

    public void SetDeathLog()
    {
        // Records the loss with fixed zero values, chapter level 200, and the current diamond and
        // revive-stone counts.
        DeathLog deathLog = new DeathLog();
        deathLog.score = 0;
        deathLog.distance = 0;
        deathLog.capterLevel = 200;
        deathLog.reviveCnt = 0;
        deathLog.itemConsume = "28_" + 0;
        deathLog.diamond = GoodsManager.Diamond;
        deathLog.result = 0;
        deathLog.itemHave = "28_" + GoodsManager.ReLiveStone;
        deathLog.achieveStar = 0;
        deathLog.coinGet = 0;
        deathLog.capterTime = (int)(Time.time - PlayerManager.playmanager.curPlay.starttime);
        deathLog.hard = 0;
        // Joins nine underscore-separated parts: the role index (CurrAtm.id minus 1, so id 1 gives
        // 0), the role level, two zeros, the weapon id and weapon level from Loading.atm, two more
        // zeros, and 200.
        deathLog.heroProperty ="" + (FigureInterface.CurrAtm.id - 1) + "_" + FigureInterface.AtmLevel + "_" + 0 + "_" + 0
                                + "_" + Loading.atm[FigureInterface.CurrAtm.id - 1].weapon [FigureInterface.WeaponId].id 
                                + "_" + Loading.ReadLevel(Loading.atm[FigureInterface.CurrAtm.id - 1].weapon [FigureInterface.WeaponId].name)  
                                + "_" + 0 + "_" + 0 + "_" + 200;
        Logment.self.setDeathLog(deathLog);
    }
}
