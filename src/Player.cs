using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The hero in a fight: the prefab in UIManager.characters that PlayerManager instantiates. Its
/// stats come from RolesManager for the hero and weapon chosen in the menu. It attacks the
/// nearest enemies with its combo, casts its skills, fills rage from the orbs the enemies drop,
/// counts the run's pickups, and wins or dies as Enemy does, by its Animator states.
/// </summary>
public class Player : MonoBehaviour
{
    public enum StateEnum
    {
        Idle,
        Move,
        Attack,
        ComboAttack,
        Skill,
        ViolentAttack,
        Dead,
        Win
    }

    [System.Serializable]
    public class AttackClass
    {
        public int damage;
        public float delay;//出招到结束的时间
        public float cameraSharkscale;
        public float cameraSharkSpeed;
        public float Force;//击退力度
        public float Distance = 3f;//攻击距离
        public float Angle = 90f;//攻击角度
    }

    [System.Serializable]
    public class SkillClass
    {
        public int damage;
        public float Force;
        public EnemyHurtType enemyHurtType;
        public float skillCD;
        public float curCDtime;
        public float Distance = 6f;//技能范围
        public float time = 1f;//施放时间
    }

    public Transform ThisTF;
    public Transform bip;
    public Transform bodyCenter;
    public MeshRenderer mesh;
    public bool hideobj;
    public StateEnum _StateEnum;
    public int playType;//角色编号
    public clickEnum playclick;
    public Vector3 guideTargetvector;
    public Transform[] AIPoints;
    public bool automatic;//自动战斗
    public bool isBattlePlayer;
    public bool invincible;
    public bool pause;

    public int HP;
    public int MP;
    public int curHp;
    public int curMp;
    public int HitRate;
    public int CritRate;
    public float CritDamage;
    public int Dodge;
    public int Def;
    public int Hp5s;
    public int Mp5s;
    public float MoveSpeed = 5f;
    public float CurViolentTime;
    public float ViolentTime = 10f;//狂暴时间
    public int attackHpRecover;
    public GameObject xixueEffect;
    public int curViolent;
    public int playViolent = 10;
    public bool IsViolent;

    public AttackClass[] _Attacks;
    public SkillClass[] _playSkill;
    public int CurSkillI;
    public GameObject[] skillsound;
    public float cuttime;
    public test tt;
    public List<Summoner> Summoners = new List<Summoner>();
    public int reviveCount;
    public float starttime;

    //本局拾取
    public int playcoins;
    public int diamond;
    public int bbooks;
    public int sbooks;
    public int stone;
    public int petfoods;
    public int bluejz;
    public int zisejz;
    public int jinsejz;

    Animator _Animator;
    int curAttack;
    float stateTime;//当前状态的剩余时间
    float regenTime;

    /// <summary>
    /// The stats are set as the hero appears, so the pet that PlayerManager brings right after
    /// it copies its attack.
    /// </summary>
    void Awake()
    {
        ThisTF = transform;
        _Animator = GetComponentInChildren<Animator>();
        if (!isBattlePlayer && !PVPInterfaceManager.isPvP)
        {
            ATMData atm = Loading.atm[playType];
            ATMData a = RolesManager.Instances.CalculateRoleAttribute(atm, RolesManager.Instances.QueryRole_WeaponID(atm.name), Loading.ReadLevel(atm.name));
            SetAttribute(a);
        }
    }

    void Start()
    {
        if (isBattlePlayer)
        {
            return;
        }
        PlayerManager.playmanager.allRoles.Add(this);
        // The rage bar starts at the hero's rage, and a rage attack of an earlier fight no
        // longer holds the pause.
        UIManager.Self.violentBar.fillAmount = curViolent * 1f / playViolent;
        if (FightUI.fighUI)
        {
            FightUI.fighUI.canpause = false;
        }
        // An endless run carries the hero's hp and mp from floor to floor.
        if (PlayerManager.playmanager.isEndLess)
        {
            curHp = Mathf.Min(HP, PlayerPrefs.GetInt("Player" + playType, HP));
            curMp = Mathf.Min(MP, PlayerPrefs.GetInt("PlayerMp" + playType, MP));
            UpdateBar();
        }
        starttime = Time.time;
        setIdle();
    }

