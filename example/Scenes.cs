/*
 * Builds by hand the objects of the game's two scenes that the scripts look up by name or by
 * reference. Start hooks Level to scene loads, then builds the menu canvas with its buttons and
 * Menu, the helper objects (PJSwitch, SoundsManager, the managers and the two ad objects) and a
 * camera. Level builds scene 1's canvas. Child makes each named object under its parent, so the
 * names form the paths that GameObject.Find and Transform.Find walk. The order of AddComponent
 * calls matters, because a component's Awake runs as soon as it is added to an active object.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: the objects of the game's two scenes that the scripts look up, as the engine would load them.
/// </summary>
public static class Scenes {
    public const string SwitchId = "105";

    /// <summary>Loads scene 0, the menu, and builds scene 1 whenever it is loaded.</summary>
    public static void Start() {
        // Runs after each load of build index 1, so scene 1 is rebuilt from nothing every time it
        // is entered; loads of any other index add nothing here.
        SceneManager.sceneLoaded += (scene, mode) => {
            if (scene.buildIndex == 1) {
                Level();
            }
        };
        Transform panel = Panel();
        Transform sm = Child(panel, "SM").transform;
        Child(sm, "Play").AddComponent<Button>();
        Child(Child(sm, "StairR").transform, "ADS").AddComponent<Button>();
        Menu menu = panel.gameObject.AddComponent<Menu>();
        menu.SM = sm;
        Child(panel, "More").AddComponent<Button>().onClick.AddListener(menu.ShowMoreNewGames);
        // DoRotate's Awake deactivates Loading as soon as the component is added, and
        // DoRotate.ShowRotate reactivates it later.
        Child(panel, "Loading").AddComponent<DoRotate>();

        PJSwitch pj = new GameObject("PJSwitch").AddComponent<PJSwitch>();
        pj.switchID = SwitchId;
        pj.pjAddress = "https://store.example/rate/" + SwitchId;
        pj.moreGameAddress = "https://store.example/more";
        pj.getMoreGameInFo = pj.gameObject.AddComponent<GetMoreGameInfo>();

        SoundsManager sounds = new GameObject("SoundsManager").AddComponent<SoundsManager>();
        // GetFields with no flags returns public fields, so every public AudioClip field gets a
        // clip named after that field, and a new clip field is filled without any change here.
        foreach (FieldInfo f in typeof(SoundsManager).GetFields()) {
            if (f.FieldType == typeof(AudioClip)) {
                f.SetValue(sounds, new AudioClip { name = f.Name });
            }
        }
        sounds.audiosource = sounds.gameObject.AddComponent<AudioSource>();
        sounds.audiosource.clip = new AudioClip { name = "Music" };

        GameObject managers = new GameObject("Managers");
        managers.AddComponent<PurchaseManager>();
        managers.AddComponent<SaveBuy>();
        managers.AddComponent<ReadXml>();
        // gameId is set after AddComponent, which is early enough because UnityAD reads it only in
        // Start, on the first frame.
        new GameObject("UnityAD").AddComponent<UnityAD>().gameId = "1234567";
        new GameObject("ADS").AddComponent<ADS>();
        Camera();
    }

    /// <summary>Scene 1's skeleton: the panel and its roots, the save, the inventory, the coins and the intro.</summary>
    public static void Level() {
        Transform panel = Panel();
        // Mains and Pages must exist before PanelManager is added, since its Awake looks them up
        // by name at that moment; if they were made later, mainRoot and pageRoot would stay null.
        Child(panel, "Mains");
        Child(panel, "Pages");
        PanelManager pm = panel.gameObject.AddComponent<PanelManager>();
        pm.usingRoot = Child(panel, "UsingTools", false).transform;
        pm.shopRoot = Child(panel, "Shop", false).transform;
        pm.tipsRoot = Child(panel, "Tips", false).transform;
        pm.BackToMain = Child(panel, "BackToMain", false);
        Child(panel, "Inventory").AddComponent<Tools>();
        new GameObject("GameSave").AddComponent<GameSave>();

        // The Text goes on before UIDO, because UIDO's Awake fetches it; in the other order
        // goldText stays null and UpdateGoldText does nothing.
        Child(panel, "CoinsText").AddComponent<Text>();
        panel.Find("CoinsText").gameObject.AddComponent<UIDO>();
        GameObject coins = Child(panel, "Coins");
        GetCreateGold gold = coins.AddComponent<GetCreateGold>();
        coins.AddComponent<Button>().onClick.AddListener(gold.ShowCreateGoldPanel);

        GameObject intro = Child(panel, "StartContent");
        GameObject button = Child(intro.transform, "Button", false);
        Child(button.transform, "Text").AddComponent<Text>();
        StartContentShow show = intro.AddComponent<StartContentShow>();
        button.AddComponent<Button>().onClick.AddListener(show.LoadBehind);
        Camera();
        Debug.Log("scene 1 loaded, level " + GameStart.level);
    }

    static Transform Panel() {
        return Child(new GameObject("Canvas").transform, "Panel").transform;
    }

    static void Camera() {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
    }

    /// <summary>
    /// With active false, components added later get no Awake until this object and all of its
    /// parents become active.
    /// </summary>
    public static GameObject Child(Transform parent, string name, bool active = true) {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }
}
