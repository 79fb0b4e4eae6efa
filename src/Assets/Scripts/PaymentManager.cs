/*
 * Wraps the Android in-app purchase plugin for six products whose SKU strings are the ItemId enum
 * names. init registers each product, subscribes the purchase, consume and billing-setup
 * callbacks, and then loads the store. Once setup succeeds, product details are requested, and
 * isInited becomes true only when that request succeeds. A purchased consumable is sent straight
 * back to consume, so its reward is granted in OnProductConsumed, while doublecoin is granted at
 * purchase time. Restore re-applies doublecoin from the owned inventory.
 */
using UnityEngine;

public class PaymentManager : MonoBehaviour
{
    public enum ItemId
    {
        /// <summary>
        /// Enum order matters: each item's integer value is its index into amountList, and
        /// EndOfIndex is the item count used by init's loop.
        /// </summary>
        crystal10, crystal25, crystal50, crystal100, crystal250, doublecoin, EndOfIndex
    }

    private static bool _isInited = false;
    /// <summary>
    /// Reward amounts indexed by (int)ItemId: crystal10 at index 0 gives 100000 and crystal100 at
    /// index 3 gives 1500. The first three values are added to coins and the next two to crystals.
    /// doublecoin at index 5 holds 0 and is not read by OnProductConsumed.
    /// </summary>
    private static int[] amountList = new int[6] { 100000, 250000, 500000, 1500, 3000, 0 };

    public static void init()
    {
        string[] SKU = new string[6] { "crystal10", "crystal25", "crystal50", "crystal100", "crystal250", "doublecoin" };
        // Loops while i is below EndOfIndex (6), so each of the six enum names is added as a
        // product SKU.
        for (int i=0; i<(int)ItemId.EndOfIndex; i++)
        {
            SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(((ItemId)i).ToString());
        }
        // Handlers are attached before loadStore is called, so they are in place when the store
        // reports back.
        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
        SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore(
                    "YOUR_GOOGLE_PLAY_LICENSE_KEY");
    }

    /// <summary>
    /// The enum name is the SKU registered in init; the outcome arrives later through
    /// OnProductPurchased.
    /// </summary>
    public static void purchase(ItemId _sku)
    {
        string sku = _sku.ToString();

        SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(sku);
    }

    /// <summary>
    /// Takes the SKU string exactly as reported in the billing result; completion is reported to
    /// OnProductConsumed.
    /// </summary>
    public static void consume(string SKU)
    {
        SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(SKU);
    }

    /// <summary>
    /// Checks the plugin inventory for each of the six items. Only doublecoin has a game effect
    /// here: it doubles coins and removes ads again. Any owned item sets isRestoreFailed, which
    /// selects text 608 for the dialog; otherwise text 612 is shown. Both dialogs use 607 as the
    /// title.
    /// </summary>
    public static void Restore()
    {
        bool isRestoreFailed = false;
        // Six is the number of items before EndOfIndex.
        for (int i = 0;i<6;i++)
        {
            if (SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased( ((PaymentManager.ItemId)i).ToString()))
            {
                switch(((PaymentManager.ItemId)i))
                {
                    case PaymentManager.ItemId.doublecoin:
                        GameManager.Instance.DoubleCoin();
                        GameManager.Instance.isAdRemoved = true;
                        GameManager.Instance.RemoveAds();
                        break;
                }
                isRestoreFailed = true;
            }
        }
        if(isRestoreFailed)
        {
            AndroidMessage.Create(I18NTexts.Get(607), I18NTexts.Get(608));
        }
        else
        {
            AndroidMessage.Create(I18NTexts.Get(607), I18NTexts.Get(612));
        }
    }
    public static bool isInited
    {
        get
        { 
                return _isInited; 
        }
    }

