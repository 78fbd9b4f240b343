// Stand-in for Unity: Animator, sound, particles and renderers keep what the scripts set, so the host can read it back; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out bool value) && value; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float time; // playback position; Play starts the clip again from 0

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; time = 0f; }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; }
    }

    public class LineRenderer : Component
    {
        public Material material;
        private readonly Vector3[] positions = new Vector3[2];

        /// <summary>
        /// SetColors and SetWidth keep nothing in this stub, while Unity's set the line's colours
        /// and widths.
        /// </summary>
        public void SetColors(Color start, Color end) { }
        public void SetWidth(float start, float end) { }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }
}
