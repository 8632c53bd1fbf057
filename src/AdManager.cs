/*
 * Keeps one lazily created registry of ad platforms keyed by AdEnum and fans each request out
 * across them. AddAdPlantform creates and initialises a platform and wires its callbacks to
 * private forwarders, which re-raise them as public events, so listeners subscribe once to the
 * manager rather than to each platform. Load calls go to every platform, readiness checks succeed
 * if any platform is ready, and show calls pick one ready platform at random. An ad-removal flag
 * is persisted in PlayerPrefs and restored when the instance is built.
 */
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using System;

public class AdManager
{
    private static AdManager instance;

    private const string REMOVE_AD_KEY = "REMOVE_AD_KEY";

    /// <summary>
    /// Holds one platform per AdEnum value; AddAdPlantform ignores a key that is already present.
    /// </summary>
    Dictionary<AdEnum, AdBase> adDic;

    AdManager()
    {
        adDic = new Dictionary<AdEnum, AdBase>();

        // Only the presence of the key matters, not its stored value, so the flag survives
        // restarts once RemoveVideoAd has run.
        if (PlayerPrefs.HasKey(REMOVE_AD_KEY))
        {
            RemoveAd = true;
        }
        else
        {
            RemoveAd = false;
        }


    }

    public bool RemoveAd { get; private set; }

    public bool UseAd { get { return PlatformController.instance.UseAd; } }

    /// <summary>
    /// The instance is created on first access and reused afterwards, so the PlayerPrefs check in
    /// the constructor runs only once.
    /// </summary>
    public static AdManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AdManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Sets the flag and writes the key, so the next construction reads RemoveAd as true; nothing
    /// here deletes the key.
    /// </summary>
    public void RemoveVideoAd()
    {
        RemoveAd = true;
        PlayerPrefs.SetString(REMOVE_AD_KEY, REMOVE_AD_KEY);
    }

    public void AddAdPlantform(AdEnum adEnum, object obj)
    {
        if (adDic.ContainsKey(adEnum))
        {
            return;
        }

        // Any AdEnum value, not only UnityAd, produces an Ad_UnityAd initialised with obj.
        AdBase ad_base = null;
        if (adEnum == AdEnum.UnityAd)
        {
            ad_base = new Ad_UnityAd();
            ad_base.Init(obj);
        }
        else
        {
            ad_base = new Ad_UnityAd();
            ad_base.Init(obj);
        }
        // Handlers are wired before the platform is stored, so every registered platform reports
        // through the manager's forwarders.
        ad_base.SetHandleInterstitialAdsIsLoaded(OnHandleIntersitialAdIsLoad);
        ad_base.SetHandleInterstitialAdClosed(OnHandleIntersitialAdClosed);

        ad_base.SetHandleRewardBasedVideoIsLoaded(OnHandleRewardBasedVideoIsLoaded);
        ad_base.SetHandleRewardVideoOpenAction(OnHandleRewardVideoOpenAction);
        ad_base.SetHandleRewardBasedVideoRewarded(OnHandleRewardBasedVideoRewarded);

        adDic.Add(adEnum, ad_base);
    }

    event Action handleRewardBasedVideoIsLoaded;
    public event Action HandleRewardBasedVideoIsLoaded
    {
        add
        {
            this.handleRewardBasedVideoIsLoaded += value;
        }
        remove
        {
            this.handleRewardBasedVideoIsLoaded -= value;
        }
    }
    event Action handleRewardVideoOpenAction;
    public event Action HandleRewardVideoOpenAction
    {
        add
        {
            this.handleRewardVideoOpenAction += value;
        }
        remove
        {
            this.handleRewardVideoOpenAction -= value;
        }
    }
    event Action<string, double, object> handleRewardBasedVideoRewarded;
    public event Action<string, double, object> HandleRewardBasedVideoRewarded
    {
        add
        {
            this.handleRewardBasedVideoRewarded += value;
        }
        remove
        {
            this.handleRewardBasedVideoRewarded -= value;
        }
    }

    public void LoadRewardVideoAd()
    {
        foreach (AdBase item in adDic.Values)
        {
            item.LoadRewardedVideoAds(null);
        }
    }

