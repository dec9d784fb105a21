/*
 * Kinds of object the enum tags, with None as the default value 0.
 */
using UnityEngine;

enum AmplifyMotionObjectType
{
	None,
	Solid,
	Skinned,
	Cloth
}
