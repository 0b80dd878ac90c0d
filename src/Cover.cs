/*
 * Runs the title cover: each time it is enabled it stores itself in the static self, fills in the
 * player ID, hides the VIP and big-gift entries once PlayerPrefs mark them owned, and starts the
 * cover music and a chain of three two-second coroutines that swap character objects before
 * showing the cover. Button handlers then open or close the about, help, sound and code panels,
 * toggle music and sound, and either show the weekly-card reward or leave for the guide scene or
 * the main UI. CDKGet and CDKGet1 read a string array in which index 1 selects a reward case and
 * index 2 is a count, apply that reward and return a message held in the shared field s. The file
 * also holds a daily-gift panel that counts claims in PlayerPrefs, plus plain serializable holders
 * for gifts, dialogue and tween paths.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

//游戏开始后的大格斗场封面处理 包括封面展示，音效的调节，关于页面及游戏页面
public class Cover : MonoBehaviour {
    public Transform Butt_Srart;
    public float scale;
    public float time;
    public Transform Anim;
    public Transform Tailuo;
    public Transform Sailuo;
    public Transform Dijia;
    public Transform cover;
    public GameObject loadBt;
    /// <summary>
    /// Assigned in OnEnable, so it stays null until the first enable and afterwards points at
    /// whichever instance was enabled last.
    /// </summary>
    public static Cover self;
    public Text idtext;
    public GameObject[] gameSoundImage;
    public GameObject[] backGroundSoundImage;
    public RectTransform[] buttons;
    public GameObject aboutUI;
    public GameObject helpUI;
    public GameObject soundUI;
    public GameObject CDkeyUI;
    public InputField cdkeyInput;
    public Text CDKTips;
    /// <summary>
    /// Message shared by CDKGet and CDKGet1. It keeps its value between calls, so a call whose key
    /// matches no case returns the last message written, or null if none has been written yet.
    /// </summary>
    string s;
    public GameObject cdko;
    public GameObject Vip;
    public GameObject SuperG;
    public GameObject zhouka;//周卡
    public Text SurPlusDay;
    public static int mailcouts;
    public Text mails;
    /// <summary>
    /// Built lazily on the first CDKGet call and shared by all instances. It maps the incoming type
    /// code string to a case number in that method's switch.
    /// </summary>
    static Dictionary<string, int> dk;
    /// <summary>
    /// The same lazy lookup for CDKGet1, with just two keys.
    /// </summary>
    static Dictionary<string, int> dl;

    /// <summary>
    /// Unity calls OnEnable before Start, so self and the cover animation are already set up when
    /// this runs. The isGenerl flag comes from Loading off Android and from Payment on Android.
    /// </summary>
    void Start()
    {
        if(!Loading.isAndroid)
        {
            Loading.isGenerl = Loading.self.IsDuanxin;
        }
        else
        {
            Loading.isGenerl = Payment.self.GetIsGenerl();
        }
        // The operator is initialised only when the SDK reports a connection. Otherwise the UI
        // manager's internet notice is shown and initialisation is not retried here.
        if (PaymentSDK.getInstance.IsHaveInternet() == true)
        {
            PaymentSDK.getInstance.InitOperator();
        }
        else
        {
            UIManager.Self.showIntenet();
        }

        AldeniaManager.self.getAcyivityUI();




    }




    public void log()
    {
        SanLiuLing.instance.Log();

    }

    //开始按钮按下，进入地图选关
    public void ButtStart()
    {
        // The weekly-card panel takes over the start button only when all three tests pass: days
        // remain, today's day-of-year differs from the last claim day, and the "周卡" flag is 1.
        // Example: 3 days left, last claim on day 100, today is day 101, so the panel opens and
        // the method returns. The player has to press start again after BtnGet.
        if (PlayerPrefs.GetInt("zhoukaSurplusDay") > 0)
        {
            if (PlayerPrefs.GetInt("zhoukaToday") != DateTime.Today.DayOfYear)
            {
                if (PlayerPrefs.GetInt("周卡") == 1)
                {
                    ShowZhouka();
                    return;
                }

            }
        }
        AudioManager.self.Bgm.Stop();
        // A missing "isFirst" key reads as 0, so a fresh install goes to the guide scene and not
        // the main UI.
        if (PlayerPrefs.GetInt("isFirst", 0) ==0)
        {
            // The loading interface's name and first-run flag are set before the scene load call.
            LoadInterface.Names = "GuiderScene";
           UIManager.Self.leaveBt.SetActive(true);
            LoadInterface.isFirst = true;
            Application.LoadLevel("GuiderScene");
            UIManager.Self.LoadingUI.SetActive(true);
            // Deactivating this object also stops any coroutines still running on it, so an
            // unfinished cover animation is cut off. Enabling it again restarts the chain from
            // sailuo.
            this.gameObject.SetActive(false);
        }
        else
        {
            // Only the clip is swapped here. Playback was stopped above and is not restarted in
            // this method.
            AudioManager.self.Bgm.clip = AudioManager.self.UIBGM;
            UIManager.Self.mainUI.SetActive(true);
            this.gameObject.SetActive(false);
        }
    }
    void OnEnable()
    {
        // Both gift-box managers are asked to open their StartAd boxes on every enable, not only
        // the first one.
        DoubleGiftBoxDataManager.Instances.OpenDoubleGiftBox(Tp_GiftBoxPos.StartAd);
        ShowGiftsBoxManager.Instances.OpenGiftOnPos(Tp_GiftBoxPos.StartAd);

        self = this;
        idtext.text = "玩家ID：" + AldeniaManager.self.GetUserId();
        // Only the exact string "true" counts. A missing key reads as an empty string and leaves
        // the VIP entry visible.
        if (PlayerPrefs.GetString("isVip") == "true")
        {
            Vip.SetActive(false);
        }  
        // Because && short-circuits, the four purchase checks run only while BigGift is not yet
        // "true". Once all four read as bought, the flag is saved, so later enables skip the
        // checks.
        if(PlayerPrefs.GetString("BigGift")!="true"&& Loading.ReadisBuy("泰罗") &&  Loading.ReadisBuy("赛罗") && Loading.ReadisBuy("银河") && Loading.ReadisBuy("艾克斯") )
        {
            PlayerPrefs.SetString("BigGift", "true");
        }
        if (PlayerPrefs.GetString("BigGift") == "true")
        {
            SuperG.SetActive(false);
        }
        AudioManager.self.Bgm.clip = AudioManager.self.guiBGM;
        AudioManager.self.Bgm.Play();
        // The coroutine is started by name, which has to match the method name sailuo exactly.
        StartCoroutine("sailuo");
    }

    //封面动画
    IEnumerator sailuo()
    {
        yield return new WaitForSeconds(2f);
        Dijia.gameObject.SetActive(false);
        Sailuo.gameObject.SetActive(true);
        StartCoroutine("tailuo");
    }
    IEnumerator tailuo()
    {
        yield return new WaitForSeconds(2f);
        Sailuo.gameObject.SetActive(false);
        Tailuo.gameObject.SetActive(true);
        StartCoroutine("Cov");
    }
    IEnumerator Cov()
    {
        yield return new WaitForSeconds(2f);
        Anim.gameObject.SetActive(false);
        cover.gameObject.SetActive(true);
    }

    public void About()
    {
        aboutUI.SetActive(true);
    }
    public void CloseAbout()
    {
        aboutUI.SetActive(false);
    }
    public void CloseHelp()
    {
        helpUI.SetActive(false);
    }
    public void Help()
    {
        helpUI.SetActive(true);
    }
    public void Sound()
    {
        soundUI.SetActive(true);
    }
    public void CloseSound()
    {
        soundUI.SetActive(false);
    }

    /// <summary>
    /// The active state of buttons[0] serves as the toggle state. A close tween deactivates the
    /// buttons only when it completes, so a click during those 0.35 s still sees them active and
    /// calls closeButton again.
    /// </summary>
    public void clickButton()
    {
        if(!buttons[0].gameObject.activeSelf)
        {
            showButton();
        }
        else
        {
            closeButton();
        }
    }
    public void showButton()
    {
        for (int i=0;i<buttons.Length;i++)
        {
            buttons[i].gameObject.SetActive(true);
            // Each button slides to x = 108·(i+1) over 0.35 s. With three buttons the targets are
            // 108, 216 and 324.
            buttons[i].DOAnchorPos3D(new Vector3(108*(i+1), 0, 0), 0.35f);
        }

        // The last button's visibility is decided after the loop, so it can be hidden right after
        // being activated while its slide tween still runs.
        if(Payment.self.GetIsMoreGame() == true)
        {
            buttons[buttons.Length - 1].gameObject.SetActive(true);
        }
        else
        {
            buttons[buttons.Length - 1].gameObject.SetActive(false);
        }
    }
    public void closeButton()
    {
        for (int i = 0; i < buttons.Length; i++)
        {

           // The GameObject is copied into a local for each pass so that each completion callback
           // deactivates its own button. A C# for-loop variable is shared across passes, so
           // capturing i directly would leave every callback with the final value.
           GameObject ob= buttons[i].gameObject;
         
            // Each button tweens back to the origin and is deactivated only when its own tween
            // completes.
            buttons[i].DOAnchorPos3D(new Vector3(0, 0, 0), 0.35f).OnComplete( ()=>
            {
                ob.SetActive (false);
                
                });
        }

    }

    /// <summary>
    /// 控制背景音乐
    /// </summary>
    public void backsound()
    {
        // The current state is read from the audio source itself, not from a stored flag. Image 0
        // is shown while music plays and image 1 while it is stopped.
        if (AudioManager.self.Bgm.isPlaying)
        {
            AudioManager.self.Bgm.Stop();
            backGroundSoundImage[0].SetActive(false);
            backGroundSoundImage[1].SetActive(true);
        }
        else
        {
            AudioManager.self.Bgm.Play();
            backGroundSoundImage[0].SetActive(true);
            backGroundSoundImage[1].SetActive(false);
        }
    }

    /// <summary>
    /// 控制游戏音效
    /// </summary>
    public void gamesound()
    {
        // The state lives in the static AudioManager.isPlaySound and is not saved to PlayerPrefs
        // in this method. Image 0 marks sound on and image 1 marks it off.
        if (AudioManager.isPlaySound)
        {
            AudioManager.isPlaySound = false;
            gameSoundImage[0].SetActive(false);
            gameSoundImage[1].SetActive(true);
        }
        else
        {
            AudioManager.isPlaySound = true;
            gameSoundImage[0].SetActive(true);
            gameSoundImage[1].SetActive(false);
        }
    }
    /// <summary>
    /// 进入点击CDkey
    /// </summary>
    public void showCDkeyUI()
    {
        CDkeyUI.SetActive(true);
    }
    /// <summary>
    /// 关闭点击cdkey界面
    /// </summary>
    public void closeCDkey()
    {
        CDkeyUI.SetActive(false);
    }
    /// <summary>
    /// 兑换cdkey
    /// </summary>
    public void UseCdkey()
    {
        // The input text is passed on exactly as typed, empty included, with no trimming or checks
        // in this method.
        string tmpCdkey = cdkeyInput.text;
        AldeniaManager.self.getCdKey(tmpCdkey);



    }
 

    /// <summary>
    /// 进入客服中心
    /// </summary>
    public void showServ()
    {
        AldeniaManager.self.getCustomer();
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void exit()
    {
        Payment.self.ExitGame();
    }

    /// <summary>
    /// 跳转更多游戏
    /// </summary>
    public void More()
    {
        Payment.self.SetMoreGame();
    }

   /// <summary>
   /// Precondition: data must have at least two elements. Every case except 44 also parses data[2]
   /// with int.Parse, which throws for a missing or non-numeric value. Nothing is granted when
   /// data[1] is null or not a known key.
   /// </summary>
   public string  CDKGet(string[] data)
    {
        string[] cdkeyData = data;
        if (cdkeyData[1] != null)
        {
            if (dk == null)
            {
                // The keys are external type codes and the values are switch case numbers, in no
                // numeric order ("72" maps to 2 and "29" maps to 33). A new code needs both a new
                // entry and a case with an unused number. The capacity of 49 equals the entry
                // count.
                dk = new Dictionary<string, int>(49)
                {
                    {"1",0},
                    {"2",1},
                    {"72",2},
                    {"73",3},
                    {"3",4},
                    {"4",5},
                    {"5",6},
                    {"6",7},
                    {"7",8},
                    {"8",9},
                    {"9",10},
                    {"10",11},
                    {"11",12},
                    {"12",13},
                    {"13",14},
                    {"14",15},
                    {"15",16},
                    {"16",17},
                    {"17",18},
                    {"18",19},
                    {"19",20},
                    {"20",21},
                    {"21",22},
                    {"22",23},
                    {"23",24},
                    {"24",25},
                    {"25",26},
                    {"26",27},
                    {"27",28},
                    {"28",29},
                    {"31",30},
                    {"33",31},
                    {"35",32},
                    {"29",33},
                    {"57",34},
                    {"58",35},
                    {"59",36},
                    {"60",37},
                    {"63",38},
                    {"64",39},
                    {"65",40},
                    {"66",41},
                    {"67",42},
                    {"68",43},
                    {"100",44},
                    {"101",45},
                    {"102",46},
                    {"103",47},
                    {"104",48}

                };
            }
            int type;
            // An unknown key skips the switch, leaving s as it was.
            if (dk.TryGetValue( cdkeyData[1],out type))
            {
                switch (type)
                {
                    case 0:
                        // Example: data {…, "1", "20"} looks up key "1", picks case 0, adds 20
                        // diamonds and sets s to "钻石*20个  ".
                        s = "钻石*" + int.Parse(cdkeyData[2]) + "个  ";
                        GoodsManager.Instances.AddGoods(GoodsName.Diamond, int.Parse(cdkeyData[2]));
                        break;
                    case 1:
                        s = "金币*" + int.Parse(cdkeyData[2]) + "个  ";
                        GoodsManager.Instances.AddGoods(GoodsName.Gold, int.Parse(cdkeyData[2]));
                        break;
                    case 2:
                        s = "大经验书*" + int.Parse(cdkeyData[2]) + "个  ";
                        GoodsManager.Instances.AddGoods(GoodsName.BigBook, int.Parse(cdkeyData[2]));
                        break;
                    case 3:
                        s = "小经验书*" + int.Parse(cdkeyData[2]) + "个  ";
                        GoodsManager.Instances.AddGoods(GoodsName.SmallBook, int.Parse(cdkeyData[2]));
                        break;
                    case 4:
                        s = "宠物口粮*" + int.Parse(cdkeyData[2]) + "个  ";
                        // Pet food bypasses GoodsManager and is kept as a plain PlayerPrefs
                        // counter, "PetFood", which starts from 0 when absent.
                        PlayerPrefs.SetInt("PetFood", PlayerPrefs.GetInt("PetFood", 0) + int.Parse(cdkeyData[2]));
                        break;
                    case 5:
                        s = "锻造石*" + int.Parse(cdkeyData[2]) + "个  ";
                        GoodsManager.Instances.AddGoods(GoodsName.WeaponStone, int.Parse(cdkeyData[2]));
                        break;
                    case 6:
                        s = "紫宝石*" + int.Parse(cdkeyData[2]) + "个  ";
                        GoodsManager.Instances.AddGoods(GoodsName.PurpleS, int.Parse(cdkeyData[2]));
                        break;
                    case 7:
                        s = "蓝宝石*" + int.Parse(cdkeyData[2]) + "个  ";
                        GoodsManager.Instances.AddGoods(GoodsName.BlueS, int.Parse(cdkeyData[2]));
                        break;
                    case 8:
                        s = "红宝石*" + int.Parse(cdkeyData[2]) + "个  ";
                        GoodsManager.Instances.AddGoods(GoodsName.RedS, int.Parse(cdkeyData[2]));
                        break;
                    case 9:
                        s = "绿宝石*" + int.Parse(cdkeyData[2]) + "个  ";
                        GoodsManager.Instances.AddGoods(GoodsName.GreenS, int.Parse(cdkeyData[2]));
                        break;
                    case 10:
                        s = "黄宝石*" + int.Parse(cdkeyData[2]) + "个  ";
                        GoodsManager.Instances.AddGoods(GoodsName.YellowS, int.Parse(cdkeyData[2]));
                        break;

                    // For the equipment cases 11–28 and 30–33, the count appears only in the
                    // message. A single owned flag is saved, so any count has the same effect.
                    case 11:
                        s = "迪迦长剑*" + int.Parse(cdkeyData[2]) + "个  ";
                        Loading.SaveIsBuy("迪迦长剑", true);
                        break;
                    case 12:
                        s = "能量宽刃*" + int.Parse(cdkeyData[2]) + "个  ";
                        Loading.SaveIsBuy("能量宽刃", true);
                        break;
                    case 13:
                        s = "暗炎长剑*" + int.Parse(cdkeyData[2]) + "个  ";
                        Loading.SaveIsBuy("暗炎长剑", true);
                        break;
                    case 14:
                        s = "烈焰宽刃*" + int.Parse(cdkeyData[2]) + "个  ";
                        Loading.SaveIsBuy("烈焰宽刃", true);
                        break;
                    case 15:
                        s = "饥寒宽刃*" + int.Parse(cdkeyData[2]) + "个  ";
                        Loading.SaveIsBuy("饥寒宽刃", true);
                        break;
                    case 16:
                        s = "荣耀宽刃*" + int.Parse(cdkeyData[2]) + "个  ";
                        Loading.SaveIsBuy("荣耀宽刃", true);
                        break;

                    case 17:
                        s = "泰罗手环*" + int.Parse(cdkeyData[2]) + "个  ";
                        Loading.SaveIsBuy("泰罗手环", true);
                        break;
                    case 18:
                        s = "能量手环*" + int.Parse(cdkeyData[2]) + "个  ";
                        Loading.SaveIsBuy("能量手环", true);
                        break;
                    case 19:
                        s = "暗炎手环*" + int.Parse(cdkeyData[2]) + "个  ";
                        Loading.SaveIsBuy("暗炎手环", true);
                        break;
                    case 20:
                        s = "烈焰手环*" + int.Parse(cdkeyData[2]) + "个  ";
                        Loading.SaveIsBuy("烈焰手环", true);
                        break;
                    case 21:
                        s = "饥寒手环*" + int.Parse(cdkeyData[2]) + "个  ";
                        Loading.SaveIsBuy("饥寒手环", true);
                        break;
                    case 22:
                        s = "荣耀手环*" + int.Parse(cdkeyData[2]) + "个  ";
                        Loading.SaveIsBuy("荣耀手环", true);
                        break;

                    case 23:
                        s = "赛罗双刃*" + int.Parse(cdkeyData[2]) + "个  ";
                        Loading.SaveIsBuy("赛罗双刃", true);
                        break;
                    case 24:
                        s = "能量双刃*" + int.Parse(cdkeyData[2]) + "个  ";
                        Loading.SaveIsBuy("能量双刃", true);
                        break;
                    case 25:
                        s = "暗炎双刃*" + int.Parse(cdkeyData[2]) + "个  ";
                        Loading.SaveIsBuy("暗炎双刃", true);
                        break;
                    case 26:
                        s = "烈焰双刃*" + int.Parse(cdkeyData[2]) + "个  ";
                        Loading.SaveIsBuy("烈焰双刃", true);
                        break;
                    case 27:
                        s = "饥寒双刃*" + int.Parse(cdkeyData[2]) + "个  ";
                        Loading.SaveIsBuy("饥寒双刃", true);
                        break;
                    case 28:
                        s = "荣耀双刃*" + int.Parse(cdkeyData[2]) + "个  ";
                        Loading.SaveIsBuy("荣耀双刃", true);
                        break;

                    case 29:
                        s = "复活石*" + int.Parse(cdkeyData[2]) + "个  ";
                        GoodsManager.Instances.AddGoods(GoodsName.ReLiveStone, int.Parse(cdkeyData[2]));
                        break;
                    //-----------------4个奥特时刻-----------------------
                    case 30:
                        s = "梦比优斯气息*" + int.Parse(cdkeyData[2]) + "个  ";
                        Loading.SaveIsBuy("梦比优斯气息", true);
                        break;
                    case 31:
                        s = "银河火花*" + int.Parse(cdkeyData[2]) + "个  ";
                        Loading.SaveIsBuy("银河火花", true);
                        break;
                    case 32:
                        s = "奥特光环*" + int.Parse(cdkeyData[2]) + "个  ";
                        Loading.SaveIsBuy("奥特光环", true);
                        break;
                    case 33:
                        s = "泰罗徽章*" + int.Parse(cdkeyData[2]) + "个  ";
                        Loading.SaveIsBuy("泰罗徽章", true);
                        break;

                    // Each unit of the count adds 100 of each of the five gem kinds. A count of 2
                    // gives 200 of each. A count of zero or less adds nothing, but the message is
                    // still built.
                    case 34:
                        for (int i = 0; i < int.Parse(cdkeyData[2]); i++)
                        {
                            GoodsManager.Instances.AddGoods(GoodsName.PurpleS, 100);
                            GoodsManager.Instances.AddGoods(GoodsName.BlueS, 100);
                            GoodsManager.Instances.AddGoods(GoodsName.RedS, 100);
                            GoodsManager.Instances.AddGoods(GoodsName.GreenS, 100);
                            GoodsManager.Instances.AddGoods(GoodsName.YellowS, 100);
                        }
                        s = "宝石礼包*" + int.Parse(cdkeyData[2]) + "个  ";
                        break;

                    // Has the same effect as case 1, reached through the separate key "58".
                    case 35:
                        s = "金币*" + int.Parse(cdkeyData[2]) + "个  ";
                        GoodsManager.Instances.AddGoods(GoodsName.Gold, 
                            int.Parse(cdkeyData[2]));
                        break;
                    // BuyRole is called once whatever the count, so the count affects only the
                    // message.
                    case 36:
                        s = "赛罗*" + int.Parse(cdkeyData[2]) + "个  ";
                        RolesManager.Instances.BuyRole("赛罗");
                        break;
                    case 37:
                        s = "泰罗*" + int.Parse(cdkeyData[2]) + "个  ";
                        RolesManager.Instances.BuyRole("泰罗");
                        break;

                    // Gold is added in fixed packs, one call per count unit. A count of 3 adds
                    // 30000 three times, 90000 in all. Cases 39–43 follow the same pattern with
                    // their own pack sizes.
                    case 38:
                        for(int i = 0; i< int.Parse(cdkeyData[2]); i++)
                        {
                            GoodsManager.Instances.AddGoods(GoodsName.Gold, 30000);
                        }
                        s = "金币（30000）*" + int.Parse(cdkeyData[2]) + "个  ";
                        break;
                    case 39:
                        for (int i = 0; i < int.Parse(cdkeyData[2]); i++)
                        {
                            GoodsManager.Instances.AddGoods(GoodsName.Gold, 65000);
                        }
                        s = "金币（65000）*" + int.Parse(cdkeyData[2]) + "个  ";
                        break;
                    case 40:
                        for (int i = 0; i < int.Parse(cdkeyData[2]); i++)
                        {
                            GoodsManager.Instances.AddGoods(GoodsName.Diamond, 50);
                        }
                        s = "钻石（50）*" + int.Parse(cdkeyData[2]) + "个  ";
                        break;
                    case 41:
                        for (int i = 0; i < int.Parse(cdkeyData[2]); i++)
                        {
                            GoodsManager.Instances.AddGoods(GoodsName.Diamond, 110);
                        }
                        s = "钻石（110）*" + int.Parse(cdkeyData[2]) + "个  ";
                        break;
                    case 42:
                        for (int i = 0; i < int.Parse(cdkeyData[2]); i++)
                        {
                            GoodsManager.Instances.AddGoods(GoodsName.Diamond, 300);
                        }
                        s = "钻石（300）*" + int.Parse(cdkeyData[2]) + "个  ";
                        break;
                    case 43:
                        for (int i = 0; i < int.Parse(cdkeyData[2]); i++)
                        {
                            GoodsManager.Instances.AddGoods(GoodsName.Diamond, 650);
                        }
                        s = "钻石（650）*" + int.Parse(cdkeyData[2]) + "个  ";
                        break;
                    // This case never reads data[2], so a two-element array is enough here.
                    case 44:
                        PlayerPrefs.SetInt("PlayTimes", 130);
                        s = "跳过教程";
                        break;
                    // The parsed value replaces PassPoint instead of being added to it, so a
                    // smaller number lowers the saved progress.
                    case 45:
                        PlayerPrefs.SetInt("PassPoint", int.Parse(cdkeyData[2]));
                        s = "解锁到" + int.Parse(cdkeyData[2]) + "关";
                        break;
                    case 46:
                        GoodsManager.Instances.AddGoods(GoodsName.BlueBook, int.Parse(cdkeyData[2]));
                        s = "获得蓝色卷轴" + int.Parse(cdkeyData[2]) + "个";
                        break;
                    case 47:
                        GoodsManager.Instances.AddGoods(GoodsName.PurpleBook, int.Parse(cdkeyData[2]));
                        s = "获得紫色卷轴" + int.Parse(cdkeyData[2]) + "个";
                        break;
                    case 48:
                        GoodsManager.Instances.AddGoods(GoodsName.YellowBook, int.Parse(cdkeyData[2]));
                        s = "获得金色卷轴" + int.Parse(cdkeyData[2]) + "个";
                        break;



                }
            }


        }
        return s;
    }

   /// <summary>
   /// Same contract as CDKGet: "-1" sets PassPoint to 40 without reading data[2], while "1" sets it
   /// to the parsed data[2]. Any other key returns the previous s unchanged.
   /// </summary>
   public string CDKGet1(string[] data)
    {
        string[] cdkeyData = data;
        if (cdkeyData[1] != null)
        {
            if (dl == null)
            {
                dl = new Dictionary<string, int>(2)
                {
                    {"-1",0},
                    {"1",1},
                };
            }
            int type;
            if (dl.TryGetValue(cdkeyData[1],out type))
            {
                switch (type)
                {
                    case 0:
                        PlayerPrefs.SetInt("PassPoint", 40);
                        s = "全部解锁";
                        break;
                    case 1:
                        PlayerPrefs.SetInt("PassPoint", int.Parse(cdkeyData[2]));
                        s = "解锁到" + int.Parse(cdkeyData[2]) + "关";
                        break;


                   
                }
            }
            
        }
        return s;
    }
    void ShowZhouka()
    {
        // The remaining day count is written as text, and the attached NumberToImage component is
        // then asked to render it.
        SurPlusDay.text = PlayerPrefs.GetInt("zhoukaSurplusDay").ToString();
        SurPlusDay.GetComponent<NumberToImage>().SetNum2Image();
        zhouka.SetActive(true);
    }
   /// <summary>
   /// Pays 500 diamonds, takes one day off the remaining count and records today's day-of-year, so
   /// ButtStart will not show the panel again today. Example: 3 days left on day 101 leaves 2, with
   /// zhoukaToday at 101. At 0 days ButtStart's first test fails and the panel stops appearing.
   /// </summary>
   public void BtnGet()
    {
        GoodsManager.Instances.AddGoods(GoodsName.Diamond, 500);
        PlayerPrefs.SetInt("zhoukaSurplusDay", PlayerPrefs.GetInt("zhoukaSurplusDay") - 1);
        PlayerPrefs.SetInt("zhoukaToday", DateTime.Today.DayOfYear);
        zhouka.SetActive(false);
    }

    public void showActUI()
    {
        AldeniaManager.self.showactivity();
    }

    public void showmail()
    {
        AldeniaManager.self.showmail();
    }

}




/// <summary>
/// A daily-gift slot. For slots 0, 2 and 4, name is used as a PlayerPrefs key and num is the amount
/// added to it. image is switched on once the slot has been claimed.
/// </summary>
[System.Serializable]
public class Gift
{
    public GameObject text;
    public GameObject image;
    public string name;
    public int num;
}
/// <summary>
/// Daily-gift panel. The number of claims so far is saved under "Received" and the day-of-year of
/// the last claim under "DayNum". Enabling the panel rebuilds its display from these two keys, and
/// ButtGet pays the next slot.
/// </summary>
public class DayGiftFace : MonoBehaviour
{
    public Gift[] gift;
    public Image[] GiftImg;
    public GameObject[] CurrDay;
    public Sprite sprite;
    public GameObject buttGet;
    private int DayNum;
    private int Received;
    public Transform Today;
    public GameObject yilingqu;
    public GameObject Get;
    public Transform Get_get;
    Transform g;
    void OnEnable()
    {
        Received = PlayerPrefs.GetInt("Received", 0);
        // After six claims the panel shows claimed, whatever day the last claim was.
        if (Received > 5)
        {
            yilingqu.SetActive(true);
            buttGet.SetActive(false);
        }

        else if (PlayerPrefs.GetInt("DayNum") == DateTime.Today.DayOfYear)
        {

            yilingqu.SetActive(true);
            buttGet.SetActive(false);
        }


        else
        {
            yilingqu.SetActive(false);
            buttGet.SetActive(true);
        }
        // Every claimed slot is marked, and Today is moved under each claimed slot in turn, ending
        // on slot Received−1. Example: Received 3 marks slots 0–2 and leaves Today under
        // GiftImg[2]. With Received 0, Today stays where it is. gift and GiftImg need an entry for
        // each counted claim, up to seven.
        for (int i = 0; i < 7; i++)
        {
            if (i < Received)
            {
                gift[i].image.SetActive(true);
                Today.SetParent(GiftImg[i].transform);
                Today.localPosition = Vector3.zero;
                Today.localScale = Vector3.one;
            }
        }
        // Progress bands: 0–1 claims show CurrDay[0], 2–3 show CurrDay[1], and 4 or more show
        // CurrDay[2].
        if (Received < 2)
        {
            CurrDay[0].SetActive(true);
            CurrDay[1].SetActive(false);
            CurrDay[2].SetActive(false);
        }
        else if (Received < 4)
        {
            CurrDay[0].SetActive(false);
            CurrDay[1].SetActive(true);
            CurrDay[2].SetActive(false);
        }
        else
        {
            CurrDay[0].SetActive(false);
            CurrDay[1].SetActive(false);
            CurrDay[2].SetActive(true);
        }
    }
    /// <summary>
    /// 领取每日礼包
    /// </summary>
    public void ButtGet()
    {
        // Received is the index of the slot being claimed. Slots 0, 2 and 4 add the gift's num to
        // the PlayerPrefs key named by the gift. Slots 1, 3 and 5 grant fixed items. Example:
        // Received 2 adds gift[2].num to the key gift[2].name.
        switch (Received)
        {
            case 0: case 2: case 4:
                int temp = PlayerPrefs.GetInt(gift[Received].name);
                temp += gift[Received].num;
                PlayerPrefs.SetInt(gift[Received].name, temp);
                break;
            case 1:
                Loading.SaveIsBuy("烈焰宽刃", true);
                break;
            case 3:
                GoodsManager.Instances.AddGoods(GoodsName.PurpleS, 100);
                GoodsManager.Instances.AddGoods(GoodsName.BlueS, 100);
                GoodsManager.Instances.AddGoods(GoodsName.RedS, 100);
                GoodsManager.Instances.AddGoods(GoodsName.GreenS, 100);
                GoodsManager.Instances.AddGoods(GoodsName.YellowS, 100);
                break;
            case 5:
                Loading.SaveIsBuy("奥特光环", true);
                break;

        }
        // The diamond display is refreshed after every claim, whichever slot was paid.
        TopInterface.self.UpdateDiamond();
        PlayerPrefs.SetInt("DayNum", DateTime.Today.DayOfYear);
        // Only the saved count is increased. The field keeps the old value until the panel is
        // enabled again, so the copy below shows the slot just paid; the button is hidden so the
        // same day cannot be claimed again before the panel closes.
        PlayerPrefs.SetInt("Received", Received + 1);
        buttGet.SetActive(false);
        // A copy of the slot image just paid is placed under Get_get. SetGet then shows the Get
        // panel for two seconds before DeGet, called by name through Invoke, hides it and the
        // whole daily panel.
        g = Instantiate(GiftImg[Received].transform) as Transform;
        g.SetParent(Get_get);
        g.localPosition = Vector3.zero;
        g.localScale = Vector3.one;
        SetGet();
    }
    void SetGet()
    {
        Get.SetActive(true);
        Invoke("DeGet", 2f);
    }
    void DeGet()
    {
        Get.SetActive(false);
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Writes the same claim keys as ButtGet without paying any reward, sets PlayTimes to 109, and
    /// hides this panel and the UI manager's Teach object. Meizi is hidden only when a Teach
    /// instance exists.
    /// </summary>
    public void test()
    {

        PlayerPrefs.SetInt("DayNum", DateTime.Today.DayOfYear);
        PlayerPrefs.SetInt("Received", Received + 1);
        PlayerPrefs.SetInt("PlayTimes", 109);
        this.gameObject.SetActive(false);
        UIManager.Self.Teach.SetActive(false);
        if (Teach.self)
            Teach.self.Meizi.SetActive(false);
    }
    public void BtnExit()
    {
        this.gameObject.SetActive(false);
    }





}
/// <summary>
/// Pairs a UI Text with the string meant for it.
/// </summary>
[System.Serializable]
public class Content
{
    public Text diaText;
    public string content;
}
/// <summary>
/// A serializable list of text and content pairs.
/// </summary>
[System.Serializable]
public class Dialogue
{
    public Content[] conte;
}



/// <summary>
/// Serializable settings for a tween path: a start transform, the end transforms, a DOTween loop
/// type, a display time and a repeat count. PathLoop defaults to false and PTimes to -1.
/// </summary>
[System.Serializable]

public class PathList

{
    public bool PathLoop = false; //是否允许循环

    public DG.Tweening.LoopType PathType;

    public Transform StartPath;

    public Transform[] EndPath;

    public float Plife;  //显示时间

    public int PTimes = -1;
}
