/*
 * On each enable it snaps to startScale and tweens to endScale over life seconds, and with isLoop
 * it bounces back and forth forever. OnDisable kills the transform's tweens so the next enable
 * starts cleanly.
 */
using DG.Tweening;
using UnityEngine;

public class doscale : MonoBehaviour
{
    public Vector3 startScale;
    public Vector3 endScale;
    public float life;
    public bool isLoop=false;
	// Use this for initialization
	void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

    void OnEnable()
    {
        gameObject.transform.localScale = startScale;
        if (isLoop)
        {
            transform.DOScale(endScale, life).SetLoops(-1, LoopType.Yoyo);
        }
        else
        {
            transform.DOScale(endScale, life);
        }
    }

    void OnDisable()
    {
        transform.DOKill();
    }
}
