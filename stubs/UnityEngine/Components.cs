// Stand-in for the Unity engine, not the real thing: the components and assets that the game's
// scripts use. Nothing is drawn or heard: each keeps the state that the host can show.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum HideFlags { None = 0, DontSave = 52 }

    public enum ForceMode { Acceleration }

    public class Animator : Behaviour
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>The state last played or triggered.</summary>
        public string state;

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) ? (float)v : 0;
        public void SetTrigger(string name) => state = name;
        public void Play(string stateName) => state = stateName;
    }

    /// <summary>Moved by Host's physics: MovePosition, then velocity, which gravity pulls down.</summary>
    public class Rigidbody2D : Component
    {
        internal Vector2? target;
        public Vector2 velocity;
        public float gravityScale = 1;

        public void MovePosition(Vector2 position) => target = position;
    }

    public class Rigidbody : Component
    {
        public float maxAngularVelocity = 7;
        public Vector3 angularVelocity;

        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            var spin = angularVelocity + torque * Time.deltaTime;
            var size = Vector3.Distance(spin, Vector3.zero);
            angularVelocity = size > maxAngularVelocity ? spin * (maxAngularVelocity / size) : spin;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>A box of this size centred on the transform's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Renderer : Component
    {
        public Material material;
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object
    {
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioClip : Object
    {
        public float length { get; }

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        AudioClip current;
        double end;

        public bool isPlaying => current && !Host.Due(end);

        /// <summary>What plays now, for the host to show.</summary>
        public AudioClip playing => isPlaying ? current : null;

        public void Play() => PlayOneShot(clip);
        public void Stop() => current = null;

        public void PlayOneShot(AudioClip oneShot)
        {
            current = oneShot;
            end = Host.now + (oneShot ? oneShot.length : 0);
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> loaded = new Dictionary<string, Shader>();
        internal static readonly List<string> properties = new List<string>();

        /// <summary>The host loads a shader by creating it; Find then finds it by name.</summary>
        public Shader(string name)
        {
            this.name = name;
            loaded[name] = this;
        }

        public static Shader Find(string name) => loaded.TryGetValue(name, out var shader) ? shader : null;

        public static int PropertyToID(string name)
        {
            if (!properties.Contains(name)) properties.Add(name);
            return properties.IndexOf(name);
        }
    }

    public class Material : Object
    {
        public Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(Shader shader) => name = shader.name;

        public void SetFloat(int nameID, float value) => floats[Shader.properties[nameID]] = value;
    }
}
