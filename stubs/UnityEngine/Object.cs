// Stand-in for the game engine (UnityEngine): a plain replacement that lets the scripts run
// without the engine. It holds the scene's objects and sends them the engine's messages by name;
// nothing is drawn, and there is no physics or audio. Positions in a hierarchy add up, without
// the parents' rotation or scale.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Only public instance fields are copied, by CopyFields; the engine's Instantiate also
        /// copies private fields marked [SerializeField] and gives the copy its own lists, while
        /// here a List or an array of non-Object elements stays shared between the original and the
        /// copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = GameObject.CopyTree(source, null, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                Component.CopyFields(pair.Key, pair.Value, map);
            copy.Activate();
            return (T)map[original];
        }

        /// <summary>
        /// Destruction here is immediate and no OnDestroy is sent, whereas the engine waits until
        /// the end of the current frame and then calls OnDestroy; code that reads an object right
        /// after destroying it sees null here but not in the engine.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go) go.DestroyTree(true);
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy && mb.enabled) mb.Call("OnDisable");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            go.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Host.objects.ToList())
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is T t) return t;
            return null;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true, kept;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && self && Host.objects.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (self == value) return;
            var before = Tree().Where(g => g.activeInHierarchy).ToList();
            self = value;
            if (value) Activate();
            else
                foreach (var g in before.Where(g => !g.activeInHierarchy))
                    foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                    {
                        if (mb.enabled) mb.Call("OnDisable");
                        mb.coroutines.Clear();
                    }
        }

        // Awake and OnEnable for each behaviour of the tree that is now active.
        internal void Activate()
        {
            foreach (var g in Tree())
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                    mb.Enable();
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (var child in transform.children.ToList())
                foreach (var g in child.gameObject.Tree()) yield return g;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            foreach (var g in Tree())
                if (g.activeInHierarchy)
                    foreach (var c in g.components) if (c is T t) return t;
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb) mb.Enable();
            return c;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
                received |= value == null ? mb.Call(methodName) : mb.Call(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Only exact names match; the engine's Find also takes a path of parent and child names
        /// joined by '/', which finds nothing here.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        internal static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, self = source.self };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyFrom(source.transform, parent);
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (var child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        internal void DestroyTree(bool detach)
        {
            foreach (var child in transform.children.ToList()) child.gameObject.DestroyTree(false);
            if (activeInHierarchy)
                foreach (var mb in components.OfType<MonoBehaviour>().Where(m => m.enabled).ToList()) mb.Call("OnDisable");
            if (detach && transform.parent != null) transform.parent.children.Remove(transform);
            foreach (var c in components) c.destroyed = true;
            destroyed = true;
            Host.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        // Instantiate copies the public fields; references into the copied tree point at the copies.
        internal static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            foreach (var f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = f.GetValue(from);
                if (value is Object o && map.TryGetValue(o, out var mapped)) value = mapped;
                else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                {
                    var copy = (Array)array.Clone();
                    for (int i = 0; i < copy.Length; i++)
                        if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var m)) copy.SetValue(m, i);
                    value = copy;
                }
                f.SetValue(to, value);
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public class MonoBehaviour : Behaviour
    {
        class Invocation { public string method; public float at, rate; public int frame; }
        internal class Routine { public System.Collections.IEnumerator body; public float at; public int frame; }

        bool awoken;
        internal bool started;
        readonly List<Invocation> invokes = new List<Invocation>();
        internal readonly List<Routine> coroutines = new List<Routine>();

        internal void Enable()
        {
            if (!gameObject.activeInHierarchy) return;
            if (!awoken) { awoken = true; Call("Awake"); }
            if (enabled && !destroyed) Call("OnEnable");
        }

        // Sends a message by name, private methods included; an exception is logged and play goes on.
        internal bool Call(string method, params object[] args)
        {
            MethodInfo m = null;
            for (var t = GetType(); t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) return false;
            try
            {
                m.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log("Exception in " + GetType().Name + "." + method + ": " + e.InnerException);
            }
            return true;
        }

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new Invocation { method = methodName, at = Time.time + time, frame = Host.frame });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Invocation { method = methodName, at = Time.time + time, rate = repeatRate, frame = Host.frame });
        }

        public void CancelInvoke() { invokes.Clear(); }

        /// <summary>
        /// The routine starts even on an inactive object; the engine refuses a coroutine there and
        /// logs an error.
        /// </summary>
        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            var r = new Routine { body = routine };
            coroutines.Add(r);
            Step(r);
            return new Coroutine();
        }

        public void StopCoroutine(System.Collections.IEnumerator routine)
        {
            coroutines.RemoveAll(r => r.body == routine);
        }

        void Step(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Debug.Log("Exception in coroutine of " + GetType().Name + ": " + e); more = false; }
            if (!more) { coroutines.Remove(r); return; }
            // Anything yielded other than WaitForSeconds, a nested IEnumerator or Coroutine
            // included, resumes on the next frame; the engine would wait for a yielded coroutine
            // to finish.
            r.at = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
            r.frame = Host.frame;
        }

        // Invokes and coroutines run on scaled time, from the frame after they were asked for.
        internal void Tick()
        {
            foreach (var i in invokes.ToList())
            {
                if (destroyed) return;
                if (i.frame >= Host.frame || Time.time < i.at || !invokes.Contains(i)) continue;
                if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
                if (!Call(i.method)) Debug.Log("Trying to Invoke method: " + GetType().Name + "." + i.method + " couldn't be called.");
            }
            foreach (var r in coroutines.ToList())
                if (!destroyed && r.frame < Host.frame && Time.time >= r.at && coroutines.Contains(r)) Step(r);
        }
    }
}
