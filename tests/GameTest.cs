using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh: no objects, no saved settings, the scripts' statics cleared.</summary>
public abstract class GameTest {
    protected GameTest() {
        CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        Host.Reset();
        PlayerPrefs.DeleteAll();
        Steps.ClearSteps();
        PJSwitch.switchOpen = false;
        PurchaseManager.initFinish = false;
        UnityAD.adReady = false;
        GameStart.level = 0;
        GetMoreGameInfo.urls = null;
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

    /// <summary>Runs frames until the text is logged; answers what was logged.</summary>
    protected static string RunUntilLogged(string text) {
        return Capture(writer => Until(() => writer.ToString().Contains(text)));
    }

    /// <summary>The config server stand-in on a free port, with the game's requests sent through it.</summary>
    protected static HttpListener Serve(string root) {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
        return ConfigServer.Start(port, root);
    }

    protected static string Folder(string file, string content) {
        string root = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(root, file), content);
        return root;
    }

    protected static string Output(Action action) {
        return Capture(writer => action());
    }

    static string Capture(Action<StringWriter> action) {
        TextWriter old = System.Console.Out;
        var writer = new StringWriter();
        System.Console.SetOut(writer);
        try {
            action(writer);
        } finally {
            System.Console.SetOut(old);
        }
        return writer.ToString();
    }

    /// <summary>One of the lists that GameSave keeps, such as "opens".</summary>
    protected static string[] Saved(string list) {
        return JsonDocument.Parse(PlayerPrefs.GetString("GameSave")).RootElement.GetProperty(list).EnumerateArray().Select(e => e.GetString()).ToArray();
    }

    protected static GameObject Under(Transform parent, string path, bool active = true) {
        foreach (string part in path.Split('/')) {
            parent = parent.Find(part) ?? Scenes.Child(parent, part).transform;
        }
        parent.gameObject.SetActive(active);
        return parent.gameObject;
    }

    /// <summary>Scene 1 as the menu's Play reaches it.</summary>
    protected static void StartLevel() {
        Scenes.Start();
        Frames(0.1f);
        Program.Click("/Canvas/Panel/SM/Play");
        Frames(0.1f);
    }
}
