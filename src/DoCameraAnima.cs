using UnityEngine;

/// <summary>
/// All message methods are empty; the component has no behaviour.
/// </summary>
public class DoCameraAnima : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnEnable()
    {

    }
}
