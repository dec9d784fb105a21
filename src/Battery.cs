using UnityEngine;

/// <summary>/// 射击类
/// </summary>
public class Battery : MonoBehaviour
{
	public Transform[] firePoints;
	public GameObject bullet;
	
	public int Hp;
	/// <summary>/// 游戏中当前Hp
	/// </summary>
	public int curHp;
	public int damage;
	public int force;
	public float attackCD;
	float temptime;//计时器
	float distance;
	Transform thisTF;
	/// <summary>/// 攻击范围
	/// </summary>
	public float attackR;
	/// <summary>/// 当前发射计数器
	/// </summary>
	float currattacktime;
	Vector3 dir;


	// Use this for initialization
	void Start ()
	{
		temptime = attackCD;
		thisTF = transform;
		currattacktime = 0;
	}
	

	// Update is called once per frame
	void Update ()
	{
			// Distance is refreshed only every 20th frame; in between, the range check uses the
			// older value.
			if(Tool.FrameCount % 20 == 0)
			    distance = Vector3.Distance(thisTF.position, Player.Self.ThisTF.position);
			
			dir = Player.Self.ThisTF.position - thisTF.position;
		// Flattened so the turret only turns about the vertical axis.
		dir.y = 0;

			// Slerp factor 4 * deltaTime: at 60 fps each frame covers about 6.7% of the remaining
			// angle.
			thisTF.rotation = Quaternion.Slerp(thisTF.rotation, Quaternion.LookRotation(dir), 4 * Time.deltaTime);
			if(distance < attackR && currattacktime <= 0)
			{
			}
	}
	
	

	void OnEnable()
	{
		// Health is reset on every enable, so a reused turret comes back full.
		curHp = Hp;
	}
	/// <summary>/// 子弹发射，考虑多个子弹
	/// </summary>
	public void shoot()
	{
		// One bullet per fire point.
		for (int i = 0; i < firePoints.Length; i++)
		{
			var b = UIManager.Self.pool.BulSpawn(bullet,firePoints[i].position,firePoints[i].rotation);
			

			b.initialize(damage, force, EnemyHurtType.normalHurt,direction.forward);
		}
	}
}
