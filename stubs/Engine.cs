// Stand-in for the Unity engine, written from the scripts' calls: objects, components, the frame
// loop, time, input and scenes. It runs the scripts' messages in Unity's order and simulates nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal virtual bool gone => false;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => a is null || a.gone ? b is null || b.gone : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original)
        {
            // The copy keeps the original's name and is not woken until the next frame here; Unity
            // names the copy with a (Clone) suffix and runs Awake and OnEnable of an active copy
            // during Instantiate.
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            var map = new Dictionary<object, object> { [original] = copy };
            copy.components.Clear();
            foreach (var c in original.components)
            {
                var k = c.Copy(copy);
                map[c] = k;
                copy.components.Add(k);
            }
            copy.transform = (Transform)map[original.transform];
            foreach (var k in copy.components)
                for (var t = k.GetType(); t != null; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(k) is Object o && map.TryGetValue(o, out var n))
                            f.SetValue(k, n);
            return copy;
        }

        public static void Destroy(GameObject obj)
        {
            // The object counts as null and inactive at once here; in Unity it still compares
            // unequal to null until the end of the frame.
            obj.destroyed = true;
            Engine.doomed.Add(obj);
        }

        public static void DontDestroyOnLoad(GameObject obj) => obj.kept = true;

        /// <summary>Host side: the components of type T on active objects, in creation order.</summary>
        public static T[] FindObjectsOfType<T>() =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, live, kept, destroyed;

        internal override bool gone => destroyed;
        public bool activeInHierarchy => active && !destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.CompareTag(tag));

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Wake();
            else if (live) Sleep();
        }

        /// <summary>Calls the method on each script of an active object, as physics reports contacts.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A message no script receives is ignored here; Unity's SendMessage, by default, logs
            // an error when it finds no receiver.
            if (activeInHierarchy)
                foreach (var b in Scripts()) b.Call(methodName, value);
        }

        internal MonoBehaviour[] Scripts() => components.OfType<MonoBehaviour>().ToArray();

        internal void Wake()
        {
            live = true;
            foreach (var b in Scripts())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    b.Call("Awake");
                }
                if (activeInHierarchy) b.Call("OnEnable");
            }
        }

        internal void Sleep()
        {
            live = false;
            foreach (var b in Scripts())
            {
                b.StopAllCoroutines();
                b.Call("OnDisable");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        internal override bool gone => gameObject.gone;

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copy(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal bool awoken, started;
        List<(IEnumerator routine, float at, int frame)> routines = new List<(IEnumerator, float, int)>();

        internal override Component Copy(GameObject owner)
        {
            var c = (MonoBehaviour)base.Copy(owner);
            c.awoken = c.started = false;
            c.routines = new List<(IEnumerator, float, int)>();
            return c;
        }

        internal void Call(string method, object arg = null)
        {
            var m = GetType().GetMethod(method, Any);
            m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
        }

        public void StartCoroutine(IEnumerator routine)
        {
            // No Coroutine handle is returned, and any yielded value other than WaitForSeconds
            // waits one frame, so a nested coroutine is not waited for as in Unity.
            if (routine.MoveNext())
                routines.Add((routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0f), Engine.frame));
        }

        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Any).Invoke(this, null));

        public void StopAllCoroutines() => routines.Clear();

        internal void Step()
        {
            foreach (var r in routines.ToArray())
                if (r.frame != Engine.frame && Time.time >= r.at && routines.Remove(r))
                    StartCoroutine(r.routine);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// With no parents in this stub, localRotation is the rotation itself.
        /// </summary>
        public Quaternion localRotation { get => rotation; set => rotation = value; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    /// <summary>Host side: the world and the frame loop.</summary>
    public static class Engine
    {
        public const float step = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static int frame;

        /// <summary>Runs frames as Unity orders them: wake, Start, FixedUpdate, Update, coroutines, LateUpdate, destroys.</summary>
        public static void Frame(int count = 1)
        {
            for (var i = 0; i < count; i++)
            {
                frame++;
                Time.deltaTime = step * Time.timeScale;
                Time.time += Time.deltaTime;
                WakeAll();
                Each(b => { if (!b.started) { b.started = true; b.Call("Start"); } });
                if (Time.deltaTime > 0) Each(b => { if (b.started) b.Call("FixedUpdate"); });
                Each(b => { if (b.started) b.Call("Update"); });
                Each(b => b.Step());
                Each(b => { if (b.started) b.Call("LateUpdate"); });
                foreach (var o in doomed) Remove(o);
                doomed.Clear();
                Input.EndFrame();
            }
        }

        /// <summary>Clears the world, time and input, for a fresh start.</summary>
        public static void Clear()
        {
            foreach (var o in objects) o.destroyed = true;
            objects.Clear();
            doomed.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Input.Clear();
        }

        internal static void WakeAll()
        {
            foreach (var o in objects.ToArray())
                if (o.activeInHierarchy && !o.live) o.Wake();
        }

        internal static void Remove(GameObject o)
        {
            if (o.live) o.Sleep();
            o.destroyed = true;
            objects.Remove(o);
        }

        static void Each(Action<MonoBehaviour> action)
        {
            foreach (var o in objects.ToArray())
                foreach (var b in o.Scripts())
                    if (o.activeInHierarchy) action(b);
        }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public enum KeyCode { A, D, F, Escape }

    public static class Input
    {
        static readonly HashSet<object> held = new HashSet<object>(), before = new HashSet<object>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Host side: holds or releases a KeyCode, a button name or a mouse button number.</summary>
        public static void Hold(object key, bool down = true)
        {
            if (down) held.Add(key);
            else held.Remove(key);
        }

        /// <summary>Host side: sets an axis such as "Horizontal" or "Mouse X".</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !before.Contains(buttonName);
        public static bool GetMouseButton(int button) => held.Contains(button);
        /// <summary>
        /// The set value is returned at once; in Unity GetAxis smooths keyboard axes toward it, and
        /// an axis name not set up throws an ArgumentException instead of giving 0.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);

        internal static void EndFrame()
        {
            before.Clear();
            before.UnionWith(held);
        }

        internal static void Clear()
        {
            held.Clear();
            before.Clear();
            axes.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>Host side: builds each scene by its build index, as the scene files would.</summary>
        public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static int active;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        public static void LoadScene(int sceneBuildIndex)
        {
            // The scene is replaced at once here; in Unity LoadScene completes in the next frame.
            active = sceneBuildIndex;
            foreach (var o in Engine.objects.ToArray())
                if (!o.kept) Engine.Remove(o);
            builders[sceneBuildIndex]();
            Engine.WakeAll();
        }
    }
}
