// Stand-in for UnityEngine and TextMeshPro (not served by any registry): only the members
// that ItemsLeft, its example and tests call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Runs OnDestroy at once and leaves the object in place, unlike Unity, which defers
        /// destruction to the end of the frame and then removes the object.
        /// </summary>
        public static void Destroy(Object obj) => Call(obj, "OnDestroy");

        // The engine calls a component's Awake and OnDestroy messages, private or not.
        internal static void Call(object target, string message) =>
            target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, null);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        private readonly List<Transform> children = new();
        public void SetParent(Transform parent) => parent.children.Add(this);
        public Transform Find(string name) => children.FirstOrDefault(t => t.gameObject.name == name);
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public string name { get; }
        public Transform transform { get; }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text { get; set; } = "";
    }
}
