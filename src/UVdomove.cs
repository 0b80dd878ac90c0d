using UnityEngine;
using DG.Tweening;
public class UVdomove : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnEnable(){
		// Tweens the material offset to zero over 1 second each time it is enabled.
		renderer.material.DOOffset(new Vector2(0,0),1f);
	}
}
