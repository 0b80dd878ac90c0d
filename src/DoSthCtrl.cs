/*
 * Alternately runs and pauses the DoSth animations on scripts. After DelayT seconds it enables the
 * DoSth component, whose OnEnable starts the tweens. The Pause and Play coroutines then start each
 * other in turn, so every PlayT seconds of play is followed by PauseT seconds of pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class DoSthCtrl : MonoBehaviour
{
    /// <summary>
    /// 延迟时间
    /// </summary>
    public float DelayT;
    /// <summary>
    /// 暂停之后再播放动画的时间
    /// </summary>
    public float PauseT;
    /// <summary>
    /// 播放动画时间
    /// </summary>
    public float PlayT;
    /// <summary>
    /// DoSth脚本
    /// </summary>
    public DoSth scripts;
    void OnEnable()
    {
        StartCoroutine("Begin");
        Begin();
    }

    /// <summary>
    /// 开始
    /// </summary>
    IEnumerator Begin()
    {
        yield return new WaitForSeconds(DelayT);
        scripts.enabled = true;
        StartCoroutine("Pause");

    }
    /// <summary>
    /// 暂停
    /// </summary>
    IEnumerator Pause()
    {
        yield return new WaitForSeconds(PlayT);
        // A negative PlayT ends the chain here, and the tweens keep playing.
        if (PlayT >= 0)
        {
            scripts.transform.DOPause();
            if (scripts.GetComponent<Image>())
                scripts.GetComponent<Image>().DOPause();

            // Rotation and scale are reset while paused; position and alpha stay where the pause
            // caught them.
            scripts.transform.localEulerAngles = Vector3.zero;
            scripts.transform.localScale = Vector3.one;
            StartCoroutine("Play");
        }
    }

    /// <summary>
    /// 开始动画
    /// </summary>
    IEnumerator Play()
    {
        yield return new WaitForSeconds(PauseT);
        // A negative PauseT leaves the tweens paused and ends the chain.
        if (PauseT >= 0)
        {
            scripts.transform.DOPlay();
            if (scripts.GetComponent<Image>())
                scripts.GetComponent<Image>().DOPlay();
            StartCoroutine("Pause");
        }

    }

}
