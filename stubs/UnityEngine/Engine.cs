// Stand-in for the Unity player loop: what the engine does each frame (Awake, OnEnable, Start, Update,
// LateUpdate, OnGUI, Invoke, OnMouseDown, Destroy). The host (examples/game, the tests) calls Frame().
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal struct PendingInvoke { public MonoBehaviour target; public string method; public float due; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> pendingDestroys = new List<Object>();
        internal static List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Game time that one frame advances.</summary>
        public static float FrameStep = 1f / 60f;

        /// <summary>Forgets every object and resets time and input: a new, empty scene.</summary>
        public static void Reset()
        {
            objects.Clear(); pendingDestroys.Clear(); invokes.Clear();
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
            Input.Clear();
        }

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = Behaviours().ToList();
            foreach (var b in live.Where(b => !b.started).ToList())
                if (Live(b)) { b.started = true; Send(b, "Start"); }
            // Each message goes to each started, live behaviour once per frame, unlike Unity,
            // which can call OnGUI several times a frame, once for each GUI event.
            foreach (var message in new[] { "Update", "LateUpdate", "OnGUI" })
                foreach (var b in live) if (b.started && Live(b)) Send(b, message);
            foreach (var due in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (due.target) Send(due.target, due.method);
            }
            if (Input.GetMouseButtonDown(0))
                foreach (var b in Behaviours().ToList())
                {
                    Vector3 p = b.transform.position;
                    // OnMouseDown goes to every enabled behaviour whose transform position is
                    // within 0.5 world units of the mouse on both x and y, with no colliders,
                    // unlike Unity, which raycasts against colliders. For example, an object at
                    // (2, 3) is hit by a click at (2.4, 3.5) but not by one at (2.6, 3).
                    if (Math.Abs(p.x - Input.mousePosition.x) <= 0.5f && Math.Abs(p.y - Input.mousePosition.y) <= 0.5f) Send(b, "OnMouseDown");
                }
            while (pendingDestroys.Count > 0)
            {
                var obj = pendingDestroys[0];
                pendingDestroys.RemoveAt(0);
                if (obj) DestroyNow(obj);
            }
            Input.EndFrame();
        }

        /// <summary>Sends OnApplicationPause to every behaviour.</summary>
        public static void Pause(bool paused)
        {
            foreach (var b in Behaviours().ToList()) Send(b, "OnApplicationPause", paused);
        }

        static bool Live(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.enabled);
        }

        static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                go.transform.parentTransform?.children.Remove(go.transform);
                foreach (var c in go.components.Skip(1).ToArray()) DestroyNow(c);
                go.transform.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        internal static void Activate(GameObject go)
        {
            foreach (var c in go.components.OfType<MonoBehaviour>().ToList()) Wake(c);
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var m = Find(b.GetType(), message, args.Length);
            if (m != null)
            {
                try { m.Invoke(b, args.Length == 0 ? null : args); }
                catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            }
        }

        static MethodInfo Find(Type type, string name, int argCount = 0)
        {
            if (messages.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
                if (found != null) break;
            }
            return messages[(type, name)] = found;
        }
    }
}
