// Stands a screen up as Unity would load it: a component's unset serialized references get blank
// objects of their declared types (view holders filled the same way), unset lists and strings empty.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public static class Stage
{
    /// <summary>A live object with the component, under the parent if one is given.</summary>
    public static T Make<T>(string name, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// A live object with the component, its unset fields filled before it wakes, as a loaded
    /// scene's objects are; setup may set what the job reads first.
    /// </summary>
    public static T Stand<T>(string name, Action<T> setup = null, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.SetActive(false);
        go.transform.SetParent(parent, false);
        T component = go.GetComponent<T>() ?? go.AddComponent<T>();
        Fill(component);
        if (setup != null)
        {
            setup(component);
        }
        go.SetActive(true);
        return component;
    }

    /// <summary>Fills the unset serialized fields of a component (or holder), then returns it.</summary>
    public static T Fill<T>(T target) where T : class
    {
        Transform parent = (target as Component) != null ? (target as Component).transform : null;
        Fill(target, parent, 0);
        return target;
    }

    static void Fill(object target, Transform parent, int depth)
    {
        for (Type t = target.GetType(); t != null && t.Assembly == typeof(GameContext).Assembly; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || IsSet(f.GetValue(target)))
                {
                    continue;
                }
                object value = Blank(f.FieldType, f.Name, parent, depth);
                if (value != null)
                {
                    f.SetValue(target, value);
                }
            }
        }
    }

    static bool IsSet(object value)
    {
        return value is UnityEngine.Object ? (UnityEngine.Object)value != null : value != null;
    }

    static object Blank(Type type, string name, Transform parent, int depth)
    {
        if (type == typeof(string))
        {
            return "";
        }
        if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            return type == typeof(GameObject) ? go : (object)(go.GetComponent(type) ?? go.AddComponent(type));
        }
        if (type.IsArray)
        {
            return Array.CreateInstance(type.GetElementType(), 0);
        }
        if (typeof(IList).IsAssignableFrom(type) && !type.IsAbstract)
        {
            return Activator.CreateInstance(type);
        }
        if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && depth < 3 && !typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            object holder = Activator.CreateInstance(type);
            Fill(holder, parent, depth + 1);
            return holder;
        }
        return null;
    }
}
