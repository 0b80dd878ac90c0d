/*
 * Any collider entering, with no tag check, adds the player's coins, diamonds and both book counts
 * to the account totals, then calls playerWin.
 */
using UnityEngine;

public class door : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	void OnTriggerEnter()
	{
		EDAccountFace.Money+=PlayerManager.playmanager.curPlay.playcoins;
		
		//添加钻石
		EDAccountFace.Diamond+=PlayerManager.playmanager.curPlay.diamond;
		
		//添加大章节
		EDAccountFace.BigBook +=PlayerManager.playmanager.curPlay.bbooks ;
		
		//添加小章节
		EDAccountFace.SmallBook+= PlayerManager.playmanager.curPlay.sbooks;

			PlayerManager.playmanager.curPlay.playerWin();
	}
}