    /// <summary>
    /// Called with the purchase record after a successful purchase with a non-empty SKU has been
    /// handled; its body is empty.
    /// </summary>
    private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase)
    {
    }

    private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase)
    {

    }

    /// <summary>
    /// Routes a billing result by SKU. On success, consumables go to consume, and doublecoin
    /// doubles coins, logs analytics and removes ads. Failures are split by response code. Code 7
    /// is handled like a success, except that doublecoin also shows dialog 595/596 and logs no
    /// analytics. Codes 1 and -1005 are dropped without a message. Any other code shows a popup
    /// with the code and the message.
    /// </summary>
    private static void OnProductPurchased(BillingResult result)
    {
        if(result.isSuccess)
        {
            // An empty SKU skips both the grant and the processing hook.
            if(!string.IsNullOrEmpty(result.purchase.SKU))
            {
                switch (Util.Parse<ItemId>(result.purchase.SKU))
                {
                    case ItemId.crystal10:
                    case ItemId.crystal25:
                    case ItemId.crystal50:
                    case ItemId.crystal100:
                    case ItemId.crystal250:
                        consume(result.purchase.SKU);
                        break;
                    case ItemId.doublecoin:
                        GameManager.Instance.DoubleCoin();
                        AnalyzeManager.retention(AnalyzeManager.CategoryType.IAP, AnalyzeManager.ActionType.coindouble);
                        GameManager.Instance.isAdRemoved = true;
                        GameManager.Instance.RemoveAds();
                        break;
                    default:
                        Debug.LogError("Item Not Found");
                        break;
                }
                OnProcessingPurchasedProduct(result.purchase);
            }
        }
        else
        {
            // Under code 7, consumables are still consumed, so their coins or crystals arrive
            // through OnProductConsumed as on success.
            if (result.response == 7)
            {
                if (!string.IsNullOrEmpty(result.purchase.SKU))
                {
                    switch (Util.Parse<ItemId>(result.purchase.SKU))
                    {
                        case ItemId.crystal10:
                        case ItemId.crystal25:
                        case ItemId.crystal50:
                        case ItemId.crystal100:
                        case ItemId.crystal250:
                            consume(result.purchase.SKU);
                            break;
                        case ItemId.doublecoin:
                            GameManager.Instance.DoubleCoin();
                            AndroidMessage.Create(I18NTexts.Get(595), I18NTexts.Get(596));
                            GameManager.Instance.isAdRemoved = true;
                            GameManager.Instance.RemoveAds();
                            break;
                        default:
                            Debug.LogError("Item Not Found");
                            break;
                    }

                }
            }
            else if (result.response == 1 || result.response == -1005)
            {

            }
            else
            {
                AndroidMessage.Create("Product Purchase Failed", result.response.ToString() + " " + result.message);
            }
        }
    }

    /// <summary>
    /// Grants the reward once a consume finishes. Example: SKU crystal25 parses to index 1 and adds
    /// amountList[1] = 250000 to GameManager.coin. It then refreshes the label, logs analytics,
    /// saves and sets isAdRemoved. crystal100 and crystal250 add to GameManager.crystal instead.
    /// After the switch, every successful consume calls RemoveAds. Failure codes 1 and -1005 pass
    /// silently; other codes show a popup.
    /// </summary>
    private static void OnProductConsumed(BillingResult result)
    {
        if (result.isSuccess)
        {
            switch (Util.Parse<ItemId>(result.purchase.SKU))
            {
                case ItemId.crystal10:
                    GameManager.coin += amountList[(int)Util.Parse<ItemId>(result.purchase.SKU)];
                    IngameUIManager.Instance.SetCoin(GameManager.coin);
                    AnalyzeManager.retention(AnalyzeManager.CategoryType.IAP, AnalyzeManager.ActionType.coinPurchase100k);
                    GameManager.Instance.SaveData();
                    GameManager.Instance.isAdRemoved = true;
                    break;
                case ItemId.crystal25:
                    GameManager.coin += amountList[(int)Util.Parse<ItemId>(result.purchase.SKU)];
                    IngameUIManager.Instance.SetCoin(GameManager.coin);
                    AnalyzeManager.retention(AnalyzeManager.CategoryType.IAP, AnalyzeManager.ActionType.coinPurchase250k);
                    GameManager.Instance.SaveData();
                    GameManager.Instance.isAdRemoved = true;
                    break;
                case ItemId.crystal50:
                    GameManager.coin += amountList[(int)Util.Parse<ItemId>(result.purchase.SKU)];
                    IngameUIManager.Instance.SetCoin(GameManager.coin);
                    AnalyzeManager.retention(AnalyzeManager.CategoryType.IAP, AnalyzeManager.ActionType.coinPurchase500k);
                    GameManager.Instance.SaveData();
                    GameManager.Instance.isAdRemoved = true;
                    break;
                case ItemId.crystal100:
                    GameManager.crystal += amountList[(int)Util.Parse<ItemId>(result.purchase.SKU)];
                    IngameUIManager.Instance.SetCrystal(GameManager.crystal);
                    AnalyzeManager.retention(AnalyzeManager.CategoryType.IAP, AnalyzeManager.ActionType.crystalPurchase1500);
                    GameManager.Instance.SaveData();
                    GameManager.Instance.isAdRemoved = true;
                    break;
                case ItemId.crystal250:
                    GameManager.crystal += amountList[(int)Util.Parse<ItemId>(result.purchase.SKU)];
                    IngameUIManager.Instance.SetCrystal(GameManager.crystal);
                    AnalyzeManager.retention(AnalyzeManager.CategoryType.IAP, AnalyzeManager.ActionType.crystalPurchase3000);
                    GameManager.Instance.SaveData();
                    GameManager.Instance.isAdRemoved = true;
                    break;
            }
            GameManager.Instance.RemoveAds();
            OnProcessingConsumeProduct(result.purchase);
        }
        else
        {
            if(result.response == 1 || result.response == -1005)
            {

            }
            else
            {
                AndroidMessage.Create("Product Cousume Failed", result.response.ToString() + " " + result.message);
            }
           
        }
    }

    /// <summary>
    /// Runs once, because it unsubscribes itself before anything else. On success it requests
    /// product details and subscribes to the retrieval-finished event. On failure nothing further
    /// happens, and isInited stays false.
    /// </summary>
    private static void OnBillingConnected(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

        if (result.isSuccess)
        {
            SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
        }
    }

    /// <summary>
    /// Also unsubscribes itself, so any later retrieval result is not handled here. Only a
    /// successful result sets _isInited.
    /// </summary>
    private static void OnRetrieveProductsFinised(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;

        if (result.isSuccess)
        {
            _isInited = true;
        }
        else
        {
        }
    }
}
