/*
 * Keeps the first ADS alive across scene loads and shows the banner on its first Start unless the
 * saved "ADS" value is 6; HideBanner takes the banner down.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ADS : MonoBehaviour {
    public static ADS instance;

    void Start() {
        if (instance == null) {
            DontDestroyOnLoad(gameObject);
            instance = this;
            if (PlayerPrefs.GetInt("ADS") != 6) {
                Advertisement.Banner.Show("banner");
            }
        }
    }

    public void HideBanner() {
        Advertisement.Banner.Hide();
    }
}
