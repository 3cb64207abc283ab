/*
 * Runs the lifecycle of a Unity MonoBehaviour that shows a scrollable tile map with a top resource
 * bar, island shortcuts and a chat preview. Awake fades in new background music, hides several
 * child objects, reads the map bounds and registers every click, press and drag handler. Start
 * starts the refreshMap coroutine, which waits for login and requests map data. Update shares the
 * scroll offset m_SX/m_SY with the drag handlers. It turns that offset into whole 128-unit tile
 * steps of the centre cell m_Data, requests a new map, and repositions tiles each frame. OnDestroy
 * removes the drag surface, which lives under UI_MapSky rather than under this object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using UnityEngine;

public partial class UI_ExpeditionMain : MonoBehaviour
{
    private void Awake()
    {
        // The sequence lists the two-second fade to volume 0 before the callback that starts
        // "outsidedemo", so the new track is queued behind the fade of the current one.
        AudioSource aSource = CoroutineHost.GetCoroutineHost().AudioSourceBGM;
        GameObject gBgm = aSource.gameObject;
        iAction.AddAction(gBgm, new ActionSequence(new ActionBase[]
        {
            new ActionAudioFade(2f, aSource, 0f),
            new ActionCallback(delegate
            {
                UITool.PlayBgm("outsidedemo", true);
            })
        }));
        // Only the "dingbu" and "mudao" anchors are passed to the screen-based anchor adjustment.
        List<UIAnchor> list = new List<UIAnchor>();
        list.Add(base.transform.Find("dingbu").GetComponent<UIAnchor>());
        list.Add(base.transform.Find("mudao").GetComponent<UIAnchor>());
        UICommon.SetAnchorPosByScreen(list, base.gameObject, null, true);
        this.m_MapSpec = GameLocalData.GetSpecMapAreaDB();
        // These children start hidden; later code decides when to show them.
        base.transform.Find("jiaoyin1").gameObject.SetActive(false);
        base.transform.Find("jiaoyin2").gameObject.SetActive(false);
        base.transform.Find("jiaoyin3").gameObject.SetActive(false);
        base.transform.Find("mapdikuai").gameObject.SetActive(false);
        base.transform.Find("team").gameObject.SetActive(false);
        base.transform.Find("teampos").gameObject.SetActive(false);
        base.transform.Find("dianji").gameObject.SetActive(false);
        this.m_FootSpr1 = base.transform.Find("jiaoyin1/jiaoyin1").GetComponent<UISprite>();
        this.m_FootSpr2 = base.transform.Find("jiaoyin2/jiaoyin2").GetComponent<UISprite>();
        this.m_FootSpr3 = base.transform.Find("jiaoyin3/jiaoyin3").GetComponent<UISprite>();
        // With a Left pivot an NGUI widget keeps its left edge fixed when its width changes, so
        // these bars grow and shrink from the left.
        base.transform.Find("dingbu/ziyuan/diamond/ziyuan_di_jindutiao1").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        base.transform.Find("dingbu/ziyuan/qiti/ziyuan_di_jindutiao2").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        base.transform.Find("dingbu/ziyuan/qiyou/ziyuan_di_jindutiao3").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        base.transform.Find("dingbu/ziyuan/zijing/ziyuan_di_jindutiao4").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        base.transform.Find("dingbu/tili/ziyuan_di_jindutiao5").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        base.transform.Find("dingbu/renkou/ziyuan_di_jindutiao66").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
        // The highlight frame starts hidden and gets depth -1 so it draws below widgets with
        // higher depth; drags hide it again.
        this.m_LightChoosen = base.transform.Find("mapkuang").gameObject;
        this.m_LightChoosen.SetActive(false);
        this.m_LightChoosen.GetComponent<UIWidget>().depth = -1;
        // "MapSize" holds two integers joined by '|', for example "600|400" gives m_MaxX 600 and
        // m_MaxY 400. These bound m_Data.x/y in Update. A missing '|' or a non-number makes Awake
        // throw here.
        this.m_MaxX = int.Parse(GameLocalData.GetSettingDBByParam("MapSize").Value.Split(new char[]{'|'})[0]);
        this.m_MaxY = int.Parse(GameLocalData.GetSettingDBByParam("MapSize").Value.Split(new char[]{'|'})[1]);
        // This arrow state is the one the click handler below sets when s_IsShowTeam is true.
        base.transform.Find("shousuo/you").gameObject.SetActive(false);
        base.transform.Find("shousuo/zuo").gameObject.SetActive(true);
        UITool.AddBoxCollider(base.transform.Find("shousuo/qizhidi"));
        UIEventListener.Get(base.transform.Find("shousuo/qizhidi").gameObject).onClick = delegate(GameObject _obj)
        {
            // s_IsShowTeam is static, so the shown/hidden team choice carries over to later
            // instances of this UI.
            UI_ExpeditionMain.s_IsShowTeam = !UI_ExpeditionMain.s_IsShowTeam;
            if (UI_ExpeditionMain.s_IsShowTeam)
            {
                this.transform.Find("shousuo/you").gameObject.SetActive(false);
                this.transform.Find("shousuo/zuo").gameObject.SetActive(true);
            }
            else
            {
                this.transform.Find("shousuo/you").gameObject.SetActive(true);
                this.transform.Find("shousuo/zuo").gameObject.SetActive(false);
            }
            this.setshowoffTeam(UI_ExpeditionMain.s_IsShowTeam);
        };
        UITool.AddBoxCollider(base.transform.Find("dingbu/mingzi"));
        UIEventListener.Get(base.transform.Find("dingbu/mingzi").gameObject).onClick = delegate(GameObject _obj)
        {
            UIFactory.FindUI<UI_Bottom>().Init(24, null);
        };
        UITool.AddBoxCollider(base.transform.Find("dingbu/touxiang/touxiang_di"));
        UIEventListener.Get(base.transform.Find("dingbu/touxiang/touxiang_di").gameObject).onClick = delegate(GameObject _obj)
        {
            UI_Bottom ui_Bottom = UIFactory.FindUI<UI_Bottom>();
            ui_Bottom.AddInitParam("1");
            ui_Bottom.AddInitParam("1");
            ui_Bottom.Init(23, null);
        };
        UIEventListener.Get(base.transform.Find("leida").gameObject).onClick = delegate (GameObject obj)
        {
            // Map search opens only when the main island's building with tid 23 exists and its
            // status is above 1. Otherwise a popup shows "servicetips2" formatted with 1, and
            // confirming it opens bottom page 3.
            BuildingInfo buildingInfoByTid = PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, 23);
            if (buildingInfoByTid != null && buildingInfoByTid.status > 1)
            {
                UI_MapSearch.Create(null);
            }
            else
            {
                int _type = 1;
                string _content = string.Format(GameLocalData.GetLocalText("servicetips2"), 1);
                string _title = string.Empty;
                UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(_type,_content, _title, delegate
                {
                    BuildingDB buildingDBByBIDLv = GameLocalData.GetBuildingDBByBIDLv(23, 1);
                    int frameBuildType = UI_Building1.GetFrameBuildType(buildingDBByBIDLv);
                    UIFactory.FindUI<UI_Bottom>().Init(3, delegate
                    {
                    });
                }, 0));
            }
        };
        UIEventListener.Get(base.transform.Find("ditu/bigMap").gameObject).onClick = delegate (GameObject obj)
        {
            // Without an alliance, the big map gets the centre cell, the main island, a leader
            // position of (-1,-1) and no member list.
            if (PlayerData.MyAlliance == null || PlayerData.MyAlliance.info == null)
            {
                UI_BigMap.Create(new Vector2((float)this.m_Data.x, (float)this.m_Data.y), new Vector2((float)PlayerData.IslandList[PlayerData.MainLandIndex].x, (float)PlayerData.IslandList[PlayerData.MainLandIndex].y), new Vector2(-1f, -1f), null);
            }
            else
            {
                List<Vector2> memberPosList = new List<Vector2>();
                Vector2 unit = new Vector2(-1f, -1f);
                // The member with post 1 becomes the leader position, and everyone else goes into
                // the member list. If several members have post 1, the last one wins.
                for (int i = 0; i < PlayerData.MyAlliance.memberList.Count; i++)
                {
                    if (PlayerData.MyAlliance.memberList[i].post==1)
                    {
                        unit = new Vector2((float)PlayerData.MyAlliance.memberList[i].x, (float)PlayerData.MyAlliance.memberList[i].y);
                    }
                    else
                    {
                        memberPosList.Add(new Vector2((float)PlayerData.MyAlliance.memberList[i].x, (float)PlayerData.MyAlliance.memberList[i].y));
                    }

                }
                // When the player's own post is 1, the leader marker is passed as (-1,-1) instead
                // of the found position.
                if (PlayerData.MyAlliance.post == 1)
                {
                    UI_BigMap.Create(new Vector2((float)this.m_Data.x, (float)this.m_Data.y), new Vector2((float)PlayerData.IslandList[PlayerData.MainLandIndex].x, (float)PlayerData.IslandList[PlayerData.MainLandIndex].y), new Vector2(-1f, -1f), memberPosList);
                }
                else
                {
                    UI_BigMap.Create(new Vector2((float)this.m_Data.x, (float)this.m_Data.y), new Vector2((float)PlayerData.IslandList[PlayerData.MainLandIndex].x, (float)PlayerData.IslandList[PlayerData.MainLandIndex].y), unit, memberPosList);
                }
            }

        };
        UIEventListener.Get(base.transform.Find("dingbu/huobi/zuanshi/jia-anniu").gameObject).onClick = delegate(GameObject _obj)
        {
            UIFactory.FindUI<UI_Bottom>().Init(40, null);
        };
        UIEventListener.Get(base.transform.Find("shoucang/shoucang").gameObject).onClick = delegate(GameObject obj)
        {
            UI_Collect.CreateCollect();
        };
        UIEventListener.Get(base.transform.Find("tishi/tishidi").gameObject).onClick = delegate(GameObject obj)
        {
            UI_ExpeditionPopup1.CreateExpeditionPopup1(this.m_Data.x, this.m_Data.y, null);
        };
        // The drag surface is parented to UI_MapSky, not to this object, which is why OnDestroy
        // destroys it explicitly.
        this.m_DragObj = new GameObject();
        this.m_DragObj.transform.parent = UIFactory.FindUI<UI_MapSky>().transform;
        this.m_DragObj.transform.localScale = new Vector3(1f, 1f, 1f);
        this.m_DragObj.transform.localPosition = new Vector3(0f, 0f, 0f);
        // Flag 1 gates drag input: without it the surface gets no widget, collider or drag/press
        // handlers.
        if (PlayerData.GetFlagValue(1))
        {
            UIWidget uIWidget = this.m_DragObj.AddComponent<UIWidget>();
            uIWidget.height = 1136;
            // The surface is 1136 units high and as wide as the screen's aspect ratio allows. On
            // 1920x1080, 1136*1920 = 2181120, and dividing by 1080 gives 2019, since integer
            // division truncates. Multiplying before dividing avoids losing the fraction early.
            uIWidget.width =(1136* Screen.width) / Screen.height;
            uIWidget.depth = 1;
            UITool.AddBoxCollider(this.m_DragObj.transform);
            UIEventListener.Get(this.m_DragObj).onDrag = delegate(GameObject go, Vector2 delta)
            {
                // Dragging subtracts the finger delta from the scroll offset, so the map follows
                // the finger while m_SX/m_SY grow the opposite way.
                this.m_SX -= delta.x;
                this.m_SY -= delta.y;
                // A negative m_DragStartFrame marks the first drag event after a release. That
                // event records the start time and cancels any leftover inertia.
                if (this.m_DragStartFrame < 0f)
                {
                    this.m_DragStartFrame = Time.realtimeSinceStartup;
                    this.m_Accelerated = new Vector3(0f, 0f, 0f);
                    this.m_IsMove = false;
                }
                this.CloseDetailPage();
                // Only the latest delta is kept; on release it becomes the starting inertia speed.
                this.m_DragDeltaPos = new Vector3(delta.x, delta.y, 0f);
                this.m_LightChoosen.SetActive(false);
                UIFactory.FindUI<UI_MapSky>().SetGroundOffSet(new Vector3(delta.x, delta.y, 0f));
            };
            UIEventListener.Get(this.m_DragObj).onPress = delegate(GameObject go, bool state)
            {
                if (state)
                {
                    this.m_IsDrag = true;
                }
                else
                {
                    // On release, Update takes over: m_Accelerated starts as the last drag delta
                    // and m_IsMove turns on the decaying glide. Resetting m_DragStartFrame to -1
                    // lets the next drag start fresh.
                    this.m_IsDrag = false;
                    this.m_SpringFrame = Time.realtimeSinceStartup;
                    this.m_Accelerated = this.m_DragDeltaPos;
                    this.m_IsMove = true;
                    this.m_DragStartFrame = -1f;
                    this.m_DragDeltaPos = new Vector3(0f, 0f, 0f);
                }
            };
        }
        // m_PathObj is a child of the drag surface, so it moves and is destroyed with it.
        this.m_PathObj = new GameObject();
        this.m_PathObj.transform.parent = this.m_DragObj.transform;
        this.m_PathObj.transform.localScale = new Vector3(1f, 1f, 1f);
        this.m_PathObj.transform.localPosition = new Vector3(0f, 0f, 0f);
        // Layer 9 is applied to the drag surface and all of its children after they exist.
        UICommon.SetLayerWithChild(this.m_DragObj, 9);
        UIFactory.SetDepth(this.m_DragObj);
        UIEventListener.Get(base.transform.Find("jiantou/daohang").gameObject).onClick = delegate(GameObject go)
        {
            // Centres the map on the main island; the three "mudao" buttons below centre on
            // islands 0, 1 and 2. Those buttons index IslandList directly, so a list shorter than
            // three throws on click.
            this.RefreshFrame(PlayerData.IslandList[PlayerData.MainLandIndex].x, PlayerData.IslandList[PlayerData.MainLandIndex].y);
        };
        UITool.AddBoxCollider(base.transform.Find("mudao/mudao1"));
        UIEventListener.Get(base.transform.Find("mudao/mudao1").gameObject).onClick = delegate(GameObject go)
        {
            this.RefreshFrame(PlayerData.IslandList[0].x, PlayerData.IslandList[0].y);
        };
        UITool.AddBoxCollider(base.transform.Find("mudao/mudao2"));
        UIEventListener.Get(base.transform.Find("mudao/mudao2").gameObject).onClick = delegate(GameObject go)
        {
            this.RefreshFrame(PlayerData.IslandList[1].x, PlayerData.IslandList[1].y);
        };
        UITool.AddBoxCollider(base.transform.Find("mudao/mudao3"));
        UIEventListener.Get(base.transform.Find("mudao/mudao3").gameObject).onClick = delegate(GameObject go)
        {
            this.RefreshFrame(PlayerData.IslandList[2].x, PlayerData.IslandList[2].y);
        };
        UITool.AddBoxCollider(base.transform.Find("dingbu/ziyuan/diamond/ziyuan_di"));
        // Each resource button pushes this UI as the last UI and opens bottom page 17. Once that
        // is ready, the callback opens UI_MainPopup2 on tab 1, 2 or 3 depending on the resource.
        UIEventListener.Get(base.transform.Find("dingbu/ziyuan/diamond/ziyuan_di").gameObject).onClick = delegate(GameObject go)
        {
            UITool.AddLastUI<UI_ExpeditionMain>(null);
            UIFactory.FindUI<UI_Bottom>().Init(17, delegate
            {
                UIFactory.FindUI<UI_MainPopup2>().Init(UI_MainPopup2.CreateData(), 1);
            });
        };
        UITool.AddBoxCollider(base.transform.Find("dingbu/ziyuan/qiti/ziyuan_di"));
        UIEventListener.Get(base.transform.Find("dingbu/ziyuan/qiti/ziyuan_di").gameObject).onClick = delegate(GameObject go)
        {
            UITool.AddLastUI<UI_ExpeditionMain>(null);
            UIFactory.FindUI<UI_Bottom>().Init(17, delegate
            {
                UIFactory.FindUI<UI_MainPopup2>().Init(UI_MainPopup2.CreateData(), 2);
            });
        };
        UITool.AddBoxCollider(base.transform.Find("dingbu/ziyuan/qiyou/ziyuan_di"));
        UIEventListener.Get(base.transform.Find("dingbu/ziyuan/qiyou/ziyuan_di").gameObject).onClick = delegate(GameObject go)
        {
            UITool.AddLastUI<UI_ExpeditionMain>(null);
            UIFactory.FindUI<UI_Bottom>().Init(17, delegate
            {
                UIFactory.FindUI<UI_MainPopup2>().Init(UI_MainPopup2.CreateData(), 3);
            });
        };
        base.transform.Find("dingbu/tili/tips").gameObject.SetActive(false);
        UITool.AddBoxCollider(base.transform.Find("dingbu/tili/ziyuan_di"));
        // The tips object is visible only while the press lasts, because the press state is
        // written straight into SetActive.
        UIEventListener.Get(base.transform.Find("dingbu/tili/ziyuan_di").gameObject).onPress = delegate(GameObject _obj, bool _state)
        {
            base.transform.Find("dingbu/tili/tips").gameObject.SetActive(_state);
        };
        base.transform.Find("dingbu/renkou/rktips").gameObject.SetActive(false);
        UITool.AddBoxCollider(base.transform.Find("dingbu/renkou/ziyuan_di"));
        UIEventListener.Get(base.transform.Find("dingbu/renkou/ziyuan_di").gameObject).onPress = delegate(GameObject _obj, bool _state)
        {
            base.transform.Find("dingbu/renkou/rktips").gameObject.SetActive(_state);
        };
        // CurPage -1 prefers the alliance chat when the player has an alliance. Otherwise it shows
        // world chat, and only if a sender name is present. Page 2 forces alliance chat and page 3
        // forces world chat. Any other page leaves the preview empty.
        string text = string.Empty;
        if (UI_MainChat.CurPage == -1)
        {
            if (PlayerData.MyAlliance != null && PlayerData.MyAlliance.info != null)
            {
                if (PlayerData.MyAlliance.chatinfo.lastContentroleName != null && PlayerData.MyAlliance.chatinfo.lastContentroleName != string.Empty)
                {
                    text = PlayerData.MyAlliance.chatinfo.lastContentroleName + ": " + PlayerData.MyAlliance.chatinfo.lastContent;
                }
            }
            else if (PlayerData.WorldChat.lastContentroleName != null && PlayerData.WorldChat.lastContentroleName != string.Empty)
            {
                text = PlayerData.WorldChat.lastContentroleName + ": " + PlayerData.WorldChat.lastContent;
            }
        }
        else if (UI_MainChat.CurPage == 2)
        {
            text = PlayerData.MyAlliance.chatinfo.lastContentroleName + ": " + PlayerData.MyAlliance.chatinfo.lastContent;
        }
        else if (UI_MainChat.CurPage == 3)
        {
            text = PlayerData.WorldChat.lastContentroleName + ": " + PlayerData.WorldChat.lastContent;
        }
        this.RefreshChatInfo(text);
    }

    private void Start()
    {
        // Depth is recalculated for these overlays after Awake has created and configured the
        // objects, including the bottom bar's "dibudaohang".
        UIFactory.SetDepth(base.transform.Find("dianji").gameObject);
        UIFactory.SetDepth(base.transform.Find("dingbu/tili/tips").gameObject);
        UIFactory.SetDepth(UIFactory.FindUI<UI_Bottom>().transform.Find("dibudaohang").gameObject);
        UIFactory.SetDepth(base.transform.Find("dingbu/renkou/rktips").gameObject);
        Debug.LogError("Start");
        // With flag 1 the callback overload of refreshMap runs with no callback. Without it the
        // list overload draws the already held PlayerData.MapInfoList.
        if (PlayerData.GetFlagValue(1))
            base.StartCoroutine(this.refreshMap((Action)null));
        else
            base.StartCoroutine(this.refreshMap(PlayerData.MapInfoList));
    }
    /// <summary>
    /// Yields one frame at a time until login, then requests the map around m_Data.x/y. On response
    /// the drawing coroutine is restarted on the component of m_DragObj, and any earlier coroutines
    /// there are stopped first so two redraws don't overlap.
    /// </summary>
    public IEnumerator refreshMap(Action callback = null)
    {
        while (!PlayerData.IsLogin)
        {
            yield return null;
        }
        SendGetMapList(this.m_Data.x, this.m_Data.y, delegate
        {
            this.m_DragObj.GetComponent<MonoBehaviour>().StopAllCoroutines();
            this.m_DragObj.GetComponent<MonoBehaviour>().StartCoroutine(this.refreshMap(PlayerData.MapInfoList));
            // StartCoroutine runs the new coroutine up to its first yield before returning. The
            // caller's callback therefore runs after that first part, not after the whole redraw.
            if (callback != null)
            {
                callback();
            }
        });
    }
    private void CloseDetailPage()
    {
        // Removing the detail page also clears the selected index so a later selection starts from
        // none.
        if (this.m_ObjDetail != null)
        {
            UnityEngine.Object.Destroy(this.m_ObjDetail);
            this.m_ObjDetail = null;
            this.m_CutSelectIndex = -1;
        }
        // m_LineDic maps a ship id to a key of m_LineshipDic, which holds the ship's map object.
        // Both lookups must succeed before its overlay children are hidden. The selection is
        // cleared either way.
        if (this.m_SelectShipID > 0L)
        {
            if (this.m_LineDic.ContainsKey(this.m_SelectShipID))
            {
                if (this.m_LineshipDic.ContainsKey(this.m_LineDic[this.m_SelectShipID]))
                {
                    this.m_LineshipDic[this.m_LineDic[this.m_SelectShipID]].transform.Find("mapdikuai/aaa/huobi_di1").gameObject.SetActive(false);
                    this.m_LineshipDic[this.m_LineDic[this.m_SelectShipID]].transform.Find("mapdikuai/aaa/neir1ong1").gameObject.SetActive(false);
                    this.m_LineshipDic[this.m_LineDic[this.m_SelectShipID]].transform.Find("mapdikuai/aaa/neir1ong2").gameObject.SetActive(false);
                    this.m_LineshipDic[this.m_LineDic[this.m_SelectShipID]].transform.Find("mapdikuai/lmqi").gameObject.SetActive(false);
                }
            }
            this.m_SelectShipID = -1L;
        }
    }

    public void refreshRes()
    {
        long id = PlayerData.IslandList[PlayerData.MainLandIndex].id;
        // Each pending gain above zero plays an add animation with its amount and is then reset to
        // 0, so it plays once. The cast from long to int keeps only the low 32 bits, so amounts
        // beyond int range show a wrapped number.
        if (PlayerData.IslandList[PlayerData.MainLandIndex].addcoin > 0L)
        {
            UITool.ResAddAnim(base.transform.Find("dingbu/ziyuan/zijing/zj_tubiao").GetComponent<UISprite>(), (int)PlayerData.IslandList[PlayerData.MainLandIndex].addcoin);
            PlayerData.IslandList[PlayerData.MainLandIndex].addcoin = 0L;
        }
        if (PlayerData.IslandList[PlayerData.MainLandIndex].addkuangshi > 0L)
        {
            UITool.ResAddAnim(base.transform.Find("dingbu/ziyuan/diamond/d_tubiao").GetComponent<UISprite>(), (int)PlayerData.IslandList[PlayerData.MainLandIndex].addkuangshi);
            PlayerData.IslandList[PlayerData.MainLandIndex].addkuangshi = 0L;
        }
        if (PlayerData.IslandList[PlayerData.MainLandIndex].addqiti > 0L)
        {
            UITool.ResAddAnim(base.transform.Find("dingbu/ziyuan/qiti/qt_tubiao").GetComponent<UISprite>(), (int)PlayerData.IslandList[PlayerData.MainLandIndex].addqiti);
            PlayerData.IslandList[PlayerData.MainLandIndex].addqiti = 0L;
        }
        if (PlayerData.IslandList[PlayerData.MainLandIndex].addshiyou > 0L)
        {
            UITool.ResAddAnim(base.transform.Find("dingbu/ziyuan/qiyou/qy_tubiao").GetComponent<UISprite>(), (int)PlayerData.IslandList[PlayerData.MainLandIndex].addshiyou);
            PlayerData.IslandList[PlayerData.MainLandIndex].addshiyou = 0L;
        }
        // This icon animation starts on every call, whether or not any gain was pending.
        base.StartCoroutine(this.CreateAnim(base.transform.Find("dingbu/huobi/zuanshi/zuan-tubiao"), "SE_icongg2", -1, "anim", 1f));
    }

    void setTeamRedPoint()
    {
        // The red badge shows the team count only while teams exist and the team panel is hidden.
        if (m_TeamList.Count > 0 && s_IsShowTeam == false)
        {
            transform.Find("shousuo/hong").gameObject.SetActive(true);
            transform.Find("shousuo/hong/shuliangg").GetComponent<UILabel>().text = m_TeamList.Count + "";
        }
        else
        {
            transform.Find("shousuo/hong").gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        Camera sceneCamera = UIFactory.GetSceneCamera();
        // While the scene camera is inactive the whole frame is skipped, including the tick
        // counter, so every tick-based schedule pauses too.
        if (!sceneCamera.gameObject.activeInHierarchy)
        {
            return;
        }
        if (this.m_Data != null)
        {
            this.refreshLine();
        }
        this.setTeamRedPoint();
        if (!this.m_IsDrag)
        {
            // This check runs before m_Ticks is incremented and the one at the end runs after.
            // They fire on different frames: this one when the counter reads 0, 10, 20, the shield
            // timer when it reads 9, 19 before the increment.
            if (this.m_Ticks % 10L == 0L)
            {
                this.refreshTiliTime();
                this.refreshpopTime();
                UI_GlobalNotice.UpdateGlobalNotice();
                // A data change redraws the frame and the resources once, then marks the data as
                // refreshed so the next 10-tick check skips it.
                if (PlayerData.DataChange)
                {
                    if (this.m_Data != null)
                    {
                        this.refreshFrame();
                    }
                    this.refreshRes();
                    PlayerData.DataHasRefresh();
                }
            }
            if (this.m_IsMove)
            {
                // The glide subtracts the speed, then divides it by 1.5 each frame. A speed of 30
                // moves 30, 20, 13.3 and so on, about 90 in total. It stops after roughly 26
                // frames, once both axes fall below 0.001. The sky is offset with the already
                // reduced speed.
                this.m_SX -= this.m_Accelerated.x;
                this.m_SY -= this.m_Accelerated.y;
                this.m_Accelerated = new Vector3(this.m_Accelerated.x / 1.5f, this.m_Accelerated.y / 1.5f, 0f);
                UIFactory.FindUI<UI_MapSky>().SetGroundOffSet(new Vector3(this.m_Accelerated.x, this.m_Accelerated.y, 0f));
                if (Mathf.Abs(this.m_Accelerated.x) < 0.001f && Mathf.Abs(this.m_Accelerated.y) < 0.001f)
                {
                    this.m_IsMove = false;
                }
            }
            else if (this.m_SelectShipID > 0L)
            {
                if (this.m_LineDic.ContainsKey(this.m_SelectShipID))
                {
                    Vector3 position = UITool.GetUICamera().WorldToScreenPoint(this.m_LineshipDic[this.m_LineDic[this.m_SelectShipID]].transform.position);
                    position -= new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
                    // The offset is rescaled to the 1136-high virtual height. On a 1080-high
                    // screen, a ship 200 pixels right of centre adds 200/1080*1136 ≈ 210.4 to
                    // m_SX.
                    position = new Vector3(position.x / (float)Screen.height * 1136, position.y / (float)Screen.height * 1136, 0f);
                    this.m_SX += position.x;
                    this.m_SY += position.y;
                    this.m_LineshipDic[this.m_LineDic[this.m_SelectShipID]].transform.position = sceneCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f));
                    if (this.m_ObjDetail != null)
                    {
                        this.m_ObjDetail.transform.position = this.m_LineshipDic[this.m_LineDic[this.m_SelectShipID]].transform.position;
                    }
                }
                else
                {
                    for (int i = 0; i < this.m_Data.fleetList.Count; i++)
                    {
                        if (this.m_Data.fleetList[i].id == this.m_SelectShipID)
                        {
                            int spanTime = TimeTools.GetSpanTime(this.m_Data.fleetList[i].endtime);
                            if (spanTime > 0)
                            {
                                // num is spanTime/10 divided by the fleet's seconds, and the
                                // position is spos plus (apos - spos) times num. With spos
                                // (10,10), apos (20,30), seconds 100 and spanTime 500, num is 0.5
                                // and the view centres on (15,20).
                                float num = (float)spanTime / 10f / (float)this.m_Data.fleetList[i].seconds;
                                int x = (int)((float)(this.m_Data.fleetList[i].apos.x - this.m_Data.fleetList[i].spos.x) * num + (float)this.m_Data.fleetList[i].spos.x);
                                int y = (int)((float)(this.m_Data.fleetList[i].apos.y - this.m_Data.fleetList[i].spos.y) * num + (float)this.m_Data.fleetList[i].spos.y);
                                // The selected id is saved and restored around RefreshFrame, so
                                // the selection survives whatever that call does to it.
                                long selectShipID = this.m_SelectShipID;
                                this.RefreshFrame(x, y);
                                this.m_SelectShipID = selectShipID;
                            }
                            break;
                        }
                    }
                }
            }
            // Every 15 ticks, and only while no map request is pending, a scroll offset of a full
            // tile (128) or more is folded into the centre cell.
            if (this.m_Ticks % 15L == 0L && this.m_Data != null && !this.m_IsSend)
            {
                if (this.m_SX >= 128f || this.m_SX <= -128f || this.m_SY >= 128f || this.m_SY <= -128f)
                {
                    // The whole-tile part moves the centre and the remainder stays in the offset.
                    // m_SX 300 gives (int)2.34 = 2, so x rises by 2 and m_SX becomes 44. m_SX -200
                    // truncates toward zero to -1, so x falls by 1 and m_SX becomes -72.
                    this.m_Data.x = (int)(this.m_SX / 128f) + this.m_Data.x;
                    this.m_Data.y = (int)(this.m_SY / 128f) + this.m_Data.y;
                    this.m_SX -= (float)((int)(this.m_SX / 128f) * 128);
                    this.m_SY -= (float)((int)(this.m_SY / 128f) * 128);
                    // m_IsSend blocks further tile steps and refreshPos until the map response
                    // runs the callback below.
                    this.m_IsSend = true;
                    // The centre is clamped to 0..m_MaxX and 0..m_MaxY; the remaining scroll
                    // offset is not adjusted by the clamp.
                    if (this.m_Data.x < 0)
                    {
                        this.m_Data.x = 0;
                    }
                    if (this.m_Data.x > this.m_MaxX)
                    {
                        this.m_Data.x = this.m_MaxX;
                    }
                    if (this.m_Data.y < 0)
                    {
                        this.m_Data.y = 0;
                    }
                    if (this.m_Data.y > this.m_MaxY)
                    {
                        this.m_Data.y = this.m_MaxY;
                    }
                    base.StartCoroutine(this.refreshMap(delegate
                    {
                        // Once the new map has arrived, the drag surface goes back to the origin,
                        // requests are allowed again, the highlight is hidden, and a data change
                        // is flagged for the next 10-tick refresh.
                        this.m_DragObj.transform.localPosition = new Vector3(0f, 0f, 0f);
                        this.m_IsSend = false;
                        this.m_LightChoosen.SetActive(false);
                        PlayerData.DataHasChanged();
                    }));
                }
                if (!this.m_IsSend)
                {
                    this.refreshPos(this.m_Data.x, this.m_Data.y);
                }
            }
        }
        if (this.m_Data != null)
        {
            for (int j = 0; j < this.m_MapInfoList.Count; j++)
            {
                // Tiles are keyed as x*1000 + y, for example (12,34) becomes 12034. Keys stay
                // distinct only while y stays within 0..999.
                if (this.m_MapObjList.ContainsKey(this.m_MapInfoList[j].x * 1000 + this.m_MapInfoList[j].y))
                {
                    if (!this.m_AddPosList.Contains(this.m_MapInfoList[j].x * 1000 + this.m_MapInfoList[j].y))
                    {
                        // Each placed tile sits at its cell distance from the centre times 128,
                        // minus the scroll offset, plus m_OffSetX/m_OffSetY. Tile x 12 with centre
                        // 10, m_SX 44 and offset 0 lands at 256 - 44 = 212. Keys in m_AddPosList
                        // are left where they are.
                        this.m_MapObjList[this.m_MapInfoList[j].x * 1000 + this.m_MapInfoList[j].y].transform.localPosition = new Vector3((float)((this.m_MapInfoList[j].x - this.m_Data.x) * 128) - this.m_SX + this.m_OffSetX, (float)((this.m_MapInfoList[j].y - this.m_Data.y) * 128) - this.m_SY + this.m_OffSetY, 0f);
                    }
                }
            }
            this.RefreshDistanceFromIsland();
        }
        this.m_Ticks += 1L;
        if (this.m_Ticks % 10L == 0L)
        {
            // The shield countdown label updates every 10 ticks. The span is divided by 10 before
            // formatting, and anything not above zero shows "00:00:00".
            int spanTime2 = TimeTools.GetSpanTime(PlayerData.IslandList[PlayerData.MainLandIndex].protectendtime) / 10;
            if (spanTime2 > 0)
            {
                base.transform.Find("dingbu/huobi/hudun/neirong2").GetComponent<UILabel>().text = UITool.ChangeSecToTime(spanTime2);
            }
            else
            {
                base.transform.Find("dingbu/huobi/hudun/neirong2").GetComponent<UILabel>().text = "00:00:00";
            }
        }

    }

    public void HideFrame()
    {
    }

    private void OnDisable()
    {
        // OnDisable only raises m_IsDisable; it does not stop the coroutines or the drag surface.
        this.m_IsDisable = true;
    }

    private void OnDestroy()
    {
        // The drag surface and its child m_PathObj sit under UI_MapSky, so they would outlive this
        // object without this call. In course mode the shared map list is also emptied.
        UnityEngine.Object.Destroy(this.m_DragObj);
        if (this.m_CourseMode)
        {
            PlayerData.MapInfoList.Clear();
        }
    }
}
