/*
 * A pickup that rises 2 units over 0.5 s, then homes on the player's body center, turning by Slerp
 * and moving 40 units per second. Touching the player adds one violent point, refreshes the bar
 * and deactivates the pickup.
 */
using UnityEngine;
using DG.Tweening;
public class moveToPlay : MonoBehaviour {
	bool run;
	public GameObject effect;
	// Use this for initialization
	void Start () {
		
	}
	// Update is called once per frame
	void Update () {
		if(!Data.GameRun)
		{
			gameObject.SetActive(false);
			return;
		}
		if(run){
			transform.rotation=Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(PlayerManager.playmanager.curPlay.bodyCenter.position-transform.position), 10 * Time.deltaTime);
		transform.Translate(Vector3.forward*40*Time.deltaTime);
			}
	}
	void OnEnable(){
		run=false;
		this.transform.DOMove(transform.position+Vector3.up*2f,0.5f).SetEase(Ease.InCubic).OnComplete(()=>{run=true;});
	}
	void OnTriggerEnter(Collider other){
		if(other.CompareTag("Player")){
			PlayerManager.playmanager.curPlay.curViolent++;
			UIManager.Self.pool.Spawn(effect,this.transform.position,Quaternion.identity);
			// The bar fills to the current fraction, so 3 of 10 gives 0.3. At full,
			// FightUI.SetTrue(4) is called.
			UIManager.Self.violentBar.DOFillAmount(PlayerManager.playmanager.curPlay.curViolent*1f/PlayerManager.playmanager.curPlay.playViolent,0.3f);
			if(PlayerManager.playmanager.curPlay.curViolent>=PlayerManager.playmanager.curPlay.playViolent){
			
				FightUI.fighUI.SetTrue(4);
			}
			gameObject.SetActive(false);
		}
	}
}
