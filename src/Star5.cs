/*
 * Repeatedly traces a five-point path with nowP so that its trail draws the shape. Each pass of
 * ReDo waits one second, enables the trail, then runs MoveTril. MoveTril chains six 0.4-second
 * moves through kill callbacks, pos[0] to pos[4] and back to pos[0] for 2.4 seconds in all, but
 * waits only 2 seconds itself. A new pass therefore starts about every 3 seconds.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Star5 : MonoBehaviour
{
    public Transform[] pos;
    public Transform nowP;
    TrailRenderer trr;

    private void OnEnable()
    {
        trr = nowP.GetComponent<TrailRenderer>();
        trr.enabled = false;
        StartCoroutine(ReDo());
    }
    IEnumerator MoveTril()
    {
        nowP.DOMove(pos[0].position, 0.4f).OnKill(()=> {
            nowP.DOMove(pos[1].position, 0.4f).OnKill(()=> {
                nowP.DOMove(pos[2].position, 0.4f).OnKill(()=> {
                    nowP.DOMove(pos[3].position, 0.4f).OnKill(()=> {
                        nowP.DOMove(pos[4].position, 0.4f).OnKill(()=> {
                            nowP.DOMove(pos[0].position, 0.4f);
                        });
                    });
                });
            });
        });
        yield return new WaitForSeconds(2f);
    }
    IEnumerator ReDo()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            trr.enabled = true;
            yield return MoveTril();
        }
    }
}
