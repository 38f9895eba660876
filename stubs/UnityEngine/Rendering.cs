// Stand-in for Unity's rendering, UI, animation and audio components. Nothing is drawn or heard:
// each keeps the state the game sets (texts, sprites, colours, material values, the playing
// animator state and its time, whether a sound plays) so the host can show it.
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
        public AnimatorStateInfo(float length, float normalizedTime)
        {
            this.length = length;
            this.normalizedTime = normalizedTime;
        }

        public float length { get; }
        public float normalizedTime { get; }
    }

    /// <summary>
    /// Every state lasts STATE_LENGTH seconds.
    /// </summary>
    public class Animator : Behaviour
    {
        private const float STATE_LENGTH = 0.5f;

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
            return new AnimatorStateInfo(STATE_LENGTH, (Time.time - m_startTime) * speed / STATE_LENGTH);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        private bool m_playing;

        public bool isPlaying { get { return m_playing && (loop || clip == null || clip.length > 0f); } }

        public void Play()
        {
            m_playing = true;
        }

        public void Stop()
        {
            m_playing = false;
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f)
        {
        }
    }
}

namespace UnityEngine.Events
{
    /// <summary>
    /// Nothing here uses it; the game's files import its namespace.
    /// </summary>
    public class UnityEvent
    {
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
    }
}
