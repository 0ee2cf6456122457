/*
 * On Start, removes each named tool found under Tools.ToolRoot and saves the tool list after each
 * removal.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShowDestoryTool : MonoBehaviour
{
    public List<string> desToolName;
    public bool onlyOnce;

    // Start is called before the first frame update
    void Start()
    {
        // With onlyOnce set, a stored value of 6 under this object's name plus the fixed suffix
        // marks that the removal has already run.
        if (onlyOnce && PlayerPrefs.GetInt(name+"Catttttt") == 6)
        {
            Debug.Log("tttt");
            return;
        }
        foreach (var desName in desToolName)
        {

            Transform go = Tools.ToolRoot.Find(desName);
            Debug.Log("tttt");
            if (go != null)
            {
                go.GetComponent<ClickOnTools>().DestoryTool();
                GameSave.instance.SaveTools();
            }
        }
        if (onlyOnce)
        {
            PlayerPrefs.SetInt(name + "Catttttt", 6);
        }
    }
}
