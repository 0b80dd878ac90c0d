/*
 * Connects the game to an Android SDK class through AndroidJavaClass and turns the SDK's JSON
 * replies into game state. Awake stores the instance in the static self, keeps it across scene
 * loads, creates the Java class only on Android, and then requests the pack settings. On other
 * platforms mJavaClass stays null, so SDK calls are skipped and getters return placeholder text.
 * Requests pass the name of a method on this component, and those methods parse the replies. Flags
 * and gift box settings go to statics and other managers, item lists go to GoodsManager or
 * PlayerPrefs, and PvP data goes to PVPDataManager.
 */
using System;
using UnityEngine;
using DG.Tweening;
using LitJson;

public class AldeniaManager : MonoBehaviour {

	/// <summary>
	/// Handle to the SDK class. It is set only by Initialize on Android and stays null elsewhere;
	/// every SDK call below checks it first.
	/// </summary>
	AndroidJavaClass mJavaClass;
    /// <summary>
    /// Feature flags that getPacksListBack fills in from the pack reply. They start false, and a
    /// reply value of "0" sets them true. No code here sets them back to false.
    /// </summary>
    public static bool levelbananer;
    public static bool characterbananer;
    public static bool weaponbananer;
    public static bool failbananer;
    public static bool soundbananer;
    public static bool showweapon;
    public static bool showButton;
    public static bool ShowBtUI;
    public static bool ShowGiftsbox;
	
	/// <summary>
	/// Static access point for other scripts. Awake sets it, so it is null before this component
	/// wakes.
	/// </summary>
	public static AldeniaManager self;
	string NickName;
    string callBackStr;
    string s;
    /// <summary>
    /// Application id passed to the SDK's init call. It is public, so the value set in the
    /// Inspector overrides this default.
    /// </summary>
    public int appId = 253;
    public string[] ChannelIDs;
    /// <summary>
    /// Starts as an empty array rather than null, so readers get a length of zero until a pack
    /// reply fills it.
    /// </summary>
    public static string[] SpecialGiftBox = new string[] { };
    /// <summary>
    /// Cache for getChannelID. It stays empty until the SDK returns a non-empty id.
    /// </summary>
    private string channelId = string.Empty;

    void Start()
    {
        
    }
	
	/// <summary>
	/// Order matters here: Initialize must create mJavaClass before getPacksList runs, or the pack
	/// request is skipped.
	/// </summary>
	void Awake()
	{
		self = this;
		// Keeps this object, and so the callback target, alive across scene loads.
		DontDestroyOnLoad(this.gameObject);
		Initialize();
        getPacksList();
    }
    /// <summary>
    /// Asks the SDK for pack settings. The second argument is the name of the method on this
    /// component that handles the reply, so it must stay in step with getPacksListBack if that
    /// method is renamed.
    /// </summary>
    public void getPacksList()
    {
        if (mJavaClass !=null)
        {
            mJavaClass.CallStatic("getPacksListT", "getPacksListBack");
        }
    }

    /// <summary>
    /// Parses the pack reply, which carries its settings under "param". Each setting is applied
    /// only when its key appears in the text.
    /// </summary>
    public void getPacksListBack(string backStr)
    {
        Debug.Log(backStr);
        // A null or empty reply leaves every flag and gift box setting unchanged.
        if (string.IsNullOrEmpty(backStr))
            return;
        
        JsonData jsonDataBan = JsonMapper.ToObject(backStr);
        JsonData jsondataParam = jsonDataBan["param"];
        // The Contains tests below search the whole raw reply text, not only the keys under param.
        // Any place the word appears, including inside a value, lets the lookup run.
        string cStr = backStr;
        
        

        // Example: {"param":{"characterbananer":"0"}} sets characterbananer to true. Any other
        // value leaves the flag as it was.
        if (cStr.Contains("characterbananer"))
        {
            if (jsondataParam["characterbananer"].ToString() == "0")
                characterbananer = true;
        }

        if (cStr.Contains("weaponbananer"))
        {
            if (jsondataParam["weaponbananer"].ToString() == "0")
                weaponbananer = true;
        }
        
        if (cStr.Contains("levelbananer"))
        {
            if (jsondataParam["levelbananer"].ToString() == "0")
                levelbananer = true;
        }

        if (cStr.Contains("failbananer"))
        {
            if (jsondataParam["failbananer"].ToString() == "0")
                failbananer = true;
        }

        if (cStr.Contains("soundbananer"))
        {
            if (jsondataParam["soundbananer"].ToString() == "0")
                soundbananer = false;
        }


        // The setting is a comma-separated list. For example, "a,b,c" gives three entries, and
        // Loading gets a data array of length 3 to fill.
        if (cStr.Contains("SpecialGiftBox"))
        {
            if (jsondataParam["SpecialGiftBox"].ToString().Length != 0)
            {
                SpecialGiftBox = jsondataParam["SpecialGiftBox"].ToString().Split(',');
                // Copies the list into Loading and sizes its data array before
                // AnalysisSpecialGiftBox runs, so that method sees a matching length. Loading.self
                // must already exist at this point.
                Loading.SpecialGiftBox = SpecialGiftBox;
                Loading.specialGiftBox = new SpecialGiftBoxData[SpecialGiftBox.Length];
                Loading.self.AnalysisSpecialGiftBox();
            }
        }

        // The gift box settings below are passed as raw strings to their managers, which do their
        // own parsing. An empty value skips the call.
        if (cStr.Contains("DeadGiftBox"))
        {
            if (jsondataParam["DeadGiftBox"].ToString().Length != 0)
            {
                DeadGiftBoxDataManager.Instances.GetArgs(jsondataParam["DeadGiftBox"].ToString());  
            }
        }

        if(cStr.Contains("DoubleGiftBox"))
        {
            if(jsondataParam["DoubleGiftBox"].ToString().Length != 0)
            {
                DoubleGiftBoxDataManager.Instances.GetArgs(jsondataParam["DoubleGiftBox"].ToString());
            }
        }

        // These flags follow the same rule as the flags above: only "0" sets them to true.
        if(cStr.Contains("showweapon"))
        {
            if (jsondataParam["showweapon"].ToString() == "0")
                showweapon = true;
        }

        if (cStr.Contains("showButton"))
        {
            if (jsondataParam["showButton"].ToString() == "0")
                showButton = true;
        }

        if (cStr.Contains("ShowBtUI"))
        {
            if (jsondataParam["ShowBtUI"].ToString() == "0")
                ShowBtUI = true;
        }

        if(cStr.Contains("ShowGiftsbox"))
        {
            if(jsondataParam["ShowGiftsbox"].ToString().Length != 0)
            {
                ShowGiftsBoxManager.Instances.GetArgs(jsondataParam["ShowGiftsbox"].ToString());
            }
        }
        
    }

