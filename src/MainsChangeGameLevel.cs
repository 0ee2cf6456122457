/*
 * Records which level a prefab belongs to when it wakes, by matching its name, and stores the
 * level number in the PlayerPrefs key GameStart and in the static GameStart.level.
 */
using UnityEngine;

public class MainsChangeGameLevel : MonoBehaviour
{

    // Start is called before the first frame update
    void Awake()
    {
        // Each name is matched with and without the (Clone) suffix that Unity adds to instantiated
        // copies, so placed and spawned prefabs both work; a name matching no branch leaves both
        // values untouched.
        if (name == "X1" || name== "X1(Clone)")
        {
            PlayerPrefs.SetInt("GameStart", 1);
            GameStart.level = 1;
        }
        else if (name == "X1New"|| name == "X1New(Clone)")
        {
            PlayerPrefs.SetInt("GameStart", 1);
            GameStart.level = 1;
        }
        else if (name == "X2" || name == "X2(Clone)")
        {
            PlayerPrefs.SetInt("GameStart", 2);
            GameStart.level = 2;
        }
        else if (name == "X2New"|| name == "X2New(Clone)")
        {
            PlayerPrefs.SetInt("GameStart", 2);
            GameStart.level = 2;
        }
        else if (name == "X3OldRoom" || name == "X3OldRoom(Clone)")
        {
            PlayerPrefs.SetInt("GameStart", 3);
            GameStart.level = 3;
        }
        else if (name == "X3NewRoom"|| name== "X3NewRoom(Clone)"||
            name == "X3OldZL" || name == "X3OldZL(Clone)" ||
            name == "X3NewZL" || name == "X3NewZL(Clone)")
        {
            PlayerPrefs.SetInt("GameStart", 3);
            GameStart.level = 3;
        }
        else if (name == "X4Old" || name== "X4Old(Clone)")
        {
            PlayerPrefs.SetInt("GameStart", 4);
            GameStart.level = 4;
        }
        else if (name == "X4New"|| name == "X4New(Clone)")
        {
            PlayerPrefs.SetInt("GameStart", 4);
            GameStart.level = 4;
        }
    }

}
