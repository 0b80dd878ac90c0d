/*
 * While its enemy is in the Hide state, this leaves a trail of pooled effects. Whenever headPoint
 * has moved more than distance from where the last effect was dropped, it spawns the next
 * HideEffects prefab at the enemy's hideEffectPoint.
 */
using UnityEngine;

public class creatmesh : MonoBehaviour {
	public Transform headPoint;
	public GameObject[] HideEffects;
	Vector3 preVector3;
	Vector3 nextVector3;
	Transform preEffect;
	public Transform pointS;
	public Transform pointE;
	Point startP;
	Point endP;
	private Mesh _trailMesh;
	public Enemy enemy;
	
	public float distance;
	[SerializeField]
	private Material _material;
	
	public GameObject meshPrefab;
	// Use this for initialization
	
	void Start () {
		
		preVector3=headPoint.position;
	}
	
	// Update is called once per frame
	int count;
	void Update () {
		if(enemy._StateEnum!=Enemy.StateEnum.Hide)return;
		if (Vector3.Distance (headPoint.position, preVector3) > distance) {
			if(preEffect!=null){
				preVector3 = headPoint.position;
				preEffect.rotation=Quaternion.LookRotation(transform.forward);
				// The previous effect is first turned along this object's forward. count cycles
				// the prefabs, so two prefabs spawn as 0, 1, 0, 1.
				preEffect=UIManager.Self.pool.Spawn(HideEffects[count++%HideEffects.Length],enemy.hideEffectPoint.position,transform.rotation);
				preEffect.rotation=Quaternion.LookRotation(transform.forward);
			}else{
				preVector3=headPoint.position;
				preEffect=UIManager.Self.pool.Spawn(HideEffects[count++ % HideEffects.Length],enemy.hideEffectPoint.position,transform.rotation);
			}
		} 
		
	}
	[System.Serializable]
	public class Point
	{
		public float timeCreated;//创建时间
		public Vector3 basePosition;//基础位置
		public Vector3 tipPosition;//结束位置
	}

}
