// Stand-in for the game's backend: Evrario.Server with AuthDetails and FlushQueue,
// ServerObjectBase, EvrarioServer.GDPRServer and the PlayerServer behind PlayerHandler. It keeps
// everything in memory; creating a player assigns a new id. At boot it hands GDPRManager the
// consents it holds for the player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Core.GDPR;
using Core.Utils;
using EvrarioObjects;

namespace Evrario
{
    public class AuthDetails
    {
        public string authPlayerId;
    }

    public class Server : MonoSingleton<Server>
    {
        private AuthDetails m_authDetails = new AuthDetails();

        public AuthDetails AuthDetails { get { return m_authDetails; } }

        /// <summary>
        /// The player is known by now, and GDPRManager made: the backend sends the player's
        /// consent record once.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            GDPRManager.Instance.SetConsentRecord(EvrarioServer.GDPRServer.GetRecord(m_authDetails.authPlayerId));
        }

        public void FlushQueue()
        {
            ServiceLog.Record("Server: queue flushed");
        }
    }

    public class ServerObjectBase
    {
        public static void SetAllMappingsShouldNowBeCreated(bool value)
        {
            ServiceLog.Record("Server: object mappings " + (value ? "on" : "off"));
        }
    }
}

namespace EvrarioServer
{
    public class GDPRServer
    {
        /// <summary>
        /// The consents each player has sent, by player id and consent id.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, GDPRConsentRecord.Consent>> s_consents
            = new Dictionary<string, Dictionary<string, GDPRConsentRecord.Consent>>();

        public GDPRServer(object callbackTarget)
        {
        }

        private static Dictionary<string, GDPRConsentRecord.Consent> Consents(string playerID)
        {
            if (!s_consents.TryGetValue(playerID, out Dictionary<string, GDPRConsentRecord.Consent> consents))
            {
                s_consents[playerID] = consents = new Dictionary<string, GDPRConsentRecord.Consent>();
            }
            return consents;
        }

        public static GDPRConsentRecord GetRecord(string playerID)
        {
            return new GDPRConsentRecord { consents = Consents(playerID).Values.ToArray() };
        }

        public void UpdateGDPRAgreed(string consentID, bool agreed, long timeStamp)
        {
            Consents(Evrario.Server.Instance.AuthDetails.authPlayerId)[consentID] = new GDPRConsentRecord.Consent
            {
                consentID = consentID,
                status = agreed ? "consented" : "refused",
                deviceTime = timeStamp
            };
            ServiceLog.Record("GDPRServer: " + consentID + " agreed " + agreed + " at " + timeStamp);
        }
    }

    public class PlayerServer
    {
        public void CreatePlayer(Hashtable extraParams)
        {
            string id = Guid.NewGuid().ToString("N");
            Evrario.Server.Instance.AuthDetails.authPlayerId = id;
            ServiceLog.Record("PlayerServer: created player " + id
                + string.Concat(extraParams.Keys.Cast<object>().Select(key => " " + key + "=" + extraParams[key])));
        }
    }
}
