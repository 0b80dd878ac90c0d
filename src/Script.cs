/*
 * Spawns enemy waves near the player and drives several popup and equipment screens that talk
 * through static fields and singletons. Each frame guide1 counts live enemies and releases the
 * next wave only while cancreat is set, placing each batch around the spawn area nearest the
 * player. The two gift-box managers parse underscore-separated argument strings into static
 * settings, which their UI classes read to decide clicks, buttons and which gift to show. AddGem
 * displays and saves the six gem grooves of five heroes from SnowDataManager.ATM_List, redrawing
 * when SnowDataManager.GrooveClear is raised.
 */
using System;
using System.Text;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Spawns waves per frame: waves[curwave].enemys is walked entry by entry, each entry waiting its
/// deley seconds before spawning count enemies of its level.
/// </summary>
public class guide1 : MonoBehaviour
{
    public bool norMalLevel;
    [Tooltip("过关条件")]
    public LevelType leveType;
    [Tooltip("场景限制怪物数量")]
    public int maxEnemyCount;
    /// <summary>
    /// Each Area transform is a spawn region whose children become the spawn points of the road
    /// with the same index.
    /// </summary>
    public Transform[] Area;
    public Road[] roads;
    //初始化可以将要生成的野怪丢入waves的数组中
    public EnemyWave[] waves; 

    /// <summary> 当前的波数 /// </summary>
    public static int curwave;
    /// <summary>
    /// Index of the next entry to spawn inside the current wave; reset to 0 when the wave finishes.
    /// </summary>
    private int curwaveindex;
    /// <summary> 当前怪物数量 /// </summary>
    public static int curEnemyNum;

    private int area;
    /// <summary>
    /// Smallest player-to-area distance seen since Start, starting at 100, so area only changes
    /// when some area is closer than every earlier measurement.
    /// </summary>
    private float distance;
    /// <summary>
    /// Seconds accumulated toward the current entry's deley; reset to 0 after each batch spawns.
    /// </summary>
    private float temptime;

    public static bool cancreat = false;//Boss动画播完后，边变为true
    public static bool iscreat = false; //当第一只Boss动画播完后，边变为true

    /// <summary>
    /// Resets the shared wave counters and rebuilds roads from the scene, replacing any roads
    /// assigned in the inspector.
    /// </summary>
    void Start()
    {
        curwave = 0;
        curEnemyNum = 0;
        curwaveindex = 0;
        distance = 100;
        // roads gets one entry per Area so roads[area] is valid for any area index chosen in
        // create.
        roads = new Road[Area.Length];

        for(int i = 0; i < roads.Length; i++)
            roads[i] = new Road();

        for(int i = 0; i < roads.Length; i++)
        {
            roads[i].roadPoint = new List<Transform>();
            for(int j = 0; j < Area[i].childCount; j++)
            {
                roads[i].roadPoint.Add(Area[i].GetChild(j));
            }
        }
    }

    /// <summary>
    /// Spawning runs only while the game is running and a current player exists, since create reads
    /// the player's position.
    /// </summary>
    void Update() 
    {
        if(Data.GameRun == true && PlayerManager.playmanager.curPlay != null)
        {
            create();
        }
    }

