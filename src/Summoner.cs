/*
 * A summoned ally with a limited lifetime. On enable it appears at a random spot near the player,
 * bobs once, grows to full size and registers itself in Player.Self.Summoners, and it removes
 * itself on disable. Each frame, once running, it stops if the player is dead or has won, waits
 * while the player is paused, and counts down 30 seconds. It then updates its distance to the
 * player and runs a state machine: run back to the player, idle and scan for enemies, follow a
 * target, or play the Attacks sequence step by step.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Summoner : MonoBehaviour
{
	public SummonerState summonerState;

	public Animator anima;

	public int damage;

	public float farAway;

	public float findEnemyDistance;

	public float AttackDistance;

	public float duration;

	public float rotateSpeed;

	public float moveSpeed;

	private Transform ThisTF;

	private Transform target;

	public float distance;

	public AttackClass[] Attacks;

	private AnimatorStateInfo CurAnimatorStateInfo;

	private bool run;

	public GameObject showEffect;

	/// <summary>
	/// Remaining lifetime in seconds, reset to 30 on each enable.
	/// </summary>
	private float t;

	/// <summary>
	/// Index of the current step in Attacks.
	/// </summary>
	private int curAttack;

	/// <summary>
	/// Set once the current step's hit has landed, so each animation plays out only one hit.
	/// </summary>
	private bool attacked;

	private void Start()
	{
		ThisTF = transform;
		distance = 0f;
		summonerState = SummonerState.idle;
	}

	private void OnEnable()
	{
		t = 30f;
		run = false;
		attacked = false;
		curAttack = 0;
		for (int i = 0; i < Attacks.Length; i++)
		{
			// Every step's damage is overwritten with the player's first attack damage on each
			// enable.
			Attacks[i].damage = Player.Self._Attacks[0].damage;
		}
		// The integer Random.Range excludes its maximum, so the x and z offsets are whole numbers
		// from -5 to 4.
		transform.position = Player.Self.ThisTF.position + new Vector3(UnityEngine.Random.Range(-5, 5), 0f, UnityEngine.Random.Range(-5, 5));
		UIManager.Self.pool.Spawn(showEffect, transform.position, Quaternion.identity);
		// A two-loop yoyo moves up 0.1 and back over 0.5 seconds each way, so the ally starts
		// acting about one second after enabling.
		transform.DOMove(transform.position + Vector3.up * 0.1f, 0.5f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
		{
			transform.localScale = Vector3.one * 5.3f;
			run = true;
		});
		Player.Self.Summoners.Add(this);
	}

	private void Update()
	{
		if (!run)
		{
			return;
		}
		if (Player.Self._StateEnum == Player.StateEnum.Dead || Player.Self._StateEnum == Player.StateEnum.Win)
		{
			gameObject.SetActive(false);
			return;
		}
		if (Player.Self.pause)
		{
			return;
		}

		// Lifetime of the summoned ally
		if (t > 0f)
		{
			t -= Time.deltaTime;
		}
		else
		{
			transform.localScale = Vector3.zero;
			gameObject.SetActive(false);
			return;
		}
		// Order matters: the distance is refreshed first, UpdateState may then force the run
		// state, and checkState acts on the result.
		getDistance();
		UpdateState();
		checkState();
	}

	private void getDistance()
	{
		if (Player.Self)
		{
			distance = Vector3.Distance(Player.Self.ThisTF.position, ThisTF.position);
		}
	}

	private IEnumerator delayShow()
	{
		yield return new WaitForSeconds(0.3f);
	}

	private void UpdateState()
	{
		// Any state except attack, including followAttack, gives way to running back once the ally
		// is farAway or more from the player.
		if (distance >= farAway && summonerState != SummonerState.attack)
		{
			summonerState = SummonerState.run;
			anima.SetInteger("attack", -1);
			anima.SetBool("idle", false);
			anima.SetBool("run", true);
		}
	}

	private void GetEnemyInRange()
	{
		for (int i = 0; i < Data.Self._Enemys.Count; i++)
		{
			Enemy enemy = Data.Self._Enemys[i];
			// The loop does not stop on a match, so the last qualifying enemy in list order
			// becomes the target, not the nearest one.
			if (!enemy.IsDead && enemy.gameObject.activeSelf && enemy._StateEnum != Enemy.StateEnum.Appear && enemy._StateEnum != Enemy.StateEnum.Hurt && enemy._StateEnum != Enemy.StateEnum.HurtFly && Vector3.Distance(ThisTF.position, enemy.transform.position) < findEnemyDistance)
			{
				target = enemy.transform;
				summonerState = SummonerState.followAttack;
				anima.SetBool("idle", false);
				anima.SetBool("run", true);
			}
		}
	}

	private void FollowEnemy()
	{
		if (target && target.gameObject.activeSelf)
		{
			// Getting within AttackDistance starts the sequence from step 0.
			if (Vector3.Distance(target.position, ThisTF.position) < AttackDistance)
			{
				summonerState = SummonerState.attack;
				anima.SetBool("idle", false);
				anima.SetBool("run", false);
				anima.SetInteger("attack", 0);
				curAttack = 0;
			}
			else
			{
				Vector3 toTarget = target.position - ThisTF.position;
				toTarget.y = 0f;
				// Turning is scaled by Tool.DeltaTime while movement uses Time.deltaTime.
				ThisTF.rotation = Quaternion.Slerp(ThisTF.rotation, Quaternion.LookRotation(toTarget), rotateSpeed * Tool.DeltaTime);
				ThisTF.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
				anima.SetInteger("attack", -1);
				anima.SetBool("idle", false);
				anima.SetBool("run", true);
			}
		}
		else
		{
			anima.SetInteger("attack", -1);
			anima.SetBool("run", false);
			anima.SetBool("idle", true);
			summonerState = SummonerState.idle;
		}
	}

	private void Doattack()
	{
		// This assumes the target carries an Enemy component.
		if (target == null || target.GetComponent<Enemy>()._StateEnum == Enemy.StateEnum.Dead)
		{
			attacked = false;
			anima.SetInteger("attack", -1);
			summonerState = SummonerState.idle;
			anima.SetBool("idle", true);
			return;
		}

		CurAnimatorStateInfo = anima.GetCurrentAnimatorStateInfo(0);
		float normalizedTime = CurAnimatorStateInfo.normalizedTime;
		Vector3 toTarget = target.position - ThisTF.position;
		toTarget.y = 0f;
		ThisTF.rotation = Quaternion.Slerp(ThisTF.rotation, Quaternion.LookRotation(toTarget), rotateSpeed * Tool.DeltaTime);

		if (curAttack < Attacks.Length)
		{
			AttackClass attack = Attacks[curAttack];
			anima.SetInteger("attack", curAttack);
			// A step hits once, when the animator is in state "Attack" plus the step index and
			// between FireWithAima and the end of the clip; with FireWithAima 0.4 the hit lands
			// 40% of the way through.
			if (CurAnimatorStateInfo.IsName("Attack" + curAttack) && normalizedTime > attack.FireWithAima && normalizedTime < 1f && !attacked)
			{
				if (!attack.isArcher)
				{
					// Melee: lunge forward and hit every enemy inside the attack cone
					rigidbody.AddForce(ThisTF.forward * attack.Move, ForceMode.Impulse);
					for (int i = 0; i < Data.Self._Enemys.Count; i++)
					{
						Enemy enemy = Data.Self._Enemys[i];
						if (Vector3.Distance(enemy.ThisTF.position, ThisTF.position) < attack.Distance)
						{
							Vector3 toEnemy = enemy.ThisTF.position - ThisTF.position;
							toEnemy.y = 0f;
							// Vector3.Angle measures from forward to either side, so an Angle of
							// 60 covers 60 degrees each way.
							if (Vector3.Angle(toEnemy, ThisTF.forward) < attack.Angle)
							{
								enemy.SetReceiveAttack(attack.damage, toEnemy.normalized * attack.Force, attack.enemyHurtType, 0, false);
								for (int j = 0; j < attack.enemyEffet.Length; j++)
								{
									// Hit effects are parented to the enemy's bodyCenter so they
									// follow it.
									UIManager.Self.pool.Spawn(attack.enemyEffet[j], enemy.bodyCenter.position, Quaternion.identity).SetParent(enemy.bodyCenter);
								}
							}
						}
					}
				}
				else
				{
					// Ranged: fire a bullet from every archer point
					for (int i = 0; i < attack.archerPoints.Length; i++)
					{
						SkillBullet bullet = UIManager.Self.pool.BulSpawn(attack.bullet, attack.archerPoints[i].position, attack.archerPoints[i].rotation);
						// Force is cast to an integer here, so 2.7 becomes 2.
						bullet.initialize(attack.damage, (int)attack.Force, attack.enemyHurtType, direction.forward);
					}
				}
				attacked = true;
			}
			else if (CurAnimatorStateInfo.IsName("Attack" + curAttack) && normalizedTime >= 1f)
			{
				attacked = false;
				curAttack++;
			}
		}
		else
		{
			// After the last step, the sequence resets and the ally goes back to idle.
			curAttack = 0;
			anima.SetInteger("attack", -1);
			summonerState = SummonerState.idle;
		}
	}

	private void checkState()
	{
		switch (summonerState)
		{
		case SummonerState.idle:
			GetEnemyInRange();
			break;
		case SummonerState.attack:
			Doattack();
			// Fallback: if the animator stays in Idle for more than four loops while the ally is
			// in the attack state, it returns to idle.
			if (CurAnimatorStateInfo.IsName("Idle") && CurAnimatorStateInfo.normalizedTime > 4f)
			{
				summonerState = SummonerState.idle;
			}
			break;
		case SummonerState.run:
			DoRun();
			break;
		case SummonerState.followAttack:
			FollowEnemy();
			break;
		}
	}

	private void DoRun()
	{
		// A fresh random point within one unit of the player is aimed at each frame, which adds
		// jitter to the path.
		Vector3 toPlayer = Player.Self.ThisTF.position + new Vector3(UnityEngine.Random.Range(-1f, 1f), 0f, UnityEngine.Random.Range(-1f, 1f)) - ThisTF.position;
		toPlayer.y = 0f;
		// The ally stops once within 6 units of the player. It also stops when a ray cast 0.5
		// units ahead on layer mask 1, the Default layer, hits something.
		if (Vector3.Distance(ThisTF.position, Player.Self.ThisTF.position) > 6f)
		{
			ThisTF.rotation = Quaternion.Slerp(ThisTF.rotation, Quaternion.LookRotation(toPlayer), rotateSpeed * Tool.DeltaTime);
			ThisTF.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
			if (Physics.Raycast(ThisTF.position, ThisTF.forward, 0.5f, 1))
			{
				summonerState = SummonerState.idle;
				anima.SetBool("run", false);
				anima.SetBool("idle", true);
			}
		}
		else
		{
			summonerState = SummonerState.idle;
			anima.SetBool("run", false);
			anima.SetBool("idle", true);
		}
	}

	private void OnDisable()
	{
		for (int i = 0; i < Player.Self.Summoners.Count; i++)
		{
			if (this == Player.Self.Summoners[i])
			{
				Player.Self.Summoners.RemoveAt(i);
			}
		}
	}

	[Serializable]
	public class AttackClass
	{
		public EnemyHurtType enemyHurtType;

		public bool isArcher;

		public int damage;

		public GameObject bullet;

		public GameObject archer;

		public Transform[] archerPoints;

		public float PlayerAttackMultiple;

		public bool IsCanNoTarget;

		[Range(0f, 0.9f)]
		public float FireWithAima;

		[Range(0f, 360f)]
		public float Angle;

		public float Distance;

		public float Move;

		public bool IsGhost;

		public bool IsRotate;

		public float Force;

		public Transform[] KnifeLightTFs;

		public GameObject[] SelfEffectObjs;

		public GameObject[] enemyEffet;
	}

	public enum SummonerState
	{
		idle = 0,
		run = 1,
		followAttack = 2,
		attack = 3
	}
}
