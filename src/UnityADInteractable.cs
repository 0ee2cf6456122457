/*
 * Locks this button unless UnityAD.adReady is true; the flag is checked only when the button is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnityADInteractable : MonoBehaviour
{
    private void OnEnable()
    {
        if (!UnityAD.adReady)
        {
            GetComponent<Button>().interactable = false;
        }
        else
        {
            GetComponent<Button>().interactable = true;
        }
    }
}
