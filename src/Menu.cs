/*
 * Drives the title screen. Start wires the Play button to level 1 and the ADS button to the
 * ad-removal purchase, and copies the system language into Language.sl. Every way into a level,
 * whether the button or a keyboard key, goes through PlayGame. PlayGame clears two EachSecondsDo
 * callbacks, plays a sound, stores the level in GameStart.level and loads build scene 1.
 * ShowUnLockText binds the dialog's Buy button to a level purchase, and ShowMoreNewGames waits for
 * GetMoreGameInfo before it adds a panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour {

    public Transform SM;
    public Transform Close;
    public Transform P1;
    public Transform P2;
    public Transform P3;
    public static Menu instance;
    public GameObject unLockText;
    public GameObject blackBG;

    void Start() {
        // Set in Start so other scripts can reach this menu through Menu.instance; a later Start
        // on another Menu replaces it.
        instance = this;
        SM.Find("Play").GetComponent<Button>().onClick.AddListener(() => { ClickPlay();
        });
        SM.Find("StairR/ADS").GetComponent<Button>().onClick.AddListener(() => { PurchaseProcess.BuyAD();
        });
        Language.sl = Application.systemLanguage;
    }
        

    public static void PlayGame(int le) {
        // Resets both EachSecondsDo callbacks to no-op delegates before the scene changes,
        // dropping whatever handlers they held.
        EachSecondsDo.DoSeconds3_NotDoing = () => { };
        EachSecondsDo.DoSeconds75 = () => { };
        SoundsManager.PlaySound_Pick();
        // GameStart.level is static, so the value survives the LoadScene call below.
        GameStart.level = le;
        SceneManager.LoadScene(1);
    }

    void ShowUnLockText(int level) {
        unLockText.SetActive(true);
        Button b = unLockText.transform.Find("Buy").GetComponent<Button>();
        // Clears the previous binding first; without this, opening the dialog for level 2 and then
        // for level 3 would buy both levels on one click.
        b.onClick.RemoveAllListeners();
        // Only levels 2 to 4 get a listener; any other value shows the dialog with a Buy button
        // that does nothing.
        if (level == 2) {
            b.onClick.AddListener(() => {
                PurchaseProcess.BuyLevels(2);
                unLockText.SetActive(false);
            });
        } else if (level == 3) {
            b.onClick.AddListener(() => {
                PurchaseProcess.BuyLevels(3);
                unLockText.SetActive(false);
            });
        } else if (level == 4) {
            b.onClick.AddListener(() => {
                PurchaseProcess.BuyLevels(4);
                unLockText.SetActive(false);
            });
        }
    }

    public void ClickPlay(){
        PlayGame(1);
    }

	void Update(){
		// Keys A to D start levels 1 to 4, E starts 5 and F starts 6; each return stops a second
		// key pressed in the same frame from loading the scene twice.
		if (Input.GetKeyDown(KeyCode.A)) {
            PlayGame(1);
            return;
        }
		if (Input.GetKeyDown(KeyCode.B)) {
            PlayGame(2);
            return;
        }
		if (Input.GetKeyDown(KeyCode.C)) {
            PlayGame(3);
            return;
        }
		if (Input.GetKeyDown(KeyCode.D)) {
            PlayGame(4);
            return;
        }
        if (Input.GetKeyDown(KeyCode.F)) {
            PlayGame(6);
            return;
        }
        if (Input.GetKeyDown(KeyCode.E)) {
            PlayGame(5);
            return;
        }
	}

    public void ShowMoreNewGames() {
        StartCoroutine(WaitForInfo());
    }

    IEnumerator WaitForInfo() {
        // Waits for the GetInfo coroutine to finish before checking urls, so the panel appears
        // only when at least one URL came back.
        yield return GetMoreGameInfo.instance.GetInfo();
        if (GetMoreGameInfo.urls != null && GetMoreGameInfo.urls.Length > 0) {
            // Loads the prefab from Resources and parents it to /Canvas/Panel with
            // worldPositionStays false, so it takes the panel's local layout.
            Instantiate(Resources.Load<GameObject>("MoreGamePanel"), GameObject.Find("/Canvas/Panel").transform, false);
        }
    }
}
