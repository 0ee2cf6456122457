/*
 * Persists progress as one JSON string under the PlayerPrefs key "GameSave". Awake loads that
 * string if it exists, and every save or remove call edits one of five string lists and then
 * rewrites the whole string. The tools list is replaced by the current children of Tools.ToolRoot.
 * A path is kept in at most one of opens and setFalses, so it is remembered as last opened or last
 * hidden. Object paths are taken relative to PanelManager.panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSave : MonoBehaviour {
    public static GameSave instance;
    SaveData data = new SaveData();

    void Awake() {
        instance = this;
        // GetString gives an empty string for a missing key, so a first run keeps the fresh, empty
        // SaveData.
        if (PlayerPrefs.GetString("GameSave") != string.Empty) {
            data = JsonUtility.FromJson<SaveData>(PlayerPrefs.GetString("GameSave"));
        }
    }

    public void SaveStep(string step) {
        Keep(data.steps, step, null);
    }

    public void RemoveStep(string step) {
        data.steps.Remove(step);
        Write();
    }

    public void SaveTools() {
        data.tools.Clear();
        for (int i = 0; i < Tools.ToolRoot.childCount; i++) {
            data.tools.Add(Tools.ToolRoot.GetChild(i).name);
        }
        Write();
    }

    public void SaveOpenPath(Transform tr) {
        if (tr != null) {
            SaveOpenPath(PathOf(tr));
        }
    }

    public void SaveOpenPath(string path) {
        Keep(data.opens, path, data.setFalses);
    }

    public void SaveSetFalse(string path) {
        Keep(data.setFalses, path, data.opens);
    }

    public void SaveDeletePath(Transform tr) {
        if (tr != null) {
            Keep(data.deletes, PathOf(tr), null);
        }
    }

    /// <summary>
    /// A path from PanelManager.panel, such as "Mains/X4Old/DeskCover".
    /// </summary>
    static string PathOf(Transform tr) {
        string path = tr.name;
        // The walk stops at the panel or at the root. For an object outside the panel, the path
        // therefore runs up to its root.
        for (Transform p = tr.parent; p != null && p != PanelManager.panel; p = p.parent) {
            path = p.name + "/" + path;
        }
        return path;
    }

    /// <summary>
    /// Removing the string from the opposite list first keeps the two lists exclusive. A duplicate
    /// is not added again, but the save is still rewritten.
    /// </summary>
    void Keep(List<string> list, string str, List<string> opposite) {
        if (opposite != null) {
            opposite.Remove(str);
        }
        if (!list.Contains(str)) {
            list.Add(str);
        }
        Write();
    }

    void Write() {
        PlayerPrefs.SetString("GameSave", JsonUtility.ToJson(data));
    }

    class SaveData {
        public List<string> steps = new List<string>();
        public List<string> tools = new List<string>();
        public List<string> opens = new List<string>();
        public List<string> setFalses = new List<string>();
        public List<string> deletes = new List<string>();
    }
}
