// Stand-in for the Unity player loop, the part of the engine that no script calls by name:
// it keeps the live objects, sends the lifecycle messages (Awake, OnEnable, Start, Update,
// OnDisable, OnApplication*), runs coroutines and frames, clones objects for
// Instantiate and destroys them. Host drives it: it builds scenes and prefabs, runs frames and
// sends the application messages. An exception in a message is kept for Host to show and the
// frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        /// <summary>
        /// Each Tick advances game time by this fixed 1/30 s, not by the real time elapsed as in
        /// Unity.
        /// </summary>
        public const float FrameTime = 1f / 30;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<string> errors = new List<string>();
        internal static int frame;
        static List<GameObject> built;
        static List<Behaviour> starting = new List<Behaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Created(GameObject go)
        {
            if (built != null) built.Add(go);
            else
            {
                go.live = true;
                objects.Add(go);
            }
        }

        // Objects made by `make` wait, as in a scene file or a prefab, until Go makes them live.
        internal static List<GameObject> Build(Action make)
        {
            List<GameObject> outer = built;
            built = new List<GameObject>();
            try
            {
                make();
                return built;
            }
            finally
            {
                built = outer;
            }
        }

        internal static void Go(List<GameObject> made)
        {
            if (built != null)
            {
                built.AddRange(made);
                return;
            }
            foreach (GameObject go in made)
            {
                go.live = true;
                objects.Add(go);
            }
            foreach (GameObject go in made)
                if ((go.transform.parent == null || !made.Contains(go.transform.parent.gameObject)) && go.activeInHierarchy)
                    Activate(go);
        }

        internal static void LoadScene(Action build)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) Kill(go);
            Go(Build(build));
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            if (!go.live) return;
            bool now = go.activeInHierarchy;
            if (now && !wasActive) Activate(go);
            else if (!now && wasActive) Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b && go.activeInHierarchy) Wake(b);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf && go.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Toggle(b, true);
        }

        internal static void Toggle(Behaviour b, bool on)
        {
            Send(b, on ? "OnEnable" : "OnDisable");
            if (on && !b.started && !starting.Contains(b)) starting.Add(b);
        }

        /// <summary>
        /// Only coroutines of enabled, awoken behaviours are stopped here; Unity stops every
        /// coroutine of each MonoBehaviour on an object that is deactivated.
        /// </summary>
        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b && b.awoken && b.enabled)
                {
                    Toggle(b, false);
                    StopCoroutines(b as MonoBehaviour);
                }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            List<GameObject> made = Build(() => copy = Copy(source, map));
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            copy.name = source.name + "(Clone)";
            Go(made);
            return map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform.GetType());
            go.tag = source.tag;
            go.layer = source.layer;
            go.SetActive(source.activeSelf);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = go.Attach(c.GetType());
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = Copy(child.gameObject, map);
                childCopy.transform.SetParent(go.transform);
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localScale = child.localScale;
            }
            return go;
        }

        // As Unity serializes a component: public and [SerializeField] fields, lists copied,
        // references into the cloned hierarchy pointed at the clone's own parts.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            // A [Serializable] class held in a field is copied here as a reference, so the clone
            // shares it with the original; Unity gives the clone its own copy.
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        // Destroy waits for the end of the frame, or `delay` seconds of game time.
        internal static void Destroy(Object obj, bool now, float delay = 0)
        {
            if (obj == null) return;
            if (now) Kill(obj);
            else doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        /// <summary>
        /// No OnDestroy is sent here; Unity sends OnDestroy to each destroyed behaviour that has
        /// awoken.
        /// </summary>
        static void Kill(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.live && go.activeInHierarchy) Deactivate(go);
                go.transform.parent?.children.Remove(go.transform);
                Bury(go);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy) Toggle(b, false);
                Bury(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Bury(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) Bury(child.gameObject);
            foreach (Component c in go.components.ToArray()) Bury(c);
            go.destroyed = true;
            go.live = false;
            objects.Remove(go);
        }

        static void Bury(Component c)
        {
            if (c is Behaviour b)
            {
                starting.Remove(b);
                StopCoroutines(b as MonoBehaviour);
            }
            c.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Report(new InvalidOperationException("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"));
                return null;
            }
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutine(Coroutine c)
        {
            if (c == null) return;
            c.done = true;
            coroutines.Remove(c);
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == owner && c.stack.Last() == routine) StopCoroutine(c);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == owner) StopCoroutine(c);
        }

        static void Step(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    break;
                }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.resumeFrame = frame + 1;
                c.resumeAt = top.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
                c.waitFor = top.Current as YieldInstruction;
                return;
            }
            StopCoroutine(c);
        }

        static bool Waiting(Coroutine c)
        {
            if (frame < c.resumeFrame || Time.time < c.resumeAt - 0.0001f) return true;
            if (c.waitFor is Coroutine other) return !other.done;
            if (c.waitFor is AsyncOperation op) return !op.isDone;
            return false;
        }

        // One frame: Start for the behaviours that have not started, bodies moved by their
        // velocity, Update, coroutines, then the objects whose destruction is due and a scene
        // waiting to load.
        internal static void Tick()
        {
            frame++;
            Time.Advance(FrameTime);
            for (List<Behaviour> ready; (ready = starting.Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList()).Count > 0;)
                foreach (Behaviour b in ready)
                {
                    starting.Remove(b);
                    b.started = true;
                    Send(b, "Start");
                }
            // Bodies move once per Tick by their velocity alone: gravity never pulls the velocity
            // down and nothing collides, unlike Unity's fixed-step physics.
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy && go.GetComponent<Rigidbody2D>() is Rigidbody2D body)
                {
                    go.transform.position += body.velocity * Time.deltaTime;
                    // Held on the ground by gravity, a body is slowed by the friction there (Unity's
                    // default 0.4 of gravity's 9.81 a second squared).
                    if (body.gravityScale > 0) body.velocity = Vector3.MoveTowards(body.velocity, Vector3.zero, 0.4f * 9.81f * body.gravityScale * Time.deltaTime);
                }
            Triggers();
            foreach (Behaviour b in Running()) Send(b, "Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && !Waiting(c)) Step(c);
            foreach (KeyValuePair<Object, float> doom in doomed.ToArray())
                if (doom.Value <= Time.time + 0.0001f)
                {
                    doomed.Remove(doom);
                    Kill(doom.Key);
                }
            SceneManagement.SceneManager.Activate();
        }

        // OnTriggerEnter2D to both objects when two colliders of different bodies, one of them a
        // trigger, start to overlap.
        static void Triggers()
        {
            // Only OnTriggerEnter2D is sent; Unity also sends OnTriggerStay2D and OnTriggerExit2D,
            // and OnCollisionEnter2D for solid contacts, none of which arrive here.
            List<Collider2D> colliders = objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D bodyA = a.Body, bodyB = b.Body;
                    if ((bodyA == null && bodyB == null) || bodyA == bodyB || !(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (Component c in a.gameObject.components.ToArray()) if (c is MonoBehaviour) Send(c, "OnTriggerEnter2D", b);
                    foreach (Component c in b.gameObject.components.ToArray()) if (c is MonoBehaviour) Send(c, "OnTriggerEnter2D", a);
                }
            touching = now;
        }

        static List<Behaviour> Running()
        {
            var running = new List<Behaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Behaviour b && b.started && b.enabled) running.Add(b);
            return running;
        }

        // OnApplicationQuit, OnApplicationPause, OnApplicationFocus: to every awake behaviour.
        internal static void Broadcast(string message, params object[] args)
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is Behaviour b && b.awoken && !b.destroyed) Send(b, message, args);
        }

        internal static void Send(Component target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                methods[(type, message)] = method;
            }
            if (method == null) return;
            try
            {
                object result = method.Invoke(target, args);
                if (result is IEnumerator routine) StartCoroutine((MonoBehaviour)target, routine);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        internal static void Report(Exception e)
        {
            string where = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            errors.Add(e.GetType().Name + ": " + e.Message + (where == null ? "" : " " + where));
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal int resumeFrame;
        internal float resumeAt;
        internal YieldInstruction waitFor;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    // An inspector heading: nothing to show here.
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
