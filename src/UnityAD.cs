/*
 * Keeps the first UnityAD across scene loads, initialises the ads service with gameId, and copies
 * the service's readiness into adReady every frame. A rewarded video that finishes adds counts
 * coins to "Counts", for example 5 on top of 10 gives 15. It also adds one to "WatchTimes" and
 * refreshes the coin text.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAD : MonoBehaviour {
    public static UnityAD instance;
    public static bool adReady;
    public string gameId;

    void Start() {
        if (instance == null) {
            DontDestroyOnLoad(gameObject);
            instance = this;
            Advertisement.Initialize(gameId);
        }
    }

    void Update() {
        adReady = Advertisement.IsReady();
    }

    public void ShowRewardedAd(int counts) {
        Advertisement.Show("rewardedVideo", new ShowOptions {
            resultCallback = result => {
                if (result == ShowResult.Finished) {
                    PlayerPrefs.SetInt("Counts", PlayerPrefs.GetInt("Counts") + counts);
                    PlayerPrefs.SetInt("WatchTimes", PlayerPrefs.GetInt("WatchTimes") + 1);
                    UIDO.UpdateGoldText();
                }
            }
        });
    }
}
