/*
 * Covers the progress a level keeps: steps, tools, opened objects, endings and level markers. Most
 * tests reach scene 1 through the menu, add a game component to an object built under the main
 * root, and run frames. They then read the result back from the scene and from the JSON lists in
 * the GameSave pref through Saved. Because constructors clear statics and prefs, every check
 * starts from an empty save.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProgressTests : GameTest {
    [Fact]
    public void StepsAreKeptOnceAndSaved() {
        StartLevel();
        // Adding the same step twice must leave a single entry, both in memory and in the saved
        // "steps" list.
        Steps.AddStep("Knife");
        Steps.AddStep("Knife");
        Assert.Equal(new[] { "Knife" }, Steps.levelSteps);
        Assert.Equal(new[] { "Knife" }, Saved("steps"));
        // The list form of CheckStep is false while any one listed step is missing.
        Assert.False(Steps.CheckStep(new List<string> { "Knife", "Photo" }));
        Steps.AddStep("Photo");
        Assert.True(Steps.CheckStep(new List<string> { "Knife", "Photo" }));
        // Removing a step must update the saved list too, not only the in-memory one.
        Steps.RemoveSteps("Knife");
        Assert.False(Steps.CheckStep("Knife"));
        Assert.Equal(new[] { "Photo" }, Saved("steps"));
        Steps.ClearSteps();
        Assert.Empty(Steps.levelSteps);
    }

    [Fact]
    public void IntroTypesItsTextOnceAndLeadsBehindTheDoor() {
        StartLevel();
        Button button = GameObject.Find("/Canvas/Panel/StartContent/Button").GetComponent<Button>();
        Text text = button.transform.GetChild(0).GetComponent<Text>();
        // The button stays disabled while the intro text is typed. After 90 frames the text must
        // be partly shown (1 to 40 characters). After 450 more frames the full quote must be
        // shown, the button enabled and the typing sound stopped.
        Assert.False(button.interactable);
        Assert.NotNull(Tools.ToolRoot.Find("硬币2019"));
        Assert.Equal(new[] { "硬币2019" }, Saved("tools"));
        Assert.Contains("play: Inputing", Output(() => Frames(3)));
        Assert.InRange(text.text.Length, 1, 40);
        Assert.False(button.interactable);
        Frames(15);
        Assert.Equal("“Anyone who blindly tries to find out the truth,\ncan only attract the folie...”", text.text);
        Assert.True(button.interactable);
        Assert.False(button.transform.parent.GetComponent<AudioSource>().isPlaying);

        Program.Click("/Canvas/Panel/StartContent/Button");
        Frames(0.1f);
        Assert.NotNull(GameObject.Find("/Canvas/Panel/Pages/BehindDoor"));
        Assert.Null(GameObject.Find("/Canvas/Panel/StartContent"));

        // Host.Reset is not followed by PlayerPrefs.DeleteAll here, so the save carries into this
        // second start and the intro must not come back.
        Host.Reset();
        StartLevel();
        Assert.Null(GameObject.Find("/Canvas/Panel/StartContent"));
    }

    /// <summary>
    /// Counts the panel's direct children that carry an EndTextShow matching the predicate.
    /// </summary>
    static int Endings(System.Func<EndTextShow, bool> kind) {
        int count = 0;
        for (int i = 0; i < PanelManager.panel.childCount; i++) {
            EndTextShow end = PanelManager.panel.GetChild(i).GetComponent<EndTextShow>();
            if (end != null && kind(end)) {
                count++;
            }
        }
        return count;
    }

    [Fact]
    public void EndingsFollowTheirSteps() {
        StartLevel();
        PanelManager.GetInstance().usingRoot.gameObject.SetActive(true);
        Under(PanelManager.mainRoot, "KnifeOnBody").AddComponent<FinalEnd>();
        Under(PanelManager.mainRoot, "PhotoOnBOdy").AddComponent<FinalEnd>();
        // The ending objects must hide the using root by 57 frames but show no ending yet. By 63
        // frames exactly one knife ending and one photo ending must exist.
        Frames(1.9f);
        Assert.False(PanelManager.GetInstance().usingRoot.gameObject.activeSelf);
        Assert.Null(PanelManager.panel.Find("BigBlackEnd(Clone)"));
        Frames(0.2f);
        Assert.Equal(1, Endings(e => e.knifeEnd));
        Assert.Equal(1, Endings(e => e.photoEnd));

        GameObject man = Under(PanelManager.mainRoot, "FinalManClick", false);
        man.AddComponent<FinalEnd>();
        ClickToShowDialogue dialogue = man.AddComponent<ClickToShowDialogue>();
        man.SetActive(true);
        Frames(0.1f);
        // Without the ending steps, the dialogue on the final figure is expected to start
        // disabled.
        Assert.False(dialogue.enabled);
        Program.Click("/Canvas/Panel/Mains/FinalManClick");
        Steps.AddStep("EndKnife");
        // Clicks after EndKnife and then EndPhoto must bring the ending count to 3 and keep it
        // there, so a further click adds no duplicate.
        Program.Click("/Canvas/Panel/Mains/FinalManClick");
        Assert.Equal(3, Endings(e => true));
        Steps.AddStep("EndPhoto");
        Program.Click("/Canvas/Panel/Mains/FinalManClick");
        Assert.Equal(3, Endings(e => true));

        // With KnifeEnd already recorded, a new final figure must keep its dialogue enabled.
        Steps.AddStep("KnifeEnd");
        man = Under(PanelManager.mainRoot, "Other/FinalManClick", false);
        man.AddComponent<FinalEnd>();
        dialogue = man.AddComponent<ClickToShowDialogue>();
        man.SetActive(true);
        Frames(0.1f);
        Assert.True(dialogue.enabled);
    }

    [Fact]
    public void NamedToolsAreRemovedOnlyOnce() {
        StartLevel();
        ShowDestoryTool remover = Under(PanelManager.mainRoot, "Remover", false).AddComponent<ShowDestoryTool>();
        remover.desToolName = new List<string> { "硬币2019" };
        remover.onlyOnce = true;
        // A single frame is enough for the remover to take the coin off the tool bar and out of
        // the saved "tools" list.
        remover.gameObject.SetActive(true);
        Host.Frame(1f / 30);
        Assert.Null(Tools.ToolRoot.Find("硬币2019"));
        Assert.Empty(Saved("tools"));

        // The coin is given back and the remover is rebuilt on the same path. With onlyOnce set,
        // it must not remove the coin a second time, so the once-only record outlives the
        // component instance.
        Tools.InitTool("硬币2019", "硬币2019", ToolType.Untagged, 1, string.Empty);
        Object.Destroy(remover.gameObject);
        Frames(0.1f);
        remover = Under(PanelManager.mainRoot, "Remover", false).AddComponent<ShowDestoryTool>();
        remover.desToolName = new List<string> { "硬币2019" };
        remover.onlyOnce = true;
        remover.gameObject.SetActive(true);
        Frames(0.1f);
        Assert.NotNull(Tools.ToolRoot.Find("硬币2019"));
    }

    [Fact]
    public void WaterShowsAndIsSaved() {
        StartLevel();
        GameObject water = Under(PanelManager.mainRoot, "X4Old/WarterOut", false);
        Under(PanelManager.mainRoot, "X4Old/Tap").AddComponent<ShowWarter>();
        Frames(0.1f);
        Assert.True(water.activeSelf);
        // The water object is saved under its own name, not a full path.
        Assert.Equal(new[] { "WarterOut" }, Saved("opens"));
    }

    [Fact]
    public void LevelObjectsMarkTheirLevel() {
        // Each name maps to a level. A "(Clone)" suffix must not change the match, and the level
        // is written both to GameStart.level and to the "GameStart" pref.
        var levels = new[] { ("X1", 1), ("X2New(Clone)", 2), ("X3OldZL", 3), ("X3NewRoom(Clone)", 3), ("X4Old(Clone)", 4), ("X4New", 4) };
        foreach (var (name, level) in levels) {
            new GameObject(name).AddComponent<MainsChangeGameLevel>();
            Assert.Equal(level, GameStart.level);
            Assert.Equal(level, PlayerPrefs.GetInt("GameStart"));
        }
    }

    [Fact]
    public void BackToMainUnloadsThePages() {
        StartLevel();
        PanelManager.GetInstance().BackToMain.SetActive(true);
        Under(PanelManager.pageRoot, "Shelf");
        Under(PanelManager.pageRoot, "Back").AddComponent<ReturnToMais>();
        // Entering the Back object must play the back sound, unload every page under the page root
        // and hide the BackToMain button.
        Assert.Contains("sound: Back", Output(() => Frames(0.1f)));
        Assert.Equal(0, PanelManager.pageRoot.childCount);
        Assert.False(PanelManager.GetInstance().BackToMain.activeSelf);
    }
}
