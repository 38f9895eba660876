using UI;
using UnityEngine;

/// <summary>
/// Shows the game's screens by ScreenID, each made from its prefab at Prefabs/Screens/[id].
/// </summary>
public static class PlankScreenManager
{
    private const string SCREENS_PATH = "Prefabs/Screens/";

    /// <summary>
    /// Empties the screen stack, then shows the screen.
    /// </summary>
    public static void ReplaceScreen(ScreenID id, bool animate = true)
    {
        while (ScreenManager.Instance.GetCurrentScreen() != null)
        {
            ScreenManager.Instance.PopScreen();
        }
        PushScreen(id, animate);
    }

    /// <summary>
    /// Shows the screen over the current one.
    /// </summary>
    public static UI.Screen PushScreen(ScreenID id, bool animate = true)
    {
        return ScreenManager.Instance.PushScreen(Resources.Load<UI.Screen>(SCREENS_PATH + id), animate);
    }
}
