/*
 * Each time this object is enabled, assigns fixed sorting layer ids to its mesh renderer and to
 * the tt sprite.
 */
using UnityEngine;

public class layersord : MonoBehaviour
{
    public int sord;
    public SpriteRenderer tt;
    void Start ()
    {
	
	}
    void OnEnable()
    {
        this.gameObject.GetComponent<MeshRenderer>().renderer.sortingLayerID = 10;
        tt.renderer.sortingLayerID = 12;
    }

    void Update ()
    {

    
	}
}
