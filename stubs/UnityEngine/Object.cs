// Stand-in for the Unity engine, which is not rebuilt: objects, components and frames, plainly.
// Only the members that src/ calls are here, plus Frames.Run, which does the player loop's part.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Takes a component off its GameObject, or a GameObject with its components out of the frames.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                GameObject.s_Live.Remove(gameObject);
                foreach (Component component in gameObject.m_Components.ToList())
                    Destroy(component);
            }
            else if (obj is Component component && component.gameObject != null)
            {
                component.gameObject.m_Components.Remove(component);
                component.gameObject = null;
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool m_Started;

        /// <summary>
        /// Calls Awake, Start or Update, whichever the script declares, as Unity does.
        /// </summary>
        internal void Call(string message)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(this, null);
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 position;
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> s_Live = new List<GameObject>();
        internal readonly List<Component> m_Components = new List<Component>();

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            s_Live.Add(this);
        }

        public T GetComponent<T>() where T : Component
        {
            return m_Components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Adds the component and calls its Awake at once.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            m_Components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }
    }

    /// <summary>
    /// Not Unity's API: the stand-in's own player loop, which a host calls to run frames.
    /// </summary>
    public static class Frames
    {
        /// <summary>
        /// Runs one frame: Time moves on, each live MonoBehaviour gets Start once and then Update,
        /// and each playing AudioSource moves its time on.
        /// </summary>
        public static void Run(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour behaviour in GameObject.s_Live.ToList().SelectMany(g => g.m_Components.OfType<MonoBehaviour>().ToList()))
            {
                if (behaviour.gameObject == null)
                    continue;
                if (!behaviour.m_Started)
                {
                    behaviour.m_Started = true;
                    behaviour.Call("Start");
                }
                if (behaviour.gameObject != null)
                    behaviour.Call("Update");
            }
            foreach (AudioSource source in GameObject.s_Live.SelectMany(g => g.m_Components.OfType<AudioSource>()))
                source.Advance(deltaTime);
        }
    }
}
