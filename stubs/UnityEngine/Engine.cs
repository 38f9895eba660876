// Stand-in for the Unity player loop, and the small host API that the console example and the
// tests use to play the engine's part: build objects, set serialized fields, register prefabs
// and resources, step frames, deliver input, pause, low memory and quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FRAME_TIME = 1f / 30f;

        internal static readonly List<GameObject> s_roots = new List<GameObject>();
        internal static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();
        private static readonly List<Object> s_pendingDestroy = new List<Object>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly Dictionary<string, MethodInfo> s_messages = new Dictionary<string, MethodInfo>();
        private static int s_frame;

        #region Host API
        /// <summary>
        /// One frame: Start for new behaviours, Update, physics, coroutines, then the frame's
        /// destroys.
        /// </summary>
        public static void Step(float deltaTime = FRAME_TIME)
        {
            s_frame++;
            Time.Advance(deltaTime);
            List<Behaviour> behaviours = new List<Behaviour>();
            foreach (Component c in SceneComponents(true))
            {
                if (c is Behaviour b && b.m_enabled)
                {
                    behaviours.Add(b);
                }
            }
            foreach (Behaviour b in behaviours)
            {
                if (!b.m_started && Alive(b))
                {
                    b.m_started = true;
                    SendMessage(b, "Start");
                }
            }
            foreach (Behaviour b in behaviours)
            {
                if (b.m_started && Alive(b))
                {
                    SendMessage(b, "Update");
                }
            }
            Physics.Simulate(Time.deltaTime);
            RunCoroutines();
            FlushDestroyed();
            s_keysDown.Clear();
        }

        public static void Wait(float seconds)
        {
            for (float t = 0f; t < seconds - 1e-4f; t += FRAME_TIME)
            {
                Step();
            }
        }

        /// <summary>
        /// Sends OnApplicationQuit, saves PlayerPrefs and destroys every scene object, as closing
        /// the app does. The save folder and the device settings stay for the next start.
        /// </summary>
        public static void Quit()
        {
            Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
            for (int pass = 0; pass < 3 && s_roots.Count > 0; pass++)
            {
                // A second pass takes what the first one's OnDestroy calls made.
                foreach (GameObject go in s_roots.ToArray())
                {
                    Object.Destroy(go);
                }
                FlushDestroyed();
            }
            s_roots.Clear();
            s_coroutines.Clear();
            s_keysDown.Clear();
            Resources.s_assets.Clear();
            Time.Reset();
        }

        public static void Pause(bool paused)
        {
            Broadcast("OnApplicationPause", paused);
        }

        public static void LowMemory()
        {
            Application.RaiseLowMemory();
        }

        public static void PressKey(KeyCode key)
        {
            s_keysDown.Add(key);
        }

        public static void PointerDown(GameObject target)
        {
            foreach (EventSystems.IPointerDownHandler handler in target.m_components.FindAll(c => c is EventSystems.IPointerDownHandler))
            {
                handler.OnPointerDown(new EventSystems.PointerEventData());
            }
        }

        public static void PointerUp(GameObject target)
        {
            foreach (EventSystems.IPointerUpHandler handler in target.m_components.FindAll(c => c is EventSystems.IPointerUpHandler))
            {
                handler.OnPointerUp(new EventSystems.PointerEventData());
            }
        }

        /// <summary>
        /// Takes a root object out of the scene: a prefab asset that only its clones bring to life.
        /// </summary>
        public static T MakeAsset<T>(T asset) where T : Object
        {
            GameObject go = asset is Component c ? c.gameObject : asset as GameObject;
            if (go != null)
            {
                s_roots.Remove(go);
                go.m_isAsset = true;
            }
            return asset;
        }

        public static void Register(string path, Object asset)
        {
            Resources.s_assets[path] = MakeAsset(asset);
        }

        /// <summary>
        /// Sets a field by name, as the inspector sets a serialized field.
        /// </summary>
        public static void SetField(object target, string fieldName, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(fieldName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                {
                    field.SetValue(target, value);
                    return;
                }
            }
            throw new ArgumentException(target.GetType().Name + " has no field " + fieldName);
        }

        /// <summary>
        /// The first active scene object with that name, searched depth first.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (Component c in SceneComponents(true))
            {
                if (c is Transform && c.name == name)
                {
                    return c.gameObject;
                }
            }
            return null;
        }

        public static IEnumerable<Component> SceneComponents(bool activeOnly)
        {
            List<Component> components = new List<Component>();
            foreach (GameObject root in s_roots.ToArray())
            {
                Collect(root, components, activeOnly);
            }
            return components;
        }
        #endregion

        #region Life cycle
        private static void Collect(GameObject go, List<Component> into, bool activeOnly)
        {
            if (go.m_destroyed || (activeOnly && !go.m_activeSelf))
            {
                return;
            }
            into.AddRange(go.m_components);
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                Collect(child.gameObject, into, activeOnly);
            }
        }

        private static bool Alive(Behaviour b)
        {
            return !b.m_destroyed && !b.m_dying && b.m_enabled && b.gameObject.activeInHierarchy;
        }

        private static void Broadcast(string message, params object[] args)
        {
            foreach (Component c in SceneComponents(true))
            {
                if (c is Behaviour b && Alive(b))
                {
                    SendMessage(c, message, args);
                }
            }
        }

        /// <summary>
        /// Calls a message such as Awake or OnApplicationPause by name, public or not, as Unity does.
        /// </summary>
        internal static void SendMessage(Component target, string message, params object[] args)
        {
            if (!(target is MonoBehaviour))
            {
                return;
            }
            Type type = target.GetType();
            string key = type.FullName + "." + message;
            if (!s_messages.TryGetValue(key, out MethodInfo method))
            {
                Type[] argTypes = Array.ConvertAll(args, a => a.GetType());
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, argTypes, null);
                }
                s_messages[key] = method;
            }
            if (method != null)
            {
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }

        internal static void Activate(Component c)
        {
            if (!c.m_awoken)
            {
                c.m_awoken = true;
                SendMessage(c, "Awake");
            }
            if (c is Behaviour b && b.m_enabled && !b.m_onEnableCalled && !c.m_destroyed && c.gameObject.activeInHierarchy)
            {
                b.m_onEnableCalled = true;
                SendMessage(c, "OnEnable");
            }
        }

        private static void Disable(Behaviour b)
        {
            if (b.m_onEnableCalled)
            {
                b.m_onEnableCalled = false;
                SendMessage(b, "OnDisable");
            }
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            bool active = go.activeInHierarchy;
            if (active == wasActive)
            {
                return;
            }
            List<Component> components = new List<Component>();
            Collect(go, components, true);
            foreach (Component c in components)
            {
                if (active && c.gameObject.activeInHierarchy)
                {
                    Activate(c);
                }
                else if (!active && c is Behaviour b)
                {
                    Disable(b);
                    if (b is MonoBehaviour mb)
                    {
                        StopCoroutines(mb);
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.gameObject.activeInHierarchy)
            {
                if (b.m_enabled)
                {
                    Activate(b);
                }
                else
                {
                    Disable(b);
                }
            }
        }

        internal static void Destroy(Object obj)
        {
            if ((object)obj != null && !obj.m_destroyed && !obj.m_dying)
            {
                obj.m_dying = true;
                s_pendingDestroy.Add(obj);
            }
        }

        private static void FlushDestroyed()
        {
            while (s_pendingDestroy.Count > 0)
            {
                Object[] pending = s_pendingDestroy.ToArray();
                s_pendingDestroy.Clear();
                foreach (Object obj in pending)
                {
                    DestroyNow(obj);
                }
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed)
            {
                return;
            }
            // Plain reference tests: a destroyed object already compares equal to null.
            GameObject go = obj as GameObject;
            List<Component> components = new List<Component>();
            if ((object)go != null)
            {
                Collect(go, components, false);
            }
            else if (obj is Component single)
            {
                components.Add(single);
            }
            foreach (Component c in components)
            {
                if (c is Behaviour b)
                {
                    Disable(b);
                }
            }
            foreach (Component c in components)
            {
                if (c.m_awoken && !c.m_destroyed)
                {
                    SendMessage(c, "OnDestroy");
                }
                c.m_destroyed = true;
                c.m_gameObject.m_destroyed |= (object)go != null;
            }
            obj.m_destroyed = true;
            if ((object)go != null)
            {
                if ((object)go.transform.m_parent != null)
                {
                    go.transform.m_parent.m_children.Remove(go.transform);
                }
                s_roots.Remove(go);
            }
            else if (obj is Component component)
            {
                component.m_gameObject.m_components.Remove(component);
            }
        }
        #endregion

        #region Instantiate
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.m_parent = parent;
            if (parent != null)
            {
                parent.m_children.Add(copy.transform);
                if (worldPositionStays)
                {
                    copy.transform.position = source.transform.position;
                    copy.transform.rotation = source.transform.rotation;
                }
            }
            else
            {
                s_roots.Add(copy);
            }
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, pair.Value, map);
                }
            }
            HierarchyChanged(copy, false);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.tag = source.tag;
            copy.m_activeSelf = source.m_activeSelf;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.m_components)
            {
                if (c is Transform || c.m_destroyed)
                {
                    continue;
                }
                Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.m_gameObject = copy;
                if (clone is Behaviour b)
                {
                    b.m_enabled = ((Behaviour)c).m_enabled;
                }
                copy.m_components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.m_children)
            {
                if (!child.m_destroyed)
                {
                    GameObject childCopy = CopyTree(child.gameObject, map);
                    childCopy.transform.m_parent = copy.transform;
                    copy.transform.m_children.Add(childCopy.transform);
                }
            }
            return copy;
        }

        /// <summary>
        /// Copies the serialized fields (public or [SerializeField]); references into the copied
        /// tree are pointed at their copies.
        /// </summary>
        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            return value;
        }
        #endregion

        #region Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine();
            coroutine.m_owner = owner;
            coroutine.m_routine = routine;
            Resume(coroutine);
            if (!coroutine.m_done)
            {
                s_coroutines.Add(coroutine);
            }
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in s_coroutines)
            {
                coroutine.m_done |= coroutine.m_owner == owner;
            }
        }

        private static void Resume(Coroutine coroutine)
        {
            if (!coroutine.m_routine.MoveNext())
            {
                coroutine.m_done = true;
                return;
            }
            coroutine.m_frameYielded = s_frame;
            coroutine.m_wait = coroutine.m_routine.Current;
            if (coroutine.m_wait is WaitForSeconds wait)
            {
                coroutine.m_resumeAt = Time.time + wait.m_seconds;
            }
            else if (coroutine.m_wait is IEnumerator nested)
            {
                coroutine.m_wait = StartCoroutine(coroutine.m_owner, nested);
            }
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine coroutine in s_coroutines.ToArray())
            {
                if (coroutine.m_done || coroutine.m_frameYielded >= s_frame)
                {
                    continue;
                }
                if (coroutine.m_owner == null || !coroutine.m_owner.gameObject.activeInHierarchy)
                {
                    coroutine.m_done = true;
                }
                else if ((!(coroutine.m_wait is WaitForSeconds) || Time.time >= coroutine.m_resumeAt - 1e-5f)
                    && (!(coroutine.m_wait is Coroutine other) || other.m_done))
                {
                    Resume(coroutine);
                }
            }
            s_coroutines.RemoveAll(c => c.m_done);
        }
        #endregion
    }
}
