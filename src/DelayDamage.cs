/*
 * Applies one delayed hit each time the object is enabled. After delay seconds, if the player is
 * within the current skill's distance, they take its damage, pushed along the level direction from
 * the enemy toward them.
 */
using UnityEngine;

public class DelayDamage : MonoBehaviour
{
	public Enemy enemy;
	public float delay;
	// Use this for initialization
	void Start ()
	{
	}
	
	void dodamage ()
	{
		if (Vector3.Distance (enemy.ThisTF.position, PlayerManager.playmanager.curPlay.ThisTF.position) < enemy.skills [enemy.CurSkillI].distance) {
            Vector3 diff = PlayerManager.playmanager.curPlay.ThisTF.position - enemy.ThisTF.position;
            diff.y = 0;
            PlayerManager.playmanager.curPlay.SetReceiveAttack(enemy.skills[enemy.CurSkillI].damage, enemy.skills[enemy.CurSkillI].force * diff.normalized, false);
		}
	}

	void OnEnable ()
	{
		Invoke ("dodamage", delay);
	}
}
