/*
 * Each frame sets the attached audio source to full volume or silence, following
 * AudioManager.isPlaying sound flag.
 */
using UnityEngine;

public class SoundCtrl : MonoBehaviour 
{
	void OnEnable()
	{
		if (AudioManager.isPlaySound)
		{
			audio.volume = 1;
		}
		else
		{
			audio.volume = 0;
		}
	}

	void Update()
	{
		if (AudioManager.isPlaySound)
		{
			audio.volume = 1;
		}
		else
		{
			audio.volume = 0;
		}
	}
}
