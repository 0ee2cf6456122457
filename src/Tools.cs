/*
 * Awake makes its object the inventory root. InitTool adds a child named after the tool, with the
 * tool's data in a ClickOnTools, so ToolRoot must be set first.
 */
using UnityEngine;

public class Tools : MonoBehaviour {
    public static Transform ToolRoot;

    void Awake() {
        ToolRoot = transform;
    }

    public static void InitTool(string name, string icon, ToolType type, int count, string info) {
        GameObject go = new GameObject(name);
        go.transform.SetParent(ToolRoot);
        ClickOnTools tool = go.AddComponent<ClickOnTools>();
        tool.icon = icon;
        tool.type = type;
        tool.count = count;
        tool.info = info;
    }
}
