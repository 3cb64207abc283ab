/*
 * Drives the technology screen of the mother island: each ScrollView child named icon_<tid> is
 * bound to a KEjiData entry in m_TidMaxLv, which refreshFrame rebuilds from player science data
 * and refreshObj redraws. Update polls every tenth frame. It does a full rebuild only when
 * PlayerData flags a change, and otherwise just redraws levels and timer bars. Row connectors in
 * m_DictObj light up from the icon highlights that refreshFrame set, so refreshHeng must run after
 * it. Create loads the asset bundle before instantiating the screen, while PointAt and
 * UpdateendTime let callers point at an icon or push a new end time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_GONGYEKEji : MonoBehaviour
{
    /// <summary>
    /// Keyed by the tid parsed from each icon name. The map is cleared and refilled on every
    /// refreshFrame, so KEjiData objects do not survive a rebuild. Dictionary.Add throws if two
    /// icons parse to the same tid.
    /// </summary>
    private Dictionary<int, KEjiData> m_TidMaxLv = new Dictionary<int, KEjiData>();
    /// <summary>
    /// Maps each row object to the liang2 highlights of the icons listed under it. It is filled
    /// once in Awake and read by refreshHeng.
    /// </summary>
    private Dictionary<GameObject, List<GameObject>> m_DictObj = new Dictionary<GameObject, List<GameObject>>();
    /// <summary>
    /// The pointing-finger animation, assigned from the CreateAnim callback. It is destroyed when a
    /// new pointer is requested or when any icon is clicked.
    /// </summary>
    private GameObject m_PointObj;
    /// <summary>
    /// Frame counter for the every-tenth-frame throttle in Update.
    /// </summary>
    private long m_Ticks;

    public static void Create(Action callback = null, Action callback2 = null)
    {
        // The UI is instantiated only inside the bundle callback, so callback2 runs before the
        // screen exists and callback runs after it. The coroutine runs on a separate CoroutineHost
        // because this static method has no component instance to run it on.
        CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
        List<string> list1 = new List<string>();
        list1.Add(UIFactory.GetResPath<UI_GONGYEKEji>());
        List<string> list2 = list1;
        LoadAssetBundle_Callback assetBundleCallback = () =>
        {
            if (callback2 != null)
                callback2();
            UI_GONGYEKEji uiGongyekeji = UIFactory.CreateGetUI<UI_GONGYEKEji>(null, false);
            if (callback != null)
                callback();
        };
        IEnumerator coroutine = ResourceMgr.LoadResBundle(list2, assetBundleCallback, true);
        coroutineHost.StartCoroutine(coroutine);
    }

    private void Awake()
    {
        List<UIAnchor> uiAnchorList1 = new List<UIAnchor>();
        uiAnchorList1.Add(transform.Find("top").GetComponent<UIAnchor>());
        List<UIAnchor> uiAnchorList2 = uiAnchorList1;
        UICommon.SetAnchorPosByScreen(uiAnchorList2, gameObject, null, false);
        // The back button returns to the previous UI, and the diamond button calls Init(40, null)
        // on the existing UI_Bottom.
        UIEventListener.Get(transform.Find("bottom/fanhui").gameObject).onClick = _obj => UITool.ReturnLastUI(null);
        UIEventListener.Get(transform.Find("top/zuanshi/anniu").gameObject).onClick = _obj => UIFactory.FindUI<UI_Bottom>().Init(40, null);
        // With a left pivot, the cash bar shrinks toward its left edge when refreshRes scales its
        // x.
        transform.Find("top/ziyuan/zi/di_jindutiao1").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        // Each hang row is paired with the liang2 highlights of the icons that feed it. Those
        // highlights are set in refreshFrame and read by refreshHeng.
        Dictionary<GameObject, List<GameObject>> dictObj1 = m_DictObj;
        GameObject key1 = transform.Find("sc/ScrollView/hang2").gameObject;
        List<GameObject> gameObjectList1 = new List<GameObject>();
        gameObjectList1.Add(transform.Find("sc/ScrollView/icon_22/liang2").gameObject);
        gameObjectList1.Add(transform.Find("sc/ScrollView/icon_21/liang2").gameObject);
        gameObjectList1.Add(transform.Find("sc/ScrollView/icon_25/liang2").gameObject);
        dictObj1.Add(key1, gameObjectList1);
        Dictionary<GameObject, List<GameObject>> dictObj2 = m_DictObj;
        GameObject key2 = transform.Find("sc/ScrollView/hang3").gameObject;
        List<GameObject> gameObjectList2 = new List<GameObject>();
        gameObjectList2.Add(transform.Find("sc/ScrollView/icon_30/liang2").gameObject);
        dictObj2.Add(key2, gameObjectList2);
        Dictionary<GameObject, List<GameObject>> dictObj3 = m_DictObj;
        GameObject key3 = transform.Find("sc/ScrollView/hang4").gameObject;
        List<GameObject> gameObjectList3 = new List<GameObject>();
        gameObjectList3.Add(transform.Find("sc/ScrollView/icon_26/liang2").gameObject);
        gameObjectList3.Add(transform.Find("sc/ScrollView/icon_28/liang2").gameObject);
        dictObj3.Add(key3, gameObjectList3);
        // The first full build runs at once, so the screen is populated before any Update.
        refreshFrame();
    }

    private void Start()
    {
    }

    private void Update()
    {
        // m_Ticks starts at 0, so the first Update already refreshes, and then every tenth frame
        // after that. DataHasRefresh is called only after the rebuild, so the change flag is
        // consumed once the screen reflects the change. refreshObj runs on every tenth frame
        // whether or not data changed, which keeps the timer bars moving.
        if (m_Ticks % 10L == 0L)
        {
            if (PlayerData.DataChange)
            {
                refreshFrame();
                PlayerData.DataHasRefresh();
            }
            refreshObj();
        }
        ++m_Ticks;
    }

    public void PointAt(int tid)
    {
        // Any earlier pointer is removed first. If no icon_<tid> child exists, the method returns
        // after that and leaves no pointer.
        if (m_PointObj != null)
            Destroy(m_PointObj);
        Transform transform1 = transform.Find("sc/ScrollView");
        Transform tf = transform.Find("sc/ScrollView/icon_" + tid);
        if (!(tf != null))
            return;
        // num is the icon's y relative to the panel's clip centre, and w is the clip height.
        // Scrolling happens only when the icon's bottom edge (num - y/2) lies below the clip
        // bottom (-w/2), and then the finger appears after a 0.5 s pause. Example: num = -300, w =
        // 400 and y = 100 give -350 < -200, so the view moves by -300 + 200 - 100 + 40 = -160 on
        // y.
        float num = tf.localPosition.y - transform1.GetComponent<UIPanel>().clipOffset.y;
        float w = transform1.GetComponent<UIPanel>().baseClipRegion.w;
        float y = tf.GetComponent<BoxCollider>().size.y;
        if (num - y / 2f < -w / 2f)
            iAction.AddAction(transform1.gameObject, new ActionSequence(new ActionScrvMoveBy(0.5f, new Vector2(0f, num + w / 2f - y + 40f)), new ActionInterval(0.5f), new ActionCallback(delegate
        {
            UITool.CreateAnim(tf.Find("tu"), "SE_shouzhi", -1, () =>
            {
                GameObject gameObject = tf.Find("tu/SE_shouzhi").gameObject;
                m_PointObj = gameObject;
            }, true, true, 5);
        })));
        else
            UITool.CreateAnim(tf.Find("tu"), "SE_shouzhi", -1, () =>
            {
                // m_PointObj is set only inside the animation callback, so it keeps its previous
                // value until the finger object exists under tu.
                GameObject gameObject = tf.Find("tu/SE_shouzhi").gameObject;
                m_PointObj = gameObject;
            }, true, true, 5);
    }

    private void refreshRes()
    {
        long motherIslandId = PlayerData.GetMotherIslandID();
        long islandCash = PlayerData.GetIslandCash(motherIslandId);
        long cashMaxNum = PlayerData.GetCashMaxNum(motherIslandId);
        transform.Find("top/ziyuan/zi/ziyuan3").GetComponent<UILabel>().text = UITool.ChangeNumToStr(islandCash);
        // The bar shows cash divided by capacity, capped at full. For example, 250 of 1000 gives
        // an x scale of 0.25, and any cash at or above capacity gives 1, which includes 0 cash
        // with a capacity of 0.
        if (islandCash < cashMaxNum)
            transform.Find("top/ziyuan/zi/di_jindutiao1").localScale = new Vector3(islandCash / (float) cashMaxNum, 1f, 1f);
        else
            transform.Find("top/ziyuan/zi/di_jindutiao1").localScale = new Vector3(1f, 1f, 1f);
        transform.Find("top/zuanshi/ziyuan4").GetComponent<UILabel>().text = PlayerData.RoleInfo.diamond.ToString();
    }

    private void refreshFrame()
    {
        refreshRes();
        // The map is rebuilt from scratch. Each icon's onClick is assigned rather than added, so a
        // rebuild replaces the previous handler.
        m_TidMaxLv.Clear();
        long motherIslandId = PlayerData.GetMotherIslandID();
        Transform transform = this.transform.Find("sc/ScrollView");
        int childCount = transform.childCount;
        for (int index1 = 0; index1 < childCount; ++index1)
        {
            Transform child = transform.GetChild(index1);
            string name = child.name;
            // Only children whose name contains icon_ count as technologies. The second
            // '_'-separated part must parse as an int, so icon_22 gives tid 22; anything else
            // makes int.Parse throw.
            if (name.Contains("icon_"))
            {
                string[] strArray = name.Split('_');
                int tid = int.Parse(strArray[1]);
                TechnologyDB technologyDbByTid = GameLocalData.GetTechnologyDBByTID(tid);
                // Both bars get a left pivot so that scaling x fills them from the left, as
                // refreshObj and refreshObjTime expect.
                child.Find("lvup1/jin").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
                child.Find("dengji1/jinduhuang").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
                UITool.ChangeSprIcon(child.Find("tu").GetComponent<UISprite>(), technologyDbByTid.Icon);
                child.Find("kejiicon").GetComponent<UILabel>().text = GameLocalData.GetLocalText(technologyDbByTid.name);
                int technologyMaxLv = GameLocalData.GetTechnologyMaxLv(tid);
                ScienceInfo scienceInfoByTid = PlayerData.GetScienceInfoByTid(motherIslandId, tid);
                // With science info, status 1 is shown as level 0, the same mapping the click
                // handler uses. The nono marker shows when the unlock condition for the next level
                // is not met.
                if (scienceInfoByTid != null)
                {
                    KEjiData keJiData = new KEjiData();
                    keJiData.lv = scienceInfoByTid.status != 1 ? scienceInfoByTid.level : 0;
                    keJiData.maxLv = technologyMaxLv;
                    keJiData.endtime = scienceInfoByTid.endTime;
                    keJiData.obj = child.gameObject;
                    keJiData.secAll = PlayerData.GetTrueSecForTech(scienceInfoByTid.tmpId, keJiData.lv);
                    m_TidMaxLv.Add(tid, keJiData);
                    Transform transform2 = keJiData.obj.transform.Find("liang2");
                    if (transform2 != null)
                    {
                        // A liang2 highlight means the tech is at level 1 or higher, and
                        // refreshHeng later reads these highlights to light rows.
                        if (keJiData.lv > 0)
                        {
                            transform2.gameObject.SetActive(true);
                            keJiData.obj.transform.Find("an2").gameObject.SetActive(false);
                        }
                        else
                        {
                            transform2.gameObject.SetActive(false);
                            keJiData.obj.transform.Find("an2").gameObject.SetActive(true);
                        }
                    }
                    Transform transform3 = keJiData.obj.transform.Find("liang1");
                    if (transform3 != null)
                    {
                        // A tech with a science entry always shows liang1 and hides the lock,
                        // whatever its level.
                        transform3.gameObject.SetActive(true);
                        keJiData.obj.transform.Find("an1").gameObject.SetActive(false);
                    }
                    keJiData.obj.transform.Find("suo").gameObject.SetActive(false);
                    keJiData.obj.transform.Find("nono").gameObject.SetActive(!GameLocalData.GetIsUnlockConditionByTIdLv(motherIslandId, tid, keJiData.lv + 1));
                }
                else
                {
                    // Without science info the tech is at level 0, has no timer, and takes secAll
                    // from level 1. Its unlock state comes from the level-1 condition: when
                    // unlocked, it shows liang1 and a white icon; when locked, it shows the lock
                    // and a grey icon.
                    KEjiData keJiData = new KEjiData();
                    keJiData.lv = 0;
                    keJiData.maxLv = technologyMaxLv;
                    keJiData.endtime = 0L;
                    keJiData.obj = child.gameObject;
                    keJiData.secAll = PlayerData.GetTrueSecForTech(tid, 1);
                    m_TidMaxLv.Add(tid, keJiData);
                    Transform transform2 = keJiData.obj.transform.Find("liang2");
                    if (transform2 != null)
                    {
                        transform2.gameObject.SetActive(false);
                        keJiData.obj.transform.Find("an2").gameObject.SetActive(true);
                    }
                    Transform transform3 = keJiData.obj.transform.Find("liang1");
                    bool unlockConditionByTidLv = GameLocalData.GetIsUnlockConditionByTIdLv(motherIslandId, tid, 1);
                    if (transform3 != null)
                    {
                        if (unlockConditionByTidLv)
                        {
                            transform3.gameObject.SetActive(true);
                            keJiData.obj.transform.Find("an1").gameObject.SetActive(false);
                        }
                        else
                        {
                            transform3.gameObject.SetActive(false);
                            keJiData.obj.transform.Find("an1").gameObject.SetActive(true);
                        }
                    }
                    if (unlockConditionByTidLv)
                    {
                        keJiData.obj.transform.Find("suo").gameObject.SetActive(false);
                        keJiData.obj.transform.Find("tu").GetComponent<UISprite>().color = new Color(1f, 1f, 1f);
                    }
                    else
                    {
                        keJiData.obj.transform.Find("suo").gameObject.SetActive(true);
                        keJiData.obj.transform.Find("tu").GetComponent<UISprite>().color = new Color(0.3294118f, 0.3294118f, 0.3294118f);
                    }
                    keJiData.obj.transform.Find("nono").gameObject.SetActive(false);
                }
                // The handler reads tid and science info again at click time instead of capturing
                // the loop values, so it sees data that changed after the last rebuild. With no
                // entry, the popup gets id 0, status 3 and level-0 data. Otherwise status 1 again
                // maps to level 0, and the condition and cost describe the next level.
                UIEventListener.Get(child.gameObject).onClick = _obj =>
                {
                    if (m_PointObj != null)
                        Destroy(m_PointObj);
                    string[] strArray1 = _obj.name.Split('_');
                    int tid1 = int.Parse(strArray1[1]);
                    long motherIslandId1 = PlayerData.GetMotherIslandID();
                    ScienceInfo scienceInfoByTid1 = PlayerData.GetScienceInfoByTid(motherIslandId1, tid1);
                    if (scienceInfoByTid1 == null)
                    {
                        TechnologyDB technologyDbByTidLv = GameLocalData.GetTechnologyDBByTIDLV(tid1, 0);
                        TechnologyData datas = TechnologyData.CreateData(0L, tid1, 3, GameLocalData.GetLocalText(technologyDbByTidLv.name), 0, GameLocalData.GetLocalText(technologyDbByTidLv.Desc), technologyDbByTidLv.Icon, GameLocalData.GetUnlockConditionByTIdLv(motherIslandId1, tid1, 1), 0L, PlayerData.GetTrueSecForTech(tid1, 0), GameLocalData.GetIsUnlockConditionByTIdLv(motherIslandId1, tid1, 1), GameLocalData.GetTechnologyCostDict(tid1, 1), technologyDbByTidLv.ShowType - 1, 0, 0);
                        UI_BuildingPopup2.OpenUIBuildingPopup2(datas, null);
                    }
                    else
                    {
                        int lv = 0;
                        if (scienceInfoByTid1.status == 1)
                            lv = 0;
                        else
                            lv = scienceInfoByTid1.level;
                        TechnologyDB technologyDbByTidLv = GameLocalData.GetTechnologyDBByTIDLV(tid1, lv);
                        TechnologyData datas = TechnologyData.CreateData(scienceInfoByTid1.id, tid1, scienceInfoByTid1.status, GameLocalData.GetLocalText(technologyDbByTidLv.name), lv, GameLocalData.GetLocalText(technologyDbByTidLv.Desc), technologyDbByTidLv.Icon, GameLocalData.GetUnlockConditionByTIdLv(motherIslandId1, tid1, lv + 1), scienceInfoByTid1.endTime, PlayerData.GetTrueSecForTech(tid1, lv), GameLocalData.GetIsUnlockConditionByTIdLv(motherIslandId1, tid1, lv + 1), GameLocalData.GetTechnologyCostDict(tid1, lv + 1), technologyDbByTidLv.ShowType - 1, 0, scienceInfoByTid1.guildHelp);
                        UI_BuildingPopup2.OpenUIBuildingPopup2(datas, null);
                    }
                };
            }
        }
        // refreshHeng must follow the icon updates because it reads the liang2 states they just
        // set.
        refreshObj();
        refreshHeng();
    }

    private void refreshObj()
    {
        List<int> list = new List<int>(m_TidMaxLv.Keys);
        for (int index1 = 0; index1 < list.Count; ++index1)
        {
            KEjiData keJiData = m_TidMaxLv[list[index1]];
            // maxkuang shows when the tech is at its maximum level. The level bar is lv divided by
            // maxLv: 3 of 10 gives a scale of 0.3 and the label 3/10.
            keJiData.obj.transform.Find("maxkuang").gameObject.SetActive(keJiData.lv == keJiData.maxLv);
            refreshObjTime(keJiData);
            keJiData.obj.transform.Find("dengji1/jinduhuang").localScale = new Vector3(keJiData.lv / (float) keJiData.maxLv, 1f, 1f);
            keJiData.obj.transform.Find("dengji1/dengji").GetComponent<UILabel>().text = keJiData.lv + "/" + keJiData.maxLv;
        }
    }

    private void refreshObjTime(KEjiData gd)
    {
        // An endtime of 0 means no timer. Both the remaining span and secAll are divided by 10, so
        // the bar fills by elapsed share: a span of 300 (30) against a secAll of 1200 (120) fills
        // 1 - 30/120 = 0.75. Once the span is not positive, the bar hides.
        if (gd.endtime > 0L)
        {
            float spanTime = TimeTools.GetSpanTime(gd.endtime) / 10f;
            if (spanTime > 0f)
            {
                gd.obj.transform.Find("lvup1").gameObject.SetActive(true);
                gd.obj.transform.Find("lvup1/jin").localScale = new Vector3(1f - spanTime / (gd.secAll / 10), 1f, 1f);
            }
            else
                gd.obj.transform.Find("lvup1").gameObject.SetActive(false);
        }
        else
            gd.obj.transform.Find("lvup1").gameObject.SetActive(false);
    }

    private void refreshHeng()
    {
        // A row is lit only if every listed highlight is activeInHierarchy, so a highlight under
        // an inactive parent counts as off. An empty list would leave the row lit.
        List<GameObject> list = new List<GameObject>(m_DictObj.Keys);
        for (int index = 0; index < list.Count; ++index)
        {
            List<GameObject> gameObjectList = m_DictObj[list[index]];
            bool flag = true;
            for (int i = 0; i < gameObjectList.Count; ++i)
            {
                if (!gameObjectList[i].activeInHierarchy)
                {
                    flag = false;
                    break;
                }
            }
            if (flag)
            {
                list[index].transform.Find("liang").gameObject.SetActive(true);
                list[index].transform.Find("an").gameObject.SetActive(false);
            }
            else
            {
                list[index].transform.Find("liang").gameObject.SetActive(false);
                list[index].transform.Find("an").gameObject.SetActive(true);
            }
        }
    }

    public void UpdateendTime(int tid, long endtime)
    {
        // Only the stored endtime changes, and only when tid is in the map; lv and secAll stay as
        // they are, and an unknown tid is ignored. The bar picks up the new time on the next
        // tenth-frame refreshObj, and the value is replaced when refreshFrame rebuilds the map
        // from player data.
        List<int> list = new List<int>(m_TidMaxLv.Keys);
        for (int index = 0; index < list.Count; ++index)
        {
            if (list[index] == tid)
            {
                m_TidMaxLv[tid].endtime = endtime;
                break;
            }
        }
    }
}
