/*
 * At Awake, shows one of two GameObjects and hides the other, chosen by AldeniaManager.ShowBtUI.
 */
using UnityEngine;

public class ShowUIButton : MonoBehaviour 
{
	[Tooltip("宽松UI")]
	public GameObject Object1;

	[Tooltip("严格UI")]
	public GameObject Object2;

	void Awake()
	{
		if (AldeniaManager.ShowBtUI)
		{
			Object1.SetActive(true);
			Object2.SetActive(false);
		}
		else
		{
			Object1.SetActive(false);
			Object2.SetActive(true);
		}
	}
}
