// Shared by the service stand-ins in this folder: each call they take is recorded here and
// logged as one line, so the host and the tests can see what the game asked of them.
using System.Collections.Generic;
using UnityEngine;

public static class ServiceLog
{
    public static readonly List<string> Calls = new List<string>();

    public static void Record(string call)
    {
        Calls.Add(call);
        Debug.Log("[stand-in] " + call);
    }
}
