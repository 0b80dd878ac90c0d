/*
 * Runs an AI combatant as a state machine on _StateEnum. It chases the player or a guarder, starts
 * attacks and skills by distance and cooldown, times each hit by the animator's normalized time,
 * and answers incoming hits with misses, defence, counters, hurt clips and death. OnEnable resets
 * a pooled object, registers it in the Data.Self lists and derives stats through data_instatiate,
 * except for a BattlePlayer, which BattlePlayer_instatiate sets up. Each frame Update applies the
 * global gates, then updateState picks the target, refreshes distances, samples the animator and
 * dispatches to helpers that read that sample. SetReceiveAttack and the other public methods
 * change the state between frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using AttributeTool;
using UnityEngine.UI;

/// <summary>
/// enemyType chooses which branches run. A Box only tracks its distance to the player. miniBoss,
/// Boss and BattlePlayer tick skills and attack through doBossAttack. Only a BattlePlayer
/// regenerates and dodges. Every other type attacks through doAttack.
/// </summary>
public class Enemy : MonoBehaviour 
{
	/// <summary>
	/// Level table read by data_instatiate. Hp and dagame are the values at level 0, and addHp and
	/// adddamage are added once per point of CurLevel. MissRate is copied into missRate and used as
	/// a percent in the miss roll of SetReceiveAttack.
	/// </summary>
	[System.Serializable]
	public class LevelClass
	{
	       [Tooltip("血量初始值")]
	       public int Hp;
	       [Tooltip("血量成长")]
	       public int addHp;
	       [Tooltip("伤害初始值")]
	       public int dagame;
	       [Tooltip("成长攻击")]
	       public int adddamage;//成长伤害
	       [Tooltip("闪避几率")]
	       public int MissRate;//闪避几率
	}

	/// <summary>
	/// Read by doAttack and doBossAttack while an attack clip plays: the attacker steps forward at
	/// moveSpeed until the distance to its current target is no more than stopDistance.
	/// </summary>
	[System.Serializable]
	public class DMove //移动属性
	{
		public float moveSpeed;//移动速度
		public float stopDistance;//停止攻击移动的距离
	}
	/// <summary>
	/// damgage is overwritten by data_instatiate or BattlePlayer_instatiate, so a value typed in
	/// the Inspector is replaced on enable or setup. Force scales the knockback vector given to the
	/// player and is cut to an int when passed to bullets.
	/// </summary>
	[System.Serializable]
	public class Damage //伤害
	{
		public float Force;//伤害力度
		public int damgage;//伤害
	}
	/// <summary>
	/// Both values are in normalized time of the attack clip, as read through tempTime, so 0.5 is
	/// halfway through the first loop. The hit lands at FireWithAima. EndWithAnim ends DoT attacks
	/// in doAttack and ends every attack in doBossAttack.
	/// </summary>
	[System.Serializable]
	public class Anima //攻击计时
	{
	    public float FireWithAima;//与动画同开始
	    public float EndWithAnim;//与动画同结束
	}
	/// <summary>
	/// Entry i plays the Animator state "Attack"+i. doAttack looks the name up in attackName, which
	/// has four entries, so an enemy on doAttack can use at most four attacks.
	/// </summary>
	[System.Serializable]
	public class AttackClass //攻击属性
	{
		public int hurtType;//0 普通攻击 1击飞
		public Enemy.DMove domove;//移动属性
		public Damage dodamage;//伤害属性
		public Anima doanima;//动画计时
		public float Angle;//攻击角度
		public GameObject attactPrefab;//子弹特效预制体
		public bool isAncher;//是否子弹
		public bool isDot;//是否持续伤害
		public float dotTime;//持续伤害间隔时间
		public Transform[] attackPoints;//子弹初始点
		public GameObject[] beforeAttack;//预警
		public float Distance;//攻击距离
		public int Weight;//选择攻击权重
	    [Tooltip("攻击伤害系数")]
	    public float attackDamageBase;
	    public GameObject[] selfEffect;//自身特效
		public GameObject[] effects;//特效
	}
	/// <summary>
	/// When the Dead clip has finished a loop, updateState spawns EffectNum copies of EffectObj at
	/// bodyCenter and turns on every selfeffect object before disabling this enemy.
	/// </summary>
	[System.Serializable]
	public class DeadClass
	{
	       public GameObject EffectObj;//死亡特效预制体
		public GameObject[] selfeffect;//死亡自身特效预制体
	       public int EffectNum;//特效数量
	       public float EffectCD;//死亡后流程
	       public bool IsRange;//是否是范围伤害
	}
	/// <summary>
	/// Chance is a percent compared with a 0..99 draw in SetReceiveAttack, so 30 defends on 30 of
	/// 100 eligible hits. EffectTF is shown when defence starts and hidden when it ends, on death
	/// and on enable.
	/// </summary>
	[System.Serializable]
	public class DefenseClass
	{
		[Range(0, 100)]public int Chance;//防御概率
		public float Force;//防御时，让玩家退后多少
		[Range(0f, 0.9f)]public float EffectWithAima = 0f;
		public Transform EffectTF;//防御时玩家身上是否有特效
		public float DefenseTime = 3f;//防御持续时间
	}

	/// <summary>
	/// In the Hurt state, flyCurve and downCurve turn the normalized time of the hitFly and
	/// willdown clips into Animator playback speed, so the curve's value at a point in the clip is
	/// how fast that part plays.
	/// </summary>
	[System.Serializable]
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
	/// <summary>
	/// Skill i plays "Skill"+i, or "SkillPre"+i first when havaSkillPre is set. doSkill reads names
	/// from skillName, which has four entries. probability and damage are derived in
	/// data_instatiate. curskillcd drops every frame for boss types and is reset to skillcd when
	/// the skill is cast.
	/// </summary>
	[System.Serializable]
	public class Skill
	{
		public float skillcd;
		public float curskillcd;
		public int mp;
		public int skillprobability;
		[HideInInspector]public float probability;
		public float stopSkill;
		public float canSkill;
		public bool havaSkillPre;
		public bool isAncher;
		public bool isDot;
		public float dotTime;
		public float SkillMove;
		/// <summary>
		/// Normalized time in the main skill clip after which the warning objects are hidden and
		/// the single move or push of the cast takes place.
		/// </summary>
		public float fireAnima;
		public float damageAnima;
		public float endAnima;
		/// <summary>
		/// Duration in seconds of the DOMove tween that carries the enemy toward its target during
		/// the cast.
		/// </summary>
		public float yieldMove;
		[HideInInspector]public int damage;
	    [Tooltip("技能伤害系数")]
	    public float skillDamageBase;

	    public float angle;
		public float distance;
		public float force;
		public float Move;
		public GameObject bullet;
		public Transform[] points;
		public GameObject[] selfEffect;
		public GameObject[] keepShowEffect;
		public GameObject[] effects;
		public GameObject[] preskills;
		public GameObject[] AoeGmae;
	}
	/// <summary>
	/// Weighted entry like Skill: data_instatiate turns Proppablity into running totals in
	/// probability, with the sum in propscount.
	/// </summary>
	[System.Serializable]
	public class BossProp
	{
		public GameObject prop;
		public int Proppablity;
		[HideInInspector]public float probability;
	}

	/// <summary>
	/// Steering choice of the Walk state's obstacle probe. Front walks straight. Left and Right
	/// walk at 70% speed while turning. None has no case in the switch, so the enemy stands still
	/// that frame.
	/// </summary>
	public enum MoveDir
	{
		Left,
		Right,
		Front,
		None,
	}

	public Renderer[] renders;
	/// <summary>
	/// Material restore groups: bodyskinnes go back to bodynormal, while notbodyskinnes and
	/// notbodyrenders go back to notbodyMaterial after each flash.
	/// </summary>
	public Renderer[] notbodyrenders;
	public SkinnedMeshRenderer[] bodyskinnes;
	public SkinnedMeshRenderer[] notbodyskinnes;
	public EnemyType enemyType;

	/// <summary>
	/// Centre-to-centre distance to each role in allRoles, keyed by the role's GameObject and
	/// refreshed every sixth frame in updateState. A role gets an entry the first time it is seen,
	/// and this class removes none.
	/// </summary>
	public Dictionary<GameObject, float> distanceToPly = new Dictionary<GameObject, float>(); 

	/// <summary>
	/// Cached in Awake, which Unity runs before OnEnable, so OnEnable and Update can use it on the
	/// first frame.
	/// </summary>
	[System.NonSerialized]
	public Transform ThisTF;
	public Rigidbody ThisRigidbody;	
	public Collider ThisCapsuleCollider;	
	/// <summary>
	/// Awake replaces any Inspector value with the first Animator on this object or its children.
	/// </summary>
	public Animator _Animator;

	[Range(0, 100)]public int hidechance;
    public float WalkSpeed;
	public float RunSpeed;
	/// <summary>
	/// Percent used by the miss roll in SetReceiveAttack. It comes from _Levels.MissRate or from
	/// BattlePlayer_instatiate.
	/// </summary>
	private float missRate;
    /// <summary>
    /// Read by doBossAttack against a 0..199 draw, so 100 gives a crit on half of the hits. Only
    /// BattlePlayer_instatiate sets it, so other types keep 0 and never crit.
    /// </summary>
    private float critRate;
    public float critDamage;
    /// <summary>
    /// Defence value. Damage taken is scaled by 1 − def/200 in SetReceiveAttack. Only
    /// BattlePlayer_instatiate writes it; other types keep their Inspector value.
    /// </summary>
    public float def;
    /// <summary>
    /// Percent chance, against a 0..99 draw, that a landed melee hit in doBossAttack heals this
    /// enemy by 20% of the damage dealt. BattlePlayer_instatiate fills it from its addhp argument.
    /// </summary>
    public float attackHprecover;
    public float mpRecover;
    public float MissKeepTime;//闪避后角色无敌时间
	/// <summary>
	/// Counted down in Update. While it is positive, SetReceiveAttack ignores every hit, so
	/// MissKeepTime sets the length of the invulnerable window after a miss.
	/// </summary>
	private float misstime;
    /// <summary>
    /// Percent, against a 0..99 draw, that a surviving hit makes this enemy counterattack instead
    /// of playing a hurt clip.
    /// </summary>
    public float beatbackRate;//反击几率
	[Tooltip("技能属性")]
    public Skill[] skills;
	/// <summary>
	/// Index-to-state tables for doSkill and doAttack. Their four entries set how many skills and
	/// ordinary attacks those methods can name.
	/// </summary>
	private string[] skillName = new string[]{"Skill0","Skill1","Skill2","Skill3"};
	private string[] attackName = new string[]{"Attack0","Attack1","Attack2","Attack3"};
	public BossProp[] bossprops;


	public AttackClass[] _Attacks;//攻击类
	[Tooltip("升级属性")]
    public LevelClass _Levels;
	public GameObject HurtNumOgj;
	public GameObject[] HurtEffectObjs;	
	public DefenseClass _Defense;//防御类
	public DeadClass _Dead;//死亡类

	public HurtClass _Hurt;

	public int CurLevel;//当前等级

	/// <summary>
	/// Current health, kept as a float so fractional regeneration and defence-reduced damage add
	/// up. HP is the maximum, used to clamp it and to work out the health bar fraction.
	/// </summary>
	private float CurHp;
    /// <summary>
    /// Per-second recovery stats set only by BattlePlayer_instatiate. updateState applies one fifth
    /// of each per second to health and mana.
    /// </summary>
    private float CurHpRecover;
    private float CurMpRecover;
    private float attackHpRecover;
    /// <summary>
    /// Extra crit percent for this enemy's own crits in doBossAttack. A crit deals damgage × (2 +
    /// CritDamage/100), so 40 damage with CritDamage 50 gives 100.
    /// </summary>
    private float CritDamage;
    [HideInInspector]public float HP;//血量
	private int TotalAttackWeight;//总计攻击概率 道理同死亡概率

	/// <summary>
	/// Index into _Attacks for the attack in progress. doBossAttack advances it along the array and
	/// switches to Idle once it reaches _Attacks.Length. The Idle, Run and Walk branches choose the
	/// next start index.
	/// </summary>
	private int CurAttackI;//当前攻击编号

    [HideInInspector]
    public int CurSkillI;

	private int CurHurtI;

	/// <summary>
	/// Minimum seconds between attack starts. CurAttackCD counts up every frame and is zeroed when
	/// an attack, a chained boss attack or a skill ends.
	/// </summary>
	public float AttackCD;
    public float skillCD;
    /// <summary>
    /// Mana cap. curmp is refilled to it on every enable and regenerates toward it only for a
    /// BattlePlayer.
    /// </summary>
    public float skillMp;
    /// <summary>
    /// Seconds since the last cast that curskillTime must reach before the next skill. It is
    /// redrawn as 0.9 to 1.5 times skillCD on enable and after each cast, so skillCD 10 gives 9 to
    /// 15 seconds.
    /// </summary>
    private float skillcdJudge;

    private float CurAttackCD;
	/// <summary>
	/// Rewritten by updateState on every frame that has a current player, so a value set from
	/// outside lasts only until then.
	/// </summary>
	public Transform TargetTF;//目标Transform 一般为玩家
	/// <summary>
	/// Flattened vector toward the target written by SetRotationToTarget. The Hurt branch
	/// overwrites it with a random offset just before setdodge, which faces along it.
	/// </summary>
	private Vector3 MoveDirect;//朝向目标的方向
	/// <summary>
	/// Origin of the obstacle rays in Walk and Hide and the spawn point of death effects.
	/// </summary>
	public Transform bodyCenter;

	/// <summary>
	/// Only some values have a case in updateState. HurtFly, BeComboAttacked, RandomRun and
	/// MissTarget have none, so an enemy left in one of them gets no per-frame AI there.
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
	/// <summary>
	/// Also the starting state. OnEnable freezes the animator when it is Appear, and OnDisable sets
	/// it to Appear or Idle for the next enable.
	/// </summary>
	public StateEnum _StateEnum;//角色状态


	/// <summary>
	/// While true, SetReceiveAttack returns before any damage, effect or roll.
	/// </summary>
	public bool invincible;
	public bool IsMove = false;
	public bool IsAttack = false;
	/// <summary>
	/// Arms the single strike of an attack. It is set on frames before FireWithAima, used up on the
	/// first frame past it, and in DoT mode re-armed every dotTime seconds.
	/// </summary>
	private bool isAttack;
	public bool IsDead = false;
	private bool IsWaitDead = false;
	public bool IsSkill;
	/// <summary>
	/// One DoT timer shared by attacks and skills. The end of a cast and skillrest both zero it.
	/// </summary>
	private float dotTime = 0f;
	public bool IsDefense = false;//是否开启防御计时
	public float CurDefenseTime = 0f;//防御计时
	private bool IsWillDefenseEffect = false;//防御时即将看见特效
	public GameObject[] weaponLeft;
	public GameObject[] weaponRight;
	/// <summary>
	/// Subtracted by GetDistanceDisBody, so distances to the player are measured to this body's
	/// edge rather than its centre.
	/// </summary>
	public float BodyRadius;
	public Material bodynormal, notbodyMaterial, hittedMaterial, skillPreFlashMaterial;
	public Material iceMaterial;
	/// <summary>
	/// SetIceEffect and CloseEffect show and hide the freeze through it. OnEnable hides its frame
	/// and shows the mesh again.
	/// </summary>
	public IceEffect iceEffect;//冰冻效果
	/// <summary>
	/// Freeze countdown in seconds. It is set to 10 on enable and on each freeze, and counted down
	/// only in the Bounded state.
	/// </summary>
	public float BoundedTime;
	public GameObject boundedHiteffect;
	/// <summary>
	/// Centre-to-centre distance from the player at which an Appear enemy starts its frozen
	/// animation.
	/// </summary>
	public float apearR;
	public bool canBeAttackAway;//能否被击飞后退
	public GameObject appearEffect;
	/// <summary>
	/// Static, so it is shared by every Enemy. Each OnEnable clears it, which means enabling any
	/// enemy resumes all of them.
	/// </summary>
	public static bool pause;
	/// <summary>
	/// When false, the Run and Walk branches return before moving or changing state. Each enable
	/// sets it back to true.
	/// </summary>
	public bool canmove;
	public static bool showDir;
	/// <summary>
	/// Per-enemy stop. Update returns at once while it is set, without hiding the health bar.
	/// OnEnable and skillrest clear it.
	/// </summary>
	public bool siglepause;
	/// <summary>
	/// When false, every hit that does not trigger a counter is handled as a normal hurt, whatever
	/// hurtType it carries.
	/// </summary>
	public bool canBeCombo;
	public AnimationCurve enemyHurtCure;
	private MoveDir movedir;
	/// <summary>
	/// Chooses the state a disabled enemy is reset to: Appear when set, Idle otherwise.
	/// </summary>
	public bool hasAppear;
	/// <summary>
	/// Sum of all skill weights, rebuilt in data_instatiate.
	/// </summary>
	private int skillp;
	private int propscount;
	public bool isinScreen;
	/// <summary>
	/// When set, this enemy is left out of Data.Self._Enemys on enable, and each removal from that
	/// list skips it too.
	/// </summary>
	public bool adddata;
	private AnimatorStateInfo CurAnimatorStateInfo;
	/// <summary>
	/// Distance to the player minus BodyRadius, refreshed every sixth frame. It refers to the
	/// player even when TargetTF is the guarder.
	/// </summary>
	public float distance;//距离
	public float stopDistance;//追逐时停下来的距离
	float tempTime;
	/// <summary>
	/// Seconds since the last cast ended, compared with skillcdJudge. doSkill and skillrest zero
	/// it.
	/// </summary>
	float curskillTime;
	/// <summary>
	/// Current mana. A cast subtracts the skill's mp. Only a BattlePlayer regains it over time.
	/// </summary>
	float curmp;
	/// <summary>
	/// A world position, not a direction: the AI point being wandered to while hidden, or the
	/// player's position once homing starts.
	/// </summary>
	Vector3 hideMoveDir;
	float skillspeed;
	public float runR;
	public float attackR;
	public GameObject huixueEffect;
	public GameObject huilanEffect;

	/// <summary>
	/// Runs before OnEnable, so ThisTF and _Animator are ready for the first enable.
	/// </summary>
	void Awake ()
	{
		ThisTF = transform;
        _Animator = GetComponentInChildren<Animator>();
    }


	/// <summary>
	/// Rebuilds the cumulative skill and prop weight tables and recomputes max health, miss rate
	/// and all damage from _Levels and CurLevel. Each call sets CurHp back to full.
	/// </summary>
	public void data_instatiate()
	{
		// The sum restarts at zero so repeated enables of a pooled enemy do not keep adding to it.
		skillp = 0;
		// The weights are turned into running totals. Weights 10, 30 and 60 give 10, 40 and 100,
		// and skillp holds the sum, 100.
		for (int i = 0; i < skills.Length; i++) {
			skillp += skills[i].skillprobability;
		}
		for (int i = 0; i < skills.Length; i++) {
			if (i == 0) {
				skills[i].probability = skills[0].skillprobability;
			} else {
				skills[i].probability = skills[i-1].probability + skills[i].skillprobability;
			}
		}

		// Same reset for the prop weight sum.
		propscount = 0;
		for (int i = 0; i < bossprops.Length; i++) {
			propscount += bossprops[i].Proppablity;
		}
		for (int i = 0; i < bossprops.Length; i++) {
			if (i == 0) {
				bossprops[i].probability = bossprops[0].Proppablity;
			} else {
				bossprops[i].probability = bossprops[i-1].probability + bossprops[i].Proppablity;
			}
		}
		// Max health grows linearly with level. With Hp 100, addHp 20 and CurLevel 3, that gives
		// 160.
		HP = CurHp = _Levels.Hp + _Levels.addHp * CurLevel;
		// The level table's miss percent becomes the live value used by SetReceiveAttack.
		missRate = _Levels.MissRate;
		for (int i = 0; i < _Attacks.Length; i++) {
			// Per-attack damage is (base + growth × level) × coefficient, truncated to an int.
			// With dagame 10, adddamage 5, level 2 and coefficient 1.5, that is 20 × 1.5 = 30.
			_Attacks[i].dodamage.damgage = (int)((_Levels.dagame + _Levels.adddamage * CurLevel) * _Attacks[i].attackDamageBase);
		}
		// Skills use the same level-based attack, scaled by their own skillDamageBase.
		for (int i = 0; i < skills.Length; i++) {
			skills[i].damage = (int)((_Levels.dagame + _Levels.adddamage * CurLevel) * skills[i].skillDamageBase);
		}
	}

	/// <summary>
	/// This configures a rival player from external stats instead of level tables. OnEnable skips
	/// data_instatiate for BattlePlayer, so this method is the only setup for that type.
	/// </summary>
	public void BattlePlayer_instatiate(float attack,float hp,float mp,int missrate,int weaponId,
        float hprecover, float mprecover, float critdamage, float critate, float defdamage,
        float addhp)
	{
        // The recover values feed the per-frame regeneration in updateState, and addhp becomes the
        // lifesteal percent used in doBossAttack.
        CurHpRecover = hprecover;
        CurMpRecover = mprecover;
        CritDamage = critdamage;
        attackHprecover = addhp;
        def = defdamage;
		// Health and mana both start full, with hp and mp as the caps.
		HP = CurHp = hp;
		missRate = missrate;
        critRate = critate;
		skillMp=curmp=mp;
		// Damage here is the given attack times each coefficient, with no level growth. Attack 40
		// with attackDamageBase 1.5 gives 60.
		for (int i = 0; i < _Attacks.Length; i++) {
			_Attacks[i].dodamage.damgage = (int)(attack * _Attacks[i].attackDamageBase);
		}
		for (int i = 0; i < skills.Length; i++) {
			skills[i].damage = (int)(attack * skills[i].skillDamageBase);
		}

		// Every weapon slot is hidden and only weaponId is shown. weaponRight must be at least as
		// long as weaponLeft, and weaponId must be a valid index into both.
		for (int i = 0; i < weaponLeft.Length; i++) {
			weaponLeft[i].SetActive (false);
			weaponRight [i].SetActive (false);
		}
		weaponLeft [weaponId].SetActive (true);
		weaponRight [weaponId].SetActive (true);
	}

	/// <summary>
	/// Pooled enemies come back through here, so it restores every flag, timer, material and
	/// registration that a previous life may have changed.
	/// </summary>
	void OnEnable()
	{
        canmove = true;
        showbossCamera = false;
		isInCut = false;
		// Walking starts straight ahead, with no obstacle swerve left over.
		movedir = MoveDir.Front;
		CurAttackI = 0;
		BoundedTime = 10f;
        // The first skill is allowed after a random 0.9 to 1.5 times skillCD, so enemies spawned
        // together do not cast in sync.
        skillcdJudge = Random.Range(0.9f, 1.5f) * skillCD;
        curmp = skillMp;
        // Death disables the collider, so it has to be turned back on here for the enemy to take
        // hits again.
        ThisCapsuleCollider.enabled = true;
        pause = false;
        siglepause = false;
		// Hit and skill flashes swap materials, so the normal ones are put back before the enemy
		// is seen.
		for (int i = 0; i < bodyskinnes.Length; i++) {
			bodyskinnes[i].material = bodynormal;
		}
		for (int i = 0; i < notbodyskinnes.Length; i++) {
			notbodyskinnes [i].material = notbodyMaterial;
		}
		for (int i = 0; i < notbodyrenders.Length; i++) {
			notbodyrenders [i].material = notbodyMaterial;
		}
        // Registration is split by type: Paotai goes in _Batterys, Box in _Boxs, and everything
        // else in _Enemys unless adddata is set. OnDisable removes Paotai from _Batterys, Box
        // from _Boxs and the other types from _Enemys.
        if (enemyType == EnemyType.Paotai)
        {
			Data.Self._Batterys.Add (this);
		}
        else if (enemyType == EnemyType.Box)
        {
			Data.Self._Boxs.Add (this);
		}
        else if (!adddata)
        {
            Data.Self._Enemys.Add(this);
        }
        IsDead = false;
        IsMove = true;
        IsDefense = false;
        // Position and target data start out of range (1000 and 10000) until the first distance
        // refresh in updateState.
        IsWaitDead = true;
        // Starting the attack timer at AttackCD makes the first attack available at once.
        CurAttackCD = AttackCD;
        distance = 1000f;
        distanceToGuarder = 10000f;
        // Without a current player, TargetTF keeps its old value. The player's AIPoints must have
        // at least one entry for the hide start point.
        if (PlayerManager.playmanager.curPlay)
        {
            TargetTF = PlayerManager.playmanager.curPlay.ThisTF;
            hideMoveDir = PlayerManager.playmanager.curPlay.AIPoints[0].position;

        }
        // The hide wander timer starts at its base length.
        curHidetime = hideTime;
        if (enemyType != EnemyType.BattlePlayer)
        {
            data_instatiate();
        }
        // With an empty skills array this yields 0, and the boss branch of updateState checks
        // skills.Length before using it.
        CurSkillI = Random.Range(0, skills.Length);
		if (_Defense.EffectTF) {
			_Defense.EffectTF.gameObject.SetActive (false);
		}
        if (iceEffect)
        {
            iceEffect.frameGO.SetActive(false);
            iceEffect.meshSHow(true);
			
        }
        if(hideMaterial != null)
        {
            for (int i = 0; i < bodyskinnes.Length; i++)
            {
                bodyskinnes[i].material = bodynormal;
            }
        }
        // An Appear enemy stays frozen on its first frame until the player comes within apearR.
        if(_StateEnum == StateEnum.Appear)
        {
            _Animator.speed = 0f;
        }
	}
    
	/// <summary>
	/// Undoes what OnEnable set up: it hides the pooled health bar and takes the enemy out of the
	/// list it joined.
	/// </summary>
	void OnDisable()
	{
		if (bloodUI) {
			bloodUI.gameObject.SetActive (false);
		}
		// Pooled objects are reset here, so a re-enabled enemy starts in Appear or Idle rather
		// than its last state.
		if (hasAppear) {
			_StateEnum = StateEnum.Appear;
		} else {
			_StateEnum = StateEnum.Idle;
		}
        if (enemyType != EnemyType.Paotai)
        {
            if (!adddata)
            {
                Data.Self._Enemys.Remove(this);
            }
        }
        else
        {
			Data.Self._Batterys.Remove (this);
		}
        if (enemyType == EnemyType.Box)
        {
            Data.Self._Boxs.Remove(this);
        }
	}

	void Start ()
	{
	}

    public bool showUIblood = false;
	public GameObject bloodPfe;
	Slider bloodUI;//头顶血条
	public bool isShowBlood;//头顶血条状态
    /// <summary>
    /// 刷新血条
    /// </summary>

	void showBlood(bool show)
	{
		// Update calls this every frame with the hit timer's flag, or with false while paused or
		// combo-hit. The false path hides the pooled bar and drops the reference. In boss mode the
		// show flag is ignored and the shared bar is refreshed.
		if (!showUIblood) {
			// Per-enemy bars are placed only while the follow camera's main camera object is
			// active.
			if (CameraFollow.follow.mainCamera.activeSelf) {
				// The health bar is kept only while health is positive. Hiding it also drops the
				// reference, so the next show fetches a new slider from the pool.
				if (show&&CurHp>0) {
					// The bar sits 1.5 units above head. The point is projected to the screen with
					// Camera.main and back into the world with the UI camera, then flattened to z
					// 0 for the UI plane.
					Vector3 temp = Camera.main.WorldToScreenPoint (head.position + Vector3.up * 1.5f);
					Vector3 temp2 = UIManager.Self.UICamera.ScreenToWorldPoint (temp);
					if (!bloodUI) {
						bloodUI = UIManager.Self.pool.SliSpawn (bloodPfe, Vector3.zero, Quaternion.identity);
						bloodUI.transform.SetParent (UIManager.Self.GamePanelObj.transform);
						bloodUI.transform.localScale = Vector3.one;
					}
					bloodUI.transform.position = new Vector3 (temp2.x, temp2.y, 0);	
					// The fraction is current over max. HP must not be zero.
					bloodUI.value = CurHp * 1f / HP;
				} else if (bloodUI) {
					bloodUI.gameObject.SetActive (false);
					bloodUI = null;
				}					
			}
		} else {
            // The boss bar and name are turned on the first time the bar is found inactive outside
            // PvP.
            if (!UIManager.Self.enemyblood.gameObject.activeSelf&&!PVPInterfaceManager.isPvP)
            {
				UIManager.Self.enemyblood.gameObject.SetActive (true);
				FightUI.fighUI.SetBossName ();
			}
			// In boss mode the shared UI bar shows health and mana fractions. skillMp must not be
			// zero.
			UIManager.Self.UIbloodshow (CurHp * 1f / HP,curmp/skillMp);
		}

	}
	public bool inScreen;

    //追逐方式AI
	void Update () 
	{
		// While the game is stopped, only Dead and BossShow keep updating, so death and boss intro
		// animations can finish.
		if (!Data.GameRun && _StateEnum != StateEnum.Dead&&_StateEnum!=StateEnum.BossShow) {
			showBlood (false);
			return;
		}
        // siglepause returns before the bar, state or animator are touched, so the enemy stays
        // exactly as it was.
        if (siglepause)
        {
            return;

        }
		if (enemyType == EnemyType.Box) {
			// Boxes do nothing but refresh their distance to the player every tenth frame.
			if (Tool.FrameCount % 10 == 0) {
				distance = Vector3.Distance (transform.position, PlayerManager.playmanager.curPlay.ThisTF.position);
			}
			return;
		}
		// Once the player reaches Win, living enemies stop acting, but one in Dead still finishes
		// its animation and cleanup.
		if (PlayerManager.playmanager.curPlay) {
			if (PlayerManager.playmanager.curPlay._StateEnum == Player.StateEnum.Win && _StateEnum != StateEnum.Dead) {
				return;
			}
		}
        if (pause&&_StateEnum!=StateEnum.Dead)
        {
            showBlood(false);
            if (_StateEnum != StateEnum.BeComboAttacked)
            {
                // The global pause freezes the animator, except during BeComboAttacked, whose
                // animation keeps running.
                _Animator.speed = 0f;
            }
            if (showUIblood)
            {
                skillrest();
            }

            return;
        }
		// Every state except Appear has its animator speed set back to 1 here, before updateState
		// may change it again this frame. Appear relies on a speed of 0 as its waiting signal.
		if (_StateEnum != StateEnum.Appear) {
			_Animator.speed = 1f;
		}
		// Health at or below zero outside Dead disables the object at once, with no Dead clip,
		// drops or death effects.
		if (CurHp <= 0 && _StateEnum != StateEnum.Dead) {
			if (!adddata)
            {
                Data.Self._Enemys.Remove(this);
            }
			gameObject.SetActive (false);
		}
		if (misstime > 0) {
			misstime -= Time.deltaTime;
		}
		if (t <= 0) {
			isShowBlood = false;
		} else {
			isShowBlood = true;
			t -= Time.deltaTime;
		}
		// The bar is hidden during BeComboAttacked, whatever the hit timer says.
		if (_StateEnum != StateEnum.BeComboAttacked) {
			showBlood (isShowBlood);
		} else {
			showBlood (false);
		}
		// The order matters. judgeInScreen can switch to BossShow before updateState reads the
		// state, and ArrangeCheckU clamps the position before distances are measured.
		judgeInScreen ();
		ArrangeCheckU ();
		updateState ();	

	}

    float tempDistance;

	/// <summary>
	/// Runs once per active frame. It picks TargetTF, refreshes distances, samples the animator,
	/// starts boss skills and applies BattlePlayer regeneration, then runs the branch for
	/// _StateEnum. The helpers it calls read the sample and distances prepared here.
	/// </summary>
	void updateState()
	{
        if (PlayerManager.playmanager.curPlay)
        {
            //是否护卫随从
            if (NpcWave.npcWave)
            {
				// Retargeting with a guarder present: the player stays the target unless the
				// guarder is more than 5 units closer, or 25 seconds pass. After 30 seconds on the
				// guarder, the target returns to the player and the timer restarts at a random 0
				// to 14 seconds. Switches are held back during an attack so a strike is not
				// redirected halfway through.
				if (Guarder.guarder) {					
					if (!TargetTF || TargetTF == PlayerManager.playmanager.curPlay.ThisTF) {
						if (distanceToGuarder + 5 < distance) {
							if (_StateEnum!=StateEnum.Attack&&_StateEnum!=StateEnum.Skill) {
                                TargetTF = Guarder.guarder.transform;
								GuarderTime = 0;
							}
						} else {
							if (GuarderTime < 25) {
								GuarderTime += Time.deltaTime;
								if (!TargetTF) {
									TargetTF = PlayerManager.playmanager.curPlay.ThisTF;
								}
							} else {
								if (_StateEnum != StateEnum.Attack&&_StateEnum!=StateEnum.Skill) {
									TargetTF = Guarder.guarder.transform;
									GuarderTime = 0;
								}
							}
						}
					} else {
						if (GuarderTime < 30) {
							GuarderTime += Time.deltaTime;
							if (!TargetTF) {
								TargetTF = Guarder.guarder.transform;
							}
						} else {
							if (_StateEnum != StateEnum.Attack) {
								TargetTF = PlayerManager.playmanager.curPlay.ThisTF;
								GuarderTime = Random.Range (0, 15);
							}
						}
					}
				} else {
					// With NpcWave present but no guarder, the player is the only target.
					TargetTF = PlayerManager.playmanager.curPlay.ThisTF;
				}
            }
            else
            {
                //没有护卫状态
                TargetTF = PlayerManager.playmanager.curPlay.ThisTF;
            }
            // Distances are refreshed every sixth frame to spread the cost. Between refreshes,
            // decisions use stale values.
            if (Tool.FrameCount % 6 == 0)
            {
                // Distance to the player is measured to this body's edge by subtracting
                // BodyRadius. Distances to other roles are measured centre to centre.
                distance = GetDistanceDisBody(PlayerManager.playmanager.curPlay.ThisTF);
                // A role seen for the first time gets a new dictionary entry, and later refreshes
                // overwrite it.
                for (int i = 0; i < PlayerManager.playmanager.allRoles.Count; i++)
                {
                    if (!distanceToPly.ContainsKey(PlayerManager.playmanager.allRoles[i].gameObject))
                    {
                        distanceToPly.Add(PlayerManager.playmanager.allRoles[i].gameObject, Vector3.Distance(ThisTF.position, PlayerManager.playmanager.allRoles[i].ThisTF.position));
                    }
                    else
                    {
                        distanceToPly[PlayerManager.playmanager.allRoles[i].gameObject] = Vector3.Distance(ThisTF.position, PlayerManager.playmanager.allRoles[i].ThisTF.position);
                    }
                }
                if (Guarder.guarder)
                {
                    // Guarder distance likewise subtracts the guarder's radius.
                    distanceToGuarder = Vector3.Distance(ThisTF.position, Guarder.guarder.transform.position)- Guarder.guarder.radius;
                }
            }
                    
        }
		// Any player click state other than none pauses the AI for this frame. A dead enemy keeps
		// updating.
		if (PlayerManager.playmanager.curPlay.playclick !=clickEnum.none&&_StateEnum != StateEnum.Dead)
        {
            return;
        }
		// The layer 0 state is read once per frame here. Every branch and helper below uses this
		// snapshot rather than querying the Animator again.
		CurAnimatorStateInfo = _Animator.GetCurrentAnimatorStateInfo(0);
		// Normalized time counts whole loops plus the fraction, so 1.3 is 30% into the second
		// loop. Thresholds above 1 in the branches count repeats of a clip.
		tempTime = CurAnimatorStateInfo.normalizedTime;
        // Only these three types count skill time, tick cooldowns and try to cast.
        if (enemyType == EnemyType.miniBoss||enemyType==EnemyType.Boss||enemyType==EnemyType.BattlePlayer)
        {
            curskillTime += Time.deltaTime;
            for (int i = 0; i < skills.Length; i++)
            {
                skills[i].curskillcd -= Time.deltaTime;
            }
            // A cast can start only from Idle, Run or Walk, so it never cuts into an attack, a
            // hurt clip or a freeze.
            if (_StateEnum== StateEnum.Idle || _StateEnum == StateEnum.Run || _StateEnum == StateEnum.Walk)
            {

                if (skills.Length > 0)
                {
                    // A skill fires only when the shared cast timer has passed skillcdJudge, mana
                    // covers the cost, the skill's own cooldown has expired, and the target sits
                    // between stopSkill and canSkill. Otherwise a new skill index is rolled each
                    // frame.
                    if (curskillTime >= skillcdJudge && curmp >= skills[CurSkillI].mp && skills[CurSkillI].curskillcd <= 0)
                    {
                        // With the player as target the player distance is checked, otherwise the
                        // guarder distance. In both cases mana and the cooldown are spent the
                        // moment the cast starts.
                        if (TargetTF == PlayerManager.playmanager.curPlay.ThisTF)
                        {
                            if (distance < skills[CurSkillI].canSkill && distance > skills[CurSkillI].stopSkill)
                            {
                                // The state changes before the switch below, so doSkill runs in
                                // this same frame on the animator sample taken before the Play
                                // call.
                                _StateEnum = StateEnum.Skill;
                                curmp -= skills[CurSkillI].mp;
                                skills[CurSkillI].curskillcd = skills[CurSkillI].skillcd;
                                if (!skills[CurSkillI].havaSkillPre)
                                {
                                    // Animator state names must be "Skill"+index and
                                    // "SkillPre"+index, matching the order of the skills array.
                                    _Animator.Play("Skill" + CurSkillI, -1, 0f);
                                }
                                else
                                {
                                    _Animator.Play("SkillPre" + CurSkillI, -1, 0f);
                                }
                            }
                        }
                        else
                        {
                            if (distanceToGuarder < skills[CurSkillI].canSkill && distanceToGuarder > skills[CurSkillI].stopSkill)
                            {
                                _StateEnum = StateEnum.Skill;
                                skills[CurSkillI].curskillcd = skills[CurSkillI].skillcd;
                                curmp -= skills[CurSkillI].mp;

                                if (!skills[CurSkillI].havaSkillPre)
                                {
                                    _Animator.Play("Skill" + CurSkillI, -1, 0f);
                                }
                                else
                                {
                                    _Animator.Play("SkillPre" + CurSkillI, -1, 0f);
                                }

                            }
                        }
                    }
                    else
                    {
                        CurSkillI = Random.Range(0, skills.Length);

                    }
                }



            }
        }
        // The recovery effects stay on for as long as the matching recovery stat is positive.
        if (enemyType == EnemyType.BattlePlayer)
        {
            if (CurHpRecover > 0)
            {
                huixueEffect.SetActive(true);
            }
            else
            {
                huixueEffect.SetActive(false);
            }

            if (CurMpRecover > 0)
            {
                huilanEffect.SetActive(true);
            }
            else
            {
                huilanEffect.SetActive(false);
            }

            // Regeneration runs at one fifth of the recover stat per second. CurHpRecover 10
            // restores 2 health per second, capped at HP.
            CurHp += CurHpRecover * 0.2f * Time.deltaTime;

            CurHp = Mathf.Min(HP, CurHp);

            // Mana regenerates the same way, at a fifth of CurMpRecover per second, capped at
            // skillMp.
            curmp += CurMpRecover * 0.2f * Time.deltaTime;
            curmp = Mathf.Min(skillMp, curmp);
        }
        // The timer runs in every state, including during an attack, but is zeroed when an attack
        // starts, so the wait is counted from the start of the previous attack.
        CurAttackCD += Time.deltaTime;
		switch (_StateEnum)
		{
        case StateEnum.AutoDestroy:
            WaitToDestroy();
            break;
        case StateEnum.BossShow:
			if (CurAnimatorStateInfo.normalizedTime > 1f) {
				UIManager.Self.BossUI.SetActive (true);
				// From the first loop of the boss intro, layer 11 is hidden on the boss camera. It
				// is restored, and play resumes, after 2.3 loops.
				bosscamera.cullingMask &= ~(1 << 11);
				othercamra.SetActive (true);
			}
			if (CurAnimatorStateInfo.normalizedTime > 2.3f) {
				// Ending the intro restores GameRun, the boss camera and its layer, and returns
				// the boss to Idle. showbossCamera stays true, so judgeInScreen does not start the
				// intro again.
				Data.GameRun = true;
				bosscamera.cullingMask |= 1<<11;
				othercamra.SetActive (false);
				BossCamera.SetActive (false);
				showbossCamera = true;
				SetIdle ();
				UIManager.Self.BossUI.SetActive (false);
			}
			
			break;
		case StateEnum.Idle://当状态为待机时
			// The Idle clip is replayed only when another clip is showing, so the loop is not
			// restarted every frame.
			if (!CurAnimatorStateInfo.IsName ("Idle")) {
				_Animator.Play ("Idle", -1, 0);
			}
            // While the player is dead, updateState returns here, so the enemy neither turns nor
            // changes state.
            if (PlayerManager.playmanager.curPlay._StateEnum == Player.StateEnum.Dead)
            {
                return;
            }
            SetRotationToTarget();

            // A boss is made kinematic each time it idles, since knockback in SetReceiveAttack may
            // have turned that off.
            if (enemyType == EnemyType.Boss && !ThisRigidbody.isKinematic) {
                ThisRigidbody.isKinematic = true;
                
            }
            // tempDistance follows the current target: the player distance or the guarder
            // distance. Run, Walk, doAttack and doBossAttack make the same choice.
            if(TargetTF == PlayerManager.playmanager.curPlay.ThisTF)
            {
                tempDistance = distance;
            }
            else
            {
                tempDistance = distanceToGuarder;
            }
            // Beyond runR the enemy runs, between attackR and runR it walks, and inside attackR it
            // attacks once the cooldown allows. A distance exactly equal to attackR picks none of
            // these.
            if (tempDistance>runR) 
			{
				//追赶
				_StateEnum = StateEnum.Run;
				_Animator.Play("Run", -1, 0);
			} else if (tempDistance > attackR)
            {
                _Animator.Play("Walk", -1, 0);
                _StateEnum = StateEnum.Walk;
            }
            else if (CurAttackCD >= AttackCD && tempDistance < attackR)
            {
                //攻击
                if (enemyType != EnemyType.Boss && enemyType != EnemyType.BattlePlayer)
                {
                    // Ordinary enemies choose a random attack. Bosses and BattlePlayers always
                    // start their sequence at attack 0.
                    CurAttackI = Random.Range(0, _Attacks.Length);
                }
                else
                {
                    CurAttackI = 0;
                }
                _Animator.Play("Attack" + CurAttackI, -1, 0);
                _StateEnum = StateEnum.Attack;
                CurAttackCD = 0f;
            }
            break;
		case StateEnum.Run://当状态为奔跑时
            if (!canmove)
            {
                return;
            }
            SetRotationToTarget();
            if (TargetTF == PlayerManager.playmanager.curPlay.ThisTF)
            {
                tempDistance = distance;
            }
            else
            {
                tempDistance = distanceToGuarder;
            }
            // Running moves only along the current facing. The direction toward the target comes
            // from SetRotationToTarget on the line above.
            if (tempDistance>runR) {
				transform.Translate(Vector3.forward * RunSpeed * Tool.DeltaTime);
			} else if (tempDistance > attackR) {
				_Animator.SetBool ("IsRun", false);
				_Animator.SetBool ("IsWalk", true);
				_Animator.Play ("Walk", -1, 0);
				_StateEnum = StateEnum.Walk;
			} else if (tempDistance < attackR) {
				_Animator.SetBool ("IsRun", false);
				_Animator.SetBool ("IsWalk", false);
				_StateEnum = StateEnum.Attack;
				if (enemyType != EnemyType.Boss && enemyType != EnemyType.BattlePlayer) {
					CurAttackI = Random.Range (0, _Attacks.Length);
				} else {
					
					CurAttackI =0;
				}
				_Animator.Play ("Attack" + CurAttackI, -1, 0);
				_StateEnum = StateEnum.Attack;
				CurAttackCD = 0f;
			}
			break;
		case StateEnum.Walk:
            if (!canmove)
            {
                return;
            }
            // After a dodge, a BattlePlayer keeps its dodge heading for dodgetime seconds before
            // turning back toward the target.
            if (enemyType == EnemyType.BattlePlayer && dodgetime > 0)
            {
                dodgetime -= Time.deltaTime;
            }
            else
            {
                SetRotationToTarget();
            }
			if(TargetTF == PlayerManager.playmanager.curPlay.ThisTF)
			{
				tempDistance = distance;			
			}
			else
			{
				tempDistance = distanceToGuarder;				
			}
			if (tempDistance > attackR)
            {
				if (!isAutoDestroy) {
					// Layers 0 and 9 are probed 4 units ahead. If blocked, the enemy veers right,
					// then left, turning 40 degrees per second at 70% speed. avoidObstacleTime
					// then stops SetRotationToTarget from undoing the swerve for 0.5 seconds.
					if (!Physics.Raycast (bodyCenter.position, transform.forward, 4, 1 << 9 | 1 << 0)) {
						movedir = MoveDir.Front;
					} else {
						if (!Physics.Raycast (bodyCenter.position, transform.right, 4, 1 << 0)) {
							movedir = MoveDir.Right;
							avoidObstacleTime = 0.5f;
						} else if (!Physics.Raycast (bodyCenter.position, -transform.right, 4, 1 << 0)) {
							avoidObstacleTime = 0.5f;
							movedir = MoveDir.Left;
						}else{
							// With forward, right and left all blocked, the enemy stays where it
							// is this frame and probes again the next one.
							movedir = MoveDir.None;
						}
					}
					switch (movedir) {
					case MoveDir.Front:
						transform.Translate (Vector3.forward * WalkSpeed * Tool.DeltaTime);
						break;
					case MoveDir.Left:
						transform.Translate (Vector3.forward * WalkSpeed * 0.7f * Tool.DeltaTime);
						transform.Rotate (Vector3.up, -40f * Time.deltaTime);
						break;
					case MoveDir.Right:
						transform.Translate (Vector3.forward * WalkSpeed * 0.7f * Tool.DeltaTime);
						transform.Rotate (Vector3.up, 40f * Time.deltaTime);
						break;
					}
				} else {
					// An auto-destroy enemy walks straight at its target with no obstacle probe,
					// stopping at stopDistance.
					if (tempDistance > stopDistance) {
						transform.Translate (Vector3.forward * WalkSpeed * Tool.DeltaTime);
					}
				}
			} else if(isAutoDestroy)
            {
                setdestroy();
            }
            else if (CurAttackCD >= AttackCD)
            {
				//攻击
				if(enemyType !=EnemyType.Boss&&enemyType!=EnemyType.BattlePlayer)
				{
					CurAttackI = Random.Range(0, _Attacks.Length);
				}
                else
                {
                    
                    CurAttackI = 0;
                }
                _Animator.Play("Attack" + CurAttackI, -1, 0);
                _StateEnum = StateEnum.Attack;
                CurAttackCD = 0f;
            }
            else if (tempDistance > stopDistance)
            {
                if (isAutoDestroy)
                {
                    transform.Translate(Vector3.forward * WalkSpeed * Tool.DeltaTime);
                }
                else
                {
                    if (!Physics.Raycast(bodyCenter.position, transform.forward, 2, (1 << 9) | (1 << 10)))
                    {
                        transform.Translate(Vector3.forward * WalkSpeed * Tool.DeltaTime);
                    }
                    else
                    {
                        if (!Physics.Raycast(bodyCenter.position, transform.right, 2, 1 << 0))
                        {

                            transform.Rotate(Vector3.up, 40f * Time.deltaTime);

                            transform.Translate(Vector3.forward * WalkSpeed * Tool.DeltaTime);
                        }
                        else
                        {
                            transform.Rotate(Vector3.up, -40f * Time.deltaTime);

                            transform.Translate(Vector3.forward * WalkSpeed * Tool.DeltaTime);
                            // Only this left turn arms avoidObstacleTime, and only once the
                            // previous hold has run out.
                            if(avoidObstacleTime < 0)
                            {
                                avoidObstacleTime = 0.5f;

                            }
                        }

                    }

                }
            }

            else
			{
				// Within stopDistance and waiting on the cooldown, the enemy goes back to Idle,
				// which retries the attack check.
				_Animator.Play("Idle", -1, 0);
				_StateEnum = StateEnum.Idle;
			}
            break;

		case StateEnum.Attack:
            if (PlayerManager.playmanager.curPlay._StateEnum == Player.StateEnum.Dead)
            {

                _Animator.Play("Idle", -1, 0);
                _StateEnum = StateEnum.Idle;
                return;
            }
            SetRotationToTarget();
            // The three boss types run the chained attack logic, and every other type runs the
            // single-attack logic.
            if (enemyType == EnemyType.Boss||enemyType==EnemyType.miniBoss||enemyType==EnemyType.BattlePlayer) {
                doBossAttack ();
			} else {
				doAttack ();
			}
			break;
		      
		case StateEnum.Hurt:
			// Once the hurt animation has run past 1.2 loops, the enemy rolls, in order: hide
			// underground (hidechance), then for a BattlePlayer dodge (29 of 100), then a skill
			// (39 of 100 of the rest). Otherwise it returns to Idle.
			if (CurAnimatorStateInfo.IsName ("normalHurt") && CurAnimatorStateInfo.normalizedTime >= 1.2f) {
				if (hidechance > Random.Range (0, 100)) {
					_Animator.Play ("IntoGround", -1, 0f);
					// The underground destination is a random AI point around the player.
					hideMoveDir = PlayerManager.playmanager.curPlay.AIPoints [Random.Range (0, PlayerManager.playmanager.curPlay.AIPoints.Length)].position;
					rigidbody.useGravity = false;
					if(hideMaterial != null)
					{
						for (int i = 0; i < bodyskinnes.Length; i++)
						{
							bodyskinnes[i].material = hideMaterial;
						}
					}
					_StateEnum = StateEnum.Hide;
					// The shadow stays hidden while underground and comes back when doHideRun sees
					// the Walk clip.
					shadow.SetActive (false);
				} else if (enemyType == EnemyType.BattlePlayer) {
                    
					if (Random.Range (0, 100) > 70) {
						// This random offset of up to 1.5 on x and z is used by setdodge only as
						// the direction to face for the dash.
						MoveDirect = new Vector3(Random.Range(-1.5f,1.5f),0,Random.Range(-1.5f,1.5f));
                        setdodge();
                    } else if (Random.Range(0, 100) > 60)
                    {
                        // A BattlePlayer's cast from Hurt uses the same mana, cooldown and range
                        // checks as the normal skill start, but only against the player distance.
                        if (curskillTime >= skillcdJudge && curmp >= skills[CurSkillI].mp && skills[CurSkillI].curskillcd <= 0)
                        {
                            if (distance < skills[CurSkillI].canSkill && distance > skills[CurSkillI].stopSkill)
                            {
                                _StateEnum = StateEnum.Skill;
                                curmp -= skills[CurSkillI].mp;
                                skills[CurSkillI].curskillcd = skills[CurSkillI].skillcd;
                                if (!skills[CurSkillI].havaSkillPre)
                                {
                                    _Animator.Play("Skill" + CurSkillI, -1, 0f);
                                }
                                else
                                {
                                    _Animator.Play("SkillPre" + CurSkillI, -1, 0f);
                                }
                            }
                            else
                            {
                                _Animator.Play("Idle", -1, 0f);
                                _StateEnum = StateEnum.Idle;
                            }
                        }
                        else
                        {
                            _Animator.Play("Idle", -1, 0f);
                            _StateEnum = StateEnum.Idle;
                        }
                    }
                    else
                    {
                        _Animator.Play("Idle", -1, 0f);
                        _StateEnum = StateEnum.Idle;
                    }

                }
                else
                {
                    _Animator.Play("Idle", -1, 0);
                    _StateEnum = StateEnum.Idle;
                }
			}
            if (CurAnimatorStateInfo.IsName("hitFly"))
            {
                // Playback speed follows the curve so airborne hurt animations can hang and fall.
                _Animator.speed = _Hurt.flyCurve.Evaluate(CurAnimatorStateInfo.normalizedTime);
            }
            if (CurAnimatorStateInfo.IsName("willdown"))
            {
                _Animator.speed = _Hurt.downCurve.Evaluate(CurAnimatorStateInfo.normalizedTime);
            }
            // ClimbUp returns to Idle after one full loop.
            if (CurAnimatorStateInfo.IsName("ClimbUp")&& CurAnimatorStateInfo.normalizedTime >= 1)
            {
                _Animator.Play("Idle", -1, 0);
                _StateEnum = StateEnum.Idle;
            }
			// LineHurt, played by cutjump, returns to Idle after two loops.
			if (CurAnimatorStateInfo.IsName ("LineHurt") && CurAnimatorStateInfo.normalizedTime > 2) {
				_Animator.Play ("Idle", -1, 0);
				_StateEnum = StateEnum.Idle;
			}
            break;
        case StateEnum.Appear:
            // An animator speed of 0 means the enemy is still waiting. OnEnable sets it for Appear
            // enemies.
            if (_Animator.speed == 0)
            {
                
                if (Vector3.Distance(ThisTF.position, PlayerManager.playmanager.curPlay.ThisTF.position) < apearR)
                {
                    _Animator.speed = 1f;
                    iceEffect.meshSHow(true);
                    appearEffect.SetActive(true);                 
                }
            }
            else
            {
                // Appear ends when the animator reaches Idle. Then the appear effect is hidden and
                // gravity is turned on.
                if (CurAnimatorStateInfo.IsName("Idle"))
                {
                    _StateEnum = StateEnum.Idle;
                    appearEffect.SetActive(false);
                    ThisRigidbody.useGravity = true;

                }
            }
            break;
        case StateEnum.Defense:
            // DefenseTime is measured in animation loops of Defence, not seconds. The body is
            // kinematic while guarding so knockback does not move it.
            if (CurAnimatorStateInfo.IsName("Defence")&&CurAnimatorStateInfo.normalizedTime > _Defense.DefenseTime)
            {
                // When the guard ends, the body becomes dynamic again, the defence effect is
                // hidden and the enemy returns to Idle.
                ThisRigidbody.isKinematic = false;
				if (_Defense.EffectTF) {
					_Defense.EffectTF.gameObject.SetActive (false);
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
                // The guard is held by keeping the body kinematic each frame and restarting
                // Defence if another clip has taken over.
                ThisRigidbody.isKinematic = true;
            }
            break;
        case StateEnum.Bounded:
            // Frozen enemies thaw after 10 seconds unless CloseEffect is called sooner.
            if (BoundedTime <= 0)
            {
                // CloseEffect also sets the state to Idle, so the thaw hands control back to the
                // normal AI.
                CloseEffect();
                BoundedTime = 10f;
            }
            else
            {
                BoundedTime -= Time.deltaTime;
            }
            break;
        case StateEnum.Dead:
			// Cleanup waits until the Dead animation has finished one loop. Killing a boss in a
			// KillBoss level wins the stage here.
			if (CurAnimatorStateInfo.IsName ("Dead") && CurAnimatorStateInfo.normalizedTime > 1f) {
				if (_Defense.EffectTF && _Defense.EffectTF.gameObject.activeSelf) {
					_Defense.EffectTF.gameObject.SetActive (false);
				}
                for (int i = 0; i < skills.Length; i++)
                {
                    for (int j = 0; j < skills[i].selfEffect.Length; j++)
                    {
                        skills[i].selfEffect[j].SetActive(false);
                    }
                }
                if (NpcWave.npcWave.leveType == LevelType.KillBoss)
                {
                    if (showUIblood)
                    {
                        NpcWave.npcWave.cancreat = false;
                        PlayerManager.playmanager.curPlay.playerWin();
                    }
                }
				// EffectNum pooled death effects appear at bodyCenter, all at the same spot.
				for (int i = 0; i < _Dead.EffectNum; i++)
                {

					UIManager.Self.pool.Spawn (_Dead.EffectObj, bodyCenter.position, Quaternion.identity);
                }
                for (int i = 0; i < _Dead.selfeffect.Length; i++)
                {
                    _Dead.selfeffect[i].SetActive(true);
                }
                // Disabling runs OnDisable, which takes the enemy out of its list and resets its
                // state for reuse.
                gameObject.SetActive(false);
            }
            else
            {
                // Until then, the Dead clip is started whenever a different clip is showing, for
                // example when Dead was set from outside.
                if(!CurAnimatorStateInfo.IsName("Dead"))
                _Animator.Play("Dead", -1, 0);
            }
            break;

        case StateEnum.Skill:
            // If the player dies mid-cast, skillrest clears all cast flags and effects before the
            // state goes to Idle.
            if (PlayerManager.playmanager.curPlay._StateEnum == Player.StateEnum.Dead)
            {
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
            if (CurAnimatorStateInfo.normalizedTime < 1&&CurAnimatorStateInfo.IsName("Dodge"))
            {
                if (!Physics.Raycast(head.position, transform.forward, 2, 1 << 0))
                {
                    // The dodge dash moves 35 units per second while nothing on layer 0 lies
                    // within 2 units ahead of the head.
                    transform.Translate(Vector3.forward * 35f * Tool.DeltaTime);

                }
            }
            else
            {
                if (CurAnimatorStateInfo.IsName("Dodge") && CurAnimatorStateInfo.normalizedTime > 1)
                {
                    // After the dash, the enemy walks on in the direction it now faces.
                    _Animator.Play("Walk", -1, 0);
                    _StateEnum = StateEnum.Walk;
                    MoveDirect = transform.forward;
                }
            }
            break;

        case StateEnum.Cutted:
            if (jumpspeed > 0)
            {
                transform.Translate(Vector3.up * jumpspeed* Time.deltaTime);
                // The launch speed starts at 25 and falls by 280 per second, so the rise lasts
                // about 0.09 seconds. The enemy then sinks to cuttend and snaps back 25 above it,
                // giving a looping fall.
                jumpspeed -= 280f * Time.deltaTime;
            }
            else
            {
                // isInCut is set only when the rise tween from setCutted completes, so nothing
                // falls before that.
                if (isInCut)
                {
                    if (ThisTF.position.y > cuttend.y)
                    {
                        transform.Translate(Vector3.up * -10f * Time.deltaTime);
                    }else {
                        ThisTF.position = cuttend + Vector3.up * 25;
                    }
                }
            }
            break;
		}
	}
    private bool attackMove;
    private bool dotattack;
    /// <summary>
    /// Runs each frame in the Hide state. It wanders between AI points, then homes on the player
    /// and surfaces with JumpOut or HideAttack. Seeing the Walk clip ends the state and restores
    /// materials, shadow and effect.
    /// </summary>
    void doHideRun()
    {

        // The hide effect is turned on once and stays on until the enemy surfaces.
        if (hideEffect && !hideEffect.activeSelf)
        {
            hideEffect.SetActive(true);

        }
        if (CurAnimatorStateInfo.IsName("Hide") && !changehidematerial)
        {
            changehidematerial = true;
        }
        // While hidden, the enemy wanders between random AI points, re-picking when within 3 units
        // or blocked. After curHidetime it homes on the player and surfaces within 30 units, or
        // strikes within 5 when havaHideAttack is set.
        if (hidetimed < curHidetime)
        {
            hidetimed += Time.deltaTime;
            // Reaching a point picks a new one and redraws the wander time. With hideTime 4 that
            // is 3.4 to 5 seconds.
            if (Vector3.Distance(ThisTF.position, hideMoveDir) < 3)
            {
                hideMoveDir = PlayerManager.playmanager.curPlay.AIPoints[Random.Range(0, PlayerManager.playmanager.curPlay.AIPoints.Length)].position;
                curHidetime = Random.Range(0.85f, 1.25f) * hideTime;
            }
            else
            {
                // A block within 2 units on layers 9 or 10 picks a new point without moving this
                // frame.
                if (!Physics.Raycast(bodyCenter.position, transform.forward, 2, (1 << 9) | (1 << 10)))
                {
                    Vector3 hideMoveDir_ = hideMoveDir - ThisTF.position;
                    hideMoveDir_.y = 0;
                    // The height difference is dropped so the enemy turns only around the vertical
                    // axis.
                    ThisTF.rotation = Quaternion.Slerp(ThisTF.rotation, Quaternion.LookRotation(hideMoveDir_), 20f * Tool.DeltaTime);

                    ThisTF.Translate(Vector3.forward * RunSpeed * Time.deltaTime);
                }
                else
                {
                    hideMoveDir = PlayerManager.playmanager.curPlay.AIPoints[Random.Range(0, PlayerManager.playmanager.curPlay.AIPoints.Length)].position;

                }
            }

        }
        else
        {
            hideMoveDir = PlayerManager.playmanager.curPlay.ThisTF.position;
            Vector3 hideMoveDir_ = hideMoveDir - ThisTF.position;
            hideMoveDir_.y = 0;
            ThisTF.rotation = Quaternion.Slerp(ThisTF.rotation, Quaternion.LookRotation(hideMoveDir_), 20f * Tool.DeltaTime);

            ThisTF.Translate(Vector3.forward * RunSpeed * Time.deltaTime);
            if (havaHideAttack)
            {
                // Surfacing starts only from the Hide clip, so these calls do not restart a
                // HideAttack or JumpOut already playing.
                if (distance < 5 && CurAnimatorStateInfo.IsName("Hide"))
                {
                    _Animator.Play("HideAttack");
                }
            }
            else
            {
                if (distance < 30 && CurAnimatorStateInfo.IsName("Hide"))
                {
                    _Animator.Play("JumpOut", -1, 0f);
                    hidetimed = 0;
                    curHidetime = Random.Range(0.85f, 1.25f) * hideTime;
                }
            }
        }
        // The Walk clip means the enemy has surfaced, so normal chasing resumes from the Walk
        // state.
        if (CurAnimatorStateInfo.IsName("Walk"))
        {
            for (int i = 0; i < bodyskinnes.Length; i++)
            {
                bodyskinnes[i].material = bodynormal;
            }
            changehidematerial = true;
            hideEffect.SetActive(false);
            _StateEnum = StateEnum.Walk;
            _Animator.Play("Walk", -1, 0);
            shadow.SetActive(true);
        }
        if (CurAnimatorStateInfo.IsName("HideAttack"))
        {
            // During the first 0.6 of HideAttack the enemy lunges at double run speed. Between 0.6
            // and 1.0 one hit lands if the player is within 6. After 1.0 it jumps out.
            if (tempTime < 0.6)
            {
                hideattack = false;
                ThisRigidbody.isKinematic = true;
                // Mask 1 covers layer 0 only, so the lunge stops at level geometry on that layer.
                if (!Physics.Raycast(bodyCenter.position, transform.forward, 2, 1))
                {
                    ThisTF.Translate(Vector3.forward * RunSpeed * 2 * Time.deltaTime);

                }
            }
            else
            {
                if (tempTime < 1 && !hideattack)
                {
                    if (distance < 6)
                    {
                        // The surfacing strike uses the first attack's damage and a knockback of
                        // 20 along this enemy's facing.
                        PlayerManager.playmanager.curPlay.SetReceiveAttack(_Attacks[0].dodamage.damgage, transform.forward.normalized * 20
                            , false);
                        hideattack = true;
                    }
                }
                else
            if (tempTime > 1)
                {
                    hideattack = false;
                    _Animator.Play("JumpOut", -1, 0f);
                    hidetimed = 0;
                    curHidetime = Random.Range(0.85f, 1.25f) * hideTime;

                }
            }

        }
    }
    bool isSkill;
	bool showPre;
	bool isdot;
    bool isDodamage;
    /// <summary>
    /// Runs each frame in Skill and times every step by tempTime of the current clip. The flags
    /// isSkill, showPre, isdot and isDodamage let each step run once per cast. They are all cleared
    /// when the clip passes endAnima, and skillrest clears them too.
    /// </summary>
    void doSkill()
    {
        // Warning objects are shown once, during SkillPre, and hidden when the main skill passes
        // fireAnima.
        if (!showPre && CurAnimatorStateInfo.IsName("SkillPre" + CurSkillI))
		{
			for (int i = 0; i < skills[CurSkillI].preskills.Length; i++) {
				skills[CurSkillI].preskills [i].SetActive (true);
			}
            showPre = true;
        }

        // Nothing in this class plays the main Skill clip after SkillPre, so that step has to come
        // from the Animator's own transitions.
        if (CurAnimatorStateInfo.IsName(skillName[CurSkillI]) && tempTime > skills[CurSkillI].fireAnima)
        {
            for (int i = 0; i < skills[CurSkillI].preskills.Length; i++)
            {
                skills[CurSkillI].preskills[i].SetActive(false);
            }
            if (!isSkill)
            {
                Vector3 v_ = TargetTF.position - ThisTF.position;
                v_.y = 0;
                // When the skill's Move value is short of the target, a tween carries the enemy to
                // Move units from it over yieldMove seconds. Otherwise an impulse of force pushes
                // it forward. This happens once per cast.
                if (v_.magnitude > skills[CurSkillI].Move && tempTime < skills[CurSkillI].damageAnima)
                {
                    Debug.Log((v_.magnitude - skills[CurSkillI].Move) * v_.normalized);
                    transform.rotation = Quaternion.LookRotation(TargetTF.position - ThisTF.position);

                    // Example: a target 10 units away with Move 3 tweens the enemy 7 units toward
                    // it, stopping 3 short.
                    transform.DOMove((v_.magnitude - skills[CurSkillI].Move) * v_.normalized + ThisTF.position, skills[CurSkillI].yieldMove).OnComplete(delegate ()
					{
                    });
                }else
                {
                    // When the target is already within Move, or the damage window has begun, the
                    // enemy is pushed forward by an impulse of the skill's force instead.
                    ThisRigidbody.AddForce(ThisTF.forward * skills[CurSkillI].force, ForceMode.Impulse);
                }
                isSkill = true;
            }
            // Damage lands between damageAnima and endAnima, in normalized time. Single-hit skills
            // apply once. DoT skills re-arm every dotTime seconds.
            if (tempTime > skills[CurSkillI].damageAnima && tempTime < skills[CurSkillI].endAnima)
            {
                // There are four variants: melee single hit, melee DoT, projectile single volley
                // and projectile DoT. In each, the effects start when the first damage happens.
                if (!skills[CurSkillI].isAncher)
                {
                    //不是弹幕类技能
                    if (!skills[CurSkillI].isDot)
                    {
                        if (!isDodamage)
                        {
							//单次伤人技能
                            for (int i = 0; i < skills[CurSkillI].selfEffect.Length; i++)
                            {
                                skills[CurSkillI].selfEffect[i].SetActive(true);
                            }
                            for (int i = 0; i < skills[CurSkillI].keepShowEffect.Length; i++)
                            {
                                skills[CurSkillI].keepShowEffect[i].SetActive(true);
                            }
                            for (int i = 0; i < skills[CurSkillI].effects.Length; i++)
                            {
                                UIManager.Self.pool.Spawn(skills[CurSkillI].effects[i], transform.position, transform.rotation);
                            }
                            if (Guarder.guarder)
                            {
                                // Vector3.Angle returns 0 to 180 degrees, so angle is a half-cone:
                                // 60 hits anything within 120 degrees in front of the enemy.
                                if (distanceToGuarder < skills[CurSkillI].distance && Vector3.Angle(ThisTF.forward, Guarder.guarder.transform.position - ThisTF.position) < skills[CurSkillI].angle)
                                {
                                    Guarder.guarder.SetReceiveAttack(skills[CurSkillI].damage);
                                }
                            }
                            if (distance < skills[CurSkillI].distance && Vector3.Angle(ThisTF.forward, PlayerManager.playmanager.curPlay.ThisTF.position - ThisTF.position) < skills[CurSkillI].angle)
                            {
                                Vector3 v = PlayerManager.playmanager.curPlay.ThisTF.position - ThisTF.position;
                                v.y = 0;
                                //玩家受到伤害和力度函数
                                PlayerManager.playmanager.curPlay.SetReceiveAttack(skills[CurSkillI].damage, v.normalized * skills[CurSkillI].force
                                    , false);
                                
                            }
                            // The flag is set even when nobody was in range, so a missed swing is
                            // not retried later in the same cast.
                            isDodamage = true;
                        }
                    }
                    else
                    {
                        if (!isdot)
                        {
                            //持续伤人技能
                            for (int i = 0; i < skills[CurSkillI].selfEffect.Length; i++)
                            {
                                skills[CurSkillI].selfEffect[i].SetActive(true);
                            }
                            for (int i = 0; i < skills[CurSkillI].keepShowEffect.Length; i++)
                            {
                                skills[CurSkillI].keepShowEffect[i].SetActive(true);
                            }
                            for (int i = 0; i < skills[CurSkillI].effects.Length; i++)
                            {
                                UIManager.Self.pool.Spawn(skills[CurSkillI].effects[i], transform.position, transform.rotation);
                            }
                            isdot = true;
                        }
                        if (!isDodamage)
                        {
                            if (Guarder.guarder)
                            {
                                if (distanceToGuarder < skills[CurSkillI].distance && Vector3.Angle(ThisTF.forward, Guarder.guarder.transform.position - ThisTF.position) < skills[CurSkillI].angle)
                                {
                                    Guarder.guarder.SetReceiveAttack(skills[CurSkillI].damage);
                                }
                            }
                            if (distance < skills[CurSkillI].distance && Vector3.Angle(ThisTF.forward, PlayerManager.playmanager.curPlay.ThisTF.position - ThisTF.position) < skills[CurSkillI].angle)
                            {
                                Vector3 v = PlayerManager.playmanager.curPlay.ThisTF.position - ThisTF.position;
                                v.y = 0;
                                //玩家受到伤害和力度函数
                                PlayerManager.playmanager.curPlay.SetReceiveAttack(skills[CurSkillI].damage, v.normalized * skills[CurSkillI].force
                                    , false);

                            }
                            isDodamage = true;
                        }
                        else
                        {
                            // Example with dotTime 0.5: the flag clears about every half second,
                            // and the next frame applies the damage again, until endAnima.
                            if (dotTime > skills[CurSkillI].dotTime)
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
                else
                {

                    //是弹幕类技能
                    if (!skills[CurSkillI].isDot)
                    {
						//一次性伤人技能
                        if (!isDodamage)
                        {
                            // One bullet spawns at each point, with its pose. The prefab must
                            // carry SkillBullet, and force is cut to an int for it.
                            for (int i = 0; i < skills[CurSkillI].points.Length; i++)
                            {
                                if (skills[CurSkillI].bullet)
                                {
                                    //生成弹幕
                                    GameObject bullet = UIManager.Self.pool.Spawn(skills[CurSkillI].bullet, skills[CurSkillI].points[i].position, skills[CurSkillI].points[i].rotation).gameObject;
                                    bullet.GetComponent<SkillBullet>().initialize(skills[CurSkillI].damage, (int)skills[CurSkillI].force, EnemyHurtType.normalHurt, direction.none, BulletType.Enemy);
                                }
                            }
                            //范围性AOE伤害
                            for (int i = 0; i < skills[CurSkillI].AoeGmae.Length; i++)
                            {
                                // Each AoE prefab is spawned twice at the player's position, so
                                // its damage applies twice.
                                for (int j = 0; j < 2; j++)
                                {
                                    UIManager.Self.pool.Spawn(skills[CurSkillI].AoeGmae[i], PlayerManager.playmanager.curPlay.ThisTF.position, Quaternion.identity).GetComponent<AoeDamage>().Instatiates(skills[CurSkillI].damage);
                                }
                                
                            }
                            for (int i = 0; i < skills[CurSkillI].selfEffect.Length; i++)
                            {
                                skills[CurSkillI].selfEffect[i].SetActive(true);
                            }
                            for (int i = 0; i < skills[CurSkillI].keepShowEffect.Length; i++)
                            {
                                skills[CurSkillI].keepShowEffect[i].SetActive(true);
                            }
                            for (int i = 0; i < skills[CurSkillI].effects.Length; i++)
                            {
                                UIManager.Self.pool.Spawn(skills[CurSkillI].effects[i], transform.position, Quaternion.identity);
                            }
                            isDodamage = true;
                        }
                    }
                    else
                    {

                        if (!isdot)
                        {
                            //持续伤人技能
                            for (int i = 0; i < skills[CurSkillI].selfEffect.Length; i++)
                            {
                                skills[CurSkillI].selfEffect[i].SetActive(true);
                            }
                            for (int i = 0; i < skills[CurSkillI].keepShowEffect.Length; i++)
                            {
                                skills[CurSkillI].keepShowEffect[i].SetActive(true);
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
                                    //生成弹幕
                                    GameObject bullet = UIManager.Self.pool.Spawn(skills[CurSkillI].bullet, skills[CurSkillI].points[i].position, skills[CurSkillI].points[i].rotation).gameObject;
                                    bullet.GetComponent<SkillBullet>().initialize(skills[CurSkillI].damage, (int)skills[CurSkillI].force, EnemyHurtType.normalHurt, direction.none, BulletType.Enemy);
                                }
                            }
                            isDodamage = true;
                        }
                        else
                        {
                            if (dotTime > skills[CurSkillI].dotTime)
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
            }
            else if (tempTime >= skills[CurSkillI].endAnima)
            {
                curskillTime = 0f;
                dotTime = 0f;
                isdot = false;
                isSkill = false;
                showPre = false;
                isDodamage = false;
                _Animator.Play("Idle", -1, 0);
                _StateEnum = StateEnum.Idle;
                CurAttackCD = 0f;
                for (int i = 0; i < skills[CurSkillI].selfEffect.Length; i++)
                {
                    skills[CurSkillI].selfEffect[i].SetActive(false);
                }
                CurSkillI = Random.Range(0, skills.Length);
                skillcdJudge = Random.Range(0.9f, 1.5f) * skillCD;

            }
        }
    }
    /// <summary>
    /// Attack logic for ordinary enemies. A non-DoT attack strikes once at FireWithAima and ends
    /// after one full loop. A DoT attack strikes between FireWithAima and EndWithAnim and ends
    /// after it. If another clip replaced the attack, the state drops to Idle only when the Idle
    /// clip shows.
    /// </summary>
    void doAttack()
    {
		if(TargetTF == PlayerManager.playmanager.curPlay.ThisTF)
		{
			tempDistance = distance;
		}
		else
		{
			tempDistance = distanceToGuarder;		
		}
		// The attacker closes in at the attack's moveSpeed until within its stopDistance.
		if (tempDistance>_Attacks[CurAttackI].domove.stopDistance)
        {
            transform.Translate(Vector3.forward * _Attacks[CurAttackI].domove.moveSpeed * Time.deltaTime);
        }
        if (!_Attacks[CurAttackI].isDot)
        {
            if (CurAnimatorStateInfo.IsName(attackName[CurAttackI]))
            {
                // isAttack arms while the animation is before FireWithAima, so the hit triggers
                // once on the first frame past it.
                if (tempTime <= _Attacks[CurAttackI].doanima.FireWithAima)
                {
                    isAttack = true;

                }
                else if (isAttack && tempTime >= _Attacks[CurAttackI].doanima.FireWithAima)
                {
                    isAttack = false;
                    for (int i = 0; i < _Attacks[CurAttackI].selfEffect.Length; i++)
                    {
                        _Attacks[CurAttackI].selfEffect[i].SetActiveRecursively(true);
                    }
                    // With a guarder in range, a projectile attack fires its volley here, with no
                    // angle check.
                    if (Guarder.guarder)
                    {
                        if (distanceToGuarder <= _Attacks[CurAttackI].Distance)
                        {
                            // This vector keeps its height, so the guarder cone test also counts
                            // vertical offset.
                            Vector3 v = TargetTF.position - ThisTF.position;
                                if (_Attacks[CurAttackI].isAncher)
                                {
                                    for (int i = 0; i < _Attacks[CurAttackI].attackPoints.Length; i++)
                                    {
                                        GameObject bullet = UIManager.Self.pool.Spawn(_Attacks[CurAttackI].attactPrefab, _Attacks[CurAttackI].attackPoints[i].position, _Attacks[CurAttackI].attackPoints[i].rotation).gameObject;
                                        bullet.GetComponent<SkillBullet>().initialize(_Attacks[CurAttackI].dodamage.damgage, (int)_Attacks[CurAttackI].dodamage.Force, EnemyHurtType.normalHurt, direction.none, BulletType.Enemy);
                                    }
                                }
                                else
                                {
                                if (Vector3.Angle(ThisTF.forward, v) < _Attacks[CurAttackI].Angle)
                                {
                                    Guarder.guarder.SetReceiveAttack(_Attacks[CurAttackI].dodamage.damgage);

                                }
                            }
                        }
                    }
                    // The player test flattens the vector before the cone check, and the knockback
                    // uses the same flat direction.
                    if (distance <= _Attacks[CurAttackI].Distance)
                    {
                        if (!_Attacks[CurAttackI].isAncher)
                        {
                            Vector3 v = PlayerManager.playmanager.curPlay.ThisTF.position - ThisTF.position;
                            v.y = 0;
                                if (Vector3.Angle(ThisTF.forward, v) < _Attacks[CurAttackI].Angle)
                                {
                                    //玩家受到伤害和力度函数
                                    PlayerManager.playmanager.curPlay.SetReceiveAttack(_Attacks[CurAttackI].dodamage.damgage, v.normalized * _Attacks[CurAttackI].dodamage.Force
                                        , true);
                                }
                        }
                        // The guarder's branch above has already fired the volley when it is in range.
                        else if (!Guarder.guarder || distanceToGuarder > _Attacks[CurAttackI].Distance)
                        {
							for (int i = 0; i < _Attacks[CurAttackI].attackPoints.Length; i++) {
								GameObject bullet = UIManager.Self.pool.Spawn (_Attacks[CurAttackI].attactPrefab, _Attacks[CurAttackI].attackPoints [i].position, _Attacks[CurAttackI].attackPoints [i].rotation).gameObject;
                                bullet.GetComponent<SkillBullet>().initialize(_Attacks[CurAttackI].dodamage.damgage, (int)_Attacks[CurAttackI].dodamage.Force, EnemyHurtType.normalHurt, direction.none, BulletType.Enemy);
                            }
                        }
                    }
                }
                else
                {
                    // After one full loop, the self effects are hidden and the enemy goes to Idle,
                    // where the Idle branch replays the Idle clip. An auto-destroy enemy starts
                    // its countdown instead.
                    if (CurAnimatorStateInfo.normalizedTime > 1)
                    {
                        for (int i = 0; i < _Attacks[CurAttackI].selfEffect.Length; i++)
                        {
                            _Attacks[CurAttackI].selfEffect[i].SetActive(false);
                        }
                        if (!isAutoDestroy)
                        {
                            _StateEnum = StateEnum.Idle;

                        }else
                        {
                            setdestroy();
                        }
                    }
                }
            }
            else
            {
                if (CurAnimatorStateInfo.IsName("Idle"))
                {
                    for (int i = 0; i < _Attacks[CurAttackI].selfEffect.Length; i++)
                    {
                        _Attacks[CurAttackI].selfEffect[i].SetActive(false);
                    }
                    _StateEnum = StateEnum.Idle;
                }
            }
        }
        else
        {
            if (CurAnimatorStateInfo.IsName(attackName[CurAttackI]))
            {
                if (tempTime > _Attacks[CurAttackI].doanima.EndWithAnim)
                {
                    for (int i = 0; i < _Attacks[CurAttackI].selfEffect.Length; i++)
                    {
                        _Attacks[CurAttackI].selfEffect[i].SetActive(false);
                    }
                    _StateEnum = StateEnum.Idle;
                }
                else if (tempTime >= _Attacks[CurAttackI].doanima.FireWithAima && tempTime < _Attacks[CurAttackI].doanima.EndWithAnim)
                {
                    // In DoT mode, the frames before FireWithAima arm the first strike and the
                    // timer below re-arms each later one.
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
							for (int i = 0; i < _Attacks[CurAttackI].attackPoints.Length; i++) {
								GameObject bullet = UIManager.Self.pool.Spawn (_Attacks[CurAttackI].attactPrefab, _Attacks[CurAttackI].attackPoints [i].position, _Attacks[CurAttackI].attackPoints [i].rotation).gameObject;
                                bullet.GetComponent<SkillBullet>().initialize(_Attacks[CurAttackI].dodamage.damgage, (int)_Attacks[CurAttackI].dodamage.Force, EnemyHurtType.normalHurt, direction.none, BulletType.Enemy);
                            }
                        }
                        else
                        {
                            if (distance <= _Attacks[CurAttackI].Distance)
                            {
                                Vector3 v = PlayerManager.playmanager.curPlay.ThisTF.position - ThisTF.position;
                                v.y = 0;
                                    if (Vector3.Angle(ThisTF.forward, v) < _Attacks[CurAttackI].Angle)
                                    {
                                        //玩家受到伤害和力度函数
                                        PlayerManager.playmanager.curPlay.SetReceiveAttack(_Attacks[CurAttackI].dodamage.damgage, v.normalized * _Attacks[CurAttackI].dodamage.Force
                                            , true);
                                    }
                            }
                            // The guarder is tested after the player, so one strike can hit both.
                            if (Guarder.guarder)
                            {
                                if (distanceToGuarder <= _Attacks[CurAttackI].Distance)
                                {
                                    Vector3 v = Guarder.guarder.transform.position - ThisTF.position;
                                    if (Vector3.Angle(ThisTF.forward, v) < _Attacks[CurAttackI].Angle)
                                    {
                                        Guarder.guarder.SetReceiveAttack(_Attacks[CurAttackI].dodamage.damgage);
                                    }
                                }
                            }
                        }
                        isAttack = false;
                    }
                    else
                    {
                        // DoT attacks re-arm every dotTime seconds between FireWithAima and
                        // EndWithAnim.
                        dotTime += Time.deltaTime;
                        if (dotTime >= _Attacks[CurAttackI].dotTime)
                        {
                            dotTime = 0f;
                            isAttack = true;
                        }
                        else
                        {
                            isAttack = false;
                        }
                    }
                }
                else if (tempTime < _Attacks[CurAttackI].doanima.FireWithAima)
                {
                    isAttack = true;
                }
            }
            else
            {
                if (CurAnimatorStateInfo.IsName("Idle"))
                {
                    for (int i = 0; i < _Attacks[CurAttackI].selfEffect.Length; i++)
                    {
                        _Attacks[CurAttackI].selfEffect[i].SetActive(false);
                    }
                    _StateEnum = StateEnum.Idle;
                }
            }
        }

        
    }
    /// <summary>
    /// Attack chain for the boss types. Attacks run in array order from CurAttackI. Each shows its
    /// beforeAttack warnings and moves only before FireWithAima, strikes once or every dotTime, and
    /// plays the next attack after EndWithAnim. Crits and lifesteal for this enemy happen only
    /// here.
    /// </summary>
    void doBossAttack()
    {
		if(TargetTF == PlayerManager.playmanager.curPlay.ThisTF)
		{
			tempDistance = distance;			
		}
		else
		{
			tempDistance = distanceToGuarder;			
		}
		if (!_Attacks[CurAttackI].isDot) {
			if (tempTime <= _Attacks [CurAttackI].doanima.FireWithAima && CurAnimatorStateInfo.IsName ("Attack" + CurAttackI)) {
				isAttack = true;
				for (int i = 0; i < _Attacks [CurAttackI].beforeAttack.Length; i++) {
					_Attacks [CurAttackI].beforeAttack [i].SetActive (true);
				}
				if (tempDistance > _Attacks [CurAttackI].domove.stopDistance) {
					transform.Translate (Vector3.forward * _Attacks [CurAttackI].domove.moveSpeed * Time.deltaTime);
				}
			} else if (isAttack && tempTime >= _Attacks [CurAttackI].doanima.FireWithAima && CurAnimatorStateInfo.IsName ("Attack" + CurAttackI)) {
				isAttack = false;
				for (int i = 0; i < _Attacks [CurAttackI].selfEffect.Length; i++) {
					_Attacks [CurAttackI].selfEffect [i].SetActiveRecursively (true);
				}
				if (_Attacks [CurAttackI].isAncher) {
					//暴击几率
					if (critRate > Random.Range (0, 200)) {
						for (int i = 0; i < _Attacks [CurAttackI].attackPoints.Length; i++) {
							GameObject bullet = UIManager.Self.pool.Spawn (_Attacks [CurAttackI].attactPrefab, _Attacks [CurAttackI].attackPoints [i].position, _Attacks [CurAttackI].attackPoints [i].rotation).gameObject;
                            bullet.GetComponent<SkillBullet>().initialize(_Attacks[CurAttackI].dodamage.damgage * (2+CritDamage / 100), (int)_Attacks[CurAttackI].dodamage.Force, EnemyHurtType.normalHurt, direction.none, BulletType.Enemy);
                        }
					} else {
						for (int i = 0; i < _Attacks [CurAttackI].attackPoints.Length; i++) {
							GameObject bullet = UIManager.Self.pool.Spawn (_Attacks [CurAttackI].attactPrefab, _Attacks [CurAttackI].attackPoints [i].position, _Attacks [CurAttackI].attackPoints [i].rotation).gameObject;
                            bullet.GetComponent<SkillBullet>().initialize(_Attacks[CurAttackI].dodamage.damgage, (int)_Attacks[CurAttackI].dodamage.Force, EnemyHurtType.normalHurt, direction.none, BulletType.Enemy);
                        }
					}
				} else {
					//暴击几率
					if (distance <= _Attacks [CurAttackI].Distance) {
						Vector3 v = PlayerManager.playmanager.curPlay.ThisTF.position - ThisTF.position;
						v.y = 0;
							if (Vector3.Angle (ThisTF.forward, v) < _Attacks [CurAttackI].Angle) {
							//玩家受到伤害和力度函数
							if (critRate > Random.Range (0, 200)) {
								PlayerManager.playmanager.curPlay.SetReceiveAttack (_Attacks [CurAttackI].dodamage.damgage * (2+CritDamage / 100), v.normalized * _Attacks [CurAttackI].dodamage.Force
								, true);
                                // Lifesteal applies only on a crit here, healing 20% of the crit
                                // damage. 100 damage heals 20, and AddHp caps it at HP.
                                if (attackHprecover > Random.RandomRange(0, 100))
                                {
                                    AddHp((_Attacks[CurAttackI].dodamage.damgage * (2 + CritDamage / 100)) * 0.2f);

                                }

                            } else {
								PlayerManager.playmanager.curPlay.SetReceiveAttack (_Attacks [CurAttackI].dodamage.damgage, v.normalized * _Attacks [CurAttackI].dodamage.Force
								, true);
							}
						}
					}
					if (Guarder.guarder) {
						if (distanceToGuarder <= _Attacks [CurAttackI].Distance) {
							Vector3 v = Guarder.guarder.transform.position - ThisTF.position;
								if (Vector3.Angle (ThisTF.forward, v) < _Attacks [CurAttackI].Angle) {
								Guarder.guarder.SetReceiveAttack (_Attacks [CurAttackI].dodamage.damgage);
								}
						}
					}
				}
			} else if (tempTime > _Attacks [CurAttackI].doanima.EndWithAnim) {
				// isAttack is re-armed so the next attack in the chain can strike once.
				isAttack = true;
				for (int i = 0; i < _Attacks [CurAttackI].selfEffect.Length; i++) {
					_Attacks [CurAttackI].selfEffect [i].SetActive (false);
				}
				// Bosses chain their attacks in array order: each finished attack plays the next,
				// and the last one returns to Idle.
				CurAttackI++;
				if (enemyType == EnemyType.BattlePlayer) {
					// A BattlePlayer snaps to its bip bone's ground position so root motion
					// carried away from the transform is not lost.
					transform.position = new Vector3 (bip.position.x, transform.position.y, bip.position.z);
				}
				// With three attacks the chain runs 0, 1, 2, then Idle. Idle restarts a Boss or
				// BattlePlayer at 0, but a miniBoss at a random index that then runs to the end.
				if (CurAttackI < _Attacks.Length) {
					_Animator.Play ("Attack" + CurAttackI, -1, 0);
					_StateEnum = StateEnum.Attack;
					// Each link zeroes the cooldown, so the wait after a chain is counted from its
					// last attack.
					CurAttackCD = 0f;
				} else {
					_Animator.Play ("Idle", -1, 0);
					_StateEnum = StateEnum.Idle;
				}
			}

		} else {
			if (tempTime >= _Attacks [CurAttackI].doanima.FireWithAima && CurAnimatorStateInfo.IsName ("Attack" + CurAttackI) && tempTime < _Attacks[CurAttackI].doanima.EndWithAnim) {
				if (isAttack) {
					for (int i = 0; i < _Attacks [CurAttackI].selfEffect.Length; i++) {
						_Attacks [CurAttackI].selfEffect [i].SetActiveRecursively (true);
					}
					if (_Attacks [CurAttackI].isAncher) {
						for (int i = 0; i < _Attacks [CurAttackI].attackPoints.Length; i++) {
							GameObject bullet = UIManager.Self.pool.Spawn (_Attacks [CurAttackI].attactPrefab, _Attacks [CurAttackI].attackPoints [i].position, _Attacks [CurAttackI].attackPoints [i].rotation).gameObject;
                            bullet.GetComponent<SkillBullet>().initialize(_Attacks[CurAttackI].dodamage.damgage, (int)_Attacks[CurAttackI].dodamage.Force, EnemyHurtType.normalHurt, direction.none, BulletType.Enemy);
                        }
					} else {
						if (distance <= _Attacks [CurAttackI].Distance) {
							Vector3 v = PlayerManager.playmanager.curPlay.ThisTF.position - ThisTF.position;
							v.y = 0;
								if (Vector3.Angle (ThisTF.forward, v) < _Attacks [CurAttackI].Angle) {
								//玩家受到伤害和力度函数
								if(attackHprecover > Random.RandomRange(0,100))
								{
                                    AddHp(_Attacks[CurAttackI].dodamage.damgage * 0.2f);

                                }
								PlayerManager.playmanager.curPlay.SetReceiveAttack (_Attacks [CurAttackI].dodamage.damgage, v.normalized * _Attacks [CurAttackI].dodamage.Force
								, true);
							}
						}
						if (Guarder.guarder) {
							if (distanceToGuarder <= _Attacks [CurAttackI].Distance) {
								Vector3 v = Guarder.guarder.transform.position - ThisTF.position;
								if (Vector3.Angle (ThisTF.forward, v) < _Attacks [CurAttackI].Angle) {
									Guarder.guarder.SetReceiveAttack (_Attacks [CurAttackI].dodamage.damgage);
								}
							}
						}
					}
					isAttack = false;
				} else {
					dotTime += Time.deltaTime;
					if (dotTime >= _Attacks [CurAttackI].dotTime) {
						dotTime = 0;
						isAttack = true;
					}
				}
			} else if (tempTime > _Attacks [CurAttackI].doanima.EndWithAnim) {
				isAttack = true;
				for (int i = 0; i < _Attacks [CurAttackI].selfEffect.Length; i++) {
					_Attacks [CurAttackI].selfEffect [i].SetActive (false);
				}
				if (enemyType == EnemyType.BattlePlayer) {
					transform.position = new Vector3 (bip.position.x, transform.position.y, bip.position.z);
				}
				CurAttackI++;
				if (CurAttackI < _Attacks.Length) {
					_Animator.Play ("Attack" + CurAttackI, -1, 0);
					_StateEnum = StateEnum.Attack;
					CurAttackCD = 0f;
				} else {
					_Animator.Play ("Idle", -1, 0);
					_StateEnum = StateEnum.Idle;
				}
			} else if (tempTime < _Attacks [CurAttackI].doanima.FireWithAima && CurAnimatorStateInfo.IsName ("Attack" + CurAttackI)) {
				isAttack = true;
			}
		}
    }

    /// <summary>
    /// Countdown used by SetAttackChoose.
    /// </summary>
    float CurAttackSelectCD;
    public float intertime;
    /// <summary>
    /// bulletCount volleys spaced intertime seconds apart are fired by the shoot coroutine.
    /// </summary>
    public int bulletCount;
    public bool canbeBounded;
    /// <summary>
    /// Measures the distance to TargetTF into distance, then compares it with the current attack's
    /// range. In range it clears IsMove and sets IsAttack when the cooldown is ready. Out of range
    /// it sets IsMove. Mathf.Max keeps the index at 0 or above.
    /// </summary>
    void SetCheckAbleAttack()
    {
        distance = GetDistanceDisBody(TargetTF);
        if (distance <= _Attacks[Mathf.Max(0, CurAttackI)].Distance)
        {
            IsMove = false;
            if (CurAttackCD >= AttackCD)
            {
                IsAttack = true;
                CurAttackCD = 0f;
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
    /// Set to 0.5 by the Walk state's swerves and counted down by SetRotationToTarget, which does
    /// not turn the enemy while it is positive.
    /// </summary>
    public float avoidObstacleTime;

    void SetRotationToTarget()
    {
        // Facing toward the target is paused while avoidObstacleTime is positive. The enemy does
        // not turn when within 3 units of the target.
        if(avoidObstacleTime <= 0)
        {
            // Once the hold has run out, the walk steering is reset to straight ahead.
            movedir = MoveDir.Front;

        MoveDirect = TargetTF.position - ThisTF.position;
        MoveDirect.y = 0;
        // The 3-unit check uses distance, which is measured to the player even when the guarder is
        // the target. The zero check avoids LookRotation on an empty vector.
        if (MoveDirect != Vector3.zero && distance > 3)
        {
            ThisTF.rotation = Quaternion.Slerp(ThisTF.rotation, Quaternion.LookRotation(MoveDirect), 50f * Tool.DeltaTime);

        }
        }
        else
        {
            avoidObstacleTime -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Counts CurAttackSelectCD down by frame time and sets it back to 5 seconds when it reaches
    /// zero.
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
    /// Example: a target 5 units away with BodyRadius 1.5 reads as 3.5.
    /// </summary>
    float GetDistanceDisBody(Transform targetTF)
    {
        // The result can be negative when targets overlap.
        return Vector3.Distance(targetTF.position, ThisTF.position) - BodyRadius;
    }

    [HideInInspector]
    public bool iscutted;
    /// <summary>
    /// Upward speed of the cut hop, set to 25 by cutjump and decayed in the Cutted branch.
    /// </summary>
    float jumpspeed;
    /// <summary>
    /// Coroutine that spawns bulletCount volleys of attactPrefab, one at each point of the current
    /// attack, waiting intertime seconds between volleys. It reads CurAttackI anew for each volley,
    /// so a change mid-run changes the source attack.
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
    /// Effect code 0 freezes for t seconds, and other codes do nothing.
    /// </summary>
    public void receiveEffect(int i,float t)
    {
        // A frozen enemy cannot be refrozen, which would restart its 10-second timer.
        if (_StateEnum == StateEnum.Bounded)
            return;
        switch(i)
        {
            case 0:
                SetIceEffect(t);
                break;
        }
    }
    //设置冰效果
    public void SetIceEffect(float t)
    {
        if (!canbeBounded)
            return;
        // Freezing is ignored while defending or when canbeBounded is false.
        if (_StateEnum == StateEnum.Defense)
        {
            return;
        }
        // The pose is held on Idle's first frame, and iceEffect shows the visual for t. The
        // 10-second thaw timer runs on its own, apart from t.
        _Animator.Play("Idle", -1, 0);
        _Animator.speed = 0;
        _StateEnum = StateEnum.Bounded;
        BoundedTime = 10;
        iceEffect.ShowIceEffect(t);    
    }
    //解除冰效果
    public void CloseEffect()
    {
        // Thawing returns the enemy to Idle at normal speed with a dynamic body and hides the ice.
        _StateEnum = StateEnum.Idle;
        _Animator.speed = 1f;
        ThisRigidbody.isKinematic = false;
        iceEffect.CloseIceEffect();
    }


	public GameObject violentPrefab;
	/// <summary>
	/// One pooled effect spawns where the enemy dies. SetReceiveAttack calls it alongside showProp.
	/// </summary>
	void showViolenteffect()
	{
		UIManager.Self.pool.Spawn (violentPrefab, transform.position,Quaternion.identity);
	}


    //技能计时
    public void skillrest()
    {
        // This resets every skill's flags and hides all skill warnings and self effects, not only
        // the current skill's. It is used when pausing and when the player dies.
        CurSkillI = Random.Range(0, skills.Length);
        siglepause = false;
        curskillTime = 0f;
        dotTime = 0f;
        isdot = false;
        isSkill = false;
        showPre = false;
        isDodamage = false;
        _Animator.speed = 1f;
        siglepause = false;
        _Animator.Play("Idle", -1, 0);
        _StateEnum = StateEnum.Idle;
        // The attack cooldown restarts as well, so the reset enemy waits AttackCD before
        // attacking.
        CurAttackCD = 0f;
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
    void showBossProp()
    {
        // Each entry is compared with a 0..99 draw, so propability 30 drops on 30 of 100 deaths.
        // The integer offsets run from −3 to 2 on x and z, and drops spawn 2 units up.
        for (int i = 0; i < NpcWave.npcWave.bossprops.Length; i++)
        {
            // Each boss drop is rolled independently as a percent, and count copies are scattered
            // within 3 units.
            if (Random.Range(0, 100) < NpcWave.npcWave.bossprops[i].propability)
            {
                for (int j = 0; j < NpcWave.npcWave.bossprops[i].count; j++)
                {
                    UIManager.Self.pool.Spawn(NpcWave.npcWave.bossprops[i].propPrefab, transform.position + new Vector3(Random.Range(-3, 3), 0, Random.Range(-3, 3)) + Vector3.up * 2f, Quaternion.identity);
                }
            }
        }
    }
    void showProp()
	{
		int total = 0;
		for (int i = 0; i < NpcWave.npcWave.props.Length; i++) {
			total += NpcWave.npcWave.props [i].weight;
		}
		// One weighted draw picks the first prop whose randomNum exceeds it. That depends on
		// randomNum holding running weight totals. If total is 0 the draw is 0 and nothing may
		// drop.
		int random = Random.Range (0, total);
		// Example with weights 50, 30 and 20: total is 100, randomNum should read 50, 80 and 100,
		// and a draw of 65 spawns the second prop.
		for (int i = 0; i < NpcWave.npcWave.props.Length; i++) {
			if (random < NpcWave.npcWave.props [i].randomNum) {
				UIManager.Self.pool.Spawn (NpcWave.npcWave.props [i].prop, transform.position + Vector3.up * 2f, Quaternion.identity);
				break;
			}
		}
	}

    public GameObject cutteffect;
    public GameObject cutteDead;
    /// <summary>
    /// Bone used as the spawn point of the cut effects and as the ground position a BattlePlayer
    /// snaps to after each chained attack.
    /// </summary>
    public Transform bip;

    /// <summary>
    /// Anchor for damage, crit and miss numbers and for the health bar.
    /// </summary>
    public Transform head;
    private bool isInCut;
    private Vector3 cuttstart;
    private Vector3 cuttend;
    float t;
    public void cutjump(Vector3 dir)
    {
        // Starts the upward hop that the Cutted branch of updateState slows down, and plays
        // LineHurt, which returns to Idle after two loops.
        jumpspeed = 25f;

        Transform cuttE_ = UIManager.Self.pool.Spawn(cutteffect,bip.position,Quaternion.identity);
        cuttE_.rotation = Quaternion.LookRotation(dir);
        // The shake runs on the cut camera for 0.15 seconds.
        UIManager.Self.cuttcamera.transform.DOShakePosition(0.15f, 1, 10, 90f);
        _Animator.Play("LineHurt", -1, 0);
        // Health drops by the player's full attack, but the number shown is 60% of it.
        CurHp -= PlayerManager.playmanager.curPlay._Attacks[0].damage;
        //伤害数字
        UINumber hurtNumber;
        //生成伤害数字
        Vector3 temp = UIManager.Self.cuttcamera.WorldToScreenPoint(head.position);
        Vector3 temp2 = UIManager.Self.cuttcamera.ScreenToWorldPoint(temp);
        hurtNumber = UIManager.Self.pool.UISpawn(HurtNumOgj, Vector3.zero, Quaternion.identity);
        hurtNumber.gameObject.SetActive(true);
        hurtNumber.transform.SetParent(UIManager.Self.CutObj.transform);
        hurtNumber.transform.position = new Vector3(temp2.x, temp2.y, 0);
        hurtNumber.transform.localScale = Vector3.one;
        hurtNumber.SetImaNum((int)(PlayerManager.playmanager.curPlay._Attacks[0].damage * 0.6f));
        // Death here requires health strictly below zero, so health exactly 0 survives this check.
        // The next Update then disables the object.
        if (CurHp < 0f)
        {
            if (!adddata)
            {
                Data.Self._Enemys.Remove(this);

            }
            UIManager.Self.pool.Spawn(cutteDead, bip.position, Quaternion.identity);
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Ends the cut sequence. The enemy goes back to Idle at the position saved by setCutted, and
    /// both cut flags are cleared.
    /// </summary>
    public void cutdown()
    {
        _Animator.Play("Idle", -1, 0);
        _StateEnum = StateEnum.Idle;
        ThisTF.position = cuttstart;
        iscutted = false;
        isInCut = false;
    }

    public void setCutted()
    {

        // The Dead clip plays during the rise, and the current position is saved for cutdown.
        _Animator.Play("Dead", -1, 0);
        cuttstart = ThisTF.position;
        // The enemy rises 14 units over 1.2 seconds, then is moved to a random spot near cutPoint
        // and starts the falling loop.
        ThisTF.DOMove(ThisTF.position + Vector3.up * 14, 1.2f).SetEase(Ease.OutCubic).OnComplete(delegate() { 
            isInCut=true;
            _Animator.Play("Idle", -1, 0);
            ThisTF.position = UIManager.Self.cutPoint.transform.position + new Vector3(Random.Range(-7, 7), Random.Range(0, 10), 0);
            
            // The floor of the fall loop sits 25 below the random start, which matches the 25-unit
            // snap in the Cutted branch.
            cuttend = transform.position - new Vector3(0, 25, 0);
         });

    }

    /// <summary>
    /// 接受攻击
    /// </summary>
    /// <param name="attack"></param>
    /// <param name="force"></param>

    public void SetReceiveAttack(int attack, Vector3 force, EnemyHurtType hurtType, int attackI = 0,bool canMiss = false)
    {
		// A negative attack is ignored outright. Zero still goes through every roll and effect
		// below.
		if (attack < 0) {
			return;
		}
		// The early exits run in this order, and each leaves health untouched: invincible, miss
		// window, Dead or Dodge, BattlePlayer in Skill or Hurt, Defense, then Hide.
		if (invincible) {
			return;
		}
		if (misstime > 0) {
			return;
		}
        if(_StateEnum == StateEnum.Dead||_StateEnum==StateEnum.Dodge)
        {
            return;
        }
        // A BattlePlayer ignores hits while casting a skill or already in Hurt, so it cannot be
        // stun-locked.
        if(enemyType == EnemyType.BattlePlayer&&_StateEnum==StateEnum.Skill)
        {
            return; 
        }
        if (enemyType == EnemyType.BattlePlayer && _StateEnum == StateEnum.Hurt)
        {
            return;
        }
        // Vertical force is dropped so knockback and the defence push stay on the ground plane.
        force.y = 0;
        if (_StateEnum == StateEnum.Defense)
        {
			// A defending enemy takes no damage. It pushes the player back along the reverse of
			// the hit direction with a fixed strength of 40.
			PlayerManager.playmanager.curPlay.SetReceiveForce (-force.normalized * 40f);
            return;
        }
        // A hidden enemy cannot be hit, and the return comes before the miss roll and the hit
        // timer.
        if(_StateEnum == StateEnum.Hide)
        {
            return;
        }

        // The miss roll succeeds when a 0..99 draw exceeds 100 minus (missRate minus the
        // attacker's HitRate). With missRate 20 and HitRate 5 the draw must exceed 85, so 14 of
        // 100 draws miss. A zero or negative difference never misses.
        if (Random.Range(0, 100) > 100 - (missRate - PlayerManager.playmanager.curPlay.HitRate))
        {
            showMiss();
            //未击中敌人设置闪避计时，在闪避状态中
			misstime = MissKeepTime;
            return;
        }
        // t keeps the overhead health bar visible for 2 seconds after each landed hit. Update
        // counts it down.
        t = 2f;
        // A frozen enemy gets a hit effect instead of knockback.
        if(_StateEnum != StateEnum.Bounded)
        {
			if (canBeAttackAway) {
				ThisRigidbody.isKinematic = false;
				// The body is made dynamic first because a kinematic Rigidbody ignores added
				// forces.
				ThisRigidbody.AddForce (force, ForceMode.Impulse);
			}
        }
        else
        {
            boundedHiteffect.SetActive(true);
        }
        // Defence is rolled after knockback has been applied, so a defended hit still pushes the
        // enemy when canBeAttackAway is set.
        if (_StateEnum == StateEnum.Idle || _StateEnum == StateEnum.Walk || _StateEnum == StateEnum.Run)
        {
			// Defence can only trigger from Idle, Walk or Run, and never while the player is in
			// ComboAttack. When it triggers, the hit is fully cancelled.
			if (_Defense.Chance > Random.Range (0, 100)&& PlayerManager.playmanager.curPlay._StateEnum != Player.StateEnum.ComboAttack) {
				_Animator.Play ("Defence", -1, 0);
				if (_Defense.EffectTF) {
					_Defense.EffectTF.gameObject.SetActive (true);
				}
                _StateEnum = StateEnum.Defense;
                return;
            }

        }
		// Only hits that land while the player is in Attack can crit or shake the camera. Other
		// hits use the plain formula.
		if (PlayerManager.playmanager.curPlay._StateEnum == Player.StateEnum.Attack) {
			// The shake is 0.02 times the force magnitude along the line from player to enemy, so
			// a force of 50 shakes by 1.
			CameraFollow.follow.cameraShark ((ThisTF.position - PlayerManager.playmanager.curPlay.ThisTF.position).normalized * 0.02f * force.magnitude);
			//暴击伤害
			if (PlayerManager.playmanager.curPlay.CurViolentTime > 0) {
				// Crit damage is attack × (2 + CritDamage/100) × (1 − def/200). With attack 100,
				// CritDamage 50 and def 40, that is 100 × 2.5 × 0.8 = 200. A def of 200 or more
				// reduces the hit to zero or below.
				int damageP = (int)(attack * (2+(PlayerManager.playmanager.curPlay.CritDamage / 100)) * (1 - def / 200));
				showCrit (damageP);
				CurHp -= damageP;
                if (PlayerManager.playmanager.curPlay.attackHpRecover> Random.RandomRange(0, 100))
                {
                    float tempHp = damageP * 0.2f;
                    PlayerManager.playmanager.curPlay.AddHp((int)tempHp);
                    PlayerManager.playmanager.curPlay.xixueEffect.SetActive(true);
                }
                PlayerManager.playmanager.curPlay.SetComboAdd ();
			}
			else if (PlayerManager.playmanager.curPlay.CritRate > Random.Range (0, 200)) {
				int damageP = (int)(attack * (2+(PlayerManager.playmanager.curPlay.CritDamage / 100)) * (1 - def / 200));
				showCrit (damageP);
				CurHp -= damageP;
                if (PlayerManager.playmanager.curPlay.attackHpRecover > Random.RandomRange(0, 100))
                {
                    float tempHp = damageP * 0.2f;
                    PlayerManager.playmanager.curPlay.AddHp((int)tempHp);
                    PlayerManager.playmanager.curPlay.xixueEffect.SetActive(true);
                }
                PlayerManager.playmanager.curPlay.SetComboAdd ();
			} else {
				showHurtNum ((int)(attack * (1 - def / 200)));
				// A normal hit is attack × (1 − def/200), taken from CurHp as a float. The damage
				// number shows the same value cut to an int, so the number shown can be lower than
				// the health actually lost.
				CurHp -= attack * (1 - def / 200);
                if (PlayerManager.playmanager.curPlay.attackHpRecover > Random.RandomRange(0, 100))
                {
                    // Lifesteal on a normal hit uses the raw attack, not the defence-reduced
                    // damage. On crits it uses the crit damage dealt instead.
                    float tempHp= attack * 0.2f;
                    PlayerManager.playmanager.curPlay.AddHp((int)tempHp);
                    PlayerManager.playmanager.curPlay.xixueEffect.SetActive (true);
				}
				PlayerManager.playmanager.curPlay.SetComboAdd ();
			}
        } else {
            // A hit outside the player's Attack state shows and deals the plain damage, with the
            // same lifesteal roll on the raw attack.
            showHurtNum((int)(attack * (1 - def / 200)));
			if (PlayerManager.playmanager.curPlay.attackHpRecover > Random.RandomRange(0, 100)) {
				float tempHp= attack * 0.2f;
				PlayerManager.playmanager.curPlay.AddHp((int)tempHp);
				PlayerManager.playmanager.curPlay.xixueEffect.SetActive (true);
			}
            CurHp -= attack * (1 - def / 200);
			PlayerManager.playmanager.curPlay.SetComboAdd ();
		}
		//死亡检测
		if (CurHp <= 0) {
			// Death handling runs once, since the Dead state returns early on later hits.
			if (enemyType == EnemyType.Boss) {
				// In the Newerguide level a boss death makes the player invincible, clears the
				// enemy list and hides this object after three seconds. It skips the Dead
				// animation and all drops.
				if (NpcWave.npcWave.leveType == LevelType.Newerguide) {
					PlayerManager.playmanager.curPlay.invincible = true;
					Data.Self._Enemys.Clear ();
                    StartCoroutine(disapear());
                    return;
				}
			}

            // In KillBoss levels, the boss-bar enemy drops boss props and any other enemy drops a
            // prop and shows the violent effect. In other levels, only a non-Boss enemy drops.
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
            else
            {
                if (enemyType != EnemyType.Boss)
                {
                    showProp();
                    showViolenteffect();
                }
            }
			if (bloodUI) {
				isShowBlood = false;
				bloodUI.gameObject.SetActive (false);
				bloodUI = null;
			}
            // Dying while frozen hides the ice frame, shows the mesh and restores animator speed
            // so the Dead clip can play.
            if (_StateEnum == StateEnum.Bounded)
            {
                if (iceEffect.frameGO)
                {
                    iceEffect.frameGO.SetActive(false);
                    _Animator.speed = 1f;
                    iceEffect.meshSHow(true);

                }               
            }
			if (_Defense.EffectTF) {
				_Defense.EffectTF.gameObject.SetActive (false);
			}
			// The death impulse is applied even when canBeAttackAway is false.
			ThisRigidbody.AddForce (force, ForceMode.Impulse);
			_Animator.Play ("Dead", -1, 0);
			_StateEnum = StateEnum.Dead;
			// The collider is switched off so a dead body stops taking hits while the Dead
			// animation plays out in updateState.
			ThisCapsuleCollider.enabled = false;
		} else {
			// A surviving hit flashes the body. Frozen and auto-destroy enemies keep their state
			// without any reaction.
			StartCoroutine (hitflash ());
			if (_StateEnum != StateEnum.Bounded && _StateEnum != StateEnum.AutoDestroy) {
				

				if (enemyType != EnemyType.Boss) {
					if (_StateEnum == StateEnum.Attack) {
						for (int i = 0; i < _Attacks [CurAttackI].selfEffect.Length; i++) {
							_Attacks [CurAttackI].selfEffect [i].SetActive (false);
						}
					}
                    // The counterattack roll is checked before hurt reactions. When it succeeds,
                    // this enemy attacks instead of flinching.
                    if(beatbackRate > Random.Range(0, 100))
                    {
                        // The counter picks a random attack and does not touch CurAttackCD.
                        CurAttackI = Random.Range(0, _Attacks.Length);
                        _Animator.Play("Attack" + CurAttackI, -1, 0);
                        _StateEnum = StateEnum.Attack;
                    }
                    else 
                    if (hurtType == EnemyHurtType.normalHurt||!canBeCombo) {
						_StateEnum = StateEnum.Hurt;
						// When the enemy is already airborne or knocked down, a new normal hit
						// plays Hurtdown instead of restarting normalHurt.
						if (!CurAnimatorStateInfo.IsName ("hitFly") && !CurAnimatorStateInfo.IsName ("keepsky") && !CurAnimatorStateInfo.IsName("Hurtdown")) {
							_Animator.Play ("normalHurt", -1, 0);
						} else {
							_Animator.Play ("Hurtdown", -1, 0);
						}
					} else if (hurtType == EnemyHurtType.down) {
						_StateEnum = StateEnum.Hurt;
						_Animator.Play ("Hurtdown", -1, 0);
					} else if (hurtType == EnemyHurtType.flyToDown) {
						_StateEnum = StateEnum.Hurt;
						_Animator.Play ("flyToDown", -1, 0);
					}else{
						if (!CurAnimatorStateInfo.IsName ("hitFly") && !CurAnimatorStateInfo.IsName ("keepsky")&& !CurAnimatorStateInfo.IsName ("willdown")) {
							_Animator.Play ("hitFly", -1, 0);
						}
						_StateEnum = StateEnum.Hurt;
					}
				} else {
					// Bosses never flinch. They can counter only when not already attacking or
					// casting, and the counter always starts the chain at attack 0.
					if (_StateEnum != StateEnum.Attack && _StateEnum != StateEnum.Skill) {
                        if (beatbackRate > Random.Range(0, 100))
                        {
                            CurAttackI =0;
                            _Animator.Play("Attack" + CurAttackI, -1, 0);
                            _StateEnum = StateEnum.Attack;
                        }
                     }
				}
				// Hurt effects spawn at the enemy's position on every surviving hit that is not
				// frozen or auto-destroy.
				for (int i = 0; i < HurtEffectObjs.Length; i++) {
					UIManager.Self.pool.Spawn (HurtEffectObjs [i], ThisTF.position, Quaternion.identity);
				}
				// On 59 of 100 draws a hit pulls the target back from the guarder to the player
				// and restarts the guarder timer.
				if (Random.Range (0, 100) > 40) {
					if (Guarder.guarder) {
						if (TargetTF == Guarder.guarder.transform) {
							GuarderTime = 0;
							TargetTF = PlayerManager.playmanager.curPlay.ThisTF; 
						}
					}
				}
			}
		}

    }
    private float skillflashtime;
    bool skillflashJudge;
    /// <summary>
    /// While skillflashtime is below 0.2, skillflashJudge chooses between putting the flash
    /// material on all four renderer groups and putting the normal materials back on three of them.
    /// </summary>
    void skillflash()
    {
        if (skillflashtime < 0.2f)
        {
            if(!skillflashJudge)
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
                skillflashtime = 0f;
            }else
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
    /// Tints all four renderer groups with hittedMaterial for 0.18 seconds. Afterwards it restores
    /// bodyskinnes, notbodyskinnes and notbodyrenders to their normal materials.
    /// </summary>
    IEnumerator hitflash()
    {
        for (int i = 0; i < renders.Length; i++) {
			renders [i].material = hittedMaterial;

		}
		for (int i = 0; i < notbodyrenders.Length; i++) {
			notbodyrenders [i].material = hittedMaterial;

		}
		for(int i=0;i<bodyskinnes.Length;i++)
		{
			bodyskinnes[i].material = hittedMaterial;
		}
		for(int i=0;i<notbodyskinnes.Length;i++)
		{
			notbodyskinnes[i].material = hittedMaterial;
		}

		yield return new WaitForSeconds (0.18f);




		for (int i = 0; i < bodyskinnes.Length; i++)
		{
			bodyskinnes[i].material = bodynormal;
		}
		for (int i = 0; i < notbodyskinnes.Length; i++)
		{
			notbodyskinnes [i].material = notbodyMaterial;
		}
		for (int i = 0; i < notbodyrenders.Length; i++) {
			notbodyrenders [i].material = notbodyMaterial;
		}
    }

    /// <summary>
    /// Public entry point for the same hit flash that SetReceiveAttack starts.
    /// </summary>
    public void flash()
    {
        StartCoroutine(hitflash());
    }
	public GameObject missPre;
	public GameObject critPre;
	/// <summary>
	/// The miss label appears 2 units above head, placed through the main and UI cameras, and
	/// floats up 5 anchored units over 0.4 seconds.
	/// </summary>
	public void showMiss()
	{
		
		Vector3 temp = Camera.main.WorldToScreenPoint(head.position + Vector3.up * 2f);
		Vector3 temp2 = UIManager.Self.UICamera.ScreenToWorldPoint(temp);
		GameObject imageNumL = UIManager.Self.pool.Spawn (missPre, Vector3.zero, Quaternion.identity).gameObject;
		imageNumL.SetActive (true);
		imageNumL.transform.SetParent (UIManager.Self.GamePanelObj.transform);
		imageNumL.transform.position = new Vector3 (temp2.x, temp2.y, 0);
		imageNumL.transform.localScale = Vector3.one;
		imageNumL.GetComponent<RectTransform> ().DOAnchorPos3D (imageNumL.GetComponent<RectTransform> ().anchoredPosition3D + Vector3.up*5,0.4f).OnComplete(delegate(){});

	}
    /// <summary>
    /// Healing is capped at HP. With CurHp 90, HP 100 and hp 20, health becomes 100.
    /// </summary>
    public void AddHp(float hp)
    {
        CurHp = Mathf.Min(CurHp + hp, HP);
    }
	/// <summary>
	/// Returns without spawning when there is no active main camera, since the screen projection
	/// needs one.
	/// </summary>
	public void showCrit(int attack)
	{
		if(!Camera.main||!Camera.main.gameObject.activeSelf)
		{
			return;
		}

        UINumber imageNumL;
        Vector3 temp = Camera.main.WorldToScreenPoint(head.position);
        Vector3 temp2 = UIManager.Self.UICamera.ScreenToWorldPoint(temp);
        imageNumL = UIManager.Self.pool.UISpawn(critPre, Vector3.zero, Quaternion.identity);
        imageNumL.gameObject.SetActive(true);
        imageNumL.transform.SetParent(UIManager.Self.GamePanelObj.transform);
        imageNumL.transform.position = new Vector3(temp2.x, temp2.y, 0);
        imageNumL.transform.localScale = Vector3.one;
        imageNumL.SetImaNum(attack);
	}

    /// <summary>
    /// Same placement as showCrit, using the plain damage number prefab.
    /// </summary>
    private void showHurtNum(int attack)
    {
		if(!Camera.main||!Camera.main.gameObject.activeSelf)
		{
			return;
		}

        UINumber imageNumL;
        Vector3 temp = Camera.main.WorldToScreenPoint(head.position);
        Vector3 temp2 = UIManager.Self.UICamera.ScreenToWorldPoint(temp);
        imageNumL = UIManager.Self.pool.UISpawn(HurtNumOgj, Vector3.zero, Quaternion.identity);
        imageNumL.gameObject.SetActive(true);
        imageNumL.transform.SetParent(UIManager.Self.GamePanelObj.transform);
        imageNumL.transform.position = new Vector3(temp2.x, temp2.y, 0);
        imageNumL.transform.localScale = Vector3.one;
        imageNumL.SetImaNum(attack);
    }

	/// <summary>
	/// BOSS出现表现
	/// </summary>
	public GameObject BossCamera;
	public Camera bosscamera;
	public GameObject othercamra;
	/// <summary>
	/// Stops general play and switches to the boss camera. Update keeps a BossShow enemy running
	/// while GameRun is false, and the BossShow branch ends the intro. Setting showbossCamera stops
	/// judgeInScreen from starting it twice.
	/// </summary>
	public void showBossAppear ()
	{
		_StateEnum = StateEnum.BossShow;
		Data.GameRun = false;
		BossCamera.SetActive (true);
        bosscamera.cullingMask |= 1 << 11;
		_Animator.speed = 1f;
		_Animator.Play ("BossShow", -1, 0);
		showbossCamera = true;
	}
    /// <summary>
    /// Cleared in OnEnable, so the intro can play once per enable.
    /// </summary>
    bool showbossCamera;
	/// <summary>
	/// Ends the intro after 3 seconds: play resumes, the boss camera is turned off and the boss
	/// goes to Idle.
	/// </summary>
	IEnumerator closeBossCamera ()
	{
		yield return new WaitForSeconds (3f);
		Data.GameRun = true;
		BossCamera.SetActive (false);
		showbossCamera = true;
		SetIdle ();
	}
    //角色是否在屏幕中
    void judgeInScreen()
    {
        // In KillBoss levels, the boss-bar enemy starts the intro on its first active frame after
        // each enable.
        if (showUIblood && NpcWave.npcWave.leveType == LevelType.KillBoss && !showbossCamera) {
			showBossAppear ();
		}
        if (Camera.main)
        {
            _screenPos = Camera.main.WorldToScreenPoint(ThisTF.position);

            // This counts as on-screen only when strictly inside the screen rectangle. A point
            // behind the camera can still pass these bounds.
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
	/// Hides the object 3 seconds after it is started, which OnDisable then handles like any other
	/// disable.
	/// </summary>
	IEnumerator disapear()
	{
		yield return new WaitForSeconds (3f);
		gameObject.SetActive (false);
	}

	Transform _npcDire;
	public Material DesFlashMat;
	public GameObject destroyEffect;
    Vector3 _screenPos;
    public float dodgetime;
	void ArrangeCheckU()
	{
		// With limitarrange on, the position is clamped to the x and z bounds of the four camera
		// markers.
		if (CameraFollow.follow.limitarrange) 
		{
            // x and z are clamped separately, and y is left unchanged.
            if (ThisTF.position.x > CameraFollow.follow.right.transform.position.x)
			{
				ThisTF.position = new Vector3(CameraFollow.follow.right.transform.position.x,ThisTF.position.y,ThisTF.position.z);
			}else 
			{
                if (ThisTF.position.x < CameraFollow.follow.left.transform.position.x)
				{
					ThisTF.position = new Vector3(CameraFollow.follow.left.transform.position.x,ThisTF.position.y,ThisTF.position.z);
				}
			}
			{
                if (ThisTF.position.z > CameraFollow.follow.front.transform.position.z)
				{
					ThisTF.position = new Vector3(ThisTF.position.x,ThisTF.position.y,CameraFollow.follow.front.transform.position.z);
				}else 
					{
                    if (ThisTF.position.z < CameraFollow.follow.back.transform.position.z)
					{
						ThisTF.position = new Vector3(ThisTF.position.x,ThisTF.position.y,CameraFollow.follow.back.transform.position.z);
					}
				}
			}
		}
	}
	void SetIdle()
	{
		_Animator.Play("Idle", -1, 0);
		_StateEnum = StateEnum.Idle;
	}

    public bool isAutoDestroy;
    /// <summary>
    /// Plays Idle so WaitToDestroy can time the countdown by the Idle clip's normalized time.
    /// </summary>
    void setdestroy()
    {
        _Animator.Play("Idle", -1, 0);
        _StateEnum = StateEnum.AutoDestroy;
    }

    public float destroytime;

    void WaitToDestroy()
    {
        // The body flashes every 10 frames until 1.5 loops of Idle have played. It then explodes,
        // hitting the player within 8 units with attack 0 damage and a knockback of 50.
        if(CurAnimatorStateInfo.normalizedTime < 1.5f)
        {
            // A frame count of 0 modulo 20 swaps to the flash material and 10 swaps back, so each
            // look lasts 10 frames.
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
            // distance has BodyRadius taken off, so the 8-unit blast is measured from the body's
            // edge.
            if (distance < 8)
            {
                Vector3 v = PlayerManager.playmanager.curPlay.ThisTF.position - ThisTF.position;
                v.y = 0;
                //伤害处理
                PlayerManager.playmanager.curPlay.SetReceiveAttack(_Attacks[0].dodamage.damgage, 50 * v.normalized, false);

            }
            // Removal from the list comes before the disable, and OnDisable tries the same removal
            // again.
            if (!adddata)
            Data.Self._Enemys.Remove(this);
            gameObject.SetActive(false);
        }


    }

    public Material hideMaterial;
    /// <summary>
    /// Base wander time underground in seconds. Each wander draws 0.85 to 1.25 times this.
    /// </summary>
    public float hideTime;
    private float curHidetime;
    bool changehidematerial;
    bool hideattack;
    float hidetimed;
    public GameObject shadow;
    /// <summary>
    /// When set, a homing hidden enemy strikes from underground within 5 units, instead of jumping
    /// out within 30.
    /// </summary>
    public bool havaHideAttack = false;
    public GameObject hideEffect;
    public Transform hideEffectPoint;
    /// <summary>
    /// Distance from this enemy's centre to the guarder, minus the guarder's radius, refreshed with
    /// the other distances.
    /// </summary>
    public float distanceToGuarder;
    /// <summary>
    /// Seconds spent on the current target choice in updateState's guarder logic, and reset by hits
    /// that pull the target back to the player.
    /// </summary>
    public float GuarderTime;

    public void setdodge()
    {
        // dodgetime keeps a BattlePlayer from turning to face its target for 0.3 seconds after the
        // dodge ends.
        dodgetime = 0.3f;

        // Facing along MoveDirect makes the Dodge branch's forward dash go that way.
        ThisTF.rotation = Quaternion.LookRotation(MoveDirect);

        _Animator.Play("Dodge", -1, 0);
        _StateEnum = StateEnum.Dodge;
    }
}
