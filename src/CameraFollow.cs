/*
 * Each frame while the game runs and following is on, eases this rig toward the player and clamps
 * the target's x and z. It also plays tweened effects on top of that: a main camera shake, a
 * forward yoyo push of the rig, and a brief field-of-view zoom. Each effect sets a flag until its
 * tween completes, so a new request is ignored while one is still playing. The push also turns
 * following off until it ends.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class CameraFollow : MonoBehaviour
{
	[System.Serializable]
	public class CameraClass
	{
		public Transform TF;
		public bool IsLimitMove;
        [System.NonSerialized]
		public float LocalY;
	}

	public static CameraFollow follow;
	public GameObject mainCamera;
	public bool willfollow;
	Transform ThisTF;
	public GameObject left;
	public GameObject right;
	public GameObject front;
	public GameObject back;
	//摄像机跟随的坐标限制
	public float MaxX;
	public float MinX;
	public float MaxY;
	public float MinY;
	//玩家的坐标限制
	public float MinplayerPtX;
	public float MaxplayerPtX;
	public float MinplayerPtY;
	public float MaxplayerPtY;
	public bool limitarrange;
    public GameObject Sky;

	Vector3 localP;
	
	Vector3 PlayerV3;
	Vector2 firstFg;
	Vector2 laterFg;
	float startLenth;
	bool IsLimitMove;
	Vector3 LimitMoveV3;

    void Awake()
    {
		follow  =  this;
        ThisTF = transform;
    }

	void Start()
	{
		willfollow = true;
	}

	void OnEnable()
	{
		localP = Camera.main.transform.localPosition;
	}


	public void cameraRest()
	{
		Camera.main.transform.DOLocalMove(localP, 0.4f, false);
	}

	// Update is called once per frame
	void Update ()
	{
        if (!Data.GameRun)return;
		// The z target is clamped by MaxY and MinY; with MinX -10, MaxX 10 and the player at x 15,
		// the rig heads for x 10. Lerp caps its factor 30*deltaTime at 1, so at 30 frames per
		// second or fewer the rig jumps straight to the target.
		if(Player.Self&&willfollow)
		ThisTF.position = Vector3.Lerp(transform.position,new Vector3(Mathf.Min(MaxX, Mathf.Max(MinX, Player.Self.bip.position.x)),Player.Self.ThisTF.position.y,Mathf.Min(MaxY, Mathf.Max(MinY, Player.Self.bip.position.z))), 30 * Time.deltaTime);

	}

	void SetLimitMoveMaxRange(Transform theTF)
	{
		LimitMoveV3 = theTF.position;
		IsLimitMove = false;
		// Clamps x to -50..50 and z to -203..70, and writes back only when a coordinate was
		// outside, so a transform already inside is left untouched.
		if(LimitMoveV3.x > 50){LimitMoveV3.x = 50;IsLimitMove = true;}
		else if(LimitMoveV3.x < -50){LimitMoveV3.x = -50;IsLimitMove = true;}
		if(LimitMoveV3.z > 70){LimitMoveV3.z = 70;IsLimitMove = true;}
		else if(LimitMoveV3.z < -203){LimitMoveV3.z = -203;IsLimitMove = true;}
		
		if(IsLimitMove)
			theTF.position = LimitMoveV3;
	}

	bool isShark;
	public   void cameraShark(Vector3 move)
	{
		if(!isShark)
		{
			isShark=true;
			mainCamera.transform.DOShakePosition(0.15f, 1.1f,10,90, false).OnComplete(()=>{isShark=false;});//震动
		}
	}


	public void cameraDown(int i,Vector3 move)
	{
		if(Player.Self._StateEnum==Player.StateEnum.Skill)return;
		StartCoroutine (delay (i));

	}
	IEnumerator delay(int i)
	{
		yield return new WaitForSeconds(Player.Self._Attacks [i].delay);
		if(willfollow)
		{
			willfollow=false;
			// Four yoyo loops go forward, back, forward and back, ending where they began;
			// following resumes only in OnComplete.
			ThisTF.DOMove(ThisTF.position + Vector3.forward*Player.Self._Attacks [i].cameraSharkscale,Player.Self._Attacks [i].cameraSharkSpeed,false).SetLoops(4,LoopType.Yoyo).OnComplete(()=>{willfollow=true;});//摄像机震动
		}
	}
	bool willNear;
	/// <summary>
	/// 摄像机面前存在怪物靠近一些
	/// </summary>
	public void cameraNear()
	{
		if(willNear==false)//未靠近情况下
		{
			willNear=true;
			Camera.main.DOFieldOfView(27,0.1f).SetLoops(2,LoopType.Yoyo).OnComplete(()=>{willNear=false;});

		}
	}
}
