using UnityEngine;

namespace Core.GDPR
{
    /// <summary>
    /// The version of the consent text the player is asked about; an answer counts for its own
    /// version only.
    /// </summary>
    public class GDPRData : ScriptableObject
    {
        public string version;
    }
}
