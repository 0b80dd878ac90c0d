/*
 * Gives each listed panel its own sorting band. Panel j's Canvas gets order 2j, and every Renderer
 * under it, inactive ones included, gets 2j + 1, so meshes and particles draw above their own
 * panel and below the next one. The 2j + 1 value is kept per panel so that renderers added later
 * can be given it through SetChangeRendersDepth.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UiDepth : MonoBehaviour {

    //every panel 's rootrftstransform
    public static UiDepth self;

    public RectTransform[] panelRTFs;

    public Dictionary<RectTransform, int> panelRenderOrderDic = new Dictionary<RectTransform, int>();
    void Awake()
    {
        self = this;
    }
    // Use this for initialization
    void Start()
    {
        for (int j = 0; j < panelRTFs.Length; j++)
        {

            // Each panel root needs its own Canvas, and a panel listed twice makes the dictionary
            // Add throw.
            Canvas canvas = panelRTFs[j].GetComponent<Canvas>();


            if(panelRTFs[j].GetComponent<GraphicRaycaster>()==null)
            {
                panelRTFs[j].gameObject.AddComponent<GraphicRaycaster>();
            }

            // Example: panel 2 gets canvas order 4 and renderer order 5, so panel 3's canvas at 6
            // covers both.
            canvas.sortingOrder = 2* j;

            Renderer[] rs = panelRTFs[j].GetComponentsInChildren<Renderer>(true);

            int baseIndex = 2 * j + 1;
            for (int i = 0; i < rs.Length; i++)
            {
                rs[i].sortingOrder = baseIndex;
            }
            panelRenderOrderDic.Add(panelRTFs[j], baseIndex);

        }
    }
    /// <summary>
    /// 前端调用改变图层管理
    /// </summary>
    /// <param name="panelRTF">面板的根节点</param>
    /// <param name="renders">所有需要设置深度的renderer</param>
    public void SetChangeRendersDepth(RectTransform panelRTF, Renderer[] renders)
    {
        // The panel must come from panelRTFs and Start must have run; otherwise the lookup throws
        // KeyNotFoundException.
        int baseIndex = panelRenderOrderDic[panelRTF];
        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].sortingOrder = baseIndex;
        }
    }
}
