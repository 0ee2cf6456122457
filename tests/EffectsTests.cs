/*
 * Drives sound and visual-effect components through the simulated frame loop. Each test starts the
 * scene, or reaches scene 1 through the menu with StartLevel. It attaches a component to an
 * inactive object built under the level root, fills its fields, then activates it so its startup
 * code sees them. Then it advances frames and checks positions, object state or console lines
 * captured with Output. Frames(s) runs Math.Round(s * 30) frames of 1/30 s each.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests : GameTest {
    [Fact]
    public void SoundsManagerKeepsOneInstanceAndPlaysItsSounds() {
        Scenes.Start();
        SoundsManager first = GameObject.Find("/SoundsManager").GetComponent<SoundsManager>();
        // Frames(1.9f) runs 57 frames and Frames(0.2f) runs 6 more, so the music line must not
        // appear within the first 1.9 s but must appear by 2.1 s.
        Assert.DoesNotContain("play: Music", Output(() => Frames(1.9f)));
        Assert.Contains("play: Music", Output(() => Frames(0.2f)));
        Program.Click("/Canvas/Panel/SM/Play");
        Frames(0.1f);
        // A second object with the same name and component is expected to remove itself within a
        // few frames, leaving one manager alive.
        GameObject second = new GameObject("SoundsManager");
        second.AddComponent<SoundsManager>();
        Frames(0.1f);
        // Unity's overloaded == reports a destroyed object as null, so this is checked with ==
        // rather than Assert.Null.
        Assert.True(second == null);
        Assert.Same(first, SoundsManager.instance);

        // The door object is created inactive so that both flags are set before the component's
        // startup runs on SetActive(true).
        PlayMusicOnceShow once = Scenes.Child(PanelManager.mainRoot, "Door", false).AddComponent<PlayMusicOnceShow>();
        once.isDoor = once.isMagic = true;
        once.gameObject.SetActive(true);
        string played = Output(() => Frames(0.1f));
        Assert.Contains("sound: magic", played);
        Assert.Contains("sound: OpenDoor", played);
    }

    [Fact]
    public void LsdMakesThreeHops() {
        StartLevel();
        LSDMove lsd = Under(PanelManager.mainRoot, "Lsd", false).AddComponent<LSDMove>();
        // The three targets sit at (1,1), (2,2) and (3,3) under the level root.
        lsd.trs = new[] { 1, 2, 3 }.Select(x => { GameObject p = Under(PanelManager.mainRoot, "P" + x); p.transform.localPosition = new Vector3(x, x); return p.transform; }).ToArray();
        lsd.gameObject.SetActive(true);
        Frames(1.5f);
        // After 45 frames the object is expected at the last target raised by 0.1 in y. Positions
        // are compared as formatted strings, so tiny float differences below the printed precision
        // do not fail the check.
        Assert.Equal(new Vector3(3, 3.1f, 0).ToString(), lsd.transform.position.ToString());
    }

    [Fact]
    public void StarDrawsItsTrailAgainAndAgain() {
        StartLevel();
        Star5 star = Under(PanelManager.mainRoot, "Star", false).AddComponent<Star5>();
        star.nowP = Under(PanelManager.mainRoot, "Pen").transform;
        star.nowP.localPosition = new Vector3(9, -9);
        TrailRenderer trail = star.nowP.gameObject.AddComponent<TrailRenderer>();
        // The points lie at (i, i²), that is (0,0), (1,1), (2,4), (3,9) and (4,16), and the pen
        // starts at (9,-9), which matches none of them.
        star.pos = new Transform[5];
        for (int i = 0; i < 5; i++) {
            star.pos[i] = Under(PanelManager.mainRoot, "Point" + i).transform;
            star.pos[i].localPosition = new Vector3(i, i * i);
        }
        star.gameObject.SetActive(true);
        // After 27 frames the trail is still expected to be off.
        Frames(0.9f);
        Assert.False(trail.enabled);
        var visited = new List<int>();
        // 180 frames is 6 s of play. Each point index the pen lands on is recorded once, and a
        // repeat of the last index is skipped, so a pen that rests on a point for several frames
        // counts once.
        for (int frame = 0; frame < 180; frame++) {
            Host.Frame(1f / 30);
            int at = System.Array.FindIndex(star.pos, p => p.position.ToString() == star.nowP.position.ToString());
            if (at >= 0 && (visited.Count == 0 || visited[visited.Count - 1] != at)) {
                visited.Add(at);
            }
        }
        Assert.True(trail.enabled);
        // Two full rounds over the five points and a return to the first.
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0 }, visited);
    }

    [Fact]
    public void TapsBurstAndClear() {
        StartLevel();
        // Moving the root to z = 3 is what makes the burst clone's expected z equal 3 in the
        // position check.
        PanelManager.mainRoot.localPosition = new Vector3(0, 0, 3);
        GameObject burst = Under(PanelManager.mainRoot, "Burst");
        burst.AddComponent<ParticleSystem>();
        TapToShowP tap = Under(PanelManager.mainRoot, "Tap").AddComponent<TapToShowP>();
        tap.ps = burst;
        tap.mainC = Camera.main;
        Host.Click(new Vector3(5, 6));
        Frames(0.1f);
        Transform shown = PanelManager.panel.Find("Burst(Clone)");
        Assert.Equal(3, shown.GetComponent<ParticleSystem>().particleCount);
        Assert.Equal(new Vector3(5, 6, 3).ToString(), shown.position.ToString());
        // After 60 more frames the burst clone is expected to be gone from the panel.
        Frames(2);
        Assert.Null(PanelManager.panel.Find("Burst(Clone)"));
    }

    [Fact]
    public void RotationResetsWhenDisabled() {
        // No scene is started here. Deactivating the object alone must put its rotation back to
        // identity.
        GameObject go = new GameObject("Dial");
        go.AddComponent<ReSetRotation>();
        go.transform.rotation = Quaternion.Euler(0, 0, 30);
        go.SetActive(false);
        Assert.Equal(Vector3.zero, go.transform.rotation.eulerAngles);
    }
}
