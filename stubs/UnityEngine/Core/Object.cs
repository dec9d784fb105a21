// Stand-in for UnityEngine's Object (engine not available here): naming, destroyed-as-null, Instantiate, Destroy, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string _name = "";

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        public int GetInstanceID()
        {
            // The ID here is the runtime's identity hash, which two live objects can share, unlike
            // Unity's instance IDs, which are unique among loaded objects.
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // By reference (a destroyed object also equals null), so lists and dictionaries of objects stay exact.
        public override bool Equals(object other)
        {
            return other == null ? destroyed : ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return GetInstanceID();
        }

        private static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
                return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static Object Instantiate(Object original)
        {
            return Engine.Clone(original, false, Vector3.zero, Quaternion.identity, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Clone(original, true, position, rotation, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Engine.Clone(original, true, position, rotation, parent);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original, false, Vector3.zero, Quaternion.identity, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Engine.Clone(original, true, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Engine.Clone(original, true, position, rotation, parent);
        }

        // Takes effect at the end of the frame (or t seconds of scaled time later).
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj)
                Engine.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj)
                Engine.DestroyNow(obj);
        }

        // Only root GameObjects are kept (as in Unity 5); a component stands for its GameObject.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
                go = ((Component)target).gameObject;
            // A GameObject that has a parent is ignored here without any message, while Unity logs
            // a warning that DontDestroyOnLoad only works for root GameObjects.
            if (go != null && go.transform.parent == null)
                go.dontDestroyOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        // Only objects active in the hierarchy, and only enabled Behaviours.
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    found.Add(go);
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c) && !c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled))
                        found.Add(c);
                }
            }
            return found.ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] all = FindObjectsOfType(typeof(T));
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++)
                result[i] = (T)all[i];
            return result;
        }
    }
}
