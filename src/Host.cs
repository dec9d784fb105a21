using UnityEngine;

/// <summary>
/// 防御目标（一般为基地）
/// </summary>
public class Host : MonoBehaviour {
	/// <summary>
	/// 记录本地TF
	/// </summary>
    [System.NonSerialized]
	public Transform ThisTF;
    [System.NonSerialized]
    public Transform AttackTargetTF;

}
