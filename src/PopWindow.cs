/*
 * Shows a modal purchase prompt for a numeric pay point and carries out the purchase. Callers set
 * the static PayPoint and Tips, usually through SetPayPoint, and then activate the window.
 * OnEnable pauses game time, SetValue builds the price, quantity and save key for the point, and
 * ShowInfo decides what happens next. For currency and stone points ShowInfo shows a yes/no
 * question. For most other points it calls PayMoney at once and hides the window. PayMoney hands
 * the point to Payment.self with success and failure callbacks; these write rewards to PlayerPrefs
 * or Loading, refresh whichever screens exist and send a ChargeLog through Logment.self.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class PopWindow : MonoBehaviour
{
    /// <summary>
    /// Set to this component in Awake, so it refers to the last PopWindow that woke.
    /// </summary>
    public static PopWindow self;
    /// <summary>
    /// The current pay point, read by OnEnable, ShowInfo's caller and PayMoney's switch; -1 means a
    /// plain message with no purchase. Because it is static it keeps its value between openings,
    /// and the purchase callbacks read it at the moment they run.
    /// </summary>
    public static int PayPoint;
    /// <summary>
    /// Copied into PayTips by OnEnable. ShowInfo overwrites that text for the currency and stone
    /// points.
    /// </summary>
    public static string Tips;
    public Text PayTips;
    /// <summary>
    /// OnEnable swaps BtnSure and BtnBuy. Only pay point -1 shows BtnSure, and every other value
    /// shows BtnBuy.
    /// </summary>
    public GameObject BtnSure;
    public GameObject BtnBuy;
    /// <summary>
    /// Holds the price, quantity, display name and save key of the current point. OnEnable replaces
    /// it through SetValue. PayMoney's callbacks read this field rather than a copy, so a callback
    /// uses whatever point was loaded last when it fires.
    /// </summary>
    Info_PayPoint info_PayPoint = new Info_PayPoint();

    /// <summary>
    /// Returns self, the instance registered in Awake, whenever that is set.
    /// </summary>
    public static PopWindow Instance
    {
        get
        {
            if (self == null)
            {
                self = new PopWindow();
                return self;
            }
            else
            {
                return self;
            }
        }
    }

    /// <summary>
    /// When true, ShowInfo skips the question for currency points and buys straight away. It then
    /// clears the flag, so it affects exactly one opening.
    /// </summary>
    public static bool Mall;
    /// <summary>
    /// GoldUIPos and DiamongUIPos are copied into ChargeLog.uiPos by the gold and diamond
    /// purchases. They are read when the success callback runs, not when the window opens.
    /// </summary>
    public static int GoldUIPos;
    public static int DiamongUIPos;

    /// <summary>
    /// Reopens the pop-up for a new pay point. Toggling it off and then on makes OnEnable run again
    /// even when the window is already showing, so the price, the tips and the buttons are rebuilt
    /// for the new point. The tips argument becomes the static Tips that the window shows.
    /// </summary>
    public void SetPayPoint(int payPoint = -1, string tips = "")
    {
        UIManager.Self.PopWindow.SetActive(false);
        // Both values must be assigned between the deactivate and the activate, because the
        // reactivation's OnEnable is what reads them.
        PayPoint = payPoint; Tips = tips;
        UIManager.Self.PopWindow.SetActive(true);
        // Point 34 is the only one that shows the Fuhuoshi object. This copy of the rule still
        // applies when OnEnable returned early because a payment was in progress.
        if (PayPoint ==34)
        {
            UIManager.Self.Fuhuoshi.SetActive(true);
        }
        else
        {
            UIManager.Self.Fuhuoshi.SetActive(false);
        }
    }

    /// <summary>
    /// Registers this instance in self. Awake runs before the first OnEnable, so self is set by the
    /// time the window first appears.
    /// </summary>
    void Awake()
    {
        self = this;
    }

    void OnEnable()
    {
        // While Payment.self reports a payment in progress, the window closes itself at once. It
        // skips all setup, including the pause, so no second question or purchase starts.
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

        // Pauses the game while the window is up. OnDisable and Exit set the scale back to 1.
        Time.timeScale = 0;
        // This is the default text. ShowInfo replaces it for currency and stone points, and for -1
        // it is the whole message.
        PayTips.text = Tips;
        // SetValue must run before ShowInfo, because ShowInfo and any PayMoney it triggers read
        // the info_PayPoint field.
        info_PayPoint = SetValue(PayPoint);
        // For points that buy without a question, ShowInfo has already started the payment and
        // hidden the window by the time it returns. The button setup below then acts on an
        // inactive object.
        ShowInfo(PayPoint);

        // Pay point -1 matches no case in SetValue or ShowInfo. The window therefore shows only
        // Tips, with BtnSure as its one button.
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
        // Runs on every close while active, including the direct SetActive(false) calls in
        // ShowInfo and SetPayPoint. It sets the scale to 1 rather than to the value it had before
        // the window opened.
        Time.timeScale = 1;
    }

    /// <summary>
    /// Maps a pay point to a fresh Info_PayPoint. name is the text used in the question. money is
    /// the price shown there and logged as chargeCnt. num is the amount added by the stacking
    /// purchases. EName is the PlayerPrefs or Loading key the reward is written under. An unmatched
    /// point, including -1, returns the object with its initial field values.
    /// </summary>
    Info_PayPoint SetValue(int payPoint)
    {
        Info_PayPoint info_PayPoint = new Info_PayPoint();

        switch (payPoint)
        {
            case 1:
                info_PayPoint.name = "金币";
                // Loading.UUC chooses between two prices for some points. Here it gives 4 instead
                // of 5.
                if (Loading.UUC)
                {
                    info_PayPoint.money = 4;
                }
                else
                {
                    info_PayPoint.money = 5;
                }
                // PayMoney adds this num to the saved Gold value, and the question shows it as the
                // amount bought.
                info_PayPoint.num = 30000;
                info_PayPoint.EName = "Gold";
                break;
            case 2:
                info_PayPoint.name = "金币";
                info_PayPoint.money = 10;
                info_PayPoint.num = 65000;
                info_PayPoint.EName = "Gold";
                break;
            case 7:
                info_PayPoint.name = "赛罗";
                info_PayPoint.money = 14;
                info_PayPoint.num = 0;
                info_PayPoint.EName = "赛罗";
                break;
            case 8:
                info_PayPoint.name = "泰罗";
                info_PayPoint.money = 10;
                info_PayPoint.num = 0;
                info_PayPoint.EName = "泰罗";
                break;
            case 9:
                // Points 9 and 24 take both the name and the key from the current selection,
                // FigureInterface.atm or WeaponInterface.weapon. That selection must be set before
                // the window opens.
                info_PayPoint.name = FigureInterface.atm.name;
                info_PayPoint.money = 10;
                info_PayPoint.num = 0;
                info_PayPoint.EName = FigureInterface.atm.name;
                break;
            case 14:
                info_PayPoint.name = "荣耀手环";
                info_PayPoint.money = 10;
                info_PayPoint.num = 0;
                info_PayPoint.EName = "荣耀手环";
                break;
            case 19:
                // Point 19 leaves name and key empty, because PayMoney hard-codes its rewards.
                // Only money is used from this entry.
                info_PayPoint.name = "";
                if (Loading.UUC)
                {
                    info_PayPoint.money = 2;
                }
                else
                {
                    info_PayPoint.money = 0.1f;
                }
                info_PayPoint.num = 0;
                info_PayPoint.EName = "";
                break;
            case 41:
                // Bundles 41 to 43 keep an empty EName, because PayMoney unlocks their items by
                // fixed names.
                info_PayPoint.name = "迪迦礼包";
                info_PayPoint.money = 15;
                info_PayPoint.num = 0;
                info_PayPoint.EName = "";
                break;
            case 42:
                info_PayPoint.name = "泰罗礼包";
                info_PayPoint.money = 15;
                info_PayPoint.num = 0;
                info_PayPoint.EName = "";
                break;
            case 43:
                info_PayPoint.name = "赛罗礼包";
                info_PayPoint.money = 15;
                info_PayPoint.num = 0;
                info_PayPoint.EName = "";
                break;
            case 24:
                // The weapon's name is both the display name and the Loading key whose level
                // PayMoney rounds up.
                info_PayPoint.name = WeaponInterface.weapon.name;
                if (Loading.UUC)
                {
                    info_PayPoint.money = 4;
                }
                else
                {
                    info_PayPoint.money = 5;
                }
                info_PayPoint.num = 0;
                info_PayPoint.EName = WeaponInterface.weapon.name;
                break;
            case 25:
                info_PayPoint.name = "至尊vip";
                if (Loading.UUC)
                {
                    info_PayPoint.money = 14;
                }
                else
                {
                    info_PayPoint.money = 15;
                }
                info_PayPoint.num = 0;
                info_PayPoint.EName = "";
                break;
            case 26:
                info_PayPoint.name = "钻石";
                info_PayPoint.money = 2;
                info_PayPoint.num = 50;
                info_PayPoint.EName = "Diamond";
                break;
            case 27:
                info_PayPoint.name = "钻石";
                info_PayPoint.money = 6;
                info_PayPoint.num = 165;
                info_PayPoint.EName = "Diamond";
                break;
            case 28:
                info_PayPoint.name = "钻石";
                if (Loading.UUC)
                {
                    info_PayPoint.money = 12;
                }
                else
                {
                    info_PayPoint.money = 12;
                }
                info_PayPoint.num = 375;
                info_PayPoint.EName = "Diamond";
                break;
            case 29:
                info_PayPoint.name = "钻石";
                info_PayPoint.money = 20;
                info_PayPoint.num = 715;
                info_PayPoint.EName = "Diamond";
                break;
            case 30:
                info_PayPoint.name = "荣耀宽刃";
                info_PayPoint.money = 8;
                info_PayPoint.num = 0;
                info_PayPoint.EName = "荣耀宽刃";
                break;
            case 31:
                info_PayPoint.name = "荣耀双刃";
                info_PayPoint.money = 12;
                info_PayPoint.num = 0;
                info_PayPoint.EName = "荣耀双刃";
                break;
            case 32:
                info_PayPoint.name = "荣耀长枪";
                info_PayPoint.money = 14;
                info_PayPoint.num = 0;
                info_PayPoint.EName = "荣耀长枪";
                break;
            case 33:
                info_PayPoint.name = "荣耀双爪";
                info_PayPoint.money = 16;
                info_PayPoint.num = 0;
                info_PayPoint.EName = "荣耀双爪";
                break;
            case 34:
                info_PayPoint.name = "复活石";
                if (Loading.UUC)
                {
                    info_PayPoint.money = 10;
                }
                else
                {
                    info_PayPoint.money = 10;
                }
                // Point 34 adds 5 to the ReLiveStone count, whether it is paid with diamonds or
                // through SetBuy.
                info_PayPoint.num = 5;
                info_PayPoint.EName = "ReLiveStone";
                break;
            case 35:
                info_PayPoint.name = "武器礼包";
                info_PayPoint.money = 30;
                info_PayPoint.num = 0;
                info_PayPoint.EName = "武器礼包";
                break;
            case 36:
                info_PayPoint.name = "人物礼包";
                info_PayPoint.money = 30;
                info_PayPoint.num = 0;
                info_PayPoint.EName = "人物礼包";
                break;
            case 37:
                info_PayPoint.name = "银河";
                info_PayPoint.money = 16;
                info_PayPoint.num = 0;
                info_PayPoint.EName = "银河";
                break;
            case 38:
                info_PayPoint.name = "艾克斯";
                info_PayPoint.money = 20;
                info_PayPoint.num = 0;
                info_PayPoint.EName = "艾克斯";
                break;
            case 39:
                info_PayPoint.name = "银河礼包";
                info_PayPoint.money = 18;
                info_PayPoint.num = 0;
                info_PayPoint.EName = "银河礼包";
                break;
            case 40:
                info_PayPoint.name = "x礼包";
                info_PayPoint.money = 18;
                info_PayPoint.num = 0;
                info_PayPoint.EName = "x礼包";
                break;

            // Points 101 to 106 go through Payment.self.SetBuyByDiamond in PayMoney, while the
            // other points use SetBuy.
            case 101:
                info_PayPoint.name = "金币";
                info_PayPoint.money = 5;
                info_PayPoint.num = 35000;
                info_PayPoint.EName = "Gold";
                break;
            case 102:
                info_PayPoint.name = "金币";
                info_PayPoint.money = 10;
                info_PayPoint.num = 70000;
                info_PayPoint.EName = "Gold";
                break;
            case 103:
                info_PayPoint.name = "钻石";
                info_PayPoint.money = 10;
                info_PayPoint.num = 800;
                info_PayPoint.EName = "Diamond";
                break;
            case 104:
                info_PayPoint.name = "钻石";
                info_PayPoint.money = 20;
                info_PayPoint.num = 1600;
                info_PayPoint.EName = "Diamond";
                break;
            case 105:
                info_PayPoint.name = "钻石";
                info_PayPoint.money = 30;
                info_PayPoint.num = 2500;
                info_PayPoint.EName = "Diamond";
                break;
            case 106:
                info_PayPoint.name = "周卡";
                info_PayPoint.money = 30;
                // For the weekly card, num is never added to anything. PayMoney stores the flag 1
                // under EName and grants the diamonds itself.
                info_PayPoint.num = 1;
                info_PayPoint.EName = "周卡";
                break;
            // ShowInfo buys point 200 directly, so none of these values appear in a question.
            // PayMoney charges it as pay point 26.
            case 200:
                info_PayPoint.name = "超值礼包";
                info_PayPoint.money = 2;
                info_PayPoint.num = 1;
                info_PayPoint.EName = "BarGift";
                break;
            // Points 201 and 202 end with empty name and key and with point 19's price rule.
            // PayMoney also charges both through pay point 19.
            case 201:
                info_PayPoint.name = "死亡礼包";
                info_PayPoint.EName = "DeadGift";
                info_PayPoint.name = "";
                if (Loading.UUC)
                {
                    info_PayPoint.money = 2;
                }
                else
                {
                    info_PayPoint.money = 0.1f;
                }
                info_PayPoint.num = 0;
                info_PayPoint.EName = "";
                break;
            case 202:
                info_PayPoint.name = "连击礼包";
                info_PayPoint.EName = "DoubleGift";
                info_PayPoint.name = "";
                if (Loading.UUC)
                {
                    info_PayPoint.money = 2;
                }
                else
                {
                    info_PayPoint.money = 0.1f;
                }
                info_PayPoint.num = 0;
                info_PayPoint.EName = "";
                break;
        }

        // OnEnable stores the returned object in the info_PayPoint field.
        return info_PayPoint;
    }

    /// <summary>
    /// Decides what opening the window does. Currency and stone points show a question built from
    /// info_PayPoint and wait for a button, unless Mall is set, in which case they buy at once.
    /// Every other listed point calls PayMoney immediately and hides the window, so the player
    /// never sees it. Unlisted points, such as -1, keep the Tips text.
    /// </summary>
    void ShowInfo(int payPoint)
    {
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
                if (Mall)
                {
                    // With Mall set, the purchase starts without asking and the flag is cleared.
                    // The question text below is still written, onto the now hidden window.
                    PayMoney(); Mall = false;
                    UIManager.Self.PopWindow.SetActive(false);
                }
                // Builds the question from the name, a fixed phrase and a line break, then money,
                // num and name again with fixed words between. For point 102 the two numbers are
                // 10 and 70000; money is a float, so a price of 0.1 prints as 0.1.
                PayTips.text = info_PayPoint.name + "不足,是否\n花费" + info_PayPoint.money + "元购买" + info_PayPoint.num + "个" + info_PayPoint.name + "?";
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
                PayMoney();
                // Point 25's PayMoney case closes the window only inside its callbacks. This line
                // is what hides it right away.
                gameObject.SetActive(false);
                break;
            case 201://死亡礼包购买提示
                PayMoney();
                gameObject.SetActive(false);
                break;
            case 202://连击礼包购买提示
                PayMoney();
                gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Starts the purchase for the static PayPoint. It fills a ChargeLog with the price, the point
    /// and the level counters, then passes the point to Payment.self with two callbacks. The
    /// success callback grants the reward, refreshes open screens and usually logs through
    /// Logment.self.setCharge. Most cases call Exit as soon as SetBuy or SetBuyByDiamond returns.
    /// Points 25, 106 and 34's SetBuy branch close only from their callbacks instead. Point 34's
    /// diamond branch closes only when the diamonds are spent.
    /// </summary>
    public void PayMoney()
    {
        ChargeLog chargeLog = new ChargeLog();
        chargeLog.chargeCnt = info_PayPoint.money;
        chargeLog.sdkId = PayPoint;
        // capterMaxLevel is the sum of two saved counters. Each counts as 0 when missing, since
        // GetInt defaults to 0.
        chargeLog.capterMaxLevel = PlayerPrefs.GetInt("PassPoint") + PlayerPrefs.GetInt("进过关卡");
        // -9999 stands for no current chapter. Only points 25 and 34 overwrite it, with
        // NormalInterface.CurrPoint or a negative endless index.
        chargeLog.capterLevel = -9999;

        switch (PayPoint)
        {
            case 101:
                // The failure callbacks of 101 to 105 are empty, so a failed payment leaves the
                // saved values unchanged.
                Payment.self.SetBuyByDiamond(PayPoint, () =>
                {
                    // A stacking grant takes the saved amount under EName plus num. For example,
                    // Gold at 1000 before point 101 becomes 36000.
                    int num = PlayerPrefs.GetInt(info_PayPoint.EName, 0);
                    num += info_PayPoint.num;
                    PlayerPrefs.SetInt(info_PayPoint.EName, num);
                    TopInterface.Instance.UpdateGold();

                    // consumeItem is a fixed prefix per point, then FigureInterface.AtmLevel and
                    // the chapter level, joined by underscores. chargeLog is the local captured by
                    // this lambda, so each purchase logs its own object.
                    chargeLog.consumeItem = "1_63_0_0_" + FigureInterface.AtmLevel + "_-9999";
                    chargeLog.uiPos = GoldUIPos;
                    Logment.self.setCharge(chargeLog);
                }, () =>
                {
                });
                // Runs as soon as SetBuyByDiamond returns. The grant above happens only if
                // Payment.self invokes the success callback.
                Exit();
                break;
            case 102:
                Payment.self.SetBuyByDiamond(PayPoint, () =>
                {
                    int num = PlayerPrefs.GetInt(info_PayPoint.EName, 0);
                    num += info_PayPoint.num;
                    PlayerPrefs.SetInt(info_PayPoint.EName, num);
                    TopInterface.Instance.UpdateGold();

                    chargeLog.consumeItem = "1_64_0_0_" + FigureInterface.AtmLevel + "_-9999";
                    chargeLog.uiPos = GoldUIPos;
                    Logment.self.setCharge(chargeLog);
                }, () =>
                {
                });
                Exit();
                break;
            case 103:
                Payment.self.SetBuyByDiamond(PayPoint, () =>
                {
                    int num = PlayerPrefs.GetInt(info_PayPoint.EName, 0);
                    num += info_PayPoint.num;
                    PlayerPrefs.SetInt(info_PayPoint.EName, num);
                    TopInterface.Instance.UpdateDiamond();

                    chargeLog.consumeItem = "1_65_0_0_" + FigureInterface.AtmLevel + "_-9999";
                    chargeLog.uiPos = DiamongUIPos;
                    Logment.self.setCharge(chargeLog);
                }, () =>
                {
                });
                Exit();
                break;
            case 104:
                Payment.self.SetBuyByDiamond(PayPoint, () =>
                {
                    int num = PlayerPrefs.GetInt(info_PayPoint.EName, 0);
                    num += info_PayPoint.num;
                    PlayerPrefs.SetInt(info_PayPoint.EName, num);
                    TopInterface.Instance.UpdateDiamond();

                    chargeLog.consumeItem = "1_66_0_0_" + FigureInterface.AtmLevel + "_-9999";
                    chargeLog.uiPos = DiamongUIPos;
                    Logment.self.setCharge(chargeLog);
                }, () =>
                {
                });
                Exit();
                break;
            case 105:
                Payment.self.SetBuyByDiamond(PayPoint, () =>
                {
                    int num = PlayerPrefs.GetInt(info_PayPoint.EName, 0);
                    num += info_PayPoint.num;
                    PlayerPrefs.SetInt(info_PayPoint.EName, num);
                    TopInterface.Instance.UpdateDiamond();

                    chargeLog.consumeItem = "1_67_0_0_" + FigureInterface.AtmLevel + "_-9999";
                    chargeLog.uiPos = DiamongUIPos;
                    Logment.self.setCharge(chargeLog);
                }, () =>
                {
                });
                Exit();
                break;
            case 106:
                Payment.self.SetBuyByDiamond(PayPoint, () =>
                {
                    // The weekly card does not use num for its grant. It adds 1000 diamonds
                    // directly, stores 6 remaining days and today's day of the year (1 to 366),
                    // and sets the EName flag to 1.
                    PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") + 1000);
                    TopInterface.Instance.UpdateDiamond();
                    PlayerPrefs.SetInt("zhoukaSurplusDay", 6);
                    PlayerPrefs.SetInt("zhoukaToday", DateTime.Today.DayOfYear);
                    PlayerPrefs.SetInt(info_PayPoint.EName, 1);

                    chargeLog.consumeItem = "1_68_0_0_" + FigureInterface.AtmLevel + "_-9999";
                    chargeLog.uiPos = DiamongUIPos;
                    Logment.self.setCharge(chargeLog);
                    // Reopening with -1 turns the window into a confirm-only notice.
                    SetPayPoint(-1, "恭喜您成为周卡用户！已为您发放今日的1000钻石奖励");
                }, () =>
                {
                    // The window closes only on failure. On success it stays open, because
                    // SetPayPoint reactivated it.
                    Exit();
                });
                break;
            case 1:
                // Points 1 and 2 stack gold like 101 and 102 but go through SetBuy. They log the
                // same item prefixes as 101 and 102.
                Payment.self.SetBuy(PayPoint, () =>
                {
                    int num = PlayerPrefs.GetInt(info_PayPoint.EName, 0);
                    num += info_PayPoint.num;
                    PlayerPrefs.SetInt(info_PayPoint.EName, num);
                    TopInterface.Instance.UpdateGold();

                    chargeLog.consumeItem = "1_63_0_0_" + FigureInterface.AtmLevel + "_-9999";
                    chargeLog.uiPos = GoldUIPos;
                    Logment.self.setCharge(chargeLog);
                }, () =>
                {
                });
                Exit();
                break;
            case 2:
                Payment.self.SetBuy(PayPoint, () =>
                {
                    int num = PlayerPrefs.GetInt(info_PayPoint.EName, 0);
                    num += info_PayPoint.num;
                    PlayerPrefs.SetInt(info_PayPoint.EName, num);
                    TopInterface.Instance.UpdateGold();

                    chargeLog.consumeItem = "1_64_0_0_" + FigureInterface.AtmLevel + "_-9999";
                    chargeLog.uiPos = GoldUIPos;
                    Logment.self.setCharge(chargeLog);
                }, () =>
                {
                });
                Exit();
                break;
            // These unlock purchases share one success callback. It marks EName as owned and then
            // branches on PayPoint for the reward-window index, the buttons to hide and the log
            // fields.
            case 7:
            case 8:
            case 14:
            case 30:
            case 31:
            case 32:
            case 33:
            case 37:
            case 38:
                Payment.self.SetBuy(PayPoint, () =>
                {
                    // For every point in this group, EName equals the displayed name from
                    // SetValue, so the unlock key is the item's own name.
                    Loading.SaveIsBuy(info_PayPoint.EName, true);
                    Debug.Log("计费点" + PayPoint);
                    // PayPoint here is the static field as it stands when the callback runs.
                    switch (PayPoint)
                    {
                        case 30:
                            // GetWindow.select chooses what the reward window shows when
                            // UIManager.Self.GetWindow is activated at the end of this callback.
                            GetWindow.select = 54;
                            // If Weapon2Buy is showing, it is hidden and the SetFree key is reset
                            // to 0. Points 7 and 8 do the same with SailuoBuy and TailuoBuy.
                            if (MainUI.self.Weapon2Buy.activeSelf)
                            {
                                MainUI.self.Weapon2Buy.SetActive(false);
                                PlayerPrefs.SetInt("SetFree", 0);
                            }

                            chargeLog.consumeItem = "1_15_0_0_" + FigureInterface.AtmLevel + "_-9999";
                            // uiPos is 34 when RecommendW is active, and that panel is then
                            // hidden; otherwise it is 3. Points 14 and 31 to 33 follow the same
                            // rule.
                            if (WeaponInterface.self.RecommendW.activeSelf)
                            {
                                chargeLog.uiPos = 34;
                                WeaponInterface.self.RecommendW.SetActive(false);
                            }
                            else
                            {
                                chargeLog.uiPos = 3;
                            }
                            Logment.self.setCharge(chargeLog);

                            MainUI.self.UpdateAtmlibaoBtn();
                            break;
                        case 31:
                            GetWindow.select = 64;

                            chargeLog.consumeItem = "1_27_0_0_" + FigureInterface.AtmLevel + "_-9999";
                            if (WeaponInterface.self.RecommendW.activeSelf)
                            {
                                chargeLog.uiPos = 34;
                                WeaponInterface.self.RecommendW.SetActive(false);
                            }
                            else
                            {
                                chargeLog.uiPos = 3;
                            }
                            Logment.self.setCharge(chargeLog);

                            MainUI.self.UpdateAtmlibaoBtn();
                            break;
                        case 32:
                            GetWindow.select = 69;

                            chargeLog.consumeItem = "1_140_0_0_" + FigureInterface.AtmLevel + "_-9999";
                            if (WeaponInterface.self.RecommendW.activeSelf)
                            {
                                chargeLog.uiPos = 34;
                                WeaponInterface.self.RecommendW.SetActive(false);
                            }
                            else
                            {
                                chargeLog.uiPos = 3;
                            }
                            Logment.self.setCharge(chargeLog);

                            MainUI.self.UpdateAtmlibaoBtn();
                            break;
                        case 33:
                            GetWindow.select = 74;

                            chargeLog.consumeItem = "1_146_0_0_" + FigureInterface.AtmLevel + "_-9999";
                            if (WeaponInterface.self.RecommendW.activeSelf)
                            {
                                chargeLog.uiPos = 34;
                                WeaponInterface.self.RecommendW.SetActive(false);
                            }
                            else
                            {
                                chargeLog.uiPos = 3;
                            }
                            Logment.self.setCharge(chargeLog);

                            MainUI.self.UpdateAtmlibaoBtn();
                            break;
                        case 37:
                            GetWindow.select = 42;
                            // Sets the shiwan key for this character to 1 and hides
                            // FigureInterface's ShiWan object if that screen exists. Points 7 and
                            // 8 do the same after logging.
                            PlayerPrefs.SetInt("shiwan" + "银河", 1);
                            if (FigureInterface.self) FigureInterface.self.ShiWan.SetActive(false);
                            chargeLog.consumeItem = "1_157_0_0_" + FigureInterface.AtmLevel + "_-9999";
                            chargeLog.uiPos = 5;
                            Logment.self.setCharge(chargeLog);

                            MainUI.self.UpdateAtmlibaoBtn();
                            break;
                        case 38:
                            GetWindow.select = 43;
                            PlayerPrefs.SetInt("shiwan" + "艾克斯", 1);
                            if (FigureInterface.self) FigureInterface.self.ShiWan.SetActive(false);
                            chargeLog.consumeItem = "1_158_0_0_" + FigureInterface.AtmLevel + "_-9999";
                            chargeLog.uiPos = 5;
                            Logment.self.setCharge(chargeLog);

                            MainUI.self.UpdateAtmlibaoBtn();
                            break;

                        case 7:
                            GetWindow.select = 17;
                            if (MainUI.self.SailuoBuy.activeSelf)
                            {
                                MainUI.self.SailuoBuy.SetActive(false);
                                PlayerPrefs.SetInt("SetFree", 0);
                            }
                            chargeLog.consumeItem = "1_59_0_0_" + FigureInterface.AtmLevel + "_-9999";
                            chargeLog.uiPos = 5;
                            Logment.self.setCharge(chargeLog);
                            PlayerPrefs.SetInt("shiwan" + "赛罗", 1);
                            if (FigureInterface.self) FigureInterface.self.ShiWan.SetActive(false);

                            MainUI.self.UpdateAtmlibaoBtn();
                            break;
                        case 8:
                            GetWindow.select = 16;
                            if (MainUI.self.TailuoBuy.activeSelf)
                            {
                                MainUI.self.TailuoBuy.SetActive(false);
                                PlayerPrefs.SetInt("SetFree", 0);
                            }
                            chargeLog.consumeItem = "1_60_0_0_" + FigureInterface.AtmLevel + "_-9999";
                            chargeLog.uiPos = 5;
                            Logment.self.setCharge(chargeLog);
                            PlayerPrefs.SetInt("shiwan" + "泰罗", 1);
                            if (FigureInterface.self) FigureInterface.self.ShiWan.SetActive(false);

                            MainUI.self.UpdateAtmlibaoBtn();
                            break;
                        case 14:
                            GetWindow.select = 59;

                            chargeLog.consumeItem = "1_21_0_0_" + FigureInterface.AtmLevel + "_-9999";
                            if (WeaponInterface.self.RecommendW.activeSelf)
                            {
                                chargeLog.uiPos = 34;
                                WeaponInterface.self.RecommendW.SetActive(false);
                            }
                            else
                            {
                                chargeLog.uiPos = 3;
                            }
                            Logment.self.setCharge(chargeLog);

                            MainUI.self.UpdateAtmlibaoBtn();
                            break;
                    }
                    Debug.Log("1计费点" + PayPoint);
                    // After the per-point branch, UpdateBtn_Buy switches the figure and weapon
                    // screens to their owned state. The reward window is opened last, with the
                    // select value chosen above.
                    UpdateBtn_Buy();

                    UIManager.Self.GetWindow.SetActive(true);
                }, () =>
                {
                    // This failure callback acts only for point 8. When PlayTimes is exactly 6 and
                    // pass16 is 0, it opens the Teach panel with Teach.num 16 and sets pass16 to
                    // 1, so this happens once.
                    if (PayPoint == 8 && PlayerPrefs.GetInt("PlayTimes") == 6 && PlayerPrefs.GetInt("pass16") == 0)
                    {
                        Teach.num = 16;
                        UIManager.Self.Teach.SetActive(true);
                        PlayerPrefs.SetInt("pass16", 1);
                    }
                });
                // Runs as soon as SetBuy returns, whatever the callbacks later do.
                Exit();
                break;

            case 9:
                Payment.self.SetBuy(PayPoint, () =>
                {
                    // Point 9 sets the selected character's saved level straight to 50 and its
                    // experience to 0. It then recalculates the figure's stats and the power
                    // display.
                    Loading.SaveLevel(info_PayPoint.EName, 50);
                    Loading.SaveEXP(info_PayPoint.EName, 0);
                    FigureInterface.self.Calcuiate(null);
                    MainUI.self.SetBigPower();

                    chargeLog.consumeItem = "4_61_0_0_" + FigureInterface.AtmLevel + "_-9999";
                    // When LevelUpFace is open, it is toggled off and on to refresh it. A copy of
                    // LVUPEffect is placed under L0, its Image fades to 0 over one second, and the
                    // copy is then destroyed. uiPos becomes 6 in this case, otherwise 5.
                    if (MainUI.self.LevelUpFace.activeSelf)
                    {
                        MainUI.self.LevelUpFace.SetActive(false);
                        MainUI.self.LevelUpFace.SetActive(true);
                        Transform le = Instantiate(LvUpInterface.self.LVUPEffect, LvUpInterface.self.LVUPEffect.position, Quaternion.identity) as Transform;
                        le.SetParent(LvUpInterface.self.L0);
                        le.localPosition = Vector3.zero;
                        le.localScale = Vector3.one;
                        le.gameObject.SetActive(true);
                        le.FindChild("Image").GetComponent<Image>().DOFade(0, 1).OnComplete(() =>
                        {
                            Destroy(le.gameObject);
                        });
                        chargeLog.uiPos = 6;
                    }
                    else
                    {
                        chargeLog.uiPos = 5;
                    }
                    Logment.self.setCharge(chargeLog);
                }, () =>
                {
                });
                Exit();
                break;
            case 19:
                Payment.self.SetBuy(PayPoint, () =>
                {
                    // Point 19 grants 5 SmallBook, 5 WeaponStone and 10000 Gold, unlocks one
                    // weapon and sets isShouchong to true. Points 201 and 202 repeat these grants
                    // without the screen refreshes below.
                    PlayerPrefs.SetInt("SmallBook", PlayerPrefs.GetInt("SmallBook") + 5);
                    PlayerPrefs.SetInt("WeaponStone", PlayerPrefs.GetInt("WeaponStone") + 5);
                    PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 10000);
                    Loading.SaveIsBuy("能量双刃", true);
                    PlayerPrefs.SetString("isShouchong", "true");
                    AudioManager.self.Plays(4);
                    TopInterface.Instance.UpdateGold();
                    TopInterface.Instance.FB.SetActive(false);
                    // Each of these screens is refreshed only if its static instance is set.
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
                        // The level red dot is shown if any SmallBook or BigBook remains after the
                        // grant, and hidden otherwise.
                        if (PlayerPrefs.GetInt("SmallBook") > 0 || PlayerPrefs.GetInt("BigBook") > 0)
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

                    // Closes the panel that offered this purchase before the reward window with
                    // index 20 opens.
                    UIManager.Self.FBPanel.SetActive(false);
                    GetWindow.select = 20;

                    UIManager.Self.GetWindow.SetActive(true);

                    chargeLog.consumeItem = "1_71_0_0_" + FigureInterface.AtmLevel + "_-9999";
                    chargeLog.uiPos = 9;
                    Logment.self.setCharge(chargeLog);
                }, () =>
                {
                });
                Exit();
                break;
            case 41:
                Payment.self.SetBuy(PayPoint, () =>
                {
                    Loading.SaveIsBuy("迪迦圣盔", true);
                    Loading.SaveIsBuy("迪迦圣铠", true);
                    Loading.SaveIsBuy("迪迦圣靴", true);
                    PlayerPrefs.SetInt("个人礼包1", 1);
                    chargeLog.consumeItem = "1_132_0_0_" + FigureInterface.AtmLevel + "_-9999";
                    chargeLog.uiPos = 38;
                    Logment.self.setCharge(chargeLog);
                    if (WeaponInterface.self != null)
                    {
                        WeaponInterface.self.UpdateBtn();
                        WeaponInterface.isUpdate = true;
                    }

                    GetWindow.select = 27;
                    UIManager.Self.GetWindow.SetActive(true);

                }, () =>
                {
                });
                Exit();
                break;
            case 42:
                Payment.self.SetBuy(PayPoint, () =>
                {
                    Loading.SaveIsBuy("泰罗圣盔", true);
                    Loading.SaveIsBuy("泰罗圣铠", true);
                    Loading.SaveIsBuy("泰罗圣靴", true);
                    PlayerPrefs.SetInt("个人礼包2", 1);
                    chargeLog.consumeItem = "1_133_0_0_" + FigureInterface.AtmLevel + "_-9999";
                    chargeLog.uiPos = 38;
                    Logment.self.setCharge(chargeLog);
                    if (WeaponInterface.self != null)
                    {
                        WeaponInterface.self.UpdateBtn();
                        WeaponInterface.isUpdate = true;
                    }

                    GetWindow.select = 28;
                    UIManager.Self.GetWindow.SetActive(true);

                }, () =>
                {
                });
                Exit();
                break;
            case 43:
                Payment.self.SetBuy(PayPoint, () =>
                {
                    Loading.SaveIsBuy("赛罗圣盔", true);
                    Loading.SaveIsBuy("赛罗圣铠", true);
                    Loading.SaveIsBuy("赛罗圣靴", true);
                    PlayerPrefs.SetInt("个人礼包3", 1);
                    chargeLog.consumeItem = "1_134_0_0_" + FigureInterface.AtmLevel + "_-9999";
                    chargeLog.uiPos = 38;
                    Logment.self.setCharge(chargeLog);
                    if (WeaponInterface.self != null)
                    {
                        WeaponInterface.self.UpdateBtn();
                        WeaponInterface.isUpdate = true;
                    }

                    GetWindow.select = 29;
                    UIManager.Self.GetWindow.SetActive(true);

                }, () =>
                {
                });
                Exit();
                break;
            case 24:
                Payment.self.SetBuy(PayPoint, () =>
                {
                    // Rounds the weapon's level up to the next multiple of 5 and resets its
                    // experience. Integer division does the rounding: level 7 gives (6/5+1)*5 =
                    // 10, level 10 gives (9/5+1)*5 = 10, and level 1 gives 5.
                    Loading.SaveLevel(info_PayPoint.EName, (Mathf.Abs(Loading.ReadLevel(info_PayPoint.EName) - 1) / 5 + 1) * 5);
                    Loading.SaveEXP(info_PayPoint.EName, 0);
                    if (WeaponInterface.self != null)
                    {
                        // WeaponInterface.PayId tells which item was upgraded: 0 for the weapon, 1
                        // to 3 for hat, clothes or shoes. Overall power is recomputed only when
                        // that item is the one equipped; the weapon case compares isEquippedNum
                        // with select, the others compare a saved ID with the selection.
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
                            default:
                                break;
                        }
                    }
                    //主界面的武器升级按钮
                    if (MainUI.self.WeaponLvupface.activeSelf)
                    {
                        // Uses the same refresh-and-effect steps as point 9, with WeaponLvUpFace's
                        // Shengji effect under its L0. uiPos is 33 when the face is open,
                        // otherwise 3.
                        MainUI.self.WeaponLvupface.SetActive(false);
                        MainUI.self.WeaponLvupface.SetActive(true);
                        Transform le = Instantiate(WeaponLvUpFace.self.Shengji, WeaponLvUpFace.self.Shengji.position, Quaternion.identity) as Transform;
                        le.SetParent(WeaponLvUpFace.self.L0);
                        le.localPosition = Vector3.zero;
                        le.localScale = Vector3.one;
                        le.gameObject.SetActive(true);
                        le.FindChild("Image").GetComponent<Image>().DOFade(0, 1).OnComplete(() =>
                        {
                            Destroy(le.gameObject);
                        });
                        chargeLog.uiPos = 33;
                    }
                    else
                    {
                        chargeLog.uiPos = 3;
                    }
                    chargeLog.consumeItem = "3_135_0_0_" + FigureInterface.AtmLevel + "_-9999";
                    Logment.self.setCharge(chargeLog);
                }, () =>
                {
                });
                Exit();
                break;
            case 25:
                Payment.self.SetBuy(PayPoint, () =>
                {
                    // VIP grants 500 diamonds and 50000 gold and sets isVip. It hides the VIP
                    // entries on the cover, top bar and VIPFace where those exist.
                    PlayerPrefs.SetString("isVip", "true");
                    PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") + 500);
                    PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 50000);
                    if (Cover.self != null)
                    {
                        Cover.self.Vip.SetActive(false);
                    }
                    if (MainUI.self != null)
                    {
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
                    if (PlayerManager.playmanager)
                    {
                        if (PlayerManager.playmanager.isEndLess)
                        {
                            // In an endless run, the chapter level is minus one more than the
                            // number left after removing endless from LoadInterface.Names, so
                            // endless2 gives -3. int.Parse throws if that remainder is not an
                            // integer.
                            chargeLog.capterLevel = -(int.Parse(LoadInterface.Names.Replace("endless", "")) + 1);
                            chargeLog.consumeItem = "1_69_0_0_" + FigureInterface.AtmLevel + "_" + chargeLog.capterLevel;
                        }
                        else
                        {
                            chargeLog.capterLevel = NormalInterface.CurrPoint;
                            chargeLog.consumeItem = "1_69_0_0_" + FigureInterface.AtmLevel + "_" + chargeLog.capterLevel;
                        }
                    }
                    else
                    {
                        // With no PlayerManager the chapter level stays -9999 and the item string
                        // ends the same way.
                        chargeLog.capterLevel = -9999;

                        chargeLog.consumeItem = "1_69_0_0_" + FigureInterface.AtmLevel + "_-9999";
                    }
                    // uiPos comes from VIPInterface.oripage, the page that opened the VIP offer.
                    // Any page not listed logs 12.
                    switch (VIPInterface.oripage)
                    {
                        case "封面界面":
                            chargeLog.uiPos = 1;
                            break;
                        case "人物界面":
                            chargeLog.uiPos = 5;
                            break;
                        case "战斗界面自动挂机":
                            chargeLog.uiPos = 42;
                            break;
                        case "转盘夺宝界面":
                            chargeLog.uiPos = 10;
                            break;
                        case "翻牌界面":
                            chargeLog.uiPos = 21;
                            break;
                        default:
                            chargeLog.uiPos = 12;
                            break;
                    }
                    Logment.self.setCharge(chargeLog);
                    // Both callbacks call Exit, so the window and time scale are reset whatever
                    // the outcome.
                    Exit();
                }, () =>
                {
                    Exit();
                });
                break;
            case 26:
                Payment.self.SetBuy(PayPoint, () =>
                {
                    // Diamond packs 26 to 29 stack num onto Diamond. All four log the same item
                    // prefix, and the pack is told apart by sdkId.
                    int num = PlayerPrefs.GetInt(info_PayPoint.EName, 0);
                    num += info_PayPoint.num;
                    PlayerPrefs.SetInt(info_PayPoint.EName, num);
                    TopInterface.Instance.UpdateDiamond();

                    chargeLog.consumeItem = "1_64_0_0_" + FigureInterface.AtmLevel + "_-9999";
                    chargeLog.uiPos = DiamongUIPos;
                    Logment.self.setCharge(chargeLog);
                }, () =>
                {
                });
                Exit();
                break;
            case 27:
                Payment.self.SetBuy(PayPoint, () =>
                {
                    int num = PlayerPrefs.GetInt(info_PayPoint.EName, 0);
                    num += info_PayPoint.num;
                    PlayerPrefs.SetInt(info_PayPoint.EName, num);
                    TopInterface.Instance.UpdateDiamond();

                    chargeLog.consumeItem = "1_64_0_0_" + FigureInterface.AtmLevel + "_-9999";
                    chargeLog.uiPos = DiamongUIPos;
                    Logment.self.setCharge(chargeLog);
                }, () =>
                {
                });
                Exit();
                break;
            case 28:
                Payment.self.SetBuy(PayPoint, () =>
                {
                    int num = PlayerPrefs.GetInt(info_PayPoint.EName, 0);
                    num += info_PayPoint.num;
                    PlayerPrefs.SetInt(info_PayPoint.EName, num);
                    TopInterface.Instance.UpdateDiamond();

                    chargeLog.consumeItem = "1_64_0_0_" + FigureInterface.AtmLevel + "_-9999";
                    chargeLog.uiPos = DiamongUIPos;
                    Logment.self.setCharge(chargeLog);
                }, () =>
                {
                });
                Exit();
                break;
            case 29:
                Payment.self.SetBuy(PayPoint, () =>
                {
                    int num = PlayerPrefs.GetInt(info_PayPoint.EName, 0);
                    num += info_PayPoint.num;
                    PlayerPrefs.SetInt(info_PayPoint.EName, num);
                    TopInterface.Instance.UpdateDiamond();

                    chargeLog.consumeItem = "1_64_0_0_" + FigureInterface.AtmLevel + "_-9999";
                    chargeLog.uiPos = DiamongUIPos;
                    Logment.self.setCharge(chargeLog);
                }, () =>
                {
                });
                Exit();
                break;
            case 34:
                // When Loading.isGenerl is false, the stones cost 150 diamonds through
                // TopInterface.self.UseDiamond instead of a payment. If that returns false,
                // nothing is granted and the window stays open.
                if (!Loading.isGenerl)
                {

                    if (TopInterface.self.UseDiamond(150, 28, -9999, 23, "1_28_0_0_" + FigureInterface.AtmLevel + "_" + -9999))
                    {
                        int num = PlayerPrefs.GetInt(info_PayPoint.EName, 0);
                        num += info_PayPoint.num;
                        PlayerPrefs.SetInt(info_PayPoint.EName, num);
                        // Adds the stones first, then UpdateInfo refreshes the currency bar and
                        // the stone counts on the fail and account screens.
                        UpdateInfo();

                        // PlayerManager.playmanager is read without a null check, so this point
                        // needs a running PlayerManager. In endless mode the log is sent here;
                        // otherwise FailUI.self.SetCharge is called instead of setCharge.
                        if (PlayerManager.playmanager.isEndLess)
                        {
                            chargeLog.capterLevel = -(int.Parse(LoadInterface.Names.Replace("endless", "")) + 1);
                            chargeLog.consumeItem = "1_28_0_0_" + FigureInterface.AtmLevel + "_-9999";
                            chargeLog.uiPos = 23;

                            Logment.self.setCharge(chargeLog);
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
                    // With isGenerl set, the same stones are bought through SetBuy, and the window
                    // closes only from either callback.
                    Payment.self.SetBuy(PayPoint, () =>
                    {
                        int num = PlayerPrefs.GetInt(info_PayPoint.EName, 0);
                        num += info_PayPoint.num;
                        PlayerPrefs.SetInt(info_PayPoint.EName, num);
                        UpdateInfo();

                        if (PlayerManager.playmanager.isEndLess)
                        {
                            chargeLog.capterLevel = -(int.Parse(LoadInterface.Names.Replace("endless", "")) + 1);
                            chargeLog.consumeItem = "1_28_0_0_" + FigureInterface.AtmLevel + "_-9999";
                            chargeLog.uiPos = 23;

                            Logment.self.setCharge(chargeLog);
                        }
                        else
                        {
                            FailUI.self.SetCharge();
                        }
                        Exit();
                    }, () =>
                    {
                        Exit();
                    });
                }
                break;
            case 35:
                Payment.self.SetBuy(PayPoint, () =>
                {
                    // The weapon bundle hides its panel, sets WeaponsGift to true and unlocks five
                    // weapons by name.
                    UIManager.Self.WeaponGift.SetActive(false);
                    PlayerPrefs.SetString("WeaponsGift", "true");
                    Loading.SaveIsBuy("荣耀宽刃", true);
                    Loading.SaveIsBuy("荣耀手环", true);
                    Loading.SaveIsBuy("荣耀双刃", true);
                    Loading.SaveIsBuy("荣耀长枪", true);
                    Loading.SaveIsBuy("荣耀双爪", true);
                    chargeLog.consumeItem = "1_155_0_0_" + FigureInterface.AtmLevel + "_-9999";
                    chargeLog.uiPos = 41;
                    Logment.self.setCharge(chargeLog);
                    // The figure screen's weapon-gift button is hidden only while FigureFace is
                    // showing.
                    if (MainUI.self.FigureFace.activeSelf)
                    {
                        FigureInterface.self.btnWeaponGift.SetActive(false);
                    }

                    GetWindow.select = 48;
                    UIManager.Self.GetWindow.SetActive(true);

                }, () =>
                {
                });
                Exit();
                break;
            case 36:
                Payment.self.SetBuy(PayPoint, () =>
                {
                    // The character bundle hides its entry points where they exist, sets SuperGift
                    // and unlocks four characters. It also sets their shiwan keys to 1.
                    UIManager.Self.SuperGift.SetActive(false);
                    if (TopInterface.self)
                    {
                        TopInterface.self.supergift0.SetActive(false);
                        TopInterface.self.supergift1.SetActive(false);
                    }
                    if (Cover.self)
                    {
                        Cover.self.SuperG.SetActive(false);
                    }
                    PlayerPrefs.SetString("SuperGift", "true");
                    Loading.SaveIsBuy("泰罗", true);
                    Loading.SaveIsBuy("赛罗", true);
                    Loading.SaveIsBuy("银河", true);
                    Loading.SaveIsBuy("艾克斯", true);
                    PlayerPrefs.SetInt("shiwan" + "泰罗", 1);
                    PlayerPrefs.SetInt("shiwan" + "赛罗", 1);
                    PlayerPrefs.SetInt("shiwan" + "银河", 1);
                    PlayerPrefs.SetInt("shiwan" + "艾克斯", 1);
                    if (FigureInterface.self) FigureInterface.self.ShiWan.SetActive(false);
                    chargeLog.consumeItem = "1_156_0_0_" + FigureInterface.AtmLevel + "_-9999";
                    // uiPos comes from BigGift.oripage: 1 or 5 for the two named pages, 40 for any
                    // other.
                    switch (BigGift.oripage)
                    {
                        case "封面界面":
                            chargeLog.uiPos = 1;
                            break;
                        case "人物界面":
                            chargeLog.uiPos = 5;
                            break;
                        default:
                            chargeLog.uiPos = 40;
                            break;
                    }
                    Logment.self.setCharge(chargeLog);
                    // UpdateBtn_Buy acts on FigureInterface.atm, the character currently selected
                    // on the figure screen.
                    UpdateBtn_Buy();
                    GetWindow.select = 49;
                    UIManager.Self.GetWindow.SetActive(true);

                }, () =>
                {
                });
                Exit();
                break;
            case 39:
                Payment.self.SetBuy(PayPoint, () =>
                {
                    // Bundles 39 and 40 follow the same pattern as 41 to 43. Each unlocks three
                    // items by fixed name and sets its own gift flag key.
                    Loading.SaveIsBuy("银河圣盔", true);
                    Loading.SaveIsBuy("银河圣铠", true);
                    Loading.SaveIsBuy("银河圣靴", true);
                    PlayerPrefs.SetInt("个人礼包4", 1);
                    chargeLog.consumeItem = "1_153_0_0_" + FigureInterface.AtmLevel + "_-9999";
                    chargeLog.uiPos = 38;
                    Logment.self.setCharge(chargeLog);
                    if (WeaponInterface.self != null)
                    {
                        WeaponInterface.self.UpdateBtn();
                        WeaponInterface.isUpdate = true;
                    }
                    Debug.Log("get银河礼包");

                    GetWindow.select = 46;
                    UIManager.Self.GetWindow.SetActive(true);

                }, () =>
                {
                });
                Exit();
                break;
            case 40:
                Payment.self.SetBuy(PayPoint, () =>
                {
                    Loading.SaveIsBuy("艾克斯圣盔", true);
                    Loading.SaveIsBuy("艾克斯圣铠", true);
                    Loading.SaveIsBuy("艾克斯圣靴", true);
                    PlayerPrefs.SetInt("个人礼包5", 1);
                    chargeLog.consumeItem = "1_154_0_0_" + FigureInterface.AtmLevel + "_-9999";
                    chargeLog.uiPos = 38;
                    Logment.self.setCharge(chargeLog);
                    if (WeaponInterface.self != null)
                    {
                        WeaponInterface.self.UpdateBtn();
                        WeaponInterface.isUpdate = true;
                    }
                    Debug.Log("getx礼包");

                    GetWindow.select = 47;
                    UIManager.Self.GetWindow.SetActive(true);

                }, () =>
                {
                });
                Exit();
                break;
            case 200:
                // Point 200 is charged as pay point 26, so Payment.self sees 26. It grants a fixed
                // bundle, hides BarGiftPanel and sends no charge log.
                Payment.self.SetBuy(26, () =>
                {
                    PlayerPrefs.SetString("BargainGift", "true");
                    PlayerPrefs.SetInt("WeaponStone", PlayerPrefs.GetInt("WeaponStone") + 5);
                    PlayerPrefs.SetInt("BlueBook", PlayerPrefs.GetInt("BlueBook") + 1);
                    PlayerPrefs.SetInt("BigBook", PlayerPrefs.GetInt("BigBook") + 1);
                    PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") + 40);
                    TopInterface.Instance.UpdateDiamond();
                    UIManager.Self.BarGiftPanel.SetActive(false);
                }, () =>
                {
                });
                Exit();
                break;
            case 201://死亡礼包购买
                // Charged as point 19, with point 19's grants. On success
                // DeadGiftBoxUI.self.ReviveSuccess runs after the reward window opens, and on
                // failure ReviveFail runs.
                Payment.self.SetBuy(19, () =>
                {
                    PlayerPrefs.SetInt("SmallBook", PlayerPrefs.GetInt("SmallBook") + 5);
                    PlayerPrefs.SetInt("WeaponStone", PlayerPrefs.GetInt("WeaponStone") + 5);
                    PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 10000);
                    Loading.SaveIsBuy("能量双刃", true);
                    PlayerPrefs.SetString("isShouchong", "true");
                    TopInterface.Instance.UpdateGold();

                    GetWindow.select = 20;
                    UIManager.Self.GetWindow.SetActive(true);

                    DeadGiftBoxUI.self.ReviveSuccess();
                }, () =>
                {
                    DeadGiftBoxUI.self.ReviveFail();
                });
                
                Exit();
                break;
            case 202://连击礼包购买
                // Also charged as point 19. On success it hides DoubleGiftBoxUI instead of
                // reviving, and its failure callback does nothing.
                Payment.self.SetBuy(19, () =>
                {
                    PlayerPrefs.SetInt("SmallBook", PlayerPrefs.GetInt("SmallBook") + 5);
                    PlayerPrefs.SetInt("WeaponStone", PlayerPrefs.GetInt("WeaponStone") + 5);
                    PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 10000);
                    Loading.SaveIsBuy("能量双刃", true);
                    PlayerPrefs.SetString("isShouchong", "true");
                    TopInterface.Instance.UpdateGold();

                    GetWindow.select = 20;
                    UIManager.Self.GetWindow.SetActive(true);

                    DoubleGiftBoxDataManager.Instances.DoubleGiftBoxUI.SetActive(false);
                }, () =>
                {
                });
                Exit();
                break;
            default:
                // Any point without a case, including -1, only closes the window.
                Exit();
                break;
        }
    }

    /// <summary>
    /// Refreshes the diamond and gold bar and the stone counters on the fail and account screens,
    /// each only when its instance is set. Point 34 calls it after adding revive stones.
    /// </summary>
    void UpdateInfo()
    {
        if (TopInterface.self != null)
        {
            TopInterface.self.UpdateDiamond();
            TopInterface.self.UpdateGold();
        }
        if (FailUI.self != null)
        {
            FailUI.self.UpdateStone();
        }
        if (EDAccountFace.self != null)
        {
            EDAccountFace.self.UpdateStone();
        }
    }

    /// <summary>
    /// Switches the figure screen to the owned state for FigureInterface.atm: level-up and start
    /// are shown, buy and trial are hidden, and the shiwan key is set. Of the Rmb objects only
    /// index atm.id - 1 stays active, so ids count from 1 (id 3 shows Rmb[2]). The weapon screen's
    /// buttons are then refreshed if that screen exists.
    /// </summary>
    void UpdateBtn_Buy()
    {
        if (FigureInterface.self != null)
        {
            FigureInterface.self.ButtLevelup.SetActive(true);
            FigureInterface.self.ButtBuy.SetActive(false);
            FigureInterface.self.BtnStartGame.SetActive(true);
            FigureInterface.self.ShiWan.SetActive(false);
            PlayerPrefs.SetInt("shiwan" + FigureInterface.atm.name, 1);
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
        gameObject.SetActive(false);
        // OnDisable also resets the scale, but it does not run when the object is already
        // inactive. This assignment covers that case.
        Time.timeScale = 1;
    }
}
