/*
 * A Unity screen that shows a grid of technology icons, each a child of the scroll view named
 * "icon_<tid>", with its level, max level, upgrade progress and lock state taken from PlayerData
 * and GameLocalData. Create loads the screen's resource bundle and then builds the screen. Awake
 * wires the buttons, registers the connector rows and does a first full refresh. refreshFrame
 * rebuilds the m_TidMaxLv cache from the icons, and Update polls every tenth frame to rebuild
 * after a data change and redraw bars from that cache. Clicking an icon opens a popup built from
 * live player data, and PointAt scrolls to an icon and plays a pointer animation.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UI_WarkEJI : MonoBehaviour {
    /// <summary>
    /// Cache keyed by the technology id parsed from icon names. refreshFrame clears and refills it,
    /// refreshObj reads it on each poll, and UpdateendTime patches its end times in place.
    /// </summary>
    private Dictionary<int,KEjiData> m_TidMaxLv = new Dictionary<int, KEjiData>();
    /// <summary>
    /// Maps each connector row object to the "liang2" highlight objects of the icons it joins.
    /// refreshHeng lights a row only when every listed highlight is active.
    /// </summary>
    private Dictionary<GameObject,List<GameObject>> m_DictObj = new Dictionary<GameObject, List<GameObject>>();
    /// <summary>
    /// The pointer animation object set by PointAt's animation callback; it is destroyed before a
    /// new pointer is made and whenever an icon is clicked.
    /// </summary>
    private GameObject m_PointObj;
    /// <summary>
    /// Frame counter for Update's polling; with modulo 10 the refresh work runs on frames 0, 10, 20
    /// and so on, so the first frame already polls.
    /// </summary>
    private long m_Ticks = 0L;
    
    /// <summary>
    /// Loads the bundle at this screen's resource path on the shared coroutine host. Once it has
    /// loaded, callback2 runs before the screen is created and callback runs after, so only
    /// callback can rely on the new instance existing.
    /// </summary>
    public static void Create(Action callback = null,Action callback2 = null) {
        CoroutineHost coroutine = CoroutineHost.GetCoroutineHost();
        List<string> dllNames = new List<string>() {
            UIFactory.GetResPath<UI_WarkEJI>(),
        };
        coroutine.StartCoroutine(ResourceMgr.LoadResBundle(dllNames,()=>{
            if (callback2!=null) {
                callback2();
            }

            UI_WarkEJI wii = UIFactory.CreateGetUI<UI_WarkEJI>();
            if (callback != null) {
                callback();
            }
        }));
    }
    
    void Awake() {
        List<UIAnchor> listAnchorTop = new List<UIAnchor>();
        listAnchorTop.Add(transform.Find("top").GetComponent<UIAnchor>());
        UICommon.SetAnchorPosByScreen(listAnchorTop, gameObject, null);
        
        UIEventListener.Get(transform.Find("bottom/fanhui").gameObject).onClick = (obj) => {
            UITool.ReturnLastUI();
        };
        UIEventListener.Get(transform.Find("top/zuanshi/anniu").gameObject).onClick = (obj) => {
            UIFactory.FindUI<UI_Bottom>().Init(40);
        };
        
        // A left pivot makes the resource bar shrink toward its left edge when refreshRes scales
        // its x between 0 and 1.
        transform.Find("top/ziyuan/zi/di_jindutiao1").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;

        // Rows are registered before refreshFrame runs so that its closing refreshHeng call sees
        // the highlights set in that same pass. Dictionary.Add throws if the same row object is
        // added twice.
        m_DictObj.Add(transform.Find("sc/ScrollView/hang1").gameObject,new List<GameObject>(){
            transform.Find("sc/ScrollView/icon_31/liang2").gameObject,
            transform.Find("sc/ScrollView/icon_11/liang2").gameObject});
        m_DictObj.Add(transform.Find("sc/ScrollView/hang3").gameObject,new List<GameObject>(){
            transform.Find("sc/ScrollView/icon_43/liang2").gameObject,
            transform.Find("sc/ScrollView/icon_44/liang2").gameObject});
        m_DictObj.Add(transform.Find("sc/ScrollView/hang4").gameObject,new List<GameObject>(){
            transform.Find("sc/ScrollView/icon_46/liang2").gameObject,
            transform.Find("sc/ScrollView/icon_47/liang2").gameObject,
            transform.Find("sc/ScrollView/icon_48/liang2").gameObject});
        m_DictObj.Add(transform.Find("sc/ScrollView/hang6").gameObject,new List<GameObject>(){
            transform.Find("sc/ScrollView/icon_42/liang2").gameObject,
            transform.Find("sc/ScrollView/icon_13/liang2").gameObject,
            transform.Find("sc/ScrollView/icon_12/liang2").gameObject});
        
        refreshFrame();
    }
    
    void Start() {
        
    }
    
    void Update() {
        // After a rebuild, DataHasRefresh is called so the next poll does not rebuild again.
        // refreshObj runs on every poll either way, so upgrade progress bars keep advancing while
        // no data changes.
        if (m_Ticks%10 == 0) {
            if (PlayerData.DataChange) {
                refreshFrame();
                PlayerData.DataHasRefresh();
            }
            refreshObj();
        }
    
        m_Ticks++;
    }

    /// <summary>
    /// Destroys any existing pointer, then looks up the icon for tid; an unknown tid leaves nothing
    /// shown.
    /// </summary>
    public void PointAt(int tid) {
        if (m_PointObj!=null) {
            Destroy(m_PointObj);
        }
        Transform scrollview = transform.Find("sc/ScrollView");
        Transform ejiObj = transform.Find(string.Format("sc/ScrollView/icon_{0}",tid));
        if (ejiObj != null) {
            // ejiThisY is the icon's position relative to the panel's current clip centre. The
            // icon counts as below the visible area when its bottom edge, its centre minus half
            // its collider height, is under -panelHeight/2. Example: panel height 600, icon y -400
            // and height 100 gives -450 < -300, so the view is moved by y = -400 + 300 - 100 + 40
            // = -160 before the pointer appears.
            float ejiThisY = ejiObj.localPosition.y - scrollview.GetComponent<UIPanel>().clipOffset.y;
            float panelHeight = scrollview.GetComponent<UIPanel>().baseClipRegion.w;
            float ejiThisHeigth = ejiObj.GetComponent<BoxCollider>().size.y;
            if (ejiThisY - ejiThisHeigth / 2f < -panelHeight/2f) {
                iAction.AddAction(scrollview.gameObject,
                    new ActionSequence(
                        new ActionScrvMoveBy(0.5f,new Vector3(0,ejiThisY + panelHeight/2f - ejiThisHeigth + 40f)),
                        new ActionInterval(0.5f),
                        new ActionCallback(() => {
                            UITool.CreateAnim(ejiObj.Find("tu"),"SE_shouzhi",-1,()=> {
                                m_PointObj = ejiObj.Find("tu/SE_shouzhi").gameObject;
                            });
                        })
                    )
                );
            }
            else {
                // The icon is already in view, so the pointer animation plays at once with no
                // scroll.
                UITool.CreateAnim(ejiObj.Find("tu"),"SE_shouzhi",-1,()=> {
                    m_PointObj = ejiObj.Find("tu/SE_shouzhi").gameObject;
                });
            }
        }
    }
    
    /// <summary>
    /// Shows the mother island's cash and fills the bar by cash divided by its maximum; for
    /// example, 250 of 1000 gives an x scale of 0.25. At or above the maximum, the scale is pinned
    /// to 1.
    /// </summary>
    private void refreshRes() {
        long iid = PlayerData.GetMotherIslandID();
        long ziyuan = PlayerData.GetIslandCash(iid);
        long ziyuanMax = PlayerData.GetCashMaxNum(iid);
        transform.Find("top/ziyuan/zi/ziyuan3").GetComponent<UILabel>().text = UITool.ChangeNumToStr(ziyuan);
        if (ziyuan < ziyuanMax) {
            transform.Find("top/ziyuan/zi/di_jindutiao1").localScale = new Vector3((float)ziyuan/(float)ziyuanMax,1,1);
        }
        else {
            transform.Find("top/ziyuan/zi/di_jindutiao1").localScale = new Vector3(1,1,1);
        }
        transform.Find("top/zuanshi/ziyuan4").GetComponent<UILabel>().text = PlayerData.RoleInfo.diamond.ToString();
    }
    
    /// <summary>
    /// Walks every scroll view child whose name contains "icon_", sets its icon and name from
    /// config, and builds a cache entry from the island's science record, or a level 0 entry when
    /// there is none.
    /// </summary>
    private void refreshFrame() {
        refreshRes();
        m_TidMaxLv.Clear();

        long islandID = PlayerData.GetMotherIslandID();

        Transform scrollview = transform.Find("sc/ScrollView");
        int ejiCnt = scrollview.childCount;
        for (int i=0;i<ejiCnt;i++) {
            Transform ejiObj = scrollview.GetChild(i);
            string objName = ejiObj.name;
            if (!objName.Contains("icon_")) {
                continue;
            }

            // Takes the text after the first underscore as the id, so "icon_31" gives 31.
            // int.Parse throws if that part is not a number.
            string[] objNames = objName.Split('_');
            int tid = int.Parse(objNames[1]);
            TechnologyDB confTech = GameLocalData.GetTechnologyDBByTID(tid);

            ejiObj.Find("lvup1/jin").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
            ejiObj.Find("dengji1/jinduhuang").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
            UITool.ChangeSprIcon(ejiObj.Find("tu").GetComponent<UISprite>(),confTech.Icon);
            ejiObj.Find("kejiicon").GetComponent<UILabel>().text = GameLocalData.GetLocalText(confTech.name);
            
            int maxLv = GameLocalData.GetTechnologyMaxLv(tid);
            ScienceInfo sci = PlayerData.GetScienceInfoByTid(islandID,tid);
            if (sci!=null) {
                KEjiData keji = new KEjiData();
                // A record with status 1 is shown as level 0 whatever its stored level; the click
                // handler applies the same rule.
                if (sci.status == 1) {
                    keji.lv = 0;
                }
                else {
                    keji.lv = sci.level;
                }
                keji.maxLv = maxLv;
                keji.endtime = sci.endTime;
                keji.obj = ejiObj.gameObject;
                // With a record, the duration comes from the record's tmpId at the shown level;
                // without one, it comes from tid at level 1.
                keji.secAll = PlayerData.GetTrueSecForTech(sci.tmpId,keji.lv);
                m_TidMaxLv.Add(tid, keji);
                
                // The liang2 highlight is on once the level is above 0, with an2 as its dark
                // counterpart. These liang2 objects are the ones listed in m_DictObj, so they
                // drive refreshHeng.
                Transform liang = keji.obj.transform.Find("liang2");
                if (liang != null) {
                    if (keji.lv > 0) {
                        liang.gameObject.SetActive(true);
                        keji.obj.transform.Find("an2").gameObject.SetActive(false);
                    }
                    else {
                        liang.gameObject.SetActive(false);
                        keji.obj.transform.Find("an2").gameObject.SetActive(true);
                    }
                }
                Transform liang1 = keji.obj.transform.Find("liang1");
                if (liang1 != null) {
                    liang1.gameObject.SetActive(true);
                    keji.obj.transform.Find("an1").gameObject.SetActive(false);
                }
                keji.obj.transform.Find("suo").gameObject.SetActive(false);
                // "nono" is shown when the unlock condition for the next level is not met.
                keji.obj.transform.Find("nono").gameObject.SetActive(
                    !GameLocalData.GetIsUnlockConditionByTIdLv(islandID,tid,keji.lv+1));
            }
            else {
                // Without a record, the entry has level 0 and no timer. Its lock visuals depend on
                // whether level 1 is unlocked, and locked icons are tinted grey at 84/255 per
                // channel.
                KEjiData keji = new KEjiData();
                keji.lv = 0;
                keji.maxLv = maxLv;
                keji.endtime = 0L;
                keji.obj = ejiObj.gameObject;
                keji.secAll = PlayerData.GetTrueSecForTech(tid,1);
                m_TidMaxLv.Add(tid, keji);
                
                Transform liang = keji.obj.transform.Find("liang2");
                if (liang != null) {
                    liang.gameObject.SetActive(false);
                    keji.obj.transform.Find("an2").gameObject.SetActive(true);
                }
                Transform liang1 = keji.obj.transform.Find("liang1");
                bool isUnlock = GameLocalData.GetIsUnlockConditionByTIdLv(islandID, tid, 1);
                if (liang1 != null) {
                    if (isUnlock) {
                        liang1.gameObject.SetActive(true);
                        keji.obj.transform.Find("an1").gameObject.SetActive(false);
                    }
                    else {
                        liang1.gameObject.SetActive(false);
                        keji.obj.transform.Find("an1").gameObject.SetActive(true);
                    }
                }

                if (isUnlock) {
                    keji.obj.transform.Find("suo").gameObject.SetActive(false);
                    keji.obj.transform.Find("tu").GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                }
                else {
                    keji.obj.transform.Find("suo").gameObject.SetActive(true);
                    keji.obj.transform.Find("tu").GetComponent<UISprite>().color = new Color(84f/255f,84f/255f,84f/255f,1);
                }
                keji.obj.transform.Find("nono").gameObject.SetActive(false);
            }

            // Each refreshFrame replaces this handler. It reads tid again from the clicked
            // object's name and fetches fresh science data at click time instead of using the
            // cache.
            UIEventListener.Get(ejiObj.gameObject).onClick = (_obj) => {
                if (m_PointObj!=null) {
                    Destroy(m_PointObj);
                }
                string[] objNames1 = _obj.name.Split('_');
                int tid1 = int.Parse(objNames1[1]);
                
                long iid1 = PlayerData.GetMotherIslandID();
                ScienceInfo sci1 = PlayerData.GetScienceInfoByTid(iid1,tid1);
                if (sci1 == null) {
                    
                    // Without a record, the popup is built at level 0 with status 3, using the
                    // level 1 unlock check, text and cost.
                    TechnologyDB conftech = GameLocalData.GetTechnologyDBByTIDLV(tid1,0);
                    TechnologyData gd1 = TechnologyData.CreateData(0,tid1,3,
                        GameLocalData.GetLocalText(conftech.name),0,
                        GameLocalData.GetLocalText(conftech.Desc),conftech.Icon,
                        GameLocalData.GetUnlockConditionByTIdLv(iid1,tid1,1),0,
                        PlayerData.GetTrueSecForTech(tid1,0),
                        GameLocalData.GetIsUnlockConditionByTIdLv(iid1,tid1,1),
                        GameLocalData.GetTechnologyCostDict(tid1,1),conftech.ShowType-1,0,0);
                    UI_BuildingPopup2.OpenUIBuildingPopup2(gd1);
                }
                else {
                    int tmpLv = 0;
                    if (sci1.status == 1) {
                        tmpLv = 0;
                    }
                    else {
                        tmpLv = sci1.level;
                    }
                    // With a record, the popup uses the shown level for config and duration, and
                    // the next level for the unlock condition and cost. It also passes the
                    // record's end time and guildHelp.
                    TechnologyDB conftech = GameLocalData.GetTechnologyDBByTIDLV(tid1,tmpLv);
                    TechnologyData gd1 = TechnologyData.CreateData(sci1.id,tid1,sci1.status,
                        GameLocalData.GetLocalText(conftech.name),tmpLv,
                        GameLocalData.GetLocalText(conftech.Desc),conftech.Icon,
                        GameLocalData.GetUnlockConditionByTIdLv(iid1,tid1,tmpLv+1),
                        sci1.endTime,
                        PlayerData.GetTrueSecForTech(tid1,tmpLv),
                        GameLocalData.GetIsUnlockConditionByTIdLv(iid1,tid1,tmpLv+1),
                        GameLocalData.GetTechnologyCostDict(tid1,tmpLv+1),conftech.ShowType-1,0,sci1.guildHelp);
                    UI_BuildingPopup2.OpenUIBuildingPopup2(gd1);
                }
            };
        }
        // This order matters: the highlight states set in the loop above must be in place before
        // refreshHeng reads them.
        refreshObj();
        refreshHeng();
    }
    
    /// <summary>
    /// For each cached entry, shows the max frame when the level equals the max level and fills the
    /// level bar by lv/maxLv. For example, level 3 of 10 gives a scale of 0.3 and the label "3/10".
    /// </summary>
    private void refreshObj() {
        List<int> listTid = new List<int>(m_TidMaxLv.Keys);
        for (int i=0;i<listTid.Count;i++) {
            KEjiData ke = m_TidMaxLv[listTid[i]];
            ke.obj.transform.Find("maxkuang").gameObject.SetActive(ke.lv == ke.maxLv);

            refreshObjTime(ke);
            ke.obj.transform.Find("dengji1/jinduhuang").localScale = new Vector3((float)ke.lv/(float)ke.maxLv,1,1);
            ke.obj.transform.Find("dengji1/dengji").GetComponent<UILabel>().text = ke.lv + "/" + ke.maxLv;
        }
    }
    
    private void refreshObjTime(KEjiData gd) {
        if (gd.endtime > 0) {
            // Both the remaining time and secAll are divided by 10, and the bar is 1 minus
            // remaining over total. If GetSpanTime returns 300 and secAll is 1200, spanTime is 30
            // and the scale is 1 - 30/120 = 0.75. With no end time, or once it has passed, the
            // progress group is hidden.
            float spanTime = TimeTools.GetSpanTime(gd.endtime)/10f;
            if (spanTime > 0) {
                gd.obj.transform.Find("lvup1").gameObject.SetActive(true);
                gd.obj.transform.Find("lvup1/jin").localScale = new Vector3(1 - spanTime / (gd.secAll/10),1,1);
            }
            else {
                gd.obj.transform.Find("lvup1").gameObject.SetActive(false);
            }
        }
        else {
            gd.obj.transform.Find("lvup1").gameObject.SetActive(false);
        }
    }

    private void refreshHeng() {
        List<GameObject> listKey = new List<GameObject>(m_DictObj.Keys);
        for (int i = 0; i < listKey.Count; i++) {
            List<GameObject> listVal = m_DictObj[listKey[i]];
            bool openAll = true;
            for (int j = 0; j < listVal.Count; j++) {
                // activeInHierarchy is false when the highlight or any of its parents is inactive,
                // so a hidden parent also leaves the row dark.
                if (!listVal[j].activeInHierarchy) {
                    openAll = false;
                    break;
                }
            }
            if (openAll) {
                listKey[i].transform.Find("liang").gameObject.SetActive(true);
                listKey[i].transform.Find("an").gameObject.SetActive(false);
            }
            else {
                listKey[i].transform.Find("liang").gameObject.SetActive(false);
                listKey[i].transform.Find("an").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Sets the cached end time for tid in place so the next poll's refreshObj redraws its progress
    /// bar. An id that is not in the cache is ignored, and the next refreshFrame overwrites the
    /// value from the science record.
    /// </summary>
    public void UpdateendTime(int tid, long endtime) {
        var listTID = new List<int>(m_TidMaxLv.Keys);
        for (int i = 0; i < listTID.Count; i++) {
            if (listTID[i] == tid) {
                m_TidMaxLv[tid].endtime = endtime;
                break;
            }
        }
    }
}
