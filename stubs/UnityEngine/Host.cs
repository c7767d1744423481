// Stand-in for the Unity engine: the host calls (not the engine's API) and the frame loop they drive.
// Messages are found by name on each script's class; one that throws is logged and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public const float FixedStep = 0.02f;

        // Exceptions thrown by messages, in the order they happened.
        public static readonly List<Exception> Errors = new List<Exception>();

        // Type, message and throwing method of the errors already written to stderr.
        static HashSet<(Type, string, MethodBase)> written = new HashSet<(Type, string, MethodBase)>();

        public static bool QuitRequested => Application.quitRequested;

        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<Repeat> invokes = new List<Repeat>();
        static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();
        static double realTime;
        static double fixedTime;
        static double gameTime;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public double until;
            public int frame;
        }

        internal class Repeat
        {
            public MonoBehaviour owner;
            public string method;
            public float next;
            public float rate;
        }

        // Takes the object and its children out of the scene, to be copied by Instantiate.
        public static void KeepAsPrefab(GameObject prefab)
        {
            scene.RemoveAll(g => prefab.GetComponentsInChildren<Transform>().Contains(g.transform));
        }

        public static void HoldButton(string button, bool held)
        {
            if (held)
            {
                Input.buttons.Add(button);
            }
            else
            {
                Input.buttons.Remove(button);
            }
        }

        public static void SetAxis(string axis, float value)
        {
            Input.axes[axis] = value;
        }

        // GetKeyDown answers true during the next frame only.
        public static void PressKey(KeyCode key)
        {
            Input.keysDown.Add(key);
        }

        // The build's scenes, by build index.
        public static void SetScenes(params string[] names)
        {
            SceneManager.buildScenes = names;
        }

        // Empties the scene and resets time, input, errors and quitting, as between two runs.
        public static void Reset()
        {
            ClearScene();
            destroyQueue.Clear();
            contacts.Clear();
            Errors.Clear();
            written.Clear();
            Input.buttons.Clear();
            Input.axes.Clear();
            Input.keysDown.Clear();
            Time.time = 0f;
            Time.timeScale = 1f;
            AudioListener.volume = 1f;
            realTime = fixedTime = gameTime = 0;
            Application.quitRequested = false;
        }

        internal static void ClearScene()
        {
            scene.ToArray().ForEach(g => g.DestroyNow());
            routines.Clear();
            invokes.Clear();
        }

        // Runs frames of dt real seconds until the given real seconds have passed or quitting was asked.
        public static void Run(float seconds, float dt = FixedStep)
        {
            for (double end = realTime + seconds - dt / 2; realTime < end && !QuitRequested;)
            {
                Step(dt);
            }
        }

        // One frame of dt real seconds. Time.time is the time at the frame's start, as in the engine.
        public static void Step(float dt = FixedStep)
        {
            Time.deltaTime = dt * Time.timeScale;
            scene.ToArray().ForEach(Wake);
            while (fixedTime + FixedStep <= gameTime + 1e-6)
            {
                fixedTime += FixedStep;
                Time.deltaTime = FixedStep;
                SendAll("FixedUpdate");
                PhysicsStep();
            }
            Time.deltaTime = dt * Time.timeScale;
            // Only FixedUpdate and Update are sent in a frame; unlike Unity, no LateUpdate is ever
            // sent.
            SendAll("Update");
            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (r.wait == null ? r.frame < frame : r.until <= (r.wait is WaitForSeconds ? Time.time : realTime))
                {
                    Advance(r);
                }
            }
            foreach (Repeat r in invokes.ToArray())
            {
                if (!r.owner)
                {
                    invokes.Remove(r);
                }
                else if (r.owner.gameObject.activeInHierarchy && Time.time >= r.next)
                {
                    r.next += r.rate;
                    Send(r.owner, r.method);
                }
            }
            UpdateVisibility();
            foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToArray())
            {
                destroyQueue.Remove(d);
                d.obj.DestroyNow();
            }
            Input.keysDown.Clear();
            frame++;
            realTime += dt;
            Time.time = (float)(gameTime += dt * Time.timeScale);
        }

        // Awake runs once for each script of an object that is active in the scene.
        internal static void Wake(GameObject go)
        {
            if (!scene.Contains(go) || !go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray())
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            go.transform.children.ToArray().ForEach(c => Wake(c.gameObject));
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return scene.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());
        }

        // Every pending Start runs before the scripts' FixedUpdate or Update.
        static void SendAll(string message)
        {
            foreach (MonoBehaviour b in Live().Where(b => !b.started))
            {
                if (b && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Live())
            {
                if (b && b.enabled && b.gameObject.activeInHierarchy)
                {
                    Send(b, message);
                }
            }
        }

        internal static void Advance(Routine r)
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
                Log(e);
                return;
            }
            r.wait = r.body.Current;
            r.frame = frame;
            r.until = r.wait is WaitForSeconds s ? Time.time + s.seconds : r.wait is WaitForSecondsRealtime rt ? realTime + rt.seconds : 0;
        }

        static void Send(MonoBehaviour target, string message, object argument = null)
        {
            var key = (target.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                method = methods[key] = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(target, method.GetParameters().Length == 1 ? new[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
            }
        }

        // Every error is kept; stderr gets each distinct one once.
        static void Log(Exception e)
        {
            if (written.Add((e.GetType(), e.Message, e.TargetSite)))
            {
                Console.Error.WriteLine(e);
            }
            Errors.Add(e);
        }

        static void SendToObject(GameObject go, string message, object argument)
        {
            go.components.OfType<MonoBehaviour>().ToArray().ForEach(b => Send(b, message, argument));
        }

        static Rigidbody2D Body(Collider2D c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                if (t.gameObject.GetComponent<Rigidbody2D>() is Rigidbody2D body)
                {
                    return body;
                }
            }
            return null;
        }

        // Circles meet where one of them has a body and the bodies differ; triggers enter, stay and exit.
        static void PhysicsStep()
        {
            // Every enabled collider is treated as a circle of its radius, measured in x and y
            // only. Solid contacts get OnCollisionEnter2D alone, whereas Unity also sends
            // OnCollisionStay2D and OnCollisionExit2D. This step also does not push overlapping
            // bodies apart as Unity's solver does.
            Collider2D[] colliders = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToArray();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D bodyA = Body(a), bodyB = Body(b);
                    Vector3 d = Centre(a) - Centre(b);
                    if ((bodyA == null && bodyB == null) || bodyA == bodyB || new Vector3(d.x, d.y, 0).magnitude > a.radius + b.radius)
                    {
                        continue;
                    }
                    var key = (a, b);
                    touching.Add(key);
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (contacts.TryAdd(key, trigger))
                    {
                        if (trigger)
                        {
                            SendToObject(a.gameObject, "OnTriggerEnter2D", b);
                            SendToObject(b.gameObject, "OnTriggerEnter2D", a);
                        }
                        else
                        {
                            Vector3 point = Centre(a) - d * (a.radius / (a.radius + b.radius));
                            var contact = new[] { new ContactPoint2D { point = point } };
                            SendToObject(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject, contacts = contact });
                            SendToObject(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject, contacts = contact });
                        }
                    }
                    else if (trigger)
                    {
                        SendToObject(a.gameObject, "OnTriggerStay2D", b);
                        SendToObject(b.gameObject, "OnTriggerStay2D", a);
                    }
                }
            }
            foreach (var pair in contacts.Where(p => !touching.Contains(p.Key)).ToArray())
            {
                contacts.Remove(pair.Key);
                var (a, b) = pair.Key;
                if (pair.Value)
                {
                    if (a)
                    {
                        SendToObject(a.gameObject, "OnTriggerExit2D", b);
                    }
                    if (b)
                    {
                        SendToObject(b.gameObject, "OnTriggerExit2D", a);
                    }
                }
            }
        }

        static Vector3 Centre(Collider2D c) => c.transform.position + c.transform.rotation * c.offset;

        // A renderer is visible while its position lies in an active camera's view.
        static void UpdateVisibility()
        {
            // Visibility is judged from the transform position rather than the renderer's bounds,
            // and only OnBecameVisible is sent; Unity also sends OnBecameInvisible, which never
            // comes here.
            Camera[] cameras = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled).ToArray();
            foreach (Renderer r in scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Renderer>()).ToArray())
            {
                bool visible = r.enabled && cameras.Any(c => c.Sees(r.transform.position));
                if (visible && !r.isVisible)
                {
                    SendToObject(r.gameObject, "OnBecameVisible", null);
                }
                r.isVisible = visible;
            }
        }

        static void ForEach<T>(this T[] items, Action<T> action) => Array.ForEach(items, action);
    }
}
