/*
 * Mirrors this component's enabled state onto every listed GameObject: enabling it activates them
 * all, and disabling it deactivates them all.
 */
using UnityEngine;

public class SetTrueOrNot : MonoBehaviour 
{
	public GameObject[] SthToTrueOrNot;

	private void OnEnable()
	{
		for (int x = 0; x < SthToTrueOrNot.Length; x++)
		{
			SthToTrueOrNot[x].SetActive(true);
		}
	}

	private void OnDisable()
	{
		for (int x = 0; x < SthToTrueOrNot.Length; x++)
		{
			SthToTrueOrNot[x].SetActive(false);
		}
	}
}
