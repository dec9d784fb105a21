/*
 * After delay seconds it plays music and steps the material through an x-by-y sprite sheet,
 * showing each cell for t seconds, rows from the top (i = y-1) down and cells left to right. It
 * then zeroes scale and offset and deactivates itself; each enable restarts the sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class weaponanima : MonoBehaviour
{
    public float t;
    public int x;
    public int y;
    public float delay;
    public AudioClip music;
    public AudioSource audio;
	// Use this for initialization
	void Start ()
	{
	  
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnEnable()
    {
        StartCoroutine(play());

    }

    IEnumerator play()
    {
        yield return new WaitForSeconds(delay);
        audio.clip = music;
        audio.Play();
        for (int i = y-1; i >= 0; i--)
        {
            for (int j = 0; j < x; j++)
            {
                // Scale 1/x by 1/y shows one cell. With x = 4 and y = 2, cell j = 1, i = 1 gets
                // offset (0.25, 0.5).
                GetComponent<Renderer>().material.SetTextureScale("_MainTex", new Vector2(1.0f / x, 1.0f / y));
                GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(1.0f / x * j, 1.0f / y * i));
                yield return new WaitForSeconds(t);
            }
        }
        GetComponent<Renderer>().material.SetTextureScale("_MainTex", Vector2.zero);
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", Vector2.zero);
        gameObject.SetActive(false);
    }
}
