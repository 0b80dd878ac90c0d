/*
 * Holds this object's transform and an attack target, both runtime-only and not serialized.
 */
using UnityEngine;

public class Host : MonoBehaviour {
	
	[System.NonSerialized]
	public Transform	ThisTF;
	[System.NonSerialized]
	public Transform		AttackTargetTF;
	
	
}
