using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a fresh player with its own saved-progress folder and a new user's progress.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        // Reset saves a new user's progress; it goes aside, so the test's own folder starts empty.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(folder, "reset"));
        GameData.Reset();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
        WardrobeKeeper.Reset();
        Story.currentStory = 0;
        UnityEngine.Random.InitState(7);
    }

    /// <summary>
    /// Boots at scene (after the persistent objects) and gives what it printed.
    /// </summary>
    protected static string Boot(string scene = null)
    {
        return Host.Capture(() => Host.Boot(scene));
    }

    protected static string Run(string commands)
    {
        return Host.Run(commands);
    }

    protected static string Look()
    {
        return Host.Look();
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
    }
}
