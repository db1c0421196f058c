/*
 * Registers itself as the shared instance in Awake and offers recording, playback and sharing
 * entry points plus recording event handlers. Every body here is empty, so calling any of them
 * changes nothing.
 */
using UnityEngine;

public class YSEveryPlayManager : MonoBehaviour
{
	#region Definitions
    
	#endregion

    #region Data

    public static YSEveryPlayManager Instance;

	#endregion

	void Awake()
    {
		Instance = this;
    }

    void Start()
    {
    }

	void OnDestroy()
	{
	}

    void OnReadyForRecording(bool enabled)
    {
    	if (enabled)
    	{
    	}
    	else
    	{
    	}
	}
    void OnRecordingStarted()
	{
    }
    void OnRecordingStopped()
    {
    }
    
    public void StartRecording()
    {
    }

    public void StopRecording()
    {
    }

    public void PauseRecording()
    {
    }

    public void ResumeRecording()
    {
    }

    public void ShowService()
    {
    }

    public void PlayLastRecording()
    {
    }

    public void ShowSharingModal()
    {
    }
}
