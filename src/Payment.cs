/*
 * Routes purchases through PaymentSDK on Android and keeps one instance across scene loads. A buy
 * call stores the success and failure callbacks, marks a payment in progress and starts the
 * charge. The result later arrives as a string at handleResult, which clears the flag and runs the
 * matching callback. On other platforms the success callback runs at once. The sound setting and
 * the more-games queries also come from the SDK.
 */
using UnityEngine;

public class Payment : MonoBehaviour {
	
	public static Payment self;
	
		void Awake()
	    {   

 			self = this;
	        DontDestroyOnLoad(gameObject);
			if(Application.platform == RuntimePlatform.Android)
			{
				PaymentSDK.getInstance.initPaymentSDK();
				// setHandleName goes through the Java class handle that initPaymentSDK creates, so
				// it must follow it.
				PaymentSDK.getInstance.setHandleName("JavaInterface");
			}


	    }
	    
	    void Start () {
			if(Application.platform  == RuntimePlatform.Android)
			{
				if(!PaymentSDK.getInstance.isMusic())
				{
					AudioManager.isPlaySound  = false;
				}
				else
					AudioManager.isPlaySound  = true;
				
			}
		}
	    
	   	private System.Action paySucceedAction = null;
		private System.Action payLoseAction = null;
		
		[System.NonSerialized]
	    public bool isPaying = false;
		private int payPointI;
		public void handleResult(string result)
		{
			isPaying = false;
			// Only "1" counts as success; any other string runs the failure callback if one was
			// set. The two-argument SetBuy leaves it null, so a failed charge there only clears
			// isPaying.
			if(result == "1")
			{
				paySucceedAction();
				PlayerPrefs.SetString("YetBuy", "true");
			}
			else if(payLoseAction != null)
			{
				payLoseAction();
			}
			
		}
		
		public void SetBuy(int index, System.Action succeedAction)
		{
			// A request made while a charge is pending returns without running either callback.
			if(isPaying == true)
				return;
			if(Application.platform == RuntimePlatform.Android)
			{
				paySucceedAction = succeedAction;
				payLoseAction = null;
				isPaying = true;
				PaymentSDK.getInstance.doCharge(index);
			}
			else 
				succeedAction();
			
		}
		
		
		public void SetBuy(int index, System.Action succeedAction, System.Action loseAction)
		{
			if(isPaying == true)
				return;
			if(Application.platform == RuntimePlatform.Android)
			{
				paySucceedAction = succeedAction;
				payLoseAction = loseAction;
				isPaying = true;
				payPointI = index;
				PaymentSDK.getInstance.doCharge(index);
			}
			else 
			{
				// Off Android the purchase succeeds at once and the bought flag is saved, unlike
				// the two-argument overload, which only runs the callback.
				succeedAction();
				PlayerPrefs.SetString("YetBuy", "true");
			}
			
		}
		
		public void SetBuyByDiamond(int index, System.Action succeedAction, System.Action loseAction)
		{
			if(isPaying == true)
				return;
			if(Application.platform == RuntimePlatform.Android)
			{
				paySucceedAction = succeedAction;
				payLoseAction = loseAction;
				isPaying = true;
				payPointI = index;
				PaymentSDK.getInstance.doChargeByDiamond(index, "AIBEI");
			}
			else 
			{
				succeedAction();
				PlayerPrefs.SetString("YetBuy", "true");
			}
			
		}
		

		
		public void ExitGame()
		{
			using(AndroidJavaClass PaymentJoyClass=new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy"))
			using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				PaymentJoyClass.CallStatic("exitGame",jo);
			}
		}
		
		public string GetAbout()
		{
			using(AndroidJavaClass PaymentJoyClass=new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy"))
			using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				return PaymentJoyClass.CallStatic<string>("getaboutstr");
			}
		} 
		
		public string GetHelp()
		{
			using(AndroidJavaClass PaymentJoyClass=new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy"))
			using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				return PaymentJoyClass.CallStatic<string>("gethelpstr");
			}
		}
		
		
		
		public bool GetIsMoreGame() 
		{
				if(Application.platform == RuntimePlatform.Android 
				&& PaymentSDK.getInstance.haveMoreGame())
			{
				return true;
			}
			else 
			{
				return false;
			}
			
		}
	
		public void SetMoreGame()
		{
			// GetIsMoreGame repeats the platform check, so the SDK is asked only on Android.
			if(Application.platform == RuntimePlatform.Android && GetIsMoreGame())
			{
				PaymentSDK.getInstance.startMoreGame();
			}
		}
		
		public bool GetIsGenerl()
		{
			// Returns false only when the SDK reports pay info "1", and true for any other string.
			if(PaymentSDK.getInstance.getPayInfo() == "1")
			{
				return false;
			}
			else
				return true;
		}
}
