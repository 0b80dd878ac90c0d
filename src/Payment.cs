/*
 * Bridges in-game purchases to an Android Java payment class. PaymentSDK is a lazily created
 * singleton whose initPaymentSDK must run first, since only that method assigns the Java class
 * that the other PaymentSDK methods call. Payment does this in Awake on Android and survives scene
 * loads. A purchase stores its callbacks, sets isPaying and asks the Java side to charge;
 * handleResult later receives a result string, runs the matching callback and clears isPaying. Off
 * Android, purchases succeed immediately without contacting any SDK.
 */
using UnityEngine;
public class PaymentResultCode
{
    /// <summary>
    /// These are integer result codes; handleResult compares against the string CHARGE_ codes below
    /// instead.
    /// </summary>
    public const int PAYMENT_SUCCESS = 1;
    public const int PAYMENT_FAILED = 2;
    public const int PAYMENT_NORESULT = -1;
    /**
     * 计费成功返回数值
     */
    public const string CHARGE_SUCCESS = "1";
    /**
     * 计费失败返回数值
     */
    public const string CHARGE_FAILED = "2";
}
/// <summary>
/// Payment SDK
/// 支付统一调用类
/// </summary>
public class PaymentSDK
{
    /// <summary>
    /// Created on the first read of getInstance; the private constructor keeps outside code from
    /// making others.
    /// </summary>
    private static PaymentSDK mInstance = null;


    /// <summary>
    /// Assigned only in initPaymentSDK. Methods that use it throw NullReferenceException if they
    /// are called before that.
    /// </summary>
    private AndroidJavaClass mJavaClass;
    private bool isCreated = false;

    private PaymentSDK()
    {

    }


    public static PaymentSDK getInstance
    {
        get
        {
            if (mInstance == null)
                mInstance = new PaymentSDK();
            return mInstance;
        }
    }

    /**
     * 
     * 进入游戏前调用的支付初始化，必须调用
     */
    public void initPaymentSDK()
    {
        // Repeated calls log a message and return, so the Java onCreate runs only once for this
        // instance.
        if (this.isCreated)
        {
            Debug.Log("already created");
            return;
        }
        this.isCreated = true;
        this.mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");
        // The UnityPlayer class and current activity are fetched for this call and disposed by the
        // using blocks afterwards. The same pattern repeats in the methods below.
        using (AndroidJavaClass mUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject mActivity = mUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            mJavaClass.CallStatic("onCreate", mActivity);
        }

    }


    /**
    * 进行计费
    * @param 计费标号
    */
    public void doCharge(int chargeIndex)
    {
        this.mJavaClass.CallStatic("doCharge", chargeIndex);
    }

    public void doChargeByDiamond(int chargeIndex, string channel)
    {
        // Uses the same Java method name as doCharge with an extra channel string, so the Java
        // side resolves the overload by its arguments.
        this.mJavaClass.CallStatic("doCharge", chargeIndex, channel);
    }

    /**
     * 获取记费后结果
     * @param 计费标号
     * @return
     */
    public int getResult(int chargeIndex)
    {
        return this.mJavaClass.CallStatic<int>("getResult", chargeIndex);
    }

    /**
     * 退出游戏
     */
    public void exitGame()
    {
        using (AndroidJavaClass mUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject mActivity = mUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            this.mJavaClass.CallStatic("exitGame", mActivity);
        }
    }

    /**
     * 是否有更多的游戏 例如棋牌
     * @return
     */
    public bool haveMoreGame()
    {
        return this.mJavaClass.CallStatic<bool>("haveMoreGame");
    }

    /**
     * 暂停游戏 将游戏切到后台
     */
    public void pause()
    {
        using (AndroidJavaClass mUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject mActivity = mUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            this.mJavaClass.CallStatic("pause", mActivity);
        }
    }

    /**
     * 启动更多游戏
     */
    public void startMoreGame()
    {
        using (AndroidJavaClass mUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject mActivity = mUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            this.mJavaClass.CallStatic("startMoreGame", mActivity);
        }
    }
    /**
     * 播放音乐
     * @return
     */
    public bool isMusic() {
        return this.mJavaClass.CallStatic<bool>("isMusicon");
    }

    /**
     * 设置回调类
     * @param gameObjectName
     */
    public void setHandleName(string name)
    {
        this.mJavaClass.CallStatic("setHandleName", name);
    }

    /**
     * 获得支付信息
     * @return
     */
    public string getPayInfo()
    {
        return this.mJavaClass.CallStatic<string>("getPayInfo");
    }

    #region operator网络判断
    //初始化网络
    public void InitOperator()
    {
        using (AndroidJavaClass mUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject mActivity = mUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            this.mJavaClass.CallStatic("initOperator", mActivity);
        }
    }

    /// <summary>
    /// 是否需要弹网络设置对话框
    /// </summary>
    /// <returns></returns>
    public bool IsHaveInternet()
    {
        using (AndroidJavaClass mUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject mActivity = mUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            // Returning inside the using blocks still disposes the Java references.
            return this.mJavaClass.CallStatic<bool>("IsHaveInternet", mActivity);
        }
    }

    /// <summary>
    /// 打开网络设置界面
    /// </summary>
    public void setMobileNet()
    {
        using (AndroidJavaClass mUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject mActivity = mUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            this.mJavaClass.CallStatic("setMobileNet", mActivity, true);
        }
    }

    #endregion
}

