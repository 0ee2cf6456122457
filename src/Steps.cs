/*
 * Holds the step keys reached in the current game in one static list. AddStep records each new key
 * once and mirrors it to GameSave, and RemoveSteps removes a key from both. ClearSteps empties
 * only the in-memory list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Steps{

    static List<string> gameSteps = new List<string>();

    public static string[] levelSteps {
        get {
            // Returns a copy, so callers cannot change the stored steps through it.
            return gameSteps.ToArray();
        }
    }

    public static void AddStep(string str) {
        // A duplicate key is ignored, so GameSave is not asked to save it twice.
        if (!gameSteps.Contains(str)) {
            gameSteps.Add(str);
            GameSave.instance.SaveStep(str);
            Debug.Log("Save& add: "+str);
        }
    }

    public static bool CheckStep(List<string> strs) {
        // Returns true only when every key is present; it keeps looping after a miss so each key
        // gets logged, and an empty list returns true.
        bool f = true;
        foreach (string s in strs) {
            if (!gameSteps.Contains(s)) {
                f = false;
            }
            Debug.Log("check: "+ s+ "  "+f);
        }
        return f;
    }

    public static void ShowSteps() {
        string str = string.Empty;
        foreach (string s in gameSteps) {
            str += "_" + s;
        }
        Debug.Log("All: " + str);
    }

    public static bool CheckStep(string str) {        
        return gameSteps.Contains(str);
    }


    public static void RemoveSteps(string remove) {
        if (gameSteps.Remove(remove)) {
            GameSave.instance.RemoveStep(remove);
        }
    }

    public static void ClearSteps() {
        gameSteps = new List<string>();
    }
}
