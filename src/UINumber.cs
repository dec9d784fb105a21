/*
 * Holds a row of digit images and a colour; SetImaNum draws a number into them through
 * UIManager.Self.SetImageNumber with leading zeros hidden, so UIManager must have woken first.
 */
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// 数字的操作
/// </summary>
public class UINumber : MonoBehaviour
{
    private Vector3 TFScreenPosition;
    private Vector3 TFWorldPosition;
    public Image[] NumImage;
    public UIManager.NumSpriteEnum color;

    public Animator _Animator;

    void Awake()
    {
        _Animator = GetComponentInChildren<Animator>();
    }

    void OnEnable()
    {
        
    }

    public void SetImaNum(int num)
    {
        UIManager.Self.SetImageNumber(num,NumImage,color,false,false);
    }
}
