using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What a Unity scene file does for the builders: objects with the game's own components, and the
/// inspector fields that no job sets filled with blank placeholders, as a saved scene never leaves
/// a serialized field null.
/// </summary>
public static class SceneKit
{
    /// <summary>How many blank entries an inspector array gets when no builder sets it.</summary>
    public const int ArrayLength = 10;

    /// <summary>A new object of the scene being built; Awake waits until the builder returns.</summary>
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        else
        {
            roots.Add(go);
        }
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>Fills the blank inspector fields of every object made since the last call; builders call it last.</summary>
    public static void Finish()
    {
        List<GameObject> made = new List<GameObject>(roots);
        roots.Clear();
        foreach (GameObject root in made)
        {
            foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
            {
                Fill(mb, mb.transform, 0);
            }
        }
    }

    static void Fill(object target, Transform owner, int depth)
    {
        for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!Serialized(f) || f.GetValue(target) != null)
                {
                    continue;
                }
                object value = Blank(f.FieldType, f.Name, owner, depth);
                if (value != null)
                {
                    f.SetValue(target, value);
                }
            }
        }
    }

    static bool Serialized(FieldInfo f)
    {
        if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)))
        {
            return false;
        }
        return f.IsPublic || f.IsDefined(typeof(SerializeField));
    }

    static object Blank(Type type, string name, Transform owner, int depth)
    {
        if (type == typeof(string))
        {
            return "";
        }
        if (type == typeof(GameObject))
        {
            return Obj(name, owner, false);
        }
        if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type.Assembly == typeof(GameObject).Assembly)
        {
            GameObject go = Obj(name, owner);
            return type == typeof(Transform) ? go.transform : go.AddComponent(type);
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
        {
            UnityEngine.Object blank = (UnityEngine.Object)Activator.CreateInstance(type);
            blank.name = name;
            return blank;
        }
        if (type.IsArray)
        {
            Type element = type.GetElementType();
            bool unityObject = typeof(UnityEngine.Object).IsAssignableFrom(element);
            Array array = Array.CreateInstance(element, unityObject ? ArrayLength : 0);
            for (int i = 0; i < array.Length; i++)
            {
                array.SetValue(Blank(element, name + i, owner, depth), i);
            }
            return array;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            return Activator.CreateInstance(type);
        }
        if (depth < 3 && type.IsClass && type.IsDefined(typeof(SerializableAttribute)) && type.GetConstructor(Type.EmptyTypes) != null
            && !typeof(Delegate).IsAssignableFrom(type))
        {
            object inner = Activator.CreateInstance(type);
            Fill(inner, owner, depth + 1);
            return inner;
        }
        return null;
    }
}
