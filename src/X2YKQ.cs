/*
 * Toggles between go1 and go2 on each click and saves which of the two paths under
 * Secondary/X2TVTX is open.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class X2YKQ : MonoBehaviour, IPointerClickHandler
{
    public GameObject go1;
    public GameObject go2;
    public void OnPointerClick(PointerEventData eventData)
    {
        if (go1.activeInHierarchy)
        {
            go1.SetActive(false);
            go2.SetActive(true);
            GameSave.instance.SaveSetFalse("Secondary/X2TVTX/C1");
            GameSave.instance.SaveOpenPath("Secondary/X2TVTX/C2");
        }
        else if (go2.activeInHierarchy)
        {
            // go2 fades out over 0.1 seconds before the swap, and its color is set back to opaque
            // white so it shows fully next time. The save below runs at once, before the fade
            // ends.
            go2.GetComponent<Image>().DOFade(0f, 0.1f).OnKill(()=> {
                go1.SetActive(true);
                go2.SetActive(false);
                go2.GetComponent<Image>().color = Color.white;
            });
            GameSave.instance.SaveSetFalse("Secondary/X2TVTX/C2");
            GameSave.instance.SaveOpenPath("Secondary/X2TVTX/C1");
        }
        else
        {
            // When neither object is active, it falls back to showing go1.
            go1.SetActive(true);
            go2.SetActive(false);
            GameSave.instance.SaveSetFalse("Secondary/X2TVTX/C2");
            GameSave.instance.SaveOpenPath("Secondary/X2TVTX/C1");
        }
    }
}
