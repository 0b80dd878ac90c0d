/*
 * Plays a freeze sequence on an enemy. ShowIceEffect waits 0.85 s, enables frameGO, steps its
 * skinned meshes through each textures material, then hides the enemy's own meshes and shows
 * freezeEffect. The enemy's rigidbody is kinematic while frozen. CloseIceEffect restores the
 * meshes, runs the materials in reverse, hides both effects and returns the enemy to Idle with
 * physics on.
 */
using UnityEngine;
using System.Collections;

public class IceEffect : MonoBehaviour {
	public GameObject freezeEffect;
	public Material[] textures;
	private Enemy enemy;
	private SkinnedMeshRenderer[] meshRenderer;
	public Material material;
	public SkinnedMeshRenderer[] m_skinnedMeshRenderer;
	public MeshRenderer[] m_meshRender;
	bool create;
	bool isShow;
	public GameObject frameGO;
	float waitTime;
	// Use this for initialization
	void Start () {
		enemy=gameObject.GetComponent<Enemy>();

	}

	// Update is called once per frame
	void Update () {
	
	}
	void OnEnable(){
		freezeEffect.SetActive (false);
	}
	void OnDisable () {
		// wait is started by name, so StopCoroutine by name stops it.
		StopCoroutine ("wait");
	}
	public void meshSHow(bool isShow){
		for(int i=0;i<m_skinnedMeshRenderer.Length;i++){
			m_skinnedMeshRenderer[i].gameObject.SetActive(isShow);
		}
		for(int i=0;i<m_meshRender.Length;i++){
			m_meshRender[i].gameObject.SetActive(isShow);
		}
	}
	public void ShowIceEffect(float t){

		StartCoroutine ("wait", t);

	}
	IEnumerator wait(float time){
		yield return new WaitForSeconds(0.85f);
		frameGO.SetActive(true);
		meshRenderer=frameGO.GetComponentsInChildren<SkinnedMeshRenderer>();
		for(int i=0;i<meshRenderer.Length;i++){
			meshRenderer[i].material=material;
		}
		StartCoroutine(show());
	}
	IEnumerator show(){
		// Each material is held 0.045 s, so 10 textures take about 0.45 s.
		for(int i=0;i<textures.Length;i++){
			for(int j=0;j<meshRenderer.Length;j++){
				if(meshRenderer[j])
					meshRenderer[j].material=textures[i];

			}
			yield return new WaitForSeconds(0.045f);
			enemy.rigidbody.isKinematic = true;
		}
		meshSHow(false);
		freezeEffect.SetActive(true);
		if(!rigidbody.isKinematic){
		}

	}
	public void CloseIceEffect(){
		if(!frameGO)
				return;
		StartCoroutine(disappear());
	}
	IEnumerator disappear(){
		meshSHow(true);
		// The reverse steps are 0.06 s each, so 10 textures take about 0.6 s.
		for(int i=0;i<textures.Length;i++){
			for(int j=0;j<meshRenderer.Length;j++){
				meshRenderer[j].material=textures[textures.Length-1-i];
			}
			
			yield return new WaitForSeconds(0.06f);
		}
		
	
		frameGO.SetActive(false);
		freezeEffect.SetActive(false);
		enemy._StateEnum=Enemy.StateEnum.Idle;
		enemy.rigidbody.isKinematic = false;
	

	}
}