    /// <summary>
    /// Called once per frame; returns early when the enemy cap is reached, otherwise advances the
    /// spawn timer of the current wave.
    /// </summary>
    private void create()
    {
        // The live count comes from the enemy list each frame, so curEnemyNum is overwritten
        // rather than counted up and down.
        curEnemyNum = Data.Self._Enemys.Count;
        // Only an empty field re-arms spawning, and only after iscreat has been set elsewhere;
        // with 1 to maxEnemyCount-1 enemies, create neither re-arms nor stops an active wave.
        if(curEnemyNum <= 0)
        {
            if(iscreat == true)
            {
                cancreat = true;
            }   
        }
        else if(curEnemyNum >= maxEnemyCount)
        {
            // At or above the cap nothing spawns and temptime stops advancing until enemies are
            // removed.
            return;
        }
        if(cancreat ==true)//出怪间隔
        {
            // Picks the area nearest the player; with areas at 30 and 12 units and distance still
            // 100, area becomes the one at 12 and distance becomes 12.
            for(int i = 0; i < Area.Length; i++)
            {
                if(Vector3.Distance(Area[i].position, PlayerManager.playmanager.curPlay.ThisTF.position) < distance)
            	{
                    distance = Vector3.Distance(Area[i].position, PlayerManager.playmanager.curPlay.ThisTF.position);
                    area = i;
                }
            }

           // Reports the current wave number every frame while spawning is armed.
           UIManager.Self.BossNum(curwave);
            if(curwave < waves.Length)//波数
            {
                if(curwaveindex < waves[curwave].enemys.Length)//小怪数量
                {
                    if(temptime < waves[curwave].enemys[curwaveindex].deley)//每波怪的出怪间隔
                    {
                        temptime += Time.deltaTime;
                    }
                    else
                    {
                        // Spawns the whole batch in one frame once the delay has elapsed.
                        for(int i = 0; i < waves[curwave].enemys[curwaveindex].count; i++)
                        {
                            // Position is a random child point of the chosen road plus an integer
                            // offset; Random.Range with ints excludes the upper bound, so x and z
                            // offsets fall in -4..3.
                            Enemy b = UIManager.Self.pool.Spawn(waves[curwave].enemys[curwaveindex].enemy, roads[area].roadPoint[UnityEngine.Random.Range(0, roads[area].roadPoint.Count)].position + new Vector3(UnityEngine.Random.Range(-4, 4), 0, UnityEngine.Random.Range(-4, 4)), Quaternion.identity).GetComponent<Enemy>();
                            b.CurLevel = waves[curwave].enemys[curwaveindex].level;
                            b.data_instatiate();
                        };
                        // Clearing temptime makes the next entry wait its own full deley, measured
                        // from this spawn.
                        temptime = 0;
                        curwaveindex ++;
                    }
                }
                else
                {
                    // After the last entry the wave advances and cancreat drops, so the next wave
                    // waits until the field is empty again; once curwave reaches waves.Length
                    // nothing more spawns.
                    curwaveindex = 0;
                    curwave ++;
                    cancreat = false;
                }
            }
        }

    }

}


/// <summary>
/// Holds revive-popup settings in static fields so DeadGiftBoxUI can read them without a reference.
/// </summary>
public class DeadGiftBoxDataManager : MonoBehaviour 
{
    public static DeadGiftBoxDataManager self;

    public GameObject deadGiftBoxUI;

    public static int probability;

    public static float clickTimes;

    public static int showTimes;

    public static int showCount;

    private string deadGiftBoxArgs;

    /// <summary>
    /// Lazily finds the scene instance if Awake has not yet stored one.
    /// </summary>
    public static DeadGiftBoxDataManager Instances
    {
        get
        {
            if (self == null)
            {
                self = FindObjectOfType(typeof(DeadGiftBoxDataManager)) as DeadGiftBoxDataManager;
            }
            return self;
        }
    }
    void Awake()
    {
        self = this;
    }
    public void GetArgs(string args)
    {
        deadGiftBoxArgs = args;
        AnalysisArgs(deadGiftBoxArgs);
    }

    /// <summary>
    /// Expects "probability_clickTimes_showTimes", for example "30_10.5_2" giving 30, 10.5 and 2;
    /// fewer than three parts or non-numeric text throws.
    /// </summary>
    void AnalysisArgs(string args)
    {
        string[] str1 = args.Split('_');

        probability = int.Parse(str1[0]);
        // Invariant culture keeps a decimal point readable as "10.5" on any device locale.
        clickTimes = float.Parse(str1[1], System.Globalization.CultureInfo.InvariantCulture);
        showTimes = int.Parse(str1[2]);
    }
}
/// <summary>
/// Revive popup: a countdown bar drains over totalTime seconds while the player taps to fill a
/// heart; a full heart revives, and running out of time fails.
/// </summary>
public class DeadGiftBoxUI : MonoBehaviour
{
    public float totalTime;
    private float remainingTime;

    public Image redHreat;

    public Image progressLine;

    public Image[] timesNumImage;
    public Sprite[] timesNumSprite;

    public GameObject ClickButton;
    public GameObject BuyButton;

    /// <summary>
    /// Clicks made since the popup opened, compared against DeadGiftBoxDataManager.clickTimes.
    /// </summary>
    int count;

    public static DeadGiftBoxUI self;

    void OnEnable()
    {
        self = this;

        // OnEnable resets every state, so each time the popup is shown starts a fresh attempt.
        redHreat.fillAmount = 0f;
        progressLine.fillAmount = 1f;

        remainingTime = totalTime;

        count = 0;

        ClickButton.SetActive(true);
        BuyButton.SetActive(false);
    }

