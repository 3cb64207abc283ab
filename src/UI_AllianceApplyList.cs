/*
 * Shows pending alliance join requests in a scroll list that reuses at most ten row objects.
 * Create fetches the requests, loads the UI bundle, copies each entry into ApplyData and passes
 * the list to Init, which builds rows from a hidden template. Update moves any row that scrolls
 * past either edge of the window to the other end and refills it through SetObj. Each row's two
 * buttons send a process request; when the request returns, the entry is removed and Init rebuilds
 * the list at the saved scroll offset.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_AllianceApplyList : MonoBehaviour
{
    /// <summary>
    /// Row clones currently in the scroll view. Init destroys and rebuilds it, and it never holds
    /// more than ten rows.
    /// </summary>
    private List<GameObject> m_ObjList = new List<GameObject>();
    private AllianceApplyListData m_Data;

    /// <summary>
    /// Data indices shown by the first and last slots of the window. Init sets m_IndexMax to min +
    /// 9 even when fewer entries exist, so Update's bound check against the list count still stops
    /// recycling.
    /// </summary>
    private int m_IndexMin;
    private int m_IndexMax;
    /// <summary>
    /// Position of the template row. Slot i sits at m_FirstPos + i * m_DeltaY.
    /// </summary>
    private Vector3 m_FirstPos;
    private float m_MinY;
    private float m_MaxY;
    private float m_DeltaY;

    /// <summary>
    /// m_ScY stays at the scroll view's y from Awake and is the baseline for Update's thresholds.
    /// The two Cur fields hold the offsets that the next Init call restores.
    /// </summary>
    private float m_ScY;
    private float m_CurScY;
    private float m_CurClipY;

    public static void Create()
    {
        CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetShenqingReq(delegate (List<AllianceApplyInfo>obj) 
        {
            CoroutineHost.GetCoroutineHost().StartCoroutine(
                ResourceMgr.LoadResBundle(new List<string> { UIFactory.GetResPath<UI_AllianceApplyList>() }, delegate ()
                {
                    UI_AllianceApplyList ui = UIFactory.CreateGetUI<UI_AllianceApplyList>();
                    AllianceApplyListData allianceApplyListData = new AllianceApplyListData();
                    for (int i=0;i<obj.Count;i++)
                    {
                        ApplyData data = new ApplyData();
                        data.id = obj[i].roleId;
                        data.name = obj[i].name;
                        data.icon = obj[i].icon;
                        data.fightP = obj[i].fightP;
                        data.time = obj[i].time;
                        allianceApplyListData.applyList.Add(data);
                    }
                    // The first build starts at entry 0, using the scroll position and clip offset
                    // that Awake recorded.
                    ui.Init(allianceApplyListData, ui.m_CurScY, ui.m_CurClipY, 0);
                }));
        }));
    }

    void Awake()
    {
        UICommon.ScreenAutoFit(gameObject);

        UIFactory.GrayShade(-1, gameObject);

        UIEventListener.Get(transform.Find("di/guanbi").gameObject).onClick = delegate (GameObject clickObj)
        {
            UIFactory.DestroyUI<UI_AllianceApplyList>();
        };

        m_ScY = transform.Find("sc1/ScrollView").localPosition.y;
        m_CurScY = transform.Find("sc1/ScrollView").localPosition.y;
        m_CurClipY = transform.Find("sc1/ScrollView").GetComponent<UIPanel>().clipOffset.y;

        UITool.UIPopUp(gameObject);
    }

    void Start()
    {
        UIFactory.BackKeyCallback = delegate ()
        {
            UIFactory.DestroyUI<UI_AllianceApplyList>();
        };
    }

    void OnDestroy()
    {
        UIFactory.BackKeyCallback = null;
    }

    void Update()
    {
        for (int i = 0; i < m_ObjList.Count; i++)
        {
            // A row whose content y plus the scroll offset has passed one spacing before the first
            // slot moves to the slot after m_IndexMax. A row that has passed the tenth slot moves
            // to the slot before m_IndexMin. Each move shifts both window indices by one.
            if (m_ObjList[i].transform.localPosition.y + transform.Find("sc1/ScrollView").localPosition.y > m_MinY + m_ScY)
            {
                if (m_IndexMax >= m_Data.applyList.Count - 1)
                {
                    continue;
                }

                ++m_IndexMin;
                ++m_IndexMax;
                m_ObjList[i].transform.localPosition = m_FirstPos + new Vector3(0, m_IndexMax * m_DeltaY, 0);
                SetObj(m_ObjList[i], m_Data.applyList[m_IndexMax], m_IndexMax);
            }
            else if (m_ObjList[i].transform.localPosition.y + transform.Find("sc1/ScrollView").localPosition.y < m_MaxY + m_ScY)
            {
                if (m_IndexMin <= 0)
                {
                    continue;
                }

                --m_IndexMin;
                --m_IndexMax;
                m_ObjList[i].transform.localPosition = m_FirstPos + new Vector3(0, m_IndexMin * m_DeltaY, 0);
                SetObj(m_ObjList[i], m_Data.applyList[m_IndexMin], m_IndexMin);
            }
        }
    }

    private void Init(AllianceApplyListData data, float scy, float clipy, int min)
    {
        // Position and clip offset are restored together, so the panel shows the same part of the
        // list after a rebuild.
        transform.Find("sc1/ScrollView").localPosition = new Vector3(transform.Find("sc1/ScrollView").localPosition.x, scy, transform.Find("sc1/ScrollView").localPosition.z);
        transform.Find("sc1/ScrollView").GetComponent<UIPanel>().clipOffset = new Vector2(transform.Find("sc1/ScrollView").GetComponent<UIPanel>().clipOffset.x, clipy);

        m_Data = data;

        for (int i = 0; i < m_ObjList.Count; ++i)
        {
            Destroy(m_ObjList[i]);
        }
        m_ObjList.Clear();

        GameObject rankObj = transform.Find("sc1/ScrollView/leirong3").gameObject;
        rankObj.SetActive(false);

        // Row spacing is taken from the template's distance to the second layout row.
        float distance = transform.Find("sc1/ScrollView/leirong2").localPosition.y - rankObj.transform.localPosition.y;

        // With 25 entries and min 3, clones are built for indices 3 to 12. Each is placed at its
        // own index's slot, not at slot 0.
        for (int i = min; i < data.applyList.Count && i < min + 10; ++i)
        {
            GameObject clone = Instantiate(rankObj) as GameObject;
            clone.transform.parent = rankObj.transform.parent;
            clone.transform.localScale = new Vector3(1, 1, 1);
            clone.transform.localPosition = rankObj.transform.localPosition + new Vector3(0, i * distance, 0);
            m_ObjList.Add(clone);

            clone.SetActive(true);
            SetObj(clone, data.applyList[i], i);

            UIEventListener.Get(clone.transform.Find("lananniu").gameObject).onClick = delegate (GameObject co)
            {
                // The row's index is read from its name, which SetObj rewrites whenever the row is
                // recycled. The handler therefore finds the entry currently shown, not the one the
                // row was built for.
                int _index = int.Parse(co.transform.parent.name);
                ApplyData _data = m_Data.applyList[_index];
                StartCoroutine(NetCmd.ProcessReq(_data.id, 1, delegate ()
                {
                    m_Data.applyList.Remove(_data);

                    m_CurScY = transform.Find("sc1/ScrollView").localPosition.y;
                    m_CurClipY = transform.Find("sc1/ScrollView").GetComponent<UIPanel>().clipOffset.y;

                    // The rebuild starts at the old m_IndexMin and at the current scroll state, so
                    // the visible window stays in place after the entry is removed.
                    Init(m_Data, m_CurScY, m_CurClipY, m_IndexMin);
                }));
            };

            UIEventListener.Get(clone.transform.Find("honganniu").gameObject).onClick = delegate (GameObject co)
            {
                int _index = int.Parse(co.transform.parent.name);
                ApplyData _data = m_Data.applyList[_index];
                StartCoroutine(NetCmd.ProcessReq(_data.id, 2, delegate ()
                {
                    m_Data.applyList.Remove(_data);

                    m_CurScY = transform.Find("sc1/ScrollView").localPosition.y;
                    m_CurClipY = transform.Find("sc1/ScrollView").GetComponent<UIPanel>().clipOffset.y;

                    Init(m_Data, m_CurScY, m_CurClipY, m_IndexMin);
                }));
            };
        }

        m_IndexMin = min;
        m_IndexMax = min + 9;
        m_FirstPos = rankObj.transform.localPosition;
        // The thresholds lie one spacing before the first slot and at the tenth slot. They are
        // compared in Update after adding m_ScY.
        m_MinY = rankObj.transform.localPosition.y - distance;
        m_MaxY = rankObj.transform.localPosition.y + 10 * distance;
        m_DeltaY = distance;
    }

    private void SetObj(GameObject obj, ApplyData data, int index)
    {
        // The data index is stored as the object name for the button handlers in Init.
        obj.name = index.ToString();
        UITool.ChangeSprIcon(obj.transform.Find("touxiang").GetComponent<UISprite>(), data.icon);
        obj.transform.Find("wjmchc").GetComponent<UILabel>().text = data.name;
        obj.transform.Find("zhandouli9").GetComponent<UILabel>().text = data.fightP.ToString();

        int time = TimeTools.GetSpanTime(data.time);
        // The span is divided by 10, 60, 60 and 24, and integer division truncates. For example,
        // time = -72000 gives 0 days and 2 hours, so the row shows "hoursago" with 2. Time = -300
        // gives 30 after the first division, which is under 60, so "JustNow" is shown. Time =
        // -6000 gives 600, so the row shows "minsago" with 10.
        if (time / 10 / 60 / 60 / 24 == 0)
        {
            if ((-time / 10 / 60 / 60) > 0)
            {
                obj.transform.Find("shijian").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("hoursago"), (-time / 10 / 60 / 60));
            }
            else if ((-time / 10) < 60)
            {
                obj.transform.Find("shijian").GetComponent<UILabel>().text = GameLocalData.GetLocalText("JustNow");
            }
            else
            {
                obj.transform.Find("shijian").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("minsago"), (-time / 10 / 60));
            }
        }
        else
        {
            obj.transform.Find("shijian").GetComponent<UILabel>().text = TimeTools.GetTime(data.time);
        }
    }
}
