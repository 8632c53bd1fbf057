/*
 * Checks the shop: upgrade prices and their effects, coin and remove-ad purchases under each store
 * answer, rewarded videos, and the coin label language. UnityPurchasing.answer sets how the store
 * replies; tests that set it to null get paid purchases. Relaunch keeps PlayerPrefs, so a test can
 * check what survives the next launch.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests : Launch
{
    [Fact]
    public void ShopOpensWithTheFirstPriceAndCloses()
    {
        Run("click shop");
        Assert.True(Shown("Shop") && Shown("Purchase") && Shown("RemoveAd") && Shown("WatchAd"));
        Assert.Equal("500 Coins", Text("SpeedPrice"));
        Assert.Equal("Coins : 0", Text("ShopCoins"));
        Run("click close");
        Assert.False(Shown("Shop"));
    }

    [Fact]
    public void UpgradesShareOneRisingPriceThatIsKept()
    {
        // The three upgrades spend 2180 of 3000, leaving 820. This fits one price shared by all
        // upgrades that rises by 1.4 each time: 500 + 700 + 980. The fourth price is then 980 ×
        // 1.4 = 1372.
        Data.SetPlayerMoney(3000);
        Run("click shop", "click speed", "click power", "click close", "click shop", "click recovery");
        Assert.Equal(820, Data.PlayerMoney);
        Assert.Equal("Coins : 820", Text("ShopCoins"));
        Assert.Equal("820", Text("Money"));
        Relaunch();
        Run("click shop");
        Assert.Equal("1372 Coins", Text("PowerPrice"));
        // One upgrade each raises speed from 0.03 to 0.032 and sets the other two values, and all
        // of them last after a relaunch.
        Assert.Equal(0.032f, Data.PlayerSpeed, 5);
        Assert.Equal(1.32f, Data.MaxTimeBack, 5);
        Assert.Equal(0.0015f, Data.RecoverSpeed, 5);
    }

    [Fact]
    public void TooFewCoinsBuyNothing()
    {
        // 499 is one coin short of the first price, so no upgrade is bought and the price does not
        // rise.
        Data.SetPlayerMoney(499);
        Run("click shop", "click speed", "click power", "click recovery");
        Assert.Equal(499, Data.PlayerMoney);
        Assert.Equal(0.03f, Data.PlayerSpeed);
        Assert.Equal("500 Coins", Text("RecoveryPrice"));
    }

    [Fact]
    public void TheStoreAnswersUnpaid()
    {
        // By default the store declines payment, so no coins are added and the remove-ad button
        // stays.
        Run("click shop", "click coins", "click lots", "click removead");
        Assert.Equal(0, Data.PlayerMoney);
        Assert.True(Shown("RemoveAd"));
        Assert.Contains("Purchase Fail + PaymentDeclined", log.ToString());
    }

    [Fact]
    public void PaidPurchasesAddCoinsAndRemoveAdsForTheNextLaunch()
    {
        UnityPurchasing.answer = null;
        // Paid, the two coin packs give 28000 together, and removing ads lasts after a relaunch.
        Run("click shop", "click coins", "click lots", "click removead");
        Assert.Equal(28000, Data.PlayerMoney);
        Assert.False(Shown("RemoveAd"));
        Relaunch();
        Run("click shop");
        Assert.False(Shown("RemoveAd"));
        Assert.True(AdManager.Instance.RemoveAd);
    }

    [Fact]
    public void ADuplicateRemoveAdPurchaseRemovesAdsAndNothingElse()
    {
        // A duplicate transaction counts as owning remove-ad but adds no coins.
        UnityPurchasing.answer = PurchaseFailureReason.DuplicateTransaction;
        Run("click shop", "click coins");
        Assert.True(Shown("RemoveAd"));
        Run("click removead");
        Assert.False(Shown("RemoveAd"));
        Assert.True(AdManager.Instance.RemoveAd);
        Assert.Equal(0, Data.PlayerMoney);
    }

    [Fact]
    public void AReloadedSceneGrantsEachPurchaseAndRewardOnce()
    {
        UnityPurchasing.answer = null;
        Run("click shop");
        // The old menu and shop are torn down and copies made, as a scene reload would do. One
        // coin pack plus one 500-coin video then gives 4500, so each is granted once.
        Engine.Call(S.Get<StartButton>("Menu"), "OnDestroy");
        Engine.Call(S.Get<StoreUI>("Shop"), "OnDestroy");
        Object.Instantiate(S.Objects["Menu"]);
        StoreUI store = Object.Instantiate(S.Objects["Shop"]).GetComponent<StoreUI>();
        Run("frames 1");
        store.OnClickBuyCoins();
        store.OnClickWatchAd();
        Assert.Equal(4500, Data.PlayerMoney);
    }

    [Fact]
    public void NoStorePlatformHidesTheRealMoneyButtons()
    {
        // With no store platform, the buttons that cost real money are hidden.
        Engine.Set(PlatformController.instance, "iapEnum", IapEnum.None);
        Run("click shop");
        Assert.False(Shown("Purchase") || Shown("RemoveAd"));
    }

    [Fact]
    public void RewardedVideosPay500FromTheShopAndTheMenu()
    {
        // The shop video pays 500 and hides its button. The game-over video pays another 500.
        Run("click shop", "click watchad");
        Assert.Equal("Coins : 500", Text("ShopCoins"));
        Assert.False(Shown("WatchAd"));
        Run("click close");
        PlayToGameOver();
        Assert.True(Shown("WatchVideo"));
        Run("click video");
        Assert.Equal(1000, Data.PlayerMoney);
        Assert.Equal("1000", Text("Money"));
    }

    [Fact]
    public void WithAdsOffNoVideoIsOffered()
    {
        // With ads off, neither video button shows and pressing them pays nothing.
        Engine.Set(PlatformController.instance, "useAd", false);
        PlayToGameOver();
        Run("click video", "click shop", "click watchad");
        Assert.False(Shown("WatchVideo") || Shown("WatchAd"));
        Assert.Equal(0, Data.PlayerMoney);
        Assert.False(AdManager.Instance.IsLoadRewardVideoAd());
    }

    [Fact]
    public void TestSampleButtonsDriveTheAdManager()
    {
        bool closed = false;
        AdManager.Instance.HandleInterstitialAd += () => closed = true;
        // The reward video pays 500, and closing the interstitial calls the added handler.
        Run("gui Add Ad Platform", "gui Load Reward Video Ad", "gui Show Reward Video Ad", "gui Load Interstitial Ad", "gui Show Interstitial Ad");
        Assert.Contains("SDLFKJDF", log.ToString());
        Assert.Contains("Ad video: Finished", log.ToString());
        Assert.Equal(500, Data.PlayerMoney);
        Assert.True(closed);
    }

    [Fact]
    public void TheCoinLabelFollowsTheSystemLanguage()
    {
        // Under Simplified Chinese, the price label uses the local word for coins.
        Application.systemLanguage = SystemLanguage.ChineseSimplified;
        Run("click shop");
        Assert.Equal("500 金幣", Text("SpeedPrice"));
    }
}
