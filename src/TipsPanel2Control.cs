/*
 * Pages through five tips, each showing a sprite from sprites and text from ReadXml.tipsAll. The
 * next and last buttons step the page index and redraw. The children named Next and Last are
 * hidden at the two ends, which keeps index within 0 to 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipsPanel2Control : MonoBehaviour
{
    public Sprite[] sprites;
    public Image showing;
    public Text content;
    public Text page;
    /// <summary>
    /// Static, so all instances share one page, and the page is kept when the panel is closed and
    /// opened again.
    /// </summary>
    static int index = 0;

    // Start is called before the first frame update
    void Start()
    {
        UpdateShowingContent();
        ClearNextLastBtn();
    }

    public void ClickNextBtn()
    {
        index += 1;
        UpdateShowingContent();
        ClearNextLastBtn();
    }
    public void ClickLastBtn()
    {
        index -= 1;
        UpdateShowingContent();
        ClearNextLastBtn();
    }
    public void CloseTipsPanel()
    {
        PanelManager.GetInstance().tipsRoot.gameObject.SetActive(false);
        PanelManager.GetInstance().shopRoot.gameObject.SetActive(false);
        Destroy(gameObject);
    }
    void ClearNextLastBtn()
    {
        if (index >= 4)
        {
            transform.Find("Next").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("Next").gameObject.SetActive(true);
        }

        if (index == 0)
        {
            transform.Find("Last").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("Last").gameObject.SetActive(true);
        }
    }

    void UpdateShowingContent()
    {
        showing.sprite = sprites[index];
        content.text = ReadXml.tipsAll[GetContent5Key()];
        page.text = (index + 1).ToString() + "/5";
    }
    string GetContent5Key()
    {
        string country = string.Empty;
        if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            country = "中国";
        }
        else if (Application.systemLanguage == SystemLanguage.English)
        {
            country = "美国";
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            country = "日本";
        }
        // For example, page index 2 on a Chinese system gives 52 followed by the Chinese suffix.
        // Languages other than Chinese, English and Japanese get no suffix, which gives just 52.
        return "5" + index + country;
    }
}
