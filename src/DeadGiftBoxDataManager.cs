/*
 * Parses an underscore-separated argument string into static settings for the revive gift box: a
 * probability, a click threshold and a show count. DeadGiftBoxUI reads the click threshold.
 * Instances searches the scene when Awake has not yet set self.
 */
using UnityEngine;

public class DeadGiftBoxDataManager : MonoBehaviour
{
	public static DeadGiftBoxDataManager self;
	private string deadGiftBoxArgs;
	public GameObject deadGiftBoxUI;

	public static int probability;
	public static float clickTimes;
	public static int showTimes;
    public static int showCount;
    public static DeadGiftBoxDataManager Instances {
        get {
            if (self == null)
                self = FindObjectOfType(typeof(DeadGiftBoxDataManager)) as DeadGiftBoxDataManager;
            return self;
        }
    }

	void Awake(){  
		self = this;
	}

	public void GetArgs(string args){
		deadGiftBoxArgs = args;
		AnalysisArgs (deadGiftBoxArgs);
	}

	/// <summary>
	/// Fields are positional: "a_b_c" sets probability, clickTimes and showTimes in that order.
	/// Fewer than three fields or non-numeric text throws.
	/// </summary>
	void AnalysisArgs(string args){		
		string[] fields = args.Split('_');		
		probability = int.Parse(fields[0]);
		clickTimes = float.Parse(fields[1]);
		showTimes = int.Parse(fields[2]);
    }
}
