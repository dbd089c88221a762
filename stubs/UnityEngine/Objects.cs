// Stand-in for the Unity engine: objects, components and behaviours, kept plain so that the game's
// scripts run without Unity. EngineLoop drives them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; } = "";

        /// <summary>A scene object named "name(Clone)" with copies of the original's components.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // An original that is not a GameObject throws on this cast; Unity also accepts a
            // component and clones its whole object.
            var source = (GameObject)(Object)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            copy.SetActive(source.activeSelf);
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            foreach (var component in source.components)
            {
                // MemberwiseClone keeps every reference of the original, so a copied script still
                // points at the original's objects; Unity remaps references inside the cloned
                // object to the clone.
                copy.components.Add(component.CopyTo(copy));
            }
            return (T)(Object)copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                // Removal is immediate, and the destroyed object never compares equal to null;
                // Unity destroys after the current Update loop, and a destroyed object then equals
                // null.
                EngineLoop.Remove(gameObject);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }

        /// <summary>Active scene objects, or the components of type T on them.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineLoop.scene.Where(o => o.activeSelf)
                .SelectMany(o => o.components.Prepend<Object>(o)).OfType<T>().ToArray();
        }

        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        /// <summary>A new object of the scene, as in Unity; EngineLoop.Asset makes it a prefab.</summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            EngineLoop.scene.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// The transform is not in components, so GetComponent&lt;Transform&gt;() gives null here,
        /// unlike Unity.
        /// </summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour behaviour)
            {
                behaviour.awoken = behaviour.started = false;
            }
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the routine to its first yield now; EngineLoop resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            EngineLoop.Resume(coroutine);
            return coroutine;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.invokes.Add(new EngineLoop.Invoke(this, methodName, Time.time + time, repeatRate));
        }

        public void CancelInvoke(string methodName)
        {
            EngineLoop.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resumeFrame;
        internal double resumeTime;
    }
}
