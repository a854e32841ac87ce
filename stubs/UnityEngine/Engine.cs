// Stand-in for the Unity engine, not Unity: the player loop (scene loads, input, Start, FixedUpdate,
// physics, Update, coroutines, LateUpdate, destroys), object copies and the host calls Frame, Run,
// Reset and Set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> comps = new List<Component>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<(Object obj, double at)> doomed = new List<(Object, double)>();
        internal static double time, levelStart;
        internal static float delta;
        internal static int frame;
        static bool building;
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // One frame of 0.02 s.
        public static void Frame()
        {
            if (SceneManager.pending is int scene)
            {
                SceneManager.pending = null;
                Load(scene);
            }
            Input.NextFrame();
            frame++;
            // The frame time here is always 0.02 s scaled by timeScale. Unity measures each
            // frame's real duration instead.
            delta = 0.02f * Time.timeScale;
            time += delta;
            for (int i = 0; i < comps.Count; i++)
                if (comps[i] is Behaviour b && b.on && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            // Each frame runs exactly one FixedUpdate and one physics step, fed the same 0.02 s as
            // the frame. Unity instead runs as many fixed steps as the elapsed time calls for,
            // which can be none or several in one frame.
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics.Step();
            }
            Each("Update");
            foreach (Coroutine c in routines.ToArray())
                if (!c.done && c.frame < frame && time + 1e-9 >= c.until)
                    Step(c);
            routines.RemoveAll(c => c.done);
            Each("LateUpdate");
            foreach (var d in doomed.ToArray())
                if (time + 1e-9 >= d.at)
                {
                    doomed.Remove(d);
                    Kill(d.obj);
                }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / 0.02); i > 0; i--)
                Frame();
        }

        // Clears every object, kept ones included, the build list, input and time.
        public static void Reset()
        {
            foreach (GameObject g in objects)
                g.dead = true;
            foreach (Component c in comps)
                c.dead = true;
            objects.Clear();
            comps.Clear();
            routines.Clear();
            doomed.Clear();
            Physics.touching.Clear();
            SceneManager.list.Clear();
            SceneManager.pending = null;
            Input.pending.Clear();
            Input.NextFrame();
            Input.held.Clear();
            Input.axes.Clear();
            time = levelStart = delta = frame = 0;
            Time.timeScale = 1;
            EventSystem.current = null;
            Random.InitState(0);
        }

        // Sets a field by name, private [SerializeField] ones included, as loading a scene does.
        public static void Set(object target, string field, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
                if (t.GetField(field, All) is FieldInfo f)
                {
                    f.SetValue(target, value is IConvertible && f.FieldType.IsPrimitive ? Convert.ChangeType(value, f.FieldType) : value);
                    return;
                }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        static void Load(int index)
        {
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent is null && !g.keep)
                    Kill(g);
            SceneManager.active = index;
            levelStart = time;
            Console.WriteLine("[scene] " + SceneManager.list[index].name);
            building = true;
            try { SceneManager.list[index].build(); }
            finally { building = false; }
            WakeAll();
        }

        static void Each(string message)
        {
            foreach (Component c in comps.ToArray())
                if (c is Behaviour b && b.on && b.started && !b.dead)
                    Call(b, message);
        }

        // Awake and OnEnable for every script that has come into an active object, in creation order.
        internal static void WakeAll()
        {
            if (building)
                return;
            for (int i = 0; i < comps.Count; i++)
                if (comps[i] is Behaviour b && !b.on && !b.dead && b.gameObject.activeInHierarchy)
                {
                    b.on = true;
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        Call(b, "Awake");
                    }
                    if (b.on)
                        Call(b, "OnEnable");
                }
        }

        internal static void Disable(GameObject g)
        {
            foreach (Behaviour b in g.GetComponentsInChildren<Behaviour>(true))
                Off(b);
        }

        static void Off(Behaviour b)
        {
            if (!b.on)
                return;
            b.on = false;
            Call(b, "OnDisable");
            foreach (Coroutine c in routines)
                if (ReferenceEquals(c.owner, b))
                    c.done = true;
        }

        /// <summary>
        /// No OnDestroy message is sent when an object or component dies here. Unity calls
        /// OnDestroy on each destroyed script that has been awoken.
        /// </summary>
        internal static void Kill(Object o)
        {
            if (o is null || o.dead)
                return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy)
                    Disable(g);
                g.transform.parent?.kids.Remove(g.transform);
                foreach (GameObject x in g.Tree().ToArray())
                {
                    x.dead = true;
                    objects.Remove(x);
                    foreach (Component c in x.comps)
                    {
                        c.dead = true;
                        comps.Remove(c);
                    }
                }
            }
            else if (o is Component c)
            {
                if (c is Behaviour b)
                    Off(b);
                c.dead = true;
                c.gameObject.comps.Remove(c);
                comps.Remove(c);
            }
            else
                o.dead = true;
        }

        internal static void Call(Behaviour b, string name, object arg = null)
        {
            (Type, string) key = (b.GetType(), name);
            if (!messages.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
                    m = t.GetMethod(name, All);
                messages[key] = m;
            }
            if (m == null)
                return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Console.WriteLine($"[error] {b.GetType().Name}.{name}: {e.InnerException}"); }
        }

        // Runs a coroutine to its next yield.
        internal static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                Console.WriteLine($"[error] {c.owner.GetType().Name} coroutine: {e}");
                return;
            }
            c.frame = frame;
            // Only WaitForSeconds delays the routine here. Any other yielded value, a Coroutine or
            // nested IEnumerator included, resumes it on the next frame. Unity instead waits for a
            // yielded Coroutine to finish.
            c.until = c.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
        }

        // A new component; serialized lists, arrays and strings start empty, as Unity's serializer leaves them.
        internal static Component Add(GameObject g, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = g;
            foreach (FieldInfo f in Serialized(type))
                if (f.GetValue(c) is null)
                {
                    if (f.FieldType == typeof(string))
                        f.SetValue(c, "");
                    else if (f.FieldType.IsArray)
                        f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (typeof(IList).IsAssignableFrom(f.FieldType))
                        f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            g.comps.Add(c);
            comps.Add(c);
            return c;
        }

        static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(All))
                    if (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        // Instantiate: copies the object, its children and components; references inside the copy point at the copy.
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, null, map);
            copy.name += "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && c is not Transform)
                    foreach (FieldInfo f in Serialized(c.GetType()))
                        f.SetValue(pair.Value, Remap(f.GetValue(c), map));
            WakeAll();
            return copy;
        }

        static GameObject Clone(GameObject o, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(o.name) { tag = o.tag, layer = o.layer, active = o.active };
            map[o] = g;
            map[o.transform] = g.transform;
            g.transform.SetParent(parent, false);
            g.transform.lp = o.transform.lp;
            g.transform.lr = o.transform.lr;
            g.transform.ls = o.transform.ls;
            foreach (Component c in o.comps)
                if (c is not Transform)
                    map[c] = Add(g, c.GetType());
            foreach (Transform k in o.transform.kids)
                Clone(k.gameObject, g.transform, map);
            return g;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o:
                    return map.TryGetValue(o, out Object m) ? m : o;
                case Array a:
                    Array b = (Array)a.Clone();
                    for (int i = 0; i < b.Length; i++)
                        b.SetValue(Remap(b.GetValue(i), map), i);
                    return b;
                case IList l:
                    IList n = (IList)Activator.CreateInstance(l.GetType());
                    foreach (object x in l)
                        n.Add(Remap(x, map));
                    return n;
                // Any other value, including an instance of a plain serializable class, is shared
                // by reference between the original and the copy. Unity's Instantiate gives the
                // copy its own copy of such serialized data.
                default:
                    return v;
            }
        }
    }
}
