/*
 * A lazily created single instance that wraps static calls on one Android Java class.
 * initPaymentSDK must run first, because it creates the class handle and calls onCreate with the
 * current Unity activity. Every other method calls through that handle. Methods that need the
 * activity fetch it from UnityPlayer on each call and dispose the Java references in using blocks.
 */
using UnityEngine;

public class PaymentSDK
{
	private static PaymentSDK mInstance;
	
	public static PaymentSDK getInstance
	{
		get{
			if (mInstance == null)
				mInstance = new PaymentSDK();

			return mInstance;
		}
	}

	private PaymentSDK (){}
	
	private AndroidJavaClass mJavaClass = null;
	
	private bool isCreated = false;
	public void initPaymentSDK()
	{
		// Repeated calls only log, so onCreate runs at most once for the static instance.
		if(isCreated == true)
		{
			Debug.Log("already created");
			return;
		}
		else
			isCreated = true;
		mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			mJavaClass.CallStatic("onCreate", jo);
		}
	}
	
	public void doCharge(int chargeIndex)
	{
		mJavaClass.CallStatic("doCharge", chargeIndex);
	}
	
	public void doChargeByDiamond(int chargeIndex, string channel)
	{
		// Uses the same Java method name as doCharge with an added channel string; the overload is
		// chosen by the argument types passed.
		mJavaClass.CallStatic("doCharge", chargeIndex, channel);
	}
	
	public int getResult(int chargeIndex)
	{
		// Returns whatever int the Java side reports for the charge index; PaymentResultCode names
		// 1, 2 and -1 as outcome values.
		return mJavaClass.CallStatic<int>("getResult", chargeIndex);
	}
	
	public void exitGame()
	{
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			mJavaClass.CallStatic("exitGame", jo);
		}
	}
	
	public bool haveMoreGame()
	{
		return mJavaClass.CallStatic<bool>("haveMoreGame");
	}
	
	public void pause()
	{
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			mJavaClass.CallStatic("pause", jo);
		}
	}
	
	
	public void startMoreGame()
	{
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			mJavaClass.CallStatic("startMoreGame", jo);
		}
	}
	
	public bool isMusic()
	{
		// Payment.Start copies this result into AudioManager.isPlaySound.
		return mJavaClass.CallStatic<bool>("isMusicon");
	}
	
	public void setHandleName(string name)
	{
		mJavaClass.CallStatic("setHandleName", name);
	}
	
	public string getPayInfo()
	{
		return mJavaClass.CallStatic<string>("getPayInfo");
	}
	
	//中移特有  游戏启动的时候初始化
	public void InitOperator()
	{
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			mJavaClass.CallStatic("initOperator", jo);
		}
	}
	public bool IsHaveInternet()
	{
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			return mJavaClass.CallStatic<bool>("IsHaveInternet", jo);
		}
	}
	//原声的needPayMobilePlugin()
	public void setMobileNet () 
	{
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			mJavaClass.CallStatic("setMobileNet", jo, true);
		}
	}

}
