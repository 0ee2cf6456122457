/*
 * Exercises the level's puzzles: the ball grid, the dial lock, the TV remote and objects that hide
 * paths while active. Fixtures are built by hand under the main root, and input comes through Host
 * touches and Program.Click. Results are read from the active state of opened and hidden objects
 * and from the saved "opens", "deletes" and "setFalses" lists. Solving a puzzle is expected to
 * open its opens list, delete its hides list and save those paths.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests : GameTest {
    /// <summary>
    /// Gives the object a 2D collider on the "Ball" layer with a tag, so that touches at its
    /// position can hit it.
    /// </summary>
    static GameObject Collider(Transform parent, string path, float x, float y, string tag) {
        GameObject go = Under(parent, path);
        go.transform.localPosition = new Vector3(x, y);
        go.tag = tag;
        go.layer = LayerMask.NameToLayer("Ball");
        go.AddComponent<Collider2D>();
        return go;
    }

    /// <summary>Scene 1 with the ball grid: cell (row r, column c) at (2c, -2r), palette ball n at (10, 2n).</summary>
    static X4OldBalls Grid(int[][] layout) {
        // The row lists are assigned to l1…l4 inside the array initialiser, so rows[r] and the
        // component's field are the same list. A layout value n places a ball "Rn" at the cell's
        // origin and -1 leaves the cell empty. The puzzle is activated only once the whole grid
        // exists.
        StartLevel();
        Transform x4 = Under(PanelManager.mainRoot, "X4Old").transform;
        Under(x4, "DeskCover", false);
        Under(x4, "Lock");
        GameObject puzzle = Under(x4, "Puzzle", false);
        X4OldBalls balls = puzzle.AddComponent<X4OldBalls>();
        balls.opens = new List<GameObject> { Under(x4, "Drawer", false) };
        balls.hides = new List<GameObject> { x4.Find("Lock").gameObject };
        var rows = new List<Transform>[] { balls.l1 = new List<Transform>(), balls.l2 = new List<Transform>(), balls.l3 = new List<Transform>(), balls.l4 = new List<Transform>() };
        for (int r = 0; r < 4; r++) {
            Collider(x4, "Palette/R" + r, 10, 2 * r, "RightBalls");
            for (int c = 0; c < 4; c++) {
                GameObject cell = Collider(x4, "Cells/" + r + c, 2 * c, -2 * r, "Grids");
                rows[r].Add(cell.transform);
                if (layout != null && layout[r][c] >= 0) {
                    Collider(cell.transform, "R" + layout[r][c], 0, 0, "Untagged");
                }
            }
        }
        puzzle.SetActive(true);
        Frames(0.1f);
        return balls;
    }

    static void Drag(float x, float y, float toX, float toY) {
        // Each touch phase gets its own frame so that the component sees Began, Moved and Ended
        // separately.
        Host.Touch(TouchPhase.Began, new Vector2(x, y));
        Host.Frame(1f / 30);
        Host.Touch(TouchPhase.Moved, new Vector2(toX, toY));
        Host.Frame(1f / 30);
        Host.Touch(TouchPhase.Ended, new Vector2(toX, toY));
        Host.Frame(1f / 30);
    }

    static Transform Cell(int r, int c) { return PanelManager.mainRoot.Find("X4Old/Cells/" + r + c); }

    [Fact]
    public void BallsAreCopiedMovedDroppedAndSolveTheGrid() {
        // The layout is a finished grid with cells (3,2) and (3,3) left empty. Filling them with 0
        // and 2 makes every row and column a permutation of 0 to 3.
        int[][] layout = { new[] { 0, 2, 1, 3 }, new[] { 1, 3, 2, 0 }, new[] { 2, 0, 3, 1 }, new[] { 3, 1, -1, -1 } };
        Grid(layout);
        // Dragging from palette ball R0 at (10,0) onto cell (3,3) at (6,-6) must drop a copy there
        // and leave the palette ball in place.
        Drag(10, 0, 6, -6);
        Assert.Equal("R0", Cell(3, 3).GetChild(0).name);
        Assert.NotNull(PanelManager.mainRoot.Find("X4Old/Palette/R0"));
        // Dragging the copy from (6,-6) to cell (3,2) at (4,-6) must move it, and it ends at z =
        // -5.
        Drag(6, -6, 4, -6);
        Assert.Equal(0, Cell(3, 3).childCount);
        Assert.Equal(new Vector3(4, -6, -5), Cell(3, 2).GetChild(0).position);
        Drag(10, 2, 6, -6);
        // A ball dropped off the grid at (20,20) must vanish, and the half-filled grid does not
        // count as solved.
        Drag(6, -6, 20, 20);
        Assert.Equal(0, Cell(3, 3).childCount);
        Assert.False(PanelManager.mainRoot.Find("X4Old/DeskCover").gameObject.activeSelf);

        // R2 from (10,4) completes the last row as 3,1,0,2, which solves the grid.
        Drag(10, 4, 6, -6);
        Assert.True(PanelManager.mainRoot.Find("X4Old/Drawer").gameObject.activeSelf);
        Assert.True(PanelManager.mainRoot.Find("X4Old/DeskCover").gameObject.activeSelf);
        Assert.Null(PanelManager.mainRoot.Find("X4Old/Lock"));
        Assert.Equal(new[] { "Mains/X4Old/Drawer", "Mains/X4Old/DeskCover" }, Saved("opens"));
        Assert.Equal(new[] { "Mains/X4Old/Lock" }, Saved("deletes"));
    }

    [Fact]
    public void ALayoutBreakingOneRuleOpensNothing() {
        // Each layout breaks the grid in one named way. "empty" leaves cell (2,2) blank,
        // "neighbours" repeats 0 and 2 side by side, "column" puts 1 twice at the top of column 0,
        // and "group" repeats values in every row. CHeckIfCorrect is called directly after each
        // fresh start.
        int[][] empty = { new[] { 0, 2, 1, 3 }, new[] { 1, 3, 2, 0 }, new[] { 2, 0, -1, 1 }, new[] { 3, 1, 0, 2 } };
        int[][] neighbours = { new[] { 0, 0, 1, 3 }, new[] { 1, 3, 2, 0 }, new[] { 2, 2, 3, 1 }, new[] { 3, 1, 0, 2 } };
        int[][] column = { new[] { 1, 2, 0, 3 }, new[] { 1, 3, 2, 0 }, new[] { 2, 0, 3, 1 }, new[] { 3, 1, 0, 2 } };
        int[][] group = { new[] { 0, 1, 0, 1 }, new[] { 1, 0, 1, 0 }, new[] { 2, 3, 2, 3 }, new[] { 3, 2, 3, 2 } };
        foreach (int[][] layout in new[] { empty, neighbours, column, group }) {
            Host.Reset();
            Grid(layout).CHeckIfCorrect();
            Assert.False(PanelManager.mainRoot.Find("X4Old/DeskCover").gameObject.activeSelf);
        }
    }

    [Fact]
    public void DialOpensAtFortyFiveWithSixAndFour() {
        StartLevel();
        Transform lockRoot = Under(PanelManager.mainRoot, "X4Dial").transform;
        X4PressCheck dial = Under(lockRoot, "Check", false).AddComponent<X4PressCheck>();
        dial.rotate = Under(lockRoot, "Dial").transform;
        dial.num1 = Under(lockRoot, "Num1").AddComponent<Text>();
        dial.num2 = Under(lockRoot, "Num2").AddComponent<Text>();
        dial.opens = new List<GameObject> { Under(lockRoot, "Box", false) };
        dial.hides = new List<GameObject> { Under(lockRoot, "Lock") };
        dial.abCover = "X4Dial/Cover";
        Under(lockRoot, "Cover");
        // closeSecondary is set so that a successful open can be seen to clear it at the end.
        PanelManager.GetInstance().closeSecondary = () => { };
        dial.gameObject.SetActive(true);
        Frames(0.1f);
        // Only the third try opens the box. The first has the wrong angle and the second the wrong
        // second number. -313° is the same turn as 47°, so an angle near 45 after wrapping must be
        // accepted.
        foreach (var (angle, n1, n2) in new[] { (90f, "6", "4"), (45f, "6", "5"), (-313f, "6", "4") }) {
            dial.rotate.rotation = Quaternion.Euler(0, 0, angle);
            dial.num1.text = n1;
            dial.num2.text = n2;
            Assert.False(lockRoot.Find("Box").gameObject.activeSelf);
            Program.Click("/Canvas/Panel/Mains/X4Dial/Num1");
        }
        Frames(0.1f);
        Assert.True(lockRoot.Find("Box").gameObject.activeSelf);
        Assert.Null(lockRoot.Find("Lock"));
        // The cover named by abCover is removed along with the listed hides.
        Assert.Null(lockRoot.Find("Cover"));
        Assert.Equal(new[] { "Mains/X4Dial/Box" }, Saved("opens"));
        Assert.Equal(new[] { "Mains/X4Dial/Lock", "Mains/X4Dial/Cover" }, Saved("deletes"));
        Assert.Null(PanelManager.GetInstance().closeSecondary);
    }

    [Fact]
    public void RemoteSwapsTheScreensAndSavesThem() {
        StartLevel();
        X2YKQ remote = Under(PanelManager.mainRoot, "X2TV/Remote").AddComponent<X2YKQ>();
        remote.go1 = Under(PanelManager.mainRoot, "X2TV/C1");
        remote.go2 = Under(PanelManager.mainRoot, "X2TV/C2", false);
        remote.go1.AddComponent<Image>();
        Image c2 = remote.go2.AddComponent<Image>();
        // The first click shows C2 and hides C1. The paths saved are under "Secondary/X2TVTX", not
        // the objects' own parent path.
        Program.Click("/Canvas/Panel/Mains/X2TV/Remote");
        Assert.True(remote.go2.activeSelf);
        Assert.False(remote.go1.activeSelf);
        Assert.Equal(new[] { "Secondary/X2TVTX/C2" }, Saved("opens"));
        // The second click moves C2 from "opens" to "setFalses" and starts a fade. 2 frames in, C2
        // is part-transparent. 3 frames later C1 is back and C2 is hidden with full alpha.
        Program.Click("/Canvas/Panel/Mains/X2TV/Remote");
        Assert.Equal(new[] { "Secondary/X2TVTX/C1" }, Saved("opens"));
        Assert.Equal(new[] { "Secondary/X2TVTX/C2" }, Saved("setFalses"));
        Frames(0.05f);
        Assert.True(c2.color.a < 1);
        Frames(0.1f);
        Assert.True(remote.go1.activeSelf);
        Assert.False(remote.go2.activeSelf);
        Assert.Equal(1, c2.color.a);
        remote.go1.SetActive(false);
        // With C1 hidden by hand, a click must show C1 again and leave both saved lists as they
        // were.
        Program.Click("/Canvas/Panel/Mains/X2TV/Remote");
        Assert.True(remote.go1.activeSelf);
        Assert.Equal(new[] { "Secondary/X2TVTX/C1" }, Saved("opens"));
        Assert.Equal(new[] { "Secondary/X2TVTX/C2" }, Saved("setFalses"));
    }

    [Fact]
    public void HiddenPathsComeBackUnlessSomethingCoversThem() {
        StartLevel();
        GameObject shown = Under(PanelManager.mainRoot, "A");
        GameObject disableShow = Under(PanelManager.mainRoot, "X4New/DisableShow", false);
        ParticlesControls fx = Under(PanelManager.mainRoot, "Fx", false).AddComponent<ParticlesControls>();
        // "Missing" names no object, and the component must cope with that while still hiding "A".
        fx.pathDisa = new List<string> { "A", "Missing" };
        // The null entry is the case with nothing covering. "A" must come back on disable only
        // then, and stay hidden while BackToMain, the using root or X4New/DisableShow is active.
        var covers = new[] { null, PanelManager.GetInstance().BackToMain, PanelManager.GetInstance().usingRoot.gameObject, disableShow };
        foreach (GameObject cover in covers) {
            cover?.SetActive(true);
            fx.gameObject.SetActive(true);
            Assert.False(shown.activeSelf);
            fx.gameObject.SetActive(false);
            Assert.Equal(cover == null, shown.activeSelf);
            cover?.SetActive(false);
        }
    }
}
