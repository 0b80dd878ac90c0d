/*
 * After delay seconds from being enabled, this hits every enemy and battery within distance of
 * this object with the current player's current skill, pushing each one directly away from here.
 */
using UnityEngine;

public class JieDamage : MonoBehaviour {
	public float delay;
	public float distance;
	public Player play;
	public bool isenemy;

  
	void OnEnable () {
        
		// Each enable schedules one more hit.
		Invoke("dodamage",delay);

	}
	void dodamage(){


			for(int i=0;i<Data.Self._Enemys.Count;i++){
				Enemy enemy=Data.Self._Enemys[i];
				if(Vector3.Distance(transform.position,enemy.ThisTF.position)< distance){

					Vector3 dir=enemy.ThisTF.position-transform.position;
					
			      // The push is the unit direction times the skill's Force. An enemy 3 units due
			      // east, with distance 5, is hit and pushed east by Force.
			      enemy.SetReceiveAttack(PlayerManager.playmanager.curPlay._playSkill[PlayerManager.playmanager.curPlay.CurSkillI].damage,dir.normalized*PlayerManager.playmanager.curPlay._playSkill[PlayerManager.playmanager.curPlay.CurSkillI].Force, PlayerManager.playmanager.curPlay._playSkill[PlayerManager.playmanager.curPlay.CurSkillI].enemyHurtType);
			      

				}
			}
		for(int i=0;i<Data.Self._Batterys.Count;i++){
				Enemy enemy=Data.Self._Batterys[i];
				if(Vector3.Distance(transform.position,enemy.ThisTF.position)< distance){

					Vector3 dir=enemy.ThisTF.position-transform.position;
					
					enemy.SetReceiveAttack(PlayerManager.playmanager.curPlay._playSkill[PlayerManager.playmanager.curPlay.CurSkillI].damage,dir.normalized*PlayerManager.playmanager.curPlay._playSkill[PlayerManager.playmanager.curPlay.CurSkillI].Force, PlayerManager.playmanager.curPlay._playSkill[PlayerManager.playmanager.curPlay.CurSkillI].enemyHurtType);
					
					
				}
			}
		
	}
}
