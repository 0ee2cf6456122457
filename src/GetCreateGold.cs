/*
 * Opens a pop-up panel for earning gold by watching rewarded ads. The panel is loaded under the
 * shop root on the first call, and its buttons are wired once. The panel's transform is cached in
 * tr for later calls and callbacks. Each call replays a grow animation and refreshes the
 * explanation text, the optional button and the second video button's cooldown state. countText is
 * assigned only on that first load, so UpdateCountText needs ShowCreateGoldPanel to have run
 * first.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class GetCreateGold : MonoBehaviour
{
    Transform tr;
    Transform btn_videoPlayOut;
    Text countText;


    /// <summary>
    /// Set by the first instance whose Start runs; later instances leave it unchanged.
    /// </summary>
    public static GetCreateGold instance;
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    public void ShowCreateGoldPanel()
    {
        // With the switch closed, nothing is shown or loaded.
        if (!PJSwitch.switchOpen) return;
        Debug.Log("c");
        SoundsManager.PlaySound_OpenTool();
        UIDO.UpdateGoldText();
        PanelManager.GetInstance().shopRoot.gameObject.SetActive(true);
        tr = PanelManager.GetInstance().shopRoot.Find("CreateGoldPanel");
        if (tr == null)
        {
            tr = PanelManager.GetInstance().Load("", "CreateGoldPanel", PanelManager.GetInstance().shopRoot).transform;
            countText = tr.Find("Getting/Count").GetComponent<Text>();
            // UpdateCountText immediately replaces this with "?" or "5".
            countText.text = "3";
            UpdateCountText();
            // Video passes 2 and Video2 passes 3; only 3 starts the cooldown in ClickWatchVedio.
            tr.Find("Video").GetComponent<Button>().onClick.AddListener(() =>
            {
                ClickWatchVedio(2);
            });
            tr.Find("Video2").GetComponent<Button>().onClick.AddListener(() =>
            {
                ClickWatchVedio(3);
            });
            tr.Find("Video2").gameObject.SetActive(false);
            // PJ writes marker 6, which the check after the animation uses to keep the button
            // hidden; the button is destroyed, so later Find calls return null.
            tr.Find("PJ").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (PJSwitch.switchOpen)
                    PlayerPrefs.SetInt("Counts", PlayerPrefs.GetInt("Counts") + 5);
                UIDO.ToPJ();
                PlayerPrefs.SetInt("PJ", 6);
                Destroy(tr.Find("PJ").gameObject);
            });
            tr.Find("PJ").gameObject.SetActive(false);
            tr.Find("Panel/Close").GetComponent<Button>().onClick.AddListener(() =>
            {
                CloseGoldPanel();
            });
            if (PJSwitch.switchOpen)
                tr.Find("PJToGetCoinsTxt").GetComponent<Text>().text = Language.PJToGetCoins();
            else
                tr.Find("PJToGetCoinsTxt").GetComponent<Text>().text = "";
        }

        tr.gameObject.SetActive(true);
        // Starting from zero lets the OutBack ease grow the panel to full size with an overshoot
        // over 0.8 seconds.
        tr.localScale = Vector3.zero;
        tr.DOScale(1, 0.8f).SetEase(Ease.OutBack);
        UpdateExplainText();
        if (tr.Find("PJ") != null && !tr.Find("PJ").gameObject.activeInHierarchy && PlayerPrefs.GetInt("PJ") != 6)
            tr.Find("PJ").gameObject.SetActive(true);
        if (!tr.Find("Video2").gameObject.activeInHierarchy)
        {
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("WatchTime")) && PJSwitch.switchOpen)
            {
                tr.Find("Video2").gameObject.SetActive(true);
            }
            else if (!string.IsNullOrEmpty(PlayerPrefs.GetString("WatchTime")))
            {
                // WatchTime is written and parsed with the current culture; for example, if it was
                // saved at 12:00, Video2 reappears only when the panel is opened after 12:15.
                if (DateTime.Now > Convert.ToDateTime(PlayerPrefs.GetString("WatchTime")).AddMinutes(15) && PJSwitch.switchOpen)
                {
                    tr.Find("Video2").gameObject.SetActive(true);
                }
            }
        }
    }
    void ClickWatchVedio(int counts)
    {
        SoundsManager.PLaySound_Bubble();
        // When no ad is ready, only the sound plays and no cooldown starts.
        if (!UnityAD.adReady) return;
        UnityAD.instance.ShowRewardedAd(counts);
        if (counts == 3)
        {
            tr.Find("Video2").gameObject.SetActive(false);
            // The cooldown stamp is taken right after the ad is requested.
            PlayerPrefs.SetString("WatchTime", DateTime.Now.ToString());
        }

        UpdateCountText();
    }

    void CloseGoldPanel()
    {
        // Deactivation waits for the shrink to finish so the closing animation stays visible.
        tr.DOScale(0, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
        {
            PanelManager.GetInstance().shopRoot.gameObject.SetActive(false);
            tr.gameObject.SetActive(false);
        });
        UIDO.UpdateGoldText();
        Debug.Log("close");
    }
    void UpdateExplainText()
    {
        if (UnityAD.adReady)
        {
            tr.Find("ExplainText").GetComponent<Text>().text = Language.GetEachTipsText();
            
        }
        else
        {
            tr.Find("ExplainText").GetComponent<Text>().text = Language.ADNotReady();
        }
    }

    
    /// <summary>
    /// Shows "?" once WatchTimes reaches 2, otherwise "5"; for example, 1 gives "5".
    /// </summary>
    public void UpdateCountText()
    {
        if (PlayerPrefs.GetInt("WatchTimes") >= 2)
            countText.text = "?";
        else
            countText.text = "5";
    }
}
