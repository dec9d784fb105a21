/*
 * Shows the first of two pay images on the general channel and the second otherwise, once in
 * Awake.
 */
using UnityEngine;
public class SwapImage : MonoBehaviour {
    public GameObject[] PayImage;

    void Awake()
    {
        if (Loading.isGenerl)
        {
            PayImage[0].SetActive(true);
            PayImage[1].SetActive(false);
        }
        else
        {
            PayImage[0].SetActive(false);
            PayImage[1].SetActive(true);
        }
    }
}
