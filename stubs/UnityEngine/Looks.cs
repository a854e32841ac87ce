// Stand-in for the Unity engine, not Unity: renderers, materials, meshes, art assets, the animator,
// sound and video. Nothing is drawn or heard; each keeps the state that the scripts set and read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { public Texture(string name) => this.name = name; }
    public class Sprite : Object { public Sprite(string name) => this.name = name; }
    public class Font : Object { public Font(string name) => this.name = name; }

    public class Material : Object
    {
        internal Dictionary<string, object> values = new Dictionary<string, object>();
        internal Renderer owner;
        public Texture mainTexture { get; set; }
        public Material(string name) => this.name = name;
        public Material(Material source)
        {
            name = source.name;
            values = new Dictionary<string, object>(source.values);
            mainTexture = source.mainTexture;
        }
        public void SetFloat(string name, float value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out object v) ? (float)v : 0;
        public void SetColor(string name, Color value) => values[name] = value;
        public Color GetColor(string name) => values.TryGetValue(name, out object v) ? (Color)v : default;
        public void SetVectorArray(string name, Vector4[] values) => this.values[name] = values;
        public void SetFloatArray(string name, float[] values) => this.values[name] = values;
        public Vector4[] GetVectorArray(string name) => values.TryGetValue(name, out object v) ? (Vector4[])v : null;
        public float[] GetFloatArray(string name) => values.TryGetValue(name, out object v) ? (float[])v : null;
        // An array shows its newest entry.
        public override string ToString() => name + string.Concat(values.Select(p => $" {p.Key}={(p.Value is Array a ? a.GetValue(a.Length - 1) : p.Value)}"));
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField] Material _material;
        // Each renderer works on its own copy, as Unity's .material does.
        public Material material
        {
            get
            {
                if (_material is not null && !ReferenceEquals(_material.owner, this))
                    _material = new Material(_material) { owner = this };
                return _material;
            }
            set => _material = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public int[] triangles = new int[0];
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Animator : Component
    {
        // Host: a bool tied to the message that its clip's animation event sends, e.g. "IsWalking" to "Footstep".
        public Dictionary<string, string> events = new Dictionary<string, string>();
        readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value)
        {
            _bools.TryGetValue(name, out bool was);
            _bools[name] = value;
            if (value && !was && events.TryGetValue(name, out string message))
                SendMessage(message);
        }
    }

    public class AudioClip : Object
    {
        public float length = 1;
        public AudioClip(string name) => this.name = name;
    }

    // Playing from Play until Stop, or until a clip that does not loop has played its length.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        bool _playing;
        double _start;
        public bool isPlaying => _playing && clip is not null && (loop || Engine.time < _start + clip.length);
        public void Play()
        {
            _playing = true;
            _start = Engine.time;
        }
        public void Stop() => _playing = false;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> _values = new Dictionary<string, float>();
        public bool SetFloat(string name, float value)
        {
            _values[name] = value;
            Console.WriteLine($"[mixer] {name} {value:0.##}");
            return true;
        }
        public bool GetFloat(string name, out float value) => _values.TryGetValue(name, out value);
    }

    public class AudioMixerSnapshot : Object { }
}

namespace UnityEngine.Video
{
    // Plays from its start and raises loopPointReached once its length has passed.
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        public double length = 1;
        double _end = -1;

        void OnEnable() => _end = Engine.time + length;

        void Update()
        {
            if (_end < 0 || Engine.time < _end)
                return;
            _end = -1;
            loopPointReached?.Invoke(this);
        }
    }
}
