/*
 * Drives the settings panel, which pauses the game while it is open. OnEnable records the music
 * state, pauses the background music, shows the exit button only during play, reads the sound
 * preference and freezes time, SoundPauce and Enemy. The sound and music toggles flip their on/off
 * icons. The sound toggle applies and saves at once, while music is only applied by ButtClose,
 * which also unfreezes the game. ExitGame either shows the endless-mode result or tears the fight
 * down and loads the "kong" scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SettingInterface : MonoBehaviour 
{
	public Image sound;
	public Image music;
	public GameObject soundON;
	public GameObject soundOFF;
	public GameObject musicON;
	public GameObject musicOFF;
	public GameObject ButtExitGame;

	public static bool isGaming;
	public bool isMusic;
	public static SettingInterface self;
	public bool isPlaySound;

	public GameObject shouchong;

	private void OnEnable()
	{
		self = this;
		// Must run before the Pause below, because a paused source no longer reports isPlaying and
		// the state could not be restored on close.
		if (AudioManager.self.Bgm.isPlaying)
		{
			isMusic = true;
		}
		else
		{
			isMusic = false;
		}
		AudioManager.self.Bgm.Pause();

		//退出游戏按钮
		if (isGaming)
		{
			ButtExitGame.SetActive(true);
		}
		else
		{
			ButtExitGame.SetActive(false);
		}

		//声音设置
		if (PlayerPrefs.GetString("isPlaySound") == "False")
		{
			soundOFF.SetActive(true);
			soundON.SetActive(false);
			isPlaySound = false;
		}
		else
		{
			soundOFF.SetActive(false);
			soundON.SetActive(true);
			isPlaySound = true;
		}
		//音乐设置
		if (isMusic)
		{
			musicON.SetActive(true);
			musicOFF.SetActive(false);
		}
		else
		{
			musicON.SetActive(false);
			musicOFF.SetActive(true);
		}
		Time.timeScale = 0;
		SoundPauce.pause = true;
		Enemy.pause = true;
		AudioManager.isPlaySound = isPlaySound;
	}


	private void OnDisable()
	{
	}

	//声音设置
	public void CtrlSound()
	{
		if (!isPlaySound)
		{
			isPlaySound = true;
			soundOFF.SetActive(false);
			soundON.SetActive(true);
		}
		else
		{
			isPlaySound = false;
			soundOFF.SetActive(true);
			soundON.SetActive(false);
		}
		AudioManager.isPlaySound = isPlaySound;
		PlayerPrefs.SetString("isPlaySound", isPlaySound.ToString());
	}

	//音乐设置
	public void CtrlMusic()
	{
		if (isMusic)
		{
			musicON.SetActive(false);
			musicOFF.SetActive(true);
			isMusic = false;
		}
		else
		{
			musicON.SetActive(true);
			musicOFF.SetActive(false);
			isMusic = true;
		}
		PlayerPrefs.SetString("isPlayMusic", isMusic.ToString());
	}
	//关闭按钮
	public void ButtClose()
	{
		// Sound is only re-enabled here, never disabled, because CtrlSound already pushed any
		// change to AudioManager.
		if (isPlaySound)
		{
			AudioManager.isPlaySound = true;
		}

		if (isMusic)
		{
			AudioManager.self.Bgm.Play();
		}
		else
		{
			AudioManager.self.Bgm.Stop();
		}
		Time.timeScale = 1;
		SoundPauce.pause = false;
		Enemy.pause = false;
		Data.GameRun = true;
		gameObject.SetActive(false);
	}

	//退出游戏
	public void ExitGame()
	{
		if (PlayerManager.playmanager.isEndLess)
		{
			gameObject.SetActive(false);
			Time.timeScale = 0;
			SoundPauce.pause = true;
			Enemy.pause = true;
			AudioManager.self.Bgm.Pause();
			FailUI.canRevive = false;
			UIManager.Self.endlesSuccUI.SetActive(true);
		}
		else
		{
			// Restores time scale and pause flags first, since the scene load and loading screen
			// that follow run with normal time.
			AudioManager.self.Bgm.Stop();
			isGaming = false;
			Time.timeScale = 1;
			SoundPauce.pause = false;
			Enemy.pause = false;
			Data.GameRun = true;
			gameObject.SetActive(false);
			UIManager.Self.Fightui.SetActive(false);
			UIManager.Self.playHpSlider.fillAmount = 1;
			Data.Self._Batterys.Clear();
			Data.Self._Enemys.Clear();
			MainUI.self.FigureFace.SetActive(true);
			LoadInterface.isExit = true;
			LoadInterface.Names = "kong";
			Application.LoadLevel("kong");
			UIManager.Self.LoadingUI.SetActive(true);
		}
	}


	public void Get()
	{
		// Opens the shared pop-up window with pay point 19.
		PopWindow.PayPoint = 19;
		UIManager.Self.PopWindow.SetActive(true);
	}
}
