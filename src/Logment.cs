/*
 * Holds plain data classes for death, consume, charge and page-change events, plus a singleton
 * MonoBehaviour that forwards them to an Android Java logging class. Each set method calls
 * initLogT with the event's LogParam code, passes every field through a matching static setter,
 * and ends with sendLogT and the same code. On any other platform the set methods do nothing.
 * Initialize, run from Awake, creates the Java class handle only on Android, so the set methods
 * must not run before Awake.
 */
using UnityEngine;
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
    public ConsumeLog()
    {
    }
    /// <summary>
    /// Only ItemId and ConsumeNum are stored; ConsumeCardNum takes the item id when it is 1 or 2
    /// and 0 otherwise, so ItemId 2 gives 2 and ItemId 5 gives 0.
    /// </summary>
    public ConsumeLog(int ItemId, int ConsumeNum, int ConsumeType, int ConsumeItemId, int ConsumeItemLevel)
    {
        this.itemID = ItemId;
        this.ConsumeCardNum = (this.itemID == 1 || this.itemID == 2) ?  this.itemID: 0;
        this.consumeDiamond = ConsumeNum;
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
    public ChargeLog()
    {
    }
    public ChargeLog(int SdkId)
    {
    }
}

public class PageLog
{
    public int type;//页面跳转的类型
    public string OriPage;
    public string GoalPage;
    public string remark;
    public PageLog()
    {
    }
}

public class Logment:MonoBehaviour
{
    /// <summary>
    /// Log type codes passed to initLogT and sendLogT; 4 is skipped.
    /// </summary>
    public enum LogParam
    {
        DEATH_TYPE = 1,
        CONSUME_TYPE = 2,
        CHARGE_TYPE = 3,
        OUTPUT_TYPE = 5,
        SNAP_TYPE = 6,
        CLICK_TYPE = 7,
        PAGE_TYPE = 8
    }
    /// <summary>
    /// logTypeClick takes its value from LogParam.CLICK_TYPE, so both equal 7.
    /// </summary>
    public enum logType { logTypeClick = LogParam.CLICK_TYPE }
    private AndroidJavaClass mJavaClass;
    /// <summary>
    /// Set in Awake; the last Logment to wake becomes the shared instance.
    /// </summary>
    public static Logment self;

    void Awake()
    {
        self = this;
        self.Initialize();
    }

    public void Initialize()
    {


        if (Application.platform == RuntimePlatform.Android)
        {
            // Created once and reused by every set method; on other platforms it stays null, and
            // each set method repeats the platform check before using it.
            mJavaClass = new AndroidJavaClass("com.aldenia.gamecenter.sdk.offline.api.LogAPI");



            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) { }
        }
    }



    /// <summary>
    /// Field and setter names do not always match: capterLevel goes to the road-name setter, hard
    /// to the path setter and heroProperty to the hero-id setter.
    /// </summary>
    public void setDeathLog(DeathLog deathlog)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Every set method keeps this order: initLogT with the type code first, the field
            // setters next, sendLogT with the same code last.
            mJavaClass.CallStatic("initLogT", new object[]{(int)LogParam.DEATH_TYPE});
            mJavaClass.CallStatic("setDeathScore", new object[]{deathlog.score});
            mJavaClass.CallStatic("setDeathDistance", new object[]{ deathlog.distance });
            mJavaClass.CallStatic("setDeathRoadName", new object[]{ deathlog.capterLevel });
            mJavaClass.CallStatic("setDeathRevieveCount", new object[]{ deathlog.reviveCnt });
            mJavaClass.CallStatic("setDeathItemCosts", new object[]{ deathlog.itemConsume });
            mJavaClass.CallStatic("setDeathDiamondNum", new object[]{ deathlog.diamond });
            mJavaClass.CallStatic("setDeathResult", new object[]{ deathlog.result });
            mJavaClass.CallStatic("setDeathItems", new object[]{ deathlog.itemHave });
            mJavaClass.CallStatic("setDeathGameStar", new object[]{ deathlog.achieveStar });
            mJavaClass.CallStatic("setDeathCoinCollection", new object[]{ deathlog.coinGet });
            mJavaClass.CallStatic("setDeathGameTime", new object[]{ deathlog.capterTime });
            mJavaClass.CallStatic("setDeathPath", new object[]{ deathlog.hard });
            mJavaClass.CallStatic("setDeathHeroId", new object[]{ deathlog.heroProperty });
            mJavaClass.CallStatic("sendLogT", new object[]{(int)LogParam.DEATH_TYPE, string.Empty});
        }
    }

    /// <summary>
    /// capterLevel is passed to the distance setter and consumeItem to the hero-id setter.
    /// </summary>
    public void setConsumeLog(ConsumeLog consumelog)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass.CallStatic("initLogT", new object[]{(int)LogParam.CONSUME_TYPE});
            mJavaClass.CallStatic("setConsumeItemId", new object[]{ consumelog.itemID });
            mJavaClass.CallStatic("setConsumeDistance", new object[]{ consumelog.capterLevel });
            mJavaClass.CallStatic("setConsumeMaxLevel", new object[]{ consumelog.capterMaxLevel });
            mJavaClass.CallStatic("setConsumeCardNum", new object[]{ consumelog.ConsumeCardNum });
            mJavaClass.CallStatic("setConsumeDiamondNum", new object[]{ consumelog.consumeDiamond });
            mJavaClass.CallStatic("setConsumeHeroId", new object[]{ consumelog.consumeItem });
            mJavaClass.CallStatic("setConsumePath", new object[]{ consumelog.uiPos });
            mJavaClass.CallStatic("sendLogT", new object[]{(int)LogParam.CONSUME_TYPE, string.Empty});
        }
    }

    /// <summary>
    /// chargeCnt is a float, so the money setter receives a float argument, unlike the int fields
    /// around it.
    /// </summary>
    public void setCharge(ChargeLog chargelog)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass.CallStatic("initLogT", new object[]{(int)LogParam.CHARGE_TYPE});
            mJavaClass.CallStatic("setChargeMoney", new object[]{ chargelog.chargeCnt });
            mJavaClass.CallStatic("setChargeId", new object[]{ chargelog.sdkId });
            mJavaClass.CallStatic("setChargeLevel", new object[]{ chargelog.capterLevel });
            mJavaClass.CallStatic("setChargeMaxLevel", new object[]{ chargelog.capterMaxLevel });
            mJavaClass.CallStatic("setChargeHeroId", new object[]{ chargelog.consumeItem });
            mJavaClass.CallStatic("setChargePath", new object[]{ chargelog.uiPos });
            mJavaClass.CallStatic("sendLogT", new object[]{(int)LogParam.CHARGE_TYPE, string.Empty});
        }
    }

    public void setPageGoto(PageLog pageLog)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass.CallStatic("initLogT", new object[] { (int)LogParam.PAGE_TYPE });
            mJavaClass.CallStatic("setPageType", new object[] { pageLog.type });
            mJavaClass.CallStatic("setPageFrom", new object[] { pageLog.OriPage });
            mJavaClass.CallStatic("setPageTo", new object[] {pageLog.GoalPage});
            mJavaClass.CallStatic("setPageRemark", new object[] {pageLog.remark});
            mJavaClass.CallStatic("sendLogT", new object[] { (int)LogParam.PAGE_TYPE, string.Empty });
        }
    }
}
