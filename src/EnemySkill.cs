/*
 * Moves the parent so it keeps the player in range: on enable it faces the player on the
 * horizontal plane, and each frame it slides sideways toward the player's side at 16 units per
 * second, also backing off while the player is behind it.
 */
using UnityEngine;

public class EnemySkill : MonoBehaviour {
	public Transform parent;
	// Use this for initialization	
	void OnEnable () {
		Vector3 dir=PlayerManager.playmanager.curPlay.ThisTF.position-parent.position;
		dir.y=0;
		parent.rotation=Quaternion.LookRotation(dir);
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 dir=PlayerManager.playmanager.curPlay.ThisTF.position-parent.position;
		dir.y=0;
		if(Vector3.Angle(parent.forward,dir)>90){
			parent.transform.Translate(parent.forward*-16*Time.deltaTime,Space.World);
		}
		// A positive cross product y means the player lies to the parent's right.
		if(Vector3.Cross(parent.transform.forward,dir).y>0){
			parent.transform.Translate(parent.right*16*Time.deltaTime,Space.World);
		}else{
			parent.transform.Translate(parent.right*-16*Time.deltaTime,Space.World);
		}
	}
}
