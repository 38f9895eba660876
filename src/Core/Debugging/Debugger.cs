using System;

namespace Core.Debugging
{
    /// <summary>
    /// Knows the game's debug systems, named by the enum given to Init.
    /// </summary>
    public static class Debugger
    {
        private static string[] s_systems = new string[0];

        public static void Init(Type systemsEnum, object config)
        {
            s_systems = Enum.GetNames(systemsEnum);
        }
    }
}

namespace SharedSystems
{
    public enum Systems
    {
        GAME,
        ADS,
        AUDIO,
        SERVER
    }
}
