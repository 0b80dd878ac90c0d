using UnityEngine;

public class layersord : MonoBehaviour {
	public	int sord;
	public	SpriteRenderer tt;
	// Use this for initialization
	void Start () {
	
	}
	void OnEnable(){
		// Sorting layers are set by numeric ID, so they depend on the project's layer setup.
		this.gameObject.GetComponent<MeshRenderer>().renderer.sortingLayerID=10;
		tt.renderer.sortingLayerID=12;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
