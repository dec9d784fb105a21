/*
 * Drives up to five DOTween animations on its own object (scale, local move, Image fade, local
 * rotation and a local waypoint path), and each one is switched on by its own flag and set up from
 * inspector fields. OnEnable starts every flagged tween, first snapping the object to that tween's
 * start value so each run begins from the same state. OnDisable kills the tweens on the transform
 * and on any Image, so disabling and then re-enabling the component restarts them from scratch.
 * DoSthCtrl uses this by setting the component's enabled flag.
 */
using DG.Tweening;
using KV;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector settings for the path tween. StartPath and EndPath are transforms whose local
/// positions are read when the owning component is enabled, so moving those transforms changes the
/// route on the next enable.
/// </summary>
[System.Serializable]
public class PathList
{
    public bool PathLoop     = false;
    public LoopType PathType = LoopType.Restart;

    public Transform StartPath;
    public Transform[] EndPath;

    public float Plife;
    /// <summary>
    /// Used only when PathLoop is set, and DOTween treats -1 as looping without end.
    /// </summary>
    public int PTimes = -1;                // 循环次数
}

public class DoSth : MonoBehaviour
{
    public bool doScale = false;


    [VisibilityWithBool("doScale", true)]
    public bool ScaleLoop = false;

    [VisibilityWithBool("doScale", true)]
    public LoopType SacleType;

    [VisibilityWithBool("doScale", true)]
    public Vector3 startScale;

    [VisibilityWithBool("doScale", true)]
    public Vector3 endScale;

    [VisibilityWithBool("doScale", true)]
    public float Slife;

    public bool doMove = false;

    [VisibilityWithBool("doMove", true)]
    public bool MoveLoop = false;

    [VisibilityWithBool("doMove", true)]
    public LoopType MoveType;

    [VisibilityWithBool("doMove", true)]
    public Vector3 startPos;

    [VisibilityWithBool("doMove", true)]
    public Vector3 endPos;

    [VisibilityWithBool("doMove", true)]
    public float Mlife;

    public bool doFade = false;

    [VisibilityWithBool("doFade", true)]
    public bool FadeLoop = false;

    [VisibilityWithBool("doFade", true)]
    public LoopType FadeType;

    [VisibilityWithBool("doFade", true)]
    public float startFade;

    [VisibilityWithBool("doFade", true)]
    public float endFade;

    [VisibilityWithBool("doFade", true)]
    public float Flife;

    public bool doRotate = false;

    [VisibilityWithBool("doRotate", true)]
    public bool RotateLoop = false;

    [VisibilityWithBool("doRotate", true)]
    public RotateMode RotateMode;

    [VisibilityWithBool("doRotate", true)]
    public LoopType RotateType;

    [VisibilityWithBool("doRotate", true)]
    public Vector3 StartRotate;

    [VisibilityWithBool("doRotate", true)]
    public Vector3 EndRotate;

    [VisibilityWithBool("doRotate", true)]
    public float Rlife;

    /// <summary>
    /// Loop count for the rotation, used only when RotateLoop is set, and the default -1 loops
    /// without end. Scale, move and fade have no count field and always loop endlessly when their
    /// loop flag is on.
    /// </summary>
    [VisibilityWithBool("doRotate", true)]
    public int RTimes = -1;

    public bool doPath = false;


    [VisibilityWithBool("doPath", true)]
    public PathList pathList;

    /// <summary>
    /// Local positions copied from pathList in OnEnable, with the waypoint array rebuilt on every
    /// enable.
    /// </summary>
    Vector3 startPath;

    Vector3[] endPath;


    void OnEnable()
    {
        if (doScale)
        {
            Scale ();
        }
        if (doMove)
        {
            Move ();
        }
        if (doFade)
        {
            Fade ();
        }
        if (doRotate)
        {
            Roate ();
        }
        if (doPath)
        {
            // Reading the positions here, before Path runs, makes the route follow wherever the
            // marker transforms are at enable time.
            startPath = pathList.StartPath.localPosition;
            endPath = new Vector3[pathList.EndPath.Length];
            for (int i = 0; i < endPath.Length; i++)
            {
                endPath[i] = pathList.EndPath[i].localPosition;
            }
            Path ();
        }
    }
    void Scale()
    {
        // Snapping to the start value first makes the tween run from start to end rather than from
        // wherever the last run stopped. Every tween method here follows the same pattern.
        this.transform.localScale = startScale;

        if (ScaleLoop)
        {
            transform.DOScale (endScale, Slife).SetLoops (-1, SacleType);
        }
        else
        {
            transform.DOScale (endScale, Slife);
        }
    }

    void Move()
    {
        this.transform.localPosition = startPos;

        if (MoveLoop)
        {
            transform.DOLocalMove (endPos, Mlife).SetLoops (-1, MoveType);

        }
        else
        {
            transform.DOLocalMove (endPos, Mlife);
        }


    }

    void Fade()
    {
        // The colour is forced to white with startFade as alpha, so any tint on the Image is
        // replaced. An Image must be on this object.
        this.GetComponent<Image>().color = new Color(1f, 1f, 1f, startFade);

        if (FadeLoop)
        {
            GetComponent<Image>().DOFade (endFade, Flife).SetLoops (-1, FadeType);
        }
        else
        {
            GetComponent<Image>().DOFade (endFade, Flife);
        }

    }

    void Roate()
    {
        this.transform.localEulerAngles = StartRotate;

        if (RotateLoop)
        {
            // Linear ease keeps the rotation speed constant, so looped spins don't slow down at
            // each loop boundary.
            transform.DOLocalRotate (EndRotate, Rlife, RotateMode).SetEase (Ease.Linear).SetLoops (RTimes, RotateType);
        }
        else
        {

            transform.DOLocalRotate (EndRotate, Rlife, RotateMode).SetEase (Ease.Linear);
        }
    }

    void Path()
    {
        this.transform.localPosition = startPath;

        if (pathList.PathLoop)
        {

            // DOLocalPath moves through the endPath waypoints in order, starting from the snapped
            // start point. Full3D lets the path use all three axes.
            transform.DOLocalPath (endPath, pathList.Plife, PathType.Linear, PathMode.Full3D).SetLoops (pathList.PTimes, pathList.PathType).SetEase (Ease.Linear);
        }
        else
        {
            transform.DOLocalPath (endPath, pathList.Plife, PathType.Linear, PathMode.Full3D).SetEase (Ease.Linear);
        }
    }

    void OnDisable()
    {
        // Killing rather than pausing discards the tweens, so the next OnEnable creates fresh ones
        // instead of running new tweens alongside the old ones.
        transform.DOKill ();
        if (transform.GetComponent<Image>())
            transform.GetComponent<Image>().DOKill();
    }
}
