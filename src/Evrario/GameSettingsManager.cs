using Core.Utils;
using Evrario.Utils;
using EvrarioObjects;
using UnityEngine;

namespace Evrario
{
    /// <summary>
    /// Holds the game settings, read from the settings file the game ships. GameSettingsUpdated goes
    /// out on the first frame, once the systems that listen for it are up.
    /// </summary>
    public class GameSettingsManager : MonoSingleton<GameSettingsManager>
    {
        private const string SETTINGS_PATH = "Data/GameSettings";

        private GameSettings m_settings;

        protected override void Init()
        {
            m_settings = ParseSettings(Resources.Load<TextAsset>(SETTINGS_PATH).text);
        }

        protected override void Start()
        {
            base.Start();
            EvrarioEvents.SendGameSettingsUpdatedEvent();
        }

        protected virtual GameSettings ParseSettings(string json)
        {
            return JsonUtility.FromJson<GameSettings>(json);
        }

        public GameSettings GetGameSettings()
        {
            return m_settings;
        }
    }
}
