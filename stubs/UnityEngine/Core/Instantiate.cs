// Stand-in for Unity's Instantiate (engine not available here): deep copy of a GameObject tree with remapped references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>
        /// Nested [Serializable] class values are copied only while depth is below 8 here, and
        /// deeper ones stay shared with the original; Unity's serializer has its own nesting limit
        /// of 10 levels.
        /// </summary>
        private static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        // Copies the tree of original's GameObject (or the object itself if it is no GameObject/Component).
        // Fields of the copied components that point into the copied tree point at the copies; arrays, lists,
        // dictionaries and [Serializable] classes are copied too, so the copy shares no state with the original.
        internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation, Transform parent)
        {
            if (!original)
                throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject;
            if (source == null && original is Component)
                source = ((Component)original).gameObject;
            if (source == null)
            {
                Object copy = original.ShallowCopy();
                map[original] = copy;
                CopyFields(copy, map, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Transform src = source.transform;
            Vector3 pos = placed ? position : src.position;
            Quaternion rot = placed ? rotation : src.rotation;
            Vector3 scale = placed ? src.localScale : src.lossyScale;
            List<Component> made = new List<Component>();
            GameObject root = CloneTree(source, null, map, made);
            foreach (Component c in made)
            {
                if (!(c is Transform))
                    CopyFields(c, map, 0);
            }
            root.name = source.name + "(Clone)";
            Transform t = root.transform;
            t._localScale = scale;
            if (parent != null)
            {
                t._parent = parent;
                parent.children.Add(t);
            }
            t.position = pos;
            t.rotation = rot;
            if (deferring == 0)
                Refresh(root);
            return (Object)map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<Component> made)
        {
            GameObject go = (GameObject)source.ShallowCopy();
            go.components = new List<Component>();
            go.dontDestroyOnLoad = false;
            go.isPrefab = false;
            map[source] = go;
            objects.Add(go);
            foreach (Component c in source.components)
            {
                if (c.destroyed)
                    continue;
                Component copy = (Component)c.ShallowCopy();
                copy._gameObject = go;
                map[c] = copy;
                go.components.Add(copy);
                made.Add(copy);
                Transform t = copy as Transform;
                if (t != null)
                {
                    t.children = new List<Transform>();
                    t._parent = parent;
                    if (parent != null)
                        parent.children.Add(t);
                }
                MonoBehaviour b = copy as MonoBehaviour;
                if (b != null)
                {
                    b.awoken = b.live = b.started = false;
                    behaviours.Add(b);
                }
            }
            foreach (Transform child in source.transform.children)
            {
                if (!child.destroyed)
                    CloneTree(child.gameObject, go.transform, map, made);
            }
            return go;
        }

        private static void CopyFields(object obj, Dictionary<object, object> map, int depth)
        {
            for (Type t = obj.GetType(); t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string))
                        continue;
                    object v = f.GetValue(obj);
                    object copy = CopyValue(v, map, depth);
                    if (!ReferenceEquals(v, copy))
                        f.SetValue(obj, copy);
                }
            }
        }

        private static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null)
                return null;
            Type t = v.GetType();
            if (t.IsValueType || v is string || v is Delegate)
                return v;
            object known;
            if (map.TryGetValue(v, out known))
                return known;
            if (v is Object)
                return v;
            Array array = v as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                map[v] = copy;
                if (array.Rank == 1 && !t.GetElementType().IsValueType)
                {
                    for (int i = 0; i < copy.Length; i++)
                        copy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                map[v] = copy;
                foreach (object item in (IList)v)
                    copy.Add(CopyValue(item, map, depth));
                return copy;
            }
            if (v is IDictionary && t.GetConstructor(Type.EmptyTypes) != null)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(t);
                map[v] = copy;
                foreach (DictionaryEntry e in (IDictionary)v)
                    copy[CopyValue(e.Key, map, depth)] = CopyValue(e.Value, map, depth);
                return copy;
            }
            if (depth < 8 && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
            {
                object copy = memberwiseClone.Invoke(v, null);
                map[v] = copy;
                CopyFields(copy, map, depth + 1);
                return copy;
            }
            return v;
        }
    }
}
