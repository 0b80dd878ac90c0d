/*
 * Runs a level's enemy waves. While the game runs, each frame spawns the current wave's entries in
 * order near the player, honouring each entry's delay, its count and a cap on live enemies. After
 * the last wave it ends the level or loops. A wave only begins once the field is clear, and a boss
 * wave pauses play for 2.5 s behind a warning. Start builds spawn roads from Area children and, in
 * PvP mode, one entry per opponent. OnEnable registers the static instance, marks elite and boss
 * waves on the UI and turns prop weights into running totals.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Enemys {
	public GameObject enemy;
	public int level=1;
	public int count;
	[Tooltip("延迟")]public float deley;
	public bool showUIblood;
	public Enemys(){
		enemy=null;
		level=1;
		count=1;
		deley=0f;
		showUIblood=false;
	}
}
[System.Serializable]
public class EnemyWave {
	public Enemys[] enemys;
	public WaveType wavetype;
	public EnemyWave(){
		enemys=null;
		wavetype=WaveType.normal;
	}
}
[System.Serializable]
public class Road {
	public System.Collections.Generic.List<Transform> roadPoint;
}
[System.Serializable]
public class Props{
	public int weight;
	public GameObject prop;
	public int randomNum;
}
[System.Serializable]
public class BossProps{
	public GameObject propPrefab;
	public float propability;
	public int count;
}
public class NpcWave : MonoBehaviour {
	public BossName bossname;
	public bool norMalLevel;
	public int levelExp;
	public int levelCoins;
	[Tooltip("过关条件")]
	public LevelType leveType;
	[Tooltip("场景限制怪物数量")]
	public int maxEnemyCount;
	public Transform[] Area;
	public Road[] roads;
	public EnemyWave[] waves;
	/// <summary>
	/// curwave indexes waves, and curwaveindex indexes the entry within that wave. curCount is how
	/// many of that entry were spawned before the cap stopped it, and area is the nearest Area.
	/// </summary>
	int curwave;
	int curCount;
	int curwaveindex;
	int curEnemyNum;
	int area;
	public Props[] props;
	public BossProps[] bossprops;
	public Transform[] bossPoints;
	public static NpcWave npcWave;
	public GameObject[] sceneAnima;
	public Transform[] guideBithPoint;
	public bool isPvPModal;
	// Use this for initialization
	float distance;
	public GameObject[] guiderPoints;
	void Start () {
		curwave=0;//默认是0
		curCount=0;
		curEnemyNum=0;
		curwaveindex=0;
		distance=100;
		// Rebuilt from Area, one road per area with that area's children as spawn points,
		// replacing any Inspector value.
		roads=new Road[Area.Length];
		for(int i=0;i<roads.Length;i++){
			roads[i]=new Road();
		}
		for(int i=0;i<roads.Length;i++){
			roads[i].roadPoint=new System.Collections.Generic.List<Transform>();
			for(int j=0;j<Area[i].childCount;j++){
				roads[i].roadPoint.Add(Area[i].GetChild(j));
			}
		}
		// In PvP there is one wave and one opponent alive at a time. Entry i uses the BattPlay
		// prefab for roleInfo[i]'s id.
		if(isPvPModal){
			maxEnemyCount=1;
			waves=new EnemyWave[1];
			waves[0]=new EnemyWave();
			waves[0].enemys=new Enemys[PVPDataManager.roleInfo.Length];
			for(int i=0;i<waves[0].enemys.Length;i++){
				waves[0].enemys[i]=new Enemys();
				waves[0].enemys[i].enemy=PVPDataManager.Instances.BattPlay[PVPDataManager.roleInfo[i].id];
				waves[0].enemys[i].showUIblood=true;
			}
		}

	}	
	// Update is called once per frame
	public bool cancreat; 
	public GameObject door;
	bool showbossTip;
	public int count;
	float temptime;
	void Update () {
		// Spawning halts after a win, during cuttime, while Data.GameRun is false (including the
		// boss warning), without a current player, and in guide levels.
		if(  PlayerManager.playmanager.curPlay && PlayerManager.playmanager.curPlay._StateEnum== Player.StateEnum.Win)
			return;
		if(PlayerManager.playmanager.curPlay && PlayerManager.playmanager.curPlay.cuttime>0)
			return;
		if (!Data.GameRun||!PlayerManager.playmanager.curPlay)return;
		if(leveType==LevelType.Newerguide)return;
		count=Data.Self._Enemys.Count;

		create();
	}
	void OnEnable(){
		npcWave=this;
		if(leveType==LevelType.Newerguide){
		}else if(leveType==LevelType.SaveGuarder)
		{ 
		}
		
		else
		{
			if(!isPvPModal){
				UIManager.Self.BossHead(waves.Length);
				for(int i=0;i<waves.Length;i++){
					if(waves[i].wavetype==WaveType.elite){
						UIManager.Self.Elite(i+1);
					}else if(waves[i].wavetype==WaveType.boss){
						UIManager.Self.Boss(i+1);
					}
				}
			}
		}
		// Running totals: weights 3, 5, 2 give randomNum 3, 8, 10.
		for(int i=0;i<props.Length;i++){
			int num=0;
			for(int k=0;k<=i;k++){
				num+=props[k].weight;
			}
			props[i].randomNum=num;
		}		
	}
	void create(){

		// An empty field unlocks the current wave. Otherwise spawning stops once curEnemyNum
		// reaches the cap.
		if(Data.Self._Enemys.Count<=0)
		{
			cancreat=true;
			if(!PVPInterfaceManager.isPvP)
				UIManager.Self.BossNum(curwave);
			else
			if(curwaveindex>0)
				FightUI.fighUI.UpdatePVPUI(false);
		}
		else if(curEnemyNum >= maxEnemyCount)return;
		
		if(cancreat){
			// distance starts afresh on each pass, so area is the one nearest the player now.
			distance=100;
			// Picks the Area closest to the player within 100 units. If none is that close, area
			// keeps its previous value.
			for(int i=0;i<Area.Length;i++){
				if(Vector3.Distance(Area[i].position,PlayerManager.playmanager.curPlay.ThisTF.position)<distance){
					distance=Vector3.Distance(Area[i].position,PlayerManager.playmanager.curPlay.ThisTF.position);
					area=i;
				}
			}

			if(curwave<waves.Length){
				// showbossTip is never reset, so the warning shows once per component even with
				// several boss waves.
				if(!showbossTip&&waves[curwave].wavetype==WaveType.boss){
					showbossTip=true;
					FightUI.fighUI.bosslaile.SetActive(true);
					Data.GameRun=false;
					StartCoroutine(gamerun());
				}
				if(curwaveindex<waves[curwave].enemys.Length){
					// Frame time builds up until the entry's delay passes, so a deley of 1.5 waits
					// about 1.5 s.
					if(temptime<waves[curwave].enemys[curwaveindex].deley)
					{
						temptime+=Time.deltaTime;
					}
					else{
						// Resumes from curCount. If an entry of count 5 hits the cap after 3
						// spawns, curCount becomes 3 and a later pass spawns the other 2.
						for(int j=curCount;j<waves[curwave].enemys[curwaveindex].count;j++)
						{
							curEnemyNum=Data.Self._Enemys.Count;
							if(curEnemyNum<maxEnemyCount)
							{    Enemy enemy;
								// Outside PvP, entries with showUIblood spawn at the boss point
								// farthest from the player.
								if(waves[curwave].enemys[curwaveindex].showUIblood&&!PVPInterfaceManager.isPvP)//boss位置
								{
								     int pointI=getBossPoint();
									 enemy=UIManager.Self.pool.Spawn(waves[curwave].enemys[curwaveindex].enemy,bossPoints[pointI].position,bossPoints[pointI].rotation).GetComponent<Enemy>();
									 enemy.CurLevel=waves[curwave].enemys[curwaveindex].level;
									 enemy.data_instatiate();
									 enemy.showUIblood=waves[curwave].enemys[curwaveindex].showUIblood;
								}
								else
								{
									// Spawns at a random point of the chosen road plus an x and z
									// offset of -2 to 1, since the integer Random.Range excludes
									// its max.
									enemy=UIManager.Self.pool.Spawn(waves[curwave].enemys[curwaveindex].enemy,roads[area].roadPoint[Random.Range(0,roads[area].roadPoint.Count)].position+new Vector3(Random.Range(-2,2),0,Random.Range(-2,2)),Quaternion.identity).GetComponent<Enemy>();
								
									if(!isPvPModal){
									
									
										enemy.CurLevel=waves[curwave].enemys[curwaveindex].level;
										enemy.data_instatiate();
										enemy.showUIblood=waves[curwave].enemys[curwaveindex].showUIblood;}
										else
									{
										enemy.showUIblood=true;
										// PvP opponents take their stats from roleInfo at the
										// entry index.
										enemy.BattlePlayer_instatiate(PVPDataManager.roleInfo[curwaveindex].attack,PVPDataManager.roleInfo[curwaveindex].hp,PVPDataManager.roleInfo[curwaveindex].mp,PVPDataManager.roleInfo[curwaveindex].dodge,
										PVPDataManager.roleInfo[curwaveindex].weaponId,PVPDataManager.roleInfo[curwaveindex].hp5s,PVPDataManager.roleInfo[curwaveindex].mp5s,PVPDataManager.roleInfo[curwaveindex].critDamage,
										PVPDataManager.roleInfo[curwaveindex].crit,PVPDataManager.roleInfo[curwaveindex].def,PVPDataManager.roleInfo[curwaveindex].suckBlood);
									}
								}
							}
							else
							{
								curCount=j;
								return;
							}
						}
						// The entry is finished, so the delay and count reset and the next entry
						// starts.
						temptime=0;
						curCount=0;
						curwaveindex++;

					}
					
				}
				else
				{
					// The wave is finished. cancreat goes false, so the next wave waits for an
					// empty field.
					curwaveindex=0;
					curwave++;
					cancreat=false;
				}
			}else
			{
				// After all waves, KillAll and KillBoss end on an empty field: a win normally, or
				// the door opening in endless mode. Otherwise the waves restart from 0.
				if(leveType==LevelType.KillAll  || leveType==LevelType.KillBoss ){
					if(Data.Self._Enemys.Count<=0){
						if(!PlayerManager.playmanager.isEndLess){
							// If the player has already won, is in cuttime or in ViolentAttack,
							// cancreat stays true and this is retried next frame.
							if(PlayerManager.playmanager.curPlay._StateEnum != Player.StateEnum.Win && PlayerManager.playmanager.curPlay.cuttime<=0f && PlayerManager.playmanager.curPlay._StateEnum!= Player.StateEnum.ViolentAttack){
								cancreat=false;
								PlayerManager.playmanager.curPlay.playerWin();
							}
						}
						else
						{
							cancreat=false;
							door.SetActive(true);
						}
					}else
						curwave=0; 
				}
				else
					curwave=0;
			}
		}
	}
	/// <summary>
	/// Spawns one enemy per road point of road i, each a random entry of wave i, so wave i must
	/// exist.
	/// </summary>
	public void guideCreate(int i){
		for(int k=0;k<roads[i].roadPoint.Count;k++){
			int e=Random.Range(0,waves[i].enemys.Length);
			Enemy enemy=UIManager.Self.pool.Spawn(waves[i].enemys[e].enemy,roads[i].roadPoint[k].position,Quaternion.identity).GetComponent<Enemy>();
			enemy.CurLevel=waves[i].enemys[e].level;
			enemy.data_instatiate();
			enemy.showUIblood=waves[i].enemys[e].showUIblood;
		}
	}
	 /// <summary>
	 /// Returns the index of the boss point farthest from the player, or 0 when there are none.
	 /// </summary>
	 int getBossPoint(){
		float dis=0;
		int i=0;
		for(int k=0;k<bossPoints.Length;k++){
			float tem=Vector3.Distance(bossPoints[k].position,PlayerManager.playmanager.curPlay.ThisTF.position);
			if(tem>dis){
				i=k;
				dis=tem;
			}
		}
		return i;

	}
	/// <summary>
	/// Resumes play 2.5 s after the boss warning paused it.
	/// </summary>
	IEnumerator gamerun(){
		yield return new WaitForSeconds(2.5f);
		Data.GameRun=true;
	}
}
