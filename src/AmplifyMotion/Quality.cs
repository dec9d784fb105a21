/*
 * Three quality levels, declared in order Mobile, Standard, SoftEdge_SM3.
 */
using UnityEngine;

namespace AmplifyMotion
{
	public enum Quality
	{
		Mobile,
		Standard,
		SoftEdge_SM3,
	}
}
