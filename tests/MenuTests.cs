/*
 * Checks that the menu's Play button and the C key each load scene 1, with GameStart.level set to
 * 1 and to 3. Host.Reset between the two gives the second start a fresh host.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest {
    [Fact]
    public void PlayAndKeysStartALevel() {
        StartLevel();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, GameStart.level);
        Assert.NotNull(GameObject.Find("/Canvas/Panel/StartContent"));

        Host.Reset();
        Scenes.Start();
        Frames(0.1f);
        Host.Press(KeyCode.C);
        Frames(0.1f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(3, GameStart.level);
    }
}
