/*
 * Plays named clips loaded from Resources under Audio/, gated by an enabled switch read from
 * SaveDataManager at Init and written back when asked. One-shots share a single AudioSource per
 * channel number, created on the manager on first use. Played clips use their owner's own
 * AudioSource instead, and loops are recorded with their channel so that Stop or muting can end
 * them. Delayed starts and finish callbacks are scheduled with Invoke on the manager.
 */
using System;
using System.Collections.Generic;
using Core.Utils;
using UnityEngine;

namespace Core.Audio
{
    /// <summary>
    /// Channel numbers; AudioManager.ChannelGroup shares them, so VO and UI sounds both use 2.
    /// </summary>
    public enum AudioBus
    {
        MUSIC,
        SFX,
        VO
    }

    [Serializable]
    public class AudioClipReference
    {
        public string clipName;
    }

    /// <summary>
    /// Plays the game's sounds by clip name: one-shots on a source per channel, loops on a source of
    /// their owner until Stop ends their channel. A muted game plays nothing; the switch is saved.
    /// </summary>
    public class AudioManager : MonoSingleton<AudioManager>
    {
        public enum ChannelGroup
        {
            MUSIC,
            SFX,
            UI
        }

        private const string AUDIO_PATH = "Audio/";
        private const string AUDIO_ENABLED_KEY = "audio_enabled";

        private Dictionary<int, AudioSource> m_channels = new Dictionary<int, AudioSource>();
        private List<KeyValuePair<int, AudioSource>> m_loops = new List<KeyValuePair<int, AudioSource>>();

        public bool AudioEnabled { get; private set; }

        public static void Instantiate()
        {
            MonoSingleton<AudioManager>.Instance.Touch();
        }

        protected override void Init()
        {
            // With nothing saved yet, audio starts enabled.
            AudioEnabled = SaveDataManager.GetBool(AUDIO_ENABLED_KEY, true);
        }

        /// <summary>
        /// Muting stops the loops at once; nothing fades here.
        /// </summary>
        public void SetAudioEnable(bool enable, bool save, bool fade)
        {
            AudioEnabled = enable;
            if (!enable)
            {
                // A copy is iterated because Stop removes entries from m_loops; channels appearing
                // more than once just call Stop again with nothing left.
                foreach (KeyValuePair<int, AudioSource> loop in m_loops.ToArray())
                {
                    Stop(loop.Key);
                }
            }
            if (save)
            {
                SaveDataManager.SetBool(AUDIO_ENABLED_KEY, enable);
                SaveDataManager.Instance.Save(false);
            }
        }

        public void PlayOneShot(string clip, int channel = (int)ChannelGroup.UI, float volume = 1f)
        {
            if (AudioEnabled)
            {
                AudioSource source;
                // A channel's source is made once and reused, so one-shots on the same channel
                // overlap on that one source.
                if (!m_channels.TryGetValue(channel, out source))
                {
                    source = gameObject.AddComponent<AudioSource>();
                    m_channels[channel] = source;
                }
                source.PlayOneShot(Resources.Load<AudioClip>(AUDIO_PATH + clip), volume);
            }
        }

        public void PlayOneShot(AudioClipReference clip, int channel = (int)ChannelGroup.UI, float volume = 1f)
        {
            PlayOneShot(clip.clipName, channel, volume);
        }

        /// <summary>
        /// A unique clip is not started again while its owner is already playing it.
        /// </summary>
        public void Play(string clip, int channel, float delay, bool loop, bool unique, Action onFinish, GameObject owner)
        {
            if (!AudioEnabled)
            {
                return;
            }
            // Each owner has a single AudioSource, so a new Play on the same owner replaces the
            // clip it was playing.
            AudioSource source = owner.GetComponent<AudioSource>();
            if (source == null)
            {
                source = owner.AddComponent<AudioSource>();
            }
            if (unique && source.isPlaying && source.clip.name == clip)
            {
                return;
            }
            source.clip = Resources.Load<AudioClip>(AUDIO_PATH + clip);
            source.loop = loop;
            if (delay > 0f)
            {
                Invoke(source.Play, delay);
            }
            else
            {
                source.Play();
            }
            if (loop)
            {
                // The loop is recorded with the channel it was played on; Stop removes every
                // record for that channel at once.
                m_loops.Add(new KeyValuePair<int, AudioSource>(channel, source));
            }
            if (onFinish != null && !loop)
            {
                // The callback fires after the delay plus the clip's length: a 0.5 s delay with a
                // 2 s clip calls it 2.5 s later. Loops never call it.
                Invoke(onFinish, delay + source.clip.length);
            }
        }

        public void Stop(int channel)
        {
            foreach (KeyValuePair<int, AudioSource> loop in m_loops)
            {
                // The null check skips owners whose objects were destroyed after the loop was
                // recorded.
                if (loop.Key == channel && loop.Value != null)
                {
                    loop.Value.Stop();
                }
            }
            m_loops.RemoveAll(loop => loop.Key == channel);
        }
    }
}
