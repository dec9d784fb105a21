/*
 * Runs a daily reward panel whose progress lives in PlayerPrefs: "Received" counts claims and
 * "DayNum" holds the day of year of the last claim. On enable it offers the claim button only if
 * fewer than six rewards are taken and none today, marks the claimed slots and picks one of three
 * day markers. ButtGet grants the reward for the current index, saves progress, copies the claimed
 * slot's image under Get_get, shows Get for 2 seconds and then closes the panel.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
[System.Serializable]
public class Gift {
    public GameObject text;
    public GameObject image;
    public string name;
    public int num;
}
public class DayGiftFace : MonoBehaviour {
    public Gift[] gift;
    public Image[] GiftImg;
    public GameObject[] CurrDay;
    public Sprite sprite;
    public GameObject buttGet;
    int DayNum;
    int Received;
    public Transform Today;
    public GameObject yilingqu;
    public GameObject Get;
    public Transform Get_get;
    private Transform claimedIcon;
    void OnEnable() {
        Received = PlayerPrefs.GetInt("Received",0);
        // A count above 5 means all six claimable rewards are taken, so the button stays off.
        if (Received > 5) {                      //领取奖励全部为true
            yilingqu.SetActive(true);
            buttGet.SetActive(false);
        } else if (PlayerPrefs.GetInt("DayNum") == DateTime.Today.DayOfYear) {
            yilingqu.SetActive(true);
            buttGet.SetActive(false);
        } else {
            yilingqu.SetActive(false);
            buttGet.SetActive(true);
        }
        // Every slot below Received shows its claimed image, and Today is moved to each in turn.
        // It ends under the last claimed slot; for example, Received 3 leaves it on GiftImg[2].
        for (int i = 0; i < 7; i++) {                          //再次初始化领取奖励为已领取
            if (i < Received) {
                gift[i].image.SetActive(true);
                Today.SetParent(GiftImg[i].transform);
                Today.localPosition = UnityEngine.Vector3.zero;
                Today.localScale = UnityEngine.Vector3.one;
            }
        }
        // Markers go by pairs: 0 to 1 claims shows the first, 2 to 3 the second, and 4 or more the
        // third.
        if (Received < 2) {
            CurrDay[0].SetActive(true);
            CurrDay[1].SetActive(false);
            CurrDay[2].SetActive(false);
        } else if (Received < 4) {
            CurrDay[0].SetActive(false);
            CurrDay[1].SetActive(true);
            CurrDay[2].SetActive(false);
        } else {
            CurrDay[0].SetActive(false);
            CurrDay[1].SetActive(false);
            CurrDay[2].SetActive(true);
        }      
    }
    public void ButtGet() {                         //在领取第几天的奖励时，已领取的奖励子物体出现√
        // Received still holds the value read in OnEnable, so it indexes the slot being claimed
        // now.
        switch (Received) {
            case 0:
            case 2:
            case 4:
            int diamnum = PlayerPrefs.GetInt(gift[Received].name);
            diamnum += gift[Received].num;
            PlayerPrefs.SetInt(gift[Received].name, diamnum);
            break;
            case 1:
            Loading.SaveIsBuy("烈焰宽刃", true);
            break;
            case 3:
            PlayerPrefs.SetInt("PurpleS", PlayerPrefs.GetInt("PurpleS") + 100);
            PlayerPrefs.SetInt("BlueS", PlayerPrefs.GetInt("BlueS") + 100);
            PlayerPrefs.SetInt("RedS", PlayerPrefs.GetInt("RedS") + 100);
            PlayerPrefs.SetInt("GreenS", PlayerPrefs.GetInt("GreenS") + 100);
            PlayerPrefs.SetInt("YellowS", PlayerPrefs.GetInt("YellowS") + 100);
            break;
            case 5:
            Loading.SaveIsBuy("奥特光环", true);
            break;
        }
        TopInterface.self.UpdateDiamond();
        PlayerPrefs.SetInt("DayNum", DateTime.Today.DayOfYear);
        PlayerPrefs.SetInt("Received", Received + 1);
        // Received has not been incremented in memory yet, so the copy is of the slot just
        // claimed.
        claimedIcon = UnityEngine.Object.Instantiate(GiftImg[Received].transform) as Transform;
        claimedIcon.SetParent(Get_get);
        claimedIcon.localPosition = UnityEngine.Vector3.zero;
        claimedIcon.localScale = Vector3.one;
        SetGet();
    }
    void SetGet() {
        Get.SetActive(true);
        // DeGet runs 2 s later and disables the panel, so the next OnEnable reloads the saved
        // count.
        Invoke("DeGet",2f);
    }
    void DeGet() {
        Get.SetActive(false);
        gameObject.SetActive(false);        
    }
    public void test() {
        // Records a claim for today and sets PlayTimes to 109 without granting any reward. It then
        // hides this panel and the Teach UI.
        PlayerPrefs.SetInt("DayNum", DateTime.Today.DayOfYear);
        PlayerPrefs.SetInt("Received", Received + 1);
        PlayerPrefs.SetInt("PlayTimes", 109);
        gameObject.SetActive(false);
        UIManager.Self.Teach.SetActive(false);
        if (Teach.self) {
            Teach.self.Meizi.SetActive(false);
        }
    }
    public void BtnExit() {
            gameObject.SetActive(false);
    }
}
