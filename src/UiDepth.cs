/*
 * Layers UI panels: panel i gets Canvas sorting order 2i, and every Renderer under it, including
 * inactive ones, gets 2i+1, so its renderers draw above its own canvas but below the next panel.
 * For example, panel 2 gets canvas order 4 and renderer order 5. The odd value is stored per panel
 * so SetChangeRendersDepth can apply it to renderers created later.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiDepth : MonoBehaviour {
    public static UiDepth self;
    /// <summary>
    /// 界面
    /// </summary>
    public RectTransform[] panelRTFs;
    /// <summary>
    /// 界面的渲染顺序
    /// </summary>
    public Dictionary<RectTransform, int> panelRenderOrderDic = new Dictionary<RectTransform, int>();

    void Awake()
    {
        self = this;
    }
    void Start()
    {
        for (int i = 0; i < panelRTFs.Length; i++)
        {
            Canvas panelCanvas = panelRTFs[i].GetComponent<Canvas>();
            // Adds a GraphicRaycaster where one is missing so the panel receives UI clicks; each
            // panel must already carry a Canvas.
            if (panelRTFs[i].GetComponent<UnityEngine.UI.GraphicRaycaster>() == null)
            {
                panelRTFs[i].gameObject.AddComponent<UnityEngine.UI.GraphicRaycaster>();
            }
            //Canvas组件者的渲染Order是偶数
            panelCanvas.sortingOrder = i * 2;
            //目前UI Canvas组件或盒渲染Order只能是Canvas组件Order值的正负1(这个深层次原因我也不了解)
            Renderer[] renders = panelRTFs[i].GetComponentsInChildren<Renderer>(true);
            int renderOrder = i * 2 + 1;
            for (int j = 0; j < renders.Length; j++)
            {
                renders[j].sortingOrder = renderOrder;
            }

            panelRenderOrderDic.Add(panelRTFs[i], renderOrder);
        }
    }
    /// <summary>
    /// 设置需要改变渲染顺序的Renderers
    /// </summary>
    /// <param name="panelRTF"></param>
    /// <param name="renders"></param>
    public void SetChangeRendersDepth(RectTransform panelRTF, Renderer[] renders)
    {
        // Throws KeyNotFoundException for a panel not listed in panelRTFs or before Start has run.
        int renderOrder = panelRenderOrderDic[panelRTF];
        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].sortingOrder = renderOrder;
        }
    }
}
