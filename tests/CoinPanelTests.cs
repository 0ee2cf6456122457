/*
 * Drives the shop's coin panel through clicks and frame steps and checks its texts, its rewards
 * and how it is reused. Open clicks Coins, waits a frame and looks the panel up under the shop
 * root. Rewards are read back from the saved int Counts, while the rating switch and ad readiness
 * are set through PJSwitch.switchOpen and UnityAD.adReady before the panel is opened.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoinPanelTests : GameTest {
    const string Panel = "/Canvas/Panel/Shop/CreateGoldPanel";

    /// <summary>
    /// Gives null while no CreateGoldPanel child exists under the shop root, as in the first test
    /// before the rating switch is opened.
    /// </summary>
    static Transform Open() {
        Program.Click("/Canvas/Panel/Coins");
        Frames(1);
        return PanelManager.GetInstance().shopRoot.Find("CreateGoldPanel");
    }

    static string TextOf(string path) { return GameObject.Find(Panel + "/" + path).GetComponent<Text>().text; }

    static void Close() {
        Program.Click(Panel + "/Panel/Close");
        Frames(1);
    }

    [Fact]
    public void CoinPanelRewardsVideosAndRatingOnce() {
        StartLevel();
        Assert.Null(Open());

        PJSwitch.switchOpen = true;
        Transform panel = Open();
        Assert.True(panel.gameObject.activeInHierarchy);
        Assert.Equal(Vector3.one, panel.localScale);
        Assert.Equal(Language.GetEachTipsText(), TextOf("ExplainText"));
        Assert.Equal(Language.PJToGetCoins(), TextOf("PJToGetCoinsTxt"));
        Assert.Equal("5", TextOf("Getting/Count"));

        // Each reward adds to Counts: Video takes it from 0 to 2, Video2 from 2 to 5 and rating
        // from 5 to 10; after Video2 that button is gone and the count text shows ?.
        Program.Click(Panel + "/Video");
        Assert.Equal(2, PlayerPrefs.GetInt("Counts"));
        Program.Click(Panel + "/Video2");
        Assert.Equal(5, PlayerPrefs.GetInt("Counts"));
        Assert.Equal("5", GameObject.Find("/Canvas/Panel/CoinsText").GetComponent<Text>().text);
        Assert.Null(GameObject.Find(Panel + "/Video2"));
        Assert.Equal("?", TextOf("Getting/Count"));

        Assert.Contains("OpenURL: https://store.example/rate/105", Output(() => Program.Click(Panel + "/PJ")));
        Assert.Equal(10, PlayerPrefs.GetInt("Counts"));

        Close();
        Assert.False(PanelManager.GetInstance().shopRoot.gameObject.activeSelf);
        Assert.False(panel.gameObject.activeSelf);
        UnityAD.adReady = false;
        // Reopening reuses the same panel object, so the shop root keeps one child and the rating
        // button stays gone.
        Assert.Same(panel, Open());
        Assert.Equal(Language.ADNotReady(), TextOf("ExplainText"));
        Assert.Equal(1, PanelManager.GetInstance().shopRoot.childCount);
        Assert.Null(panel.Find("PJ"));
        Assert.Null(GameObject.Find(Panel + "/Video2"));
        UnityAD.adReady = false;
        Program.Click(Panel + "/Video");
        Assert.Equal(10, PlayerPrefs.GetInt("Counts"));
    }

    [Fact]
    public void BonusVideoComesBackAfterFifteenMinutes() {
        StartLevel();
        PJSwitch.switchOpen = true;
        // A time 14 minutes back keeps the bonus video hidden and one 16 minutes back shows it, so
        // the limit lies between the two.
        PlayerPrefs.SetString("WatchTime", DateTime.Now.AddMinutes(-14).ToString());
        Open();
        Assert.Null(GameObject.Find(Panel + "/Video2"));
        Close();
        PlayerPrefs.SetString("WatchTime", DateTime.Now.AddMinutes(-16).ToString());
        Open();
        Assert.NotNull(GameObject.Find(Panel + "/Video2"));
    }

    [Fact]
    public void AdReadinessFollowsTheAdsService() {
        Scenes.Start();
        GameObject button = Scenes.Child(GameObject.Find("/Canvas/Panel").transform, "Watch", false);
        button.AddComponent<Button>();
        button.AddComponent<UnityADInteractable>();
        button.SetActive(true);
        Assert.False(UnityAD.adReady);
        Assert.False(button.GetComponent<Button>().interactable);
        // A tenth of a second of frames lets the ads service turn ready; the button is switched
        // off and on again before its interactable is checked.
        Frames(0.1f);
        Assert.True(UnityAD.adReady);
        button.SetActive(false);
        button.SetActive(true);
        Assert.True(button.GetComponent<Button>().interactable);
    }
}
