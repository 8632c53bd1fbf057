/*
 * Defines the common contract an ad platform implements for loading, checking and showing rewarded
 * videos and interstitials, plus the callback slots it fires. A coordinator installs callbacks
 * through the setters, and the subclass invokes the protected delegates when its SDK reports
 * loads, opens, rewards or closes.
 */
using UnityEngine;

public abstract class AdBase
{
    /// <summary>
    /// Each slot holds one delegate, and a setter call replaces it rather than adding to it. A slot
    /// that is never set stays null, so any invoker must check it first.
    /// </summary>
    protected System.Action rewardVideoLoadedAction;
    protected System.Action rewardVideoOpenAction;
    protected System.Action<string, double, object> rewardVideoAction;
    protected System.Action interstitialAdLoadedAction;
    protected System.Action interstitialAdClosedAction;


    public abstract void Init(object obj);
    public abstract void LoadRewardedVideoAds(object obj);
    public abstract bool RewardBasedVideoIsLoading();
    public abstract bool RewardBasedVideoIsLoaded();
    public abstract bool ShowRewardVideoAds();
    public abstract void LoadInterstitialAds(object obj);
    public abstract bool InterstitialAdsIsLoading();
    public abstract bool InterstitialAdsIsLoaded();
    public abstract bool ShowInterstitialAds();

    public virtual void SetHandleRewardBasedVideoIsLoaded(System.Action action)
    {
        rewardVideoLoadedAction = action;
    }

    public virtual void SetHandleRewardVideoOpenAction(System.Action action)
    {
        rewardVideoOpenAction = action;
    }

    public virtual void SetHandleRewardBasedVideoRewarded(System.Action<string, double, System.Object> action)
    {
        rewardVideoAction = action;
    }
    
    public virtual void SetHandleInterstitialAdClosed(System.Action action)
    {
        interstitialAdClosedAction = action;
    }

    public virtual void SetHandleInterstitialAdsIsLoaded(System.Action action)
    {
        interstitialAdLoadedAction = action;
    }
    
}
