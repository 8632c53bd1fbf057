/*
 * Adapts the Unity Ads Advertisement API to AdBase, using the placement "rewardedVideo" for
 * rewarded ads and "video" for interstitials. Readiness is read from each placement's state.
 * Showing passes a result callback that turns the outcome into the base class's reward or closed
 * delegate.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Ad_UnityAd : AdBase
{
    public Ad_UnityAd()
    {
    }

    /// <summary>
    /// The object's string form is used as the game ID, so obj must be non-null or ToString throws.
    /// </summary>
    public override void Init(object obj)
    {
        Advertisement.Initialize(obj.ToString());
    }

    /// <summary>
    /// Does nothing; RewardBasedVideoIsLoaded depends only on the placement state.
    /// </summary>
    public override void LoadRewardedVideoAds(object obj)
    {

    }

    public override bool RewardBasedVideoIsLoading()
    {
        return true;
    }

    public override bool RewardBasedVideoIsLoaded()
    {
        if (Advertisement.GetPlacementState("rewardedVideo") == PlacementState.Ready)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true once the show is requested, not when the ad finishes; the reward arrives later
    /// through HandleShowResult.
    /// </summary>
    public override bool ShowRewardVideoAds()
    {
        if (RewardBasedVideoIsLoaded())
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show("rewardedVideo", options);
            return true;
        }
        return false;
    }

    private void HandleShowResult(ShowResult result)
    {
        // Only a finished view pays out, with the result name as the type, a fixed 500 as the
        // amount and no extra data. Skipped or failed views give nothing.
        if (result == ShowResult.Finished)
        {
            if (rewardVideoAction != null)
            {
                rewardVideoAction(result.ToString(), 500, null);
            }

        }
    }

    public override void LoadInterstitialAds(object obj)
    {

    }

    public override bool InterstitialAdsIsLoading()
    {
        return true;
    }

    public override bool InterstitialAdsIsLoaded()
    {
        if (Advertisement.GetPlacementState("video") == PlacementState.Ready)
        {
            return true;
        }
        return false;
    }

    public override bool ShowInterstitialAds()
    {
        if (InterstitialAdsIsLoaded())
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleInterstitialShowResult;
            Advertisement.Show("video", options);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Whatever the result, the interstitial is over, so the closed handler lets its listeners resume.
    /// </summary>
    private void HandleInterstitialShowResult(ShowResult result)
    {
        if (interstitialAdClosedAction != null)
        {
            interstitialAdClosedAction();
        }
    }
}
