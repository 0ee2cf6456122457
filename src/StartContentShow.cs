/*
 * Shows an opening screen on the first launch only: the PlayerPrefs flag StartBlack is set to 6 at
 * once, so every later Start destroys the object. The first time, it shows child 0 with its button
 * locked, grants a tool through Tools.InitTool and saves. It then types a quote chosen by
 * Language.sl into child 0's first child while a looping sound plays. The button unlocks when the
 * typing ends. LoadBehind loads the BehindDoor page of X1 into pageRoot and destroys this screen.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartContentShow : MonoBehaviour
{
    AudioSource au;

    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetInt("StartBlack") != 6)
        {
            PlayerPrefs.SetInt("StartBlack", 6);
            transform.GetChild(0).GetComponent<Button>().interactable = false;
            transform.GetChild(0).gameObject.SetActive(true);
            string txt = string.Empty;
            if (Language.sl == SystemLanguage.Chinese || Language.sl == SystemLanguage.ChineseSimplified|| Language.sl== SystemLanguage.ChineseTraditional)
            {
                txt = "“一味追求真相，\n终将会带来疯狂……”";
            }
            else if(Language.sl == SystemLanguage.Japanese)
            {
                txt = "“盲目的に真実を追い求め，\n最終的に夢中になる.....”";
            }
            else
            {
                txt = "“Anyone who blindly tries to find out the truth,\ncan only attract the folie...”";
            }
            Tools.InitTool("硬币2019", "硬币2019", ToolType.Untagged, 1, string.Empty);
            GameSave.instance.SaveTools();
            StartCoroutine(ShowTxt(txt));
            // The AudioSource can be added after StartCoroutine because ShowTxt first yields for
            // one second before it touches au.
            au = gameObject.AddComponent<AudioSource>();
            au.clip = Resources.Load<AudioClip>("Inputing");
            au.loop = true;
            au.playOnAwake = false;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    IEnumerator ShowTxt(string content)
    {
        yield return new WaitForSeconds(1f);
        // Typing takes 0.2 seconds per character, so a 40-character quote takes 8 seconds.
        transform.GetChild(0).GetChild(0).GetComponent<Text>().DOText(content, content.Length * 0.2f).OnKill(()=> {
            transform.GetChild(0).GetComponent<Button>().interactable = true;
            au.Pause();
        });
        au.Play();
    }

    public void LoadBehind()
    {
        PanelManager.GetInstance().Load("X1", "BehindDoor", PanelManager.pageRoot);
        Destroy(gameObject);
    }
}
