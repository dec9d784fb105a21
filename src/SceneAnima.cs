/*
 * Plays an intro clip while the camera looks at the target each frame. When layer 0 passes 80
 * percent, the animator freezes, UI panel 2 shows for four seconds, and then play resumes. After
 * the clip completes it shows start directly when isguide is set. Otherwise, if isshow_animatest
 * is set, it shows the chosen panel for two seconds before showing start and hiding itself. While
 * isguide holds, guidepoint is written to Data.guideCount every frame.
 */
using UnityEngine;
using System.Collections;

public class SceneAnima : MonoBehaviour 
{
	
	/// <summary>
	/// The target.
	/// </summary>
	public Transform target;
	public GameObject camera;
	
	public Animator animator;
	
	AnimatorStateInfo curanimainfo;
	
	public GameObject start;
	
	public int guidepoint;
	public bool isguide;
	
	public bool pause;
	public bool isshow_animatest;
	public int animatest;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	IEnumerator startanima()
	{
		yield return new WaitForSeconds(4);
		
		animator.speed = 1;
		UIManager.Self.animatests[2].SetActive(false);
	} 
	
	// Update is called once per frame
	void Update ()
	{
		camera.transform.LookAt(target.position);
		
		curanimainfo = animator.GetCurrentAnimatorStateInfo(0);
		
		if(curanimainfo.normalizedTime > 0.8f && pause == false)
		{
			UIManager.Self.animatests[2].SetActive(true);
			animator.speed = 0;
			pause = true;
			
			StartCoroutine(startanima());
		}
		
		if(isguide)
		{
			Data.guideCount = guidepoint;
		}
		
		if(curanimainfo.normalizedTime >= 1f) 
		{
			
			if(isguide == false)
			{
				if(isshow_animatest)
				{
					UIManager.Self.animatests[animatest].SetActive(true);
					StartCoroutine(dely());
				}
					
			}
			else
				start.SetActive(true);
		}
	}
	
	IEnumerator dely()
	{
		yield return new WaitForSeconds(2);
		
		UIManager.Self.animatests[animatest].SetActive(false);
		
		start.SetActive(true);
		
		gameObject.SetActive(false);
	}
	
	void OnEnable()
	{
	}
}
