using UnityEngine;

/// <summary>
/// 精英怪物
/// </summary>
public class Monster : MonoBehaviour {
	
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}

	/// <summary>
	/// Damage received by an elite is currently ignored.
	/// </summary>
	public  void ReceiveAttack(int attack){
	
	}	
}
