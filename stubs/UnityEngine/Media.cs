// Stand-in for UnityEngine's audio, animator, particle, renderer and material types: state
// holders with no sound and no pixels. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length = 1f;
    }

    public sealed class AudioSource : Behaviour
    {
        private bool playing;
        private float startTime;

        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public bool loop;

        public bool isPlaying
        {
            // Play time is clip.length in game seconds with pitch ignored, unlike Unity, where a
            // higher pitch ends the clip sooner.
            get { return playing && clip != null && (loop || Time.time < startTime + clip.length); }
        }

        public void Play()
        {
            PlayDelayed(0f);
        }

        public void PlayDelayed(float delay)
        {
            playing = clip != null;
            startTime = Time.time + delay;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class RuntimeAnimatorController : Object
    {
        /// <summary>The controller's layers with their state names, as the editor's asset holds them.</summary>
        public Layer[] layers = new Layer[0];

        public class Layer
        {
            public string name;
            public string[] states = new string[0];
        }
    }

    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public RuntimeAnimatorController runtimeAnimatorController;

        /// <summary>A trigger stays set until ResetTrigger; GetBool reads it.</summary>
        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        public void ResetTrigger(string name)
        {
            parameters[name] = false;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out var value) && value is bool b && b;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }

        public int GetInteger(string name)
        {
            return parameters.TryGetValue(name, out var value) && value is int i ? i : 0;
        }
    }

    public sealed class Animation : Behaviour
    {
    }

    /// <summary>A non-looping system stops by itself after its duration.</summary>
    public sealed class ParticleSystem : Component
    {
        private bool playing;
        private float playStart;

        public float duration = 5f;
        public bool loop = true;

        public bool isPlaying
        {
            get { return playing && (loop || Time.time - playStart < duration); }
        }

        public void Play()
        {
            playing = true;
            playStart = Time.time;
        }

        public void Stop()
        {
            playing = false;
        }

        public bool IsAlive()
        {
            // IsAlive turns false as soon as Stop is called, unlike Unity, where it stays true
            // until particles already emitted have died.
            return isPlaying;
        }
    }

    public sealed class Shader : Object
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Shader shader;
        public Texture2D mainTexture;

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }

        public Color GetColor(string propertyName)
        {
            return colors.TryGetValue(propertyName, out var color) ? color : Color.white;
        }

    }

    public class Renderer : Component
    {
        private Material[] _materials;

        public bool enabled = true;

        public Material[] materials
        {
            // The getter hands out the stored array itself, so edits to its elements stick without
            // reassigning it, unlike Unity, which returns a copy.
            get { return _materials ?? (_materials = new[] { new Material() }); }
            set { _materials = value; }
        }

        public Material material
        {
            get { return materials[0]; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }
}
