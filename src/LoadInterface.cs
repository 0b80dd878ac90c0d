using UnityEngine;
using System.Collections;

/// <summary>
/// The loading screen: loads the scene named in Names, then shows the screen that goes with it
/// (the fight UI for a stage, the main menu on the way back to kong) and closes.
/// </summary>
public class LoadInterface : MonoBehaviour
{
    public static string Names = string.Empty;//要加载的场景
    public static bool isExit;//离开战斗
    public static bool isFirst;//新手引导

    void OnEnable()
    {
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        if (Application.loadedLevelName != Names)
        {
            Application.LoadLevel(Names);
        }
        while (Application.loadedLevelName != Names)
        {
            yield return null;
        }
        // A fight left hides what it spawned, so no enemy it leaves standing runs on.
        if (isExit) UIManager.Self.pool.HideSpawns();
        yield return null;
        if (Names == "kong")
        {
            isExit = false;
            UIManager.Self.mainUI.SetActive(true);
        }
        else if (isFirst)
        {
            isFirst = false;
        }
        else
        {
            UIManager.Self.mainUI.SetActive(false);
            UIManager.Self.Fightui.SetActive(true);
        }
        gameObject.SetActive(false);
    }
}
