/*
 * Forces a 720 by 1280 full-screen resolution in Awake; Start only waits one frame.
 */
using System.Collections;
using UnityEngine;

public class YSLoadingSceneManager : MonoBehaviour 
{
	void Awake()
	{
		Screen.SetResolution( 720, 1280, true );
	}

	IEnumerator Start()
	{
		yield return null;
	}
}
