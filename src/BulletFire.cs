using UnityEngine;

public class BulletFire : MonoBehaviour {
    /// <summary>
    /// Firing positions; this class stores them and runs no logic itself.
    /// </summary>
    public Transform[] points;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
}
