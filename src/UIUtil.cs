using UnityEngine;

/// <summary>
/// Child and component look-ups that give null instead of throwing when something is missing.
/// </summary>
public class UIUtil
{
    // path may name a grandchild, e.g. "Bar/LeveNumLabel".
    public static GameObject FindChild(GameObject parent, string path)
    {
        Transform child = parent.transform.Find(path);
        return child != null ? child.gameObject : null;
    }

    public static T FindComponent<T>(GameObject go) where T : Component
    {
        return go != null ? go.GetComponent<T>() : null;
    }

    public static T FindInChild<T>(GameObject parent, string path) where T : Component
    {
        return FindComponent<T>(FindChild(parent, path));
    }
}
