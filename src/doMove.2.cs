using DG.Tweening;
using UnityEngine;

public class doMove : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	    
    }
	
	// Update is called once per frame
	void Update ()
	{
	}

    Tweener move;
    void OnEnable()
    {
       
            // Loops without end between the current x and 1.5 units further, every 0.2 seconds,
            // until OnDisable puts the object back at its start and kills the tween.
            move = transform.DOLocalMoveX(transform.localPosition.x + 1.5f, 0.2f).SetLoops(-1,LoopType.Yoyo);
       
    }

    void OnDisable()
    {
        move.Rewind();
        move.Kill();
    }
}
