/*
 * Customises player creation so the new player record carries the current A/B group ID under the
 * key FTUE_ABTEST_ID.
 */
using System.Collections;
using System.Collections.Generic;
using Core.Utils;
using UnityEngine;

public class PlankPlayerHandler : PlayerHandler
{
    /// <summary>
    /// Returns the shared PlayerHandler singleton typed as this subclass.
    /// </summary>
    public static PlankPlayerHandler Instance {
        get{
            return MonoSingleton<PlayerHandler>.GetTypedInstance<PlankPlayerHandler>();
        }
    }

    protected override void CreatePlayer(){

        Dictionary<string, string> p = new Dictionary<string, string>();
        p.Add("FTUE_ABTEST_ID", MonoSingleton<ABGameSettings>.Instance.GetCurrentGroupID());
        Hashtable hashtable = new Hashtable(p);

        m_playerServer.CreatePlayer(hashtable);
    }
}
