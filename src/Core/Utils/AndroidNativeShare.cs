/*
 * Hands URLs and JPEG images to a Java sharing class through static calls. PostImage first writes
 * the image bytes to a timestamped file under persistentDataPath and passes that file's path to
 * Java. Each post builds a new NativeDelegate, and its name goes to Java as the caller.
 */
using System.Collections;
using System.IO;
using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// Static wrapper over a Java sharing class. Every call goes through CommonInit, which makes
    /// the Java class handle on the first call and keeps it.
    /// </summary>
    public class AndroidNativeShare
    {
        private static AndroidJavaClass s_androidCls = null;

        public AndroidNativeShare()
        {

        }

        private static void CreateNativeClass()
        {
            if (s_androidCls == null)
                s_androidCls = new AndroidJavaClass("com.kwaleeplugins.nativeshare.Sharing");
        }

        public static void PostUrl(string url, string message)
        {
            string nativeCallerName = CommonInit();
            s_androidCls.CallStatic("PostURL", nativeCallerName, url);
        }

        public static void PostImage(string url, byte[] encJpgImage)
        {
            // The file name comes from the local clock to the second, so two posts within the same
            // second write to the same path.
            string path = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".jpg");
            File.WriteAllBytes(path, encJpgImage);
            string nativeCallerName = CommonInit();
            // Java gets the file path, not the bytes, so the write above has to finish before this
            // call.
            s_androidCls.CallStatic("PostImage", nativeCallerName, url, path);
        }

        private static string CommonInit()
        {
            CreateNativeClass();
            // A new NativeDelegate is made on every post; only its name is handed on, and the
            // callback it wraps does nothing with the arguments it receives.
            NativeDelegate nativeCaller = NativeDelegate.CreateNativeDelegate(
                delegate (Hashtable args)
                {
                });
            return nativeCaller.name;
        }

        private static System.Action<Hashtable> s_shareCallback = null;
    }
}
