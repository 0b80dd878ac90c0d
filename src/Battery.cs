/*
 * Turret that keeps turning to face the current player on the horizontal plane. Through shoot, it
 * spawns one pooled bullet at each fire point, carrying this turret's damage and force. Distance
 * to the player is sampled only every 20th frame and compared with attackR.
 */
using DG.Tweening;
using UnityEngine;

public class Battery : MonoBehaviour {
    //出射口
    public Transform[] firePoints;
    //子弹
    public GameObject bullet;
    //血量
    public int Hp ;
    //当前血量
    public int curHp;


    //伤害
    public int damage ;
    //作用力
    public int force ;

    //攻击间隔时间
    public float attackCD ;
    //计算攻击间隔的临时变量 
    private float temptime;

    //与玩家的距离
    private float distance ;

    private Transform thisTF;

    public float attackR;

    private float currattacktime;

    private Vector3 dir;

	// Use this for initialization
	void Start () 
    {
        temptime = attackCD;
	    thisTF = transform;

        currattacktime = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
        // The distance is refreshed only when Tool.FrameCount is a multiple of 20. It can
        // therefore be up to 19 frames old, and it stays 0 until the first such frame.
        if (Tool.FrameCount%20==0)
        {
            //计算距离
            distance = Vector3.Distance(thisTF.position,
                PlayerManager.playmanager.curPlay.ThisTF.position);
        }

	    dir = PlayerManager.playmanager.curPlay.ThisTF.position - thisTF.position;
        // Zeroing y limits the turret to yaw, whatever the height difference between turret and
        // player.
        dir.y = 0;

        // A factor of 4 * deltaTime turns the turret about 7% of the remaining angle per frame at
        // 60 fps, so it eases in rather than snapping.
        thisTF.rotation = Quaternion.Slerp(thisTF.rotation, Quaternion.LookRotation(dir), 4 * Time.deltaTime);


        if (distance < attackR && currattacktime<=0)
        {
		}
	}

    void OnEnable()
    {
        // Restores full health each time the object is enabled, such as when it is reused.
        curHp = Hp;
    }

    public void shoot()
    {
        for (int i = 0; i < firePoints.Length; i++)
        {
            //生成子弹
            SkillBullet bullets = UIManager.Self.pool.BulSpawn(bullet, firePoints[i].position, firePoints[i].rotation);//设置坐标和方向
            bullets.initialize(damage, force, EnemyHurtType.normalHurt, direction.forward, BulletType.Player);
        }
    }
}
