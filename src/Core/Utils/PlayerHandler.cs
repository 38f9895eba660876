using System.Collections;
using Evrario;
using EvrarioServer;

namespace Core.Utils
{
    /// <summary>
    /// The player's server identity: the player is created once, on the first start; its id is kept
    /// in save data and handed to the server on later starts.
    /// </summary>
    public class PlayerHandler : MonoSingleton<PlayerHandler>
    {
        private const string PLAYER_ID_KEY = "player_id";

        protected PlayerServer m_playerServer;

        protected override void Init()
        {
            m_playerServer = new PlayerServer();
            string playerID = SaveDataManager.GetString(PLAYER_ID_KEY);
            if (playerID.Length == 0)
            {
                CreatePlayer();
                SaveDataManager.SetString(PLAYER_ID_KEY, GetPlayerID());
                SaveDataManager.Instance.Save(false);
            }
            else
            {
                Server.Instance.AuthDetails.authPlayerId = playerID;
            }
        }

        protected virtual void CreatePlayer()
        {
            m_playerServer.CreatePlayer(new Hashtable());
        }

        public string GetPlayerID()
        {
            return Server.Instance.AuthDetails.authPlayerId;
        }
    }
}
