/*
 * Runs one enemy as a per-frame state machine. It picks a target (the player or the guarder),
 * moves toward it, attacks, casts skills, reacts to hits, burrows, freezes and dies, reading the
 * current animation clip's normalized time to time each phase. OnEnable resets the enemy,
 * registers it in a Data list chosen by enemyType and derives HP, damage and skill weights through
 * data_instatiate. OnDisable unregisters it. Update applies the pause and game-running gates,
 * refreshes the health bar and screen bounds, then calls updateState, whose switch on _StateEnum
 * hands work to doAttack, doBossAttack, doSkill, doHideRun or WaitToDestroy. SetReceiveAttack,
 * cutjump, setCutted and receiveEffect are the public entry points for incoming hits, and they set
 * the state that the next updateState reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Relies on inspector-assigned ThisCapsuleCollider, ThisRigidbody, head, bodyCenter, bip and
/// shadow, which the state code reads without checks. ThisTF and _Animator are filled in Awake, so
/// nothing may use them before Awake runs.
/// </summary>
public class Enemy : MonoBehaviour
{

    /// <summary>
    /// Four renderer groups let material swaps treat the body and the rest apart. Body skinned
    /// meshes go back to bodynormal, and non-body skinned meshes and renderers go back to
    /// notbodyMaterial. Flash effects write all four groups.
    /// </summary>
    public Renderer[] renders;
    public Renderer[] notbodyrenders;
    public SkinnedMeshRenderer[] bodyskinnes;
    public SkinnedMeshRenderer[] notbodyskinnes;
    public EnemyType enemyType;
    [NonSerialized]
    public Transform ThisTF;
    public Rigidbody ThisRigidbody;
    public Collider ThisCapsuleCollider;
    public Animator _Animator;
    /// <summary>
    /// Percent chance, rolled when a normalHurt clip has played to 1.2 of its length, that the
    /// enemy burrows into Hide instead of going back to Idle. A value of 0 never burrows and 100
    /// always does.
    /// </summary>
    [Range(0, 100)]
    public int hidechance;
    public float WalkSpeed;
    public float RunSpeed;
    /// <summary>
    /// Copied from _Levels.MissRate in data_instatiate. SetReceiveAttack weighs it against the
    /// player's HitRate to decide whether a hit is dodged.
    /// </summary>
    private float missRate;
    public float MissKeepTime;
    /// <summary>
    /// Decremented at the very top of Update, before any pause or game-running check, so a miss
    /// window keeps running out while the game is paused.
    /// </summary>
    private float misstime;
    /// <summary>
    /// Percent chance that a hit the enemy survives makes it counterattack at once instead of
    /// playing a hurt clip.
    /// </summary>
    public float beatbackRate;
    [Tooltip("技能属性")]
    public Skill[] skills;
    public BossProp[] bossprops;
    public AttackClass[] _Attacks;
    [Tooltip("升级属性")]
    public LevelClass _Levels;

    public GameObject HurtNumOgj;
    public GameObject[] HurtEffectObjs;
    public DefenseClass _Defense;
    public DeadClass _Dead;
    public HurtClass _Hurt;
    public int CurLevel;
    /// <summary>
    /// CurHp is the live health and HP the maximum. data_instatiate sets both, both health bars
    /// show CurHp / HP, and AddHp never raises CurHp past HP.
    /// </summary>
    private int CurHp;
    [HideInInspector]
    public int HP;
    private int TotalAttackWeight;
    /// <summary>
    /// Index into _Attacks and into the "Attack{n}" clip names. Ordinary enemies pick it at random
    /// for each attack. Boss and BattlePlayer types start at 0, and doBossAttack steps it up
    /// through a combo.
    /// </summary>
    private int CurAttackI;
    [HideInInspector]
    public int CurSkillI;
    private int CurHurtI;
    public float AttackCD;
    /// <summary>
    /// Base delay between boss skill casts. skillcdJudge is this value times a random 0.9 to 1.5,
    /// re-rolled on enable and after each cast. For example, skillCD 10 waits somewhere from 9 to
    /// 15 seconds.
    /// </summary>
    public float skillCD;
    /// <summary>
    /// Mana loaded into curmp on enable. Each cast subtracts its Skill.mp, and a skill whose mp
    /// exceeds curmp can't start.
    /// </summary>
    public int skillMp;
    private float skillcdJudge;
    /// <summary>
    /// Grows every updateState frame. Starting an attack from Idle or Walk needs it at or above
    /// AttackCD and resets it to 0. OnEnable presets it to AttackCD, so the first attack needs no
    /// wait.
    /// </summary>
    private float CurAttackCD;
    public Transform TargetTF;
    /// <summary>
    /// Flattened direction to the target, rebuilt by SetRotationToTarget. The hurt handler also
    /// loads a random offset into it right before setdodge, which then faces along it.
    /// </summary>
    private Vector3 MoveDirect;
    public Transform bodyCenter;
    /// <summary>
    /// doSkill and doAttack look these clip names up by index, so those paths only cover indexes 0
    /// to 3.
    /// </summary>
    private string[] skillName = new string[] { "Skill0", "Skill1", "Skill2", "Skill3" };
    private string[] attackName = new string[] { "Attack0", "Attack1", "Attack2", "Attack3" };
    /// <summary>
    /// Behaviour mode that updateState switches on each frame. Some values also gate other paths.
    /// Dead and BossShow keep updating while the game is stopped. BeComboAttacked keeps its
    /// animation running during a pause. Dead, Dodge, Defense, Hide and Bounded change how
    /// SetReceiveAttack treats a hit.
    /// </summary>
    public enum StateEnum
    {
        Idle,
        Walk,
        Run,
        Attack,
        Hurt,
        HurtFly,
        Defense,
        Dead,
        Hide,
        Bounded,
        Appear,
        Skill,
        BeComboAttacked,
        RandomRun,
        BossShow,
        AutoDestroy,
        Dodge,
        Cutted,
        MissTarget,
    }
    public StateEnum _StateEnum;
    public bool IsMove;
    public bool IsAttack;
    /// <summary>
    /// Arming latch for a one-shot hit. It is set while the clip is before FireWithAima and cleared
    /// on the frame the hit lands, so each clip play lands once. Repeating attacks re-arm it every
    /// dotTime.
    /// </summary>
    private bool isAttack;
    public bool IsDead;
    private bool IsWaitDead;
    public bool IsSkill;
    public enum MoveDir
    {
        Left, Right, Front, None
    }
    /// <summary>
    /// Shared accumulator for repeating damage ticks in doSkill, doAttack and doBossAttack. The end
    /// of a skill and skillrest put it back to 0.
    /// </summary>
    private float dotTime;
    public bool IsDefense;
    public float CurDefenseTime;
    private bool IsWillDefenseEffect;
    /// <summary>
    /// Subtracted from centre distance in GetDistanceDisBody, so distance measures to the enemy's
    /// outline rather than its pivot.
    /// </summary>
    public float BodyRadius;

    public Material bodynormal;
    public Material notbodyMaterial;
    public Material hittedMaterial;
    public Material skillPreFlashMaterial;
    public Material iceMaterial;
    public IceEffect iceEffect;
    /// <summary>
    /// Seconds left in the frozen Bounded state. It counts down in updateState and is set back to
    /// 10 on enable, on each freeze and on thaw.
    /// </summary>
    public float BoundedTime;
    public GameObject boundedHiteffect;
    /// <summary>
    /// Radius around the player that wakes an enemy waiting, frozen, in the Appear state.
    /// </summary>
    public float apearR;
    /// <summary>
    /// When true, a hit outside Bounded makes the rigidbody non-kinematic and pushes it with the
    /// hit's horizontal force.
    /// </summary>
    public bool canBeAttackAway;
    public GameObject appearEffect;

    /// <summary>
    /// Static, so one flag pauses every enemy together. siglepause holds only this enemy, and
    /// Update returns before doing any work while it is set.
    /// </summary>
    public static bool pause = false;
    public bool canmove = true;
    public static bool showDir = false;
    public bool siglepause = false;
    /// <summary>
    /// When false, every hit the enemy survives plays the normal hurt reaction, whatever launch or
    /// knock-down hurt type the hit carries.
    /// </summary>
    public bool canBeCombo;
    /// <summary>
    /// 钻地相关
    /// </summary>
    public GameObject hideEffect;
    public Transform hideEffectPoint;
    public AnimationCurve enemyHurtCure;
    public Transform bip;
    public Transform head;
    public GameObject shadow;
    /// <summary>
    /// Marks a kamikaze walker. It walks to stopDistance, and once in attack range, or after its
    /// attack clip ends, it switches to AutoDestroy, flashes and explodes.
    /// </summary>
    public bool isAutoDestroy;
    public float destroytime;
    /// <summary>
    /// While positive, SetRotationToTarget stops steering toward the target and counts it down
    /// instead, so a sidestep turn in Walk can carry the enemy around an obstacle. Each sidestep
    /// sets it to 0.5 seconds.
    /// </summary>
    public float avoidObstacleTime;
    [HideInInspector]
    public bool iscutted;
    private MoveDir movedir;
    public bool hasAppear;
    public bool isinScreen;
    /// <summary>
    /// Marks a boss. Its health goes to the shared UI bar instead of a floating slider, its death
    /// can win a KillBoss level, and in KillBoss levels judgeInScreen plays its intro once.
    /// </summary>
    public bool showUIblood;
    public GameObject bloodPfe;
    /// <summary>
    /// Pooled slider that follows the head. It is released (deactivated and nulled) whenever it is
    /// hidden or the enemy dies, and showBlood spawns another on demand.
    /// </summary>
    private Slider bloodUI;
    /// <summary>
    /// Distance from this enemy's centre to the guarder's edge: centre distance minus the guarder's
    /// radius. It is refreshed with distance every sixth frame and starts at 10000, so the guarder
    /// can't draw the enemy before the first real measurement.
    /// </summary>
    public float distanceToGuarder;
    /// <summary>
    /// Seconds spent on the current target. updateState uses it to move the enemy's attention
    /// between the player and the guarder.
    /// </summary>
    public float GuarderTime;
    /// <summary>
    /// Distance to the player minus BodyRadius. It is refreshed every sixth frame, or every tenth
    /// for boxes. It starts at 1000, so a freshly enabled enemy treats the player as far away until
    /// the first measurement.
    /// </summary>
    public float distance;
    public float stopDistance;
    /// <summary>
    /// Normalized time of the current base-layer clip. It is read once per updateState and times
    /// every attack, skill and burrow phase. It passes 1 each time the clip's length has elapsed.
    /// </summary>
    private float clipTime;
    private float curskillTime;
    /// <summary>
    /// Remaining mana. Each cast subtracts from it, and only OnEnable sets it back to skillMp.
    /// </summary>
    private float curmp;
    private float targetDistance;
    /// <summary>
    /// Current burrow waypoint: one of the player's AIPoints picked at random, or the player's
    /// position once the burrow turns to chase.
    /// </summary>
    private Vector3 hideMoveDir;
    public float hideTime;
    private float curHidetime;
    /// <summary>
    /// Time spent underground in the current wander phase. Once it reaches curHidetime, a random
    /// 0.85 to 1.25 multiple of hideTime, the burrower turns toward the player.
    /// </summary>
    private float hidetimed;
    private bool changehidematerial;
    public Material hideMaterial;
    /// <summary>
    /// Chooses how a burrow ends near the player: a HideAttack lunge within 5 units, or otherwise a
    /// JumpOut within 30 units.
    /// </summary>
    public bool havaHideAttack;
    /// <summary>
    /// Latches the HideAttack hit so it lands at most once per lunge.
    /// </summary>
    private bool hideattack;
    /// <summary>
    /// Set once the dash or impulse of the current cast has been applied, so it happens only on the
    /// first frame past fireAnima.
    /// </summary>
    private bool isSkill;
    private bool showPre;
    /// <summary>
    /// Set once a repeating skill has shown its visual effects, so they spawn once per cast while
    /// the damage ticks repeat.
    /// </summary>
    private bool isdot;
    /// <summary>
    /// Set once the current skill tick has landed. Repeating skills clear it after dotTime to allow
    /// the next tick.
    /// </summary>
    private bool isDodamage;
    private float skillspeed;
    private bool attackMove;
    private bool dotattack;
    /// <summary>
    /// Idle and Run compare target distance with these radii. Beyond runR the enemy runs, between
    /// attackR and runR it walks, and inside attackR it attacks.
    /// </summary>
    public float runR;
    public float attackR;
    public GameObject violentPrefab;
    private float skillflashtime;
    private bool skillflashJudge;
    [Serializable]
    public class DMove
    {
        public float moveSpeed;
        public float stopDistance;
    }
    [Serializable]
    public class Damage
    {
        public float Force;
        public int damgage;
    }
    [Serializable]
    public class Anima
    {
        public float FireWithAima;
        public float EndWithAnim;
    }
    [Serializable]
    public class HurtClass
    {
        public AnimationCurve downCurve;
        public AnimationCurve flyCurve;
        public float HurtHigh;
        public float hurtSpeed;
        public float downSpeed;
        public float DownendAnima;
        public float normalendAnima;
    }
    [Serializable]
    public class AttackClass
    {
        public int hurtType;
        public DMove domove;
        public Damage dodamage;
        public Anima doanima;
        public float Angle;
        public GameObject attactPrefab;
        public bool isAncher;
        public bool isDot;
        public float dotTime;
        public Transform[] attackPoints;
        public float Distance;
        public int Weight;
        [Tooltip("攻击伤害系数")]
        public float attackDamageBase;
        public GameObject[] selfEffect;
        public GameObject[] effects;
    }
    [Serializable]
    public class LevelClass
    {
        [Tooltip("血量初始值")]
        public int Hp;
        [Tooltip("血量成长")]
        public int addHp;
        [Tooltip("伤害初始值")]
        public int dagame;
        [Tooltip("成长攻击")]
        public int adddamage;
        [Tooltip("闪避几率")]
        public int MissRate;
    }
    [Serializable]
    public class DeadClass
    {
        public GameObject EffectObj;
        public GameObject[] selfeffect;
        public int EffectNum;
        public float EffectCD;
        public bool IsRange;
    }
    [Serializable]
    public class DefenseClass
    {
        [Range(0, 100)]
        public int Chance;
        public float Force;
        [Range(0, 0.9f)]
        public float EffectWithAima;
        public float DefenseTime = 3;
        public Transform EffectTF;
    }
    [Serializable]
    public class Skill
    {
        public float skillcd;
        /// <summary>
        /// Per-skill cooldown counted down every updateState frame for all skills, even while
        /// another is casting. Starting the skill sets it to skillcd.
        /// </summary>
        public float curskillcd;
        public int mp;
        public int skillprobability;
        [HideInInspector]
        public float probability;
        public float stopSkill;
        public float canSkill;
        public bool havaSkillPre;
        public GameObject[] preskills;
        public bool isAncher;
        public bool isDot;
        public float dotTime;
        public float SkillMove;
        public float fireAnima;
        public float damageAnima;
        public float endAnima;
        /// <summary>
        /// Duration in seconds of the DOTween dash that closes in on the target at the start of the
        /// cast.
        /// </summary>
        public float yieldMove;
        [HideInInspector]
        public int damage;
        [Tooltip("技能伤害系数")]
        public float skillDamageBase;
        public float angle;
        public float distance;
        public float force;
        /// <summary>
        /// Gap the dash leaves between the enemy and its target.
        /// </summary>
        public float Move;
        public GameObject bullet;
        public Transform[] points;
        public GameObject[] selfEffect;
        public GameObject[] effects;
        /// <summary>
        /// Each entry is spawned twice at the player's position when an anchored skill fires, and
        /// each copy gets the skill's damage.
        /// </summary>
        public GameObject[] AoeGmae;
    }
    [Serializable]
    public class BossProp
    {
        public GameObject prop;
        public int Proppablity;
        [HideInInspector]
        public float probability;
    }
    /// <summary>
    /// Caches the transform and the first child Animator, which every later call uses.
    /// </summary>
    void Awake()
    {
        ThisTF = transform;
        _Animator = GetComponentInChildren<Animator>();
    }
    /// <summary>
    /// Derives level-scaled stats and cumulative weights. OnEnable calls it each time the object is
    /// enabled, before anything reads HP or damage.
    /// </summary>
    public void data_instatiate()
    {
        // skillp totals the skill weights, and probability becomes a running sum. For example,
        // weights 30, 50, 20 give 30, 80, 100, with skillp 100.
        skillp = 0;
        for (int i = 0; i < skills.Length; i++)
        {
            skillp += skills[i].skillprobability;
        }
        for (int i = 0; i < skills.Length; i++)
        {
            if (i == 0)
            {
                skills[i].probability = skills[i].skillprobability;
            }
            else
            {
                skills[i].probability = skills[i - 1].probability + skills[i].skillprobability;
            }
        }
        // The same running-sum build for boss drops. Weights 10 and 40 give probability 10 and 50,
        // with propscount 50.
        propscount = 0;
        for (int i = 0; i < bossprops.Length; i++)
        {
            propscount += bossprops[i].Proppablity;
        }
        for (int i = 0; i < bossprops.Length; i++)
        {
            if (i == 0)
            {
                bossprops[i].probability = bossprops[i].Proppablity;
            }
            else
            {
                bossprops[i].probability = bossprops[i - 1].probability + bossprops[i].Proppablity;
            }
        }
        // Full health at this level, for example Hp 100, addHp 20 and CurLevel 3 give 160 for both
        // HP and CurHp.
        HP = CurHp = _Levels.Hp + _Levels.addHp * CurLevel;
        missRate = _Levels.MissRate;
        for (int i = 0; i < _Attacks.Length; i++)
        {
            // Damage is (base + growth × level) × the attack's multiplier, truncated toward zero.
            // For example, dagame 10, adddamage 2, CurLevel 3 and attackDamageBase 1.5 give
            // (int)(16 × 1.5) = 24.
            _Attacks[i].dodamage.damgage = (int)((_Levels.dagame + _Levels.adddamage * CurLevel) * _Attacks[i].attackDamageBase);
        }
        for (int i = 0; i < skills.Length; i++)
        {
            skills[i].damage = (int)((_Levels.dagame + _Levels.adddamage * CurLevel) * skills[i].skillDamageBase);
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void OnEnable()
    {
        canmove = true;
        showbossCamera = false;
        isInCut = false;
        movedir = MoveDir.Front;
        CurAttackI = 0;
        BoundedTime = 10;
        // Rolls the first wait before a skill, so enemies enabled together don't all cast at the
        // same moment.
        skillcdJudge = UnityEngine.Random.Range(0.9f, 1.5f) * skillCD;
        curmp = skillMp;
        ThisCapsuleCollider.enabled = true;
        pause = false;
        siglepause = false;
        for (int i = 0; i < bodyskinnes.Length; i++)
        {
            bodyskinnes[i].material = bodynormal;
        }
        for (int i = 0; i < notbodyskinnes.Length; i++)
        {
            notbodyskinnes[i].material = notbodyMaterial;
        }
        for (int i = 0; i < notbodyrenders.Length; i++)
        {
            notbodyrenders[i].material = notbodyMaterial;
        }
        // The enemy joins exactly one shared list by type. OnDisable removes it from the same
        // list, so enemyType must not change while the enemy is active.
        if (enemyType == EnemyType.Paotai)
        {
            Data.Self._Batterys.Add(this);
        }
        else if (enemyType == EnemyType.Box)
        {
            Data.Self._Boxs.Add(this);
        }
        else
        {
            Data.Self._Enemys.Add(this);
        }
        IsDead = false;
        IsMove = true;
        IsDefense = false;
        IsWaitDead = true;
        CurAttackCD = AttackCD;
        // Large sentinel distances hold until updateState's first sixth-frame measurement. With
        // them, Idle sends the enemy toward the player, and the guarder comparison can't fire.
        distance = 1000;
        distanceToGuarder = 10000;
        if (Player.Self)
        {
            TargetTF = Player.Self.ThisTF;
            // The first burrow waypoint is the player's first AI point, so AIPoints must have at
            // least one entry when a Player exists.
            hideMoveDir = Player.Self.AIPoints[0].position;
        }
        curHidetime = hideTime;
        // Must run before the random CurSkillI pick and before any health bar reads HP, because it
        // sets HP and the skill weights.
        data_instatiate();
        CurSkillI = UnityEngine.Random.Range(0, skills.Length);
        if (_Defense.EffectTF)
        {
            _Defense.EffectTF.gameObject.SetActive(false);
        }
        if (iceEffect)
        {
            iceEffect.frameGO.SetActive(false);
            iceEffect.meshSHow(true);
        }
        if (hideMaterial != null)
        {
            for (int i = 0; i < bodyskinnes.Length; i++)
            {
                bodyskinnes[i].material = bodynormal;
            }
        }
        // An Appear enemy waits frozen on its first frame until the player comes within apearR,
        // which updateState checks.
        if (_StateEnum == StateEnum.Appear)
        {
            _Animator.speed = 0;
        }
    }
    /// <summary>
    /// Every death path ends by deactivating the object. This hides the slider, leaves the state at
    /// Appear for enemies with hasAppear (so they freeze again on the next enable) or at Idle, and
    /// unregisters the enemy from the list OnEnable chose.
    /// </summary>
    void OnDisable()
    {
        if (bloodUI)
        {
            bloodUI.gameObject.SetActive(false);
        }
        if (hasAppear)
        {
            _StateEnum = StateEnum.Appear;
        }
        else
        {
            _StateEnum = StateEnum.Idle;
        }
        if (enemyType == EnemyType.Box)
        {
            Data.Self._Boxs.Remove(this);
        }
        else if (enemyType != EnemyType.Paotai)
        {
            Data.Self._Enemys.Remove(this);
        }
        else
        {
            Data.Self._Batterys.Remove(this);
        }
    }
    // Use this for initialization
    void Start()
    {
    }
    /// <summary>
    /// Shows or hides one of two health bars. Ordinary enemies get a pooled slider projected above
    /// the head. Enemies with showUIblood drive the shared boss bar, which this method turns on but
    /// never hides.
    /// </summary>
    void showBlood(bool show)
    {
        if (!showUIblood)
        {
            // Floating bars are updated only while the follow camera's main camera object is
            // active. Otherwise the slider stays as it was.
            if (CameraFollow.follow.mainCamera.activeSelf)
            {
                if (show && CurHp > 0)
                {
                    // Projects a point 1.5 units above the head through the main camera to the
                    // screen, then back into the UI camera's world space. The z is flattened so
                    // the slider sits on the UI plane.
                    var point = Camera.main.WorldToScreenPoint(head.position + Vector3.up * 1.5f);
                    var uiPos = UIManager.Self.UICamera.ScreenToWorldPoint(point);
                    if (!bloodUI)
                    {
                        bloodUI = UIManager.Self.pool.SliSpawn(bloodPfe, Vector3.zero, Quaternion.identity);
                        bloodUI.transform.SetParent(UIManager.Self.GamePanelObj.transform);
                        bloodUI.transform.localScale = Vector3.one;
                    }
                    bloodUI.transform.position = new Vector3(uiPos.x, uiPos.y, 0);
                    // Fill fraction, e.g. 40 of 160 HP gives 0.25. The multiply by 1f forces float
                    // division.
                    bloodUI.value = CurHp * 1f / HP;
                }
                else
                {
                    // Hiding releases the slider and nulls it, so the next show spawns a fresh one
                    // from the pool.
                    if (bloodUI)
                    {
                        bloodUI.gameObject.SetActive(false);
                        bloodUI = null;
                    }
                }
            }
        }
        else
        {
            // The first call turns on the boss bar and sets the boss name. Later calls only update
            // the fill.
            if (!UIManager.Self.enemyblood.gameObject.activeSelf)
            {
                UIManager.Self.enemyblood.gameObject.SetActive(true);
                FightUI.fighUI.SetBossName();
            }
            UIManager.Self.UIbloodshow(CurHp * 1f / HP);
        }
    }
    public bool isShowBlood;
    /// <summary>
    /// Per-frame entry point. Guards run in a fixed order: game not running, single pause, box
    /// type, player already won, global pause. Only after all of them does the enemy refresh bars,
    /// screen state and bounds, then run updateState.
    /// </summary>
    void Update()
    {
        misstime -= Time.deltaTime;
        // While the game is stopped, only dying enemies and the boss intro keep running, so a
        // death or the intro can finish.
        if (!Data.GameRun && _StateEnum != StateEnum.Dead && _StateEnum != StateEnum.BossShow)
        {
            showBlood(false);
            return;
        }
        if (siglepause)
        {
            return;
        }
        // Boxes run no AI. They only refresh their distance to the player every tenth frame and
        // return.
        if (enemyType == EnemyType.Box)
        {
            if (Tool.FrameCount % 10 == 0)
            {
                distance = Vector3.Distance(ThisTF.position, Player.Self.ThisTF.position);
            }
            return;
        }
        if (Player.Self && Player.Self._StateEnum == Player.StateEnum.Win && _StateEnum != StateEnum.Dead)
        {
            return;
        }
        // Under the global pause the animation freezes, except during BeComboAttacked. A boss also
        // has its cast cancelled through skillrest, so no skill survives a pause half-done.
        if (pause && _StateEnum != StateEnum.Dead)
        {
            showBlood(false);
            if (_StateEnum != StateEnum.BeComboAttacked)
            {
                _Animator.speed = 0;
            }
            if (showUIblood)
            {
                skillrest();
            }
            return;
        }
        // Un-freezes animation after a pause or a freeze, except in Appear, which must stay frozen
        // until the player comes near.
        if (_StateEnum != StateEnum.Appear)
        {
            _Animator.speed = 1;
        }
        // An enemy at zero health that never reached the Dead state is removed outright, skipping
        // the death animation and effects.
        if (CurHp <= 0 && _StateEnum != StateEnum.Dead)
        {
            Data.Self._Enemys.Remove(this);
            gameObject.SetActive(false);
        }
        // bloodShowTime counts down here, and the floating bar shows while it is positive. During
        // BeComboAttacked the bar stays hidden.
        if (bloodShowTime <= 0)
        {
            isShowBlood = false;
        }
        else
        {
            isShowBlood = true;
            bloodShowTime -= Time.deltaTime;
        }
        if (_StateEnum != StateEnum.BeComboAttacked)
        {
            showBlood(isShowBlood);
        }
        else
        {
            showBlood(false);
        }
        judgeInScreen();
        ArrangeCheckU();
        updateState();
    }

    /// <summary>
    /// Chooses the target, refreshes distances, rolls boss skills, then advances the current state
    /// through its switch. The switch reads the animator state captured at the start of this call.
    /// </summary>
    void updateState()
    {
        if (Player.Self)
        {
            if (NpcWave.npcWave)
            {
                if (Guarder.guarder)
                {
                    // The enemy is currently after the player, or its target is gone.
                    if (!TargetTF || TargetTF == Player.Self.ThisTF)
                    {
                        // The guarder steals the enemy's attention when it is more than 5 units
                        // closer than the player. The switch waits until no attack or skill is in
                        // progress.
                        if (distanceToGuarder + 5 < distance)
                        {
                            if (_StateEnum != StateEnum.Attack && _StateEnum != StateEnum.Skill)
                            {
                                TargetTF = Guarder.guarder.transform;
                                GuarderTime = 0;
                            }
                        }
                        else
                        {
                            // Otherwise the player holds the enemy for up to 25 seconds of
                            // GuarderTime, after which the enemy turns to the guarder anyway.
                            if (GuarderTime < 25f)
                            {
                                GuarderTime += Time.deltaTime;
                                if (!TargetTF)
                                {
                                    TargetTF = Player.Self.ThisTF;
                                }
                            }
                            else
                            {
                                if (_StateEnum != StateEnum.Attack && _StateEnum != StateEnum.Skill)
                                {
                                    TargetTF = Guarder.guarder.transform;
                                    GuarderTime = 0;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A chase of the guarder lasts up to 30 seconds. Then the enemy goes back
                        // to the player with GuarderTime preset to a random whole number from 0 to
                        // 14, so the next player stint lasts at most 11 to 25 seconds before the
                        // 25-second switch.
                        if (GuarderTime < 30f)
                        {
                            GuarderTime += Time.deltaTime;
                            if (!TargetTF)
                            {
                                TargetTF = Guarder.guarder.transform;
                            }
                        }
                        else
                        {
                            if (_StateEnum != StateEnum.Attack)
                            {
                                TargetTF = Player.Self.ThisTF;
                                GuarderTime = UnityEngine.Random.Range(0, 15);
                            }
                        }
                    }
                }
                else
                {
                    TargetTF = Player.Self.ThisTF;
                }
            }
            else
            {
                TargetTF = Player.Self.ThisTF;
            }
            // Distances are refreshed only every sixth frame to save work. Between refreshes every
            // state reads a value up to five frames old.
            if (Tool.FrameCount % 6 == 0)
            {
                distance = GetDistanceDisBody(Player.Self.ThisTF);
                if (Guarder.guarder)
                {
                    distanceToGuarder = Vector3.Distance(ThisTF.position, Guarder.guarder.transform.position) - Guarder.guarder.radius;
                }
            }
        }
        // While the player's playclick is anything but all, the AI pauses, except for a dying
        // enemy.
        if (Player.Self.playclick != clickEnum.all && _StateEnum != StateEnum.Dead)
        {
            return;
        }
        CurAnimatorStateInfo = _Animator.GetCurrentAnimatorStateInfo(0);
        clipTime = CurAnimatorStateInfo.normalizedTime;
        // Only miniBoss, Boss and BattlePlayer types cast skills. Their timers advance every
        // frame, whatever state they are in.
        if (enemyType == EnemyType.miniBoss || enemyType == EnemyType.Boss || enemyType == EnemyType.BattlePlayer)
        {
            curskillTime += Time.deltaTime;
            for (int i = 0; i < skills.Length; i++)
            {
                skills[i].curskillcd -= Time.deltaTime;
            }
            // A cast can start only from Idle, Run or Walk, never in the middle of an attack, hurt
            // or guard.
            if (_StateEnum == StateEnum.Idle || _StateEnum == StateEnum.Run || _StateEnum == StateEnum.Walk)
            {
                if (skills.Length > 0)
                {
                    // A cast needs the shared wait, enough mana and this skill's own cooldown at
                    // or below zero. If any of these fails, the else branch re-rolls CurSkillI
                    // every frame.
                    if (curskillTime >= skillcdJudge && curmp >= skills[CurSkillI].mp && skills[CurSkillI].curskillcd <= 0)
                    {
                        // The range band is checked against whichever target is current: the
                        // player's distance here, or distanceToGuarder below.
                        if (TargetTF == Player.Self.ThisTF)
                        {
                            if (distance < skills[CurSkillI].canSkill && distance > skills[CurSkillI].stopSkill)
                            {
                                _StateEnum = StateEnum.Skill;
                                curmp -= skills[CurSkillI].mp;
                                skills[CurSkillI].curskillcd = skills[CurSkillI].skillcd;
                                // Skills with a warm-up play "SkillPre{n}" first. doSkill acts
                                // only once the animator has moved on to "Skill{n}".
                                if (!skills[CurSkillI].havaSkillPre)
                                {
                                    _Animator.Play("Skill" + CurSkillI, -1, 0);
                                }
                                else
                                {
                                    _Animator.Play("SkillPre" + CurSkillI, -1, 0);
                                }
                            }
                        }
                        else if (distanceToGuarder < skills[CurSkillI].canSkill && distanceToGuarder > skills[CurSkillI].stopSkill)
                        {
                            _StateEnum = StateEnum.Skill;
                            skills[CurSkillI].curskillcd = skills[CurSkillI].skillcd;
                            curmp -= skills[CurSkillI].mp;
                            if (!skills[CurSkillI].havaSkillPre)
                            {
                                _Animator.Play("Skill" + CurSkillI, -1, 0);
                            }
                            else
                            {
                                _Animator.Play("SkillPre" + CurSkillI, -1, 0);
                            }
                        }
                    }
                    else { CurSkillI = UnityEngine.Random.Range(0, skills.Length); }
                }
            }
        }
        CurAttackCD += Time.deltaTime;
        switch (_StateEnum)
        {
            case StateEnum.AutoDestroy:
                WaitToDestroy();
                break;
            // Boss intro, timed in lengths of the BossShow clip. At 1 the BossUI shows, bit 11 is
            // cleared from the boss camera's mask and othercamra is turned on. At 2.3 the bit
            // comes back, both extra cameras turn off and play resumes from Idle.
            case StateEnum.BossShow:
                if (CurAnimatorStateInfo.normalizedTime > 1)
                {
                    UIManager.Self.BossUI.SetActive(true);
                    bosscamera.cullingMask = bosscamera.cullingMask & ~(1 << 11);
                    othercamra.SetActive(true);
                }
                if (CurAnimatorStateInfo.normalizedTime > 2.3f)
                {
                    Data.GameRun = true;
                    bosscamera.cullingMask = bosscamera.cullingMask | (1 << 11);
                    othercamra.SetActive(false);
                    BossCamera.SetActive(false);
                    showbossCamera = true;
                    SetIdle();
                    UIManager.Self.BossUI.SetActive(false);
                }
                break;
            // Thresholds: beyond runR the enemy runs, beyond attackR it walks, and strictly inside
            // attackR with the cooldown done it attacks. At exactly attackR, or while cooling
            // down, it stays idle.
            case StateEnum.Idle:
                if (!CurAnimatorStateInfo.IsName("Idle"))
                {
                    _Animator.Play("Idle", -1, 0);
                }
                SetRotationToTarget();
                // Bosses stand kinematic while idle, so physics pushes don't slide them.
                if (enemyType == EnemyType.Boss && !ThisRigidbody.isKinematic)
                {
                    ThisRigidbody.isKinematic = true;
                }
                if (TargetTF == Player.Self.ThisTF)
                {
                    targetDistance = distance;
                }
                else
                {
                    targetDistance = distanceToGuarder;
                }
                if (targetDistance > runR)
                {
                    _StateEnum = StateEnum.Run;
                    _Animator.Play("Run", -1, 0);
                }
                else if (targetDistance > attackR)
                {
                    _Animator.Play("Walk", -1, 0);
                    _StateEnum = StateEnum.Walk;
                }
                else if (CurAttackCD >= AttackCD && targetDistance < attackR)
                {
                    // Ordinary enemies pick an attack uniformly at random. Bosses and BattlePlayer
                    // always start their combo at 0 and doBossAttack walks through the rest.
                    if (enemyType != EnemyType.Boss && enemyType != EnemyType.BattlePlayer)
                    {
                        CurAttackI = UnityEngine.Random.Range(0, _Attacks.Length);
                    }
                    else
                    {
                        CurAttackI = 0;
                    }
                    _Animator.Play("Attack" + CurAttackI, -1, 0);
                    _StateEnum = StateEnum.Attack;
                    CurAttackCD = 0;
                }
                break;
            case StateEnum.Run:
                // Returns from the whole method rather than the case. CurAttackCD has already
                // advanced, so the enemy only stands in place.
                if (!canmove)
                {
                    return;
                }
                SetRotationToTarget();
                if (TargetTF == Player.Self.ThisTF)
                {
                    targetDistance = distance;
                }
                else
                {
                    targetDistance = distanceToGuarder;
                }
                if (targetDistance > runR)
                {
                    // Translate moves along the enemy's own forward axis, which
                    // SetRotationToTarget has just turned toward the target.
                    ThisTF.Translate(Vector3.forward * RunSpeed * Tool.DeltaTime);
                }
                else if (targetDistance > attackR)
                {
                    _Animator.SetBool("IsRun", false);
                    _Animator.SetBool("IsWalk", true);
                    _Animator.Play("Walk", -1, 0);
                    _StateEnum = StateEnum.Walk;
                }
                else if (targetDistance < attackR)
                {
                    _Animator.SetBool("IsRun", false);
                    _Animator.SetBool("IsWalk", false);
                    _StateEnum = StateEnum.Attack;
                    if (enemyType != EnemyType.Boss && enemyType != EnemyType.BattlePlayer)
                    {
                        CurAttackI = UnityEngine.Random.Range(0, _Attacks.Length);
                    }
                    else
                    {
                        CurAttackI = 0;
                    }
                    _Animator.Play("Attack" + CurAttackI, -1, 0);
                    _StateEnum = StateEnum.Attack;
                    CurAttackCD = 0;
                }
                break;
            case StateEnum.Walk:
                if (!canmove)
                {
                    return;
                }
                // Just after a dodge, a BattlePlayer keeps its dodge heading until dodgetime runs
                // out, instead of turning back to the target.
                if (enemyType == EnemyType.BattlePlayer && dodgetime > 0)
                {
                    dodgetime -= Time.deltaTime;
                }
                else
                {
                    SetRotationToTarget();
                }
                if (TargetTF == Player.Self.ThisTF)
                {
                    targetDistance = distance;
                }
                else
                {
                    targetDistance = distanceToGuarder;
                }
                if (targetDistance > attackR)
                {

                    // Obstacle scan from bodyCenter, 4 units ahead. It checks forward against
                    // layers 0 and 9, then right, then left against layer 0 only. Sidesteps set
                    // avoidObstacleTime, so steering pauses while the turn carries the enemy past
                    // the obstacle.
                    if (!isAutoDestroy)
                    {
                        if (!Physics.Raycast(bodyCenter.position, transform.forward, 4, 1 << 9 | 1 << 0))
                        { movedir = MoveDir.Front; }
                        else if (!Physics.Raycast(bodyCenter.position, transform.right, 4, 1 << 0))
                        { movedir = MoveDir.Right; avoidObstacleTime = 0.5f; }
                        else if (!Physics.Raycast(bodyCenter.position, -transform.right, 4, 1 << 0))
                        {
                            avoidObstacleTime = 0.5f;
                            movedir = MoveDir.Left;
                        }
                        else
                        {
                            movedir = MoveDir.None;
                        }
                        // MoveDir.None has no case, so an enemy hemmed in on three sides stands
                        // still that frame.
                        switch (movedir)
                        {
                            case MoveDir.Front:
                                {
                                    ThisTF.Translate(Vector3.forward * WalkSpeed * Tool.DeltaTime);
                                    break;
                                }
                            case MoveDir.Left:
                                {
                                    // A sidestep moves at 70% of walk speed while turning 40
                                    // degrees per second, left for Left and right for Right.
                                    ThisTF.Translate(Vector3.forward * WalkSpeed * 0.7f * Tool.DeltaTime);
                                    ThisTF.Rotate(Vector3.up, -40 * Time.deltaTime); break;
                                }
                            case MoveDir.Right:
                                {
                                    ThisTF.Translate(Vector3.forward * WalkSpeed * 0.7f * Tool.DeltaTime);
                                    ThisTF.Rotate(Vector3.up, 40 * Time.deltaTime); break;
                                }

                        }
                    }
                    else
                    {
                        // Kamikaze walkers skip obstacle checks and simply close to stopDistance.
                        if (targetDistance > stopDistance)
                        {
                            ThisTF.Translate(Vector3.forward * WalkSpeed * Tool.DeltaTime);
                        }
                    }
                }
                else if (isAutoDestroy)
                {
                    setdestroy();
                }
                else if (CurAttackCD >= AttackCD)
                {
                    if (enemyType != EnemyType.Boss && enemyType != EnemyType.BattlePlayer)
                    {
                        CurAttackI = UnityEngine.Random.Range(0, _Attacks.Length);
                    }
                    else
                    {
                        CurAttackI = 0;
                    }
                    _Animator.Play("Attack" + CurAttackI, -1, 0);
                    _StateEnum = StateEnum.Attack;
                    CurAttackCD = 0;
                }
                else if (targetDistance > stopDistance)
                {
                    if (isAutoDestroy)
                    {
                        ThisTF.Translate(Vector3.forward * WalkSpeed * Tool.DeltaTime);

                    }
                    else if (!Physics.Raycast(bodyCenter.position, transform.forward, 2, 1 << 9 | 1 << 10))
                    { ThisTF.Translate(Vector3.forward * WalkSpeed * Tool.DeltaTime); }
                    else if (!Physics.Raycast(bodyCenter.position, transform.right, 2, 1 << 0))
                    { ThisTF.Rotate(Vector3.up, 40 * Time.deltaTime); ThisTF.Translate(Vector3.forward * WalkSpeed * Tool.DeltaTime); }
                    else
                    {
                        ThisTF.Rotate(Vector3.up, -40 * Time.deltaTime);
                        ThisTF.Translate(Vector3.forward * WalkSpeed * Tool.DeltaTime);
                        if (avoidObstacleTime < 0)
                        {
                            avoidObstacleTime = 0.5f;
                        }
                    }
                }
                else
                {
                    _Animator.Play("Idle", -1, 0);
                    _StateEnum = StateEnum.Idle;
                }
                break;
            case StateEnum.Attack:
                // If the player dies mid-swing, the attack is dropped at once.
                if (Player.Self._StateEnum == Player.StateEnum.Dead)
                {
                    _Animator.Play("Idle", -1, 0);
                    _StateEnum = StateEnum.Idle;
                    return;
                }
                SetRotationToTarget();
                if (enemyType == EnemyType.Boss || enemyType == EnemyType.miniBoss || enemyType == EnemyType.BattlePlayer)
                {
                    doBossAttack();
                }
                else
                {
                    doAttack();
                }
                break;
            case StateEnum.Hurt:
                // Only a finished normalHurt, at 1.2 clip lengths to allow some recovery, chooses
                // what happens next: burrow, dodge or back to Idle.
                if (CurAnimatorStateInfo.IsName("normalHurt") && CurAnimatorStateInfo.normalizedTime >= 1.2f)
                {
                    if (CurAnimatorStateInfo.IsName("normalHurt"))
                    {
                        if (hidechance > UnityEngine.Random.Range(0, 100))
                        {
                            _Animator.Play("IntoGround", -1, 0);
                            // Burrowing heads for a random AI point with gravity off, shows
                            // hideMaterial when one is set, and hides the shadow. doHideRun drives
                            // the rest.
                            hideMoveDir = Player.Self.AIPoints[UnityEngine.Random.Range(0, Player.Self.AIPoints.Length)].position;
                            rigidbody.useGravity = false;
                            if (hideMaterial != null)
                            {
                                for (int i = 0; i < bodyskinnes.Length; i++)
                                {
                                    bodyskinnes[i].material = hideMaterial;
                                }
                            }
                            _StateEnum = StateEnum.Hide;
                            shadow.SetActive(false);
                        }
                        else if (enemyType == EnemyType.BattlePlayer && UnityEngine.Random.Range(0, 100) > 70)
                        {
                            MoveDirect = new Vector3(UnityEngine.Random.Range(-1.5f, 1.5f), 0, UnityEngine.Random.Range(-1.5f, 1.5f));
                            setdodge();
                        }
                        else
                        {
                            _Animator.Play("Idle", -1, 0);
                            _StateEnum = StateEnum.Idle;
                        }
                    }
                }
                // Launch clips play at a speed taken from the hurt curves at their current
                // normalized time, so designers shape how long the enemy hangs in the air.
                if (CurAnimatorStateInfo.IsName("hitFly"))
                {
                    _Animator.speed = _Hurt.flyCurve.Evaluate(CurAnimatorStateInfo.normalizedTime);
                }
                if (CurAnimatorStateInfo.IsName("willdown"))
                {
                    _Animator.speed = _Hurt.downCurve.Evaluate(CurAnimatorStateInfo.normalizedTime);
                }

                if (CurAnimatorStateInfo.IsName("ClimbUp") && CurAnimatorStateInfo.normalizedTime >= 1)
                {
                    _Animator.Play("Idle", -1, 0);
                    _StateEnum = StateEnum.Idle;
                }
                if (CurAnimatorStateInfo.IsName("LineHurt") && CurAnimatorStateInfo.normalizedTime > 2f)
                {
                    _Animator.Play("Idle", -1, 0);
                    _StateEnum = StateEnum.Idle;
                }
                break;
            case StateEnum.Appear:
                // Animator speed 0 marks an Appear enemy still waiting. Once it has woken,
                // reaching the Idle clip ends the appearance and turns gravity back on.
                if (_Animator.speed == 0)
                {
                    if (Vector3.Distance(ThisTF.position, Player.Self.ThisTF.position) < apearR)
                    {
                        _Animator.speed = 1;
                        iceEffect.meshSHow(true);
                        appearEffect.SetActive(true);
                    }
                }
                else if (CurAnimatorStateInfo.IsName("Idle"))
                {
                    _StateEnum = StateEnum.Idle;
                    appearEffect.SetActive(false);
                    ThisRigidbody.useGravity = true;
                }
                break;
            case StateEnum.Defense:
                // The guard lasts DefenseTime clip lengths. Meanwhile the body is kinematic so
                // hits can't shove it, and the Defence clip is restarted if something else
                // replaced it.
                if (CurAnimatorStateInfo.IsName("Defence") && CurAnimatorStateInfo.normalizedTime > _Defense.DefenseTime)
                {
                    ThisRigidbody.isKinematic = false;
                    if (_Defense.EffectTF)
                    {
                        _Defense.EffectTF.gameObject.SetActive(false);
                    }
                    _Animator.Play("Idle", -1, 0);
                    _StateEnum = StateEnum.Idle;
                }
                else
                {
                    if (!CurAnimatorStateInfo.IsName("Defence"))
                    {
                        _Animator.Play("Defence", -1, 0);
                    }
                    ThisRigidbody.isKinematic = true;
                }
                break;
            case StateEnum.Bounded:
                // After 10 seconds frozen, CloseEffect restores animation and physics and removes
                // the ice, and the timer is armed for the next freeze.
                if (BoundedTime <= 0)
                {
                    CloseEffect();
                    BoundedTime = 10;
                }
                else
                {
                    BoundedTime -= Time.deltaTime;
                }
                break;
            case StateEnum.Dead:
                // Cleanup waits for one full play of the Dead clip. Until then the clip is forced
                // if another one took over.
                if (CurAnimatorStateInfo.IsName("Dead") && CurAnimatorStateInfo.normalizedTime > 1)
                {
                    if (_Defense.EffectTF && _Defense.EffectTF.gameObject.activeSelf)
                    {
                        _Defense.EffectTF.gameObject.SetActive(false);
                    }
                    for (int i = 0; i < skills.Length; i++)
                    {
                        for (int j = 0; j < skills[i].selfEffect.Length; j++)
                        {
                            skills[i].selfEffect[j].SetActive(false);
                        }
                    }
                    // A boss dying in a KillBoss level stops further spawns and wins the level.
                    if (NpcWave.npcWave.leveType == LevelType.KillBoss && showUIblood)
                    {
                        NpcWave.npcWave.cancreat = false;
                        Player.Self.playerWin();
                    }
                    for (int i = 0; i < _Dead.EffectNum; i++)
                    {
                        UIManager.Self.pool.Spawn(_Dead.EffectObj, bodyCenter.position, Quaternion.identity);
                    }
                    for (int i = 0; i < _Dead.selfeffect.Length; i++)
                    {
                        _Dead.selfeffect[i].SetActive(true);
                    }
                    // Deactivation runs OnDisable, which unregisters the enemy and resets its
                    // state.
                    gameObject.SetActive(false);
                }
                else
                {
                    if (!CurAnimatorStateInfo.IsName("Dead"))
                    {
                        _Animator.Play("Dead", -1, 0);
                    }
                }
                break;
            case StateEnum.Skill:
                // A cast in progress is cancelled if the player dies, so no effects or damage
                // linger.
                if (Player.Self._StateEnum == Player.StateEnum.Dead)
                {
                    _Animator.Play("Idle", -1, 0);
                    skillrest();
                    _StateEnum = StateEnum.Idle;
                    return;
                }
                doSkill();
                break;
            case StateEnum.Hide:

                doHideRun();
                break;
            case StateEnum.Dodge:
                // The dodge dashes at 35 units per second while the clip plays. It stops short
                // when a 2-unit ray from the head hits layer 0, then the enemy walks on along the
                // new facing.
                if (CurAnimatorStateInfo.normalizedTime < 1 && CurAnimatorStateInfo.IsName("Dodge"))
                {
                    if (!Physics.Raycast(head.position, transform.forward, 2, 1 << 0))
                    {
                        ThisTF.Translate(Vector3.forward * 35 * Tool.DeltaTime);
                    }
                }
                else if (CurAnimatorStateInfo.IsName("Dodge") && CurAnimatorStateInfo.normalizedTime > 1)
                {
                    _Animator.Play("Walk", -1, 0);
                    _StateEnum = StateEnum.Walk;
                    MoveDirect = ThisTF.forward;
                }
                break;
            case StateEnum.Cutted:
                // Launch from cutjump: jumpspeed starts at 25 and drops by 280 per second, so the
                // rise lasts about 0.09 seconds.
                if (jumpspeed > 0)
                {
                    transform.Translate(Vector3.up * jumpspeed * Time.deltaTime);
                    jumpspeed -= 280 * Time.deltaTime;
                }
                else if (isInCut)
                {
                    // After setCutted, the enemy sinks at 10 units per second to cuttend and then
                    // jumps back up 25 units, to where setCutted placed it. It loops this fall
                    // until cutdown.
                    if (ThisTF.position.y > cuttend.y)
                    {
                        transform.Translate(Vector3.up * -10 * Time.deltaTime);
                    }
                    else
                    {
                        ThisTF.position = cuttend + Vector3.up * 25;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Burrow behaviour in two phases: wander among random AI points until hidetimed reaches
    /// curHidetime, then chase the player and surface by HideAttack or JumpOut. Surfacing back into
    /// Walk restores the normal body.
    /// </summary>
    void doHideRun()
    {
        if (hideEffect && !hideEffect.activeSelf)
        {
            hideEffect.SetActive(true);
        }
        if (CurAnimatorStateInfo.IsName("Hide") && !changehidematerial)
        {
            changehidematerial = true;
        }
        // Wander phase. Reaching within 3 units of the waypoint picks a new one and rolls a new
        // phase length.
        if (hidetimed < curHidetime)
        {

            hidetimed += Time.deltaTime;
            if (Vector3.Distance(ThisTF.position, hideMoveDir) < 3)
            {
                hideMoveDir = Player.Self.AIPoints[UnityEngine.Random.Range(0, Player.Self.AIPoints.Length)].position;
                curHidetime = UnityEngine.Random.Range(0.85f, 1.25f) * hideTime;
            }
            else if (!Physics.Raycast(bodyCenter.position, transform.forward, 2, 1 << 9 | 1 << 10))
            {
                Vector3 direct = hideMoveDir - ThisTF.position;
                direct.y = 0;
                ThisTF.rotation = Quaternion.Slerp(ThisTF.rotation, Quaternion.LookRotation(direct), 20 * Tool.DeltaTime);
                ThisTF.Translate(Vector3.forward * RunSpeed * Time.deltaTime);
            }
            else
            {
                hideMoveDir = Player.Self.AIPoints[UnityEngine.Random.Range(0, Player.Self.AIPoints.Length)].position;
            }
        }
        else
        {
            // Chase phase. The waypoint tracks the player each frame.
            hideMoveDir = Player.Self.ThisTF.position;
            Vector3 direct = hideMoveDir - ThisTF.position;
            direct.y = 0;
            ThisTF.rotation = Quaternion.Slerp(ThisTF.rotation, Quaternion.LookRotation(direct), 20 * Tool.DeltaTime);
            ThisTF.Translate(Vector3.forward * RunSpeed * Time.deltaTime);
            if (havaHideAttack)
            {
                if (distance < 5 && CurAnimatorStateInfo.IsName("Hide"))
                {
                    _Animator.Play("HideAttack");
                }
            }
            else
            {
                if (distance < 30 && CurAnimatorStateInfo.IsName("Hide"))
                {
                    // Surfacing restarts the wander timer, so a later burrow gets a full phase.
                    _Animator.Play("JumpOut", -1, 0);
                    hidetimed = 0;
                    curHidetime = UnityEngine.Random.Range(0.85f, 1.25f) * hideTime;
                }
            }
        }
        // The Walk clip after JumpOut means the enemy has surfaced. The normal body material,
        // gravity and shadow return and the burrow ends.
        if (CurAnimatorStateInfo.IsName("Walk"))
        {
            for (int i = 0; i < bodyskinnes.Length; i++)
            {
                bodyskinnes[i].material = bodynormal;
            }
            changehidematerial = true;
            hideEffect.SetActive(false);
            rigidbody.useGravity = true;
            _StateEnum = StateEnum.Walk;
            _Animator.Play("Walk", -1, 0);
            shadow.SetActive(true);
        }
        if (CurAnimatorStateInfo.IsName("HideAttack"))
        {
            // HideAttack phases by normalized time. Before 0.6 the enemy lunges at double run
            // speed, kinematic, unless layer 0 lies within 2 units. From 0.6 to 1 it strikes once
            // if the player is within 6, with 20-unit knockback. After 1 it jumps out.
            if (clipTime < 0.6f)
            {
                hideattack = false;
                ThisRigidbody.isKinematic = true;
                if (!Physics.Raycast(bodyCenter.position, transform.forward, 2, 1 << 0))
                {
                    ThisTF.Translate(Vector3.forward * RunSpeed * 2 * Time.deltaTime);
                }
            }
            else if (clipTime < 1 && !hideattack)
            {
                if (distance < 6)
                {
                    Player.Self.SetReceiveAttack(_Attacks[0].dodamage.damgage, transform.forward.normalized * 20, false);
                    hideattack = true;
                }
            }
            else if (clipTime > 1)
            {
                hideattack = false;
                _Animator.Play("JumpOut", -1, 0);
                hidetimed = 0;
                curHidetime = UnityEngine.Random.Range(0.85f, 1.25f) * hideTime;
            }
        }
    }
    /// <summary>
    /// Runs one skill cast from the clip's normalized time: warm-up effects, then a dash on the
    /// first frame past fireAnima, then damage between damageAnima and endAnima, then a full reset
    /// and a new skill roll at endAnima.
    /// </summary>
    void doSkill()
    {
        // Warm-up effects show once, on the first frame in the SkillPre clip. They are hidden
        // again when the real skill clip fires.
        if (!showPre && CurAnimatorStateInfo.IsName("SkillPre" + CurSkillI))
        {
            for (int i = 0; i < skills[CurSkillI].preskills.Length; i++)
            {
                skills[CurSkillI].preskills[i].SetActive(true);
            }
            showPre = true;
        }
        if (CurAnimatorStateInfo.IsName(skillName[CurSkillI]) && clipTime > skills[CurSkillI].fireAnima)
        {
            for (int i = 0; i < skills[CurSkillI].preskills.Length; i++)
            {
                skills[CurSkillI].preskills[i].SetActive(false);
            }
            if (!isSkill)
            {
                Vector3 targt = TargetTF.position - ThisTF.position;
                targt.y = 0;
                // If the flat distance to the target exceeds Move, the enemy tweens forward to
                // stop Move units short over yieldMove seconds. For example, 12 away with Move 3
                // travels 9. Otherwise it takes a forward impulse of force.
                if (targt.magnitude > skills[CurSkillI].Move && clipTime < skills[CurSkillI].damageAnima)
                {
                    transform.rotation = Quaternion.LookRotation(TargetTF.position - ThisTF.position);
                    transform.DOMove((targt.magnitude - skills[CurSkillI].Move) * targt.normalized + ThisTF.position, skills[CurSkillI].yieldMove).OnComplete(() => { });
                }
                else
                {
                    ThisRigidbody.AddForce(ThisTF.forward * skills[CurSkillI].force, ForceMode.Impulse);
                }
                isSkill = true;
            }
            if (clipTime > skills[CurSkillI].damageAnima && clipTime < skills[CurSkillI].endAnima)
            {
                // Direct-hit skills damage the player and guarder through a range-and-angle cone.
                // Anchored ones spawn bullets and area effects instead.
                if (!skills[CurSkillI].isAncher)
                {
                    if (!skills[CurSkillI].isDot)
                    {
                        if (!isDodamage)
                        {
                            for (int i = 0; i < skills[CurSkillI].selfEffect.Length; i++)
                            {
                                skills[CurSkillI].selfEffect[i].SetActive(true);
                            }
                            for (int i = 0; i < skills[CurSkillI].effects.Length; i++)
                            {
                                UIManager.Self.pool.Spawn(skills[CurSkillI].effects[i], transform.position, transform.rotation);
                            }
                            // A cone hit needs the target closer than distance and less than angle
                            // degrees off the enemy's facing. The guarder takes damage only, while
                            // the player also gets horizontal knockback of force.
                            if (Guarder.guarder && distanceToGuarder < skills[CurSkillI].distance && Vector3.Angle(ThisTF.forward, Guarder.guarder.transform.position - ThisTF.position) < skills[CurSkillI].angle)
                            {
                                Guarder.guarder.SetReceiveAttack(skills[CurSkillI].damage);
                            }
                            if (distance < skills[CurSkillI].distance && Vector3.Angle(ThisTF.forward, Player.Self.ThisTF.position - ThisTF.position) < skills[CurSkillI].angle)
                            {
                                Vector3 dire = Player.Self.ThisTF.position - ThisTF.position;
                                dire.y = 0;
                                Player.Self.SetReceiveAttack(skills[CurSkillI].damage, dire.normalized * skills[CurSkillI].force, false);
                            }
                            isDodamage = true;
                        }
                    }
                    else
                    {
                        // A repeating direct-hit skill shows its visuals once per cast, and its
                        // damage re-arms every dotTime seconds through isDodamage.
                        if (!isdot)
                        {

                            for (int i = 0; i < skills[CurSkillI].selfEffect.Length; i++)
                            {
                                skills[CurSkillI].selfEffect[i].SetActive(true);
                            }
                            for (int i = 0; i < skills[CurSkillI].effects.Length; i++)
                            {
                                UIManager.Self.pool.Spawn(skills[CurSkillI].effects[i], transform.position, transform.rotation);
                            }
                            isdot = true;
                        }
                        if (!isDodamage)
                        {
                            if (Guarder.guarder && distanceToGuarder < skills[CurSkillI].distance && Vector3.Angle(ThisTF.forward, Guarder.guarder.transform.position - ThisTF.position) < skills[CurSkillI].angle)
                            {
                                Guarder.guarder.SetReceiveAttack(skills[CurSkillI].damage);
                            }
                            if (distance < skills[CurSkillI].distance && Vector3.Angle(ThisTF.forward, Player.Self.ThisTF.position - ThisTF.position) < skills[CurSkillI].angle)
                            {
                                Vector3 dire = Player.Self.ThisTF.position - ThisTF.position;
                                dire.y = 0;
                                Player.Self.SetReceiveAttack(skills[CurSkillI].damage, dire.normalized * skills[CurSkillI].force, false);
                            }
                            isDodamage = true;
                        }
                        else if (dotTime > skills[CurSkillI].dotTime)
                        {
                            dotTime = 0;
                            isDodamage = false;
                        }
                        else
                        {
                            dotTime += Time.deltaTime;
                        }
                    }
                }
                else
                {
                    if (!skills[CurSkillI].isDot)
                    {
                        if (!isDodamage)
                        {
                            for (int i = 0; i < skills[CurSkillI].points.Length; i++)
                            {
                                // Bullets spawn only when a bullet prefab is set, one per point,
                                // each taking the skill's damage and force.
                                if (skills[CurSkillI].bullet)
                                {
                                    GameObject obj = UIManager.Self.pool.Spawn(skills[CurSkillI].bullet, skills[CurSkillI].points[i].position, skills[CurSkillI].points[i].rotation).gameObject;
                                    obj.GetComponent<SkillBullet>().initialize(skills[CurSkillI].damage, (int)skills[CurSkillI].force, EnemyHurtType.normalHurt, direction.forward);
                                }
                            }
                            for (int i = 0; i < skills[CurSkillI].AoeGmae.Length; i++)
                            {
                                for (int j = 0; j < 2; j++)
                                {
                                    UIManager.Self.pool.Spawn(skills[CurSkillI].AoeGmae[i], Player.Self.ThisTF.position, Quaternion.identity).GetComponent<AoeDamage>().Instatiates(skills[CurSkillI].damage);
                                }
                            }
                            for (int i = 0; i < skills[CurSkillI].selfEffect.Length; i++)
                            {
                                skills[CurSkillI].selfEffect[i].SetActive(true);
                            }
                            for (int i = 0; i < skills[CurSkillI].effects.Length; i++)
                            {
                                UIManager.Self.pool.Spawn(skills[CurSkillI].effects[i], transform.position, Quaternion.identity);
                            }
                            isDodamage = true;
                        }
                        else if (dotTime > skills[CurSkillI].dotTime)
                        {
                            dotTime = 0;
                            isDodamage = false;
                        }
                        else
                        {
                            dotTime += Time.deltaTime;
                        }
                    }
                    else
                    {
                        if (!isdot)
                        {

                            for (int i = 0; i < skills[CurSkillI].selfEffect.Length; i++)
                            {
                                skills[CurSkillI].selfEffect[i].SetActive(true);
                            }
                            for (int i = 0; i < skills[CurSkillI].effects.Length; i++)
                            {
                                UIManager.Self.pool.Spawn(skills[CurSkillI].effects[i], transform.position, transform.rotation);
                            }
                            isdot = true;
                        }
                        if (!isDodamage)
                        {
                            for (int i = 0; i < skills[CurSkillI].points.Length; i++)
                            {
                                if (skills[CurSkillI].bullet)
                                {
                                    GameObject obj = UIManager.Self.pool.Spawn(skills[CurSkillI].bullet, skills[CurSkillI].points[i].position, skills[CurSkillI].points[i].rotation).gameObject;
                                    obj.GetComponent<SkillBullet>().initialize(skills[CurSkillI].damage, (int)skills[CurSkillI].force, EnemyHurtType.normalHurt, direction.forward);
                                }
                            }
                            isDodamage = true;
                        }
                        else if (dotTime > skills[CurSkillI].dotTime)
                        {
                            dotTime = 0;
                            isDodamage = false;
                        }
                        else
                        {
                            dotTime += Time.deltaTime;
                        }
                    }
                }
            }
            else if (clipTime >= skills[CurSkillI].endAnima)
            {
                curskillTime = 0;
                dotTime = 0;
                isdot = false;
                isSkill = false;
                showPre = false;
                isDodamage = false;
                _Animator.Play("Idle", -1, 0);
                _StateEnum = StateEnum.Idle;
                CurAttackCD = 0;
                for (int i = 0; i < skills[CurSkillI].selfEffect.Length; i++)
                {
                    skills[CurSkillI].selfEffect[i].SetActive(false);
                }
                CurSkillI = UnityEngine.Random.Range(0, skills.Length);
                skillcdJudge = UnityEngine.Random.Range(0.9f, 1.5f) * skillCD;
            }
        }
    }
    /// <summary>
    /// Ordinary enemies' attack. It steps forward while the target is beyond the attack's
    /// stopDistance. A single hit lands when the clip passes FireWithAima, and a repeating attack
    /// ticks between FireWithAima and EndWithAnim. The state returns to Idle when the clip ends.
    /// </summary>
    void doAttack()
    {
        if (TargetTF == Player.Self.ThisTF)
        {
            targetDistance = distance;
        }
        else { targetDistance = distanceToGuarder; }
        // The step forward applies on every frame of the attack, wind-up and recovery alike, not
        // only before the hit.
        if (targetDistance > _Attacks[CurAttackI].domove.stopDistance)
        {
            transform.Translate(Vector3.forward * _Attacks[CurAttackI].domove.moveSpeed * Time.deltaTime);
        }
        if (!_Attacks[CurAttackI].isDot)
        {
            if (CurAnimatorStateInfo.IsName(attackName[CurAttackI]))
            {
                // The hit is armed while the clip is at or before FireWithAima and fires on the
                // first frame after it, so one clip play lands once.
                if (clipTime <= _Attacks[CurAttackI].doanima.FireWithAima)
                {
                    isAttack = true;
                }
                else if (isAttack && clipTime >= _Attacks[CurAttackI].doanima.FireWithAima)
                {
                    isAttack = false;
                    for (int j = 0; j < _Attacks[CurAttackI].selfEffect.Length; j++)
                    {
                        _Attacks[CurAttackI].selfEffect[j].SetActiveRecursively(true);
                    }
                    // A guarder within reach is hit, either by anchored bullets or, for melee,
                    // when it is within Angle degrees of facing.
                    if (Guarder.guarder && distanceToGuarder <= _Attacks[CurAttackI].Distance)
                    {
                        Vector3 dir = Guarder.guarder.transform.position - ThisTF.position;
                        if (_Attacks[CurAttackI].isAncher)
                        {
                            for (int i = 0; i < _Attacks[CurAttackI].attackPoints.Length; i++)
                            {
                                GameObject obj = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].attactPrefab, _Attacks[CurAttackI].attackPoints[i].position, _Attacks[CurAttackI].attackPoints[i].rotation).gameObject;
                                obj.GetComponent<SkillBullet>().initialize(_Attacks[CurAttackI].dodamage.damgage, (int)_Attacks[CurAttackI].dodamage.Force, EnemyHurtType.normalHurt, direction.forward);
                            }
                        }
                        else if (Vector3.Angle(ThisTF.forward, dir) < _Attacks[CurAttackI].Angle)
                        {
                            Guarder.guarder.SetReceiveAttack(_Attacks[CurAttackI].dodamage.damgage);
                        }
                    }
                    // The player takes the hit only within Distance and inside Angle degrees of
                    // facing, measured on the ground plane. Anchored attacks spawn SkillBullet
                    // projectiles at each attack point instead of hitting directly, once: not
                    // again here when the guarded target's check above spawned them.
                    if (distance <= _Attacks[CurAttackI].Distance)
                    {
                        if (!_Attacks[CurAttackI].isAncher)
                        {
                            Vector3 dir = Player.Self.ThisTF.position - ThisTF.position;
                            dir.y = 0;
                            if (Vector3.Angle(ThisTF.forward, dir) < _Attacks[CurAttackI].Angle)
                            {
                                Player.Self.SetReceiveAttack(_Attacks[CurAttackI].dodamage.damgage, dir.normalized * _Attacks[CurAttackI].dodamage.Force, true);
                            }
                        }
                        else if (!Guarder.guarder || distanceToGuarder > _Attacks[CurAttackI].Distance)
                        {
                            for (int i = 0; i < _Attacks[CurAttackI].attackPoints.Length; i++)
                            {
                                GameObject obj = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].attactPrefab, _Attacks[CurAttackI].attackPoints[i].position, _Attacks[CurAttackI].attackPoints[i].rotation).gameObject;
                                obj.GetComponent<SkillBullet>().initialize(_Attacks[CurAttackI].dodamage.damgage, (int)_Attacks[CurAttackI].dodamage.Force, EnemyHurtType.normalHurt, direction.forward);
                            }
                        }
                    }
                }
                else if (CurAnimatorStateInfo.normalizedTime > 1)
                {
                    for (int i = 0; i < _Attacks[CurAttackI].selfEffect.Length; i++)
                    {
                        _Attacks[CurAttackI].selfEffect[i].SetActive(false);
                    }
                    if (!isAutoDestroy)
                    {
                        _StateEnum = StateEnum.Idle;
                    }
                    else
                    {
                        setdestroy();
                    }

                }
            }
            else if (CurAnimatorStateInfo.IsName("Idle"))
            {
                for (int i = 0; i < _Attacks[CurAttackI].selfEffect.Length; i++)
                {
                    _Attacks[CurAttackI].selfEffect[i].SetActive(false);
                }
                _StateEnum = StateEnum.Idle;
            }
        }
        else
        {
            if (CurAnimatorStateInfo.IsName(attackName[CurAttackI]))
            {
                // Repeating attack. Past EndWithAnim it ends. Inside the window each armed frame
                // lands a hit, then dotTime must elapse before the next.
                if (clipTime > _Attacks[CurAttackI].doanima.EndWithAnim)
                {
                    for (int i = 0; i < _Attacks[CurAttackI].selfEffect.Length; i++)
                    {
                        _Attacks[CurAttackI].selfEffect[i].SetActive(false);
                    }
                    _StateEnum = StateEnum.Idle;
                }
                else if (clipTime >= _Attacks[CurAttackI].doanima.FireWithAima && clipTime < _Attacks[CurAttackI].doanima.EndWithAnim)
                {
                    if (isAttack)
                    {
                        for (int i = 0; i < _Attacks[CurAttackI].effects.Length; i++)
                        {
                            UIManager.Self.pool.Spawn(_Attacks[CurAttackI].effects[i], ThisTF.position, Quaternion.identity);
                        }
                        for (int i = 0; i < _Attacks[CurAttackI].selfEffect.Length; i++)
                        {
                            _Attacks[CurAttackI].selfEffect[i].SetActiveRecursively(true);
                        }
                        if (_Attacks[CurAttackI].isAncher)
                        {
                            for (int i = 0; i < _Attacks[CurAttackI].attackPoints.Length; i++)
                            {
                                GameObject obj = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].attactPrefab, _Attacks[CurAttackI].attackPoints[i].position, _Attacks[CurAttackI].attackPoints[i].rotation).gameObject;
                                obj.GetComponent<SkillBullet>().initialize(_Attacks[CurAttackI].dodamage.damgage, (int)_Attacks[CurAttackI].dodamage.Force, EnemyHurtType.normalHurt, direction.forward);
                            }
                        }
                        else
                        {
                            if (distance <= _Attacks[CurAttackI].Distance)
                            {
                                Vector3 dir = Player.Self.ThisTF.position - ThisTF.position;
                                dir.y = 0;
                                if (Vector3.Angle(ThisTF.forward, dir) < _Attacks[CurAttackI].Angle)
                                {
                                    Player.Self.SetReceiveAttack(_Attacks[CurAttackI].dodamage.damgage, dir.normalized * _Attacks[CurAttackI].dodamage.Force, true);
                                }
                            }
                            if (Guarder.guarder && distanceToGuarder <= _Attacks[CurAttackI].Distance)
                            {
                                Vector3 dir = Guarder.guarder.transform.position - ThisTF.position;
                                if (Vector3.Angle(ThisTF.forward, dir) < _Attacks[CurAttackI].Angle)
                                {
                                    Guarder.guarder.SetReceiveAttack(_Attacks[CurAttackI].dodamage.damgage);
                                }
                            }
                        }
                        isAttack = false;
                    }
                    else
                    {
                        dotTime += Time.deltaTime;
                        if (dotTime >= _Attacks[CurAttackI].dotTime)
                        {
                            dotTime = 0;
                            isAttack = true;
                        }
                        else
                        {
                            isAttack = false;
                        }
                    }
                }
                else if (clipTime < _Attacks[CurAttackI].doanima.FireWithAima)
                {
                    isAttack = true;
                }
            }
            else if (CurAnimatorStateInfo.IsName("Idle"))
            {
                for (int i = 0; i < _Attacks[CurAttackI].selfEffect.Length; i++)
                {
                    _Attacks[CurAttackI].selfEffect[i].SetActive(false);
                }
                _StateEnum = StateEnum.Idle;
            }
        }
    }

    /// <summary>
    /// Boss and BattlePlayer attacks chain into a combo. Each step fires at FireWithAima, and after
    /// EndWithAnim CurAttackI moves to the next Attack clip. Running past the last entry ends in
    /// Idle.
    /// </summary>
    void doBossAttack()
    {
        if (TargetTF == Player.Self.ThisTF)
        {
            targetDistance = distance;
        }
        else { targetDistance = distanceToGuarder; }
        if (!_Attacks[CurAttackI].isDot)
        {
            // Bosses step toward the target only during the wind-up, before FireWithAima.
            if (clipTime <= _Attacks[CurAttackI].doanima.FireWithAima && CurAnimatorStateInfo.IsName("Attack" + CurAttackI))
            {
                isAttack = true;
                if (targetDistance > _Attacks[CurAttackI].domove.stopDistance)
                {
                    transform.Translate(Vector3.forward * _Attacks[CurAttackI].domove.moveSpeed * Time.deltaTime);
                }
            }
            else if (isAttack && clipTime >= _Attacks[CurAttackI].doanima.FireWithAima && CurAnimatorStateInfo.IsName("Attack" + CurAttackI))
            {
                isAttack = false;
                for (int j = 0; j < _Attacks[CurAttackI].selfEffect.Length; j++)
                {
                    _Attacks[CurAttackI].selfEffect[j].SetActiveRecursively(true);
                }
                if (_Attacks[CurAttackI].isAncher)
                {
                    for (int i = 0; i < _Attacks[CurAttackI].attackPoints.Length; i++)
                    {
                        GameObject obj = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].attactPrefab, _Attacks[CurAttackI].attackPoints[i].position, _Attacks[CurAttackI].attackPoints[i].rotation).gameObject;
                        obj.GetComponent<SkillBullet>().initialize(_Attacks[CurAttackI].dodamage.damgage, (int)_Attacks[CurAttackI].dodamage.Force, EnemyHurtType.normalHurt, direction.forward);
                    }
                }
                else
                {
                    if (distance <= _Attacks[CurAttackI].Distance)
                    {
                        Vector3 dir = Player.Self.ThisTF.position - ThisTF.position;
                        dir.y = 0;
                        if (Vector3.Angle(ThisTF.forward, dir) < _Attacks[CurAttackI].Angle)
                        {
                            Player.Self.SetReceiveAttack(_Attacks[CurAttackI].dodamage.damgage, dir.normalized * _Attacks[CurAttackI].dodamage.Force, true);
                        }
                    }
                    if (Guarder.guarder && distanceToGuarder <= _Attacks[CurAttackI].Distance)
                    {
                        Vector3 dir = Guarder.guarder.transform.position - ThisTF.position;
                        if (Vector3.Angle(ThisTF.forward, dir) < _Attacks[CurAttackI].Angle)
                        {
                            Guarder.guarder.SetReceiveAttack(_Attacks[CurAttackI].dodamage.damgage);
                        }
                    }
                }
            }
            else if (clipTime > _Attacks[CurAttackI].doanima.EndWithAnim)
            {
                isAttack = true;
                for (int j = 0; j < _Attacks[CurAttackI].selfEffect.Length; j++)
                {
                    _Attacks[CurAttackI].selfEffect[j].SetActive(false);
                }
                CurAttackI++;
                if (enemyType == EnemyType.BattlePlayer)
                {
                    // BattlePlayer moves its root to the bip's horizontal position, keeping its
                    // height, before the next step starts there.
                    transform.position = new Vector3(bip.position.x, transform.position.y, bip.position.z);
                }
                // Example: with three attacks the combo plays Attack0, Attack1, Attack2, then
                // Idle. CurAttackCD is reset at each step.
                if (CurAttackI < _Attacks.Length)
                {
                    _Animator.Play("Attack" + CurAttackI, -1, 0);
                    _StateEnum = StateEnum.Attack;
                    CurAttackCD = 0;
                }
                else
                {
                    _Animator.Play("Idle", -1, 0);
                    _StateEnum = StateEnum.Idle;
                }
            }
        }
        else
        {
            if (clipTime >= _Attacks[CurAttackI].doanima.FireWithAima && CurAnimatorStateInfo.IsName("Attack" + CurAttackI))
            {
                if (isAttack)
                {
                    for (int i = 0; i < _Attacks[CurAttackI].selfEffect.Length; i++)
                    {
                        _Attacks[CurAttackI].selfEffect[i].SetActiveRecursively(true);
                    }
                    if (_Attacks[CurAttackI].isAncher)
                    {
                        for (int i = 0; i < _Attacks[CurAttackI].attackPoints.Length; i++)
                        {
                            GameObject obj = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].attactPrefab, _Attacks[CurAttackI].attackPoints[i].position, _Attacks[CurAttackI].attackPoints[i].rotation).gameObject;
                            obj.GetComponent<SkillBullet>().initialize(_Attacks[CurAttackI].dodamage.damgage, (int)_Attacks[CurAttackI].dodamage.Force, EnemyHurtType.normalHurt, direction.forward);
                        }
                    }
                    else
                    {
                        if (distance <= _Attacks[CurAttackI].Distance)
                        {
                            Vector3 dir = Player.Self.ThisTF.position - ThisTF.position;
                            dir.y = 0;
                            if (Vector3.Angle(ThisTF.forward, dir) < _Attacks[CurAttackI].Angle)
                            {
                                Player.Self.SetReceiveAttack(_Attacks[CurAttackI].dodamage.damgage, dir.normalized * _Attacks[CurAttackI].dodamage.Force, true);
                            }
                        }
                        if (Guarder.guarder && distanceToGuarder <= _Attacks[CurAttackI].Distance)
                        {
                            Vector3 dir = Guarder.guarder.transform.position - ThisTF.position;
                            if (Vector3.Angle(ThisTF.forward, dir) < _Attacks[CurAttackI].Angle)
                            {
                                Guarder.guarder.SetReceiveAttack(_Attacks[CurAttackI].dodamage.damgage);
                            }
                        }
                    }
                    isAttack = false;
                }
                else
                {
                    dotTime += Time.deltaTime;
                    if (dotTime >= _Attacks[CurAttackI].dotTime)
                    {
                        dotTime = 0;
                        isAttack = true;
                    }
                }
            }
            else if (clipTime > _Attacks[CurAttackI].doanima.EndWithAnim)
            {

                isAttack = true;

                for (int j = 0; j < _Attacks[CurAttackI].selfEffect.Length; j++)
                {
                    _Attacks[CurAttackI].selfEffect[j].SetActive(false);
                }
                if (enemyType == EnemyType.BattlePlayer)
                {
                    transform.position = new Vector3(bip.position.x, transform.position.y, bip.position.z);
                }
                CurAttackI++;
                if (CurAttackI < _Attacks.Length)
                {
                    _Animator.Play("Attack" + CurAttackI, -1, 0);
                    _StateEnum = StateEnum.Attack;
                    CurAttackCD = 0;
                }
                else
                {
                    _Animator.Play("Idle", -1, 0);
                    _StateEnum = StateEnum.Idle;
                }
            }
            else if (clipTime < _Attacks[CurAttackI].doanima.FireWithAima && CurAnimatorStateInfo.IsName("Attack" + CurAttackI))
            {
                isAttack = true;
            }
        }
    }
    /// <summary>
    /// Measures distance to the current target and sets IsMove and IsAttack against the current
    /// attack's reach and the cooldown.
    /// </summary>
    void SetCheckAbleAttack()
    {
        distance = GetDistanceDisBody(TargetTF);

        // Mathf.Max clamps the index to at least 0.
        if (distance <= _Attacks[Mathf.Max(0, CurAttackI)].Distance)
        {
            IsMove = false;
            if (CurAttackCD >= AttackCD)
            {
                IsAttack = true;
                CurAttackCD = 0;
            }
            else
            {
                CurAttackCD += Time.deltaTime;
            }
        }
        else
        {
            IsMove = true;
        }
    }

    /// <summary>
    /// Turns the enemy toward the target on the ground plane, 30 × delta time of the way per frame.
    /// It holds off while an obstacle sidestep is running, and within 3 units of the player, so it
    /// doesn't spin when up close.
    /// </summary>
    void SetRotationToTarget()
    {
        if (avoidObstacleTime <= 0)
        {
            movedir = MoveDir.Front;
            MoveDirect = TargetTF.position - ThisTF.position;
            MoveDirect.y = 0;
            if (MoveDirect != Vector3.zero && distance > 3)
            {
                ThisTF.rotation = Quaternion.Slerp(ThisTF.rotation, Quaternion.LookRotation(MoveDirect), 30 * Tool.DeltaTime);
            }
        }
        else
        {
            avoidObstacleTime -= Time.deltaTime;
        }
    }
    float CurAttackSelectCD;
    public float intertime;
    public int bulletCount;
    public bool canbeBounded;
    private float jumpspeed;
    public GameObject cutteffect;
    public GameObject cutteDead;
    private bool isInCut;
    private Vector3 cuttstart;
    private Vector3 cuttend;

    float bloodShowTime;
    /// <summary>
    /// Counts down a 5-second cycle, rearming at 5 when it reaches zero.
    /// </summary>
    void SetAttackChoose()
    {
        CurAttackSelectCD -= Tool.DeltaTime;
        if (CurAttackSelectCD <= 0)
        {
            CurAttackSelectCD = 5;
        }
    }
    /// <summary>
    /// Edge distance. For example, centres 6 apart with BodyRadius 1.5 give 4.5. It can go negative
    /// when the target overlaps the body.
    /// </summary>
    float GetDistanceDisBody(Transform targetTF)
    {
        return Vector3.Distance(targetTF.position, ThisTF.position) - BodyRadius;
    }

    /// <summary>
    /// Fires bulletCount volleys of the current attack's prefab, one bullet per attack point per
    /// volley, intertime seconds apart.
    /// </summary>
    IEnumerator shoot()
    {
        for (int j = 0; j < bulletCount; j++)
        {
            for (int i = 0; i < _Attacks[CurAttackI].attackPoints.Length; i++)
            {
                UIManager.Self.pool.Spawn(_Attacks[CurAttackI].attactPrefab, _Attacks[CurAttackI].attackPoints[i].position, _Attacks[CurAttackI].attackPoints[i].rotation);
            }
            yield return new WaitForSeconds(intertime);
        }
    }
    /// <summary>
    /// Applies a status effect by id: 0 freezes for t. Any effect is ignored while already frozen.
    /// </summary>
    public void receiveEffect(int i, float t)
    {
        if (_StateEnum == StateEnum.Bounded)
        {
            return;
        }
        switch (i)
        {
            case 0: SetIceEffect(t); break;
        }
    }
    /// <summary>
    /// Freezes the enemy on the Idle clip at speed 0 for up to 10 seconds. Enemies without
    /// canbeBounded and enemies guarding are immune.
    /// </summary>
    public void SetIceEffect(float t)
    {
        if (!canbeBounded)
        {
            return;
        }
        if (_StateEnum == StateEnum.Defense)
        {
            return;
        }
        _Animator.Play("Idle", -1, 0);
        _Animator.speed = 0;
        _StateEnum = StateEnum.Bounded;
        BoundedTime = 10;
        iceEffect.ShowIceEffect(t);
    }
    /// <summary>
    /// Undoes a freeze: animation runs again, the body is made non-kinematic, and the ice visuals
    /// close.
    /// </summary>
    public void CloseEffect()
    {
        _Animator.speed = 1;
        ThisRigidbody.isKinematic = false;
        iceEffect.CloseIceEffect();
    }

    void showViolenteffect()
    {
        UIManager.Self.pool.Spawn(violentPrefab, transform.position, Quaternion.identity);
    }
    /// <summary>
    /// Cancels any cast and returns to Idle. It clears all per-cast flags, rolls a new skill, sets
    /// the attack cooldown to 0 and hides every skill's self and warm-up effects. Update calls it
    /// for bosses under pause, and hits call it to interrupt casts.
    /// </summary>
    public void skillrest()
    {
        CurSkillI = UnityEngine.Random.Range(0, skills.Length);
        siglepause = false;
        curskillTime = 0;
        dotTime = 0;
        isdot = false;
        isSkill = false;
        showPre = false;
        isDodamage = false;
        _Animator.speed = 1;
        siglepause = false;
        _Animator.Play("Idle", -1, 0);
        _StateEnum = StateEnum.Idle;
        CurAttackCD = 0;
        for (int i = 0; i < skills.Length; i++)
        {
            for (int j = 0; j < skills[i].selfEffect.Length; j++)
            {
                skills[i].selfEffect[j].SetActive(false);
            }
            for (int j = 0; j < skills[i].preskills.Length; j++)
            {
                skills[i].preskills[j].SetActive(false);
            }
        }
    }

    int skillp = 0;
    int propscount = 0;
    /// <summary>
    /// Each boss drop entry is rolled on its own: a roll 0 to 99 below its percent spawns count
    /// copies, each offset by whole units -3 to 2 on x and z and raised 2 units.
    /// </summary>
    void showBossProp()
    {
        for (int i = 0; i < NpcWave.npcWave.bossprops.Length; i++)
        {
            if (UnityEngine.Random.Range(0, 100) < NpcWave.npcWave.bossprops[i].propability)
            {
                for (int j = 0; j < NpcWave.npcWave.bossprops[i].count; j++)
                {
                    UIManager.Self.pool.Spawn(NpcWave.npcWave.bossprops[i].propPrefab, transform.position + new Vector3(UnityEngine.Random.Range(-3, 3), 0, UnityEngine.Random.Range(-3, 3)) + Vector3.up * 2, Quaternion.identity);
                }
            }
        }
    }
    /// <summary>
    /// Draws a number below the total weight, then spawns the first prop whose randomNum is above
    /// it. At most one prop drops.
    /// </summary>
    void showProp()
    {
        int totalWeight = 0;
        for (int i = 0; i < NpcWave.npcWave.props.Length; i++)
        {
            totalWeight += NpcWave.npcWave.props[i].weight;
        }
        int pick = UnityEngine.Random.Range(0, totalWeight);
        for (int i = 0; i < NpcWave.npcWave.props.Length; i++)
        {
            if (pick < NpcWave.npcWave.props[i].randomNum)
            {
                UIManager.Self.pool.Spawn(NpcWave.npcWave.props[i].prop, transform.position + Vector3.up * 2, Quaternion.identity);
                break;
            }
        }
    }
    /// <summary>
    /// Hit taken during the cut sequence. It launches the enemy upward, spawns a cut effect facing
    /// dir, shakes the cut camera and subtracts the player's first attack damage. The number shown
    /// is 60% of it, e.g. 100 damage shows 60.
    /// </summary>
    public void cutjump(Vector3 dir)
    {
        jumpspeed = 25;
        var effect = UIManager.Self.pool.Spawn(cutteffect, bip.position, Quaternion.identity);
        effect.rotation = Quaternion.LookRotation(dir);
        UIManager.Self.cuttcamera.transform.DOShakePosition(0.15f, 1, 10, 90, false);
        _Animator.Play("LineHurt", -1, 0);
        CurHp -= Player.Self._Attacks[0].damage;
        UINumber uino;
        Vector3 point = UIManager.Self.cuttcamera.WorldToScreenPoint(head.position);
        Vector3 uiPos = UIManager.Self.cuttcamera.ScreenToWorldPoint(point);
        uino = UIManager.Self.pool.UISpawn(HurtNumOgj, Vector3.zero, Quaternion.identity);
        uino.gameObject.SetActive(true);
        uino.transform.SetParent(UIManager.Self.CutObj.transform);
        uino.transform.position = new Vector3(uiPos.x, uiPos.y, 0);
        uino.transform.localScale = Vector3.one;
        uino.SetImaNum((int)(Player.Self._Attacks[0].damage * 0.6f));
        // Dying here needs health strictly below zero, and it skips the Dead state, going straight
        // to the cut death effect and deactivation.
        if (CurHp < 0)
        {
            Data.Self._Enemys.Remove(this);
            UIManager.Self.pool.Spawn(cutteDead, bip.position, Quaternion.identity);
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Ends the cut sequence: back to Idle at the position saved by setCutted, with the cut flags
    /// cleared.
    /// </summary>
    public void cutdown()
    {
        _Animator.Play("Idle", -1, 0);
        _StateEnum = StateEnum.Idle;
        ThisTF.position = cuttstart;
        iscutted = false;
        isInCut = false;
    }

    /// <summary>
    /// Starts the cut sequence. The enemy rises 14 units over 1.2 seconds, then is placed near the
    /// cut point (whole-unit offsets x -7 to 6, y 0 to 9) with cuttend 25 units below.
    /// updateState's Cutted case then makes it fall and loop.
    /// </summary>
    public void setCutted()
    {
        _Animator.Play("Dead", -1, 0);
        cuttstart = ThisTF.position;
        ThisTF.DOMove(ThisTF.position + Vector3.up * 14, 1.2f).SetEase(Ease.OutCubic).OnComplete(() => { isInCut = true; _Animator.Play("Idle", -1, 0); ThisTF.position = UIManager.Self.cutPoint.transform.position + new Vector3(UnityEngine.Random.Range(-7, 7), UnityEngine.Random.Range(0, 10), 0); cuttend = transform.position - new Vector3(0, 25, 0); });
    }
    /// <summary>
    /// Seconds after a dodge during which Walk keeps the dodge heading instead of turning to the
    /// target.
    /// </summary>
    public float dodgetime;
    /// <summary>
    /// Entry point for every player hit. Guards run first, in order: zero damage, miss window, dead
    /// or dodging, BattlePlayer casting, guarding, burrowed, miss roll. Then come knockback, a
    /// possible guard, damage with crits, and either death or a hurt reaction. attackI and canMiss
    /// are not read here.
    /// </summary>
    public void SetReceiveAttack(int attack, Vector3 force, EnemyHurtType hurtType, int attackI = 0, bool canMiss = false)
    {
        if (attack <= 0)
        {
            return;
        }
        // While misstime is positive every hit is ignored. A miss sets it to MissKeepTime and Update
        // counts it down, so a miss grants a window of immunity rather than dodging one blow.
        if (misstime > 0)
        {
            return;
        }
        if (_StateEnum == StateEnum.Dead || _StateEnum == StateEnum.Dodge)
        {
            return;
        }
        if (enemyType == EnemyType.BattlePlayer && _StateEnum == StateEnum.Skill)
        {
            return;
        }
        // Knockback stays horizontal, so hits never lift the body.
        force.y = 0;
        if (_StateEnum == StateEnum.Defense)
        {
            // A guarding enemy takes no damage and shoves the player back with 40 units of force
            // along the reverse of the hit's direction.
            Player.Self.SetReceiveForce(-force.normalized * 40);
            return;
        }
        if (_StateEnum == StateEnum.Hide)
        {
            return;
        }
        // Miss roll. For example, missRate 20 against HitRate 5 misses on rolls 86 to 99 of 0 to
        // 99, 14 in 100. When HitRate is at least missRate, nothing misses.
        if (UnityEngine.Random.Range(0, 100) > 100 - (missRate - Player.Self.HitRate))
        {
            showMiss();
            misstime = MissKeepTime;
            return;
        }
        // bloodShowTime drives the floating health bar in Update. Each landed hit keeps the bar visible for 2
        // more seconds.
        bloodShowTime = 2;
        if (_StateEnum != StateEnum.Bounded)
        {
            if (canBeAttackAway)
            {
                ThisRigidbody.isKinematic = false;
                ThisRigidbody.AddForce(force, ForceMode.Impulse);
            }
        }
        else
        {
            // A frozen enemy isn't pushed. It only shows its hit effect.
            boundedHiteffect.SetActive(true);
        }
        StartCoroutine(hitflash());
        // Only an enemy standing, walking or running may raise its guard, and never against the
        // player's combo attack. Guarding cancels the damage.
        if (_StateEnum == StateEnum.Idle || _StateEnum == StateEnum.Walk || _StateEnum == StateEnum.Run)
        {
            if (_Defense.Chance > UnityEngine.Random.Range(0, 100) && Player.Self._StateEnum != Player.StateEnum.ComboAttack)
            {
                _Animator.Play("Defence", -1, 0);
                if (_Defense.EffectTF)
                {
                    _Defense.EffectTF.gameObject.SetActive(true);
                }
                _StateEnum = StateEnum.Defense;
                return;
            }
        }
        if (Player.Self._StateEnum == Player.StateEnum.Attack)
        {
            CameraFollow.follow.cameraShark((ThisTF.position - Player.Self.ThisTF.position).normalized * 0.02f * force.magnitude);
            if (Player.Self.CurViolentTime > 0)
            {
                // While the player's CurViolentTime runs, every hit deals 2 to 3 times damage,
                // truncated. For example, 50 becomes 100 to 150. Otherwise CritRate percent of
                // hits do the same.
                int violentDamage = (int)(attack * UnityEngine.Random.Range(2f, 3f));
                showCrit(violentDamage);
                CurHp -= violentDamage;
                Player.Self.SetComboAdd();
            }
            else if (Player.Self.CritRate > UnityEngine.Random.Range(0, 100))
            {
                int critDamage = (int)(attack * UnityEngine.Random.Range(2f, 3f));
                showCrit(critDamage);
                CurHp -= critDamage;
                Player.Self.SetComboAdd();
            }
            else
            {
                showHurtNum(attack);
                CurHp -= attack;
                Player.Self.SetComboAdd();
            }
        }
        else
        {
            showHurtNum(attack);
            CurHp -= attack;
            Player.Self.SetComboAdd();
        }
        if (CurHp <= 0)
        {
            // The tutorial boss doesn't die normally. The player turns invincible, all enemies are
            // unlisted, and the boss vanishes after 3 seconds.
            if (enemyType == EnemyType.Boss && NpcWave.npcWave.leveType == LevelType.Newerguide)
            {
                Player.Self.invincible = true;
                Data.Self._Enemys.Clear();
                StartCoroutine(disapear());
                return;
            }
            // Drops: a boss in a KillBoss level rolls its boss drops, and ordinary enemies drop
            // one weighted prop plus the violent effect. Outside KillBoss levels, bosses drop
            // nothing.
            if (NpcWave.npcWave.leveType == LevelType.KillBoss)
            {
                if (showUIblood)
                {
                    showBossProp();
                }
                else
                {
                    showProp();
                    showViolenteffect();
                }
            }
            else if (enemyType != EnemyType.Boss)
            {
                showProp();
                showViolenteffect();
            }
            if (bloodUI)
            {
                isShowBlood = false;
                bloodUI.gameObject.SetActive(false);
                bloodUI = null;
            }
            // Thaws a frozen enemy at death, so it plays its death animation.
            if (_StateEnum == StateEnum.Bounded)
            {
                if (iceEffect.frameGO)
                {
                    iceEffect.frameGO.SetActive(false);
                    _Animator.speed = 1;
                    iceEffect.meshSHow(true);
                }
            }
            if (_Defense.EffectTF)
            {
                _Defense.EffectTF.gameObject.SetActive(false);
            }
            ThisRigidbody.AddForce(force, ForceMode.Impulse);
            _Animator.Play("Dead", -1, 0);
            _StateEnum = StateEnum.Dead;
            // The collider is turned off so the corpse takes no further hits. The Dead case in
            // updateState finishes the death.
            ThisCapsuleCollider.enabled = false;
        }
        else
        {
            // Frozen and self-destructing enemies keep their state. Everyone else reacts to the
            // hit.
            if (_StateEnum != StateEnum.Bounded && _StateEnum != StateEnum.AutoDestroy)
            {
                if (enemyType != EnemyType.Boss)
                {
                    if (_StateEnum == StateEnum.Attack)
                    {
                        for (int i = 0; i < _Attacks[CurAttackI].selfEffect.Length; i++)
                        {
                            _Attacks[CurAttackI].selfEffect[i].SetActive(false);
                        }
                    }
                    // A mini boss's interrupted cast is reset, so the next one starts clean.
                    if (_StateEnum == StateEnum.Skill)
                    {
                        skillrest();
                    }
                    // Counterattack chance: the hit interrupts the reaction with a random attack.
                    if (beatbackRate > UnityEngine.Random.Range(0, 100))
                    {
                        CurAttackI = UnityEngine.Random.Range(0, _Attacks.Length);
                        _Animator.Play("Attack" + CurAttackI, -1, 0);
                        _StateEnum = StateEnum.Attack;
                    }
                    else if (hurtType == EnemyHurtType.normalHurt || !canBeCombo)
                    {
                        _StateEnum = StateEnum.Hurt;
                        if (!CurAnimatorStateInfo.IsName("hitFly") && !CurAnimatorStateInfo.IsName("keepsky") && !CurAnimatorStateInfo.IsName("Hurtdown"))
                        { _Animator.Play("normalHurt", -1, 0); }
                        else
                        { _Animator.Play("Hurtdown", -1, 0); }
                    }
                    else if (hurtType == EnemyHurtType.down)
                    {
                        _StateEnum = StateEnum.Hurt;
                        _Animator.Play("Hurtdown", -1, 0);
                    }
                    else if (hurtType == EnemyHurtType.flyToDown)
                    {
                        _StateEnum = StateEnum.Hurt;
                        _Animator.Play("flyToDown", -1, 0);
                    }
                    else
                    {
                        if (!CurAnimatorStateInfo.IsName("hitFly") && !CurAnimatorStateInfo.IsName("keepsky") && !CurAnimatorStateInfo.IsName("willdown"))
                        { _Animator.Play("hitFly", -1, 0); }
                        _StateEnum = StateEnum.Hurt;
                    }
                }
                else
                {
                    // Bosses ignore hurt reactions. Outside an attack or cast they may only start
                    // the first combo step.
                    if (_StateEnum != StateEnum.Attack && _StateEnum != StateEnum.Skill)
                    {
                        if (beatbackRate > UnityEngine.Random.Range(0, 100))
                        {
                            CurAttackI = 0;
                            _Animator.Play("Attack" + CurAttackI, -1, 0);
                            _StateEnum = StateEnum.Attack;
                        }
                    }
                }
                for (int i = 0; i < HurtEffectObjs.Length; i++)
                {
                    UIManager.Self.pool.Spawn(HurtEffectObjs[i], ThisTF.position, Quaternion.identity);
                }
                // On rolls 41 to 99, 59 in 100, a hit pulls the enemy's attention from the guarder
                // back to the player.
                if (UnityEngine.Random.Range(0, 100) > 40)
                {
                    if (Guarder.guarder && TargetTF == Guarder.guarder.transform)
                    {
                        GuarderTime = 0;
                        TargetTF = Player.Self.ThisTF;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Swaps the skill warm-up material on or off, depending on skillflashJudge, while
    /// skillflashtime is under 0.2.
    /// </summary>
    void skillflash()
    {
        if (skillflashtime < 0.2f)
        {
            if (!skillflashJudge)
            {
                for (int i = 0; i < renders.Length; i++)
                {
                    renders[i].material = skillPreFlashMaterial;
                }
                for (int i = 0; i < notbodyrenders.Length; i++)
                {
                    notbodyrenders[i].material = skillPreFlashMaterial;
                }
                for (int i = 0; i < bodyskinnes.Length; i++)
                {
                    bodyskinnes[i].material = skillPreFlashMaterial;
                }
                for (int i = 0; i < notbodyskinnes.Length; i++)
                {
                    notbodyskinnes[i].material = skillPreFlashMaterial;
                }
                skillflashtime = 0;
            }
            else
            {
                for (int i = 0; i < bodyskinnes.Length; i++)
                {
                    bodyskinnes[i].material = bodynormal;
                }
                for (int i = 0; i < notbodyskinnes.Length; i++)
                {
                    notbodyskinnes[i].material = notbodyMaterial;
                }
                for (int i = 0; i < notbodyrenders.Length; i++)
                {
                    notbodyrenders[i].material = notbodyMaterial;
                }
            }
        }
    }
    /// <summary>
    /// Flashes all four renderer groups with hittedMaterial for 0.18 seconds, then restores body
    /// and non-body materials. Overlapping hits start overlapping flashes.
    /// </summary>
    IEnumerator hitflash()
    {
        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].material = hittedMaterial;
        }
        for (int i = 0; i < notbodyrenders.Length; i++)
        {
            notbodyrenders[i].material = hittedMaterial;
        }
        for (int i = 0; i < bodyskinnes.Length; i++)
        {
            bodyskinnes[i].material = hittedMaterial;
        }
        for (int i = 0; i < notbodyskinnes.Length; i++)
        {
            notbodyskinnes[i].material = hittedMaterial;
        }
        yield return new WaitForSeconds(0.18f);
        for (int i = 0; i < bodyskinnes.Length; i++)
        {
            bodyskinnes[i].material = bodynormal;
        }
        for (int i = 0; i < notbodyskinnes.Length; i++)
        {
            notbodyskinnes[i].material = notbodyMaterial;
        }
        for (int i = 0; i < notbodyrenders.Length; i++)
        {
            notbodyrenders[i].material = notbodyMaterial;
        }
    }
    public void flash()
    {
        StartCoroutine(hitflash());
    }

    public GameObject missPre;
    public GameObject critPre;
    /// <summary>
    /// Pops a miss label 2 units above the head, projected the same way as the damage numbers, and
    /// floats it up 5 units over 0.4 seconds.
    /// </summary>
    public void showMiss()
    {
        GameObject uito;
        Vector3 point = Camera.main.WorldToScreenPoint(head.position + Vector3.up * 2);
        Vector3 uiPos = UIManager.Self.UICamera.ScreenToWorldPoint(point);
        uito = UIManager.Self.pool.Spawn(missPre, Vector3.zero, Quaternion.identity).gameObject;
        uito.SetActive(true);
        uito.transform.SetParent(UIManager.Self.GamePanelObj.transform);
        uito.transform.position = new Vector3(uiPos.x, uiPos.y, 0);
        uito.transform.localScale = Vector3.one;
        uito.GetComponent<RectTransform>().DOAnchorPos3D(uito.GetComponent<RectTransform>().anchoredPosition3D + Vector3.up * 5, 0.4f, false).OnComplete(() => { });
    }
    /// <summary>
    /// Shows a crit number at the head, projected from the main camera into UI camera space. It is
    /// skipped when there is no active main camera.
    /// </summary>
    public void showCrit(int attack)
    {
        if (!Camera.main || !Camera.main.gameObject.activeSelf)
        {
            return;
        }
        UINumber uito;
        Vector3 point = Camera.main.WorldToScreenPoint(head.position);
        Vector3 uiPos = UIManager.Self.UICamera.ScreenToWorldPoint(point);
        uito = UIManager.Self.pool.UISpawn(critPre, Vector3.zero, Quaternion.identity);
        uito.gameObject.SetActive(true);
        uito.transform.SetParent(UIManager.Self.GamePanelObj.transform);
        uito.transform.position = new Vector3(uiPos.x, uiPos.y, 0);
        uito.transform.localScale = Vector3.one;
        uito.SetImaNum(attack);
    }
    private void showHurtNum(int attack)
    {
        if (!Camera.main || !Camera.main.gameObject.activeSelf)
        {
            return;
        }
        UINumber uito;
        Vector3 point = Camera.main.WorldToScreenPoint(head.position);
        Vector3 uiPos = UIManager.Self.UICamera.ScreenToWorldPoint(point);
        uito = UIManager.Self.pool.UISpawn(HurtNumOgj, Vector3.zero, Quaternion.identity);
        uito.gameObject.SetActive(true);
        uito.transform.SetParent(UIManager.Self.GamePanelObj.transform);
        uito.transform.position = new Vector3(uiPos.x, uiPos.y, 0);
        uito.transform.localScale = Vector3.one;
        uito.SetImaNum(attack);
    }
    public GameObject BossCamera;
    public Camera bosscamera;
    public GameObject othercamra;
    /// <summary>
    /// Starts the boss intro. It stops the game, turns on the boss camera with bit 11 added to its
    /// culling mask and plays BossShow, which updateState finishes. Setting showbossCamera keeps
    /// judgeInScreen from starting it again.
    /// </summary>
    public void showBossAppear()
    {
        _StateEnum = StateEnum.BossShow;
        Data.GameRun = false;
        BossCamera.SetActive(true);
        bosscamera.cullingMask = bosscamera.cullingMask | (1 << 11);
        Debug.Log("sdsd");
        _Animator.speed = 1;
        _Animator.Play("BossShow", -1, 0);
        showbossCamera = true;
    }
    /// <summary>
    /// True once the boss intro has started. OnEnable resets it, so each enabled boss plays its
    /// intro once.
    /// </summary>
    bool showbossCamera = false;
    /// <summary>
    /// Ends a boss intro by timer: after 3 seconds it resumes the game, turns off the boss camera
    /// and goes Idle.
    /// </summary>
    IEnumerator closeBossCamera()
    {
        yield return new WaitForSeconds(3);
        Data.GameRun = true;
        BossCamera.SetActive(false);
        showbossCamera = true;
        SetIdle();
    }
    private Vector3 _screenPos;
    public bool inScreen;
    /// <summary>
    /// Also starts the boss intro when due. It then marks inScreen when the enemy's position
    /// projects strictly inside the screen rectangle.
    /// </summary>
    void judgeInScreen()
    {
        if (showUIblood && NpcWave.npcWave.leveType == LevelType.KillBoss && !showbossCamera)
        {
            showBossAppear();
        }
        if (Camera.main)
        {
            _screenPos = Camera.main.WorldToScreenPoint(ThisTF.position);
            if (_screenPos.x > 0 && _screenPos.x < Screen.width && _screenPos.y > 0 && _screenPos.y < Screen.height)
            {
                inScreen = true;
            }
            else
            {
                inScreen = false;
            }
        }
    }
    /// <summary>
    /// Hides the enemy 3 seconds later.
    /// </summary>
    IEnumerator disapear()
    {
        yield return new WaitForSeconds(3);
        gameObject.SetActive(false);
    }
    Transform _npcDire;
    /// <summary>
    /// Base-layer state captured once per updateState and shared by every state handler in that
    /// frame.
    /// </summary>
    private AnimatorStateInfo CurAnimatorStateInfo;
    /// <summary>
    /// While the camera's limit is on, clamps the enemy's x between the left and right markers and
    /// its z between the back and front markers, one axis at a time.
    /// </summary>
    void ArrangeCheckU()
    {
        if (CameraFollow.follow.limitarrange)
        {
            if (ThisTF.position.x > CameraFollow.follow.right.transform.position.x)
            {
                ThisTF.position = new Vector3(CameraFollow.follow.right.transform.position.x, ThisTF.position.y, ThisTF.position.z);
            }
            else if (ThisTF.position.x < CameraFollow.follow.left.transform.position.x)
            {
                ThisTF.position = new Vector3(CameraFollow.follow.left.transform.position.x, ThisTF.position.y, ThisTF.position.z);
            }
            if (ThisTF.position.z > CameraFollow.follow.front.transform.position.z)
            {
                ThisTF.position = new Vector3(ThisTF.position.x, ThisTF.position.y, CameraFollow.follow.front.transform.position.z);
            }
            else if (ThisTF.position.z < CameraFollow.follow.back.transform.position.z)
            {
                ThisTF.position = new Vector3(ThisTF.position.x, ThisTF.position.y, CameraFollow.follow.back.transform.position.z);
            }
        }
    }
    private void SetIdle()
    {
        _Animator.Play("Idle", -1, 0);
        _StateEnum = StateEnum.Idle;
    }
    /// <summary>
    /// Moves the enemy into the AutoDestroy countdown, restarting Idle so WaitToDestroy can time
    /// it.
    /// </summary>
    private void setdestroy()
    {
        _Animator.Play("Idle", -1, 0);
        _StateEnum = StateEnum.AutoDestroy;
    }
    public Material DesFlashMat;
    public GameObject destroyEffect;
    /// <summary>
    /// Flashes DesFlashMat on frames where FrameCount mod 20 is 0 and restores the normal materials
    /// at 10, until the Idle clip reaches 1.5 lengths. Then it explodes, hitting the player within
    /// 8 units for its first attack's damage with 50 knockback, and deactivates.
    /// </summary>
    private void WaitToDestroy()
    {
        if (CurAnimatorStateInfo.normalizedTime < 1.5f)
        {
            if (Tool.FrameCount % 20 == 0)
            {
                for (int i = 0; i < renders.Length; i++)
                {
                    renders[i].material = DesFlashMat;
                }
                for (int i = 0; i < notbodyrenders.Length; i++)
                {
                    notbodyrenders[i].material = DesFlashMat;
                }
                for (int i = 0; i < bodyskinnes.Length; i++)
                {
                    bodyskinnes[i].material = DesFlashMat;
                }
                for (int i = 0; i < notbodyskinnes.Length; i++)
                {
                    notbodyskinnes[i].material = DesFlashMat;
                }
            }
            else if (Tool.FrameCount % 20 == 10)
            {
                for (int i = 0; i < bodyskinnes.Length; i++)
                {
                    bodyskinnes[i].material = bodynormal;
                }
                for (int i = 0; i < notbodyskinnes.Length; i++)
                {
                    notbodyskinnes[i].material = notbodyMaterial;
                }
                for (int i = 0; i < notbodyrenders.Length; i++)
                {
                    notbodyrenders[i].material = notbodyMaterial;
                }
            }
        }
        else
        {
            UIManager.Self.pool.Spawn(destroyEffect, transform.position, Quaternion.identity);
            if (distance < 8)
            {
                Vector3 dir = Player.Self.ThisTF.position - ThisTF.position;
                dir.y = 0;
                Player.Self.SetReceiveAttack(_Attacks[0].dodamage.damgage, 50 * dir.normalized, false);

            }
            Data.Self._Enemys.Remove(this);
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Heals, capped at the maximum. For example, 150 + 30 with HP 160 gives 160.
    /// </summary>
    public void AddHp(int hp)
    {
        CurHp = Mathf.Min(CurHp + hp, HP);
    }
    /// <summary>
    /// Starts a dodge along MoveDirect, which must be set first. The 0.3-second dodgetime keeps the
    /// following Walk on that heading.
    /// </summary>
    public void setdodge()
    {
        dodgetime = .3f;
        ThisTF.rotation = Quaternion.LookRotation(MoveDirect);
        _Animator.Play("Dodge", -1, 0);
        _StateEnum = StateEnum.Dodge;
    }
}
