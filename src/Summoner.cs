/*
 * Runs a summoned ally. On enable it appears near the player, bobs, then grows and starts acting.
 * Each frame it checks the player's state and its lifetime, measures its distance to the player
 * and steps a state machine: idle searches for an enemy, followAttack chases it, attack plays the
 * combo steps in order, and run returns it to the player. It joins the player's Summoners list on
 * enable and leaves it on disable.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Summoner : MonoBehaviour {

	public  SummonerState summonerState; 
	public Animator anima;

	public int damage;
	/// <summary>
	/// Distance from the player beyond which UpdateState sends the summoner back, unless it is
	/// attacking.
	/// </summary>
	public float farAway;
	public float findEnemyDistance;
	public float AttackDistance;
	public float duration;
	public float rotateSpeed;
	public float moveSpeed;
	private Transform ThisTF;
	private Transform target;
	public float distance;
	/// <summary>
	/// Combo steps played in order. Step i runs while the Animator state is named Attack followed
	/// by i.
	/// </summary>
	public AttackClass[] Attacks;
	public enum SummonerState
	{
		idle,run,followAttack,attack
	}
	[System.Serializable]
	public class AttackClass
	{
		public EnemyHurtType enemyHurtType;
		
		public bool isArcher;
		public int damage;
		public GameObject bullet;
		public GameObject archer;
		public Transform[] archerPoints;
		
		
		public float PlayerAttackMultiple;
		public bool IsCanNoTarget;
		/// <summary>
		/// Normalized clip time after which the step's hit fires. For example, 0.4 fires once 40%
		/// of the clip has played.
		/// </summary>
		[Range(0,0.9f)]
		public float FireWithAima;

		/// <summary>
		/// Compared with Vector3.Angle against forward, so 60 hits enemies up to 60 degrees to
		/// either side.
		/// </summary>
		[Range(0,360)]
		public float Angle;

		public float Distance;

		public float Move;


		public bool IsGhost;
		public bool IsRotate;
		
		public float Force;

		public Transform[] KnifeLightTFs;
		public GameObject[] SelfEffectObjs;
		public GameObject[] enemyEffet;
		
	}

	private AnimatorStateInfo CurAnimatorStateInfo;
	private bool run;
	public GameObject showEffect;
	void Start () 
	{
		ThisTF = transform;

		distance = 0;
		summonerState = SummonerState.idle;
	}

	void OnEnable()
	{
		t = 30;
		run = false;
		for(int i = 0;i<Attacks.Length;i++)
		{
			// Each step's damage is overwritten with the player's first attack damage on every
			// enable.
			Attacks[i].damage = PlayerManager.playmanager.curPlay._Attacks[0].damage;
		}

		// Integer Random.Range excludes its upper bound, so each offset runs from -5 to 4.
		transform.position = PlayerManager.playmanager.curPlay.ThisTF.position + new Vector3(Random.Range(-5,5),0,Random.Range(-5,5));
		UIManager.Self.pool.Spawn(showEffect,transform.position,Quaternion.identity);
		// Two yoyo loops rise 0.1 and return over one second. Only then is the scale set and run
		// enabled, so Update does nothing until the appearance ends.
		transform.DOMove(transform.position + Vector3.up*0.1f,0.5f).SetLoops(2,LoopType.Yoyo).OnComplete(()=>{
			transform.localScale = Vector3.one*5.3f;
			run = true;
		});
		PlayerManager.playmanager.curPlay.Summoners.Add(this);
	}
	private float t;
	void Update () {
		if(!run)
			return;
		// This check comes before the pause test, so a death or win removes the summoner even
		// while paused.
		if(PlayerManager.playmanager.curPlay._StateEnum == Player.StateEnum.Dead||PlayerManager.playmanager.curPlay._StateEnum == Player.StateEnum.Win)
		{
			gameObject.SetActive(false);
			return;
		}
		if(PlayerManager.playmanager.curPlay.pause)
		{
			return;
		}
		if(t>0)
		{
			t -= Time.deltaTime;
		}
		else
		{
			transform.localScale = Vector3.zero;
			gameObject.SetActive(false);
		}

		getDistance ();
		UpdateState ();
		checkState ();

	}
	private void getDistance()
	{
		if(PlayerManager.playmanager.curPlay)
		{
			distance = Vector3.Distance (PlayerManager.playmanager.curPlay.ThisTF.position, ThisTF.position); 
		}
	}
	IEnumerator delayShow()
	{
		yield return new WaitForSeconds(0.3f);

	}
	private void UpdateState()
	{
		// Inside farAway nothing changes. Outside it, every state but attack becomes run,
		// including a chase.
		if (distance < farAway) 
		{
		}
		else
		{
			if(summonerState != SummonerState.attack)
			{
				summonerState = SummonerState.run;
				anima.SetInteger("attack",-1); 
				anima.SetBool ("idle",false);
				anima.SetBool ("run",true);
			}
		}

	}
	private void GetEnemyInRange()
	{
		for (int i = 0; i < Data.Self._Enemys.Count; i++) 
		{
			Enemy  _e = Data.Self._Enemys [i];
			// Appearing and hurt enemies are skipped. The loop never stops at a match, so the last
			// qualifying enemy in list order becomes the target.
			if (!_e.IsDead && _e.gameObject.activeSelf && _e._StateEnum != Enemy.StateEnum.Appear && _e._StateEnum != Enemy.StateEnum.Hurt && _e._StateEnum != Enemy.StateEnum.HurtFly) {
				if (Vector3.Distance (ThisTF.position, _e.transform.position) < findEnemyDistance) {
					target = _e.transform;
					summonerState = SummonerState.followAttack;
					anima.SetBool ("idle", false);
					anima.SetBool ("run", true);
				}
			}
		}
		
	}
	private void FollowEnemy()
	{
		if (target && target.gameObject.activeSelf) {
			
			// Within AttackDistance the combo starts at step 0. Otherwise the summoner turns
			// toward the target on the flat plane and walks forward.
			if (Vector3.Distance (target.position, ThisTF.position) < AttackDistance) {
				summonerState = SummonerState.attack;
				anima.SetBool ("idle", false);
				anima.SetBool ("run", false);
				anima.SetInteger ("attack", 0);
				curAttack = 0;
			} else {
				Vector3 dir = target.position - ThisTF.position;
				dir.y = 0;
				ThisTF.rotation = Quaternion.Slerp (ThisTF.rotation, Quaternion.LookRotation (dir), rotateSpeed * Tool.DeltaTime);
				ThisTF.Translate (Vector3.forward * moveSpeed * Time.deltaTime);
				anima.SetInteger("attack",-1); 
				anima.SetBool ("idle", false);
				anima.SetBool ("run", true);
			}
		} else {
			// A lost or inactive target drops back to idle, and the next frame searches for a new
			// one.
			anima.SetInteger("attack",-1); 
			anima.SetBool ("run", false);
			anima.SetBool ("idle", true);
			summonerState = SummonerState.idle;
		}
	}
	private int curAttack;
	private bool attacked;
	private void Doattack()
	{
		if (target == null || (target != null && target.GetComponent<Enemy> ()._StateEnum == Enemy.StateEnum.Dead)) {
			anima.SetInteger ("attack", -1);
			summonerState = SummonerState.idle;
			anima.SetBool ("idle", true);
			// A clip cut off by the target's death must not keep the next target's first hit back.
			attacked = false;
			return;
		}
			
		CurAnimatorStateInfo = anima.GetCurrentAnimatorStateInfo(0);
		float value = CurAnimatorStateInfo.normalizedTime;
		Vector3 dir = target.position - ThisTF.position;
		dir.y = 0;
		ThisTF.rotation = Quaternion.Slerp (ThisTF.rotation, Quaternion.LookRotation (dir), rotateSpeed * Tool.DeltaTime);
		
		
		if (curAttack < Attacks.Length) {
			
			anima.SetInteger ("attack", curAttack);
			// The hit fires once per step, between FireWithAima and the clip's end, guarded by
			// attacked. Once normalizedTime reaches 1, the flag clears and the combo moves to the
			// next step.
			if (CurAnimatorStateInfo.IsName ("Attack"+curAttack) && value > Attacks[curAttack].FireWithAima && value < 1 &&!attacked) {
				if(!Attacks[curAttack].isArcher)
				{
					rigidbody.AddForce(ThisTF.forward*Attacks[curAttack].Move,ForceMode.Impulse);

					for (int i = 0; i < Data.Self._Enemys.Count; i++) {
						Enemy enemy = Data.Self._Enemys [i];
						if(!enemy.IsDead && enemy.gameObject.activeSelf && Vector3.Distance(ThisTF.position,enemy.ThisTF.position) < Attacks[curAttack].Distance)
						{
							Vector3 direction = enemy.ThisTF.position - ThisTF.position;
							direction.y = 0;
							// With Angle 45, an enemy 30 degrees off forward is hit and one at 50
							// degrees is not.
							if(Vector3.Angle(direction,ThisTF.forward) < Attacks[curAttack].Angle)
							{
								enemy.SetReceiveAttack(Attacks[curAttack].damage,direction.normalized * Attacks[curAttack].Force,Attacks[curAttack].enemyHurtType,0,false);
								for(int j = 0; j < Attacks[curAttack].enemyEffet.Length; j++)
								{
									UIManager.Self.pool.Spawn(Attacks[curAttack].enemyEffet[j],enemy.bodyCenter.position,Quaternion.identity).SetParent(enemy.bodyCenter);
								}
							}									
						}
					}
				}else
				{
					for(int i =0;i<Attacks[curAttack].archerPoints.Length;i++)
					{
						// Archer steps fire one bullet per archer point using that point's
						// rotation, with the step's damage, hurt type and force truncated to int.
						SkillBullet bullet = UIManager.Self.pool.BulSpawn(Attacks[curAttack].bullet,Attacks[curAttack].archerPoints[i].position,Attacks[curAttack].archerPoints[i].rotation);
						bullet.initialize(Attacks[curAttack].damage,(int)Attacks[curAttack].Force,Attacks[curAttack].enemyHurtType);

					}
				}
				attacked = true;

			} else if(CurAnimatorStateInfo.IsName ("Attack"+curAttack) &&  value >= 1) {
				attacked = false;
				curAttack++;

			}

		} else {
			// After the last step the combo resets to step 0 and the summoner goes idle to find a
			// target again.
			curAttack = 0;
			anima.SetInteger ("attack", -1);
			summonerState = SummonerState.idle;
		} 
	}
	private void checkState()
	{
		switch (summonerState) 
		{

		case SummonerState.idle:
			GetEnemyInRange ();
			break;

		case SummonerState.attack:
			Doattack();
			// Leaves attack once the Idle clip has played past four full loops.
			if (CurAnimatorStateInfo.IsName ("Idle") && CurAnimatorStateInfo.normalizedTime > 4) {
				summonerState = SummonerState.idle;
			}
			break;
		case SummonerState.run:
			DoRun ();
			break;
		case SummonerState.followAttack:
			FollowEnemy ();
			break;
		}
	}
	
	private void DoRun()
	{
		Vector3 dir = PlayerManager.playmanager.curPlay.ThisTF.position + new Vector3(UnityEngine.Random.Range(-1f,1f),0,UnityEngine.Random.Range(-1f,1f)) - transform.position;
		dir.y = 0;
		// The summoner walks toward the player while more than 6 units away. A layer-0 hit within
		// 0.5 units ahead, or coming within 6 units, returns it to idle.
		if (Vector3.Distance(ThisTF.position,PlayerManager.playmanager.curPlay.ThisTF.position)>6)
		{

			ThisTF.rotation = Quaternion.Slerp (ThisTF.rotation, Quaternion.LookRotation (dir), rotateSpeed * Tool.DeltaTime);
			ThisTF.Translate (Vector3.forward * moveSpeed * Time.deltaTime);


			if (Physics.Raycast (ThisTF.position, ThisTF.forward, 0.5f, 1)) 
			{
				summonerState = SummonerState.idle;
				anima.SetBool ("run", false);
				anima.SetBool ("idle", true);
			}
		}
		else
		{

			summonerState =  SummonerState.idle;
			anima.SetBool ("run", false);
			anima.SetBool ("idle", true);
		}
	}
	void OnDisable()
	{
		for (int i = 0; i < PlayerManager.playmanager.curPlay.Summoners.Count; i++)
		{
			if(this == PlayerManager.playmanager.curPlay.Summoners[i])
			{
				PlayerManager.playmanager.curPlay.Summoners.RemoveAt(i);
			}
		}
	}

}
