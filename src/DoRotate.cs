/*
 * Spins its object while it is shown, taking 12 degrees off z per frame at 30 frames a second. The
 * last DoRotate to wake hides itself, and the static ShowRotate and HideRotate toggle it.
 */
using UnityEngine;

public class DoRotate : MonoBehaviour {
    static DoRotate instance;

    void Awake() {
        instance = this;
        gameObject.SetActive(false);
    }

    void Update() {
        transform.rotation = Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z - 360 * Time.deltaTime);
    }

    public static void ShowRotate() {
        if (instance != null) {
            instance.gameObject.SetActive(true);
        }
    }

    public static void HideRotate() {
        if (instance != null) {
            instance.gameObject.SetActive(false);
        }
    }
}
