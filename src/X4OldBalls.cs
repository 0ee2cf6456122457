/*
 * Runs a drag-and-drop puzzle in which balls go into grid cells and the layout is checked after
 * each drop. Update reads the first touch. On press it picks a ball on the Ball layer and clones
 * it if it is a RightBalls source. The ball then follows the finger. On release it is parented to
 * the grid cell underneath, or destroyed if there is none.
 */
using System.Collections.Generic;
using UnityEngine;

public class X4OldBalls : MonoBehaviour
{
    public List<Transform> l1;
    public List<Transform> l2;
    public List<Transform> l3;
    public List<Transform> l4;
    public GameObject g1;
    public GameObject g2;
    public GameObject g3;
    public GameObject g4;
    public List<GameObject> opens;
    public List<GameObject> hides;
    private Camera ca;
    /// <summary>
    /// Static, so one drag is tracked across every instance: clicking blocks a second press until
    /// release, and choosingBall is the ball being dragged.
    /// </summary>
    static bool clicking;
    static GameObject choosingBall;

    private void Awake()
    {
        ca = Camera.main;
    }
    void Update()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (clicking)
                {
                    return;
                }
                else
                {
                    clicking = true;
                }

                // A linecast from a point to itself acts as a point query on the Ball layer.
                // Input.mousePosition is read here, and Unity mirrors it from the first touch by
                // default.
                RaycastHit2D tmp = Physics2D.Linecast(ca.ScreenToWorldPoint(Input.mousePosition), ca.ScreenToWorldPoint(Input.mousePosition), 1 << LayerMask.NameToLayer("Ball"));
                if (tmp&&tmp.transform.tag!= "Grids")
                {
                    if (tmp.transform.CompareTag("RightBalls"))
                    {
                        // The source ball stays in place and a copy is dragged instead. The copy
                        // is renamed to drop the (Clone) suffix because the checks compare ball
                        // names.
                        choosingBall = Instantiate(tmp.transform.gameObject,transform.parent, false);
                        choosingBall.tag = "Untagged";
                        choosingBall.name = tmp.transform.name;
                        // The dragged ball's collider is turned off so the release query hits the
                        // grid cell under it, not the ball itself.
                        choosingBall.GetComponent<Collider2D>().enabled = false;
                    }
                    else
                    {
                        choosingBall = tmp.transform.gameObject;
                        choosingBall.GetComponent<Collider2D>().enabled = false;
                    }
                }   
            }
            if (Input.GetTouch(0).phase == TouchPhase.Moved|| Input.GetTouch(0).phase == TouchPhase.Stationary)
            {
                if (choosingBall != null)
                {
                    Vector3 tmp = ca.ScreenToWorldPoint(Input.mousePosition);
                    choosingBall.transform.position = new Vector3(tmp.x, tmp.y, transform.position.z);
                }
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended|| Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                clicking = false;
                RaycastHit2D tmp = Physics2D.Linecast(ca.ScreenToWorldPoint(Input.mousePosition), ca.ScreenToWorldPoint(Input.mousePosition), 1 << LayerMask.NameToLayer("Ball"));
                if (tmp && tmp.transform.tag == "Grids")
                {
                    if (choosingBall != null)
                    {
                        choosingBall.transform.SetParent(tmp.transform);
                        // The ball is centered in the cell at local z -5, and its collider is
                        // restored so it can be picked up again.
                        choosingBall.transform.localPosition = new Vector3(0, 0, -5);
                        choosingBall.GetComponent<Collider2D>().enabled = true;
                        choosingBall = null;
                    }
                    CHeckIfCorrect();
                }
                else
                {
                    // Dropping anywhere other than a grid cell discards the ball, so dragging a
                    // placed ball off the board removes it.
                    Destroy(choosingBall);
                    choosingBall = null;
                }
            }
        }
    }

    /// <summary>
    /// Each rule fails with an early return, and only a cell's first child is looked at. Every cell
    /// in l1 to l4 must hold a ball, and neighbouring cells in the same list must differ in name.
    /// For each index from 0 to 3, the four lists must hold four different names, so each list
    /// needs at least four cells. Each of the groups ts1 to ts4 must also hold four different
    /// names.
    /// </summary>
    public void CHeckIfCorrect()
    {
        for (int i = 0; i < l1.Count - 1; i++)
        {
            if (l1[i].childCount ==0|| l1[i+1].childCount == 0)
            {
                return;
            }
            if (l1[i].GetChild(0).name == l1[i+1].GetChild(0).name)
            {
                return;
            }
        }
        for (int i = 0; i < l2.Count - 1; i++)
        {
            if (l2[i].childCount == 0 || l2[i + 1].childCount == 0)
            {
                return;
            }
            if (l2[i].GetChild(0).name == l2[i + 1].GetChild(0).name)
            {
                return;
            }
        }
        for (int i = 0; i < l3.Count - 1; i++)
        {
            if (l3[i].childCount == 0 || l3[i + 1].childCount == 0)
            {
                return;
            }
            if (l3[i].GetChild(0).name == l3[i + 1].GetChild(0).name)
            {
                return;
            }
        }
        for (int i = 0; i < l4.Count - 1; i++)
        {
            if (l4[i].childCount == 0 || l4[i + 1].childCount == 0)
            {
                return;
            }
            if (l4[i].GetChild(0).name == l4[i + 1].GetChild(0).name)
            {
                return;
            }
        }
        Debug.Log("S");
        for (int i = 0; i < 4; i++)
        {
            string a = l1[i].GetChild(0).name;
            string b = l2[i].GetChild(0).name;
            string c = l3[i].GetChild(0).name;
            string d = l4[i].GetChild(0).name;
            if (a == b || a == c || a == d || b == c || b == d || c == d)
            {
                return;
            }
        }
        Debug.Log("h");
        // ts1 takes l1[0], l2[1], l2[2] and l3[3]; if l1[0] and l2[1] hold balls with the same
        // name, CheckArry returns true and the check stops.
        Transform[] ts1 = new Transform[]{
            l1[0].GetChild(0),
            l2[1].GetChild(0),
            l2[2].GetChild(0),
            l3[3].GetChild(0)
        };
        Transform[] ts2 = new Transform[]{
            l2[0].GetChild(0),
            l1[1].GetChild(0),
            l3[2].GetChild(0),
            l2[3].GetChild(0)
        };
        Transform[] ts3 = new Transform[]{
            l3[0].GetChild(0),
            l3[1].GetChild(0),
            l1[2].GetChild(0),
            l1[3].GetChild(0)
        };
        Transform[] ts4 = new Transform[]{
            l4[0].GetChild(0),
            l4[1].GetChild(0),
            l4[2].GetChild(0),
            l4[3].GetChild(0)
        };
        if (CheckArry(ts1) || CheckArry(ts2) || CheckArry(ts3) || CheckArry(ts4))
        {
            return;
        }
        // On success, each open object is activated and saved, each hidden one is saved as deleted
        // and then destroyed, and DeskCover under X4Old is shown and saved.
        foreach (var go in opens)
        {
            if (go != null)
            {
                go.SetActive(true);
                GameSave.instance.SaveOpenPath(go.transform);
            }
        }
        foreach (var go in hides)
        {
            if (go != null)
            {
                GameSave.instance.SaveDeletePath(go.transform);
                Destroy(go);
            }
        }
        PanelManager.mainRoot.Find("X4Old/DeskCover").gameObject.SetActive(true);
        GameSave.instance.SaveOpenPath("Mains/X4Old/DeskCover");
    }

    /// <summary>
    /// Returns true when any two of the first four transforms share a name, and logs the four
    /// names.
    /// </summary>
    bool CheckArry(Transform[] trs)
    {
        string a = trs[0].name;
        string b = trs[1].name;
        string c = trs[2].name;
        string d = trs[3].name;
        if (a == b || a == c || a == d || b == c || b == d || c == d)
        {
            Debug.Log(a + "_" + b + "_" + c + "_" + d);
            return true;
        }
        return false;
    }
}
