/*
 * Covers the screen with a fade on img to swap UI panels. img fades in over time. At full opacity,
 * a == 0 shows the guide and hides the current dialogue's scene animation, and any other value
 * hides the guide and fight UI. img then fades back out and this GameObject deactivates.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class W_BUI : MonoBehaviour
{
    public Image img;
    public float time;
    public void screenDofade(int a)
    {
        if (a == 0)
        {
            img.DOFade(1, time).OnComplete(() =>
            {
                UIManager.Self.GuideUI.SetActive(true);
                NpcWave.npcWave.sceneAnima[DialogueMG.count].SetActive(false);
                img.DOFade(0, time).OnComplete(() =>
                {
                    gameObject.SetActive(false);
                });
            });
        }
        else
        {
            img.DOFade(1, time).OnComplete(() =>
            {
                UIManager.Self.GuideUI.SetActive(false);
                UIManager.Self.Fightui.SetActive(false);
                img.DOFade(0, time).OnComplete(() =>
                {
                    gameObject.SetActive(false);
                });
            });
        }
    }

}
