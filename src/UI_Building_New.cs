/*
 * Shows the buildings of one category, which the player picks with four tab buttons, as a
 * scrolling list of rows cloned from a hidden template row. OpenUIBuildingNew loads the UI bundle,
 * creates the screen and calls Init, which fills the top resource labels and builds the list. The
 * tab handlers, PointAt and updatedata all change or reload m_Data, and refreshList reads
 * m_Data.curType to pick which buildings to show. Init must run before any tab click or PointAt,
 * because both read m_Data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UI_Building_New : MonoBehaviour
{
    /// <summary>
    /// The index of each path becomes the category number, so the first tab selects curType 0 and
    /// the fourth selects curType 3.
    /// </summary>
    static readonly string[] s_TabPaths = { "anniu/ziyuanjianzu/ziyuandi2", "anniu/gongye/ziyuandi2", "anniu/waijiao/ziyuandi2", "anniu/fangyu/ziyuandi2" };
    Building1Data m_Data;
    /// <summary>
    /// ID of the building whose row gets the highlight frame; 0 until PointAt sets it.
    /// </summary>
    int m_Bid = 0;
    /// <summary>
    /// Rows cloned by the last refreshList; this screen destroys them on the next refresh.
    /// </summary>
    List<GameObject> m_ObjList = new List<GameObject>();

    /// <summary>
    /// callback2 runs after the bundle loads but before the UI exists, and callback runs after Init
    /// has filled it.
    /// </summary>
    public static void OpenUIBuildingNew(Building1Data data, Action callback = null, Action callback2 = null)
    {
        List<string> list = new List<string>();
        list.Add(UIFactory.GetResPath<UI_Building_New>());
        CoroutineHost.GetCoroutineHost().StartCoroutine(ResourceMgr.LoadResBundle(list, delegate()
        {
            if (callback2 != null)
            {
                callback2();
            }
            UI_Building_New ui = UIFactory.CreateGetUI<UI_Building_New>();
            ui.Init(data);
            if (callback != null)
            {
                callback();
            }
        }, true));
    }

    void Awake()
    {
        UIEventListener.Get(transform.Find("bottom/fanhui").gameObject).onClick = delegate(GameObject _obj)
        {
            UITool.ReturnLastUI();
        };
        for (int i = 0; i < s_TabPaths.Length; i++)
        {
            // Copy of the loop index, so each click handler keeps its own tab number instead of
            // the final value of i, which would be 4.
            int type = i;
            UIEventListener.Get(transform.Find(s_TabPaths[i]).gameObject).onClick = delegate(GameObject _obj)
            {
                m_Data.curType = type;
                refreshList();
            };
        }
        // The template row stays hidden so that only the clones are visible in the list.
        transform.Find("sc/ScrollView/diyi").gameObject.SetActive(false);
    }

    void Init(Building1Data data)
    {
        m_Data = data;
        transform.Find("top/ziyuan/ti/ziyuan1").GetComponent<UILabel>().text = data.area + "/" + data.areaAll;
        transform.Find("top/ziyuan/qi/ziyuan2").GetComponent<UILabel>().text = data.people + "/" + data.peopleAll;
        transform.Find("top/ziyuan/zi/ziyuan3").GetComponent<UILabel>().text = UITool.ChangeNumToStr(data.cash);
        transform.Find("top/zuanshi/ziyuan4").GetComponent<UILabel>().text = data.diamond.ToString();
        refreshList();
    }

    public void updatedata()
    {
        // Fetches fresh data for the current category and redraws both the header labels and the
        // list.
        Init(UI_Building1.GetBuilding1Data(m_Data.curType));
    }

    public void PointAt(int bid)
    {
        // Switches to the tab that holds the building. If more than one entry matches, the last
        // one wins; if none matches, curType stays as it was.
        for (int i = 0; i < m_Data.buildingList.Count; i++)
        {
            if (m_Data.buildingList[i].buildingID == bid)
            {
                m_Data.curType = m_Data.buildingList[i].type;
            }
        }
        m_Bid = bid;
        refreshList();
    }

    void refreshList()
    {
        // Old rows are destroyed before new ones are built, so switching tabs never stacks two
        // lists.
        for (int i = 0; i < m_ObjList.Count; i++)
        {
            Destroy(m_ObjList[i]);
        }
        m_ObjList.Clear();
        // FindAll returns a new list, so sorting it does not reorder m_Data.buildingList.
        List<BuildingData> list = m_Data.buildingList.FindAll(delegate(BuildingData b) { return b.type == m_Data.curType; });
        list.Sort(UI_Building1.SortBuildingData);
        GameObject item = transform.Find("sc/ScrollView/diyi").gameObject;
        // Row spacing is the vertical gap between the two template rows. For example, if "dier"
        // sits 120 units below "diyi", deltaY is -120 and row 2 lands at diyi.y - 240.
        float deltaY = transform.Find("sc/ScrollView/dier").localPosition.y - item.transform.localPosition.y;
        for (int i = 0; i < list.Count; i++)
        {
            BuildingData data = list[i];
            GameObject obj = Instantiate(item) as GameObject;
            obj.name = data.buildingID.ToString();
            obj.transform.parent = item.transform.parent;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = item.transform.localPosition + new Vector3(0f, i * deltaY, 0f);
            obj.SetActive(true);
            // A level of 0 or less means the building is not built yet, so the localized
            // "NotBuild" text replaces the level.
            obj.transform.Find("kuanggshi").GetComponent<UILabel>().text = data.lv > 0 ? data.name + " (Lv." + data.lv + ")" : data.name + " (" + GameLocalData.GetLocalText("NotBuild") + ")";
            obj.transform.Find("kuangkuang1").gameObject.SetActive(data.buildingID == m_Bid);
            UITool.AddBoxCollider(obj.transform);
            // data is declared inside the loop, so each row's click opens the popup for its own
            // building.
            UIEventListener.Get(obj).onClick = delegate(GameObject _obj)
            {
                UI_BuildingPopup2.OpenUIBuildingPopup2(data);
            };
            m_ObjList.Add(obj);
        }
    }
}
