/*
 * Wraps Unity IAP. Awake registers the store products and starts initialization once, and
 * OnInitialized stores the controller and sets initFinish. Every price getter checks initFinish
 * first, and so does every Buy method in PurchaseProcess. When a purchase completes,
 * ProcessPurchase maps the product ID to a PurchaseProcess grant method, hides the busy indicator
 * and plays a sound; a failure only hides the indicator. The lazy instance property creates a host
 * object when none exists, so the store can be set up from a static call.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class PurchaseManager : MonoBehaviour, IStoreListener {

    /// <summary>
    /// Static so PurchaseProcess can check readiness without touching instance; it stays false if
    /// initialization fails.
    /// </summary>
    public static bool initFinish;
    string prices;
    static PurchaseManager _instance;
    public IStoreController controller;
    public IExtensionProvider extensions;

    /// <summary>
    /// AddComponent runs Awake right away, so the first access both creates the object and starts
    /// store initialization.
    /// </summary>
    public static PurchaseManager instance
    {
        get {
            if (_instance == null) {
                _instance = new GameObject().AddComponent<PurchaseManager>();
            }
            return _instance;
        }
    }

    void Awake() {
        // A second PurchaseManager keeps its object alive, but it neither becomes the instance nor
        // initializes the store again.
        if (_instance != null) {
            return;
        }
        _instance = this;
        // Only the IDs added here can be found by WithID in the price getters below; the coins
        // product is consumable and can be bought repeatedly, while the rest are bought once.
        var builder = ConfigurationBuilder.Instance( StandardPurchasingModule.Instance() );
        builder.AddProduct("Cthulhu_ads", ProductType.NonConsumable);
        builder.AddProduct("Cthulhu_tips1", ProductType.NonConsumable);
        builder.AddProduct("Cthulhu_tips2", ProductType.NonConsumable);
        builder.AddProduct("Cthulhu_tips3", ProductType.NonConsumable);
        builder.AddProduct("Cthulhu_tips4", ProductType.NonConsumable);
        builder.AddProduct("Cthulhu_alltips", ProductType.NonConsumable);
        builder.AddProduct("Cthulhu_coinss20", ProductType.Consumable);
        builder.AddProduct("Cthulhu_tipsBranch", ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
        // Keeps the store listener alive across scene loads, since IAP calls back into this
        // object.
        DontDestroyOnLoad(gameObject);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        initFinish = true;
        this.controller = controller;
        this.extensions = extensions;
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
        // Dispatches by product ID; an ID with no matching case grants nothing but still completes
        // the transaction below.
        string id = e.purchasedProduct.definition.id;
        switch (id) {
        case "Cthulhu_tips1":
            PurchaseProcess.PurchaseTips(1);
            break;
        case "Cthulhu_tips2":
            PurchaseProcess.PurchaseTips(2);
            break;
        case "Cthulhu_tips3":
            PurchaseProcess.PurchaseTips(3);
            break;
        case "Cthulhu_tips4":
            PurchaseProcess.PurchaseTips(4);
            break;
        case "guo_war_tips5":
            PurchaseProcess.PurchaseTips(5);
            break;
        case "guo_war_tips6":
            PurchaseProcess.PurchaseTips(6);
            break;
        case "Cthulhu_alltips":
            PurchaseProcess.PurchaseAllTips();
            break;
        case "mishi18_guo_unlock":
            PurchaseProcess.PurchaseLevel(2);
            break;
        case "room_18_unlock3":
            PurchaseProcess.PurchaseLevel(3);
            break;
        case "room_18_unlock4":
            PurchaseProcess.PurchaseLevel(4);
            break;
        case "Cthulhu_ads":
            PurchaseProcess.PurchaseAD();
            break;
        case "Cthulhu_coinss20":
            PurchaseProcess.PurchaseGold();
            break;
        case "Cthulhu_tipsBranch":
            PurchaseProcess.GetOtherTips();
            break;
        default:
            break;
        }

        // Runs for every ID, so the indicator shown by a Buy call is hidden even when the grant
        // method does not hide it.
        DoRotate.HideRotate();
        SoundsManager.PlaySound_Congratulation();
        // Complete tells IAP the grant has been applied, so the same purchase is not delivered
        // again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r) {
        DoRotate.HideRotate();
    }

    public void OnInitializeFailed(InitializationFailureReason error) {
        Debug.Log("Initialize Faild");
    }

    /// <summary>
    /// 是否显示想买，能连接商店就显示
    /// </summary>
    void ShowHideADButton() {
        // Build index 0 and build index 2 keep the ADS button at different paths; in any other
        // scene nothing is changed.
        int n = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
        if (n == 0) {

            GameObject go_ADS = GameObject.Find("/Canvas/Panel/SomeThings/ADS");
            GameObject go_ReBuy = GameObject.Find("/Canvas/Panel/SomeThings/ReBuy");

            if (go_ReBuy != null) {
                // ReBuy is shown exactly when the store has finished initializing.
                if (initFinish) {
                    go_ReBuy.SetActive(true);
                } else {
                    go_ReBuy.SetActive(false);
                }
            }

            if (go_ADS != null) {
                // ADS shows only when the store is ready and the ADS pref is not 6, the value
                // PurchaseAD writes; for example, it is hidden before initialization and after the
                // ad removal is bought.
                if (initFinish && PlayerPrefs.GetInt("ADS") != 6) {
                    if (go_ADS != null) {
                        go_ADS.SetActive(true);
                    } else {
                        Debug.Log("Not found");
                    }
                } else {
                    if (go_ADS != null) {
                        go_ADS.SetActive(false);
                    }
                }
            }
        } else if (n == 2) {
            GameObject go_ADS = GameObject.Find("/Canvas/Panel/Options/Mask/Things/ADS");
            if (initFinish && PlayerPrefs.GetInt("ADS") != 6) {
                if (go_ADS != null) {
                    go_ADS.SetActive(true);
                } else {
                    Debug.Log("Not found");
                }
            } else {
                if (go_ADS != null) {
                    go_ADS.SetActive(false);
                }
            }
        }
    }

    public void Restore() {
        // With no ready store, hides the busy indicator that RestoreProducts showed.
        if (!initFinish) {
            DoRotate.HideRotate();
            return;
        }
    }

    /// <summary>
    /// Returns the store's localized price text once initFinish is set, and an empty string before
    /// that, so callers get blank text instead of a failed lookup.
    /// </summary>
    public static string GetAllTipsPrice() {
        if (initFinish) {
            return instance.controller.products.WithID("Cthulhu_alltips").metadata.localizedPriceString;
        }
        return string.Empty;
    }

    public static string GetLevelTipsPrice(int level) {
        if (initFinish) {
            // Only levels 1 to 4 have a price here; any other level falls through to the empty
            // string.
            switch (level) {
                case 1:
                    return instance.controller.products.WithID("Cthulhu_tips1").metadata.localizedPriceString;
                case 2:
                    return instance.controller.products.WithID("Cthulhu_tips2").metadata.localizedPriceString;
                case 3:
                    return instance.controller.products.WithID("Cthulhu_tips3").metadata.localizedPriceString;
                case 4:
                    return instance.controller.products.WithID("Cthulhu_tips4").metadata.localizedPriceString;
            }
        }
        return string.Empty;
    }

    public static string GetADSPrice() {
        if (initFinish) {
            return instance.controller.products.WithID("Cthulhu_ads").metadata.localizedPriceString;
        }
        return string.Empty;
    }

    public static string GetOtherPrice() {
        if (initFinish) {
            return instance.controller.products.WithID("Cthulhu_tipsBranch").metadata.localizedPriceString;
        }
        return string.Empty;
    }

    public static string GetCoinsPrce() {
        if (initFinish) {
            return instance.controller.products.WithID("Cthulhu_coinss20").metadata.localizedPriceString;
        }
        return string.Empty;
    }
}
