using UnityEngine;

/// <summary>
/// Has no behaviour.
/// </summary>
public class testJson : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
}
