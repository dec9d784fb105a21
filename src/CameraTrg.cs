/*
 * When a collider tagged Player enters this trigger, the shared follow camera tweens to the set
 * local position and rotation over one second.
 */
using UnityEngine;
using DG.Tweening;

public class CameraTrg : MonoBehaviour
{
    public Vector3 localPosition;
    public Vector3 localrotation;
    
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            CameraFollow.follow.mainCamera.transform.DOLocalMove(localPosition, 1f);
            CameraFollow.follow.mainCamera.transform.DOLocalRotate(localrotation, 1f);
        }
    }
}
