/*
 * Drives an enemy's repeated charge attack while this object is active. OnEnable turns the enemy
 * toward the player, turns off its collider and starts the wind-up. Update then alternates a
 * wind-up of rushPretime seconds with a forward dash, re-aiming after each dash, until rushcount
 * dashes are done. Leaving the Skill state or finishing the dashes restores the enemy, deactivates
 * this object and picks a random next skill.
 */
using UnityEngine;

public class CrashSKill : MonoBehaviour {
    public Enemy enemy;
    public float t = 0;
    public int rushcount;//总穿刺次数
    private int currush;//当前穿刺次数
    private Transform target;
    public float speed;
    private float currushtime;//当前穿刺时间
    public test trace;
    public GameObject rusheffect;
    private float delayTime=0;
    public GameObject rush;
    public float rushPretime;
    private float currushpre = 0;
    private bool isRush=false;
    public GameObject skillshowPre;
    void Start () {
	
	}
	
	void Update () {
        // Distance to the player is refreshed only on every tenth frame count.
        if (Tool.FrameCount % 10.0f == 0.0f) {
            enemy.distance = Vector3.Distance(enemy.ThisTF.position, Player.Self.ThisTF.position);
        }
        if (Player.Self._StateEnum == Player.StateEnum.Dead) {
            enemy.skillrest();
            skillshowPre.SetActive(false);
            gameObject.SetActive(false);
            enemy.CurSkillI = UnityEngine.Random.Range(0, enemy.skills.Length);
        }
        // Any exit from the Skill state aborts the charge: animation speed, collider and trace are
        // restored and this object turns itself off.
        if (enemy._StateEnum != Enemy.StateEnum.Skill)
        {
            enemy._Animator.speed = 1;
            enemy.siglepause = false;
            enemy.GetComponent<Collider>().enabled = true;
            trace.enabled = false;
            rush.SetActive(false);
            this.gameObject.SetActive(false);
            skillshowPre.SetActive(false);
            enemy.CurSkillI = UnityEngine.Random.Range(0, enemy.skills.Length);
        }
        else
        {
            if (currush < rushcount)
            {
                if(!isRush)
                {
                    // Wind-up phase: the warning object stays shown until rushPretime has elapsed,
                    // then the dash starts with its animation played from the beginning.
                    if (currushpre < this.rushPretime)
                    {
                        currushpre += Time.deltaTime;
                    }
                    else
                    {
                        skillshowPre.SetActive(false);
                        rush.SetActive(true);
                        enemy._Animator.Play("Crash",-1,0);
                        currushpre = 0;
                        isRush = true;
                       
                    }
                }
                else
                {
                    // The dash moves the enemy forward along its own facing at speed units per
                    // second for each frame in which the elapsed dash time is still at most t.
                    if (currushtime <= t)
                    {
                        currushtime += Time.deltaTime;
                        enemy.transform.Translate(Vector3.forward * speed * Time.deltaTime);
                    }
                    else
                    {
                        // Dash finished: count it, re-aim at the player on the horizontal plane
                        // and return to the wind-up phase.
                        isRush = false;
                        currush++;
                        currushtime = 0;
                        enemy._Animator.Play("crashPre",-1,0);
                        Vector3 toPlayer =Player.Self.ThisTF.position-enemy.ThisTF.position;
                        toPlayer.y = 0;
                        enemy.transform.rotation = Quaternion.LookRotation(toPlayer);
                        skillshowPre.SetActive(true);
                        rush.SetActive(false);
                    }
                }
            }
            else
            {
                enemy._Animator.speed = 1;
                enemy.siglepause = false;
                enemy.GetComponent<Collider>().enabled = true;
                trace.enabled = false;
                rush.SetActive(false);
                enemy.skillrest();
                this.gameObject.SetActive(false);
                skillshowPre.SetActive(false);
                enemy.CurSkillI = UnityEngine.Random.Range(0, enemy.skills.Length);
            }
        }
	}
    void OnEnable()
    {
        skillshowPre.SetActive(true);
        enemy._Animator.speed = 1;
        delayTime = 0;
            currush = 0;
        isRush = false;
        currushtime = 0;
        currushpre = 0;
        // Zeroing y keeps the facing level, so LookRotation only turns the enemy about the
        // vertical axis.
        Vector3 toPlayer = Player.Self.ThisTF.position - enemy.ThisTF.position;
        toPlayer.y = 0;
        enemy.transform.rotation = Quaternion.LookRotation(toPlayer);
        enemy.GetComponent<Collider>().enabled = false;
        trace.enabled = true;
        UIManager.Self.pool.Spawn(rusheffect, transform.position, Quaternion.identity);
        enemy._Animator.Play("crashPre",-1,0);
        enemy.siglepause = true;
    }
	void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Damage and knockback come from the enemy's current skill entry, and the knockback
            // points along this object's forward direction.
            Player.Self.SetReceiveAttack(enemy.skills[enemy.CurSkillI].damage, transform.forward*enemy.skills[enemy.CurSkillI].force, false);
        }
    }
}
