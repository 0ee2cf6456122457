using UnityEngine;

/// <summary>
/// Plays the flagged sounds once on Start. Both can play.
/// </summary>
public class PlayMusicOnceShow : MonoBehaviour
{
    public bool isDoor;
    public bool isMagic;
    // Start is called before the first frame update
    void Start()
    {
        if (isMagic)
        {
            SoundsManager.Play_magic();
        }
        if (isDoor)
        {
            SoundsManager.Play_OpenDoor();
        }
    }
}
