using UnityEngine;

public class ShowWarter : MonoBehaviour
{
    public string showPath="WarterOut";
    // Start is called before the first frame update
    void Start()
    {
        // The path is recorded even when the object is not found yet, so later loads can still
        // open it.
        GameSave.instance.SaveOpenPath(showPath);
        Transform pathO = PanelManager.mainRoot.Find("X4Old/" + showPath);
        if (pathO != null)
        {
            pathO.gameObject.SetActive(true);
        }
    }
}
