/*
 * Tints a slider's Fill image each frame from green through yellow to red as the slider value
 * falls, turning solid red at 0.2 or below.
 */
using UnityEngine;
using UnityEngine.UI;

public class BloodColor : MonoBehaviour {
	private float deblood;
	private bool changeColor;
	private Image img;
	private Slider slider;

	void Start ()
	{
		img = transform.FindChild("Fill").GetComponent<Image>();
		slider = GetComponent<Slider>();
	}

	void Update ()
	{
		deblood = slider.value;
		if(deblood >= 0.5f)
		{
			// At a value of 1 the factor is 0 (pure green). At 0.75 it is 0.5, halfway to yellow.
			img.color = Color.Lerp(Color.green, Color.yellow, 2f - deblood * 2f);
		}
		else
		{
			img.color = Color.Lerp(Color.red, Color.yellow, deblood * 2f);
		}
		if(deblood <= 0.2f)
		{
			img.color = Color.red;
		}
	}
}
