// Stand-in for the Unity engine: the frame loop that Unity runs and a host calls here, one frame at a
// time. Messages (Awake, Start, Update, OnTriggerEnter/Exit, invoked methods) are found by name.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal sealed record Invoke(MonoBehaviour owner, string method, double next, float rate)
        {
            public double next { get; set; } = next;
        }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static int frame;

        /// <summary>Every build index that SceneManager.LoadScene has loaded since Reset, in order.</summary>
        public static List<int> LoadedScenes { get; } = new List<int>();
        /// <summary>Set once Application.Quit is called.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Starts a new run: an empty scene at build index 0, time 0, no saved PlayerPrefs.</summary>
        public static void Reset()
        {
            scene.Clear();
            coroutines.Clear();
            invokes.Clear();
            contacts.Clear();
            LoadedScenes.Clear();
            PlayerPrefs.DeleteAll();
            Input.pressed.Clear();
            QuitRequested = false;
            XR.XRSettings.enabled = false;
            SceneManagement.SceneManager.Reset();
            Time.time = Time.deltaTime = 0;
            Time.elapsed = 0;
            frame = 0;
        }

        /// <summary>Takes a new object out of the scene: an asset, such as a prefab.</summary>
        public static GameObject Asset(GameObject gameObject)
        {
            scene.Remove(gameObject);
            return gameObject;
        }

        /// <summary>Runs one frame of the given length.</summary>
        public static void RunFrame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.elapsed += deltaTime;
            Time.time = (float)Time.elapsed;
            // Awake waits for the next frame here, together with Start; Unity calls Awake as soon
            // as an active object gets the component.
            foreach (var behaviour in Behaviours().Where(b => !b.awoken))
            {
                if (Live(behaviour))
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
            }
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                if (Live(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            Physics.Step();
            foreach (var behaviour in Behaviours().Where(b => b.started))
            {
                Send(behaviour, "Update");
            }
            foreach (var coroutine in coroutines.ToList())
            {
                if (!Live(coroutine.owner))
                {
                    coroutines.Remove(coroutine);
                }
                else if (frame >= coroutine.resumeFrame && Time.elapsed >= coroutine.resumeTime)
                {
                    Resume(coroutine);
                }
            }
            foreach (var invoke in invokes.ToList())
            {
                if (Live(invoke.owner) && Time.elapsed >= invoke.next)
                {
                    invoke.next += invoke.rate;
                    Send(invoke.owner, invoke.method);
                }
            }
            foreach (var component in ActiveComponents().ToList())
            {
                (component as Animator)?.Advance(deltaTime);
                (component as AudioSource)?.Advance(deltaTime);
            }
            Input.pressed.Clear();
            // The new scene's objects are never made: the old objects go and only the build index
            // is recorded.
            if (SceneManagement.SceneManager.TakePending() is int buildIndex)
            {
                foreach (var gameObject in scene.ToList())
                {
                    Remove(gameObject);
                }
                coroutines.Clear();
                invokes.Clear();
                contacts.Clear();
                LoadedScenes.Add(buildIndex);
            }
        }

        internal static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            scene.Remove(gameObject);
        }

        internal static void Resume(Coroutine coroutine)
        {
            coroutines.Remove(coroutine);
            if (!coroutine.routine.MoveNext())
            {
                return;
            }
            coroutine.resumeFrame = frame + 1;
            coroutine.resumeTime = coroutine.routine.Current is WaitForSeconds wait ? Time.elapsed + wait.seconds : 0;
            coroutines.Add(coroutine);
        }

        /// <summary>The components of the scene's active objects.</summary>
        static IEnumerable<Component> ActiveComponents() => scene.Where(o => o.activeSelf).SelectMany(o => o.components);

        internal static IEnumerable<Collider> Colliders() => ActiveComponents().OfType<Collider>();

        internal static bool Live(Component component) =>
            component.gameObject.activeSelf && !component.gameObject.destroyed
            && component.gameObject.components.Contains(component);

        internal static void Send(Component target, string message, params object[] args)
        {
            if (target is MonoBehaviour behaviour && Live(behaviour))
            {
                var method = behaviour.GetType().GetMethod(message,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // DoNotWrapExceptions lets a script's exception escape RunFrame and end the frame
                // there; Unity logs it and goes on with the other scripts.
                method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null,
                    method.GetParameters().Length == 0 ? null : args, null);
            }
        }

        internal static void Contacts(HashSet<(Collider, Collider)> now)
        {
            foreach (var (a, b) in now.Where(p => !contacts.Contains(p)).ToList())
            {
                SendAll(a.gameObject, "OnTriggerEnter", b);
                SendAll(b.gameObject, "OnTriggerEnter", a);
            }
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p) && Live(p.Item1) && Live(p.Item2)).ToList())
            {
                SendAll(a.gameObject, "OnTriggerExit", b);
                SendAll(b.gameObject, "OnTriggerExit", a);
            }
            contacts = now;
        }

        static void SendAll(GameObject gameObject, string message, Collider other)
        {
            foreach (var component in gameObject.components.ToList())
            {
                Send(component, message, other);
            }
        }

        static List<MonoBehaviour> Behaviours() => ActiveComponents().OfType<MonoBehaviour>().ToList();
    }
}
