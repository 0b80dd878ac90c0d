using UnityEngine;

/// <summary>
/// Extends Enemy; its own Start, Update and OnEnable do nothing.
/// </summary>
public class BossAI : Enemy
{
	// Use this for initialization
	void Start () {
	
	}

    private Vector3 targetPoint = new Vector3();
	
	// Update is called once per frame
	void Update ()
	{

	}

    void OnEnable()
    {
    }
}
