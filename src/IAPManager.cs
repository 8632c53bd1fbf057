using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Real-money purchases through Unity IAP. The store is set up with the shop's products unless the
/// platform has none, and each answer is raised as HandlePurchaseSuc or HandlePurchaseFail.
/// </summary>
public class IAPManager : IStoreListener
{
    private IStoreController controller;

    public event Action<string, object> HandlePurchaseSuc;

    /// <summary>
    /// Raised with the product id and the store's PurchaseFailureReason.
    /// </summary>
    public event Action<string, object> HandlePurchaseFail;

    public IAPManager()
    {
        if (PlatformController.instance.IapEnum == IapEnum.None)
        {
            return;
        }
        ConfigurationBuilder builder = new ConfigurationBuilder();
        builder.AddProduct("com.galdevex.coins", ProductType.Consumable);
        builder.AddProduct("com.galdevex.alotofcoins", ProductType.Consumable);
        builder.AddProduct("com.galdevex.removead", ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void Purchase(string id, object obj)
    {
        if (controller != null)
        {
            controller.InitiatePurchase(id);
        }
    }

    public void OnInitialized(IStoreController controller)
    {
        this.controller = controller;
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        if (HandlePurchaseSuc != null)
        {
            HandlePurchaseSuc(e.purchasedProduct.definition.id, e);
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        if (HandlePurchaseFail != null)
        {
            HandlePurchaseFail(product.definition.id, reason);
        }
    }
}
