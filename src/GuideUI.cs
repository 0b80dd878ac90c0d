/*
 * Shows the tutorial tip for step Data.guideCount and keeps it floating above that step's guider
 * point in NpcWave, moving the player to the step's start point when one is set.
 */
using UnityEngine;

public class GuideUI : MonoBehaviour {
	
	public GameObject[] guideTips;
	
	public static GuideUI self;
	void Awake()
	{
		self = this;
	}


	void OnEnable()
	{
		Guidetips(Data.guideCount);
	}
	
	void Update()
	{

		// Re-pins the active tip each frame. The point one unit above the marker is projected to
		// the screen by the main camera, then back into the UI camera's space with z flattened to
		// 0. This is skipped while playclick is skillPoint.
		if(guideTips[Data.guideCount].activeSelf && PlayerManager.playmanager.curPlay.playclick != clickEnum.skillPoint)
		{
			Vector3 point = Camera.main.WorldToScreenPoint(NpcWave.npcWave.guiderPoints[Data.guideCount].transform.position + Vector3.up);
			Vector3 pos = UIManager.Self.UICamera.ScreenToWorldPoint(point);
			pos.z = 0;
			guideTips[Data.guideCount].transform.position = pos;
		}
	}
	
	public void hittip(int tip)
	{
		guideTips[tip].SetActive(false);
	}
	
	public void Guidetips(int tip)
	{
		// Hides the previous step's marker; step 0 has none.
		if(tip > 0)
			NpcWave.npcWave.guiderPoints[tip - 1].SetActive(false);
		NpcWave.npcWave.guiderPoints[tip].SetActive(true);
		// An unset Unity Transform converts to false, so the player is moved only for steps with a
		// start point.
		if (NpcWave.npcWave.guideBithPoint[tip])
		{
			PlayerManager.playmanager.curPlay.ThisTF.position = NpcWave.npcWave.guideBithPoint[tip].position;
			PlayerManager.playmanager.curPlay.ThisTF.rotation = NpcWave.npcWave.guideBithPoint[tip].rotation;
		}
		
		guideTips[tip].SetActive(true);
		if(PlayerManager.playmanager.curPlay.playclick != clickEnum.skillPoint)
		{
			Vector3 point = Camera.main.WorldToScreenPoint(NpcWave.npcWave.guiderPoints[tip].transform.position + Vector3.up);
			Vector3 pos = UIManager.Self.UICamera.ScreenToWorldPoint(point);
			pos.z = 0;
			guideTips[tip].transform.position = pos;
		}
		
		NpcWave.npcWave.guiderPoints[tip].SetActive(true);
	}
}
