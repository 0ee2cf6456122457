/*
 * Drives purchases without a live store and checks the rewards and records they leave. Buy feeds
 * ProcessPurchase directly, and the spinner is tracked by whether Loading exists under the panel.
 * Each granted reward is stored as a pref, mostly with the value 6, and purchase records kept by
 * SaveBuy must survive a restart.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest {
    static bool SpinnerShowing { get { return GameObject.Find("/Canvas/Panel/Loading") != null; } }

    static void Buy(string id) {
        // An id the store controller does not list gets a new non-consumable product, so any id
        // can be pushed through ProcessPurchase.
        Product product = PurchaseManager.instance.controller.products.WithID(id) ?? new Product(new ProductDefinition(id, ProductType.NonConsumable));
        PurchaseManager.instance.ProcessPurchase(new PurchaseEventArgs(product));
    }

    [Fact]
    public void RemoveAdsIsUnpaidUntilTheStoreHandsThePurchase() {
        Scenes.Start();
        Frames(0.1f);
        Assert.True(Advertisement.Banner.isShowing);
        // Clicking the ads button with no completed purchase logs "not paid", hides the spinner
        // and leaves "ADS" at 0.
        Assert.Contains("store: Cthulhu_ads not paid", Output(() => Program.Click("/Canvas/Panel/SM/StairR/ADS")));
        Assert.False(SpinnerShowing);
        Assert.Equal(0, PlayerPrefs.GetInt("ADS"));

        // A handed-over purchase sets "ADS" to 6, records it, hides the banner and destroys the
        // ADS object.
        Assert.Contains("sound: Congratulations", Output(() => Buy("Cthulhu_ads")));
        Frames(0.1f);
        Assert.Equal(6, PlayerPrefs.GetInt("ADS"));
        Assert.Equal(new[] { "ADS" }, SaveBuy.instance.GetBuys());
        Assert.False(Advertisement.Banner.isShowing);
        Assert.True(ADS.instance == null);
        Assert.Null(GameObject.Find("/ADS"));
    }

    [Fact]
    public void EachProductSetsItsOwnReward() {
        StartLevel();
        var rewards = new[] {
            ("Cthulhu_tips1", "TipsG1"), ("Cthulhu_tips4", "TipsG4"), ("guo_war_tips5", "TipsG5"), ("guo_war_tips6", "TipsG6"),
            ("mishi18_guo_unlock", "LevelOpen2"), ("room_18_unlock3", "LevelOpen3"), ("room_18_unlock4", "LevelOpen4"),
            ("Cthulhu_tipsBranch", "OtherTips"),
        };
        foreach (var (id, key) in rewards) {
            Buy(id);
            Assert.Equal(6, PlayerPrefs.GetInt(key));
        }
        // TipsG2 has no product of its own above. Only the all-tips purchase sets it, along with
        // AllTipsGet.
        Assert.Equal(0, PlayerPrefs.GetInt("TipsG2"));
        Buy("Cthulhu_alltips");
        Assert.Equal(6, PlayerPrefs.GetInt("TipsG2"));
        Assert.Equal(6, PlayerPrefs.GetInt("AllTipsGet"));
        // Coins add up: two purchases of 20 give 40, both in the "Counts" pref and on the coins
        // text.
        Buy("Cthulhu_coinss20");
        Buy("Cthulhu_coinss20");
        Assert.Equal(40, PlayerPrefs.GetInt("Counts"));
        Assert.Equal("40", GameObject.Find("/Canvas/Panel/CoinsText").GetComponent<Text>().text);
    }

    [Fact]
    public void EveryBuyHidesTheSpinnerWhenUnpaidOrNotReady() {
        Scenes.Start();
        Frames(0.1f);
        Action[] buys = {
            PurchaseProcess.BuyAD, PurchaseProcess.BuyOtherTips, PurchaseProcess.BuyAllTips, PurchaseProcess.BuyGolds,
            () => PurchaseProcess.BuyLevelTips(2), () => PurchaseProcess.BuyLevels(3),
        };
        Assert.Equal(string.Empty, PurchaseManager.GetADSPrice());
        // Every buy entry point runs with the store both ready and not ready. The spinner is shown
        // before each call, so each must hide it again.
        foreach (bool ready in new[] { true, false }) {
            PurchaseManager.initFinish = ready;
            foreach (Action buy in buys) {
                DoRotate.ShowRotate();
                buy();
                Assert.False(SpinnerShowing);
            }
        }
        PurchaseProcess.RestoreProducts();
        Assert.False(SpinnerShowing);
        Assert.Equal(string.Empty, PurchaseManager.GetAllTipsPrice());
        Assert.Equal(string.Empty, PurchaseManager.GetLevelTipsPrice(1));
        Assert.Equal(0, PlayerPrefs.GetInt("Counts"));
    }

    [Fact]
    public void PurchaseRecordsAreReadBackAtTheNextStart() {
        Scenes.Start();
        Frames(0.1f);
        Assert.Empty(SaveBuy.instance.GetBuys());
        SaveBuy.instance.Save("TipsG1");
        // A null record is passed over, and the order of the other two is kept across the restart.
        SaveBuy.instance.Save(null);
        SaveBuy.instance.Save("ADS");
        Host.Reset();
        Scenes.Start();
        Frames(0.1f);
        Assert.Equal(new[] { "TipsG1", "ADS" }, SaveBuy.instance.GetBuys());
    }
}
