/*
 * Runs the player hero in a Unity fight scene as a state machine that advances once per frame.
 * Update caches the animator state and runs timers, HUD arrows and input, then dispatches on
 * _StateEnum. Input from getTouch_1, or from battleInput for a computer-driven battle copy, calls
 * the Set* methods. Each Set* method picks a state and starts an animator clip. The matching Do*
 * routine then polls the clip's normalizedTime, fires its hit once at a configured mark and
 * returns the hero to Move or Idle. Hits scan the shared Data.Self._Enemys, _Batterys and _Boxs
 * lists by distance and facing angle and call SetReceiveAttack on each target. Incoming damage and
 * pushes arrive through the public SetReceiveAttack and SetReceiveForce. The scene singletons
 * UIManager.Self, CameraFollow.follow, FightUI.fighUI and NpcWave.npcWave must exist, and
 * DataInstatiate and adddamage rebuild all damage values from FigureInterface.CurrAtm.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
#pragma warning disable 219
#pragma warning disable 168
#pragma warning disable 414
#pragma warning disable 649
public class Player : Host
{
    /// <summary>
    /// Selects the rage routine run by the ViolentAttack case of Update: 0 runs doViolent, 1
    /// play2_Violent, 2 play3_Violent, 3 play5_Violent and 4 play4_Violent. Start also uses it to
    /// index UIManager.Self.waitEffects. GetEnemyInAttackRange uses a search range of 10 for type 1
    /// and 7 for every other type. SetViolent swaps the material and the animator speed for type 0
    /// alone.
    /// </summary>
    public int playType;
    /// <summary>
    /// Multiplier used while CurViolentTime is above zero. During that time the run speed becomes
    /// MoveSpeed × ViolentSpeed, and for playType 0 SetViolent also uses it as the animator speed.
    /// SetUpdateCheck puts the animator speed back to 1 when rage time runs out.
    /// </summary>
    public float ViolentSpeed;
    /// <summary>
    /// Run speed in units per second for the full-speed phase of the Move state. The slowdown phase
    /// that follows ignores this value and lerps from 6 down to 0.
    /// </summary>
    public float MoveSpeed;
    /// <summary>
    /// Bone that the animation moves. After hurts, attack steps and chain ends, the root is snapped
    /// to bip's x and z while keeping its own y. This lets the transform catch up with where the
    /// clip carried the body before the next clip starts.
    /// </summary>
    public Transform bip;
    public GameObject shadow;
    /// <summary>
    /// Tutorial input gate. Dodging and GetEnemyInAttackRange work only while it equals
    /// clickEnum.all. The guide values guidePoint, emyPoint and skillPoint restrict what a tap may
    /// do, and are set back to all when the guided action is done.
    /// </summary>
    public clickEnum playclick;
    /// <summary>
    /// Auto-battle switch. When set, Idle picks a random enemy, Move steers toward autoTarget with
    /// obstacle rays, and Attack triggers rage or random skills without input. playerWin clears it.
    /// </summary>
    public bool automatic;

    /// <summary>
    /// Held in _StateEnum; Update switches on it once per frame. Set* methods enter a state and
    /// start its clip. The state's branch or Do* routine leaves it, usually for Move, when the
    /// clip's normalizedTime passes an end mark.
    /// </summary>
    public enum StateEnum
    {
        Idle,
        Move,
        Attack,
        Skill,
        Dodge,
        LeapAttack,
        Hurt,
        Dead,
        Celebrate,
        WaitHeavyHit,
        HeavyHit,
        ViolentAttack,
        ComboAttack,
        Win,
        Cut
    }

    /// <summary>
    /// Settings for one step of the basic attack chain, indexed by CurAttackI together with the
    /// clip names in attackname. The *Anima and *time marks are normalizedTime values of that
    /// step's clip. beforeAtk shows on the first frame, sharkEffect spawns at sharkAnimatime, and
    /// the hit lands once between FireWithAima and endAnima. At endAnima, doAttack decides whether
    /// the chain goes on.
    /// </summary>
    [System.Serializable]
    public class AttackClass
    {
        public GameObject[] sharkEffect;
        public float sharkAnimatime;
        public EnemyHurtType enemyHurt;
        public float attackStopDistance;
        public float moveTime;
        public AnimationCurve animTime;
        public AnimationCurve timeCurve;
        public AnimationCurve speedCurve;
        public float speedStoptime;
        public bool isArcher;
        /// <summary>
        /// When set, the hit at FireWithAima starts severalHit, which hits up to dotCount times,
        /// dottime seconds apart, instead of once.
        /// </summary>
        public bool isDot;
        public float dottime;
        public int dotCount;
        public GameObject archer;
        public Transform[] archerPoints;
        public float PlayerAttackMultiple;
        public bool IsCanNoTarget;
        public float FireWithAima;
        public float cameraSharkscale;
        public float cameraSharkSpeed;
        public float delay;
        public float endAnima;
        /// <summary>
        /// Full width of the hit cone in degrees. A target counts when its angle from the hero's
        /// forward is below half of this, so 120 accepts up to 60° on either side.
        /// </summary>
        public float Angle;
        /// <summary>
        /// Reach of this step. doAttack compares it with each enemy's own distance field, while
        /// severalHit compares it with GetDistanceDisBody, the distance to the enemy's edge.
        /// </summary>
        public float Distance;
        public float findEnemyDistance;
        public float Move;
        public GameObject[] beforeAtk;
        public float attackMove;
        public bool IsGhost;
        public bool IsRotate;
        public float Force;
        public int damage;
        [Tooltip("伤害系数")]
        public float damage_base=1;
        public direction bloodDirection;
        public GameObject blood;
        public Transform[] KnifeLightTFs;
        public GameObject[] SelfEffectObjs;
        public GameObject[] enemyEffet;
    }
    /// <summary>
    /// Settings for the dash-and-juggle combo run by DoComBoAttack and ComboHit. fireAnima is the
    /// dash time, flySpeed the tween time for the lift and the drop, and yForce the lift height.
    /// duration is the gap before each of attckCount hits, wait_to_down the pause before the drop,
    /// and lifeTime the wait before control returns. angele and Distance limit which enemies
    /// GetEnemyInComboAttack accepts.
    /// </summary>
    [System.Serializable]
    public class ComboAttackClass
    {
        /// <summary>
        /// ComboHit enables attackEffect[count] for count 0, 1 and so on, so the array needs at
        /// least attckCount entries.
        /// </summary>
        public GameObject[] attackEffect;
        public GameObject camera;
        public float angele;
        public float Distance;
        public float wait_to_down;
        public int damage;
        public int force;
        public int attckCount;
        public float fireAnima;
        public float duration;
        public float lifeTime;
        public GameObject[] flyEffect;
        public GameObject[] downEffect;
        public float yForce;
        public float flySpeed;
        public GameObject enemyEffect;
        public GameObject moveEffect;
    }
    /// <summary>
    /// Settings read by LeapAttack_. The hero moves forward at MoveSpeed until 0.6 of the
    /// LeapAttack clip, then hits once every enemy whose edge is within Distance. That routine uses
    /// a fixed damage of 2 instead of a value from here.
    /// </summary>
    [System.Serializable]
    public class LeapAttackClass
    {
        public EnemyHurtType enemyHurtType;
        public float PlayerAttackMultiple;
        public int Mp;
        public float FireWithAima;
        public float Distance;
        public float MoveSpeed;
        public float Force;
        public Transform[] KnifeLightTFs;
        public GameObject[] SelfEffectObjs;
        public GameObject[] showEffect;
    }
    /// <summary>
    /// Settings for the charged heavy hit. DoHeavyHit arms at the start of the HeavyHit clip. Once,
    /// between FireWithAima and the clip end, it dashes at MoveSpeed, hits enemies and batteries
    /// whose edge lies within Distance, and fires one bullet from each firePt. waitHeavyEffect
    /// objects are shown while the press is held.
    /// </summary>
    [System.Serializable]
    public class HeavyClass
    {
        public EnemyHurtType enemyHurtType;
        public float PlayerAttackMultiple;
        public int Mp;
        public GameObject bullet;
        public float FireWithAima;
        public float Distance;
        public float MoveSpeed;
        public float Force;
        public int damage;
        public Transform[] firePt;
        [Tooltip("伤害系数")]
        public float damage_base;
        public GameObject[] waitHeavyEffect;
        public Transform[] KnifeLightTFs;
        public GameObject[] SelfEffectObjs;
    }

    /// <summary>
    /// Rage settings shared by all five playType routines, each reading a different subset.
    /// doViolent uses FireWithAima, Distance, Force and SelfEffectObjs; play2_Violent uses camera,
    /// boomEffect and KnifeLightTFs. play3_Violent uses shootCount, shootPoints and shootBullet;
    /// play4_Violent uses KnifeLightTFs and Distance; play5_Violent aims shootPoints at a tapped
    /// point.
    /// </summary>
    [System.Serializable]
    public class ViolentClass
    {
        public EnemyHurtType enemyHurtType;
        public AudioClip sound;
        public GameObject camera;
        public bool IsAttackFly;
        public float PlayerAttackMultiple;
        public int Mp;
        /// <summary>
        /// Number of timed rounds in violentShoot. Shoot point j fires in round j % shootCount.
        /// With six points and shootCount 3, round 0 fires points 0 and 3, round 1 fires 1 and 4,
        /// and round 2 fires 2 and 5, half a second apart; then all six fire once more. With 0, the
        /// rounds are skipped and only the final volley fires.
        /// </summary>
        public int shootCount;
        public Transform[] shootPoints;
        public bool showTrail;
        public float FireWithAima;
        public float Distance;
        public float MoveSpeed;
        public float Angkle;
        public float Force;
        public float damageBase;
        public int damage;
        public GameObject shootBullet;
        public Transform[] KnifeLightTFs;
        public GameObject[] SelfEffectObjs; 
        public GameObject boomEffect;
    }
    [System.Serializable]
    public class WeaponClass
    {
       public Transform[] TFs;
    }

    [System.Serializable]
    public class EffectClass
    {
        public GameObject[] ObjWithNormals;
        public GameObject[] ObjWithViolents;
    }

    /// <summary>
    /// One entry per skill button, indexed by CurSkillI, whose clips are named Skill&lt;i&gt; and,
    /// when havaPre is set, preSkill&lt;i&gt;. A skill is ready when curCDtime &gt;= skillCD and
    /// curMp &gt;= mp. Its FireWithAima, EndAnima and changeTrailAnima marks are normalizedTime
    /// values of the Skill&lt;i&gt; clip.
    /// </summary>
    [System.Serializable]
    public class PlaySkill
    {
        /// <summary>
        /// When set, SetSkill starts preSkill&lt;i&gt; first. DoSkill then shows skillPreObj once
        /// and lets a held pointer aim when haveSkilldir is set, until the animator moves on to
        /// Skill&lt;i&gt;.
        /// </summary>
        public bool havaPre;
        public bool haveSkilldir;
        public GameObject[] skillPreObj;
        public bool autorotate;
        public EnemyHurtType enemyHurtType;
        public AudioClip sound;
        public bool getEnemy;
        public GameObject showCamera;
        /// <summary>
        /// When set, the skill fires skillBullet from each firePoint instead of hitting a cone of
        /// enemies directly.
        /// </summary>
        public bool isAncher;
        public GameObject[] ShowEffectNoDisappear;
        public Transform[] firePoints;
        public GameObject skillBullet;
        public int specialEffect;
        public bool holdWeaponEffect;
        public float Angle;
        /// <summary>
        /// Repeats the hit about every DotTime seconds between FireWithAima and EndAnima. Without
        /// it, the skill hits once in that window.
        /// </summary>
        public bool isDOT;
        public float DotTime;
        public int mp;
        public float skillCD;
        [HideInInspector]
        public float curCDtime;
        public int damage;
        [Tooltip("伤害系数")]
        public float damage_base=1;
        public float Distance;
        public float Force;
        public float MoveSpeed;
        /// <summary>
        /// Turn rate while the skill plays. When above zero, a held pointer re-aims MoveDirect
        /// through a layer-8 ray; in auto mode with autorotate set, the hero instead spins 60° per
        /// second.
        /// </summary>
        public float RoteSpeed;
        public float FireWithAima;
        public float EndAnima;
        public float changeTrailAnima;
        public GameObject[] effect;
        public bool IsAttackFly;
        public GameObject selfEffect;
        public GameObject weaponEffect;
        public direction bloodDR;
    }

    /// <summary>
    /// Seconds spent in the Attack state in auto mode. Past 10, a random skill is tried, and every
    /// frame in the Skill state resets it to 0.
    /// </summary>
    float autoskillTime;
    public AudioClip run;
    public AudioClip dodge;
    public AudioClip hurt;
    /// <summary>
    /// Set in Awake and OnEnable by each instance whose isBattlePlayer is false. cutthit and the
    /// battle copy's Idle branch read it.
    /// </summary>
    public static Player Self;
    [HideInInspector]
    public Animator _Animator;
    [System.NonSerialized]
    public float CurCritChance;//暴击率
    [System.NonSerialized]
    public int CurHpRecover;//加血速度
    public int CurMpRecover;//加蓝速度
    /// <summary>
    /// HP and MP are maxima copied from FigureInterface.CurrAtm by DataInstatiate.
    /// SetReceiveAttack, AddHp and AddMp keep curHp and curMp no higher than these, and the HUD
    /// sliders show cur divided by max.
    /// </summary>
    public int HP;
    public int curHp;
    public int MP;//血量上限，魔力上限
    public int curMp;
    public int HitRate;//命中率
    public int CritRate;//暴击率
    /// <summary>
    /// Dodge chance in percent against hits that allow a miss. SetReceiveAttack misses when
    /// MissRate &gt; Random.Range(0, 100), which yields 0 to 99, so 30 gives exactly 30%.
    /// </summary>
    public int MissRate;//闪避率
    float CurMpRecoverCD;
    /// <summary>
    /// SetAddViolent raises CurViolentNum by one per call and clamps it to this maximum.
    /// </summary>
    public int MaxViolentNum;
    [System.NonSerialized]
    public int CurViolentNum;
    /// <summary>
    /// Rage gauge. SetViolent needs curViolent &gt;= playViolent and then empties curViolent to 0.
    /// The bar shows curViolent / playViolent, so 30 of 60 fills it halfway. In endless mode
    /// curViolent is saved on a win and reloaded by DataInstatiate.
    /// </summary>
    public int playViolent;
    public int curViolent;
    /// <summary>
    /// Seconds of the enlarged playType-0 rage mode. doViolent copies this into CurViolentTime at
    /// the end of its clip.
    /// </summary>
    private float ViolentTime = 8;
    /// <summary>
    /// After SetMoveData, the hero runs at MoveSpeed for RunTime seconds while no target is in
    /// reach. It then slows over WalkTime seconds and falls back to Idle.
    /// </summary>
    private float RunTime = 0.6f;
    private float WalkTime = 0.8f;
    /// <summary>
    /// Seconds during which auto steering stops turning toward autoTarget after the front ray has
    /// hit an obstacle. This gives the sidestep time to clear the wall.
    /// </summary>
    private float notFindTart;
    /// <summary>
    /// Remaining rage time, counted down by SetUpdateCheck. While above zero, it scales run speed,
    /// blocks the combo dash and makes SetViolent refuse.
    /// </summary>
    public float CurViolentTime;

    public Transform[] AIPoints;
    [HideInInspector]
    public Vector3 guideTargetvector;
    [HideInInspector]
    public bool invincible;

    /// <summary>
    /// Seconds until the next combo dash is allowed. CDshow lowers it every frame, and a dash sets
    /// it to an even number. Random.Range(3, 7) * 2 gives 6, 8, 10 or 12, because the integer range
    /// excludes its maximum.
    /// </summary>
    public float comboCD;
    public Transform GhostTF;

    public PlaySkill[] _playSkill;
    public Transform[] ViolentShowTFs;
    public EffectClass LeapAttackEnemyEffect;
    public LeapAttackClass _LeapAttack;
    public ViolentClass _ViolentAttack;
    public HeavyClass _HeavyAttack;
    public AttackClass[] _Attacks;
    public ComboAttackClass _ComboAttack;
    /// <summary>
    /// World heading on the XZ plane, taken from tap point minus hero position. Move steers toward
    /// it; dodge and leap attack face along it.
    /// </summary>
    Vector3 MoveDirect = Vector3.zero;
    /// <summary>
    /// Swipe or tap direction used to pick combo targets and to face the hero during a leap attack.
    /// </summary>
    Vector3 JumpDirect = Vector3.zero;
    AudioSource audio;

    /// <summary>
    /// Current melee target. Move refreshes it every frame from GetEnemyInAttackRange, and a
    /// non-null result switches the hero to Attack. doAttack turns toward it.
    /// </summary>
    public Enemy TargetTF;//攻击
    /// <summary>
    /// Enemy chosen by auto mode in Move. It is kept until it is inactive, and cleared when no
    /// enemies remain or a melee target is found.
    /// </summary>
    public Enemy autoTarget;//游戏自动战斗
    /// <summary>
    /// Opponent steered toward by a battle copy. Its Idle branch fills this with Player.Self when
    /// empty.
    /// </summary>
    public Player battleTarget;//切磋

    /// <summary>
    /// Origin of the forward obstacle rays: 3 units long in auto steering and 2 units long while
    /// dodging.
    /// </summary>
    public Transform forntP;

    [HideInInspector]
    public bool IsMove;
    [HideInInspector]
    public bool IsViolent;
    bool IsWaitLeapAttack;
    /// <summary>
    /// Index into _Attacks and attackname for the running chain step, with -1 meaning no chain.
    /// SetAttackData starts it at 0 or 1, doAttack advances it, and SetMoveData, SetSkill and the
    /// chain end set it back to -1.
    /// </summary>
    int CurAttackI;//攻击次数
    [HideInInspector]
    public int CurSkillI;
    int CurDodge;
    public StateEnum _StateEnum;
    Rigidbody ThisRigidbody;
    /// <summary>
    /// doAttack and severalHit index this with CurAttackI, so no more than five chain steps can
    /// play.
    /// </summary>
    private string[] attackname = new string[] { "Attack0", "Attack1", "Attack2", "Attack3", "Attack4" };
    /// <summary>
    /// DoSkill compares the clip with skillName[CurSkillI], so only skill indexes 0 to 3 reach
    /// their active phase.
    /// </summary>
    private string[] skillName = new string[] { "Skill0", "Skill1", "Skill2", "Skill3" };
    public float BodyRadius;
    public GameObject weaponEffect;
    /// <summary>
    /// Freezes the hero. Update, SetReceiveAttack and SetSkill return early while it is set.
    /// DoComBoAttack sets it, and ComboHit clears it at the end of the combo.
    /// </summary>
    public bool pause;

    public Transform bodyCenter;
    public List< Summoner> Summoners;

    /// <summary>
    /// Index shared by weapons, leftWpEffects and rightWpEffects. The effect arrays are either
    /// empty or indexed with the same value, so they must be at least as long as weapons when used.
    /// </summary>
    [HideInInspector]
    public int curweapon;
    public GameObject[] weapons;
    public GameObject[] leftWpEffects;
    public GameObject[] rightWpEffects;




    /// <summary>
    /// Per-run loot counters. OnEnable zeroes these and AddCoin adds to playcoins.
    /// </summary>
    [HideInInspector]
    public int playcoins;
    [HideInInspector]
    public int sbooks;
    [HideInInspector]
    public int bbooks;
    [HideInInspector]
    public int bluejz;
    [HideInInspector]
    public int zisejz;
    [HideInInspector]
    public int jinsejz;
    [HideInInspector]
    public int diamond;
    [HideInInspector]
    public int stone;
    [HideInInspector]
    public int petfoods;




    /// <summary>
    /// Caches the rigidbody, audio source and the first Animator found among the children. This
    /// must run before OnEnable, Start or Update touch those fields.
    /// </summary>
    void Awake()
    {
        if (!isBattlePlayer)
        {
            Self = this;
        }
        ThisTF = this.transform;
        ThisRigidbody = this.GetComponent<Rigidbody>();
        _Animator = this.GetComponentInChildren<Animator>();
        _Animator.speed = 1;
        BodyRadius = 1;
        Summoners = new List<Summoner>();
        audio = this.GetComponent<AudioSource>();
    }
    public GameObject skilldir;
    /// <summary>
    /// False for the hero the user controls: that instance becomes Self, reads pointer input and
    /// drives the HUD. True for a computer-driven copy, which skips HUD work and walks at
    /// battleTarget through battleInput.
    /// </summary>
    public bool isBattlePlayer;


    /// <summary>
    /// Scale captured on enable, so SetUpdateCheck can restore it after doViolent enlarges the hero
    /// to 2.7.
    /// </summary>
    Vector3 scale;
    [HideInInspector]
    public float starttime;
    /// <summary>
    /// Main camera's local position, captured every Idle frame. ComboHit lifts the camera from this
    /// point and tweens it back to it.
    /// </summary>
    Vector3 localCameraPt;
    [HideInInspector]
    public int reviveCount;
    /// <summary>
    /// Layer-0 animator state read once at the top of each Update, before input and state handling.
    /// Every Do* routine and the severalHit coroutine read this cached copy, which changes only
    /// when Update runs.
    /// </summary>
    public AnimatorStateInfo CurAnimatorStateInfo;
    float CurRunTime;
    float CurWalkTime;
    /// <summary>
    /// Armed while the HeavyHit clip is before FireWithAima and cleared after firing, so the heavy
    /// hit lands once per play although DoHeavyHit runs every frame.
    /// </summary>
    bool doHeavy;
    /// <summary>
    /// Runs after the first OnEnable and marks every skill as ready. It also fetches the charge
    /// effect for this playType and the click slider, which the Hurt and WaitHeavyHit branches and
    /// getTouch_1 use.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < _playSkill.Length; i++)
        {
            _playSkill[i].curCDtime = _playSkill[i].skillCD;
        }
        waitEffect = UIManager.Self.waitEffects[playType];
        clickBar = UIManager.Self.ClickSlide;

    }
    float curAngle;
    float angele;

    /// <summary>
    /// Resets per-run state each time the object is enabled. It zeroes loot and the combo count,
    /// takes invincibility from PlayerManager, reloads stats through DataInstatiate, records the
    /// base scale and shows only the equipped weapon.
    /// </summary>
    void OnEnable()
    {
        reviveCount = 0;
        if (!isBattlePlayer)
        {
            Self = this;
        }
        pause = false;
        starttime = Time.time;
        Data.Self.CurComboNum = 0;
        playcoins = 0;
        bbooks = 0;
        sbooks = 0;
        diamond = 0;
        petfoods = 0;
        stone = 0;
        invincible = PlayerManager.playmanager.invincible;
        ThisTF = transform;
        isSkill = false;
        UIManager.Self.violentBar.fillAmount = 0;
        // Must run before the rage bar is set below, because in endless mode it reloads curViolent
        // from saved preferences.
        DataInstatiate();
        comboCD = 0;
        if (!isBattlePlayer)
        {
            Self = this;
        }
        scale = ThisTF.transform.localScale; 
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i].SetActive(false);
        }
        // FigureInterface.WeaponId must be a valid index into weapons, and into the effect arrays
        // when they are not empty.
        curweapon = FigureInterface.WeaponId;
        weapons[curweapon].SetActive(true);

        if (leftWpEffects.Length > 0)
        {
            leftWpEffects[curweapon].SetActive(true);
        }
        if (rightWpEffects.Length > 0)
        {
            rightWpEffects[curweapon].SetActive(true);
        }
        UIManager.Self.violentBar.fillAmount = (float)curViolent / playViolent;
    }

    /// <summary>
    /// Coroutine that clears invincible after two seconds of scaled time.
    /// </summary>
    IEnumerator reviveInvi()
    {
        yield return new WaitForSeconds(2);
        invincible = false;
    }

    public GameObject dodgeEffect;
    /// <summary>
    /// Brings the hero back after death. It drops both targets, runs setIdle, which moves the hero
    /// to the camera-follow point and restarts the game flag, reloads stats and counts the revive.
    /// </summary>
    public void revive()
    {
        TargetTF = null;
        autoTarget = null;
        setIdle();
        DataInstatiate();
        // Full HP and MP are set after DataInstatiate, so a revive in endless mode overrides the
        // saved HP and MP it has just loaded. The loaded rage gauge is kept.
        curHp = HP;
        curMp = MP;
        comboCD = 0;
        reviveCount += 1;
    }

    Vector3 AttackDirect;
    float animaTime;
    float firstdodgetime;
    /// <summary>
    /// Common entry into Move. From Idle or Move it restarts the Move clip and refills the run and
    /// slowdown timers. From Attack it hides every attack's knife lights and ends the chain. In any
    /// other state only the sound, time scale and camera changes apply, so callers leaving such
    /// states set _StateEnum to Move or Idle first.
    /// </summary>
    void SetMoveData()
    {
        if (FightUI.fighUI)
        {
            FightUI.fighUI.canpause = false;
        }
        audio.clip = run;
        audio.loop = true;
        audio.Play();
        // Cancels slow motion, for example the 0.4 time scale set by play2_Violent.
        Time.timeScale = 1f;
        CameraFollow.follow.willfollow = true;
        // Stops tweens still running on the camera rig, such as a shake or zoom, so they don't
        // fight the follow just turned back on.
        CameraFollow.follow.transform.DOKill();
        if (_StateEnum == StateEnum.Idle || _StateEnum == StateEnum.Move)
        {
            IsMove = true;
            _Animator.SetBool("IsDodge", false);
            _Animator.SetInteger("AttackI", -1);
            _Animator.SetFloat("Forward", 0);
            _Animator.Play("Move", -1, 0);
            CurRunTime = RunTime;
            CurWalkTime = WalkTime;
            _StateEnum = StateEnum.Move;
        }
        else
        {
            if (_StateEnum == StateEnum.Attack)
            {

                // Every attack's knife lights are hidden, not just the current step's, because the
                // chain may have left any of them on.
                for (int i = 0; i < _Attacks.Length; i++)
                {
                    for (int j = 0; j < _Attacks[i].KnifeLightTFs.Length; j++)
                    {
                        _Attacks[i].KnifeLightTFs[j].gameObject.SetActive(false);
                    }
                }
                CurAttackI = -1;
                _Animator.SetInteger("AttackI", -1);
                _StateEnum = StateEnum.Move;
                CurRunTime = RunTime;
                CurWalkTime = WalkTime;

            }
        }
    }


    public GameObject hideobj;
    public MeshRenderer mesh;

    float tipstime;
    bool IsLimitMove;
    Vector3 LimitMoveV3;
    float CurTouchTime;
    float currentSpeed;
    bool IsMouseMove;
    Vector3 DownV3;
    Vector2 touchStart;
    float touchTime;
    Vector3 clickPoint;
    float clickTime;
    bool showClick;
    Slider clickBar;

    /// <summary>
    /// Begins a long-press charge and stops the run sound. The state check means the effects are
    /// switched on once per charge; the WaitHeavyHit case of Update then fills the click bar until
    /// SetHeavyHit.
    /// </summary>
    void SetWait()
    {
        audio.clip = null;
        audio.Stop();
        if (_StateEnum != StateEnum.WaitHeavyHit)
        {
            _StateEnum = StateEnum.WaitHeavyHit;
            _Animator.SetBool("WaitHeavyHit", true);
            for (int j = 0; j < _HeavyAttack.waitHeavyEffect.Length; j++)
            {
                _HeavyAttack.waitHeavyEffect[j].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Hard reset to Idle. It clears the animator parameters, restarts the Move clip, sets
    /// Data.GameRun and moves the hero to the camera-follow point. revive and playerWin call it.
    /// </summary>
    public void setIdle()
    {
        _Animator.SetInteger("AttackI", -1);
        _Animator.SetBool("IsDodge", false);
        _Animator.SetFloat("Forward", 0);
        _Animator.Play("Move", -1, 0);
        _StateEnum = StateEnum.Idle;
        Data.GameRun = true;
        transform.position = CameraFollow.follow.transform.position;
    }
    /// <summary>
    /// Enters HeavyHit after the charge bar fills. DoHeavyHit then runs every frame.
    /// </summary>
    void SetHeavyHit()
    {
        audio.clip = null;
        audio.Stop();
        _StateEnum = StateEnum.HeavyHit;
        _Animator.SetBool("HeavyHit", true);
    }
    /// <summary>
    /// Splits the HeavyHit clip into three windows of normalizedTime. Before FireWithAima it arms
    /// doHeavy. From there until 1 it fires once: dash, effects, area hit and bullets. Past 1 it
    /// clears both heavy animator flags and returns to Move facing forward.
    /// </summary>
    void DoHeavyHit()
    {
        if (CurAnimatorStateInfo.IsName("HeavyHit") && CurAnimatorStateInfo.normalizedTime < _HeavyAttack.FireWithAima)
        {
            doHeavy = true;

        }
        else if (CurAnimatorStateInfo.IsName("HeavyHit") && CurAnimatorStateInfo.normalizedTime > _HeavyAttack.FireWithAima && CurAnimatorStateInfo.normalizedTime < 1)
        {
            if (doHeavy)
            {
                ThisRigidbody.AddForce(ThisTF.forward * _HeavyAttack.MoveSpeed, ForceMode.VelocityChange);
                for (int j = 0; j < _HeavyAttack.SelfEffectObjs.Length; j++)
                {
                    UIManager.Self.pool.Spawn(_HeavyAttack.SelfEffectObjs[j], ThisTF.position, ThisTF.rotation);
                }
                for (int j = 0; j < _HeavyAttack.KnifeLightTFs.Length; j++)
                {
                    _HeavyAttack.KnifeLightTFs[j].gameObject.SetActive(true);
                }
                for (int i = 0; i < Data.Self._Enemys.Count; i++)
                {
                    Enemy TempEnemy;
                    TempEnemy = Data.Self._Enemys[i];
                    if (GetDistanceDisBody(TempEnemy.ThisTF, TempEnemy.BodyRadius) <= _HeavyAttack.Distance)
                    {
                        // Push direction is the unit vector from hero to enemy times Force, so
                        // every enemy in reach is pushed equally hard, straight away from the
                        // hero.
                        TempEnemy.SetReceiveAttack(_HeavyAttack.damage, (TempEnemy.gameObject.transform.position - transform.position).normalized * _HeavyAttack.Force,
                            _HeavyAttack.enemyHurtType);
                    }
                }

                for (int i = 0; i < Data.Self._Batterys.Count; i++)
                {
                    Enemy TempEnemy;
                    TempEnemy = Data.Self._Batterys[i];
                    if (GetDistanceDisBody(TempEnemy.ThisTF, TempEnemy.BodyRadius) <= _HeavyAttack.Distance)
                    {
                        TempEnemy.SetReceiveAttack(_HeavyAttack.damage, (TempEnemy.gameObject.transform.position - transform.position).normalized * _HeavyAttack.Force,
                            _HeavyAttack.enemyHurtType);
                    }
                }
                for (int j = 0; j < _HeavyAttack.firePt.Length; j++)
                {
                    SkillBullet Bullet;
                    Bullet = UIManager.Self.pool.BulSpawn(_HeavyAttack.bullet, _HeavyAttack.firePt[j].position, _HeavyAttack.firePt[j].rotation)
                        .GetComponent<SkillBullet>();
                    Bullet.initialize(_HeavyAttack.damage, (int)_HeavyAttack.Force, _HeavyAttack.enemyHurtType, direction.back);
                }
                doHeavy = false;
            }
        }
        else if (CurAnimatorStateInfo.IsName("HeavyHit") && CurAnimatorStateInfo.normalizedTime > 1)
        {
            // Both heavy flags are cleared here because the charge and hit clips stay selected in
            // the animator while they are true.
            _Animator.SetBool("WaitHeavyHit", false);
            _Animator.SetBool("HeavyHit", false);
            _StateEnum = StateEnum.Move;
            MoveDirect = ThisTF.forward;
            SetMoveData();
        }
    }
    /// <summary>
    /// Starts a dodge when playclick is clickEnum.all. The first dodge ever marks the dodge
    /// tutorial as done and saves that in PlayerPrefs.
    /// </summary>
    void SetDodge()
    {
        if (playclick != clickEnum.all)
        {
            return;
        }
        if (Data.DodgePre == 0)
        {
            Data.DodgePre = 1;
            FightUI.fighUI.dodgeTip.SetActive(false);
            PlayerPrefs.SetInt("dodge", 1);
        }
        audio.clip = null;
        audio.Stop();
        // From Idle or Move the dodge faces MoveDirect. The Update Dodge case then carries the
        // hero forward until the clip ends.
        if (_StateEnum == StateEnum.Move || _StateEnum == StateEnum.Idle)
        {
            ThisTF.rotation = Quaternion.LookRotation(MoveDirect);
            _Animator.SetInteger("AttackI", -1);
            _Animator.SetBool("IsDodge", true);
            _StateEnum = StateEnum.Dodge;
                UIManager.Self.pool.Spawn(dodgeEffect, ThisTF.position, ThisTF.rotation);
        }
        else
        {
            if (_StateEnum == StateEnum.Attack)
            {
                // From Attack a dodge is allowed only before the third step, CurAttackI below 2,
                // so late chain steps cannot be cancelled.
                if (CurAttackI < 2)
                {
                    ThisTF.rotation = Quaternion.LookRotation(MoveDirect);
                    _Animator.SetInteger("AttackI", -1);
                    _Animator.SetBool("IsDodge", true);
                    _StateEnum = StateEnum.Dodge;
                    UIManager.Self.pool.Spawn(dodgeEffect, ThisTF.position, ThisTF.rotation);
                }
            }
            else
            {
                if (_StateEnum == StateEnum.Hurt)
                {
                    // From Hurt the dodge succeeds on a roll above 50 out of 0 to 99, which is 49
                    // of 100 outcomes, or 49%.
                    if (Random.Range(0, 100) > 50)
                    {
                        _Animator.Play("Dodge", -1, 0);
                        _Animator.SetBool("IsDodge", true);
                        _StateEnum = StateEnum.Dodge;
                        UIManager.Self.pool.Spawn(dodgeEffect, ThisTF.position, ThisTF.rotation);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same entry rules as a dodge, Idle, Move or an early chain step, but it starts the LeapAttack
    /// clip that LeapAttack_ drives.
    /// </summary>
    void SetLeapAttack()
    {
        audio.clip = null;
        audio.Stop();
        if (_StateEnum == StateEnum.Idle || _StateEnum == StateEnum.Move)
        {
            ThisTF.rotation = Quaternion.LookRotation(MoveDirect);
            _Animator.SetInteger("AttackI", -1);
            _Animator.Play("LeapAttack", -1, 0);
            _StateEnum = StateEnum.LeapAttack;


        }
        else
        {
            if (_StateEnum == StateEnum.Attack && CurAttackI < 2)
            {
                ThisTF.rotation = Quaternion.LookRotation(MoveDirect);
                _Animator.SetInteger("AttackI", -1);
                _Animator.Play("LeapAttack", -1, 0);
                _StateEnum = StateEnum.LeapAttack;

            }
        }
    }
    /// <summary>
    /// Starts a chain and arms isAttack so the first step can hit. If the previous chain ended
    /// after step 0 less than 0.8 s ago, this one starts at step 1: a chain ending at t = 10.0 with
    /// a new target at t = 10.5 begins with Attack1.
    /// </summary>
    void SetAttackData()
    {
        audio.clip = null;
        audio.Stop();
        isAttack = true;
        if (Time.time - preAttacktime < 0.8f)
        {
            _Animator.SetInteger("AttackI", 1);
            _Animator.Play("Attack1", -1, 0);
            CurAttackI = 1;
        }
        else
        {
            _Animator.SetInteger("AttackI", 0);
            _Animator.Play("Attack0", -1, 0);
            CurAttackI = 0;
        }

    }

    /// <summary>
    /// Casts a ray from the camera through the hero's screen point against layer mask 1. When the
    /// first hit carries SceneTransparent, it is told to go transparent and remembered in hideobj
    /// and mesh; otherwise both are cleared.
    /// </summary>
    void changehideObj()
    {
        if (Camera.main && Camera.main.gameObject.activeSelf)
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(ThisTF.position));
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1))
            {
                SceneTransparent temp = hit.collider.gameObject.GetComponent<SceneTransparent>();
                if (!temp)
                {
                    hideobj = null;
                    mesh = null;

                }
                else
                {
                    temp.istransparent = true;
                    hideobj = temp.gameObject;
                    mesh = temp.mesh;

                }
            }
            else
            {
                hideobj = null;
                mesh = null;
            }
        }
    }
    /// <summary>
    /// Per-frame driver. It returns early while the game is stopped, the settings panel is open or
    /// the hero is paused. Otherwise it runs timers, the arrow, bounds and rage timer, then input,
    /// then the state switch, so a state set by this frame's tap is handled in the same frame.
    /// </summary>
    void Update()
    {
        if (!Data.GameRun)
        {
            audio.clip = null;
            return;
        }
        if (SettingInterface.self && SettingInterface.self.gameObject.activeSelf)
        {
            return;
        }
        if (pause)
        {
            return;
        }
        // Cached for every routine below; animaTime is the same normalizedTime, which passes 1
        // after one full play of the clip.
        CurAnimatorStateInfo = _Animator.GetCurrentAnimatorStateInfo(0);
        animaTime = CurAnimatorStateInfo.normalizedTime;
        if (!isBattlePlayer)
        {
            CDshow();

        }

        // combotime is the 3-second window that SetComboAdd refills. The bar shows the fraction
        // left, 1.5 s giving 0.5. Once it runs out, the shared combo count drops to 0.
        if (combotime > 0)
        {
            combotime -= Time.deltaTime;
            if (!isBattlePlayer)
            {
                UIManager.Self.comboUIslider.fillAmount = combotime / 3f;
            }
        }
        else
        {
            Data.Self.CurComboNum = 0;
            if (!isBattlePlayer)
            {
                UIManager.Self.ComboUI.SetActive(false);
            }
        }
        if (!isBattlePlayer)
        {
            // Outside the tutorial, the arrow points at the first enemy when none is on screen, or
            // at the exit door in endless mode when the door is active. Otherwise it is hidden.
            if (NpcWave.npcWave.leveType != LevelType.Newerguide)
            {
                int onScreenCount = 0;
                // The loop stops at the first on-screen enemy, so onScreenCount is only ever 0 or 1.
                for (int i = 0; i < Data.Self._Enemys.Count; i++)
                {
                    if (Data.Self._Enemys[i].inScreen)
                    {
                        onScreenCount += 1;
                        break;
                    }
                }
                if (onScreenCount == 0 && Data.Self._Enemys.Count > 0)
                {
                    showDir();
                }
                else if (PlayerManager.playmanager.isEndLess)
                {
                    if (NpcWave.npcWave.door.activeSelf)
                    {
                        dir.SetActive(true);
                        Vector3 v = NpcWave.npcWave.door.transform.position - ThisTF.position;
                        v.y = 0;
                        dir.transform.rotation = Quaternion.LookRotation(v);
                    }
                    else
                    {
                        dir.SetActive(false);
                    }
                }
                else
                {
                    dir.SetActive(false);
                }

            }
            else
            {
                // In the tutorial, the arrow points at the guide point while a guided action is
                // pending.
                if (playclick == clickEnum.guidePoint || playclick == clickEnum.emyPoint || playclick == clickEnum.skillPoint)
                {
                    dir.transform.rotation = Quaternion.LookRotation(guideTargetvector - ThisTF.position);
                }
                else
                {
                    dir.SetActive(false);
                }
            }          
            // Run every frame, so objects between camera and hero keep getting marked transparent.
            changehideObj();

        }
        // Bounds are clamped before input and movement. A move made this frame is therefore
        // clamped on the next frame.
        ArrangeCheck();
        SetUpdateCheck();
        if(!isBattlePlayer)
        {
            getTouch_1();
        }
        else
        {
            battleInput();
        }
        // Each tutorial tip closes itself after 7 s on screen and is marked done. Both tips share
        // tipstime, which Move resets when it opens one.
        if (!isBattlePlayer)
        {
            if (FightUI.fighUI)
            {
                if (FightUI.fighUI.dodgeTip.activeSelf)
                {
                    tipstime += Time.deltaTime;
                    if (tipstime > 7)
                    {
                        Data.DodgePre = 1;
                        FightUI.fighUI.dodgeTip.SetActive(false);
                        PlayerPrefs.SetInt("dodge", 1);
                    }
                }
            }
            if (FightUI.fighUI)
            {
                if (FightUI.fighUI.heavyhit.activeSelf)
                {
                    tipstime += Time.deltaTime;
                    if (tipstime > 7)
                    {
                        Data.HeaveHitPre = 1;
                        FightUI.fighUI.heavyhit.SetActive(false);
                        PlayerPrefs.SetInt("heavyhit", 1);
                    }
                }
            }
        }

        switch (_StateEnum)
        {
            // Idle makes the body kinematic once the current clip has played more than three times
            // (animaTime above 3). In auto mode it walks toward the current or a random enemy.
            case StateEnum.Idle:
                localCameraPt = CameraFollow.follow.mainCamera.transform.localPosition;
                if (!ThisRigidbody.isKinematic)
                {
                    if (animaTime > 3f)
                    {
                        ThisRigidbody.isKinematic = true;
                    }
                }

                if (!isBattlePlayer)
                {
                    audio.clip = null;
                    audio.Stop();
                }
                _Animator.SetFloat("Forward", 0);

                if (!isBattlePlayer)
                {
                    if (automatic)
                    {
                        if (Data.Self._Enemys.Count > 0)
                        {
                            // A random enemy is picked when there is no live target. Its flattened
                            // offset becomes the heading for SetMoveData.
                            if (!TargetTF || !TargetTF.gameObject.activeSelf)
                            {
                                int i = Random.Range(0, Data.Self._Enemys.Count);
                                MoveDirect = Data.Self._Enemys[i].ThisTF.position - ThisTF.position;
                                TargetTF = Data.Self._Enemys[i];
                                MoveDirect.y = 0;
                                SetMoveData();
                            }
                            else
                            {
                                SetMoveData();
                            }
                        }
                    }
                }
                else
                {
                    // A battle copy with no opponent takes the user-controlled hero as its target.
                    if (Self && !battleTarget)
                    {
                        battleTarget = Self;
                    }
                }
                break;
            // Move turns physics back on and searches for a melee target every frame. With none it
            // runs, then slows to Idle. With one it switches to Attack.
            case StateEnum.Move:
                if (ThisRigidbody.isKinematic)
                {
                    ThisRigidbody.isKinematic = false;
                }
                if (!isBattlePlayer)
                {

                    CameraFollow.follow.willfollow = true;
                }
                TargetTF = GetEnemyInAttackRange(0);
                if (!TargetTF)
                {
                    if (CurRunTime > 0)
                    {
                        audio.clip = run;
                        if (!audio.isPlaying)
                        {
                            audio.Play();
                        }
                        // In manual mode the run timer counts down. In auto mode it counts down
                        // only when no enemies remain, so the hero keeps running while any enemy
                        // is alive.
                        if (!automatic)
                        {
                            CurRunTime -= Tool.DeltaTime;
                        }
                        else
                        {
                            if (Data.Self._Enemys.Count > 0)
                            {
                                if (!autoTarget || !autoTarget.gameObject.activeSelf)
                                {
                                    int i = Random.Range(0, Data.Self._Enemys.Count);
                                    MoveDirect = Data.Self._Enemys[i].ThisTF.position - ThisTF.position;
                                    autoTarget = Data.Self._Enemys[i];
                                    TargetTF = Data.Self._Enemys[i];
                                    MoveDirect.y = 0;
                                    SetMoveData();
                                }

                            }
                            else
                            {
                                autoTarget = null;
                                CurRunTime -= Tool.DeltaTime;
                            }

                            // Re-aims at autoTarget every frame, so the heading follows a moving
                            // enemy.
                            if (Data.Self._Enemys.Count > 0)
                            {
                                MoveDirect = autoTarget.ThisTF.position - ThisTF.position;
                                MoveDirect.y = 0;

                            }
                        }


                        // Manual steering slerps toward MoveDirect at a factor of 18 per second.
                        if (MoveDirect != Vector3.zero)
                        {
                            if (!automatic)
                            {
                                ThisTF.rotation = Quaternion.Slerp(ThisTF.rotation, Quaternion.LookRotation(MoveDirect), 18f * Tool.DeltaTime);
                            }
                            else
                            {
                                // Auto steering: with the 3-unit front ray clear, the hero turns
                                // toward a target more than 2 units away unless notFindTart is
                                // still counting. When the ray is blocked, notFindTart is set to 1
                                // s and the hero sidesteps. A wall on the right means walk forward
                                // while turning left at 300° per second; a wall on the left means
                                // turning right; no side wall means turning right in place.
                                if (!Physics.Raycast(forntP.position, base.transform.forward, 3, 1))
                                {
                                    if (autoTarget && autoTarget.distance > 2f)
                                    {
                                        if (notFindTart <= 0)
                                        {
                                            ThisTF.rotation = Quaternion.Slerp(ThisTF.rotation, Quaternion.LookRotation(MoveDirect), 18f * Tool.DeltaTime);
                                        }
                                        else
                                        {
                                            notFindTart -= Time.deltaTime;
                                        }
                                    }
                                }
                                else
                                {
                                    notFindTart = 1;
                                    if (Physics.Raycast(base.transform.position, base.transform.right, 3, 1))
                                    {
                                        ThisTF.Translate(Vector3.forward * MoveSpeed * Tool.DeltaTime);
                                        ThisTF.Rotate(Vector3.up * -300 * Time.deltaTime);
                                    }
                                    else if (Physics.Raycast(base.transform.position, -base.transform.right, 3, 1))
                                    {
                                        ThisTF.Translate(Vector3.forward * MoveSpeed * Tool.DeltaTime);
                                        ThisTF.Rotate(Vector3.up * 300 * Time.deltaTime);
                                    }
                                    else
                                    {
                                        ThisTF.Rotate(Vector3.up * 300 * Time.deltaTime);
                                    }
                                }
                            }

                        }


                        // In SaveGuarder levels the hero cannot go further out once more than 40
                        // units in z from the Guarder. With the hero at z 45, the Guarder at 0 and
                        // MoveDirect.z above 0 the step is skipped, while MoveDirect.z below 0
                        // still moves.
                        if (CurViolentTime > 0)
                        {
                            if (NpcWave.npcWave.leveType == LevelType.SaveGuarder)
                            {
                                if (!(((ThisTF.position.z - Guarder.guarder.transform.position.z) > 40) && MoveDirect.z > 0)
                                    && !((ThisTF.position.z - Guarder.guarder.transform.position.z) < -40 && MoveDirect.z < 0))
                                {
                                    ThisTF.Translate(Vector3.forward * MoveSpeed * ViolentSpeed * Tool.DeltaTime);
                                }
                            }
                            else
                            {
                                ThisTF.Translate(Vector3.forward * MoveSpeed * ViolentSpeed * Tool.DeltaTime);
                            }

                        }
                        else
                        {
                            if (NpcWave.npcWave.leveType == LevelType.SaveGuarder)
                            {
                                if (!(((ThisTF.position.z - Guarder.guarder.transform.position.z) > 40) && MoveDirect.z > 0) && !((ThisTF.position.z - Guarder.guarder.transform.position.z) < -40 && MoveDirect.z < 0))
                                {
                                    ThisTF.Translate(Vector3.forward * MoveSpeed * Tool.DeltaTime);
                                }
                            }

                            else
                            {
                                ThisTF.Translate(Vector3.forward * MoveSpeed * Tool.DeltaTime);
                            }
                        }
                        _Animator.SetFloat("Forward", 1);
                    }
                    else
                    {
                        // Slowdown: speed is lerped from 6 to 0 by the time left. With 0.4 s of a
                        // 0.8 s WalkTime left, the hero moves at 3 units per second and Forward is
                        // set to 0.5.
                        if (CurWalkTime > 0)
                        {
                            audio.clip = null;
                            audio.Stop();
                            CurWalkTime -= Tool.DeltaTime;
                            if (MoveDirect != Vector3.zero)
                            {
                                ThisTF.rotation = Quaternion.Slerp(ThisTF.rotation, Quaternion.LookRotation(MoveDirect), 15f * Tool.DeltaTime);
                            }
                            if (NpcWave.npcWave.leveType == LevelType.SaveGuarder)
                            {
                                if (!(((ThisTF.position.z - Guarder.guarder.transform.position.z) > 40) && MoveDirect.z > 0) && !((ThisTF.position.z - Guarder.guarder.transform.position.z) < -40 && MoveDirect.z < 0))
                                {
                                    ThisTF.Translate(Vector3.forward * Mathf.Lerp(0, 6, CurWalkTime / WalkTime) * Tool.DeltaTime);
                                }
                            }
                            else
                            {
                                ThisTF.Translate(Vector3.forward * Mathf.Lerp(0, 6, CurWalkTime / WalkTime) * Tool.DeltaTime);
                            }
                            _Animator.SetFloat("Forward", CurWalkTime / WalkTime);
                        }
                        else
                        {
                            // Both timers have run out, so the hero stands still.
                            _StateEnum = StateEnum.Idle;
                        }
                    }
                }
                else
                {
                    // A target is in reach. First-time tips are offered in order: dodge, then
                    // heavy hit (once 10 s have passed since the first dodge), then rage when the
                    // gauge is full. Then the chain starts.
                    autoTarget = null;
                    if (Data.DodgePre == 0 && NpcWave.npcWave.leveType != LevelType.Newerguide)
                    {
                        if (!FightUI.fighUI.dodgeTip.activeSelf)
                        {
                            FightUI.fighUI.showDodgeTip();
                            tipstime = 0;
                        }
                    }
                    else if (Data.HeaveHitPre == 0 && Time.time - firstdodgetime > 10f && NpcWave.npcWave.leveType != LevelType.Newerguide)
                    {
                        if (!FightUI.fighUI.heavyhit.activeSelf)
                        {
                            FightUI.fighUI.heavyhittip();
                            tipstime = 0;
                        }
                    }
                    else if (curViolent >= playViolent && Data.ViolentPre == 0 && NpcWave.npcWave.leveType != LevelType.Newerguide)
                    {
                        FightUI.fighUI.showViolentTip();
                    }
                    _StateEnum = StateEnum.Attack;
                    _Animator.SetInteger("AttackI", -1);
                    SetAttackData();
                }
                break;
            case StateEnum.Attack:
                if (automatic)
                {
                    // In auto mode a full gauge calls UIManager.Self.VoilentAttack every Attack
                    // frame until the state changes.
                    if (curViolent >= playViolent)
                    {
                        UIManager.Self.VoilentAttack();
                    }
                    else
                    {
                        // In auto mode a random skill is tried every 10 s of attacking. If it
                        // lacks MP or is cooling down, the hero makes a plain attack instead. The
                        // timer resets once a skill is cast.
                        if (autoskillTime > 10f)
                        {
                            int i = Random.Range(0, _playSkill.Length);
                            if (_playSkill[i].mp <= curMp && _playSkill[i].curCDtime >= _playSkill[i].skillCD)
                            {
                                SetSkill(i);
                            }
                            else
                            {
                                audio.Stop();
                                doAttack();
                            }
                        }
                        else
                        {
                            autoskillTime += Time.deltaTime;
                            audio.Stop();
                            doAttack();
                        }
                    }
                }
                else
                {
                    audio.Stop();
                    doAttack();
                }
                break;
            // While the Dodge clip is below 1, the hero slides forward at 35 units per second if
            // the 2-unit front ray is clear, within the SaveGuarder limit. When the clip ends,
            // Move resumes facing forward.
            case StateEnum.Dodge:
                if (CurAnimatorStateInfo.normalizedTime < 1 && CurAnimatorStateInfo.IsName("Dodge"))
                {
                    if (NpcWave.npcWave.leveType == LevelType.SaveGuarder)
                    {
                        if (!(((ThisTF.position.z - Guarder.guarder.transform.position.z) > 40) && MoveDirect.z > 0) && !((ThisTF.position.z - Guarder.guarder.transform.position.z) < -40 && MoveDirect.z < 0))
                        {
                            if (!Physics.Raycast(forntP.position, base.transform.forward, 2, 1))
                            {
                                ThisTF.Translate(Vector3.forward * 35 * Tool.DeltaTime);
                            }
                        }
                    }
                    else
                    {
                        if (!Physics.Raycast(forntP.position, base.transform.forward, 2, 1))
                        {
                            ThisTF.Translate(Vector3.forward * 35 * Tool.DeltaTime);
                        }
                    }


                }
                else
                {
                    if (CurAnimatorStateInfo.IsName("Dodge"))
                    {
                        _Animator.SetBool("IsDodge", false);
                        _StateEnum = StateEnum.Move;
                        MoveDirect = ThisTF.forward;
                        SetMoveData();
                    }

                }
                break;
            case StateEnum.LeapAttack:
                LeapAttack_();
                break;
            case StateEnum.Skill:
                DoSkill();
                if (automatic)
                {
                    autoskillTime = 0;
                }
                break;
            // A hit cancels any charge in progress. The bar, its effect and the wait effects are
            // hidden, and the hero returns to Move after one full play of the Hurt clip.
            case StateEnum.Hurt:
                if (clickBar.gameObject.activeSelf)
                {
                    clickBar.value = 0;
                    // Positive infinity makes Time.time - clickTime negative infinity, so the
                    // held-press check (> 0.25) stays false and the charge does not restart during
                    // this press.
                    clickTime = float.PositiveInfinity;
                    clickBar.gameObject.SetActive(false);
                    waitEffect.SetActive(false);
                    for (int j = 0; j < _HeavyAttack.waitHeavyEffect.Length; j++)
                    {
                        _HeavyAttack.waitHeavyEffect[j].SetActive(false);
                    }
                }
                if (CurAnimatorStateInfo.IsName("Hurt"))
                {
                    if (animaTime > 1)
                    {
                        _StateEnum = StateEnum.Move;
                        SetMoveData();
                    }
                }
                break;


            case StateEnum.WaitHeavyHit:

                // showClick is set by getTouch_1 after a still hold. The wait effect follows the
                // point one unit above the hero, mapped from the main camera's screen space into
                // the UI camera with z flattened to 0.
                if (showClick)
                {
                    waitEffect.SetActive(true);
                    waitEffect.transform.position = UIManager.Self.UICamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(ThisTF.position + Vector3.up * 1));
                    waitEffect.transform.position = new Vector3(waitEffect.transform.position.x, waitEffect.transform.position.y, 0);
                    showClickBar();

                    for (int j = 0; j < _HeavyAttack.waitHeavyEffect.Length; j++)
                    {
                        _HeavyAttack.waitHeavyEffect[j].SetActive(true);
                    }
                }
                break;
            case StateEnum.HeavyHit:
                // The first completed heavy hit ends that tutorial and unlocks all input.
                if (Data.HeaveHitPre == 0)
                {
                    Data.HeaveHitPre = 1;
                    PlayerPrefs.SetInt("heavyhit", 1);
                    playclick = clickEnum.all;
                    FightUI.fighUI.heavyhit.SetActive(false);
                }
                DoHeavyHit();
                break;
            case StateEnum.ViolentAttack:
                {
                    // Each rage routine owns its own phases and ends the state itself by setting
                    // Idle or Move.
                    if (playType == 0)
                    {
                        doViolent();
                    }
                    if (playType == 1)
                    {
                        play2_Violent();
                    }
                    if (playType == 2)
                    {
                        play3_Violent();
                    }
                    if (playType == 3)
                    {
                        play5_Violent();
                    }
                    if (playType == 4)
                    {
                        play4_Violent();
                    }
                    if (CurAnimatorStateInfo.IsName("Move"))
                    {
                        if (CurAnimatorStateInfo.normalizedTime > 4)
                        {
                            SetMoveData();
                        }
                    }
                }
                break;
            // Death keeps the body kinematic. After two plays of the Dead clip the game stops and
            // the fail screen opens; clearing Data.GameRun makes the next Update return at its
            // first check, so GameFail is reached once. In endless mode the saved HP key is
            // deleted.
            case StateEnum.Dead:
                ThisRigidbody.isKinematic = true;
                if (CurAnimatorStateInfo.IsName("Dead"))
                {
                    if (CurAnimatorStateInfo.normalizedTime > 2)
                    {
                        Data.GameRun = false;
                        FailUI.canRevive = true;
                        UIManager.Self.GameFail();
                    }

                }
                if (PlayerManager.playmanager.isEndLess)
                {
                    PlayerPrefs.DeleteKey("Player" + PlayerManager.playmanager.curPlayer);
                }
                break;
            case StateEnum.ComboAttack:
                DoComBoAttack();
                break;
            case StateEnum.Win:
                // After 1.2 plays of the Win clip the game stops. This runs once, because
                // Data.GameRun is cleared before Update returns at its first check.
                if (CurAnimatorStateInfo.IsName("Win") && animaTime > 1.2f)
                {
                    Data.GameRun = false;
                    Time.timeScale = 1;
                    if (PlayerManager.playmanager.isEndLess)
                    {
                        // Endless mode carries HP, MP and rage into the next level under keys
                        // suffixed with the current player number, and DataInstatiate reads them
                        // back.
                        PlayerPrefs.SetInt("Player" + PlayerManager.playmanager.curPlayer, curHp);
                        PlayerPrefs.SetInt("PlayerMp" + PlayerManager.playmanager.curPlayer, curMp);
                        PlayerPrefs.SetInt("PlayerVt" + PlayerManager.playmanager.curPlayer, curViolent);
                        // The level number is LoadInterface.Names with "endless" removed. Level 30
                        // shows the endless success screen, and any lower level loads the next
                        // one.
                        int num = int.Parse(LoadInterface.Names.Replace("endless", string.Empty));
                        if (num == 30)
                        {
                            EDAccountFace.isWin = true;
                            UIManager.Self.Fightui.SetActive(false);
                            UIManager.Self.endlesSuccUI.SetActive(true);
                        }
                        else
                        {
                            num++;
                            LoadInterface.Names = "endless" + num;
                            UIManager.Self.Fightui.SetActive(false);
                            // EndNum writes the level's tens and units digits: level 7 gives
                            // "0*0*7" and level 23 gives "0*2*3".
                            FightUI.EndNum = "0*" + int.Parse(LoadInterface.Names.Replace("endless", string.Empty)) / 10 + "*" + int.Parse(LoadInterface.Names.Replace("endless", string.Empty)) % 10;
                            Application.LoadLevel(LoadInterface.Names);
                            UIManager.Self.LoadingUI.SetActive(true);
                        }
                    }
                    else
                    {
                        UIManager.Self.GameWin();
                    }
                }
                break;
        }
    }
    /// <summary>
    /// While CameraFollow.follow.limitarrange is set, the hero is clamped between the x of the left
    /// and right markers and the z of the back and front markers. Rage modes turn the limit off and
    /// set it again when they end.
    /// </summary>
    void ArrangeCheck()
    {
        if (CameraFollow.follow.limitarrange)
        {
            if (ThisTF.position.x > CameraFollow.follow.right.transform.position.x)
            {
                ThisTF.position = new Vector3(CameraFollow.follow.right.transform.position.x, ThisTF.position.y, ThisTF.position.z);
            }
            else
            {
                if (ThisTF.position.x < CameraFollow.follow.left.transform.position.x)
                {
                    ThisTF.position = new Vector3(CameraFollow.follow.left.transform.position.x, ThisTF.position.y, ThisTF.position.z);
                }
            }
            if (ThisTF.position.z > CameraFollow.follow.front.transform.position.z)
            {
                ThisTF.position = new Vector3(ThisTF.position.x, ThisTF.position.y, CameraFollow.follow.front.transform.position.z);

            }
            else
            {
                if (ThisTF.position.z < CameraFollow.follow.back.transform.position.z)
                {
                    ThisTF.position = new Vector3(ThisTF.position.x, ThisTF.position.y, CameraFollow.follow.back.transform.position.z);
                }
            }
        }
    }
    /// <summary>
    /// Counts rage time down. At zero, the normal material, animator speed 1 and the captured scale
    /// come back.
    /// </summary>
    void SetUpdateCheck()
    {
        if (IsViolent)
        {
            if (CurViolentTime > 0)
            {
                CurViolentTime -= Time.deltaTime;
            }
            else
            {
                IsViolent = false;
                changeMaterial(normalMaterial);
                _Animator.speed = 1;
                tt.enabled = false;
                ThisTF.transform.localScale = scale;
            }
        }
    }
    /// <summary>
    /// Counts, without choosing, the live, active, comboable enemies within range of a point,
    /// skipping those in Appear or Hide. Tap handling uses the count to set the chance of a dodge.
    /// </summary>
    int GetEnemyInClickRange(float range, Vector3 point)
    {
        int j = 0;
        for (int i = 0; i < Data.Self._Enemys.Count; i++)
        {
            Enemy tempEnemy = Data.Self._Enemys[i];
            if (!tempEnemy.IsDead && tempEnemy.gameObject.activeSelf)
            {
                if (tempEnemy._StateEnum != Enemy.StateEnum.Appear && tempEnemy.canBeCombo && tempEnemy._StateEnum != Enemy.StateEnum.Hide)
                {
                    if (Vector3.Distance(tempEnemy.ThisTF.position, point) < range)
                    {
                        j++;
                    }
                }
            }
        }
        return j;
    }
    /// <summary>
    /// Returns the first enemy in list order that can take a combo. It must be alive, active,
    /// comboable and not in Bounded, Appear, Hide or Defense. It must lie within angele degrees of
    /// JumpDirect, at a distance above 2 and at most Distance. Returns null when none qualifies.
    /// </summary>
    Enemy GetEnemyInComboAttack()
    {

        for (int i = 0; i < Data.Self._Enemys.Count; i++)
        {
            Enemy tempEnemy = Data.Self._Enemys[i];


            if (tempEnemy._StateEnum != Enemy.StateEnum.Dead && tempEnemy.gameObject.activeSelf)
            {
                if (tempEnemy.canBeCombo && tempEnemy._StateEnum != Enemy.StateEnum.Bounded && tempEnemy._StateEnum != Enemy.StateEnum.Appear && tempEnemy._StateEnum != Enemy.StateEnum.Hide &&
                    tempEnemy._StateEnum != Enemy.StateEnum.Defense)
                {
                    Vector3 DirectV3 = tempEnemy.ThisTF.position - ThisTF.position;
                    if (Vector3.Angle(DirectV3, JumpDirect) < _ComboAttack.angele)
                    {
                        if (tempEnemy.distance <= _ComboAttack.Distance && tempEnemy.distance > 2f)
                        {
                            // Crowd check: an enemy with six or more layer-9 colliders within 3
                            // units of it is skipped.
                            if (Physics.OverlapSphere(tempEnemy.transform.position, 3, 1 << 9).Length < 6)
                            {
                                return tempEnemy;
                            }
                        }
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Finds a melee target in a 160° front arc, 80° on either side, within 10 units for playType 1
    /// or 7 otherwise. It searches enemies, then batteries, then boxes, and returns the first
    /// match. It returns null outside clickEnum.all, or when attackI is past the last chain step,
    /// which ends the chain.
    /// </summary>
    Enemy GetEnemyInAttackRange(int attackI)
    {
        int range;
        if (playType == 1)
        {
            range = 10;
        }
        else
        {
            range = 7;
        }
        if (playclick != clickEnum.all)
        {
            return null;
        }
        if (attackI < 0)
        {
            attackI = 0;
        }
        if (attackI < _Attacks.Length)
        {
            for (int i = 0; i < Data.Self._Enemys.Count; i++)
            {
                Enemy tempEnemy = Data.Self._Enemys[i];
                if (!tempEnemy.IsDead && tempEnemy.gameObject.activeSelf)
                {
                    if (tempEnemy._StateEnum != Enemy.StateEnum.Appear && tempEnemy._StateEnum != Enemy.StateEnum.Hide && tempEnemy._StateEnum != Enemy.StateEnum.Dead)
                    {

                        Vector3 DirectV3 = tempEnemy.ThisTF.position - ThisTF.position;
                        if (tempEnemy.distance < range && Vector3.Angle(DirectV3, ThisTF.forward) < 80)
                        {
                            return tempEnemy;
                        }

                    }

                }
            }

            for (int i = 0; i < Data.Self._Batterys.Count; i++)
            {
                Enemy tempEnemy = Data.Self._Batterys[i];
                if (!tempEnemy.IsDead && tempEnemy.gameObject.activeSelf)
                {
                    if (tempEnemy._StateEnum != Enemy.StateEnum.Appear && tempEnemy._StateEnum != Enemy.StateEnum.Hide && tempEnemy._StateEnum != Enemy.StateEnum.Dead)
                    {

                        Vector3 DirectV3 = tempEnemy.ThisTF.position - ThisTF.position;
                        if (tempEnemy.distance < range && Vector3.Angle(DirectV3, ThisTF.forward) < 80)
                        {
                            return tempEnemy;
                        }

                    }

                }
            }
            // Boxes are matched on distance and angle alone, with no dead or state check.
            for (int i = 0; i < Data.Self._Boxs.Count; i++)
            {
                Enemy tempEnemy = Data.Self._Boxs[i];
                Vector3 DirectV3 = tempEnemy.ThisTF.position - ThisTF.position;
                if (tempEnemy.distance < range && Vector3.Angle(DirectV3, ThisTF.forward) < 80)
                {
                    return tempEnemy;
                }
            }
        }
        return null;
    }
    void SetLimitMoveMaxRange()
    {
        LimitMoveV3 = ThisTF.position;
        IsLimitMove = false;
        if (LimitMoveV3.x > 20)
        {
            LimitMoveV3.x = 20;
            IsLimitMove = true;
        }
        else
        {
            if (LimitMoveV3.x < -20)
            {
                LimitMoveV3.x = -20;
                IsLimitMove = true;
            }
        }
        if (LimitMoveV3.z > 20)
        {
            LimitMoveV3.z = 20;
            IsLimitMove = true;
        }
        else
        {
            if (LimitMoveV3.z < -20)
            {
                LimitMoveV3.z = -20;
                IsLimitMove = true;
            }
        }
        if (IsLimitMove)
        {
            ThisTF.position = LimitMoveV3;
        }
    }
    /// <summary>
    /// Fills the charge bar over WaitTime seconds; with WaitTime 1.5 it fills after 1.5 s of held
    /// input. When full, the bar closes, the heavy-hit tutorial is marked done if pending, and
    /// SetHeavyHit starts the strike.
    /// </summary>
    void showClickBar()
    {
        if (clickBar.value < 1)
        {
            clickBar.value += Time.deltaTime / WaitTime;
        }
        else
        {
            clickBar.value = 0;
            clickTime = float.PositiveInfinity;
            clickBar.gameObject.SetActive(false);
            {
                if (Data.HeaveHitPre == 0)
                {
                    playclick = clickEnum.all;
                    Data.GameRun = true;
                    Data.HeaveHitPre = 1;
                    FightUI.fighUI.heavyhit.SetActive(false);
                    PlayerPrefs.SetInt("heavyhit", 1);
                }
                SetHeavyHit();
                waitEffect.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Drives a battle copy. It records the distance to the opponent and, from Idle, turns toward
    /// the opponent on the XZ plane and starts moving.
    /// </summary>
    public void battleInput()
    {
        if (battleTarget)
        {
            battle_distance = Vector3.Distance(ThisTF.position, battleTarget.ThisTF.position);
            if (_StateEnum == StateEnum.Idle)
            {
                _StateEnum = StateEnum.Move;
                MoveDirect = battleTarget.ThisTF.position - ThisTF.position;
                MoveDirect.y = 0;
                SetMoveData();
            }
        }
    }
    GameObject waitEffect;
    public float WaitTime;
    bool willMove;
    public int canMouveAttack;
    public float battle_distance;
    /// <summary>
    /// Reads the pointer for the user-controlled hero. Press handles taps and double taps. Hold
    /// handles the heavy-hit charge. Release cancels the charge and turns a fast swipe into a combo
    /// dash or a dodge. Nothing happens while dead, winning or casting a skill, or without an
    /// active main camera.
    /// </summary>
    public void getTouch_1()
    {
        if (_StateEnum == StateEnum.Dead || _StateEnum == StateEnum.Win || _StateEnum==StateEnum.Skill)
        {
            return;
        }
        if (!Camera.main || !Camera.main.gameObject.activeSelf)
        {
            return;
        }
        CurTouchTime -= Tool.DeltaTime;
        if (Input.GetMouseButtonDown(0))
        {
            // On Android the UI check needs the touch's finger id; elsewhere the default pointer
            // is checked.
            if (Application.platform == RuntimePlatform.Android)
            {
                if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                {
                    return;
                }
            }
            else if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }
            IsMouseMove = true;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Only presses whose ray hits layer 8 count. clickTime and clickPoint are recorded
            // just for those.
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << 8))
            {
                // In emyPoint mode the tap must land within 2 units of an enemy to count and
                // finish the guide step.
                if (playclick == clickEnum.emyPoint)
                {
                    int point = 0;
                    for (int i = 0; i < Data.Self._Enemys.Count; i++)
                    {
                        if (Vector3.Distance(Data.Self._Enemys[i].ThisTF.position, hit.point) <= 2)
                        {
                            point += 1;
                            GuideUI.self.guideTips[Data.guideCount].SetActive(false);
                            playclick = clickEnum.all;
                            break;
                        }
                    }
                    if (point == 0)
                    {
                        IsMouseMove = false;
                        return;
                    }
                }
                else
                {
                    // In guidePoint mode taps farther than 2 units from the guide point are
                    // ignored.
                    if(playclick==clickEnum.guidePoint)
                    {
                        if (Vector3.Distance(guideTargetvector, hit.point) > 2)
                        {
                            IsMouseMove = false;
                            return;
                        }
                        GuideUI.self.guideTips[Data.guideCount].SetActive(false);

                    }
                    else
                    {
                        // In none or skillPoint mode taps on the ground do nothing.
                        if (playclick == clickEnum.none || playclick == clickEnum.skillPoint)
                        {
                            IsMouseMove = false;
                            return;
                        }
                        else
                        {
                            if (NpcWave.npcWave.leveType == LevelType.Newerguide)
                            {
                                if (GuideUI.self && Data.guideCount < GuideUI.self.guideTips.Length)
                                {
                                    GuideUI.self.guideTips[Data.guideCount].SetActive(false);
                                }
                            }
                        }
                    }
                }
                MoveDirect = hit.point - ThisTF.position;
                MoveDirect.y = 0;



                // A double tap is a second press within 100 pixels and 0.5 s of the previous
                // press.
                if (Vector3.Distance(Input.mousePosition, clickPoint) < 100 && (Time.time - clickTime) < 0.5f)
                {
                    // The first double tap ever is forced to be a dodge, to complete the dodge
                    // tutorial.
                    if (Data.DodgePre == 0)
                    {
                        SetDodge();
                        firstdodgetime = Time.time;
                        FightUI.fighUI.dodgeTip.SetActive(false);
                        Data.GameRun = true;
                        return;
                    }
                    else
                    {
                        JumpDirect = MoveDirect;
                        TargetTF = GetEnemyInComboAttack();
                        if (!TargetTF)
                        {
                            // With no combo target, a double tap dodges on a roll above 5 (94 of 0
                            // to 99) when no enemy is within 6 units of the tap. With enemies near
                            // the tap, it dodges on a roll above 20 (79 of 100).
                            int Num = GetEnemyInClickRange(6f, hit.point);
                            if (Num == 0)
                            {
                                if (Random.Range(0, 100) > 5)
                                {
                                    if(playclick==clickEnum.all)
                                    {
                                        SetDodge();
                                    }
                                    
                                }
                            }
                            else
                            {
                                if (playclick == clickEnum.all)
                                {
                                    if (Random.Range(0, 100) > 20)
                                    {
                                        SetDodge();
                                    }

                                }
                            }
                        }
                        else
                        {

                            // A combo target at least 3 units away is dashed at: 91% of the time
                            // from Idle or Move (a roll of 0 to 90), otherwise 79%. This needs no
                            // rage time running and comboCD spent. The new cooldown is 6 to 12 s,
                            // or 8 to 18 s from other states.
                            if (Vector3.Distance(TargetTF.ThisTF.position, ThisTF.position) >= 3)
                            {
                                if (playclick == clickEnum.all)
                                {
                                    if (_StateEnum == StateEnum.Idle || _StateEnum == StateEnum.Move)
                                    {

                                        int i = Random.Range(0, 100);
                                        if (i <= 90)
                                        {
                                            if (CurViolentTime <= 0)
                                            {
                                                if (comboCD <= 0)
                                                {
                                                    SetCOmboData();
                                                    comboCD = Random.Range(3, 7) * 2;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (Random.Range(0, 100) > 20)
                                        {
                                            if (CurViolentTime <= 0)
                                            {
                                                if (comboCD <= 0)
                                                {
                                                    SetCOmboData();
                                                    comboCD = Random.Range(4, 10) * 2;
                                                }
                                            }


                                        }
                                    }
                                }

                            }
                        }
                    }
                }
                else
                {

                    // A single tap from Idle or Move starts running toward the tap, except in the
                    // dodge and heavyhit tutorial modes.
                    if (_StateEnum == StateEnum.Idle || _StateEnum == StateEnum.Move)
                    {
                        if(playclick!=clickEnum.dodge&&playclick!=clickEnum.heavyhit)
                        {
                            SetMoveData();
                        }
                        
                    }
                    else
                    {
                        if (_StateEnum == StateEnum.Attack)
                        {
                            // During the early chain steps, below canMouveAttack, a tap turns the
                            // hero toward it and looks for a target there. With none found, the
                            // saved Euler angles put the old facing back.
                            if (CurAttackI < canMouveAttack)
                            {

                                Vector3 V3 = ThisTF.eulerAngles;
                                ThisTF.rotation = Quaternion.LookRotation(MoveDirect);
                                TargetTF = GetEnemyInAttackRange(CurAttackI);
                                if (!TargetTF)
                                {
                                    ThisTF.eulerAngles = V3;
                                }
                            }
                        }
                    }
                }
                clickTime = Time.time;
                clickPoint = Input.mousePosition;
            }
        }

        // Hold handling applies only to presses that started on the ground.
        if (Input.GetMouseButton(0))
        {
            if (!IsMouseMove)
            {
                return;
            }
            // v is the pointer's pixel offset from the press point. Under 50 pixels counts as
            // holding still, and after 0.25 s of that, Idle or Move starts the charge.
            Vector2 v = Input.mousePosition - clickPoint;
            if (v.magnitude < 50)
            {
                if ((Time.time - clickTime) > 0.25f)
                {
                    if (_StateEnum == StateEnum.Idle || _StateEnum == StateEnum.Move)
                    {
                        SetWait();
                        clickBar.gameObject.SetActive(true);
                        showClick = true;
                    }
                }
                else
                {
                    clickBar.gameObject.SetActive(false);
                    waitEffect.SetActive(false);
                }
            }
            else
            {
                // Dragging 50 pixels or more cancels the charge display, so a swipe does not
                // charge.
                showClick = false;
                clickBar.value = 0;
                waitEffect.SetActive(false);
                for (int j = 0; j < _HeavyAttack.waitHeavyEffect.Length; j++)
                {
                    _HeavyAttack.waitHeavyEffect[j].SetActive(false);
                }
                clickBar.gameObject.SetActive(false);
            }
        }
        // Release ends any charge. A hero still in WaitHeavyHit goes back to Move facing forward;
        // once the bar has filled, the hero is already in HeavyHit and the strike goes ahead.
        if (Input.GetMouseButtonUp(0))
        {
            if (!IsMouseMove)
            {
                return;
            }
            IsMouseMove = false;
            _Animator.SetBool("WaitHeavyHit", false);
            showClick = false;
            clickBar.value = 0;
            clickBar.gameObject.SetActive(false);
            waitEffect.SetActive(false);
            for (int j = 0; j < _HeavyAttack.waitHeavyEffect.Length; j++)
            {
                _HeavyAttack.waitHeavyEffect[j].SetActive(false);
            }
            if (_StateEnum == StateEnum.WaitHeavyHit)
            {
                _StateEnum = StateEnum.Move;
                MoveDirect = ThisTF.forward;
                SetMoveData();
            }
            // A swipe is a release more than 80 pixels from the press point within 0.8 s of it.
            if (Vector3.Distance(Input.mousePosition, clickPoint) > 80)
            {
                if ((Time.time - clickTime) < 0.8f)
                {
                    Vector3 v3 = Input.mousePosition - clickPoint;
                    // Screen x and y map straight to world x and z, so an upward swipe always
                    // means world +z whatever the camera angle.
                    JumpDirect = new Vector3(v3.x, 0, v3.y);
                    MoveDirect = new Vector3((Input.mousePosition - clickPoint).x, 0, (Input.mousePosition - clickPoint).y);
                    TargetTF = GetEnemyInComboAttack();
                    if (!TargetTF)
                    {
                        // With no combo target, a swipe dodges on a roll above 10, which is 89%.
                        // With a target, it dashes when rage is off and comboCD is spent, and then
                        // sets a cooldown of 8, 10 or 12 s.
                        if (Random.Range(0, 100) > 10)
                        {
                            if (playclick!=clickEnum.heavyhit&&playclick!=clickEnum.dodge)
                            {
                                SetDodge();
                            }

                        }
                    }
                    else 
                    {
                        if(playclick != clickEnum.heavyhit && playclick != clickEnum.dodge)
                        {
                            if (CurViolentTime <= 0)
                            {
                                if (comboCD <= 0)
                                {
                                    SetCOmboData();
                                    comboCD = Random.Range(4, 7) * 2;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Rolls a crit with CurCritChance as the probability.
    /// </summary>
    public bool GetIsCrit()
    {
        if (CurCritChance > Random.Range(0.0f, 1f))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Plays the hurt sound and clip from the start and snaps the root to the animated body. If the
    /// hit came mid-attack, the current step's beforeAtk objects and knife lights are hidden, since
    /// doAttack no longer runs to hide them.
    /// </summary>
    void SetHurt()
    {
        audio.clip = hurt;
        audio.loop = false;
        audio.Play();
        _Animator.SetBool("WaitHeavyHit", false);
        _Animator.SetInteger("AttackI", -1);
        transform.position = new Vector3(bip.position.x, transform.position.y, bip.position.z);
        _Animator.Play("Hurt", -1, 0);
        if (_StateEnum == StateEnum.Attack)
        {
            for (int i = 0; i < _Attacks[CurAttackI].beforeAtk.Length; i++)
            {
                _Attacks[CurAttackI].beforeAtk[i].SetActive(false);
            }
            for (int j = 0; j < _Attacks[CurAttackI].KnifeLightTFs.Length; j++)
            {
                _Attacks[CurAttackI].KnifeLightTFs[j].gameObject.SetActive(false);
            }
        }
        _StateEnum = StateEnum.Hurt;
    }

    public GameObject hurtNum;
    public Transform head;

    void showHurtNum(int attack)
    {
        GameObject hurtNumPos;
        Vector3 pos = Camera.main.WorldToScreenPoint(head.position);//人物对应在屏幕中的坐标  
        Vector3 pos1 = UIManager.Self.UICamera.ScreenToWorldPoint(pos);//把屏幕里的人坐标转换为NGUI中坐标  
        hurtNumPos = UIManager.Self.pool.Spawn(hurtNum, Vector3.zero, Quaternion.identity).gameObject;
        hurtNumPos.GetComponent<UINumber>().SetImaNum(attack);
        hurtNumPos.SetActive(true);
        hurtNumPos.transform.SetParent(UIManager.Self.GamePanelObj.transform);
        hurtNumPos.transform.position = new Vector3(pos1.x, pos1.y, 0);
        hurtNumPos.transform.localScale = Vector3.one;
    }

    public test tt;
    bool violent;
    bool play3;
    /// <summary>
    /// Applies an incoming hit. It does nothing while dead, hurt or winning, while the game is
    /// stopped, or while paused. Dodge, leap, heavy hit, skill, combo and rage states are immune.
    /// Otherwise the hit may miss, or it pushes, shows the number and lowers curHp, which ends in
    /// Dead at 0 or Hurt above it.
    /// </summary>
    public void SetReceiveAttack(int attack, Vector3 force, bool canMiss = false)
    {
        if (_StateEnum == StateEnum.Dead || _StateEnum == StateEnum.Hurt || _StateEnum == StateEnum.Win)
        {
            return;
        }
        if (!Data.GameRun)
        {
            return;
        }
        if (pause)
        {
            return;
        }
        // The body is made non-kinematic before the invincibility check, so even an invincible
        // hero can be pushed by later forces.
        ThisRigidbody.isKinematic = false;
        if (invincible)
        {
            return;
        }
        if (_StateEnum != StateEnum.ComboAttack && _StateEnum != StateEnum.Dodge && _StateEnum != StateEnum.LeapAttack
            && _StateEnum != StateEnum.HeavyHit && _StateEnum != StateEnum.Skill && _StateEnum != StateEnum.ViolentAttack)
        {

            // A miss needs canMiss to be true, so hits that leave it false always land.
            if (MissRate > Random.Range(0, 100) && canMiss != false)
            {
                showMiss();

            }
            else
            {
                ThisRigidbody.AddForce(force, ForceMode.VelocityChange);
                showHurtNum(attack);
                // HP never goes below 0: 50 HP taking 80 becomes 0 and the hero dies.
                curHp = Mathf.Max(0, curHp - attack);

                if (curHp <= 0)
                {
                    UIManager.Self.playHpSlider.fillAmount = 0;
                    audio.clip = null;
                    audio.Stop();
                    _Animator.Play("Dead", -1, 0);
                    _StateEnum = StateEnum.Dead;
                }
                else
                {
                    UIManager.Self.playHpSlider.fillAmount = (float)curHp / HP;
                    CameraFollow.follow.cameraNear();
                    SetHurt();
                }

            }
        }
    }
    /// <summary>
    /// Pushes the hero unless dodging, leaping, heavy-hitting or casting. Unlike SetReceiveAttack,
    /// it still pushes during combo and rage states.
    /// </summary>
    public void SetReceiveForce(Vector3 force)
    {
        if (_StateEnum != StateEnum.Dodge && _StateEnum != StateEnum.LeapAttack
            && _StateEnum != StateEnum.HeavyHit && _StateEnum != StateEnum.Skill)
        {
            ThisRigidbody.AddForce(force, ForceMode.VelocityChange);
        }
    }
    /// <summary>
    /// Starts rage when the gauge is full and no rage time is running, and not while hurt, casting
    /// or dead. It empties the gauge, plays the Violent clip and enters ViolentAttack. Only
    /// playType 0 swaps to the rage material and speeds up the animator.
    /// </summary>
    public void SetViolent()
    {
        audio.clip = null;
        audio.Stop();
        if (CurViolentTime > 0 || curViolent < playViolent)
        {
            return;
        }
        if (_StateEnum != StateEnum.Hurt && _StateEnum != StateEnum.Skill && _StateEnum != StateEnum.Dead)
        {
            if(FightUI.fighUI)
            {
                FightUI.fighUI.canpause = true;
            }
            curViolent=0;
            UIManager.Self.violentBar.fillAmount = 0;
            _Animator.SetInteger("AttackI", -1);
            _Animator.Play("Violent", -1, 0);
            _StateEnum = StateEnum.ViolentAttack;
            if (playType == 0)
            {
                changeMaterial(ViolentMaterial);
                _Animator.speed = ViolentSpeed;
            }
        }
    }
    /// <summary>
    /// Coroutine for playType 2. It fires shootCount staggered rounds, 0.5 s of scaled time apart,
    /// then one volley from every point. The staggered rounds are described at shootCount.
    /// </summary>
    IEnumerator violentShoot()
    {

        for (int i = 0; i < _ViolentAttack.shootCount; i++)
        {
            for (int j = 0; j < _ViolentAttack.shootPoints.Length; j++)
            {
                if (j % _ViolentAttack.shootCount == i)
                {
                    SkillBullet Bullet;
                    Bullet = UIManager.Self.pool.BulSpawn(_ViolentAttack.shootBullet, _ViolentAttack.shootPoints[j].position, _ViolentAttack.shootPoints[j].rotation)
                        .GetComponent<SkillBullet>();
                    Bullet.initialize(_ViolentAttack.damage, (int)_ViolentAttack.Force, EnemyHurtType.normalHurt, direction.forward);
                }


            }
            yield return new WaitForSeconds(0.5f);
        }
        for (int j = 0; j < _ViolentAttack.shootPoints.Length; j++)
        {
            SkillBullet Bullet;
            Bullet = UIManager.Self.pool.BulSpawn(_ViolentAttack.shootBullet, _ViolentAttack.shootPoints[j].position, _ViolentAttack.shootPoints[j].rotation)
                .GetComponent<SkillBullet>();
            Bullet.initialize(_ViolentAttack.damage, (int)_ViolentAttack.Force, EnemyHurtType.normalHurt, direction.forward);
        }
    }
    public GameObject SuccessCameraAnima;
    public Material ViolentMaterial;
    public Material normalMaterial;
    public SkinnedMeshRenderer[] bodys;
    public MeshRenderer[] bodysMesh;
    public Camera cuttedCamera;
    [HideInInspector]
    public float cuttime;
    bool isCut;
    RaycastHit[] hits;
    Vector3 isnotcutVc;
    /// <summary>
    /// Coroutine for the playType 4 cut. It frees the hero from the bounds and turns every living
    /// enemy marked iscutted into Cutted. After 0.3 s it shows the cut camera for 0.5 s, then
    /// switches to the UI cut camera and starts the 7 s cutting window.
    /// </summary>
    IEnumerator cutthit()
    {
        CameraFollow.follow.limitarrange = false;
        for (int i = 0; i < Data.Self._Enemys.Count; i++)
        {
            if (Data.Self._Enemys[i]._StateEnum != Enemy.StateEnum.Dead && Data.Self._Enemys[i].iscutted)
            {
                Data.Self._Enemys[i]._StateEnum = Enemy.StateEnum.Cutted;
                Data.Self._Enemys[i].setCutted();
            }
        }
        yield return new WaitForSeconds(0.3f);
        cuttedCamera.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        Self.cuttedCamera.gameObject.SetActive(false);
        UIManager.Self.cuttcamera.gameObject.SetActive(true);
        cuttime = 7;
    }
   
    /// <summary>
    /// playType 4 rage in four phases. On the first Violent frame it knocks back and marks nearby
    /// enemies, damages batteries and starts cutthit. While cuttime runs, enemies are frozen and
    /// dragged strokes cut them. When time is up, cut enemies fall and take damage. After
    /// Violentdown plays once, the hero returns to Idle.
    /// </summary>
    void play4_Violent()
    {
        if (CurAnimatorStateInfo.IsName("Violent")&&!play3)
        {
            for (int i = 0; i < _ViolentAttack.KnifeLightTFs.Length; i++)
            {
                _ViolentAttack.KnifeLightTFs[i].gameObject.SetActive(true);
            }
            for (int i = 0; i < Data.Self._Enemys.Count; i++)
            {
                Enemy TempEnemy;
                TempEnemy = Data.Self._Enemys[i];
                // Enemies in range take 0 damage here, only the push. Their real damage comes when
                // the cut window ends.
                if (TempEnemy.distance < _ViolentAttack.Distance)
                {
                    Vector3 DirectV3 = TempEnemy.ThisTF.position - ThisTF.position;
                    TempEnemy.SetReceiveAttack(0, DirectV3.normalized * _ViolentAttack.Force,
                       _ViolentAttack.enemyHurtType);
                    TempEnemy.iscutted = true;
                    TempEnemy.skillrest();
                }
            }
            for(int i=0;i<Data.Self._Batterys.Count;i++)
            {
                Enemy TempEnemy = Data.Self._Batterys[i];
                if (TempEnemy.distance < _ViolentAttack.Distance)
                {
                    Vector3 DirectV3 = TempEnemy.ThisTF.position - ThisTF.position;
                    TempEnemy.SetReceiveAttack(_ViolentAttack.damage, DirectV3.normalized * _ViolentAttack.Force,
                       _ViolentAttack.enemyHurtType);
                }
            }
            play3 = true;
            StartCoroutine(cutthit());
        }
        // cuttime is still 0 until cutthit ends, but the cut camera is not yet active then, so the
        // end branch below waits for the full 7 s.
        if (cuttime > 0)
        {
            for (int i = 0; i < Data.Self._Enemys.Count; i++)
            {
                if (Data.Self._Enemys[i].canmove)
                {
                    Data.Self._Enemys[i].canmove = false;
                }
            }
            cuttime -= Time.deltaTime;
            // Slider shows the fraction of the 7 s left, 3.5 s giving 0.5.
            UIManager.Self.cutslide.value = cuttime / 7;
            if (Input.GetMouseButton(0))
            {
                Vector3 v = UIManager.Self.cuttcamera.ScreenToWorldPoint(Input.mousePosition);
                UIManager.Self.cuttrial.transform.position = new Vector3(v.x, v.y, UIManager.Self.cuttrial.transform.position.z);
                UIManager.Self.cuttrial.GetComponent<AudioSource>().enabled = true;
                // Every layer-9 collider under the pointer is cut, not just the first one.
                hits = Physics.RaycastAll(UIManager.Self.cuttcamera.ScreenPointToRay(Input.mousePosition), Mathf.Infinity, 1 << 9);
                if (hits.Length > 0)
                {
                    for (int i = 0; i < hits.Length; i++)
                    {
                        Enemy te = hits[i].transform.gameObject.GetComponent<Enemy>();
                        AnimatorStateInfo state = te._Animator.GetCurrentAnimatorStateInfo(0);
                        // An enemy still in the first 80% of its LineHurt clip is skipped, so one
                        // stroke cannot hit it again every frame.
                        if (state.IsName("LineHurt"))
                        {

                            if (te._Animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.8f)
                            {

                                continue;
                            }
                        }
                        te.cutjump(Input.mousePosition - isnotcutVc);
                        UIManager.Self.cuttcamera.gameObject.GetComponent<AudioSource>().Play();
                    }
                }
            }
            else
            {
                UIManager.Self.cuttrial.GetComponent<AudioSource>().enabled = false;
            }
        }
        else
        {
            if (play3 && UIManager.Self.cuttcamera.gameObject.activeSelf)
            {
                for (int i = 0; i < Data.Self._Enemys.Count; i++)
                {
                    if (Data.Self._Enemys[i]._StateEnum == Enemy.StateEnum.Cutted)
                    {
                        Data.Self._Enemys[i].cutdown();
                        Data.Self._Enemys[i].SetReceiveAttack(_ViolentAttack.damage, Vector3.zero,
                       _ViolentAttack.enemyHurtType);
                    }
                }
                UIManager.Self.cuttcamera.gameObject.SetActive(false);
                for (int i = 0; i < Data.Self._Enemys.Count; i++)
                {
                    if (!Data.Self._Enemys[i].canmove)
                    {
                        Data.Self._Enemys[i].canmove = true;
                    }
                }
                _Animator.Play("Violentdown", -1, 0);
            }

        }
        // After one full play of Violentdown the hero returns to Idle, and the play3 flag and
        // camera bounds are restored.
        if (CurAnimatorStateInfo.IsName("Violentdown"))
        {
            if (CurAnimatorStateInfo.normalizedTime > 1)
            {
                _Animator.Play("Move", -1, 0);
                _StateEnum = StateEnum.Idle;
                play3 = false;
                CameraFollow.follow.limitarrange = true;
            }
        }
    }
    float violentTime;
    bool play5click;
    Vector3 p = Vector3.zero;
    Vector3 groundP = Vector3.zero;
    /// <summary>
    /// Class 3 rage lifts the hero to the sky point, waits for a tap and release, then fires at the
    /// tapped ground point. It is forced to end after 6 s, counted from the start of each rage.
    /// </summary>
    void play5_Violent()
    {
        violentTime += Time.deltaTime;
        // The ViolentDown check stops the cap from restarting ViolentDown while it plays. Enemies
        // are unfrozen before the hero comes down.
        if(violentTime>6f&&!CurAnimatorStateInfo.IsName("ViolentDown"))
        {
            for (int i = 0; i < Data.Self._Enemys.Count; i++)
            {
                if (!Data.Self._Enemys[i].canmove)
                {
                    Data.Self._Enemys[i].canmove = true;
                }
            }
            _Animator.Play("ViolentDown", -1, 0);
            violentTime = 0;
            return;

        }
        // Violent phase: the fight UI is swapped for the target picker, enemies are frozen and the
        // hero is pulled toward the Sky point.
        if (CurAnimatorStateInfo.IsName("Violent"))
        {
            CameraFollow.follow.limitarrange = false;
            CameraFollow.follow.willfollow = false;
            FightUI.fighUI.CloseUi();
            FightUI.fighUI.OpenClickEnemy();

            for (int i = 0; i < Data.Self._Enemys.Count; i++)
            {
                if (Data.Self._Enemys[i].canmove)
                {
                    Data.Self._Enemys[i].canmove = false;
                }
            }
            ThisTF.transform.rotation = Quaternion.Slerp(ThisTF.rotation, CameraFollow.follow.Sky.transform.rotation, CurAnimatorStateInfo.normalizedTime * 0.1f);
            // The hero covers 40% of the remaining gap each frame: 10 units away becomes 6, then
            // 3.6. The pull therefore depends on frame rate.
            ThisTF.transform.position = Vector3.Lerp(ThisTF.position, CameraFollow.follow.Sky.transform.position, 0.4f);
        }

        // ViolentKeep holds the hero at the Sky point until a press is followed by a release. The
        // release point's layer-8 ray sets groundP; if it misses, groundP keeps its last value.
        if (CurAnimatorStateInfo.IsName("ViolentKeep"))
        {
            ThisTF.transform.rotation = CameraFollow.follow.Sky.transform.rotation;
            ThisTF.transform.position = CameraFollow.follow.Sky.transform.position;
            if (Input.GetMouseButtonDown(0))
            {
                play5click = true;
            }
            if (Input.GetMouseButton(0))
            {
                p = Input.mousePosition;
            }
            if (play5click && Input.GetMouseButtonUp(0))
            {
                play5click = false;
                play3 = false;
                _Animator.Play("ViolentHit", -1, 0);
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << 8))
                    {
                        groundP = hit.point;
                    }
                }
            }
        }

        // Fires once per ViolentHit: one bullet per shoot point aimed at groundP, each with a
        // camera shake. play3 blocks repeats and is cleared at the release.
        if (CurAnimatorStateInfo.IsName("ViolentHit") && !play3)
        {
            for (int i = 0; i < _ViolentAttack.shootPoints.Length; i++)
            {
                Camera.main.transform.DOShakePosition(0.2f, 1.2f, 10, 90, false);
                SkillBullet Bullet;
                Bullet = UIManager.Self.pool.BulSpawn(_ViolentAttack.shootBullet, _ViolentAttack.shootPoints[i].position, Quaternion.identity)
                    .GetComponent<SkillBullet>();
                Bullet.gameObject.transform.rotation = Quaternion.LookRotation(groundP - _ViolentAttack.shootPoints[i].position);
                Bullet.initialize(_ViolentAttack.damage, (int)_ViolentAttack.Force, EnemyHurtType.normalHurt, direction.forward);
            }
            play3 = true;
        }
        if (CurAnimatorStateInfo.IsName("ViolentDown"))
        {
            if (CurAnimatorStateInfo.normalizedTime < 1.2f)
            {
                // Descent lerps by a tenth of the clip's fractional progress each frame. At 1.2
                // plays the hero snaps to the camera-follow point and the UI, bounds and follow
                // come back.
                ThisTF.transform.rotation = Quaternion.Slerp(ThisTF.rotation, CameraFollow.follow.transform.rotation, (CurAnimatorStateInfo.normalizedTime - (int)CurAnimatorStateInfo.normalizedTime) * 0.1f);
                ThisTF.transform.position = Vector3.Lerp(ThisTF.position, CameraFollow.follow.transform.position, (CurAnimatorStateInfo.normalizedTime - (int)CurAnimatorStateInfo.normalizedTime) * 0.1f);
            }
            else
            {
                ThisTF.transform.rotation = CameraFollow.follow.transform.rotation;
                ThisTF.transform.position = CameraFollow.follow.transform.position;
                FightUI.fighUI.OpenUi();
                CameraFollow.follow.limitarrange = true;
                CameraFollow.follow.willfollow = true;
                _Animator.Play("Move", -1, 0);
                _StateEnum = StateEnum.Idle;
                violentTime = 0;

                SetMoveData();
            }

        }

    }
    bool violentEffectShow;
    bool violentClick;
    Vector3 violentMove;
    /// <summary>
    /// playType 1 rage. preViolent turns on the rage camera once. On the first Violent frame the
    /// camera rises, time slows to 0.4, enemies pause and violentJump starts. Past 0.96 a blast
    /// hits enemies in range and normal time returns. When the animator is back in Move, the state
    /// ends.
    /// </summary>
    void play2_Violent()
    {

        if (CurAnimatorStateInfo.IsName("preViolent"))
        {

            if (!violent)
            {
                violent = true;
                _ViolentAttack.camera.SetActive(true);
                violentMove = Vector3.zero;
            }
        }
        if (CurAnimatorStateInfo.IsName("Violent"))
        {
            _Animator.SetBool("isViolent", false);
            if (!play3)
            {
                Camera.main.transform.DOLocalMove(Camera.main.transform.localPosition + Vector3.up * 8, 0.6f);
                for (int i = 0; i < _ViolentAttack.KnifeLightTFs.Length; i++)
                {
                    _ViolentAttack.KnifeLightTFs[i].gameObject.SetActive(true);
                }
                // Slow motion is undone by the blast past 0.96, or by SetMoveData.
                Time.timeScale = 0.4f;
                play3 = true;
                ThisTF.rotation = Quaternion.LookRotation(-Vector3.forward);

                Enemy.pause = true;
                StartCoroutine(violentJump());
            }
        }
        if (CurAnimatorStateInfo.normalizedTime > 0.96f)
        {
            if (CurAnimatorStateInfo.IsName("Violent") && !violentEffectShow)
            {
                UIManager.Self.pool.Spawn(_ViolentAttack.boomEffect, ThisTF.position, Quaternion.identity);
                Time.timeScale = 1f;
                Enemy.pause = false;
                for (int i = 0; i < Data.Self._Enemys.Count; i++)
                {
                    Enemy TempEnemy;
                    TempEnemy = Data.Self._Enemys[i];
                    Vector3 DirectV3 = TempEnemy.ThisTF.position - ThisTF.position;
                    if (TempEnemy.distance < _ViolentAttack.Distance)
                    {

                        TempEnemy.SetReceiveAttack(_ViolentAttack.damage, DirectV3.normalized * _ViolentAttack.Force,
                           _ViolentAttack.enemyHurtType);
                    }
                }
                for (int i = 0; i < _ViolentAttack.KnifeLightTFs.Length; i++)
                {
                    _ViolentAttack.KnifeLightTFs[i].gameObject.SetActive(false);
                }
                violentEffectShow = true;
            }
        }
        // play3 marks a finished rage. SetMoveData from Idle then restarts the Move state
        // properly.
        if (CurAnimatorStateInfo.IsName("Move"))
        {
            if (play3)
            {
                violentEffectShow = false;
                ThisTF.rotation = Quaternion.LookRotation(Vector3.forward);
                _StateEnum = StateEnum.Idle;

                SetMoveData();
                if (FightUI.fighUI)
                {
                    FightUI.fighUI.canpause = false;
                }
                play3 = false;
                violent = false;
            }

        }
    }

    /// <summary>
    /// Coroutine for playType 1. It picks the first enemy within Distance as TargetTF, then after
    /// 1.2 s lowers the camera again. It moves the hero only when violentMove is not zero.
    /// </summary>
    IEnumerator violentJump()
    {
        for (int i = 0; i < Data.Self._Enemys.Count; i++)
        {
            Enemy TempEnemy;
            TempEnemy = Data.Self._Enemys[i];
            Vector3 DirectV3 = TempEnemy.ThisTF.position - ThisTF.position;
            if (TempEnemy.distance < _ViolentAttack.Distance)
            {
                TargetTF = TempEnemy;
                break;
            }
        }
        // WaitForSeconds counts scaled time, so while Time.timeScale is 0.4 this 1.2 s wait lasts
        // 3 s of real time.
        yield return new WaitForSeconds(1.2f);

        Camera.main.transform.DOLocalMove(Camera.main.transform.localPosition - Vector3.up * 8, 0.6f);
        if (violentMove != Vector3.zero)
        {
            CameraFollow.follow.willfollow = false;
            ThisTF.DOMove(violentMove, 0.6f).OnComplete(() =>
            {
                CameraFollow.follow.willfollow = true;
            });

        }
        yield return new WaitForSeconds(0.8f);
    }
    /// <summary>
    /// playType 2 rage. play3 stays cleared while the Violent clip is below 0.6. The first frame at
    /// or past 0.6 starts violentShoot once, and after two plays of the clip the hero returns to
    /// Idle and then Move.
    /// </summary>
    void play3_Violent()
    {
        if (CurAnimatorStateInfo.IsName("Violent") && CurAnimatorStateInfo.normalizedTime < 0.6f)
        {
            play3 = false;

        }
        else
        {
            if (!play3)
            {
                if (CurAnimatorStateInfo.normalizedTime >= 0.6f)
                {
                    StartCoroutine(violentShoot());
                    play3 = true;
                }
            }
        }
        if (CurAnimatorStateInfo.IsName("Violent") && CurAnimatorStateInfo.normalizedTime > 2)
        {
            _StateEnum = StateEnum.Idle;
            SetMoveData();
            if (FightUI.fighUI)
            {
                FightUI.fighUI.canpause = false;
            }
            play3 = false;
            violent = false;
        }
    }
    /// <summary>
    /// Ends the fight. It resets to Idle, stops auto mode, empties the enemy and battery lists so
    /// nothing can be targeted, hides skill effects and the cut camera, and plays Win at 0.6 time
    /// scale. The Win case of Update finishes the level.
    /// </summary>
    public void playerWin()
    {
        setIdle();
        automatic = false;
        Data.Self._Batterys.Clear();
        Data.Self._Enemys.Clear();
        for (int i = 0; i < _playSkill.Length; i++)
        {
            if (_playSkill[i].selfEffect)
            {
                _playSkill[i].selfEffect.SetActive(false);
            }
            if (_playSkill[i].weaponEffect)
            {
                _playSkill[i].weaponEffect.SetActive(false);
            }
        }
        if (UIManager.Self.cuttcamera.gameObject.activeSelf)
        {
            UIManager.Self.cuttcamera.gameObject.SetActive(false);
        }
        Self._StateEnum = StateEnum.Win;
        UIManager.Self.Fightui.SetActive(false);
        Time.timeScale = 0.6f;
        _Animator.SetBool("IsDodge", false);
        _Animator.SetInteger("AttackI", -1);
        _Animator.SetFloat("Forward", 0);
        _Animator.Play("Win", -1, 0);
        if (SuccessCameraAnima)
        {
            SuccessCameraAnima.SetActive(true);
        }
    }
    /// <summary>
    /// playType 0 rage. It uses the same arm-then-fire pattern as DoHeavyHit, hitting enemies and
    /// batteries whose edge is within Distance once past FireWithAima. Past 0.85 it shows the rage
    /// objects. Past 2.5 plays it starts the timed enlarged mode and returns to Move.
    /// </summary>
    void doViolent()
    {
        if (CurAnimatorStateInfo.IsName("Violent") && CurAnimatorStateInfo.normalizedTime < _ViolentAttack.FireWithAima)
            {
                violent = true;
            }
        else
        {
            if (CurAnimatorStateInfo.IsName("Violent") && CurAnimatorStateInfo.normalizedTime > _ViolentAttack.FireWithAima)
            {
                if (violent)
                {
                    Enemy TempEnemy;
                    for (int i = 0; i < Data.Self._Enemys.Count; i++)
                    {
                        TempEnemy = Data.Self._Enemys[i];
                        if (GetDistanceDisBody(TempEnemy.ThisTF, TempEnemy.BodyRadius) < _ViolentAttack.Distance)
                        {
                            Vector3 DirectV3 = TempEnemy.ThisTF.position - ThisTF.position;
                            TempEnemy.SetReceiveAttack(_ViolentAttack.damage, DirectV3.normalized * _ViolentAttack.Force,
                               _ViolentAttack.enemyHurtType);
                        }
                    }
                    for (int i = 0; i < Data.Self._Batterys.Count; i++)
                    {
                        TempEnemy = Data.Self._Batterys[i];
                        if (GetDistanceDisBody(TempEnemy.ThisTF, TempEnemy.BodyRadius) < _ViolentAttack.Distance)
                        {
                            Vector3 DirectV3 = TempEnemy.ThisTF.position - ThisTF.position;
                            TempEnemy.SetReceiveAttack(_ViolentAttack.damage, DirectV3.normalized * _ViolentAttack.Force,
                               _ViolentAttack.enemyHurtType);
                        }
                    }
                    for (int i = 0; i < _ViolentAttack.SelfEffectObjs.Length; i++)
                    {
                        _ViolentAttack.SelfEffectObjs[i].SetActive(true);
                    }
                    violent = false;
                }
                if (CurAnimatorStateInfo.IsName("Violent") && CurAnimatorStateInfo.normalizedTime > 0.85f)
                {
                    for (int i = 0; i < ViolentShowTFs.Length; i++)
                    {
                        if (!ViolentShowTFs[i].gameObject.activeSelf)
                        {
                            ViolentShowTFs[i].gameObject.SetActive(true);
                        }
                    }
                }


            }
        }


        if (CurAnimatorStateInfo.IsName("Violent"))
        {
            if (CurAnimatorStateInfo.normalizedTime > 2.5f)
            {
                IsViolent = true;
                // Scale 2.7 and CurViolentTime 8 s mark timed rage. SetUpdateCheck counts it down
                // and restores the captured scale.
                ThisTF.transform.localScale = Vector3.one * 2.7f;
                CurViolentTime = ViolentTime;
                _Animator.Play("Move", -1, 0);

                for (int i = 0; i < ViolentShowTFs.Length; i++)
                {
                    ViolentShowTFs[i].gameObject.SetActive(false);
                }
                CameraFollow.follow.mainCamera.SetActive(true);
                _StateEnum = StateEnum.Move;
                if (FightUI.fighUI)
                {
                    FightUI.fighUI.canpause = false;
                }
                SetMoveData();
            }
        }
    }
    /// <summary>
    /// Steps to the next weapon and wraps: with three weapons, index 2 becomes 0. The old weapon
    /// and its effects are hidden first.
    /// </summary>
    public void SetChangeWeapon()
    {
        weapons[curweapon].SetActive(false);
        if (leftWpEffects.Length > 0)
        {
            leftWpEffects[curweapon].SetActive(false);
        }
        if (rightWpEffects.Length > 0)
        {
            rightWpEffects[curweapon].SetActive(false);
        }
        curweapon = (curweapon + 1) % weapons.Length;

        weapons[curweapon].SetActive(true);
        if (leftWpEffects.Length > 0)
        {
            leftWpEffects[curweapon].SetActive(true);
        }
        if (rightWpEffects.Length > 0)
        {
            rightWpEffects[curweapon].SetActive(true);
        }
    }
    /// <summary>
    /// The result is measured to the target's edge: the centre distance less targetBodyRadius.
    /// </summary>
    public float GetDistanceDisBody(Transform targetTF, float targetBodyRadius)
    {
        return Vector3.Distance(targetTF.position, ThisTF.position) - targetBodyRadius;
    }

    int CurWeaponI;
    float combotime;
    public bool havaComboAttack;

    /// <summary>
    /// Each hit that calls this refills the 3 s combo window and bumps the shared combo count.
    /// </summary>
    public void SetComboAdd()
    {
        combotime = 3f;
        UIManager.Self.comboUIslider.fillAmount = 1;
        Data.Self.CurComboNum++;
        UIManager.Self.showCombo();
    }
    /// <summary>
    /// Deducts mp and returns true only when enough MP is left. Otherwise curMp is unchanged.
    /// </summary>
    bool SetUseMp(int mp)
    {
        if (curMp >= mp)
        {
            curMp -= mp;
            return true;
        }
        return false;
    }
    void ComboAttack()
    {
    }
    /// <summary>
    /// Starts the combo clip from Idle, Move or Attack. DoComBoAttack does the dash on the next
    /// ComboAttack frame.
    /// </summary>
    void SetCOmboData()
    {
        audio.clip = null;
        audio.Stop();
        if (_StateEnum == StateEnum.Idle || _StateEnum == StateEnum.Move || _StateEnum == StateEnum.Attack)
        {
            _Animator.SetInteger("AttackI", -1);
            _Animator.Play("ComboAttack");
            _StateEnum = StateEnum.ComboAttack;
        }
    }

    /// <summary>
    /// Coroutine for the combo, started when the dash arrives. It lifts the enemy, makes both
    /// bodies kinematic and raises the camera. It then lands attckCount hits, duration apart, drops
    /// the enemy for a killing blow with splash, and after lifeTime hands control back. With
    /// attckCount 3, duration 0.2, wait_to_down 0.5 and lifeTime 1, the hits land at 0.2, 0.4 and
    /// 0.6 s, the drop starts at 1.1 s and control returns at 2.1 s of scaled time.
    /// </summary>
    IEnumerator ComboHit()
    {
        Enemy enemy = TargetTF;
        Animator animator = enemy._Animator;
        enemy.ThisTF.DOMove(TargetTF.ThisTF.position + Vector3.up * _ComboAttack.yForce, _ComboAttack.flySpeed);
        enemy.ThisTF.rigidbody.isKinematic = true;
        ThisRigidbody.isKinematic = true;
        CameraFollow.follow.mainCamera.transform.DOLocalMove(localCameraPt + Vector3.up * (_ComboAttack.yForce + 6), _ComboAttack.flySpeed).OnComplete(() => { });
        animator.SetBool("IsWalk", false);
        animator.SetBool("IsRun", false);
        animator.Play("ComboFly", -1, 0);
        enemy._StateEnum = Enemy.StateEnum.BeComboAttacked;
        for (int count = 0; count < _ComboAttack.attckCount; count++)
        {


            yield return new WaitForSeconds(_ComboAttack.duration);

            animator.Play("ComboHit", -1, 0);
            enemy.flash();
            // A 0.05 s field-of-view punch to 30 that plays out and back once per hit.
            Camera.main.DOFieldOfView(30, 0.05f).SetLoops(2, LoopType.Yoyo);
            UIManager.Self.pool.Spawn(_ComboAttack.enemyEffect, enemy.bodyCenter.position + Vector3.up * 5, Quaternion.identity);
            _ComboAttack.attackEffect[count].SetActive(true);

            animator.speed = 1;


        }
        yield return new WaitForSeconds(_ComboAttack.wait_to_down);
        CameraFollow.follow.mainCamera.transform.DOLocalMove(localCameraPt, _ComboAttack.flySpeed);
        // The drop tween's completion does the landing work, so it runs flySpeed seconds after the
        // drop begins, possibly after this coroutine has moved on.
        TargetTF.ThisTF.DOMove(TargetTF.ThisTF.position - Vector3.up * _ComboAttack.yForce, _ComboAttack.flySpeed).OnComplete(() =>
        {
            for (int j = 0; j < _ComboAttack.flyEffect.Length; j++)
            {
                UIManager.Self.pool.Spawn(_ComboAttack.flyEffect[j], ThisTF.position, ThisTF.rotation);
            }
            for (int j = 0; j < _ComboAttack.downEffect.Length; j++)
            {
                UIManager.Self.pool.Spawn(_ComboAttack.downEffect[j], ThisTF.position, ThisTF.rotation);
            }
            enemy._StateEnum = Enemy.StateEnum.Idle;
            enemy.ThisTF.rigidbody.isKinematic = false;
            // 100000 damage makes the juggled enemy's fall a kill blow. Enemies within 10 units
            // then take 200 to 299 damage with a push of 60.
            enemy.SetReceiveAttack(100000, Vector3.zero, EnemyHurtType.flyToDown);
            UIManager.Self.pool.Spawn(_ComboAttack.moveEffect, ThisTF.position, ThisTF.rotation);

            for (int i = 0; i < Data.Self._Enemys.Count; i++)
            {
                Enemy TempEnemy = Data.Self._Enemys[i];
                if (TempEnemy.distance < 10)
                {
                    Vector3 V3 = TempEnemy.ThisTF.position - ThisTF.position;
                    TempEnemy.SetReceiveAttack(Random.Range(200, 300), V3.normalized * 60f,
                       EnemyHurtType.flyToDown);
                }
            }
        });

        Camera.main.DOFieldOfView(30, _ComboAttack.flySpeed);
        Camera.main.GetComponent<MotionBlur>().enabled = false;
        Enemy.pause = false;
        // The hero stays frozen through lifeTime. Only after it is pause cleared, which lets
        // Update run again.
        yield return new WaitForSeconds(_ComboAttack.lifeTime);
        ThisRigidbody.isKinematic = false;
        cmbAttack = false;
        _StateEnum = StateEnum.Move;
        MoveDirect = ThisTF.forward;
        ThisRigidbody.isKinematic = false;
        SetMoveData();
        pause = false;
    }

    bool isSkill;
    float dotTime;
    float distance;

    bool cmbAttack;
    bool isLeapAttack;
    float preAttacktime;

    /// <summary>
    /// Runs on the first ComboAttack frame. Setting pause makes Update return before the switch, so
    /// the hero takes no input or hits until ComboHit clears it. With no target it returns to Move
    /// at once. Otherwise it dashes to the target with zoom and motion blur, and on arrival pauses
    /// enemies and starts ComboHit.
    /// </summary>
    void DoComBoAttack()
    {
        pause = true;
        if (TargetTF)
        {
            Vector3 V3 = TargetTF.ThisTF.position - ThisTF.position;
            V3.y = 0;
            ThisTF.rotation = Quaternion.LookRotation(V3);
        }
        else
        {
            _StateEnum = StateEnum.Move;
            MoveDirect = ThisTF.forward;
            ThisRigidbody.isKinematic = false;
            SetMoveData();
            pause = false;
            return;
        }
        if (!cmbAttack)
        {
            cmbAttack = true;
            UIManager.Self.pool.Spawn(_ComboAttack.moveEffect, ThisTF.position, ThisTF.rotation);
            Vector3 V3 = TargetTF.ThisTF.position - ThisTF.position;
            V3.y = 0;
            ThisTF.rotation = Quaternion.LookRotation(V3);
            Camera.main.DOFieldOfView(26, _ComboAttack.flySpeed);
            Camera.main.gameObject.GetComponent<MotionBlur>().enabled = true;
            Camera.main.gameObject.GetComponent<MotionBlur>().blurAmount = 0.6f;
            // Dash end point is one unit short of the target, on the side facing the hero.
            ThisTF.DOMove(TargetTF.ThisTF.position + (ThisTF.position - TargetTF.ThisTF.position).normalized * 1, _ComboAttack.fireAnima).OnComplete(() =>
            {
                Enemy.pause = true;
                UIManager.Self.pool.Spawn(_ComboAttack.moveEffect, ThisTF.position, ThisTF.rotation);
                StartCoroutine(ComboHit());
            });
        }
    }
    /// <summary>
    /// Drives the LeapAttack clip. Before 0.6 it faces JumpDirect and moves forward, spawning knife
    /// lights on every 60th frame. Between 0.6 and 1 it shows effects and hits nearby enemies once.
    /// Past 1 it goes back to Move.
    /// </summary>
    void LeapAttack_()
    {
        if (CurAnimatorStateInfo.IsName("LeapAttack") && CurAnimatorStateInfo.normalizedTime < 0.6f)
        {
            isLeapAttack = true;
            if (Time.frameCount % 60 == 0)
            {
                for (int j = 0; j < _LeapAttack.KnifeLightTFs.Length; j++)
                {
                    UIManager.Self.pool.Spawn(_LeapAttack.KnifeLightTFs[j].gameObject, ThisTF.position, ThisTF.rotation);
                }
            }
            JumpDirect.y = 0;
            ThisTF.rotation = Quaternion.LookRotation(JumpDirect);
            if (NpcWave.npcWave.leveType == LevelType.SaveGuarder)
            {
                if (!(((ThisTF.position.z - Guarder.guarder.transform.position.z) > 40) && MoveDirect.z > 0) && !((ThisTF.position.z - Guarder.guarder.transform.position.z) < -40 && MoveDirect.z < 0))
                {
                    ThisTF.Translate(Vector3.forward * _LeapAttack.MoveSpeed * Tool.DeltaTime);
                }
            }
            else
            {
                ThisTF.Translate(Vector3.forward * _LeapAttack.MoveSpeed * Tool.DeltaTime);
            }
        }
        else
        {
            if (CurAnimatorStateInfo.IsName("LeapAttack") && CurAnimatorStateInfo.normalizedTime > 0.6f && CurAnimatorStateInfo.normalizedTime < 1)
            {
                if (isLeapAttack)
                {
                    for (int i = 0; i < _LeapAttack.showEffect.Length; i++)
                    {
                        _LeapAttack.showEffect[i].SetActive(true);
                    }
                    for (int j = 0; j < _LeapAttack.SelfEffectObjs.Length; j++)
                    {
                        UIManager.Self.pool.Spawn(_LeapAttack.SelfEffectObjs[j], ThisTF.position, ThisTF.rotation);
                    }
                    for (int i = 0; i < Data.Self._Enemys.Count; i++)
                    {
                        Enemy TempEnemy;
                        TempEnemy = Data.Self._Enemys[i];
                        if (GetDistanceDisBody(TempEnemy.ThisTF, TempEnemy.BodyRadius) <= _LeapAttack.Distance)
                        {
                            // The push is the raw offset times 10, not a unit vector, so an enemy
                            // 4 units away is pushed with magnitude 40 and farther enemies harder.
                            TempEnemy.SetReceiveAttack(2, (TempEnemy.gameObject.transform.position - base.transform.position) * 10,
                                EnemyHurtType.flyToDown);
                        }
                    }
                    isLeapAttack = false;
                }
            }
            else
            {
                if (CurAnimatorStateInfo.IsName("LeapAttack") && CurAnimatorStateInfo.normalizedTime > 1)
                {
                    // Move is set directly, without SetMoveData, so the run and slowdown timers
                    // keep whatever values they had.
                    IsMove = true;
                    MoveDirect = base.transform.forward;
                    _Animator.Play("Move", -1, 0);
                    _StateEnum = StateEnum.Move;

                }
            }
        }
    }
    /// <summary>
    /// Coroutine for damage-over-time attack steps. Each tick hits enemies and batteries whose edge
    /// is within Distance inside the cone, and boxes by centre distance, then waits dottime. With
    /// dotCount 4 and dottime 0.1, up to four ticks land 0.1 s apart.
    /// </summary>
    IEnumerator severalHit()
    {
        if (CurAnimatorStateInfo.IsName(attackname[CurAttackI]))
        {

            int k = 0;
            // k counts ticks up to dotCount. The loop also stops early as soon as the attack
            // animation changes or the chain ends (CurAttackI -1).
            while (CurAttackI >= 0 && CurAnimatorStateInfo.IsName(attackname[CurAttackI]) && k < _Attacks[CurAttackI].dotCount)
            {
                if (CurAnimatorStateInfo.IsName(attackname[CurAttackI]))
                {
                    Enemy TempEnemy;
                    for (int i = 0; i < Data.Self._Enemys.Count; i++)
                    {
                        TempEnemy = Data.Self._Enemys[i];
                        if (GetDistanceDisBody(TempEnemy.ThisTF, TempEnemy.BodyRadius) < _Attacks[CurAttackI].Distance)
                        {
                            Vector3 DirectV3 = TempEnemy.ThisTF.position - ThisTF.position;
                            if (Vector3.Angle(DirectV3, ThisTF.forward) < _Attacks[CurAttackI].Angle * 0.5f)
                            {
                                TempEnemy.SetReceiveAttack(_Attacks[CurAttackI].damage, DirectV3.normalized * _Attacks[CurAttackI].Force,
                                    _Attacks[CurAttackI].enemyHurt, CurAttackI, false);
                                for (int j = 0; j < _Attacks[CurAttackI].enemyEffet.Length; j++)
                                {
                                    // Hit effects here are parented to the enemy's bodyCenter so
                                    // they follow it between ticks.
                                    UIManager.Self.pool.Spawn(_Attacks[CurAttackI].enemyEffet[j], TempEnemy.bip.position, Quaternion.identity).SetParent(TempEnemy.bodyCenter);
                                }
                                Transform t;
                                switch (_Attacks[CurAttackI].bloodDirection)
                                {
                                    case direction.up:
                                        t = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].blood, TempEnemy.bip.position + Vector3.up * 1, Quaternion.identity);
                                        t.rotation = Quaternion.LookRotation(base.transform.up);
                                        break;
                                    case direction.down:
                                        t = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].blood, TempEnemy.bip.position, Quaternion.identity);
                                        t.rotation = Quaternion.LookRotation(-base.transform.up);
                                        break;
                                    case direction.left:
                                        t = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].blood, TempEnemy.bip.position, Quaternion.identity);
                                        t.rotation = Quaternion.LookRotation(-base.transform.right);
                                        break;
                                    case direction.right:
                                        t = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].blood, TempEnemy.bip.position, Quaternion.identity);
                                        t.rotation = Quaternion.LookRotation(base.transform.right);
                                        break;
                                    case direction.forward:
                                        t = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].blood, TempEnemy.bip.position, Quaternion.identity);
                                        t.rotation = Quaternion.LookRotation(base.transform.forward);
                                        break;
                                    default:
                                        break;

                                }
                            }
                        }

                    }
                    for (int i = 0; i < Data.Self._Batterys.Count; i++)
                    {
                        TempEnemy = Data.Self._Batterys[i];
                        if (GetDistanceDisBody(TempEnemy.ThisTF, TempEnemy.BodyRadius) < _Attacks[CurAttackI].Distance)
                        {
                            Vector3 DirectV3 = TempEnemy.ThisTF.position - ThisTF.position;
                            if (Vector3.Angle(DirectV3, ThisTF.forward) < _Attacks[CurAttackI].Angle * 0.5f)
                            {
                                TempEnemy.SetReceiveAttack(_Attacks[CurAttackI].damage, DirectV3.normalized * _Attacks[CurAttackI].Force,
                                    _Attacks[CurAttackI].enemyHurt, CurAttackI, false);
                                for (int j = 0; j < _Attacks[CurAttackI].enemyEffet.Length; j++)
                                {
                                    UIManager.Self.pool.Spawn(_Attacks[CurAttackI].enemyEffet[j], TempEnemy.bip.position, Quaternion.identity).SetParent(TempEnemy.bodyCenter);
                                }
                                Transform t;
                                switch (_Attacks[CurAttackI].bloodDirection)
                                {
                                    case direction.up:
                                        t = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].blood, TempEnemy.bip.position + Vector3.up * 1, Quaternion.identity);
                                        t.rotation = Quaternion.LookRotation(base.transform.up);
                                        break;
                                    case direction.down:
                                        t = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].blood, TempEnemy.bip.position, Quaternion.identity);
                                        t.rotation = Quaternion.LookRotation(-base.transform.up);
                                        break;
                                    case direction.left:
                                        t = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].blood, TempEnemy.bip.position, Quaternion.identity);
                                        t.rotation = Quaternion.LookRotation(-base.transform.right);
                                        break;
                                    case direction.right:
                                        t = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].blood, TempEnemy.bip.position, Quaternion.identity);
                                        t.rotation = Quaternion.LookRotation(base.transform.right);
                                        break;
                                    case direction.forward:
                                        t = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].blood, TempEnemy.bip.position, Quaternion.identity);
                                        t.rotation = Quaternion.LookRotation(base.transform.forward);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }

                    }

                    for (int i = 0; i < Data.Self._Boxs.Count; i++)
                    {
                        TempEnemy = Data.Self._Boxs[i];
                        if (TempEnemy.distance < _Attacks[CurAttackI].Distance)
                        {
                            Vector3 DirectV3 = TempEnemy.ThisTF.position - ThisTF.position;
                            if (Vector3.Angle(DirectV3, ThisTF.forward) < _Attacks[CurAttackI].Angle * 0.5f)
                            {
                                TempEnemy.SetReceiveAttack(_Attacks[CurAttackI].damage, DirectV3.normalized * _Attacks[CurAttackI].Force,
                                   _Attacks[CurAttackI].enemyHurt, CurAttackI, true);
                            }

                        }

                    }
                    // Waits only while the step's clip is still playing. Otherwise the loop ends
                    // at once.
                    if (CurAnimatorStateInfo.IsName(attackname[CurAttackI]))
                    {

                        yield return new WaitForSeconds(_Attacks[CurAttackI].dottime);
                    }
                    else
                    {
                        break;
                    }
                }
                k++;
            }


        }

    }
    /// <summary>
    /// Runs every Attack frame. It turns toward a live target, then handles the step's clip: a push
    /// and beforeAtk on the first frame, sharkEffect at its mark, one hit between FireWithAima and
    /// endAnima, and the chain decision at endAnima.
    /// </summary>
    void doAttack()
    {
        // A target that is inactive or dead is dropped, and the step keeps its current facing.
        if (TargetTF && TargetTF.gameObject.activeSelf && TargetTF._StateEnum != Enemy.StateEnum.Dead)
        {
            AttackDirect = TargetTF.ThisTF.position - ThisTF.position;
            AttackDirect.y = 0;
            ThisTF.rotation = Quaternion.Slerp(ThisTF.rotation, Quaternion.LookRotation(AttackDirect), 35f * Tool.DeltaTime);
        }
        else
        {
            if (TargetTF && TargetTF._StateEnum == Enemy.StateEnum.Dead)
            {
                TargetTF = null;
            }
            else
            {
                TargetTF = null;
            }
        }
        if (CurAnimatorStateInfo.IsName(attackname[CurAttackI]))
        {

            // attackMove makes the opening push and beforeAtk happen once per step. It is cleared
            // whenever the next step starts.
            if (!attackMove)
            {
                ThisRigidbody.isKinematic = false;
                ThisRigidbody.velocity = Vector3.zero;
                ThisRigidbody.AddForce(ThisTF.forward * _Attacks[CurAttackI].Move, ForceMode.VelocityChange);
                for (int i = 0; i < _Attacks[CurAttackI].beforeAtk.Length; i++)
                {
                    _Attacks[CurAttackI].beforeAtk[i].SetActive(true);
                }
                attackMove = true;
            }
            // shark keeps the shark effects to one spawn per step. It is reset at the chain
            // decision.
            if (animaTime >= _Attacks[CurAttackI].sharkAnimatime && !shark)
            {
                for (int i = 0; i < _Attacks[CurAttackI].sharkEffect.Length; i++)
                {
                    UIManager.Self.pool.Spawn(_Attacks[CurAttackI].sharkEffect[i], ThisTF.position, base.transform.rotation);
                }
                shark = true;
            }

            // isAttack is armed on frames before FireWithAima, or by SetAttackData for the first
            // step. The first frame inside the window fires the hit and disarms it.
            if (animaTime >= _Attacks[CurAttackI].FireWithAima && animaTime < _Attacks[CurAttackI].endAnima)
            {

                if (isAttack)
                {
                    ThisRigidbody.AddForce(ThisTF.forward * _Attacks[CurAttackI].attackMove, ForceMode.VelocityChange);
                    isAttack = false;
                    for (int j = 0; j < _Attacks[CurAttackI].SelfEffectObjs.Length; j++)
                    {
                        UIManager.Self.pool.Spawn(_Attacks[CurAttackI].SelfEffectObjs[j], ThisTF.position, ThisTF.rotation);
                    }
                    for (int j = 0; j < _Attacks[CurAttackI].KnifeLightTFs.Length; j++)
                    {
                        _Attacks[CurAttackI].KnifeLightTFs[j].gameObject.SetActive(true);
                    }
                    if (!_Attacks[CurAttackI].isArcher)
                    {
                        if (!_Attacks[CurAttackI].isDot)
                        {
                            Enemy TempEnemy;
                            for (int i = 0; i < Data.Self._Enemys.Count; i++)
                            {
                                TempEnemy = Data.Self._Enemys[i];
                                // This direct hit uses each enemy's own distance field. The
                                // damage-over-time path measures to the enemy's edge instead.
                                if (TempEnemy.distance < _Attacks[CurAttackI].Distance)
                                {
                                    Vector3 DirectV3 = TempEnemy.ThisTF.position - ThisTF.position;
                                    if (Vector3.Angle(DirectV3, ThisTF.forward) < _Attacks[CurAttackI].Angle * 0.5f)
                                    {
                                        TempEnemy.SetReceiveAttack(_Attacks[CurAttackI].damage, DirectV3.normalized * _Attacks[CurAttackI].Force,
                                        _Attacks[CurAttackI].enemyHurt, CurAttackI, true);
                                        for (int i1 = 0; i1 < _Attacks[CurAttackI].enemyEffet.Length; i1++)
                                        {
                                            UIManager.Self.pool.Spawn(_Attacks[CurAttackI].enemyEffet[i1], TempEnemy.bip.position, Quaternion.identity);
                                        }
                                        Transform t;
                                        switch (_Attacks[CurAttackI].bloodDirection)
                                        {
                                            case direction.up:
                                                t = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].blood, TempEnemy.bip.position + Vector3.up * 1, Quaternion.identity);
                                                t.rotation = Quaternion.LookRotation(base.transform.up);
                                                break;
                                            case direction.down:
                                                t = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].blood, TempEnemy.bip.position, Quaternion.identity);
                                                t.rotation = Quaternion.LookRotation(-base.transform.up);
                                                break;
                                            case direction.left:
                                                t = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].blood, TempEnemy.bip.position, Quaternion.identity);
                                                t.rotation = Quaternion.LookRotation(-base.transform.right);
                                                break;
                                            case direction.right:
                                                t = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].blood, TempEnemy.bip.position, Quaternion.identity);
                                                t.rotation = Quaternion.LookRotation(base.transform.right);
                                                break;
                                            case direction.forward:
                                                t = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].blood, TempEnemy.bip.position, Quaternion.identity);
                                                t.rotation = Quaternion.LookRotation(base.transform.forward);
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }

                            for (int i = 0; i < Data.Self._Batterys.Count; i++)
                            {
                                TempEnemy = Data.Self._Batterys[i];
                                if (TempEnemy.distance < _Attacks[CurAttackI].Distance)
                                {
                                    Vector3 DirectV3 = TempEnemy.ThisTF.position - ThisTF.position;
                                    if (Vector3.Angle(DirectV3, ThisTF.forward) < _Attacks[CurAttackI].Angle * 0.5f)
                                    {
                                        TempEnemy.SetReceiveAttack(_Attacks[CurAttackI].damage, DirectV3.normalized * _Attacks[CurAttackI].Force,
                                        _Attacks[CurAttackI].enemyHurt, CurAttackI, true);
                                        for (int i1 = 0; i1 < _Attacks[CurAttackI].enemyEffet.Length; i1++)
                                        {
                                            UIManager.Self.pool.Spawn(_Attacks[CurAttackI].enemyEffet[i1], TempEnemy.bip.position, Quaternion.identity);
                                        }
                                        Transform t;
                                        switch (_Attacks[CurAttackI].bloodDirection)
                                        {
                                            case direction.up:
                                                t = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].blood, TempEnemy.bip.position + Vector3.up * 1, Quaternion.identity);
                                                t.rotation = Quaternion.LookRotation(base.transform.up);
                                                break;
                                            case direction.down:
                                                t = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].blood, TempEnemy.bip.position, Quaternion.identity);
                                                t.rotation = Quaternion.LookRotation(-base.transform.up);
                                                break;
                                            case direction.left:
                                                t = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].blood, TempEnemy.bip.position, Quaternion.identity);
                                                t.rotation = Quaternion.LookRotation(-base.transform.right);
                                                break;
                                            case direction.right:
                                                t = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].blood, TempEnemy.bip.position, Quaternion.identity);
                                                t.rotation = Quaternion.LookRotation(base.transform.right);
                                                break;
                                            case direction.forward:
                                                t = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].blood, TempEnemy.bip.position, Quaternion.identity);
                                                t.rotation = Quaternion.LookRotation(base.transform.forward);
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }

                            for (int i = 0; i < Data.Self._Boxs.Count; i++)
                            {
                                TempEnemy = Data.Self._Boxs[i];
                                if (TempEnemy.distance < _Attacks[CurAttackI].Distance)
                                {
                                    Vector3 DirectV3 = TempEnemy.ThisTF.position - ThisTF.position;
                                    if (Vector3.Angle(DirectV3, ThisTF.forward) < _Attacks[CurAttackI].Angle * 0.5f)
                                    {
                                        TempEnemy.SetReceiveAttack(_Attacks[CurAttackI].damage, DirectV3.normalized * _Attacks[CurAttackI].Force,
                                           _Attacks[CurAttackI].enemyHurt, CurAttackI, true);
                                    }

                                }

                            }
                        }
                        else
                        {
                            // Damage-over-time steps hand the hitting to severalHit, which keeps
                            // ticking while the clip plays.
                            StartCoroutine(severalHit());
                        }


                    }
                    else
                    {
                        // Archer steps fire one bullet from each archer point instead of a cone
                        // hit.
                        for (int j = 0; j < _Attacks[CurAttackI].archerPoints.Length; j++)
                        {
                            SkillBullet Bullet;
                            Bullet = UIManager.Self.pool.BulSpawn(_Attacks[CurAttackI].archer, _Attacks[CurAttackI].archerPoints[j].position, _Attacks[CurAttackI].archerPoints[j].rotation)
                                .GetComponent<SkillBullet>();
                            Bullet.initialize(_Attacks[CurAttackI].damage, (int)_Attacks[CurAttackI].Force, _Attacks[CurAttackI].enemyHurt, _Attacks[CurAttackI].bloodDirection);
                        }
                    }
                }
            }
            else
            {
                // Frames before FireWithAima re-arm the hit for this step.
                if (animaTime < _Attacks[CurAttackI].FireWithAima)
                {
                    isAttack = true;
                }
                else
                {
                    // Chain decision at endAnima. It resets speed and time scale, stops the body,
                    // then continues to the next step, switches to a combo, or ends the chain.
                    if (CurAnimatorStateInfo.normalizedTime >= _Attacks[CurAttackI].endAnima)
                    {
                        shark = false;
                        Vector3 roteEnemy = bip.position - base.transform.position;
                        roteEnemy.y = 0;
                        _Animator.speed = 1;
                        Time.timeScale = 1;
                        ThisRigidbody.velocity = Vector3.zero;
                        if (willMove == true)
                        {
                            SetMoveData();
                            willMove = false;
                        }
                        else
                        {
                            if (CurAttackI + 1 < _Attacks.Length)
                            {
                                // From step 1 on, a roll above 90 (9 of 100) tries a combo switch
                                // before the normal next step.
                                if (Random.Range(0, 100) > 90 && CurAttackI >= 1)
                                {
                                    if (!TargetTF || !TargetTF.gameObject.activeSelf)
                                    {
                                        TargetTF = GetEnemyInComboAttack();
                                        if (TargetTF)
                                        {
                                            SetCOmboData();
                                        }
                                        else
                                        {
                                            // With no target in reach for the next step, the chain
                                            // ends. Ending after step 0 records preAttacktime, so
                                            // a new chain within 0.8 s starts at step 1.
                                            TargetTF = GetEnemyInAttackRange(CurAttackI + 1);
                                            if (!TargetTF)
                                            {
                                                base.transform.position = new Vector3(bip.position.x, base.transform.position.y, bip.position.z);
                                                _Animator.SetInteger("AttackI", -1);
                                                if (CurAttackI == 0)
                                                {
                                                    preAttacktime = Time.time;
                                                }
                                                SetMoveData();
                                            }
                                            else
                                            {
                                                CurAttackI += 1;
                                                _Animator.Play(attackname[CurAttackI], -1, 0);
                                                base.transform.position = new Vector3(bip.position.x, base.transform.position.y, bip.position.z);
                                                attackMove = false;
                                            }
                                        }

                                    }
                                    else
                                    {
                                        // A target in Defense or Bounded, or one that cannot be
                                        // comboed, gets the next chain step instead.
                                        if (TargetTF.canBeCombo && TargetTF._StateEnum != Enemy.StateEnum.Defense && TargetTF._StateEnum != Enemy.StateEnum.Bounded)
                                        {
                                            SetCOmboData();
                                        }
                                        else
                                        {
                                            CurAttackI += 1;
                                            _Animator.Play(attackname[CurAttackI], -1, 0);
                                            base.transform.position = new Vector3(bip.position.x, base.transform.position.y, bip.position.z);
                                            attackMove = false;
                                        }
                                    }

                                }
                                else
                                {
                                    if (!TargetTF || !TargetTF.gameObject.activeSelf)
                                    {
                                        TargetTF = GetEnemyInAttackRange(CurAttackI + 1);
                                        if (!TargetTF)
                                        {
                                            base.transform.position = new Vector3(bip.position.x, base.transform.position.y, bip.position.z);
                                            _Animator.SetInteger("AttackI", -1);
                                            if (CurAttackI == 0)
                                            {
                                                preAttacktime = Time.time;
                                            }
                                            SetMoveData();
                                        }
                                        else
                                        {
                                            CurAttackI += 1;
                                            _Animator.Play(attackname[CurAttackI], -1, 0);
                                            base.transform.position = new Vector3(bip.position.x, base.transform.position.y, bip.position.z);
                                            attackMove = false;
                                        }
                                    }
                                    else
                                    {
                                        if (TargetTF && TargetTF.gameObject.activeSelf)
                                        {
                                            CurAttackI += 1;
                                            _Animator.Play(attackname[CurAttackI], -1, 0);
                                            base.transform.position = new Vector3(bip.position.x, base.transform.position.y, bip.position.z);
                                            attackMove = false;
                                        }
                                        else
                                        {
                                            _Animator.SetInteger("AttackI", -1);
                                            if (CurAttackI == 0)
                                            {
                                                preAttacktime = Time.time;
                                            }
                                            SetMoveData();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The last step finished: snap to the body, play Move and end the
                                // chain. SetMoveData from Attack then sets the Move state.
                                Vector3 v3 = bip.position;
                                base.transform.position = new Vector3(v3.x, base.transform.position.y, v3.z);
                                _Animator.Play("Move", -1, 0);
                                attackMove = false;
                                if (CurAttackI == 0)
                                {
                                    preAttacktime = Time.time;
                                }
                                CurAttackI = -1;

                                SetMoveData();
                                MoveDirect = ThisTF.forward;
                            }
                        }

                    }
                }

            }
        }
    }
    bool isAttack;
    bool attackMove;
    bool shark;

    public GameObject skillEffect;

    public bool showdoor;
    public GameObject[] skillsound;
    /// <summary>
    /// Casts skill number skill. It refuses while winning, dead, already casting, stopped or
    /// paused, and during combo, leap, heavy and rage states. It also refuses while cooling down or
    /// short of MP. On success it spends MP, restarts the cooldown, stops the body and plays
    /// preSkill&lt;i&gt; or Skill&lt;i&gt;.
    /// </summary>
    public void SetSkill(int skill)
    {
        if (_StateEnum == StateEnum.Win)
        {
            return;
        }
        if(_StateEnum==StateEnum.Dead)
        {
            return;
        }
        if(_StateEnum==StateEnum.Skill)
        {
            return;
        }
        if(!Data.GameRun)
        {
            return;
        }
        if(pause)
        {
            return;
        }
        if(FightUI.fighUI)
        {
            FightUI.fighUI.canpause = true;
        }
        if (playclick == clickEnum.skillPoint)
        {
            playclick = clickEnum.all;
            GuideUI.self.guideTips[Data.guideCount].SetActive(false);
        }
        audio.clip = null;
        audio.Stop();
        if (_StateEnum != StateEnum.Skill && _StateEnum != StateEnum.ComboAttack && _StateEnum != StateEnum.LeapAttack &&
            _StateEnum != StateEnum.ViolentAttack && _StateEnum != StateEnum.HeavyHit &&
            _StateEnum != StateEnum.ViolentAttack && _playSkill[skill].curCDtime >= _playSkill[skill].skillCD && curMp >= _playSkill[skill].mp)
        {
            skillsound[skill].SetActive(true);
            // Zero starts the cooldown; CDshow counts it back up and updates the button.
            _playSkill[skill].curCDtime = 0;
            FightUI.fighUI.SetFalse(skill);
            UIManager.Self.skillCD[skill].fillAmount = 0;
            curMp -= _playSkill[skill].mp;
            UIManager.Self.playMpSlider.fillAmount = (float)curMp / MP;
            _Animator.SetFloat("Forward", -1f);
            _Animator.SetInteger("AttackI", -1);

            // A kinematic body is made dynamic first so its velocity can be zeroed.
            if (!ThisRigidbody.isKinematic)
            {
                ThisRigidbody.velocity = Vector3.zero;
            }
            else
            {
                ThisRigidbody.isKinematic = false;
                ThisRigidbody.velocity = Vector3.zero;
            }
            _StateEnum = StateEnum.Skill;
            CurAttackI = -1;
            CurSkillI = skill;
            if (_playSkill[skill].havaPre)
            {
                _Animator.Play("preSkill" + CurSkillI, -1, 0);

            }
            else
            {
                _Animator.Play("Skill" + CurSkillI, -1, 0);
            }
        }

    }
    /// <summary>
    /// Runs every Skill frame. It sets the weapon effect, lets the player or auto mode turn the
    /// hero, and moves forward at MoveSpeed unless the 3-unit ray from bodyCenter is blocked. It
    /// then handles the Skill&lt;i&gt; or preSkill&lt;i&gt; clip.
    /// </summary>
    void DoSkill()
    {
        if (weaponEffect)
        {
            weaponEffect.SetActive(_playSkill[CurSkillI].holdWeaponEffect);
        }
        // With RoteSpeed above zero, a held pointer re-aims MoveDirect at the layer-8 point under
        // it.
        if (_playSkill[CurSkillI].RoteSpeed > 0)
        {
            if (Input.GetMouseButton(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << 8))
                {
                    MoveDirect = hit.point - ThisTF.position;
                    MoveDirect.y = 0;

                }
            }
        }
        // A zero RoteSpeed makes this slerp a no-op, so the skill keeps its cast direction.
        if (MoveDirect != Vector3.zero)
        {
            if (!automatic)
            {

                ThisTF.rotation = Quaternion.Slerp(ThisTF.rotation, Quaternion.LookRotation(MoveDirect), _playSkill[CurSkillI].RoteSpeed * Tool.DeltaTime);
            }
        }
        if (automatic)
        {
            if (_playSkill[CurSkillI].RoteSpeed > 0)
            {
                if (_playSkill[CurSkillI].autorotate)
                {
                    ThisTF.Rotate(Vector3.up * 60 * Time.deltaTime);
                }
            }
        }
        if (!Physics.Raycast(bodyCenter.position, base.transform.forward, 3, 1))
        {
            ThisTF.Translate(Vector3.forward * _playSkill[CurSkillI].MoveSpeed * Tool.DeltaTime);
        }

        if (CurAnimatorStateInfo.IsName(skillName[CurSkillI]))
        {
            // Single-hit skill. Frames up to FireWithAima arm isSkill and show the aim marker. The
            // first frame past it fires once, before EndAnima. Past EndAnima the effects are put
            // away and the hero returns to Move.
            if (!_playSkill[CurSkillI].isDOT)
            {

                if (CurAnimatorStateInfo.normalizedTime > _playSkill[CurSkillI].changeTrailAnima && CurAnimatorStateInfo.normalizedTime < 1)
                {
                    if (_playSkill[CurSkillI].weaponEffect)
                    {
                        _playSkill[CurSkillI].weaponEffect.SetActive(true);
                    }
                }

                else
                {
                    if (CurAnimatorStateInfo.normalizedTime >= 1)
                    {
                        if (_playSkill[CurSkillI].weaponEffect)
                        {
                            _playSkill[CurSkillI].weaponEffect.SetActive(false);
                        }
                        if (skilldir)
                        {
                            skilldir.SetActive(false);
                        }
                    }
                }

                if (CurAnimatorStateInfo.normalizedTime <= _playSkill[CurSkillI].FireWithAima)
                {
                    if (_playSkill[CurSkillI].haveSkilldir)
                    {
                        skilldir.SetActive(true);
                        skilldir.transform.rotation = Quaternion.LookRotation(ThisTF.forward);
                    }
                    isSkill = true;
                }
                else
                {
                    if (CurAnimatorStateInfo.normalizedTime > _playSkill[CurSkillI].FireWithAima && isSkill && CurAnimatorStateInfo.normalizedTime < _playSkill[CurSkillI].EndAnima)
                    {
                        if (_playSkill[CurSkillI].haveSkilldir)
                        {
                            skilldir.SetActive(false);
                        }
                        for (int i = 0; i < _playSkill[CurSkillI].ShowEffectNoDisappear.Length; i++)
                        {
                            _playSkill[CurSkillI].ShowEffectNoDisappear[i].SetActive(true);
                        }
                        if (_playSkill[CurSkillI].selfEffect != null)
                        {
                            _playSkill[CurSkillI].selfEffect.SetActive(true);
                        }
                        for (int i = 0; i < _playSkill[CurSkillI].effect.Length; i++)
                        {

                            UIManager.Self.pool.Spawn(_playSkill[CurSkillI].effect[i], ThisTF.position, ThisTF.rotation);
                        }
                        if (!_playSkill[CurSkillI].isAncher)
                        {
                            if (_playSkill[CurSkillI].Distance > 0)
                            {
                                Enemy TempEnemy;
                                for (int i = 0; i < Data.Self._Enemys.Count; i++)
                                {
                                    TempEnemy = Data.Self._Enemys[i];
                                    distance = GetDistanceDisBody(TempEnemy.ThisTF, TempEnemy.BodyRadius);
                                    if (distance < _playSkill[CurSkillI].Distance)
                                    {
                                        Vector3 DirectV3 = TempEnemy.ThisTF.position - ThisTF.position;
                                        if (Vector3.Angle(DirectV3, ThisTF.forward) < _playSkill[CurSkillI].Angle * 0.5f)
                                        {
                                            // receiveEffect gets the edge distance as a fraction
                                            // of Distance, so an enemy whose edge is 3 units away
                                            // from a skill with Distance 6 gets 0.5.
                                            TempEnemy.receiveEffect(_playSkill[CurSkillI].specialEffect, distance / _playSkill[CurSkillI].Distance);
                                            TempEnemy.SetReceiveAttack(_playSkill[CurSkillI].damage, DirectV3.normalized * _playSkill[CurSkillI].Force,
                                               _playSkill[CurSkillI].enemyHurtType);
                                        }

                                    }
                                }
                                for (int i = 0; i < Data.Self._Batterys.Count; i++)
                                {
                                    TempEnemy = Data.Self._Batterys[i];
                                    distance = GetDistanceDisBody(TempEnemy.ThisTF, TempEnemy.BodyRadius);
                                    if (distance < _playSkill[CurSkillI].Distance)
                                    {
                                        Vector3 DirectV3 = TempEnemy.ThisTF.position - ThisTF.position;
                                        if (Vector3.Angle(DirectV3, ThisTF.forward) < _playSkill[CurSkillI].Angle * 0.5f)
                                        {
                                            TempEnemy.receiveEffect(_playSkill[CurSkillI].specialEffect, distance / _playSkill[CurSkillI].Distance);
                                            TempEnemy.SetReceiveAttack(_playSkill[CurSkillI].damage, DirectV3.normalized * _playSkill[CurSkillI].Force,
                                               _playSkill[CurSkillI].enemyHurtType);
                                        }

                                    }
                                }
                            }
                            isSkill = false;
                        }
                        else
                        {
                            for (int i = 0; i < _playSkill[CurSkillI].firePoints.Length; i++)
                            {
                                SkillBullet Bullet;
                                Bullet = UIManager.Self.pool.BulSpawn(_playSkill[CurSkillI].skillBullet, _playSkill[CurSkillI].firePoints[i].position, _playSkill[CurSkillI].firePoints[i].rotation)
                                    .GetComponent<SkillBullet>();
                                Bullet.initialize(_playSkill[CurSkillI].damage, (int)_playSkill[CurSkillI].Force, _playSkill[CurSkillI].enemyHurtType, _playSkill[CurSkillI].bloodDR);
                            }
                            isSkill = false;
                        }
                    }
                    // Skill ends: markers and effects are reset, CurSkillI goes back to 0 and Move
                    // restarts through SetMoveData.
                    if (CurAnimatorStateInfo.normalizedTime > _playSkill[CurSkillI].EndAnima)
                    {

                        if (skilldir)
                        {
                            skilldir.SetActive(false);
                        }
                        if (_playSkill[CurSkillI].weaponEffect)
                        {
                            _playSkill[CurSkillI].weaponEffect.SetActive(false);
                        }
                        if (weaponEffect)
                        {
                            weaponEffect.SetActive(true);
                        }
                        if (_playSkill[CurSkillI].selfEffect != null)
                        {
                            _playSkill[CurSkillI].selfEffect.SetActive(false);
                        }
                        CurSkillI = 0;
                        _Animator.Play("Move", -1, 0);
                        _StateEnum = StateEnum.Move;

                        MoveDirect = ThisTF.forward;
                        if (skillEffect)
                        {
                            skillEffect.SetActive(false);
                        }
                        SetMoveData();
                    }
                }
            }
            else
            {
                // Damage-over-time skill. The weapon effect follows changeTrailAnima. Inside the
                // FireWithAima to EndAnima window a tick fires whenever dotTime has run down, then
                // dotTime restarts from DotTime, so ticks land roughly DotTime apart.
                if (CurAnimatorStateInfo.normalizedTime > _playSkill[CurSkillI].changeTrailAnima)
                {
                    if (_playSkill[CurSkillI].weaponEffect)
                    {
                        _playSkill[CurSkillI].weaponEffect.SetActive(true);
                    }
                }
                else
                {
                    if (_playSkill[CurSkillI].weaponEffect)
                    {
                        _playSkill[CurSkillI].weaponEffect.SetActive(false);
                    }
                }
                if (CurAnimatorStateInfo.normalizedTime > _playSkill[CurSkillI].FireWithAima && CurAnimatorStateInfo.normalizedTime < _playSkill[CurSkillI].EndAnima)
                {
                    if (_playSkill[CurSkillI].selfEffect)
                    {
                        _playSkill[CurSkillI].selfEffect.SetActive(true);
                    }
                    if (dotTime <= 0)
                    {
                        isSkill = true;
                        dotTime = _playSkill[CurSkillI].DotTime;
                    }
                    else
                    {
                        dotTime -= Time.deltaTime;
                    }
                    if (isSkill)
                    {
                        if (_playSkill[CurSkillI].isAncher)
                        {

                            for (int i = 0; i < _playSkill[CurSkillI].firePoints.Length; i++)
                            {
                                SkillBullet Bullet;
                                Bullet = UIManager.Self.pool.BulSpawn(_playSkill[CurSkillI].skillBullet, _playSkill[CurSkillI].firePoints[i].position, _playSkill[CurSkillI].firePoints[i].rotation)
                                    .GetComponent<SkillBullet>();
                                Bullet.initialize(_playSkill[CurSkillI].damage, (int)_playSkill[CurSkillI].Force, _playSkill[CurSkillI].enemyHurtType, _playSkill[CurSkillI].bloodDR);
                            }
                            isSkill = false;
                        }
                        else
                        {

                            if (_playSkill[CurSkillI].Distance > 0)
                            {
                                Enemy TempEnemy;
                                for (int i = 0; i < Data.Self._Enemys.Count; i++)
                                {
                                    TempEnemy = Data.Self._Enemys[i];
                                    if ((distance = GetDistanceDisBody(TempEnemy.ThisTF, TempEnemy.BodyRadius)) < _playSkill[CurSkillI].Distance)
                                    {
                                        Vector3 DirectV3 = TempEnemy.ThisTF.position - ThisTF.position;
                                        // Enemies already in Hurt are skipped, so a tick does not
                                        // restart a hurt reaction still playing.
                                        if (Vector3.Angle(DirectV3, ThisTF.forward) < _playSkill[CurSkillI].Angle * 0.5f && TempEnemy._StateEnum != Enemy.StateEnum.Hurt)
                                        {
                                            TempEnemy.receiveEffect(_playSkill[CurSkillI].specialEffect, distance / _playSkill[CurSkillI].Distance);
                                            TempEnemy.SetReceiveAttack(_playSkill[CurSkillI].damage, DirectV3.normalized * _playSkill[CurSkillI].Force,
                                               _playSkill[CurSkillI].enemyHurtType);
                                        }

                                    }
                                }
                                for (int i = 0; i < Data.Self._Batterys.Count; i++)
                                {
                                    TempEnemy = Data.Self._Batterys[i];
                                    if ((distance = GetDistanceDisBody(TempEnemy.ThisTF, TempEnemy.BodyRadius)) < _playSkill[CurSkillI].Distance)
                                    {
                                        Vector3 DirectV3 = TempEnemy.ThisTF.position - ThisTF.position;
                                        if (Vector3.Angle(DirectV3, ThisTF.forward) < _playSkill[CurSkillI].Angle * 0.5f && TempEnemy._StateEnum != Enemy.StateEnum.Hurt)
                                        {
                                            TempEnemy.receiveEffect(_playSkill[CurSkillI].specialEffect, distance / _playSkill[CurSkillI].Distance);
                                            TempEnemy.SetReceiveAttack(_playSkill[CurSkillI].damage, DirectV3.normalized * _playSkill[CurSkillI].Force,
                                               _playSkill[CurSkillI].enemyHurtType);
                                        }

                                    }
                                }
                            }
                            for (int i = 0; i < _playSkill[CurSkillI].effect.Length; i++)
                            {
                                UIManager.Self.pool.Spawn(_playSkill[CurSkillI].effect[i], ThisTF.position, Quaternion.identity);
                            }
                            isSkill = false;
                        }
                    }


                }
                else
                {
                    // The skill ends past EndAnima. dotTime is reset to 0 so the next
                    // damage-over-time skill ticks on its first frame.
                    if (CurAnimatorStateInfo.normalizedTime > _playSkill[CurSkillI].EndAnima)
                    {
                        dotTime = 0;
                        if (_playSkill[CurSkillI].selfEffect)
                        {
                            _playSkill[CurSkillI].selfEffect.SetActive(false);
                        }
                        if (_playSkill[CurSkillI].selfEffect)
                        {
                            _playSkill[CurSkillI].selfEffect.SetActive(false);
                        }
                        if (_playSkill[CurSkillI].weaponEffect)
                        {
                            _playSkill[CurSkillI].weaponEffect.SetActive(false);
                        }
                        CurSkillI = 0;
                        if (skilldir)
                        {
                            skilldir.SetActive(false);
                        }

                        _StateEnum = StateEnum.Move;

                        MoveDirect = ThisTF.forward;
                        if (skillEffect)
                        {
                            skillEffect.SetActive(false);
                        }
                        SetMoveData();
                    }

                }
            }
        }
        else
        {
            // preSkill phase. It shows the pre objects once, lets a held pointer aim, and turns on
            // the show camera once per rise past 0.8.
            if (CurAnimatorStateInfo.IsName("preSkill" + CurSkillI))
            {
                if (!isSkill)
                {
                    for (int i = 0; i < _playSkill[CurSkillI].skillPreObj.Length; i++)
                    {
                        _playSkill[CurSkillI].skillPreObj[i].SetActive(true);
                    }
                    isSkill = true;
                }
                if (Input.GetMouseButton(0))
                {
                    if (_playSkill[CurSkillI].haveSkilldir)
                    {
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        RaycastHit hit;
                        if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << 8))
                        {
                            MoveDirect = hit.point - ThisTF.position;
                            MoveDirect.y = 0;
                        }
                        base.transform.rotation = Quaternion.LookRotation(MoveDirect);
                    }
                }
                if (_playSkill[CurSkillI].showCamera)
                {
                    if (CurAnimatorStateInfo.normalizedTime > 0.8f)
                    {
                        if (showSkillCamera)
                        {
                            _playSkill[CurSkillI].showCamera.SetActive(true);
                            showSkillCamera = false;
                        }
                    }
                    else
                    {
                        showSkillCamera = true;
                    }
                }
            }
        }
    }
    bool showSkillCamera;
    public GameObject missPre;
    /// <summary>
    /// Spawns the miss label two units above the head, converted from world to screen through the
    /// main camera, then into the UI camera.
    /// </summary>
    public void showMiss()
    {
        GameObject missPos;
        Vector3 pos = Camera.main.WorldToScreenPoint(head.position + Vector3.up * 2);//人物对应在屏幕中的坐标  
        Vector3 pos1 = UIManager.Self.UICamera.ScreenToWorldPoint(pos);//把屏幕里的人坐标转换为NGUI中坐标  
        missPos = UIManager.Self.pool.Spawn(missPre, Vector3.zero, Quaternion.identity).gameObject;
        missPos.SetActive(true);
        missPos.transform.SetParent(UIManager.Self.GamePanelObj.transform);
        missPos.transform.position = new Vector3(pos1.x, pos1.y, 0);
        missPos.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// Puts the same material on every skinned and plain mesh of the body. SetViolent uses it to
    /// enter rage and SetUpdateCheck to leave it.
    /// </summary>
    void changeMaterial(Material material)
    {
        for (int i = 0; i < bodys.Length; i++)
        {
            bodys[i].material = material;
        }
        for (int i = 0; i < bodysMesh.Length; i++)
        {
            bodysMesh[i].material = material;
        }
    }
    /// <summary>
    /// Raises CurViolentNum by one and holds it at MaxViolentNum.
    /// </summary>
    void SetAddViolent()
    {
        CurViolentNum += 1;

        if (CurViolentNum > MaxViolentNum)
        {
            CurViolentNum = MaxViolentNum;
        }
    }
    float recover;
    private int curLevel;
    /// <summary>
    /// Per-frame cooldowns for the user-controlled hero. Each cooling skill advances and fills its
    /// button, with 4 of 8 s showing 0.5. A ready skill is enabled if MP allows, or marked short of
    /// MP otherwise. It also lowers comboCD and applies regeneration once per second.
    /// </summary>
    void CDshow()
    {
        if (FightUI.fighUI)
        {
            for (int i = 0; i < _playSkill.Length; i++)
            {
                if (_playSkill[i].curCDtime < _playSkill[i].skillCD)
                {
                    FightUI.fighUI.setCD(i);
                    _playSkill[i].curCDtime += Time.deltaTime;
                    UIManager.Self.skillCD[i].fillAmount = _playSkill[i].curCDtime / _playSkill[i].skillCD;
                }
                else
                {
                    if (_playSkill[i].mp <= curMp)
                    {
                        FightUI.fighUI.SetTrue(i);
                        FightUI.fighUI.MPLess[i].SetActive(false);
                    }
                    else
                    {
                        FightUI.fighUI.MPLess[i].SetActive(true);
                        FightUI.fighUI.NotOverTime[i].SetActive(false);
                    }
                }
            }

        }
        comboCD -= Time.deltaTime;

        // The tick fires on the first frame at or past 1 s and restarts from 0, dropping any
        // overshoot.
        if (recover < 1)
        {
            recover += Time.deltaTime;
        }
        else
        {
            AddHp(CurHpRecover);
            AddMp(CurMpRecover);
            recover = 0;
        }

    }

    public GameObject dir;

    /// <summary>
    /// Shows weapon i, wrapping with modulo over weapons.Length, and the matching effects. All
    /// other weapons and effects are hidden first.
    /// </summary>
    public void changeweapon(int i)
    {
        for (int j = 0; j < weapons.Length; j++)
        {
            weapons[j].SetActive(false);
        }
        for (int ii = 0; ii < leftWpEffects.Length; ii++)
        {
            leftWpEffects[ii].SetActive(false);
        }
        for (int j = 0; j < rightWpEffects.Length; j++)
        {
            rightWpEffects[j].SetActive(false);
        }
        weapons[i % weapons.Length].SetActive(true);
        if (leftWpEffects.Length > 0)
        {
            leftWpEffects[i % weapons.Length].SetActive(true);
        }
        if (rightWpEffects.Length > 0)
        {
            rightWpEffects[i % weapons.Length].SetActive(true);
        }
    }
    /// <summary>
    /// Recomputes every damage from CurrAtm.attack plus a bonus. With attack 100 and bonus 20, a
    /// step with damage_base 0.8 gets 96. Each call starts from the base attack, so repeated calls
    /// do not stack.
    /// </summary>
    public void adddamage(int damage)
    {
        int u_attack = FigureInterface.CurrAtm.attack + damage;
        for (int i = 0; i < _Attacks.Length; i++)
        {
            _Attacks[i].damage = (int)(u_attack * _Attacks[i].damage_base);
        }
        for (int a = 0; a < _playSkill.Length; a++)
        {
            _playSkill[a].damage = (int)(_playSkill[a].damage_base*u_attack);
        }
        _ViolentAttack.damage = (int)(_ViolentAttack.damageBase* u_attack);
        _HeavyAttack.damage = (int)(_HeavyAttack.damage_base* u_attack);
    }
    /// <summary>
    /// Resets stats for a run. Every skill is made ready, all damages are rebuilt from
    /// CurrAtm.attack, and maximum HP and MP are copied. Endless mode restores the saved HP, MP and
    /// rage, defaulting to full HP and MP and empty rage; other modes start full with no rage.
    /// </summary>
    public void DataInstatiate()
    {

        for (int i = 0; i < _playSkill.Length; i++)
        {
            // 1000000 is above any cooldown length, so every skill starts ready and its button
            // full.
            _playSkill[i].curCDtime = 1000000;
            UIManager.Self.skillCD[i].fillAmount = 1;
        }
        for (int i = 0; i < _Attacks.Length; i++)
        {
            _Attacks[i].damage = (int)(FigureInterface.CurrAtm.attack * _Attacks[i].damage_base);
        }
        for (int a = 0; a < _playSkill.Length; a++)
        {
            _playSkill[a].damage = (int)(_playSkill[a].damage_base * FigureInterface.CurrAtm.attack);
        }
        _ViolentAttack.damage = (int)(_ViolentAttack.damageBase * FigureInterface.CurrAtm.attack);
        _HeavyAttack.damage = (int)(_HeavyAttack.damage_base * FigureInterface.CurrAtm.attack);
        HP = FigureInterface.CurrAtm.hp;
        MP = FigureInterface.CurrAtm.mp;
        CurHpRecover = FigureInterface.atm.addhp*0;
        CurMpRecover = FigureInterface.atm.addmp*0;

        if (PlayerManager.playmanager.isEndLess)
        {
            curHp = PlayerPrefs.GetInt("Player" + PlayerManager.playmanager.curPlayer, HP);
            curMp = PlayerPrefs.GetInt("PlayerMp" + PlayerManager.playmanager.curPlayer, MP);
            curViolent = PlayerPrefs.GetInt("PlayerVt" + PlayerManager.playmanager.curPlayer, 0);
        }
        else
        {
            curHp = HP;
            curMp = MP;
            curViolent = 0;
        }
        UIManager.Self.violentBar.fillAmount = (float)curViolent / playViolent;

    }
    /// <summary>
    /// Heals by hp and caps at HP, then updates the HUD slider.
    /// </summary>
    public void AddHp(int hp)
    {
        curHp = Mathf.Min(curHp + hp, HP);
        UIManager.Self.playHpSlider.fillAmount = (float)curHp / HP;
    }
    public void AddCoin(int coin)
    {
        playcoins += coin;
    }
    /// <summary>
    /// Restores MP by mp, caps at MP and updates the HUD slider.
    /// </summary>
    public void AddMp(int mp)
    {
        curMp = Mathf.Min(curMp + mp, MP);
        UIManager.Self.playMpSlider.fillAmount = (float)curMp / MP;
    }
    /// <summary>
    /// Shows the arrow toward the first enemy in the list, not the nearest one, and only while the
    /// hero is in Idle or Move.
    /// </summary>
    public void showDir()
    {
        if (_StateEnum == StateEnum.Idle || _StateEnum == StateEnum.Move)
        {
            dir.SetActive(true);
            if (Data.Self._Enemys.Count > 0)
            {
                Vector3 v = Data.Self._Enemys[0].ThisTF.position - ThisTF.position;
                v.y = 0;
                dir.transform.rotation = Quaternion.LookRotation(v);
            }
        }
        else
        {
            dir.SetActive(false);
        }
    }
}
