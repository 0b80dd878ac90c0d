/*
 * Defines record classes for death, consume, charge and page events. A singleton turns each record
 * into JSON with LitJson and passes it to Analytics.Send under the record's name. Logment.self is
 * set in Awake, so a Logment must already have woken before anything logs.
 */
using UnityEngine;
using Cyrivan;
using LitJson;

public class DeathLog
{
    public int score;
    public int distance;
    public int capterLevel;
    public int reviveCnt;
    public string itemConsume;
    public int diamond;
    public int result;
    public string itemHave;
    public int achieveStar;
    public int coinGet;
    public int capterTime;
    public int hard;
    public string heroProperty;
}
public class ConsumeLog
{
    public int itemID;
    public int capterLevel;
    public int capterMaxLevel;
    public int ConsumeCardNum;
    public int consumeDiamond;
    public string consumeItem;
    public int uiPos;
    public ConsumeLog() { }
    /// <summary>
    /// Builds a separate record from the arguments and sends it at once through Logment.self. The
    /// max level is the saved PassPoint plus one, so 4 gives 5.
    /// </summary>
    public ConsumeLog(int ItemId, int ConsumeNum, int ConsumeType, int level,int pos ,string playdata)
    {
        ConsumeLog consumelog = new ConsumeLog();
        consumelog.itemID = ItemId;
        consumelog.consumeDiamond = ConsumeNum;
        consumelog.ConsumeCardNum = ConsumeType;
        consumelog.capterLevel = level;
        consumelog.capterMaxLevel = PlayerPrefs.GetInt("PassPoint") + 1;
        consumelog.consumeItem = playdata;
		consumelog.uiPos = pos;
        Logment.self.setConsumeLog(consumelog);
    }  
}
public class ChargeLog
{
    public float chargeCnt;
    public int sdkId;
    public int capterLevel;
    public int capterMaxLevel;
    public string consumeItem;
    public int uiPos;
    public ChargeLog() { }
    public ChargeLog(int SdkId)
    {     
    }
}
public class PageLog
{
    public int type;//进入界面 1、关闭界面 2
    public string OriPage;
    public string GoalPage;
    public string remark;
}

/// <summary>
/// The game's analytics: each record is sent as JSON to the analytics service.
/// </summary>
public class Logment : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this, so it refers to the last Logment to wake.
    /// </summary>
    public static Logment self;

    void Awake()
    {
        self = this;
    }

    public void setPageGoto(PageLog log)
    {
        Analytics.Send("PageLog", JsonMapper.ToJson(log));
    }

    public void setCharge(ChargeLog log)
    {
        Analytics.Send("ChargeLog", JsonMapper.ToJson(log));
    }

    public void setConsumeLog(ConsumeLog log)
    {
        Analytics.Send("ConsumeLog", JsonMapper.ToJson(log));
    }

    public void setDeathLog(DeathLog log)
    {
        Analytics.Send("DeathLog", JsonMapper.ToJson(log));
    }
}
