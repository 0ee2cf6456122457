/*
 * Holds one inventory tool's data. DestoryTool unparents the tool first, so ToolRoot's child count
 * drops before the deferred Destroy runs.
 */
using UnityEngine;

public class ClickOnTools : MonoBehaviour {
    public string icon;
    public ToolType type;
    public int count;
    public string info;

    public void DestoryTool() {
        transform.SetParent(null);
        Destroy(gameObject);
    }
}
