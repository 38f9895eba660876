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

    public static void Boot(Action<JsonNode> settings = null, int seed = 1)
    {
        s_settings = settings;
        UnityEngine.Random.InitState(seed);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Application.platform = RuntimePlatform.Android;
        Application.advertisingTrackingEnabled = true;
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        Start(Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
    }

    /// <summary>
    /// Closes the game and starts it again on the same save and device.
    /// </summary>
    public static void Restart()
    {
        Start(Application.persistentDataPath);
    }

    private static void Start(string save)
    {
        Engine.Quit();
        Application.persistentDataPath = save;
        ServiceLog.Calls.Clear();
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

    /// <summary>
    /// Presses Start and waits until the player, turned to the first platform, may grow a plank.
    /// </summary>
    public static void StartGame()
    {
        Find<StartScreen>().OnStartPressed();
        Engine.Wait(1.5f);
    }

    /// <summary>
    /// Opens the shop from the start screen and gives its cells, in catalogue order.
    /// </summary>
    public static PlankInventoryItemCell[] OpenShop()
    {
        Find<StartScreen>().OnCustomisePressed();
        Engine.Wait(1f);
        return Engine.SceneComponents(true).OfType<PlankInventoryItemCell>().ToArray();
    }

    public static Platform NextPlatform()
    {
        return Engine.SceneComponents(true).OfType<Platform>().Last();
    }

    /// <summary>
    /// Holds and lets go so that the plank ends `offset` past the next platform's centre; the
    /// plank grows 0.1 a frame.
    /// </summary>
    public static void LayPlank(float offset)
    {
        Vector3 toNext = NextPlatform().transform.position - Find<PlayerPawn>().transform.position;
        float length = new Vector3(toNext.x, 0f, toNext.z).magnitude - 0.75f + offset;
        GameObject touchArea = Engine.Find("TouchArea");
        Engine.PointerDown(touchArea);
        for (int i = 0; i < Math.Round(length / 0.1f); i++)
        {
            Engine.Step();
        }
        Engine.PointerUp(touchArea);
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>
    /// The character model the player wears: the newest in the pawn's model container.
    /// </summary>
    public static Transform WornModel()
    {
        Transform models = Engine.Find("ModelContainer").transform;
        return models.GetChild(models.childCount - 1);
    }

    /// <summary>
    /// The state that the named object's UIAnimator plays.
    /// </summary>
    public static string Anim(string name)
    {
        return Engine.Find(name).GetComponent<UI.UIAnimator>().GetCurrentAnim();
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
