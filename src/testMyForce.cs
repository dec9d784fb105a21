/*
 * Component whose Start and Update hooks run no code when called.
 */
using UnityEngine;

public class testMyForce : MonoBehaviour
{
	
	void Start ()
    {
	
	}
	

	void Update ()
    {
	    
	}
}
