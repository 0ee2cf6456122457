/*
 * Checks a three-part lock. Start gives rotate, num1 and num2 each an X4PressCheckCLick, which
 * calls CheckOpen on click. The lock opens when rotate's z angle is near 45 degrees and the two
 * texts read 6 and 4. It then shows and saves opens, and destroys hides and the cover at path
 * abCover, saving each as deleted. Last it clears PanelManager's closeSecondary references.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class X4PressCheck : MonoBehaviour
{
    public Transform rotate;
    public Text num1;
    public Text num2;
    public List<GameObject> opens;
    public List<GameObject> hides;
    public string abCover;
    // Start is called before the first frame update
    void Start()
    {
        rotate.gameObject.AddComponent<X4PressCheckCLick>().SetP(this);
        num1.gameObject.AddComponent<X4PressCheckCLick>().SetP(this);
        num2.gameObject.AddComponent<X4PressCheckCLick>().SetP(this);
    }

    public void CheckOpen()
    {
        // eulerAngles.z lies from 0 to 360, so the second test passes for angles strictly between
        // 40 and 50; 43 passes and 51 does not.
        if (Mathf.Abs(rotate.rotation.eulerAngles.z+315)<5f
            || Mathf.Abs(rotate.rotation.eulerAngles.z - 45) < 5f)
        {
            
            if (num1.text == "6" && num2.text == "4")
            {
                
                foreach (var go in opens)
                {
                    go.SetActive(true);
                    GameSave.instance.SaveOpenPath(go.transform);
                }
                foreach (var go in hides)
                {
                    if (go != null)
                    {
                        Destroy(go);
                        // Destroy takes effect at the end of the frame, so go.transform can still
                        // be read for the save.
                        GameSave.instance.SaveDeletePath(go.transform);
                    }
                }
                Transform secCover = PanelManager.mainRoot.Find(abCover);
                if (secCover != null)
                {
                    Destroy(secCover.gameObject);
                    GameSave.instance.SaveDeletePath(secCover);
                }
                GameSave.instance.SaveDeletePath(secCover);
                PanelManager.GetInstance().closeSecondary = null;
                PanelManager.GetInstance().closeSecondaryBG = null;
                return;
            }
        }
        // Reached on every failed attempt; it logs the current angle and both digits.
        Debug.Log(rotate.rotation.eulerAngles.z+"   :  "+num1.text+"_"+num2.text);
    }
}
