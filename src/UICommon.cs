/*
 * Static helpers for UI code. They convert positions to screen space, walk a GameObject and all
 * its descendants to set layer, widget depth, renderer state or remove a component, and search for
 * or create folders on disk. The screen helpers share one convention: a distance is scaled so that
 * the screen height spans 640 units, then divided by the fit scale from CaluAutoFitScale, which
 * GetScreenSize, GetScreenPos and ScreenAutoFit all read. Each hierarchy walk uses a queue, so the
 * root is handled first and then each level of children in order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class UICommon
{
    /// <summary>
    /// Layer slots as explicit ints, so a value such as (int)UILayerName.GUI (5) can be passed
    /// straight to SetLayerWithChild or GameObject.layer.
    /// </summary>
    public enum UILayerName
    {
        Default = 0 ,
        GUI = 5 ,
        Cutscenes = 6 ,
        Curtain = 8 ,
        Scene = 9 ,
        Reflection = 10 ,
        GroundType = 11 ,
        CamTexture = 12 ,
        NPC = 13 ,
        UnityGUI = 14 ,
        None = 15
    }

    /// <summary>
    /// 获取屏幕坐标
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static Vector3 GetScreenPos(GameObject obj)
    {
        // Adds up localPosition from obj upward and ignores parent rotation and scale, so the
        // result is only right while no ancestor in the chain is rotated or scaled.
        Vector3 tempV = new Vector3(0 , 0 , 0);
        // The walk stops at the first ancestor named "UI Root", "Camera" or "UI Curtain", and that
        // ancestor's own offset is left out. obj must sit under one of them, because a root with
        // no parent ends the climb with an exception.
        for ( GameObject parent = obj ; parent.name != "UI Root" && parent.name != "Camera" && parent.name != "UI Curtain" ; parent = parent.transform.parent.gameObject )
        {
            tempV = tempV + parent.transform.localPosition;
        }
        return tempV;
    }
    /// <summary>
    /// Depth-first search that checks the directory's own files before descending. filname is a
    /// GetFiles search pattern, so wildcards work. Returns the first match's full path, or
    /// string.Empty when the tree holds no match.
    /// </summary>
    public static string SearchFile(string path , string filname)
    {
        DirectoryInfo tdir = new DirectoryInfo(path);

        FileInfo[] fileinfo = tdir.GetFiles(filname);
        if ( fileinfo.Length == 0 )
        {
            DirectoryInfo[] dirinfo = tdir.GetDirectories();

            foreach ( DirectoryInfo dir in dirinfo )
            {
                // An empty result from a subfolder means "not found there", so the loop moves on
                // to the next sibling folder instead of returning early.
                string temp = SearchFile(dir.FullName , filname);
                if ( !temp.Equals(string.Empty) )
                {
                    return temp;
                }
            }
            return string.Empty;
        }
        return fileinfo[0].FullName;
    }

    /// <summary>
    /// go下面所有的子物体改变激活状态，不包括自己
    /// </summary>
    /// <param name="go"></param>
    public static void SetActiveInChild(GameObject go, bool isActive)
    {
        // Only direct children are toggled. Deeper descendants keep their own active flag but
        // still follow their parent's state in the hierarchy.
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            if (go != child)
            {
                child.SetActive(isActive);
            }
        }
    }

    /// <summary>
    /// 获取归一化了的屏幕尺寸
    /// </summary>
    /// <returns></returns>
    public static Vector2 GetScreenSize()
    {
        Vector2 v = CaluAutoFitScale();
        // With the fit scale at (1,1) on a 1920x1080 screen, this gives 640/1080*1920 ≈ 1137.8 by
        // 640: the screen size in the 640-units-high space.
        return new Vector2(640f / Screen.height * Screen.width / v.x, 640 / v.y);
    }

    /// <summary>
    /// 获取指定世界坐标下的屏幕坐标
    /// </summary>
    /// <param name="worldPos"></param>
    /// <returns></returns>
    public static Vector3 GetScreenPos(Vector3 worldPos, bool isChangeRate = true)
    {
        Vector2 v = CaluAutoFitScale(isChangeRate);
        // Needs a camera at the path "UI Root/Camera". WorldToScreenPoint returns pixels with the
        // origin at the bottom-left corner.
        var temp = GameObject.Find("UI Root/Camera").GetComponent<Camera>().WorldToScreenPoint(worldPos);
        // Moves the origin to the screen centre. Screen.width / 2 is integer division, so an odd
        // width drops half a pixel.
        temp = new Vector3(temp.x - Screen.width / 2, temp.y - Screen.height / 2, 0);
        // Both axes are divided by the height, so units stay square. For example, pixel (1440,810)
        // on 1920x1080 becomes (480,270) after centring, then (284.4,160) here.
        temp = new Vector3(temp.x * 640 / Screen.height, temp.y * 640 / Screen.height, 0);
        temp = new Vector3(temp.x / v.x, temp.y / v.y, 0);
        return temp;
    }

    /// <summary>
    /// 设置对象及其子对象的层名
    /// </summary>
    /// <param name="go">对象</param>
    /// <param name="layer">层名</param>
    public static void SetLayerWithChild(GameObject go, int layer)
    {
        // Breadth-first walk over go and every descendant. The queue is used in place of
        // recursion, so deep hierarchies do not grow the call stack.
        Queue<Transform> queue = new Queue<Transform>();
        queue.Enqueue(go.transform);
        while (queue.Count > 0)
        {
            Transform child = queue.Dequeue();
            child.gameObject.layer = layer;
            for (int i = 0; i < child.childCount; i++)
            {
                queue.Enqueue(child.GetChild(i));
            }
        }
    }

    /// <summary>
    /// 设置对象及其子对象的层深度
    /// </summary>
    /// <param name="go">对象</param>
    /// <param name="depth">层深度</param>
    public static void SetDepthWithChild(GameObject go, int depth)
    {
        Queue<Transform> queue = new Queue<Transform>();
        queue.Enqueue(go.transform);
        while (queue.Count > 0)
        {
            Transform child = queue.Dequeue();
            // Nodes without a UIWidget are skipped, but their children are still queued, so
            // widgets below a plain container are reached.
            if(child.gameObject.GetComponent<UIWidget>() != null)
                child.gameObject.GetComponent<UIWidget>().depth = depth;
            for (int i = 0; i < child.childCount; i++)
            {
                queue.Enqueue(child.GetChild(i));
            }
        }
    }

    /// <summary>
    /// Same walk as SetDepthWithChild, but adds depht to each widget's current depth, so the
    /// relative order among the widgets is kept. A negative value moves them all back.
    /// </summary>
    public static void AddDephtWithChild(GameObject go, int depht)
    {
        Queue<Transform> queue = new Queue<Transform>();
        queue.Enqueue(go.transform);
        while (queue.Count > 0)
        {
            Transform child = queue.Dequeue();
            if (child.gameObject.GetComponent<UIWidget>() != null)
                child.gameObject.GetComponent<UIWidget>().depth += depht;
            for (int i = 0; i < child.childCount; i++)
            {
                queue.Enqueue(child.GetChild(i));
            }
        }
    }

    /// <summary>
    /// 移除指定对象及子对象的组件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="go"></param>
    public static void RemoveComponentWithChild<T>(GameObject go) where T : Component
    {
        Queue<Transform> queue = new Queue<Transform>();
        queue.Enqueue(go.transform);
        while (queue.Count > 0)
        {
            Transform child = queue.Dequeue();
            // Object.Destroy takes effect at the end of the frame, so the component is still
            // present on each node for the rest of this frame.
            Object.Destroy(child.gameObject.GetComponent<T>());
            for (int i = 0; i < child.childCount; i++)
            {
                queue.Enqueue(child.GetChild(i));
            }
        }
    }

    /// <summary>
    /// 删除指定对象下克隆出来的子对象
    /// </summary>
    /// <param name="parent"></param>
    public static void DestroyCloneChild(Transform parent)
    {
        // Goes from the last child down to index 0, so every index stays valid whatever happens to
        // the children while the loop runs.
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            Transform child = parent.GetChild(i);
            // Unity's Instantiate appends "(Clone)" to copied objects' names. Children placed in
            // the editor, or clones renamed afterwards, are kept.
            if (child.name.EndsWith("(Clone)"))
                Object.Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// 设置指定对象及其子对象的渲染状态
    /// </summary>
    /// <param name="go"></param>
    /// <param name="isRender"></param>
    public static void SetRenderWithChild(GameObject go, bool isRender)
    {
        Queue<Transform> queue = new Queue<Transform>();
        queue.Enqueue(go.transform);
        while (queue.Count > 0)
        {
            Transform child = queue.Dequeue();
            // Only the first Renderer found on each node is switched. The GameObjects stay active,
            // so their scripts keep running.
            Renderer renderer = child.gameObject.GetComponent<Renderer>();
            if (renderer != null)
                renderer.enabled = isRender;
            for (int i = 0; i < child.childCount; i++)
            {
                queue.Enqueue(child.GetChild(i));
            }
        }
    }

    /// <summary>
    /// Attaches each anchor to uiRoot, or to the object named "UI Root" when none is given. It
    /// scales the anchors' offsets by the fit scale, adjusts them for the screen height, then
    /// enables each anchor. The anchors are expected to start disabled, so that they first compute
    /// after this setup.
    /// </summary>
    public static void SetAnchorPosByScreen(List<UIAnchor> anchorList, GameObject parent, GameObject uiRoot = null, bool isChangeRate = true)
    {
        if (uiRoot == null)
            uiRoot = GameObject.Find("UI Root");
        // Also applies the fit scale to parent's localScale, not only returns it.
        Vector2 rate = ScreenAutoFit(parent, isChangeRate);
        float screenW = Screen.width;
        float screenH = Screen.height;
        float realH = screenW / screenH;

        for (int i = 0; i < anchorList.Count; i++)
        {
            anchorList[i].container = uiRoot;
            // The horizontal pixel offset is multiplied by the fit scale on every call, so calling
            // this twice on the same anchors compounds the factor.
            anchorList[i].pixelOffset.x = anchorList[i].pixelOffset.x * rate.x;

            // Left and right anchors are moved through localPosition. Anchors above the centre
            // line (y > 0) shift down and those below shift up, by the same amount.
            if (anchorList[i].side == UIAnchor.Side.Right || anchorList[i].side == UIAnchor.Side.Left)
            {
                Vector3 v3 = anchorList[i].transform.localPosition;
                if (v3.y > 0)
                {
                    anchorList[i].transform.localPosition = new Vector3(anchorList[i].transform.localPosition.x,
                        anchorList[i].transform.localPosition.y - ((Screen.height - screenH) / 2) / Screen.height * 1136,
                        0);
                }
                else
                {
                    anchorList[i].transform.localPosition = new Vector3(anchorList[i].transform.localPosition.x,
                        anchorList[i].transform.localPosition.y + ((Screen.height - screenH) / 2) / Screen.height * 1136,
                        0);
                }
            }
            else
            {
                // The same vertical term, expressed as a share of Screen.height in a 1136-unit
                // space. Offsets below zero have it added and the others have it subtracted, so
                // both move toward the centre.
                float tepmH = (Screen.height - screenH) / 2 / Screen.height * 1136;
                if (anchorList[i].pixelOffset.y < 0)
                {
                    anchorList[i].pixelOffset.y = anchorList[i].pixelOffset.y * rate.y + tepmH;
                }
                else
                {
                    anchorList[i].pixelOffset.y = anchorList[i].pixelOffset.y * rate.y - tepmH;
                }
            }
            // Turning the anchor on last means it first runs with the container and offsets
            // already set.
            anchorList[i].enabled = true;
        }
    }

    public static Vector2 ScreenAutoFit(GameObject obj, bool isChangeRate = true)
    {
        Vector2 vect = CaluAutoFitScale(isChangeRate);
        // z takes the y factor, so depth scales along with height.
        obj.transform.localScale = new Vector3(vect.x, vect.y, vect.y);
        return vect;
    }

    /// <summary>
    /// 当前屏幕比例参数校准
    /// </summary>
    /// <returns></returns>
    public static Vector2 CaluAutoFitScale(bool isChangeRate = true)
    {
        float screenW = Screen.width;
        float screenH = Screen.height;
        float screenRate = screenW / screenH;
        float newRate = 1;

        // The result is (1,1) for any screen size and either isChangeRate value, so every caller
        // that divides or scales by it keeps its values unchanged.
        return new Vector2(newRate, newRate);
    }

    /// <summary>
    /// 检查打包路径是否存在
    /// </summary>
    /// <param name="path"></param>
    public static void CheckCreateFolder(string fistpath,string path)
    {
        // For path "a/b/c", the loop checks fistpath, then fistpath+"a/", then fistpath+"a/b/".
        // The last segment is never created, so the path may end in a file name. A path ending in
        // "/" creates every folder in it.
        string[] lenth = path.Split('/');
        string tempPath = string.Empty;
        for (int i = 0; i < lenth.Length; i++)
        {
            // The existence check runs before a segment is appended, so fistpath itself is created
            // first when it is missing.
            if (!Directory.Exists(fistpath + tempPath))
            {
                Directory.CreateDirectory(fistpath + tempPath);
            }
            tempPath += lenth[i];
            tempPath += "/";
        }
    }
}
