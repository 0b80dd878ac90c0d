using UnityEngine;

public class SoundPauce : MonoBehaviour 
{
	public static bool pause;

	public AudioSource audio;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (pause)
		{
			if (audio.isPlaying)
			{
				audio.Pause();
			}
		}
		else
		{
			// Only looping sources resume; one-shot clips stay stopped after an unpause.
			if (!audio.isPlaying && audio.loop)
			{
				audio.Play();
			}
		}
	}
}
