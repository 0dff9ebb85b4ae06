using System;
using System.Reflection;
using UnityEngine;

// The scene parts that several test files build alike; the files take them in with "using static Scene".
static class Scene
{
    // As the engine loads a component: every serialized field of a class type gets an object of
    // its defaults, every array is empty.
    public static T Serialized<T>(T obj, int depth)
    {
        foreach (FieldInfo f in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            if (f.GetValue(obj) != null || t == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(t) || depth > 4)
                continue;
            if (t.IsArray)
                f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
            else if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null)
                f.SetValue(obj, Serialized(Activator.CreateInstance(t), depth + 1));
        }
        return obj;
    }

    // Each object, transform or component a HUD script is given, blank.
    public static void Parts(Component script)
    {
        foreach (FieldInfo f in script.GetType().GetFields())
        {
            if (f.FieldType == typeof(GameObject))
                f.SetValue(script, new GameObject(f.Name));
            else if (f.FieldType == typeof(Transform))
                f.SetValue(script, new GameObject(f.Name).transform);
            else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
                f.SetValue(script, new GameObject(f.Name).AddComponent(f.FieldType));
        }
    }

    public static GameObject Hidden(string name, Component parent = null)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        return go;
    }
}
