// Stand-in for the game: Unity as its Il2Cpp interop shows it, TextMeshPro and LocalPlayer. A list of objects is the world.
using System.Collections;
using UnityEngine;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public T Cast<T>() where T : Object => (T)this;

        public static T[] FindObjectsOfType<T>() where T : Component => GameObject.World.SelectMany(o => o.components.OfType<T>()).ToArray();

        /// <summary>
        /// Clones nothing but the name, unlike Unity, which copies components and children.
        /// </summary>
        public static GameObject Instantiate(GameObject original) => new(original.name + "(Clone)");

        /// <summary>
        /// Removes at once and leaves children in the world, unlike Unity, which destroys them too
        /// at frame end.
        /// </summary>
        public static void Destroy(GameObject gameObject)
        {
            gameObject.transform.SetParent(null, true);
            GameObject.World.Remove(gameObject);
        }
    }

    public class GameObject : Object
    {
        public static readonly List<GameObject> World = [];
        internal readonly List<Component> components = [];

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            World.Add(this);
        }

        public Transform transform { get; }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
    }

    public class Transform : Component, IEnumerable<Object>
    {
        readonly List<Object> children = [];
        Transform parent;

        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new(1, 1, 1);

        /// <summary>
        /// Positions never follow the parent and worldPositionStays is ignored, unlike Unity.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }

        public IEnumerator<Object> GetEnumerator() => children.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class MeshRenderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static float Distance(Vector3 a, Vector3 b) => System.Numerics.Vector3.Distance(new(a.x, a.y, a.z), new(b.x, b.y, b.z));

        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x}, {y}, {z})";
    }
}

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        MidlineLeft
    }
}

namespace TheForest.Utils
{
    public static class LocalPlayer
    {
        public static GameObject GameObject { get; set; }
    }
}
