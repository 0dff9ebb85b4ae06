using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses instances of Resources prefabs and of HUD widget prefabs. A freed object waits,
/// inactive, under the pool's folder until it is allocated again; ReleaseAll destroys them all.
/// </summary>
public class ObjectPool
{
    private static ObjectPool sInstance;

    // The HUD root that HUD widgets are allocated under; set by HUDManager while a HUD exists.
    public static GameObject mHud;

    protected GameObject mFolder;
    protected Dictionary<object, List<GameObject>> mFree = new Dictionary<object, List<GameObject>>();
    protected Dictionary<GameObject, object> mKeys = new Dictionary<GameObject, object>();

    public static ObjectPool sGetInstance()
    {
        if (sInstance == null)
        {
            sInstance = new ObjectPool();
        }
        return sInstance;
    }

    public void Init()
    {
        if (mFolder == null)
        {
            mFolder = new GameObject("ObjectPool");
            Object.DontDestroyOnLoad(mFolder);
        }
    }

    public GameObject Allocate(string path)
    {
        return Allocate(path, true);
    }

    // inFolder false takes the object out of the pool's folder.
    public GameObject Allocate(string path, bool inFolder)
    {
        GameObject go = Take(path);
        if (go == null)
        {
            go = (GameObject)Object.Instantiate(Resources.Load(path));
            mKeys[go] = path;
            go.transform.parent = mFolder != null ? mFolder.transform : null;
        }
        if (!inFolder)
        {
            go.transform.parent = null;
        }
        go.SetActive(true);
        return go;
    }

    public GameObject Allocate(string path, Vector3 position, Quaternion rotation)
    {
        GameObject go = Allocate(path, false);
        go.transform.position = position;
        go.transform.rotation = rotation;
        return go;
    }

    public void PreAllocate(string path, int count)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject go = (GameObject)Object.Instantiate(Resources.Load(path));
            mKeys[go] = path;
            Deallocate(go);
        }
    }

    public void VFXPreAllocate(string path, int count)
    {
        PreAllocate(path, count);
    }

    public void Deallocate(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        go.SetActive(false);
        VFXDeallocate(go);
    }

    // Effects come back as they are: VFXManager decides whether they are deactivated.
    public void VFXDeallocate(GameObject go)
    {
        object key;
        if (!mKeys.TryGetValue(go, out key))
        {
            Object.Destroy(go);
            return;
        }
        go.transform.parent = mFolder != null ? mFolder.transform : null;
        List<GameObject> list;
        if (!mFree.TryGetValue(key, out list))
        {
            list = new List<GameObject>();
            mFree[key] = list;
        }
        if (!list.Contains(go))
        {
            list.Add(go);
        }
    }

    public GameObject HUDAllocate(GameObject prefab)
    {
        GameObject go = Take(prefab);
        if (go == null)
        {
            go = (GameObject)Object.Instantiate(prefab);
            mKeys[go] = prefab;
        }
        go.transform.parent = mHud != null ? mHud.transform : null;
        go.SetActive(true);
        return go;
    }

    public void HUDDeallocate(GameObject go)
    {
        Deallocate(go);
    }

    public void ReleaseAll()
    {
        foreach (List<GameObject> list in mFree.Values)
        {
            foreach (GameObject go in list)
            {
                mKeys.Remove(go);
                if (go != null)
                {
                    Object.Destroy(go);
                }
            }
        }
        mFree.Clear();
    }

    // A free copy for the key; copies destroyed meanwhile (with their scene or HUD) are dropped.
    protected GameObject Take(object key)
    {
        List<GameObject> list;
        if (mFree.TryGetValue(key, out list))
        {
            while (list.Count > 0)
            {
                GameObject go = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
                if (go != null)
                {
                    return go;
                }
            }
        }
        return null;
    }
}
