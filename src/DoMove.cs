/*
 * Awake records the starting local position. Each enable resets the object to that position and
 * tweens it, optionally looping. Disable kills the tween.
 */
using UnityEngine;
using DG.Tweening;

public class DoMove : MonoBehaviour
{
    public Vector3 addLocalMoveV3;
    public bool isLoop;
    private Transform ThisTF;
    private Vector3 InitLocalPositionV3;

    void Awake()
    {
        ThisTF = transform;
        InitLocalPositionV3 = ThisTF.localPosition;
    }

    void OnEnable()
    {
        ThisTF.localPosition = InitLocalPositionV3;
        Debug.Log(InitLocalPositionV3);
        // DOLocalMove treats addLocalMoveV3 as the absolute local target, not an offset. The move
        // runs over time seconds.
        Tweener MyTweener = ThisTF.DOLocalMove(addLocalMoveV3,time);
        if (isLoop)
        {
            // A loop count of -1 repeats the tween without end, using the chosen loop type (Yoyo
            // by default).
            MyTweener.SetLoops(-1, _looptype);
        }
    }

    void OnDisable()
    {
        // Killing the tweens here lets the next OnEnable restart cleanly from InitLocalPositionV3.
        ThisTF.DOKill();
    }

    public float time = 1;
    public LoopType _looptype = LoopType.Yoyo;
}
