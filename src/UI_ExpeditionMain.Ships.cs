/*
 * Draws and animates the expedition map's march lines and the fleet progress panel, plus a few
 * countdown labels. refreshLine walks m_Data.mapLineData on each refresh: expired or off-screen
 * entries lose their line object and ship and are removed after the loop, while visible ones get a
 * tiled, UV-scrolling sprite stored in m_LineDic under the line id. Each line's ship child is
 * stored in m_LineshipDic under the line object. CreateShipObj and CreateOneShip build the ship
 * and its click area once per line, and RefreshShipObj moves it along the line on later passes.
 * PlayAtkAnim attaches a temporary "zidan" child whose presence freezes the ship and blocks
 * selection; OnClickChat opens the chat frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class UI_ExpeditionMain :  MonoBehaviour {

    #region 刷新界面
    /// <summary>
    /// Syncs the line and ship objects with m_Data.mapLineData, then updates each fleet row of
    /// m_TeamList, which is indexed in step with m_Data.fleetList.
    /// </summary>
    void refreshLine()
    {
        //画线//;
        #region 画线
        if (m_Data.mapLineData != null)
        {
            // Entries to drop are collected here and removed after the loop, because removing
            // inside the index loop would skip the entry that shifts into slot i.
            List<MapLineData> tmpList = new List<MapLineData>();
            // GetSpanTime appears to count tenths of a second, since the fleet panel below divides
            // it by 10 before formatting it as seconds.
            for (int i = 0; i < m_Data.mapLineData.Count; ++i)
            {
                //行军时间小于等于0，则删掉该船只//;
                if (TimeTools.GetSpanTime(m_Data.mapLineData[i].time) <= 0)
                {
                    //教官模式的线//;
                    if (m_Data.mapLineData[i].id == -1)
                    {
                        // Course line with id -1 while flag 1 is still unset; once flag 1 is set,
                        // later expiries fall through to the normal removal path.
                        if (m_CourseMode && !PlayerData.GetFlagValue(1))
                        {
                            LineInfo courseLine = PlayerData.GetLine(-1);
                            if (courseLine != null)
                            {
                                // While the course line still ends at 451, it is turned into a
                                // second leg from (451,452) to (450,450), and the method returns
                                // before any other line is processed this pass.
                                if (courseLine.arriveX == 451)
                                {
                                    Debug.LogError("aaa");
                                    courseLine.departX = 451;
                                    courseLine.departY = 452;
                                    courseLine.arriveX = 450;
                                    courseLine.arriveY = 450;
                                    // The new arrival time is seconds * 10 ticks from now,
                                    // matching the tenth-of-a-second unit of GetSpanTime.
                                    courseLine.time = TimeTools.GetTimeAfterSubSecs((int)courseLine.seconds * 10);
                                    courseLine.teamId = -1;
                                    courseLine.chuzhengType = (int)emChuzhengType.chuzheng;
                                    courseLine.action = (int)emActionType.jijie;
                                    courseLine.jijieType = 0;
                                    courseLine.cnt = 10;
                                    courseLine.atkerId = -1;
                                    courseLine.definerId = -1;
                                    // Re-adds the rewritten course line to the player's line list.
                                    PlayerData.LineInfoList.Add(courseLine);
                                    m_MapInfoList[i] = new MapInfo();
                                    m_MapInfoList[i].x = 451;
                                    m_MapInfoList[i].y = 452;
                                    // m_MapObjList is keyed by the concatenated coordinates, so
                                    // 451452 is the tile at x 451, y 452.
                                    setMapObj(m_MapObjList[451452], m_MapInfoList[i]);
                                    StartCoroutine(CreateAnim(m_MapObjList[451452].transform.Find("mapdikuai"), "SE_gwsw", 5, "anim", 1f));
                                    refreshFrame();
                                    return;
                                }
                                // Any other expired course line ends the course: flag 1 is set,
                                // line -1 is deleted, and the frame is redrawn.
                                PlayerData.SetFlagValue(1, true, false);
                                PlayerData.DelLine(-1);
                                Debug.LogError("bbb");
                                refreshFrame();
                                return;
                            }
                        }
                        else
                        {
                            PlayerData.SetFlagValue(1, true, false);
                        }
                    }
                    // In course mode, expired lines are kept in the list and their objects stay on
                    // the map.
                    if (m_CourseMode)
                    {
                        continue;
                    }
                    //删除队伍//;
                    LineInfo curLine = PlayerData.GetLine(m_Data.mapLineData[i].id);
                    if (curLine != null)
                    {
                        // The player's copy may have a newer time than the map entry, so it is
                        // deleted only if it has expired too.
                        if (TimeTools.GetSpanTime(curLine.time) <= 0)
                        {
                            PlayerData.DelLine(m_Data.mapLineData[i].id);
                        }
                    }

                    // The ship is looked up through the line object, so it is destroyed before the
                    // line object and its dictionary key are removed.
                    if (m_LineDic.ContainsKey(m_Data.mapLineData[i].id))
                    {
                        if (m_LineshipDic.ContainsKey(m_LineDic[m_Data.mapLineData[i].id]))
                        {
                            Destroy(m_LineshipDic[m_LineDic[m_Data.mapLineData[i].id]]);
                            m_LineshipDic.Remove(m_LineDic[m_Data.mapLineData[i].id]);
                        }

                        Destroy(m_LineDic[m_Data.mapLineData[i].id]);
                        m_LineDic.Remove(m_Data.mapLineData[i].id);
                    }

                    tmpList.Add(m_Data.mapLineData[i]);
                }
                else
                {
                    // Asks for the part of the line that is on screen; a z above zero on both
                    // points appears to mark a visible segment, and anything else is handled as
                    // off screen in the else branch below.
                    LinePoint pos = checkLineIsVisable(m_Data.mapLineData[i].spos.x, m_Data.mapLineData[i].spos.y,
                        m_Data.mapLineData[i].apos.x, m_Data.mapLineData[i].apos.y);

                    if (pos.p1.z > 0 && pos.p2.z > 0)
                    {
                        //经纬度的计算//;
                        float x1 = (m_Data.mapLineData[i].spos.x - m_Data.x) * 128 - m_SX;
                        // Map units become local pixels at 128 per tile, relative to the view
                        // origin m_Data.x/y and offset by m_SX/m_SY; x1..y2 are the full line,
                        // posx..posy2 the visible part.
                        float y1 = (m_Data.mapLineData[i].spos.y - m_Data.y) * 128 - m_SY;
                        float x2 = (m_Data.mapLineData[i].apos.x - m_Data.x) * 128 - m_SX;
                        float y2 = (m_Data.mapLineData[i].apos.y - m_Data.y) * 128 - m_SY;
                        // Full line length in pixels, used for the UV speed and for the ship's
                        // progress, not for the sprite's size.
                        float len = Mathf.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
                        float posx = (pos.p1.x - m_Data.x) * 128 - m_SX;
                        float posy = (pos.p1.y - m_Data.y) * 128 - m_SY;
                        float posx2 = (pos.p2.x - m_Data.x) * 128 - m_SX;
                        float posy2 = (pos.p2.y - m_Data.y) * 128 - m_SY;
                        LineInfo curLine = PlayerData.GetLine(m_Data.mapLineData[i].id);
                        // First sighting of this line: its object is created once; later passes
                        // take the else branch and only reposition it.
                        if (!m_LineDic.ContainsKey(m_Data.mapLineData[i].id))
                        {
                            if (curLine == null)
                            {
                                // Without the player's line info the ship's action is unknown, so
                                // nothing is created and the entry is tried again next pass.
                                continue;
                            }

                            GameObject obj1 = new GameObject();
                            // The id is written into the name because the click handler and
                            // RefreshShipSprName parse it back with long.Parse.
                            obj1.name = m_Data.mapLineData[i].id.ToString();
                            obj1.transform.parent = m_PathObj.transform;
                            obj1.transform.localScale = new Vector3(1, 1, 1);
                            // The sprite sits at the midpoint of the visible segment.
                            obj1.transform.localPosition = new Vector3((posx2 - posx) / 2 + posx, (posy2 - posy) / 2 + posy, 0);
                            // Cosine of the segment's angle to the x axis; Acos times 57.295776
                            // turns it into degrees, and 90 is subtracted because the tiled sprite
                            // runs along its height. Example: (0,0) to (0,100) gives cos 0, 90°,
                            // rotation 0.
                            float angle = (posx2 - posx) / Mathf.Sqrt((posx2 - posx) * (posx2 - posx) + (posy2 - posy) * (posy2 - posy));
                            // Acos is 0 only for a segment pointing along +x; it is then turned
                            // -90 (or 90 if it also points down), e.g. (0,0) to (100,0) gives -90.
                            if (Mathf.Acos(angle) != 0)
                            {
                                // Acos cannot tell up from down, so a segment pointing down (posy
                                // > posy2) uses the negated angle.
                                if (posy > posy2)
                                {
                                    obj1.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -(57.295776f * Mathf.Acos(angle) + 90)));
                                }
                                else
                                {
                                    obj1.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 57.295776f * Mathf.Acos(angle) - 90));
                                }
                            }
                            else
                            {
                                if (posy > posy2)
                                {
                                    obj1.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                                }
                                else
                                {
                                    obj1.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                                }
                            }

                            UISprite sp = obj1.AddComponent<UISprite>();
                            sp.depth = 3;
                            sp.width = m_FootSpr2.width;
                            // Height is the visible segment's length in whole pixels.
                            sp.height = (int)Mathf.Sqrt((posx - posx2) * (posx - posx2) + (posy - posy2) * (posy - posy2));
                            // Tile style by owner: alliance lines use m_FootSpr2, enemy lines
                            // m_FootSpr1, and all others m_FootSpr3.
                            if (curLine != null)
                            {
                                if (PlayerData.CheckLineBelongToAlliance(curLine))
                                {
                                    sp.atlas = m_FootSpr2.atlas;
                                    sp.spriteName = m_FootSpr2.spriteName;
                                }
                                else if (PlayerData.CheckLineBelongToEnemy(curLine))
                                {
                                    sp.atlas = m_FootSpr1.atlas;
                                    sp.spriteName = m_FootSpr1.spriteName;
                                }
                                else
                                {
                                    sp.atlas = m_FootSpr3.atlas;
                                    sp.spriteName = m_FootSpr3.spriteName;
                                }
                            }
                            sp.type = UISprite.Type.Tiled;
                            m_LineDic.Add(m_Data.mapLineData[i].id, obj1);
                            //创建线上肉鸡//;
                            CreateShipObj(obj1, m_Data.mapLineData[i].name, m_Data.mapLineData[i].cnt, curLine.action);
                            //使线动起来//;
                            float uvSecs = 60 / (len / m_Data.mapLineData[i].secs);
                            uvSecs = uvSecs < 0.5f ? 0.5f : uvSecs;
                            iAction.AddAction(m_LineDic[m_Data.mapLineData[i].id], new ActionForever(new ActionSpriteUvAnim(uvSecs, obj1.GetComponent<UISprite>())));
                            // oldsecs records the speed the animation was built with, so the check
                            // below starts a new animation only when secs changes.
                            m_Data.mapLineData[i].oldsecs = m_Data.mapLineData[i].secs;
                        }
                        else
                        {
                            // Existing line: position, height and rotation are recomputed as in
                            // the creation branch, since the view or the visible part may have
                            // moved.
                            m_LineDic[m_Data.mapLineData[i].id].transform.localPosition = new Vector3((posx2 - posx) / 2 + posx, (posy2 - posy) / 2 + posy, 0);
                            UISprite sp = m_LineDic[m_Data.mapLineData[i].id].GetComponent<UISprite>();

                            float ylen = Mathf.Sqrt((posx - posx2) * (posx - posx2) + (posy - posy2) * (posy - posy2));
                            sp.height = (int)(ylen);
                            // Uses (posy - posy2) squared, which is equal to the (posy2 - posy)
                            // squared used above, so the angle matches the creation branch.
                            float angle = (posx2 - posx) / Mathf.Sqrt((posx2 - posx) * (posx2 - posx) + (posy - posy2) * (posy - posy2));
                            if (Mathf.Acos(angle) != 0)
                            {
                                if (posy > posy2)
                                {
                                    m_LineDic[m_Data.mapLineData[i].id].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -(57.295776f * Mathf.Acos(angle) + 90)));
                                }
                                else
                                {
                                    m_LineDic[m_Data.mapLineData[i].id].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 57.295776f * Mathf.Acos(angle) - 90));
                                }
                            }
                            else
                            {
                                if (posy > posy2)
                                {
                                    m_LineDic[m_Data.mapLineData[i].id].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                                }
                                else
                                {
                                    m_LineDic[m_Data.mapLineData[i].id].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                                }
                            }

                            // Reactivates the line object if it is inactive in the hierarchy.
                            if (!m_LineDic[m_Data.mapLineData[i].id].activeInHierarchy)
                            {
                                m_LineDic[m_Data.mapLineData[i].id].SetActive(true);
                            }
                        }
                        // The travel time changed, so a new forever UV animation is added using
                        // the same formula as at creation.
                        if (m_Data.mapLineData[i].secs != m_Data.mapLineData[i].oldsecs)
                        {
                            float uvSecs = 60 / (len / m_Data.mapLineData[i].secs);
                            uvSecs = uvSecs < 0.5f ? 0.5f : uvSecs;
                            iAction.AddAction(m_LineDic[m_Data.mapLineData[i].id], new ActionForever(new ActionSpriteUvAnim(uvSecs, m_LineDic[m_Data.mapLineData[i].id].GetComponent<UISprite>())));
                            m_Data.mapLineData[i].oldsecs = m_Data.mapLineData[i].secs;
                        }

                        if (curLine != null)
                        {
                            // The ship is placed against the full line's midpoint and length. The
                            // attack animation is only allowed for jijie and raid actions whose
                            // chuzhengType is chuzheng.
                            RefreshShipObj(m_LineDic[m_Data.mapLineData[i].id], m_Data.mapLineData[i].time, m_Data.mapLineData[i].secs,
                                new Vector3((x2 - x1) / 2 + x1, (y2 - y1) / 2 + y1, 0),
                                (int)len, (curLine.action == (int)emActionType.jijie || curLine.action == (int)emActionType.raid) && curLine.chuzhengType == (int)emChuzhengType.chuzheng);
                        }
                    }
                    else
                    {
                        // Line is off screen: its objects are destroyed and the entry is dropped
                        // like an expired one, to be rebuilt if it comes back into the data.
                        if (m_LineDic.ContainsKey(m_Data.mapLineData[i].id))
                        {
                            if (m_LineshipDic.ContainsKey(m_LineDic[m_Data.mapLineData[i].id]))
                            {
                                Destroy(m_LineshipDic[m_LineDic[m_Data.mapLineData[i].id]]);
                                m_LineshipDic.Remove(m_LineDic[m_Data.mapLineData[i].id]);
                            }
                            Destroy(m_LineDic[m_Data.mapLineData[i].id]);
                            m_LineDic.Remove(m_Data.mapLineData[i].id);
                        }
                        tmpList.Add(m_Data.mapLineData[i]);
                    }
                }
            }
            
            for (int ti = 0; ti < tmpList.Count; ++ti)
            {
                m_Data.mapLineData.Remove(tmpList[ti]);
            }
        }
        #endregion 画线
        #region 队伍细窗口

        for (int i = 0; i < m_Data.fleetList.Count; ++i)
        {
            // Marching fleets, except blood raids, fill the "caikuang" bar. Example: seconds 100
            // with 25 left gives a bar at 0.75.
            if (m_Data.fleetList[i].state == (int)Action_Status.Line && m_Data.fleetList[i].jijietype != (int)jijietype_.bloodRaid)
            {
                int leftTime = TimeTools.GetSpanTime(m_Data.fleetList[i].endtime) / 10;
                float pec = 1 - (float)leftTime / (float)m_Data.fleetList[i].seconds;
                // A leftTime below zero gives a fraction above 1, so the fraction is clamped to
                // 0..1 before leftTime itself is clamped to 0.
                if (pec > 1)
                {
                    pec = 1;
                }
                if (pec < 0)
                {
                    pec = 0;
                }
                if (leftTime < 0)
                {
                    leftTime = 0;
                }
                m_TeamList[i].transform.Find("caikuang/dikuang/jing").localScale = new Vector3(pec, 1, 1);
                m_TeamList[i].transform.Find("caikuang/time").GetComponent<UILabel>().text = UITool.ChangeSecToTime(leftTime);
            }
            else
            {
                // All other fleets use the "caikuang2" row: bars and a countdown while time
                // remains, a status text once it has run out.
                int leftTime = TimeTools.GetSpanTime(m_Data.fleetList[i].endtime) / 10;
                if (leftTime > 0)
                {
                    m_TeamList[i].transform.Find("caikuang2/dikuang/jing3").gameObject.SetActive(true);
                    m_TeamList[i].transform.Find("caikuang2/dikuang/jing4").gameObject.SetActive(true);

                    // When no total is known, the first remaining time seen becomes the total, so
                    // the bar starts at 0 and fills as time runs down.
                    if (m_Data.fleetList[i].seconds == 0)
                    {
                        m_Data.fleetList[i].seconds = leftTime;
                    }

                    float pec = 1f;
                    if (m_Data.fleetList[i].seconds != 0)
                    {
                        pec = 1 - (float)leftTime / (float)m_Data.fleetList[i].seconds;
                    }
                    if (pec > 1)
                    {
                        pec = 1;
                    }
                    if (pec < 0)
                    {
                        pec = 0;
                    }
                    m_TeamList[i].transform.Find("caikuang2/dikuang/jing4").localScale = new Vector3(pec, 1, 1);
                    m_TeamList[i].transform.Find("caikuang2/time").GetComponent<UILabel>().text = UITool.ChangeSecToTime(leftTime);
                }
                else
                {
                    m_TeamList[i].transform.Find("caikuang2/dikuang/jing3").gameObject.SetActive(false);
                    m_TeamList[i].transform.Find("caikuang2/dikuang/jing4").gameObject.SetActive(false);

                    // Only halt and station get a status text; other actions keep whatever the
                    // label held before.
                    if (m_Data.fleetList[i].action == (int)emActionType.halt)
                    {
                        m_TeamList[i].transform.Find("caikuang2/time").GetComponent<UILabel>().text = GameLocalData.GetLocalText("xiefangzt");
                    }
                    else if (m_Data.fleetList[i].action == (int)emActionType.station)
                    {
                        m_TeamList[i].transform.Find("caikuang2/time").GetComponent<UILabel>().text = GameLocalData.GetLocalText("yijizhuzha");
                    }
                }
            }
        }
        #endregion 队伍细窗口
    }

    /// <summary>
    /// Opens the detail view for line id, unless its ship is playing the attack animation.
    /// m_SelectShipID is set to id even when no matching entry is found.
    /// </summary>
    void SelectTeam(long id, string teamName,string name)
    {

        // The indexer on m_LineshipDic assumes a ship exists for every line in m_LineDic, as
        // CreateShipObj registers one when the line is created.
        if (m_LineDic.ContainsKey(id) && m_LineshipDic[m_LineDic[id]].transform.Find("zidan") != null)
        {
            return;
        }
        m_SelectShipID = -1;
        //查找数据;
        for (int i = 0; i < m_Data.mapLineData.Count; ++i)
        {
            if (m_Data.mapLineData[i].id == id && m_LineDic.ContainsKey(id))
            {
                int findLineIndex = i;
                // refreshObjDetailInfo2 receives the list index along with the id, so it runs
                // before the list can change.
                refreshObjDetailInfo2(id, findLineIndex, teamName, name, m_Data.mapLineData[findLineIndex].state);
                break;
            }
        }
        m_SelectShipID = id;
        m_LightChoosen.SetActive(false);
    }
                                                  
    //添加动态鼠标点击区域;
  
    void CreateShipObj(GameObject parent, string name,int cnt,int action)
    {
        GameObject shipUIObj = new GameObject();
        shipUIObj.name = parent.name;
        //更新父节点对应列表;
        shipUIObj.transform.parent = parent.transform;
        shipUIObj.transform.localScale = new Vector3(1f, 1f, 1f);
        // The line object is rotated so its height runs along the path, and this 90° turns the
        // holder's content back across that frame.
        shipUIObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
        shipUIObj.transform.localPosition = new Vector3(0, 0, 0);
        shipUIObj.SetActive(true);
        // A second call for the same line replaces the dictionary entry rather than failing on a
        // duplicate key.
        if (!m_LineshipDic.ContainsKey(parent))
        {
            m_LineshipDic.Add(parent, shipUIObj);
        }
        else
        {
            m_LineshipDic[parent] = shipUIObj;
        }
        // Clones this UI's own "mapdikuai" template so the ship gets the same label layout as map
        // tiles, with flags, markers and labels hidden below.
        GameObject mapDiKuai = GameObject.Instantiate(this.transform.Find("mapdikuai").gameObject) as GameObject;
        mapDiKuai.name = "mapdikuai";
        mapDiKuai.transform.parent = shipUIObj.transform;
        mapDiKuai.transform.localScale = new Vector3(1f, 1f, 1f);
        mapDiKuai.transform.localPosition = new Vector3(0, 0, 0);
        // The tile art is made almost fully transparent, leaving the clone mainly as a click area.
        mapDiKuai.transform.Find("mapdikuai").GetComponent<UISprite>().alpha = 0.01f;
        mapDiKuai.transform.Find("hundunxiaoguo").gameObject.SetActive(false);
        mapDiKuai.transform.Find("hongqi").gameObject.SetActive(false);
        mapDiKuai.transform.Find("lanqi").gameObject.SetActive(false);
        mapDiKuai.transform.Find("jiaobiao").gameObject.SetActive(false);
        mapDiKuai.transform.Find("mapdikuai").GetComponent<UIWidget>().depth += 1;
        mapDiKuai.transform.Find("aaa/neir1ong1").GetComponent<UIWidget>().depth += 1;
        mapDiKuai.transform.Find("aaa/neir1ong1").GetComponent<UILabel>().text = name;
        mapDiKuai.transform.Find("aaa/huobi_di1").gameObject.SetActive(false);
        mapDiKuai.transform.Find("aaa/neir1ong1").gameObject.SetActive(false);
        mapDiKuai.transform.Find("aaa/neir1ong2").gameObject.SetActive(false);
        mapDiKuai.transform.Find("lmqi").gameObject.SetActive(false);
        mapDiKuai.SetActive(true);
        BoxCollider bc = mapDiKuai.AddComponent<BoxCollider>();
        // A 128 by 128 collider, one tile in size, catches the clicks for the NGUI listener.
        bc.size = new Vector3(128, 128, 1f);
        UIEventListener.Get(mapDiKuai).onClick = (UIEventListener.VoidDelegate)delegate(GameObject _obj)
        {
            mapDiKuai.transform.Find("aaa/huobi_di1").gameObject.SetActive(true);
            mapDiKuai.transform.Find("aaa/neir1ong1").gameObject.SetActive(true);

            // _obj is the clone, its parent is the ship holder, and the holder's name is the line
            // id set above.
            long id = long.Parse(_obj.transform.parent.name);
            List<long> ll = new List<long>();
            ll.Add(id);
            // Fetches the line's details from the server; the callback picks the list entry whose
            // id matches the returned teamId, and passes that entry's name and the attacker's name
            // to SelectTeam.
            StartCoroutine(NetCmd.GetLineInfo(ll, new Action<List<LineDetailInfo>>((List<LineDetailInfo> obj) =>
            {
                if (obj.Count > 0)
                {
                    for (int i = 0; i < m_Data.mapLineData.Count; ++i)
                    {
                        if (m_Data.mapLineData[i].id == obj[0].teamId)
                        {
                            SelectTeam(id, m_Data.mapLineData[i].name, obj[0].atkerName);
                            break;
                        }
                    }
                }
            })));
        };
        // The ship sprite is drawn one depth above the line sprite, and CreateOneShip adds one
        // more.
        CreateOneShip(parent, shipUIObj, new Vector3(0, 0, 0), new Vector3(0.5f, 0.5f, 0.5f),(parent.GetComponent<UIWidget>().depth) + 1,action);
    }

    /// <summary>
    /// Adds the "ship" sprite under obj and chooses the icon prefix from the action; every action
    /// not listed uses "atk".
    /// </summary>
    void CreateOneShip(GameObject road, GameObject obj, Vector3 pos, Vector3 scale, int depth,int action)
    {
        GameObject compent = new GameObject();
        compent.name = "ship";
        compent.transform.parent = obj.transform;
        compent.transform.localScale = scale;
        compent.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        compent.transform.localPosition = pos;
        UISprite sp = compent.AddComponent<UISprite>();
        sp.width = 128;
        sp.height = 128;
        sp.atlas = UIFactory.GetStaticObj("feijiIcon").GetComponent<UIAtlas>();
        sp.depth = depth+1;
        string str = string.Empty;
        if (action == (int)emActionType.move)
        {
            str = "yunshu";
        }
        else if (action == (int)emActionType.collect)
        {
            str = "caiji";
        }
        else if (action == (int)emActionType.recycle)
        {
            str = "huishou";
        }
        else if (action == (int)emActionType.reconnaissance)
        {
            str = "zhencha";
        }
        else
        {
            str = "atk";
        }
        // Frame 1 is set now; RefreshShipSprName alternates frames 1 and 2 afterwards.
        compent.GetComponent<UISprite>().spriteName = str +  "1";

        // road.name holds the line id, which lets the coroutine stop when the line is removed.
        StartCoroutine(RefreshShipSprName(long.Parse(road.name), sp.gameObject, str));
    }
    //更新飞机坐标//;
    void RefreshShipObj(GameObject lineObj, long endtime, int secs, Vector3 pos, float height, bool isPlayAnim)
    {
        // While the "zidan" child exists, the ship is left where it is. This indexer needs the
        // ship to be registered already.
        if (m_LineshipDic[lineObj].transform.Find("zidan") != null)
        {
            return;
        }
        if (m_LineshipDic.ContainsKey(lineObj))
        {
            m_LineshipDic[lineObj].transform.localScale = new Vector3(lineObj.transform.localScale.x, 1, 1);
            // GetSpanTime3 is compared with secs * 1000, so it appears to count milliseconds.
            int span = TimeTools.GetSpanTime3(endtime);
            // Local y along the line, from -height/2 at departure to +height/2 on arrival.
            // Example: height 400, secs 10, 5000 ms left gives y 0, the midpoint.
            float yy = height * 1.0f / 2f - (float)span / (secs * 1000f) * height;
            if (isPlayAnim)
            {
                // Within one tile (128 px) of the end the attack animation starts once, and the
                // ship stops 128 px short of the end.
                if (height/2 - yy < 128)
                {
                    if (m_LineshipDic[lineObj].transform.Find("zidan") == null)
                    {
                        // The coroutine runs on a MonoBehaviour of the ship holder if it has one,
                        // otherwise on this UI.
                        MonoBehaviour mo = m_LineshipDic[lineObj].GetComponent<MonoBehaviour>();
                        if (mo == null)
                        {
                            mo = this;
                        }
                        mo.StartCoroutine(PlayAtkAnim(m_LineshipDic[lineObj].transform));
                    }

                    yy = height / 2f - 128;
                }
            }
            // The line object sits at the visible segment's midpoint, but progress is measured on
            // the full line. The line is moved to the full midpoint, the ship's world position is
            // read, and then the line is put back.
            Vector3 vv = lineObj.transform.localPosition;
            lineObj.transform.localPosition = pos;
            m_LineshipDic[lineObj].transform.localPosition = new Vector3(0, yy, m_LineshipDic[lineObj].transform.localPosition.z);
            Vector3 offset = m_LineshipDic[lineObj].transform.position;
            lineObj.transform.localPosition = vv;
            // Writing the world position keeps the ship at its true point on the full path even
            // when part of the line is clipped.
            m_LineshipDic[lineObj].transform.position = offset;
        }
    }

    /// <summary>
    /// Alternates the ship sprite between frames 1 and 2 every 5 ticks (m_Ticks 0-4 shows 1, 5-9
    /// shows 2). It stops once the line or its ship is gone from the dictionaries.
    /// </summary>
    IEnumerator RefreshShipSprName(long id, GameObject obj, string sname)
    {
        while (m_LineDic.ContainsKey(id) && m_LineshipDic.ContainsKey(m_LineDic[id]))
        {
            obj.GetComponent<UISprite>().spriteName = sname + ((m_Ticks / 5) % 2 + 1).ToString();
            yield return null;
        }
    }

    /// <summary>
    /// Shows the main island's time to next population recovery, only while population is below its
    /// total; the span is divided by 10 to give seconds.
    /// </summary>
    void refreshpopTime()
    {
        int ptime = TimeTools.GetSpanTime(PlayerData.IslandList[PlayerData.MainLandIndex].popRefreshDate);
        if (PlayerData.IslandList[PlayerData.MainLandIndex].popNow < PlayerData.GetPeopleAll(PlayerData.IslandList[PlayerData.MainLandIndex].id))
        {
            transform.Find("dingbu/renkou/rktips/huifuirenkou").GetComponent<UILabel>().text =
                string.Format(GameLocalData.GetLocalText("popfreshtime"), UITool.ChangeSecToTime(ptime / 10));
        }
        else {
            transform.Find("dingbu/renkou/rktips/huifuirenkou").GetComponent<UILabel>().text = string.Empty;
        }
    }

  
    /// <summary>
    /// Fills the stamina tooltip: the recovery countdown while below the maximum, the time to the
    /// daily reset, and the uses today against the VIP limit.
    /// </summary>
    void refreshTiliTime()
    {
        int ptime = TimeTools.GetSpanTime(PlayerData.RoleInfo.tiliRefresh);
        transform.Find("dingbu/tili/tips/huifutime2").gameObject.SetActive(false);
        if (PlayerData.GetTili() < PlayerData.GetTiliMax())
        {
             transform.Find("dingbu/tili/tips/huifutime1").GetComponent<UILabel>().text =
            string.Format(GameLocalData.GetLocalText("tilirefreshtime"), UITool.ChangeSecToTime(ptime / 10));
        }
        else {
            transform.Find("dingbu/tili/tips/huifutime1").GetComponent<UILabel>().text = string.Empty;
        }
        // Next day time minus server time, divided by 1000 to turn milliseconds into seconds.
        transform.Find("dingbu/tili/tips/chongzhi").GetComponent<UILabel>().text
         = string.Format(GameLocalData.GetLocalText("tiliResettimes"), UITool.ChangeSecToTime((int)(TimeTools.GetNextDayTime() - ServerData.SystemTime) / 1000));

        VipDB vd = GameLocalData.GetVipDBByLv(PlayerData.VipInfo.lv);
        string name = string.Empty;
        // A VIP PhysicalTime of 99999 or more is shown as the "usetilimax" text instead of a
        // number.
        if (vd.PhysicalTime >= 99999)
        {
            name = GameLocalData.GetLocalText("usetilimax");
        }
        else {
            name = vd.PhysicalTime.ToString();
        }
        transform.Find("dingbu/tili/tips/buchong").GetComponent<UILabel>().text =
            string.Format(GameLocalData.GetLocalText("usetilitimes"), PlayerData.RoleInfo.tiliusercount + "/" + name);
    }
    #endregion


    #region 播放动画
    /// <summary>
    /// Shows the attack sprite named "zidan" on the ship holder p for a number of frames taken from
    /// resource 91004, then destroys it. While it exists, RefreshShipObj and SelectTeam do nothing
    /// for that ship.
    /// </summary>
    IEnumerator PlayAtkAnim(Transform p)
    {
        ResourcesDB rdb = GameLocalData.GetIconPathByID(91004);

        GameObject zidanObj = new GameObject();
        zidanObj.name = "zidan";
        UISprite spr = zidanObj.AddComponent<UISprite>();
        spr.width = 160;
        spr.height = 64;
        spr.pivot = UIWidget.Pivot.Left;
        // Drawn above the ship sprite, which must already exist under p as "ship".
        spr.depth = p.Find("ship").GetComponent<UISprite>().depth + 1;
        UITool.ChangeSprIcon(spr, 91004);
        zidanObj.transform.parent = p;
        zidanObj.transform.localScale = new Vector3(1f, 1f, 1f);
        zidanObj.transform.localPosition = new Vector3(0, 0, 0);
        zidanObj.transform.localEulerAngles = new Vector3(0, 0, 0);
        // Waits (Icon1 * 2) * (speed * 2) frames in total; the counts come from the resource entry
        // for 91004.
        for (int i = 0; i < rdb.Icon1 * 2; ++i)
        {           
            for (int j = 0; j < rdb.speed * 2; ++j)
            {
                yield return null;
            }
        }
         Destroy(zidanObj);
        
    }
    #endregion

    /// <summary>
    /// Pushes this UI as the last UI, then opens chat in the bottom frame with id 15. A remembered
    /// CurPage is reused; otherwise page 3 is used without alliance info and page 2 with it.
    /// </summary>
    static void OnClickChat(GameObject cObj)
    {
        UITool.AddLastUI<UI_ExpeditionMain>(null);
        UI_Bottom bottom = UIFactory.FindUI<UI_Bottom>();
        // Each CreateFrame call gets a close callback that closes bottom frame 15.
        bottom.Init(15, () =>
        {
            if (UI_MainChat.CurPage == -1)
            {
                if (PlayerData.MyAlliance == null || PlayerData.MyAlliance.info == null)
                {
                    UI_MainChat.CreateFrame(1, ServerData.SystemTime, 3, () =>
                    {
                        UIFactory.FindUI<UI_Bottom>().closeCurFrame(15);
                    });
                }
                else
                {
                    UI_MainChat.CreateFrame(1, ServerData.SystemTime, 2, () =>
                    {
                        UIFactory.FindUI<UI_Bottom>().closeCurFrame(15);
                    });
                }
            }
            else
            {
                UI_MainChat.CreateFrame(1, ServerData.SystemTime, UI_MainChat.CurPage, () =>
                {
                    UIFactory.FindUI<UI_Bottom>().closeCurFrame(15);
                });
            }
        });
    }

    static void OnGetLineInfoEmpty(List<LineDetailInfo> obj)
    {
    }
}
