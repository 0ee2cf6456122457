/*
 * Awake keeps its object's Text in a static field, and UpdateGoldText writes PlayerPrefs "Counts"
 * into it, doing nothing before that. ToPJ opens pjAddress.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDO : MonoBehaviour {
    public static string pjAddress;
    public static string moreGameAddress;
    static Text goldText;

    void Awake() {
        goldText = GetComponent<Text>();
    }

    public static void UpdateGoldText() {
        if (goldText != null) {
            goldText.text = PlayerPrefs.GetInt("Counts").ToString();
        }
    }

    public static void ToPJ() {
        Application.OpenURL(pjAddress);
    }
}
