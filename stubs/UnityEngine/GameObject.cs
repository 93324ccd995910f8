// Stand-in for the Unity engine: objects, components and SendMessage, as the game's scripts use them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        // No scenes are loaded here, so every object outlives a scene change already.
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        private static readonly List<GameObject> scene = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();

        public string name;

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name)
        {
            return scene.FirstOrDefault(x => x.name == name);
        }

        /// <summary>Calls the method of that name on every component that has it, as a native plug-in's UnitySendMessage does.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var component in components)
            {
                // Finds public methods only; Unity's SendMessage also calls private ones.
                component.GetType().GetMethod(methodName)?.Invoke(component, new[] { value });
            }
        }
    }
}
