/*
 * Holds per-build platform settings: the in-app purchase store, whether ads are used, and the
 * Unity Ads game id. They live on a prefab that is loaded from Resources the first time instance
 * is read. The values are set in the inspector and exposed read-only.
 */
using UnityEngine;

public enum IapEnum
{
    /// <summary>
    /// None makes StoreUI hide its purchase and remove-ad buttons.
    /// </summary>
    None,Google,Apple,Test
}

public class PlatformController : MonoBehaviour
{
    private static PlatformController i;
    public static PlatformController instance
    {
        get
        {
            if (i == null)
            {
                // Creates the copy on first access; a destroyed copy compares equal to null under
                // Unity's rules, so the next access creates a new one.
                i = Instantiate<GameObject>(Resources.Load<GameObject>("Controller/PlatformController")).GetComponent<PlatformController>();
            }
            return i;
        }
    }


    [SerializeField]
    private IapEnum iapEnum;

    [SerializeField]
    private bool useAd = true;

    [SerializeField]
    private string unityAdsGameId;

    public bool UseAd
    {
        get
        {
            return useAd;
        }
    }

    public string UnityAdsGameId
    {
        get
        {
            return unityAdsGameId;
        }
    }

    public IapEnum IapEnum
    {
        get
        {
            return iapEnum;
        }
    }
}
