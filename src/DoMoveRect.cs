/*
 * Each time it is enabled, waits delay seconds and then tweens the RectTransform's anchored
 * position linearly to GoalV3, optionally looping and ignoring time scale. Disabling kills the
 * tween and snaps back to the start position, so every enable replays from the same point.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class DoMoveRect : MonoBehaviour
{
	private RectTransform ThisTF;

	private Vector3 InitV3;

	public Vector3 GoalV3;

	public bool IsLoop;

	public LoopType loopType;

	public bool isUnscaled;

	public float delay;

	public float Time = 1f;

	private void Awake()
	{
		ThisTF = transform.GetComponent<RectTransform>();
		// The start position is captured once here, so OnDisable always restores this position
		// rather than wherever the rect was last placed.
		InitV3 = ThisTF.anchoredPosition3D;
	}

	private void OnEnable()
	{
		StartCoroutine(domove());
	}

	private void OnDisable()
	{
		ThisTF.DOKill(false);
		ThisTF.anchoredPosition3D = InitV3;
	}

	private IEnumerator domove()
	{
		yield return new WaitForSeconds(delay);
		Tweener tweener = ThisTF.DOAnchorPos3D(GoalV3, Time, false).SetEase(Ease.Linear);
		if (IsLoop)
		{
			// A loop count of -1 repeats without end until OnDisable kills the tween.
			tweener.SetLoops(-1, loopType);
		}
		if (isUnscaled)
		{
			tweener.SetUpdate(true);
		}
	}
}
