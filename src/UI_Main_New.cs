/*
 * Drives the main-screen HUD: a top bar of resources and timers, a horizontally draggable island
 * ("daoyu") of building icons, a column of build and research queue rows, and a bottom task and
 * chat strip. CreateMainUI loads the asset bundle and instantiates this UI with UI_MapSky. Awake
 * wires the click, press and drag handlers once. Start queues setDepthAfterAnim and calls Init,
 * which draws every section and starts refreshUpdate, a loop that re-arms itself with Invoke every
 * second. The shared state is m_CountDownDic (label to end time, rewritten each tick), the row
 * maps rebuilt by RefreshBuildList, and m_IsPlayingAnim, which blocks new unlock checks until
 * UnlockAnim clears it.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using System.Collections;

/// <summary>
/// Every transform.Find path below names a child of the prefab; if a path is missing, Find returns
/// null and the GetComponent or gameObject access chained onto it throws.
/// </summary>
public class UI_Main_New : MonoBehaviour
{
    #region CacheData

    private long ticks = 0L;

    /// <summary>
    /// Maps each live countdown label to the end-time value given to TimeTools.GetSpanTime.
    /// refreshTime rewrites the text of every entry whose span is still positive. Refreshdaoyu,
    /// Refreshportect, initBuildObj and initScienceObj add entries; Refreshportect and
    /// RefreshBuildList remove them. An entry whose span reaches zero stays in the map, and its
    /// label simply stops changing.
    /// </summary>
    private Dictionary<UILabel, long> m_CountDownDic = new Dictionary<UILabel, long>();
 
    /// <summary>
    /// Container for named island effects, parented under "daoyu" by setDepthAfterAnim. While it is
    /// null, CreateAnim and DestroyAnim do nothing, so effect requests made before that coroutine
    /// runs are dropped.
    /// </summary>
    private GameObject m_AnimObj = null;
    #endregion

    /// <summary>
    /// Handed straight to UI_Bottom.Init as a menu index for the czlb button, instead of a
    /// UI_Bottom.BottomMenu value.
    /// </summary>
    private const int MENU_VALUE_PACK = 41;
    /// <summary>
    /// Fourth argument to UI_SpeedUpPopup.CreateSpeedUpPopup for research rows; building and
    /// defense rows both pass SPEEDUP_TYPE_BUILDING.
    /// </summary>
    private const int SPEEDUP_TYPE_TECHNOLOGY = 7;
    private const int SPEEDUP_TYPE_BUILDING = 8;

    /// <summary>
    /// Holds only the build rows whose timer was still running when the row was created;
    /// refreshBuildButton advances their progress fill each tick. RefreshBuildList clears it on
    /// every rebuild.
    /// </summary>
    private Dictionary<GameObject, BuildListData> m_BuildList = new Dictionary<GameObject, BuildListData>();
    /// <summary>
    /// Same as m_BuildList but for research rows created by initScienceObj.
    /// </summary>
    private Dictionary<GameObject, ScienceListData> m_ScienceList = new Dictionary<GameObject, ScienceListData>();

    /// <summary>
    /// Every instantiated queue row, including the add-queue row. This component owns them:
    /// RefreshBuildList destroys them all before rebuilding. The list's Count also sets the
    /// vertical slot of each research row.
    /// </summary>
    private List<GameObject> m_BuildObjList = new List<GameObject>();

    /// <summary>
    /// Local position of "daoyu" at the end of Awake, before any drag. setDepthAfterAnim negates it
    /// so the effect container starts at the origin of daoyu's parent.
    /// </summary>
    private Vector3 m_daoyuPos;

    public GameObject m_finger;

    /// <summary>
    /// Authored position of the relic-war notice, restored by refreshRelicwarTime whenever the
    /// seven-day entry is visible.
    /// </summary>
    private Vector3 m_oldyijiPos;

    /// <summary>
    /// Unity creates MonoBehaviour instances itself; all setup happens in Awake and Start.
    /// </summary>
    public UI_Main_New()
    {
    }

    /// <summary>
    /// Static entry point, callable before any instance exists, so it starts the coroutine on the
    /// shared CoroutineHost. Once the bundle for this UI's resource path has loaded, the delegate
    /// runs in a fixed order: callback2 before either UI exists, then creation of both UIs, then
    /// callback, then the layer change.
    /// </summary>
    public static void CreateMainUI(System.Action callback = null, System.Action callback2 = null)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();

        List<string> tmpList = new List<string>();
        tmpList.Add(UIFactory.GetResPath<UI_Main_New>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(tmpList, delegate
        {
            if (callback2 != null)
            {
                callback2();
            }
            UI_Main_New mainUI = UIFactory.CreateGetUI<UI_Main_New>();
            UI_MapSky ui_mapSky = UIFactory.CreateGetUI<UI_MapSky>();
            // Sets the sky's UIPanel depth to 1 right after creation, before callback runs.
            ui_mapSky.GetComponent<UIPanel>().depth = 1;
            if (callback != null)
            {
                callback();
            }
            // Runs after callback, so any children added under either root by that point are also
            // moved to layer 9.
            UICommon.SetLayerWithChild(mainUI.gameObject, 9);
            UICommon.SetLayerWithChild(ui_mapSky.gameObject, 9);
        }, true));
    }

    /// <summary>
    /// Does the one-time wiring. It anchors three groups to the screen, hides the queue templates,
    /// starts the gift box bobbing and registers every handler. Most island icons get onDrag =
    /// dragObj as well as onClick, so a drag that starts on an icon still pans the island instead
    /// of being swallowed.
    /// </summary>
    void Awake()
    {
        List<UIAnchor> anchorList = new List<UIAnchor>();
        anchorList.Add(transform.Find("dingbu").GetComponent<UIAnchor>());
        anchorList.Add(transform.Find("kuangshi").GetComponent<UIAnchor>());
        anchorList.Add(transform.Find("kuangshi99").GetComponent<UIAnchor>());
        UICommon.SetAnchorPosByScreen(anchorList, gameObject);


        // Captured before refreshRelicwarTime can move the notice, so that position can be
        // restored later.
        m_oldyijiPos = transform.Find("kuangshi99/yijiyugao").localPosition;
        // The three children are templates. RefreshBuildList clones them and activates only the
        // clones, so the originals stay hidden.
        transform.Find("kuangshi/kuangshi1").gameObject.SetActive(false);
        transform.Find("kuangshi/kuangshi2").gameObject.SetActive(false);
        transform.Find("kuangshi/kuangshi3").gameObject.SetActive(false);


        // Base position for the endless bob. Each loop moves the box 3 units up in 0.2 s, then to
        // 3 units below the start in 0.3 s, so it swings around its authored spot.
        Vector3 begPos = transform.Find("zaixian/baoxiang2").localPosition;
        
        iAction.AddAction(transform.Find("zaixian/baoxiang2").gameObject, new ActionForever(new ActionSequence(
            new ActionAcceleratedMoveTo(0.2f, begPos + new Vector3(0, 3, 0), false),
            new ActionAcceleratedMoveTo(0.3f, begPos - new Vector3(0, 3, 0), true))));

        // Both boxes open the same reward UI. refreshOnlineGift decides which of them is visible.
        UITool.AddBoxCollider(transform.Find("zaixian/baoxiang1"));
        UIEventListener.Get(transform.Find("zaixian/baoxiang1").gameObject).onClick = delegate(GameObject _obj) { UI_OnlineReward.OpenUIOnlineReward(); };

        UITool.AddBoxCollider(transform.Find("zaixian/baoxiang2"));
        UIEventListener.Get(transform.Find("zaixian/baoxiang2").gameObject).onClick = delegate(GameObject _obj) { UI_OnlineReward.OpenUIOnlineReward(); };

        UITool.AddBoxCollider(transform.Find("kuangshi99/chaozhilibao/czlb"));
        UIEventListener.Get(transform.Find("kuangshi99/chaozhilibao/czlb").gameObject).onClick = delegate(GameObject _obj) { UIFactory.FindUI<UI_Bottom>().Init(MENU_VALUE_PACK); };

        UITool.AddBoxCollider(transform.Find("dingbu/mingzi"));
        UIEventListener.Get(transform.Find("dingbu/mingzi").gameObject).onClick = delegate(GameObject _obj) { UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.BottomMenu.SETTING); };

        UITool.AddBoxCollider(transform.Find("kuangshi99/yijiyugao/yjygd"));
        UIEventListener.Get(transform.Find("kuangshi99/yijiyugao/yjygd").gameObject).onClick = delegate(GameObject _obj) { UI_RelicWallIntroduce.OpenUIRelicWallIntroduce(); };

        // Red dots start hidden; refreshUpdate sets them from the activity state on every tick.
        transform.Find("kuangshi99/7rihuodong/hong").gameObject.SetActive(false);
        UITool.AddBoxCollider(transform.Find("kuangshi99/7rihuodong/sevenhd"));
        UIEventListener.Get(transform.Find("kuangshi99/7rihuodong/sevenhd").gameObject).onClick = delegate(GameObject _obj) { UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.BottomMenu.SEVENDAYACTIVTY); };

        transform.Find("kuangshi99/yueka/hong").gameObject.SetActive(false);
        UITool.AddBoxCollider(transform.Find("kuangshi99/yueka/mooncard"));
        UIEventListener.Get(transform.Find("kuangshi99/yueka/mooncard").gameObject).onClick = delegate(GameObject _obj) { UI_MonthCard.OpenUIMonthCard(); };

        // Dragging the island background pans it through dragObj.
        UITool.AddBoxCollider(transform.Find("daoyu"));
        UIEventListener.Get(transform.Find("daoyu").gameObject).onDrag = dragObj;

        // Queues two "1" parameters on UI_Bottom and then calls Init. The command-center icon
        // handler repeats this exact sequence, so the two entry points open the menu the same way.
        UITool.AddBoxCollider(transform.Find("dingbu/touxiang/touxiang_di"));
        UIEventListener.Get(transform.Find("dingbu/touxiang/touxiang_di").gameObject).onClick = delegate(GameObject _obj)
        {
            UI_Bottom bottom = UIFactory.FindUI<UI_Bottom>();
            bottom.AddInitParam("1");
            bottom.AddInitParam("1");
            bottom.Init((int)UI_Bottom.BottomMenu.BATTLEBASE);
        };

        // No collider is added here, so this button depends on the collider already on the prefab.
        UIEventListener.Get(transform.Find("dingbu/huobi/zuanshi/jia-anniu").gameObject).onClick = delegate(GameObject _obj) { UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.BottomMenu.RECHARGE); };
        // The three resource panels open RESOURCEINFO and then UI_MainPopup2 with index 1
        // (diamond), 2 (qiti) or 3 (qiyou). The zijing panel gets no click handler.
        UITool.AddBoxCollider(transform.Find("dingbu/ziyuan/diamond/ziyuan_di"));
        UIEventListener.Get(transform.Find("dingbu/ziyuan/diamond/ziyuan_di").gameObject).onClick = delegate(GameObject _obj) { UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.BottomMenu.RESOURCEINFO, delegate() { UIFactory.FindUI<UI_MainPopup2>().Init(UI_MainPopup2.CreateData(), 1); }); };
        UITool.AddBoxCollider(transform.Find("dingbu/ziyuan/qiti/ziyuan_di"));
        UIEventListener.Get(transform.Find("dingbu/ziyuan/qiti/ziyuan_di").gameObject).onClick = delegate(GameObject _obj) { UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.BottomMenu.RESOURCEINFO, delegate() { UIFactory.FindUI<UI_MainPopup2>().Init(UI_MainPopup2.CreateData(), 2); }); };
        UITool.AddBoxCollider(transform.Find("dingbu/ziyuan/qiyou/ziyuan_di"));
        UIEventListener.Get(transform.Find("dingbu/ziyuan/qiyou/ziyuan_di").gameObject).onClick = delegate(GameObject _obj) { UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.BottomMenu.RESOURCEINFO, delegate() { UIFactory.FindUI<UI_MainPopup2>().Init(UI_MainPopup2.CreateData(), 3); }); };
        transform.Find("dingbu/tili/tips").gameObject.SetActive(false);
        // onPress passes true on press and false on release, so the stamina tip is shown only
        // while the finger is down.
        UITool.AddBoxCollider(transform.Find("dingbu/tili/ziyuan_di"));
        UIEventListener.Get(transform.Find("dingbu/tili/ziyuan_di").gameObject).onPress = delegate(GameObject _obj, bool _state)
        {
            transform.Find("dingbu/tili/tips").gameObject.SetActive(_state);
        };

        transform.Find("dingbu/renkou/rktips").gameObject.SetActive(false);
        // Same hold-to-show behaviour for the population tip.
        UITool.AddBoxCollider(transform.Find("dingbu/renkou/ziyuan_di"));
        UIEventListener.Get(transform.Find("dingbu/renkou/ziyuan_di").gameObject).onPress = delegate(GameObject _obj, bool _state)
        {
            transform.Find("dingbu/renkou/rktips").gameObject.SetActive(_state);
        };

        UITool.AddBoxCollider(transform.Find("dibudaohang/tishi/tishi_di"));
        // The task strip click is handled by TaskClick, which reads the same task that
        // RefreshTaskTip displays.
        UIEventListener.Get(transform.Find("dibudaohang/tishi/tishi_di").gameObject, "", false).onClick = TaskClick;

        UITool.AddBoxCollider(transform.Find("daoyu/leida/leida"));
        UIEventListener.Get(transform.Find("daoyu/leida/leida").gameObject).onDrag = dragObj;
        UIEventListener.Get(transform.Find("daoyu/leida/leida").gameObject).onClick = delegate(GameObject _obj)
        {
            // A radar status above 1 opens the WIRELESS menu. A missing radar or a lower status
            // instead shows a popup whose confirm action opens the build menu pointed at the
            // level-1 radar entry.
            BuildingInfo buildInfo = PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)UI_Building.eBuilding.RADAR);
            if (buildInfo != null && buildInfo.status > 1)
            {
                //无线电
                UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.BottomMenu.WIRELESS);
            }
            else
            {
                //点击提示
                UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(2, string.Format(GameLocalData.GetLocalText("servicetips4"), 1), "", delegate()
                {
                    // Only data.BudlingId is used afterwards, as the target for PointAt.
                    BuildingDB data = GameLocalData.GetBuildingDBByBIDLv((int)UI_Building.eBuilding.RADAR, 1); int Id = UI_Building1.GetFrameBuildType(data);
                    UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.BottomMenu.BUILDING, delegate()
                    {
                        UIFactory.FindUI<UI_Building_New>().PointAt(data.BudlingId);
                    });
                }));
            }
        };

        UITool.AddBoxCollider(transform.Find("daoyu/mingrendiaoxiang/mingren"));
        UIEventListener.Get(transform.Find("daoyu/mingrendiaoxiang/mingren").gameObject).onDrag = dragObj;
        UIEventListener.Get(transform.Find("daoyu/mingrendiaoxiang/mingren").gameObject).onClick = delegate(GameObject _obj) { UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.BottomMenu.CAPTAIN, delegate() { UIFactory.FindUI<UI_CaptainProtecter>().Init(UI_CaptainProtecter.CreateData(), 0); }); };

        UITool.AddBoxCollider(transform.Find("daoyu/heishi/heishi"));
        // The extra UIPanel gives the shop icon its own draw order; setDepthAfterAnim later calls
        // UIFactory.SetDepth on this same object.
        transform.Find("daoyu/heishi").gameObject.AddComponent<UIPanel>(); //神秘商店挡住光效
        UIEventListener.Get(transform.Find("daoyu/heishi/heishi").gameObject).onDrag = dragObj;
        UIEventListener.Get(transform.Find("daoyu/heishi/heishi").gameObject).onClick = delegate(GameObject _obj) { UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.BottomMenu.SSHOP); };

        UITool.AddBoxCollider(transform.Find("daoyu/gangkou/chuandui"));
        UIEventListener.Get(transform.Find("daoyu/gangkou/chuandui").gameObject).onDrag = dragObj;
        UIEventListener.Get(transform.Find("daoyu/gangkou/chuandui").gameObject).onClick = delegate(GameObject _obj) { UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.BottomMenu.PORT); };

        UITool.AddBoxCollider(transform.Find("daoyu/zhihuizhongxin/zhihuizhongxin"));
        UIEventListener.Get(transform.Find("daoyu/zhihuizhongxin/zhihuizhongxin").gameObject).onDrag = dragObj;
        UIEventListener.Get(transform.Find("daoyu/zhihuizhongxin/zhihuizhongxin").gameObject).onClick = delegate(GameObject _obj)
        {
            UI_Bottom bottom = UIFactory.FindUI<UI_Bottom>();
            bottom.AddInitParam("1");
            bottom.AddInitParam("1");
            bottom.Init((int)UI_Bottom.BottomMenu.BATTLEBASE);
        };

        UITool.AddBoxCollider(transform.Find("daoyu/zaochuanc/gongc_tubiao"));
        UIEventListener.Get(transform.Find("daoyu/zaochuanc/gongc_tubiao").gameObject).onDrag = dragObj;
        UIEventListener.Get(transform.Find("daoyu/zaochuanc/gongc_tubiao").gameObject).onClick = delegate(GameObject _obj)
        {
            UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.BottomMenu.FACTORY1, delegate()
            {
                UI_Factory01 wuxiandian = UIFactory.FindUI<UI_Factory01>();
                // Passes the factory's own m_ScY and m_ClipY fields back into its Init, so those
                // four values come from the found instance.
                wuxiandian.Init(UI_Factory01.CreateData(), 1, 1, 1, 0, wuxiandian.m_ScY1, wuxiandian.m_ScY2, wuxiandian.m_ClipY1, wuxiandian.m_ClipY2);
            });
        };

        UITool.AddBoxCollider(transform.Find("daoyu/maoyizhongxin/maoyizhongxin"));
        UIEventListener.Get(transform.Find("daoyu/maoyizhongxin/maoyizhongxin").gameObject).onDrag = dragObj;
        UIEventListener.Get(transform.Find("daoyu/maoyizhongxin/maoyizhongxin").gameObject).onClick = delegate(GameObject _obj) { UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.BottomMenu.SHOPPING); };

        UITool.AddBoxCollider(transform.Find("daoyu/yanjiuy/yanjiuy"));
        UIEventListener.Get(transform.Find("daoyu/yanjiuy/yanjiuy").gameObject).onDrag = dragObj;
        UIEventListener.Get(transform.Find("daoyu/yanjiuy/yanjiuy").gameObject).onClick = delegate(GameObject _obj) { UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.BottomMenu.LABRARTERY); };

        UITool.AddBoxCollider(transform.Find("daoyu/weixiuc/weixiu_tubiao"));
        UIEventListener.Get(transform.Find("daoyu/weixiuc/weixiu_tubiao").gameObject).onDrag = dragObj;
        UIEventListener.Get(transform.Find("daoyu/weixiuc/weixiu_tubiao").gameObject).onClick = delegate(GameObject _obj)
        {
            // Uses the literal building id 18 both for this lookup and for PointAt in the popup;
            // the status test is the same status > 1 rule as the radar.
            BuildingInfo buildInfo = PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, 18);
            if (buildInfo != null && buildInfo.status > 1)
            {
                //维修船
                UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.BottomMenu.REPAIR);
            }
            else
            {
                //点击提示
                UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(2, string.Format(GameLocalData.GetLocalText("servicetips"), 1), "", delegate()
                {
                    BuildingDB data = GameLocalData.GetBuildingDBByBIDLv(18, 1); int Id = UI_Building1.GetFrameBuildType(data);
                    UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.BottomMenu.BUILDING, delegate()
                    {
                        UIFactory.FindUI<UI_Building_New>().PointAt(18);
                    });
                }));
            }
        };

        UITool.AddBoxCollider(transform.Find("daoyu/jiuguan/jiuguan"));
        UIEventListener.Get(transform.Find("daoyu/jiuguan/jiuguan").gameObject).onDrag = dragObj;
        UIEventListener.Get(transform.Find("daoyu/jiuguan/jiuguan").gameObject).onClick = delegate(GameObject _obj) { UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.BottomMenu.TAVERN, delegate() { }); };

        UITool.AddBoxCollider(transform.Find("daoyu/fangyu/fangyu"));
        UIEventListener.Get(transform.Find("daoyu/fangyu/fangyu").gameObject).onDrag = dragObj;
        UIEventListener.Get(transform.Find("daoyu/fangyu/fangyu").gameObject).onClick = delegate(GameObject _obj) { UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.BottomMenu.BATTLECENTE, delegate() { }); };

        UITool.AddBoxCollider(transform.Find("daoyu/huodongzhongxin/huodong"));
        UIEventListener.Get(transform.Find("daoyu/huodongzhongxin/huodong").gameObject).onDrag = dragObj;
        UIEventListener.Get(transform.Find("daoyu/huodongzhongxin/huodong").gameObject).onClick = delegate(GameObject _obj) { UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.BottomMenu.ACTIVITY); };

        // The pivot is set twice; the TopLeft assignment below is the one that takes effect, and
        // ShrinkContent scales long previews to fit.
        transform.Find("dibudaohang/liaotian/wenzi").GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
        UILabel talklb = transform.Find("dibudaohang/liaotian/wenzi").GetComponent<UILabel>();
        talklb.pivot = UIWidget.Pivot.TopLeft;
        talklb.overflowMethod = UILabel.Overflow.ShrinkContent;
        UITool.AddBoxCollider(transform.Find("dibudaohang/liaotian/lt_di"));
        UIEventListener.Get(transform.Find("dibudaohang/liaotian/lt_di").gameObject).onClick = delegate(GameObject cObj)
        {
            UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.BottomMenu.CHAT, delegate()
            {
                // With no remembered chat page (-1), the chat opens on page 3 when the player has
                // no alliance and page 2 when they do. Init uses the same mapping when it reads
                // page 2 from alliance chat and page 3 from world chat. Otherwise the last page is
                // reopened.
                if (UI_MainChat.CurPage == -1)
                {
                    if (PlayerData.MyAlliance == null || PlayerData.MyAlliance.info == null)
                    {
                        UI_MainChat.CreateFrame((int)ChatManager.Channel.World, ServerData.SystemTime, 3, delegate()
                        {
                            // Each close callback shuts the CHAT frame of UI_Bottom, whichever
                            // page was opened.
                            UIFactory.FindUI<UI_Bottom>().closeCurFrame((int)UI_Bottom.BottomMenu.CHAT);
                        });
                    }
                    else
                    {
                        UI_MainChat.CreateFrame((int)ChatManager.Channel.World, ServerData.SystemTime, 2, delegate()
                        {
                            UIFactory.FindUI<UI_Bottom>().closeCurFrame((int)UI_Bottom.BottomMenu.CHAT);
                        });
                    }
                }
                else
                {
                    UI_MainChat.CreateFrame((int)ChatManager.Channel.World, ServerData.SystemTime, UI_MainChat.CurPage, delegate()
                    {
                        UIFactory.FindUI<UI_Bottom>().closeCurFrame((int)UI_Bottom.BottomMenu.CHAT);
                    });
                }
            });
        };

        // A left pivot puts each bar's transform origin at its left edge, so the x scaling in
        // refreshRes shortens bars toward the left instead of around the centre.
        transform.Find("dingbu/ziyuan/diamond/ziyuan_di_jindutiao1").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
        transform.Find("dingbu/ziyuan/qiti/ziyuan_di_jindutiao2").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
        transform.Find("dingbu/ziyuan/qiyou/ziyuan_di_jindutiao3").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
        transform.Find("dingbu/ziyuan/zijing/ziyuan_di_jindutiao4").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
        transform.Find("dingbu/tili/ziyuan_di_jindutiao5").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
        transform.Find("dingbu/renkou/ziyuan_di_jindutiao66").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;

        //联盟战暂时隐藏
        transform.Find("daoyu/huodongzhongxin").gameObject.SetActive(false);

        // Stored last, after all the wiring, as the island's starting position.
        m_daoyuPos = transform.Find("daoyu").localPosition;
    }

    /// <summary>
    /// The coroutine's first step yields a frame, so Init runs to completion before any of
    /// setDepthAfterAnim's work begins.
    /// </summary>
    private void Start()
    {
        StartCoroutine(setDepthAfterAnim());
        Init();
    }

    /// <summary>
    /// Adds the named effect under m_AnimObj only if no child with that name exists. This lets
    /// Refreshdaoyu call it on every refresh without stacking duplicates. sec is passed through
    /// unchanged, with -1 as the default.
    /// </summary>
    public void CreateAnim(string name, int sec = -1)
    {
        if (m_AnimObj != null && m_AnimObj.transform.Find(name) == null)
        {
            UITool.CreateAnim(m_AnimObj.transform, name, sec, null, false, true, 9);
        }
    }

    /// <summary>
    /// Counterpart to CreateAnim: removes the named child if it is present and does nothing
    /// otherwise.
    /// </summary>
    public void DestroyAnim(string name)
    {
        if (m_AnimObj != null && m_AnimObj.transform.Find(name) != null)
        {
            Destroy(m_AnimObj.transform.Find(name).gameObject);
        }
    }
    /// <summary>
    /// Idempotent through the "SE_iconhr" name check. It adds a 128x128 sprite one depth above the
    /// parent's sprite, so p must carry a UISprite.
    /// </summary>
    private void createHuodongAnim(Transform p)
    {
        if (p.Find("SE_iconhr"))
        {
            return;
        }
        GameObject obj = new GameObject();
        obj.name = "SE_iconhr";
        obj.transform.parent = p;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localPosition = new Vector3(0, 0, 0);
        UISprite mSpr = obj.AddComponent<UISprite>();
        mSpr.width = 128;
        mSpr.height = 128;
        mSpr.depth = p.GetComponent<UISprite>().depth + 1;
        UITool.ChangeSprIcon(mSpr, 91003);
    }
    /// <summary>
    /// Clones the whole GameObject of spr, children included, as a child of spr, then swaps the
    /// clone's icon. The clone is named id.ToString() (91000 gives "91000"), and DelAnim finds it
    /// by that name.
    /// </summary>
    private void playAnim(UISprite spr, int id, Vector3 offset)
    {
        GameObject mGO = Instantiate(spr.gameObject) as GameObject;
        mGO.name = id.ToString();
        mGO.transform.parent = spr.transform;
        mGO.transform.localScale = new Vector3(1, 1, 1);
        mGO.transform.localPosition = offset;
        UITool.ChangeSprIcon(mGO.GetComponent<UISprite>(), id);
    }

    /// <summary>
    /// Rebuilds the effect container and the HUD draw order a frame after start-up. Before
    /// destroying an existing container it records whether a radar effect was inside, so that
    /// effect can be recreated at the end.
    /// </summary>
    private System.Collections.IEnumerator setDepthAfterAnim()
    {
        yield return null;
        bool isRadar = false; //无线电是否制造中
        if (m_AnimObj != null)
        {
            if (m_AnimObj.transform.Find("SE_radar01") != null)
            {
                isRadar = true;
            }
            Destroy(m_AnimObj);
        }
        // The old diamond effect is destroyed before a new one is made below. Destroy takes effect
        // at the end of the frame, so the frame yields in between make sure the old object is gone
        // first.
        if (transform.Find("dingbu/huobi/zuanshi/zuan-tubiao/SE_icongg2") != null)
        {
            Destroy(transform.Find("dingbu/huobi/zuanshi/zuan-tubiao/SE_icongg2").gameObject);
        }
        m_AnimObj = new GameObject();
        m_AnimObj.transform.parent = transform.Find("daoyu");
        m_AnimObj.transform.localScale = new Vector3(1, 1, 1);
        // Placed at the negated starting island offset, so the container's origin matches the
        // origin of daoyu's parent. It still moves with the island when dragged.
        m_AnimObj.transform.localPosition = -m_daoyuPos;


        UILabel lbl = m_AnimObj.AddComponent<UILabel>();// dh代表动画播放完成标记，一个空label免得排在后边的UIPanel前把动画mask盖过去
        lbl.text = ".";
        // An alpha of 1/255 keeps the label practically invisible while it still counts as a drawn
        // widget.
        lbl.alpha = (float)1 / 255;

        // Waits three more frames before creating any effects, which also lets the Destroy calls
        // above complete.
        yield return null;
        yield return null;
        yield return null;

        // Creates an empty 92x50 sprite at (48, 27) on the shop icon; playAnim then clones it as a
        // child named "91001" carrying the effect icon.
        GameObject heishiAnim = new GameObject();
        heishiAnim.transform.parent = transform.Find("daoyu/heishi/heishi");
        heishiAnim.transform.localScale = new Vector3(1, 1, 1);
        heishiAnim.transform.localPosition = new Vector3(48, 27, 0);
        UISprite heishiSpr = heishiAnim.AddComponent<UISprite>();
        heishiSpr.width = 92;
        heishiSpr.height = 50;
        playAnim(heishiSpr, 91001, new Vector3(0, 0, 0));

        CreateAnim("SE_lakewave01");
        CreateAnim("SE_lakewave02");
        CreateAnim("SE_waterfall001");

        UITool.CreateAnim(transform.Find("dingbu/huobi/zuanshi/zuan-tubiao"), "SE_icongg2", -1, null, false, true, 9);

        createHuodongAnim(transform.Find("kuangshi99/7rihuodong/sevenhd"));

        createHuodongAnim(transform.Find("kuangshi99/chaozhilibao/czlb"));

        // The month-card effect depends on IsHaveMonthCard at this moment; nothing in the refresh
        // loop adds or removes it later.
        if (PlayerData.IsHaveMonthCard())
        {
            createHuodongAnim(transform.Find("kuangshi99/yueka/mooncard"));
        }

        if (isRadar)
        {
            CreateAnim("SE_radar01");
        }

        // Called after the container exists, so the CreateAnim and DestroyAnim calls inside
        // Refreshdaoyu take effect. Init does not call Refreshdaoyu, so the island bubbles are
        // first drawn here.
        Refreshdaoyu();

        UIFactory.SetDepth(transform.Find("daoyu/heishi").gameObject);
        UIFactory.SetDepth(transform.Find("dingbu/tili/tips").gameObject);
        UIFactory.SetDepth(transform.Find("kuangshi").gameObject);
        UIFactory.SetDepth(transform.Find("kuangshi99").gameObject);
        UIFactory.SetDepth(transform.Find("dingbu/renkou/rktips").gameObject);
        UIFactory.SetDepth(transform.Find("dibudaohang").gameObject);
        // Switching the bottom strip off and on runs the disable and enable callbacks of its
        // components right after its depth changed.
        transform.Find("dibudaohang").gameObject.SetActive(false);
        transform.Find("dibudaohang").gameObject.SetActive(true);
        UIFactory.SetDepth(UIFactory.FindUI<UI_Bottom>().transform.Find("dibudaohang").gameObject);

        // Applied again because the effects and sprites created above were made after the layer
        // was first set.
        UICommon.SetLayerWithChild(gameObject, 9);
    }

    /// <summary>
    /// One-second refresh loop. While the scene camera is inactive it only re-arms itself and skips
    /// all work. Init cancels any pending call before scheduling one, so only a single chain runs
    /// at a time.
    /// </summary>
    private void refreshUpdate()
    {
        if (!UIFactory.GetSceneCamera().gameObject.activeInHierarchy)
        {
            Invoke("refreshUpdate", 1f);
            return;
        }

        // Order matters here: refreshRelicwarTime reads the seven-day entry's visibility before
        // this tick updates it below, so a hide done later in this tick moves the relic notice
        // only on the next tick.
        refreshRelicwarTime();
        refreshTime();
        refreshBuildButton();
        refreshTiliTime();
        refreshpopTime();

        CheckBuildCreate();

        refreshOnlineGift();

        UI_LoginTips.OpenUILoginTips();

        Refreshportect(PlayerData.IslandList[PlayerData.MainLandIndex].protectendtime);

        // Resources and the top bar are redrawn only when PlayerData.DataChange is set.
        // DataHasRefresh then clears the flag, so each change is drawn once.
        if (PlayerData.DataChange)
        {
            refreshRes();
            refreshTop();
            PlayerData.DataHasRefresh();
        }

        UI_GlobalNotice.UpdateGlobalNotice();

        // Once the seven-day reward can no longer be claimed, the entry is hidden; nothing here
        // shows it again.
        if (!UI_SevenDayActivty.canGetReward() && transform.Find("kuangshi99/7rihuodong").gameObject.activeInHierarchy)
        {
            transform.Find("kuangshi99/7rihuodong").gameObject.SetActive(false);
        }

        if (UI_SevenDayActivty.checkredpoint())
        {
            transform.Find("kuangshi99/7rihuodong/hong").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("kuangshi99/7rihuodong/hong").gameObject.SetActive(false);
        }
        if (UI_MonthCard.IsCanGetReward() == true)
        {
            transform.Find("kuangshi99/yueka/hong").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("kuangshi99/yueka/hong").gameObject.SetActive(false);
        }
        Invoke("refreshUpdate", 1f);
    }

    /// <summary>
    /// 0 means idle; otherwise it holds the UI_Building.eBuilding value whose unlock is in
    /// progress. CheckBuildCreate sets it, and UnlockAnim reads it and resets it two seconds after
    /// playing.
    /// </summary>
    int m_IsPlayingAnim = 0;
    /// <summary>
    /// Checks five buildings in a fixed order and starts the unlock presentation for the first one
    /// that has a level above 0 but no local "BuildingDB&lt;n&gt;" flag yet, at most one per call.
    /// Until PlayUnlockAnmi runs UnlockAnim and its wait ends, m_IsPlayingAnim stays set and this
    /// method returns immediately.
    /// </summary>
    private void CheckBuildCreate()
    {
        if (m_IsPlayingAnim > 0)
        {
            return;
        }
        int lv = PlayerData.GetBuildingLvByTid((int)UI_Building.eBuilding.RESEARCHLAB);
        if (lv > 0 && GameLocalFlag.GetValue("BuildingDB14", "lv") == string.Empty)
        {
            // If the icon is off-screen, the island jumps 320 units once toward it. For example, a
            // screen x of -50 moves daoyu +320. This jump does not go through dragObj's limits.
            Vector3 pos = UIFactory.GetSceneCamera().WorldToScreenPoint(transform.Find("daoyu/yanjiuy").position);
            if (pos.x< 0)
            {
                transform.Find("daoyu").localPosition = transform.Find("daoyu").localPosition + new Vector3(320, 0);
            }
            else if (pos.x > Screen.width)
            {
                transform.Find("daoyu").localPosition = transform.Find("daoyu").localPosition - new Vector3(320, 0);
            }
            // UI_Unlock receives the icon object and the building's caption text from the sibling
            // label.
            UI_Unlock.CreateBuild(transform.Find("daoyu/yanjiuy/yanjiuy").gameObject, transform.Find("daoyu/yanjiuy/yanjiuy1").GetComponent<UILabel>().text);
            m_IsPlayingAnim = (int)UI_Building.eBuilding.RESEARCHLAB;
            return;
        }

        lv = PlayerData.GetBuildingLvByTid((int)UI_Building.eBuilding.BUSINESS);
        if (lv > 0 && GameLocalFlag.GetValue("BuildingDB13", "lv") == string.Empty)
        {
            Vector3 pos = UIFactory.GetSceneCamera().WorldToScreenPoint(transform.Find("daoyu/maoyizhongxin").position);
            if (pos.x < 0)
            {
                transform.Find("daoyu").localPosition = transform.Find("daoyu").localPosition + new Vector3(320, 0);
            }
            else if (pos.x > Screen.width)
            {
                transform.Find("daoyu").localPosition = transform.Find("daoyu").localPosition - new Vector3(320, 0);
            }
            UI_Unlock.CreateBuild(transform.Find("daoyu/maoyizhongxin/maoyizhongxin").gameObject, transform.Find("daoyu/maoyizhongxin/maoyi").GetComponent<UILabel>().text);
            m_IsPlayingAnim = (int)UI_Building.eBuilding.BUSINESS;
            return;
        }

        lv = PlayerData.GetBuildingLvByTid((int)UI_Building.eBuilding.BATTLECENTER);
        if (lv > 0 && GameLocalFlag.GetValue("BuildingDB21", "lv") == string.Empty)
        {
            Vector3 pos = UIFactory.GetSceneCamera().WorldToScreenPoint(transform.Find("daoyu/fangyu").position);
            if (pos.x < 0)
            {
                transform.Find("daoyu").localPosition = transform.Find("daoyu").localPosition + new Vector3(320, 0);
            }
            else if (pos.x > Screen.width)
            {
                transform.Find("daoyu").localPosition = transform.Find("daoyu").localPosition - new Vector3(320, 0);
            }
            UI_Unlock.CreateBuild(transform.Find("daoyu/fangyu/fangyu").gameObject, transform.Find("daoyu/fangyu/fyzhongxin").GetComponent<UILabel>().text);
            m_IsPlayingAnim = (int)UI_Building.eBuilding.BATTLECENTER;
            return;
        }

        lv = PlayerData.GetBuildingLvByTid((int)UI_Building.eBuilding.REPAIR);
        if (lv > 0 && GameLocalFlag.GetValue("BuildingDB18", "lv") == string.Empty)
        {
            Vector3 pos = UIFactory.GetSceneCamera().WorldToScreenPoint(transform.Find("daoyu/weixiuc").position);
            if (pos.x < 0)
            {
                transform.Find("daoyu").localPosition = transform.Find("daoyu").localPosition + new Vector3(320, 0);
            }
            else if (pos.x > Screen.width)
            {
                transform.Find("daoyu").localPosition = transform.Find("daoyu").localPosition - new Vector3(320, 0);
            }
            UI_Unlock.CreateBuild(transform.Find("daoyu/weixiuc/weixiu_tubiao").gameObject, transform.Find("daoyu/weixiuc/weixiu_lbl").GetComponent<UILabel>().text);
            m_IsPlayingAnim = (int)UI_Building.eBuilding.REPAIR;
            return;
        }


        lv = PlayerData.GetBuildingLvByTid((int)UI_Building.eBuilding.RADAR);
        if (lv > 0 && GameLocalFlag.GetValue("BuildingDB23", "lv") == string.Empty)
        {
            Vector3 pos = UIFactory.GetSceneCamera().WorldToScreenPoint(transform.Find("daoyu/leida").position);
            if (pos.x < 0)
            {
                transform.Find("daoyu").localPosition = transform.Find("daoyu").localPosition + new Vector3(320, 0);
            }
            else if (pos.x > Screen.width)
            {
                transform.Find("daoyu").localPosition = transform.Find("daoyu").localPosition - new Vector3(320, 0);
            }
            UI_Unlock.CreateBuild(transform.Find("daoyu/leida/leida").gameObject, transform.Find("daoyu/leida/leida1").GetComponent<UILabel>().text);
            m_IsPlayingAnim = (int)UI_Building.eBuilding.RADAR;
            return;
        }
    }
    /// <summary>
    /// Public trigger for the unlock step; it only starts the coroutine, so m_IsPlayingAnim must
    /// already be set by CheckBuildCreate for anything to show.
    /// </summary>
    public void PlayUnlockAnmi()
    {
        StartCoroutine(UnlockAnim());
    }

    /// <summary>
    /// Reveals the building chosen by CheckBuildCreate, writes its local flag as "1", and plays
    /// SE_buildfinish01 on its icon. With the flag written, RefreshBuild keeps the building visible
    /// and CheckBuildCreate skips it. An unmatched value plays nothing but still waits two seconds
    /// before clearing the state.
    /// </summary>
    IEnumerator UnlockAnim()
    {
            switch (m_IsPlayingAnim)
            {
                case ((int)UI_Building.eBuilding.RESEARCHLAB):
                    {
                        transform.Find("daoyu/yanjiuy").gameObject.SetActive(true);
                        GameLocalFlag.SetValue("BuildingDB14", "lv", "1");
                        UITool.CreateAnim(transform.Find("daoyu/yanjiuy/yanjiuy"), "SE_buildfinish01", 10, null, true, true, 9); break;
                    }
                case ((int)UI_Building.eBuilding.BUSINESS):
                    {
                        transform.Find("daoyu/maoyizhongxin").gameObject.SetActive(true);
                        GameLocalFlag.SetValue("BuildingDB13", "lv", "1");
                        UITool.CreateAnim(transform.Find("daoyu/maoyizhongxin/maoyizhongxin"), "SE_buildfinish01", 10, null, true, true, 9); break;
                    }
                case ((int)UI_Building.eBuilding.BATTLECENTER):
                    {
                        transform.Find("daoyu/fangyu").gameObject.SetActive(true);
                        GameLocalFlag.SetValue("BuildingDB21", "lv", "1");
                        UITool.CreateAnim(transform.Find("daoyu/fangyu/fangyu"), "SE_buildfinish01", 10, null, true, true, 9); break;
                    }
                case ((int)UI_Building.eBuilding.REPAIR):
                    {
                        transform.Find("daoyu/weixiuc").gameObject.SetActive(true);
                        GameLocalFlag.SetValue("BuildingDB18", "lv", "1");
                        UITool.CreateAnim(transform.Find("daoyu/weixiuc/weixiu_tubiao"), "SE_buildfinish01", 10, null, true, true, 9); break;
                    }
                case ((int)UI_Building.eBuilding.RADAR):
                    {
                        transform.Find("daoyu/leida").gameObject.SetActive(true);
                        GameLocalFlag.SetValue("BuildingDB23", "lv", "1");
                        UITool.CreateAnim(transform.Find("daoyu/leida/leida"), "SE_buildfinish01", 10, null, true, true, 9); break;
                    }
            }
        yield return new WaitForSeconds(2f);
        m_IsPlayingAnim = 0;
    }
    /// <summary>
    /// Pans the island horizontally and keeps its x within [-300, 340]. When a clamp applies, delta
    /// becomes only the remaining distance with y set to 0; otherwise y passes through unchanged to
    /// the sky. For example, at x = 330 a delta.x of 20 would reach 350, so it is cut to (10, 0)
    /// and both the island and the sky move 10.
    /// </summary>
    private void dragObj(GameObject go, Vector2 delta)
    {
        Vector3 pos = transform.Find("daoyu").localPosition;
        if (pos.x + delta.x > 340)
        {
            delta = new Vector2(340 - transform.Find("daoyu").localPosition.x, 0);
        }
        if (transform.Find("daoyu").localPosition.x + delta.x < -300)
        {
            delta = new Vector2(-300 - transform.Find("daoyu").localPosition.x, 0);
        }
        transform.Find("daoyu").localPosition += new Vector3(delta.x, 0, 0);

        {
            UIFactory.FindUI<UI_MapSky>().SetGroundOffSet(new Vector3(delta.x,
                                                          delta.y, 0));


        }
    }

    

    public void HideFrame()
    {
    }

    void OnDestroy()
    {
    }

    void OnEnable()
    {
    }

    /// <summary>
    /// Draws every section and (re)starts the refresh loop; it is safe to call again because the
    /// pending refreshUpdate is cancelled first. The chat preview comes from alliance chat or world
    /// chat depending on UI_MainChat.CurPage. When CurPage is -1, the alliance is preferred if the
    /// player has one, and a preview is built only when the last sender name is non-empty. Other
    /// pages leave the preview empty.
    /// </summary>
    public void Init()
    {
        refreshTop();

        string lstChat = string.Empty;
        if (UI_MainChat.CurPage == -1)
        {
            if (PlayerData.MyAlliance != null && PlayerData.MyAlliance.info != null)
            {
                if (PlayerData.MyAlliance.chatinfo.lastContentroleName != null
                    && PlayerData.MyAlliance.chatinfo.lastContentroleName != string.Empty)
                {
                    lstChat = PlayerData.MyAlliance.chatinfo.lastContentroleName + ": "
                       + PlayerData.MyAlliance.chatinfo.lastContent;
                }
            }
            else
            {
                if (PlayerData.WorldChat.lastContentroleName != null
                    && PlayerData.WorldChat.lastContentroleName != string.Empty)
                {
                    lstChat = PlayerData.WorldChat.lastContentroleName + ": "
                       + PlayerData.WorldChat.lastContent;
                }
            }
        }
        else if (UI_MainChat.CurPage == 2)
        {
            lstChat = PlayerData.MyAlliance.chatinfo.lastContentroleName + ": "
                       + PlayerData.MyAlliance.chatinfo.lastContent;
        }
        else if (UI_MainChat.CurPage == 3)
        {
            lstChat = PlayerData.WorldChat.lastContentroleName + ": "
                       + PlayerData.WorldChat.lastContent;
        }
        RefreshChatInfo(lstChat);

        // Rebuilds all queue rows from fresh PlayerData lists; the same call follows every
        // successful speed-up or queue purchase.
        RefreshBuildList(PlayerData.GetBuildList(), PlayerData.GetScienceListData());

        RefreshTask();
        RefreshBuild();

        CancelInvoke("refreshUpdate");
        Invoke("refreshUpdate", 1f);
    }

    /// <summary>
    /// Shows each of the five unlockable buildings only when it has a level above 0 and its local
    /// flag is set. A building that has just been built therefore stays hidden until UnlockAnim
    /// reveals it, which avoids a double reveal.
    /// </summary>
    private void RefreshBuild()
    {
        int lv = PlayerData.GetBuildingLvByTid((int)UI_Building.eBuilding.RESEARCHLAB);
        if (lv == 0 || GameLocalFlag.GetValue("BuildingDB14", "lv") == string.Empty)
        {
            transform.Find("daoyu/yanjiuy").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("daoyu/yanjiuy").gameObject.SetActive(true);
        }

        lv = PlayerData.GetBuildingLvByTid((int)UI_Building.eBuilding.BUSINESS);
        if (lv == 0 || GameLocalFlag.GetValue("BuildingDB13", "lv") == string.Empty)
        {
            transform.Find("daoyu/maoyizhongxin").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("daoyu/maoyizhongxin").gameObject.SetActive(true);
        }

        lv = PlayerData.GetBuildingLvByTid((int)UI_Building.eBuilding.BATTLECENTER);
        if (lv == 0 || GameLocalFlag.GetValue("BuildingDB21", "lv") == string.Empty)
        {
            transform.Find("daoyu/fangyu").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("daoyu/fangyu").gameObject.SetActive(true);
        }

        lv = PlayerData.GetBuildingLvByTid((int)UI_Building.eBuilding.REPAIR);
        if (lv == 0 || GameLocalFlag.GetValue("BuildingDB18", "lv") == string.Empty)
        {
            transform.Find("daoyu/weixiuc").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("daoyu/weixiuc").gameObject.SetActive(true);
        }

        lv = PlayerData.GetBuildingLvByTid((int)UI_Building.eBuilding.RADAR);
        if (lv == 0 || GameLocalFlag.GetValue("BuildingDB23", "lv") == string.Empty)
        {
            transform.Find("daoyu/leida").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("daoyu/leida").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Recomputes the island's bubbles, effects and level badges. The trade bubble shows when sales
    /// are pending, and the trade countdown is (re)registered in m_CountDownDic so refreshTime
    /// keeps it ticking. The repair bubble shows when ships are queued but no repair is running
    /// (endTime == 0). The shop bubble shows whenever the stored "SShop" flag differs from the
    /// current refresh time as text.
    /// </summary>
    public void Refreshdaoyu()
    {
       if (PlayerData.GetSaleCnt() > 0)
        {
            transform.Find("daoyu/maoyizhongxin/qipao").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("daoyu/maoyizhongxin/qipao").gameObject.SetActive(false);
        }
        UILabel lb = transform.Find("daoyu/maoyizhongxin/mydjs").GetComponent<UILabel>();
        int secs1 = TimeTools.GetSpanTime(PlayerData.IslandList[PlayerData.MainLandIndex].goumailiRefreshDate);
        lb.text = UITool.ChangeSecToTime(secs1 / 10);
        if (!m_CountDownDic.ContainsKey(lb))
        {
            m_CountDownDic.Add(lb, PlayerData.IslandList[PlayerData.MainLandIndex].goumailiRefreshDate);
        }
        else
        {
            m_CountDownDic[lb] = PlayerData.IslandList[PlayerData.MainLandIndex].goumailiRefreshDate;
        }
        if (PlayerData.RepairList[PlayerData.GetMotherIslandID()].Count > 0 && PlayerData.RepairShipInfo[PlayerData.GetMotherIslandID()].endTime == 0)
        {
            transform.Find("daoyu/weixiuc/qipao").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("daoyu/weixiuc/qipao").gameObject.SetActive(false);
        }
        string strSShop = GameLocalFlag.GetValue("SShop", "SShop");
        if (!strSShop.Equals(PlayerData.SSRefreshTime.ToString()))
        {
            transform.Find("daoyu/heishi/qipao").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("daoyu/heishi/qipao").gameObject.SetActive(false);
        }

        //有可升级的英雄后提示
        bool isGetHero = false;
        // The tavern bubble turns on at the first hero of quality 1 or lower that the player lacks
        // but has enough items to get. UpQualityItem is read as "itemId|count"; for example "7|30"
        // needs at least 30 of item 7.
        System.Collections.Generic.List<HerosDB> herosDB = GameLocalData.GetHerosDBList();
        for (int i = 0; i < herosDB.Count; ++i)
        {
            if (herosDB[i].Quality <= 1)
            {
                Captain captain = PlayerData.GetCaptainByTid(herosDB[i].Id);
                if (captain == null)
                {
                    string[] tmpStrs = herosDB[i].UpQualityItem.Split('|');
                    if (PlayerData.GetItemInfoCnt(int.Parse(tmpStrs[0])) >= int.Parse(tmpStrs[1]))
                    {
                        isGetHero = true;
                        break;
                    }
                }
            }
        }
        if (isGetHero == true)
        {
            transform.Find("daoyu/jiuguan/qipao").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("daoyu/jiuguan/qipao").gameObject.SetActive(false);
        }

        // The repair glow follows whether a repair end time is set, and the research glow turns on
        // at the first science entry whose status is not 3.
        if (PlayerData.RepairShipInfo[PlayerData.GetMotherIslandID()].endTime > 0)
        {
            CreateAnim("SE_light_weixiuchang");
        }
        else
        {
            DestroyAnim("SE_light_weixiuchang");
        }
        bool isKejiy = false;
        for (int ii = 0; ii < PlayerData.ScienceInfoDic[PlayerData.GetMotherIslandID()].Count; ++ii)
        {
            if (PlayerData.ScienceInfoDic[PlayerData.GetMotherIslandID()][ii].status != 3)
            {
                CreateAnim("SE_light_yanjiuyuan");
                isKejiy = true;
                break;
            }
        }
        if (!isKejiy)
        {
            DestroyAnim("SE_light_yanjiuyuan");
        }
        // The shipyard bubble shows unless some product has a startTime above 0, so an empty
        // product list also shows it. Its icon is set from GetUnlockTopUnitsDB.
        bool isZaochuan = true;
        for (int i = 0; i < PlayerData.ProductListDic[PlayerData.GetMotherIslandID()].Count; ++i)
        {
            if (PlayerData.ProductListDic[PlayerData.GetMotherIslandID()][i].startTime > 0)
            {
                isZaochuan = false;
            }
        }
        if (isZaochuan)
        {
            transform.Find("daoyu/zaochuanc/qipao").gameObject.SetActive(true);
            UnitsDB unit = GameLocalData.GetUnlockTopUnitsDB();
            UITool.ChangeSprIcon(transform.Find("daoyu/zaochuanc/qipao/feichuan1").GetComponent<UISprite>(), unit.Icon);
        }
        else
        {
            transform.Find("daoyu/zaochuanc/qipao").gameObject.SetActive(false);
        }

        // The command-center bubble shows while UI_Protecter1 reports no protector.
        transform.Find("daoyu/zhihuizhongxin/qipao").gameObject.SetActive(!UI_Protecter1.IsHaveProtecter);

        setBuildinglevel();
    }

    /// <summary>
    /// Writes each building's level into its corner badge; a building the player lacks reports its
    /// level as given by GetBuildingLvByTid, which RefreshBuild treats as 0 for unbuilt ones.
    /// </summary>
    private void setBuildinglevel()
    {
        transform.Find("daoyu/zhihuizhongxin/jiaobiao/jiaobiao22").GetComponent<UILabel>().text = PlayerData.GetBuildingLvByTid((int)UI_Building.eBuilding.COMMAND).ToString();
        transform.Find("daoyu/leida/jiaobiao/jiaobiao22").GetComponent<UILabel>().text = PlayerData.GetBuildingLvByTid((int)UI_Building.eBuilding.RADAR).ToString();
        transform.Find("daoyu/weixiuc/jiaobiao/jiaobiao22").GetComponent<UILabel>().text = PlayerData.GetBuildingLvByTid((int)UI_Building.eBuilding.REPAIR).ToString();
        transform.Find("daoyu/zaochuanc/jiaobiao/jiaobiao22").GetComponent<UILabel>().text = PlayerData.GetBuildingLvByTid((int)UI_Building.eBuilding.SHIPYARD).ToString();
        transform.Find("daoyu/gangkou/jiaobiao/jiaobiao22").GetComponent<UILabel>().text = PlayerData.GetBuildingLvByTid((int)UI_Building.eBuilding.PORT).ToString();
        transform.Find("daoyu/maoyizhongxin/jiaobiao/jiaobiao22").GetComponent<UILabel>().text = PlayerData.GetBuildingLvByTid((int)UI_Building.eBuilding.BUSINESS).ToString();
        transform.Find("daoyu/yanjiuy/jiaobiao/jiaobiao22").GetComponent<UILabel>().text = PlayerData.GetBuildingLvByTid((int)UI_Building.eBuilding.RESEARCHLAB).ToString();
        transform.Find("daoyu/fangyu/jiaobiao/jiaobiao22").GetComponent<UILabel>().text = PlayerData.GetBuildingLvByTid((int)UI_Building.eBuilding.BATTLECENTER).ToString();
    }

    /// <summary>
    /// Redraws the avatar, VIP level, fight power and diamond count, then all resource bars through
    /// refreshRes.
    /// </summary>
    private void refreshTop()
    {
        UITool.SetSpriteMask2(transform.Find("dingbu/touxiang/touxiang").GetComponent<UISprite>(), "mask_MainUI", PlayerData.Icon);
        transform.Find("dingbu/mingzi/dengji_lbl").GetComponent<UILabel>().text = "VIP" + PlayerData.VipInfo.lv;
        transform.Find("dingbu/touxiang/zhandouli/zhanli_lbl").GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
        transform.Find("dingbu/touxiang/zhandouli/zhanli_lbl").GetComponent<UILabel>().text = PlayerData.RoleInfo.fightP.ToString();
        transform.Find("dingbu/huobi/zuanshi/neir1ong1").GetComponent<UILabel>().text = PlayerData.RoleInfo.diamond.ToString();
        refreshRes();
    }

    /// <summary>
    /// The raw text is assigned first, and UILabel.dealPos then processes the same string with a
    /// "[0000ff]" colour argument.
    /// </summary>
    public void RefreshChatInfo(string lastChat)
    {
        UILabel talklb = transform.Find("dibudaohang/liaotian/wenzi").GetComponent<UILabel>();
        talklb.text = lastChat;
        UILabel.dealPos(talklb, lastChat, false, "[0000ff]");
    }

    /// <summary>
    /// Only the first task with type 1 is shown; with none, the whole tip strip is hidden.
    /// </summary>
    public void RefreshTask()
    {
        bool hasTask = false;
        for (int i = 0; i < PlayerData.TaskList.Count; i++)
        {
            if (PlayerData.TaskList[i].type == 1)
            {
                hasTask = true;
                RefreshTaskTip(PlayerData.TaskList[i].id);
                break;
            }
        }
        transform.Find("dibudaohang/tishi").gameObject.SetActive(hasTask);
    }

    /// <summary>
    /// Works out whether task id is still in progress or ready to claim. NeedCount is the third '|'
    /// field of Condition, or of Purchase when Condition is empty. Status 3 or higher forces
    /// NowCount to NeedCount, and status 4 also marks the task finished. For example, count 2 of 5
    /// with status 1 gives the in-progress look; status 3 gives the claim look. Status 4 goes back
    /// to the in-progress look with the finished suffix.
    /// </summary>
    public void RefreshTaskTip(int id)
    {
        int taskId = 0;
        string purchase = string.Empty;
        int NeedCount = -1;
        int NowCount = -1;
        string taskName = string.Empty;
        bool finish = false;
        for (int i = 0; i < PlayerData.TaskList.Count; i++)
        {
            if (PlayerData.TaskList[i].id == id)
            {
                taskId = PlayerData.TaskList[i].id;
                NowCount = PlayerData.TaskList[i].count;
                TaskDB taskDB = GameLocalData.GetTaskDBByID(PlayerData.TaskList[i].id);
                if (taskDB.Condition != string.Empty)
                {
                    NeedCount = int.Parse(taskDB.Condition.Split('|')[2]);
                    purchase = taskDB.Condition;
                }
                else if (taskDB.Purchase != string.Empty)
                {
                    NeedCount = int.Parse(taskDB.Purchase.Split('|')[2]);
                    purchase = "100" + taskDB.Purchase;
                }
                if (PlayerData.TaskList[i].status >= 3)
                {
                    if (PlayerData.TaskList[i].status == 4)
                    {
                        finish = true;
                    }
                    NowCount = NeedCount;
                }
                taskName = taskDB.Name;
                break;
            }
        }
        // If id is not in TaskList, both counts stay -1 and finish stays false, so the claim look
        // is chosen.
        if (NowCount < NeedCount || finish)
        {
            transform.Find("dibudaohang/tishi/tishi_di").gameObject.SetActive(true);
            transform.Find("dibudaohang/tishi/jinsedi").gameObject.SetActive(false);
            transform.Find("dibudaohang/tishi/anniu").gameObject.SetActive(true);
            transform.Find("dibudaohang/tishi/anniu2").gameObject.SetActive(false);
            transform.Find("dibudaohang/tishi/gaoguang1").gameObject.SetActive(false);

            // An existing ActionHandler is removed before the pulse is added again, so repeated
            // calls do not stack pulses. The pulse waits 10 and then scales the button to 1.1 and
            // back three times.
            ActionHandler ah = transform.Find("dibudaohang/tishi/anniu").GetComponent<ActionHandler>();
            if (ah != null)
            {
                Destroy(ah);
            }

            iAction.AddAction(transform.Find("dibudaohang/tishi/anniu").gameObject, new ActionForever(new ActionSequence(
                new ActionInterval(10), new ActionScaleTo(0.1f, new Vector3(1.1f, 1.1f, 1.1f)), new ActionScaleTo(0.1f, new Vector3(1.0f, 1.0f, 1.0f)),
                new ActionScaleTo(0.1f, new Vector3(1.1f, 1.1f, 1.1f)), new ActionScaleTo(0.1f, new Vector3(1.0f, 1.0f, 1.0f)), 
                new ActionScaleTo(0.1f, new Vector3(1.1f, 1.1f, 1.1f)), new ActionScaleTo(0.1f, new Vector3(1.0f, 1.0f, 1.0f)))));
        }
        else
        {

            transform.Find("dibudaohang/tishi/jinsedi").gameObject.SetActive(true);
            transform.Find("dibudaohang/tishi/anniu").gameObject.SetActive(false);
            transform.Find("dibudaohang/tishi/anniu2").gameObject.SetActive(true);
            transform.Find("dibudaohang/tishi/gaoguang1").gameObject.SetActive(true);

            ActionHandler ah = transform.Find("dibudaohang/tishi/gaoguang1").GetComponent<ActionHandler>();
            // The sweeping highlight is added only once. Each loop snaps it to x = -150 and then
            // moves it to x = 150 over one second.
            if (ah == null)
            {
                iAction.AddAction(transform.Find("dibudaohang/tishi/gaoguang1").gameObject, new ActionForever(new ActionSequence(new ActionCallback(delegate { transform.Find("dibudaohang/tishi/gaoguang1").localPosition = new Vector3(-150, 0, 0); }), new ActionMoveTo(1f, new Vector3(150, 0, 0)))));
            }

            ActionHandler ah2 = transform.Find("dibudaohang/tishi/anniu2").GetComponent<ActionHandler>();
            if (ah2 != null)
            {
                Destroy(ah2);
            }

            iAction.AddAction(transform.Find("dibudaohang/tishi/anniu2").gameObject, new ActionForever(new ActionSequence(
                new ActionInterval(10), new ActionScaleTo(0.1f, new Vector3(1.1f, 1.1f, 1.1f)), new ActionScaleTo(0.1f, new Vector3(1.0f, 1.0f, 1.0f)),
                new ActionScaleTo(0.1f, new Vector3(1.1f, 1.1f, 1.1f)), new ActionScaleTo(0.1f, new Vector3(1.0f, 1.0f, 1.0f)),
                new ActionScaleTo(0.1f, new Vector3(1.1f, 1.1f, 1.1f)), new ActionScaleTo(0.1f, new Vector3(1.0f, 1.0f, 1.0f)))));
        }
        if (finish)
        {
            taskName = taskName + "(" + GameLocalData.GetLocalText("HasFinish") + ")";
        }
        transform.Find("dibudaohang/tishi/ts_neirong").GetComponent<UILabel>().text = taskName;
    }

    /// <summary>
    /// Removes the shield label from the countdown map first and adds it back only while time
    /// remains. An expired shield therefore shows "00:00:00" and is no longer ticked by
    /// refreshTime.
    /// </summary>
    public void Refreshportect(long protectTime)
    {
        UILabel lb = transform.Find("dingbu/huobi/hudun/neirong2").GetComponent<UILabel>();
        if (m_CountDownDic.ContainsKey(lb))
        {
            m_CountDownDic.Remove(lb);
        }
        int secs = TimeTools.GetSpanTime(protectTime);
        if (secs > 0)
        {
            lb.text = UITool.ChangeSecToTime(secs / 10);
            if (!m_CountDownDic.ContainsKey(lb))
            {
                m_CountDownDic.Add(lb, protectTime);
            }
            else
            {
                m_CountDownDic[lb] = protectTime;
            }
        }
        else
        {
            lb.text = "00:00:00";
        }
    }

    /// <summary>
    /// Plays the gain animation for each pending add amount and then sets that amount to 0, so each
    /// gain animates once. Each bar's x scale is current / max, capped at 1; for example, ore 1500
    /// with max 1000 gives 1.5, which is drawn as 1.
    /// </summary>
    private void refreshRes()
    {
        long islandId = PlayerData.IslandList[PlayerData.MainLandIndex].id;

        if (PlayerData.IslandList[PlayerData.MainLandIndex].addcoin > 0)
        {
            UITool.ResAddAnim(transform.Find("dingbu/ziyuan/zijing/zj_tubiao").GetComponent<UISprite>(), (int)PlayerData.IslandList[PlayerData.MainLandIndex].addcoin);
            PlayerData.IslandList[PlayerData.MainLandIndex].addcoin = 0;
        }
        if (PlayerData.IslandList[PlayerData.MainLandIndex].addkuangshi > 0)
        {
            UITool.ResAddAnim(transform.Find("dingbu/ziyuan/diamond/d_tubiao").GetComponent<UISprite>(), (int)PlayerData.IslandList[PlayerData.MainLandIndex].addkuangshi);
            PlayerData.IslandList[PlayerData.MainLandIndex].addkuangshi = 0;
        }
        if (PlayerData.IslandList[PlayerData.MainLandIndex].addqiti > 0)
        {
            UITool.ResAddAnim(transform.Find("dingbu/ziyuan/qiti/qt_tubiao").GetComponent<UISprite>(), (int)PlayerData.IslandList[PlayerData.MainLandIndex].addqiti);
            PlayerData.IslandList[PlayerData.MainLandIndex].addqiti = 0;
        }
        if (PlayerData.IslandList[PlayerData.MainLandIndex].addshiyou > 0)
        {
            UITool.ResAddAnim(transform.Find("dingbu/ziyuan/qiyou/qy_tubiao").GetComponent<UISprite>(), (int)PlayerData.IslandList[PlayerData.MainLandIndex].addshiyou);
            PlayerData.IslandList[PlayerData.MainLandIndex].addshiyou = 0;
        }

        transform.Find("dingbu/huobi/zuanshi/neir1ong1").GetComponent<UILabel>().text = PlayerData.RoleInfo.diamond.ToString();
        transform.Find("dingbu/ziyuan/diamond/d_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(PlayerData.GetIslandOre(islandId));
        float widthPer = (float)PlayerData.GetIslandOre(islandId) / (float)PlayerData.GetOreMaxNum(islandId);
        widthPer = widthPer > 1f ? 1f : widthPer;
        transform.Find("dingbu/ziyuan/diamond/ziyuan_di_jindutiao1").localScale = new Vector3(widthPer, 1, 1);

        transform.Find("dingbu/ziyuan/qiti/qt_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(PlayerData.GetIslandGas(islandId));
        widthPer = (float)PlayerData.GetIslandGas(islandId) / (float)PlayerData.GetGasMaxNum(islandId);
        widthPer = widthPer > 1f ? 1f : widthPer;
        transform.Find("dingbu/ziyuan/qiti/ziyuan_di_jindutiao2").localScale = new Vector3(widthPer, 1, 1);

        transform.Find("dingbu/ziyuan/qiyou/qy_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(PlayerData.GetIslandOil(islandId));
        widthPer = (float)PlayerData.GetIslandOil(islandId) / (float)PlayerData.GetOilMaxNum(islandId);
        widthPer = widthPer > 1f ? 1f : widthPer;
        transform.Find("dingbu/ziyuan/qiyou/ziyuan_di_jindutiao3").localScale = new Vector3(widthPer, 1, 1);

        transform.Find("dingbu/ziyuan/zijing/zj_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(PlayerData.GetIslandCash(islandId));
        widthPer = (float)PlayerData.GetIslandCash(islandId) / (float)PlayerData.GetCashMaxNum(islandId);
        widthPer = widthPer > 1f ? 1f : widthPer;
        transform.Find("dingbu/ziyuan/zijing/ziyuan_di_jindutiao4").localScale = new Vector3(widthPer, 1, 1);

        // Stamina and population also display as "current/max" text next to their bars.
        transform.Find("dingbu/tili/tl_neirong").GetComponent<UILabel>().text = PlayerData.GetTili() + "/" + PlayerData.GetTiliMax();
        widthPer = (float)PlayerData.GetTili() / (float)PlayerData.GetTiliMax();
        widthPer = widthPer > 1f ? 1f : widthPer;
        transform.Find("dingbu/tili/ziyuan_di_jindutiao5").localScale = new Vector3(widthPer, 1, 1);

        transform.Find("dingbu/renkou/rk_neirong").GetComponent<UILabel>().text = PlayerData.IslandList[PlayerData.MainLandIndex].popNow + "/" + PlayerData.GetPeopleAll(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        widthPer = (float)PlayerData.IslandList[PlayerData.MainLandIndex].popNow / (float)PlayerData.GetPeopleAll(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        widthPer = widthPer > 1f ? 1f : widthPer;
        transform.Find("dingbu/renkou/ziyuan_di_jindutiao66").localScale = new Vector3(widthPer, 1, 1);
        
    }

    /// <summary>
    /// Acts on the first type-1 task, with the same count rules as RefreshTaskTip. Below the target
    /// it sends the player to the task with the purchase string; Purchase-based strings are
    /// prefixed with the literal "100". At or above the target it requests the reward, unless
    /// status 4 already marked the task finished, in which case the click does nothing.
    /// </summary>
    private void TaskClick(GameObject clickobj)
    {
        int taskId = 0;
        string purchase = string.Empty;
        int NeedCount = -1;
        int NowCount = -1;
        bool finish = false;
        for (int i = 0; i < PlayerData.TaskList.Count; i++)
        {
            if (PlayerData.TaskList[i].type == 1)
            {
                taskId = PlayerData.TaskList[i].id;
                NowCount = PlayerData.TaskList[i].count;
                TaskDB taskDB = GameLocalData.GetTaskDBByID(PlayerData.TaskList[i].id);
                if (taskDB.Condition != string.Empty)
                {
                    NeedCount = int.Parse(taskDB.Condition.Split('|')[2]);
                    purchase = taskDB.Condition;
                }
                else if (taskDB.Purchase != string.Empty)
                {
                    NeedCount = int.Parse(taskDB.Purchase.Split('|')[2]);
                    purchase = "100" + taskDB.Purchase;
                }
                if (PlayerData.TaskList[i].status >= 3)
                {
                    if (PlayerData.TaskList[i].status == 4)
                    {
                        finish = true;
                    }
                    NowCount = NeedCount;
                }
                break;
            }
        }
        if (NowCount < NeedCount)
        {
            UI_Task.GotoTask(taskId, purchase, delegate ()
            {
            });
        }
        else
        {
            if (!finish)
            {
                StartCoroutine(NetCmd.GetTaskReward(taskId, delegate()
                {
                }));
            }
        }
    }

    /// <summary>
    /// Removes the overlay child that playAnim created under spr with this id, if one exists.
    /// </summary>
    private void DelAnim(GameObject spr, int id)
    {
        Transform cache = spr.transform.Find(id.ToString());
        if (cache != null)
        {
            Destroy(cache.gameObject);
        }
    }

    /// <summary>
    /// Fills one research row cloned from kuangshi1. The row's name is set to the research id, and
    /// the click handler parses it back. Any free-speed pulse and overlay left from an earlier
    /// state are cleared first. A running row registers its timer label and joins m_ScienceList; a
    /// finished or idle row shows the yellow "leisure" text.
    /// </summary>
    private void initScienceObj(GameObject obj , ScienceListData data)
    {
        obj.transform.Find("kuangsh_tubiao").gameObject.SetActive(false);
        UITool.SetSpriteMask2(obj.transform.Find("keji1_tubiao").GetComponent<UISprite>(), "mask_MainUI2", data.icon);
        obj.name = data.id.ToString();
        UILabel lb = obj.transform.Find("shijian_lbl").GetComponent<UILabel>();
        obj.transform.Find("mfjs").gameObject.SetActive(false); DelAnim(obj.transform.Find("yuanjindutiao").gameObject, 91000);
        int secs = TimeTools.GetSpanTime(data.time);
        if (secs > 0)
        {
            // A running row counts as free to speed up once span / 10 falls to the VIP level's
            // FreeTime or below; refreshTime applies the same test to rows that cross that line
            // later.
            if (secs/10 <= GameLocalData.GetVipDBByLv(PlayerData.VipInfo.lv).FreeTime)
            {
                obj.transform.Find("mfjs").gameObject.SetActive(true);

                iAction.AddAction(obj.transform.Find("mfjs").gameObject, new ActionForever(new ActionSequence(
                new ActionScaleTo(0.7f, new Vector3(1.1f, 1.1f, 1.1f)), new ActionScaleTo(0.7f, new Vector3(1.0f, 1.0f, 1.0f)))));
                playAnim(obj.transform.Find("yuanjindutiao").GetComponent<UISprite>(), 91000, new Vector3(0, 0, 0));
            }
            lb.text = UITool.ChangeSecToTime(secs / 10);
            if (!m_CountDownDic.ContainsKey(lb))
            {
                m_CountDownDic.Add(lb, data.time);
            }
            else
            {
                m_CountDownDic[lb] = data.time;
            }
            int nowsec = TimeTools.GetSpanTime(data.time);
            obj.transform.Find("yuanjindutiao").GetComponent<UISprite>().invert = true;
            // Fill is 1 - span / 10 / allSec. For example, span 600 with allSec 120 gives 1 -
            // 60/120 = 0.5, so the ring is half full.
            obj.transform.Find("yuanjindutiao").GetComponent<UISprite>().fillAmount = 1f - ((float)nowsec / 10f / (float)data.allSec);
            lb.color = new Color(1, 1, 1);

            m_ScienceList.Add(obj, data);
        }
        else
        {
            lb.text = GameLocalData.GetLocalText("leisure");
            lb.color = new Color(1, 1, 0);
        }
        UITool.AddBoxCollider(obj.transform);
        UIEventListener.Get(obj).onClick = delegate(GameObject _obj)
        {
            Transform clickobj = _obj.transform;
            int techId = int.Parse(clickobj.name);
            // A row whose parsed id is 0 ignores clicks.
            if (techId == 0) { return; }//正在研究的点击按钮

            int nowsec = TimeTools.GetSpanTime(data.time);
            UILabel timeLb = obj.transform.Find("shijian_lbl").GetComponent<UILabel>();
            // Within the free window, the VIP free call is sent. On success the local record is
            // marked finished with level + 1, and the rows are rebuilt without waiting for a
            // server refresh.
            if (nowsec/10 <= GameLocalData.GetVipDBByLv(PlayerData.VipInfo.lv).FreeTime)
            {
                StartCoroutine(NetCmd.VIPFree((int)VIPTHING.TECHNOLOGY, techId, delegate()
                {
                    ScienceInfo scienceInfo = PlayerData.GetScienceInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, techId);
                    scienceInfo.endTime = 0;
                    scienceInfo.status = (int)ScienceStatus.END;
                    scienceInfo.level++; RefreshBuildList(PlayerData.GetBuildList(), PlayerData.GetScienceListData());
                    UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetTechnologyDBByTID(techId).name) + GameLocalData.GetLocalText("researchOver"));
                }));
                return;
            }

            ScienceInfo _scienceInfo = PlayerData.GetScienceInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, techId);
            int sec = 0;
            // The popup's full duration comes from the level-1 entry for research not yet started,
            // otherwise from the next level's entry.
            if (_scienceInfo.status == (int)ScienceStatus.No)
            {
                sec = GameLocalData.GetTechnologyDBByTIDLV(_scienceInfo.tmpId, 1).Time;
            }
            else
            {
                sec = GameLocalData.GetTechnologyDBByTIDLV(_scienceInfo.tmpId, _scienceInfo.level + 1).Time;
            }
            UI_SpeedUpPopup.CreateSpeedUpPopup(_scienceInfo.id, _scienceInfo.endTime, sec, SPEEDUP_TYPE_TECHNOLOGY, (int)SPEED_TYPE.SCINECE, delegate(long _id, int itemid, int cost)
            {
                // The lack-of-diamond popup appears only when the player has none of the chosen
                // item and also too few diamonds; either one is enough to proceed.
                if (PlayerData.GetItemInfoCnt(itemid) <= 0 && PlayerData.RoleInfo.diamond < cost)
                {
                    UI_CommonPopup.CreateCommonPopup(
                        CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("Diamond")))
                        );
                }
                else
                {
                    StartCoroutine(NetCmd.SpeUpTechnology(PlayerData.IslandList[PlayerData.MainLandIndex].id, _id, itemid, cost, delegate(long __id , long endtime)
                    {
                        UnityEngine.Debug.Log("SpeUpTechnology success");
                        ScienceInfo sciinfo = PlayerData.GetScienceInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, __id);
                        sciinfo.endTime = endtime;
                        // If the returned end time has already passed (span below 0), the research
                        // is completed locally with level + 1.
                        if (TimeTools.GetSpanTime(endtime) < 0)
                        {
                            sciinfo.level++;
                            sciinfo.status = (int)ScienceStatus.END;
                        }
                        RefreshBuildList(PlayerData.GetBuildList(), PlayerData.GetScienceListData());
                    }));
                }
            });
        };
    }

    /// <summary>
    /// Same layout and timer rules as initScienceObj, but it shows the kuangsh_tubiao icon and
    /// hides keji1_tubiao. Clicks branch on whether the building is a defense type (FANGYU) or a
    /// regular building.
    /// </summary>
    private void initBuildObj(GameObject obj, BuildListData data)
    {
        obj.transform.Find("keji1_tubiao").gameObject.SetActive(false);
        UITool.ChangeSprIcon(obj.transform.Find("kuangsh_tubiao").GetComponent<UISprite>(), data.icon);
        obj.name = data.id.ToString();
        UILabel lb = obj.transform.Find("shijian_lbl").GetComponent<UILabel>();
        int secs = TimeTools.GetSpanTime(data.time);
        obj.transform.Find("mfjs").gameObject.SetActive(false); DelAnim(obj.transform.Find("yuanjindutiao").gameObject, 91000);
        if (secs > 0)
        {
            if (secs/10 <= GameLocalData.GetVipDBByLv(PlayerData.VipInfo.lv).FreeTime)
            {
                obj.transform.Find("mfjs").gameObject.SetActive(true);
                iAction.AddAction(obj.transform.Find("mfjs").gameObject, new ActionForever(new ActionSequence(
                new ActionScaleTo(0.7f, new Vector3(1.1f, 1.1f, 1.1f)), new ActionScaleTo(0.7f, new Vector3(1.0f, 1.0f, 1.0f)))));
                playAnim(obj.transform.Find("yuanjindutiao").GetComponent<UISprite>(), 91000, new Vector3(0, 0, 0));
            }
            lb.text = UITool.ChangeSecToTime(secs / 10);
            if (!m_CountDownDic.ContainsKey(lb))
            {
                m_CountDownDic.Add(lb, data.time);
            }
            else
            {
                m_CountDownDic[lb] = data.time;
            }
            int nowsec = TimeTools.GetSpanTime(data.time);
            obj.transform.Find("yuanjindutiao").GetComponent<UISprite>().invert = true;
            obj.transform.Find("yuanjindutiao").GetComponent<UISprite>().fillAmount = 1f - ((float)nowsec / 10f / (float)data.allSec);
            
            m_BuildList.Add(obj, data);
            lb.color = new Color(1, 1, 1);
        }
        else
        {
            lb.text = GameLocalData.GetLocalText("leisure");
            lb.color = new Color(1, 1, 0);
        }
        UITool.AddBoxCollider(obj.transform);

        UIEventListener.Get(obj).onClick = delegate(GameObject _obj)
        {
            Transform clickobj = _obj.transform;
            int buildId = int.Parse(clickobj.name);
            if (buildId == 0)
            {

                return;
            }

            BuildingDB bdb1 = GameLocalData.GetBuildingDBByBID(buildId);
            UILabel lbb = obj.transform.Find("shijian_lbl").GetComponent<UILabel>();
            int nowsec = TimeTools.GetSpanTime(data.time);

            if (nowsec/10 <= GameLocalData.GetVipDBByLv(PlayerData.VipInfo.lv).FreeTime)
            {
                StartCoroutine(NetCmd.VIPFree((int)VIPTHING.BUILDING, buildId, delegate()
                { //vip免费加速
                    // For a defense build, the free speed-up only clears endTime. A regular
                    // building is also marked END and gains a level.
                    if (bdb1.BudlingType == (int)DefenseBudlingType.FANGYU)
                    {
                        UnityEngine.Debug.Log("FangyufreeSpeedUpSuccess");
                        int _flv = 0;
                        BuildingInfo _finfo = PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)UI_Building.eBuilding.BATTLECENTER);
                        if (_finfo != null)
                        {
                            _flv = _finfo.level;
                        }
                        FangyuBuildingInfo _info = PlayerData.GetFyBuilding(PlayerData.IslandList[PlayerData.MainLandIndex].id, buildId);
                        _info.endTime = 0;
                        RefreshBuildList(PlayerData.GetBuildList(), PlayerData.GetScienceListData());
                        UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(buildId).name) + GameLocalData.GetLocalText("buildOver"));
                    }
                    else
                    {
                        BuildingInfo _info1 = PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, buildId);
                        _info1.endTime = 0;
                        _info1.status = (int)BuildStatus.END;
                        _info1.level++;
                        RefreshBuildList(PlayerData.GetBuildList(), PlayerData.GetScienceListData());
                        UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(_info1.tmpId).name) + GameLocalData.GetLocalText("buildOver"));
                    }
                }));
                return;
            }

            int sec = 0;
            long endTime = 0;
            int tp = 0;
            int sptp = 0;
            BuildingDB bdb = GameLocalData.GetBuildingDBByBID(buildId);
            long bid = 0;
            // The defense duration is Times * (remaining count) * 10, passed through the
            // FYBuildSpeed buff and divided by 10. The remaining count is the buffed MaxNumber
            // minus the built count. For example, Times 30, buffed max 10 and count 4 give 30 * 6
            // * 10 = 1800, which is 180 if the buff leaves it unchanged. The popup gets the
            // template id buildId as its id.
            if (bdb.BudlingType == (int)DefenseBudlingType.FANGYU)
            {
                tp = SPEEDUP_TYPE_BUILDING;
                sptp = (int)SPEED_TYPE.FANGYU_BUILD;

                int lv = 0;
                BuildingInfo info = PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)UI_Building.eBuilding.BATTLECENTER);
                if (info != null)
                {
                    lv = info.level;
                }
                FangyuBuildingInfo fyInfo = PlayerData.GetFyBuilding(PlayerData.IslandList[PlayerData.MainLandIndex].id, buildId);
                DefenseBudlingDB db = GameLocalData.GetDefenseBudlingDB(fyInfo.tmpId, lv);
                long maxNum = db.MaxNumber;

                List<GameLocalData.BUFFTYPE> buffList = new List<GameLocalData.BUFFTYPE>();
                buffList.Add(GameLocalData.BUFFTYPE.Jianfangyu);
                int TrueMaxNum = (int)PlayerData.GetTrueNumByBuff(maxNum, buffList, PlayerData.IslandList[PlayerData.MainLandIndex].id, true, 1, false);

                sec = (int)PlayerData.GetTrueNumByBuff((float)(db.Times * (TrueMaxNum - fyInfo.count) * 10), GameLocalData.BUFFTYPE.FYBuildSpeed, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1, false) / 10;
                endTime = fyInfo.endTime;
                bid = buildId;
            }
            else
            {
                // A regular building's duration is the level-1 time (not started) or the next
                // level's time, scaled by 10, buffed with BuildSpeed and divided by 10. The popup
                // gets the building's instance id _binfo.id.
                tp = SPEEDUP_TYPE_BUILDING;
                sptp = (int)SPEED_TYPE.BUILD;
                BuildingInfo _binfo = PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, buildId);
                if (_binfo.status == (int)BuildStatus.No)
                {
                    sec = (int)PlayerData.GetTrueNumByBuff((float)(GameLocalData.GetBuildingDBByBIDLv(_binfo.tmpId, 1).Time * 10), GameLocalData.BUFFTYPE.BuildSpeed, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1, false) / 10;
                }
                else
                {
                    sec = (int)PlayerData.GetTrueNumByBuff((float)(GameLocalData.GetBuildingDBByBIDLv(_binfo.tmpId, _binfo.level + 1).Time * 10), GameLocalData.BUFFTYPE.BuildSpeed, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1, false) / 10;
                }
                endTime = _binfo.endTime;
                bid = _binfo.id;
            }
            UI_SpeedUpPopup.CreateSpeedUpPopup(bid, endTime, sec, tp, sptp, delegate(long _id, int itemid, int cost)
            {
                if (PlayerData.GetItemInfoCnt(itemid) <= 0 && PlayerData.RoleInfo.diamond < cost)
                {
                    UI_CommonPopup.CreateCommonPopup(
                        CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("Diamond")))
                        );
                }
                else
                {
                    if (bdb.BudlingType == (int)DefenseBudlingType.FANGYU)
                    {
                        // The defense path narrows the popup's long id to int for
                        // JiasuFangyuBuilding and stores the returned end time on the defense
                        // record.
                        StartCoroutine(NetCmd.JiasuFangyuBuilding(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)_id, itemid, cost, delegate(long iid, long _endtime, int __id)
                        {
                            UnityEngine.Debug.Log("FangyuBuildSpeUp success");
                            int _flv = 0;
                            BuildingInfo _finfo = PlayerData.GetBuildingInfoByTid(iid, (int)UI_Building.eBuilding.BATTLECENTER);
                            if (_finfo != null)
                            {
                                _flv = _finfo.level;
                            }
                            DefenseBudlingDB db = GameLocalData.GetDefenseBudlingDB(__id, _flv);

                            FangyuBuildingInfo fyInfo = PlayerData.GetFyBuilding(iid, __id);
                            fyInfo.endTime = _endtime;
                            RefreshBuildList(PlayerData.GetBuildList(), PlayerData.GetScienceListData());
                        }));
                    }
                    else
                    {
                        StartCoroutine(NetCmd.BuildSpeUp(PlayerData.IslandList[PlayerData.MainLandIndex].id, _id, itemid, cost, delegate(long __id, long _endtime)
                        {
                            UnityEngine.Debug.Log("BuildSpeUp success");
                            BuildingInfo binfo = PlayerData.GetBuildingInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, __id);
                            binfo.endTime = _endtime;
                            // Here an end time that is now or already past (span at most 0)
                            // completes the building locally; the research path requires a span
                            // below 0.
                            if (TimeTools.GetSpanTime(_endtime) <= 0)
                            {
                                binfo.level++;
                                binfo.status = (int)BuildStatus.END;
                            }
                            RefreshBuildList(PlayerData.GetBuildList(), PlayerData.GetScienceListData());
                        }));
                    }
                }
            });
        };
    }

    /// <summary>
    /// Advances the progress rings of the tracked rows whose end time is still later than
    /// ServerData.SystemTime. Rows past their end keep their last fill until the next rebuild.
    /// </summary>
    private void refreshBuildButton()
    {
        List<GameObject> bo = new List<GameObject>(m_BuildList.Keys);
        for (int i = 0; i < bo.Count; i++)
        {
            if (m_BuildList[bo[i]].time > ServerData.SystemTime)
            {
                int secs = TimeTools.GetSpanTime(m_BuildList[bo[i]].time);
                bo[i].transform.Find("yuanjindutiao").GetComponent<UISprite>().invert = true;
                bo[i].transform.Find("yuanjindutiao").GetComponent<UISprite>().fillAmount = 1f - ((float)secs / 10f / (float)m_BuildList[bo[i]].allSec);
            }
        }
        List<GameObject> so = new List<GameObject>(m_ScienceList.Keys);
        for (int i = 0; i < so.Count; i++)
        {
            if (m_ScienceList[so[i]].time > ServerData.SystemTime)
            {
                int secs = TimeTools.GetSpanTime(m_ScienceList[so[i]].time);
                so[i].transform.Find("yuanjindutiao").GetComponent<UISprite>().invert = true;
                so[i].transform.Find("yuanjindutiao").GetComponent<UISprite>().fillAmount = 1f - ((float)secs / 10f / (float)m_ScienceList[so[i]].allSec);
            }
        }
    }

    /// <summary>
    /// Throws away every queue row and rebuilds the column: build rows first, then one add-queue
    /// row if the build list is below GetBuildMaxCnt, then research rows. Each row is placed dy
    /// below the one before it, where dy is the template spacing kuangshi2.y - kuangshi1.y. For
    /// example, two builds with a maximum of 3 and one research fill slots 0 and 1 with builds,
    /// slot 2 with the add row and slot 3 with the research.
    /// </summary>
    public void RefreshBuildList(List<BuildListData> buildList, List<ScienceListData> scienceList)
    {
        for (int i = 0; i < m_BuildObjList.Count; i++)
        {
            UILabel lb = m_BuildObjList[i].transform.Find("shijian_lbl").GetComponent<UILabel>();
            // Only the row labels are taken out of m_CountDownDic; other entries such as the
            // shield and trade timers stay.
            if (m_CountDownDic.ContainsKey(lb))
            {
                m_CountDownDic.Remove(lb);
            }
            Destroy(m_BuildObjList[i]);
        }
        m_BuildObjList.Clear();
        m_BuildList.Clear();
        m_ScienceList.Clear();
        float dy = transform.Find("kuangshi/kuangshi2").localPosition.y - transform.Find("kuangshi/kuangshi1").localPosition.y;
        for (int d = 0; d < buildList.Count; d++)
        {
            GameObject mGO = Instantiate(transform.Find("kuangshi/kuangshi1").gameObject) as GameObject;
            mGO.transform.parent = transform.Find("kuangshi");
            mGO.transform.localScale = new Vector3(1, 1, 1);
            mGO.transform.localPosition = transform.Find("kuangshi/kuangshi1").localPosition + new Vector3(0, d * dy, 0);
            mGO.transform.Find("yuanjindutiao").GetComponent<UISprite>().type = UISprite.Type.Filled;
            mGO.SetActive(true);
            initBuildObj(mGO, buildList[d]);
            m_BuildObjList.Add(mGO);
        }
        if (buildList.Count < GameLocalData.GetBuildMaxCnt())
        {
            GameObject mGO = Instantiate(transform.Find("kuangshi/kuangshi3").gameObject) as GameObject;
            mGO.transform.parent = transform.Find("kuangshi");
            mGO.transform.localScale = new Vector3(1, 1, 1);
            mGO.transform.localPosition = transform.Find("kuangshi/kuangshi3").localPosition + new Vector3(0, buildList.Count * dy, 0);
            mGO.transform.Find("mfjs").gameObject.SetActive(false); DelAnim(mGO.transform.Find("yuanjindutiao").gameObject, 91000);
            mGO.SetActive(true);
            mGO.transform.Find("shijian_lbl").gameObject.SetActive(false);
            m_BuildObjList.Add(mGO);
            UITool.AddBoxCollider(mGO.transform);
            UIEventListener.Get(mGO).onClick = delegate(GameObject _obj)
            {
                // buildcnt, the number of purchased extra queues, indexes the comma-separated
                // "BuildQueue" setting; each entry is split on '|'. Its second field and buildcnt
                // + 2 are formatted into the AddBuildList prompt.
                int buildcnt = PlayerData.GetRestFactoryNum(1) - GameLocalData.GetBaseBuildingNum(); 

                string buildQueue = GameLocalData.GetSettingDBByParam("BuildQueue").Value;
                string[] tmpStr = buildQueue.Split(',');
                string[] strArr = tmpStr[buildcnt].Split('|');

                UI_CommonPopup.CreateCommonPopup(
                    CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("AddBuildList"), strArr[1], buildcnt+2), "",
                        delegate()
                        {
                            StartCoroutine(NetCmd.AddFactoryList(PlayerData.IslandList[PlayerData.MainLandIndex].id, 1, delegate()
                            {
                                UnityEngine.Debug.Log("AddFactoryList success");
                                // Marks the data as changed so the next refreshUpdate redraws the
                                // resources after the purchase.
                                PlayerData.DataHasChanged();
                                UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("AddBuildListSuccess"));
                                RefreshBuildList(PlayerData.GetBuildList(), PlayerData.GetScienceListData());
                            }));
                        }, 0)
                    );
            };
        }
        for (int d = 0; d < scienceList.Count; d++)
        {
            GameObject mGO = Instantiate(transform.Find("kuangshi/kuangshi1").gameObject) as GameObject;
            mGO.transform.parent = transform.Find("kuangshi");
            mGO.transform.localScale = new Vector3(1, 1, 1);
            mGO.transform.localPosition = transform.Find("kuangshi/kuangshi1").localPosition + new Vector3(0, (m_BuildObjList.Count * dy), 0);
            mGO.SetActive(true);
            mGO.transform.Find("yuanjindutiao").GetComponent<UISprite>().type = UISprite.Type.Filled;
            initScienceObj(mGO, scienceList[d]);
            m_BuildObjList.Add(mGO);
        }
    }
    /// <summary>
    /// Cached on first use by refreshpopTime so the lookup runs only once.
    /// </summary>
    UILabel huifuirenkouLB = null;
    /// <summary>
    /// Updates the population recovery text only while population is below capacity; at capacity
    /// the label keeps its previous text.
    /// </summary>
    private void refreshpopTime()
    {
        if (huifuirenkouLB == null)
        {
            huifuirenkouLB = transform.Find("dingbu/renkou/rktips/huifuirenkou").GetComponent<UILabel>();
        }
        int secs = TimeTools.GetSpanTime(PlayerData.IslandList[PlayerData.MainLandIndex].popRefreshDate);
        if (PlayerData.IslandList[PlayerData.MainLandIndex].popNow < PlayerData.GetPeopleAll(PlayerData.IslandList[PlayerData.MainLandIndex].id))
        {
            if (huifuirenkouLB != null)
            {
                huifuirenkouLB.text = string.Format(GameLocalData.GetLocalText("popfreshtime"), UITool.ChangeSecToTime(secs / 10));
            }
            else 
            {
                huifuirenkouLB.text = "";
            }
        }
    }
    /// <summary>
    /// Drives the relic-war notice. With no such activity the notice is hidden. When the timer
    /// reaches zero, the activity's state flips locally: ON shifts endTime by Duration * 10 and
    /// becomes OFF, and OFF shifts it by Nexttime * 10 and becomes ON, both through
    /// TimeTools.GetTimeAfterSubSecs.
    /// </summary>
    private void refreshRelicwarTime()
    {
        Activity _Activity = PlayerData.GetActivityByType(ActivityDB.RELIC_WAR);
        if (_Activity == null) //没遗迹战
        {
            transform.Find("kuangshi99/yijiyugao").gameObject.SetActive(false);
            return;
        }

        int _secs = TimeTools.GetSpanTime(_Activity.endTime);
        // _shows is computed before any state flip, so on the tick that flips the state the
        // displayed time still comes from the old end time.
        int _shows = (_secs / 10);
        ActivityDB db = GameLocalData.GetActivityDBbyType(ActivityDB.RELIC_WAR);
        int durationW = db.Duration;
        int nextT = db.Nexttime;
        if (_Activity.status == ActivityDB.STATE_ON)
        {
            if (_secs <= 0)
            {
                _Activity.endTime = TimeTools.GetTimeAfterSubSecs(_Activity.endTime, (durationW * 10));
                _Activity.status = ActivityDB.STATE_OFF;
            }
        }
        else
        {
            if (_secs <= 0)
            {
                _Activity.endTime = TimeTools.GetTimeAfterSubSecs(_Activity.endTime, (nextT * 10));
                _Activity.status = ActivityDB.STATE_ON;
            }
        }
        //紧急预告需要窜在七日活动前面。
        if (!transform.Find("kuangshi99/7rihuodong").gameObject.activeInHierarchy)
        {
            // The notice moves into the seven-day entry's slot while that entry is hidden, and
            // returns to its authored spot otherwise.
            transform.Find("kuangshi99/yijiyugao").localPosition = transform.Find("kuangshi99/7rihuodong").localPosition;
        }
        else
        {
            transform.Find("kuangshi99/yijiyugao").localPosition = m_oldyijiPos;
        }
        //显示逻辑
        if (!PlayerData.IsRelicWar() && _shows <= 21600 || PlayerData.IsRelicWar())
        {
            if (PlayerData.IsRelicWar())
            {
                transform.Find("kuangshi99/yijiyugao/yjyg").GetComponent<UILabel>().text = GameLocalData.GetLocalText("yijiover");
            }
            else
            {
                transform.Find("kuangshi99/yijiyugao/yjyg").GetComponent<UILabel>().text = GameLocalData.GetLocalText("yijistart");
            }
            transform.Find("kuangshi99/yijiyugao").gameObject.SetActive(true);
            transform.Find("kuangshi99/yijiyugao/yjygtime").GetComponent<UILabel>().text = UITool.ChangeSecToTime(_shows);
        }
        else
        {
            transform.Find("kuangshi99/yijiyugao").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Tip children cached on first use by refreshTiliTime.
    /// </summary>
    GameObject huifutime2GO = null;
    UILabel huifutime1LB = null;
    UILabel chongzhiLB = null;
    UILabel buchongLB = null;
    /// <summary>
    /// Fills the stamina tip. huifutime2 is hidden whenever it is active. The recovery countdown
    /// shows only below maximum stamina, and is empty at maximum. The reset countdown is the time
    /// to GetNextDayTime divided by 1000, unlike the / 10 used for the other spans.
    /// </summary>
    private void refreshTiliTime()
    {
        int secs = TimeTools.GetSpanTime(PlayerData.RoleInfo.tiliRefresh);
        if (huifutime2GO == null)
        {
            huifutime2GO = transform.Find("dingbu/tili/tips/huifutime2").gameObject;
        }
        if (huifutime1LB == null)
        {
            huifutime1LB = transform.Find("dingbu/tili/tips/huifutime1").GetComponent<UILabel>();
        }
        if (chongzhiLB == null)
        {
            chongzhiLB = transform.Find("dingbu/tili/tips/chongzhi").GetComponent<UILabel>();
        }
        if (buchongLB == null)
        {
            buchongLB = transform.Find("dingbu/tili/tips/buchong").GetComponent<UILabel>();
        }

        if (huifutime2GO != null && huifutime2GO.activeSelf)
        {
            huifutime2GO.SetActive(false);
        }
        if (PlayerData.GetTili() < PlayerData.GetTiliMax() && huifutime1LB != null)
        {
            huifutime1LB.text = string.Format(GameLocalData.GetLocalText("tilirefreshtime"), UITool.ChangeSecToTime(secs / 10)); 
        }
        else if (huifutime1LB != null)
        {
            huifutime1LB.text = "";
        }
        if (chongzhiLB != null)
        {
            chongzhiLB.text = string.Format(GameLocalData.GetLocalText("tiliResettimes"), UITool.ChangeSecToTime((int)(TimeTools.GetNextDayTime() - ServerData.SystemTime) / 1000));
        }
        VipDB vip = GameLocalData.GetVipDBByLv(PlayerData.VipInfo.lv);
        string limit = string.Empty;
        // A VIP PhysicalTime of 99999 or more is displayed as the "usetilimax" text instead of a
        // number.
        if (vip.PhysicalTime >= 99999)
        {
            limit = GameLocalData.GetLocalText("usetilimax");
        }
        else
        {
            limit = vip.PhysicalTime.ToString();
        }
        if (buchongLB != null)
        {
            buchongLB.text = string.Format(GameLocalData.GetLocalText("usetilitimes"), PlayerData.RoleInfo.tiliusercount + "/" + limit);
        }
    }

    /// <summary>
    /// While time remains, the closed box and the countdown show; at zero, the bobbing box and a
    /// fixed literal text replace them. Both boxes open the same reward UI.
    /// </summary>
    private void refreshOnlineGift()
    {
        long nexttime = PlayerData.OnlineRInfo.nextTime;
        int secs = TimeTools.GetSpanTime(nexttime);
        if (secs > 0)
        {
            transform.Find("zaixian/zxsj").GetComponent<UILabel>().text = UITool.ChangeSecToTime(secs / 10);
            transform.Find("zaixian/baoxiang1").gameObject.SetActive(true);
            transform.Find("zaixian/baoxiang2").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("zaixian/zxsj").GetComponent<UILabel>().text = "可领取";
            transform.Find("zaixian/baoxiang1").gameObject.SetActive(false);
            transform.Find("zaixian/baoxiang2").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Ticks every registered countdown label whose span is still positive. For labels with an
    /// "mfjs" sibling (queue rows), it also starts the free-speed pulse once the remaining time
    /// reaches the VIP FreeTime threshold. Only the pulse is started here; the overlay that
    /// initBuildObj and initScienceObj add is not.
    /// </summary>
    private void refreshTime()
    {
        List<UILabel> labels = new List<UILabel>(m_CountDownDic.Keys);
        for (int i = 0; i < labels.Count; i++)
        {
            int secs = TimeTools.GetSpanTime(m_CountDownDic[labels[i]]);
            if (secs > 0)
            {
                if (labels[i].transform.parent.Find("mfjs") != null)
                {
                    if (secs/10 <= GameLocalData.GetVipDBByLv(PlayerData.VipInfo.lv).FreeTime && !labels[i].transform.parent.Find("mfjs").gameObject.activeInHierarchy)
                    {
                        labels[i].transform.parent.Find("mfjs").gameObject.SetActive(true);
                        iAction.AddAction(labels[i].transform.parent.Find("mfjs").gameObject, new ActionForever(new ActionSequence(
                        new ActionScaleTo(0.7f, new Vector3(1.1f, 1.1f, 1.1f)), new ActionScaleTo(0.7f, new Vector3(1.0f, 1.0f, 1.0f)))));
                    }
                }
                labels[i].text = UITool.ChangeSecToTime(secs / 10);
            }
        }
    }
}
