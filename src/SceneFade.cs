/*
 * Runs one tutorial step transition when enabled. It fades blackscene to opaque, and then it
 * either ends the tutorial at the last guide point and loads the "kong" scene, or it hides the
 * previous guide point, advances Data.guideCount and fades back in. The fade-in can wait
 * keepblacktime while a black-screen text shows, and the object deactivates itself once the screen
 * is clear.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class SceneFade : MonoBehaviour
{
	public float time;

	public float keepblacktime;

	public bool IstoScene;

	public int guidePoint;

	public bool isguiade;

	public int text;

	public bool willkeepblack;

	private void OnEnable()
	{
		if (isguiade)
		{
			// Only guide objects set this here; the others rely on the count left by an earlier
			// step, which the non-scene branch below reads.
			Data.guideCount = guidePoint;
		}
		screenDofade();
	}

	public void screenDofade()
	{
		// At the last guide point, the guide UI is hidden before the fade begins rather than after
		// it.
		if (guidePoint >= NpcWave.npcWave.guiderPoints.Length - 1)
		{
			UIManager.Self.GuideUI.SetActive(false);
		}

		UIManager.Self.blackscene.DOFade(1f, time).OnComplete(() =>
		{
			// Last guide point: leave the tutorial and return to the main UI
			if (guidePoint >= NpcWave.npcWave.guiderPoints.Length - 1)
			{
				UIManager.Self.leaveBt.SetActive(false);
				UIManager.Self.mainUI.SetActive(true);
				// The overlay is made transparent by hand because the scene loads without a
				// fade-out.
				UIManager.Self.blackscene.color = new Color(0f, 0f, 0f, 0f);
				UIManager.Self.Fightui.SetActive(false);
				UIManager.Self.GuideUI.SetActive(false);
				PlayerPrefs.SetInt("isFirst", 1);
				UIManager.Self.animatests[4].SetActive(true);
				UIManager.Self.animatests[0].SetActive(false);
				UIManager.Self.animatests[1].SetActive(false);
				UIManager.Self.animatests[2].SetActive(false);
				UIManager.Self.animatests[3].SetActive(false);
				AudioManager.self.Bgm.Stop();
				AudioManager.self.Bgm.clip = AudioManager.self.UIBGM;
				Application.LoadLevel("kong");
				return;
			}

			Data.GameRun = true;
			if (IstoScene)
			{
				// This branch needs guidePoint to be at least 1, because it hides the point at
				// guidePoint - 1.
				NpcWave.npcWave.guiderPoints[guidePoint - 1].SetActive(false);
				Data.guideCount = guidePoint + 1;
				UIManager.Self.GuideUI.SetActive(true);
				if (willkeepblack)
				{
					StartCoroutine(delay());
				}
				else
				{
					UIManager.Self.blackscene.DOFade(0f, time).OnComplete(() =>
					{
						gameObject.SetActive(false);
					});
				}
			}
			else
			{
				NpcWave.npcWave.guiderPoints[Data.guideCount - 1].SetActive(false);
				Data.guideCount = guidePoint + 1;
				UIManager.Self.Fightui.SetActive(false);
				// The earlier return ensures guidePoint < Length - 1, so guidePoint + 1 is a valid
				// index; with guidePoint 2, point 3 is activated.
				NpcWave.npcWave.guiderPoints[Data.guideCount].SetActive(true);
				if (willkeepblack)
				{
					StartCoroutine(delay());
				}
				else
				{
					UIManager.Self.blackscene.DOFade(0f, time).OnComplete(() =>
					{
						gameObject.SetActive(false);
					});
				}
			}
		});
	}

	/// <summary>
	/// Keeps the screen black with text number text shown for keepblacktime seconds, then fades
	/// back in and deactivates.
	/// </summary>
	private IEnumerator delay()
	{
		UIManager.Self.blackscenetexts[text].SetActive(true);
		yield return new WaitForSeconds(keepblacktime);
		UIManager.Self.blackscenetexts[text].SetActive(false);
		UIManager.Self.blackscene.DOFade(0f, time).OnComplete(() =>
		{
			gameObject.SetActive(false);
		});
	}
}
