using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh: no objects, no saved settings, the scripts' statics cleared.</summary>
public abstract class GameTest {
    protected GameTest() {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        Steps.ClearSteps();
        PJSwitch.switchOpen = false;
        PurchaseManager.initFinish = false;
        UnityAD.adReady = false;
        GameStart.level = 0;
    }

    protected static void Frames(float seconds) {
        for (int i = 0; i < Math.Round(seconds * 30); i++) {
            Host.Frame(1f / 30);
        }
    }

    /// <summary>Runs frames in real time until the condition holds, for answers from the config server.</summary>
    protected static void Until(Func<bool> condition) {
        for (int i = 0; i < 300 && !condition(); i++) {
            Host.Frame(1f / 30);
            Thread.Sleep(10);
        }
    }

    protected static string Output(Action action) {
        TextWriter old = System.Console.Out;
        var writer = new StringWriter();
        System.Console.SetOut(writer);
        try {
            action();
        } finally {
            System.Console.SetOut(old);
        }
        return writer.ToString();
    }

    /// <summary>Scene 1 as the menu's Play reaches it.</summary>
    protected static void StartLevel() {
        Scenes.Start();
        Frames(0.1f);
        Program.Click("/Canvas/Panel/SM/Play");
        Frames(0.1f);
    }
}