    /// <summary>
    /// Returns true as soon as any platform has a ready rewarded video, and false when no platforms
    /// are registered.
    /// </summary>
    public bool IsLoadRewardVideoAd()
    {
        foreach (AdBase item in adDic.Values)
        {
            if (item.RewardBasedVideoIsLoaded())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Tries platforms in random order until one is ready, shows it and stops, so at most one ad
    /// plays per call. For example, with three platforms indexList starts as [0,1,2].
    /// Random.Range(0,3) yields 1, which is not ready, so it is removed, leaving [0,2].
    /// Random.Range(0,2) then yields position 1, which is index 2; that platform is ready and is
    /// shown. If no platform is ready or none is registered, nothing happens.
    /// </summary>
    public void ShowRewardVideoAd()
    {
        List<AdBase> adList = new List<AdBase>();
        List<int> indexList = new List<int>();
        int index = 0;

        foreach (AdBase item in adDic.Values)
        {
            adList.Add(item);
            indexList.Add(index);
            index += 1;
        }

        while (indexList.Count > 0)
        {
            // The integer Random.Range excludes its upper bound, so the position is always valid.
            // Remove below deletes by value, which works because each index appears once.
            index = indexList[UnityEngine.Random.Range(0, indexList.Count)];
            if (adList[index].RewardBasedVideoIsLoaded())
            {
                adList[index].ShowRewardVideoAds();
                break;
            }
            indexList.Remove(index);
        }
    }

    /// <summary>
    /// The forwarders re-raise a platform callback only when at least one listener is subscribed,
    /// because invoking a null delegate would throw.
    /// </summary>
    void OnHandleRewardBasedVideoRewarded(string type, double reward, object obj)
    {
        if (handleRewardBasedVideoRewarded != null)
        {
            handleRewardBasedVideoRewarded(type, reward, obj);
        }
    }

    void OnHandleRewardBasedVideoIsLoaded()
    {
        if (handleRewardBasedVideoIsLoaded != null)
        {
            handleRewardBasedVideoIsLoaded();
        }
    }

    void OnHandleRewardVideoOpenAction()
    {
        if (handleRewardVideoOpenAction != null)
        {
            handleRewardVideoOpenAction();
        }
    }

    event Action handleInterstitialAd;
    public event Action HandleInterstitialAd
    {
        add
        {
            this.handleInterstitialAd += value;
        }
        remove
        {
            this.handleInterstitialAd -= value;
        }
    }
    event Action handleInterstitialAdIsLoaded;
    public event Action HandleInterstitialAdIsLoaded
    {
        add
        {
            this.handleInterstitialAdIsLoaded += value;
        }
        remove
        {
            this.handleInterstitialAdIsLoaded -= value;
        }
    }

    public void LoadIntersitialAd()
    {
        foreach (AdBase item in adDic.Values)
        {
            item.LoadInterstitialAds(null);
        }
    }

    public bool IsLoadIntersitialAd()
    {
        foreach (AdBase item in adDic.Values)
        {
            if (item.InterstitialAdsIsLoaded())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Uses the same random selection as ShowRewardVideoAd, applied to interstitial readiness.
    /// </summary>
    public void ShowIntersitialAd()
    {
        List<AdBase> adList = new List<AdBase>();
        List<int> indexList = new List<int>();
        int index = 0;

        foreach (AdBase item in adDic.Values)
        {
            adList.Add(item);
            indexList.Add(index);
            index += 1;
        }

        while (indexList.Count > 0)
        {
            index = indexList[UnityEngine.Random.Range(0, indexList.Count)];
            if (adList[index].InterstitialAdsIsLoaded())
            {
                adList[index].ShowInterstitialAds();
                break;
            }
            indexList.Remove(index);
        }
    }

    void OnHandleIntersitialAdClosed()
    {
        if (handleInterstitialAd != null)
        {
            handleInterstitialAd();
        }
    }

    void OnHandleIntersitialAdIsLoad()
    {
        if (handleInterstitialAdIsLoaded != null)
        {
            handleInterstitialAdIsLoaded();
        }
    }
}
