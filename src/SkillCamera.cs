/*
 * Pauses CameraFollow for 0.1 s of scaled time on each enable, then lets it follow again.
 */
using UnityEngine;
using System.Collections;

public class SkillCamera : MonoBehaviour {

    
    void OnEnable()
    {
        StartCoroutine(CameraSlerp());
    }
    IEnumerator CameraSlerp()
    {
        CameraFollow.follow.willfollow = false;
        yield return new WaitForSeconds(0.1f);
        CameraFollow.follow.willfollow = true;
    }
}
