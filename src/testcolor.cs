/*
 * When enabled, tweens this renderer's own material instance's _TintColor to (1,1,1,1) over 0.6
 * seconds.
 */
using UnityEngine;
using DG.Tweening;

public class testcolor : MonoBehaviour
{
    public Renderer render;
    public Material end;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnEnable()
    {        
        render.material.DOVector(Vector4.one, "_TintColor", 0.6f);
    }
}
