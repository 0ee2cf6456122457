/*
 * Tests reading the tips sheet in streaming assets into ReadXml.tipsAll, and the gallery that
 * pages through the tips. A row's cells (language, 5, 0, text) give the key "50" plus the
 * language, as in "50中国". The gallery shows five sprites, picks its text by page number and the UI
 * culture, and keeps its page between openings.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TipsTests : GameTest {
    [Fact]
    public void TipsSheetIsReadByGamePageAndLanguage() {
        Scenes.Start();
        Frames(0.1f);
        Assert.Equal(15, ReadXml.tipsAll.Count);
        Assert.Equal("Look around the room for things that open.", ReadXml.tipsAll["50美国"]);
        Assert.Equal("手がかりが全部そろえば、脱出できる。", ReadXml.tipsAll["54日本"]);
    }

    [Fact]
    public void ShortRowsAndRepeatedKeysArePassedOver() {
        // The shipped sheet is put back in finally, so later tests read it even if the start
        // throws. The start runs inside try so the replacement sheet is read before it is
        // restored.
        string sheet = Path.Combine(Application.streamingAssetsPath, "Tips.xml");
        string shipped = File.ReadAllText(sheet);
        try {
            // Only the worksheet named "Sheet1" is expected to be read. Its one-cell header row is
            // skipped, and the second row with the same key is ignored, so "first" wins.
            File.WriteAllText(sheet, "<Workbook><Worksheet Name=\"Other\"><Table><Row><Cell>中国</Cell><Cell>5</Cell><Cell>1</Cell><Cell>other</Cell></Row></Table></Worksheet>"
                + "<Worksheet Name=\"Sheet1\"><Table><Row><Cell>Tips</Cell></Row>"
                + "<Row><Cell>中国</Cell><Cell>5</Cell><Cell>0</Cell><Cell>first</Cell></Row>"
                + "<Row><Cell>中国</Cell><Cell>5</Cell><Cell>0</Cell><Cell>again</Cell></Row></Table></Worksheet></Workbook>");
            Scenes.Start();
            Frames(0.1f);
        } finally {
            File.WriteAllText(sheet, shipped);
        }
        Assert.Single(ReadXml.tipsAll);
        Assert.Equal("first", ReadXml.tipsAll["50中国"]);
    }

    static TipsPanel2Control OpenGallery() {
        // The shop and tips roots are shown first. The gallery stays inactive until its buttons,
        // sprites and texts are assigned.
        PanelManager.GetInstance().shopRoot.gameObject.SetActive(true);
        PanelManager.GetInstance().tipsRoot.gameObject.SetActive(true);
        GameObject go = Scenes.Child(PanelManager.GetInstance().tipsRoot, "TipsPanel2", false);
        Scenes.Child(go.transform, "Next");
        Scenes.Child(go.transform, "Last");
        TipsPanel2Control gallery = go.AddComponent<TipsPanel2Control>();
        gallery.sprites = new Sprite[5];
        for (int i = 0; i < 5; i++) {
            gallery.sprites[i] = new Sprite { name = "tip" + i };
        }
        gallery.showing = go.AddComponent<Image>();
        gallery.content = Scenes.Child(go.transform, "Content").AddComponent<Text>();
        gallery.page = Scenes.Child(go.transform, "Page").AddComponent<Text>();
        go.SetActive(true);
        Frames(0.1f);
        return gallery;
    }

    static bool Showing(TipsPanel2Control gallery, string button) { return gallery.transform.Find(button).gameObject.activeSelf; }

    [Fact]
    public void GalleryTurnsPagesKeepsItsPageAndCloses() {
        StartLevel();
        TipsPanel2Control gallery = OpenGallery();
        // The first page shows "1/5", sprite tip0 and the invariant culture's text, with Last
        // hidden.
        Assert.Equal("1/5", gallery.page.text);
        Assert.Equal("tip0", gallery.showing.sprite.name);
        Assert.Equal(ReadXml.tipsAll["50美国"], gallery.content.text);
        Assert.False(Showing(gallery, "Last"));
        Assert.True(Showing(gallery, "Next"));
        gallery.ClickNextBtn();
        gallery.ClickNextBtn();
        // Closing must destroy the gallery and hide both roots.
        gallery.CloseTipsPanel();
        Frames(0.1f);
        Assert.True(gallery == null);
        Assert.False(PanelManager.GetInstance().tipsRoot.gameObject.activeSelf);
        Assert.False(PanelManager.GetInstance().shopRoot.gameObject.activeSelf);

        // The culture is switched only while the gallery opens, so the language is chosen at that
        // moment. The page comes back as 3/5 after the two earlier Next clicks, and the text key
        // "52日本" joins page index 2 with the language.
        CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
        gallery = OpenGallery();
        CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        Assert.Equal("3/5", gallery.page.text);
        Assert.Equal(ReadXml.tipsAll["52日本"], gallery.content.text);
        // Two more clicks reach 5/5, where Next is hidden and Last shown. Four Last clicks then
        // return to 1/5, where Last is hidden again.
        gallery.ClickNextBtn();
        gallery.ClickNextBtn();
        Assert.Equal("5/5", gallery.page.text);
        Assert.False(Showing(gallery, "Next"));
        Assert.True(Showing(gallery, "Last"));
        for (int i = 0; i < 4; i++) {
            gallery.ClickLastBtn();
        }
        Assert.Equal("1/5", gallery.page.text);
        Assert.False(Showing(gallery, "Last"));
    }
}
