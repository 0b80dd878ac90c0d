/*
 * Fades a full-screen black image in over `time` seconds whenever the object is enabled, then
 * either ends the guide sequence or moves it on by one step. An instance with isguiade set first
 * copies guidePoint into Data.guideCount, and the fade-in callback uses guidePoint and
 * Data.guideCount to choose which NpcWave guider point to hide and which to show. If guidePoint
 * reaches the second-to-last guider index, the callback resets the UI, stores "isFirst", swaps the
 * music clip and loads the "kong" level. Otherwise the screen fades back out, with willkeepblack
 * first holding a caption for keepblacktime, and the object deactivates itself once the fade-out
 * ends.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using DG.Tweening;
using UnityEngine.UI;

public class SceneFade : MonoBehaviour
{
    //黑屏渐变
    public float time;
    public float keepblacktime;
    public bool IstoScene;
    public int guidePoint;
    public bool isguiade;
    public int text;
    public bool willkeepblack;

    void OnEnable()
    {
        if (isguiade)
        {
            Data.guideCount = guidePoint;
        }
        screenDofade();
    }

    public void screenDofade()
    {
        // The end threshold is Length - 1. With 5 guider points, a guidePoint of 4 or more ends
        // the guide, so the guide UI is hidden before the fade starts.
        if (guidePoint >= NpcWave.npcWave.guiderPoints.Length - 1)
        {
            UIManager.Self.GuideUI.SetActive(false);
        }

        UIManager.Self.blackscene.DOFade(1, time).OnComplete(() =>
        {
            if (guidePoint >= NpcWave.npcWave.guiderPoints.Length - 1)
            {
                UIManager.Self.leaveBt.SetActive(false);
                UIManager.Self.mainUI.SetActive(true);
                UIManager.Self.blackscene.color=new Color(0,0,0,0);

                UIManager.Self.Fightui.SetActive(false);
                 UIManager.Self.GuideUI.SetActive(false);
                PlayerPrefs.SetInt("isFirst", 1);
                UIManager.Self.animatests[4].SetActive(true);
                UIManager.Self.animatests[0].SetActive(false);
                UIManager.Self.animatests[1].SetActive(false);
                UIManager.Self.animatests[2].SetActive(false);
                UIManager.Self.animatests[3].SetActive(false);

                AudioManager.self.Bgm.Stop();
                AudioManager.self.Bgm.clip = AudioManager.self.UIBGM;

                Application.LoadLevel("kong");
                return;
            }
            Data.GameRun = true;
            if (IstoScene)
            {
                // This branch needs guidePoint to be at least 1, because the point before it is
                // the one that gets hidden.
                NpcWave.npcWave.guiderPoints[guidePoint - 1].SetActive(false);
                Data.guideCount = guidePoint + 1;
                UIManager.Self.GuideUI.SetActive(true);
                if (willkeepblack)
                {
                    StartCoroutine(delay());
                }
                else
                {
                    UIManager.Self.blackscene.DOFade(0, time).OnComplete(() =>
                    {
                        gameObject.SetActive(false);
                    });
                }
            }
            else
            {
                // This hides the point stored in guideCount and then activates the one at
                // guidePoint + 1. For example, guidePoint 2 shows point 3.
                NpcWave.npcWave.guiderPoints[Data.guideCount - 1].SetActive(false);
                Data.guideCount = guidePoint + 1;
                UIManager.Self.Fightui.SetActive(false);

                NpcWave.npcWave.guiderPoints[Data.guideCount].SetActive(true);
                if (willkeepblack)
                {
                    StartCoroutine(delay());
                }
                else
                {
                    UIManager.Self.blackscene.DOFade(0, time).OnComplete(() =>
                    {
                        gameObject.SetActive(false);
                    });
                }
            }
        });
    }
    IEnumerator delay()
    {
        // text indexes blacksceneTexts. The caption stays up for keepblacktime in scaled time
        // before the fade back out.
        UIManager.Self.blackscenetexts[text].SetActive(true);
        yield return new WaitForSeconds(keepblacktime);
        UIManager.Self.blackscenetexts[text].SetActive(false);
        UIManager.Self.blackscene.DOFade(0, time).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

}
