/*
 * Forwards each recording, replay, service and sharing button press to the YSEveryPlayManager
 * singleton. The panel keeps no state of its own, and each handler makes a single call.
 */
using UnityEngine;

public class YSEveryPlayPanel : MonoBehaviour
{
	public static YSEveryPlayPanel Instance;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void OnStartRecordingButtonClicked()
	{
		YSEveryPlayManager.Instance.StartRecording();
	}

	public void OnStopRecordingButtonClicked()
	{
		YSEveryPlayManager.Instance.StopRecording();
	}

	public void OnShowEveryPlayServiceButtonClicked()
	{
		YSEveryPlayManager.Instance.ShowService();
	}

	public void OnPlayLastRecordingButtonClicked()
	{
		YSEveryPlayManager.Instance.PlayLastRecording();
	}

	public void OnShowSharingModalButtonClicked()
	{
		YSEveryPlayManager.Instance.ShowSharingModal();
	}
}
