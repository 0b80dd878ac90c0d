/*
 * Spawns the controlled character at BothPoint when enabled, chosen from FigureInterface.CurrAtm
 * outside PvP or from the first PvP role otherwise, and publishes itself through the static
 * playmanager. In PvP, InstatiatePvPRole swaps the character in place, retargets every enemy to
 * the new transform and pushes them away. Unity runs OnEnable before Start, so the extra automatic
 * battle players from rr appear after the main character.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;

public class PlayerManager : MonoBehaviour {

	public GameObject[] players;
	public GameObject[] pets;
	/// <summary>
	/// Index into UIManager.Self.characters; outside PvP it is the selected id minus one, so id 3
	/// gives index 2.
	/// </summary>
	public int curPlayer;

	public static PlayerManager playmanager;

	public GameObject cameraFollow;

	public List<Player> allRoles = new List<Player>();

	public bool isEndLess;
	/// <summary>
	/// Roles still available to swap in during PvP; the initial spawn consumes the first entry.
	/// </summary>
	public static List<int> havaRoles;

	public bool invincible;

	public Transform BothPoint;
	
	[HideInInspector]
	public Player curPlay;

	public GameObject[] rr;

	private Vector3 PvPbirthPoint;

	void Start(){
	/*这部分只是多个主角的示例*/
		if(rr!=null){
			for (int i = 0; i < rr.Length; i++) {
				Debug.Log(rr.Length+"  "+i);
				GameObject e = Instantiate(rr[i],BothPoint.position,BothPoint.rotation) as GameObject;
				e.GetComponent<Player>().isBattlePlayer = true;
				e.GetComponent<Player>().automatic = true;
			}
		}
	}
	
	void OnEnable () {
		// A fresh copy, so later removals never change RolesManager.MyPVPRoleList.
		havaRoles = new List<int>();
		for (int i = 0; i < RolesManager.MyPVPRoleList.Count; i++) {
			havaRoles.Add(RolesManager.MyPVPRoleList[i]);
		}
		playmanager = this;
		
		if(!PVPInterfaceManager.isPvP){
			curPlayer = FigureInterface.CurrAtm.id -1;
			curPlay = ((GameObject)(Instantiate(UIManager.Self.characters[curPlayer],BothPoint.position,BothPoint.rotation))).GetComponent<Player>();
		}else{
			// Requires a non-empty role list; the spawned id is removed below so only the swap
			// candidates remain.
			curPlayer = havaRoles[0];
			curPlay = ((GameObject)(Instantiate(UIManager.Self.characters[curPlayer],BothPoint.position,BothPoint.rotation))).GetComponent<Player>();
			curPlay.PvPDataInstatiate(0);
			havaRoles.RemoveAt(0);
		}

		cameraFollow.transform.position = BothPoint.position;
		Data.HeaveHitPre = PlayerPrefs.GetInt("heavyhit",0);
		Data.DodgePre    = PlayerPrefs.GetInt("dodge",0);
		Data.ViolentPre  = PlayerPrefs.GetInt("violent",0);

		//===pet
		if(PlayerPrefs.GetInt("PlayPet") > -1 && pets.Length>0){
			Instantiate(pets[PlayerPrefs.GetInt("PlayPet")],BothPoint.position + new Vector3(Random.Range(-2,2),0,Random.Range(-2,2)),BothPoint.rotation);
		}
	}

	public void InstatiatePvPRole(int i){
		// The position is read before Destroy, because curPlay is replaced next.
		PvPbirthPoint = curPlay.ThisTF.position;
		Destroy(curPlay.gameObject);
		curPlay = ((GameObject)(Instantiate(UIManager.Self.characters[i],PvPbirthPoint,Quaternion.identity))).GetComponent<Player>();
		curPlay.PvPDataInstatiate(0);

		// Enemies must aim at the new transform, since the old one is destroyed.
		for (int j = 0; j < Data.Self._Enemys.Count; j++) {
			Data.Self._Enemys[j].TargetTF = curPlay.ThisTF;
		}

		FightUI.fighUI.ChangeSkillImg(havaRoles[0]);

		// Removes only the first matching value and does nothing if the value is absent.
		havaRoles.Remove(curPlay.playType);
		for (int j = 0; j < Data.Self._Enemys.Count; j++) {
			// The y component is zeroed so the push stays horizontal, with a force of 50 along the
			// normalized direction.
			Vector3 dir = Data.Self._Enemys[j].transform.position - curPlay.transform.position;
			dir.y = 0;
			Data.Self._Enemys[j].ThisRigidbody.AddForce(dir.normalized *50f);
		}
	}
}
