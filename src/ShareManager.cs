using System;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Shares the game's store link through Facebook, initialising the SDK first when it is not yet.
/// </summary>
public class ShareManager
{
    private const string STORE_LINK = "https://play.google.com/store/apps/details?id=com.galdevex.game";

    public void Share()
    {
        if (FB.IsInitialized)
        {
            ShareLink();
        }
        else
        {
            FB.Init(ShareLink);
        }
    }

    private void ShareLink()
    {
        FB.ShareLink(new Uri(STORE_LINK), callback: (result) =>
        {
            Debug.Log("Share: " + result.RawResult);
        });
    }
}
