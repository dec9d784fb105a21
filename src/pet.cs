/*
 * Drives a pet companion with a state machine run from Update while the game is running. The pet
 * idles, wanders around the player, and then either hunts the first enemy in range or, when
 * canPickup is set, heads to a random prop. For enemies it plays one of up to three attacks.
 * temptime is the single timer shared by idle and walk, and it is reset whenever the state changes
 * between them. Melee attacks hit every enemy within a distance and angle, ranged attacks spawn
 * pooled bullets from archerPoints, and each attack lands once per animation play.
 */
using UnityEngine;


public class pet : MonoBehaviour
{
    public float idleTime;
    public float walkTime;
    public float attackTime;
    private float distance;
    public float speed;
    public float Rxz;//活动范围
    /// <summary>
    /// A fixed height offset added to each wander point above the player.
    /// </summary>
    public float Ry;
    /// <summary>
    /// When set, vertical difference is ignored when turning, so the pet stays level.
    /// </summary>
    public bool limitY;
    public float findEnemyDistance;
    public float attackDistance;
    private Vector3 targetPosition;
    private Transform target;
    private float temptime;
    public Animator animator;
    [System.Serializable]
    public class AttackClass
    {
        public EnemyHurtType enemyHurtType;
        public bool isArcher;
        
        public int damage;
        public GameObject bullet;
        public GameObject archer;
        public Transform[] archerPoints;
        public float PlayerAttackMultiple;
        public bool IsCanNoTarget; // 可否不需要目标直接释放
        /// <summary>
        /// The normalized clip time after which the hit lands; 0.4 means 40% of the way into the
        /// clip.
        /// </summary>
        [Range(0f, 0.9f)]
        public float FireWithAima;
        /// <summary>
        /// This is compared with Vector3.Angle from the pet's forward, so it acts as a half-angle.
        /// </summary>
        [Range(0f, 360f)]
        public float Angle;
        public float Distance;
        public float Move;// 冲力
        public bool IsGhost;
        public bool IsRotate; // 是否朝鼠标
        public float Force;
        public Transform[] KnifeLightTFs;
        public GameObject[] SelfEffectObjs;
        public GameObject[] enemyEffet;
    }
    public AttackClass[] attacks;
    public Transform[] movePoints;
    public petState state;
    float animaTime;
    /// <summary>
    /// findEnemy and findprop take the values 4 and 5 from enum numbering.
    /// </summary>
    public enum petState
    {
        walk = 0,
        idle = 1,
        attack = 2,
        pickup = 3,
        findEnemy,
        findprop
    }
    public bool canPickup;

    private AnimatorStateInfo CurAnimatorStateInfo;

	// Use this for initialization
	void Start () {
	
	}

    void OnEnable() {
        // On each enable, every attack's damage is overwritten with the pet attack value.
        for (int i = 0; i < attacks.Length; i++) {
            attacks[i].damage = FigureInterface.PetAttack;
        }
    }
	// Update is called once per frame
	void Update () {
        if (!Data.GameRun)
        {
            return;

        }
        // The distance to the player is refreshed only every 10th frame.
        if (Time.frameCount % 10 == 0)
        {
            distance = Vector3.Distance(transform.position, Player.Self.ThisTF.position);
        }
        CurAnimatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
        animaTime = CurAnimatorStateInfo.normalizedTime;
        switch (state)
        {
            case petState.idle:
                
                // The pet counts up to idleTime, then picks a wander point within ±Rxz of the
                // player on x and z, raised by Ry.
                if (temptime < idleTime)
                {
                    temptime += Time.deltaTime;
                }
                else
                {
                    temptime = 0;
                    
                    state = petState.walk;
                    targetPosition = Player.Self.ThisTF.position + new Vector3(Random.Range(-Rxz, Rxz), Ry, Random.Range(-Rxz, Rxz));
                    animator.Play("walk",-1,0);
                }
                break;
            case petState.walk:
                dowalk();
                break;
            case petState.findEnemy:
                
                fineEnemy();
                break;
            case petState.attack:
                doattack();
                break;
            case petState.pickup:
                pickup();
                break;
            case petState.findprop:
                FindProp();
                break;
        }
	}