    public void BtnClick()
    {
        // Each click adds 0.05, so 20 clicks fill the heart unless the click button is swapped out
        // first.
        redHreat.fillAmount += 0.05f;
        if (redHreat.fillAmount >= 1f)
        {
            ReviveSuccess();
        }
        else
        {
            count += 1;
            // With clickTimes 10, the tenth click leaves the heart at 0.5 and replaces the click
            // button with the buy button.
            if (count >= DeadGiftBoxDataManager.clickTimes)
            {
                ClickButton.SetActive(false);
                BuyButton.SetActive(true);
            }
        }
    }

    public void BtnBuyGift()
    {
        PopWindow.Instance.SetPayPoint(201, string.Empty);
    }

    public void ReviveSuccess()
    {
        Debug.Log("succ");
        FailUI.self.Revive();
        gameObject.SetActive(false);
    }

    public void ReviveFail()
    {
        Debug.Log("fail");
        gameObject.SetActive(false);
        FailUI.self.CRevive();
    }

    public void BtnExit()
    {
        ReviveFail();
    }

    void Update()
    {
        if(progressLine.fillAmount > 0)
        {
            // The bar drops by deltaTime/totalTime per frame; with totalTime 10 it empties after
            // about 10 seconds.
            progressLine.fillAmount -= Time.deltaTime / totalTime;
            remainingTime -= Time.deltaTime;
            // Two-digit display: the cast happens before division, so remainingTime 23.7 shows
            // sprite 2 then sprite 3; timesNumSprite needs at least ten entries.
            timesNumImage[0].sprite = timesNumSprite[(int)remainingTime / 10];
            timesNumImage[1].sprite = timesNumSprite[(int)remainingTime % 10];

            // Failing deactivates the popup, which ends these Update calls.
            if (progressLine.fillAmount <= 0)
            {
                ReviveFail();
            }
        }
    }
}
/// <summary>
/// One parsed gift-box rule: which gift variant to show, at which screen position, with what chance
/// and how many more times.
/// </summary>
public class DoubleGiftBoxInfo
{
    public int boxType;
    public int boxPosition;
    public int boxProbability;
    public int boxShowTimes;
}
public class DoubleGiftBoxDataManager : MonoBehaviour
{
    public GameObject DoubleGiftBoxUI;

    /// <summary>
    /// Static, so parsed rules persist across scenes and every GetArgs call appends to it.
    /// </summary>
    public static List<DoubleGiftBoxInfo> doubleGiftBoxList = new List<DoubleGiftBoxInfo>();

    public static int boxType;

    public static DoubleGiftBoxDataManager self;

    private string DoubleGiftArgs;

    public static DoubleGiftBoxDataManager Instances
    {
        get
        {
            if (self == null)
            {
                self = FindObjectOfType(typeof(DoubleGiftBoxDataManager)) as DoubleGiftBoxDataManager;
            }
            return self;
        }
    }
    void Awake()
    {
        self = this;
    }

    public void GetArgs(string args)
    {
        DoubleGiftArgs = args;
        AnalysisArgs(DoubleGiftArgs);
    }

    void AnalysisArgs(string s)
    {
        // Records are comma-separated, each "type_position_probability_showTimes";
        // "1_4_50_2,2_5_30_1" yields two rules, for positions 4 and 5.
        string[] str1 = s.Split(',');
        for (int i = 0; i < str1.Length; i++)
        {
            string[] str2 = str1[i].Split('_');

            DoubleGiftBoxInfo boxInfo = new DoubleGiftBoxInfo();
            boxInfo.boxType = int.Parse(str2[0]);
            boxInfo.boxPosition = int.Parse(str2[1]);
            boxInfo.boxProbability = int.Parse(str2[2]);
            boxInfo.boxShowTimes = int.Parse(str2[3]);

            doubleGiftBoxList.Add(boxInfo);
        }
    }

    /// <summary>
    /// Returns the index of the first rule for pos, or -1 when none matches.
    /// </summary>
    int GetDoubleGiftBox(int pos)
    {
        int i = -1;
        for (int j = 0; j < doubleGiftBoxList.Count; j++)
        {
            if (doubleGiftBoxList[j].boxPosition == pos)
            {
                i = j;
                break;
            }
        }
        return i;
    }

