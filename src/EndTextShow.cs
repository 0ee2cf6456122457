/*
 * Carries two flags, knifeEnd and photoEnd, with no behaviour.
 */
using UnityEngine;

public class EndTextShow : MonoBehaviour {
    public bool knifeEnd;
    public bool photoEnd;
}
