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
        AudioListener.volume = 1f;
        onLog = (kind, message) => log.Add(kind + ": " + message);
        EngineHost.LogReceived += onLog;
        EngineHost.SceneBuilder = BuildScene;
    }

    public void Dispose()
    {
        EngineHost.LogReceived -= onLog;
        EngineHost.Reset();
    }

    /// <summary>Scene content that a room only finds by type, added under the room.</summary>
    protected Action<Transform> roomContent;

    /// <summary>The Player's builder, plus this test's room content.</summary>
    protected virtual void BuildScene(string pScene)
    {
        PlayerScenes.Build(pScene);
        var room = UnityEngine.Object.FindObjectOfType<BaseRoom>();
        if (room != null && roomContent != null)
        {
            roomContent(room.transform);
        }
    }

    /// <summary>Scene content: a component on the object at pPath below pParent, at pPosition.</summary>
    protected static T Add<T>(Transform pParent, string pPath, Vector3 pPosition) where T : Component
    {
        var current = pParent;
        foreach (var name in pPath.Split('/'))
        {
            var next = current.Find(name);
            if (next == null)
            {
                next = new GameObject(name).transform;
                next.parent = current;
            }
            current = next;
        }
        current.position = pPosition;
        return current.gameObject.GetComponent<T>() ?? current.gameObject.AddComponent<T>();
    }

    protected BaseRoom Room
    {
        get { return UnityEngine.Object.FindObjectOfType<BaseRoom>(); }
    }

    protected static bool IsReady(BaseRoom pRoom)
    {
        return (bool)typeof(BaseRoom).GetField("_isStarted", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pRoom);
    }

    /// <summary>The navigation offers "next" once the room has completed.</summary>
    protected bool IsCompleted
    {
        get { return Views.GetView<ViewRoomNavigation>().nextButton.gameObject.activeSelf; }
    }

    /// <summary>Opens the room scene as the editor's Play button would: it boots and enters it.</summary>
    protected void EnterRoom(string pScene)
    {
        Application.LoadLevel(pScene);
        Run(0.5f);
    }

    /// <summary>Opens the room scene, reads its dialogue and waits until the room is ready.</summary>
    protected BaseRoom EnterReadyRoom(string pScene)
    {
        EnterRoom(pScene);
        ReadDialogue();
        Run(1.1f);
        return Room;
    }

    protected void ReadDialogue()
    {
        var box = Views.GetView<ViewRoomDialogue>().transform.Find("Box");
        while (box.gameObject.activeInHierarchy)
        {
            Tap(box);
        }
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
            Thread.Sleep(10);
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

    /// <summary>Where the target is on the screen: a view's element is seen through the view's camera.</summary>
    protected static Vector3 ScreenPoint(Component pTarget)
    {
        for (var parent = pTarget.transform; parent != null; parent = parent.parent)
        {
            var view = parent.GetComponent<View>();
            if (view != null)
            {
                return pTarget.transform.position - view.camera.transform.position;
            }
        }
        return pTarget.transform.position;
    }

    protected void Tap(Component pTarget)
    {
        Press(ScreenPoint(pTarget));
        Release(ScreenPoint(pTarget));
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