    void dowalk()
    {
        // After walkTime the pet hunts enemies, or, with canPickup set, fetches props if any
        // exist. With canPickup set and no props, it keeps walking and the timer restarts.
        if (temptime > walkTime)
        {
            temptime = 0;
            
            if (!canPickup)
            {
                state = petState.findEnemy;
            }
            else if(Data.Self.props.Count>0)
            {
                state = petState.findprop;
            }
        }
        else
        {
            temptime += Time.deltaTime;
            Vector3 targetV = targetPosition - transform.position;
            if (limitY)
            {
                targetV.y = 0;
            }
            // The slerp factor is 30 × delta: at 1/60 s the pet turns halfway each frame, and at
            // 1/30 s or slower it faces the target at once.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetV), Tool.DeltaTime * 30);

            transform.Translate(Vector3.forward * speed * Tool.DeltaTime);
            // A new wander point is picked once the pet is within 3 units, so it circles the
            // player until walkTime runs out.
            if (Vector3.Distance(targetPosition, transform.position) < 3f) {
                targetPosition = Player.Self.ThisTF.position + new Vector3(Random.Range(-Rxz, Rxz), Ry, Random.Range(-Rxz, Rxz));
            }
        }
        
    }
    private bool attacked;
    int curattack=0;
    string[] attackName = new string[]{"attack0","attack1","attack2"};
    void doattack() {
        // If the target is lost or hidden, the pet goes back to idle, which restarts the wander
        // cycle.
        if (target == null || ! (target.gameObject.activeSelf))
        {
            animator.Play("idle", -1, 0);
            state = petState.idle;
            return;
        }
        Vector3 targetV = target.position - transform.position;
        if (limitY)
        {
            targetV.y = 0;
        }
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetV), 30f*Tool.DeltaTime);
        if (curattack < attacks.Length)
        {
            // The hit lands on the first frame the matching attack state is past FireWithAima but
            // not finished. attacked blocks any repeat until the clip ends.
            if (CurAnimatorStateInfo.IsName(attackName[curattack]) && animaTime > attacks[curattack].FireWithAima && animaTime< 1f && !attacked)
            {//攻击判定
                if (!attacks[curattack].isArcher)
                {
                    // VelocityChange adds Move directly to velocity, ignoring mass, to make a
                    // lunge.
                    GetComponent<Rigidbody>().AddForce(transform.forward * attacks[curattack].Move, ForceMode.VelocityChange);
                    for (int i = 0; i < Data.Self._Enemys.Count; i++)
                    {
                        Enemy enemy = Data.Self._Enemys[i];
                        if (Vector3.Distance(transform.position, enemy.ThisTF.position) < attacks[curattack].Distance)
                        {
                            Vector3 vector = enemy.ThisTF.position - transform.position;
                            vector.y = 0;

                            // Vector3.Angle gives 0 to 180 from forward, so Angle 60 hits enemies
                            // within a 120° cone.
                            if (Vector3.Angle(vector, transform.forward) < attacks[curattack].Angle)
                            {
                                enemy.SetReceiveAttack(attacks[curattack].damage,
                                    vector.normalized * attacks[curattack].Force, attacks[curattack].enemyHurtType, 0, false);
                                for (int ei = 0; ei < attacks[curattack].enemyEffet.Length; ei++)
                                {
                                    UIManager.Self.pool.Spawn(attacks[curattack].enemyEffet[ei], enemy.bodyCenter.position, Quaternion.identity).SetParent(enemy.bodyCenter);
                                }
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < attacks[curattack].archerPoints.Length; i++)
                    {
                        SkillBullet bullet = UIManager.Self.pool.BulSpawn(attacks[curattack].bullet, attacks[curattack].archerPoints[i].position,attacks[curattack].archerPoints[i].rotation);
                        // Force is truncated to int for the bullet.
                        bullet.initialize(attacks[curattack].damage, (int)attacks[curattack].Force, EnemyHurtType.normalHurt, direction.forward);
                    }
                    
                    
                }
                attacked = true;
            }
            else if (CurAnimatorStateInfo.IsName(attackName[curattack]) && animaTime >= 1f)
            {
                animator.Play("walk", -1, 0);
                state = petState.walk;
                temptime = 0;
                attacked = false;
            }
        }
        else {
            animator.Play("walk",-1,0);
            state = petState.walk;
            temptime = 0;
            attacked = false;
        }

    }

    void GetEnemyInRange() {
        for (int i = 0; i < Data.Self._Enemys.Count; i++)
        {
            var e = Data.Self._Enemys[i];
            // Takes the first enemy in list order that is alive, active, not appearing and within
            // findEnemyDistance, not the nearest one.
            if (!e.IsDead && e.gameObject.activeSelf && e._StateEnum != Enemy.StateEnum.Appear && Vector3.Distance(transform.position, e.transform.position) < findEnemyDistance)
            {
                target = e.transform;
                break;
            }
        }
    }

    void fineEnemy()
    {
        if (target && target.gameObject.activeSelf)
        {
            // Within attackDistance a random attack is chosen, and its animator state name is
            // built from the index to match attackName.
            if (Vector3.Distance(target.position, transform.position) < attackDistance)
            {
                state = petState.attack;
                curattack = Random.Range(0, attacks.Length);
                animator.Play("attack" + curattack, -1, 0);
            }
            else
            {
                Vector3 tv = target.position - transform.position;
                if (limitY)
                {
                    tv.y = 0;
                }
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(tv), 30f*Tool.DeltaTime);
                transform.Translate(Vector3.forward * speed * Time.deltaTime);
            }
        }
        else {
            // Without a target the pet wanders, re-picks the point once within 1 unit, and
            // searches again every frame.
            Vector3 targetV = targetPosition - transform.position;
            if (limitY)
            {
                targetV.y = 0;
            }
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetV), Tool.DeltaTime * 30);
            transform.Translate(Vector3.forward * speed * Tool.DeltaTime);
            if (Vector3.Distance(targetPosition, transform.position) < 1) {
                targetPosition = Player.Self.ThisTF.position + new Vector3(Random.Range(-Rxz, Rxz), Ry, Random.Range(-Rxz, Rxz));
            }
            GetEnemyInRange();
        }
    }

    void FindProp() {
        // Unity's bool check on a Transform also treats a destroyed prop as missing. A new prop is
        // then chosen at random, and if none are left the pet walks.
        if (!targetProp || !targetProp.gameObject.activeSelf) {
            if (Data.Self.props.Count > 0)
            {
                targetProp = Data.Self.props[Random.Range(0, Data.Self.props.Count)].transform;

            }
            else {
                state = petState.walk;
            }
            return;
        }
        
        Vector3 targetV = targetProp.position - transform.position;
        // Height is always flattened here, whatever limitY says.
        targetV.y = 0;
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetV), Tool.DeltaTime * 30);
        transform.Translate(Vector3.forward * speed * Tool.DeltaTime);
    }
    void pickup() {
        
    }

    
    private Transform targetProp;
    private bool pickuped;
}
