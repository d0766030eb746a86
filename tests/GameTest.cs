using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game keeps its state in statics and in the stand-in's scene, and a phone starts it in a new
/// process: each test starts from an empty scene, the game's statics as they were at first, and an
/// empty data folder.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected const float cFRAME = 1f / 60f;
    static Dictionary<FieldInfo, object> firstStatics;
    static Dictionary<Array, Array> firstArrays = new Dictionary<Array, Array>();

    protected GameTest()
    {
        Restart();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Application.persistentDataPath);
    }

    /// <summary>A new process: an empty scene and first statics; the data folder stays.</summary>
    protected static void Restart()
    {
        if (firstStatics == null)
        {
            firstStatics = new Dictionary<FieldInfo, object>();
            foreach (Type t in typeof(clGameRefs).Assembly.GetTypes())
                if (!t.ContainsGenericParameters)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                        if (!f.IsLiteral && !f.IsInitOnly) firstStatics[f] = f.GetValue(null);
        }
        foreach (KeyValuePair<FieldInfo, object> first in firstStatics)
        {
            first.Key.SetValue(null, first.Value);
            // The game shuffles some arrays in place (the dispenser's pattern lists): their first content too.
            if (first.Value is Array a && !firstArrays.TryAdd(a, (Array)a.Clone())) Array.Copy(firstArrays[a], a, a.Length);
        }
        StandIn.Reset();
    }

    public void Dispose()
    {
        Directory.Delete(Application.persistentDataPath, true);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) StandIn.Frame(cFRAME);
    }

    protected static void Seconds(float seconds)
    {
        Frames((int)Math.Ceiling(seconds / cFRAME));
    }

    /// <summary>The host's boot scene, run until the main menu is open.</summary>
    protected static void Boot()
    {
        Host.LoadBootScene();
        Seconds(1f);
    }

    /// <summary>The press of a scene button that posts this notification, as the host does.</summary>
    public static void Press(string name, string str = "", string str2 = "")
    {
        Post(name, str, str2);
        Seconds(0.5f);
    }

    /// <summary>The same notification with no frame run after it.</summary>
    protected static void Post(string name, string str = "", string str2 = "")
    {
        Hashtable data = new Hashtable();
        data[clMenuTouchComponent.HASHTABLE_STR] = str;
        data[clMenuTouchComponent.HASHTABLE_STR2] = str2;
        clNotificationCenter.PostNotification(clGameRefs.pLoader, name, data);
    }
}
