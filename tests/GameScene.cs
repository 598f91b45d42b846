using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test's fresh start: everything destroyed, the game's statics cleared, a save folder of its
/// own; then the main scene the start builds, driven by clicks and game time as the start does.
/// </summary>
public class GameScene : IDisposable
{
    public readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    public GameScene()
    {
        PlayerLoop.DestroyAll();
        foreach (Type type in typeof(ManagerCtrl).Assembly.GetTypes())
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, null);
                }
            }
        }
        Stores.StoreService.PayForTests = false;
        Debug.Output = TextWriter.Null;
        Application.persistentDataPath = SaveDir;
    }

    /// <summary>
    /// Builds and activates the scene, then runs the given game time (GameOrder starts at 0.5 s).
    /// </summary>
    public void Start(float seconds = 2f)
    {
        PlayerLoop.Activate(MainScene.Build());
        PlayerLoop.Run(seconds);
    }

    /// <summary>
    /// A save that has passed the guide: stage 4, game time and the real time it was saved at.
    /// </summary>
    public void SaveInGame(int gameTime, int secondsAway = 0)
    {
        PlayerPrefs.SetInt("NewTrainGameInitValue", 4);
        PlayerPrefs.SetInt("game_time", gameTime);
        PlayerPrefs.SetString("world_time", (timer.now() - (ulong)secondsAway * 1000).ToString());
    }

    public static GameObject Find(string path)
    {
        GameObject found = PlayerLoop.Find("Scene/" + path);
        Assert.True(found != null, "no object at " + path);
        return found;
    }

    /// <summary>
    /// A click as a button sends it: the handler's method with the clicked object.
    /// </summary>
    public static void Send(string handler, string method, string clicked)
    {
        Find(handler).SendMessage(method, Find(clicked));
        PlayerLoop.Frame(0.05f);
    }

    public static void Click(string handler, string clicked)
    {
        Send(handler, "click", clicked);
    }

    public static void Run(float seconds)
    {
        PlayerLoop.Run(seconds);
    }

    public static bool Active(string path)
    {
        return Find(path).activeSelf;
    }

    /// <summary>
    /// A message as a scene script or another page sends it, delivered on the next frames.
    /// </summary>
    public static void Message(string type, params object[] strings)
    {
        s_message message = new s_message();
        message.m_type = type;
        message.m_string.AddRange(strings);
        cmessage_center._instance.add_message(message);
        Run(0.1f);
    }

    public static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(expected == actual, "expected " + expected + ", got " + actual);
    }

    public static string Text(string path)
    {
        return Find(path).GetComponent<UILabel>().text;
    }

    public static bool Logged(string line)
    {
        return Debug.History.Contains(line);
    }

    /// <summary>
    /// The director script started last ("group,name"), as the director logs it; null before any.
    /// </summary>
    public static string Played
    {
        get { return Debug.History.FindLast(line => line.StartsWith("play_director "))?.Substring(14); }
    }

    public void Dispose()
    {
        Assert.Empty(PlayerLoop.Exceptions);
        PlayerLoop.DestroyAll();
        if (Directory.Exists(SaveDir))
        {
            Directory.Delete(SaveDir, true);
        }
    }
}
