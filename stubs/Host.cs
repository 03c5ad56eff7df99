// Stand-in for the Unity player loop (UnityEngine.Host): the scene, frames, input and Unity's messages, driven by the example and tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "Vignettes");
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        public static List<KeyCode> keysDown = new List<KeyCode>();
        public static bool quit;

        internal static List<GameObject> roots = new List<GameObject>();
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static List<Object> doomed = new List<Object>();
        internal static List<Coroutine> running = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static void Reset()
        {
            foreach (var g in All())
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            roots.Clear();
            prefabs.Clear();
            doomed.Clear();
            running.Clear();
            Time.frameCount = 0;
            DG.Tweening.DOTween.Clear();
            AudioListener.volume = 1;
            (mousePosition, mouseHeld, quit) = (default, false, false);
            keysDown.Clear();
            Input.Clear();
        }

        public static void Frame()
        {
            Input.Next();
            Time.frameCount++;
            var all = All().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => c is not Transform).ToList();
            foreach (var c in all)
                if (Live(c) && !c.started)
                {
                    c.started = true;
                    Logged(() => Call(c, "Start"));
                }
            Each(all, "Update");
            foreach (var r in running.ToArray()) Logged(r.Step);
            running.RemoveAll(r => r.done);
            DG.Tweening.DOTween.Tick(Time.deltaTime);
            Each(all, "LateUpdate");
            // FixedUpdate runs exactly once a frame here, after LateUpdate, whereas Unity runs it
            // before Update on its fixed timestep, zero or more times a frame.
            Each(all, "FixedUpdate");
            while (doomed.Count > 0)
            {
                var d = doomed.ToArray();
                doomed.Clear();
                foreach (var o in d) Kill(o);
            }
            keysDown.Clear();
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds * 60 - 1e-3); n > 0; n--) Frame();
        }

        public static GameObject NewPrefab(string name)
        {
            var g = new GameObject(name);
            roots.Remove(g);
            return g;
        }

        public static IEnumerable<GameObject> Roots => roots;

        public static void RegisterPrefab(string name, GameObject prefab) => prefabs[name] = prefab;

        public static GameObject Lookup(string path)
        {
            var s = path.Split('/');
            if (s.Length == 1) return All().FirstOrDefault(g => g.name == path);
            var t = roots.FirstOrDefault(r => r.name == s[0])?.transform;
            for (int i = 1; t is not null && i < s.Length; i++) t = t.children.FirstOrDefault(c => c.name == s[i]);
            return t?.gameObject;
        }

        public static void Send(GameObject go, string message, params object[] args)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
                if (c is not Behaviour b || b.enabled) Call(c, message, args);
        }

        internal static List<GameObject> All() => Bfs(roots.ToList());

        internal static List<GameObject> Bfs(List<GameObject> l)
        {
            for (int i = 0; i < l.Count; i++) l.AddRange(l[i].rect.children.Select(c => c.go));
            return l;
        }

        static bool Live(Component c) => !c.destroyed && c.awoken && c.go.activeInHierarchy && (c is not Behaviour b || b.enabled);

        static void Each(List<Component> all, string message)
        {
            foreach (var c in all) if (Live(c) && c.started) Logged(() => Call(c, message));
        }

        // as Unity's log: one script's exception is printed and the frame goes on
        static void Logged(Action a)
        {
            try { a(); }
            catch (Exception e) { Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message); }
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c is not Behaviour b || b.enabled) Call(c, "OnEnable");
        }

        internal static object Call(object o, string name, params object[] args)
        {
            var key = (o.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = key.Item1; m == null && t != typeof(Object); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            return m?.Invoke(o, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static void Kill(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g)
            {
                var tree = g.Tree();
                foreach (var c in tree.SelectMany(x => x.components).ToList()) if (c.awoken) Call(c, "OnDestroy");
                foreach (var x in tree)
                {
                    x.destroyed = true;
                    x.components.ForEach(c => c.destroyed = true);
                }
                g.rect.Unlink();
            }
            else if (o is Component c)
            {
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }
    }
}
