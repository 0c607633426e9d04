/*
 * Runs in-app purchases on either the Amazon or the Google billing plugin, chosen by
 * Configuration.AMAZON_BUILD. Awake makes the first instance the static singleton, subscribes to
 * one plugin's events and starts it. Those handlers set the readiness flags that buyProduct and
 * restoreTransactions check. Results arrive asynchronously: each granted product goes through
 * purchaseSuccessfull, which hands it to TransactionOperations with the stored callback and logs
 * first and second purchase analytics. Successful purchases also post their receipt in a
 * coroutine. OnDestroy removes the same handlers, chosen by the same flag.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

[Serializable]
public class StoreKitOperations : MonoBehaviour
{
    [NonSerialized]
    public static StoreKitOperations instance;

    public Camera hudCam;

    /// <summary>
    /// Set by onAmazonSdkAvailableEvent or onGoogleBillingSupportedEvent. While it is false,
    /// buyProduct shows a message and restoreTransactions does nothing.
    /// </summary>
    private bool canMakePayments = false;
    /// <summary>
    /// Only the Amazon item data response sets this; Amazon builds need it as well before buying or
    /// restoring.
    /// </summary>
    private bool productListReceived = false;
    /// <summary>
    /// Callback name and target of the latest buy or restore request. It is passed to
    /// TransactionOperations for every granted product until the next request replaces it, and is
    /// null when the caller gave none.
    /// </summary>
    private Hashtable buyCallback = null;
    /// <summary>
    /// Filled by the user-id response and sent with Amazon receipts; null until that response
    /// arrives.
    /// </summary>
    private string amazonUserId;

    public virtual void Awake()
    {
        // A later instance leaves the existing singleton in place and subscribes nothing, so only
        // the first instance receives plugin events.
        if (instance != null) print("Only one instance of the StoreKitOperations script in a scene is allowed");
        else
        {
            instance = this;

            if (Configuration.AMAZON_BUILD)
            {
                AmazonIAPManager.itemDataRequestFinishedEvent += onAmazonItemDataRequestFinishedEvent;
                AmazonIAPManager.purchaseFailedEvent += onAmazonPurchaseFailedEvent;
                AmazonIAPManager.purchaseSuccessfulEvent += onAmazonPurchaseSuccessfulEvent;
                AmazonIAPManager.onSdkAvailableEvent += onAmazonSdkAvailableEvent;
                AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent += onAmazonPurchaseUpdatesRequestSuccessfulEvent;
                AmazonIAPManager.onGetUserIdResponseEvent += onAmazonGetUserIdResponseEvent;

                var _ids = new string[] { "swam_removeAds" };
                // Requests item data for the single product; the response sets
                // productListReceived, and the user-id request that follows fills amazonUserId.
                AmazonIAP.initiateItemDataRequest(_ids);

                AmazonIAP.initiateGetUserIdRequest();
            }
            else
            {
                GoogleIABManager.billingSupportedEvent += onGoogleBillingSupportedEvent;
                GoogleIABManager.billingNotSupportedEvent += onGoogleBillingNotSupportedEvent;
                GoogleIABManager.purchaseSucceededEvent += onGooglePurchaseSucceededEvent;
                GoogleIABManager.purchaseFailedEvent += onGooglePurchaseFailedEvent;
                GoogleIABManager.queryInventorySucceededEvent += onGoogleQueryInventorySucceededEvent;
                GoogleIABManager.queryInventoryFailedEvent += onGoogleQueryInventoryFailedEvent;
                GoogleIABManager.consumePurchaseSucceededEvent += onGoogleConsumePurchaseSucceededEvent;
                GoogleIABManager.consumePurchaseFailedEvent += onGoogleConsumePurchaseFailedEvent;

                // Initialising the Google plugin leads to billingSupportedEvent or
                // billingNotSupportedEvent; only the former enables buying.
                GoogleIAB.init(Configuration.IAB_ANDROID_KEY);
            }
        }
    }

    public virtual void OnApplicationPause(bool pause)
    {
        if (pause) return;

        if (Configuration.AMAZON_BUILD)
        {
        }

        // On resume only, Amazon builds repeat the item data request until a response has arrived.
        if (!productListReceived && Configuration.AMAZON_BUILD)
        {
            var _ids = new string[] { "swam_removeAds" };
            AmazonIAP.initiateItemDataRequest(_ids);
        }
    }

    public virtual void buyProduct(string pid, int quantity, string callback, GameObject callbackTarget)
    {
        print("buying " + pid + " can?: " + canMakePayments + " " + productListReceived);

        bool canBuy = false;
        // Amazon needs both the SDK and the item data; Google only needs billing support.
        if (Configuration.AMAZON_BUILD)
            canBuy = canMakePayments && productListReceived;
        else
            canBuy = canMakePayments;

        if (canBuy)
        {
            // A non-empty name and a target are both required. Otherwise the stored callback is
            // cleared, so a previous caller's callback is not reused for this purchase.
            if (!String.IsNullOrEmpty(callback) && callbackTarget != null)
            {
                buyCallback = new Boo.Lang.Hash
                    { 
                        {"callback", callback}, 
                        {"callbackTarget", callbackTarget}
                    };
            }
            else buyCallback = null;

            if (Configuration.AMAZON_BUILD)
            {
                // The game's product id is mapped to the store's id through the per-store table
                // before the request.
                var amaPid = ProductsIDs.getStoreId(pid, ProductsIDs.AMAZON_IDS);
                print("amaPid: " + amaPid);
                AmazonIAP.initiatePurchaseRequest(amaPid);
            }
            else
            {
                var googlePid = ProductsIDs.getStoreId(pid, ProductsIDs.GOOGLE_IDS);
                print("googlePid: " + googlePid);
                GoogleIAB.purchaseProduct(googlePid);
            }
        }
        else
        {

            // The popup receives the name "destroyMessagePopupStoreKit" and this GameObject as its
            // close callback, so that method's name must match the string.
            PopupManager.instance.hudCam = hudCam;
            var messageText = Localizer.getString ("youHaveNoPermission");
            PopupManager.instance.showMessage(messageText, "destroyMessagePopupStoreKit", gameObject, true);
        }
    }

    /// <summary>
    /// Uses the same readiness check as buyProduct but does nothing when not ready. Restored
    /// products reach purchaseSuccessfull with the callback stored here: on Amazon through the
    /// purchase updates response, on Google by rerunning the billing-supported handler, which
    /// queries inventory and grants each owned purchase.
    /// </summary>
    public virtual void restoreTransactions(string callback, GameObject callbackTarget)
    {

        bool canBuy = false;
        if (Configuration.AMAZON_BUILD)
            canBuy = canMakePayments && productListReceived;
        else
            canBuy = canMakePayments;

        if (canBuy)
        {
            if (!String.IsNullOrEmpty(callback) && callbackTarget != null)
            {
                buyCallback = new Boo.Lang.Hash
                    {
                        {"callback", callback}, 
                        {"callbackTarget", callbackTarget}
                    };
            }
            else buyCallback = null;

            if (Configuration.AMAZON_BUILD)
            {
                AmazonIAP.initiatePurchaseUpdatesRequest();
            }
            else onGoogleBillingSupportedEvent();
        }

    }

    private void onIOSPurchaseCancelled(String error)
    {
        var eventParams = new Dictionary<String, String>();

        if (!Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.PURCHASE_CANCEL))
        {
            eventParams[FlurryEvents.BY_UNIQUE] = "Count";
            Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.PURCHASE_CANCEL , true);
        }
        else
            eventParams[FlurryEvents.BY_SESSION] = "Count";
    }

    private void onIOSPurchaseFailed(String error)
    {
        print("onIOSPurchaseFailed: " + error);
    }

    private void onIOSRestoreTransactionsFinished()
    {
        print("onIOS Restore Transactions Finished");
    }

    private void onIOSRestoreTransactionsFailed(String error)
    {
        print("onIOS Restore Transactions FAIL " + error);
    }

    private IEnumerator sendReceiptToServer(string receipt)
    {
        print("sendReceiptToServer: " + receipt);
        string url = String.Empty;
        string rec = String.Empty;
        string udid = String.Empty;
		
        // Only Amazon builds fill the URL and payload: a JSON object with the user id and purchase
        // token, Base64-encoded and posted with the device's OpenUDID.
        if (Configuration.AMAZON_BUILD)
        {
            url = Configuration.PURCHASE_DATA_COLLECTION_URL_AMAZON;

            var recHash = new Hashtable();
            recHash["user"] = amazonUserId;
            recHash["purchaseToken"] = receipt;
            rec = Json.jsonEncode(recHash);
            rec = UtilsEx.ConvertStringToBase64(rec);
            print(rec);
            udid = OpenUdidAndroid.getOpenUDID();
        }

        WWWForm form = new WWWForm();
        form.AddField("udid", udid);
        form.AddField("receipt", rec);
        WWW w = new WWW(url, form);
        // The coroutine waits for the request to finish; the outcome is only printed and the
        // upload is not repeated.
        yield return w;
        if (w.error != null) print("ima error: " + w.error);
        else print("no error");
    }

    private IEnumerator sendReceiptToServerGoogle(GooglePurchase purchase)
    {
        string url = Configuration.PURCHASE_DATA_COLLECTION_URL_GOOGLE;

        string rec = String.Empty;

        string udid = OpenUdidAndroid.getOpenUDID();

        // The signed data JSON is built from the purchase fields, with purchaseState set to the
        // Purchased enum value. It is joined with the signature as a form-style string, then
        // Base64-encoded.
        string signedDataJson = "{\"orderId\":\"" + purchase.orderId + "\",\"packageName\":\"" +
            purchase.packageName + "\",\"productId\":\"" + purchase.productId + "\",\"purchaseTime\":"
            + purchase.purchaseTime + ",\"purchaseState\":" + (int)GooglePurchase.GooglePurchaseState.Purchased +
            ",\"purchaseToken\":\"" + purchase.purchaseToken + "\"}";

        rec = "signedData=" + signedDataJson + "&signature=" + purchase.signature;
        rec = UtilsEx.ConvertStringToBase64(rec);

        WWWForm form = new WWWForm();
        form.AddField("udid", udid);
        form.AddField("receipt", rec);
        WWW w = new WWW(url, form);
        yield return w;
        if (w.error != null) print("ima error " + w.error);
        else print("no error");
    }

    #region Manager event handler methods

    /// <summary>
    /// Besides enabling payments, this queries inventory for every key of ProductsIDs.GOOGLE_IDS.
    /// restoreTransactions also calls it to re-grant owned products.
    /// </summary>
    private void onGoogleBillingSupportedEvent()
    {
        canMakePayments = true;
        List<String> ids = new List<String>();

        foreach (DictionaryEntry pid in ProductsIDs.GOOGLE_IDS)
        {
            ids.Add((String) pid.Key);
        }

        String[] _ids = ids.ToArray();
        GoogleIAB.queryInventory(_ids);
    }

    private void onGoogleBillingNotSupportedEvent(string error)
    {
        print("billingNotSupportedEvent: " + error);
    }

    private void onGooglePurchaseSucceededEvent(GooglePurchase purchase)
    {
        print("onGooglePurchaseSucceededEvent: " + purchase.ToString() + " purchase time: " + purchase.purchaseTime);
        // The product is granted before the receipt upload starts, so the grant does not wait on
        // the network.
        purchaseSuccessfull(purchase.productId, 1);
        StartCoroutine(sendReceiptToServerGoogle(purchase));
    }

    private void onGooglePurchaseFailedEvent(string error)
    {
        print("onGooglePurchaseFailedEvent " + error);
        // Hides the Android progress dialog so a failed purchase does not leave it on screen.
        EtceteraAndroid.hideProgressDialog();
    }

    private void onGoogleQueryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        print("onGoogleQueryInventorySucceededEvent");
        Prime31.Utils.logObject(purchases);
        Prime31.Utils.logObject(skus);

        // Every owned purchase in the inventory is granted again, each with the current
        // buyCallback; this covers both the startup query and a Google restore.
        foreach(GooglePurchase purchase in purchases)
        {
            purchaseSuccessfull(purchase.productId, 1);
        }
    }

    private void onGoogleQueryInventoryFailedEvent(string error)
    {
        Debug.Log("onGoogleQueryInventoryFailedEvent: " + error);
    }

    private void onGoogleConsumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        print("onGoogleConsumePurchaseSucceededEvent: " + purchase.productId);
    }

    private void onGoogleConsumePurchaseFailedEvent(string error)
    {
    }

    private void onAmazonItemDataRequestFinishedEvent(List<string> unavailableSkus, List<AmazonItem> availableItems)
    {
        print("onAmazonItemDataRequestFinishedEvent: " + availableItems.Count);
        // Any response counts, even when every requested item is unavailable.
        productListReceived = true;
    }

    private void onAmazonPurchaseFailedEvent(string reason)
    {
        print("onAmazonPurchaseFailedEvent: " + reason);
        EtceteraAndroid.hideProgressDialog();
    }

    private void onAmazonPurchaseSuccessfulEvent(AmazonReceipt receipt)
    {
        print("onAmazonPurchaseSuccessfulEvent: " + receipt.ToString() + " " + receipt.token);
        // Amazon starts the receipt upload with the receipt token before granting the product.
        StartCoroutine(sendReceiptToServer(receipt.token));
        purchaseSuccessfull(receipt.sku, 1);
    }

    private void onAmazonSdkAvailableEvent(bool isTestMode)
    {
        print("onAmazonSdkAvailableEvent: " + isTestMode);
        canMakePayments = true;
    }

    private void onAmazonPurchaseUpdatesRequestSuccessfulEvent(List<string> revokedSkus, List<AmazonReceipt> receipts)
    {
        // Each receipt from a purchase updates request is granted; the revoked SKUs list is not
        // used.
        foreach (AmazonReceipt receipt in receipts)
        {
            purchaseSuccessfull(receipt.sku, 1);
        }
    }

    private void onAmazonGetUserIdResponseEvent(string userId)
    {
        amazonUserId = userId;
    }


    #endregion

    /// <summary>
    /// Grants the product through TransactionOperations, then logs analytics for at most the first
    /// and second purchases. As used here, flurryUnique(key) reads a flag and flurryUnique(key,
    /// true) sets it. Once both flags are set, it returns right after granting.
    /// </summary>
    private void purchaseSuccessfull(string productId, int quantity)
    {
        TransactionOperations.instance.hudCam = hudCam;
        TransactionOperations.instance.proceedPurchase(productId, quantity, buyCallback);

        if (Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.FIRST_PURCHASE) && Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.SECOND_PURCHASE))
            return;
        else{
            var eventParams = new Dictionary<String, String>();
            int timeToPurchase = (int)Configuration.timePurchase();
            string idInterval = null;

            // Seconds from Configuration.timePurchase are bucketed. For example, 90000 seconds (25
            // hours) falls in "1d-2d", and 5184000 (60 days) or more is "60d+".
            if(timeToPurchase < 3600)
                idInterval = "< 1h";
            else if(timeToPurchase >= 3600 && timeToPurchase < 86400)
                idInterval = "1h-1d";
            else if(timeToPurchase >= 86400 && timeToPurchase < 172800)
                idInterval = "1d-2d";
            else if(timeToPurchase >= 172800 && timeToPurchase < 259200)
                idInterval = "2d-3d";
            else if(timeToPurchase >= 259200 && timeToPurchase < 432000)
                idInterval = "3d-5d";
            else if(timeToPurchase >= 432000 && timeToPurchase < 864000)
                idInterval = "5d-10d";
            else if(timeToPurchase >= 864000 && timeToPurchase < 1296000)
                idInterval = "10d-15d";
            else if(timeToPurchase >= 1296000 && timeToPurchase < 1728000)
                idInterval = "15d-20d";
            else if(timeToPurchase >= 1728000 && timeToPurchase < 2592000)
                idInterval = "20d-30d";
            else if(timeToPurchase >= 2592000 && timeToPurchase < 3888000)
                idInterval = "30d-45d";
            else if(timeToPurchase >= 3888000 && timeToPurchase < 5184000)
                idInterval = "45d-60d";
            else if(timeToPurchase >= 5184000)
                idInterval = "60d+";
            else
                idInterval = "error..";

            eventParams[FlurryEvents.BY_UNIQUE] = idInterval;

            // The first unset milestone is marked before its event is logged, so each of the two
            // events is sent at most once.
            if(!Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.FIRST_PURCHASE)){
                Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.FIRST_PURCHASE, true);
                FlurryAnalytics.logEvent(FlurryEvents.FIRST_PURCHASE, eventParams, false);
            }
            else if(!Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.SECOND_PURCHASE)){
                Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.SECOND_PURCHASE, true);
                FlurryAnalytics.logEvent(FlurryEvents.SECOND_PURCHASE, eventParams, false);
            }
        }
    }

    private void destroyMessagePopupStoreKit()
    {
        PopupManager.instance.clearMessages();
    }

    /// <summary>
    /// Unsubscribes the handler set chosen by the same flag as Awake, so the static plugin events
    /// stop referencing this object. The Google path also unbinds the billing service.
    /// </summary>
    public virtual void OnDestroy()
    {
        if (Configuration.AMAZON_BUILD)
        {
            AmazonIAPManager.itemDataRequestFinishedEvent -= onAmazonItemDataRequestFinishedEvent;
            AmazonIAPManager.purchaseFailedEvent -= onAmazonPurchaseFailedEvent;
            AmazonIAPManager.purchaseSuccessfulEvent -= onAmazonPurchaseSuccessfulEvent;
            AmazonIAPManager.onSdkAvailableEvent -= onAmazonSdkAvailableEvent;
            AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent -= onAmazonPurchaseUpdatesRequestSuccessfulEvent;
            AmazonIAPManager.onGetUserIdResponseEvent -= onAmazonGetUserIdResponseEvent;
        }
        else
        {
            GoogleIABManager.billingSupportedEvent -= onGoogleBillingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent -= onGoogleBillingNotSupportedEvent;
            GoogleIABManager.purchaseSucceededEvent -= onGooglePurchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent -= onGooglePurchaseFailedEvent;
            GoogleIABManager.queryInventorySucceededEvent -= onGoogleQueryInventorySucceededEvent;
            GoogleIABManager.queryInventoryFailedEvent -= onGoogleQueryInventoryFailedEvent;
            GoogleIABManager.consumePurchaseSucceededEvent -= onGoogleConsumePurchaseSucceededEvent;
            GoogleIABManager.consumePurchaseFailedEvent -= onGoogleConsumePurchaseFailedEvent;

            GoogleIAB.unbindService();
        }
    }

    public virtual void Main()
    {
    }
}
