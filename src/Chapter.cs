using UnityEngine;

/// <summary>
/// Chapter settings edited in the inspector; the class holds data only.
/// </summary>
public class Chapter : MonoBehaviour
{
    /// <summary>
    /// 目标类型
    /// </summary>
    public enum TargetEnum
    {
        /// <summary>
        /// Unity stores enum fields by index, so reordering or inserting members changes saved
        /// chapter data.
        /// </summary>
        KillNuber,
        Protect,
        KillBoss,
        Destroy,
    }

    /// <summary>
    /// 章任务
    /// </summary>
    [System.Serializable]
    public class MissionClass
    {
        /// <summary>
        /// 任务类型
        /// </summary>
        public MissionEnum _MissionEnum;
        /// <summary>
        /// 数目
        /// </summary>
        public int Number;
    }

    /// <summary>
    /// 怪物波次
    /// </summary>
    [System.Serializable]
    public class EnemyWaveClass
    {
        /// <summary>
        /// 生成的怪数组
        /// </summary>
        public EnemyClass[] Enemys;
        /// <summary>
        /// 下一波时间
        /// </summary>
        public int NextTime = 0;
    }

    /// <summary>
    /// 波次怪
    /// </summary>
    [System.Serializable]
    public class EnemyClass
    {
        /// <summary>
        /// 怪物预制体
        /// </summary>
        public GameObject Obj;
        /// <summary>
        /// 数目
        /// </summary>
        public int Num ;
    }

    /// <summary>
    /// 道具权重
    /// </summary>
    [System.Serializable]
    public class PropWeightClass
    {
        public int Bomb;
        public int Gear;
        public int Bullet;
        public int Shield;
        public int HP;
        public int GunBox;

    }

    /// <summary>
    /// 怪物基地
    /// </summary>
    [System.Serializable]
    public class EnemyHomeClass
    {
        public Transform TF;
        public int Num;
    }

    /// <summary>
    /// 目标类型
    /// </summary>
    public TargetEnum _TargetEnum;
	public int TargetNum;
	/// <summary>
	/// 场景索引
	/// </summary>
	public int SceneI ;
	/// <summary>
	/// 怪物等级
	/// </summary>
	public int EnemyLevel;
	public int LoopPoint;
	public float FirstWaitTime;
	/// <summary>
	/// 道具权重
	/// </summary>
	public PropWeightClass PropWeight;
    /// <summary>
    /// 怪物基地
    /// </summary>
    public EnemyHomeClass[] _SpawnEnemyHomes;
    /// <summary>
    /// 怪物波次
    /// </summary>
    public EnemyWaveClass[] EnemyWaves;
   
    /// <summary>
    /// 章任务
    /// </summary>
    public MissionClass[] Missions = new MissionClass[3];
}
