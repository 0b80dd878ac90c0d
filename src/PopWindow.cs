/*
 * Runs a modal purchase popup: a caller writes a pay point number and tip text into static fields
 * through SetPayPoint, and activating the popup pauses the game, looks up the price, item name and
 * quantity for that pay point, then either shows a prompt or hands the purchase straight to
 * PayMoney. PayMoney asks Payment to charge, by SetBuy or SetBuyByDiamond depending on the pay
 * point, and registers success and failure callbacks that grant goods, write PlayerPrefs flags,
 * refresh whichever UI panels exist and send a ChargeLog record through Logment. PayPoint, Tips,
 * Mall and the two UI position fields are static and must be set before the popup is activated,
 * because OnEnable reads them. Exit, or any deactivation through OnDisable, sets time scale back
 * to 1.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class PopWindow : MonoBehaviour
{
    /// <summary>
    /// Set by Awake to the scene component; other code reaches the popup through this field or
    /// through Instance.
    /// </summary>
    public static PopWindow self;
    /// <summary>
    /// Pay point chosen by the last SetPayPoint call. -1 means a plain notice with only the confirm
    /// button; every other value selects a row of SetValue and a branch of ShowInfo and PayMoney.
    /// Because it is static, it keeps its value while the popup is hidden and is still read by
    /// purchase callbacks that fire later.
    /// </summary>
    public static int PayPoint;
    /// <summary>
    /// Text copied into PayTips on activation; for the gold, diamond, revive stone and weekly card
    /// points ShowInfo overwrites it with a generated prompt.
    /// </summary>
    public static string Tips;
    /// <summary>
    /// Label that receives Tips, or the generated purchase question for the currency points.
    /// </summary>
    public Text PayTips;
    /// <summary>
    /// Confirm button, shown only when PayPoint is -1.
    /// </summary>
    public GameObject BtnSure;
    /// <summary>
    /// Buy button, shown for every pay point other than -1.
    /// </summary>
    public GameObject BtnBuy;
    /// <summary>
    /// Price, name, count and key for the current pay point, rebuilt by SetValue on each
    /// activation. Purchase callbacks read this field when they run, not when they were registered,
    /// so opening the popup for another pay point before a callback fires changes what that
    /// callback grants.
    /// </summary>
    Info_PayPoint info_PayPoint = new Info_PayPoint();

    /// <summary>
    /// When true, activating the popup for a gold, diamond, revive stone or weekly card point skips
    /// the prompt and buys at once; ShowInfo clears it after that single use.
    /// </summary>
    public static bool Mall;

    /// <summary>
    /// Copied into ChargeLog.uiPos when a gold purchase succeeds; it has to be set before the popup
    /// opens.
    /// </summary>
    public static int GoldUIPos;

    /// <summary>
    /// Copied into ChargeLog.uiPos when a diamond purchase for points 26 to 29 or 103 to 106
    /// succeeds.
    /// </summary>
    public static int DiamongUIPos;

    /// <summary>
    /// Returns the component recorded by Awake; a new instance is created only when none has been
    /// recorded.
    /// </summary>
    public static PopWindow Instance
    {
        get
        {
            if (self == null)
            {
                self = new PopWindow();
            }
            return PopWindow.self;
        }
    }
    //参数列入计费点
    public void SetPayPoint(int payPoint = -1, string tips = "")
    {
        // The statics are written between hiding and showing the popup because activation runs
        // OnEnable, which reads Tips and PayPoint. When this component sits on that popup object,
        // the off-then-on toggle makes the setup run again even if the popup was already open. The
        // default -1 opens a notice with only the confirm button.
        UIManager.Self.PopWindow.SetActive(false);
        Tips = tips;
        PayPoint = payPoint;
        UIManager.Self.PopWindow.SetActive(true);
        // Point 34 sells revive stones, so the extra revive stone panel is shown only for that
        // point; OnEnable repeats the same check on every activation.
        if (PayPoint==34)
        {
            UIManager.Self.Fuhuoshi.SetActive(true);
        }
        else
        {
            UIManager.Self.Fuhuoshi.SetActive(false);
        }
    }
    void Awake()
    {
        // Records this component as the shared instance; Unity calls Awake before the first
        // OnEnable of an active object, so the field is set before any setup reads it.
        self = this;
    }
    void OnEnable()
    {
        // While a payment is pending, the popup closes at once without pausing time or rebuilding
        // its text, so this activation starts no second purchase flow.
        if (Payment.self.isPaying)
        {
            UIManager.Self.PopWindow.SetActive(false);
            return;
        }
        if (PayPoint == 34)
        {
            UIManager.Self.Fuhuoshi.SetActive(true);
        }
        else
        {
            UIManager.Self.Fuhuoshi.SetActive(false);
        }
        // Pauses scaled game time while the popup is open; OnDisable and Exit set it back to 1.
        Time.timeScale = 0;
        PayTips.text = Tips;
        // SetValue must fill info_PayPoint before ShowInfo runs, because ShowInfo formats its
        // prompt from that field and may call PayMoney, which reads it as well.
        info_PayPoint = SetValue(PayPoint);
        ShowInfo(PayPoint);

        // -1 marks a notice, such as the weekly card confirmation raised by point 106, so only the
        // confirm button shows; any real pay point shows the buy button. ShowInfo may already have
        // hidden the object for direct purchases, in which case these toggles only prepare the
        // buttons for the next opening.
        if (PayPoint == -1)
        {
            BtnBuy.SetActive(false);
            BtnSure.SetActive(true);
        }
        else
        {
            BtnBuy.SetActive(true);
            BtnSure.SetActive(false);
        }
    }
    void OnDisable()
    {
        // Restores normal time whenever the popup is hidden by any path, including the early close
        // in OnEnable.
        Time.timeScale = 1;
    }

    //描述
    Info_PayPoint SetValue(int payPoint)
    {
        // Builds a fresh record on each call; a pay point with no case returns it unchanged. num
        // is the amount the gold, diamond and revive stone callbacks add, and 0 for unlock items.
        // EName is the key later passed to Loading.SaveIsBuy, RolesManager or PlayerPrefs, or
        // "Gold" and "Diamond" for currencies.
        Info_PayPoint _info_PayPoint = new Info_PayPoint();
        switch (payPoint)
        {
            case 1:
                _info_PayPoint.name= "金币";
                // Where Loading.UUC is checked it picks between two prices: for most of these
                // points the UUC price is one lower, here 4 instead of 5 for the same 30000 gold,
                // while points 19, 201 and 202 choose 2 against 0.1.
                if (Loading.UUC)
                {
                    _info_PayPoint.money = 4;
                }
                else
                {
                    _info_PayPoint.money = 5;
                }
                
                _info_PayPoint.num = 30000;
                _info_PayPoint.EName = "Gold";
                break;
            case 2:
                _info_PayPoint.name = "金币";
                _info_PayPoint.money = 10;
                _info_PayPoint.num = 65000;
                _info_PayPoint.EName = "Gold";
                break;
            case 7:
                _info_PayPoint.name = "赛罗";
                _info_PayPoint.money = 14;
                _info_PayPoint.num = 0;
                _info_PayPoint.EName = "赛罗";
                break;
            case 8:
                _info_PayPoint.name = "泰罗";
                _info_PayPoint.money = 10;
                _info_PayPoint.num = 0;
                _info_PayPoint.EName = "泰罗";
                break;
            case 9:
                // Points 9 and 24 take their name from whatever character or weapon is selected
                // when SetValue runs, so that selection must be made before the popup opens; the
                // purchase callback then upgrades that same entry by EName.
                _info_PayPoint.name = FigureInterface.atm.name;
                _info_PayPoint.money = 10;
                _info_PayPoint.num = 0;
                _info_PayPoint.EName = FigureInterface.atm.name;
                break;
            case 14:
                _info_PayPoint.name = "荣耀手环";
                _info_PayPoint.money = 10;
                _info_PayPoint.num = 0;
                _info_PayPoint.EName = "荣耀手环";
                break;
            case 19:
                _info_PayPoint.name = "";
                if (Loading.UUC)
                {
                    _info_PayPoint.money = 2;
                }
                else
                {
                    // money is a float, so a fractional price fits here, and it is copied
                    // unchanged into ChargeLog.chargeCnt.
                    _info_PayPoint.money = 0.1f;
                }
                _info_PayPoint.num = 0;
                _info_PayPoint.EName = "";
                break;
            case 41:
                _info_PayPoint.name = "迪迦礼包";
                if (Loading.UUC)
                {
                    _info_PayPoint.money = 14;
                }
                else
                {
                    _info_PayPoint.money = 15;
                }
                _info_PayPoint.num = 0;
                _info_PayPoint.EName = "";
                break;
            case 42:
                _info_PayPoint.name = "泰罗礼包";
                if (Loading.UUC)
                {
                    _info_PayPoint.money = 14;
                }
                else
                {
                    _info_PayPoint.money = 15;
                }
                _info_PayPoint.num = 0;
                _info_PayPoint.EName = "";
                break;
            case 43:
                _info_PayPoint.name = "赛罗礼包";
                if (Loading.UUC)
                {
                    _info_PayPoint.money = 14;
                }
                else
                {
                    _info_PayPoint.money = 15;
                }
                _info_PayPoint.num = 0;
                _info_PayPoint.EName = "";
                break;
            case 24:
                _info_PayPoint.name = WeaponInterface.weapon.name;
                if (Loading.UUC)
                {
                    _info_PayPoint.money = 4;
                }
                else
                {
                    _info_PayPoint.money = 5;
                }
                
                _info_PayPoint.num = 0;
                _info_PayPoint.EName = WeaponInterface.weapon.name;
                break;
            case 25:
                _info_PayPoint.name = "至尊vip";
                if (Loading.UUC)
                {
                    _info_PayPoint.money = 14;
                }
                else
                {
                    _info_PayPoint.money = 15;
                }
                _info_PayPoint.num = 0;
                _info_PayPoint.EName = "";
                break;
            case 26:
                _info_PayPoint.name = "钻石";
                _info_PayPoint.money = 2;
                // Diamond tiers through SetBuy: points 26 to 29 give 50, 165, 375 and 715 diamonds
                // for 2, 6, 12 and 20; points 103 to 105 give 800, 1600 and 2500 through
                // SetBuyByDiamond.
                _info_PayPoint.num = 50;
                _info_PayPoint.EName = "Diamond";
                break;
            case 27:
                _info_PayPoint.name = "钻石";
                _info_PayPoint.money = 6;
                _info_PayPoint.num = 165;
                _info_PayPoint.EName = "Diamond";
                break;
            case 28:
                _info_PayPoint.name = "钻石";
                if (Loading.UUC)
                {
                    _info_PayPoint.money = 12;
                }
                else
                {
                    _info_PayPoint.money = 12;
                }
                _info_PayPoint.num = 375;
                _info_PayPoint.EName = "Diamond";
                break;
            case 29:
                _info_PayPoint.name = "钻石";
                _info_PayPoint.money = 20;
                _info_PayPoint.num = 715;
                _info_PayPoint.EName = "Diamond";
                break;
            case 30:
                _info_PayPoint.name = "荣耀宽刃";
                _info_PayPoint.money = 8;
                _info_PayPoint.num = 0;
                _info_PayPoint.EName = "荣耀宽刃";
                break;
            case 31:
                _info_PayPoint.name = "荣耀双刃";
                _info_PayPoint.money = 12;
                _info_PayPoint.num = 0;
                _info_PayPoint.EName = "荣耀双刃";
                break;
            case 32:
                _info_PayPoint.name = "荣耀长枪";
                _info_PayPoint.money = 14;
                _info_PayPoint.num = 0;
                _info_PayPoint.EName = "荣耀长枪";
                break;
            case 33:
                _info_PayPoint.name = "荣耀双爪";
                _info_PayPoint.money = 16;
                _info_PayPoint.num = 0;
                _info_PayPoint.EName = "荣耀双爪";
                break;
            case 34:
                _info_PayPoint.name = "复活石";
                _info_PayPoint.money = 10;
                // Point 34 grants 5 revive stones at this price; the diamond path in PayMoney
                // spends 150 diamonds for the same 5 stones.
                _info_PayPoint.num = 5;
                _info_PayPoint.EName = "ReLiveStone";
                break;
            case 35:
                _info_PayPoint.name = "武器礼包";
                _info_PayPoint.money = 30;
                _info_PayPoint.num = 0;
                _info_PayPoint.EName = "武器礼包";
                break;
            case 36:
                _info_PayPoint.name = "人物礼包";
                _info_PayPoint.money = 30;
                _info_PayPoint.num = 0;
                _info_PayPoint.EName = "人物礼包";
                break;
            case 37:
                _info_PayPoint.name = "银河";
                _info_PayPoint.money = 16;
                _info_PayPoint.num = 0;
                _info_PayPoint.EName = "银河";
                break;
            case 38:
                _info_PayPoint.name = "艾克斯";
                _info_PayPoint.money = 20;
                _info_PayPoint.num = 0;
                _info_PayPoint.EName = "艾克斯";
                break;
            case 39:
                _info_PayPoint.name = "银河礼包";
                if(Loading.UUC)
                {
                    _info_PayPoint.money = 14;
                }
                else
                {
                    _info_PayPoint.money = 15;
                }
                _info_PayPoint.num = 0;
                _info_PayPoint.EName = "银河礼包";
                break;
            case 40:
                _info_PayPoint.name = "x礼包";
                if (Loading.UUC)
                {
                    _info_PayPoint.money = 14;
                }
                else
                {
                    _info_PayPoint.money = 15;
                }
                _info_PayPoint.num = 0;
                _info_PayPoint.EName = "x礼包";
                break;
            case 101:
                // Points 101 and 102 mirror 1 and 2 with larger amounts, 35000 and 70000 gold, and
                // are charged through SetBuyByDiamond instead of SetBuy.
                _info_PayPoint.name = "金币";
                _info_PayPoint.money = 5;
                _info_PayPoint.num = 35000;
                _info_PayPoint.EName = "Gold";
                break;
            case 102:
                _info_PayPoint.name = "金币";
                _info_PayPoint.money = 10;
                _info_PayPoint.num = 70000;
                _info_PayPoint.EName = "Gold";
                break;
            case 103:
                _info_PayPoint.name = "钻石";
                _info_PayPoint.money = 10;
                _info_PayPoint.num = 800;
                _info_PayPoint.EName = "Diamond";
                break;
            case 104:
                _info_PayPoint.name = "钻石";
                _info_PayPoint.money = 20;
                _info_PayPoint.num = 1600;
                _info_PayPoint.EName = "Diamond";
                break;
            case 105:
                _info_PayPoint.name = "钻石";
                _info_PayPoint.money = 30;
                _info_PayPoint.num = 2500;
                _info_PayPoint.EName = "Diamond";
                break;
            case 106:
                _info_PayPoint.name = "周卡";
                // The weekly card shows num 1 in its prompt, but its purchase callback grants a
                // fixed 1000 diamonds rather than num.
                _info_PayPoint.money = 30;
                _info_PayPoint.num = 1;
                _info_PayPoint.EName = "周卡";
                break;
            case 200:
                _info_PayPoint.name = "超值礼包";
                _info_PayPoint.money = 2;
                _info_PayPoint.num = 1;
                _info_PayPoint.EName = "BarGift";
                break;
            case 201:
                _info_PayPoint.name = "死亡礼包";
                _info_PayPoint.EName = "DeadGift";
                _info_PayPoint.name = "";
                if (Loading.UUC)
                {
                    _info_PayPoint.money = 2;
                }
                else
                {
                    _info_PayPoint.money = 0.1f;
                }
                _info_PayPoint.num = 0;
                _info_PayPoint.EName = "";
                break;
            case 202:
                _info_PayPoint.name = "连击礼包";
                _info_PayPoint.EName = "DoubleGift";
                _info_PayPoint.name = "";
                if (Loading.UUC)
                {
                    _info_PayPoint.money = 2;
                }
                else
                {
                    _info_PayPoint.money = 0.1f;
                }
                _info_PayPoint.num = 0;
                _info_PayPoint.EName = "";
                break;
        }
        return _info_PayPoint;
    }

    //描述信息
    void ShowInfo(int payPoint)
    {
        // Splits pay points into two groups. Gold, diamond, revive stone and weekly card points
        // normally leave the popup open with a shortage prompt. All other listed points buy
        // immediately and hide this object, so the popup is never seen for them. Pay points not
        // listed keep the Tips text and do nothing else.
        switch (payPoint)
        {
            case 1:
            case 2:
            case 26:
            case 27:
            case 28:
            case 29:
            case 34:
            case 101:
            case 102:
            case 103:
            case 104:
            case 105:
            case 106:
                // PayMoney runs before Mall is cleared and the popup is hidden right after, so the
                // prompt written next is never seen for this activation and only waits for a later
                // opening.
                if (Mall)
                {
                    PayMoney();
                    Mall = false;
                    UIManager.Self.PopWindow.SetActive(false);
                }
                // Worked example for point 2: the prompt embeds the name from SetValue, the price
                // 10 and the count 65000, with a line break inside the question.
                PayTips.text = info_PayPoint.name + "不足，是否\n花费" + info_PayPoint.money + "元购买" + info_PayPoint.num + "个" + info_PayPoint.name + "?";
                break;
            case 7:
            case 8:
            case 9:
            case 14:
            case 19:
            case 24:
            case 25:
            case 30:
            case 31:
            case 32:
            case 33:
            case 35:
            case 36:
            case 37:
            case 38:
            case 39:
            case 40:
            case 41:
            case 42:
            case 43:
            case 200:
                // These points start the payment flow straight from activation; hiding the object
                // then runs OnDisable, which restores time scale.
                PayMoney();
                gameObject.SetActive(false);
                break;
            case 201:
                PayMoney();
                gameObject.SetActive(false);
                break;
            case 202:
                PayMoney();
                gameObject.SetActive(false);
                break;
        }
    }

    public void PayMoney()
    {
        // Prepares one ChargeLog that the success callback of the chosen branch fills and sends.
        // chargeCnt takes the float price and sdkId the pay point. capterMaxLevel sums two
        // PlayerPrefs counters, each read as 0 when the key is missing. capterLevel starts at
        // -9999, and only the VIP and revive stone branches replace it.
        ChargeLog _ChargeLog = new ChargeLog();
        _ChargeLog.chargeCnt = info_PayPoint.money;
        _ChargeLog.sdkId = PayPoint;
        _ChargeLog.capterMaxLevel = PlayerPrefs.GetInt("PassPoint")+PlayerPrefs.GetInt("进过关卡");
        _ChargeLog.capterLevel = -9999;
        // Most branches register callbacks with Payment and then call Exit at once, so the popup
        // closes before the charge result arrives. Points 25 and 106 and the money path of 34
        // close from inside their callbacks instead, and the diamond path of 34 closes only when
        // the diamond spend succeeds.
        switch (PayPoint)
        {
            case 101:
                // Points 101 to 106 are charged through SetBuyByDiamond and the rest through
                // SetBuy; an empty failure delegate leaves all state unchanged.
                Payment.self.SetBuyByDiamond(PayPoint, delegate
                {
                    // num is read from info_PayPoint when the callback fires, which is 35000 for
                    // this point as set by SetValue.
                    GoodsManager.Instances.AddGoods(GoodsName.Gold, info_PayPoint.num);
                    TopInterface.Instance.UpdateGold();
                    // consumeItem joins a fixed prefix, the current AtmLevel and a trailing
                    // chapter field with underscores; the trailing field is -9999 here, matching
                    // the initial capterLevel, and every branch follows this pattern with its own
                    // prefix.
                    _ChargeLog.consumeItem = "1_63_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                    _ChargeLog.uiPos = GoldUIPos;
                    Logment.self.setCharge(_ChargeLog);
                }, delegate
                {
                   
                });
                Exit();
                break;
            case 102:
                Payment.self.SetBuyByDiamond(PayPoint, delegate
                {
                    GoodsManager.Instances.AddGoods(GoodsName.Gold, info_PayPoint.num);
                    TopInterface.Instance.UpdateGold();
                    _ChargeLog.consumeItem = "1_64_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                    _ChargeLog.uiPos = GoldUIPos;
                    Logment.self.setCharge(_ChargeLog);
                }, delegate
                {
                  
                });
                Exit();
                break;
            case 103:
                Payment.self.SetBuyByDiamond(PayPoint, delegate
                {
                    GoodsManager.Instances.AddGoods(GoodsName.Diamond, info_PayPoint.num);
                    TopInterface.Instance.UpdateDiamond();
                    _ChargeLog.consumeItem = "1_65_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                    _ChargeLog.uiPos = DiamongUIPos;
                    Logment.self.setCharge(_ChargeLog);
                }, delegate
                {
                    
                });
                Exit();
                break;
            case 104:
                Payment.self.SetBuyByDiamond(PayPoint, delegate
                {
                    GoodsManager.Instances.AddGoods(GoodsName.Diamond, info_PayPoint.num);
                    TopInterface.Instance.UpdateDiamond();
                    _ChargeLog.consumeItem = "1_66_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                    _ChargeLog.uiPos = DiamongUIPos;
                    Logment.self.setCharge(_ChargeLog);
                }, delegate
                {
                  
                });
                Exit();
                break;
            case 105:
                Payment.self.SetBuyByDiamond(PayPoint, delegate
                {
                    GoodsManager.Instances.AddGoods(GoodsName.Diamond, info_PayPoint.num);
                    TopInterface.Instance.UpdateDiamond();
                    _ChargeLog.consumeItem = "1_67_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                    _ChargeLog.uiPos = DiamongUIPos;
                    Logment.self.setCharge(_ChargeLog);
                }, delegate
                {
                   
                });
                Exit();
                break;
            case 106:
                Payment.self.SetBuyByDiamond(PayPoint, delegate
                {
                    GoodsManager.Instances.AddGoods(GoodsName.Diamond, 1000);
                    TopInterface.Instance.UpdateDiamond();
                    // Stores the weekly card state: 6 remaining days, today's day of year and the
                    // card's EName key set to 1. DayOfYear runs from 1 to 366 and starts over each
                    // January.
                    PlayerPrefs.SetInt("zhoukaSurplusDay", 6);
                    PlayerPrefs.SetInt("zhoukaToday", DateTime.Today.DayOfYear);
                    PlayerPrefs.SetInt(info_PayPoint.EName,1);
                    _ChargeLog.consumeItem = "1_68_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                    _ChargeLog.uiPos = DiamongUIPos;
                    Logment.self.setCharge(_ChargeLog);
                    // Reopens this popup as a notice: -1 selects the confirm-only layout, and the
                    // text reports the 1000 diamonds just granted. Because the window is shown
                    // again, this branch does not call Exit after a successful charge.
                    SetPayPoint(-1, "恭喜您成为周卡用户！已为您发放今日的1000钻石奖励");
                }, delegate
                {
                    // Only a failed weekly card charge closes the popup.
                    Exit();
                });
                break;
            case 1:
                // Points 1 and 101, like 2 and 102, log the same consumeItem prefix; they differ
                // in sdkId and in the gold amount taken from SetValue.
                Payment.self.SetBuy(PayPoint, delegate
                {
                    GoodsManager.Instances.AddGoods(GoodsName.Gold, info_PayPoint.num);
                    TopInterface.Instance.UpdateGold();
                    _ChargeLog.consumeItem = "1_63_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                    _ChargeLog.uiPos =GoldUIPos;
                    Logment.self.setCharge(_ChargeLog);
                }, delegate
                {
                    
                });
                Exit();
                break;
            case 2:
                Payment.self.SetBuy(PayPoint, delegate
                {
                    GoodsManager.Instances.AddGoods(GoodsName.Gold, info_PayPoint.num);
                    TopInterface.Instance.UpdateGold();
                    _ChargeLog.consumeItem = "1_64_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                    _ChargeLog.uiPos = GoldUIPos;
                    Logment.self.setCharge(_ChargeLog);
                }, delegate
                {
                   
                });
                Exit();
                break;
            case 7:
            case 8:
            case 14:
            case 30:
            case 31:
            case 32:
            case 33:
            case 37:
            case 38:
                // Unlock purchases: each stores the item's EName as bought. A nested switch on
                // PayPoint then picks the GetWindow reward entry, hides the matching shop or
                // ShiWan objects, and fills consumeItem and uiPos before logging. After the
                // switch, the buy buttons are refreshed and the reward window opens.
                Payment.self.SetBuy(PayPoint, delegate
                {
                    Loading.SaveIsBuy(info_PayPoint.EName, true);
                    Debug.Log("计费点" + PayPoint);
                    switch (PayPoint)
                    {
                        case 30://宽刃
                            GetWindow.select = 54;
                            // If the free offer object for this item is showing, buying it hides
                            // that object and resets SetFree to 0.
                            if (MainUI.self.Weapon2Buy.activeSelf)
                            {
                                MainUI.self.Weapon2Buy.SetActive(false);
                                PlayerPrefs.SetInt("SetFree", 0);
                            }
                            _ChargeLog.consumeItem = "1_15_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                            // uiPos depends on whether the recommended weapon panel was open: it
                            // is 34 if it was, and that panel is then closed, and 3 otherwise.
                            // When WeaponInterface.self is null, neither value is assigned and
                            // uiPos keeps its initial value.
                            if (WeaponInterface.self != null)
                            {
                                if (WeaponInterface.self.RecommendW.activeSelf)
                                {
                                    _ChargeLog.uiPos = 34;
                                    WeaponInterface.self.RecommendW.SetActive(false);
                                }
                                else
                                {
                                    _ChargeLog.uiPos = 3;
                                }
                            }
                            // This line requires FigureInterface.self to be set when the callback
                            // runs.
                            FigureInterface.self.RecommondWeapon.SetActive(false);
                            Logment.self.setCharge(_ChargeLog);
                            MainUI.self.UpdateAtmlibaoBtn();
                            break;
                        case 31://双刃
                            GetWindow.select = 64;
                            _ChargeLog.consumeItem = "1_27_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                            if (WeaponInterface.self != null)
                            {
                                if (WeaponInterface.self.RecommendW.activeSelf)
                                {
                                    _ChargeLog.uiPos = 34;
                                    WeaponInterface.self.RecommendW.SetActive(false);
                                }
                                else
                                {
                                    _ChargeLog.uiPos = 3;
                                }
                            }
                            FigureInterface.self.RecommondWeapon.SetActive(false);
                            Logment.self.setCharge(_ChargeLog);
                            MainUI.self.UpdateAtmlibaoBtn();
                            break;
                        case 32://长枪
                            GetWindow.select = 69;
                            _ChargeLog.consumeItem = "1_140_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                            if (WeaponInterface.self != null)
                            {
                                if (WeaponInterface.self.RecommendW.activeSelf)
                                {
                                    _ChargeLog.uiPos = 34;
                                    WeaponInterface.self.RecommendW.SetActive(false);
                                }
                                else
                                {
                                    _ChargeLog.uiPos = 3;
                                }
                            }
                            FigureInterface.self.RecommondWeapon.SetActive(false);
                            Logment.self.setCharge(_ChargeLog);
                            MainUI.self.UpdateAtmlibaoBtn();
                            break;
                        case 33://双爪
                            GetWindow.select = 74;
                            _ChargeLog.consumeItem = "1_146_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                            if (WeaponInterface.self != null)
                            {
                                if (WeaponInterface.self.RecommendW.activeSelf)
                                {
                                    _ChargeLog.uiPos = 34;
                                    WeaponInterface.self.RecommendW.SetActive(false);
                                }
                                else
                                {
                                    _ChargeLog.uiPos = 3;
                                }
                            }
                            FigureInterface.self.RecommondWeapon.SetActive(false);
                            Logment.self.setCharge(_ChargeLog);
                            MainUI.self.UpdateAtmlibaoBtn();
                            break;
                        case 37://银河
                            GetWindow.select = 42;
                            // Sets the shiwan key for this character to 1 and hides ShiWan if the
                            // figure screen exists; UpdateBtn_Buy and point 36 write keys of the
                            // same pattern.
                            PlayerPrefs.SetInt("shiwan银河", 1);
                            if(FigureInterface.self)
                            {
                                FigureInterface.self.ShiWan.SetActive(false);
                            }
                            _ChargeLog.consumeItem = "1_157_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                            // uiPos is 45 while the PVP face is active and 5 otherwise; points 7
                            // and 8 use the same rule.
                            if (MainUI.self.PVPFace.activeSelf)
                            {
                                _ChargeLog.uiPos = 45;
                            }
                            else
                            {
                                _ChargeLog.uiPos = 5;
                            }
                            Logment.self.setCharge(_ChargeLog);
                            MainUI.self.UpdateAtmlibaoBtn();
                            // NotHave arrays use a fixed slot per character: 1 for point 8, 2 for
                            // point 7, 3 for point 37 and 4 for point 38. Each PVP screen is
                            // checked for existence before use.
                            if(PVPInterfaceManager.Instances)
                            {
                                PVPInterfaceManager.Instances.NotHave[3].SetActive(false);
                            }
                            if(PvPFirstEnterSet.Instances)
                            {
                                PvPFirstEnterSet.Instances.NotHave[3].SetActive(false);
                            }
                            break;
                        case 38:
                            GetWindow.select = 43;
                            PlayerPrefs.SetInt("shiwan艾克斯", 1);
                            if (FigureInterface.self)
                            {
                                FigureInterface.self.ShiWan.SetActive(false);
                            }
                            _ChargeLog.consumeItem = "1_158_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                            if (MainUI.self.PVPFace.activeSelf)
                            {
                                _ChargeLog.uiPos = 45;
                            }
                            else
                            {
                                _ChargeLog.uiPos = 5;
                            }
                            Logment.self.setCharge(_ChargeLog);
                            MainUI.self.UpdateAtmlibaoBtn();
                            if (PVPInterfaceManager.Instances)
                            {
                                PVPInterfaceManager.Instances.NotHave[4].SetActive(false);
                            }
                            if (PvPFirstEnterSet.Instances)
                            {
                                PvPFirstEnterSet.Instances.NotHave[4].SetActive(false);
                            }
                            break;
                        case 7:
                            GetWindow.select = 17;
                            if (MainUI.self.SailuoBuy.activeSelf)
                            {
                                MainUI.self.SailuoBuy.SetActive(false);
                                PlayerPrefs.SetInt("SetFree", 0);
                            }
                            _ChargeLog.consumeItem = "1_59_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                            if (MainUI.self.PVPFace.activeSelf)
                            {
                                _ChargeLog.uiPos = 45;
                            }
                            else
                            {
                                _ChargeLog.uiPos = 5;
                            }
                            Logment.self.setCharge(_ChargeLog);
                            PlayerPrefs.SetInt("shiwan赛罗", 1);
                            if (FigureInterface.self)
                            {
                                FigureInterface.self.ShiWan.SetActive(false);
                            }
                            MainUI.self.UpdateAtmlibaoBtn();
                            if (PVPInterfaceManager.Instances)
                            {
                                PVPInterfaceManager.Instances.NotHave[2].SetActive(false);
                            }
                            if (PvPFirstEnterSet.Instances)
                            {
                                PvPFirstEnterSet.Instances.NotHave[2].SetActive(false);
                            }
                            break;
                        case 8:
                            GetWindow.select = 16;
                            if (MainUI.self.TailuoBuy.activeSelf)
                            {
                                MainUI.self.TailuoBuy.SetActive(false);
                                PlayerPrefs.SetInt("SetFree", 0);
                            }
                            _ChargeLog.consumeItem = "1_60_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                            if (MainUI.self.PVPFace.activeSelf)
                            {
                                _ChargeLog.uiPos = 45;
                            }
                            else
                            {
                                _ChargeLog.uiPos = 5;
                            }
                            Logment.self.setCharge(_ChargeLog);
                            PlayerPrefs.SetInt("shiwan泰罗", 1);
                            if (FigureInterface.self)
                            {
                                FigureInterface.self.ShiWan.SetActive(false);
                            }
                            MainUI.self.UpdateAtmlibaoBtn();
                            if (PVPInterfaceManager.Instances)
                            {
                                PVPInterfaceManager.Instances.NotHave[1].SetActive(false);
                            }
                            if (PvPFirstEnterSet.Instances)
                            {
                                PvPFirstEnterSet.Instances.NotHave[1].SetActive(false);
                            }
                            break;
                        case 14:
                            GetWindow.select = 59;
                            _ChargeLog.consumeItem = "1_21_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                            if(WeaponInterface.self != null)
                            {
                                if(WeaponInterface.self.RecommendW.activeSelf)
                                {
                                    _ChargeLog.uiPos = 34;
                                  WeaponInterface.self.RecommendW.SetActive(false);
                                }
                                else
                                {
                                    _ChargeLog.uiPos = 3;
                                }
                            }
                            FigureInterface.self.RecommondWeapon.SetActive(false);
                            Logment.self.setCharge(_ChargeLog);
                            MainUI.self.UpdateAtmlibaoBtn();
                            
                            break;
                    }
                    // UpdateBtn_Buy runs after SaveIsBuy, so Loading.ReadisBuy already sees the
                    // unlock when it chooses which figure buttons to show.
                    Debug.Log("1计费点" + PayPoint);
                    UpdateBtn_Buy();
                    UIManager.Self.GetWindow.SetActive(true);
                }, delegate
                {
                    // Only a failed purchase of point 8 does anything here: when PlayTimes is 6
                    // and pass16 is still 0, it opens Teach step 16 and sets pass16 to 1, so this
                    // happens at most once.
                    switch (PayPoint)
                    {
                        case 8:
                            if(PlayerPrefs.GetInt("PlayTimes")==6&&PlayerPrefs.GetInt("pass16")==0)
                            {
                                Teach.num = 16;
                                UIManager.Self.Teach.SetActive(true);
                                PlayerPrefs.SetInt("pass16", 1);
                            }
                            break;

                    }
                });
                Exit();
                break;
            case 9:
                Payment.self.SetBuy(PayPoint, delegate
                {
                    // Passes 50 to UpgradeRole for the character whose name SetValue captured,
                    // clears its stored experience, then recalculates the figure stats and the
                    // power display.
                    RolesManager.Instances.UpgradeRole(info_PayPoint.EName, 50);
                    RolesManager.Instances.SaveRoleExp(info_PayPoint.EName, 0);
                    FigureInterface.self.Calcuiate(null);
                    MainUI.self.SetBigPower();
                    _ChargeLog.consumeItem = "4_61_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                    // If the level-up face is open, it is toggled off and on so its activation
                    // code runs again. A copy of the level-up effect is placed under L0, its image
                    // fades to zero alpha over one second with DOTween, and the copy is destroyed
                    // when the fade completes. uiPos records 6 for that face and 5 otherwise.
                    if (MainUI.self.LevelUpFace.activeSelf)
                    {
                        MainUI.self.LevelUpFace.SetActive(false);
                        MainUI.self.LevelUpFace.SetActive(true);
                        Transform LVUP = Instantiate(LvUpInterface.self.LVUPEffect, LvUpInterface.self.LVUPEffect.position, Quaternion.identity) as Transform;
                        LVUP.SetParent(LvUpInterface.self.L0);
                        LVUP.localPosition = Vector3.zero;
                        LVUP.localScale = Vector3.one;
                        LVUP.gameObject.SetActive(true);
                        LVUP.FindChild("Image").GetComponent<Image>().DOFade(0, 1).OnComplete(() =>
                        {
                            Destroy(LVUP.gameObject);
                        });
                        _ChargeLog.uiPos = 6;
                    }
                    else
                    {
                        _ChargeLog.uiPos = 5;
                    }
                    Logment.self.setCharge(_ChargeLog);
                }, delegate
                {
                    
                });
                Exit();
                break;
            case 19:
                Payment.self.SetBuy(PayPoint, delegate
                {
                    // Grants a fixed bundle: 5 of each of two goods, 10000 gold, one unlocked
                    // weapon key and the isShouchong flag. Each panel refresh below is guarded by
                    // a null check, because any of these interfaces may not exist when the
                    // callback runs.
                    GoodsManager.Instances.AddGoods(GoodsName.SmallBook, 5);
                    GoodsManager.Instances.AddGoods(GoodsName.WeaponStone, 5);
                    GoodsManager.Instances.AddGoods(GoodsName.Gold, 10000);
                    Loading.SaveIsBuy("能量双刃", true);
                    PlayerPrefs.SetString("isShouchong", "true");
                    AudioManager.self.Plays(4);
                    TopInterface.Instance.UpdateGold();
                    TopInterface.Instance.FB.SetActive(false);
                    if (WeaponLvUpFace.self != null)
                    {
                        WeaponLvUpFace.self.UpdateWStone();
                    }
                    if (LvUpInterface.self != null)
                    {
                        LvUpInterface.self.UpdateBook();
                    }
                    if (SettingInterface.self != null)
                    {
                        SettingInterface.self.shouchong.SetActive(false);
                    }
                    if (FigureInterface.self != null)
                    {
                        FigureInterface.self.ShowWRedP();
                        // The level red point is shown if either book count is above zero after
                        // the grant.
                        if (GoodsManager.SmallBook > 0 || GoodsManager.BigBook > 0)
                        {
                            FigureInterface.self.LVRedP.SetActive(true);
                        }
                        else
                        {
                            FigureInterface.self.LVRedP.SetActive(false);
                        }
                    }
                    if (WeaponInterface.self != null)
                    {
                        WeaponInterface.self.UpdateBtn();
                    }
                    UIManager.Self.FBPanel.SetActive(false);
                    GetWindow.select = 20;
                    UIManager.Self.GetWindow.SetActive(true);
                    _ChargeLog.consumeItem = "1_71_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                    _ChargeLog.uiPos = 9;
                    Logment.self.setCharge(_ChargeLog);
                }, delegate
                {
                    
                });
                Exit();
                break;
            case 41:
                Payment.self.SetBuy(PayPoint, delegate
                {
                    // Gift points 41, 42, 43, 39 and 40 share one pattern: three equipment keys
                    // saved as bought, a numbered gift flag set to 1, a log with uiPos 38, a
                    // weapon panel refresh with isUpdate set when that panel exists, and their own
                    // GetWindow entry.
                    Loading.SaveIsBuy("迪迦圣盔", true);
                    Loading.SaveIsBuy("迪迦圣铠", true);
                    Loading.SaveIsBuy("迪迦圣靴", true);
                    PlayerPrefs.SetInt("个人礼包1", 1);
                    _ChargeLog.consumeItem = "1_132_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                    _ChargeLog.uiPos = 38;
                    Logment.self.setCharge(_ChargeLog);
                    if (WeaponInterface.self != null)
                    {
                        WeaponInterface.self.UpdateBtn();
                        WeaponInterface.isUpdate = true;
                    }
                    GetWindow.select = 27;
                    UIManager.Self.GetWindow.SetActive(true);
                }, delegate
                {
                });
                Exit();
                break;
            case 42:
                Payment.self.SetBuy(PayPoint, delegate
                {
                    Loading.SaveIsBuy("泰罗圣盔", true);
                    Loading.SaveIsBuy("泰罗圣铠", true);
                    Loading.SaveIsBuy("泰罗圣靴", true);
                    PlayerPrefs.SetInt("个人礼包2", 1);
                    _ChargeLog.consumeItem = "1_133_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                    _ChargeLog.uiPos = 38;
                    Logment.self.setCharge(_ChargeLog);
                    if (WeaponInterface.self != null)
                    {
                        WeaponInterface.self.UpdateBtn();
                        WeaponInterface.isUpdate = true;
                    }
                    GetWindow.select = 28;
                    UIManager.Self.GetWindow.SetActive(true);
                }, delegate
                {
                    
                });
                Exit();
                break;
            case 43:
                Payment.self.SetBuy(PayPoint, delegate
                {
                    Loading.SaveIsBuy("赛罗圣盔", true);
                    Loading.SaveIsBuy("赛罗圣铠", true);
                    Loading.SaveIsBuy("赛罗圣靴", true);
                    PlayerPrefs.SetInt("个人礼包3", 1);
                    _ChargeLog.consumeItem = "1_134_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                    _ChargeLog.uiPos = 38;
                    Logment.self.setCharge(_ChargeLog);
                    if (WeaponInterface.self != null)
                    {
                        WeaponInterface.self.UpdateBtn();
                        WeaponInterface.isUpdate = true;
                    }
                    GetWindow.select = 29;
                    UIManager.Self.GetWindow.SetActive(true);
                }, delegate
                {
                   
                });
                Exit();
                break;
            case 24:
                Payment.self.SetBuy(PayPoint, delegate
                {
                    // Raises the weapon level to the next multiple of 5 by integer division. For
                    // level 6: Abs(5) / 5 = 1, then (1 + 1) * 5 = 10. Level 5 stays 5, level 10
                    // stays 10, and level 0 gives Abs(-1) / 5 = 0, so it becomes 5. Experience is
                    // then reset to 0.
                    Loading.SaveLevel(info_PayPoint.EName, (Mathf.Abs(Loading.ReadLevel(info_PayPoint.EName)-1) / 5 + 1) * 5);
                    Loading.SaveEXP(info_PayPoint.EName, 0);
                    if (WeaponInterface.self != null)
                    {
                        // PayId selects what to refresh: 0 reloads weapon data, and 1 to 3 refresh
                        // the hat, clothes or shoes. Power is recomputed only when the upgraded
                        // item is the equipped one, compared with the stored ID for the current
                        // character, which is -1 when none is stored.
                        switch (WeaponInterface.PayId)
                        {
                            case 0:
                                WeaponInterface.self.UpdateData();
                                if (WeaponInterface.isEquippedNum == WeaponInterface.select)
                                {
                                    MainUI.self.SetBigPower();
                                }
                                break;
                            case 1:
                                if (PlayerPrefs.GetInt(WeaponInterface.atm.name + "HatID", -1) == WeaponInterface.self.selecth)
                                {
                                    MainUI.self.SetBigPower();
                                }
                                WeaponInterface.self.UpdateHat();
                                break;
                            case 2:
                                if (PlayerPrefs.GetInt(WeaponInterface.atm.name + "ClothesID", -1) == WeaponInterface.self.selectc)
                                {
                                    MainUI.self.SetBigPower();
                                }
                                WeaponInterface.self.UpdateClothes();
                                break;
                            case 3:
                                if (PlayerPrefs.GetInt(WeaponInterface.atm.name + "ShoesID", -1) == WeaponInterface.self.selects)
                                {
                                    MainUI.self.SetBigPower();
                                }
                                WeaponInterface.self.UpdateShoes();
                                break;
                        }
                    }
                    // Same refresh-and-effect sequence as point 9, using the weapon level-up face
                    // and its Shengji effect; uiPos is 33 when that face is open and 3 otherwise.
                    if (MainUI.self.WeaponLvupface.activeSelf)
                    {
                        MainUI.self.WeaponLvupface.SetActive(false);
                        MainUI.self.WeaponLvupface.SetActive(true);
                        Transform LVUP = Instantiate(WeaponLvUpFace.self.Shengji, WeaponLvUpFace.self.Shengji.position, Quaternion.identity) as Transform;
                        LVUP.SetParent(WeaponLvUpFace.self.L0);
                        LVUP.localPosition = Vector3.zero;
                        LVUP.localScale = Vector3.one;
                        LVUP.gameObject.SetActive(true);
                        LVUP.FindChild("Image").GetComponent<Image>().DOFade(0, 1).OnComplete(() =>
                        {
                            Destroy(LVUP.gameObject);
                        });

                        _ChargeLog.uiPos = 33;
                    }
                    else
                    {
                        _ChargeLog.uiPos = 3;
                    }
                    _ChargeLog.consumeItem = "3_135_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                    Logment.self.setCharge(_ChargeLog);
                }, delegate
                {
                    
                });
                Exit();
                break;
            case 25:
                Payment.self.SetBuy(PayPoint, delegate
                {
                    // Stores the isVip flag, grants 500 diamonds and 50000 gold, and hides each
                    // VIP entry point that currently exists.
                    PlayerPrefs.SetString("isVip", "true");
                    GoodsManager.Instances.AddGoods(GoodsName.Diamond, 500);
                    GoodsManager.Instances.AddGoods(GoodsName.Gold, 50000);
                    if (Cover.self != null)
                    {
                        Cover.self.Vip.SetActive(false);
                    }
                    if (MainUI.self != null)
                    {
                        // FigureInterface.self is used after only MainUI.self has been checked, so
                        // it must be set whenever MainUI is.
                        FigureInterface.self.VipSign.SetActive(true);
						FigureInterface.self.darkVIP.SetActive(false);
                    }
                    UIManager.Self.VIPFace.SetActive(false);
                    if (TopInterface.Instance)
                    {
                        TopInterface.Instance.UpdateDiamond();
                        TopInterface.Instance.UpdateGold();
                        TopInterface.Instance.vip0.SetActive(false);
                        TopInterface.Instance.vip1.SetActive(false);
                    }
                    // During play the log records the current chapter. In endless mode,
                    // capterLevel is the negative of the number after "endless" in
                    // LoadInterface.Names plus one: endless3 gives -4. Otherwise it is
                    // NormalInterface.CurrPoint. int.Parse throws if that remainder is not a plain
                    // integer. Outside play, capterLevel stays -9999.
                    if(PlayerManager.playmanager)
                    {
                        if(PlayerManager.playmanager.isEndLess)
                        {
                            _ChargeLog.capterLevel = -(int.Parse(LoadInterface.Names.Replace("endless", string.Empty)) + 1);
                            _ChargeLog.consumeItem = "1_69_0_0_" + FigureInterface.AtmLevel.ToString()+"_"+_ChargeLog.capterLevel;
                        }
                        else
                        {
                            _ChargeLog.capterLevel = NormalInterface.CurrPoint;
                            _ChargeLog.consumeItem = "1_69_0_0_" + FigureInterface.AtmLevel.ToString() + "_" + _ChargeLog.capterLevel;
                        }
                    }
                    else
                    {
                        _ChargeLog.capterLevel = -9999;
                        _ChargeLog.consumeItem = "1_69_0_0_" + FigureInterface.AtmLevel.ToString()  + "_-9999";
                    }

                    // oripage names the screen that opened the VIP offer; each known value maps to
                    // its own uiPos, and any other value logs 12.
                    switch (VIPInterface.oripage)
                    {
                        case "封面界面":
                            _ChargeLog.uiPos = 1;
                            break;
                        case "人物界面":
                            _ChargeLog.uiPos = 5;
                            break;
                        case "战斗界面自动挂机":
                            _ChargeLog.uiPos = 42;
                            break;
                        case "转盘夺宝界面":
                            _ChargeLog.uiPos = 10;
                            break;
                        case "翻牌界面":
                            _ChargeLog.uiPos = 21;
                            break;
                        default:
                            _ChargeLog.uiPos = 12;
                            break;
                    }
                    Logment.self.setCharge(_ChargeLog);
                    // Both callbacks close the popup here, so it stays open until Payment reports
                    // a result.
                    Exit();
                }, delegate
                {
                    
                    Exit();
                });
                break;
            case 26:
                Payment.self.SetBuy(PayPoint, delegate
                {
                    GoodsManager.Instances.AddGoods(GoodsName.Diamond, info_PayPoint.num);
                    TopInterface.Instance.UpdateDiamond();
                    // Points 26 to 29 share this consumeItem prefix; they differ only in sdkId and
                    // in the diamond count from SetValue.
                    _ChargeLog.consumeItem = "1_64_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                    _ChargeLog.uiPos = DiamongUIPos;
                    Logment.self.setCharge(_ChargeLog);
                }, delegate
                {
                   
                });
                Exit();
                break;
            case 27:
                Payment.self.SetBuy(PayPoint, delegate
                {
                    GoodsManager.Instances.AddGoods(GoodsName.Diamond, info_PayPoint.num);
                    TopInterface.Instance.UpdateDiamond();
                    _ChargeLog.consumeItem = "1_64_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                    _ChargeLog.uiPos = DiamongUIPos;
                    Logment.self.setCharge(_ChargeLog);
                }, delegate
                {
                  
                });
                Exit();
                break;
            case 28:
                Payment.self.SetBuy(PayPoint, delegate
                {
                    GoodsManager.Instances.AddGoods(GoodsName.Diamond, info_PayPoint.num);
                    TopInterface.Instance.UpdateDiamond();
                    _ChargeLog.consumeItem = "1_64_0_0_" + FigureInterface.AtmLevel.ToString()+ "_-9999";
                    _ChargeLog.uiPos = DiamongUIPos;
                    Logment.self.setCharge(_ChargeLog);
                }, delegate
                {
                    
                });
                Exit();
                break;
            case 29:
                Payment.self.SetBuy(PayPoint, delegate
                {
                    GoodsManager.Instances.AddGoods(GoodsName.Diamond, info_PayPoint.num);
                    TopInterface.Instance.UpdateDiamond();
                    _ChargeLog.consumeItem = "1_64_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                    _ChargeLog.uiPos = DiamongUIPos;
                    Logment.self.setCharge(_ChargeLog);
                }, delegate
                {
                      
                });
                Exit();
                break;
            case 34:
                // When Loading.isGenerl is false, the stones are bought with 150 diamonds through
                // TopInterface.UseDiamond; if that returns false, nothing is granted and the popup
                // stays open. Otherwise the purchase goes through Payment with the same grant.
                if (!Loading.isGenerl)
                {
                    if (TopInterface.self.UseDiamond(150, 28, -9999, 23, "1_28_0_0_"+ FigureInterface.AtmLevel.ToString() + "_" + -9999))
                    {
                        // Adds num revive stones, 5 from SetValue, then refreshes the counters on
                        // whichever panels exist.
                        GoodsManager.Instances.AddGoods(GoodsName.ReLiveStone, info_PayPoint.num);
                        UpdateInfo();

                        // PlayerManager.playmanager is dereferenced without a check, so this
                        // branch needs a running level. In endless mode the log is built here with
                        // uiPos 23; otherwise FailUI.self.SetCharge is called and _ChargeLog is
                        // not sent.
                        if (PlayerManager.playmanager.isEndLess)
                        {
                            _ChargeLog.capterLevel = -(int.Parse(LoadInterface.Names.Replace("endless", string.Empty)) + 1);
                            _ChargeLog.consumeItem = "1_28_0_0_" + FigureInterface.AtmLevel.ToString() + "_" + -9999;
                            _ChargeLog.uiPos = 23;
                            Logment.self.setCharge(_ChargeLog);
                        }
                        else
                        {
                            FailUI.self.SetCharge();
                        }
                        Exit();
                    }
                }
                else
                {
                    Payment.self.SetBuy(PayPoint, delegate
                    {
                        GoodsManager.Instances.AddGoods(GoodsName.ReLiveStone, info_PayPoint.num);
                        UpdateInfo();

                        if (PlayerManager.playmanager.isEndLess)
                        {
                            _ChargeLog.capterLevel = -(int.Parse(LoadInterface.Names.Replace("endless", string.Empty)) + 1);
                            _ChargeLog.consumeItem = "1_28_0_0_" + FigureInterface.AtmLevel.ToString() + "_" + -9999;
                            _ChargeLog.uiPos = 23;
                            Logment.self.setCharge(_ChargeLog);

                        }
                        else
                        {
                            FailUI.self.SetCharge();
                        }
                        Exit();
                    }, delegate
                    {
                        Exit();
                    });
                }
                break;
            case 35:
                Payment.self.SetBuy(PayPoint, delegate
                {
                    // Unlocks five weapon keys at once and stores WeaponsGift; the gift button on
                    // the figure screen is hidden only while that face is active.
                    UIManager.Self.WeaponGift.SetActive(false);
                    PlayerPrefs.SetString("WeaponsGift", "true");
                    Loading.SaveIsBuy("荣耀宽刃", true);
                    Loading.SaveIsBuy("荣耀手环", true);
                    Loading.SaveIsBuy("荣耀双刃", true);
                    Loading.SaveIsBuy("荣耀长枪", true);
                    Loading.SaveIsBuy("荣耀双爪", true);
                    _ChargeLog.consumeItem = "1_155_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                    _ChargeLog.uiPos = 41;
                    Logment.self.setCharge(_ChargeLog);
                    if (MainUI.self.FigureFace.activeSelf)
                    {
                        FigureInterface.self.btnWeaponGift.SetActive(false);
                    }
                    GetWindow.select = 48;
                    UIManager.Self.GetWindow.SetActive(true);
                }, delegate
                {
                });
                Exit();
                break;
            case 36:
                Payment.self.SetBuy(PayPoint, delegate
                {
                    // Buys four characters through RolesManager, sets their shiwan keys and hides
                    // each entry point to this gift that exists. uiPos follows BigGift.oripage
                    // like the VIP mapping, with 40 as the fallback, and UpdateBtn_Buy then
                    // refreshes the figure buttons.
                    UIManager.Self.SuperGift.SetActive(false);
                    if(TopInterface.self)
                    {
                        TopInterface.self.supergift0.SetActive(false);
                        TopInterface.self.supergift1.SetActive(false);
                    }
                    if (Cover.self)
                    {
                        Cover.self.SuperG.SetActive(false);
                    }

                    PlayerPrefs.SetString("BigGift", "true");
                    RolesManager.Instances.BuyRole("泰罗");
                    RolesManager.Instances.BuyRole("赛罗");
                    RolesManager.Instances.BuyRole("银河");
                    RolesManager.Instances.BuyRole("艾克斯");
                    PlayerPrefs.SetInt("shiwan泰罗", 1);
                    PlayerPrefs.SetInt("shiwan赛罗", 1);
                    PlayerPrefs.SetInt("shiwan银河", 1);
                    PlayerPrefs.SetInt("shiwan艾克斯", 1);
                    if(FigureInterface.self)
                    {
                        FigureInterface.self.ShiWan.SetActive(false);
                    }
                    _ChargeLog.consumeItem = "1_156_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                    switch (BigGift.oripage)
                    {
                        case "封面界面":
                            _ChargeLog.uiPos = 1;
                            break;
                        case "人物界面":
                            _ChargeLog.uiPos = 5;
                            break;
                        default:
                            _ChargeLog.uiPos = 40;
                            break;
                    }
                    Logment.self.setCharge(_ChargeLog);
                    UpdateBtn_Buy();
                    GetWindow.select = 49;
                    UIManager.Self.GetWindow.SetActive(true);
                }, delegate
                {
                   
                });
                Exit();
                break;
            case 39:
                Payment.self.SetBuy(PayPoint, delegate
                {
                    Loading.SaveIsBuy("银河圣盔", true);
                    Loading.SaveIsBuy("银河圣铠", true);
                    Loading.SaveIsBuy("银河圣靴", true);
                    PlayerPrefs.SetInt("个人礼包4", 1);
                    _ChargeLog.consumeItem = "1_153_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                    _ChargeLog.uiPos = 38;
                    Logment.self.setCharge(_ChargeLog);
                    if (WeaponInterface.self != null)
                    {
                        WeaponInterface.self.UpdateBtn();
                        WeaponInterface.isUpdate = true;
                    }
                    Debug.Log("get银河礼包");
                    GetWindow.select = 46;
                    UIManager.Self.GetWindow.SetActive(true);
                }, delegate
                {
                });
                Exit();
                break;
            case 40:
                Payment.self.SetBuy(PayPoint, delegate
                {
                    Loading.SaveIsBuy("艾克斯圣盔", true);
                    Loading.SaveIsBuy("艾克斯圣铠", true);
                    Loading.SaveIsBuy("艾克斯圣靴", true);
                    PlayerPrefs.SetInt("个人礼包5", 1);
                    _ChargeLog.consumeItem = "1_154_0_0_" + FigureInterface.AtmLevel.ToString() + "_-9999";
                    _ChargeLog.uiPos = 38;
                    Logment.self.setCharge(_ChargeLog);
                    if (WeaponInterface.self != null)
                    {
                        WeaponInterface.self.UpdateBtn();
                        WeaponInterface.isUpdate = true;
                    }
                    Debug.Log("getx礼包");
                    GetWindow.select = 47;
                    UIManager.Self.GetWindow.SetActive(true);
                }, delegate
                {
                  
                });
                Exit();
                break;
            case 200:
                // Charged and logged under pay point 26 rather than 200. The goods are added by
                // writing PlayerPrefs directly, with missing keys read as 0, so WeaponStone goes
                // from 0 to 5 on a first purchase. GoodsManager.LoadGoods runs only after every
                // write.
                Payment.self.SetBuy(26, delegate
                {
                    PlayerPrefs.SetString("BargainGift", "true");
                    PlayerPrefs.SetInt("WeaponStone", PlayerPrefs.GetInt("WeaponStone") + 5);
                    PlayerPrefs.SetInt("BlueBook", PlayerPrefs.GetInt("BlueBook") + 1);
                    PlayerPrefs.SetInt("BigBook", PlayerPrefs.GetInt("BigBook") + 1);
                    PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") + 40);
                    GoodsManager.Instances.LoadGoods();
                    TopInterface.Instance.UpdateDiamond();
                    _ChargeLog.consumeItem = "1_64_0_0_"+ FigureInterface.AtmLevel.ToString() + "_-9999";
                    _ChargeLog.uiPos = 47;
                    _ChargeLog.sdkId = 26;
                    Logment.self.setCharge(_ChargeLog);
                    UIManager.Self.BarGiftPanel.SetActive(false);
                }, delegate
                {
                    
                });
                Exit();
                break;
            case 201:
                // Charged and logged as point 19, granting the same amounts as point 19 but
                // written straight into PlayerPrefs before LoadGoods. Success revives through
                // DeadGiftBoxUI.ReviveSuccess, and failure calls ReviveFail.
                Payment.self.SetBuy(19, delegate
                {
                    PlayerPrefs.SetInt("SmallBook",  PlayerPrefs.GetInt("SmallBook") + 5);
                    PlayerPrefs.SetInt("WeaponStone", PlayerPrefs.GetInt("WeaponStone") + 5);
                    PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 10000);
                    GoodsManager.Instances.LoadGoods();
                    Loading.SaveIsBuy("能量双刃", true);
                    PlayerPrefs.SetString("isShouchong", "true");
                    TopInterface.Instance.UpdateGold();
                    GetWindow.select = 20;
                    UIManager.Self.GetWindow.SetActive(true);
                    DeadGiftBoxUI.self.ReviveSuccess();
                    _ChargeLog.consumeItem = "1_71_0_0_"+ FigureInterface.AtmLevel.ToString() + "_-9999";
                    _ChargeLog.uiPos = 23;
                    _ChargeLog.sdkId = 19;
                    Logment.self.setCharge(_ChargeLog);
                }, delegate
                {
                    DeadGiftBoxUI.self.ReviveFail();
                });
                Exit();
                break;

            case 202:
                // Same charge and grant as point 201, but success closes the double gift box UI
                // instead of reviving, and the log uses uiPos 46.
                Payment.self.SetBuy(19, delegate
                {
                    PlayerPrefs.SetInt("SmallBook", PlayerPrefs.GetInt("SmallBook") + 5);
                    PlayerPrefs.SetInt("WeaponStone", PlayerPrefs.GetInt("WeaponStone") + 5);
                    PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 10000);
                    GoodsManager.Instances.LoadGoods();
                    Loading.SaveIsBuy("能量双刃", true);
                    PlayerPrefs.SetString("isShouchong", "true");
                    TopInterface.Instance.UpdateGold();
                    GetWindow.select = 20;
                    UIManager.Self.GetWindow.SetActive(true);
                    DoubleGiftBoxDataManager.Instances.DoubleGiftBoxUI.SetActive(false);
                    _ChargeLog.consumeItem = "1_71_0_0_"+ FigureInterface.AtmLevel.ToString() + "_-9999";
                    _ChargeLog.uiPos = 46;
                    _ChargeLog.sdkId = 19;
                    Logment.self.setCharge(_ChargeLog);
                }, delegate
                {

                });
                Exit();
                break;
            default:
                // Pay points without a branch, including -1, only close the popup.
                Exit();
                break;
        }
    }
    void UpdateInfo()
    {
        // Refreshes the diamond, gold and revive stone displays on whichever of these panels
        // exist; the revive stone purchase calls this after adding stones.
        if (TopInterface.self != null)
        {
            TopInterface.self.UpdateDiamond();
            TopInterface.self.UpdateGold();
        }
        if(FailUI.self!=null)
        {
            FailUI.self.UpdateStone();
        }
        if(EDAccountFace.self!=null)
        {
            EDAccountFace.self.UpdateStone();
        }
    }
    void UpdateBtn_Buy()
    {
        // Syncs the figure screen with the stored bought flag of the selected character. Bought
        // shows the start button, hides ShiWan and sets the shiwan key to 1; not bought shows the
        // buy button and ShiWan and sets the key to 0.
        if (FigureInterface.self != null)
        {
            if (Loading.ReadisBuy(FigureInterface.atm.name))
            {
                FigureInterface.self.ButtBuy.SetActive(false);
                FigureInterface.self.BtnStartGame.SetActive(true);
                FigureInterface.self.ShiWan.SetActive(false);
                PlayerPrefs.SetInt("shiwan" + FigureInterface.atm.name, 1);
            }
            else
            {
                FigureInterface.self.ButtBuy.SetActive(true);
                FigureInterface.self.BtnStartGame.SetActive(false);
                FigureInterface.self.ShiWan.SetActive(true);
                PlayerPrefs.SetInt("shiwan" + FigureInterface.atm.name, 0);
            }
            // The level-up button shows only while the character's stored level is below 50.
            if (Loading.ReadLevel(FigureInterface.atm.name) < 50)
            {
                FigureInterface.self.ButtLevelup.SetActive(true);
            }
            else
            {
                FigureInterface.self.ButtLevelup.SetActive(false);
            }
                // Hides every Rmb marker, then shows the one for the selected character. atm.id is
                // 1-based, so id 3 lights Rmb[2], and an id outside 1 to Rmb.Length throws
                // IndexOutOfRangeException.
                for (int i = 0; i < FigureInterface.self.Rmb.Length; i++)
            {
                FigureInterface.self.Rmb[i].SetActive(false);
            }
            FigureInterface.self.Rmb[FigureInterface.atm.id - 1].SetActive(true);
        }
        if (WeaponInterface.self != null)
        {
            WeaponInterface.self.UpdateBtn();
        }
    }
    public void Exit()
    {
        // Hides the popup and resets time scale. The explicit reset also covers an object that was
        // already inactive, since OnDisable does not run again in that case.
        gameObject.SetActive(false);
        Time.timeScale = 1;
    }
}
