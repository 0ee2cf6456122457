/*
 * Hides a set of objects under PanelManager.mainRoot while this component is enabled and shows
 * them again when it is disabled. Each entry of pathDisa is a path relative to mainRoot, and paths
 * that are not found are skipped.
 */
using System.Collections.Generic;
using UnityEngine;
public class ParticlesControls : MonoBehaviour
{
    public List<string> pathDisa;
    private void OnEnable()
    {
        if (PanelManager.mainRoot == null)
        {
            return;
        }
        foreach (var pathO in pathDisa)
        {
            Transform go = PanelManager.mainRoot.Find(pathO);
            if (go != null)
            {
                go.gameObject.SetActive(false);
            }
        }
    }
    private void OnDisable()
    {
        // The objects stay hidden if disabling happens while BackToMain or the tool root is
        // active, or while X4New/DisableShow is showing.
        if (PanelManager.GetInstance().BackToMain.activeInHierarchy||
           PanelManager.GetInstance().usingRoot.gameObject.activeInHierarchy)
        {
            return;
        }
        if (PanelManager.mainRoot == null)
        {
            return;
        }
        Transform go2 = PanelManager.mainRoot.Find("X4New/DisableShow");
        if (go2 != null&& go2.gameObject.activeInHierarchy)
        {
            return;
        }
        foreach (var pathO in pathDisa)
        {
            Transform go = PanelManager.mainRoot.Find(pathO);
            if (go != null)
            {
                go.gameObject.SetActive(true);
            }
        }
    }
}
