/*
 * Follows a target from behind at a set distance and height, easing yaw and height toward the
 * target's each frame before aiming at it.
 */
using UnityEngine;

public class BossCamera : MonoBehaviour
{
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	void LateUpdate()
	{
		if (!target) {
			return;
		}
		float wantedRotationAngle;
		float wantedHeight;
		wantedRotationAngle = target.eulerAngles.y;
		wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		// With rotationDamping 3 at 60 frames per second the factor is about 0.05, so each frame
		// closes about 5% of the remaining angle.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
	    transform.LookAt (target);
	}
}
