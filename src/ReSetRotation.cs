/*
 * Resets this object's world rotation to identity each time it is disabled.
 */
using UnityEngine;

public class ReSetRotation : MonoBehaviour
{

    private void OnDisable()
    {
        transform.rotation = Quaternion.Euler(Vector3.zero);
    }
}
