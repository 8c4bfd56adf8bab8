using System;
using System.IO;
using TMPro;
using UnityEngine;
using Xunit;

// The engine's world is static, as Unity's is, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test gets its own data folders and the example's scenes, and reads what the game prints.</summary>
public abstract class GameTest : IDisposable
{
    readonly string root = Directory.CreateTempSubdirectory("brick").FullName;
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Application.dataPath = Directory.CreateDirectory(Path.Combine(root, "data")).FullName;
        Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(root, "persistent")).FullName;
        Host.Keys.Clear();
        Host.Quit = false;
        Scenes.Register();
        Console.SetOut(log);
    }

    protected string Log => log.ToString();

    protected static void Open(string scene)
    {
        Host.Load(scene);
        Host.Frame();
    }

    protected static void Run(int frames, params KeyCode[] keys)
    {
        Host.Keys.UnionWith(keys);
        for (int i = 0; i < frames; i++)
        {
            Host.Frame();
        }
        Host.Keys.Clear();
    }

    protected static string Label(string name) => GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(root, true);
    }
}
