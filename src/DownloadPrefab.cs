/*
 * Each enable starts fetching an asset bundle from PathURL and loads the asset named "Scene" from
 * it. The bundle's cached copy is keyed by Data.Self.nextVersion.
 */
using UnityEngine;
using System.Collections;

public class DownloadPrefab : MonoBehaviour
{
    public string PathURL;
	
    void OnEnable()
    {
        StartCoroutine(LoadMainGameObject(PathURL));
    }

    IEnumerator LoadMainGameObject(string path)
    {
		// LoadFromCacheOrDownload reuses a cached bundle whose version number matches, and
		// downloads otherwise.
		WWW bundle = WWW.LoadFromCacheOrDownload(PathURL, Data.Self.nextVersion);	
        yield return bundle;
        if (bundle.error != null)
            yield break;
        Object sceneAsset = bundle.assetBundle.Load("Scene");
        // Unload(false) frees the bundle but keeps assets already loaded from it.
        bundle.assetBundle.Unload(false);
    }

    IEnumerator LoadALLGameObject(string path)
    {
		// Downloads without the version cache, then instantiates the "Scene" asset before
		// unloading the bundle.
		WWW bundle = new WWW(path);
        yield return bundle;
        if (bundle.error != null)
            yield break;
        Object sceneAsset = bundle.assetBundle.Load("Scene");
        yield return Instantiate(sceneAsset);
		bundle.assetBundle.Unload(false);
	}
}
