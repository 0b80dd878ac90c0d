/*
 * Drives one guided tutorial step. On enable it sets the click the player must make, shows the
 * fight UI, aims the guide target here and spawns the first entry's enemy at each point. Once the
 * enemy list is empty it clears the required click. When the player is idle it also hides the
 * current guider point, shows the next and advances Data.guideCount.
 */
using UnityEngine;

public class guiderCreat : MonoBehaviour {
	public Transform[] Points;
	public EnemyWave waves;
	public int guiderPoint;
	public clickEnum clickenum;
	bool isCreate;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(Data.Self._Enemys.Count<=0&&isCreate){
			if(PlayerManager.playmanager.curPlay.playclick!=clickEnum.none)
				PlayerManager.playmanager.curPlay.playclick=clickEnum.none;
			// Advancing stops at the last guider point, so with 4 points guideCount reaches 3.
			if(PlayerManager.playmanager.curPlay._StateEnum==Player.StateEnum.Idle&&Data.guideCount<NpcWave.npcWave.guiderPoints.Length-1){
				NpcWave.npcWave.guiderPoints[Data.guideCount].SetActive(false);
				NpcWave.npcWave.guiderPoints[Data.guideCount+1].SetActive(true);
				Data.guideCount++;
			}
		}
	
	}
	void OnEnable(){
		PlayerManager.playmanager.curPlay.playclick=clickenum;
		UIManager.Self.Fightui.SetActive(true);
		PlayerManager.playmanager.curPlay.guideTargetvector=transform.position;
		if(clickenum==clickEnum.skillPoint&&FightUI.fighUI){
			FightUI.fighUI.guideSkillButton.SetActive(true);
		}
		isCreate=false;
		create();
	}
	void create(){
		for(int i=0;i<Points.Length;i++){
			Enemy enemy=UIManager.Self.pool.Spawn(waves.enemys[0].enemy,Points[i].position,Points[i].rotation).GetComponent<Enemy>();
			enemy.CurLevel=waves.enemys[0].level;
			enemy.data_instatiate();
			enemy.showUIblood=false;
		}
		isCreate=true;
	}
}
