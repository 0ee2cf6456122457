/*
 * Keeps one persistent object that hands its inspector addresses to UIDO and then fetches a remote
 * config keyed by switchID. switchOpen becomes true only when the returned JSON has both state and
 * comment equal to 1.
 */
using UnityEngine;
using System.Collections;

public class PJSwitch : MonoBehaviour {
    public class cofigInfo {
        public int state;
        public int comment;


        public static cofigInfo CreateFromJSON(string jsonString) {
            return JsonUtility.FromJson<cofigInfo>(jsonString);
        }
    }

    public static bool switchOpen;
    public string switchID;

    public string pjAddress;
    public string moreGameAddress;
    public GetMoreGameInfo getMoreGameInFo;

    public static PJSwitch instance;

    void Start() {
        // Only the first instance survives scene loads and starts the download; later copies do
        // nothing here.
        if (instance == null) {
            DontDestroyOnLoad(gameObject);
            instance = this;
            UIDO.pjAddress =  pjAddress;
            UIDO.moreGameAddress = moreGameAddress;
            StartCoroutine(DownloadConfig());
        }
    }


    IEnumerator DownloadConfig(){
        yield return new WaitForEndOfFrame();
        WWW www = new WWW("http://config.example/getgameinfo.php?gameid=" + switchID);
        yield return www;
        // On a network error, switchOpen keeps its previous value, which is false unless something
        // set it before.
        if (!string.IsNullOrEmpty(www.error)) {
            Debug.Log(www.error);
            yield break;
        }
        cofigInfo info = cofigInfo.CreateFromJSON(www.text);
        // Both fields must be 1; for example, state 1 with comment 0 leaves the switch closed.
        switchOpen = (info.state == 1 && info.comment == 1);
        Debug.Log("pj switch: " + info.state + " " + info.comment);
    }

}