    /// <summary>
    /// Hp and mp fill up; every attack of the combo hits with the hero's attack, and skill i with
    /// (i + 2) times it.
    /// </summary>
    void SetAttribute(ATMData a)
    {
        HP = curHp = a.hp;
        MP = curMp = a.mp;
        HitRate = a.hit;
        CritRate = a.crit;
        CritDamage = a.critDamage;
        Dodge = a.dodge;
        Def = a.def;
        Hp5s = a.hp5s;
        Mp5s = a.mp5s;
        attackHpRecover = a.suckBlood;
        for (int i = 0; i < _Attacks.Length; i++)
        {
            _Attacks[i].damage = a.attack;
        }
        for (int i = 0; i < _playSkill.Length; i++)
        {
            _playSkill[i].damage = a.attack * (i + 2);
            _playSkill[i].curCDtime = _playSkill[i].skillCD;
        }
        UpdateBar();
    }

    /// <summary>
    /// An arena fighter takes the stats of the player's arena team member at that index of
    /// RolesManager.MyPVPRoleInfo; the fighter on the field is always the first.
    /// </summary>
    public void PvPDataInstatiate(int index)
    {
        roleInfo_ role = RolesManager.MyPVPRoleInfo[index];
        ATMData a = new ATMData();
        a.hp = role.hp;
        a.mp = role.mp;
        a.attack = role.attack;
        a.hit = role.hit;
        a.crit = role.crit;
        a.critDamage = role.critDamage;
        a.dodge = role.dodge;
        a.def = role.def;
        a.hp5s = role.hp5s;
        a.mp5s = role.mp5s;
        a.suckBlood = role.suckBlood;
        SetAttribute(a);
    }

    void UpdateBar()
    {
        if (isBattlePlayer)
        {
            return;
        }
        UIManager.Self.playHpSlider.fillAmount = HP > 0 ? curHp * 1f / HP : 0;
        UIManager.Self.playMpSlider.fillAmount = MP > 0 ? curMp * 1f / MP : 0;
    }

    void Play(string state)
    {
        if (_Animator)
        {
            _Animator.Play(state, -1, 0);
        }
    }

    void Update()
    {
        if (pause || isBattlePlayer || !Data.GameRun && _StateEnum != StateEnum.Win)
        {
            return;
        }
        for (int i = 0; i < _playSkill.Length; i++)
        {
            if (_playSkill[i].curCDtime < _playSkill[i].skillCD)
            {
                _playSkill[i].curCDtime = Mathf.Min(_playSkill[i].skillCD, _playSkill[i].curCDtime + Time.deltaTime);
                if (FightUI.fighUI)
                {
                    FightUI.fighUI.setCD(i);
                    if (_playSkill[i].curCDtime >= _playSkill[i].skillCD)
                    {
                        FightUI.fighUI.SetTrue(i);
                    }
                }
            }
        }
        if (CurViolentTime > 0)
        {
            CurViolentTime -= Time.deltaTime;
            if (CurViolentTime <= 0)
            {
                IsViolent = false;
            }
        }
        if (cuttime > 0)
        {
            cuttime -= Time.deltaTime;
        }
        // Hp and mp come back every 5 seconds.
        regenTime += Time.deltaTime;
        if (regenTime >= 5f && _StateEnum != StateEnum.Dead)
        {
            regenTime = 0;
            AddHp(Hp5s);
            AddMp(Mp5s);
        }
        switch (_StateEnum)
        {
            case StateEnum.Win:
            case StateEnum.Dead:
                return;
            case StateEnum.Attack:
            case StateEnum.ComboAttack:
            case StateEnum.Skill:
            case StateEnum.ViolentAttack:
                stateTime -= Time.deltaTime;
                if (stateTime <= 0)
                {
                    // The rage attack is over: the fight can be paused again.
                    if (_StateEnum == StateEnum.ViolentAttack && FightUI.fighUI)
                    {
                        FightUI.fighUI.canpause = false;
                    }
                    setIdle();
                }
                return;
        }
        Vector3 move = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        Vector3 toGuide = guideTargetvector - ThisTF.position;
        toGuide.y = 0;
        if (move != Vector3.zero)
        {
            Move(move);
        }
        else if (playclick == clickEnum.guidePoint && toGuide.magnitude > 0.2f)
        {
            // In the intro the hero walks to the guide point that was clicked.
            Move(toGuide);
        }
        else if (automatic)
        {
            AutoFight();
        }
        else if (_StateEnum == StateEnum.Move)
        {
            setIdle();
        }
    }

    void Move(Vector3 dir)
    {
        dir.y = 0;
        ThisTF.rotation = Quaternion.LookRotation(dir);
        ThisTF.position += dir.normalized * MoveSpeed * Time.deltaTime;
        if (_StateEnum != StateEnum.Move)
        {
            _StateEnum = StateEnum.Move;
            Play("Run");
        }
    }

