/*
 * Drives a pooled projectile that moves each frame and deactivates after durationTime. On trigger
 * contact a player bullet damages the enemy it touched and adds hit and blood effects; on any
 * other collider it damages every listed enemy within boomR. An enemy bullet hits the player or
 * the guarder. Stats come from the prefab, from the player's current skill when skilldamage is
 * set, or from initialize.
 */
using UnityEngine;
using System.Collections;

public class SkillBullet : MonoBehaviour {

	public MoveType movetype;

	public BulletType bulletType;

	public int speed;
	public float durationTime;
	public int damage;
	public EnemyHurtType enemyHurtType;
	public GameObject effect;
	public float force;
	private float right;
	public direction bloodDirection;
	public GameObject blood;
	public bool trgDisappear;
	public float boomR;

	public bool skilldamage;

	public enum MoveType
	{
		Line, other, venom
	}
	
	void Start ()
	{
		right = 1;
	}
	
	// Update is called once per frame
	void Update () {
		if(movetype == MoveType.other)
		{
			if(right>0)
			{
				// Orbits a point 8 units to the bullet's left about world up at 120 degrees per
				// second, so the bullet circles instead of flying straight.
				transform.RotateAround(transform.right*-8+transform.position,Vector3.up,120f*Time.deltaTime);
				right -= Time.deltaTime;
			}
			else{
				right = 1;
			}
		}else{

			// Line and venom bullets both move forward at speed, and venom adds a downward drift
			// of 4 units per second below.
			transform.Translate(Vector3.forward * speed * Time.deltaTime);
		}
		if(movetype == MoveType.venom)
		{
			transform.Translate(Vector3.down*4 * Time.deltaTime);
		}
	}

	void OnEnable()
	{
		if(skilldamage)
		{
			// Damage and force are copied again on every enable, so a pooled bullet picks up
			// whichever skill is selected at that moment.
			damage = PlayerManager.playmanager.curPlay._playSkill[PlayerManager.playmanager.curPlay.CurSkillI].damage;
			force = PlayerManager.playmanager.curPlay._playSkill[PlayerManager.playmanager.curPlay.CurSkillI].Force;

		}
		// The timer restarts on each enable, because deactivating the object stops any running
		// coroutine.
		StartCoroutine (disabled ());
	}
	
	IEnumerator disabled()
	{
		yield return new WaitForSeconds(durationTime);
		gameObject.SetActive(false);
	}
	public void initialize(float damages,int forces,EnemyHurtType hurtType,direction dir = direction.forward,BulletType bt = BulletType.Player)
	{
		// Damage arrives as float and is truncated, so 12.9 becomes 12. The optional arguments
		// default to forward blood and a player bullet.
		damage = (int)damages;
		force = forces;
		enemyHurtType = hurtType;
		bloodDirection = dir;
		bulletType = bt;
	}
	void OnTriggerEnter(Collider other)
	{
		if(bulletType == BulletType.Player)
		{
			if(other.CompareTag("Enemy"))
			{
				Enemy enemy = other.gameObject.GetComponent<Enemy>();
				// The push is the unit direction from bullet to enemy, scaled by force.
				enemy.SetReceiveAttack(damage,(other.transform.position - transform.position).normalized * force,enemyHurtType);
				UIManager.Self.pool.Spawn(effect,other.transform.position + Vector3.up,Quaternion.identity);
				// A Box gets damage and the hit effect but no blood. It also skips the
				// trgDisappear check, so the bullet stays active.
				if(enemy.enemyType == EnemyType.Box)
					return;
				
				Transform go;
				
				// Up spawns blood one unit above bip, facing the bullet's up axis. The other
				// directions spawn at bip, facing along the matching bullet axis, and none spawns
				// nothing.
				switch(bloodDirection)
				{
				case direction.up:
					 go = UIManager.Self.pool.Spawn(blood,enemy.bip.position + Vector3.up*1,Quaternion.identity);
					go.rotation = Quaternion.LookRotation(transform.up);
					break;
				case direction.down:
					 go = UIManager.Self.pool.Spawn(blood,enemy.bip.position,Quaternion.identity);
					go.rotation = Quaternion.LookRotation(-transform.up);
					break;
				case direction.left:
					 go = UIManager.Self.pool.Spawn(blood,enemy.bip.position,Quaternion.identity);
					go.rotation = Quaternion.LookRotation(-transform.right);
					break;
				case direction.right:
					 go = UIManager.Self.pool.Spawn(blood,enemy.bip.position,Quaternion.identity);
					go.rotation = Quaternion.LookRotation(transform.right);
					break;
				case direction.forward:
					 go = UIManager.Self.pool.Spawn(blood,enemy.bip.position,Quaternion.identity);
					go.rotation = Quaternion.LookRotation(transform.forward);
					break;
				case direction.back:
					 go = UIManager.Self.pool.Spawn(blood,enemy.bip.position,Quaternion.identity);
					go.rotation = Quaternion.LookRotation(-transform.forward);
					break;
				case direction.none:
					break;
				default:
					break;
				}
				if(trgDisappear)
				{
					gameObject.SetActive(false);
				}

			}
			else
			{
				// Any other collider counts as an explosion: every enemy within boomR takes
				// damage, pushed away from the blast, with the effect on that enemy.
				for(int i = 0; i < Data.Self._Enemys.Count; i++)
				{
					if(Vector3.Distance(Data.Self._Enemys[i].ThisTF.position,transform.position) < boomR)
					{
						Data.Self._Enemys[i].SetReceiveAttack(damage,(Data.Self._Enemys[i].ThisTF.position - transform.position).normalized * force,enemyHurtType);
						UIManager.Self.pool.Spawn(effect,Data.Self._Enemys[i].ThisTF.position + Vector3.up,Quaternion.identity);
					}
				}
				if(trgDisappear)
				{
					UIManager.Self.pool.Spawn(effect,transform.position + Vector3.up,Quaternion.identity);
					gameObject.SetActive(false);
				}
			}
		}
		else
		{
			if(other.CompareTag("Player"))
			{
				PlayerManager.playmanager.curPlay.SetReceiveAttack(damage,(other.transform.position - transform.position).normalized * force);
				UIManager.Self.pool.Spawn(effect,transform.position,Quaternion.identity);
				// For enemy bullets the flag works the other way round: the bullet deactivates on
				// a hit only when trgDisappear is false.
				if(!trgDisappear)
					gameObject.SetActive(false);
			}
			else if(other.CompareTag("Guarder"))
			{
				Guarder.guarder.SetReceiveAttack(damage);
				if(!trgDisappear)
					gameObject.SetActive(false);
				UIManager.Self.pool.Spawn(effect,transform.position,Quaternion.identity);
			}
		}
	}
}
