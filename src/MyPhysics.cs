/*
 * Moves the object along dir at a speed that drains over time, as set by myAddForce.
 */
using UnityEngine;

public class MyPhysics : MonoBehaviour
{
    public Vector3 dir;
    public float force;
    public float drag;

    public int type;
	void Start ()
    {
	}
	
	void Update ()
    {

        if (force > 0)
        {
            // Translate uses local space by default. Speed is force units per second.
            transform.Translate(dir.normalized * force * Time.deltaTime);
            // Speed falls by drag per second; e.g. force 10 and drag 5 stop moving after two
            // seconds.
            force -= drag * Time.deltaTime;
        }

    }

    public void myAddForce(Vector3 direct,float myforce)
    {
        dir = direct;
        force = myforce;
    }
}
