// Stand-in for the Unity engine, not the engine itself: only the members that src/ calls, behaving as
// Unity does where the scripts rely on it (object life and messages, scenes, game time, saved prefs).
// There is no physics and no rendering: the host (example/) builds each scene, runs frames with
// Time.Frame and delivers contacts with SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }
        /// <summary>
        /// This drops trailing zeros, giving (1, 0, 2.5), where Unity prints two fixed decimals
        /// such as (1.00, 0.00, 2.50).
        /// </summary>
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    /// <summary>Holds the Euler angles only: nothing here turns a vector.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => default;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public static class Mathf
    {
        public static float MoveTowards(float current, float target, float maxDelta) =>
            Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
    }

    public class Object
    {
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object exists) => exists != null;
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj)
        {
            // Destruction is immediate here and sends neither OnDisable nor OnDestroy; Unity
            // defers it to the end of the frame and sends both.
            if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            var gameObject = (GameObject)obj;
            gameObject.transform.parent = null;
            foreach (var part in gameObject.Tree())
            {
                part.destroyed = true;
                part.components.ForEach(c => c.destroyed = true);
                GameObject.all.Remove(part);
            }
        }

        public static T FindObjectOfType<T>() where T : Object =>
            GameObject.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        /// <summary>A live deep copy; references among the original's own parts point into the copy.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, null, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in map.Values.OfType<MonoBehaviour>())
                foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    var value = field.GetValue(component);
                    if (value is Object part && map.TryGetValue(part, out var mapped))
                        field.SetValue(component, mapped);
                    else if (value is Object[] parts)
                    {
                        parts = (Object[])parts.Clone();
                        for (int i = 0; i < parts.Length; i++)
                            if (parts[i] is not null && map.TryGetValue(parts[i], out mapped)) parts[i] = mapped;
                        field.SetValue(component, parts);
                    }
                }
            if (!GameObject.loading) GameObject.Wake(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.tag = original.tag;
            copy.activeSelf = original.activeSelf;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.components.Skip(1))
            {
                // MemberwiseClone shares with the original every array or list that is not an
                // Object array, such as int[] prices, and it also copies private fields; Unity
                // gives the copy its own serialized values and leaves unserialized fields at their
                // defaults.
                var clone = (Component)component.MemberwiseClone();
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = behaviour.enabledNow = false;
                    behaviour.routines = new List<MonoBehaviour.Routine>();
                }
                copy.Attach(clone);
                map[component] = clone;
            }
            foreach (var child in original.transform.children.ToList())
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal static bool loading;
        internal List<Component> components = new List<Component>();

        public string name;
        public string tag = "Untagged";
        /// <summary>Host: a prefab is no scene object; it is not found and gets no messages.</summary>
        public bool prefab;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public GameObject(string name = "GameObject", params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            all.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal bool live => !destroyed && !transform.root.gameObject.prefab && activeInHierarchy;

        public void SetActive(bool value)
        {
            // A destroyed object ignores SetActive here; Unity throws a MissingReferenceException.
            if (destroyed) return;
            activeSelf = value;
            if (!loading) Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            if (!loading) Wake(this);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// An undefined tag gives null here, where Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Live().FirstOrDefault(g => g.tag == tag);

        /// <summary>Calls the named method on every behaviour of an active object; the host's contacts come this way.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!live) return;
            // A behaviour without a method of that name is skipped silently; Unity's default logs
            // an error when no receiver is found.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) behaviour.Send(methodName, value);
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        internal List<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this).ToList();
        internal static List<GameObject> Live() => all.Where(g => g.live).ToList();
        internal static List<MonoBehaviour> Behaviours() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Sends Awake, OnEnable and OnDisable where a behaviour's active state has changed.</summary>
        internal static void Wake(GameObject root)
        {
            foreach (var part in root.Tree())
                foreach (var behaviour in part.components.OfType<MonoBehaviour>().ToList()) behaviour.Refresh();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform root => parentTransform is null ? this : parentTransform.root;

        public Vector3 position
        {
            // Parent rotation and scale are ignored, so position is just the sum of local offsets
            // up the chain; Unity applies the parent's rotation and scale.
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal class Routine { public IEnumerator steps; public float resumeAt; }

        internal bool awoken, started, enabledNow;
        internal List<Routine> routines = new List<Routine>();
        internal bool on => enabledNow && !destroyed;

        public void StartCoroutine(IEnumerator routine)
        {
            var running = new Routine { steps = routine };
            // This returns nothing, where Unity returns a Coroutine that StopCoroutine can take.
            if (Advance(running)) routines.Add(running);
        }

        static bool Advance(Routine routine)
        {
            if (!routine.steps.MoveNext()) return false;
            // Only WaitForSeconds delays here: any other yielded value, a nested IEnumerator
            // included, is not waited on, where Unity runs a nested routine to its end first.
            routine.resumeAt = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0f);
            return true;
        }

        internal void StepRoutines()
        {
            foreach (var routine in routines.ToList())
                if (on && Time.time >= routine.resumeAt && !Advance(routine)) routines.Remove(routine);
        }

        internal void Refresh()
        {
            bool now = !destroyed && gameObject.live;
            if (now == enabledNow) return;
            enabledNow = now;
            if (now)
            {
                if (!awoken) { awoken = true; Send("Awake"); }
                Send("OnEnable");
            }
            else
            {
                routines.Clear();
                Send("OnDisable");
            }
        }

        internal void Send(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            // A Start or other method that returns IEnumerator is invoked and its enumerator
            // dropped; Unity runs it as a coroutine.
            try { method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Collider : Component { }

    /// <summary>Made by the host when it delivers a collision.</summary>
    public class Collision
    {
        public GameObject gameObject;
        public Collision(GameObject other) { gameObject = other; }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }

        /// <summary>Host, not Unity: runs one frame of the given real seconds: Start, Update, coroutines.</summary>
        public static void Frame(float unscaledDeltaTime)
        {
            deltaTime = unscaledDeltaTime * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            // FixedUpdate and LateUpdate are never sent, unlike in Unity.
            foreach (var behaviour in GameObject.Behaviours())
                if (behaviour.on && !behaviour.started) { behaviour.started = true; behaviour.Send("Start"); }
            foreach (var behaviour in GameObject.Behaviours())
                if (behaviour.on && behaviour.started) behaviour.Send("Update");
            foreach (var behaviour in GameObject.Behaviours()) behaviour.StepRoutines();
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
        public static bool pause;
    }

    /// <summary>Saved state, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> saved = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => saved.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => saved[key] = value;
        public static float GetFloat(string key, float defaultValue = 0f) => saved.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => saved[key] = value;
        public static void DeleteAll() => saved.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>Host: the scene names by build index, and what builds a scene's objects.</summary>
        public static string[] buildList = { };
        public static Action<int> builder;
        static int active;

        public static Scene GetActiveScene() => new Scene { name = buildList[active], buildIndex = active };

        public static void LoadScene(string sceneName) => LoadScene(Array.IndexOf(buildList, sceneName));

        /// <summary>Ends every object of the scene, builds the new one, then wakes it.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            // Unloading and building happen at once, inside this call, and every root is
            // destroyed; Unity finishes a LoadScene in the next frame and keeps DontDestroyOnLoad
            // objects.
            foreach (var root in GameObject.all.Where(g => g.transform.parent is null).ToList()) Object.Destroy(root);
            active = sceneBuildIndex;
            Time.timeSinceLevelLoad = 0f;
            GameObject.loading = true;
            try { builder(sceneBuildIndex); }
            finally { GameObject.loading = false; }
            foreach (var root in GameObject.all.Where(g => g.transform.parent is null).ToList()) GameObject.Wake(root);
        }
    }
}