    /// <summary>
    /// Shows the gift popup at screen pos only if every gate passes, then logs the page jump and
    /// uses up one show of that rule.
    /// </summary>
    public void OpenDoubleGiftBox(int pos)
    {
        // These stored purchase flags suppress the popup entirely.
        if (PlayerPrefs.GetString("isShouchong") == "true" || PlayerPrefs.GetString("YetBuy") == "true")
        {
            return;
        }

        int index = GetDoubleGiftBox(pos);
        if(index == -1)
        {
            return;
        }

        // Also needs auto-open enabled and some network reachability.
        if(!Loading.AutoOpenWindow || Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        // Range(0,100) returns 0..99 and the popup shows when the roll is not above
        // boxProbability; with 50, rolls 0..50 pass, 51 of 100.
        if(UnityEngine.Random.Range(0, 100) > doubleGiftBoxList[index].boxProbability)
        {
            return;
        }
        Debug.Log(pos);
        //log
        PageLog logInfo = new PageLog();
        logInfo.type = 1;
        // Positions 1 to 5 map to origin page names; any other pos leaves OriPage unset.
        switch (pos)
        {
            case 1:
                logInfo.OriPage = "封面界面";
                break;
            case 2:
                logInfo.OriPage = "人物选择界面";
                break;
            case 3:
                logInfo.OriPage = "关卡选择界面";
                break;
            case 4:
                logInfo.OriPage = "战斗失败界面";
                break;
            case 5:
                logInfo.OriPage = "战斗胜利界面";
                break;
        }
        logInfo.GoalPage = "首冲礼包界面";
        logInfo.remark = string.Empty;
        Logment.self.setPageGoto(logInfo);

        DoubleGiftBoxUI.SetActive(true);

        boxType = doubleGiftBoxList[index].boxType;
        // boxType is stored before the decrement so the UI reads the rule that just fired.
        doubleGiftBoxList[index].boxShowTimes -= 1;

        // A rule is removed only when its count reaches exactly 0, so a rule starting at 1 shows
        // once.
        if(doubleGiftBoxList[index].boxShowTimes == 0)
        {
            doubleGiftBoxList.RemoveAt(index);
        }
    }

}

/// <summary>
/// Gift popup flow: the free first gift is shown, and claiming it reveals either the second free
/// gift or the paid offer, depending on boxType.
/// </summary>
public class DoubleGiftBoxUI : MonoBehaviour
{

    public GameObject Gift1;
    public GameObject Gift2;
    public GameObject Gift3;
    public GameObject ExitButton;


    int count;

    /// <summary>
    /// Every opening restarts at the first gift with the exit button hidden.
    /// </summary>
    void OnEnable()
    {
        Gift1.SetActive(true);
        Gift2.SetActive(false);
        Gift3.SetActive(false);
        ExitButton.SetActive(false);
    }

    /// <summary>
    /// Grants one WeaponStone and 100 Gold in PlayerPrefs, then reloads goods so the new totals are
    /// picked up.
    /// </summary>
    public void BtnGetFreeGift1()
    {
        PlayerPrefs.SetInt("WeaponStone", PlayerPrefs.GetInt("WeaponStone") + 1);
        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 100);
        GoodsManager.Instances.LoadGoods();

        if (TopInterface.self)
        {
            TopInterface.self.UpdateGold();
        }

        ExitButton.SetActive(true);

        // boxType 1 leads to Gift2; every other value leads to Gift3.
        if (DoubleGiftBoxDataManager.boxType == 1)
        {
            Gift1.SetActive(false);
            Gift2.SetActive(true);
        }
        else
        {
            Gift1.SetActive(false);
            Gift3.SetActive(true);
        }



    }

    /// <summary>
    /// Grants one Diamond and 100 Gold, then closes the popup.
    /// </summary>
    public void BtnGetFreeGift2()
    {
        PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") + 1);
        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 100);
        GoodsManager.Instances.LoadGoods();


