/*
 * Shows a popup that lists the relics on the map with their names and coordinates, plus a
 * countdown for an activity. OpenUIRelicWallIntroduce loads the bundle, creates the panel and runs
 * Init. Init fills the seven name labels and seven coordinate labels that Awake collects, matching
 * them to relics by index. Clicking a coordinate closes the popup and hands the point to the
 * expedition map through the bottom bar. Update refreshes the activity status text and the
 * remaining time every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_RelicWallIntroduce : MonoBehaviour
{
    public UILabel m_LabTime;
    /// <summary>
    /// Parallel to m_LabsXY: slot i of both lists belongs to the i-th relic returned by
    /// GetMapAllrelices, in the order Awake adds the labels.
    /// </summary>
    public List<UILabel> m_LabsName = new List<UILabel>();
    public List<UILabel> m_LabsXY = new List<UILabel>();

    public static void OpenUIRelicWallIntroduce(Action callback = null)
    {
        CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
        List<string> lst = new List<string>();
        lst.Add(UIFactory.GetResPath<UI_RelicWallIntroduce>());
        // The panel is created only after the bundle finishes loading, so the callback runs after
        // Init, not when this method returns.
        coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(lst, () =>
        {
            UI_RelicWallIntroduce lance = UIFactory.CreateGetUI<UI_RelicWallIntroduce>(null, false);
            lance.Init();
            if (callback != null) { callback(); }
        }));
    }

    private void Init()
    {
        List<MapEditDB> mapAllrelices = GameLocalData.GetMapAllrelices();

        for (int i = 0; i < mapAllrelices.Count; i++)
        {
            m_LabsName[i].text = GameLocalData.GetCreatureDBByID(mapAllrelices[i].CreatureId).Name;
            // Point is stored as "x|y", so "120|45" shows "X:120  Y:45" and yields x=120, y=45.
            string[] strArray = mapAllrelices[i].Point.Split(new char[] { '|' });
            m_LabsXY[i].text = "X:" + strArray[0] + "  Y:" + strArray[1];
            // The collider is what lets this label receive the click handler set below.
            UITool.AddBoxCollider(m_LabsXY[i].transform);
            // x and y are locals of this iteration, so each label's click handler keeps its own
            // coordinates.
            int x = int.Parse(strArray[0]);
            int y = int.Parse(strArray[1]);
            UIEventListener.Get(m_LabsXY[i].gameObject).onClick = (btn) =>
            {
                UIFactory.DestroyUI<UI_RelicWallIntroduce>();
                // SetCurPos is not called directly here; it goes in the callback passed to
                // UI_Bottom.Init with 2.
                UIFactory.FindUI<UI_Bottom>().Init(2, () => {
                   UIFactory.FindUI<UI_ExpeditionMain>().SetCurPos(x,y);
                });
            };
        }

    }

    // Use this for initialization 
    void Awake()
    {
        UIFactory.GrayShade(-1, this.gameObject, 0.7f);
        m_LabsName.Add(transform.Find("yijizuobiao/hxyji").GetComponent<UILabel>());
        m_LabsName.Add(transform.Find("yijizuobiao/guanglunyiji").GetComponent<UILabel>());
        m_LabsName.Add(transform.Find("yijizuobiao/shenyuanyiji").GetComponent<UILabel>());
        m_LabsName.Add(transform.Find("yijizuobiao/jinzitayj").GetComponent<UILabel>());
        m_LabsName.Add(transform.Find("yijizuobiao/jushiyj").GetComponent<UILabel>());
        m_LabsName.Add(transform.Find("yijizuobiao/anlangyj").GetComponent<UILabel>());
        m_LabsName.Add(transform.Find("yijizuobiao/dayiji").GetComponent<UILabel>());
        m_LabsXY.Add(transform.Find("yijizuobiao/hxzb").GetComponent<UILabel>());
        m_LabsXY.Add(transform.Find("yijizuobiao/glzb").GetComponent<UILabel>());
        m_LabsXY.Add(transform.Find("yijizuobiao/syzb").GetComponent<UILabel>());
        m_LabsXY.Add(transform.Find("yijizuobiao/jztzb").GetComponent<UILabel>());
        m_LabsXY.Add(transform.Find("yijizuobiao/jushizb").GetComponent<UILabel>());
        m_LabsXY.Add(transform.Find("yijizuobiao/anlangzb").GetComponent<UILabel>());
        m_LabsXY.Add(transform.Find("yijizuobiao/dayijizb").GetComponent<UILabel>());

        // The close button only destroys the popup; no map navigation happens.
        UIEventListener.Get(transform.Find("di0222/guanbi").gameObject).onClick = (GameObject btn) =>
        {
            UIFactory.DestroyUI<UI_RelicWallIntroduce>();
        };
        m_LabTime = transform.Find("time").GetComponent<UILabel>();

    }

    private void RefreshTime()
    {
        long timestamp = 0;

        Activity activity = PlayerData.GetActivityByType(1);
        // Status 1 shows the started text; a missing activity or any other status shows the ended
        // text.
        if (activity != null && activity.status==1)
        {
            transform.Find("daojishi").GetComponent<UILabel>().text = GameLocalData.GetLocalText("yijistart1");
        }
        else
        {
            transform.Find("daojishi").GetComponent<UILabel>().text = GameLocalData.GetLocalText("yijiover1");
        }
        // With no activity the time label keeps whatever it last showed.
        if (activity == null)
        {
            return;
        }
        timestamp = activity.endTime;

        int times = TimeTools.GetSpanTime(timestamp);
        // A span of zero or less leaves the last shown time in place; otherwise the span divided
        // by 10 is formatted.
        if (times > 0)
        {
            m_LabTime.text = UITool.ChangeSecToTime(times / 10);
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, including the transform lookups inside RefreshTime.
        RefreshTime();
    }
}
