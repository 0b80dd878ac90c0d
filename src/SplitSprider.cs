/*
 * On enable, spawns count spiders within a few units at the parent enemy's level, then deactivates
 * itself.
 */
using UnityEngine;

public class SplitSprider : MonoBehaviour {
	public Enemy parnt;
	public GameObject sprider;
	public int count;
	void OnEnable(){

		for(int i=0;i<count;i++){
			Enemy enemy=UIManager.Self.pool.Spawn(sprider,transform.position+new Vector3(Random.Range(-3,3),0,Random.Range(-3,3)),Quaternion.identity).GetComponent<Enemy>();
			enemy.CurLevel=parnt.CurLevel;
			enemy.data_instatiate();
		}
		gameObject.SetActive(false);
	}
}
