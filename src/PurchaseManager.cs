/*
 * Runs in-app purchases and restores through Unibill on Android, one purchase at a time.
 * CreatePurchaseManager makes or adopts a single persistent component, and Initialize hooks
 * Unibiller's events to it and starts the biller, again after every resume; on other platforms
 * purchases stay disabled. PurchaseItem stores the caller's handler and starts the purchase, and
 * the matching complete, failed or cancelled event reaches ProcessTransaction, which calls that
 * handler once and clears the in-transaction flag. During a restore, completed events are counted
 * instead and end in a summary alert.
 */
using UnityEngine;
using Unibill;
using System.Collections;
using System.Globalization;
using System;

/**
 * Simple persistent game-object that handles the purchase of in-app items.
 **/
public class PurchaseManager : MonoBehaviour {

    /// <summary>
    /// Set while a purchase is pending; a second PurchaseItem call during that time gets an
    /// immediate failure.
    /// </summary>
    private bool alreadyInTransaction;
    public bool purchasesEnabled;
    private int restoreCount;
    private PurchaseCompleteHandler currentHandler;
    public static bool isUsingUniBill;
    /// <summary>
    /// Set by PurchaseItem and reported back to the handler as the quantity for whichever
    /// transaction completes next.
    /// </summary>
    private int currentQuantity;
    public static string RestoredPurchaseID;
    public static Action<string> onPurchaseSuccess;

    private static GameObject purchaseManagerGlobal = null;

    /// <summary>
    /// Makes sure the onBillerReady handler is added only once, even though reInitialize runs
    /// again on every resume.
    /// </summary>
    static bool didInit = false;

    public static PurchaseManager instance {
        get;
        private set;
    }

    public bool isRestoring {
        get;
        private set;
    }

    public static string userId {
        get;
        private set;
    }

    #region Events

    /// <summary>
    /// Always returns true; showAlert is not read.
    /// </summary>
    public static bool CanMakePurchases(bool showAlert) {
        return true;
    }

    #endregion

    #region Public API

    public static void CreatePurchaseManager(GameObject go=null) {

        // Only the first call builds anything: it uses the given object or a new one named
        // "_purchaseManagerGlobal", reuses a PurchaseManager already on it or adds one, then
        // initialises. DontDestroyOnLoad runs on every call, on whatever object was chosen first.
        if (instance == null) {
            Debug.Log("Creating purchase object!");

            if (go == null) {
                purchaseManagerGlobal = new GameObject("_purchaseManagerGlobal");
            } else {
                purchaseManagerGlobal = go;
            }

            instance = purchaseManagerGlobal.GetComponent<PurchaseManager>();

            if (instance == null) {
                instance = purchaseManagerGlobal.AddComponent<PurchaseManager>();
            }
            Initialize();
        }

        DontDestroyOnLoad(purchaseManagerGlobal);
    }

    public void Awake() {
        if (instance == null && gameObject.GetComponent<PurchaseManager>() == null) {
            Debug.Log("Auto Create Purchase Manager");
            CreatePurchaseManager(gameObject); // add itself

        }
        Debug.Log("Purchase Manager is awake!");
    }

    public void Start() {
        GameGlobal.EnableRemoveAdButton();
    }

    public static void RemoveObserver() {

    }

    public static void reInitialize() {
        // Purchases are off until the biller reports ready or is found already initialised.
        instance.purchasesEnabled = false;
        if (Application.platform == RuntimePlatform.Android) {
            if (!didInit) {
                didInit = true;
                Unibiller.onBillerReady += (state) => {
                    foreach (PurchasableItem item in Unibiller.AllPurchasableItems) {
                    }
                    instance.purchasesEnabled = true;
                };
            }

                isUsingUniBill = true;
                if (Unibiller.Initialised) {
                    instance.purchasesEnabled = true;
                } else {
                    // When Unibill is not yet initialised, initialisation starts after a 3 second
                    // delay, and the onBillerReady handler then enables purchases.
                    instance.StartCoroutine(instance.initUnibillerWithDelay(3.0f));
                }
        }
    }

