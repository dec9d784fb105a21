/*
 * Runs a dash skill. OnEnable clamps the player into the camera bounds, freezes the player and
 * enemies, and sets arrive, so Update moves the line object through movePoints one at a time at
 * five-times game speed. Each arrival plays an attack clip, spawns effects and waits animaTime
 * before moving on. After the last point, four hit waves 0.3 seconds apart stagger nearby enemies,
 * and then damage is dealt, the player is released and the object disables itself. Update does
 * nothing while Data.GameRun is false or settings are open.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class flashSkill : MonoBehaviour
{

	public Transform[] movePoints;
	public GameObject line;
	/// <summary>
	/// Duration of each DOMove between points.
	/// </summary>
	public float t;
	private Animator animator;
	public float animaTime;
	public GameObject[] attackEffect;
	public int damage;
	public float distance;
	public GameObject enemyEffect;
	/// <summary>
	/// willdoattack, count, arrive, pause, pauseTime and arvPoint form the state machine that
	/// Update steps through.
	/// </summary>
	bool willdoattack=false;
	int count;
	private bool arrive=false;
	private bool pause=false;
	private float pauseTime=0f;
	private int arvPoint=0;

	private Vector3 startPt;
    /// <summary>
    /// Delay between waves, used only by the attack coroutine.
    /// </summary>
    public float avertime;
    /// <summary>
    /// Starts above 0.3 so the first hit wave fires on its first frame.
    /// </summary>
    private float temptime=1f;
	
	// Update is called once per frame
	
	void Update ()
	{
	    if (!Data.GameRun)
	    {
	        return;
	    }

        if (SettingInterface.self && SettingInterface.self.gameObject.activeSelf)
        {
            return;
        }
		 if(arrive)
	    {
	        // Game time runs five times faster while dashing, which also speeds the pause timer
	        // that uses Time.deltaTime.
	        Time.timeScale =5;

	        if (arvPoint<movePoints.Length)
	        {
	            // Cleared so the tween starts once; its completion sets pause, and the pause block
	            // later sets arrive again.
	            arrive = false;
	            Debug.Log("???");
	            line.transform.rotation = Quaternion.LookRotation(movePoints[arvPoint].position - line.transform.position);
	            line.transform.DOMove(movePoints[arvPoint].position, t).OnComplete(() =>
	            {
	                // Cycles LineAttack0 to LineAttack3; for example, point 5 plays LineAttack1.
	                animator.Play("LineAttack" + arvPoint % 4);
	                Player.Self.tt.frame = 10;
	                pause = true;

	                for (int i = 0; i < attackEffect.Length; i++)
	                {
	                    UIManager.Self.pool.Spawn(attackEffect[i], Player.Self.bodyCenter.position, Quaternion.identity);
	                }
	            }) ;
	        }
	        else
	        {
	            Time.timeScale = 1;

	            line.transform.localPosition = Vector3.zero;
	            line.transform.localEulerAngles = Vector3.zero;
	            arrive = false;
	            pause = false;
                Enemy.pause = false;
			 willdoattack = true;
	        }
	    }
	    // Waves run for count 0 to 3, four in all; after each wave temptime resets to 0 and must
	    // grow past 0.3 before the next one.
	    if (willdoattack)
	    {
	        if (count < 4)
	        {
                if (temptime > 0.3f)
                {
                    for (int i = 0; i < Data.Self._Enemys.Count; i++)
                    {
                        Enemy newEnemy = Data.Self._Enemys[i];
                        // Enemies within distance are staggered unless they are defending.
                        if (newEnemy.distance <= distance && newEnemy._StateEnum != Enemy.StateEnum.Defense)
                        {
                            newEnemy._StateEnum=  Enemy.StateEnum.Idle;
                            UIManager.Self.pool.Spawn(enemyEffect, newEnemy.bodyCenter.position,
                                Quaternion.identity).SetParent(newEnemy.bodyCenter);
                            newEnemy._Animator.Play("LineHurt",-1,0f);
                        }
                    }
                    temptime = 0;
                    count++;
                }
                else
                {
                    temptime += Time.deltaTime;
                }
               
	        }
	        else
	        {
                // Reached one frame after the fourth wave; the else-if below then deals damage on
                // the following frame.
                temptime = 1;
	            willdoattack = false;
               
	        }

	    }
        else if (count > 3)
        {
            for (int i = 0; i < Data.Self._Enemys.Count; i++)
            {
                Enemy newEnemy = Data.Self._Enemys[i];
                if (Player.Self.GetDistanceDisBody(newEnemy.ThisTF, newEnemy.BodyRadius) <= distance &&
                    newEnemy._StateEnum != Enemy.StateEnum.Defense)
                {
                    newEnemy.SetReceiveAttack(damage,
                        (newEnemy.gameObject.transform.position - gameObject.transform.position)*0, EnemyHurtType.normalHurt, 0, false);
                }
            }

            Player.Self.tt.enabled = false;
            animator.Play("Move");
            Player.Self._StateEnum = Player.StateEnum.Move;
            Player.Self.pause = false;
            Data.GameRun = true;
            // count is reset before disabling, so the next enable begins a fresh dash.
            count = 0;

            gameObject.SetActive(false);

            CameraFollow.follow.willfollow = true;
        }
        if (pause)
	    {
	        // When the hold after an arrival exceeds animaTime, the next point is targeted and
	        // tt.frame returns from 10 to 1.
	        if (pauseTime >animaTime)
	        {
	            pause = false;
	            pauseTime = 0f;
	            arrive = true;
	            arvPoint++;
	            Player.Self.tt.frame = 1;
	        }
	        else
	        {
	            pauseTime += Time.deltaTime;
	        }
	    }
	}

    void OnEnable()
    {
        willdoattack = false;
        startPt = Player.Self.ThisTF.position;
        ////关卡限制
        
        
            if (Player.Self.ThisTF.position.x > CameraFollow.follow.MaxplayerPtX)
            {
                // Clamps x to the camera's player limits and z to its MinplayerPtY and
                // MaxplayerPtY limits.
                Player.Self.ThisTF.position = new Vector3(CameraFollow.follow.MaxplayerPtX,
                    Player.Self.ThisTF.position.y,
                    Player.Self.ThisTF.position.z);
            }
            else if (Player.Self.ThisTF.position.x < CameraFollow.follow.MinplayerPtX)
            {
                Player.Self.ThisTF.position = new Vector3(CameraFollow.follow.MinplayerPtX, Player.Self.ThisTF.position.y,
                    Player.Self.ThisTF.position.z);
            }

            if (Player.Self.ThisTF.position.z > CameraFollow.follow.MaxplayerPtY)
            {
                Player.Self.ThisTF.position = new Vector3(Player.Self.ThisTF.position.x, Player.Self.ThisTF.position.y,
                    CameraFollow.follow.MaxplayerPtY);
            }
            else if (Player.Self.ThisTF.position.z < CameraFollow.follow.MinplayerPtY)
            {
                Player.Self.ThisTF.position = new Vector3(Player.Self.ThisTF.position.x, Player.Self.ThisTF.position.y,
                    CameraFollow.follow.MinplayerPtY);
            }
        

        Player.Self.pause = true;
        // Briefly made non-kinematic so the velocity reset applies, then kinematic again for the
        // scripted dash.
        Player.Self.rigidbody.isKinematic = false;
        Player.Self.rigidbody.velocity = Vector3.zero;
        Player.Self.rigidbody.isKinematic = true;
        Enemy.pause = true;

        // Damage comes from the player's currently selected skill.
        damage = Player.Self._playSkill[Player.Self.CurSkillI].damage;
        CameraFollow.follow.willfollow = false;
        Vector3 pos = movePoints[0].position - line.transform.position;
	    // Flattened to the horizontal so the line only turns around the vertical axis.
	    pos.y = 0;
        line.transform.rotation = Quaternion.LookRotation(pos);

        animator = Player.Self.ThisTF.GetComponentInChildren<Animator>();
        // A normalized time of 1 starts LineAct at the end of its clip.
        animator.Play("LineAct",-1,1);
		
        Player.Self.tt.enabled = true;
		    // Setting arrive with arvPoint 0 makes the next Update start the move to the first
		    // point.
		    arrive=true;
		    arvPoint=0;
	   
	}

    /// <summary>
    /// Three stagger waves avertime apart, then the same damage and release as Update; unlike
    /// Update it leaves Data.GameRun and count untouched.
    /// </summary>
    IEnumerator attack()
    {
        
            
            for (int j = 0; j < 3; j++)
            {
                for (int i = 0; i < Data.Self._Enemys.Count; i++)
                {
                    Enemy newEnemy = Data.Self._Enemys[i];
                    if (newEnemy.distance <= distance && newEnemy._StateEnum != Enemy.StateEnum.Defense)
                    {
                        newEnemy._StateEnum = Enemy.StateEnum.Idle;
                        UIManager.Self.pool.Spawn(enemyEffect, newEnemy.bodyCenter.position,
                            Quaternion.identity).SetParent(newEnemy.bodyCenter);
                        newEnemy._Animator.Play("LineHurt",-1,0f);
                    }
                }
            yield return new WaitForSeconds(avertime);
        }

        for (int i = 0; i < Data.Self._Enemys.Count; i++)
        {
            Enemy newEnemy = Data.Self._Enemys[i];
            if (Player.Self.GetDistanceDisBody(newEnemy.ThisTF,newEnemy.BodyRadius) <= distance && newEnemy._StateEnum != Enemy.StateEnum.Defense)
            {
                newEnemy.SetReceiveAttack(damage,
                    (newEnemy.gameObject.transform.position - gameObject.transform.position) * 0,EnemyHurtType.normalHurt,0, false);
            }
        }

        Player.Self.tt.enabled = false;
        animator.Play("Move");
        Player.Self._StateEnum = Player.StateEnum.Move;
        Player.Self.pause = false;

        gameObject.SetActive(false);

        CameraFollow.follow.willfollow = true;
    }
}
