using UnityEngine;
using DG.Tweening;

/// <summary>
/// Everything comes from Enemy; its own Start, Update and OnEnable are empty.
/// </summary>
public class BossAI : Enemy
{

	Vector3 targetPoint;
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

	}


}
