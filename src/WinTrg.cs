/*
 * When the Guarder arrives, shows the win animation, hides feiji, and pauses both the game flag
 * and the Guarder's MoveAI. After 1.8 seconds it hides the animation, resumes, and calls
 * playerWin.
 */
using UnityEngine;
using System.Collections;

public class WinTrg : MonoBehaviour {
	public GameObject winAnima;
	public GameObject feiji;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("Guarder")) {
			winAnima.SetActive(true);
			feiji.SetActive(false);
			Data.GameRun=false;
				StartCoroutine (win ());
				Guarder.guarder.gameObject.GetComponent<MoveAI>().pause=true;
		}
	}
		IEnumerator win()
		{
		
			yield return new WaitForSeconds(1.8f);
		
		winAnima.SetActive(false);
		Data.GameRun=true;
		PlayerManager.playmanager.curPlay.playerWin();
	}
}
