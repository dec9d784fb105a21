using UnityEngine;

/// <summary>
/// Moves one unit left every frame, so speed depends on the frame rate.
/// </summary>
public class movetest : MonoBehaviour
{

	// Use this for initialization
void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update () {
        
        // One unit each frame in local space.
        transform.Translate(Vector3.left);
	}
}
