/*
 * Deactivates its object t seconds after each enable, so pooled effects switch themselves off;
 * every enable starts a fresh timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class autoDestroy : MonoBehaviour
{
    public float t;
    void OnEnable()
    {
        StartCoroutine(disabled());
    }
	
	IEnumerator disabled()
	{
	    yield return new WaitForSeconds(t);
        gameObject.SetActive(false);
	}
}
