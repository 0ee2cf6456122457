using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Both methods are empty, so this component has no runtime effect.
/// </summary>
public class LightShank : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }
 
    void FlashLight()
    {
    }
}
