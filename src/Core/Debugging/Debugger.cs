using System;

namespace Core.Debugging
{
    /// <summary>
    /// Is given the game's debug systems, named by the enum given to Init; no debug tool here uses
    /// them.
    /// </summary>
    public static class Debugger
    {
        public static void Init(Type systemsEnum, object config)
        {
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
