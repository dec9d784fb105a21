// Stand-in for the game's HollowsInterface, missing from the sources.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hollows screen: the five kinds of stone the player holds and the chosen hollow's level.
/// </summary>
public class HollowsInterface : MonoBehaviour
{
    public static HollowsInterface self;
    public GameObject BuyStonePanel;
    public Text[] StoneNum;
    public Text Level;
    string[] stones = { "PurpleS", "BlueS", "RedS", "GreenS", "YellowS" };

    void Awake()
    {
        self = this;
    }

    public void UpdateStone()
    {
        for (int i = 0; i < StoneNum.Length; i++)
        {
            StoneNum[i].text = PlayerPrefs.GetInt(stones[i]).ToString();
        }
    }

    /// <summary>
    /// Shows hollow num; an unbought hollow shows level 0.
    /// </summary>
    public void SelectHollows(int num)
    {
        string name = Loading.equipment[num].name;
        Level.text = (Loading.ReadisBuy(name) ? Loading.ReadLevel(name) : 0).ToString();
        UpdateStone();
    }
}
