using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the example's scene builder, as a device would: a save folder, the
/// device's settings (online, Android, tracking on, a US region) and the shipped game settings,
/// which a test may change.
/// </summary>
public static class Harness
{
    private static Action<JsonNode> s_settings;

    public static void Boot(Action<JsonNode> settings = null)
    {
        s_settings = settings;
        Start(Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
    }

    /// <summary>
    /// Closes the game and starts it again on the same save.
    /// </summary>
    public static void Restart()
    {
        Start(Application.persistentDataPath);
    }

    private static void Start(string save)
    {
        Engine.Quit();
        Application.persistentDataPath = save;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Application.platform = RuntimePlatform.Android;
        Application.advertisingTrackingEnabled = true;
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        ServiceLog.Calls.Clear();
        AudioSource.played.Clear();
        Application.openedURLs.Clear();
        if (s_settings != null)
        {
            JsonNode json = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/Data/GameSettings.json")));
            s_settings(json);
            Engine.Register("Data/GameSettings", new TextAsset(json.ToJsonString()));
        }
        SceneBuilder.Build();
        Engine.Step();
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    public static string Text(string name)
    {
        return Engine.Find(name).GetComponent<UnityEngine.UI.Text>().text;
    }

    public static bool Logged(string call)
    {
        return ServiceLog.Calls.Any(line => line.Contains(call));
    }
}
