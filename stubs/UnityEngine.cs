// Stand-in for the Unity engine (UnityEngine.CoreModule): objects, game objects, components and
// transforms, MonoBehaviour messages and coroutines, colours and maths. It draws nothing: the host
// runs the frames through Engine, and reads what the objects hold.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null and tests false, as in Unity.
        private static bool IsNull(Object o) => o is null || o.destroyed;

        public static implicit operator bool(Object o) => !IsNull(o);

        public static bool operator ==(Object x, Object y) => IsNull(x) || IsNull(y) ? IsNull(x) && IsNull(y) : ReferenceEquals(x, y);

        public static bool operator !=(Object x, Object y) => !(x == y);

        public override bool Equals(object other) => other is Object o ? this == o : other is null && IsNull(this);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Destroys a game object with its components and children, or one component; OnDestroy runs.</summary>
        public static void Destroy(Object obj)
        {
            // This stub destroys at once and runs OnDestroy inside the call. Unity only marks the
            // object and destroys it after the current Update loop, before rendering.
            if (IsNull(obj))
                return;
            if (obj is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform.children.ToList())
                    Destroy(child.gameObject);
                foreach (Component component in gameObject.components.ToList())
                    Destroy(component);
                gameObject.transform.parent = null;
                gameObject.destroyed = true;
                Engine.objects.Remove(gameObject);
            }
            else if (obj is Component component)
            {
                // A Transform passed here is removed like any other component; Unity refuses to
                // destroy a Transform on its own.
                component.gameObject.components.Remove(component);
                component.destroyed = true;
                if (component is MonoBehaviour behaviour)
                    Engine.Send(behaviour, "OnDestroy");
            }
        }

        /// <summary>Copies an object with its components and children under parent; returns the copy of original.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = Copy(source, parent);
            copy.name = source.name + "(Clone)";
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }

        private static GameObject Copy(GameObject source, Transform parent)
        {
            var copy = new GameObject(source.name);
            copy.SetActive(source.activeSelf);
            copy.transform.parent = parent;
            copy.transform.position = source.transform.position;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component component in source.components.Skip(1))
            {
                // MemberwiseClone copies every field, private ones too, and leaves references
                // pointing at the original's objects. Unity copies serialized fields and redirects
                // references inside the copied hierarchy to the copies.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                    behaviour.started = false;
                copy.components.Add(clone);
            }
            foreach (Transform child in source.transform.children.ToList())
                Copy(child.gameObject, copy.transform);
            foreach (MonoBehaviour behaviour in copy.components.OfType<MonoBehaviour>().ToList())
                Engine.Send(behaviour, "Awake");
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectOfType<T>(false);

        public static T FindObjectOfType<T>(bool includeInactive) where T : Object => Live<T>(includeInactive).FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => Live<T>(false).ToArray();

        private static IEnumerable<T> Live<T>(bool includeInactive)
            => Engine.objects.Where(o => includeInactive || o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>A new object in the scene; like a UI object, it gets a RectTransform.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Only the flag changes; Unity also calls OnEnable or OnDisable on the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds a component; a MonoBehaviour's Awake runs at once.</summary>
        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType, true);
            component.gameObject = this;
            components.Add(component);
            // Awake runs here even on an inactive object; Unity defers it until the object is
            // first activated.
            if (component is MonoBehaviour behaviour)
                Engine.Send(behaviour, "Awake");
            return component;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
            => Tree(includeInactive).SelectMany(o => o.components).OfType<T>().ToArray();

        // This object and its descendants, depth first; inactive ones only when asked.
        private IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                yield break;
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject descendant in child.gameObject.Tree(includeInactive))
                    yield return descendant;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        /// <summary>
        /// position is a plain field here, unaffected by the parent; in Unity it is the world
        /// position, derived from the parent chain.
        /// </summary>
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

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

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetSiblingIndex(int index)
        {
            parent.children.Remove(this);
            parent.children.Insert(index, this);
        }

        /// <summary>Finds a descendant by a path of child names such as "Bar/Holder Left"; null when missing.</summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string childName in path.Split('/'))
            {
                found = found.children.FirstOrDefault(child => child.name == childName);
                if (found is null)
                    return null;
            }
            return found;
        }
    }

    public class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled only flips the flag; Unity calls OnEnable or OnDisable on a
        /// MonoBehaviour.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine up to its first yield now, then on from there each frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StopCoroutine(Coroutine routine) => Engine.coroutines.Remove(routine);
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;

        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitForSeconds : CustomYieldInstruction
    {
        private readonly float until;

        /// <summary>
        /// The wait counts from construction here. Unity counts from the moment the coroutine
        /// yields it, so a cached instance waits its full time on each yield.
        /// </summary>
        public WaitForSeconds(float seconds) => until = Time.time + seconds;

        public override bool keepWaiting => Time.time < until;
    }

    /// <summary>
    /// The player loop, for the host to drive (stand-in only). A frame advances Time, runs Start
    /// once for each new enabled behaviour on an active object (an IEnumerator Start as a
    /// coroutine), then Update for each, then resumes the coroutines whose wait is over.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> behaviours = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                if (behaviour && Send(behaviour, "Start") is IEnumerator routine)
                    behaviour.StartCoroutine(routine);
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    Send(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                // Coroutines stop here only when their owner is destroyed; Unity also stops them
                // when the owner's object is deactivated.
                if (!coroutine.owner)
                    coroutines.Remove(coroutine);
                else if (!(coroutine.routine.Current is CustomYieldInstruction wait && wait.keepWaiting))
                    Step(coroutine);
            }
        }

        public static void RunFrames(int count, float deltaTime)
        {
            for (int i = 0; i < count; i++)
                RunFrame(deltaTime);
        }

        /// <summary>Destroys every object and starts the clock again, as a new game would.</summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in objects.ToList())
                Object.Destroy(gameObject);
            coroutines.Clear();
            Time.time = 0f;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        private static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
                coroutines.Remove(coroutine);
        }

        /// <summary>Calls a message method (Awake, Start, Update, OnDestroy) if the behaviour has one.</summary>
        internal static object Send(MonoBehaviour behaviour, string message)
        {
            Type type = behaviour.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, message)] = method;
            }
            try
            {
                return method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Application
    {
        /// <summary>The game's persistent data folder; the host sets it.</summary>
        public static string persistentDataPath { get; set; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f, 1f);
        public static Color clear => new Color(0f, 0f, 0f, 0f);

        public static Color operator *(Color x, Color y) => new Color(x.r * y.r, x.g * y.g, x.b * y.b, x.a * y.a);

        /// <summary>
        /// This is exact per-channel equality; Unity's == treats colours as equal within a small
        /// tolerance.
        /// </summary>
        public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;

        public static bool operator !=(Color x, Color y) => !(x == y);

        public override bool Equals(object other) => other is Color color && this == color;

        public override int GetHashCode() => HashCode.Combine(r, g, b, a);

        public static Color Lerp(Color x, Color y, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }
    }

    public static class ColorUtility
    {
        /// <summary>Reads #RGB, #RGBA, #RRGGBB or #RRGGBBAA; anything else gives false.</summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = default;
            // Unity also accepts colour names such as "red" without the '#'; here they give false.
            if (htmlString == null || !htmlString.StartsWith('#'))
                return false;
            string hex = htmlString.Substring(1);
            if (hex.Length == 3 || hex.Length == 4)
                hex = string.Concat(hex.Select(digit => new string(digit, 2)));
            if (hex.Length == 6)
                hex += "FF";
            if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out uint rgba))
                return false;
            color = new Color((rgba >> 24) / 255f, (rgba >> 16 & 0xFF) / 255f, (rgba >> 8 & 0xFF) / 255f, (rgba & 0xFF) / 255f);
            return true;
        }

        public static string ToHtmlStringRGB(Color color) => ToHtmlStringRGBA(color).Substring(0, 6);

        public static string ToHtmlStringRGBA(Color color)
            => string.Concat(new[] { color.r, color.g, color.b, color.a }.Select(c => ((int)MathF.Round(Mathf.Clamp01(c) * 255f)).ToString("X2")));
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => value < 0f ? 0f : value > 1f ? 1f : value;

        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

        public static float InverseLerp(float a, float b, float value) => a != b ? Clamp01((value - a) / (b - a)) : 0f;

        public static float Abs(float f) => Math.Abs(f);

        public static float Ceil(float f) => MathF.Ceiling(f);

        public static int CeilToInt(float f) => (int)MathF.Ceiling(f);

        public static float Max(float a, float b) => a > b ? a : b;

        public static float Min(float a, float b) => a < b ? a : b;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one => new Vector3(1f, 1f, 1f);

        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class MeshRenderer : Component
    {
        private Material ownMaterial;

        /// <summary>This renderer's own material, made on first use.</summary>
        public Material material => ownMaterial ??= new Material();
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }
}
