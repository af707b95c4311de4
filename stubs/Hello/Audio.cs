// Stand-in for the studio framework's Hello.Audio: two channels (music, effects) whose sources live
// on a kept GameObject; a channel mutes its sources, fades crossfaded music in and out and removes
// finished one-shots. No sound is made. Not the framework's code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Hello
{
    public static class Audio
    {
        public static Channel Music = new Channel("Music");
        public static Channel Effects = new Channel("Effects");

        public class Channel
        {
            private readonly string name;
            private bool mute;
            private GameObject holder;
            private AudioSource current;
            internal readonly List<Fade> fades = new List<Fade>();

            public Channel(string pName)
            {
                name = pName;
            }

            public bool Mute
            {
                get { return mute; }
                set
                {
                    mute = value;
                    foreach (var source in Sources)
                    {
                        source.mute = value;
                    }
                }
            }

            public AudioSource[] Sources
            {
                get { return holder == null ? new AudioSource[0] : holder.GetComponentsInChildren<AudioSource>(); }
            }

            private AudioSource NewSource(AudioClip pClip, float pVolume)
            {
                if (holder == null)
                {
                    holder = new GameObject("Audio " + name);
                    Object.DontDestroyOnLoad(holder);
                    holder.AddComponent<ChannelRunner>().channel = this;
                }
                var sourceObject = new GameObject(pClip == null ? "Silence" : pClip.name);
                sourceObject.transform.parent = holder.transform;
                var source = sourceObject.AddComponent<AudioSource>();
                source.clip = pClip;
                source.volume = pVolume;
                source.mute = mute;
                return source;
            }

            /// <summary>Play pClip once after pDelay seconds.</summary>
            public AudioSource Play(AudioClip pClip, float pDelay, float pVolume)
            {
                var source = NewSource(pClip, pVolume);
                source.PlayDelayed(pDelay);
                return source;
            }

            /// <summary>Fade the current track out and pClip in over pDuration; with pResync the same clip keeps playing.</summary>
            public AudioSource Crossfade(AudioClip pClip, float pDuration, float pVolume, bool pResync = false)
            {
                if (pResync && current != null && current.clip == pClip && pClip != null)
                {
                    fades.Add(new Fade(current, current.volume, pVolume, pDuration, false));
                    return current;
                }
                if (current != null)
                {
                    fades.Add(new Fade(current, current.volume, 0f, pDuration, true));
                }
                current = NewSource(pClip, 0f);
                current.Play();
                fades.Add(new Fade(current, 0f, pVolume, pDuration, false));
                return current;
            }
        }

        internal class Fade
        {
            public readonly AudioSource source;
            public readonly float from;
            public readonly float to;
            public readonly float duration;
            public readonly bool stopAtEnd;
            public float elapsed;

            public Fade(AudioSource pSource, float pFrom, float pTo, float pDuration, bool pStopAtEnd)
            {
                source = pSource;
                from = pFrom;
                to = pTo;
                duration = pDuration;
                stopAtEnd = pStopAtEnd;
            }
        }

        internal class ChannelRunner : MonoBehaviour
        {
            public Channel channel;

            private void Update()
            {
                foreach (var fade in channel.fades.ToList())
                {
                    fade.elapsed += Time.deltaTime;
                    if (fade.source != null)
                    {
                        fade.source.volume = Mathf.Lerp(fade.from, fade.to, fade.duration <= 0f ? 1f : fade.elapsed / fade.duration);
                    }
                    if (fade.elapsed >= fade.duration || fade.source == null)
                    {
                        channel.fades.Remove(fade);
                        if (fade.stopAtEnd && fade.source != null)
                        {
                            fade.source.Stop();
                        }
                    }
                }
                foreach (var source in channel.Sources.Where(s => !s.isPlaying && !channel.fades.Any(f => f.source == s)))
                {
                    Destroy(source.gameObject);
                }
            }
        }
    }
}
