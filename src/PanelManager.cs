/*
 * Owns scene 1's UI roots. Awake publishes its own transform and its "Mains" and "Pages" children
 * through static fields, and the static methods use the instance saved then. Load instantiates a
 * Resources prefab under a parent and gives the copy the plain name. The unload methods hide the
 * tools root or destroy every page, playing the back sound if asked.
 */
using UnityEngine;
using UnityEngine.Events;

public class PanelManager : MonoBehaviour {
    public static Transform panel;
    public static Transform mainRoot;
    public static Transform pageRoot;
    static PanelManager instance;

    public Transform usingRoot;
    public Transform shopRoot;
    public Transform tipsRoot;
    public GameObject BackToMain;
    public UnityAction closeSecondary;
    public UnityAction closeSecondaryBG;

    void Awake() {
        instance = this;
        panel = transform;
        mainRoot = transform.Find("Mains");
        pageRoot = transform.Find("Pages");
    }

    public static PanelManager GetInstance() {
        return instance;
    }

    public GameObject Load(string folder, string name, Transform parent) {
        // An empty folder gives the bare name; for example, folder "Tools" and name "Key" give
        // "Tools/Key".
        string path = folder == string.Empty ? name : folder + "/" + name;
        GameObject go = Instantiate(Resources.Load<GameObject>(path), parent, false);
        go.name = name;
        return go;
    }

    public static void UnLoadUsingTools(bool playSound) {
        if (playSound) {
            SoundsManager.PlaySound_Back();
        }
        instance.usingRoot.gameObject.SetActive(false);
    }

    public static void UnLoadScenes(bool playSound) {
        if (playSound) {
            SoundsManager.PlaySound_Back();
        }
        // Destroy is deferred, so childCount stays the same during the loop and every page is
        // reached.
        for (int i = 0; i < pageRoot.childCount; i++) {
            Destroy(pageRoot.GetChild(i).gameObject);
        }
    }
}
