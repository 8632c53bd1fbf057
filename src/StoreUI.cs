/*
 * Runs the shop screen. It spends in-game coins on three upgrades that share one escalating price,
 * and sells coin packs and ad removal through IAPManager. It also offers a rewarded video. The
 * shared price is stored in PlayerPrefs and multiplied by about 1.4 after each upgrade is bought.
 * Purchase results come back through IAPManager callbacks and are matched by product id string to
 * grant coins or remove ads.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class StoreUI : MonoBehaviour
{
    /// <summary>
    /// Keeps the shared upgrade price across sessions; a missing key means the price starts at 500.
    /// </summary>
    private const string CURRENT_PRICE_KEY = "CURRENT_PRICE_KEY";
    /// <summary>
    /// All three upgrades share one price, so buying any one of them raises the price of the
    /// others.
    /// </summary>
    private int currentPrice = 0;

    [SerializeField]
    private Text[] priceText;

    [SerializeField]
    private Text currentMoney;

    [SerializeField]
    private GameObject purchaseButton;

    [SerializeField]
    private GameObject removeAdButton;

    [SerializeField]
    private GameObject watchVideoButton;

    private void Awake()
    {
        // Rebuilds the label from the event's money, prefixed with the localized "Coins" text.
        GameEvent.EventBase<NotifyPlayerMoneyChange>.AddEventListener((e) =>
        {
            if (currentMoney != null)
            {
                currentMoney.text = (Singleton<Localization>.instance.GetLable("Coins") + " : " + e.Money.ToString());
            }
        });


        // Handlers subscribe in Awake and are removed in OnDestroy, so a gone shop no longer answers.
        Singleton<IAPManager>.instance.HandlePurchaseSuc += OnHandlePurchaseSuc;
        Singleton<IAPManager>.instance.HandlePurchaseFail += OnHandlePurchaseFail;


        // Only later loads are caught here; OnEnable handles a video that is already loaded.
        if(AdManager.Instance.UseAd)
        {
            AdManager.Instance.HandleRewardBasedVideoIsLoaded += Instance_HandleRewardBasedVideoIsLoaded;
        }
        
        // With no store configured, both purchase buttons are hidden; otherwise remove-ad is shown
        // only while ads are still on.
        if(PlatformController.instance.IapEnum == IapEnum.None)
        {
            purchaseButton.SetActive(false);
            removeAdButton.SetActive(false);
        }
        else
        {
            removeAdButton.SetActive(!AdManager.Instance.RemoveAd);
            purchaseButton.SetActive(true);
        }




    }

    private void OnDestroy()
    {
        Singleton<IAPManager>.instance.HandlePurchaseSuc -= OnHandlePurchaseSuc;
        Singleton<IAPManager>.instance.HandlePurchaseFail -= OnHandlePurchaseFail;
        // Removed even when UseAd was false in Awake and nothing was added.
        AdManager.Instance.HandleRewardBasedVideoIsLoaded -= Instance_HandleRewardBasedVideoIsLoaded;
    }

    private void Instance_HandleRewardBasedVideoIsLoaded()
    {

        watchVideoButton.SetActive(true);
    }

    private void OnHandlePurchaseFail(string str, object reason)
    {
        // A duplicate transaction for the remove-ad product is handled like a success: the button
        // is hidden and video ads are removed.
        if(reason is PurchaseFailureReason)
        {
            PurchaseFailureReason r = (PurchaseFailureReason)reason;
            if(r == PurchaseFailureReason.DuplicateTransaction)
            {
                if(str == "com.galdevex.removead")
                {
                    removeAdButton.SetActive(false);
                    AdManager.Instance.RemoveVideoAd();
                }
            }
        }
        // Every failure is logged, including duplicates that were handled above.
        Debug.Log("Purchase Fail + " + reason.ToString());
    }

    private void OnHandlePurchaseSuc(string str, object obj)
    {

        if(str.Equals("com.galdevex.coins"))
        {
            // The two coin packs add 4000 and 24000 coins; any product id not listed here is
            // ignored.
            Singleton<GameData>.instance.SetPlayerMoney(Singleton<GameData>.instance.PlayerMoney + 4000);
        }
        else if(str.Equals("com.galdevex.alotofcoins"))
        {
            Singleton<GameData>.instance.SetPlayerMoney(Singleton<GameData>.instance.PlayerMoney + 24000);
        }
        else if(str.Equals("com.galdevex.removead"))
        {
            removeAdButton.SetActive(false);
            AdManager.Instance.RemoveVideoAd();
        }
    }

    private void OnEnable()
    {
        // A stored price is shown as it is; without one, the price starts at 500 and is saved at
        // once.
        if (PlayerPrefs.HasKey(CURRENT_PRICE_KEY))
        {
            currentPrice = PlayerPrefs.GetInt(CURRENT_PRICE_KEY);
            if (priceText != null)
            {
                foreach (var item in priceText)
                {
                    item.text = (currentPrice.ToString() + " " + Singleton<Localization>.instance.GetLable("Coins"));
                }

            }
        }
        else
        {
            currentPrice = 500;
            SetCurrentPrice();
        }

        if (currentMoney != null)
        {
            currentMoney.text = (Singleton<Localization>.instance.GetLable("Coins") + " : " + Singleton<GameData>.instance.PlayerMoney.ToString());
        }

        //检查广播是否可用
        if (AdManager.Instance.UseAd)
        {
            if (AdManager.Instance.IsLoadRewardVideoAd())
            {
                watchVideoButton.SetActive(true);
            }
            else
            {
                watchVideoButton.SetActive(false);
            }

        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnClickSpeedUp()
    {
        // The check uses <=, so having exactly enough coins buys the upgrade, e.g. 500 coins at
        // price 500 leaves 0.
        if(currentPrice <= Singleton<GameData>.instance.PlayerMoney)
        {
            Singleton<GameData>.instance.SetPlayerSpeed(0.002f);
            Singleton<GameData>.instance.SetPlayerMoney(Singleton<GameData>.instance.PlayerMoney - currentPrice);
            // The price rises only after a successful buy.
            AddPrice();
        }
    }

    public void OnClickPowerUp()
    {


        if (currentPrice <= Singleton<GameData>.instance.PlayerMoney)
        {
            Singleton<GameData>.instance.SetMaxTimeBack(0.12f);
            Singleton<GameData>.instance.SetPlayerMoney(Singleton<GameData>.instance.PlayerMoney - currentPrice);
            AddPrice();
        }
    }

    public void OnClickRecoverySpeedUp()
    {


        if (currentPrice <= Singleton<GameData>.instance.PlayerMoney)
        {
            Singleton<GameData>.instance.SetRecoverSpeed(0.0015f);
            Singleton<GameData>.instance.SetPlayerMoney(Singleton<GameData>.instance.PlayerMoney - currentPrice);
            AddPrice();
        }
    }

    /// <summary>
    /// Coins are granted later in OnHandlePurchaseSuc when the store reports success, not here.
    /// </summary>
    public void OnClickBuyCoins()
    {
        Singleton<IAPManager>.instance.Purchase("com.galdevex.coins", null);
        
    }

    public void OnClickBuyALotOfCoins()
    {
        Singleton<IAPManager>.instance.Purchase("com.galdevex.alotofcoins", null);

    }

    public void OnClickWatchAd()
    {
        // The button is hidden until the next video-loaded event.
        watchVideoButton.SetActive(false);
        AdManager.Instance.ShowRewardVideoAd();
    }

    

    public void OnRemoveAd()
    {
        Singleton<IAPManager>.instance.Purchase("com.galdevex.removead", null);
    }

    public void OnClickOpen()
    {
        gameObject.SetActive(true);
    }

    public void OnClickClose()
    {
        gameObject.SetActive(false);
    }

    private void AddPrice()
    {
        // Integer division drops the last digit before multiplying: 500 → 700 → 980 → 1372, then
        // 1372 / 10 = 137 gives 1918, not 1920.8.
        currentPrice = (currentPrice / 10) * 14 ;
        SetCurrentPrice();
    }

    private void SetCurrentPrice()
    {
        // Saves the price so it survives restarts, then writes it to every price label.
        PlayerPrefs.SetInt(CURRENT_PRICE_KEY, currentPrice);
        if (priceText != null)
        {
            foreach (var item in priceText)
            {
                item.text = (currentPrice.ToString() + " "+ Singleton<Localization>.instance.GetLable("Coins"));
            }

        }
    }
}
