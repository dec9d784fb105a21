/*
 * Polls the particle system every quarter second after each enable. Once the system and its
 * children have finished, it hides or destroys TargetObj, or this object when none is set, and
 * then stops polling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class AutoParticleDestroy : MonoBehaviour
{
	public bool IsHide = true;
	public bool ResetLoop;
	public GameObject TargetObj;

	ParticleSystem thisParticleSystem;
	void Awake ()
	{
		thisParticleSystem = GetComponent<ParticleSystem> ();
	}
	void OnEnable ()
	{
		StartCoroutine (checkIfAlive ());
	}

	IEnumerator checkIfAlive ()
	{
		while (true)
		{
			yield return new WaitForSeconds (0.25f);
			if (!thisParticleSystem.IsAlive (true))
			{
				if (IsHide)
				{
					if(TargetObj) TargetObj.SetActive (false);
					else gameObject.SetActive (false);
				}
				else
				{
					if (TargetObj)Destroy (TargetObj);
				    else Destroy (gameObject);
				}
				break;
			}
		}
	}
}
