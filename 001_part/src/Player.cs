using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The hero in a fight: the prefab in UIManager.characters that PlayerManager instantiates.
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
        public float delay;
        public float cameraSharkscale;
        public float cameraSharkSpeed;
    }

    [System.Serializable]
    public class SkillClass
    {
        public int damage;
        public float Force;
        public EnemyHurtType enemyHurtType;
        public float skillCD;
        public float curCDtime;
    }

    public Transform ThisTF;
    public Transform bip;
    public Transform bodyCenter;
    public MeshRenderer mesh;
    public bool hideobj;
    public StateEnum _StateEnum;
    public int playType;
    public clickEnum playclick;
    public Vector3 guideTargetvector;
    public Transform[] AIPoints;
    public bool automatic;
    public bool isBattlePlayer;
    public bool invincible;
    public bool pause;

    public int HP;
    public int MP;
    public int curHp;
    public int HitRate;
    public int CritRate;
    public float CritDamage;
    public float CurViolentTime;
    public int attackHpRecover;
    public GameObject xixueEffect;
    public int curViolent;
    public int playViolent;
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

    public int playcoins;
    public int diamond;
    public int bbooks;
    public int sbooks;
    public int stone;
    public int petfoods;
    public int bluejz;
    public int zisejz;
    public int jinsejz;

    public void AddHp(int hp)
    {
    }

    public void AddMp(int mp)
    {
    }

    public void AddCoin(int coin)
    {
    }

    public void SetViolent()
    {
    }

    public void SetSkill(int skill)
    {
    }

    public void SetReceiveAttack(float damage, Vector3 force, bool canMiss = false)
    {
    }

    public void SetReceiveForce(Vector3 force)
    {
    }

    public void SetComboAdd()
    {
    }

    public float GetDistanceDisBody(Transform target, float bodyRadius)
    {
        return 0;
    }

    public void setIdle()
    {
    }

    public void SetChangeWeapon()
    {
    }

    public void changeweapon(int weapon)
    {
    }

    public void adddamage(int damage)
    {
    }

    public void PvPDataInstatiate(int index)
    {
    }

    public void playerWin()
    {
    }

    public void revive()
    {
    }
}
