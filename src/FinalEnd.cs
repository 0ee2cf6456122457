/*
 * Drives the ending from the objects named KnifeOnBody, PhotoOnBOdy and FinalManClick. On Start it
 * unloads the tool bar if its root is active. The two body objects then wait two seconds and spawn
 * the BigBlackEnd prefab under PanelManager.panel, with the knife or photo flag set on its
 * EndTextShow. Clicking FinalManClick spawns BigBlackEnd with neither flag, but only when step
 * EndKnife is set and EndPhoto is not.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FinalEnd : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        Debug.Log(Steps.CheckStep("EndKnife"));
        Debug.Log(!Steps.CheckStep("EndPhoto"));
        Debug.Log(name == "FinalManClick");
        if (Steps.CheckStep("EndKnife") && !Steps.CheckStep("EndPhoto") && name == "FinalManClick")
        {
            Instantiate(Resources.Load<GameObject>("BigBlackEnd"), PanelManager.panel,false);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        if (PanelManager.GetInstance().usingRoot.gameObject.activeInHierarchy)
        {
            PanelManager.UnLoadUsingTools(false);
        }
        if (name == "KnifeOnBody")
        {
            StartCoroutine(StartKnifeEnd());
        }
        else if (name == "PhotoOnBOdy")
        {
            StartCoroutine(StartPhotoEnd());
        }
        else if (name == "FinalManClick")
        {
            // The dialogue is turned off unless KnifeEnd is set and PhotoEnd is not, so it runs
            // only in that one state.
            if (!Steps.CheckStep("KnifeEnd")|| Steps.CheckStep("PhotoEnd"))
            {
                if (GetComponent<ClickToShowDialogue>() != null)
                {
                    GetComponent<ClickToShowDialogue>().enabled = false;
                }
            }
        }
    }
    IEnumerator StartKnifeEnd()
    {
        yield return new WaitForSeconds(2f);
        Instantiate(Resources.Load<GameObject>("BigBlackEnd"), PanelManager.panel, false).GetComponent<EndTextShow>().knifeEnd = true;
    }
    IEnumerator StartPhotoEnd()
    {
        yield return new WaitForSeconds(2f);
        Instantiate(Resources.Load<GameObject>("BigBlackEnd"), PanelManager.panel, false).GetComponent<EndTextShow>().photoEnd = true;
    }
    
}
