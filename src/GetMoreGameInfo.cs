/*
 * Downloads a newline-separated config list. It drops entries whose last three characters match
 * the switch ID, then fetches one PNG per remaining entry and turns each into a sprite. Results
 * land in the static urls and imas fields. requestFinish is raised only after every image request
 * has completed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;

public class GetMoreGameInfo : MonoBehaviour
{
    public static string[] urls;
    public static List<Sprite> imas;
    public static bool requestFinish;
    public static GetMoreGameInfo instance;



    public Coroutine getInfoCor;

    void Start()
    {
        if (instance == null)
        {
            instance = this;

        }
    }
    public IEnumerator GetInfo()
    {
        // The current UTC time in the query makes each request URL differ, so a cached copy is not
        // reused.
        WWW txt = new WWW("http://203.0.113.10/gamecfg/config.txt?" + DateTime.UtcNow);
        yield return txt;
        if (txt.error != null)
        {
            Debug.Log(txt.error);
            // On failure, urls and imas keep their old values and requestFinish stays false.
            yield break;
        }
        else
        {
            Debug.Log(txt.text);
            string[] splitURL = txt.text.Split('\n');
            List<string> urlList=new List<string>();
            foreach (var url in splitURL)
            {
                string testURL= url.Trim();
                // Entries need at least five characters for the three-character suffix check and
                // the character picked below.
                if (testURL.Length < 5) continue;
                // For example, with switchID "001", "game7_001" is dropped and "game7_002" is
                // kept.
                if (testURL.Substring(testURL.Length - 3, 3)!= PJSwitch.instance.switchID)
                {
                urlList.Add(testURL);

                }
          }
            urls = urlList.ToArray();
        }



        imas = new List<Sprite>();
        for (int i = 0; i < urls.Length; i++)
        {
            // The image name is the fifth character from the end; for "game7_002" (length 9),
            // Substring(4,1) gives "7", so 7.PNG is fetched.
            string address = "http://203.0.113.10/gamecfg/" + urls[i].Substring(urls[i].Length - 5, 1) + ".PNG?" + DateTime.UtcNow;
            WWW ima = new WWW(address);
            yield return ima;
            Debug.Log(address);
            // A failed image is skipped, so imas can end up shorter than urls.
            if (ima.error != null)
            {
                Debug.Log(ima.error);
            }
            else
            {
                imas.Add(Sprite.Create(ima.texture, new Rect(0, 0, ima.texture.width, ima.texture.height), new Vector2(0.5f, 0.5f)));
            }
        }

        Debug.Log(imas.Count);
        requestFinish = true;
    }
}
