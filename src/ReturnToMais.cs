using UnityEngine;

public class ReturnToMais : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // Unloads the open scenes and hides the back button as soon as this object starts.
        PanelManager.UnLoadScenes(true);
        PanelManager.GetInstance().BackToMain.SetActive(false);
    }
}
