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
        UnityEngine.Random.InitState(1);
        GameState.Load();
    }

    public void Dispose()
    {
        Host.Reset();
        Directory.Delete(m_SaveDir, true);
    }
}

// Tests that play GameScene as the start builds it.
public abstract class SceneTest : GameTest
{
    protected SceneTest()
    {
        UnityEngine.Debug.Quiet = true;
        App.Scenes.Register();
    }

    // Loads GameScene and lets the black fade finish, as after the start screen.
    protected void StartGame(float wait = 1.5f)
    {
        Host.LoadScene("GameScene");
        Host.Wait(wait);
    }

    protected static void Tap(string name) => Assert.True(App.Program.Tap(name), "no active " + name);

    protected static T Find<T>(string name) where T : Component => Host.FindByName(name, true).GetComponent<T>();

    protected static string TextOf(string name) => Find<TMPro.TMP_Text>(name).text;

    // The text of a child of a grid row, such as Row("ChurchNode0", "NowLv").
    protected static string Row(string row, string child) => Host.FindByName(row).transform.Find(child).GetComponent<TMPro.TMP_Text>().text;

    protected static bool Active(string name) => Host.FindByName(name, true).activeInHierarchy;
}
