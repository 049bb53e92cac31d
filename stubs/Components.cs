// Plain stand-in for the Unity engine's built-in components and assets (bodies without gravity or
// collisions, colliders, cameras, effects, renderers), PlayerPrefs kept in memory, and Resources read
// from the output's Resources/ folder. Unity itself is not here.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum ForceMode2D { Force, Impulse }

    /// <summary>An impulse changes the velocity, which moves a non-kinematic body each frame.</summary>
    public class Rigidbody : Component
    {
        bool kinematic;
        public Vector3 velocity, angularVelocity;
        public bool freezeRotation;
        public bool isKinematic
        {
            get { return kinematic; }
            set { kinematic = value; if (value) velocity = angularVelocity = Vector3.zero; }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // Force and Impulse ignore mass in this stub, unlike Unity, which divides them by the
            // body's mass.
            if (!kinematic) velocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? force : force * Time.deltaTime;
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            // Torque is added straight to angular velocity whatever the mode, unlike Unity, which
            // scales it by inertia and, for Force, by time.
            if (!kinematic && !freezeRotation) angularVelocity += torque;
        }

        internal override void Move()
        {
            if (!kinematic) transform.position += velocity * Time.deltaTime;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) { velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime; }
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) { angularVelocity += torque; }
        internal override void Move() { transform.position += (Vector3)(velocity * Time.deltaTime); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
    }

    public class CapsuleCollider : Collider { }
    public class SphereCollider : Collider { }

    public class CharacterController : Collider
    {
        /// <summary>
        /// This Move returns nothing and never collides, unlike Unity's, which returns
        /// CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion) { transform.position += motion; }
    }

    public class Camera : Behaviour
    {
        public float depth = -1;
    }

    public class AnimationClip : Object
    {
        /// <summary>
        /// Every clip here lasts 1 s, unlike Unity, where length comes from the clip.
        /// </summary>
        public float length = 1;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip = new AnimationClip();
        public bool isPlaying;
        public bool Play() { return isPlaying = true; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying = true;
        public void Stop(bool withChildren = true) { isPlaying = false; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material[] materials = { new Material() };
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Resources
    {
        /// <summary>A text asset from Resources/ beside the program: the file's text as it is, or null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
            // Only text assets load here, and any other type gives null, unlike Unity, which loads
            // every asset type from Resources.
            if (files.Length == 0 || !systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(files[0]) };
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
    }
}
