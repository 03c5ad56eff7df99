// Stand-in for Unity's object model (UnityEngine): Object, Component, Behaviour, MonoBehaviour, GameObject, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static bool operator ==(Object x, Object y) => x is null || x.destroyed ? y is null || y.destroyed : ReferenceEquals(x, y);
        public static bool operator !=(Object x, Object y) => !(x == y);

        public static void Destroy(Object obj) => Host.doomed.Add(obj);

        /// <summary>
        /// If no component of the type exists, this stub creates a new GameObject carrying one and
        /// returns it, whereas Unity returns null.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object =>
            (T)(object)(Host.All().SelectMany(g => g.components).FirstOrDefault(typeof(T).IsInstanceOfType)
                ?? (GameObject.Addable(typeof(T)) ? new GameObject(typeof(T).Name).Get(typeof(T), true) : null));

        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var g = Clone(original as GameObject ?? ((Component)(object)original).gameObject, map);
            g.name += "(Clone)";
            foreach (var (o, c) in map)
                if (o is Component oc && o is not Transform) Copy(oc, (Component)c, map);
            if (parent != null) g.transform.Attach(parent);
            if (g.InScene)
                foreach (var x in g.Tree())
                    if (x.activeInHierarchy) foreach (var c in x.components.ToArray()) Host.Wake(c);
            return (T)map[original];
        }

        static GameObject Clone(GameObject s, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name) { active = s.active };
            RectTransform a = g.rect, b = s.rect;
            (a.localPosition, a.localRotation, a.localScale, a.sizeDelta) = (b.localPosition, b.localRotation, b.localScale, b.sizeDelta);
            map[s] = g;
            map[b] = a;
            foreach (var c in s.components.Skip(1))
            {
                var k = (Component)Activator.CreateInstance(c.GetType(), true);
                k.go = g;
                g.components.Add(k);
                map[c] = k;
            }
            foreach (var ch in b.children) Clone(ch.gameObject, map).transform.Attach(a);
            return g;
        }

        static void Copy(Component o, Component c, Dictionary<Object, Object> map)
        {
            for (var t = o.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    var v = f.GetValue(o);
                    if (v is IList l && (v is Array || v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)))
                    {
                        var n = v is Array a ? (IList)a.Clone() : (IList)Activator.CreateInstance(v.GetType(), v);
                        for (int i = 0; i < n.Count; i++) n[i] = Remap(n[i], map);
                        f.SetValue(c, n);
                    }
                    else if (v is null or string or Object or ValueType) f.SetValue(c, Remap(v, map));
                }
        }

        static object Remap(object v, Dictionary<Object, Object> map) => v is Object o && map.TryGetValue(o, out var r) ? r : v;
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;
        public override string name { get => go.name; set => go.name = value; }
        public GameObject gameObject => go;
        public Transform transform => go.transform;

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.components.OfType<T>().ToArray();
        /// <summary>
        /// When no object in the tree has the type, this stub adds one to this object instead of
        /// returning null as Unity does.
        /// </summary>
        public T GetComponentInChildren<T>() =>
            (T)(object)(go.Tree().SelectMany(g => g.components).FirstOrDefault(typeof(T).IsInstanceOfType) ?? go.Get(typeof(T), true));
        public T[] GetComponentsInChildren<T>() => go.Tree().SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                // Only enabling calls OnEnable here; disabling calls no OnDisable, unlike Unity.
                bool wake = value && !on && awoken && go.activeInHierarchy;
                on = value;
                if (wake) Host.Call(this, "OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => Coroutine.Start(this, (IEnumerator)Host.Call(this, methodName), methodName);

        public void StopCoroutine(string methodName)
        {
            foreach (var c in Host.running) if (ReferenceEquals(c.owner, this) && c.name == methodName) c.done = true;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Host.running) if (ReferenceEquals(c.owner, this)) c.done = true;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal bool done;
        internal int frame;
        internal float until;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            Host.running.Add(c);
            c.Next();
            return c;
        }

        internal void Step()
        {
            if (done) return;
            // Coroutines of an inactive object pause here and resume when it is reactivated,
            // whereas Unity stops them when the object is deactivated.
            if (owner == null) done = true;
            else if (owner.go.activeInHierarchy && frame != Time.frameCount && Time.time + 1e-4f >= until) Next();
        }

        void Next()
        {
            frame = Time.frameCount;
            if (!routine.MoveNext()) done = true;
            else until = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        static readonly HashSet<Type> filling = new HashSet<Type>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            components.Add(new RectTransform { go = this });
            Host.roots.Add(this);
        }

        internal RectTransform rect => (RectTransform)components[0];
        public Transform transform => rect;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (rect.parentTransform is null || rect.parentTransform.go.activeInHierarchy);

        internal bool InScene
        {
            get
            {
                Transform t = rect;
                while (t.parentTransform is not null) t = t.parentTransform;
                return Host.roots.Contains(t.go);
            }
        }

        internal List<GameObject> Tree() => Host.Bfs(new List<GameObject> { this });

        public static GameObject Find(string name)
        {
            var g = Host.Lookup(name);
            if (g != null) return g;
            var s = name.Split('/', 2);
            // An unknown name creates a new root object here, where Unity's GameObject.Find
            // returns null.
            g = Host.roots.FirstOrDefault(r => r.name == s[0]) ?? new GameObject(s[0]);
            return s.Length == 1 ? g : g.transform.Find(s[1]).gameObject;
        }

        /// <summary>
        /// A missing component is added and returned here, and Component.GetComponent goes through
        /// this too, unlike Unity, which returns null.
        /// </summary>
        public T GetComponent<T>() => (T)(object)Get(typeof(T), true);
        public T AddComponent<T>() where T : Component => (T)Add(typeof(T));

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy && InScene)
                foreach (var g in Tree())
                    if (g.activeInHierarchy) foreach (var c in g.components.ToArray()) Host.Wake(c);
        }

        internal static bool Addable(Type t) => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract;

        internal Component Get(Type t, bool add) => components.FirstOrDefault(t.IsInstanceOfType) ?? (add && Addable(t) ? Add(t) : null);

        internal Component Add(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            // Public reference fields that are null and not marked HideInInspector get fresh
            // placeholder objects here, which Unity never does.
            if (filling.Add(t))
            {
                foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
                    if (f.GetValue(c) == null && !f.IsDefined(typeof(HideInInspector)) && Blank(f.FieldType, c.name + "." + f.Name) is Object b)
                        f.SetValue(c, b);
                filling.Remove(t);
            }
            components.Add(c);
            if (InScene && activeInHierarchy) Host.Wake(c);
            return c;
        }

        static Object Blank(Type t, string name)
        {
            if (t == typeof(GameObject)) return Host.NewPrefab(name);
            if (typeof(Component).IsAssignableFrom(t)) return filling.Contains(t) ? null : Host.NewPrefab(name).Get(t, true);
            if (!typeof(Object).IsAssignableFrom(t) || t.IsAbstract || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) == null) return null;
            var o = (Object)Activator.CreateInstance(t, true);
            o.name = name;
            return o;
        }
    }
}