    IEnumerator initUnibillerWithDelay(float delay) {
        if (delay > 0.0f) {
            yield return new WaitForSeconds(delay);
        }
        Unibiller.Initialise();
    }


    #endregion

    #region Callbacks

    private static void Initialize() {
        instance.purchasesEnabled = false;
        instance.alreadyInTransaction = false;

        if (Application.platform == RuntimePlatform.Android) {
            // These subscriptions are made once, because Initialize only runs from the first
            // CreatePurchaseManager call.
            Unibiller.onPurchaseCancelled += instance.UBonPurchaseCancelled;
            Unibiller.onPurchaseFailed += instance.UBonPurchaseFailed;
            Unibiller.onPurchaseCompleteEvent += instance.UBonPurchaseCompleteEvent;
            Unibiller.onPurchaseRefunded += instance.UBonPurchaseRefunded;
            Unibiller.onTransactionsRestored += instance.UBonTransactionsRestored;

            reInitialize();

            // Each resume from pause disables purchases again until the biller is ready.
            PBInfo.onResumeAfterPause += reInitialize;

        } else {
            Debug.Log("Purchases not available!");
        }

    }


    private void UBonPurchaseCancelled(PurchasableItem pi) {
        string reason = "Purchase Cancelled";
        purchaseError(pi, reason);
    }

    bool alreadyOwned = false;
    private void UBonPurchaseFailed(PurchasableItem pi) {
        string reason = "Purchase Failed";

        // The failure reason comes from the last Unibill error: text containing "ALREADY_OWNED"
        // sets the owned flag and message, and with no errors at all the failure is shown as a
        // cancel.
        if (Unibiller.Errors.Length > 0) {
            alreadyOwned = false;
            if (Unibiller.Errors[Unibiller.Errors.Length - 1].ToString().Contains("ALREADY_OWNED")) {
                reason = "Item already purchased";
                alreadyOwned = true;
            }
        } else {
            reason = "Purchase Cancelled";
        }


        purchaseError(pi, reason);
    }

    private void purchaseError(PurchasableItem pi, string reason) {

        // Failures reach the handler with "FAILED" as the product id and the reason text as the
        // raw transaction.
        ProcessTransaction("FAILED", currentQuantity, reason, false);

        AlertBoxDialog.ShowAlertBox(
                null,
            reason,
        alreadyOwned ? "It appears this item has already been purchased, try restoring your purchases." : "Unable to complete purchase at this time. Please try again later.",
                "OK", null, true);

        // The flag only shapes this one alert and is reset for the next failure.
        alreadyOwned = false;

    }


    private void UBonPurchaseCompleteEvent(PurchaseEvent pe) {
        // During a restore, each completed item is counted and its id kept in RestoredPurchaseID;
        // when RestoreRemoveAdToken returns false, OnRestoreItem runs if it is set. Restored items
        // never reach the purchase handler.
        if (isRestoring) {
            restoreCount++;
            RestoredPurchaseID = pe.PurchasedItem.Id;
            if (!GameGlobal.RestoreRemoveAdToken(RestoredPurchaseID)) {
                if (GameGlobal.OnRestoreItem != null) {
                    GameGlobal.OnRestoreItem.Execute();
                }
            }
        } else {
            ProcessTransaction(pe.PurchasedItem.Id, currentQuantity, pe, true);

            if (Unibiller.Initialised)
                AlertBoxDialog.ShowAlertBox(
                null,
            "Purchase Completed",
            "Thank you for your purchase.",
            "OK", null, true);

        }
    }

    private void UBonPurchaseRefunded(PurchasableItem pi) {

    }

    private void UBonTransactionsRestored(bool success) {
        isRestoring = false;
        // A successful restore with no items shows the same message as a failed one; for example,
        // 2 restored items give "2 items have been successfully restored."
        if (success && restoreCount > 0) {
            AlertBoxDialog.ShowAlertBox("Items Restored",
               restoreCount + " items have been successfully restored.", "OK", string.Empty);
        } else {
            AlertBoxDialog.ShowAlertBox("Unable to Restore",
                "No items where found that could be restored.", "OK", string.Empty);
        }
    }


    #endregion


