// Stand-in for the game's backend: Evrario.Server with AuthDetails and FlushQueue,
// ServerObjectBase, EvrarioServer.GDPRServer and the PlayerServer behind PlayerHandler. It keeps
// everything in memory; creating a player assigns a new id.
using System;
using System.Collections;
using System.Linq;
using Core.Utils;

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
        public GDPRServer(object callbackTarget)
        {
        }

        public void UpdateGDPRAgreed(string consentID, bool agreed, long timeStamp)
        {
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