    /// <summary>
    /// Walks to the nearest enemy and attacks it; with none, walks the AIPoints.
    /// </summary>
    void AutoFight()
    {
        Enemy enemy = test.Nearest(ThisTF.position);
        Vector3 target;
        if (enemy)
        {
            if (GetDistanceDisBody(enemy.ThisTF, enemy.BodyRadius) <= _Attacks[curAttack].Distance)
            {
                ThisTF.LookAt(new Vector3(enemy.ThisTF.position.x, ThisTF.position.y, enemy.ThisTF.position.z));
                Attack();
                return;
            }
            target = enemy.ThisTF.position;
        }
        else if (AIPoints.Length > 0)
        {
            target = AIPoints[0].position;
            if (Vector3.Distance(target, ThisTF.position) < 1f)
            {
                setIdle();
                return;
            }
        }
        else
        {
            setIdle();
            return;
        }
        Move(target - ThisTF.position);
    }

    /// <summary>
    /// The attack button: the next attack of the combo hits the enemies in reach in front.
    /// </summary>
    public void Attack()
    {
        if (!CanAct() || _Attacks.Length == 0)
        {
            return;
        }
        AttackClass attack = _Attacks[curAttack];
        _StateEnum = curAttack > 0 ? StateEnum.ComboAttack : StateEnum.Attack;
        Play("Attack" + curAttack);
        stateTime = Mathf.Max(attack.delay, 0.3f);
        // Enemies take a player's hit as an attack while the state is Attack.
        StateEnum state = _StateEnum;
        _StateEnum = StateEnum.Attack;
        foreach (Enemy enemy in Data.Self._Enemys.ToArray())
        {
            Vector3 dir = enemy.ThisTF.position - ThisTF.position;
            dir.y = 0;
            // An enemy in front within reach is hit, and one close enough to touch from any side.
            if (GetDistanceDisBody(enemy.ThisTF, enemy.BodyRadius) <= attack.Distance && (dir.magnitude < 1f || Vector3.Angle(ThisTF.forward, dir) <= attack.Angle))
            {
                enemy.SetReceiveAttack(attack.damage, dir.normalized * attack.Force, EnemyHurtType.normalHurt, curAttack, true);
            }
        }
        _StateEnum = state;
        curAttack = (curAttack + 1) % _Attacks.Length;
    }

    bool CanAct()
    {
        return !pause && Data.GameRun && (_StateEnum == StateEnum.Idle || _StateEnum == StateEnum.Move);
    }

    /// <summary>
    /// Skill i, when its cool-down is over: it hits every enemy within its range.
    /// </summary>
    public void SetSkill(int skill)
    {
        if (skill >= _playSkill.Length || !CanAct() && _StateEnum != StateEnum.Attack && _StateEnum != StateEnum.ComboAttack)
        {
            return;
        }
        SkillClass s = _playSkill[skill];
        if (s.curCDtime < s.skillCD)
        {
            if (FightUI.fighUI)
            {
                FightUI.fighUI.NotReady();
            }
            return;
        }
        CurSkillI = skill;
        s.curCDtime = 0;
        if (FightUI.fighUI)
        {
            FightUI.fighUI.SetFalse(skill);
        }
        _StateEnum = StateEnum.Skill;
        stateTime = s.time;
        Play("Skill" + skill);
        if (skill < skillsound.Length)
        {
            skillsound[skill].SetActive(true);
        }
        HitAll(s.damage, s.Force, s.enemyHurtType, s.Distance);
    }

    void HitAll(int damage, float force, EnemyHurtType hurtType, float range)
    {
        foreach (Enemy enemy in Data.Self._Enemys.ToArray())
        {
            Vector3 dir = enemy.ThisTF.position - ThisTF.position;
            dir.y = 0;
            if (GetDistanceDisBody(enemy.ThisTF, enemy.BodyRadius) <= range)
            {
                enemy.SetReceiveAttack(damage, dir.normalized * force, hurtType);
            }
        }
    }

    /// <summary>
    /// Rage, once full: every enemy near is hit five times as hard, and crits follow for
    /// ViolentTime seconds.
    /// </summary>
    public void SetViolent()
    {
        if (curViolent < playViolent || _StateEnum == StateEnum.Dead || _StateEnum == StateEnum.Win)
        {
            return;
        }
        curViolent = 0;
        UIManager.Self.violentBar.fillAmount = 0;
        IsViolent = true;
        CurViolentTime = ViolentTime;
        _StateEnum = StateEnum.ViolentAttack;
        stateTime = 1f;
        Play("Violent");
        int attack = _Attacks.Length > 0 ? _Attacks[0].damage : 0;
        HitAll(attack * 5, 10f, EnemyHurtType.hitFly, 8f);
    }

