/*
 * Keeps a persisted list of purchase keys. Start restores it from the SaveBuy PlayerPrefs entry as
 * JSON, Save appends one key and rewrites that entry, and GetBuys returns the list or an empty
 * array.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveBuy : MonoBehaviour {
    public static SaveBuy instance;
    SaveBuyData data;
    void Start() {
        if (instance == null) {
            instance = this;
            if(PlayerPrefs.GetString("SaveBuy") != string.Empty) {
                instance.data = JsonUtility.FromJson<SaveBuyData>(PlayerPrefs.GetString("SaveBuy"));
            }
        }
    }

    /// <summary>
    /// Reads and writes through instance, so Start must have set it before the first call.
    /// </summary>
    public void Save(string str) {
        if(str == null) {
            return;
        }
        List<string> arrayList = new List<string>();
        // The data object is created on the first save when nothing was loaded; keys are not
        // deduplicated, so buying TipsG1 twice stores it twice.
        if (instance.data == null) {
            instance.data = new SaveBuyData();
        } else {
            if(instance.data.names != null && instance.data.names.Length > 0) {
                arrayList.AddRange(instance.data.names);
            }
        }
        arrayList.Add(str);
        instance.data.names = arrayList.ToArray();
        PlayerPrefs.SetString("SaveBuy", JsonUtility.ToJson(instance.data));
    }

    public string[] GetBuys() {
        if(instance.data == null || instance.data.names == null) {
            return new string[0];
        }
        return instance.data.names;
    }

    class SaveBuyData {
        public string[] names;
    }
}
