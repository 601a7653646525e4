using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test: a fresh host, an empty save folder and a fresh GameState session.
public abstract class GameTest : IDisposable
{
    protected readonly string m_SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Directory.CreateDirectory(m_SaveDir);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", m_SaveDir);
        Host.Reset();
        GameState.Load();
    }

    public void Dispose()
    {
        Host.Reset();
        Directory.Delete(m_SaveDir, true);
    }
}
