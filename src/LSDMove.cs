/*
 * Hops this object through trs[0], trs[1] and trs[2], rising 0.1 units after each hop.
 */
using DG.Tweening;
using UnityEngine;

public class LSDMove : MonoBehaviour
{
    public Transform[] trs;
    // Start is called before the first frame update
    void Start()
    {
        MoveLsd(0);
    }

    void MoveLsd(int times)
    {
        if (times < 3)
        {
            transform.DOMove(trs[times].position, 0.2f).OnKill(() =>
            {
                transform.DOMoveY(transform.position.y + 0.1f, 0.1f).OnKill(() =>
                {
                    MoveLsd(times);
                });
            });
            // The callbacks capture times itself, so they see this increment and call MoveLsd(1),
            // then MoveLsd(2); at 3 the chain stops.
            times += 1;
        }
    }
}
