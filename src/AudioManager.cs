using UnityEngine;

/// <summary>
/// The game's music and sounds. Bgm plays the music (UIBGM in the menus, guiBGM on the title
/// screen); the sounds play on their own source and only while isPlaySound is on.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager self;
    public static bool isPlaySound = true;
    public AudioSource Bgm;
    public AudioClip UIBGM;
    public AudioClip guiBGM;
    [SerializeField]
    AudioSource Sound;//音效
    [SerializeField]
    AudioClip[] Sounds = new AudioClip[10];//3-9: 界面音效
    [SerializeField]
    AudioClip Failure, Win;

    void Awake()
    {
        self = this;
        isPlaySound = PlayerPrefs.GetString("isPlaySound", "True") == "True";
    }

    void Play(AudioClip clip)
    {
        if (!isPlaySound)
        {
            return;
        }
        Sound.clip = clip;
        Sound.Play();
    }

    public void Plays(int index)
    {
        Play(Sounds[index]);
    }

    public void Stops()
    {
        Sound.Stop();
    }

    /// <summary>
    /// The music stops for the failure jingle.
    /// </summary>
    public void FailureSound()
    {
        Bgm.Stop();
        Play(Failure);
    }

    public void WinSound()
    {
        Bgm.Stop();
        Play(Win);
    }
}
