using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty engine, a fresh data folder and the level's shared state cleared.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        EngineHost.DataPath = Path.Combine(Path.GetTempPath(), "sniper-tests", Guid.NewGuid().ToString("N"));
        EngineHost.Reset();
        Level.Clear();
    }

    public void Dispose()
    {
        EngineHost.Reset();
        if (Directory.Exists(EngineHost.DataPath)) Directory.Delete(EngineHost.DataPath, true);
    }
}
