/*
 * Sets a static instance in Awake and, on Android only, creates a handle to a separate Java SDK
 * class and calls its init with the current activity. Log calls isLandScapeLogin with true through
 * that handle, which is set only by that Android step.
 */
using UnityEngine;

public class SanLiuLing : MonoBehaviour {
	
	public static SanLiuLing instance;
	
	//以下为360独有方法
	
	private AndroidJavaClass mJavaClass = null;
	void Start () {
	
	}
	
	void Awake () 
	{
		instance = this;
		
		Initialize();
	}

	
	void Update () 
	{
	
	}
	
	public void  Initialize()
	{
		if (Application.platform == RuntimePlatform.Android) 
		{
			Debug.Log("360 Initialize");
			// Android.
			mJavaClass = new AndroidJavaClass("com.letang.sdk360.api.SDK360API");
			using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				mJavaClass.CallStatic("init", jo);
			}
		}
	}
	
	public void Log()
	{
		mJavaClass.CallStatic("isLandScapeLogin", true);
	}
}
