/*
 * Each bucket's JSON is loaded from PlayerPrefs on first access to any of its keys and is then
 * cached. The typed getters and setters read and write strings in those cached dictionaries only.
 * PlayerPrefs changes only when Save runs. The static accessors go through Instance, so the first
 * use creates the singleton, whose Init registers the settings bucket.
 */
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// Save data in buckets: a key that a registered bucket owns is kept in that bucket, any other
    /// key in the default one. Each bucket is one PlayerPrefs entry, written by Save and whenever
    /// the app is paused or closed. A two-part key is the key followed by the id, and bools are
    /// stored as 0 and 1, so GetInt reads them too.
    /// </summary>
    public class SaveDataManager : MonoSingleton<SaveDataManager>
    {
        private const string DEFAULT_BUCKET_KEY = "BUCKET_DEFAULT";

        /// <summary>
        /// Filled by AddKeys of each registered bucket; lookup uses the full key, so a two-part key
        /// is routed to a bucket only if it was registered with its id appended.
        /// </summary>
        private Dictionary<string, BucketBase> m_keyBuckets = new Dictionary<string, BucketBase>();
        /// <summary>
        /// Buckets loaded so far, by their PlayerPrefs name; Save writes only these.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> m_buckets = new Dictionary<string, Dictionary<string, string>>();

        protected override void Init()
        {
            RegisterBucket(new BucketABSettings());
        }

        public void RegisterBucket(BucketBase bucket)
        {
            bucket.AddKeys(m_keyBuckets);
        }

        private Dictionary<string, string> GetBucket(string key)
        {
            BucketBase bucket;
            // The storage name comes from GetBucketKey, so two buckets returning the same name
            // share one dictionary.
            string bucketKey = m_keyBuckets.TryGetValue(key, out bucket) ? bucket.GetBucketKey() : DEFAULT_BUCKET_KEY;
            Dictionary<string, string> values;
            if (!m_buckets.TryGetValue(bucketKey, out values))
            {
                string json = PlayerPrefs.GetString(bucketKey, "");
                // An absent or empty PlayerPrefs entry gives an empty dictionary; otherwise the
                // stored JSON object of strings is parsed.
                values = json.Length > 0 ? JsonSerializer.Deserialize<Dictionary<string, string>>(json) : new Dictionary<string, string>();
                m_buckets[bucketKey] = values;
            }
            return values;
        }

        /// <summary>
        /// Each loaded bucket is serialised in full and written to its own PlayerPrefs entry, then
        /// PlayerPrefs.Save flushes all of them.
        /// </summary>
        public void Save(bool force)
        {
            foreach (KeyValuePair<string, Dictionary<string, string>> bucket in m_buckets)
            {
                PlayerPrefs.SetString(bucket.Key, JsonSerializer.Serialize(bucket.Value));
            }
            PlayerPrefs.Save();
        }

        private void OnApplicationPause(bool paused)
        {
            if (paused)
            {
                Save(false);
            }
        }

        private void OnApplicationQuit()
        {
            Save(false);
        }

        private static string Get(string key)
        {
            string value;
            // A missing key leaves value null, which the typed getters turn into their defaults.
            Instance.GetBucket(key).TryGetValue(key, out value);
            return value;
        }

        private static void Set(string key, string value)
        {
            Instance.GetBucket(key)[key] = value;
        }

        public static string GetString(string key)
        {
            return Get(key) ?? "";
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static long GetLong(string key, long defaultValue = 0)
        {
            long value;
            // Missing or unparsable text gives defaultValue; for example, a stored "12" gives 12.
            return long.TryParse(Get(key), out value) ? value : defaultValue;
        }

        public static long GetLong(string key, string id, long defaultValue)
        {
            return GetLong(key + id, defaultValue);
        }

        public static void SetLong(string key, long value)
        {
            Set(key, value.ToString());
        }

        public static void SetLong(string key, string id, long value)
        {
            SetLong(key + id, value);
        }

        public static int GetInt(string key, string id, int defaultValue)
        {
            return (int)GetLong(key + id, defaultValue);
        }

        public static void SetInt(string key, string id, int value)
        {
            SetLong(key + id, value);
        }

        public static bool GetBool(string key, bool defaultValue = false)
        {
            // Any nonzero stored number reads as true; the default is passed as 1 or 0, so a
            // missing key yields defaultValue.
            return GetLong(key, defaultValue ? 1 : 0) != 0;
        }

        public static bool GetBool(string key, string id, bool defaultValue = false)
        {
            return GetBool(key + id, defaultValue);
        }

        public static void SetBool(string key, bool value)
        {
            SetLong(key, value ? 1 : 0);
        }

        public static void SetBool(string key, string id, bool value)
        {
            SetBool(key + id, value);
        }

        public static void DeleteKey(string key, string id)
        {
            // The bucket is chosen by the joined key, just as the two-part getters and setters
            // choose it.
            Instance.GetBucket(key + id).Remove(key + id);
        }
    }
}
