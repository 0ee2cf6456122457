/*
 * Each test starts the scene while Serve provides either the default config root or a folder built
 * with one named file, then checks the rating switch and the more-games list. RunUntilLogged,
 * Until and Frames step the game until the awaited log line or object appears.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ConfigTests : GameTest {
    [Fact]
    public void RatingSwitchOpensOnStateAndComment() {
        using (Serve(ConfigServer.DefaultRoot)) {
            Scenes.Start();
            Assert.Contains("pj switch: 1 1", RunUntilLogged("pj switch"));
            Assert.True(PJSwitch.switchOpen);
        }
    }

    [Fact]
    public void RatingSwitchStaysClosedOnAnotherAnswerOrAnError() {
        // State 1 with comment 0 logs 1 0 and keeps the switch closed, against 1 1 and an open
        // switch from the default root.
        using (Serve(Folder("getgameinfo.php", "{\"state\":1,\"comment\":0}"))) {
            Scenes.Start();
            Assert.Contains("pj switch: 1 0", RunUntilLogged("pj switch"));
            Assert.False(PJSwitch.switchOpen);
        }
        Host.Reset();
        // This folder has no getgameinfo.php, so the request ends in a 404 and the switch stays
        // closed.
        using (Serve(Folder("other.txt", ""))) {
            Scenes.Start();
            Assert.Contains("404", RunUntilLogged("404"));
            Assert.False(PJSwitch.switchOpen);
        }
    }

    [Fact]
    public void MoreGamesListsTheOtherGamesWithTheirIcons() {
        using (Serve(ConfigServer.DefaultRoot)) {
            Scenes.Start();
            Frames(0.1f);
            Program.Click("/Canvas/Panel/More");
            Until(() => GameObject.Find("/Canvas/Panel/MoreGamePanel(Clone)") != null);
            Assert.Equal(new[] { "https://store.example/games/A0101", "https://store.example/games/B0102" }, GetMoreGameInfo.urls);
            Assert.Equal(2, GetMoreGameInfo.imas.Count);
            // The width 8 is read from the served icon's PNG header.
            Assert.Equal(8, GetMoreGameInfo.imas[0].texture.width);
        }
    }

    [Fact]
    public void MoreGamesShowsNoPanelOnAnError() {
        // Only getgameinfo.php is served, so the more-games request ends in a 404, leaving urls
        // null and no panel made.
        using (Serve(Folder("getgameinfo.php", "{}"))) {
            Scenes.Start();
            Frames(0.1f);
            Program.Click("/Canvas/Panel/More");
            RunUntilLogged("404");
            Frames(0.1f);
            Assert.Null(GetMoreGameInfo.urls);
            Assert.Null(GameObject.Find("/Canvas/Panel/MoreGamePanel(Clone)"));
        }
    }
}
