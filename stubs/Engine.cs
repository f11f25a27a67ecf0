// Stand-in for the engine's player loop, driven by the start and the tests: the scene's objects,
// lifecycle messages called by name, a frame of one fixed step (FixedUpdate, physics, contacts,
// Update, coroutines, LateUpdate, end-of-frame coroutines, pending Destroys), plain 2D physics
// with turned box overlaps, where a body that moves into a solid without a body stops at its
// face, and Instantiate's deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static double now;
        static bool playing, endPhase;
        static int frame;
        static List<Routine> routines = new List<Routine>();
        static List<(Object obj, double at)> doomed = new List<(Object, double)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        internal static HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        /// <summary>Boxes this close count as touching, so a body resting on a face stays in contact.</summary>
        const float Skin = 1e-4f;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Vector2 gravity = new Vector2(0, -9.81f);
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Exceptions thrown by scripts; the engine logs them and goes on.</summary>
        public static List<Exception> Errors = new List<Exception>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wakeAt;
            public int wakeFrame;
            public bool atEnd;
        }

        /// <summary>Unloads the scene and sets time, input and screen back to their start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear(); routines.Clear(); doomed.Clear(); contacts.Clear(); ignored.Clear(); Errors.Clear();
            playing = false; frame = 0; now = 0; Time.timeScale = 1;
            Screen.width = 1920; Screen.height = 1080;
            Input.Clear();
        }

        /// <summary>Marks an object as a template: Instantiate copies it, the loop never runs it.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        /// <summary>Starts the scene: every Awake, in creation order.</summary>
        public static void Play()
        {
            playing = true;
            foreach (GameObject go in objects.ToArray()) Wake(go);
        }

        public static void Run(float seconds)
        {
            double end = now + seconds - 1e-6;
            while (now < end) Frame();
        }

        public static void Frame()
        {
            Each("FixedUpdate");
            Physics();
            Starts();
            Contacts();
            Each("Update");
            Resume(false);
            Each("LateUpdate");
            endPhase = true;
            Resume(true);
            endPhase = false;
            foreach (var d in doomed.ToArray())
                if (now + 1e-5 >= d.at)
                {
                    doomed.Remove(d);
                    Kill(d.obj);
                }
            Input.NextFrame();
            frame++;
            now += Time.deltaTime;
        }

        public static IEnumerable<GameObject> LiveObjects() => objects.ToArray().Where(g => g.activeInHierarchy && !g.IsPrefab);

        internal static IEnumerable<T> Live<T>() =>
            LiveObjects().SelectMany(g => g.components.OfType<T>().ToArray())
                .Where(c => !(c is Behaviour b) || (b.enabled && !(b is MonoBehaviour m && !m.awoken)));

        internal static void Wake(GameObject go)
        {
            if (!playing || !go.activeInHierarchy || go.IsPrefab) return;
            foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray())
                if (!m.awoken)
                {
                    m.awoken = true;
                    Send(m, "Awake");
                }
        }

        internal static void WakeTree(GameObject go)
        {
            Wake(go);
            foreach (Transform child in go.transform.children.ToArray()) WakeTree(child.gameObject);
        }

        static void Starts()
        {
            foreach (MonoBehaviour m in Live<MonoBehaviour>())
                if (!m.started)
                {
                    m.started = true;
                    Send(m, "Start");
                }
        }

        static void Each(string message)
        {
            Starts();
            foreach (MonoBehaviour m in Live<MonoBehaviour>())
                if (m.started && !m.Gone && m.gameObject.activeInHierarchy) Send(m, message);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType) m = t.GetMethod(name, Members);
                methods[(type, name)] = m;
            }
            return m;
        }

        static void Send(Component c, string message, object arg = null)
        {
            MethodInfo m = Method(c.GetType(), message);
            if (m == null) return;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Fail(e.InnerException);
            }
        }

        static void Fail(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e);
        }

        static void Physics()
        {
            float dt = Time.deltaTime;
            var held = Live<HingeJoint2D>().Select(j => j.connectedBody).ToList();
            // Only colliders without a body act as solids, so two bodies pass through each other,
            // unlike Unity, where dynamic bodies collide.
            Collider2D[] solids = Live<Collider2D>().Where(c => !c.isTrigger && !c.GetComponent<Rigidbody2D>()).ToArray();
            foreach (Rigidbody2D b in Live<Rigidbody2D>())
            {
                // A body held by a live HingeJoint2D gets neither gravity nor applied forces and
                // is not pinned to the joint, unlike Unity, which keeps both and constrains the
                // body to the hinge.
                if (!held.Contains(b)) b.velocity += (gravity * b.gravityScale + b.force / b.mass) * dt;
                b.force = Vector2.zero;
                b.velocity *= 1 / (1 + b.drag * dt);
                Vector2 from = b.transform.position;
                b.transform.position += (Vector3)(b.velocity * dt);
                foreach (Collider2D c in b.gameObject.components.OfType<Collider2D>().Where(c => c.enabled && !c.isTrigger).ToArray())
                    foreach (Collider2D solid in solids)
                        if (!Ignored(c, solid)) Stop(b, c, solid, from);
            }
            // 3D bodies only drift by velocity and spin, with no gravity or collisions, unlike
            // Unity, where a Rigidbody falls by default.
            foreach (Rigidbody b in Live<Rigidbody>())
            {
                b.transform.position += b.velocity * dt;
                b.transform.rotation = Quaternion.Euler(b.transform.rotation.eulerAngles + b.spin * dt);
            }
        }

        /// <summary>
        /// Puts a body that came into the solid through a face (it was outside on that axis before
        /// the step) back against that face, with no speed into it. Boxes are taken unturned here.
        /// </summary>
        static void Stop(Rigidbody2D b, Collider2D c, Collider2D solid, Vector2 from)
        {
            Vector2 at = solid.transform.position, d = (Vector2)b.transform.position - at, was = from - at, e = c.Extents + solid.Extents;
            bool outX = Math.Abs(was.x) >= e.x - Skin, outY = Math.Abs(was.y) >= e.y - Skin;
            if (Math.Abs(d.x) >= e.x || Math.Abs(d.y) >= e.y || !(outX || outY)) return;
            if (outY && (!outX || e.y - Math.Abs(d.y) < e.x - Math.Abs(d.x)))
            {
                b.transform.position += new Vector3(0, at.y + Math.Sign(was.y) * e.y - b.transform.position.y);
                if (b.velocity.y * was.y < 0) b.velocity.y = 0;
            }
            else
            {
                b.transform.position += new Vector3(at.x + Math.Sign(was.x) * e.x - b.transform.position.x, 0);
                if (b.velocity.x * was.x < 0) b.velocity.x = 0;
            }
        }

        static bool Ignored(Collider2D a, Collider2D b) => a.gameObject == b.gameObject || ignored.Contains((a, b)) || ignored.Contains((b, a));

        /// <summary>Separating axes: the boxes overlap on each of their own axes, turned by z.</summary>
        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2 d = a.transform.position - b.transform.position;
            Vector2[] axes = { Axis(a, 0), Axis(a, 90), Axis(b, 0), Axis(b, 90) };
            foreach (Vector2 n in axes)
                if (Math.Abs(Dot(d, n)) >= Reach(a.Extents, axes[0], axes[1], n) + Reach(b.Extents, axes[2], axes[3], n) + Skin) return false;
            return true;
        }

        static Vector2 Axis(Collider2D c, float turn)
        {
            double r = (c.transform.rotation.eulerAngles.z + turn) * Math.PI / 180;
            return new Vector2((float)Math.Cos(r), (float)Math.Sin(r));
        }

        static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;
        static float Reach(Vector2 e, Vector2 u, Vector2 v, Vector2 n) => e.x * Math.Abs(Dot(u, n)) + e.y * Math.Abs(Dot(v, n));

        static void Contacts()
        {
            Collider2D[] all = Live<Collider2D>().ToArray();
            bool[] body = all.Select(c => (bool)c.GetComponent<Rigidbody2D>()).ToArray();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                    if (!Ignored(all[i], all[j]) && (body[i] || body[j]) && Overlap(all[i], all[j]))
                        touching.Add((all[i], all[j]));
            foreach (var pair in touching) Notify(pair.Item1, pair.Item2, contacts.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in contacts) if (!touching.Contains(pair)) Notify(pair.Item1, pair.Item2, "Exit");
            contacts = touching;
        }

        /// <summary>
        /// A collision message carries a Collision2D with only gameObject set, unlike Unity, which
        /// also fills in contacts and relative velocity.
        /// </summary>
        static void Notify(Collider2D a, Collider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                if (self && self.gameObject.activeInHierarchy)
                    foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                        if (m.awoken && !m.Gone) Send(m, message, trigger ? other : (object)new Collision2D { gameObject = other.gameObject });
        }

        internal static RaycastHit2D[] Raycast(Vector2 origin, Vector2 segment) =>
            Live<Collider2D>().Where(c => Crosses(c, origin, segment)).Select(c => new RaycastHit2D { collider = c }).ToArray();

        static bool Crosses(Collider2D c, Vector2 p, Vector2 d)
        {
            Vector2 centre = c.transform.position, e = c.Extents;
            float t0 = 0, t1 = 1;
            float[] from = { p.x, p.y }, along = { d.x, d.y }, lo = { centre.x - e.x, centre.y - e.y }, hi = { centre.x + e.x, centre.y + e.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(along[i]) < 1e-9f)
                {
                    if (from[i] < lo[i] || from[i] > hi[i]) return false;
                    continue;
                }
                float u = (lo[i] - from[i]) / along[i], w = (hi[i] - from[i]) / along[i];
                t0 = Math.Max(t0, Math.Min(u, w));
                t1 = Math.Min(t1, Math.Max(u, w));
            }
            return t0 <= t1;
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext())
                {
                    routines.Remove(r);
                    return;
                }
            }
            catch (Exception e)
            {
                routines.Remove(r);
                Fail(e);
                return;
            }
            r.atEnd = r.body.Current is WaitForEndOfFrame;
            r.wakeAt = r.body.Current is WaitForSeconds w ? now + w.seconds : 0;
            r.wakeFrame = r.atEnd && !endPhase ? frame : frame + 1;
        }

        static void Resume(bool atEnd)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner.Gone || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.atEnd == atEnd && frame >= r.wakeFrame && now + 1e-5 >= r.wakeAt) Step(r);
            }
        }

        internal static void DestroyLater(Object obj, float t) => doomed.Add((obj, now + t));

        static void Kill(Object obj)
        {
            if (obj.Gone) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
                foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray())
                    if (m.awoken) Send(m, "OnDestroy");
                go.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
                return;
            }
            if (obj is MonoBehaviour b && b.awoken) Send(b, "OnDestroy");
            obj.destroyed = true;
            if (obj is Component c) c.gameObject.components.Remove(c);
        }

        /// <summary>Copies the tree with every component and field, re-pointing references inside it.</summary>
        internal static GameObject Instantiate(GameObject source, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (object o in map.Values.ToArray())
                if (o is Component c && !(c is Transform)) Remap(c, map);
            WakeTree(copy);
            return copy;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.local = source.transform.local;
            go.transform.rotation = source.transform.rotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
                if (!(c is Transform))
                {
                    Component k = (Component)c.Clone();
                    k.gameObject = go;
                    if (k is MonoBehaviour m) m.awoken = m.started = false;
                    go.components.Add(k);
                    map[c] = k;
                }
            foreach (Transform child in source.transform.children.ToArray()) Copy(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>
        /// Object fields and Object arrays are re-pointed into the copy, but references held in a
        /// List still point at the source, unlike Unity's Instantiate, which also remaps references
        /// in serialized lists.
        /// </summary>
        static void Remap(Component c, Dictionary<object, object> map)
        {
            for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Members))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out object n)) f.SetValue(c, n);
                    else if (value is Object[] array)
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (!(copy[i] is null) && map.TryGetValue(copy[i], out object e)) copy[i] = (Object)e;
                        f.SetValue(c, copy);
                    }
                }
        }
    }
}
