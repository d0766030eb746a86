// The host's part, which Unity's player does on a phone: it loads the boot scene, runs frames at
// 60 per second and takes commands from standard input, one a line, until the input ends:
//   NTF_NAME [str [str2]]          the press of the scene button that posts that notification
//   tap | swipe up|down|left|right  a touch gesture
//   wait SECONDS                    let the game run
//   screen                          print the texts on the active TextMeshes
// Command line: --data DIR chooses the save folder.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Host
{
    const float cFRAME = 1f / 60f;
    /// <summary>Time given to the game before the first command and after each press or gesture.</summary>
    const float cSETTLE = 0.5f;

    /// <summary>
    /// The boot scene: the Loader and the objects the scripts find by name, with their scripts; then
    /// the content of the project's assets (Prefabs).
    /// </summary>
    public static void LoadBootScene()
    {
        GameObject mainCamera = new GameObject("MainCamera");
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<clMainCamera>();
        GameObject menuCamera = new GameObject("MenuCamera");
        menuCamera.AddComponent<Camera>();
        menuCamera.AddComponent<clMenuCamera>();
        new GameObject("MenuManager").AddComponent<clMenuManager>();
        new GameObject("Loader").AddComponent<clLoader>();
        Prefabs.Register();
    }

    public static void Main(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--data") Application.persistentDataPath = Path.GetFullPath(args[i + 1]);
        Directory.CreateDirectory(Application.persistentDataPath);

        BlockingCollection<string> lines = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();

        LoadBootScene();
        Queue<Vector2[]> gesture = new Queue<Vector2[]>();
        float wait = cSETTLE;
        Stopwatch clock = Stopwatch.StartNew();
        for (long frame = 1; ; frame++)
        {
            if (gesture.Count == 0 && wait <= 0f)
            {
                if (lines.TryTake(out string line)) wait = Run(line, gesture);
                else if (lines.IsCompleted) break;
            }
            if (gesture.Count > 0) Input.SetTouches(gesture.Dequeue());
            StandIn.Frame(cFRAME);
            wait -= cFRAME;
            long ahead = frame * 1000 / 60 - clock.ElapsedMilliseconds;
            if (ahead > 0) Thread.Sleep((int)ahead);
        }
    }

    /// <summary>Carries out one command; returns how long the game runs before the next.</summary>
    static float Run(string line, Queue<Vector2[]> gesture)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return 0f;
        Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);
        switch (words[0])
        {
            case "wait":
                return float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
            case "screen":
                foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType<TextMesh>())
                    if (!string.IsNullOrEmpty(text.text)) Console.WriteLine("[screen] " + text.name + ": " + text.text);
                return 0f;
            case "tap":
                gesture.Enqueue(new[] { centre });
                gesture.Enqueue(new Vector2[0]);
                return cSETTLE;
            case "swipe":
                Vector2 d = words[1] == "up" ? new Vector2(0, 200) : words[1] == "down" ? new Vector2(0, -200)
                    : words[1] == "left" ? new Vector2(-200, 0) : new Vector2(200, 0);
                gesture.Enqueue(new[] { centre });
                gesture.Enqueue(new[] { centre + d * 0.5f });
                gesture.Enqueue(new[] { centre + d });
                gesture.Enqueue(new Vector2[0]);
                return cSETTLE;
            default:
                Hashtable data = new Hashtable();
                data[clMenuTouchComponent.HASHTABLE_STR] = words.Length > 1 ? words[1] : string.Empty;
                data[clMenuTouchComponent.HASHTABLE_STR2] = words.Length > 2 ? words[2] : string.Empty;
                clNotificationCenter.PostNotification(clGameRefs.pLoader, words[0], data);
                return cSETTLE;
        }
    }
}
