/*
 * Spawns a copy of the ps particle prefab under PanelManager.panel on every left click or tap,
 * emits three particles from it, and destroys the copy when a 2-second scale tween ends.
 */
using DG.Tweening;
using UnityEngine;

public class TapToShowP : MonoBehaviour
{
    public GameObject ps;
    public Camera mainC;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            var go = Instantiate(ps,PanelManager.panel,false);
            go.transform.position = mainC.ScreenToWorldPoint(Input.mousePosition);
            go.GetComponent<ParticleSystem>().Emit(3);
            // Depth is taken from this object's parent, replacing the z value derived from the
            // camera.
            go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y,transform.parent.position.z);
            go.transform.DOScale(Vector3.one, 2f).OnKill(() => { Destroy(go); });
        }
    }
}
