/*
 * Bridges the game to an Android SDK class through one AndroidJavaClass handle, which Initialize
 * creates only when the app runs on Android. On any other platform the handle stays null, and each
 * SDK-facing method then returns a placeholder or does nothing. Awake stores the instance in the
 * static self, keeps it across scene loads and initializes the handle; Start then requests the
 * pack list, and getPacksListBack sets the static banner flags and passes gift-box strings to
 * Loading and the gift-box managers. The item callbacks parse LitJson payloads of comma-separated
 * underscore entries into PlayerPrefs counters or Loading.SaveIsBuy. The CD-key and discount paths
 * collect reward text in the shared field s through Cover.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class AldeniaManager : MonoBehaviour
{
    /// <summary>
    /// Null on every platform except Android, because only Initialize assigns it; every SDK call
    /// below checks it first, and that check is how the methods fall back off-device.
    /// </summary>
    AndroidJavaClass mJavaClass;  //AndroidJavaClass在UNITY中表示安卓类。
    /// <summary>
    /// Sent to the SDK as the second argument of initAPIT during Initialize, so changing it in the
    /// Inspector only matters before Awake runs.
    /// </summary>
    public int appId = 253;
    /// <summary>
    /// Cache for getChannelID: it is filled from the SDK the first time a non-empty id comes back.
    /// While it is still empty, every channel check asks the SDK again.
    /// </summary>
    private string channelId = string.Empty; //string又叫字符串类型。默认是空""，这里强制设置为空。
    /// <summary>
    /// These banner flags start false and are only ever set to true, by getPacksListBack when the
    /// matching field in the SDK reply is "0"; nothing shown sets them back to false.
    /// </summary>
    public static bool levelbananer;
    public static bool characterbananer;
    public static bool weaponbananer;
    public static bool failbananer;
    public static bool soundbananer;
    public static bool isSpecialGiftBox = true;//是否显示特价礼包
    /// <summary>
    /// Starts empty and is replaced by the split SpecialGiftBox field of the pack-list reply; the
    /// same array reference is handed to Loading.SpecialGiftBox.
    /// </summary>
    public static string[] SpecialGiftBox = new string[] { };//特价礼包数组存储
    private string NickName;
    private string callBackStr;
    public string[] ChannelIDs;
    /// <summary>
    /// Runs after Awake, so Initialize has already had its chance to create mJavaClass; off Android
    /// the request below is skipped and the pack-list callback never fires.
    /// </summary>
    private void Start()
    {
        getPacksList();
    }
    private void Awake() //程序最先执行的方法，在Start方法之前。
    {
        // self is set before Initialize so that SDK callbacks and other scripts can reach this
        // instance through AldeniaManager.self.
        self = this;
        // Keeps the SDK bridge alive across scene changes, so the static self stays valid for
        // other scripts.
        DontDestroyOnLoad(this.gameObject);    //防止场景切换时，这个东西被销毁。正常情况下，场景切换会销毁场景上的所有公共资源，包括本脚本。
        //这个方法传入的参数是一个游戏物体。
        self.Initialize();
    }
    /// <summary>
    /// Static handle to the instance that ran Awake last; callers such as Cover or Payment code
    /// reach the SDK through it.
    /// </summary>
    public static AldeniaManager self;
    /// <summary>
    /// 获取添加列表
    /// </summary>
    public void getPacksList()
    {
        // Skipped when mJavaClass is null, which leaves the static banner flags and gift-box data
        // at their defaults.
        if (mJavaClass != null)
        {
            // The second argument is the name of the getPacksListBack method below; the two names
            // must stay identical for the reply to reach that method.
            mJavaClass.CallStatic("getPacksListT", "getPacksListBack");
        }
    }
    /// <summary>
    /// 添加列表返回
    /// </summary>
    /// <param name="backStr"></param>
    public void getPacksListBack(string backStr)
    {
        // A null or empty reply leaves every flag and gift-box value unchanged.
        if (string.IsNullOrEmpty(backStr))
        {
            return;
        }
        Debug.Log(backStr);
        JsonData jb = JsonMapper.ToObject(backStr);
        // All fields are read from the nested "param" object, not from the top level of the reply.
        JsonData jd = jb["param"];

        // Each flag compares the field's string form with "0": a "0" turns the flag on, and any
        // other value leaves it as it was.
        if (jd["characterbananer"].ToString() == "0")
        {
            characterbananer = true;
        }
        if (jd["weaponbananer"].ToString() == "0")
        {
            weaponbananer = true;
        }
        if (jd["levelbananer"].ToString() == "0")
        {
            levelbananer = true;
        }
        if (jd["failbananer"].ToString() == "0")
        {
            failbananer = true;
        }
        if (jd["soundbananer"].ToString() == "0")
        {
            soundbananer = true;
        }
        // Only a non-empty list is applied. For a field "A,B" the array gets two entries, and
        // Loading.specialGiftBox gets two empty slots before Loading.self.AnalysisSpecialGiftBox
        // is called.
        if (jd["SpecialGiftBox"].ToString().Length != 0)
        {
            SpecialGiftBox = jd["SpecialGiftBox"].ToString().Split(',');
            Loading.SpecialGiftBox = SpecialGiftBox;
            Loading.specialGiftBox = new SpecialGiftBoxData[SpecialGiftBox.Length];
            Loading.self.AnalysisSpecialGiftBox();
        }
        if (jd["DeadGiftBox"].ToString().Length != 0)
        {
            // The raw string is passed whole; DeadGiftBoxDataManager does its own parsing.
            DeadGiftBoxDataManager.Instances.GetArgs(jd["DeadGiftBox"].ToString());
        }
        if (jd["DoubleGiftBox"].ToString().Length != 0)
        {
            DoubleGiftBoxDataManager.Instances.GetArgs(jd["DoubleGiftBox"].ToString());
        }
    }
    /// <summary>
    /// 注释方法，获取是　类
    /// </summary>
    /// <returns></returns>
    public AndroidJavaClass getCls()
    {
        // Returns null whenever Initialize did not run on Android, so callers must check the
        // result before calling through it.
        return mJavaClass;
    }
    /// <summary>
    /// 初始化SDK
    /// </summary>
    public void Initialize()
    {
        // On every other platform nothing is created, which keeps mJavaClass null for the object's
        // lifetime.
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("Aldeniamanager Initialize");
            //实例化SDK的安卓类，并赋值给mJavaClass
            mJavaClass = new AndroidJavaClass("com.aldenia.gamecenter.sdk.offline.api.SdkAPI");
            // The using blocks release the Java references to UnityPlayer and the activity once
            // initAPIT returns; only mJavaClass is kept.
            using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                //获取当前的Activity
                using (AndroidJavaObject activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    //调用mJavaClass中的initAPIT方法
                    mJavaClass.CallStatic("initAPIT", activity, appId, "");
                }
            }
        }
    }

    /// <summary>
    /// 获取玩家昵称
    /// </summary>
    public string getNickName()
    {
        // Returns a display label with a prefix rather than the bare name; the bare name stays in
        // NickName. Off-device, the label holds a masked placeholder.
        if (mJavaClass != null)
        {
            NickName = mJavaClass.CallStatic<string>("getNickNameT");
            Debug.Log(NickName);
            return "玩家昵称：" + NickName;
        }
        else
        {
            return "玩家昵称：******";
        }
    }
    /// <summary>
    /// 获取渠道ID
    /// </summary>
    /// <returns></returns>
    public string getChannelID()
    {
        // An empty cache triggers an SDK query. If the SDK also returns an empty id, the next call
        // queries again.
        if (string.IsNullOrEmpty(channelId))
        {
            if (mJavaClass != null)
            {
                // Off Android, mJavaClass is null and channelId stays empty, which the channel
                // checks below treat as the debug case.
                channelId = mJavaClass.CallStatic<string>("getChannelId");
            }
        }
        return channelId;
    }
    public void LoginQHSuccess()
    {
        // Only hides the loadBt object on Cover; it does not call the SDK.
        Cover.self.loadBt.SetActive(false);
    }
    public string GetUserId()
    {
        if (mJavaClass != null)
        {
            // Off-device the caller receives a masked placeholder instead of an id.
            return mJavaClass.CallStatic<string>("getUid");
        }
        else
        {
            return "******";
        }
    }
    public void updateNickName(string nickName)
    {
        if (mJavaClass != null)
        {
            // Passes the name of updateNameBack, which has an empty body, so the result of the
            // rename is not handled.
            mJavaClass.CallStatic("updateNickNameT", nickName, "updateNameBack");
        }
    }
    //修改昵称回调
    public void updateNameBack(string str)
    {

    }
    //兑换cdkey
    /// <summary>
    /// 兑换cdKey
    /// </summary>
    /// <param name="cdkey"></param>
    public void getCdKey(string cdkey)
    {
        if (mJavaClass != null)
        {
            // Passes the name of getCdkeyBack, which parses the SDK's reply.
            mJavaClass.CallStatic("getCDKeyT", cdkey, "getCdkeyBack");
        }
        else
        {
            // Without the SDK, the CD-key dialog closes at once, and no reward text is built.
            Cover.self.closeCDkey();
        }

    }
    /// <summary>
    /// The reply must hold an integer chargeId and a data string. The reward entries are applied
    /// only from inside the action given to Payment.self.SetBuy, not at once.
    /// </summary>
    public void discount(string value)
    {
        JsonData jd = JsonMapper.ToObject(value);
        // The explicit (int) cast on JsonData expects the chargeId to be a JSON integer.
        int id = (int)jd["chargeId"];
        Payment.self.SetBuy(id, new Action(delegate ()
        {
            string discount = jd["data"].ToString();
            string[] datas = discount.Split(',');
            // For data "1_x_5,2_x_9", only the first entry starts with "1" and reaches addData;
            // the other entries are skipped. The field s is not reset here, so the text is
            // appended to whatever s already holds.
            foreach (string data in datas)
            {
                string[] item = data.Split('_');
                if (item[0] == "1")
                {
                    addData(item);
                }
            }
        }));
    }
    /// <summary>
    /// 兑换cdKey　回调方法
    /// </summary>
    /// <param name="backStr"></param>
    public void getCdkeyBack(string backStr)
    {
        // The reply needs an integer status. Only status 1 reads the data array; any other value
        // shows the failure popup.
        JsonData jd = JsonMapper.ToObject(backStr);
        int state = (int)jd["status"];
        // Clears the shared text buffer, so the tips show only the rewards from this reply.
        s = string.Empty;
        if (state == 1)
        {
            JsonData datas = jd["data"];
            // Here data is a JSON array, with one underscore entry per element. This differs from
            // the comma-joined string read by addUserItem.
            for (int i = 0; i < datas.Count; i++)
            {
                string data = datas[i].ToString();
                string[] item = data.Split('_');
                // Entries starting with "1" are formatted by Cover.CDKGet, those starting with "3"
                // by Cover.CDKGet1, and any other prefix adds no text.
                if (item[0] == "1")
                {
                    addData(item);
                }
                else if (item[0] == "3")
                {
                    addData1(item);
                }
            }
            Cover.self.CDKTips.text = s;
            Cover.self.cdko.gameObject.SetActive(true);
        }
        else
        {
            PopWindow.Tips = "兑换失败！";
            // Resets PopWindow.PayPoint to -1 before the popup is shown with the failure text.
            PopWindow.PayPoint = -1;
            UIManager.Self.PopWindow.SetActive(true);
        }
        // Runs on both branches, so the CD-key input closes whether redemption succeeded or
        // failed.
        Cover.self.closeCDkey();
    }
    private void addDataGive(string giveData)
    {
        // Takes a comma-joined string, unlike getCdkeyBack's JSON array, and keeps only entries
        // whose code is "1".
        string[] datas = giveData.Split(',');
        foreach (string data in datas)
        {
            string[] item = data.Split('_');
            if (item[0] == "1")
            {
                addData(item);
            }
        }
    }
    private void addData(string[] data)
    {
        // Appends to the shared field s; the callers decide when s is cleared and where it is
        // shown.
        s += Cover.self.CDKGet(data);
    }
    private void addData1(string[] data)
    {
        s += Cover.self.CDKGet1(data);
    }

    //获取添加后的分数
    public void getAddRank(string type)
    {
        if (mJavaClass != null)
        {
            // Passes the name of getRankBack, which has an empty body.
            mJavaClass.CallStatic("getAddRankT", type, "getRankBack");
        }
    }
    private void getRankBack(string str)
    {

    }
    /// <summary>
    /// 上传闯关数据给SDK----玩家修改了、游戏时间、走了多少米、死在哪一条路、其他分数、基础分数
    /// </summary>
    /// <param name="score"></param>
    /// <param name="time"></param>
    /// <param name="distance"></param>
    /// <param name="deadRoadName"></param>
    /// <param name="otherScore"></param>
    /// <param name="baseScore"></param>
    public void setGameData(int score, int time, int distance, int deadRoadName, int otherScore, int baseScore)
    {
        if (mJavaClass != null)
        {
            //设置玩家昵称（唯一的）
            mJavaClass.CallStatic("uploadRankDataT", "");
            //设置游戏分数
            mJavaClass.CallStatic("setGameScore", score);
            //设置游戏时间
            mJavaClass.CallStatic("setGameTime", time);
            //设置游戏距离
            mJavaClass.CallStatic("setGameDistance", distance);
            //设置游戏死亡路
            mJavaClass.CallStatic("setGameDeadRoadName", deadRoadName);
            //设置游戏其他分
            mJavaClass.CallStatic("setGameOtherScore", otherScore);
            //设置游戏基础分
            mJavaClass.CallStatic("setGameBaseScore", baseScore);
        }
    }
    /// <summary>
    /// 上传活动数据给SDK----玩家修改了、日充值、累充值、累计通关关卡、玩家道具数量
    /// </summary>
    /// <param name="score"></param>
    /// <param name="dayCharge"></param>
    /// <param name="totalPrice"></param>
    /// <param name="level"></param>
    /// <param name="prop"></param>
    public void setActivityUI(int score, int dayCharge, int totalPrice, int level, string prop)
    {
        // Uses the same score, time, distance and dead-road setters as setGameData for the first
        // four values, passes prop through setPlayerDropCount, and does not call uploadRankDataT.
        if (mJavaClass != null)
        {
            //设置游戏分数
            mJavaClass.CallStatic("setGameScore", score);
            //设置游戏时间
            mJavaClass.CallStatic("setGameTime", dayCharge);
            //设置游戏距离
            mJavaClass.CallStatic("setGameDistance", totalPrice);
            //设置游戏死亡路
            mJavaClass.CallStatic("setGameDeadRoadName", level);
            //设置游戏其他分
            mJavaClass.CallStatic("setPlayerDropCount", prop);
        }
    }
    /// <summary>
    /// 获取限时活动面板      SDK获取到活动状态，前端再进行获取
    /// </summary>
    public void getAcyivityUI()
    {
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("getAdPage");
        }
    }
    /// <summary>
    /// 判断当前 渠道
    /// </summary>
    /// <returns></returns>
    public int JudgeChannel()
    {
        channelId = getChannelID();

        if (string.IsNullOrEmpty(channelId))
        {
            // On a non-Android run the channel id is always empty, so this method returns 2 there,
            // the same value as for "9999999" and any unrecognized id.
            return 2;    //为空就是PC调试。调用Android的方法一定为空，PC上UNITY运行时调用。
                         //为UUC(临时渠道)
        }
        if (channelId == "9999999")
        {
            return 2;    //为UUC(临时渠道)
        }
        else if (channelId == "0002160")
        {
            // Only these two exact strings map to 0 and 1. For example, "1000000" returns 1 and
            // "0002160" returns 0; any other non-empty id falls through to 2.
            return 0;    //下途
        }
        else if (channelId == "1000000")
        {
            return 1;    //小米
        }
        else
        {
            return 2;    //UUC
        }
    }
    /// <summary>
    /// 判断当前 渠道
    /// </summary>
    /// <returns></returns>
    public bool JudgeChannel_2()
    {
        channelId = getChannelID();

        // Result table: empty id gives true; "9999999" gives true only while a network is
        // reachable; the four listed ids give false; every other id gives true.
        if (string.IsNullOrEmpty(channelId))//为空就是PC调试。调用Android的方法一定为空，PC上UNITY运行时调用。
        {
            return true;
        }
        if (channelId == "9999999")  //为UUC(临时渠道)
        {
            // For this channel, Application.internetReachability is checked on each call, so the
            // answer can change while the game runs.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return false;
            }
            return true;
        }
        else if ((channelId == "0002160" || channelId == "1000000" || channelId == "2000000" || channelId == "0001582"))
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// 小米判断
    /// </summary>
    /// <returns></returns>
    public bool Xiaomi()
    {
        channelId = getChannelID();
        // True only for the exact id "0002391". An empty cache off-device gives false.
        if (channelId == "0002391")
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    ///  UUC
    /// </summary>
    /// <returns></returns>
    public bool UUC()
    {
        channelId = getChannelID();
        // True only for these three exact ids, which differ from the "9999999" case that
        // JudgeChannel and JudgeChannel_2 handle.
        if (channelId == "0002353" || channelId == "0002354" || channelId == "0002346")  //为UUC(临时渠道)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 显示面板UI
    /// </summary>
    /// <param name="uiPos">
    ///  GUIPosition_ACTIVE_MAIN_UI = 0;
    ///	 GUIPosition_ACTIVE_RED_POINT = 1;
    ///	 GUIPosition_ACTIVE_RIGHT_WING = 2;
    ///	 GUIPosition_ACTIVE_TIP_UI = 3;
    ///	 GUIPosition_AD_FLOAT_UI = 4;
    ///	 GUIPosition_RANK_MAIN_UI = 5;
    ///	 GUIPosition_RANK_UP_GATE_UI = 6;
    ///	 GUIPosition_RANK_GIFT_UI = 7;
    ///	 GUIPosition_MOREGAME_BUTTON = 1001;
    ///	 GUIPosition_MORE_GAME_SCREEN = 8;
    /// </param>

    public void showActivityPanel(int uiPos)
    {
        if (mJavaClass != null)
        {
            // uiPos is passed as given; the values listed in the summary above are the positions
            // it expects.
            mJavaClass.CallStatic("showInitAdByPositionT", uiPos);
        }
    }

    public void showactivity()
    {
        //进入活动游戏时，先上传钻石，金币，复活石的数据
        setActivityUI(0, 0, 0, 0, "1_" + PlayerPrefs.GetInt("Diamond") + "_0,2_" + PlayerPrefs.GetInt("Gold") + "_0,28_" + PlayerPrefs.GetInt("ReLiveStone") + "_0");
        if (mJavaClass != null)
        {
            // The bool from getActivityPage only selects which log line is written; nothing else
            // in the game reads it.
            if (mJavaClass.CallStatic<bool>("getActivityPage"))
            {
                Debug.Log("hava activity");
            }
            else
            {
                Debug.Log("no activity");
            }
        }
    }
    public void activityIconPath(string path)
    {
        if (mJavaClass != null)
        {
            // The SDK receives Application.dataPath joined with "/ACTUI.jpg", whatever path the
            // caller gives.
            mJavaClass.CallStatic("activityIconPath", Application.dataPath + "/ACTUI.jpg");
        }
    }
    /// <summary>
    /// Shared reward-text buffer. getCdkeyBack clears it, and addData/addData1 append to it; the
    /// item callbacks also clear it but add no text.
    /// </summary>
    string s;
    /// <summary>
    /// 增加道具　回调方法
    /// </summary>
    /// <param name="value"></param>
    public void addUserItem(string value)
    {
        Debug.Log(value + "787878");
        JsonData jd = JsonMapper.ToObject(value);
        // A status other than 1 leaves all PlayerPrefs untouched. The data field is one
        // comma-joined string of "code_field_amount" entries, and ItemAmount reads the third part
        // of each.
        int state = (int)jd["status"];
        s = string.Empty;
        if (state == 1)
        {
            string datas = jd["data"].ToString();
            Debug.Log(datas);
            string[] datag = datas.Split(',');
            for (int i = 0; i < datag.Length; i++)
            {
                string data = datag[i];
                string[] item = data.Split('_');
                // Each entry is applied on its own, in order. For "2_0_500,65_0_2", Gold gains 500
                // and Diamond gains 50 × 2 = 100; codes that match no case are ignored.
                switch (item[0])
                {
                    case "1":
                        PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") + ItemAmount(item));//钻石
                        break;
                    case "2":
                        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + ItemAmount(item));//金币
                        break;
                    case "72":
                        PlayerPrefs.SetInt("BigBook", PlayerPrefs.GetInt("BigBook", 0) + ItemAmount(item));//大书
                        break;
                    case "73":
                        PlayerPrefs.SetInt("SmallBook", PlayerPrefs.GetInt("SmallBook", 0) + ItemAmount(item));//小书
                        break;
                    case "3":
                        PlayerPrefs.SetInt("PetFood", PlayerPrefs.GetInt("PetFood", 0) + ItemAmount(item));//宠物
                        break;
                    case "4":
                        PlayerPrefs.SetInt("WeaponStone", PlayerPrefs.GetInt("WeaponStone", 0) + ItemAmount(item));//精铁
                        break;
                    case "5":
                        PlayerPrefs.SetInt("PurpleS", PlayerPrefs.GetInt("PurpleS", 0) + ItemAmount(item));//紫色源素
                        break;
                    case "6":
                        PlayerPrefs.SetInt("BlueS", PlayerPrefs.GetInt("BlueS", 0) + ItemAmount(item));//蓝色源素
                        break;
                    case "7":
                        PlayerPrefs.SetInt("RedS", PlayerPrefs.GetInt("RedS", 0) + ItemAmount(item));//红色源素
                        break;
                    case "8":
                        PlayerPrefs.SetInt("GreenS", PlayerPrefs.GetInt("GreenS", 0) + ItemAmount(item));//绿色源素
                        break;
                    case "9":
                        PlayerPrefs.SetInt("YellowS", PlayerPrefs.GetInt("YellowS", 0) + ItemAmount(item));//黄色源素
                        break;
                    case "10":
                        // Equipment codes mark the named item as bought through Loading.SaveIsBuy
                        // and never read the amount.
                        Loading.SaveIsBuy("迪迦长剑", true);
                        break;
                    case "11":
                        Loading.SaveIsBuy("能量宽刃", true);
                        break;
                    case "12":
                        Loading.SaveIsBuy("暗炎长剑", true);
                        break;
                    case "13":
                        Loading.SaveIsBuy("烈焰宽刃", true);
                        break;
                    case "14":
                        Loading.SaveIsBuy("饥寒宽刃", true);
                        break;
                    case "15":
                        Loading.SaveIsBuy("荣耀宽刃", true);
                        break;
                    case "16":
                        Loading.SaveIsBuy("泰罗手环", true);
                        break;
                    case "17":
                        Loading.SaveIsBuy("能量手环", true);
                        break;
                    case "18":
                        Loading.SaveIsBuy("暗炎手环", true);
                        break;
                    case "19":
                        Loading.SaveIsBuy("烈焰手环", true);
                        break;
                    case "20":
                        Loading.SaveIsBuy("饥寒手环", true);
                        break;
                    case "21":
                        Loading.SaveIsBuy("荣耀手环", true);
                        break;
                    case "22":
                        Loading.SaveIsBuy("赛罗双刃", true);
                        break;
                    case "23":
                        Loading.SaveIsBuy("能量双刃", true);
                        break;
                    case "24":
                        Loading.SaveIsBuy("暗炎双刃", true);
                        break;
                    case "25":
                        Loading.SaveIsBuy("烈焰双刃", true);
                        break;
                    case "26":
                        Loading.SaveIsBuy("饥寒双刃", true);
                        break;
                    case "27":
                        Loading.SaveIsBuy("荣耀双刃", true);
                        break;
                    case "28":
                        PlayerPrefs.SetInt("ReLiveStone", PlayerPrefs.GetInt("ReLiveStone", 0) + ItemAmount(item));//复活石
                        break;
                    case "31":
                        Loading.SaveIsBuy("梦比优斯气息", true);
                        break;
                    case "33":
                        Loading.SaveIsBuy("银河火花", true);
                        break;
                    case "35":
                        Loading.SaveIsBuy("奥特光环", true);
                        break;
                    case "29":
                        Loading.SaveIsBuy("泰罗徽章", true);
                        break;
                    case "63":
                        // Codes 63–68 add fixed packs multiplied by the amount, with negative
                        // amounts clamped to 0 by Math.Max. For example, "63_0_2" adds 60000 Gold.
                        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) + 30000 * Math.Max(0, ItemAmount(item)));
                        break;
                    case "64":
                        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) + 65000 * Math.Max(0, ItemAmount(item)));
                        break;
                    case "65":
                        PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond", 0) + 50 * Math.Max(0, ItemAmount(item)));
                        break;
                    case "66":
                        PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond", 0) + 110 * Math.Max(0, ItemAmount(item)));
                        break;
                    case "67":
                        PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond", 0) + 300 * Math.Max(0, ItemAmount(item)));
                        break;
                    case "68":
                        PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond", 0) + 650 * Math.Max(0, ItemAmount(item)));
                        break;
                    case "100":
                        // Sets PlayTimes to exactly 100 rather than adding to it, whatever the
                        // amount.
                        PlayerPrefs.SetInt("PlayTimes", 100);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 发放奖励　回调方法
    /// </summary>
    /// <param name="value"></param>
    public void giveUserReward(string value)
    {
        // Applies the same code table as addUserItem, entry by entry, with the same status check
        // and the same fixed multipliers for codes 63–68.
        JsonData jd = JsonMapper.ToObject(value);
        int state = (int)jd["status"];
        s = string.Empty;
        if (state == 1)
        {
            string datas = jd["data"].ToString();
            Debug.Log(datas);
            string[] datag = datas.Split(',');
            for (int i = 0; i < datag.Length; i++)
            {
                string data = datag[i];
                string[] item = data.Split('_');
                switch (item[0])
                {
                    case "1":
                        PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") + ItemAmount(item));//钻石
                        break;
                    case "2":
                        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + ItemAmount(item));//金币
                        break;
                    case "72":
                        PlayerPrefs.SetInt("BigBook", PlayerPrefs.GetInt("BigBook", 0) + ItemAmount(item));//大书
                        break;
                    case "73":
                        PlayerPrefs.SetInt("SmallBook", PlayerPrefs.GetInt("SmallBook", 0) + ItemAmount(item));//小书
                        break;
                    case "3":
                        PlayerPrefs.SetInt("PetFood", PlayerPrefs.GetInt("PetFood", 0) + ItemAmount(item));//宠物
                        break;
                    case "4":
                        PlayerPrefs.SetInt("WeaponStone", PlayerPrefs.GetInt("WeaponStone", 0) + ItemAmount(item));//精铁
                        break;
                    case "5":
                        PlayerPrefs.SetInt("PurpleS", PlayerPrefs.GetInt("PurpleS", 0) + ItemAmount(item));//紫色源素
                        break;
                    case "6":
                        PlayerPrefs.SetInt("BlueS", PlayerPrefs.GetInt("BlueS", 0) + ItemAmount(item));//蓝色源素
                        break;
                    case "7":
                        PlayerPrefs.SetInt("RedS", PlayerPrefs.GetInt("RedS", 0) + ItemAmount(item));//红色源素
                        break;
                    case "8":
                        PlayerPrefs.SetInt("GreenS", PlayerPrefs.GetInt("GreenS", 0) + ItemAmount(item));//绿色源素
                        break;
                    case "9":
                        PlayerPrefs.SetInt("YellowS", PlayerPrefs.GetInt("YellowS", 0) + ItemAmount(item));//黄色源素
                        break;
                    case "10":
                        Loading.SaveIsBuy("迪迦长剑", true);
                        break;
                    case "11":
                        Loading.SaveIsBuy("能量宽刃", true);
                        break;
                    case "12":
                        Loading.SaveIsBuy("暗炎长剑", true);
                        break;
                    case "13":
                        Loading.SaveIsBuy("烈焰宽刃", true);
                        break;
                    case "14":
                        Loading.SaveIsBuy("饥寒宽刃", true);
                        break;
                    case "15":
                        Loading.SaveIsBuy("荣耀宽刃", true);
                        break;
                    case "16":
                        Loading.SaveIsBuy("泰罗手环", true);
                        break;
                    case "17":
                        Loading.SaveIsBuy("能量手环", true);
                        break;
                    case "18":
                        Loading.SaveIsBuy("暗炎手环", true);
                        break;
                    case "19":
                        Loading.SaveIsBuy("烈焰手环", true);
                        break;
                    case "20":
                        Loading.SaveIsBuy("饥寒手环", true);
                        break;
                    case "21":
                        Loading.SaveIsBuy("荣耀手环", true);
                        break;
                    case "22":
                        Loading.SaveIsBuy("赛罗双刃", true);
                        break;
                    case "23":
                        Loading.SaveIsBuy("能量双刃", true);
                        break;
                    case "24":
                        Loading.SaveIsBuy("暗炎双刃", true);
                        break;
                    case "25":
                        Loading.SaveIsBuy("烈焰双刃", true);
                        break;
                    case "26":
                        Loading.SaveIsBuy("饥寒双刃", true);
                        break;
                    case "27":
                        Loading.SaveIsBuy("荣耀双刃", true);
                        break;
                    case "28":
                        PlayerPrefs.SetInt("ReLiveStone", PlayerPrefs.GetInt("ReLiveStone", 0) + ItemAmount(item));//复活石
                        break;
                    case "31":
                        Loading.SaveIsBuy("梦比优斯气息", true);
                        break;
                    case "33":
                        Loading.SaveIsBuy("银河火花", true);
                        break;
                    case "35":
                        Loading.SaveIsBuy("奥特光环", true);
                        break;
                    case "29":
                        Loading.SaveIsBuy("泰罗徽章", true);
                        break;
                    case "63":
                        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) + 30000 * Math.Max(0, ItemAmount(item)));
                        break;
                    case "64":
                        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) + 65000 * Math.Max(0, ItemAmount(item)));
                        break;
                    case "65":
                        PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond", 0) + 50 * Math.Max(0, ItemAmount(item)));
                        break;
                    case "66":
                        PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond", 0) + 110 * Math.Max(0, ItemAmount(item)));
                        break;
                    case "67":
                        PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond", 0) + 300 * Math.Max(0, ItemAmount(item)));
                        break;
                    case "68":
                        PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond", 0) + 650 * Math.Max(0, ItemAmount(item)));
                        break;
                    case "100":
                        PlayerPrefs.SetInt("PlayTimes", 100);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// 扣除道具　回调方法
    /// </summary>
    /// <param name="value"></param>
    public void reduceUserItems(string value)
    {
        // Mirrors the addUserItem table with subtraction. There are no equipment or code-100
        // cases, so those entries change nothing here.
        JsonData jd = JsonMapper.ToObject(value);
        int state = (int)jd["status"];
        s = string.Empty;
        if (state == 1)
        {
            string datas = jd["data"].ToString();
            Debug.Log(datas);
            string[] datag = datas.Split(',');
            for (int i = 0; i < datag.Length; i++)
            {
                string data = datag[i];
                string[] item = data.Split('_');
                switch (item[0])
                {
                    case "1":
                        // The result is not bounded below. For example, Diamond 100 minus
                        // "1_0_300" stores -200.
                        PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") - ItemAmount(item));//钻石
                        break;
                    case "2":
                        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") - ItemAmount(item));//金币
                        break;
                    case "72":
                        PlayerPrefs.SetInt("BigBook", PlayerPrefs.GetInt("BigBook", 0) - ItemAmount(item));//大书
                        break;
                    case "73":
                        PlayerPrefs.SetInt("SmallBook", PlayerPrefs.GetInt("SmallBook", 0) - ItemAmount(item));//小书
                        break;
                    case "3":
                        PlayerPrefs.SetInt("PetFood", PlayerPrefs.GetInt("PetFood", 0) - ItemAmount(item));//宠物
                        break;
                    case "4":
                        PlayerPrefs.SetInt("WeaponStone", PlayerPrefs.GetInt("WeaponStone", 0) - ItemAmount(item));//精铁
                        break;
                    case "5":
                        PlayerPrefs.SetInt("PurpleS", PlayerPrefs.GetInt("PurpleS", 0) - ItemAmount(item));//紫色源素
                        break;
                    case "6":
                        PlayerPrefs.SetInt("BlueS", PlayerPrefs.GetInt("BlueS", 0) - ItemAmount(item));//蓝色源素
                        break;
                    case "7":
                        PlayerPrefs.SetInt("RedS", PlayerPrefs.GetInt("RedS", 0) - ItemAmount(item));//红色源素
                        break;
                    case "8":
                        PlayerPrefs.SetInt("GreenS", PlayerPrefs.GetInt("GreenS", 0) - ItemAmount(item));//绿色源素
                        break;
                    case "9":
                        PlayerPrefs.SetInt("YellowS", PlayerPrefs.GetInt("YellowS", 0) - ItemAmount(item));//黄色源素
                        break;
                    case "63":
                        // Codes 63–68 subtract whole packs times the amount, with negative amounts
                        // clamped to 0 first. For example, "64_0_1" removes 65000 Gold.
                        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) - 30000 * Math.Max(0, ItemAmount(item)));
                        break;
                    case "64":
                        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) - 65000 * Math.Max(0, ItemAmount(item)));

                        break;
                    case "65":
                        PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond", 0) - 50 * Math.Max(0, ItemAmount(item)));
                        break;
                    case "66":
                        PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond", 0) - 110 * Math.Max(0, ItemAmount(item)));
                        break;
                    case "67":
                        PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond", 0) - 300 * Math.Max(0, ItemAmount(item)));
                        break;
                    case "68":
                        PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond", 0) - 650 * Math.Max(0, ItemAmount(item)));
                        break;
                }
            }
        }
    }
    private static int ItemAmount(string[] item)
    {
        int amount;
        // Returns the third underscore field as an int, or 0 when there are fewer than three
        // fields or it does not parse. "5_0_12" gives 12, while "5_0" and "5_0_x" give 0.
        if (item.Length < 3 || !int.TryParse(item[2], out amount))
        {
            return 0;
        }
        return amount;
    }
    /// <summary>
    /// 显示邮箱
    /// </summary>
    public void showmail()
    {
        // Sends the same balance string as showactivity, then refreshes the unread count before
        // asking the SDK for the mail page.
        setActivityUI(0, 0, 0, 0, "1_" + PlayerPrefs.GetInt("Diamond") + "_0,2_" + PlayerPrefs.GetInt("Gold") + "_0,28_" + PlayerPrefs.GetInt("ReLiveStone") + "_0");
        GetNeverReadMailNum();
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("getMailPage");
        }
    }
    public void GetNeverReadMailNum()
    {
        if (mJavaClass != null)
        {
            // Stores the unread count in Cover.mailcouts and writes it to Cover's mails label;
            // off-device both keep their previous values.
            Cover.mailcouts = mJavaClass.CallStatic<int>("getNeverReadMailNum");
            Cover.self.mails.text = string.Empty + Cover.mailcouts;
        }
    }
    /// <summary>
    /// //客服
    /// </summary>
    public void getCustomer()
    {
        if (mJavaClass != null)
        {
            // Only forwards to the SDK; off-device the call does nothing.
            mJavaClass.CallStatic("showKefu");
        }
    }
}
