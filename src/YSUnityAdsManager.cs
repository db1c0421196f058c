/*
 * Wraps Unity Ads for a plain video and a rewarded video using the "rewardedVideo" placement. It
 * extends YSAdManager and exposes itself through a static Instance. Each Show method returns false
 * and shows nothing when its placement is not ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class YSUnityAdsManager : YSAdManager
{
    public static YSUnityAdsManager Instance;

    /************************
    mono funcs
    ************************/
    protected new void Awake()
    {
        base.Awake();
        Instance = this;
    }

    /************************
    public funcs
    ************************/
    public bool IsReadyNormalVideoAd()
    {
        return Advertisement.IsReady();
    }

    public bool ShowNormalVideoAd()
    {
        if (IsReadyNormalVideoAd())
        {
            Advertisement.Show();
            return true;
        }

        return false;
    }

    public bool IsReadyRewardVideoAd()
    {
        return Advertisement.IsReady("rewardedVideo");
    }

    public bool ShowRewardVideoAd(AdCallback callback)
    {
        if (IsReadyRewardVideoAd())
        {
            // Clearing before adding leaves only the latest callback, so a callback from an
            // earlier request is not run for this ad.
            OnRewardVideoAdFinished = null;
            OnRewardVideoAdFinished += callback;

            var options = new ShowOptions { resultCallback = RewardVideoAdResultHandler };
            Advertisement.Show("rewardedVideo", options);

            return true;
        }

        return false;
    }

    /************************
    Event handler
    ************************/
    void RewardVideoAdResultHandler(ShowResult result)
    {
        switch (result)
        {
            // Only a finished view invokes the reward callback; skipped and failed results do
            // nothing.
            case ShowResult.Finished:
                // 광고 보상 지급
                if (OnRewardVideoAdFinished != null)
                {
                    OnRewardVideoAdFinished();
                }
                
                break;
            case ShowResult.Skipped:
                // 광고 스킵 처리
                break;
            case ShowResult.Failed:
                // 광고 시청 실패 처리
                break;
        }
    }
}
