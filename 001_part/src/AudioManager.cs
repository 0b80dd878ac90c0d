using UnityEngine;

/// <summary>
/// The game's music and sounds.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager self;
    public static bool isPlaySound = true;
    public AudioSource Bgm;
    public AudioClip UIBGM;
    public AudioClip guiBGM;

    public void Plays(int index)
    {
    }

    public void Stops()
    {
    }

    public void FailureSound()
    {
    }

    public void WinSound()
    {
    }
}