    /// <summary>
    /// Returns the shared SDK handle, which is null on platforms other than Android.
    /// </summary>
    public AndroidJavaClass getCls()
    {
        return mJavaClass;
    }
	
	/// <summary>
	/// Builds the SDK handle and initializes it with the current Android activity. Anywhere else,
	/// nothing happens.
	/// </summary>
	public void Initialize()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
            Debug.Log("Aldeniamanager Initialize");
			mJavaClass = new AndroidJavaClass("com.aldenia.gamecenter.sdk.offline.api.SdkAPI");
            
			// The activity is read from UnityPlayer.currentActivity. The using blocks release
			// these JNI references once the init call returns, while mJavaClass is kept for later
			// calls.
			using (AndroidJavaClass unityActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject activity = unityActivity.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					mJavaClass.CallStatic("initAPIT", activity, appId, string.Empty);
				}
			}

		}
	}
	
	/// <summary>
	/// Returns the nickname with a display prefix. Without the SDK, the same prefix is returned
	/// with asterisks.
	/// </summary>
	public string getNickName()
	{
		if (mJavaClass != null)
		{
			NickName =  mJavaClass.CallStatic<string>("getNickNameT");
            Debug.Log(NickName);
            return "玩家昵称：" + NickName;
		}
        return "玩家昵称：******";
	}

    /// <summary>
    /// Lazily fetches and caches the channel id. Once it is non-empty, later calls return the cache
    /// without calling the SDK. An empty result is fetched again on the next call.
    /// </summary>
    public string getChannelID()
    {
        if (string.IsNullOrEmpty(channelId) && mJavaClass != null)
            channelId = mJavaClass.CallStatic<string>("getChannelId");
        return channelId;
    }

    /// <summary>
    /// Hides the load button on the cover screen. Cover.self must exist when this is called.
    /// </summary>
    public void LoginQHSuccess()
    {
       Cover.self.loadBt.SetActive(false);
    }

    /// <summary>
    /// Returns the SDK user id, or asterisks when there is no SDK.
    /// </summary>
    public string GetUserId()
    {
        if (mJavaClass != null)
            return mJavaClass.CallStatic<string>("getUid");
        return "******";
    }

	
	/// <summary>
	/// Sends a new nickname to the SDK. The reply goes to updateNameBack, named by the last
	/// argument.
	/// </summary>
	public void updateNickName(string nickName)
	{
		if (mJavaClass != null)
		{
			mJavaClass.CallStatic("updateNickNameT",nickName,"updateNameBack");
		}
    }
    /// <summary>
    /// Forwards the reply unchanged to PVPDataManager for parsing.
    /// </summary>
    public void updateNameBack(string str)
    {

        PVPDataManager.Instances.AnalysisNickName(str);
    }
	
	/// <summary>
	/// Redeems a code through the SDK, with the reply going to getCdkeyBack. Without the SDK, the
	/// code dialog is closed at once so the UI is not left waiting.
	/// </summary>
	public void getCdKey(string cdkey)
	{
		if(mJavaClass != null)
		{
			mJavaClass.CallStatic("getCDKeyT",cdkey,"getCdkeyBack");
		}
		else
		{
			Cover.self.closeCDkey();
		}
	}

    /// <summary>
    /// Handles the code reply: {"status":..,"data":[..]}. A status of 1 builds a reward text from
    /// the data entries; any other status shows a failure popup. Either way, the code dialog is
    /// closed at the end.
    /// </summary>
    public void getCdkeyBack(string backStr)
    {
        JsonData jsonData = JsonMapper.ToObject(backStr);

        int status=(int)jsonData["status"];
        
            // s is shared with addData and addData1, which append to it. It must be cleared here
            // or text from an earlier redemption would carry over.
            s = string.Empty;
 
        if (status == 1)
        {
            JsonData jsonDataArr = jsonData["data"];
            // Each entry is an underscore-separated string chosen by its first field. For example,
            // "1_2_500" splits into ["1","2","500"] and goes to addData, entries starting with "3"
            // go to addData1, and any other prefix is ignored.
            for (int i = 0; i < jsonDataArr.Count; i++)
            {
                string data = jsonDataArr[i].ToString();
                string[] dataarr = data.Split('_');
                if (dataarr[0] == "1")
                {
                    addData(dataarr);
                }
                else if (dataarr[0] == "3")
                {
                    addData1(dataarr);
                }

            }

            // Shows the combined text built from all entries. If no entry matched, this is an
            // empty string.
            Cover.self.CDKTips.text = s;
            Cover.self.cdko.gameObject.SetActive(true);
        }
        else
        {
            PopWindow.Tips = "兑换失败！";
            // A PayPoint of -1 is set along with the tips text before the popup is activated.
            PopWindow.PayPoint = -1;
            UIManager.Self.PopWindow.SetActive(true);
        
        }
        Cover.self.closeCDkey();
        
    }
    /// <summary>
    /// Splits a comma-separated list and passes only entries whose first field is "1" to addData.
    /// Those entries are appended to s.
    /// </summary>
    void addDataGive(string giveData)
    {
        string[] dataArr = giveData.Split(',');
        for (int i = 0; i < dataArr.Length; i++)
        {
            string[] dataarr = dataArr[i].Split('_');
            if (dataarr[0] == "1")
            {
                addData(dataarr);
            }
        }
        
    }

    /// <summary>
    /// Appends the text that Cover builds for one entry to the shared buffer s.
    /// </summary>
    void addData(string[] data)
    {
        s = s + Cover.self.CDKGet(data);
    }
    void addData1(string[] data)
    {
        s = s + Cover.self.CDKGet1(data);
    }

    /// <summary>
    /// Requests rank data by type. The reply is named for getRankBack.
    /// </summary>
    public void getAddRank(string type)
	{
		if(mJavaClass != null)
		{
			mJavaClass.CallStatic("getAddRankT",type,"getRankBack");
		}
	}
	
	void getRankBack(string str)
	{
	}

    /// <summary>
    /// Sends one run's results to the SDK, with uploadRankDataT called first and then each value
    /// set in turn. Nothing is sent without the SDK.
    /// </summary>
    public void setGameData(int score, int time, int distance, int deadRoadName, int otherScore, int baseScore) {
        if (mJavaClass != null) {
            mJavaClass.CallStatic("uploadRankDataT", string.Empty);
            mJavaClass.CallStatic("setGameScore", score);
            mJavaClass.CallStatic("setGameTime", time);
            mJavaClass.CallStatic("setGameDistance", distance);
            mJavaClass.CallStatic("setGameDeadRoadName", deadRoadName);

            mJavaClass.CallStatic("setGameOtherScore", otherScore);
            mJavaClass.CallStatic("setGameBaseScore", baseScore);
        }
    }

    /// <summary>
    /// Pushes player stats to the SDK. prop is a comma list of id_amount_0 triples using the same
    /// item ids as addUserItem.
    /// </summary>
    public void setActivityUI(int score, int dayCharge, int totalPrice, int level, string prop) {
        if(mJavaClass != null) {
            mJavaClass.CallStatic("setPlayerScore", score);
            mJavaClass.CallStatic("setPlayerDayCharge", dayCharge);
            mJavaClass.CallStatic("setPlayerTotalPrice", totalPrice);
            mJavaClass.CallStatic("setPlayerLevel", level);
            mJavaClass.CallStatic("setPlayerDropCount", prop);
        }
    }

    public void getAcyivityUI() {
        if(mJavaClass != null) {
            // Sends zeros for the stats and the current balances as prop. For example, with 120
            // diamonds, 5000 gold and 3 relive stones, the prop string is
            // "1_120_0,2_5000_0,28_3_0". It then opens the ad page.
            setActivityUI(0, 0, 0, 0, "1_" + GoodsManager.Diamond + "_0,2_" + GoodsManager.Gold + "_0,28_" + GoodsManager.ReLiveStone + "_0");
            mJavaClass.CallStatic("getAdPage");
        }
    }

    /// <summary>
    /// Reads chargeId from the JSON and starts that purchase. The same JSON is applied through
    /// addUserItem only when Payment runs the completion callback.
    /// </summary>
    void discount(string value)
    {
        JsonData jsonData = JsonMapper.ToObject(value);
        int chargeId = (int)jsonData["chargeId"];
        Payment.self.SetBuy(chargeId, delegate() {
            addUserItem(value);
        });
    }

    /// <summary>
    /// Maps the channel id to 0, 1 or 2. An empty id, "9999999" and any id not listed all give 2;
    /// "0002160" gives 0 and "1000000" gives 1.
    /// </summary>
    public int JudgeChannel()
    {
        channelId = getChannelID();
        if (string.IsNullOrEmpty(channelId))
            return 2;
        if (channelId == "9999999")//测试
            return 2;
        if (channelId == "0002160")
            return 0;
        else if (channelId == "1000000")
            return 1;
        return 2;
    }

    /// <summary>
    /// 渠道检测
    /// </summary>
    /// <returns></returns>
    public bool JudgeChannel_2()
    {
        // Returns true for an empty or unlisted id and false for the four listed ids. For
        // "9999999" the result depends on the network: false when unreachable, true otherwise.
        channelId = getChannelID();
        if (string.IsNullOrEmpty(channelId)) 
            return true;
        if (channelId == "9999999") {
            if (Application.internetReachability == NetworkReachability.NotReachable)
                return false;
            else
                return true;
        }
        else if (channelId == "0002160" || channelId == "1000000" || channelId == "2000000" || channelId == "0001582")
            return false;
        else
            return true;
    }

    /// <summary>
    /// Returns true only when the channel id equals "0002391". Like the other checks, this may
    /// fetch and cache the id first.
    /// </summary>
    public bool Xiaomi()
    {
        channelId = getChannelID();
        if (channelId == "0002391") {
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Returns true for any of three listed channel ids and false otherwise, including when the id
    /// is empty.
    /// </summary>
    public bool UUC() {
        channelId = getChannelID();
        if (channelId == "0002353" || channelId == "0002354" || channelId == "0002346") {
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Asks the SDK to show the ad assigned to the given UI position.
    /// </summary>
    public void showActivityPanel(int uiPos)
    {
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("showInitAdByPositionT",uiPos);
        }
    }
	
	/// <summary>
	/// Refreshes the player stats first so the activity page sees current balances. The call's
	/// result is only logged.
	/// </summary>
	public void showactivity()
	{
        setActivityUI(0, 0, 0, 0, "1_" + GoodsManager.Diamond + "_0,2_" + GoodsManager.Gold + "_0,28_" + GoodsManager.ReLiveStone + "_0");
		//打开活动界面
		if(mJavaClass != null)
		{
			if(mJavaClass.CallStatic<bool>("getActivityPage"))
			{
				Debug.Log("hava activity");
			}
			else
			{
				Debug.Log("no activity");
			}
		}
	}
	
	/// <summary>
	/// Sends the SDK a fixed file path under Application.dataPath. The path parameter is not read.
	/// </summary>
	public void activityIconPath(string path)
	{
		if(mJavaClass != null)
		{
			mJavaClass.CallStatic("activityIconPath",Application.dataPath + "/ACTUI.jpg");
		}
	}

    /// <summary>
    /// Applies an item list from JSON "data", for example "x_2_500,x_65_3". Field 0 is not read,
    /// field 1 picks the item, and field 2 is the amount. That example adds 500 gold and then three
    /// packs of 50 diamonds, so 150 diamonds in total.
    /// </summary>
    public void addUserItem(string value)
    {
        JsonData jsonData = JsonMapper.ToObject(value);
        string items = jsonData["data"].ToString();
        Debug.Log(items);
        // An entry with fewer than two fields throws at itemId[1]. A non-numeric amount throws
        // FormatException from int.Parse, which stops the loop partway, so earlier entries stay
        // applied.
        string[] itemArr = items.Split(',');
        for (int i = 0; i < itemArr.Length; i++)
        {
            string item = itemArr[i];
            
            string[] itemId = item.Split('_');
            switch (itemId[1])
            {
                case "1"://钻石
                    {
                        // Plain currency and material ids add field 2 directly through
                        // GoodsManager.
                        GoodsManager.Instances.AddGoods(GoodsName.Diamond, int.Parse(itemId[2]));
                    }
                    break;
                case "2":
                    {
                        GoodsManager.Instances.AddGoods(GoodsName.Gold, int.Parse(itemId[2]));
                    }
                    break;
                case "72":
                    {
                        GoodsManager.Instances.AddGoods(GoodsName.BigBook, int.Parse(itemId[2]));
                    }
                    break;
                case "73":
                    {
                        GoodsManager.Instances.AddGoods(GoodsName.SmallBook, int.Parse(itemId[2]));

                    }
                    break;
                case "3":
                    {
                        // Pet food is kept only as a PlayerPrefs counter, so it is read and
                        // written back with the amount added.
                        PlayerPrefs.SetInt("PetFood", PlayerPrefs.GetInt("PetFood", 0) + int.Parse(itemId[2]));
                    }
                    break;
                case "4":
                    {
                        GoodsManager.Instances.AddGoods(GoodsName.WeaponStone, int.Parse(itemId[2]));
                    }
                    break;
                case "5":
                    {
                        GoodsManager.Instances.AddGoods(GoodsName.PurpleS, int.Parse(itemId[2]));
                    }
                    break;
                case "6":
                    {
                        GoodsManager.Instances.AddGoods(GoodsName.BlueS, int.Parse(itemId[2]));
                    }
                    break;
                case "7":
                    {
                        GoodsManager.Instances.AddGoods(GoodsName.RedS, int.Parse(itemId[2]));
                    }
                    break;
                case "8":
                    {
                        GoodsManager.Instances.AddGoods(GoodsName.GreenS, int.Parse(itemId[2]));
                    }
                    break;
                case "9":
                    {
                        GoodsManager.Instances.AddGoods(GoodsName.YellowS, int.Parse(itemId[2]));
                    } break;
                //新添加
                case "10":
                    {
                        // Unlock ids record the named item as bought through Loading.SaveIsBuy.
                        // The amount field is not read, so a count above 1 has the same effect as
                        // 1.
                        Loading.SaveIsBuy("迪迦长剑", true);
                    }
                    break;
                case "11":
                    {
                        Loading.SaveIsBuy("能量宽刃", true);
                    }
                    break;
                case "12":
                    {
                        Loading.SaveIsBuy("暗炎长剑", true);
                    }
                    break;
                case "13":
                    {
                        Loading.SaveIsBuy("烈焰宽刃", true);
                    }
                    break;
                case "14":
                    {
                        Loading.SaveIsBuy("饥寒宽刃", true);
                    }
                    break;
                case "15":
                    {
                        Loading.SaveIsBuy("荣耀宽刃", true);
                    }
                    break;
                case "16":
                    {
                        Loading.SaveIsBuy("泰罗手环", true);
                    }
                    break;
                case "17":
                    {
                        Loading.SaveIsBuy("能量手环", true);
                    }
                    break;
                case "18":
                    {
                        Loading.SaveIsBuy("暗炎手环", true);
                    }
                    break;
                case "19":
                    {
                        Loading.SaveIsBuy("烈焰手环", true);
                    }
                    break;
                case "20":
                    {
                        Loading.SaveIsBuy("饥寒手环", true);
                    }
                    break;
                case "21":
                    {
                        Loading.SaveIsBuy("荣耀手环", true);
                    }
                    break;
                case "22":
                    {
                        Loading.SaveIsBuy("赛罗双刃", true);
                    }
                    break;
                case "23":
                    {
                        Loading.SaveIsBuy("能量双刃", true);
                    }
                    break;
                case "24":
                    {
                        Loading.SaveIsBuy("暗炎双刃", true);
                    }
                    break;
                case "25":
                    {
                        Loading.SaveIsBuy("烈焰双刃", true);
                    }
                    break;
                case "26":
                    {
                        Loading.SaveIsBuy("饥寒双刃", true);
                    }
                    break;
                case "27":
                    {
                        Loading.SaveIsBuy("荣耀双刃", true);
                    }
                    break;
                case "28":
                    {
                        GoodsManager.Instances.AddGoods(GoodsName.ReLiveStone, int.Parse(itemId[2]));
                    } break;
                case "31":
                    {
                        Loading.SaveIsBuy("梦比优斯气息", true);
                    } break;
                case "33":
                    {
                        Loading.SaveIsBuy("银河火花", true);
                    } break;
                case "35":
                    {
                        Loading.SaveIsBuy("奥特光环", true);
                    } break;
                case "29":
                    {
                        Loading.SaveIsBuy("泰罗徽章", true);
                    }
                    break;
                // Pack ids 63 to 68 repeat a fixed grant once per unit of field 2. For example,
                // "x_64_2" makes two calls adding 65000 gold each, for 130000 in total. An amount
                // of 0 or less grants nothing.
                case "63":
                    {
                        int count = 0;
                        for (int j = 0; j < int.Parse(itemId[2]); j++)
                        {

                            GoodsManager.Instances.AddGoods(GoodsName.Gold, 30000);
                            count++;
                        }


                    }
                    break;
                case "64":
                    {
                        for (int j = 0; j < int.Parse(itemId[2]); j++)
                        {
                            GoodsManager.Instances.AddGoods(GoodsName.Gold, 65000);
                        }
                    }
                    break;
                case "65":
                    {
                        for (int j = 0; j < int.Parse(itemId[2]); j++)
                        {
                            GoodsManager.Instances.AddGoods(GoodsName.Diamond, 50);
                        }
                    }
                    break;
                case "66":
                    {
                        for (int j = 0; j < int.Parse(itemId[2]); j++)
                        {
                            GoodsManager.Instances.AddGoods(GoodsName.Diamond, 110);
                        }
                    }
                    break;
                case "67":
                    {
                        for (int j = 0; j < int.Parse(itemId[2]); j++)
                        {
                            GoodsManager.Instances.AddGoods(GoodsName.Diamond, 300);
                        }
                    }
                    break;
                case "68":
                    {
                        for (int j = 0; j < int.Parse(itemId[2]); j++)
                        {
                            GoodsManager.Instances.AddGoods(GoodsName.Diamond, 650);
                        }
                    }
                    break;
                // Sets PlayTimes to 100 rather than adding to it, whatever the amount field says.
                case "100"://无限生命
                    {
                        PlayerPrefs.SetInt("PlayTimes", 100);
                    }
                    break;
                // Unknown item ids are skipped without error.
                default:
                    break;
            
            }
        }
    }

    /// <summary>
    /// Uses the same item table as addUserItem but applies it only when "status" is 1. Any other
    /// status changes nothing.
    /// </summary>
    public void giveUserReward(string value)
    {
        JsonData jsonData = JsonMapper.ToObject(value);
        int status = (int)jsonData["status"];
        // The entry format and parsing failures are the same as in addUserItem: field 1 is the id
        // and field 2 the amount.
        if (status == 1)
        {
                       string items = jsonData["data"].ToString();
        Debug.Log(items);
        string[] itemArr = items.Split(',');
        for (int i = 0; i < itemArr.Length; i++)
        {
            string item = itemArr[i];
            
            string[] itemId = item.Split('_');
            switch (itemId[1])
            {
                case "1"://钻石
                    {
                        GoodsManager.Instances.AddGoods(GoodsName.Diamond, int.Parse(itemId[2]));
                    }
                    break;
                case "2":
                    {
                        GoodsManager.Instances.AddGoods(GoodsName.Gold, int.Parse(itemId[2]));
                    }
                    break;
                case "72":
                    {
                        GoodsManager.Instances.AddGoods(GoodsName.BigBook, int.Parse(itemId[2]));
                    }
                    break;
                case "73":
                    {
                        GoodsManager.Instances.AddGoods(GoodsName.SmallBook, int.Parse(itemId[2]));

                    }
                    break;
                case "3":
                    {
                        PlayerPrefs.SetInt("PetFood", PlayerPrefs.GetInt("PetFood", 0) + int.Parse(itemId[2]));
                    }
                    break;
                case "4":
                    {
                        GoodsManager.Instances.AddGoods(GoodsName.WeaponStone, int.Parse(itemId[2]));
                    }
                    break;
                case "5":
                    {
                        GoodsManager.Instances.AddGoods(GoodsName.PurpleS, int.Parse(itemId[2]));
                    }
                    break;
                case "6":
                    {
                        GoodsManager.Instances.AddGoods(GoodsName.BlueS, int.Parse(itemId[2]));
                    }
                    break;
                case "7":
                    {
                        GoodsManager.Instances.AddGoods(GoodsName.RedS, int.Parse(itemId[2]));
                    }
                    break;
                case "8":
                    {
                        GoodsManager.Instances.AddGoods(GoodsName.GreenS, int.Parse(itemId[2]));
                    }
                    break;
                case "9":
                    {
                        GoodsManager.Instances.AddGoods(GoodsName.YellowS, int.Parse(itemId[2]));
                    } break;
                //新添加
                case "10":
                    {
                        Loading.SaveIsBuy("迪迦长剑", true);
                    }
                    break;
                case "11":
                    {
                        Loading.SaveIsBuy("能量宽刃", true);
                    }
                    break;
                case "12":
                    {
                        Loading.SaveIsBuy("暗炎长剑", true);
                    }
                    break;
                case "13":
                    {
                        Loading.SaveIsBuy("烈焰宽刃", true);
                    }
                    break;
                case "14":
                    {
                        Loading.SaveIsBuy("饥寒宽刃", true);
                    }
                    break;
                case "15":
                    {
                        Loading.SaveIsBuy("荣耀宽刃", true);
                    }
                    break;
                case "16":
                    {
                        Loading.SaveIsBuy("泰罗手环", true);
                    }
                    break;
                case "17":
                    {
                        Loading.SaveIsBuy("能量手环", true);
                    }
                    break;
                case "18":
                    {
                        Loading.SaveIsBuy("暗炎手环", true);
                    }
                    break;
                case "19":
                    {
                        Loading.SaveIsBuy("烈焰手环", true);
                    }
                    break;
                case "20":
                    {
                        Loading.SaveIsBuy("饥寒手环", true);
                    }
                    break;
                case "21":
                    {
                        Loading.SaveIsBuy("荣耀手环", true);
                    }
                    break;
                case "22":
                    {
                        Loading.SaveIsBuy("赛罗双刃", true);
                    }
                    break;
                case "23":
                    {
                        Loading.SaveIsBuy("能量双刃", true);
                    }
                    break;
                case "24":
                    {
                        Loading.SaveIsBuy("暗炎双刃", true);
                    }
                    break;
                case "25":
                    {
                        Loading.SaveIsBuy("烈焰双刃", true);
                    }
                    break;
                case "26":
                    {
                        Loading.SaveIsBuy("饥寒双刃", true);
                    }
                    break;
                case "27":
                    {
                        Loading.SaveIsBuy("荣耀双刃", true);
                    }
                    break;
                case "28":
                    {
                        GoodsManager.Instances.AddGoods(GoodsName.ReLiveStone, int.Parse(itemId[2]));
                    } break;
                case "31":
                    {
                        Loading.SaveIsBuy("梦比优斯气息", true);
                    } break;
                case "33":
                    {
                        Loading.SaveIsBuy("银河火花", true);
                    } break;
                case "35":
                    {
                        Loading.SaveIsBuy("奥特光环", true);
                    }break;
                case "29":
                    {
                        Loading.SaveIsBuy("泰罗徽章", true);
                    }
                    break;
                case "63":
                    {
                        int count = 0;
                        for (int j = 0; j < int.Parse(itemId[2]); j++)
                        {

                            GoodsManager.Instances.AddGoods(GoodsName.Gold, 30000);
                            count++;
                        }


                    }
                    break;
                case "64":
                    {
                        for (int j = 0; j < int.Parse(itemId[2]); j++)
                        {
                            GoodsManager.Instances.AddGoods(GoodsName.Gold, 65000);
                        }
                    }
                    break;
                case "65":
                    {
                        for (int j = 0; j < int.Parse(itemId[2]); j++)
                        {
                            GoodsManager.Instances.AddGoods(GoodsName.Diamond, 50);
                        }
                    }
                    break;
                case "66":
                    {
                        for (int j = 0; j < int.Parse(itemId[2]); j++)
                        {
                            GoodsManager.Instances.AddGoods(GoodsName.Diamond, 110);
                        }
                    }
                    break;
                case "67":
                    {
                        for (int j = 0; j < int.Parse(itemId[2]); j++)
                        {
                            GoodsManager.Instances.AddGoods(GoodsName.Diamond, 300);
                        }
                    }
                    break;
                case "68":
                    {
                        for (int j = 0; j < int.Parse(itemId[2]); j++)
                        {
                            GoodsManager.Instances.AddGoods(GoodsName.Diamond, 650);
                        }
                    }
                    break;
                case "100"://无限生命
                    {
                        PlayerPrefs.SetInt("PlayTimes", 100);
                    }
                    break;
                default:
                    break;
            
            }
        }
        }
    }

    /// <summary>
    /// Removes items listed in "data" when "status" is 1, using the id_amount layout of
    /// addUserItem. Ids not listed here fall to default and change nothing, including the unlock
    /// ids 10 to 35, 28 and 100.
    /// </summary>
    public void reduceUserItems(string value)
    {
        JsonData jsonData = JsonMapper.ToObject(value);
        int status = (int)jsonData["status"];
        if (status == 1)
        {

            string items = jsonData["data"].ToString();
            Debug.Log(items);
            string[] itemArr = items.Split(',');
            for (int i = 0; i < itemArr.Length; i++)
            {
                string item = itemArr[i];

                string[] itemId = item.Split('_');
                // Currencies, books and weapon stones go through UseGoods. The colored materials 5
                // to 9 are reduced by calling AddGoods with a negative amount.
                switch (itemId[1])
                {
                    case "1"://钻石
                        {
                            GoodsManager.Instances.UseGoods(GoodsName.Diamond, int.Parse(itemId[2]));
                            
                        }
                        break;
                    case "2":
                        {
                            GoodsManager.Instances.UseGoods(GoodsName.Gold, int.Parse(itemId[2]));
                        }
                        break;
                    case "72":
                        {
                            GoodsManager.Instances.UseGoods(GoodsName.BigBook, int.Parse(itemId[2]));
                        }
                        break;
                    case "73":
                        {
                            GoodsManager.Instances.UseGoods(GoodsName.SmallBook, int.Parse(itemId[2]));

                        }
                        break;
                    case "3":
                        {
                            // Pet food is subtracted straight from PlayerPrefs, with no lower
                            // bound applied here.
                            PlayerPrefs.SetInt("PetFood", PlayerPrefs.GetInt("PetFood", 0) - int.Parse(itemId[2]));
                        }
                        break;
                    case "4":
                        {
                            GoodsManager.Instances.UseGoods(GoodsName.WeaponStone, int.Parse(itemId[2]));
                        }
                        break;
                    case "5":
                        {
                            GoodsManager.Instances.AddGoods(GoodsName.PurpleS, -int.Parse(itemId[2]));
                        }
                        break;
                    case "6":
                        {
                            GoodsManager.Instances.AddGoods(GoodsName.BlueS, -int.Parse(itemId[2]));
                        }
                        break;
                    case "7":
                        {
                            GoodsManager.Instances.AddGoods(GoodsName.RedS, -int.Parse(itemId[2]));
                        }
                        break;
                    case "8":
                        {
                            GoodsManager.Instances.AddGoods(GoodsName.GreenS, -int.Parse(itemId[2]));
                        }
                        break;
                    case "9":
                        {
                            GoodsManager.Instances.AddGoods(GoodsName.YellowS, -int.Parse(itemId[2]));
                        } break;
                    // Pack ids remove the fixed per-pack amount once per unit, mirroring the grant
                    // in addUserItem. For example, "x_67_2" makes two UseGoods calls of 300
                    // diamonds each.
                    case "63":
                        {
                            int count = 0;
                            for (int j = 0; j < int.Parse(itemId[2]); j++)
                            {

                                GoodsManager.Instances.UseGoods(GoodsName.Gold, 30000);
                                count++;
                            }


                        }
                        break;
                    case "64":
                        {
                            for (int j = 0; j < int.Parse(itemId[2]); j++)
                            {
                                GoodsManager.Instances.UseGoods(GoodsName.Gold, 65000);
                            }
                        }
                        break;
                    case "65":
                        {
                            for (int j = 0; j < int.Parse(itemId[2]); j++)
                            {
                                GoodsManager.Instances.UseGoods(GoodsName.Diamond, 50);
                            }
                        }
                        break;
                    case "66":
                        {
                            for (int j = 0; j < int.Parse(itemId[2]); j++)
                            {
                                GoodsManager.Instances.UseGoods(GoodsName.Diamond, 110);
                            }
                        }
                        break;
                    case "67":
                        {
                            for (int j = 0; j < int.Parse(itemId[2]); j++)
                            {
                                GoodsManager.Instances.UseGoods(GoodsName.Diamond, 300);
                            }
                        }
                        break;
                    case "68":
                        {
                            for (int j = 0; j < int.Parse(itemId[2]); j++)
                            {
                                GoodsManager.Instances.UseGoods(GoodsName.Diamond, 650);
                            }
                        }
                        break;
                    default:
                        break;

                }
            }
        }
    }
	
	/// <summary>
	/// Refreshes the stats and the unread mail count before asking the SDK to open the mail page.
	/// </summary>
	public void showmail()
	{
        setActivityUI(0, 0, 0, 0, "1_" + GoodsManager.Diamond + "_0,2_" + GoodsManager.Gold + "_0,28_" + GoodsManager.ReLiveStone + "_0");
		//打开邮箱界面
		GetNeverReadMailNum();
		if(mJavaClass != null)
		{
			mJavaClass.CallStatic("getMailPage");
		}
	}
	
	/// <summary>
	/// 获得未读邮件数量
	/// </summary>
	public void GetNeverReadMailNum()
	{
		// Stores the SDK's unread count in Cover.mailcouts and shows it as text on the cover
		// label. Cover.self must exist.
		if(mJavaClass != null)
		{
			Cover.mailcouts = mJavaClass.CallStatic<int>("getNeverReadMailNum");
			Cover.self.mails.text = string.Empty + Cover.mailcouts;
		}
	}
	
	
	public void getCustomer()
	{
		if(mJavaClass != null)
		{
			mJavaClass.CallStatic("showKefu");
		}
	}
	
	/// <summary>
	/// Uploads a save string to the SDK. The reply goes to gameArchiveCallBack, which only logs it.
	/// </summary>
	public void gameArchive(string gameData)
	{
		Debug.Log(gameData);
		if(mJavaClass != null)
		{
			mJavaClass.CallStatic("gameArchiveT",gameData,"gameArchiveCallBack");
		}
	}

    void gameArchiveCallBack(string backValue)
    {
        Debug.Log("上传成功"+backValue);
    }
	
	/// <summary>
	/// Requests PvP opponents. The numbers are sent as strings, and the reply goes to
	/// getPvpUserListCallBack.
	/// </summary>
	public void getPvpUserList(int count,int power)
	{
		if(mJavaClass != null)
		{
			mJavaClass.CallStatic("getPvpUserListT",count.ToString(),power.ToString(),"getPvpUserListCallBack");
		}
	}

    /// <summary>
    /// Passes the raw list reply to PVPDataManager for parsing.
    /// </summary>
    void getPvpUserListCallBack(string backValue)
    {
        Debug.Log("下载玩家列表"+backValue);
        PVPDataManager.Instances.AnalysisUsersList(backValue);
    }
	
	
	/// <summary>
	/// Requests one opponent's data by uid. The reply is handled by getPvpUserDataCallBack.
	/// </summary>
	public void getPvpUserData(string uid)
	{
		if(mJavaClass != null)
		{
			mJavaClass.CallStatic("getPvpUserDataT",uid,"getPvpUserDataCallBack");
		}
	}

    void getPvpUserDataCallBack(string backValue)
    {
        backValue = backValue.Replace('"', '"');
        Debug.Log("下载对手数据"+backValue);
        // Hands the reply text to PVPDataManager after logging it.
        PVPDataManager.Instances.AnalysisUserData(backValue);
    }
	
	
	/// <summary>
	/// Reports a PvP result, with all three values converted to strings for the SDK call.
	/// </summary>
	public void addPvpScore(int count,int power,int result)
	{
		if(mJavaClass != null)
		{
			mJavaClass.CallStatic("addPvpScoreT",count.ToString(),power.ToString(),result.ToString(),"addPvpScoreCallBack");
		}
	}

    void addPvpScoreCallBack()
    {
    }
	
	
	/// <summary>
	/// Requests a page of the PvP ranking: offset is where the page starts and limit is its size.
	/// Both are sent as strings.
	/// </summary>
	public void getPvpRank(int offset,int limit)
	{
		if(mJavaClass != null)
		{
			mJavaClass.CallStatic("getPvpRankT",offset.ToString(),limit.ToString(),"getPvpRankCallBack");
		}
	}

    /// <summary>
    /// Passes the ranking reply to PVPDataManager for parsing.
    /// </summary>
    void getPvpRankCallBack(string backValue)
    {
         Debug.Log("下载排行榜"+backValue);
        PVPDataManager.Instances.AnalysisRankData(backValue);
    }
	
}
