using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Does the host's part for a test: a clean engine, a fresh PlayerPrefs folder and no network,
/// the Player's scene builder, frames, pointer and touches, and the log.
/// </summary>
public abstract class GameHost : IDisposable
{
    protected const float FRAME = 1f / 30f;

    protected readonly List<string> log = new List<string>();
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    private readonly Action<string, string> onLog;

    protected GameHost()
    {
        EngineHost.Reset();
        Application.dataPath = Path.Combine(AppContext.BaseDirectory, "Assets");
        Application.persistentDataPath = folder;
        Application.internetReachability = NetworkReachability.NotReachable;
        Hello.Audio.Music.Mute = false;
        Hello.Audio.Effects.Mute = false;
        onLog = (kind, message) => log.Add(kind + ": " + message);
        EngineHost.LogReceived += onLog;
        EngineHost.SceneBuilder = BuildScene;
    }

    public void Dispose()
    {
        EngineHost.LogReceived -= onLog;
        EngineHost.Reset();
    }

    /// <summary>The Player's builder; a test adds the content that its scene needs.</summary>
    protected virtual void BuildScene(string pScene)
    {
        PlayerScenes.Build(pScene);
    }

    protected ViewManager Views
    {
        get { return UnityEngine.Object.FindObjectOfType<ViewManager>(); }
    }

    protected ViewStartMenu StartMenu
    {
        get { return Views.GetView<ViewStartMenu>(); }
    }

    protected void Boot(string pScene = "BootScene")
    {
        Application.LoadLevel(pScene);
        Run(1f);
    }

    /// <summary>The settings download (and its image) come from files in this test's folder.</summary>
    protected void Serve(string pSettings)
    {
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "settings.json"), pSettings);
        File.WriteAllBytes(Path.Combine(folder, "image.png"), new byte[] { 137, 80, 78, 71 });
        EngineHost.RedirectUrl(SettingsUrl, new Uri(Path.Combine(folder, "settings.json")).AbsoluteUri);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    protected static string SettingsUrl
    {
        get { return (string)typeof(DynamicContentLoader).GetField("SETTINGS_URL", BindingFlags.NonPublic | BindingFlags.Static).GetRawConstantValue(); }
    }

    protected string ImageUrl
    {
        get { return new Uri(Path.Combine(folder, "image.png")).AbsoluteUri; }
    }

    protected void Run(float pSeconds)
    {
        EngineHost.Run(pSeconds, FRAME);
    }

    /// <summary>Frames in real time (a download runs on another thread) until the condition holds.</summary>
    protected void RunUntil(Func<bool> pCondition, float pSeconds = 10f)
    {
        for (float t = 0f; t < pSeconds && !pCondition(); t += FRAME)
        {
            Thread.Sleep(2);
            EngineHost.Step(FRAME);
        }
    }

    protected void Press(Vector3 pPoint)
    {
        EngineHost.SetPointer(pPoint, true);
        EngineHost.Step(FRAME);
    }

    protected void Release(Vector3 pPoint)
    {
        EngineHost.SetPointer(pPoint, false);
        EngineHost.Step(FRAME);
    }

    protected void Tap(Component pTarget)
    {
        Press(pTarget.transform.position);
        Release(pTarget.transform.position);
    }

    protected void Drag(Vector3 pFrom, Vector3 pTo, int pSteps = 10)
    {
        Press(pFrom);
        for (int i = 1; i <= pSteps; i++)
        {
            EngineHost.SetPointer(Vector3.Lerp(pFrom, pTo, i / (float)pSteps), true);
            EngineHost.Step(FRAME);
        }
        Release(pTo);
    }

    protected static Touch Finger(int pId, TouchPhase pPhase)
    {
        return new Touch { fingerId = pId, position = new Vector2(pId, 0f), phase = pPhase };
    }
}
