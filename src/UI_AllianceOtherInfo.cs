/*
 * Shows another alliance's header details and a scrolling list of its members, with actions for a
 * selected member, for the commander, and a join request. Create fetches the guild over the
 * network, converts it with CreateData, loads the UI bundle and calls Init. Init fills the header,
 * builds a pool of up to ten reusable rows, and restores a saved selection and scroll position. As
 * the view scrolls, Update moves pooled rows from one end of the list to the other, and refreshPos
 * lays the rows out around the selected one, leaving a gap for the action button group. Before
 * leaving for mail or chat, the handlers store the guild id, selection, window start and both
 * scroll offsets with AddLastUI, so this screen can be rebuilt in the same state.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_AllianceOtherInfo : MonoBehaviour
{
    /// <summary>
    /// Set by Init; the click handlers and Update read it, so it stays null until Init has run.
    /// </summary>
    AllianceOtherInfoData m_Data;

    /// <summary>
    /// int.MaxValue means nothing is selected, so the checks against memberList.Count fail and
    /// every row index compares as not greater than it, which means no gap is inserted.
    /// </summary>
    private int m_CurSelectIndex = int.MaxValue ;

    private GameObject  m_btngroup;
    /// <summary>
    /// Pooled row objects, each named with the member index it currently shows; refreshPos and the
    /// row click handler parse these names back to indices.
    /// </summary>
    private List<GameObject>  m_ObjList = new List<GameObject> ();

    /// <summary>
    /// Inclusive range of member indices held by the pool; Update shifts both ends together by one
    /// step for each recycled row.
    /// </summary>
    private int m_IndexMin, m_IndexMax;
    private Vector3 m_FirstPos;
    /// <summary>
    /// m_DeltaY is the row spacing, m_DeltaY2 the extra offset added below the selected row for the
    /// button group, m_MinY and m_MaxY the recycle thresholds, and m_ScY the scroll view's y as
    /// captured in Awake.
    /// </summary>
    private float m_MinY, m_MaxY, m_DeltaY,m_DeltaY2 , m_ScY;

    /// <summary>
    /// Copies guild fields into the view model and resolves the language name and label list
    /// through GameLocalData; members keep their server order, and a member's position becomes its
    /// row index everywhere else in this class.
    /// </summary>
    public static AllianceOtherInfoData CreateData (GuildInfo arg1, List<GuildMemberInfo> arg2){
        AllianceOtherInfoData tData = new AllianceOtherInfoData ();
        tData.id = arg1.id;
        tData.name = arg1.name;
        tData.commanderID = arg1.leaderID;
        tData.commanderName = arg1.leaderName;
        tData.memCnt = arg1.count;
        tData.memMax = arg1.limit;
        tData.fightP = arg1.fightP;
        tData.icon = arg1.icon;
        tData.langtype = GameLocalData.LangName (arg1.langtype);
        tData.lbl = GameLocalData.GetAllianceLbl(arg1.label);

        for (int i = 0; i < arg2.Count; i ++) {
            MemberData memdata = new MemberData ();
            memdata.id = arg2[i].roleId;
            memdata.name = arg2[i].name;
            memdata.rank = arg2[i].post;
            memdata.fightP = arg2[i].fightP;
            memdata.icon = arg2[i].icon;

            tData.memberList.Add (memdata);
        }
        return tData;
    }

    /// <summary>
    /// Same flow as the six-argument overload, except that it passes the new instance's own m_ScY
    /// as the scroll y, so the list opens at the view's starting y while the clip offset still
    /// takes curScClipY.
    /// </summary>
    public static void Create (long id, int selectindex, int min, float curScClipY, System.Action callback) {
        CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetOtherGuildInfo(id, delegate (GuildInfo arg1, List<GuildMemberInfo> arg2) {
            CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
            List<string> asset = new List<string>();
            asset.Add(UIFactory.GetResPath<UI_AllianceOtherInfo>());
            coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(asset, delegate () {
                UI_AllianceOtherInfo t = UIFactory.CreateGetUI<UI_AllianceOtherInfo>(null, false);
                // callback runs only after Init, so the caller sees a fully populated screen;
                // nothing here handles a failed fetch or load.
                t.Init(CreateData (arg1, arg2), selectindex, min, t.m_ScY, curScClipY);
                callback();
            }, true));
        }));
    }

    /// <summary>
    /// The five strings that the handlers pass to AddLastUI (guild id, selected index, window
    /// start, scroll y and clip y) follow the same order as this overload's leading parameters.
    /// </summary>
    public static void Create (long id, int selectindex, int min , float curScY , float curScClipY,  System.Action callback ) {
        CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetOtherGuildInfo(id, delegate (GuildInfo arg1, List<GuildMemberInfo> arg2) {
            CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
            List<string> asset = new List<string>();
            asset.Add(UIFactory.GetResPath<UI_AllianceOtherInfo>());
            coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(asset, delegate () {
                UI_AllianceOtherInfo t = UIFactory.CreateGetUI<UI_AllianceOtherInfo>(null, false);
                t.Init (CreateData (arg1, arg2), selectindex, min, curScY,  curScClipY);
                callback();
            }, true));
        }));
    }

    /// <summary>
    /// Wires the buttons and prepares the list templates; the handlers read m_Data and the index
    /// fields only when clicked, which is after Init.
    /// </summary>
    void Awake() {      
        UICommon.ScreenAutoFit (this.gameObject, true);

        UIEventListener.Get(transform.Find("sc1/ScrollView/btnGroup/xiangqing/anniu1").gameObject).onClick = delegate (GameObject _obj) {
            // The bound check also rejects the int.MaxValue "no selection" value, so these actions
            // need a selected member.
            if (m_CurSelectIndex < m_Data.memberList.Count) {
                List<string> strlist = new List<string>();
                strlist.Add(m_Data.id.ToString());
                strlist.Add(m_CurSelectIndex.ToString());
                strlist.Add(m_IndexMin.ToString());
                strlist.Add(transform.Find("sc1/ScrollView").localPosition.y.ToString());
                strlist.Add(transform.Find("sc1/ScrollView").GetComponent<UIPanel>().clipOffset.y.ToString());
                // Stores the state before the bottom UI switches frames, so that returning can
                // rebuild this list at the same position.
                UITool.AddLastUI<UI_AllianceOtherInfo>(strlist); 

                UI_Bottom bottomUI = UIFactory.FindUI<UI_Bottom>();
                bottomUI.AddInitParam("2");
                bottomUI.AddInitParam(m_Data.memberList[m_CurSelectIndex].id.ToString());
                bottomUI.AddInitParam("2");
                bottomUI.Init((int)UITool.UIType.UI_Themail, null);
            }
        };

        UIEventListener.Get(transform.Find("sc1/ScrollView/btnGroup/youjian/anniu1").gameObject).onClick = delegate (GameObject _obj) {
            if (m_CurSelectIndex < m_Data.memberList.Count) {
                List<string> strlist = new List<string>();
                strlist.Add(m_Data.id.ToString());
                strlist.Add(m_CurSelectIndex.ToString());
                strlist.Add(m_IndexMin.ToString());
                strlist.Add(transform.Find("sc1/ScrollView").localPosition.y.ToString());
                strlist.Add(transform.Find("sc1/ScrollView").GetComponent<UIPanel>().clipOffset.y.ToString());

                UITool.AddLastUI<UI_AllianceOtherInfo>(strlist);        
                // Requests the chat group shared with the selected member. A positive id opens
                // that group chat; otherwise only the name is passed to the chat frame.
                StartCoroutine(NetCmd.GetGroupId( m_Data.memberList[m_CurSelectIndex].id, delegate(long groupid) {
                    if (groupid > 0) {
                        UI_Bottom bottomUI = UIFactory.FindUI<UI_Bottom>();
                        bottomUI.AddInitParam(groupid.ToString());
                        bottomUI.AddInitParam(m_Data.memberList[m_CurSelectIndex].name);
                        bottomUI.Init((int)UITool.UIType.UI_groupChat, null);
                    }
                    else {
                        UI_Bottom bottomUI = UIFactory.FindUI<UI_Bottom>();
                        bottomUI.AddInitParam(m_Data.memberList[m_CurSelectIndex].name);
                        bottomUI.Init((int)UITool.UIType.UI_groupChat, null);
                    }
                }));         
            }
        };

        // Returns to whatever screen was stored before this one was opened.
        UIEventListener.Get(transform.Find("fanhui").gameObject).onClick = delegate (GameObject _obj) {
            UITool.ReturnLastUI(null);
        };

        UIEventListener.Get(transform.Find("anniu/gp1/anniu2").gameObject).onClick = delegate (GameObject _obj) {

            // Join requests are allowed only after the player's alliance re-entry time has passed;
            // otherwise the else branch shows the time still left.
            if (PlayerData.MyAlliance.canEnterTime < ServerData.SystemTime) {
                BuildingInfo buildingInfo = PlayerData.GetBuildingInfoByTid (PlayerData.GetMotherIslandID (), (int)BuildingType.Type.ALLIANCE);
                // The alliance building on the mother island must be at least level 1. On success
                // only the label changes to the "applying" text; the button itself stays active.
                if (buildingInfo != null && buildingInfo.level >= 1) {
                    StartCoroutine(NetCmd.ApplyJoinGuild (m_Data.id, delegate() {
                        transform.Find ("anniu/gp1/sqjr").GetComponent<UILabel>().text = GameLocalData.GetLocalText("applyingAlliance");
                    }));               
                }
                else {
                    // Explains the building requirement. Its callback opens the building frame and
                    // points at the level-1 alliance building.
                    UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(2, string.Format (GameLocalData.GetLocalText("applyAllianceerr2"), 1), "", delegate () {
                        BuildingDB bdb = GameLocalData.GetBuildingDBByBIDLv ((int)BuildingType.Type.ALLIANCE, 1);
                        int type = UI_Building1.GetFrameBuildType(bdb);
                        (UIFactory.FindUI<UI_Bottom>() as UI_Bottom)
                            .Init ((int)UITool.UIType.UI_Building1, delegate () {
                            UIFactory.FindUI<UI_Building_New>().PointAt(bdb.BudlingId);
                        });
                    }, 0));
                }
            }
            else {
                UI_Tips.MessageHint (this.gameObject, GameLocalData.GetLocalText("applyAllianceErr2") + ": " + UITool.ChangeSecToTime(TimeTools.GetSpanTime (PlayerData.MyAlliance.canEnterTime) / 10));
            }
        };

        // Chats with the commander. Unlike the member actions this needs no selection, so the
        // stored selected index may be int.MaxValue, which Init then treats as "none".
        UIEventListener.Get(transform.Find("anniu/gp2/anniu3").gameObject).onClick = delegate (GameObject _obj) {
            List<string> strlist = new List<string>();
            strlist.Add(m_Data.id.ToString());
            strlist.Add(m_CurSelectIndex.ToString());
            strlist.Add(m_IndexMin.ToString());
            strlist.Add(transform.Find("sc1/ScrollView").localPosition.y.ToString());
            strlist.Add(transform.Find("sc1/ScrollView").GetComponent<UIPanel>().clipOffset.y.ToString());

            UITool.AddLastUI<UI_AllianceOtherInfo>(strlist);
            StartCoroutine(NetCmd.GetGroupId( m_Data.commanderID , delegate(long groupid) {
                if (groupid > 0) {
                    UI_Bottom bottomUI = UIFactory.FindUI<UI_Bottom>();
                    bottomUI.AddInitParam(groupid.ToString());
                    bottomUI.AddInitParam(m_Data.commanderName);
                    bottomUI.Init((int)UITool.UIType.UI_groupChat, null);
                }
                else {
                    UI_Bottom bottomUI = UIFactory.FindUI<UI_Bottom>();
                    bottomUI.AddInitParam(m_Data.commanderName);
                    bottomUI.Init((int)UITool.UIType.UI_groupChat, null);
                }
            }));
        };

        // Captured before Init moves the scroll view, so it holds the prefab's starting y; Update
        // measures scrolling relative to it.
        m_ScY =  transform.Find ("sc1/ScrollView").localPosition.y;
        // item2 and item3 stay in the hierarchy and are not clicked; item2 is used only to measure
        // the row spacing.
        transform.Find("sc1/ScrollView/item2").GetComponent<BoxCollider>().enabled = false;
        transform.Find("sc1/ScrollView/item3").GetComponent<BoxCollider>().enabled = false;
        m_btngroup = transform.Find("sc1/ScrollView/btnGroup").gameObject;
        transform.Find("sc1/ScrollView").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
        // Hidden until refreshPos selects a row.
        m_btngroup.SetActive(false);
        m_btngroup.GetComponent<BoxCollider>().enabled = false;
    }


    void Start() {
      
    }

    /// <summary>
    /// Recycles rows for a virtual list. A row's on-screen y is its local y plus the scroll view's
    /// y. Before Init the pool is empty, so the loop does nothing and m_Data is not read.
    /// </summary>
    void Update(){
        for (int i = 0; i < m_ObjList.Count; i++) {
            // The row has moved more than one spacing beyond the first slot, allowing for how far
            // the view has scrolled from m_ScY. It is reused for the member after m_IndexMax,
            // unless the window already ends at the last member.
            if (m_ObjList [i].transform.localPosition.y + transform.Find ("sc1/ScrollView").localPosition.y > m_MinY + m_ScY) {
                if (m_IndexMax < m_Data.memberList.Count - 1) {
                    m_IndexMin ++;
                    m_IndexMax ++;
                    // Rows after the selected index take the extra m_DeltaY2 offset. For example,
                    // with m_DeltaY -100, m_DeltaY2 -60 and member 3 selected, index 12 lands at
                    // m_FirstPos.y - 1260.
                    if (m_IndexMax > m_CurSelectIndex){
                        m_ObjList [i].transform.localPosition = m_FirstPos + new Vector3 (0, m_IndexMax * m_DeltaY + m_DeltaY2, 0);
                    }
                    else {
                        m_ObjList [i].transform.localPosition = m_FirstPos + new Vector3(0, m_IndexMax * m_DeltaY , 0);
                    }
                    setObj (m_ObjList [i], m_Data.memberList [m_IndexMax], m_IndexMax);
                }
            }
            else if (m_ObjList [i].transform.localPosition.y + transform.Find ("sc1/ScrollView").localPosition.y < m_MaxY + m_ScY) {
                if (m_IndexMin > 0) {
                    m_IndexMin --;
                    m_IndexMax --;
                    if (m_IndexMin > m_CurSelectIndex){
                        m_ObjList [i].transform.localPosition = m_FirstPos + new Vector3 (0, m_IndexMin * m_DeltaY + m_DeltaY2, 0);
                    }
                    else {
                        m_ObjList [i].transform.localPosition = m_FirstPos + new Vector3(0, m_IndexMin * m_DeltaY , 0);
                    }
                    setObj (m_ObjList [i], m_Data.memberList [m_IndexMin], m_IndexMin);
                }
            }
        }
    }


    /// <summary>
    /// RefreshItemList must run before refreshPos, because it creates the pooled rows and sets
    /// m_FirstPos, m_DeltaY and m_DeltaY2, which refreshPos uses to position them.
    /// </summary>
    void Init(AllianceOtherInfoData data, int selectindex, int min , float curScY, float curScClipY ) {  
        m_Data = data;
        UITool.ChangeSprIcon(transform.Find("shang/huizhang").GetComponent<UISprite>(), data.icon);
        transform.Find ("shang/lmmc").GetComponent<UILabel>().text = data.name;
        transform.Find ("shang/zhihuiguan").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Commander")+ ": " + data.commanderName;
        transform.Find ("shang/renshu").GetComponent<UILabel>().text = data.memCnt + "/" + data.memMax;
        transform.Find ("shang/555555").GetComponent<UILabel>().text = data.fightP.ToString();
        transform.Find ("shang/zhongwen").GetComponent<UILabel>().text = data.langtype;

        RefreshItemList (data , min, curScY, curScClipY);
        // m_CurSelectIndex still holds int.MaxValue here, so a real index is selected and
        // int.MaxValue leaves nothing selected with the button group hidden.
        refreshPos(selectindex);

        // The label is chosen from the player's stored applications, so a pending request still
        // reads as pending when the screen is reopened.
        if (PlayerData.IsApplyAllianceByID(data.id)) {
            transform.Find ("anniu/gp1/sqjr").GetComponent<UILabel>().text = GameLocalData.GetLocalText("applyingAlliance");     
        }
        else {
            transform.Find ("anniu/gp1/sqjr").GetComponent<UILabel>().text = GameLocalData.GetLocalText("applyAlliance");             
        }
        setTag(data.lbl);
    }

    /// <summary>
    /// Clones chihuo1 once per tag, spaced by its x offset to chihuo2, and hides both templates.
    /// Each call adds more clones without removing earlier ones.
    /// </summary>
    void setTag(List<string> tags ) {
        GameObject  go0 = transform.Find ("shang/anniu/chihuo1").gameObject;
        float deltax = transform.Find ("shang/anniu/chihuo2").localPosition.x - go0.transform.localPosition.x;
        transform.Find ("shang/anniu/chihuo2").gameObject.SetActive (false);
        transform.Find ("shang/anniu/chihuo1").gameObject.SetActive (false);

        for (int i = 0; i < tags.Count; i ++) {
            GameObject go = Instantiate (go0) as GameObject;
            // Sets the parent first and then resets the local scale and position, so the clone
            // matches the template's layout under the same parent.
            go.transform.parent = go0.transform.parent;
            go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            go.transform.localPosition = go0.transform.localPosition + new Vector3 (i * deltax , 0, 0);
            go.transform.Find ("chihuo1").GetComponent<UILabel>().text = tags[i];
            go.SetActive (true);
        }
    }

    /// <summary>
    /// Restores the scroll view's y and the panel's clip offset together, so the visible region
    /// matches the saved scroll state, then builds the row pool from index min.
    /// </summary>
    void RefreshItemList (AllianceOtherInfoData data, int min , float curScY, float curScClipY) {
        transform.Find ("sc1/ScrollView").localPosition = new Vector3( transform.Find ("sc1/ScrollView").localPosition.x, curScY ,0);
        transform.Find ("sc1/ScrollView").GetComponent<UIPanel>().clipOffset = new Vector2(transform.Find ("sc1/ScrollView").GetComponent<UIPanel>().clipOffset.x, curScClipY);

        GameObject go0 = transform.Find ("sc1/ScrollView/item1").gameObject;
        go0.SetActive (false);

        // The row spacing is the template's distance to item2, so the layout follows the prefab
        // rather than a fixed number.
        float deltay = transform.Find ("sc1/ScrollView/item2").localPosition.y - go0.transform.localPosition.y;
        // The button group's offset from the first row becomes the gap inserted after the selected
        // row and the group's own position under it.
        m_DeltaY2 = m_btngroup.transform.localPosition.y - go0.transform.localPosition.y;

        // At most ten rows are created. For example, min 5 with 30 members gives rows 5 to 14, and
        // min 0 with 8 members gives rows 0 to 7.
        for (int i = min; i < data.memberList.Count && i < min + 10; i++) {
            GameObject go = Instantiate (go0) as GameObject;
            go.transform.parent = go0.transform.parent;
            go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            // Placed without the selection gap; refreshPos, called right after from Init, moves
            // every row to its final position.
            go.transform.localPosition = go0.transform.localPosition + new Vector3 (0, deltay * i, 0);
            go.SetActive (true);
            m_ObjList.Add (go);
            setObj (go, data.memberList[i], i);

            // Reads the index from the row's current name, so clicks stay correct after Update
            // recycles the row. Clicking the selected row again deselects it.
            UIEventListener.Get(go).onClick = delegate(GameObject clickobj) {
                int clickindex = int.Parse(clickobj.name);
                refreshPos (clickindex);
            };
        }
        m_IndexMin = min;
        // Set to min + 9 even when fewer rows were created, so the window covers ten indices.
        m_IndexMax = min + 9;
        m_FirstPos = go0.transform.localPosition;
        // Measured from the first slot: one spacing before it and ten spacings after it.
        m_MinY = m_FirstPos.y - deltay;
        m_MaxY = m_FirstPos.y + 10 * deltay;
        m_DeltaY = deltay;
    }

    /// <summary>
    /// Turns off the highlight first so a recycled row does not keep the previous member's
    /// highlight, then writes the index into the object name that the other methods parse.
    /// </summary>
    void setObj(GameObject obj, MemberData data, int index) {
        obj.transform.Find ("xuanzhongc").gameObject.SetActive (false);
        obj.name = index.ToString();
        obj.transform.Find ("wjjsm").GetComponent<UILabel>().text = data.name;
        obj.transform.Find ("zhihuiguan11").GetComponent<UILabel>().text = GameLocalData.GetPostNameByID (data.rank);
        obj.transform.Find ("zdl3333").GetComponent<UILabel>().text = data.fightP.ToString();
        UITool.ChangeSprIcon (obj.transform.Find ("tou").GetComponent<UISprite> (), data.icon);
        if (index == m_CurSelectIndex){
            obj.transform.Find ("xuanzhongc").gameObject.SetActive (true);
        }
    }

    /// <summary>
    /// Toggles the selection, then places each pooled row by its index, adding m_DeltaY2 to the
    /// rows after the selection. It moves the button group under the selected row and highlights
    /// that row.
    /// </summary>
    void refreshPos(int index){
        if (m_CurSelectIndex != index) {
            m_CurSelectIndex = index;
            m_btngroup.SetActive (true);
        }
        else {
            m_CurSelectIndex = int.MaxValue;
            m_btngroup.SetActive (false);
        }
       
        for (int i = 0; i < m_ObjList.Count; i ++){
            int obj_index = int.Parse(m_ObjList[i].name);
            m_ObjList[i].transform.Find ("xuanzhongc").gameObject.SetActive (false);
            if (obj_index > m_CurSelectIndex){
                m_ObjList [i].transform.localPosition = m_FirstPos + new Vector3 (0, obj_index  * m_DeltaY + m_DeltaY2, 0);
            }
            else {
                m_ObjList [i].transform.localPosition = m_FirstPos + new Vector3 (0, obj_index  * m_DeltaY, 0);
            }

            if (obj_index == m_CurSelectIndex) {
                // The group follows the selected row only while that row is in the pool; z is
                // fixed at 1.0.
                m_btngroup.transform.localPosition = new Vector3 (m_btngroup.transform.localPosition.x , m_ObjList [i].transform.localPosition.y + m_DeltaY2 , 1.0f);
                m_ObjList[i].transform.Find ("xuanzhongc").gameObject.SetActive (true);
            }
        }
    }




}
