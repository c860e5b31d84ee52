// A plain stand-in for the Unity engine: only the types and members that the scripts call.
// Nothing is drawn or heard: what the screen and the speakers would show is printed, once per change.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The axis name is ignored and the value jumps straight to -1, 0 or 1 from the arrow keys
    /// held, unlike Unity, whose keyboard axes ease towards these values over several frames.
    /// </summary>
    public enum KeyCode { Space, LeftArrow, RightArrow, UpArrow, DownArrow }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public class GameObject
    {
        public string name, tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        // Prints "<object> <now>" when it differs from what was shown last.
        protected void Show(ref string last, string now)
        {
            if (last != now) Console.WriteLine(gameObject.name + " " + (last = now));
        }
    }

    public class MonoBehaviour : Component
    {
        public bool enabled = true;
        internal bool started;
        /// <summary>
        /// Returns nothing, unlike Unity, which returns a Coroutine; as in Unity, the routine still
        /// runs at once up to its first yield.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
    }

    public class Transform : Component
    {
        Vector3 local;
        Transform up;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // The world position is the parent's plus the local offset, so the parent's scale and
            // rotation never reach the child here, unlike Unity, which carries both into children.
            get => up == null ? local : up.position + local;
            set => local = up == null ? value : value - up.position;
        }

        public Transform parent
        {
            get => up;
            set { var world = position; up = value; position = world; }
        }

        public void SetParent(Transform p) => parent = p;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        internal Vector2 force;
        public void AddForce(Vector2 f) => force = new Vector2(force.x + f.x, force.y + f.y);
    }

    public class Collider2D : Component { public bool isTrigger; }

    public class BoxCollider2D : Collider2D { public Vector2 offset, size; }

    public class Collision2D { public Collider2D collider; }

    public class Animator : Component
    {
        string shown;
        public void Play(string state) => Show(ref shown, "anim " + state);
    }

    public class Sprite { public string name; }

    public class SpriteRenderer : Component
    {
        Sprite current;
        bool visible = true;
        string shownSprite = "sprite none", shown = "shown";

        public Sprite sprite
        {
            get => current;
            set { current = value; Show(ref shownSprite, "sprite " + (value == null ? "none" : value.name)); }
        }

        public bool enabled
        {
            get => visible;
            set { visible = value; Show(ref shown, value ? "shown" : "hidden"); }
        }
    }

    public class AudioSource : Component
    {
        string shown = "stops";
        public bool isPlaying => shown == "plays";

        // Starts the clip from its beginning, as Unity does, even when it was playing.
        public void Play()
        {
            if (isPlaying) Console.WriteLine(gameObject.name + " restarts");
            Show(ref shown, "plays");
        }

        public void Stop() => Show(ref shown, "stops");
        public void Pause() => Show(ref shown, "pauses");
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Resources
    {
        // A sprite for each file of that name in the Resources folder beside the build, as Unity's Assets/Resources.
        public static T Load<T>(string path) where T : Sprite, new() =>
            Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").Length > 0 ? new T { name = path } : null;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static float GetAxis(string axis) => (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quit = true;
            Console.WriteLine("quit");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) => Engine.next = name;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string current = "", shown = "text \"\"";

        public string text
        {
            get => current;
            set { current = value; Show(ref shown, "text \"" + value + "\""); }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer { }
}
