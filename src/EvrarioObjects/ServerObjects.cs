/*
 * These are plain serialisable data classes whose public field names match the JSON field names,
 * so JsonUtility can fill them.
 */
using System;

namespace EvrarioObjects
{
    [Serializable]
    public class InventoryItem
    {
        public string clientID;
        /// <summary>
        /// InventoryItemManager keys each owned count in save data by this code.
        /// </summary>
        public string code;
        public string groupId;
        /// <summary>
        /// Matched exactly against the categories passed to GetInventoryItemsByCategory.
        /// </summary>
        public string category;
    }

    [Serializable]
    public class GameSettings
    {
        [Serializable]
        public class GDPRSettings
        {
            public bool enabled;
            public string[] euCountries;
        }

        public GDPRSettings gdpr;
    }

    /// <summary>
    /// The server's copy of the player's consents.
    /// </summary>
    [Serializable]
    public class GDPRConsentRecord
    {
        [Serializable]
        public class Consent
        {
            public string consentID;
            public string status;
            public long deviceTime;
        }

        public Consent[] consents;
    }
}
