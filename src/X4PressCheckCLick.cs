/*
 * Forwards clicks on its object to the X4PressCheck given by SetP, which has to be called before
 * any click.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class X4PressCheckCLick : MonoBehaviour, IPointerClickHandler
{
    X4PressCheck p;
    public void OnPointerClick(PointerEventData eventData)
    {
        p.CheckOpen();
    }

    public void SetP(X4PressCheck c)
    {
        p = c;
    }
}
