// A plain stand-in of the Unity engine, not the engine itself: only the members the scripts in
// src/ call, a frame loop, plain physics (a distance joint and circle or sphere triggers) and the
// few host-facing members the example and the tests use. No physics engine and no renderer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Quaternion = System.Numerics.Quaternion;

namespace UnityEngine
{
    /// <summary>The host's side: the one scene, its frame loop and its pending Invokes and tweens.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static double time;
        internal static readonly List<Func<float, bool>> tweens = new List<Func<float, bool>>();
        static readonly List<(MonoBehaviour script, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        public static void Clear()
        {
            objects.Clear(); tweens.Clear(); invokes.Clear(); started.Clear();
            time = 0;
            Input.Reset();
        }

        public static void Frame(float dt)
        {
            time += dt;
            Time.deltaTime = dt;
            foreach (var m in Scripts()) if (started.Add(m)) Call(m, "Start");
            foreach (var joint in All<DistanceJoint2D>())
                if (joint.GetComponent<Rigidbody2D>().simulated)
                    joint.transform.position = joint.connectedBody.transform.position - new Vector3(0, joint.distance, 0);
            Touch(All<CircleCollider2D>(), c => c.radius, true, "OnTriggerStay2D");
            Touch(All<SphereCollider>(), c => c.radius, false, "OnTriggerStay");
            foreach (var m in Scripts()) Call(m, "Update");
            tweens.RemoveAll(tween => tween(dt));
            while (invokes.Where(i => i.due <= time + 1e-6).OrderBy(i => i.due).FirstOrDefault() is var due && due.script != null)
            {
                invokes.Remove(due);
                if (Alive(due.script.gameObject)) Call(due.script, due.method);
            }
            foreach (var m in Scripts()) Call(m, "LateUpdate");
            Input.EndFrame();
        }

        internal static void Invoke(MonoBehaviour script, string method, float delay) => invokes.Add((script, method, time + delay));
        internal static void CancelInvoke(MonoBehaviour script, string method) => invokes.RemoveAll(i => i.script == script && i.method == method);

        /// <summary>
        /// Only the object's own active flag counts here, so a script under an inactive parent
        /// still gets Update, unlike Unity, which stops scripts whose parents are inactive.
        /// </summary>
        static bool Alive(GameObject g) => g.activeSelf && objects.Contains(g);

        static IEnumerable<MonoBehaviour> Scripts() =>
            objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(m => m.enabled && Alive(m.gameObject));

        static List<T> All<T>() => objects.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToList();

        static void Touch<C>(List<C> colliders, Func<C, float> radius, bool flat, string message) where C : Behaviour
        {
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    C a = colliders[i], b = colliders[j];
                    if (!a.enabled || !b.enabled || !Alive(a.gameObject) || !Alive(b.gameObject)) continue;
                    Vector3 d = a.transform.position - b.transform.position;
                    if (flat) d.z = 0;
                    if (d.magnitude >= radius(a) + radius(b)) continue;
                    foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, message, b);
                    foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, message, a);
                }
        }

        static void Call(MonoBehaviour m, string name, params object[] args)
        {
            var method = m.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && method.GetParameters().Length == args.Length)
                method.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class Object
    {
        public string name;
        /// <summary>
        /// Only a GameObject is removed, and it is removed at once; a component passed here stays
        /// where it is. In Unity, Destroy also removes components and takes effect after the
        /// current update.
        /// </summary>
        public static void Destroy(Object o) => Engine.objects.Remove(o as GameObject);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// No Awake or OnEnable runs here; a script's first call is its Start on the next
        /// Engine.Frame, unlike Unity, which calls Awake inside AddComponent.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
    }

    /// <summary>position is the parent's position plus localPosition; rotation is not composed.</summary>
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.Identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void LookAt(Transform target, Vector3 worldUp)
        {
            var forward = System.Numerics.Vector3.Normalize((target.position - position).N);
            var right = System.Numerics.Vector3.Normalize(System.Numerics.Vector3.Cross(worldUp.N, forward));
            var up = System.Numerics.Vector3.Cross(forward, right);
            localRotation = Quaternion.CreateFromRotationMatrix(new System.Numerics.Matrix4x4(
                right.X, right.Y, right.Z, 0, up.X, up.Y, up.Z, 0, forward.X, forward.Y, forward.Z, 0, 0, 0, 0, 1));
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => N.Length();
        internal System.Numerics.Vector3 N => new System.Numerics.Vector3(x, y, z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
    }

    public enum KeyCode { None }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    /// <summary>Axes, presses and controller names as the host sets them; presses last one frame.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttonsDown = new HashSet<string>();
        static string[] joystickNames = new string[0];
        public static bool anyKeyDown { get; private set; }

        /// <summary>
        /// The value set by the host is returned as it is, with no smoothing, and an unknown axis
        /// gives 0. Unity smooths keyboard axes and throws for an axis that is not defined.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
        public static string[] GetJoystickNames() => joystickNames;

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void SetJoystickNames(params string[] names) => joystickNames = names;

        public static void Press(string buttonName = null)
        {
            anyKeyDown = true;
            if (buttonName != null) buttonsDown.Add(buttonName);
        }

        internal static void EndFrame()
        {
            anyKeyDown = false;
            buttonsDown.Clear();
        }

        internal static void Reset()
        {
            axes.Clear();
            joystickNames = new string[0];
            EndFrame();
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public static float InverseLerp(float a, float b, float value) => a == b ? 0 : Math.Clamp((value - a) / (b - a), 0, 1);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Keeps the bools and triggers set on it.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        /// <summary>
        /// A trigger here is simply a bool that stays true, while Unity resets a trigger once a
        /// transition uses it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public bool GetBool(string name) => parameters.GetValueOrDefault(name);
    }

    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public RigidbodyConstraints2D constraints;
        public bool simulated = true;
        public float drag;
    }

    public class DistanceJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public float distance = 1;
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = .5f;
    }

    public class Collider : Behaviour { }

    public class SphereCollider : Collider
    {
        public float radius = .5f;
    }

    public class AudioClip : Object { }

    /// <summary>Keeps each clip played with the volume it played at.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public readonly List<(AudioClip clip, float volume)> played = new List<(AudioClip, float)>();
        public void PlayOneShot(AudioClip clip) => played.Add((clip, volume));
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, where Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Material(Shader shader) => name = shader.name;
    }

    public class LineRenderer : Component
    {
        readonly Vector3[] positions = new Vector3[2];
        public float startWidth, endWidth;
        public Material material;
        public Color startColor, endColor;
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}

namespace UnityEngine.InputSystem
{
    public class Gamepad { }
}
