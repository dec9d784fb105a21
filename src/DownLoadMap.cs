/*
 * Downloads the update package when enabled and reports progress in the shared tip text. Update
 * shows the percentage while a request exists. When the request finishes, the coroutine either
 * stores the new version in PlayerPrefs or reports failure, clears the request and deactivates
 * this object, and SetFalse hides the tip two seconds later.
 */
using System.Collections;
using UnityEngine;

public class DownLoadMap : MonoBehaviour
{
	public WWW downloadWWW;

	private void OnEnable()
	{
		SetDataUpdate();
	}

	private void Update()
	{
		if (downloadWWW != null)
		{
			// Error text from Update; the coroutine reports and closes when the request finishes.
			if (downloadWWW.error != null)
			{
				NormalInterface.self.tip.text = "下载更新包失败";
				Invoke("SetFalse", 2f);
			}
			else
			{
				// Progress runs from 0 to 1, so 0.42 is shown as 42%.
				NormalInterface.self.tip.text = "更新包正在下载中..." + (int)(downloadWWW.progress * 100f) + "%";
			}
		}
	}

	public void SetDataUpdate()
	{
		// Guard so that enabling again while a request is in flight does not start a second
		// download.
		if (downloadWWW == null)
		{
			StartCoroutine(StartUpdate());
		}
	}

	private IEnumerator StartUpdate()
	{
		// The cached copy is keyed by address and nextVersion, so a version already downloaded can
		// load from the cache.
		downloadWWW = WWW.LoadFromCacheOrDownload(Data.Self.address, Data.Self.nextVersion);
		NormalInterface.self.tip.text = "更新包正在下载中......";
		yield return downloadWWW;
		if (downloadWWW.error == null)
		{
			Data.Self.curVersion = Data.Self.nextVersion;
			NormalInterface.self.tip.text = "下载更新包成功";
			PlayerPrefs.SetInt("curVersion", Data.Self.curVersion);
			Invoke("SetFalse", 2f);
		}
		else
		{
			NormalInterface.self.tip.text = "下载更新包失败";
			Invoke("SetFalse", 2f);
		}
		// The request is cleared so that the next enable starts a fresh download.
		downloadWWW = null;
		gameObject.SetActive(false);
	}

	private void SetFalse()
	{
		NormalInterface.self.tip.gameObject.SetActive(false);
	}
}