        if (TopInterface.self)
        {
            TopInterface.self.UpdateDiamond();
        }

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Logs the page jump first, then opens payment point 202.
    /// </summary>
    public void BtnBuyGift()
    {
        PageLog logInfo = new PageLog();
        logInfo.type = 2;
        logInfo.OriPage = "连弹礼包界面";
        logInfo.GoalPage = "购买首充礼包按键";
        logInfo.remark = string.Empty;
        Logment.self.setPageGoto(logInfo); 
        
        PopWindow.Instance.SetPayPoint(202, string.Empty);
    }
    public void BtnExit()
    {
        gameObject.SetActive(false);
    }
}
/// <summary>
/// Inspector references for the visuals of one gem slot.
/// </summary>
[Serializable]
public class Groove
{
    public Image picture;
    public Image name;
    public Image GemLv;
    public GameObject ParticalBig;
    public GameObject ParticalSmall;
}

/// <summary>
/// Gem-equip screen for one hero at a time: shows six grooves from that hero's gem list, lets the
/// player cycle heroes and persists all five heroes' lists to PlayerPrefs.
/// </summary>
public class AddGem : MonoBehaviour
{
	public Groove[] groove;
	public GameObject[] Heros;
	/// <summary>
	/// Hero index 0..4 into SnowDataManager.ATM_List and Heros; static so other screens can read
	/// the hero being edited.
	/// </summary>
	public static int GemListID = 0;
	public static int GrooveID = 0;
	public List<BlessData> GrooveList = new List<BlessData>();
	public UnityEngine.UI.Text power;

    void OnEnable()
	{
		if (PlayerPrefs.GetInt("PlayTimes") == 4)
		{
			Teach.num = 11;
			UIManager.Self.Teach.SetActive(true);
		}
		// FigureInterface.atm.id is 1-based, so id 3 selects hero index 2.
		GemListID = FigureInterface.atm.id - 1;
		SnowManager.inAddGemScene = true;
		SetHeros(GemListID);
		GrooveList = SnowDataManager.ATM_List[GemListID];
		ArrangeGroove();
    }

    /// <summary>
    /// Hides every package-related object when the screen closes, so it never stays open over other
    /// screens.
    /// </summary>
    void OnDisable()
    {
		SnowManager.getInstance().PackageScene.SetActive(false);
		SnowManager.inAddGemScene = false;
		SnowManager.getInstance().Close.SetActive(false);
		SnowManager.getInstance().Equip.SetActive(false);
		SnowManager.getInstance().IsLocked.SetActive(false);
		SnowManager.getInstance().UnLocked.SetActive(false);
		SnowManager.getInstance().Barrierlayer.SetActive(false);
    }
    void Start()
    {
    }

	/// <summary>
	/// Shows only the hero model matching id and updates the power label; Heros needs at least
	/// Loading.atm.Length entries.
	/// </summary>
	void SetHeros(int id)
	{
		for(int i = 0; i < Loading.atm.Length; i++)
			Heros[i].SetActive(id == i);
		power.text = RolesManager.Instances.CalculateRolePower(id).ToString();
	}

