/*
 * Builds and shows the pop-up detail panel for a tapped map tile, cloned from the "dianji"
 * template child and kept in m_ObjDetail until CloseDetailPage removes it. refreshObjDetailInfo
 * picks one info layout from the tile's creature type and its attached iInfo, rInfo or yInfo data.
 * Some layouts fill in later through NetCmd.GetPointDetailInfo callbacks. The method then wires
 * the favourite toggle and up to four action buttons, whose click handlers read the tile
 * coordinates and action id back from GameObject names. Countdown coroutines run on a
 * CoroutineHost added to the panel itself, so they stop when the panel is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class UI_ExpeditionMain : MonoBehaviour
{
    private void refreshObjDetailInfo(MapInfo info, GameObject mapobj)
    {
        // Tiles are keyed as x * 1000 + y (x = 12, y = 34 gives 12034); tapping the tile that is
        // already open leaves the existing panel as it is.
        if (m_CutSelectIndex == info.x * 1000 + info.y)
        {
            return;
        }
        // The previous panel must be closed before m_ObjDetail is overwritten; otherwise the old
        // clone would lose its only reference and stay on screen.
        CloseDetailPage();
        m_CutSelectIndex = info.x * 1000 + info.y;
        m_ObjDetail = Instantiate(transform.Find("dianji").gameObject) as GameObject;
        // The "x_y" name is load-bearing: the favourite and action click handlers walk up to this
        // object and read its name to find the tile again.
        m_ObjDetail.name = info.x + "_" + info.y;
        m_ObjDetail.transform.parent = mapobj.transform.parent;
        m_ObjDetail.transform.localScale = new Vector3(1f, 1f, 1f);
        Vector3 localPosition = transform.Find("dianji").localPosition;
        // Takes the tapped tile's world position first, then shifts the local position back by the
        // x offset of "mapdikuai" and adds the template's own local y.
        m_ObjDetail.transform.position = mapobj.transform.position;
        m_ObjDetail.transform.localPosition += new Vector3(-base.transform.Find("mapdikuai").localPosition.x, localPosition.y, 0f);
        m_ObjDetail.SetActive(true);
        m_ObjDetail.transform.Find("zuobiao/zuobiao").GetComponent<UILabel>().text = "X:" + info.x + " Y: " + info.y;
        CreatureDB creatureDBByID = GameLocalData.GetCreatureDBByID(info.templateId);
        // Creature types 3 and 6 use the JungleTimes row for this template, so the panel can be
        // filled immediately from local data.
        if (creatureDBByID != null && (creatureDBByID.Type == 3 || creatureDBByID.Type == 6))
        {
            m_ObjDetail.transform.Find("caidan/xinxi").gameObject.SetActive(true);
            JungleTimesDB jungleTimes = GameLocalData.GetJungleTimes(info.templateId);
            // An empty UseItemId selects the "wurencaiji" layout, which shows only the stamina
            // cost; otherwise "chakanwj" also shows an item cost.
            if (jungleTimes.UseItemId == string.Empty)
            {
                m_ObjDetail.transform.Find("caidan/xinxi/wurencaiji").gameObject.SetActive(true);
                m_ObjDetail.transform.Find("caidan/xinxi/chakanwj").gameObject.SetActive(false);
                m_ObjDetail.transform.Find("caidan/xinxi/zijicaiji").gameObject.SetActive(false);
                m_ObjDetail.transform.Find("caidan/xinxi/bierencaiji").gameObject.SetActive(false);
                UITool.ChangeSprIcon(m_ObjDetail.transform.Find("caidan/xinxi/wurencaiji/ziyuantu").GetComponent<UISprite>(), GameLocalData.GetTypedefDBByID(GameLocalData.TiliId).icon);
                // The displayed cost is the table value passed through PlayerData.GetTrueNumByBuff
                // with the AddtiliCost buff for the player's mother island, not the raw
                // PhysicalCapacity.
                m_ObjDetail.transform.Find("caidan/xinxi/wurencaiji/xxnr3").GetComponent<UILabel>().text = PlayerData.GetTrueNumByBuff(jungleTimes.PhysicalCapacity, GameLocalData.BUFFTYPE.AddtiliCost, PlayerData.GetMotherIslandID(), false).ToString();
            }
            else
            {
                m_ObjDetail.transform.Find("caidan/xinxi/wurencaiji").gameObject.SetActive(false);
                m_ObjDetail.transform.Find("caidan/xinxi/chakanwj").gameObject.SetActive(true);
                m_ObjDetail.transform.Find("caidan/xinxi/zijicaiji").gameObject.SetActive(false);
                m_ObjDetail.transform.Find("caidan/xinxi/bierencaiji").gameObject.SetActive(false);
                UITool.ChangeSprIcon(m_ObjDetail.transform.Find("caidan/xinxi/chakanwj/zdltb").GetComponent<UISprite>(), GameLocalData.GetTypedefDBByID(GameLocalData.TiliId).icon);
                m_ObjDetail.transform.Find("caidan/xinxi/chakanwj/xxnr1").GetComponent<UILabel>().text = PlayerData.GetTrueNumByBuff(jungleTimes.PhysicalCapacity, GameLocalData.BUFFTYPE.AddtiliCost, PlayerData.GetMotherIslandID(), false).ToString();
                // UseItemId is read as "itemId|count": for "501|3" the icon comes from item 501
                // and the label shows "3" verbatim.
                string[] itemParts = jungleTimes.UseItemId.Split(new char[]
                {
                    '|'
                });
                UITool.ChangeSprIcon(m_ObjDetail.transform.Find("caidan/xinxi/chakanwj/gongxun").GetComponent<UISprite>(), GameLocalData.GetItemDBByID(int.Parse(itemParts[0])).Icon1);
                m_ObjDetail.transform.Find("caidan/xinxi/chakanwj/xxnr2").GetComponent<UILabel>().text = itemParts[1];
            }
        }
        else if (info.iInfo != null)
        {
            // Tiles with iInfo reuse the "chakanwj" layout, showing fightP in xxnr1 and honorP in
            // xxnr2.
            m_ObjDetail.transform.Find("caidan/xinxi").gameObject.SetActive(true);
            m_ObjDetail.transform.Find("caidan/xinxi/wurencaiji").gameObject.SetActive(false);
            m_ObjDetail.transform.Find("caidan/xinxi/chakanwj").gameObject.SetActive(true);
            m_ObjDetail.transform.Find("caidan/xinxi/zijicaiji").gameObject.SetActive(false);
            m_ObjDetail.transform.Find("caidan/xinxi/bierencaiji").gameObject.SetActive(false);
            m_ObjDetail.transform.Find("caidan/xinxi/chakanwj/xxnr1").GetComponent<UILabel>().text = info.iInfo.fightP.ToString();
            m_ObjDetail.transform.Find("caidan/xinxi/chakanwj/xxnr2").GetComponent<UILabel>().text = info.iInfo.honorP.ToString();
        }
        else if (info.rInfo != null)
        {
            m_ObjDetail.transform.Find("caidan/xinxi").gameObject.SetActive(true);
            // A positive roleId selects the "bierencaiji" layout, whose text arrives only after
            // the point detail request returns.
            if (info.rInfo.roleId > 0L)
            {
                m_ObjDetail.transform.Find("caidan/xinxi/wurencaiji").gameObject.SetActive(false);
                m_ObjDetail.transform.Find("caidan/xinxi/chakanwj").gameObject.SetActive(false);
                m_ObjDetail.transform.Find("caidan/xinxi/zijicaiji").gameObject.SetActive(false);
                m_ObjDetail.transform.Find("caidan/xinxi/bierencaiji").gameObject.SetActive(true);
                CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetPointDetailInfo(info.id, delegate(string name, long begintime, long endtime, int cnt)
                {
                    // The returned name is split as "name|rate"; the first part is shown and the
                    // second is used as the per-tick rate.
                    string[] nameParts = name.Split(new char[]
                    {
                        '|'
                    });
                    m_ObjDetail.transform.Find("caidan/xinxi/bierencaiji/xxnr1").GetComponent<UILabel>().text = nameParts[0];
                    int spanTime = TimeTools.GetSpanTime(begintime);
                    // Extrapolates the count from the value the server reports: cnt 100, a span of
                    // 50 and a rate of 2 give 100 + 50 * 2 / 10 = 110.
                    cnt = (int)((float)cnt + (float)spanTime * float.Parse(nameParts[1]) / 10f);
                    m_ObjDetail.transform.Find("caidan/xinxi/bierencaiji/xxnr2").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("caijizhong"), cnt);
                    // The countdown runs on a CoroutineHost attached to the panel so that
                    // destroying the panel also stops the updates to its label.
                    MonoBehaviour monoBehaviour = m_ObjDetail.AddComponent<CoroutineHost>();
                    monoBehaviour.StartCoroutine(refreshDetailInfo(m_ObjDetail.transform.Find("caidan/xinxi/bierencaiji/xxnr2").GetComponent<UILabel>(), cnt, float.Parse(nameParts[1])));
                }));
            }
            else
            {
                m_ObjDetail.transform.Find("caidan/xinxi/wurencaiji").gameObject.SetActive(true);
                m_ObjDetail.transform.Find("caidan/xinxi/chakanwj").gameObject.SetActive(false);
                m_ObjDetail.transform.Find("caidan/xinxi/zijicaiji").gameObject.SetActive(false);
                m_ObjDetail.transform.Find("caidan/xinxi/bierencaiji").gameObject.SetActive(false);
                // With no roleId, the request supplies the count shown in xxnr3, and the icon
                // comes from the first '|' part of the gather value for the creature's GroupId.
                CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetPointDetailInfo(info.id, delegate(string name, long begintime, long endtime, int cnt)
                {
                    GatherDB gatherDBByID = GameLocalData.GetGatherDBByID(creatureDBByID.GroupId);
                    string[] gatherParts = gatherDBByID.value.Split(new char[]
                    {
                        '|'
                    });
                    m_ObjDetail.transform.Find("caidan/xinxi/wurencaiji/xxnr3").GetComponent<UILabel>().text = cnt.ToString();
                    UITool.ChangeSprIcon(m_ObjDetail.transform.Find("caidan/xinxi/wurencaiji/ziyuantu").GetComponent<UISprite>(), GameLocalData.GetTypedefDBByID(int.Parse(gatherParts[0])).icon);
                }));
            }
        }
        else
        {
            // Type 5 asks the server for the point's end time and shows a countdown built from the
            // span to it divided by 10.
            if (creatureDBByID != null && creatureDBByID.Type == 5)
            {
                m_ObjDetail.transform.Find("caidan/xinxi").gameObject.SetActive(true);
                m_ObjDetail.transform.Find("caidan/xinxi/wurencaiji").gameObject.SetActive(true);
                m_ObjDetail.transform.Find("caidan/xinxi/chakanwj").gameObject.SetActive(false);
                m_ObjDetail.transform.Find("caidan/xinxi/zijicaiji").gameObject.SetActive(false);
                m_ObjDetail.transform.Find("caidan/xinxi/bierencaiji").gameObject.SetActive(false);
                CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetPointDetailInfo(info.id, delegate(string name, long begintime, long endtime, int cnt)
                {
                    UITool.ChangeSprIcon(m_ObjDetail.transform.Find("caidan/xinxi/wurencaiji/ziyuantu").GetComponent<UISprite>(), GameLocalData.GetTypedefDBByID(1002).icon);
                    MonoBehaviour monoBehaviour = m_ObjDetail.AddComponent<CoroutineHost>();
                    // The divided span is formatted once here so the label is filled before
                    // refreshShipTime takes over on the next update.
                    int num = TimeTools.GetSpanTime(endtime) / 10;
                    m_ObjDetail.transform.Find("caidan/xinxi/wurencaiji/xxnr3").GetComponent<UILabel>().text = UITool.ChangeSecToTime(num);
                    monoBehaviour.StartCoroutine(refreshShipTime(m_ObjDetail.transform.Find("caidan/xinxi/wurencaiji/xxnr3").GetComponent<UILabel>(), num));
                }));
            }
            else if (creatureDBByID != null && creatureDBByID.Type == 16)
            {
                m_ObjDetail.transform.Find("caidan/xinxi").gameObject.SetActive(true);
                m_ObjDetail.transform.Find("caidan/xinxi/wurencaiji").gameObject.SetActive(false);
                m_ObjDetail.transform.Find("caidan/xinxi/zijicaiji").gameObject.SetActive(false);
                // Creature 8006 hides both the "chakanwj" info and the "jishucaidananniu" menu,
                // and shows only the "Notyetopen" text; the chakanwj labels below are still filled
                // but stay hidden.
                if (creatureDBByID.Id != 8006)
                {
                    m_ObjDetail.transform.Find("caidan/xinxi/chakanwj").gameObject.SetActive(true);
                }
                else
                {
                    m_ObjDetail.transform.Find("caidan/xinxi/chakanwj").gameObject.SetActive(false);
                    m_ObjDetail.transform.Find("caidan/jishucaidananniu").gameObject.SetActive(false);
                    m_ObjDetail.transform.Find("caidan/xinxi/zijicaiji").gameObject.SetActive(true);
                    m_ObjDetail.transform.Find("caidan/xinxi/zijicaiji/xxnr3").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Notyetopen");
                }
                m_ObjDetail.transform.Find("caidan/xinxi/bierencaiji").gameObject.SetActive(false);
                m_ObjDetail.transform.Find("caidan/xinxi/chakanwj/gongxun").gameObject.SetActive(false);
                // yInfo.status 1 shows the "hepingzhuangtai" state with icon 1003; any other
                // status uses icon 1004, and the label text depends on whether yInfo.roleId is 0.
                if (info.yInfo.status == 1)
                {
                    UITool.ChangeSprIcon(m_ObjDetail.transform.Find("caidan/xinxi/chakanwj/zdltb").GetComponent<UISprite>(), 1003);
                    m_ObjDetail.transform.Find("caidan/xinxi/chakanwj/xxnr1").GetComponent<UILabel>().text = GameLocalData.GetLocalText("hepingzhuangtai");
                    m_ObjDetail.transform.Find("caidan/xinxi/chakanwj/xxnr2").gameObject.SetActive(true);
                    // Both status branches count down to yInfo.endTime in the same way, using span
                    // / 10 and refreshShipTime on a host attached to the panel.
                    int num2 = TimeTools.GetSpanTime(info.yInfo.endTime) / 10;
                    m_ObjDetail.transform.Find("caidan/xinxi/chakanwj/xxnr2").GetComponent<UILabel>().text = UITool.ChangeSecToTime(num2);
                    MonoBehaviour monoBehaviour = m_ObjDetail.AddComponent<CoroutineHost>();
                    monoBehaviour.StartCoroutine(refreshShipTime(m_ObjDetail.transform.Find("caidan/xinxi/chakanwj/xxnr2").GetComponent<UILabel>(), num2));
                }
                else
                {
                    UITool.ChangeSprIcon(m_ObjDetail.transform.Find("caidan/xinxi/chakanwj/zdltb").GetComponent<UISprite>(), 1004);
                    if (info.yInfo.roleId == 0L)
                    {
                        m_ObjDetail.transform.Find("caidan/xinxi/chakanwj/xxnr1").GetComponent<UILabel>().text = GameLocalData.GetLocalText("zhengduozhuangtai");
                    }
                    else
                    {
                        m_ObjDetail.transform.Find("caidan/xinxi/chakanwj/xxnr1").GetComponent<UILabel>().text = GameLocalData.GetLocalText("zhanlingzhuangtai");
                    }
                    m_ObjDetail.transform.Find("caidan/xinxi/chakanwj/xxnr2").gameObject.SetActive(true);
                    int num3 = TimeTools.GetSpanTime(info.yInfo.endTime) / 10;
                    m_ObjDetail.transform.Find("caidan/xinxi/chakanwj/xxnr2").GetComponent<UILabel>().text = UITool.ChangeSecToTime(num3);
                    MonoBehaviour monoBehaviour2 = m_ObjDetail.AddComponent<CoroutineHost>();
                    monoBehaviour2.StartCoroutine(refreshShipTime(m_ObjDetail.transform.Find("caidan/xinxi/chakanwj/xxnr2").GetComponent<UILabel>(), num3));
                }
            }
            else if (creatureDBByID != null && creatureDBByID.Type == 2)
            {
                // Type 2 shows only the "cannotmovein" message in the "zijicaiji" layout.
                m_ObjDetail.transform.Find("caidan/xinxi").gameObject.SetActive(true);
                m_ObjDetail.transform.Find("caidan/xinxi/wurencaiji").gameObject.SetActive(false);
                m_ObjDetail.transform.Find("caidan/xinxi/chakanwj").gameObject.SetActive(false);
                m_ObjDetail.transform.Find("caidan/xinxi/zijicaiji").gameObject.SetActive(true);
                m_ObjDetail.transform.Find("caidan/xinxi/bierencaiji").gameObject.SetActive(false);
                m_ObjDetail.transform.Find("caidan/xinxi/zijicaiji/xxnr3").GetComponent<UILabel>().text = GameLocalData.GetLocalText("cannotmovein");
            }
            else
            {
                // For any other tile, the panel checks whether the coordinates fall inside one of
                // the m_MapSpec areas.
                bool flag = false;
                for (int i = 0; i < m_MapSpec.Count; i++)
                {
                    // Each Area is read as "minX|maxX|minY|maxY" with inclusive bounds: with
                    // "10|20|5|15", tile (12, 7) matches and (21, 7) does not. The first match
                    // ends the search.
                    string[] area = m_MapSpec[i].Area.Split(new char[]
                    {
                        '|'
                    });
                    if (info.x >= int.Parse(area[0]) && info.x <= int.Parse(area[1]) && info.y >= int.Parse(area[2]) && info.y <= int.Parse(area[3]))
                    {
                        flag = true;
                        break;
                    }
                }
                if (flag)
                {
                    m_ObjDetail.transform.Find("caidan/xinxi").gameObject.SetActive(true);
                    m_ObjDetail.transform.Find("caidan/xinxi/wurencaiji").gameObject.SetActive(false);
                    m_ObjDetail.transform.Find("caidan/xinxi/chakanwj").gameObject.SetActive(false);
                    m_ObjDetail.transform.Find("caidan/xinxi/zijicaiji").gameObject.SetActive(false);
                    m_ObjDetail.transform.Find("caidan/xinxi/bierencaiji").gameObject.SetActive(true);
                    m_ObjDetail.transform.Find("caidan/xinxi/bierencaiji/xxnr1").GetComponent<UILabel>().text = GameLocalData.GetLocalText("areanotice1");
                    m_ObjDetail.transform.Find("caidan/xinxi/bierencaiji/xxnr2").GetComponent<UILabel>().text = GameLocalData.GetLocalText("areanotice2");
                }
                else
                {
                    // Outside every area there is nothing to show, so the whole "xinxi" block is
                    // hidden.
                    m_ObjDetail.transform.Find("caidan/xinxi").gameObject.SetActive(false);
                }
            }
        }
        // Sets the favourite icon pair from the player's current collect list, so "yishoucang" and
        // "shoucang1" are never both visible.
        if (PlayerData.PointIsCollect(info.x, info.y))
        {
            m_ObjDetail.transform.Find("zuobiao/yishoucang").gameObject.SetActive(true);
            m_ObjDetail.transform.Find("zuobiao/shoucang1").gameObject.SetActive(false);
        }
        else
        {
            m_ObjDetail.transform.Find("zuobiao/yishoucang").gameObject.SetActive(false);
            m_ObjDetail.transform.Find("zuobiao/shoucang1").gameObject.SetActive(true);
        }
        // The handler reads the tile from the panel's "x_y" name, two levels above the clicked
        // object, and looks it up in m_MapInfoList instead of capturing info.
        UIEventListener.Get(m_ObjDetail.transform.Find("zuobiao/shoucnagkuang").gameObject).onClick = delegate(GameObject _obj)
        {
            int _index = -1;
            for (int k = 0; k < m_MapInfoList.Count; k++)
            {
                if (m_MapInfoList[k].x + "_" + m_MapInfoList[k].y == _obj.transform.parent.parent.name)
                {
                    _index = k;
                    break;
                }
            }
            // For a tile already collected, the icons and the local collect list change only in
            // the DelShoucang callback, after the server call completes.
            if (_index >= 0 && PlayerData.PointIsCollect(m_MapInfoList[_index].x, m_MapInfoList[_index].y))
            {
                StartCoroutine(NetCmd.DelShoucang(m_MapInfoList[_index].x, m_MapInfoList[_index].y, delegate
                {
                    m_ObjDetail.transform.Find("zuobiao/yishoucang").gameObject.SetActive(false);
                    m_ObjDetail.transform.Find("zuobiao/shoucang1").gameObject.SetActive(true);
                    PlayerData.RemoveCollectPoint(m_MapInfoList[_index].x, m_MapInfoList[_index].y);
                }));
            }
            else
            {
                // New favourites are limited by the "Collection" setting. At the limit, the
                // "CollectMax" hint is shown instead of the collect dialog.
                if (PlayerData.CollectPointList.Count < int.Parse(GameLocalData.GetSettingDBByParam("Collection").Value))
                {
                    string text = string.Empty;
                    // The default label is the island name, prefixed with "[guildName]" when
                    // guildID is positive. A tile with no island uses "C_kongdi" for templateId 0,
                    // or otherwise the creature's localised name.
                    if (m_MapInfoList[_index].iInfo != null)
                    {
                        text = m_MapInfoList[_index].iInfo.name;
                        if (m_MapInfoList[_index].iInfo.guildID > 0L)
                        {
                            text = "[" + m_MapInfoList[_index].iInfo.guildName + "]" + m_MapInfoList[_index].iInfo.name;
                        }
                    }
                    else
                    {
                        if (m_MapInfoList[_index].templateId == 0)
                        {
                            text = GameLocalData.GetLocalText("C_kongdi");
                        }
                        else
                        {
                            text = GameLocalData.GetLocalText(GameLocalData.GetCreatureDBByID(m_MapInfoList[_index].templateId).Name);
                        }
                    }
                    UI_Collect2.CreateCollect(m_MapInfoList[_index].x, m_MapInfoList[_index].y, text);
                }
                else
                {
                    UI_Tips.MessageHint(base.gameObject, GameLocalData.GetLocalText("CollectMax"));
                }
            }
        };
        // The parity of the action count picks the menu: an even count uses "caidananniu", an odd
        // count uses "jishucaidananniu". The chosen one is the parent of the pos slots filled
        // below.
        List<int> actionListByMapPointInfo = GameLocalData.GetActionListByMapPointInfo(info, true);
        GameObject gameObject = null;
        if (actionListByMapPointInfo.Count % 2 == 0)
        {
            // Creature 8006 keeps the even menu hidden, but the object is still captured so the
            // slot loop has a parent to work with.
            if (creatureDBByID == null || creatureDBByID.Id != 8006)
            {
                m_ObjDetail.transform.Find("caidan/caidananniu").gameObject.SetActive(true);
            }
            else
            {
                m_ObjDetail.transform.Find("caidan/caidananniu").gameObject.SetActive(false);
            }
            m_ObjDetail.transform.Find("caidan/jishucaidananniu").gameObject.SetActive(false);
            gameObject = m_ObjDetail.transform.Find("caidan/caidananniu").gameObject;
        }
        else
        {
            m_ObjDetail.transform.Find("caidan/caidananniu").gameObject.SetActive(false);
            if (creatureDBByID != null && creatureDBByID.Id == 8006)
            {
                m_ObjDetail.transform.Find("caidan/jishucaidananniu").gameObject.SetActive(false);
            }
            else
            {
                m_ObjDetail.transform.Find("caidan/jishucaidananniu").gameObject.SetActive(true);
            }
            gameObject = m_ObjDetail.transform.Find("caidan/jishucaidananniu").gameObject;
        }
        // Obstacle templates hide all four slots in advance. For other tiles, an empty action list
        // hides the whole "caidan" menu.
        if (info.templateId == GameLocalData.ZhangaiID || info.templateId == GameLocalData.ZhangaiID2)
        {
            for (int j = 0; j < 4; j++)
            {
                if (gameObject.transform.Find("pos" + (j + 1).ToString()) != null)
                {
                    gameObject.transform.Find("pos" + (j + 1).ToString()).gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (actionListByMapPointInfo.Count == 0)
            {
                m_ObjDetail.transform.Find("caidan").gameObject.SetActive(false);
            }
        }
        // Only the first four actions get a slot; any slot past the list length is hidden, so a
        // list of 2 shows pos1 and pos2 and hides pos3 and pos4.
        for (int j = 0; j < 4; j++)
        {
            if (actionListByMapPointInfo.Count <= j)
            {
                if (gameObject.transform.Find("pos" + (j + 1).ToString()) != null)
                {
                    gameObject.transform.Find("pos" + (j + 1).ToString()).gameObject.SetActive(false);
                }
            }
            else
            {
                gameObject.transform.Find("pos" + (j + 1).ToString()).gameObject.SetActive(true);
                GameObject gameObject2 = gameObject.transform.Find("pos" + (j + 1).ToString()).gameObject;
                // Renaming the slot to the action id is how the click handler recovers the action.
                // The panel is cloned fresh each time, so later Find("posN") calls never meet a
                // renamed slot.
                gameObject2.name = actionListByMapPointInfo[j].ToString();
                gameObject2.SetActive(true);
                UITool.ActionLabelHelper(gameObject2.transform.Find("wenzi").GetComponent<UILabel>(), actionListByMapPointInfo[j]);
                UITool.ActionSprHelper(gameObject2.transform.Find("icon").GetComponent<UISprite>(), actionListByMapPointInfo[j]);
                UITool.AddBoxCollider(gameObject2.transform.Find("icon"));
                UIEventListener.Get(gameObject2.transform.Find("icon").gameObject).onClick = delegate(GameObject _obj)
                {
                    // Four parents up from the icon (slot, menu, "caidan", panel) is the panel
                    // named "x_y", which is passed along with the action id parsed from the slot
                    // name.
                    ClickAction(_obj.transform.parent.parent.parent.parent.name, int.Parse(_obj.transform.parent.name));
                };
            }
        }
        // The panel starts at zero scale, so the iAction scale action queued next grows it in
        // instead of it appearing at full size first.
        m_ObjDetail.transform.localScale = new Vector3(0f, 0f, 1f);
        iAction.AddAction(m_ObjDetail, new ActionBezierScaleTo(0.1f, new Vector3(0.8f, 0.8f, 0.8f), new Vector3(1f, 1f, 1f)));
    }

    /// <summary>
    /// Counts the label down from cnt by presec once per second, clamped at 0, and ends after
    /// showing 0. Starting at 5 with a rate of 2, it shows 3, 1 and then 0. If cnt is not positive,
    /// the loop never runs and the label keeps its earlier text.
    /// </summary>
    private IEnumerator refreshDetailInfo(UILabel lbl, int cnt, float presec)
    {
        float showNum = (float)cnt;
        while (showNum > 0f)
        {
            yield return new WaitForSeconds(1f);
            showNum -= presec;
            if (showNum < 0f)
            {
                showNum = 0f;
            }
            lbl.text = string.Format(GameLocalData.GetLocalText("caijizhong"), (int)showNum);
        }
        yield break;
    }
}