public class Payment : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened instance.
    /// </summary>
    public static Payment self;
    /// <summary>
    /// 付费成功回调
    /// </summary>
    private System.Action paySucceedAction;
    /// <summary>
    /// 付费失败回调
    /// </summary>
    private System.Action payLoseAction;
    /// <summary>
    /// 正在支付
    /// </summary>
    [System.NonSerialized]
    public bool isPaying = false;
    private int payPointI;
    
    private void Awake()
    {
        self = this;
        // The object is kept across scene loads, so a result arriving after a scene change still
        // finds this object and its stored actions.
        DontDestroyOnLoad(gameObject);

        if (Application.platform== RuntimePlatform.Android)
        {
            PaymentSDK.getInstance.initPaymentSDK();
            // Registers the handle name with the Java class right after initialization;
            // setHandleName only works after initPaymentSDK has run.
            PaymentSDK.getInstance.setHandleName("JavaInterface");
        }
    }

    void Start()
    {
        //播放背景音乐
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // On Android, AudioManager.isPlaySound mirrors the Java isMusicon flag; on other
                // platforms it is left unchanged.
                if (!PaymentSDK.getInstance.isMusic())
                {
                    AudioManager.isPlaySound = false;
                }
                else
                {
                    AudioManager.isPlaySound = true;
                }
            }
        }

    }

    /// <summary>
    /// Only the exact string "1" counts as success: it records YetBuy as "true" in PlayerPrefs and
    /// runs the success action. Any other string, such as "2", runs the failure action if one was
    /// set. isPaying is cleared last in both cases, which reopens purchases.
    /// </summary>
    public void handleResult(string result)
    {
        if (result == PaymentResultCode.CHARGE_SUCCESS)
        {
            PlayerPrefs.SetString("YetBuy", "true");
            paySucceedAction();
        }
        else
        {
            if (payLoseAction != null)
            {
                payLoseAction();
            }
        }
        this.isPaying = false;
    }

    public void SetBuy(int index, System.Action succeedAction)
    {	
		// While a purchase is in flight, new requests return silently without calling either
		// action.
		if(isPaying)
		{
			return;
		}
        if (Application.platform == RuntimePlatform.Android)
        {
            paySucceedAction = succeedAction;
            // Clearing payLoseAction stops a failure action left by an earlier three-argument
            // purchase from running for this one.
            payLoseAction = null;
            isPaying = true;
            PaymentSDK.getInstance.doCharge(index);
            
        }
        else
        {
            // Off Android the success action runs at once. Unlike the other overload and
            // SetBuyByDiamond, this path does not write YetBuy.
            succeedAction();

        }
    }

    public void SetBuy(int index, System.Action succeedAction, System.Action loseAction)
    {
        if (isPaying)
        {
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            paySucceedAction = succeedAction;
            payLoseAction = loseAction;
            isPaying = true;
            // Keeps the charge index of the purchase now in flight.
            payPointI = index;
		    PaymentSDK.getInstance.doCharge(index); 
            

        }
        else
        {
            succeedAction();
            PlayerPrefs.SetString("YetBuy", "true"); // 免费模拟
        }
    }

    public void SetBuyByDiamond(int index, System.Action succeedAction, System.Action loseAction)
    {
        if (isPaying)
        {
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            paySucceedAction = succeedAction;
            payLoseAction = loseAction;
            isPaying = true;
            payPointI = index;
            // Same flow as the three-argument SetBuy, but it goes through doChargeByDiamond with a
            // fixed channel string.
            PaymentSDK.getInstance.doChargeByDiamond(index, "AIBEI");


        }
        else
        {
            succeedAction();
            PlayerPrefs.SetString("YetBuy", "true"); // 免费模拟
        }
    }

    public void ExitGame()
    {
        // Builds its own AndroidJavaClass instead of using PaymentSDK, so it does not depend on
        // initPaymentSDK having run.
        AndroidJavaClass jc = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");
        using (AndroidJavaClass mUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject mActivity = mUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jc.CallStatic("exitGame", mActivity);
        }

    }

    /// <summary>
    /// 获取游戏关于介绍
    /// </summary>
    /// <returns></returns>
    public string GetAbout()
    {
        // Follows the same standalone pattern as ExitGame; the activity is fetched, but only the
        // static string getter is called.
        AndroidJavaClass jc = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");
        using (AndroidJavaClass mUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject mActivity = mUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            return jc.CallStatic<string>("getaboutstr");
        }
    }

    /// <summary>
    /// 获取游戏帮助
    /// </summary>
    /// <returns></returns>
    public string GetHelp()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");
        using (AndroidJavaClass mUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject mActivity = mUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            return jc.CallStatic<string>("gethelpstr");
        }
    }

    /// <summary>
    /// 获取是否启用更多游戏
    /// </summary>
    /// <returns></returns>
    public bool GetIsMoreGame()
    {
        //更多游戏
        if (Application.platform == RuntimePlatform.Android && PaymentSDK.getInstance.haveMoreGame())
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 开始更多游戏
    /// </summary>
    public void SetMoreGame()
    {
        //更多游戏
        if (Application.platform == RuntimePlatform.Android && GetIsMoreGame())
        {
            PaymentSDK.getInstance.startMoreGame();
        }
    }

    /// <summary>
    /// 获得是否正版
    /// </summary>
    /// <returns></returns>
    public bool GetIsGenerl()
    {
        // There is no platform check here: it calls getPayInfo directly, which requires
        // initPaymentSDK to have run. A reply of exactly "1" returns false, and any other string
        // returns true.
        if (PaymentSDK.getInstance.getPayInfo() == "1")//非正版
        {
            return false;
        }
        else
        {
            return true;
        }
    }

}
