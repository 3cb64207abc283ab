/*
 * Economy-tech screen: a scroll list of tech icons whose children are named "icon_<id>". Awake
 * wires the buttons and row links, then builds the list once. refreshFrame reads each icon's id
 * from its name, takes tech data from GameLocalData and the player's progress from PlayerData,
 * stores one KEjiData per id in m_TidMaxLv, and sets lit, dark, locked and tint states. refreshObj
 * and refreshHeng then draw the level bars, upgrade timers and row links from that state. Update
 * repeats the full rebuild when PlayerData reports a change, and redraws the timers, every tenth
 * frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_jingjikeji : MonoBehaviour {

    /// <summary>
    /// Pointing-finger animation spawned by PointAt. It is destroyed before a new one is made and
    /// whenever an icon is clicked.
    /// </summary>
    private GameObject m_PointObj;

    /// <summary>
    /// <科技tid ,最大值>
    /// </summary>
    private Dictionary<int , KEjiData> m_TidMaxLv = new Dictionary<int , KEjiData>();

    /// <summary>
    /// Frame counter for Update's every-tenth-frame refresh.
    /// </summary>
    private long m_Ticks;

    /// <summary>
    /// Each row connector is mapped to the "liang2" indicators of the icons it joins. refreshHeng
    /// lights the connector only when all of them are shown.
    /// </summary>
    private Dictionary<GameObject , List<GameObject>> m_DictObj = new Dictionary<GameObject , List<GameObject>>();

    /// <summary>
    /// Loads this UI's resource bundle in a coroutine. When loading finishes, callback2 runs before
    /// the UI is created and callback runs after it.
    /// </summary>
    public static void Create(Action callback = null , Action callback2 = null)
    {
        CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
        List<string> resPathList = new List<string>();
        resPathList.Add(UIFactory.GetResPath<UI_jingjikeji>());
        coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(resPathList , delegate
        {
            if ( callback2 != null )
            {
                callback2();
            }
            UI_jingjikeji uiObj = UIFactory.CreateGetUI<UI_jingjikeji>();
            if ( callback != null )
            {
                callback();
            }
        } , true));
    }

    private void Awake()
    {
        List<UIAnchor> anchorList = new List<UIAnchor>();
        //锚点设置
        anchorList.Add(transform.Find("top").GetComponent<UIAnchor>());
        // isChangeRate false is forwarded down to CaluAutoFitScale.
        UICommon.SetAnchorPosByScreen(anchorList , this.gameObject , null , false);

        //经济科技返回
        UIEventListener.Get(transform.Find("bottom/fanhui").gameObject).onClick
            = (o => { UITool.ReturnLastUI(); });

        //经济科技>充值
        UIEventListener.Get(transform.Find("top/zuanshi/anniu").gameObject).onClick
            = (o =>
            {
                // The diamond button opens the top-up flow in UI_Bottom and passes this screen's
                // UIName so it knows where it came from.
                UIFactory.FindUI<UI_Bottom>().Init((int) UIName.JingJiKeJiUI , null);
            });

        //设置锚点
        transform.Find("top/ziyuan/zi/di_jindutiao1").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        // Both rows must be registered before refreshFrame runs, because refreshFrame ends by
        // calling refreshHeng, which reads this map.
        m_DictObj.Add(transform.Find("sc/ScrollView/hang1").gameObject , new List<GameObject>
        {
            transform.Find("sc/ScrollView/icon_1/liang2").gameObject ,
            transform.Find("sc/ScrollView/icon_2/liang2").gameObject ,
            transform.Find("sc/ScrollView/icon_3/liang2").gameObject
        });

        m_DictObj.Add(transform.Find("sc/ScrollView/hang2").gameObject , new List<GameObject>
        {
            transform.Find("sc/ScrollView/icon_38/liang2").gameObject ,
            transform.Find("sc/ScrollView/icon_34/liang2").gameObject
        });

        refreshFrame();
    }

    private void Start()
    {

    }

    private void Update()
    {
        // Runs on frames 0, 10, 20 and so on. A full rebuild happens only when PlayerData flags a
        // change, and the flag is cleared right after. Timers are redrawn on each of these frames
        // either way.
        if ( m_Ticks % 10 == 0 )
        {
            if ( PlayerData.DataChange )
            {
                refreshFrame();
                PlayerData.DataHasRefresh();
            }
            refreshObj();
        }
        m_Ticks++;
    }

    /// <summary>
    /// Shows the pointing animation on "icon_&lt;tid&gt;". An icon that is not found leaves nothing
    /// shown, since the old pointer is already removed.
    /// </summary>
    public void PointAt(int tid)
    {
        if ( m_PointObj != null ) { Destroy(m_PointObj); }

        Transform scTrans = transform.Find("sc/ScrollView");
        Transform thisTran = transform.Find("sc/ScrollView/icon_" + tid);
        if ( thisTran != null )
        {
            float topY = 0f;
            float panelH = 0f;
            float thisH = 0f;

            Vector3 v = thisTran.localPosition;
            // topY is the icon's centre relative to the visible area, after the panel's clip
            // offset is taken away.
            topY = v.y - scTrans.GetComponent<UIPanel>().clipOffset.y;
            panelH = scTrans.GetComponent<UIPanel>().baseClipRegion.w;
            thisH = thisTran.GetComponent<BoxCollider>().size.y;

            // Scrolls first when the icon's bottom edge lies below the panel's bottom edge. For
            // example, panelH 600, thisH 100 and topY -350 give -400 < -300, and the move is (0,
            // -350+300-100+40) = (0, -110). The animation starts after the 0.5 s scroll and a 0.5
            // s pause.
            if ( topY - thisH / 2f < -panelH / 2f )
            {
                iAction.AddAction(scTrans.gameObject ,
                    new ActionSequence(new ActionBase[]
                    {
                        new ActionScrvMoveBy(0.5f ,
                            new Vector2(0 , topY + panelH / 2f - thisH + 40)) ,
                        new ActionInterval(0.5f) ,
                        new ActionCallback(delegate
                        {
                            UITool.CreateAnim(thisTran.Find("tu") ,
                                "SE_shouzhi" ,
                                -1 ,
                                delegate
                                {
                                    // The spawned "SE_shouzhi" object is found by name under "tu"
                                    // once it exists, so a later call or a click can destroy it.
                                    m_PointObj = thisTran.Find("tu/SE_shouzhi").gameObject;
                                } ,
                                true , true , 5);
                        })
                    }));
            }
            else
            {
                UITool.CreateAnim(thisTran.Find("tu") ,
                            "SE_shouzhi" ,
                            -1 ,
                            delegate
                            {
                                m_PointObj = thisTran.Find("tu/SE_shouzhi").gameObject;
                            } ,
                            true , true , 5);
            }
        }
    }

    /// <summary>
    /// 刷新资源数据
    /// </summary>
    private void refreshRes()
    {
        long islandId = PlayerData.GetMotherIslandID();
        long cash = PlayerData.GetIslandCash(islandId);
        long cashMax = PlayerData.GetCashMaxNum(islandId);

        transform.Find("top/ziyuan/zi/ziyuan3").GetComponent<UILabel>().text = UITool.ChangeNumToStr(cash);
        if ( cash < cashMax )
        {
            // The bar's width is the fraction of the cash cap. For example, 300 of 1200 gives
            // 0.25.
            transform.Find("top/ziyuan/zi/di_jindutiao1").localScale = new Vector3((float)cash / cashMax , 1 , 1);
        }
        else
        {
            // Cash at or over the cap, including 0 cash with a cap of 0, shows a full bar and
            // avoids dividing by a zero cap.
            transform.Find("top/ziyuan/zi/di_jindutiao1").localScale = new Vector3(1 , 1 , 1);
        }

        transform.Find("top/zuanshi/ziyuan4").GetComponent<UILabel>().text = PlayerData.RoleInfo.diamond.ToString();
    }

    /// <summary>
    /// 科技列表
    /// </summary>
    private void refreshFrame()
    {
        refreshRes();

        // Rebuilt from scratch on every refresh, so ids that no longer have an icon drop out of
        // the map.
        m_TidMaxLv.Clear();
        long motherIslandId = PlayerData.GetMotherIslandID();
        Transform transParent = transform.Find("sc/ScrollView");
        int childCount = transParent.childCount;
        for ( int i = 0 ; i < childCount ; i++ )
        {
            Transform tr = transParent.GetChild(i);

            string name = tr.name;
            // Only children whose names contain "icon_" are tech slots. The text after the first
            // underscore must parse as an int, so "icon_34" gives 34.
            if ( !name.Contains("icon_") ) { continue; }
            string[] strArr = name.Split('_');
            int id = int.Parse(strArr[1]);
            //策划表-科技id
            TechnologyDB techDb = GameLocalData.GetTechnologyDBByTID(id);
            //策划表-表头进度条
            ((UISprite)tr.Find("lvup1/jin").GetComponent(typeof(UISprite))).pivot = UIWidget.Pivot.Left;
            //策划表-等级进度条
            ((UISprite)tr.Find("dengji1/jinduhuang").GetComponent(typeof(UISprite))).pivot = UIWidget.Pivot.Left;
            UITool.ChangeSprIcon(tr.Find("tu").GetComponent<UISprite>() , techDb.Icon);
            tr.Find("kejiicon").GetComponent<UILabel>().text = GameLocalData.GetLocalText(techDb.name);
            //策划表-科技id最高等级
            int maxLv = GameLocalData.GetTechnologyMaxLv(id);

            ScienceInfo on = PlayerData.GetScienceInfoByTid(motherIslandId , id);
            if ( on != null )
            {
                KEjiData gd = new KEjiData();
                // An upgrade still in progress counts as level 0 here.
                if ( on.status == (int) ScienceStatus.Uncomplete )
                {
                    gd.lv = 0;          //如果此id建造未完成，则等级为0
                }
                else
                {
                    gd.lv = on.level;   //否则为数据源给出的科技等级
                }
                gd.maxLv = maxLv;
                gd.endtime = on.endTime;
                gd.obj = tr.gameObject;
                // secAll is the full duration for the current level. refreshObjTime divides the
                // remaining time by it to draw the upgrade bar.
                gd.secAll = PlayerData.GetTrueSecForTech(on.tmpId , gd.lv);

                m_TidMaxLv.Add(id , gd);
                if ( gd.obj.transform.Find("liang2") != null )
                {
                    if ( gd.lv > 0 )
                    {
                        gd.obj.transform.Find("liang2").gameObject.SetActive(true);
                        gd.obj.transform.Find("an2").gameObject.SetActive(false);
                    }
                    else
                    {
                        gd.obj.transform.Find("liang2").gameObject.SetActive(false);
                        gd.obj.transform.Find("an2").gameObject.SetActive(true);
                    }
                }

                //【生产tile】某科技id显示状态
                if ( gd.obj.transform.Find("liang1") != null )
                {
                    gd.obj.transform.Find("liang1").gameObject.SetActive(true);
                    gd.obj.transform.Find("an1").gameObject.SetActive(false);
                }

                //【生产tile】科技锁状态
                gd.obj.transform.Find("suo").gameObject.SetActive(false);

                //科技id状态为未解锁
                bool b = GameLocalData.GetIsUnlockConditionByTIdLv(
                    motherIslandId , id , gd.lv + 1);
                // "nono" is shown when the requirements for the next level (lv + 1) are not met.
                gd.obj.transform.Find("nono").gameObject.SetActive(!b);
            }
            else
            {
                //科技的id为未知状态
                KEjiData gd = new KEjiData();
                // A tech with no progress record starts at level 0 with no timer. Its duration is
                // taken for level 1, the first level it could reach.
                gd.lv = 0;
                gd.maxLv = maxLv;
                gd.endtime = 0;
                gd.obj = tr.gameObject;
                gd.secAll = PlayerData.GetTrueSecForTech(id , 1);

                m_TidMaxLv.Add(id , gd);

                //【升级前】科技未解锁
                if ( gd.obj.transform.Find("liang2") != null )
                {
                    gd.obj.transform.Find("liang2").gameObject.SetActive(false);
                    gd.obj.transform.Find("an2").gameObject.SetActive(true);
                }

                //【生产tile】某科技id未显示状态
                bool b = GameLocalData.GetIsUnlockConditionByTIdLv(
                    motherIslandId , id , 1);
                if ( gd.obj.transform.Find("liang1") != null )
                {
                    if ( b )
                    {
                        gd.obj.transform.Find("liang1").gameObject.SetActive(true);
                        gd.obj.transform.Find("an1").gameObject.SetActive(false);
                    }
                    else
                    {
                        gd.obj.transform.Find("liang1").gameObject.SetActive(false);
                        gd.obj.transform.Find("an1").gameObject.SetActive(true);
                    }
                }

                //【生产tile】科技锁状态
                if ( b )
                {
                    gd.obj.transform.Find("suo").gameObject.SetActive(false);
                    gd.obj.transform.Find("tu").GetComponent<UISprite>().color = new Color(1f , 1f , 1f);
                }
                else
                {
                    gd.obj.transform.Find("suo").gameObject.SetActive(true);
                    // Locked icons are tinted grey, 84/255 on each channel. Unlocked ones reset to
                    // white, because the icon object is reused across refreshes.
                    gd.obj.transform.Find("tu").GetComponent<UISprite>().color = new Color(84f / 255f , 84f / 255f , 84f / 255f);
                }

                gd.obj.transform.Find("nono").gameObject.SetActive(false);
            }

            //[升级弹层 t~ 各种进度条 等级 id]
            UIEventListener.Get(tr.gameObject).onClick = (_obj =>
              {
                  if ( m_PointObj != null ) { Destroy(m_PointObj); }

                  // The id and progress are read again when the icon is clicked, not captured from
                  // the loop, so the popup shows the current state.
                  string[] strs = _obj.name.Split('_');
                  int technologyId = int.Parse(strs[1]);
                  long islandid = PlayerData.GetMotherIslandID();

                  ScienceInfo on2 = PlayerData.GetScienceInfoByTid(islandid , technologyId);
                  if ( on2 == null )
                  {
                      //未开启状态
                      TechnologyDB gdb = GameLocalData.GetTechnologyDBByTIDLV(technologyId , 0);
                      // No record: the popup uses level-0 data, and level-1 unlock conditions and
                      // costs.
                      UI_BuildingPopup2.OpenUIBuildingPopup2(
                          TechnologyData.CreateData(0 , technologyId , (int) ScienceStatus.NotOpen ,
                          GameLocalData.GetLocalText(gdb.name) , 0 ,
                          GameLocalData.GetLocalText(gdb.Desc) ,
                          gdb.Icon ,
                          GameLocalData.GetUnlockConditionByTIdLv(islandid , technologyId , 1) ,
                          0 ,
                          PlayerData.GetTrueSecForTech(technologyId , 0) ,
                          GameLocalData.GetIsUnlockConditionByTIdLv(islandid , technologyId , 1) ,
                          GameLocalData.GetTechnologyCostDict(technologyId , 1) ,
                          gdb.ShowType - 1 ,
                          0 , 0));
                  }
                  else
                  {
                      //非开启状态
                      int level = 0;
                      if ( on2.status == (int) ScienceStatus.Uncomplete )
                      {
                          level = 0;
                      }
                      else
                      {
                          // Same level rule as in the list: an upgrade in progress is shown as
                          // level 0. The conditions and costs passed are those of the next level
                          // (level + 1).
                          level = on2.level;
                      }

                      TechnologyDB gdb2 = GameLocalData.GetTechnologyDBByTIDLV(technologyId , level);
                      UI_BuildingPopup2.OpenUIBuildingPopup2(TechnologyData.CreateData(on2.id , technologyId , on2.status ,
                          GameLocalData.GetLocalText(gdb2.name) , level ,
                          GameLocalData.GetLocalText(gdb2.Desc) ,
                          gdb2.Icon ,
                          GameLocalData.GetUnlockConditionByTIdLv(islandid , technologyId , level + 1) ,
                          on2.endTime , PlayerData.GetTrueSecForTech(technologyId , level) ,
                          GameLocalData.GetIsUnlockConditionByTIdLv(islandid , technologyId , level + 1) ,
                          GameLocalData.GetTechnologyCostDict(technologyId , level + 1) ,
                          gdb2.ShowType - 1 ,
                          0 ,
                          on2.guildHelp));
                  }
              });
        }

        // refreshObj must follow the loop, because it reads the m_TidMaxLv entries just built.
        // refreshHeng comes last, because it reads the "liang2" states the loop set.
        refreshObj();
        refreshHeng();
    }

    /// <summary>
    /// 刷新科技列表ui状态
    /// </summary>
    private void refreshObj()
    {
        // Iterates over a copy of the keys.
        List<int> list = new List<int>(m_TidMaxLv.Keys);
        for ( int i = 0 ; i < list.Count ; i++ )
        {
            KEjiData gd = m_TidMaxLv[list[i]];
            // "maxkuang" is shown only when the tech is at its top level.
            gd.obj.transform.Find("maxkuang").gameObject.SetActive(gd.lv == gd.maxLv);
            refreshObjTime(gd);
            // For example, level 3 of 10 gives a bar scale of 0.3 and the label "3/10".
            gd.obj.transform.Find("dengji1/jinduhuang").localScale = new Vector3((float)gd.lv / gd.maxLv , 1f , 1f);
            gd.obj.transform.Find("dengji1/dengji").GetComponent<UILabel>().text = gd.lv + "/" + gd.maxLv;
        }
    }

    private void refreshObjTime(KEjiData gd)
    {
        if ( gd.endtime > 0 )
        {
            // Remaining time is divided by 10, and secAll is divided by 10 below, so the ratio
            // keeps the same shape. For example, a span of 300 with secAll 1200 gives 1 - 30/120 =
            // 0.75 filled.
            float t = TimeTools.GetSpanTime(gd.endtime) / 10f;
            if ( t > 0 )
            {
                gd.obj.transform.Find("lvup1").gameObject.SetActive(true);
                gd.obj.transform.Find("lvup1/jin").localScale = new Vector3(1f - t / (gd.secAll / 10) , 1 , 1);
            }
            else
            {
                // Once the end time has passed, or when there is no timer (endtime 0), the upgrade
                // bar is hidden.
                gd.obj.transform.Find("lvup1").gameObject.SetActive(false);
            }
        }
        else
        {
            gd.obj.transform.Find("lvup1").gameObject.SetActive(false);
        }
    }

    private void refreshHeng()
    {
        List<GameObject> horKeyList = new List<GameObject>(m_DictObj.Keys);
        for ( int i = 0, ilenth = horKeyList.Count ; i < ilenth ; i++ )
        {
            List<GameObject> vect = m_DictObj[horKeyList[i]];
            bool b = true;
            for ( int j = 0, jlenth = vect.Count ; j < jlenth ; j++ )
            {
                // activeInHierarchy is false for an indicator under an inactive parent as well. An
                // empty list leaves b true, so the row is lit.
                if ( !vect[j].activeInHierarchy )
                {
                    b = false;
                    break;
                }
            }

            if ( b )
            {
                horKeyList[i].transform.Find("liang").gameObject.SetActive(true);
                horKeyList[i].transform.Find("an").gameObject.SetActive(false);
            }
            else
            {
                horKeyList[i].transform.Find("liang").gameObject.SetActive(false);
                horKeyList[i].transform.Find("an").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 在科技升级的情况下，重新获取倒计时时间
    /// 科技完成改变的倒计时为0
    /// </summary>
    public void UpdateendTime(int tid , long endtime)
    {
        // Updates the stored end time in place. An unknown tid is ignored. The next refreshObj
        // pass, within ten frames, redraws the timer from the new value.
        List<int> kyelist = new List<int>(m_TidMaxLv.Keys);
        for ( int i = 0, ilenth = kyelist.Count ; i < ilenth ; i++ )
        {
            if ( kyelist[i] == tid )
            {
                m_TidMaxLv[tid].endtime = endtime;
                break;
            }
        }
    }
}
