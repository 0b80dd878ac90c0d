/*
 * Damages a Player-tagged collider entering the trigger with the enemy's current skill, pushing it
 * away from that enemy.
 */
using UnityEngine;

public class YinheSkill : MonoBehaviour {
	public Enemy enemy;
	// Use this for initialization
	void Start () {
		
	}
	
	private void OnTriggerEnter(Collider other) {
		if (other.CompareTag("Player")) {
			other.gameObject.GetComponentInParent<Player>().SetReceiveAttack(enemy.skills[enemy.CurSkillI].damage,(other.transform.position-enemy.transform.position).normalized*enemy.skills[enemy.CurSkillI].force,true);	
		}
	}
}
