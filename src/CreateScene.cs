using UnityEngine;

public class CreateScene : MonoBehaviour {
	public GameObject[] scenes;
	// Use this for initialization
	void Start () {
		for(int i=0;i<scenes.Length;i++){
			// Each scene is instantiated at its prefab's stored position, and its rotation is
			// dropped.
			Instantiate(scenes[i],scenes[i].transform.position,Quaternion.identity);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	
	
	}
}
