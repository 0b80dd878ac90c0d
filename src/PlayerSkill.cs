/*
 * Holds an Inspector-set Skill array; Start and Update are empty.
 */
using UnityEngine;

public class PlayerSkill : MonoBehaviour {

	public Skill[] Skills;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
