/*
 * Steps the double gift popup through its panels. It opens on Gift1 with the exit button hidden.
 * The first free claim adds one WeaponStone and 100 Gold, then swaps to Gift2 or Gift3 depending
 * on DoubleGiftBoxDataManager.boxType. The second free claim adds one Diamond and 100 Gold and
 * closes the popup. Balances are written straight to PlayerPrefs, and the top bar refreshes only
 * when TopInterface.self exists.
 */
using UnityEngine;

public class DoubleGiftBoxUI : MonoBehaviour
{
    public GameObject Gift1;
    public GameObject Gift2;
    public GameObject Gift3;
    public GameObject ExitButton;
    private int count;

    void OnEnable()
    {
        Gift1.SetActive(true);
        Gift2.SetActive(false);
        Gift3.SetActive(false);
        ExitButton.SetActive(false);
    }
    
    public void BtnGetFreeGift1()
    {
		PlayerPrefs.SetInt("WeaponStone",PlayerPrefs.GetInt("WeaponStone") + 1);
		PlayerPrefs.SetInt ("Gold", PlayerPrefs.GetInt ("Gold") + 100);
        if (TopInterface.self) TopInterface.self.UpdateGold();
        ExitButton.SetActive(true);
        // boxType holds the first field of the entry the manager last opened. Only the exact value
        // 1 leads to Gift2; any other type shows Gift3.
        if (DoubleGiftBoxDataManager.boxType == 1)
        {
            Gift1.SetActive(false);
            Gift2.SetActive(true);
        }
        else
        {
            Gift1.SetActive(false);
            Gift3.SetActive(true);
        }
    }

    public void BtnGetFreeGift2()
    {
        PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond")+1);
        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 100);
        if (TopInterface.self)
        {
            TopInterface.self.UpdateDiamond();
            TopInterface.self.UpdateGold();
        }
        gameObject.SetActive(false);
    }

    public void BtnBuyGift()
    {
		PopWindow.Instance.SetPayPoint(202, string.Empty);
    }
    public void BtnExit()
    {
        gameObject.SetActive(false);
    }
}
