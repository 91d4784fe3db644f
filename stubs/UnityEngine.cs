// Stand-in for the Unity engine, which can't be had here: only the members that the plugin, the
// start and the tests call, run as the engine runs them, with RunFrame in place of the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags
    {
        HideAndDontSave = 61
    }

    public class Object
    {
        public virtual string name { get; set; }
        public HideFlags hideFlags;

        /// <summary>
        /// Clones the object's whole hierarchy with its components under the given parent.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject clone = new GameObject(original.name);
            clone.transform.parent = parent;
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localRotation = original.transform.localRotation;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                clone.Add((Component)component.MemberwiseClone());
            }
            foreach (Transform child in original.transform)
            {
                Instantiate(child.gameObject, clone.transform);
            }
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
        }

        public Transform transform => (Transform)components[0];

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        public T[] GetComponentsInChildren<T>() => transform.Descendants().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                MonoBehaviour.live.Add(behaviour);
                behaviour.Call("Awake");
            }
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponentInParent<T>() where T : Component => gameObject.components.OfType<T>().FirstOrDefault() ?? transform.parent?.GetComponentInParent<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform root => parent == null ? this : parent.root;

        public IEnumerator GetEnumerator() => children.GetEnumerator();

        internal IEnumerable<Transform> Descendants() => new[] { this }.Concat(children.SelectMany(c => c.Descendants()));
    }

    public class MonoBehaviour : Component
    {
        internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        private bool started;

        /// <summary>
        /// Runs one frame of the player loop: Start once before a behaviour's first Update, then Update.
        /// </summary>
        public static void RunFrame()
        {
            foreach (MonoBehaviour behaviour in live.ToList())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
                behaviour.Call("Update");
            }
        }

        internal void Call(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    public class Renderer : Component
    {
        private Material ownMaterial;

        public bool enabled = true;
        public Material sharedMaterial;

        /// <summary>
        /// On first read gives the renderer its own copy of the shared material.
        /// </summary>
        public Material material
        {
            get
            {
                if (ownMaterial == null && sharedMaterial != null)
                {
                    ownMaterial = sharedMaterial = new Material(sharedMaterial);
                }
                return ownMaterial;
            }
        }
    }

    public class Material : Object
    {
        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source) : this(source.shader)
        {
        }
    }

    public class Shader : Object
    {
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString() => $"({x:F3}, {y:F3}, {z:F3})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        /// <summary>
        /// The rotation by z degrees about the z axis, then x about the x axis, then y about the y axis.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            double h = Math.PI / 360;
            double cx = Math.Cos(x * h), sx = Math.Sin(x * h);
            double cy = Math.Cos(y * h), sy = Math.Sin(y * h);
            double cz = Math.Cos(z * h), sz = Math.Sin(z * h);
            return new Quaternion
            {
                x = (float)(cy * sx * cz + sy * cx * sz),
                y = (float)(sy * cx * cz - cy * sx * sz),
                z = (float)(cy * cx * sz - sy * sx * cz),
                w = (float)(cy * cx * cz + sy * sx * sz)
            };
        }
    }

    public class AssetBundle : Object
    {
        private string[] assetNames;

        /// <summary>
        /// Reads a bundle file that lists the names of the prefabs it holds, one a line.
        /// </summary>
        public static AssetBundle LoadFromFile(string path) => new AssetBundle { assetNames = File.ReadAllLines(path) };

        /// <summary>
        /// Gives the named prefab, a model with a renderer, or null when the bundle does not hold it.
        /// </summary>
        public T LoadAsset<T>(string name) where T : Object
        {
            if (!assetNames.Contains(name))
            {
                return null;
            }
            GameObject prefab = new GameObject(name);
            prefab.AddComponent<Renderer>().sharedMaterial = new Material(new Shader { name = "Standard" });
            return prefab as T;
        }
    }
}
