/*
 * Plays the intro scenes: Update calls S for each active scene. S pauses the scene's animator at
 * every dialogue line and types the line out through Print. When the animation ends, S moves on to
 * the next scene, hands over to gameplay after scenes 3 and 4, or loads UIScene after the last.
 * Update also watches guide1 and plays scenes 4 and 5 once the first and second waves are cleared.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class dialogue
{
	public string str;//文本
	public Text text;//那个文本组件
	public float time;//出现时间
	/// <summary>
	/// Computed in Start rather than set in the inspector.
	/// </summary>
	[NonSerialized]
	public float PauseTime;//停留时间
	[NonSerialized]
	public bool isPrint;
}

[Serializable]
public class Scenes
{
	public Animator Anim;//animator组件
	public GameObject Scene;//Canver父节点
	public dialogue[]Dia;
}

public class Guide : MonoBehaviour {
	public Scenes[] scene;
	private  float animTime;
	public GameObject S5Canver;
	public GameObject UI;
	public GameObject Scene;
	bool bePlay;
	public GameObject S6Canver;

	IEnumerator Print(Text text,char[] c)
	{
		text.text = string.Empty;
		for (int i = 0; i < c.Length; i++)
		{
			yield return new WaitForSeconds(0.05f);
			text.text += c[i];
		}
	}

	void Start () {
		for (int i = 0; i < scene.Length; i++)
		{
			for (int j = 0; j < scene[i].Dia.Length; j++)
			{
				scene[i].Dia[j].isPrint = true;
				// Hold time covers typing at 0.05 s per character plus one second, so a
				// 20-character line pauses the animator for 2 s.
				scene[i].Dia[j].PauseTime = scene[i].Dia[j].str.Length * 0.05f + 1;
			}
		}
		bePlay = true;
	}

	void S(int sceneNum)
	{
		animTime = scene[sceneNum].Anim.GetCurrentAnimatorStateInfo(0).normalizedTime;
		for (int i = 0; i < scene[sceneNum].Dia.Length; i++)
		{
			// time is compared with normalizedTime, the fraction of the animation played, so a
			// value of 0.5 triggers the line halfway through.
			if (animTime > scene[sceneNum].Dia[i].time)
			{
				if (scene[sceneNum].Dia[i].PauseTime >= 0.0f)
				{
					scene[sceneNum].Anim.speed = 0.0f;
					scene[sceneNum].Dia[i].PauseTime -= Time.deltaTime;
				}
				else
					scene[sceneNum].Anim.speed = 1.0f;
				// Because S runs every frame, isPrint lets each line start its typing coroutine
				// only once.
				if (scene[sceneNum].Dia[i].isPrint)
				{
					scene[sceneNum].Dia[i].text.gameObject.SetActive(true);
					//  先关闭上一个框
					if (i >= 1 && scene[sceneNum].Dia[i - 1].text != scene[sceneNum].Dia[i].text)
						scene[sceneNum].Dia[i - 1].text.gameObject.SetActive(false);
					char[] whichWord = scene[sceneNum].Dia[i].str.ToCharArray();
					StartCoroutine(Print(scene[sceneNum].Dia[i].text, whichWord));
					scene[sceneNum].Dia[i].isPrint = false;
				}
			}
		}


		if (animTime >= 1.0f)	//当前动画结束  开启下一个动画和字
		{
			if (sceneNum + 1 < scene.Length)//判断是否超出动画最大个数
			{
				// Deactivating this scene also stops Update from calling S for it again.
				scene[sceneNum].Scene.SetActive(false);
				if (sceneNum == 3) {
					Scene.SetActive(true);
					UI.SetActive (true);
					guide1.iscreat = true;
				} else
				if (sceneNum == 4)
				{
					UI.SetActive (true);
					guide1.iscreat = true;
					Data.GameRun = true;
				}
				else
					scene[sceneNum + 1].Scene.SetActive(true);
			}
			else
			{
				Application.LoadLevel("UIScene");//动画结束  加入游戏主界面
			}
		}
	}

	void Update () {
		for (int i = 0; i < scene.Length; i++)
		{
			if (scene[i].Scene.activeSelf)
				S(i);
		}

		// bePlay flips on each cleared wave, so the wave 1 branch and the wave 2 branch each fire
		// once, in that order.
		if (guide1.curwave == 1 && bePlay)
		{
			guide1.iscreat = false;
			if (guide1.curEnemyNum <= 0)
			{
				S5Canver.SetActive(true);
				S(4);
				Data.GameRun = false;
				UI.SetActive(false);
				bePlay = false;
			}
		}
		if (guide1.curwave == 2 && !bePlay)
		{
			guide1.iscreat = false;
			if (guide1.curEnemyNum <= 0)
			{
				StartCoroutine("Delay");
				S(5);
				UI.SetActive(false);
				bePlay = true;
			}
		}
	}

	IEnumerator Delay ()
	{
		yield return new WaitForSeconds (2);
		S6Canver.SetActive (true);
	}
}
