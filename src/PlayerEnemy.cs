using UnityEngine;

/// <summary>
/// An Enemy subtype that adds no behaviour.
/// </summary>
public class PlayerEnemy : Enemy {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
