using System;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Starts the game as the engine would, at 30 frames a second. Each line of input is a key (A to F),
/// pressed for a frame, or the path of an object to click; each is followed by a second of frames.
/// </summary>
public static class Program {
    const float FrameLength = 1f / 30;

    public static void Main() {
        Scenes.Start();
        RunSecond();
        string line;
        while ((line = Console.ReadLine()) != null) {
            line = line.Trim();
            if (line.Length == 1 && Enum.TryParse(line.ToUpperInvariant(), out KeyCode key) && key != KeyCode.None) {
                Host.Press(key);
            } else if (line.Length > 0) {
                Click(line);
            }
            RunSecond();
        }
    }

    public static void Click(string path) {
        GameObject go = GameObject.Find(path);
        if (go == null) {
            Console.WriteLine("not found: " + path);
            return;
        }
        foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler>()) {
            handler.OnPointerClick(new PointerEventData());
        }
    }

    static void RunSecond() {
        for (int i = 0; i < 30; i++) {
            Host.Frame(FrameLength);
            Thread.Sleep((int)(FrameLength * 1000));
        }
    }
}
