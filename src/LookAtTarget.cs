/*
 * Turns this object to face a point that eases toward the target's position each frame, so its
 * gaze trails behind the target.
 */
using UnityEngine;

public class LookAtTarget : MonoBehaviour {
    [SerializeField]
    private Transform _target;

    private Vector3 _lookAtTarget;

    [SerializeField]
    private float _speed = .5f;

	// Update is called once per frame
	void Update () {
        _lookAtTarget = Vector3.Lerp(_lookAtTarget, _target.position, Time.deltaTime * _speed);
        transform.LookAt(_lookAtTarget);
	}
}
