// Stand-in for the Unity engine's player loop: frames, messages found by name, coroutines, contacts and deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const double Step = 1.0 / 60;
        public static double time, realtime;
        public static int frameCount;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static bool building;
        static List<Coroutine> routines = new List<Coroutine>();
        static List<Object> doomed = new List<Object>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Exactly one FixedUpdate runs per frame, on a fixed 1/60 s step, where Unity runs
        /// FixedUpdate zero or more times per frame on its own fixed timestep, 0.02 s by default.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            realtime += Step;
            time += Step * Time.timeScale;
            Time.deltaTime = (float)Step * Time.timeScale;
            Call("FixedUpdate");
            Contacts();
            Resume(true);
            Call("Update");
            Resume(false);
            Call("LateUpdate");
            foreach (var obj in doomed.ToList())
                Kill(obj);
            doomed.Clear();
            SceneManagement.SceneManager.EndFrame();
            Input.EndFrame();
        }

        public static void Reset()
        {
            Clear();
            time = realtime = frameCount = 0;
            Time.timeScale = 1;
            Application.quit = false;
            Input.Reset();
            Debug.Reset();
            SceneManagement.SceneManager.Reset();
            FMOD.Studio.EventInstance.playing.Clear();
        }

        // Unloads the scene: every object goes at once.
        internal static void Clear()
        {
            foreach (var g in objects.ToList())
                Kill(g);
            doomed.Clear();
            touching.Clear();
        }

        // Awake and OnEnable for every script of the loaded scene, once it is built.
        internal static void WakeAll()
        {
            foreach (var b in Live<Behaviour>())
                Wake(b);
        }

        internal static void Wake(Behaviour b)
        {
            if (building)
                return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            Send(b, "OnEnable");
        }

        internal static void Activate(GameObject go, bool on)
        {
            foreach (var g in Tree(go).ToList())
                foreach (var b in g.components.OfType<Behaviour>().ToList())
                    if (!on)
                        StopCoroutines(b, true);
                    else if (g.activeInHierarchy)
                        Wake(b);
        }

        static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        internal static void Send(Component c, string message, params object[] args)
        {
            var method = Method(c.GetType(), message);
            if (method == null)
                return;
            try
            {
                method.Invoke(c, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var method))
                methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method;
        }

        static void Call(string message)
        {
            var live = Live<Behaviour>().Where(b => b.enabled).ToList();
            foreach (var b in live)
                if (!b.started && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (var b in live)
                if (!b.destroyed && b.gameObject.activeInHierarchy)
                    Send(b, message);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, bool invoke)
        {
            var c = new Coroutine { owner = owner, routine = routine, invoke = invoke };
            routines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutine(Coroutine c)
        {
            if (c == null)
                return;
            c.done = true;
            routines.Remove(c);
        }

        // StopAllCoroutines leaves the script's Invokes; deactivating and destroying stop both.
        internal static void StopCoroutines(Behaviour owner, bool invokes)
        {
            foreach (var c in routines.Where(c => ReferenceEquals(c.owner, owner) && (invokes || !c.invoke)).ToList())
                StopCoroutine(c);
        }

        static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    StopCoroutine(c);
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.GetType().Name + ": " + e.Message);
                StopCoroutine(c);
                return;
            }
            c.wait = c.routine.Current;
            c.frame = frameCount;
            // Only WaitForSeconds, WaitForSecondsRealtime and WaitForFixedUpdate are told apart;
            // any other yielded value, a nested Coroutine included, resumes on the next frame
            // after Update, where Unity waits for a yielded Coroutine to finish.
            c.due = c.wait is WaitForSeconds w ? time + w.seconds : c.wait is WaitForSecondsRealtime r ? realtime + r.seconds : 0;
        }

        static void Resume(bool fixedStep)
        {
            foreach (var c in routines.ToList())
                if (!c.done && c.frame < frameCount && c.wait is WaitForFixedUpdate == fixedStep
                    && (c.wait is WaitForSecondsRealtime ? realtime : time) >= c.due - 1e-6)
                    Advance(c);
        }

        // The components of the objects active in the hierarchy.
        internal static List<T> Live<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        // Pairs that begin to overlap touch: a trigger in the pair makes it OnTriggerEnter, else OnCollisionEnter.
        static void Contacts()
        {
            // Unlike Unity, no Rigidbody is needed for these messages, and OnTriggerStay,
            // OnCollisionStay and OnCollisionExit are never sent.
            var colliders = Live<Collider>();
            foreach (var c in colliders)
                c.Sample();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!a.Overlaps(b))
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendAll(a, "OnTriggerEnter", b);
                        SendAll(b, "OnTriggerEnter", a);
                    }
                    else
                    {
                        var contact = new ContactPoint { point = a.ClosestPoint(b.center) };
                        SendAll(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject, contacts = new[] { contact } });
                        SendAll(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject, contacts = new[] { contact } });
                    }
                }
            foreach (var (a, b) in touching.Where(pair => !now.Contains(pair) && (pair.Item1.isTrigger || pair.Item2.isTrigger)))
            {
                SendAll(a, "OnTriggerExit", b);
                SendAll(b, "OnTriggerExit", a);
            }
            touching = now;
        }

        static void SendAll(Component to, string message, object arg)
        {
            foreach (var b in to.gameObject.components.OfType<Behaviour>().ToList())
                Send(b, message, arg);
        }

        internal static void Destroy(Object obj)
        {
            if (!(obj is null))
                doomed.Add(obj);
        }

        static void Kill(Object obj)
        {
            if (obj.destroyed)
                return;
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                foreach (var child in g.transform.children.ToList())
                    Kill(child.gameObject);
                foreach (var c in g.components)
                    Kill(c);
                g.transform.parent?.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    StopCoroutines(b, true);
                    if (b.awoken)
                        Send(b, "OnDestroy");
                }
                if (!c.gameObject.destroyed)
                    c.gameObject.components.Remove(c);
            }
        }

        // Instantiate: the copy's references into the original point into the copy, and it wakes at once.
        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Clone(original, map);
            copy.name = original.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>())
                for (var type = c.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(c) is Object value && map.TryGetValue(value, out var mapped))
                            field.SetValue(c, mapped);
            copy.transform.SetParent(parent, false);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeInHierarchy)
                Activate(copy, true);
            return copy;
        }

        static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)c.Clone();
                clone.gameObject = copy;
                if (clone is Behaviour b)
                    b.awoken = b.started = false;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (var child in original.transform.children)
                Clone(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }
    }
}
