// A plain stand-in for the Unity engine: the members src/ calls, and Engine, the loop example/Program.cs drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The clone's Awake and Start run at the next Engine.Frame, not during this call as in
            // Unity.
            var clone = new GameObject { tag = original.tag, transform = new Transform { position = position, rotation = rotation } };
            original.components.ForEach(c => clone.Add((Component)c.MemberwiseClone()));
            Engine.objects.Add(clone);
            return clone;
        }

        /// <summary>
        /// Removes the object at once; Unity delays destruction until after the current frame's
        /// updates.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            Engine.objects.Remove(obj);
            obj.SetActive(false);
        }
    }

    public class GameObject
    {
        public string tag = "";
        public bool activeSelf = true;
        public Transform transform = new();
        public List<Component> components = new();
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.repeats.Add(new Engine.Repeat(this, methodName, repeatRate) { due = Time.time + time });
        }
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation;
        public void Translate(Vector3 t) => position = new Vector3(position.x + t.x, position.y + t.y, position.z + t.z);
    }

    public struct Vector2
    {
        public static readonly Vector2 zero;
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public static readonly Vector3 down = new(0, -1, 0);
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
    }

    public struct Quaternion { }
    public class Rigidbody2D : Component { public Vector2 velocity; }
    // Set by the scenes, not src/: a box centred on the transform.
    public class BoxCollider2D : Component { public Vector2 size; }
    public class Collision2D { public GameObject gameObject; }
    public class Renderer : Component { public Material material = new(); }
    public class Material { public Vector2 mainTextureOffset; }

    public class AudioSource : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class Time { public static float deltaTime, time, timeScale = 1; }
    /// <summary>
    /// Fixed at 1080; Unity reports the real screen width.
    /// </summary>
    public static class Screen { public static int width = 1080; }
    public struct Touch { public Vector2 position; public TouchPhase phase; }
    public enum TouchPhase { Began }

    public static class Input
    {
        public static Vector3 acceleration;
        public static List<Touch> touches = new();
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static float GetAxis(string axisName) => 0; // no keyboard here
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static float Range(float min, float max) => min + random.NextSingle() * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Mathf { public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max); }
    public static class Debug { public static void Log(object message) => Console.Error.WriteLine(message); }
    /// <summary>
    /// Only sets the flag example/Program.cs polls; Unity closes the player.
    /// </summary>
    public static class Application { public static bool quit; public static void Quit() => quit = true; }

    public static class Engine
    {
        public record Repeat(MonoBehaviour script, string method, float rate) { public float due; }
        public static List<GameObject> objects = new();
        public static List<Repeat> repeats = new();
        public static Action<int> build;
        public static int scene;
        static HashSet<(GameObject, GameObject)> touching = new();

        public static T Find<T>() => objects.SelectMany(o => o.components).OfType<T>().FirstOrDefault();

        public static void Load(int n)
        {
            objects.Clear();
            repeats.Clear();
            build(scene = n);
            Scripts().ForEach(Begin);
        }

        // One frame in Unity's order: physics, collisions, scripts, then the repeating calls.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = objects.Where(o => o.activeSelf).ToList();
            foreach (var o in live)
            {
                var v = o.GetComponent<Rigidbody2D>()?.velocity ?? Vector2.zero;
                o.transform.Translate(new Vector3(v.x, v.y, 0) * Time.deltaTime);
            }
            var now = (from a in live from b in live where a != b && Overlap(a, b) select (a, b)).ToHashSet();
            foreach (var (a, b) in now.Except(touching).ToList().Where(p => p.Item1.activeSelf && p.Item2.activeSelf))
            {
                a.components.OfType<MonoBehaviour>().ToList().ForEach(s => Call(s, "OnCollisionEnter2D", new Collision2D { gameObject = b }));
            }
            touching = now;
            foreach (var s in Scripts().Where(s => s.gameObject.activeSelf))
            {
                Begin(s);
                Call(s, "Update");
            }
            foreach (var r in repeats.ToList())
            {
                for (; r.due <= Time.time; r.due += r.rate)
                {
                    Call(r.script, r.method);
                }
            }
        }

        static List<MonoBehaviour> Scripts() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        static void Begin(MonoBehaviour s)
        {
            if (!s.started)
            {
                // Awake and Start run together per script; Unity runs every Awake in a loaded
                // scene before any Start.
                s.started = true;
                Call(s, "Awake");
                Call(s, "Start");
            }
        }

        static void Call(object s, string method, params object[] args)
        {
            s.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(s, args);
        }

        static bool Overlap(GameObject a, GameObject b)
        {
            // Any two overlapping boxes collide, with no Rigidbody2D needed and nothing pushed
            // apart, unlike Unity.
            var (p, q, d, e) = (a.GetComponent<BoxCollider2D>(), b.GetComponent<BoxCollider2D>(), a.transform.position, b.transform.position);
            return p != null && q != null && Math.Abs(d.x - e.x) * 2 < p.size.x + q.size.x && Math.Abs(d.y - e.y) * 2 < p.size.y + q.size.y;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Rebuilds Engine.objects before returning; Unity finishes the load in the next frame.
    /// </summary>
    public static class SceneManager { public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex); }
}

namespace UnityEngine.UI
{
    public class Button : Component { }
    public class Text : Component { public string text; }
}
