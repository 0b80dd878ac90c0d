/*
 * Holds the scene's UI references behind the static Self and routes game events to them. Battle
 * results choose among the win, fail, endless and PvP panels, and skill buttons log the press
 * through Logment before forwarding it to the current player. Boss markers, enemy health and combo
 * digits are also redrawn here. Escape is dispatched in Update, first to the newest handler in
 * action and otherwise to whichever main, fight or cover screen is showing. Self is assigned in
 * Awake, so calls from other objects depend on that having run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using DG.Tweening;
using DG.Tweening;
using System.Collections.Generic;

// 界面管理

public class UIManager : MonoBehaviour
{
    //单例
    public static UIManager Self;

    /// <summary>
    /// Stack of back-button handlers. Update invokes only the last entry, so the handler added most
    /// recently takes precedence over the screen fallbacks.
    /// </summary>
    public static List<System.Action> action = new List<Action>();
    public Camera UICamera;

    //数字label
    public Sprite[] YellowNumSprites; //黄色
    public Sprite[] RedNumSprites;    //红色
    public Sprite[] WhiteNumSprites;  //白色

    //界面管理对象
    //游戏界面
    public GameObject JoystickObj; //摇杆
    public GameObject GamePanelObj;//战斗状态界面管理

    public GameObject CutObj;// 选人界面管理


    //菜单界面
    public GameObject GameMenuPanelObj;//菜单界面
    public GameObject GameWinPanelObj;//游戏胜利界面
    public GameObject DeadPanelObj;//角色死亡界面
    public GameObject CapterPanelObj;//关卡选择界面
    public GameObject GiftPlaneObj;//升级界面
    public GameObject AboutPlaneObj;//关于信息界面

    public enum NumSpriteEnum//数字image图片枚举
    {
        Yellow,
        Red,
        White
    }

    public GameObject panel;
    public Image violentBar;
    public Image[] skillCD;


    private int PauseNum = 0; //暂停界面数量

    /*----------------------------------------Common------------------------------------*/
    public static bool canclick;

    /*----------------------------------------FightUI------------------------------------*/
    //player
    //hp mp
    public Image playHpSlider;
    public Image playMpSlider;
    public Image EnemyPlayHpSlider;
    public Image EnemyPlayMpSlider;
    public GameObject[] waitEffects;

    /*----------------------------------------UIManager------------------------------------*/
    //slider
    public Slider ClickSlide;

    //sceneFade
    public Image blackscene;
    public GameObject[] blackscenetexts;
    public bool isDontDestroy;
    public Text idtext;
    public Text text;
    public Text text1;

    public GameObject ComboUI;
    public Image comboUIslider;
    public GameObject[] skillUIeffect;

    public Sprite[] BossImg, EliteImg;
    public GameObject[] BossPanel;
    public Sprite[] NormalImg;

    //enemyblood
    public Slider enemyblood;

    /*----------------------------------------gamemenu------------------------------------*/

    public Animator combo;
    public GameObject DialogueUI;
    public GameObject mainUI;
    public GameObject Fightui;
    public GameObject FailUI;
    public GameObject SuccessUI;
    public GameObject LoadingUI;
    public GameObject GuideUI;
    public GameObject TeachPanel;
    public GameObject SettingFace;
    public GameObject BossUI;
    public GameObject[] animatests;
    public GameObject endlesSuccUI;
    public GameObject CoverUi;
    public Pool pool;
    public GameObject PopWindow;
    public GameObject GetWindow;
    public GameObject Teach;
    public GameObject VIPFace;
    public GameObject FBPanel;
    public GameObject BarGiftPanel;
    public GameObject WeaponStone;
    public GameObject SuperGift;
    public GameObject WeaponGift;
    public GameObject PVPSuccessPanel;
    public GameObject PVPFailPanel;
    public Text About;
    public Text help;
    public GameObject leaveBt;
    public GameObject onIntenetGift;

    public GameObject cutPoint;
    public Camera cuttcamera;
    public GameObject cuttrial;
    public Slider cutslide;
    public GameObject[] characters;

    public GameObject AtmPowerUi; //精力UI

    public GameObject Fuhuoshi;

    void Awake()
    {
        // With isDontDestroy set, the object survives scene loads. Either way, Self points to
        // whichever instance wakes last. A sleepTimeout of -1 keeps the device screen from
        // dimming.
        if (isDontDestroy)
        {
            DontDestroyOnLoad(gameObject);
        }
        Self = this;

        Screen.sleepTimeout = -1;
        canclick = true;
    }
    #region SceneLogic

    void Start()
    {
        About.text = Payment.self.GetAbout();
        help.text = Payment.self.GetHelp();
    }
    #endregion
    #region GameMenu


    public void SetSkill(int skill)
    {
        PageLog pageLog = new PageLog();
        pageLog.type = 2;
        pageLog.OriPage = "战斗界面";
        pageLog.GoalPage = "技能" + skill;
        pageLog.remark = "主角" + PlayerManager.playmanager.curPlay.playType;
        Logment.self.setPageGoto(pageLog);
        PlayerManager.playmanager.curPlay.SetSkill(skill);
    }

    public void GameWin()
    {
        ComboUI.SetActive(false);
        if (!PVPInterfaceManager.isPvP)
        {
            SuccessUI.SetActive(true);
        }
        else
        {
            PVPSuccessPanel.SetActive(true);
        }
    }

    public void GameFail()
    {
        ComboUI.SetActive(false);
        // Endless mode is checked first, so an endless run shows the endless result panel even
        // when the PvP flag is also set. PvP comes next, and the ordinary fail panel is the
        // fallback.
        if (PlayerManager.playmanager.isEndLess)
        {
            endlesSuccUI.SetActive(true);
        }
        else if (PVPInterfaceManager.isPvP)
        {
            PVPFailPanel.SetActive(true);
        }
        else
        {
            FailUI.SetActive(true);
        }
    }

    public void GameAgain()
    {
    }

    #endregion GameMenu

    #region FightUI

    public void SetImageNumber(
      int number, Image[] images, NumSpriteEnum numSpriteEnum, bool isCell, bool isShowZero)
    {

        // Splits number into one decimal digit per image, filling from the last image backwards.
        // Example with 4 images, 507 and isShowZero false: the digits become 0,5,0,7; the leading
        // 0 is hidden, the 5 sets isValid, and the inner 0 and the 7 are then shown. Digits beyond
        // the image count are dropped, so 12345 in 3 images shows 345. The value 0 with isShowZero
        // false hides every image.
        int[] num = new int[images.Length];
        for (int i = num.Length - 1; i >= 0; i--)
        {

            num[i] = number % 10;
            number = number / 10;
        }

        bool isValid = false;

        for (int i = 0; i < num.Length; i++)
        {
            if (num[i] > 0 || isShowZero || isValid)
            {
                isValid = true;
                images[i].sprite = GetnumberSprite(numSpriteEnum, num[i]);
                // isCell toggles the image's parent, so a digit cell's frame hides along with its
                // digit.
                if (isCell)
                {
                    images[i].transform.parent.gameObject.SetActive(true);
                }
                else
                {
                    images[i].gameObject.SetActive(true);
                }
            }
            else
            {
                if (isCell)
                {
                    images[i].transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    images[i].gameObject.SetActive(false);
                }
            }
        }
    }



    /// <summary>
    /// i is used directly as the index, so each sprite array must hold the digits 0 to 9 in order.
    /// </summary>
    Sprite GetnumberSprite(NumSpriteEnum numSpriteType, int i)
    {
        switch (numSpriteType)
        {
            case NumSpriteEnum.Yellow:
                return YellowNumSprites[i];
            case NumSpriteEnum.Red:
                return RedNumSprites[i];
            case NumSpriteEnum.White:
                return WhiteNumSprites[i];
            default:
                return YellowNumSprites[i];
        }
    }

    #endregion FightUI

    #region skill 技能释放
    //怒气技能
    public void VoilentAttack()
    {
        PageLog pageLog = new PageLog();
        pageLog.type = 2;
        pageLog.OriPage = "战斗界面";
        pageLog.GoalPage = "怒气技能";
        pageLog.remark = "主角" + PlayerManager.playmanager.curPlay.playType;
        Logment.self.setPageGoto(pageLog);
        // The rage skill fires only once curViolent has reached playViolent. Otherwise the nuqi
        // prompt is spawned from the UI pool at its own position.
        if (PlayerManager.playmanager.curPlay.curViolent >= PlayerManager.playmanager.curPlay.playViolent)
        {
            if (FightUI.fighUI)
            {
                FightUI.fighUI.canpause = true;
            }

            Data.GameRun = true;
            // A ViolentPre of 0 marks the first rage use. It is set to 1 in memory and in
            // PlayerPrefs under "violent", and the tip is hidden.
            if (Data.ViolentPre == 0)
            {
                PlayerPrefs.SetInt("violent", 1);
                Data.ViolentPre = 1;
                FightUI.fighUI.violentTip.SetActive(false);
            }
            showSkillUI();
            FightUI.fighUI.SetFalse(4);
            PlayerManager.playmanager.curPlay.skillsound[4].SetActive(true);
        }
        else
        {
            Data.Self.UiPool.Spawn(FightUI.fighUI.nuqi,FightUI.fighUI.nuqi.transform.position,Quaternion.identity);
        }
    }
    public void showSkillUI()
    {
        if (!PlayerManager.playmanager.curPlay.IsViolent)
        {
            // From Idle, Move or Attack, the current character's effect is shown and the player
            // and every enemy are frozen (Enemy.pause is static). After 1.5 scaled seconds,
            // waitTime lifts the freeze and calls SetViolent.
            if (PlayerManager.playmanager.curPlay._StateEnum == Player.StateEnum.Idle ||
              PlayerManager.playmanager.curPlay._StateEnum == Player.StateEnum.Move ||
              PlayerManager.playmanager.curPlay._StateEnum == Player.StateEnum.Attack)
            {
                skillUIeffect[PlayerManager.playmanager.curPlayer].SetActive(true);
                PlayerManager.playmanager.curPlay.pause = true;
                Enemy.pause = true;

                StartCoroutine(waitTime(1.5f));
            }
            // Pressed during a skill, no rage attack starts: the fight can still be paused.
            else if (FightUI.fighUI)
            {
                FightUI.fighUI.canpause = false;
            }
        }
    }
    IEnumerator waitTime(float s)
    {
        yield return new WaitForSeconds(s);
        PlayerManager.playmanager.curPlay.pause = false;
        Enemy.pause = false;
        skillUIeffect[PlayerManager.playmanager.curPlayer].SetActive(false);
        PlayerManager.playmanager.curPlay.SetViolent();
    }

    //紧急替换
    public void changeWeapon()
    {
        PlayerManager.playmanager.curPlay.SetChangeWeapon();
    }

    #endregion skill

    #region Event
    public void ButtExit()
    {
    }

    public void BossNum(int bossNum)
    {
        // Save-guard levels leave the markers alone. Otherwise each of the first bossNum panels
        // changes from its [0] sprite to the [1] sprite of the same set. A panel already showing a
        // [1] sprite matches no branch and stays as it is.
        if (NpcWave.npcWave.leveType == LevelType.SaveGuarder)
        {
            return;
        }
        for (int i = 0; i < bossNum; i++)
        {

            if (BossPanel[i].GetComponent<Image>().sprite == BossImg[0])
            {
                BossPanel[i].GetComponent<Image>().sprite = BossImg[1];
            }
            else if (BossPanel[i].GetComponent<Image>().sprite == EliteImg[0])
            {
                BossPanel[i].GetComponent<Image>().sprite = EliteImg[1];
            }
            else if (BossPanel[i].GetComponent<Image>().sprite == NormalImg[0])
            {
                BossPanel[i].GetComponent<Image>().sprite = NormalImg[1];
            }
        }
    }
    public void BossHead(int BossAmount)
    {
        // Every panel is reset to hidden with the normal [0] sprite, then the first BossAmount are
        // shown. BossAmount must not exceed BossPanel.Length.
        for (int i = 0; i < BossPanel.Length; i++)
        {
            BossPanel[i].SetActive(false);
            BossPanel[i].GetComponent<Image>().sprite = NormalImg[0];
        }
        for (int i = 0; i < BossAmount; i++)
        {
            BossPanel[i].gameObject.SetActive(true);
        }
    }

    public void Boss(int id)
    {
        // id is 1-based: Boss(1) marks BossPanel[0], which BossNum later switches to BossImg[1].
        BossPanel[id - 1].GetComponent<Image>().sprite = BossImg[0];
    }

    public void Elite(int id)
    {
        BossPanel[id - 1].GetComponent<Image>().sprite = EliteImg[0];
    }

    public void UIbloodshow(float hp, float mp = 0)
    {
        // In PvP, hp and mp go straight into fill amounts, so they are 0 to 1 values. Otherwise
        // only hp is used, and the enemy slider hides again once hp is 0 or below.
        if (PVPInterfaceManager.isPvP)
        {
            EnemyPlayHpSlider.fillAmount = hp;
            EnemyPlayMpSlider.fillAmount = mp;
        }
        else
        {
            enemyblood.gameObject.SetActive(true);
            enemyblood.value = hp;
            if (hp <= 0)
            {
                enemyblood.gameObject.SetActive(false);
            }
        }


    }
    /*---------------------------------------------------------------------combo-------------------------------------------------------*/
    public void showCombo()
    {
        ComboUI.gameObject.SetActive(true);

        SetImageNumber(Data.Self.CurComboNum, GamePanel.self.ComboNumImage, NumSpriteEnum.Red, false, false); //刷新combo
        combo.Play(0);
    }
    #endregion

    public void leavescene()
    {
        // Returns from the guide without loading a level. animatests[4] ends as the only active
        // entry, so the array needs at least five items. The UI clip is assigned after Stop but
        // not played here.
        leaveBt.SetActive(false);
        Self.Fightui.SetActive(false);
        PlayerPrefs.SetInt("isFirst", 1);

        AudioManager.self.Bgm.Stop();
        AudioManager.self.Bgm.clip = AudioManager.self.UIBGM;
        GuideUI.SetActive(false);
        for (int i = 0; i < animatests.Length; i++)
        {
            animatests[i].SetActive(false);
        }
        Self.animatests[4].SetActive(true);

        for (int i = 0; i < Self.pool._Targets.Length; i++)
        {
            for (int j = 0; j < Self.pool._Targets[i].SpawnObjs.Count; j++)
            {
                Self.pool._Targets[i].SpawnObjs[j].SetActive(false);
            }
        }




        DialogueUI.SetActive(false);
        TeachPanel.SetActive(false);
        // The guider point at guideCount is hidden and the last guider point is shown in its
        // place.
        NpcWave.npcWave.guiderPoints[Data.guideCount].SetActive(false);
        NpcWave.npcWave.guiderPoints[NpcWave.npcWave.guiderPoints.Length - 1].SetActive(true);
    }

    public void showIntenet()
    {
        onIntenetGift.SetActive(true);
    }

    public void clickGift()
    {
        // InitOperator runs 3 seconds later through init, whereas exitgift calls it at once.
        PaymentSDK.getInstance.setMobileNet();
        // Each click grants 100 gold, added to the stored "Gold" value, which GoodsManager then
        // reads back.
        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 100);
        GoodsManager.Instances.LoadGoods();
        StartCoroutine(init());
        onIntenetGift.SetActive(false);
    }

    public void exitgift()
    {
        PaymentSDK.getInstance.InitOperator();
        onIntenetGift.SetActive(false);
    }
    IEnumerator init()
    {
        yield return new WaitForSeconds(3);
        PaymentSDK.getInstance.InitOperator();
    }

    void Update()
    {
        // Escape is ignored while a payment is in progress or while the loading, teach or energy
        // panel is open.
        if (!Payment.self.isPaying && !Self.LoadingUI.activeSelf && !Self.Teach.activeSelf && ! AtmPowerUi.activeSelf && Input.GetKeyDown(KeyCode.Escape))
        {
            if (action.Count > 0)
            {
                action[action.Count - 1](); //判断什么退出
            }
            else if (mainUI.activeSelf)
            {
                TopInterface.self.ButtReturn();
            }
            else if (Fightui.activeSelf)
            {
                FightUI.fighUI.PauseGame();
            }
            else if (CoverUi.activeSelf)
            {
                Payment.self.ExitGame();
            }
        }

        // GetKey is true on every frame the key is held, so PauseGame repeats while Home stays
        // down in a fight.
        if (Input.GetKey(KeyCode.Home) && Fightui.activeSelf)
        {
            FightUI.fighUI.PauseGame();
        }
    }
}
