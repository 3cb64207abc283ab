/*
 * Shows a full-screen map with one labeled marker per entry from GameLocalData.GetMapAllrelices, a
 * marker for the player's position and a pulsing marker at the current view point, and lets the
 * player pick a new view point. Create loads the resource bundle and then calls Init with the
 * positions. Awake wires the click handlers beforehand, and the map-click handler depends on the
 * marker that Init creates. Map coordinates and sprite-local positions convert through the factor
 * mapWidth/900. Picking any point hands coordinates to the open UI_ExpeditionMain and closes the
 * map with a zoom-and-fade.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_BigMap : MonoBehaviour
{
    GameObject m_MapPos;

    public static void Create(Vector2 MapPos, Vector2 MyPos, Vector2 LeaderPos, List<Vector2> MemberPosList)
    {
        CoroutineHost ch = CoroutineHost.GetCoroutineHost();
        List<string> resPath = new List<string>();
        resPath.Add(UIFactory.GetResPath<UI_BigMap>());
        // The UI only exists once the bundle has loaded, so Init runs inside the load callback
        // rather than here.
        ch.StartCoroutine(ResourceMgr.LoadResBundle(resPath, delegate ()
        {
            UI_BigMap ui = UIFactory.CreateGetUI<UI_BigMap>();
            ui.Init(MapPos, MyPos, LeaderPos, MemberPosList);
        }));
    }

    private void Awake()
    {
        //自适应
        UICommon.ScreenAutoFit(gameObject);
        UIFactory.GrayShade(-1, gameObject, 0.7f);
        // The template circle is hidden here; Init clones it and activates only the clone.
        transform.Find("hong/hongquan").gameObject.SetActive(false);
        // A bottom-left pivot puts the map's local origin at its lower-left corner, so local
        // positions equal scaled map coordinates with no centering offset.
        transform.Find("diban/map").GetComponent<UISprite>().pivot = UIWidget.Pivot.BottomLeft;
        UITool.AddBoxCollider(transform.Find("diban/map"));
        // A map click moves the marker to the touch point, converts its local position back to map
        // coordinates and closes. m_MapPos is assigned only in Init, which runs before any click
        // can reach this handler.
        UIEventListener.Get(transform.Find("diban/map").gameObject,"",false).onClick = delegate (GameObject _obj)
        {
            //查看的位置
            m_MapPos.transform.position = CoroutineHost.GetCoroutineHost().TouchPosDown;
            UI_ExpeditionMain m = UIFactory.FindUI<UI_ExpeditionMain>();
            UISprite temp_panel = transform.Find("diban/map").GetComponent<UISprite>();
            int temp_mapWidth = temp_panel.width;
            // Multiplying by 900 * 128 / width and later dividing by 128 gives local * 900 /
            // width. With width 450 and local x 225 the product is 57600, and RefreshFrame
            // receives 450, which inverts the placement in Init.
            int x = (int)(900 * 128 / (float)temp_mapWidth * m_MapPos.transform.localPosition.x);
            int y = (int)(900 * 128 / (float)temp_mapWidth * m_MapPos.transform.localPosition.y);
            if(m!=null)
                m.RefreshFrame((int)(x / 128f),(int)(y/128f));
            // The panel scales up to 3 over 0.5 s while it fades, then is destroyed when the
            // sequence ends; this mirrors the zoom-in that Init starts.
            iAction.AddAction(gameObject, new ActionSequence(new ActionScaleTo(0.5f, new Vector3(3, 3, 3)), new ActionCallback(delegate () {
                UIFactory.DestroyUI<UI_BigMap>();
            })));
            iAction.AddAction(gameObject, new ActionFadeOutNGUI(0.4f, 1f));
        };

        UIEventListener.Get(transform.Find("guanbi").gameObject).onClick = delegate (GameObject _obj)
        {
            UIFactory.DestroyUI<UI_BigMap>();
        };
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Init(Vector2 MapPos, Vector2 MyPos, Vector2 LeaderPos, List<Vector2> MemberPosList)
    {
        UISprite mapPanel = transform.Find("diban/map").GetComponent<UISprite>();
        int mapWidth = mapPanel.width;
        List<MapEditDB> mapList = GameLocalData.GetMapAllrelices();
        GameObject yioji = transform.Find("yiji").gameObject;
        yioji.SetActive(false);

        for (int i = 0; i < mapList.Count; i++)
        {
            GameObject _yiobj = Instantiate(yioji) as GameObject;
            _yiobj.transform.parent = mapPanel.transform;
            _yiobj.transform.localScale = new Vector3(1, 1, 1);
            string[] temp_posS = mapList[i].Point.Split('|');
            // Point is an "x|y" string, and 115200 is 900 * 128, so the integer expression is
            // point * mapWidth / 900, truncated. For example, point 450 on a 900-wide sprite lands
            // at local 450.
            _yiobj.transform.localPosition = new Vector3((int.Parse(temp_posS[0]) * 128 * mapWidth / 115200), int.Parse(temp_posS[1]) * 128 * mapWidth / 115200, 0);
            _yiobj.SetActive(true);
            //一级流放之地的名称
            CreatureDB _cdb = GameLocalData.GetCreatureDBByID(mapList[i].CreatureId);
            _yiobj.transform.Find("jsmc").GetComponent<UILabel>().text = GameLocalData.GetLocalText(_cdb.Name);
            // The Point string doubles as the object name so the click handler can parse the
            // coordinates back from the clicked object.
            _yiobj.name = mapList[i].Point;
            UITool.AddBoxCollider(_yiobj.transform);
            UIEventListener.Get(_yiobj).onClick = delegate (GameObject clickObj)
            {
                string[] temp_namePartS = clickObj.name.Split('|');
                UI_ExpeditionMain m = UIFactory.FindUI<UI_ExpeditionMain>();
                UISprite temp_panel = transform.Find("diban/map").GetComponent<UISprite>();
                int temp_mapWidth = temp_panel.width;
                // Site clicks pass the stored map coordinates through unchanged, while a free map
                // click converts from sprite space first.
                if (m!=null)
                    m.RefreshFrame(int.Parse(temp_namePartS[0]), int.Parse(temp_namePartS[1]));
                iAction.AddAction(gameObject, new ActionSequence(new ActionScaleTo(0.5f, new Vector3(3, 3, 3)), new ActionCallback(delegate () {
                    UIFactory.DestroyUI<UI_BigMap>();
                })));
                iAction.AddAction(gameObject, new ActionFadeOutNGUI(0.4f, 1f));
            };
        }
        GameObject _hong = Instantiate(transform.Find("hong/hong").gameObject) as GameObject;
        _hong.transform.parent = mapPanel.transform;
        _hong.transform.localScale = new Vector3(1, 1, 1);
        _hong.GetComponent<UISprite>().pivot = UIWidget.Pivot.Bottom;//设置点的位置
        // The player marker uses the same scale in float arithmetic, and its bottom pivot puts the
        // sprite's base on the point.
        _hong.transform.localPosition = new Vector3(MyPos.x * 128 * mapWidth / 115200, MyPos.y * 128 * mapWidth / 115200, 0);

        //点击地图的位置
        m_MapPos = Instantiate(transform.Find("hong/hongquan").gameObject) as GameObject;
        m_MapPos.transform.parent = mapPanel.transform;
        m_MapPos.transform.localScale = new Vector3(1, 1, 1);
        m_MapPos.transform.localPosition = new Vector3(MapPos.x * 128 * mapWidth / 115200, MapPos.y * 128 * mapWidth / 115200, 0);
        m_MapPos.SetActive(true);
        // The view-point marker pulses between scale 1.2 and 1 indefinitely.
        iAction.AddAction(m_MapPos, new ActionForever(new ActionBezierScaleTo(0.3f, new Vector3(1.2f, 1.2f, 1.2f), new Vector3(1, 1, 1))));


        // The panel opens at three times its size and shrinks to normal over 0.5 s, the
        // counterpart of the closing animation.
        transform.localScale = new Vector3(3, 3, 3);
        iAction.AddAction(gameObject, new ActionScaleTo(0.5f, new Vector3(1, 1, 1)));
    }
}
