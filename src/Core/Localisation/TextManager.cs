using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Core.Localisation
{
    /// <summary>
    /// The game's strings by key, from the strings file the game ships.
    /// </summary>
    public static class TextManager
    {
        private const string STRINGS_PATH = "Localisation/en";

        private static Dictionary<string, string> s_strings = new Dictionary<string, string>();

        public static void Initialize()
        {
            s_strings = JsonSerializer.Deserialize<Dictionary<string, string>>(Resources.Load<TextAsset>(STRINGS_PATH).text);
        }

        /// <summary>
        /// A key with no string comes back as itself, so the gap shows where it is used.
        /// </summary>
        public static string Get(string key)
        {
            string text;
            return s_strings.TryGetValue(key, out text) ? text : key;
        }
    }
}
