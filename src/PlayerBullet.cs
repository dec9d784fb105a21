/*
 * Handles player projectiles. The base class turns a bullet's attack into damage on a Monster, and
 * doubles it when the player rolls a crit. The derived bullet moves forward each frame and first
 * casts a ray as long as that frame's step, so it finds a hit before passing through it. On an
 * enemy hit it lands on the target, spawns a pooled effect and deals damage, then hides itself for
 * reuse unless it penetrates.
 */
using UnityEngine;

public class PlayerBullet : MonoBehaviour
{
    public int Id;
    public void SetAttack(Transform targetTF,int bulletAttack)
    {
        // A crit doubles the value, so 15 becomes 30; targetTF must carry a Monster component.
        int TempAttack = bulletAttack;
        if (Player.Self.GetIsCrit())
        {
            TempAttack *= 2;
        }
        targetTF.GetComponent<Monster>().ReceiveAttack(TempAttack);
    }
}

public class PlayerBullet1 : PlayerBullet
{
    private Transform ThisTF;
    public int Attack;
    public int AttackUpWithLevel;
    private int CurAttack;
    public float Speed;
    public bool IsPenetrate;
    public GameObject EffectObj;

    private RaycastHit Hit;
    private Transform HitTF;

    void Awake()
    {
        ThisTF = transform;
    }

    void OnEnable()
    {
        // This is recomputed on every enable because pooled bullets are reused: Attack 5 and
        // AttackUpWithLevel 2 at card level 3 give 11.
        CurAttack = Attack + AttackUpWithLevel * Data.Self.CardLevelSaves[Id];
    }

	// Use this for initialization
	void Start () 
    {
	
	}
	// Update is called once per frame
	void Update () 
    {
        if (Physics.Raycast( ThisTF.position, ThisTF.forward, out Hit, Speed * Tool.DeltaTime,Data.Self.PlayerBullentLayerMask))
        {
            HitTF = Hit.transform;
            if (HitTF.gameObject.layer == Data.Self.EnemyLayer)
            {
                // The bullet keeps its own height but takes the enemy's x and z, so the effect
                // appears on the enemy.
                ThisTF.position = new Vector3(HitTF.position.x, ThisTF.position.y, HitTF.position.z);
                UIManager.Self.pool.Spawn(EffectObj, ThisTF.position, Quaternion.Euler(0, Random.Range(0, 360), 0));
                SetAttack(HitTF, CurAttack);
                if (!IsPenetrate)
                {
                    gameObject.SetActive(false);
                }
            }
            else
            {
                UIManager.Self.pool.Spawn(EffectObj, ThisTF.position, Quaternion.Euler(0, Random.Range(0, 360), 0));
                gameObject.SetActive(false);
            }
            // On a frame with a hit the bullet does not move.
            return;
        }
        ThisTF.Translate(Vector3.forward * Speed * Tool.DeltaTime);
	}
}
