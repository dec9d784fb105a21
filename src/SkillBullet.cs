/*
 * A projectile that moves each frame according to movetype and deactivates after durationTime. A
 * player bullet that touches an Enemy-tagged collider damages and knocks back that enemy and
 * spawns a hit effect plus blood aimed by bloodDirection. Touching any other collider makes it
 * deal area damage to every enemy within boomR. A bullet of another type damages the Player or the
 * Guarder it touches.
 */
using System.Collections;
using UnityEngine;

public class SkillBullet : MonoBehaviour
{
	public MoveType movetype;

	public BulletType bulletType;

	public int speed;

	public float durationTime;

	public int damage;

	public EnemyHurtType enemyHurtType;

	public GameObject effect;

	public float force;

	/// <summary>
	/// Countdown in seconds for the circling movement; it restarts at 1.
	/// </summary>
	private float right;

	public direction bloodDirection;

	public GameObject blood;

	public bool trgDisappear;

	public float boomR;

	public bool skilldamage;

	private void Start()
	{
		right = 1f;
	}

	private void Update()
	{
		if (movetype == MoveType.other)
		{
			// Circle around a point to the left of the bullet
			if (right > 0f)
			{
				// Turns 120 degrees per second around a vertical axis through a point 8 units to
				// the bullet's left; on the frame the countdown resets, no turn happens.
				transform.RotateAround(transform.right * -8f + transform.position, Vector3.up, 120f * Time.deltaTime);
				right -= Time.deltaTime;
			}
			else
			{
				right = 1f;
			}
		}
		else
		{
			// Moves along the bullet's own forward axis at speed units per second.
			transform.Translate(Vector3.forward * speed * Time.deltaTime);
		}

		if (movetype == MoveType.venom)
		{
			// Venom bullets also sink 4 units per second along their local down axis, on top of
			// moving forward.
			transform.Translate(Vector3.down * 4f * Time.deltaTime);
		}
	}

	private void OnEnable()
	{
		// Skill bullets take damage and force from the player's current skill on each enable,
		// replacing the inspector values.
		if (skilldamage)
		{
			damage = Player.Self._playSkill[Player.Self.CurSkillI].damage;
			force = Player.Self._playSkill[Player.Self.CurSkillI].Force;
		}
		// Each enable restarts the lifetime, which suits pooled reuse.
		StartCoroutine(disabled());
	}

	private IEnumerator disabled()
	{
		yield return new WaitForSeconds(durationTime);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// The integer forces value is stored in the float force field.
	/// </summary>
	public void initialize(int damages, int forces, EnemyHurtType hurtType, direction dir = direction.forward)
	{
		damage = damages;
		force = forces;
		enemyHurtType = hurtType;
		bloodDirection = dir;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (bulletType == BulletType.Player)
		{
			if (other.CompareTag("Enemy"))
			{
				Enemy enemy = other.gameObject.GetComponent<Enemy>();
				// Knockback points from the bullet toward the enemy, scaled by force.
				enemy.SetReceiveAttack(damage, (other.transform.position - transform.position).normalized * force, enemyHurtType, 0, true);
				UIManager.Self.pool.Spawn(effect, other.transform.position + Vector3.up, Quaternion.identity);
				// Box enemies take damage and get the hit effect, but the early return skips the
				// blood and the trgDisappear deactivation.
				if (enemy.enemyType == EnemyType.Box)
				{
					return;
				}

				Transform bloodTF;
				switch (bloodDirection)
				{
				case direction.up:
					// Only the up direction raises the blood one unit above bip; the other
					// directions spawn it at bip.
					bloodTF = UIManager.Self.pool.Spawn(blood, enemy.bip.position + Vector3.up * 1f, Quaternion.identity);
					bloodTF.rotation = Quaternion.LookRotation(transform.up);
					break;
				case direction.down:
					bloodTF = UIManager.Self.pool.Spawn(blood, enemy.bip.position, Quaternion.identity);
					bloodTF.rotation = Quaternion.LookRotation(-transform.up);
					break;
				case direction.left:
					bloodTF = UIManager.Self.pool.Spawn(blood, enemy.bip.position, Quaternion.identity);
					bloodTF.rotation = Quaternion.LookRotation(-transform.right);
					break;
				case direction.right:
					bloodTF = UIManager.Self.pool.Spawn(blood, enemy.bip.position, Quaternion.identity);
					bloodTF.rotation = Quaternion.LookRotation(transform.right);
					break;
				case direction.forward:
					bloodTF = UIManager.Self.pool.Spawn(blood, enemy.bip.position, Quaternion.identity);
					bloodTF.rotation = Quaternion.LookRotation(transform.forward);
					break;
				case direction.back:
					bloodTF = UIManager.Self.pool.Spawn(blood, enemy.bip.position, Quaternion.identity);
					bloodTF.rotation = Quaternion.LookRotation(-transform.forward);
					break;
				case direction.none:
					break;
				}

				if (trgDisappear)
				{
					gameObject.SetActive(false);
				}
			}
			else
			{
				// Area damage to every enemy within the blast radius
				for (int i = 0; i < Data.Self._Enemys.Count; i++)
				{
					if (Vector3.Distance(Data.Self._Enemys[i].ThisTF.position, transform.position) < boomR)
					{
						Data.Self._Enemys[i].SetReceiveAttack(damage, (Data.Self._Enemys[i].ThisTF.position - transform.position).normalized * force, enemyHurtType, 0, true);
						UIManager.Self.pool.Spawn(effect, Data.Self._Enemys[i].ThisTF.position + Vector3.up, Quaternion.identity);
					}
				}

				if (trgDisappear)
				{
					// A vanishing area bullet also spawns the effect at its own position.
					UIManager.Self.pool.Spawn(effect, transform.position + Vector3.up, Quaternion.identity);
					gameObject.SetActive(false);
				}
			}
		}
		else if (other.CompareTag("Player"))
		{
			Player.Self.SetReceiveAttack(damage, (other.transform.position - transform.position).normalized * force, true);
			UIManager.Self.pool.Spawn(effect, transform.position, Quaternion.identity);
			if (!trgDisappear)
			{
				gameObject.SetActive(false);
			}
		}
		else if (other.CompareTag("Guarder"))
		{
			// The Guarder receives damage only, with no knockback vector.
			Guarder.guarder.SetReceiveAttack(damage);
			if (!trgDisappear)
			{
				gameObject.SetActive(false);
			}
			UIManager.Self.pool.Spawn(effect, transform.position, Quaternion.identity);
		}
	}

	/// <summary>
	/// Line moves straight ahead, other circles, and venom moves forward while sinking.
	/// </summary>
	public enum MoveType
	{
		Line = 0,
		other = 1,
		venom = 2
	}
}
