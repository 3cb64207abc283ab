/*
 * Caches assets loaded from Resources by path in one static dictionary. LoadResBundle preloads a
 * list into the cache and calls its callback before its first yield, so it all happens inside the
 * caller's StartCoroutine call. ReleaseRes drops entries and unloads any that are not GameObjects.
 * ReleaseAllRes only forgets the cache.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void LoadAssetBundle_Callback();

public class ResourceMgr
{
    static Dictionary<string, Object> s_ResDic = new Dictionary<string, Object>();

    public static IEnumerator LoadResBundle(List<string> resList, LoadAssetBundle_Callback callback, bool isGroup = false, bool resbundle = false)
    {
        for (int i = 0; i < resList.Count; i++)
        {
            GetRes<GameObject>(resList[i], true);
        }
        if (callback != null)
        {
            callback();
        }
        yield break;
    }

    public static IEnumerator LoadResBundleStatic(List<string> resList, LoadAssetBundle_Callback callback)
    {
        return LoadResBundle(resList, callback);
    }

    /// <summary>
    /// Checks the cache first; a miss or a wrong type falls back to Resources.Load, which returns
    /// null for a missing path. Only non-null results are cached, and only when isCache is true.
    /// </summary>
    public static T GetRes<T>(string path, bool isCache) where T : Object
    {
        Object res;
        s_ResDic.TryGetValue(path, out res);
        T t = res as T;
        if (t == null)
        {
            t = Resources.Load<T>(path);
            if (isCache && t != null)
            {
                s_ResDic[path] = t;
            }
        }
        return t;
    }

    /// <summary>
    /// parent must be non-null; with isInitPos the clone is reset to the parent's origin, with
    /// identity rotation and unit scale.
    /// </summary>
    public static GameObject CreateObject(GameObject prefab, string name, GameObject parent, bool isInitPos)
    {
        GameObject obj = Object.Instantiate(prefab) as GameObject;
        obj.name = name;
        obj.transform.parent = parent.transform;
        if (isInitPos)
        {
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localScale = Vector3.one;
        }
        return obj;
    }

    public static void ReleaseRes(List<string> resList)
    {
        for (int i = 0; i < resList.Count; i++)
        {
            ReleaseRes(resList[i], true);
        }
    }

    public static void ReleaseRes(string path, bool unload)
    {
        Object res;
        if (s_ResDic.TryGetValue(path, out res))
        {
            s_ResDic.Remove(path);
            // Resources.UnloadAsset does not accept GameObjects, so prefabs are only removed from
            // the cache.
            if (unload && !(res is GameObject))
            {
                Resources.UnloadAsset(res);
            }
        }
    }

    public static void ReleaseAllRes()
    {
        // Only forgets the references; nothing is unloaded here.
        s_ResDic.Clear();
    }

    public static IEnumerator DealTextAsset(string folder)
    {
        yield break;
    }

    public static IEnumerator DealSEAsset(string folder)
    {
        yield break;
    }
}
