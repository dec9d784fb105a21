// Stand-in for the game's Goods, ItemsRange and BoxData, missing from the sources.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One prize box of the win screen: the box, and the image and count of what it holds.
/// </summary>
[System.Serializable]
public class Goods
{
    public GameObject good;
    public Image GoodsImg;
    public Text GoodsText;
}

/// <summary>
/// A prize a box may hold; a roll in [Min, Max) picks it.
/// </summary>
[System.Serializable]
public class ItemsRange
{
    public Sprite sprite;
    public int num;
    public string name;
    public int Min;
    public int Max;
}

/// <summary>
/// The prize put in a box: its PlayerPrefs name and count.
/// </summary>
[System.Serializable]
public class BoxData
{
    public string name;
    public int num;
}
