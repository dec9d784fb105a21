using UnityEngine;

/// <summary>/// 模拟一个Aoe伤害的效果
/// </summary>
public class AoeDamage : MonoBehaviour
{
	int damage;
	public float distance;
	float t;
	// Use this for initialization
	void Start ()
	{
		t = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Player.Self&&Player.Self._StateEnum == Player.StateEnum.Dead)
		{
			gameObject.SetActive(false);
		}
		// t starts at 0, so the first blast hits on the first frame, then once every 3 seconds.
		if (t <= 0)//每3秒爆炸一次
		{
			if (Vector3.Distance(transform.position , Player.Self.ThisTF.position) < distance)
			{
				Player.Self.SetReceiveAttack(damage, Vector3.zero, false);
			}
			t = 3;
		}
		else
			t -= Time.deltaTime;
	}
	public void Instatiates(int damages)
	{
		damage = damages;
	}

}
