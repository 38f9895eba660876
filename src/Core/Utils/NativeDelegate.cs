using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// An object that the native side calls back by its name, passing the result as JSON. It goes
    /// once it has answered.
    /// </summary>
    public class NativeDelegate : BaseBehaviour
    {
        private static int s_count;

        private Action<Hashtable> m_callback;

        public static NativeDelegate CreateNativeDelegate(Action<Hashtable> callback)
        {
            s_count++;
            NativeDelegate nativeDelegate = new GameObject("NativeDelegate" + s_count).AddComponent<NativeDelegate>();
            nativeDelegate.m_callback = callback;
            return nativeDelegate;
        }

        public void NativeCallback(string json)
        {
            Hashtable args = new Hashtable();
            foreach (KeyValuePair<string, JsonElement> pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(json))
            {
                args[pair.Key] = pair.Value.ToString();
            }
            m_callback(args);
            Destroy(gameObject);
        }
    }
}
