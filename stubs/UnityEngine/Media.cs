// Stand-in for the engine: sound, animation, rendering and text. Nothing is heard or drawn; each
// keeps what it was told, and a sound or clip plays for a fixed placeholder length.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        internal const float placeholderLength = 1f;
        double playedAt = double.NegativeInfinity;

        public float volume { get; set; } = 1f;
        public AudioClip clip { get; set; }
        /// <summary>
        /// A sound counts as playing for one second after Play, whatever its clip and even with no
        /// clip; Unity goes by the clip's length and plays nothing without a clip.
        /// </summary>
        public bool isPlaying => Time.now - playedAt < placeholderLength;

        public void Play() => playedAt = Time.now;

        // A one-shot source at the position, removed once the clip is over.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            var shot = new GameObject("One shot audio");
            shot.transform.position = position;
            AudioSource source = shot.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            // The object is removed after that same second, not after the clip's length as in
            // Unity.
            Destroy(shot, placeholderLength);
        }
    }

    // The legacy clip player.
    public class Animation : Behaviour
    {
        string clip;
        double playedAt = double.NegativeInfinity;

        public bool isPlaying => Time.now - playedAt < AudioSource.placeholderLength;

        public bool IsPlaying(string name) => isPlaying && clip == name;

        public bool Play() => Play("");

        public bool Play(string animation)
        {
            clip = animation;
            playedAt = Time.now;
            // Any name succeeds, and Play() records an empty name in place of a default clip;
            // Unity returns false when the clip does not exist.
            return true;
        }
    }

    public struct AnimatorStateInfo
    {
        public int nameHash { get; internal set; }
    }

    // Parameters and the current state; there is no state machine to move between states.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        int state;

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
        public void SetTrigger(string name) => bools[name] = true;
        public void Play(string stateName) => state = StringToHash(stateName);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { nameHash = state };

        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (byte b in Encoding.UTF8.GetBytes(name)) hash = (hash ^ b) * 16777619;
            return (int)hash;
        }
    }

    public class Material
    {
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material { get; set; } = new Material();
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public class ParticleSystem : Component
    {
        public float emissionRate { get; set; } = 10f;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    // Walks straight to its destination (the Host moves it in the physics step).
    public class NavMeshAgent : Behaviour
    {
        internal bool hasPath;
        Vector3 target;

        public float speed { get; set; } = 3.5f;

        public Vector3 destination
        {
            get => target;
            set
            {
                target = value;
                hasPath = true;
            }
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            // Always true, as no path is searched; Unity returns false when the destination cannot
            // be set.
            return true;
        }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;
        public string text { get; }
    }

    public class Texture2D : Object
    {
        readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public int width { get; }
        public int height { get; }

        public void SetPixel(int x, int y, Color color) => pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)] = color;

        public void Apply() { }

        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            float fx = x - x0, fy = y - y0;
            Color Lerp(Color a, Color b, float t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
            Color At(int px, int py) => pixels[Math.Clamp(py, 0, height - 1) * width + Math.Clamp(px, 0, width - 1)];
            return Lerp(Lerp(At(x0, y0), At(x0 + 1, y0), fx), Lerp(At(x0, y0 + 1), At(x0 + 1, y0 + 1), fx), fy);
        }
    }

    public class LightmapData
    {
        public Texture2D lightmapFar { get; set; }
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; }
    }
}
