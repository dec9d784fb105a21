/*
 * Runs the title screen: on enable it registers itself as Cover.self, shows the player ID, hides
 * the VIP and super-gift entries once their PlayerPrefs flags read "true", starts the menu music
 * and steps through a timed chain of intro objects until the cover appears. Start picks
 * Loading.isGenerl by platform and either initialises the payment operator or shows the no-network
 * UI. ButtStart routes the start press: a pending weekly-card reward comes first, then a first run
 * goes to the guide scene, and otherwise the main UI opens. Menu buttons open and close panels,
 * toggle sound and slide a button group in and out with DOTween. CDKGet and CDKGet1 turn the split
 * fields of a redeemed code into PlayerPrefs grants and return the reward text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class Cover : MonoBehaviour {
    public Transform Butt_Srart;
    public float scale;
    public float time;
    /// <summary>
    /// Anim is hidden and cover shown only at the end of the Dijia, Sailuo, Tailuo chain that
    /// OnEnable starts.
    /// </summary>
    public Transform Anim;
    public Transform Tailuo;
    public Transform Sailuo;
    public Transform Dijia;

    public Transform cover;
    public GameObject loadBt;
    /// <summary>
    /// Assigned in OnEnable, so it points at the most recently enabled instance.
    /// </summary>
    public static Cover self;
    public Text idtext;
    /// <summary>
    /// Index 0 is shown while sound is on and index 1 while it is off. gamesound always flips both
    /// entries together.
    /// </summary>
    public GameObject[] gameSoundImage;
    /// <summary>
    /// Same on/off pairing as gameSoundImage, driven by whether the music is actually playing.
    /// </summary>
    public GameObject[] backGroundSoundImage;
    /// <summary>
    /// The last element is the more-games button. showButton sets its visibility after the loop
    /// that activates the whole group.
    /// </summary>
    public RectTransform[] buttons;
    public GameObject aboutUI;
    public GameObject helpUI;
    public GameObject soundUI;
    public GameObject CDkeyUI;
    public InputField cdkeyInput;
    public Text CDKTips;
    /// <summary>
    /// Result buffer shared by CDKGet and CDKGet1. Each call resets it before filling it, so a
    /// returned string only reflects that call.
    /// </summary>
    string s;
    public GameObject cdko;
    public GameObject Vip;
    public GameObject SuperG;
    public GameObject zhouka;
    public Text SurPlusDay;
    //联运_新版_场景
    void Start() {
        #region 执行联运代码
        //新版联运
        if (Application.platform == RuntimePlatform.Android) {
            // On Android the flag comes from the payment bridge. Elsewhere it comes from the
            // Loading singleton's IsDuanxin.
            Loading.isGenerl = Payment.self.GetIsGenerl();
        } else {
            Loading.isGenerl = Loading.self.IsDuanxin;
        }


        //检测是否有网络
        if (PaymentSDK.getInstance.IsHaveInternet()) {
            // The operator is only initialised when a connection is present. Otherwise the user
            // gets the no-network prompt, and nothing here retries later.
            PaymentSDK.getInstance.InitOperator();//如果有网络执行这个方法
        } else {
            //没有网络调此方法
            UIManager.Self.showIntenet();
        }
    }
    #endregion
    /// <summary>
    /// 打log
    /// </summary>
    public void log() {
        SanLiuLing.instance.Log();
    }
    public void ButtStart() {
        // The weekly-card popup takes priority. With days left, a card flag of 1 and no claim
        // stamped for today's day of year, the popup shows and the start is abandoned until the
        // player presses again.
        if (PlayerPrefs.GetInt("zhoukaSurplusDay") > 0)
            if (PlayerPrefs.GetInt("zhoukaToday") != DateTime.Today.DayOfYear && PlayerPrefs.GetInt("周卡") == 1) {
                ShowZhouka();
                return;
            }
        // The music stops on both paths. The main-menu branch only swaps the clip to UIBGM and
        // does not play it here.
        AudioManager.self.Bgm.Stop();
        // A missing key reads as 0, so a fresh install takes the guide-scene branch.
        if (PlayerPrefs.GetInt("isFirst", 0) == 0) {

            // The target scene name and the first-run flag go into LoadInterface statics before
            // the scene load is requested. The loading UI is then shown and this screen is hidden.
            LoadInterface.Names = "GuiderScene";
            UIManager.Self.leaveBt.SetActive(true);
            LoadInterface.isFirst = true;
            Application.LoadLevel("GuiderScene");
            UIManager.Self.LoadingUI.SetActive(true);
            gameObject.SetActive(false);
        } else {
            AudioManager.self.Bgm.clip = AudioManager.self.UIBGM;
            UIManager.Self.mainUI.SetActive(true);
            gameObject.SetActive(false);
        }
    }
    void OnEnable() {
        self = this;
        // Runs on every enable, so returning to this screen reopens the double gift box each time.
        DoubleGiftBoxDataManager.Instances.OpenDoubleGiftBox(1);
        idtext.text = "玩家ID：" + AldeniaManager.self.GetUserId();
        // Only the exact string "true" hides the entry. A missing key or any other value leaves it
        // visible.
        if (PlayerPrefs.GetString("isVip") == "true") {
            Vip.SetActive(false);
        }
        if (PlayerPrefs.GetString("SuperGift") == "true") {
            SuperG.SetActive(false);
        }
        // guiBGM is the clip for this screen. ButtStart swaps in UIBGM when the player moves on to
        // the main UI.
        AudioManager.self.Bgm.clip = AudioManager.self.guiBGM;
        AudioManager.self.Bgm.Play();
        // Each stage waits 2 seconds, swaps objects and starts the next stage by name, so the
        // cover appears about 6 seconds after enable. Deactivating the object stops the chain, and
        // the next enable restarts it from the first stage.
        StartCoroutine("sailuo");
    }
    IEnumerator sailuo() {
        yield return new WaitForSeconds(2f);
        Dijia.gameObject.SetActive(false);
        Sailuo.gameObject.SetActive(true);
        StartCoroutine("tailuo");
    }
    IEnumerator tailuo() {
        yield return new WaitForSeconds(2f);
        Sailuo.gameObject.SetActive(false);
        Tailuo.gameObject.SetActive(true);
        StartCoroutine("Cov");
    }
    IEnumerator Cov() {
        yield return new WaitForSeconds(2f);
        Anim.gameObject.SetActive(false);
        cover.gameObject.SetActive(true);
    }
    public void About() {
        aboutUI.SetActive(true);
    }
    public void CloseAbout() {
        aboutUI.SetActive(false);
    }
    public void CloseHelp() {
        helpUI.SetActive(false);
    }
    public void Help() {
        helpUI.SetActive(true);
    }
    public void Sound() {
        soundUI.SetActive(true);
    }
    public void CloseSound() {
        soundUI.SetActive(false);
    }
    /// <summary>
    /// 点击按钮组弹出
    /// </summary>
    public void clickButton() {
        // The first button's active state stands for the whole group's open state.
        if (!buttons[0].gameObject.activeSelf) {
            showButton();
        } else {
            closeButton();
        }
    }
    public void showButton() {
        //分别为按钮组中的每个显示
        for (int i = 0; i < buttons.Length; i++) {
            buttons[i].gameObject.SetActive(true);
            // Button i slides to x = 108 * (i + 1) over 0.35 s. For example, index 0 goes to 108
            // and index 2 to 324, fanning the group out in a row.
            buttons[i].DOAnchorPos3D(new Vector3((108 * (i + 1)), 0f, 0f), .35f);
        }
        //如果是联运包，显示更多，否则隐藏更多
        if (Payment.self.GetIsMoreGame()) {
            buttons[buttons.Length - 1].gameObject.SetActive(true);
        } else {
            buttons[buttons.Length - 1].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 关闭按钮组
    /// </summary>
    public void closeButton() {
        for (int i = 0; i < buttons.Length; i++) {
            // ob is declared inside the loop, so each completion callback hides its own button.
            // Buttons stay visible until their 0.35 s slide back to the origin ends.
            GameObject ob = buttons[i].gameObject;
            buttons[i].DOAnchorPos3D(new Vector3(0f, 0f, 0f), .35f).OnComplete(() => {
                ob.SetActive(false);
            });
        }
    }
    /// <summary>
    /// 开关背景音乐
    /// </summary>
    public void backsound() {
        // The icons follow the live playing state. This method does not store the choice anywhere.
        if (AudioManager.self.Bgm.isPlaying == true) {
            AudioManager.self.Bgm.Stop();
            backGroundSoundImage[0].SetActive(false);
            backGroundSoundImage[1].SetActive(true);
        } else {
            AudioManager.self.Bgm.Play();
            backGroundSoundImage[0].SetActive(true);
            backGroundSoundImage[1].SetActive(false);
        }
    }
    /// <summary>
    /// 开关游戏音效
    /// </summary>
    public void gamesound() {
        // isPlaySound is static, so the toggle applies wherever that flag is read. The choice is
        // not written to PlayerPrefs here.
        if (AudioManager.isPlaySound == true) {
            AudioManager.isPlaySound = false;
            gameSoundImage[0].SetActive(false);
            gameSoundImage[1].SetActive(true);
        } else {
            AudioManager.isPlaySound = true;
            gameSoundImage[0].SetActive(true);
            gameSoundImage[1].SetActive(false);
        }
    }
    public void showCDkeyUI() {
        CDkeyUI.SetActive(true);
    }
    public void closeCDkey() {
        CDkeyUI.SetActive(false);
    }
    /// <summary>
    /// 使用兑换码
    /// </summary>
    public void UseCdkey() {
        string cdkString = cdkeyInput.text;
        // The typed text is passed as-is. Nothing here writes to CDKTips or closes the panel.
        AldeniaManager.self.getCdKey(cdkString);
    }
    /// <summary>
    /// 呼出客服界面
    /// </summary>
    public void showServ() {
        AldeniaManager.self.getCustomer();
    }
    /// <summary>
    /// 退出游戏
    /// </summary>
    public void exit() {
        Payment.self.ExitGame();
    }
    /// <summary>
    /// 更多游戏界面
    /// </summary>
    public void More() {
        Payment.self.SetMoreGame();
    }


    /// <summary>
    /// 数字类礼包1607190001
    /// </summary>
    public string CDKGet(string[] data) {
        s = string.Empty;
        // data[1] picks the reward type and data[2] holds the count; data[0] is not read here.
        // Example: {_, "2", "500"} adds 500 to Gold and returns "金币*500个  ". A non-numeric count
        // throws in the first int.Parse, before anything is saved.
        switch (data[1]) {
            case "1":
            // The text and the grant each parse data[2] separately. A type that is not listed
            // grants nothing and returns no text.
            s = "钻石*" + int.Parse(data[2]) + "个  ";
            PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond", 0) + Int32.Parse(data[2]));
            break;
            case "2":
            s = "金币*" + int.Parse(data[2]) + "个  ";
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) + Int32.Parse(data[2]));
            break;
            case "72":
            s = "大经验书*" + int.Parse(data[2]) + "个  ";
            PlayerPrefs.SetInt("BigBook", PlayerPrefs.GetInt("BigBook", 0) + int.Parse(data[2]));
            break;
            case "73":
            s = "小经验书*" + int.Parse(data[2]) + "个  ";
            PlayerPrefs.SetInt("SmallBook", PlayerPrefs.GetInt("SmallBook", 0) + int.Parse(data[2]));
            break;
            case "3":
            s = "宠物口粮*" + int.Parse(data[2]) + "个  ";
            PlayerPrefs.SetInt("PetFood", PlayerPrefs.GetInt("PetFood", 0) + Int32.Parse(data[2]));
            break;
            case "4":
            s = "锻造石*" + int.Parse(data[2]) + "个  ";
            PlayerPrefs.SetInt("WeaponStone", PlayerPrefs.GetInt("WeaponStone", 0) + Int32.Parse(data[2]));
            break;
            case "5":
            s = "紫宝石*" + int.Parse(data[2]) + "个  ";
            PlayerPrefs.SetInt("PurpleS", PlayerPrefs.GetInt("PurpleS", 0) + Int32.Parse(data[2]));
            break;
            case "6":
            s = "蓝宝石*" + int.Parse(data[2]) + "个  ";
            PlayerPrefs.SetInt("BlueS", PlayerPrefs.GetInt("BlueS", 0) + Int32.Parse(data[2]));
            break;
            case "7":
            s = "红宝石*" + int.Parse(data[2]) + "个  ";
            PlayerPrefs.SetInt("RedS", PlayerPrefs.GetInt("RedS", 0) + Int32.Parse(data[2]));
            break;
            case "8":
            s = "绿宝石*" + int.Parse(data[2]) + "个  ";
            PlayerPrefs.SetInt("GreenS", PlayerPrefs.GetInt("GreenS", 0) + Int32.Parse(data[2]));
            break;
            case "9":
            s = "黄宝石*" + int.Parse(data[2]) + "个  ";
            PlayerPrefs.SetInt("YellowS", PlayerPrefs.GetInt("YellowS", 0) + Int32.Parse(data[2]));
            break;
            case "10":
            s = "迪迦长剑*" + int.Parse(data[2]) + "个  ";
            // Types 10 to 27, 29, 31, 33, 35, 59 and 60 only mark the named item as bought. The
            // count appears in the text but does not change the grant.
            Loading.SaveIsBuy("迪迦长剑", true);
            break;
            case "11":
            s = "能量宽刃*" + int.Parse(data[2]) + "个  ";
            Loading.SaveIsBuy("能量宽刃", true);
            break;
            case "12":
            s = "暗炎长剑*" + int.Parse(data[2]) + "个  ";
            Loading.SaveIsBuy("暗炎长剑", true);
            break;
            case "13":
            s = "烈焰宽刃*" + int.Parse(data[2]) + "个  ";
            Loading.SaveIsBuy("烈焰宽刃", true);
            break;
            case "14":
            s = "饥寒宽刃*" + int.Parse(data[2]) + "个  ";
            Loading.SaveIsBuy("饥寒宽刃", true);
            break;
            case "15":
            s = "荣耀宽刃*" + int.Parse(data[2]) + "个  ";
            Loading.SaveIsBuy("荣耀宽刃", true);
            break;
            case "16":
            s = "泰罗手环*" + int.Parse(data[2]) + "个  ";
            Loading.SaveIsBuy("泰罗手环", true);
            break;
            case "17":
            s = "能量手环*" + int.Parse(data[2]) + "个  ";
            Loading.SaveIsBuy("能量手环", true);
            break;
            case "18":
            s = "暗炎手环*" + int.Parse(data[2]) + "个  ";
            Loading.SaveIsBuy("暗炎手环", true);
            break;
            case "19":
            s = "烈焰手环*" + int.Parse(data[2]) + "个  ";
            Loading.SaveIsBuy("烈焰手环", true);
            break;
            case "20":
            s = "饥寒手环*" + int.Parse(data[2]) + "个  ";
            Loading.SaveIsBuy("饥寒手环", true);
            break;
            case "21":
            s = "荣耀手环*" + int.Parse(data[2]) + "个  ";
            Loading.SaveIsBuy("荣耀手环", true);
            break;
            case "22":
            s = "赛罗双刃*" + int.Parse(data[2]) + "个  ";
            Loading.SaveIsBuy("赛罗双刃", true);
            break;
            case "23":
            s = "能量双刃*" + int.Parse(data[2]) + "个  ";
            Loading.SaveIsBuy("能量双刃", true);
            break;
            case "24":
            s = "暗炎双刃*" + int.Parse(data[2]) + "个  ";
            Loading.SaveIsBuy("暗炎双刃", true);
            break;
            case "25":
            s = "烈焰双刃*" + int.Parse(data[2]) + "个  ";
            Loading.SaveIsBuy("烈焰双刃", true);
            break;
            case "26":
            s = "饥寒双刃*" + int.Parse(data[2]) + "个  ";
            Loading.SaveIsBuy("饥寒双刃", true);
            break;
            case "27":
            s = "荣耀双刃*" + int.Parse(data[2]) + "个  ";
            Loading.SaveIsBuy("荣耀双刃", true);
            break;
            case "28":
            s = "复活石*" + int.Parse(data[2]) + "个  ";
            // Stackable items such as this one add the count to their key, starting from 0 when
            // the key is missing.
            PlayerPrefs.SetInt("ReLiveStone", PlayerPrefs.GetInt("ReLiveStone", 0) + Int32.Parse(data[2]));
            break;
            case "31":
            s = "梦比优斯气息*" + int.Parse(data[2]) + "个  ";
            Loading.SaveIsBuy("梦比优斯气息", true);
            break;
            case "33":
            s = "银河火花*" + int.Parse(data[2]) + "个  ";
            Loading.SaveIsBuy("银河火花", true);
            break;
            case "35":
            s = "奥特光环*" + int.Parse(data[2]) + "个  ";
            Loading.SaveIsBuy("奥特光环", true);
            break;
            case "29":
            s = "泰罗徽章*" + int.Parse(data[2]) + "个  ";
            Loading.SaveIsBuy("泰罗徽章", true);
            break;
            case "57":
            // Each unit of the count adds 100 to all five gem keys, so a count of 3 adds 300 to
            // each. The loop bound is parsed again on every check.
            for (int i = 0; i < Int32.Parse(data[2]); i++) {
                PlayerPrefs.SetInt("PurpleS", PlayerPrefs.GetInt("PurpleS", 0) + 100);
                PlayerPrefs.SetInt("BlueS", PlayerPrefs.GetInt("BlueS", 0) + 100);
                PlayerPrefs.SetInt("RedS", PlayerPrefs.GetInt("RedS", 0) + 100);
                PlayerPrefs.SetInt("GreenS", PlayerPrefs.GetInt("GreenS", 0) + 100);
                PlayerPrefs.SetInt("YellowS", PlayerPrefs.GetInt("YellowS", 0) + 100);
            }
            s = "宝石礼包*" + int.Parse(data[2]) + "个  ";
            break;
            case "58":
            s = "金币*" + int.Parse(data[2]) + "个  ";
            // Type 58 grants exactly what type 2 does.
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) + Int32.Parse(data[2]));
            break;
            case "59":
            s = "赛罗*" + int.Parse(data[2]) + "个  ";
            Loading.SaveIsBuy("赛罗", true);
            break;
            case "60":
            s = "泰罗*" + int.Parse(data[2]) + "个  ";
            Loading.SaveIsBuy("泰罗", true);
            break;
            case "63":
            for (int i = 0; i < Int32.Parse(data[2]); i++) {
                // Each unit adds 30000 Gold, so a count of 2 gives 60000. Type 64 works the same
                // way at 65000 per unit.
                PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) + 30000);
            }
            s = "金币（30000）*" + int.Parse(data[2]) + "个  ";
            break;
            case "64":
            for (int i = 0; i < Int32.Parse(data[2]); i++) {
                PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) + 65000);
            }
            s = "金币（65000）*" + int.Parse(data[2]) + "个  ";
            break;
            case "65":
            for (int i = 0; i < Int32.Parse(data[2]); i++) {
                // Diamond packs 65 to 68 differ only in the amount per unit: 50, 110, 300 or 650.
                PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond", 0) + 50);
            }
            s = "钻石（50）*" + int.Parse(data[2]) + "个  ";
            break;
            case "66":
            for (int i = 0; i < Int32.Parse(data[2]); i++) {
                PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond", 0) + 110);
            }
            s = "钻石（110）*" + int.Parse(data[2]) + "个  ";
            break;
            case "67":
            for (int i = 0; i < Int32.Parse(data[2]); i++) {
                PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond", 0) + 300);
            }
            s = "钻石（300）*" + int.Parse(data[2]) + "个  ";
            break;
            case "68":
            for (int i = 0; i < Int32.Parse(data[2]); i++) {
                PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond", 0) + 650);
            }
            s = "钻石（650）*" + int.Parse(data[2]) + "个  ";
            break;
            case "100":
            // PlayTimes is set to a fixed 130 rather than incremented, and data[2] is not read for
            // this type.
            PlayerPrefs.SetInt("PlayTimes", 130);
            s = "跳过教程";
            break;
            case "101":
            // PassPoint is overwritten with the count rather than added to.
            PlayerPrefs.SetInt("PassPoint", int.Parse(data[2]));
            s = "解锁到" + int.Parse(data[2]) + "关";
            break;
            case "102":
            // The scroll types add the count to their keys the same way, with the text prefixed
            // "获得".
            PlayerPrefs.SetInt("BlueBook", PlayerPrefs.GetInt("BlueBook") + int.Parse(data[2]));
            s = "获得蓝色卷轴" + int.Parse(data[2]) + "个";
            break;
            case "103":
            PlayerPrefs.SetInt("PurpleBook", PlayerPrefs.GetInt("PurpleBook") + int.Parse(data[2]));
            s = "获得紫色卷轴" + int.Parse(data[2]) + "个";
            break;
            case "104":
            PlayerPrefs.SetInt("YellowBook", PlayerPrefs.GetInt("YellowBook") + int.Parse(data[2]));
            s = "获得金色卷轴" + int.Parse(data[2]) + "个";
            break;

        }

        return s;
    }


    /// <summary>
    /// 开关礼包
    /// </summary>
    public string CDKGet1(string[] data) {
        // A data[1] of "-1" sets PassPoint to a fixed 40. Any other value besides "1" returns no
        // text.
        s = string.Empty;
        switch (data[1]) {
            case "-1":
            PlayerPrefs.SetInt("PassPoint", 40);
            s = "全部解锁";
            break;
            case "1":
            // Same overwrite of PassPoint as type 101 in CDKGet.
            PlayerPrefs.SetInt("PassPoint", int.Parse(data[2]));
            s = "解锁到" + int.Parse(data[2]) + "关";
            break;
        }
        return s;
    }
    //update 后的周卡
    public static int mailcouts = 0;
    public Text mails;
    private void ShowZhouka() {
        // The remaining day count is written as text first, then SetNum2Image is called on the
        // same object.
        SurPlusDay.text = PlayerPrefs.GetInt("zhoukaSurplusDay").ToString();
        SurPlusDay.GetComponent<NumberToImage>().SetNum2Image();
        zhouka.SetActive(true);
    }
    public void BtnGet() {
        // A claim adds 500 Diamond, uses up one day and stamps today's day of year, so ButtStart
        // skips the popup until the day changes. It does not start the game; the player has to
        // press start again.
        PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") + 500);
        PlayerPrefs.SetInt("zhoukaSurplusDay", PlayerPrefs.GetInt("zhoukaSurplusDay") - 1);
        PlayerPrefs.SetInt("zhoukaToday", System.DateTime.Today.DayOfYear);
        zhouka.SetActive(false);
    }
    /// <summary>
    /// 活动按钮
    /// </summary>
    public void showActUI() {
        AldeniaManager.self.showactivity();
    }
    public void showmail() {
        AldeniaManager.self.showmail();
    }
}
