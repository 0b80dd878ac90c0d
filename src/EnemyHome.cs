using UnityEngine;

/// <summary>
/// Fields for timed spawning of monsters.
/// </summary>
public class EnemyHome : MonoBehaviour {
	public GameObject EnemyObj;     //怪物生成物体
	public float SpawnEnemyCD;      //生成怪物CD
	float CurSpawnEnemyCD;
	public Transform SpawnPointTF;  //生成怪物点位置
	// Use this for initialization
	void Start () {
		
	}
	
  
	/// <summary>
	/// Does nothing each frame.
	/// </summary>
	void Update () {
		
	}
}
