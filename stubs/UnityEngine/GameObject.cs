// Stand-in for the Unity engine's GameObject (UnityEngine): the scene object holding a Transform and components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset, keep;

        /// <summary>
        /// Any string is accepted as a tag, unlike Unity, which throws for a tag not defined in the
        /// project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        /// <summary>A new active root: in the scene, or in the asset being built by Engine.AddPrefab.</summary>
        public GameObject(string name)
        {
            this.name = name;
            asset = Engine.assetDepth > 0;
            transform = new Transform(this);
            components.Add(transform);
            if (!asset) Engine.roots.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy); } }
        /// <summary>Active, alive and in the scene (not part of a prefab asset).</summary>
        internal bool Live { get { return !destroyed && activeInHierarchy && !transform.root.gameObject.asset; } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Sync(this);
        }


        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, list);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>On a live object the new behaviour gets Awake and OnEnable at once.</summary>
        public Component AddComponent(Type componentType)
        {
            Component c = Attach((Component)Activator.CreateInstance(componentType, true));
            if (c is MonoBehaviour b) Engine.Sync(new List<MonoBehaviour> { b });
            return c;
        }

        internal Component Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            return c;
        }

        /// <summary>Calls the method of that name (any visibility, 0 or 1 parameter) on every component.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in components.ToArray()) received |= Engine.Send(c, methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>The first active scene object of that name.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject root in Engine.roots.ToArray())
            {
                GameObject found = FindIn(root, name);
                if (found is not null) return found;
            }
            return null;
        }

        /// <summary>
        /// Matches the whole name only; Unity also reads a name containing '/' as a hierarchy path,
        /// which this does not.
        /// </summary>
        static GameObject FindIn(GameObject go, string name)
        {
            if (!go.active) return null;
            if (go.name == name) return go;
            foreach (Transform child in go.transform.children)
            {
                GameObject found = FindIn(child.gameObject, name);
                if (found is not null) return found;
            }
            return null;
        }
    }
}
