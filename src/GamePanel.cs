using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Static self is reassigned in Awake, so the last GamePanel to wake wins.
/// </summary>
public class GamePanel : MonoBehaviour {

	public GameObject ComboObj;
	public Image[] ComboNumImage;
	public GameObject ComboNumObj;
	int Combo;
	
	public static GamePanel self;
	void Awake()
	{
		self = this;
	}
	// Use this for initialization
	void Start () 
	{
		
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	/// <summary>
	/// Private with no callers here. These are likely reached by name, for example by a message or
	/// UI event, so renaming them breaks that link.
	/// </summary>
	void SetViolent()
	{
		UIManager.Self.showSkillUI();
		
	}
	void SetWeapon()
	{
		PlayerManager.playmanager.curPlay.SetChangeWeapon ();
	}
	
}
