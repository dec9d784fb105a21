/*
 * Leaves a trail of afterimages behind this object while the player moves or leap-attacks. Each
 * CreateGhost call does one of three things: it counts down the gap, it spawns a pooled ghost at
 * the current pose and records it in ghostPoints, or, once the trail is full, it hides and drops
 * the oldest ghost.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreatGhost : MonoBehaviour
{
    public GameObject ghostPrefab;
    public int ListLength;//表里数量
    public int singleFrame;//单次间隔

    int curListLength;//当前数量
    int curFrame;//当前单次使用帧

    public List<GhostPoint> ghostPoints;//残影路径
    // Use this for initialization
    void Start()
    {
        ghostPoints = new List<GhostPoint>();
    }

    public void CreateGhost()
    {
        if (Player.Self._StateEnum != Player.StateEnum.Move && Player.Self._StateEnum != Player.StateEnum.LeapAttack)
            return;

        // With one slot or fewer, the cap of ListLength - 1 leaves no room, so nothing is spawned.
        if (ListLength <= 1)
            return;


        if (curListLength < ListLength - 1)
        {
            // A spawn resets curFrame to singleFrame, and later calls count it down. With
            // singleFrame 2, a ghost appears every third call.
            if (curFrame <= 0)
            {
                GhostPoint temp = new GhostPoint();
                temp.vec = transform.position;
                temp.scale = transform.localScale;
                temp.rotation = transform.rotation;
                curFrame = singleFrame;

                GameObject go = UIManager.Self.pool.Spawn(ghostPrefab, temp.vec, temp.rotation).gameObject;
                temp.ghost = go;
                ghostPoints.Add(temp);

                curListLength++;
                Animator ghostAnimator = go.GetComponent<Animator>();
                switch (Player.Self._StateEnum)
                {
                    case Player.StateEnum.Move:
                        break;
                    case Player.StateEnum.LeapAttack:
                        ghostAnimator.SetBool("IsLeapAttack", true);
                        // The ghost starts the LeapAttack state at the player's layer-0 transition
                        // progress, with a very high playback speed.
                        ghostAnimator.Play("LeapAttack", -1, Player.Self.GetComponentInChildren<Animator>().GetAnimatorTransitionInfo(0).normalizedTime);
                        ghostAnimator.speed = 1000;
                        break;
                }
            }
            else
            {
                curFrame--;
            }
        }
        else
        {
            // Once the trail holds ListLength - 1 ghosts, this call only removes the oldest one
            // and spawns nothing.
            curListLength--;
            ghostPoints[0].ghost.SetActive(false);
            ghostPoints.RemoveAt(0);
        }
    }

    public class GhostPoint
    {
        public Vector3 vec;
        public Vector3 scale;
        public GameObject ghost;

        public Quaternion rotation;
    }
}
