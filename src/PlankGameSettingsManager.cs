/*
 * Makes the settings manager singleton this subclass, so the settings JSON parses into
 * PlankGameSettings and GetGameSettings can cast back to it.
 */
using Core.Utils;
using Evrario;
using EvrarioObjects;
using PlankServerObjects;
using UnityEngine;

/// <summary>
/// The settings manager of this game, whose settings are PlankGameSettings.
/// </summary>
public class PlankGameSettingsManager : GameSettingsManager
{
    public static new PlankGameSettingsManager Instance
    {
        get
        {
            return MonoSingleton<GameSettingsManager>.GetTypedInstance<PlankGameSettingsManager>();
        }
    }

    /// <summary>
    /// Hides rather than overrides, so a caller holding a GameSettingsManager reference gets the
    /// base method.
    /// </summary>
    public new PlankGameSettings GetGameSettings()
    {
        return (PlankGameSettings)base.GetGameSettings();
    }

    protected override GameSettings ParseSettings(string json)
    {
        return JsonUtility.FromJson<PlankGameSettings>(json);
    }
}
