/*
 * Gift offer panel: Buy opens the purchase popup with pay point 200, and Exit hides the panel; the
 * other callbacks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class bargainGiftface : MonoBehaviour
{
    public Transform ButtBuy;
    public GameObject BtnExit;

    private void Awake()
    {

    }

    private void OnEnable()
    {
    }

    public void Buy()
    {
        PopWindow.PayPoint = 200;
        UIManager.Self.PopWindow.SetActive(true);
    }

    public void Exit()
    {
        gameObject.SetActive(false);
    }

    private void Update()
    {
    }

    private void OnDisable()
    {
    }
}
