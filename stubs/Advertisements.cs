// Stand-in for Unity Ads (UnityEngine.Advertisements), which no registry serves: only the members that
// Ad_UnityAd calls. After Initialize the "rewardedVideo" and "video" placements are ready, and a show of
// a ready placement reports Finished to its options' callback.
using System;

namespace UnityEngine.Advertisements
{
    public enum PlacementState
    {
        NotAvailable,
        Ready
    }

    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        private static string gameId;

        public static void Initialize(string gameId)
        {
            Advertisement.gameId = gameId;
        }

        public static PlacementState GetPlacementState(string placementId)
        {
            return gameId != null && (placementId == "rewardedVideo" || placementId == "video") ? PlacementState.Ready : PlacementState.NotAvailable;
        }

        public static void Show(string placementId, ShowOptions showOptions = null)
        {
            ShowResult result = GetPlacementState(placementId) == PlacementState.Ready ? ShowResult.Finished : ShowResult.Failed;
            Debug.Log("Ad " + placementId + ": " + result);
            if (showOptions != null && showOptions.resultCallback != null)
            {
                showOptions.resultCallback(result);
            }
        }
    }
}