	/// <summary>
	/// Redraws all six slots from GrooveList; GrooveList must hold six entries, with null meaning
	/// an empty slot.
	/// </summary>
	public void ArrangeGroove()
	{
        int i;
		// Clearing particles first guarantees only the current gem colors show effects.
		for(i=0;i<6;i++)
        {
			groove[i].ParticalBig.SetActive(false);
			groove[i].ParticalSmall.SetActive(false);
        }
        for (i = 0; i < 6; i++)
        {
			if(GrooveList[i] != null)
			{
				groove[i].picture.sprite = SnowDataManager.getInstance().StonePicture[GrooveList[i].id-1];
				groove[i].picture.gameObject.SetActive(true);
				groove[i].picture.SetNativeSize();
				groove[i].name.sprite = SnowDataManager.getInstance().StoneName[GrooveList[i].id-1];
				groove[i].name.gameObject.SetActive(true);
				groove[i].name.SetNativeSize();
                // setLevel runs before SoulStoneLv is read so the level sprite reflects the gem's
                // current experience.
                SnowDataManager.getInstance().setLevel(GrooveList[i]);
                groove[i].GemLv.sprite = SnowDataManager.getInstance().StoneLv[GrooveList[i].SoulStoneLv-1];
                groove[i].GemLv.gameObject.SetActive(true);
				groove[i].GemLv.SetNativeSize();
				// Color 3 gets the small particle effect and color 4 the big one; other colors
				// show none.
				if (GrooveList[i].color == 3)
				{
					groove[i].ParticalSmall.SetActive(true);
				}
				else if (GrooveList[i].color == 4)
				{
					groove[i].ParticalBig.SetActive(true);
				}
				else
				{
					groove[i].ParticalBig.SetActive(false);
					groove[i].ParticalSmall.SetActive(false);
				}
			}
			else
			{
				// An empty slot hides all visuals and drops sprites so nothing from the previous
				// hero remains.
				groove[i].picture.sprite = null;
				groove[i].picture.gameObject.SetActive(false);
				groove[i].name.sprite = null;
				groove[i].name.gameObject.SetActive(false);
				groove[i].GemLv.sprite = null;
				groove[i].GemLv.gameObject.SetActive(false);
				groove[i].ParticalBig.SetActive(false);
				groove[i].ParticalSmall.SetActive(false);
			}
        }
    }
    //将列表中的祝福存储
    public void GrooveDataStore()
    {
        // Keys are a per-hero prefix plus slot number 1..6, covering heroes 0 to 4.
        for(int i=1;i<=6;i++)
        {
			//迪迦
            if (SnowDataManager.ATM_List[0][i-1] != null)
            {
                PlayerPrefs.SetInt("dijialist" + i, SnowDataManager.ATM_List[0][i-1].id);
                PlayerPrefs.SetInt("dijialistexp" + i, SnowDataManager.ATM_List[0][i-1].totalExp);
            }
            else
            {
                // An empty slot stores id 0 and leaves its exp key unchanged.
                PlayerPrefs.SetInt("dijialist" + i, 0);
            }
			//泰罗
			if (SnowDataManager.ATM_List[1][i-1] != null)
			{
				PlayerPrefs.SetInt("tailuolist" + i, SnowDataManager.ATM_List[1][i-1].id);
				PlayerPrefs.SetInt("tailuolistexp" + i, SnowDataManager.ATM_List[1][i-1].totalExp);
			}
			else
			{
				PlayerPrefs.SetInt("tailuolist" + i, 0);
			}
			//赛罗
			if (SnowDataManager.ATM_List[2][i-1] != null)
			{
				PlayerPrefs.SetInt("sailuolist" + i, SnowDataManager.ATM_List[2][i-1].id);
				PlayerPrefs.SetInt("sailuolistexp" + i, SnowDataManager.ATM_List[2][i-1].totalExp);
			}
			else
			{
				PlayerPrefs.SetInt("sailuolist" + i, 0);
			}
            //银河
            if (SnowDataManager.ATM_List[3][i-1] != null)
            {
                PlayerPrefs.SetInt("yinhelist" + i, SnowDataManager.ATM_List[3][i-1].id);
                PlayerPrefs.SetInt("yinhelistexp" + i, SnowDataManager.ATM_List[3][i-1].totalExp);
            }
            else
            {
                PlayerPrefs.SetInt("yinhelist" + i, 0);
            }
            //艾克斯
            if (SnowDataManager.ATM_List[4][i-1] != null)
            {
                PlayerPrefs.SetInt("aikesilist" + i, SnowDataManager.ATM_List[4][i-1].id);
                PlayerPrefs.SetInt("aikesilistexp" + i, SnowDataManager.ATM_List[4][i-1].totalExp);
            }
            else
            {
                PlayerPrefs.SetInt("aikesilist" + i, 0);
            }

        }
    }
    //群屏幕开凹槽的监听事件
    public void GrooveButton(int i)
	{
		// Remembers the clicked slot before opening the package, so the chosen gem can go into it.
		GrooveID = i;
        // Hero 0 always opens the package; the others open it only if owned, otherwise a tip popup
        // appears with PayPoint -1.
        switch(GemListID)
        {
		case 0:
            SnowManager.getInstance().PackageScene.SetActive(true);
			// The package panel is moved to z -1000 each time it opens.
			SnowManager.getInstance().PackageScene.transform.localPosition = new Vector3(0, 0, -1000);
			SnowManager.getInstance().Close.SetActive(true);
			SnowManager.getInstance().Barrierlayer.SetActive(true);
			break;
		case 1:
			if (Loading.ReadisBuy("泰罗"))
			{
				SnowManager.getInstance().PackageScene.SetActive(true);
				SnowManager.getInstance().PackageScene.transform.localPosition = new Vector3(0, 0, -1000);
				SnowManager.getInstance().Close.SetActive(true);
				SnowManager.getInstance().Barrierlayer.SetActive(true);
			}
			else
			{
				PopWindow.PayPoint = -1;
				PopWindow.Tips = "请先购买泰罗奥特曼！";
				UIManager.Self.PopWindow.SetActive(true);
			}
			break;
		case 2:
			if (Loading.ReadisBuy("赛罗"))
			{
				SnowManager.getInstance().PackageScene.SetActive(true);
				SnowManager.getInstance().PackageScene.transform.localPosition = new Vector3(0, 0, -1000);
				SnowManager.getInstance().Close.SetActive(true);
				SnowManager.getInstance().Barrierlayer.SetActive(true);
			}
			else
			{
				PopWindow.PayPoint = -1;
				PopWindow.Tips = "请先购买赛罗奥特曼！";
				UIManager.Self.PopWindow.SetActive(true);
			}
			break;
        case 3:
            if (Loading.ReadisBuy("银河"))
            {
                SnowManager.getInstance().PackageScene.SetActive(true);
                SnowManager.getInstance().PackageScene.transform.localPosition = new Vector3(0, 0, -1000);
                SnowManager.getInstance().Close.SetActive(true);
                SnowManager.getInstance().Barrierlayer.SetActive(true);
            }
            else
            {
                PopWindow.PayPoint = -1;
                PopWindow.Tips = "请先购买银河奥特曼！";
                UIManager.Self.PopWindow.SetActive(true);
            }
            break;
        case 4:
            if (Loading.ReadisBuy("艾克斯"))
            {
                SnowManager.getInstance().PackageScene.SetActive(true);
                SnowManager.getInstance().PackageScene.transform.localPosition = new Vector3(0, 0, -1000);
                SnowManager.getInstance().Close.SetActive(true);
                SnowManager.getInstance().Barrierlayer.SetActive(true);
            }
            else
            {
                PopWindow.PayPoint = -1;
                PopWindow.Tips = "请先购买X奥特曼！";
                UIManager.Self.PopWindow.SetActive(true);
            }
            break;
        }
    }
	//点击进入祝福界面
	public void BlessButton()
	{
		SnowManager.getInstance().AddGemScene.SetActive(false);
		SnowManager.getInstance().BlessScene.SetActive(true);
		//log 强化界面—>祝福界面
		if (PlayerPrefs.GetInt("PlayTimes") == 4)
		{
			Teach.num = 12;
			UIManager.Self.Teach.SetActive(true);
		}
		PageLog logInfo = new PageLog();
		logInfo.type = 1;
		logInfo.OriPage = "祝福装备界面";
		logInfo.GoalPage = "祝福界面";
		logInfo.remark = AldeniaManager.self.GetUserId();
		Logment.self.setPageGoto(logInfo);
	}
	/// <summary>
	/// Cycles to the previous hero, wrapping from 0 to 4.
	/// </summary>
	public void GoLeft()
	{
		for(int i = 0; i < Heros.Length; i++)
			Heros[i].SetActive(false);
		GemListID --;
		if(GemListID == -1)
		{
			GemListID = 4;
		}
		Heros[GemListID].SetActive(true);
		GrooveList = SnowDataManager.ATM_List[GemListID];
		power.text = RolesManager.Instances.CalculateRolePower(GemListID).ToString();
		ArrangeGroove();
	}
	public void GoRight()
	{
		for(int i = 0; i < Heros.Length; i++)
			Heros[i].SetActive(false);
		// Cycles to the next hero, wrapping from 4 to 0.
		GemListID ++;
		if(GemListID == 5)
		{
			GemListID = 0;
		}
		Heros[GemListID].SetActive(true);
		power.text = RolesManager.Instances.CalculateRolePower(GemListID).ToString();
		GrooveList = SnowDataManager.ATM_List[GemListID];
		ArrangeGroove();
	}
    /// <summary>
    /// Polls a flag set elsewhere; clearing it first makes each request redraw, save and recompute
    /// power once.
    /// </summary>
    void Update()
    {
		if (SnowDataManager.GrooveClear)
		{
			SnowDataManager.GrooveClear = false;
			ArrangeGroove();
			GrooveDataStore();
			power.text = RolesManager.Instances.CalculateRolePower(GemListID).ToString();
		}
    }
}
/// <summary>
/// Inspector references for the visuals of one package item entry.
/// </summary>
[Serializable]
public class Package
{
    public Image picture;
    public Image name;
    public Image lockicon;
    public Image SoulStoneLv;
    public Image IsChosen;
	public GameObject ParticalBig;
	public GameObject ParticalSmall;
}
