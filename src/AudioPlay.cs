/*
 * Each time the object is enabled, it waits delay seconds, then assigns clip and plays it.
 */
using UnityEngine;
using System.Collections;

public class AudioPlay : MonoBehaviour {

	public float delay;
	public AudioClip clip;
	public AudioSource audio;

	void OnEnable(){
		StartCoroutine (playSound());
	}
	IEnumerator playSound(){
		yield return new WaitForSeconds (delay);
		audio.clip = clip;
		audio.Play ();
	}

}
