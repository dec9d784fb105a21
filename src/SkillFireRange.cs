/*
 * Uses the same duration-and-cooldown timing as the fire-point skill, but it spawns BulletObj
 * either around the host or around the host's attack target. With a positive Range, each shot is
 * scattered randomly within plus or minus Range on x and z and placed at the fixed height
 * FireHeight. Otherwise it spawns at the host's position, or one unit along the host's forward
 * from the target. The object deactivates itself once Time runs out.
 */
using UnityEngine;

public class SkillFireRange : Skill
{
	public Host HostScript;

	public float Time;

	private float CurTime;

	public float FireCd;

	private float CurFireCd;

	public bool IsFirePointSelf;

	public float Range;

	public float FireHeight;

	public GameObject BulletObj;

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
				if (IsFirePointSelf)
				{
					if (Range > 0f)
					{
						Vector3 firePosition = HostScript.ThisTF.position;
						// With Range 3, each of x and z moves by a random value between -3 and 3,
						// which fills a square around the centre.
						firePosition.x = firePosition.x + Random.Range(-Range, Range);
						firePosition.z = firePosition.z + Random.Range(-Range, Range);
						// The height is replaced by the absolute FireHeight rather than being
						// offset from the centre.
						firePosition.y = FireHeight;
						UIManager.Self.pool.Spawn(BulletObj, firePosition, Quaternion.identity);
					}
					else
					{
						UIManager.Self.pool.Spawn(BulletObj, HostScript.ThisTF.position, Quaternion.identity);
					}
				}
				else if (HostScript.AttackTargetTF)
				{
					if (Range > 0f)
					{
						Vector3 firePosition = HostScript.AttackTargetTF.position;
						firePosition.x = firePosition.x + Random.Range(-Range, Range);
						firePosition.z = firePosition.z + Random.Range(-Range, Range);
						firePosition.y = FireHeight;
						UIManager.Self.pool.Spawn(BulletObj, firePosition, Quaternion.identity);
					}
					else
					{
						// The unscattered shot keeps the target's own height.
						UIManager.Self.pool.Spawn(BulletObj, HostScript.AttackTargetTF.position + HostScript.ThisTF.forward, Quaternion.identity);
					}
				}
				CurFireCd = FireCd;
			}
		}
		else
		{
			gameObject.SetActive(false);
		}
		CurFireCd -= Tool.DeltaTime;
		CurTime -= Tool.DeltaTime;
	}
}
