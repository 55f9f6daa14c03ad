// Stand-in for the Unity player's engine (UnityEngine): the frame loop with its lifecycle messages, Invoke and
// coroutines, Instantiate and Destroy, scene loads, trigger contacts, rays and navigation, and the static
// services the scripts call (Time, Input, Screen, Physics, Application, Handheld, PlayerPrefs).
// The host registers the scenes, starts the first one and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("host")]
[assembly: InternalsVisibleTo("tests")]

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(GameObject go, float time)> doomed = new List<(GameObject, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static string sceneToLoad;
        static int frames;
        static bool endOfFrame;

        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float time, repeat;

            public Invocation(MonoBehaviour target, string method, float time, float repeat)
            {
                this.target = target; this.method = method; this.time = time; this.repeat = repeat;
            }
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
            public int frame;
            public bool endOfFrame, setAtEnd;
        }

        // A new start of the player: nothing of the last run stays but what PlayerPrefs.txt holds.
        public static void Start(string firstScene)
        {
            foreach (GameObject go in roots.ToList()) Kill(go);
            invokes.Clear(); routines.Clear(); doomed.Clear(); contacts.Clear();
            Time.timeScale = 1;
            Time.time = Time.fixedTime = 0;
            Input.Reset();
            PlayerPrefs.Load();
            Application.LoadLevel(firstScene);
            Settle();
        }

        public static T Add<T>(GameObject go, T component) where T : Component
        {
            component.gameObject = go;
            go.components.Add(component);
            return component;
        }

        // Takes the object out of the scene: it is an asset that Instantiate copies.
        public static GameObject Prefab(GameObject go)
        {
            roots.Remove(go);
            go.prefab = true;
            return go;
        }

        public static GameObject Find(string name) => Scene(true).FirstOrDefault(go => go.name == name);
        public static IEnumerable<KeyValuePair<string, int>> Prefs() => PlayerPrefs.values;
        public static void Press(float x, float y) => Input.Press(x, y);
        public static void Release() => Input.Release();

        internal static IEnumerable<GameObject> Scene(bool includeInactive) => roots.ToList().SelectMany(go => go.Tree(includeInactive));
        internal static IEnumerable<MonoBehaviour> Behaviours(GameObject go) => go.Tree(false).SelectMany(g => g.components.OfType<MonoBehaviour>());
        internal static List<T> Live<T>() => Scene(false).SelectMany(go => go.components.OfType<T>()).ToList();
        static bool Running(MonoBehaviour mb) => mb.enabled && mb.gameObject.activeInHierarchy;

        internal static object Send(MonoBehaviour mb, string method, params object[] args)
        {
            Type type = mb.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo info))
            {
                for (Type t = type; info == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                methods[(type, method)] = info;
            }
            try
            {
                return info?.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine($"{type.Name}.{method}: {e.InnerException.GetType().Name}: {e.InnerException.Message}");
                return null;
            }
        }

        internal static void Activate(GameObject go)
        {
            foreach (MonoBehaviour mb in Behaviours(go).ToList())
            {
                if (!mb.gameObject.activeInHierarchy) continue;
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Send(mb, "Awake");
                }
                if (Running(mb)) Send(mb, "OnEnable");
            }
        }

        internal static void Deactivated(List<MonoBehaviour> behaviours)
        {
            foreach (MonoBehaviour mb in behaviours)
            {
                routines.RemoveAll(r => r.owner == mb);
                if (mb.enabled && mb.awoken) Send(mb, "OnDisable");
            }
        }

        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            foreach (GameObject go in original.Tree(true))
            {
                copies[go] = go.Copy();
                foreach (Component c in go.components) copies[c] = c.Copy();
            }
            foreach (Object copy in copies.Values)
            {
                // Every field is carried over to the copy, private and unserialized ones too,
                // whereas Unity's Instantiate copies only serialized fields.
                for (Type t = copy.GetType(); t != null; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, Remap(f.GetValue(copy), copies));
                if (copy is MonoBehaviour mb) mb.awoken = mb.started = false;
            }
            GameObject clone = (GameObject)copies[original];
            clone.name = original.name + "(Clone)";
            clone.prefab = clone.kept = false;
            clone.transform.parent = null;
            clone.transform.localPosition = position;
            clone.transform.localRotation = rotation;
            roots.Add(clone);
            if (clone.activeInHierarchy) Activate(clone);
            return clone;
        }

        // A copy points at the copy's own objects, and keeps lists of its own.
        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            switch (value)
            {
                case Object o:
                    return copies.TryGetValue(o, out Object copy) ? copy : o;
                case Array array:
                    Array newArray = (Array)array.Clone();
                    for (int i = 0; i < newArray.Length; i++) newArray.SetValue(Remap(newArray.GetValue(i), copies), i);
                    return newArray;
                case IList list:
                    IList newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(Remap(item, copies));
                    return newList;
                case IDictionary dictionary:
                    IDictionary newDictionary = (IDictionary)Activator.CreateInstance(value.GetType());
                    foreach (DictionaryEntry e in dictionary) newDictionary[e.Key] = e.Value;
                    return newDictionary;
                default:
                    return value;
            }
        }

        internal static void Destroy(GameObject go, float delay)
        {
            if (go != null) doomed.Add((go, Time.time + delay));
        }

        static void Kill(GameObject go)
        {
            // Destroyed objects are only unlinked and marked: their behaviours get no OnDisable or
            // OnDestroy, both of which Unity sends.
            if (go.destroyed) return;
            if (go.transform.parent == null) roots.Remove(go); else go.transform.parent.children.Remove(go.transform);
            foreach (GameObject g in go.Tree(true).ToList()) g.destroyed = true;
        }

        internal static void LoadLevel(string name)
        {
            Console.WriteLine("Loading scene " + name);
            sceneToLoad = name;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (body != null) Step(new Routine { owner = owner, body = body });
        }

        static void Step(Routine r)
        {
            routines.Remove(r);
            try
            {
                if (!r.body.MoveNext()) return;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"{r.owner.GetType().Name} coroutine: {e.GetType().Name}: {e.Message}");
                return;
            }
            r.endOfFrame = r.body.Current is WaitForEndOfFrame;
            r.until = Time.time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            r.frame = frames;
            r.setAtEnd = endOfFrame;
            routines.Add(r);
        }

        static void Resume(bool atEnd)
        {
            endOfFrame = atEnd;
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.dead) routines.Remove(r);
                else if (r.endOfFrame == atEnd && (r.frame < frames || atEnd && !r.setAtEnd) && r.until <= Time.time) Step(r);
            }
            endOfFrame = false;
        }

        // One frame of the player: Start, a fixed step with physics, Update, navigation, Invokes, coroutines, then the end of the frame.
        public static void Frame()
        {
            frames++;
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
            {
                if (mb.started || !Running(mb)) continue;
                mb.started = true;
                if (Send(mb, "Start") is IEnumerator body) StartCoroutine(mb, body);
            }
            // Exactly one fixed step of 0.02 seconds runs per frame, and none while the time scale
            // is 0; Unity runs as many FixedUpdate steps as elapsed time calls for, so some frames
            // get none and some several.
            if (Time.timeScale > 0)
            {
                Time.deltaTime = frameTime;
                foreach (MonoBehaviour mb in Live<MonoBehaviour>())
                    if (mb.started && Running(mb)) Send(mb, "FixedUpdate");
                PhysicsStep();
                Time.fixedTime += frameTime;
            }
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
                if (mb.started && Running(mb)) Send(mb, "Update");
            MoveAgents();
            foreach (Invocation i in invokes.ToList())
            {
                if (!invokes.Contains(i) || i.time > Time.time) continue;
                if (i.repeat < 0 || i.target.dead) invokes.Remove(i); else i.time += i.repeat;
                if (!i.target.dead) Send(i.target, i.method);
            }
            Resume(false);
            Resume(true);
            Settle();
            Input.NextFrame();
        }

        // The end of a frame or of a typed command: what was destroyed goes, and a scene asked for is loaded.
        public static void Settle()
        {
            foreach ((GameObject go, float time) d in doomed.ToList())
            {
                if (d.time > Time.time) continue;
                doomed.Remove(d);
                Kill(d.go);
            }
            if (sceneToLoad == null) return;
            string name = sceneToLoad;
            sceneToLoad = null;
            foreach (GameObject go in roots.ToList())
                if (!go.kept) Kill(go);
            List<GameObject> kept = roots.ToList();
            scenes[name]();
            foreach (GameObject go in roots.Except(kept).ToList())
                if (go.activeInHierarchy) Activate(go);
        }

        static void MoveAgents()
        {
            // Agents walk in a straight line toward the destination, face it at once and stop
            // stoppingDistance short, with no path around obstacles; Unity's agent follows a path
            // on the baked NavMesh and accelerates and turns gradually.
            foreach (NavMeshAgent agent in Live<NavMeshAgent>())
            {
                if (!agent.enabled || agent.destination == null) continue;
                Transform t = agent.transform;
                Vector3 way = agent.destination.Value - t.position;
                way.y = 0;
                if (way.magnitude > 0.01f) t.rotation = Quaternion.LookRotation(way);
                float step = Math.Min(agent.speed * Time.deltaTime, way.magnitude - agent.stoppingDistance);
                if (step > 0) t.position += way.normalized * step;
            }
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            return amin.x < bmax.x && amax.x > bmin.x && amin.y < bmax.y && amax.y > bmin.y && amin.z < bmax.z && amax.z > bmin.z;
        }

        static void PhysicsStep()
        {
            foreach (Rigidbody body in Live<Rigidbody>())
            {
                // Bodies here neither fall nor collide: velocity moves the body and loses a tenth
                // each step, while a Unity Rigidbody uses gravity and no drag by default and is
                // stopped by solid colliders.
                if (body.isKinematic) body.velocity = Vector3.zero;
                body.transform.position += body.velocity * frameTime;
                body.velocity *= 0.9f;
            }
            List<BoxCollider> boxes = Live<BoxCollider>();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if ((boxes[i].isTrigger || boxes[j].isTrigger) && Overlap(boxes[i], boxes[j])) now.Add((boxes[i], boxes[j]));
            foreach ((Collider a, Collider b) in now)
                Touch(a, b, contacts.Contains((a, b)) || contacts.Contains((b, a)) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach ((Collider a, Collider b) in contacts)
                if (!now.Contains((a, b)) && !now.Contains((b, a))) Touch(a, b, "OnTriggerExit");
            contacts = now;
        }

        static void Touch(Collider a, Collider b, string message)
        {
            foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
                foreach (MonoBehaviour mb in self.GetComponents<MonoBehaviour>())
                    if (mb.awoken && other.gameObject.activeInHierarchy && mb.gameObject.activeInHierarchy) Send(mb, message, other);
        }
    }

    public static class Physics
    {
        // Colliders that hold the ray's origin are not hit, as in Unity.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 d = ray.direction.normalized;
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z }, way = { d.x, d.y, d.z };
            // Only BoxCollider components can be hit.
            foreach (BoxCollider box in Engine.Live<BoxCollider>())
            {
                if ((layerMask & 1 << box.gameObject.layer) == 0) continue;
                Vector3 min = box.min, max = box.max;
                float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int k = 0; k < 3; k++)
                {
                    if (Math.Abs(way[k]) < 1e-7f)
                    {
                        if (origin[k] < lo[k] || origin[k] > hi[k]) far = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (lo[k] - origin[k]) / way[k], t2 = (hi[k] - origin[k]) / way[k];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > far || near < 0 || near > maxDistance || hitInfo.collider != null && near >= hitInfo.distance) continue;
                hitInfo = new RaycastHit { point = ray.origin + d * near, distance = near, collider = box };
            }
            return hitInfo.collider != null;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720, where Unity reports the real screen size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    // One finger, which is also the mouse: the host's press and release.
    public static class Input
    {
        static Touch touch;
        static bool touching, held;

        public static int touchCount => touching ? 1 : 0;
        public static Vector3 mousePosition => touch.position;

        public static Touch GetTouch(int index) => touch;
        /// <summary>
        /// The name is ignored, so any held press counts as every button; Unity reports the named
        /// button from its input settings.
        /// </summary>
        public static bool GetButton(string buttonName) => held;

        internal static void Press(float x, float y)
        {
            touch.phase = touching && touch.phase != TouchPhase.Ended ? TouchPhase.Moved : TouchPhase.Began;
            touch.position = new Vector2(x, y);
            touching = held = true;
        }

        internal static void Release()
        {
            if (touching) touch.phase = TouchPhase.Ended;
            held = false;
        }

        internal static void NextFrame()
        {
            if (touch.phase == TouchPhase.Began) touch.phase = TouchPhase.Moved;
            else if (touch.phase == TouchPhase.Ended) touching = false;
        }

        internal static void Reset()
        {
            touching = held = false;
            touch = default;
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Engine.LoadLevel(name);
        /// <summary>
        /// Only prints the address; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Opening URL " + url);
    }

    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            // Only prints the path and returns; on a handheld, Unity plays the movie full screen.
            Console.WriteLine("Playing movie " + path);
        }
    }

    // Kept in memory; Save writes PlayerPrefs.txt in the working folder, read back at the next start.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] pair = line.Split('=');
                if (pair.Length == 2 && int.TryParse(pair[1], out int value)) values[pair[0].Trim()] = value;
            }
        }
    }
}
