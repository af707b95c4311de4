using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Does the host's part for a test: a clean engine and a fresh PlayerPrefs folder, the log, frames.
/// </summary>
public abstract class GameHost : IDisposable
{
    protected readonly List<string> log = new List<string>();
    private readonly Action<string, string> onLog;

    protected GameHost()
    {
        EngineHost.Reset();
        Application.dataPath = Path.Combine(AppContext.BaseDirectory, "Assets");
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        onLog = (kind, message) => log.Add(kind + ": " + message);
        EngineHost.LogReceived += onLog;
    }

    public void Dispose()
    {
        EngineHost.LogReceived -= onLog;
        EngineHost.Reset();
    }
}
