using UnityEngine;

public class lineRender : MonoBehaviour {
    private LineRenderer line;
	// Use this for initialization
	void Start () {
	   
	}
	
	// Update is called once per frame
	void Update () {
	}
}
