/*
 * Sells consumable hint packs through Unity IAP and credits them to the player.
 * InitializePurchasing registers each configured product with its App Store and Google Play IDs
 * and then starts store setup, which finishes later. OnInitialized stores the controller and
 * extension provider; until then IsInitialized is false, GetProductList returns null and
 * BuyProductID does nothing. A bought product comes back through ProcessPurchase. It matches the
 * product to its index, adds that pack's hint amount to the player's count, refreshes the scene UI
 * and logs the sale to analytics.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class YSIAPManager : MonoBehaviour, IStoreListener
{
    public static YSIAPManager Instance;
    /// <summary>
    /// Index i of this array lines up with index i of the store ID, amount, icon and price arrays,
    /// so those arrays must be at least as long as this one.
    /// </summary>
    public string[] m_consumableProductIdList;
    public string[] m_googlePlayConsumableProductIdList;
    public string[] m_appstoreConsumableProductIdList;
    public int[] m_consumableProductAmountList;
    public Sprite[] m_consumableProductIconList;
    public float[] m_consumableProductPriceListForLog;
    IStoreController m_storeController;
    IExtensionProvider m_storeExtensionProvider;

    private static string kProductIDConsumable = "consumable";
    private static string kProductIDNonConsumable = "nonconsumable";
    private static string kProductIDSubscription = "subscription";
    private static string kProductNameAppleConsumable = "com.unity3d.test.services.purchasing.consumable";
    private static string kProductNameAppleNonConsumable = "com.unity3d.test.services.purchasing.nonconsumable";
    private static string kProductNameAppleSubscription = "com.unity3d.test.services.purchasing.subscription";
    private static string kProductNameGooglePlayConsumable = "com.unity3d.test.services.purchasing.consumable";
    private static string kProductNameGooglePlayNonConsumable = "com.unity3d.test.services.purchasing.nonconsumable";
    private static string kProductNameGooglePlaySubscription = "com.unity3d.test.services.purchasing.subscription";

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Skips setup when the store is already connected; InitializePurchasing checks this again
        // itself.
        if (m_storeController == null)
        {
            InitializePurchasing();
        }
    }



    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Each cross-platform ID maps to the App Store and Google Play IDs at the same index; a
        // shorter store array throws here.
        for (int i = 0; i < m_consumableProductIdList.Length; i++)
        {
            builder.AddProduct(m_consumableProductIdList[i], ProductType.Consumable, new IDs {
                { m_appstoreConsumableProductIdList[i], AppleAppStore.Name },
                { m_googlePlayConsumableProductIdList[i], GooglePlay.Name },
            });
        }

        // Initialization does not finish on return; the result arrives later through OnInitialized
        // or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }
    public bool IsInitialized()
    {
        return m_storeController != null && m_storeExtensionProvider != null;
    }

    public Product[] GetProductList()
    {
        if (IsInitialized())
        {
            foreach (Product item in m_storeController.products.all)
            {
            }
            return m_storeController.products.all;
        }

        return null;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_storeController = controller;
        m_storeExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    public void BuyProductID(string productId)
    {
        try
        {
            if (IsInitialized())
            {
                Product product = m_storeController.products.WithID(productId);

                // WithID gives null for an ID not registered in InitializePurchasing, so such IDs
                // start no purchase; neither do products the store marks unavailable.
                if (product != null && product.availableToPurchase)
                {
                    m_storeController.InitiatePurchase(product);
                }
                else
                {
                }
            }
            else
            {
            }
        }
        catch (System.Exception)
        {
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        bool isNeedCountUp = false;

        // Matching is an exact, case-sensitive compare of the purchased ID against the configured
        // list, and the first hit decides which amount and price apply.
        for (int i = 0; i < m_consumableProductIdList.Length; i++)
        {
            if (String.Equals(args.purchasedProduct.definition.id, m_consumableProductIdList[i], StringComparison.Ordinal))
            {
                // The count animation starts from the old value, so it must run before the
                // increment. For example, 3 hints plus a pack of 5 counts from 3 to 8 over 2
                // seconds, and then RemainHintCount becomes 8.
                YSSceneManager.CurrentSceneManager.HintCounting(YSPlayerManager.Instance.RemainHintCount, YSPlayerManager.Instance.RemainHintCount + m_consumableProductAmountList[i], 2.0f);
                // This changes the count only in memory; it reaches disk when
                // YSPlayerManager.SaveData is next called.
                YSPlayerManager.Instance.RemainHintCount += m_consumableProductAmountList[i];
                YSSceneManager.CurrentSceneManager.RefreshAllUI();
                isNeedCountUp = true;

                YSGAManager.Instance.LogEvent("IAP", args.purchasedProduct.definition.id);

                YSGAManager.Instance.LogItem(new ItemHitBuilder()
                    .SetTransactionID(args.purchasedProduct.definition.storeSpecificId)
                    .SetName(args.purchasedProduct.metadata.localizedTitle)
                    .SetCategory("IAP")
                    .SetPrice(m_consumableProductPriceListForLog[i])
                    .SetQuantity(1)
                    );

                // The logged price is split 70/30 into revenue and tax; for example, a price of
                // 1100 logs revenue 770, tax 330 and the transaction ID "KRW1100".
                YSGAManager.Instance.LogTransaction(new TransactionHitBuilder()
                    .SetTransactionID("KRW" + m_consumableProductPriceListForLog[i].ToString())
                    .SetAffiliation(Application.platform == RuntimePlatform.IPhonePlayer ? "IOS" : "Android")
                    .SetRevenue(m_consumableProductPriceListForLog[i] * 0.7f)
                    .SetTax(m_consumableProductPriceListForLog[i] * 0.3f)
                    .SetShipping(0.0));

                break;
            }
        }

        if (isNeedCountUp == false)
        {
        }

        // Complete is returned for every purchase, matched or not, which tells Unity IAP the
        // purchase is finished.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
    }
}
