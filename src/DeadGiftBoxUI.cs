/*
 * Runs a timed revive screen. While a progress bar drains over totalTime seconds, each tap fills a
 * heart, and a full heart revives the player through FailUI. Once the taps reach
 * DeadGiftBoxDataManager.clickTimes without filling the heart, the tap button is swapped for a
 * purchase button. Running out of time or exiting hides the screen and calls FailUI's CRevive.
 * OnEnable resets every counter and bar, so each showing starts fresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeadGiftBoxUI : MonoBehaviour
{
	public float totalTime;   //倒计时总时间
	private float remainingTime;   //倒计时剩余时间

	public Image redHreat;   //点击量
	public Image progressLine;  //倒计时进度条
	public Image[] timesNumImage;   //数字Image
	public Sprite[] timesNumSprite;   //数字图片
	public GameObject ClickButton;
	public GameObject BuyButton;

	private int count;  //点击次数

	public static DeadGiftBoxUI self;

	void OnEnable(){
		self = this;
		redHreat.fillAmount = 0f;
		progressLine.fillAmount = 1f;
		remainingTime = totalTime;
		count = 0;
		ClickButton.SetActive(true);
		BuyButton.SetActive(false);
	}

	//点击心心
	public void BtnClick(){
		// Each tap adds 0.05, so about 20 taps fill the heart from empty.
		redHreat.fillAmount += 0.05f;
		if (redHreat.fillAmount >= 1f){
			ReviveSuccess();
		}else{
			count++;
			// count rises only on taps that leave the heart unfilled. With clickTimes 5, the fifth
			// such tap hides the tap button and shows the buy button.
			if (count >= DeadGiftBoxDataManager.clickTimes){
				ClickButton.SetActive(false);
				BuyButton.SetActive(true);
			}
		}
	}

	//点击获取大礼包
	public void BtnBuyGift(){
		PopWindow.Instance.SetPayPoint (201, string.Empty);
	}

	//复活成功
	public void ReviveSuccess(){
		Debug.Log("succ");
		// The saved "ReLiveStone" count is copied into StoneNum before Revive runs.
		FailUI.self.StoneNum = PlayerPrefs.GetInt ("ReLiveStone", 0);
		FailUI.self.Revive();
		gameObject.SetActive(false);
	}

	//复活失败
	public void ReviveFail(){
		Debug.Log("fail");
		gameObject.SetActive(false);
		FailUI.self.CRevive();
    }

	//点击退出
	public void BtnExit(){
		ReviveFail();
	}

    void Update()
    {
        if (progressLine.fillAmount > 0)
        {
			// The bar loses Time.deltaTime / totalTime per frame, so it empties after about
			// totalTime seconds. Once it reaches 0, the outer check stops all further updates.
			progressLine.fillAmount -= Time.deltaTime / totalTime;
            remainingTime -= Time.deltaTime;
            // The two digit images show whole seconds left. With 23.7 seconds remaining, the cast
            // gives 23, which picks sprite 2 for the tens digit and sprite 3 for the units digit.
            timesNumImage[0].sprite = timesNumSprite[(int)remainingTime / 10];
            timesNumImage[1].sprite = timesNumSprite[(int)remainingTime % 10];
            if (progressLine.fillAmount <= 0)
            {
                ReviveFail();
            }
        }
    }
}
