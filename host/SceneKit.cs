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

    /// <summary>
    /// Fills the blank inspector fields of every object made for the scenes so far. Builders call it
    /// once their own values are set; a second call fills only what is still blank.
    /// </summary>
    public static void Finish()
    {
        roots.RemoveAll(go => go == null);
        foreach (GameObject root in roots.ToArray())
        {
            foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
            {
                Fill(mb, mb.transform, 0);
            }
        }
    }

    /// <summary>
    /// Registers with a pool every object that the components under the roots hold in a field, as the
    /// scene's pool lists the prefabs that the code spawns by name.
    /// </summary>
    public static void Targets(Pool pool, params GameObject[] roots)
    {
        List<Pool.TargetClass> targets = new List<Pool.TargetClass>(pool._Targets ?? new Pool.TargetClass[0]);
        HashSet<string> names = new HashSet<string>();
        foreach (Pool.TargetClass t in targets)
        {
            names.Add(t.Obj.name);
        }
        foreach (GameObject root in roots)
        {
            foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
            {
                Collect(mb, targets, names, 0);
            }
        }
        pool._Targets = targets.ToArray();
    }

    static void Collect(object value, List<Pool.TargetClass> targets, HashSet<string> names, int depth)
    {
        if (value is GameObject go)
        {
            if (names.Add(go.name))
            {
                Pool.TargetClass target = new Pool.TargetClass();
                target.Obj = go;
                target.isUInumber = go.GetComponent<UINumber>() != null;
                target.isSlide = go.GetComponent<UnityEngine.UI.Slider>() != null;
                target.isBullet = go.GetComponent<SkillBullet>() != null;
                targets.Add(target);
            }
            return;
        }
        if (value is IList list && depth < 4)
        {
            foreach (object item in list)
            {
                Collect(item, targets, names, depth + 1);
            }
            return;
        }
        if (value == null || depth > 3 || value is UnityEngine.Object && !(value is MonoBehaviour) || value is string || value.GetType().IsPrimitive)
        {
            return;
        }
        if (value is MonoBehaviour ? depth > 0 : !value.GetType().IsDefined(typeof(SerializableAttribute)))
        {
            return;
        }
        for (Type t = value.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (Serialized(f))
                {
                    Collect(f.GetValue(value), targets, names, depth + 1);
                }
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
        if (type == typeof(AnimationCurve))
        {
            return new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && !type.IsAbstract
            && type.GetConstructor(Type.EmptyTypes) != null)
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
