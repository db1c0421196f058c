/*
 * Keeps downloaded asset bundles in a static dictionary keyed by URL, so any code can load an
 * asset by bundle URL and name once LoadAssetBundle has finished for that URL. LoadAssetBundle is
 * a coroutine that can write progress into a Text and records in a shared flag whether its latest
 * run succeeded. Callers poll IsAssetDownloadCompleted after each run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class YSAssetBundleManager
{
	#region Definitions

	public delegate void AssetCallBack(UnityEngine.Object obj);
    
	#endregion

	#region Data

	private static Dictionary<string, UnityEngine.WWW> bundleDictionary = new Dictionary<string, UnityEngine.WWW>();

	private static bool m_isAssetDownloadedCompleted;

	#endregion

	public static bool IsAssetDownloadCompleted
	{
		get
		{
			return m_isAssetDownloadedCompleted;
		}
	}

    public static IEnumerator LoadAssetBundle(string bundleUrl, int version, Text loadingText = null, string text = "")
    {
    	m_isAssetDownloadedCompleted = false;
        // Dropping any bundle already stored under this URL keeps the Dictionary.Add below from
        // failing on a duplicate key.
        UnloadAssetBundle(bundleUrl);
        while (!UnityEngine.Caching.ready)
            yield return null;
            
        UnityEngine.WWW assetWWW = null;
        assetWWW = UnityEngine.WWW.LoadFromCacheOrDownload(bundleUrl, version);

		// Loops until the download finishes or reports an error; with text "Loading", progress
		// 0.426 is shown as "Loading 42%".
		while (!assetWWW.isDone && string.IsNullOrEmpty(assetWWW.error))
        {
			yield return null;
			
            if (loadingText != null)
            {
                if (assetWWW.progress != 1f)
                {
                    loadingText.text = text + " " + ((int)(assetWWW.progress * 100f)).ToString() + "%";
                }
            }
        }

		if (assetWWW.error != null)
        {
            assetWWW.Dispose();
        }
        else
        {
        	m_isAssetDownloadedCompleted = true;
            bundleDictionary.Add(bundleUrl, assetWWW);
        }
    }

    public static bool IsAleadyLoadedAssetBundle(string bundleName)
    {
        return (bundleDictionary.ContainsKey(bundleName));
    }

    public static void UnloadAssetBundle(string bundleName)
    {
        if (!bundleDictionary.ContainsKey(bundleName))
        {
            return;
        }

        bundleDictionary[bundleName].assetBundle.Unload(true);
        bundleDictionary.Remove(bundleName);
    }

    public static void UnloadAllAssetBundles()
    {
        // Iterates over a copy of the keys, because removing from a Dictionary while enumerating
        // its Keys throws.
        foreach (string bundleName in new List<string>(bundleDictionary.Keys))
        {
            bundleDictionary[bundleName].assetBundle.Unload(true);
            bundleDictionary.Remove(bundleName);
        }
    }
    
    public static UnityEngine.Object LoadAsset(string bundleUrl, string assetName)
    {
        if (bundleDictionary.ContainsKey(bundleUrl))
            return bundleDictionary[bundleUrl].assetBundle.LoadAsset(assetName);
        // Returns null when no bundle is loaded for that URL, and also when the bundle has no
        // asset by that name.
        return null;
    }
}
