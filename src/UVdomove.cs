using UnityEngine;
using DG.Tweening;

public class UVdomove : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        // Tweens the material offset back to zero over one second each time the object is enabled.
        this.gameObject.renderer.material.DOOffset(new Vector2(0,0), 1);
    }
}
