/*
 * On enable, resumes the game and sends the player toward this point. When the player arrives, it
 * advances guideCount, shows the next tip, idles the player and hides itself.
 */
using UnityEngine;

public class GuideTrag : MonoBehaviour {
	public int curTip;
	// Use this for initialization
	void Start () {
	
	}
	void OnEnable(){
		Data.GameRun = true;
		PlayerManager.playmanager.curPlay.playclick=clickEnum.guidePoint;
		PlayerManager.playmanager.curPlay.guideTargetvector=transform.position;
		
		
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			// curTip is this point's tip number, so the next tip shown is one past it.
			Data.guideCount=curTip+1;
			PlayerManager.playmanager.curPlay.playclick=clickEnum.none;
			GuideUI.self.Guidetips(Data.guideCount);
			PlayerManager.playmanager.curPlay.setIdle();
			this.gameObject.SetActive(false);
			
		}
	}
	
	
}
