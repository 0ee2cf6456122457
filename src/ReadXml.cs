/*
 * Loads Tips.xml from StreamingAssets through WWW at Start and fills the static tipsAll map. Each
 * row is keyed by the TipsInfo total of its first three cells, and its value is the text of the
 * fourth cell. Rows are read only from a top-level child whose first attribute is Sheet1, and the
 * map stays empty until the coroutine finishes.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;
using System.Linq;

public class ReadXml : MonoBehaviour
{
    public static Dictionary<string, string> tipsAll;


    void Start() {
        tipsAll = new Dictionary<string, string>();
        StartRead();
    }

    void StartRead() {
        StartCoroutine(OpenXML());
    }

    IEnumerator OpenXML()
    {
        string path = Application.streamingAssetsPath + "/Tips.xml";
        XmlDocument document = new XmlDocument();
        // With a null resolver, LoadXml does not fetch external DTDs or entities.
        document.XmlResolver = null;
        WWW www = new WWW(path);
        yield return www;
        document.LoadXml(www.text);
        XmlNodeList nodes = null;
        // If several children match Sheet1, the last one wins.
        foreach (XmlNode item in document.LastChild.ChildNodes) {
            if(item.Attributes.Count > 0 && item.Attributes[0].Value == "Sheet1") {
                nodes = item.FirstChild.ChildNodes;
            }
        }

        if (nodes != null) {
            foreach (XmlNode item in nodes) {
                // Rows with fewer than four cells are skipped, and a duplicate key keeps the first
                // row's text.
                if (item.ChildNodes.Count < 4) {
                    continue;
                }
                // Cell 1 becomes gameID, cell 2 becomes page and cell 0 becomes language, so cells
                // X, 1, 2 give the key 12X.
                TipsInfo ti = new TipsInfo(item.ChildNodes[1].InnerText,item.ChildNodes[2].InnerText,item.ChildNodes[0].InnerText);
                if (tipsAll.ContainsKey(ti.total)) {
                    continue;
                }
                tipsAll.Add(ti.total, item.ChildNodes[3].InnerText);
            }
        }
        Debug.Log(tipsAll.Count);
       
    }

    void GetAllNodes(XmlNodeList xmlNodes,List<XmlNode> nodes) {
        foreach (XmlNode item in xmlNodes) {
            nodes.Add(item);
            if (item.HasChildNodes) {
                GetAllNodes(item.ChildNodes, nodes);
            }
        }
    }
}
