using System;
using System.Collections;
using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// An object with a name of its own, which the game hands to the native side as the one to call
    /// back. Nothing here calls it back.
    /// </summary>
    public class NativeDelegate : BaseBehaviour
    {
        private static int s_count;

        public static NativeDelegate CreateNativeDelegate(Action<Hashtable> callback)
        {
            s_count++;
            return new GameObject("NativeDelegate" + s_count).AddComponent<NativeDelegate>();
        }
    }
}