    private static CultureInfo cultureInfoFromIOSLocale(string iosLocale) {

        CultureInfo foundCulture = null;
        // Only locales with "@" and an underscore at index 2 are converted, e.g.
        // "en_US@currency=USD" becomes "en-US"; anything else, or a culture .NET rejects, gives
        // null.
        if (iosLocale.Contains("@")) {

            if ((iosLocale.Length >= 5) && (iosLocale[2] == '_')) {
                string normalLocale = iosLocale.Substring(0, 2) + "-" + iosLocale.Substring(3, 2);
                Debug.Log("new locale: " + normalLocale);
                try {
                    foundCulture = new CultureInfo(normalLocale);
                } catch (Exception e) {
                    Debug.Log("error => " + e.Message);
                    foundCulture = null;
                }
            }
        }

        return foundCulture;
    }


    #region Process Transaction
    private static void ProcessTransaction(string productID, int quantity, object rawTransaction, bool success) {
        Debug.Log("\n**********\nprocessTransaction called : " + productID + "\n**********\n");

        // The flag is cleared before the handler runs, so the handler may start another purchase.
        instance.alreadyInTransaction = false;

        if (instance.currentHandler != null) {
            if (!success) {
                if (Unibiller.Errors != null && Unibiller.Errors.Length > 0)
                    Debug.Log("purchased failed - " + Unibiller.Errors[Unibiller.Errors.Length - 1].ToString());
                else
                    Debug.Log("purchased failed - unknown reason");
            }
            instance.currentHandler(productID, quantity, rawTransaction, success);
            // The handler is cleared so a later event without a new PurchaseItem call is only
            // logged.
            instance.currentHandler = null;
        } else {
            Debug.Log("Current Handler is not set!");
        }



        // onPurchaseSuccess is called after every processed transaction, failures included, with
        // "FAILED" as the id for those.
        if (onPurchaseSuccess != null) {
            onPurchaseSuccess(productID);
        }

    }

    #endregion

    #region Purchase Item

    /// <summary>
    /// Purchases a particular item.
    /// </summary>
    /// <param name="purchaseID">Item ID.</param>
    /// <param name="quantity">Quantity.</param>
    /// <param name="handler">Handler that's invoked on completion.</param>
    public static void PurchaseItem(string purchaseID, int quantity, PurchaseCompleteHandler handler) {
        instance.currentQuantity = quantity;
        if (instance.purchasesEnabled && !instance.alreadyInTransaction) {
            instance.alreadyInTransaction = true;
            instance.currentHandler = handler;
            Debug.Log("Attempting to buy " + quantity + " of " + purchaseID);
            instance.currentQuantity = quantity;
            instance.isRestoring = false;

            PurchasableItem pItem = Unibiller.GetPurchasableItemById(purchaseID);
            // An id Unibill does not know fails at once without starting a purchase.
            if (pItem == null) {
                instance.alreadyInTransaction = false;
                handler(purchaseID, quantity, null, false);
                return;
            }

            Unibiller.initiatePurchase(purchaseID);

        } else {
            // Both refusal paths report failure to this handler at once, while a pending purchase
            // keeps its own handler.
            if (instance.alreadyInTransaction) {
                Debug.Log("Already waiting on transaction to complete!");
                handler(purchaseID, quantity, null, false);
            } else {
                instance.currentHandler = null;
                Debug.Log("Purchases disabled");
                handler(purchaseID, quantity, null, false);
            }
        }
    }

    #endregion

    #region Restore

    public static void RestorePurchases() {
        // A restore only starts on Android and when none is running; isRestoring stays set until
        // UBonTransactionsRestored arrives.
        if (Application.platform == RuntimePlatform.Android && instance.isRestoring == false) {
            instance.restoreCount = 0;
            instance.isRestoring = true;
            Unibiller.restoreTransactions();
        }
    }

    public static void setRestoreFlag(bool val) {
        instance.isRestoring = val;
    }

    #endregion


    public static bool validateAdUpgrade() {
        if (GameGlobal.hasAds) {
            return true;
        } else {
            return false;
        }
    }



    void OnDestroy() {
    }
}