    public void SetReceiveAttack(float damage, Vector3 force, bool canMiss = false)
    {
        if (invincible || _StateEnum == StateEnum.Dead || _StateEnum == StateEnum.Win)
        {
            return;
        }
        if (canMiss && Random.Range(0, 100) < Dodge)
        {
            return;
        }
        // Each point of defence takes off half a percent, as the enemies' def does.
        curHp -= Mathf.Max(1, (int)(damage * (1 - Def / 200f)));
        SetReceiveForce(force);
        if (curHp <= 0)
        {
            curHp = 0;
            Die();
        }
        UpdateBar();
    }

    public void SetReceiveForce(Vector3 force)
    {
        force.y = 0;
        ThisTF.position += force * 0.02f;
    }

    void Die()
    {
        _StateEnum = StateEnum.Dead;
        automatic = false;
        Play("Dead");
        FailUI.canRevive = true;
        Invoke("Fail", 1.5f);
    }

    /// <summary>
    /// In the arena the next hero of the team takes the fallen one's place; the fight is lost
    /// when none is left.
    /// </summary>
    void Fail()
    {
        if (PVPInterfaceManager.isPvP && PlayerManager.havaRoles.Count > 0)
        {
            RolesManager.MyPVPRoleInfo.RemoveAt(0);
            FightUI.fighUI.UpdatePVPUI(true);
            PlayerManager.playmanager.InstatiatePvPRole(PlayerManager.havaRoles[0]);
            return;
        }
        UIManager.Self.GameFail();
    }

    public void revive()
    {
        reviveCount++;
        curHp = HP;
        curMp = MP;
        UpdateBar();
        setIdle();
        Data.GameRun = true;
    }

    /// <summary>
    /// The stage is won; in an endless run the hero goes on to the next floor instead.
    /// </summary>
    public void playerWin()
    {
        // A dead hero does not win: the field empties when the revive countdown hides the enemies.
        if (_StateEnum == StateEnum.Win || _StateEnum == StateEnum.Dead)
        {
            return;
        }
        _StateEnum = StateEnum.Win;
        automatic = false;
        invincible = true;
        Play("Win");
        Invoke(PlayerManager.playmanager.isEndLess ? "NextFloor" : "Win", 2f);
    }

    void Win()
    {
        UIManager.Self.GameWin();
    }

    void NextFloor()
    {
        PlayerPrefs.SetInt("Player" + playType, curHp);
        PlayerPrefs.SetInt("PlayerMp" + playType, curMp);
        int floor = int.Parse(LoadInterface.Names.Replace("endless", string.Empty)) + 1;
        LoadInterface.Names = "endless" + floor;
        FightUI.EndNum = "0*" + floor / 10 + "*" + floor % 10;
        FightUI.fighUI.SetEImage();
        UIManager.Self.LoadingUI.SetActive(true);
    }

    public void SetComboAdd()
    {
        Data.Self.CurComboNum++;
        UIManager.Self.showCombo();
    }

    public void AddHp(int hp)
    {
        curHp = Mathf.Min(HP, curHp + hp);
        UpdateBar();
    }

    public void AddMp(int mp)
    {
        curMp = Mathf.Min(MP, curMp + mp);
        UpdateBar();
    }

    public void AddCoin(int coin)
    {
        playcoins += coin;
    }

    /// <summary>
    /// The distance from this hero to the edge of a body of the given radius.
    /// </summary>
    public float GetDistanceDisBody(Transform target, float bodyRadius)
    {
        Vector3 d = target.position - ThisTF.position;
        d.y = 0;
        return Mathf.Max(0, d.magnitude - bodyRadius);
    }

    public void setIdle()
    {
        _StateEnum = StateEnum.Idle;
        Play("Idle");
    }

    /// <summary>
    /// The emergency weapon change: the combo starts again.
    /// </summary>
    public void SetChangeWeapon()
    {
        curAttack = 0;
        if (CanAct())
        {
            Play("ChangeWeapon");
        }
    }

    /// <summary>
    /// A weapon picked up in the fight is worn until the end of it.
    /// </summary>
    public void changeweapon(int weapon)
    {
        ATMData atm = Loading.atm[playType];
        ATMData a = RolesManager.Instances.CalculateRoleAttribute(atm, weapon, Loading.ReadLevel(atm.name));
        for (int i = 0; i < _Attacks.Length; i++)
        {
            _Attacks[i].damage = a.attack;
        }
        HitRate = a.hit;
        CritRate = a.crit;
    }

    public void adddamage(int damage)
    {
        for (int i = 0; i < _Attacks.Length; i++)
        {
            _Attacks[i].damage += damage;
        }
    }
}
