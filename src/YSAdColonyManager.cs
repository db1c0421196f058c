/*
 * Wraps the AdColony plugin for rewarded video in one zone. Start configures the plugin and routes
 * its finish event to RewardVideoAdResultHandler, which runs the callback passed to the latest
 * ShowRewardVideoAd call.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSAdColonyManager : YSAdManager
{
	#region Definitions
    
	#endregion

    #region Data
	
	public static YSAdColonyManager Instance;
	
	public string m_adColonyAppId;
	public string m_zoneId;
	
	#endregion

	protected override void Awake()
    {
		base.Awake();
		
		Instance = this;
    }

	protected override void Start()
	{
		base.Start();
		
		AdColony.OnVideoFinished = RewardVideoAdResultHandler;
		AdColony.Configure("version:1.0,store:google", m_adColonyAppId, new string[] { m_zoneId });
	}

	public bool IsReadyRewardVideoAd()
	{
		return AdColony.IsVideoAvailable(m_zoneId);
	}

	public void ShowRewardVideoAd(AdCallback callback)
	{
		if (AdColony.IsVideoAvailable(m_zoneId))
		{
			// Clearing first leaves only this request's callback, so an earlier caller is not
			// rewarded again.
			OnRewardVideoAdFinished = null;
			OnRewardVideoAdFinished += callback;
			AdColony.ShowVideoAd(m_zoneId);
		}
		else
		{
		}
	}

	private void RewardVideoAdResultHandler(bool ad_was_shown)
	{
		// Runs the callback whether or not ad_was_shown is true.
		if (OnRewardVideoAdFinished != null)
        {
            OnRewardVideoAdFinished();
        }
	}
}
