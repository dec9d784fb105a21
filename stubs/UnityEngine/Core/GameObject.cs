// Stand-in for UnityEngine's GameObject (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool dontDestroyOnLoad;
        internal bool isPrefab;

        /// <summary>
        /// Any string is kept as the tag here and also accepted by CompareTag, unlike Unity, which
        /// reports an error for a tag that is not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is kept as the layer here, unlike Unity, which rejects a layer outside 0 to 31
        /// with an error.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Transform t = new Transform();
            t.gameObject = this;
            components.Add(t);
            Engine.objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!_activeSelf || isPrefab)
                    return false;
                Transform p = transform.parent;
                return (object)p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            _activeSelf = value;
            Engine.Refresh(this);
        }

        // Unity 4: sets the state on this object and on every object below it.
        public void SetActiveRecursively(bool state)
        {
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.SetActiveRecursively(state);
            SetActive(state);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Rigidbody rigidbody
        {
            get { return GetComponent<Rigidbody>(); }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        // By name or by path ("A/B"); only active objects are found.
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.objects)
            {
                if (go.destroyed || go.name != parts[0] || !go.activeInHierarchy)
                    continue;
                if (parts.Length > 1 && go.transform.parent != null && name[0] == '/')
                    continue;
                if (parts.Length == 1)
                    return go;
                Transform t = go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                if (t != null && t.gameObject.activeInHierarchy)
                    return t.gameObject;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            return Engine.AddComponent(this, type);
        }

        /// <summary>
        /// Any T is searched for here, and a type that no component can be just gives its default,
        /// unlike Unity, which throws an ArgumentException when T is neither a Component nor an
        /// interface.
        /// </summary>
        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed)
                    return (T)(object)c;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                    return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed)
                    found.Add((T)(object)c);
            }
            return found.ToArray();
        }

        // Depth first, this object first; only active objects unless includeInactive.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children)
                Collect(child.gameObject, includeInactive, found);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t.gameObject.activeInHierarchy)
                {
                    T c = t.gameObject.GetComponent<T>();
                    if (c != null)
                        return c;
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Broadcast(this, methodName, parameter) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        private static bool Broadcast(GameObject go, string methodName, object parameter)
        {
            bool any = Engine.Send(go, methodName, parameter);
            foreach (Transform child in go.transform.children.ToArray())
                any |= Broadcast(child.gameObject, methodName, parameter);
            return any;
        }
    }
}
