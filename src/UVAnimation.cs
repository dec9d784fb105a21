using UnityEngine;

public class UVAnimation : MonoBehaviour {
    LineRenderer line;
    public float xSpeed;
    public float ySpeed;
    private float x;
    private float y;
	// Use this for initialization
	void Start () {
	    line= GetComponent<LineRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
	  // The offset grows without bound, so the texture must use repeat wrapping to keep scrolling.
	  line.material.mainTextureOffset=new Vector2(x,y);
        x+=xSpeed*Time.deltaTime;
        y += ySpeed * Time.deltaTime;
	}
}
