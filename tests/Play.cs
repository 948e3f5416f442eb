using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scene as the program does, with the settings a test gives, and runs frames.
/// </summary>
public static class Play
{
    public static readonly List<string> Errors = new List<string>();

    static Play()
    {
        Application.logMessageReceived += (condition, stackTrace, type) =>
        {
            if (type == LogType.Exception)
                Errors.Add(condition + "\n" + stackTrace);
        };
    }

    /// <summary>
    /// The sample database, changed by the test, written to a file of its own.
    /// </summary>
    public static string Database(Action<JsonNode> edit = null)
    {
        var tree = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "database.json")));
        edit?.Invoke(tree);
        string path = Path.GetTempFileName();
        File.WriteAllText(path, tree.ToJsonString());
        return path;
    }

    /// <summary>
    /// Destroys the last scene and loads a new one; the play data kept in PlayerPrefs stays unless
    /// fresh is true. Returns once the start has read the settings.
    /// </summary>
    public static GameObject Start(string database = null, bool offline = false, bool fresh = true)
    {
        Engine.Clear();
        AdColony.Ads.Reset();
        AppLovin.Reset();
        GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
        Errors.Clear();
        Time.timeScale = 1f;
        if (fresh)
            PlayerPrefs.DeleteAll();
        Environment.SetEnvironmentVariable("FIREBASE_DATABASE", database);
        Environment.SetEnvironmentVariable("UNITY_OFFLINE", offline ? "1" : null);

        var root = Scene.Build();
        root.SetActive(true);
        RunUntil(() => FireBaseDatabaseManager.Instance._getGameInfo);
        Engine.Run(0.1f);
        return root;
    }

    public static void RunUntil(Func<bool> done, float seconds = 5f)
    {
        float end = Time.realtimeSinceStartup + seconds;
        while (!done() && Time.realtimeSinceStartup < end)
            Engine.Run(0.02f);
        Assert.True(done(), "timed out");
        Assert.Empty(Errors);
    }
}
