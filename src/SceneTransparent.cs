/*
 * Every 30th frame, restores the normal material unless the player's hideobj is set. On any frame
 * where the player's mesh field is this renderer, switches it to the transparent material.
 */
using UnityEngine;

public class SceneTransparent : MonoBehaviour {
	public bool istransparent;
	public Material normal;
	public Material transparent;
	public MeshRenderer mesh;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Tool.FrameCount % 30 == 0 &&!PlayerManager.playmanager.curPlay.hideobj) {

			if(mesh.sharedMaterial!=normal){
				mesh.sharedMaterial=normal;
			}

	
		}

		if (PlayerManager.playmanager.curPlay.mesh &&PlayerManager.playmanager.curPlay.mesh == mesh && mesh.sharedMaterial!=transparent) {
			mesh.sharedMaterial=transparent;
		}

	}
}
