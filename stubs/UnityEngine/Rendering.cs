// Stand-in for Unity's rendering, UI, animation and audio components. Nothing is drawn or heard:
// each keeps the state the game sets (texts, sprites, colours, material values, the playing
// animator state and its time, the clips started) so the host can show it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Blank placeholder art, known by its name.
    /// </summary>
    public sealed class Sprite : Object
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        public Material(string name)
        {
            this.name = name;
        }

        public Material(Material source) : this(source.name)
        {
            foreach (KeyValuePair<string, object> pair in source.m_values)
            {
                m_values[pair.Key] = pair.Value;
            }
        }

        public void SetColor(string name, Color value) { m_values[name] = value; }
        public void SetFloat(string name, float value) { m_values[name] = value; }
        public void SetTextureScale(string name, Vector2 value) { m_values[name] = value; }
        public Color GetColor(string name) { return m_values.TryGetValue(name, out object v) ? (Color)v : Color.white; }
    }

    public class Renderer : Component
    {
        [SerializeField] private Material[] m_sharedMaterials = new Material[0];
        private Material[] m_materials;

        public Material[] sharedMaterials { get { return m_sharedMaterials; } set { m_sharedMaterials = value; m_materials = null; } }

        /// <summary>
        /// Each renderer gets its own copies on first use, so changing them leaves the prefab alone.
        /// </summary>
        public Material[] materials
        {
            get { return m_materials ?? (m_materials = Array.ConvertAll(m_sharedMaterials, m => new Material(m))); }
        }

        public Material material { get { return materials[0]; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public sealed class Canvas : Behaviour
    {
    }

    public struct AnimatorStateInfo
    {
        private readonly string m_name;

        public AnimatorStateInfo(string name, float length, float normalizedTime)
        {
            m_name = name;
            this.length = length;
            this.normalizedTime = normalizedTime;
        }

        public float length { get; }
        public float normalizedTime { get; }
        public bool IsName(string name) { return m_name == name; }
    }

    /// <summary>
    /// Every state lasts a fixed time: its entry in stateLengths, else defaultStateLength. Both are
    /// host settings.
    /// </summary>
    public class Animator : Behaviour
    {
        public static float defaultStateLength = 0.5f;
        public static readonly Dictionary<string, float> stateLengths = new Dictionary<string, float>();

        public float speed = 1f;
        private string m_state;
        private float m_startTime;

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            m_state = stateName;
            m_startTime = Time.time;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            float length = m_state != null && stateLengths.TryGetValue(m_state, out float l) ? l : defaultStateLength;
            float elapsed = (Time.time - m_startTime) * speed;
            return new AnimatorStateInfo(m_state, length, length <= 0f ? 1f : elapsed / length);
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// The name of every clip that started playing, for the host.
        /// </summary>
        public static readonly List<string> played = new List<string>();

        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        private bool m_playing;

        public bool isPlaying { get { return m_playing && (loop || clip == null || clip.length > 0f); } }

        public void Play()
        {
            m_playing = true;
            played.Add(clip == null ? "" : clip.name);
        }

        public void Stop()
        {
            m_playing = false;
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f)
        {
            played.Add(oneShot.name);
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<Action> m_listeners = new List<Action>();

        public void AddListener(Action call) { m_listeners.Add(call); }

        public void Invoke()
        {
            foreach (Action listener in m_listeners.ToArray())
            {
                listener();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    /// <summary>
    /// A disabled button takes no clicks.
    /// </summary>
    public class Button : Behaviour
    {
        private Events.UnityEvent m_onClick;

        public Events.UnityEvent onClick { get { return m_onClick ?? (m_onClick = new Events.UnityEvent()); } }
    }
}
