/*
 * While enabled for Time seconds, spawns BulletObj every FireCd seconds, either at one random fire
 * point or at every fire point, then deactivates itself. Both timers restart on enable, so the
 * first volley comes FireCd seconds after enabling.
 */
using UnityEngine;

public class SkillFirePoint : Skill
{
	public float Time;

	private float CurTime;

	public float FireCd;

	private float CurFireCd;

	public bool IsRandomFire;

	public Transform[] FirePointTFs;

	public GameObject BulletObj;

	private void Awake()
	{
	}

	private void OnEnable()
	{
		CurTime = Time;
		CurFireCd = FireCd;
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (CurTime >= 0f)
		{
			if (CurFireCd <= 0f)
			{
				if (IsRandomFire)
				{
					// The integer Random.Range excludes its maximum, so every fire point can be
					// picked and the index stays in bounds.
					int index = Random.Range(0, FirePointTFs.Length);
					// Only the point's yaw is kept, so bullets fly level whatever the point's
					// pitch or roll.
					UIManager.Self.pool.Spawn(BulletObj, FirePointTFs[index].position, Quaternion.Euler(0f, FirePointTFs[index].eulerAngles.y, 0f));
				}
				else
				{
					for (int i = 0; i < FirePointTFs.Length; i++)
					{
						UIManager.Self.pool.Spawn(BulletObj, FirePointTFs[i].position, Quaternion.Euler(0f, FirePointTFs[i].eulerAngles.y, 0f));
					}
				}
				CurFireCd = FireCd;
			}
		}
		else
		{
			gameObject.SetActive(false);
		}
		// Timers count down after the fire check; with Time 2 and FireCd 0.5 this gives about four
		// volleys.
		CurFireCd -= Tool.DeltaTime;
		CurTime -= Tool.DeltaTime;
	}
}
