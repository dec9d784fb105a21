/*
 * Hides the whole hierarchy at Start and schedules DelayFunc to show it again after delayTime
 * seconds.
 */
using UnityEngine;

public class Delay :MonoBehaviour {
	
	public float  delayTime = 1;
	void Start () 
	{
		gameObject.SetActiveRecursively(false);
		Invoke("DelayFunc", delayTime);
	}
	
	private void DelayFunc()
	{
		gameObject.SetActiveRecursively(true);
	}
}
