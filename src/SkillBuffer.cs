using UnityEngine;

public class SkillBuffer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Invincibility lasts exactly as long as this buffer object stays active.
	/// </summary>
	void OnEnable()
	{
		PlayerManager.playmanager.curPlay.invincible = true;

	}

	void OnDisable()
	{
		PlayerManager.playmanager.curPlay.invincible = false;

	}
}
