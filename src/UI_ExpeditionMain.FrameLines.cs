/*
 * Builds the list of fleet rows on the expedition main screen and provides line-clipping helpers
 * for the map view. refreshTeam clones a template row for each fleet and calls refreshItem, which
 * fills in the row and names it after its index. Every click handler parses that name back into an
 * index into m_Data.fleetList, then opens popups or starts NetCmd coroutines. RefreshFrame moves
 * the map by whole tiles and keeps the total scroll in m_SX/m_SY. checkLineIsVisable clips a
 * segment to a rectangle around the current centre using Check4Line, Intersect and DirectionV3.
 */
using UnityEngine;
using System.Collections.Generic;

//远征主界面
public partial class UI_ExpeditionMain : MonoBehaviour {

    /// <summary>
    /// Rebuilds every fleet row from scratch on each call, so rows always match the given list in
    /// count and order.
    /// </summary>
    private void refreshTeam(List<MainFleetData> fleetList)
    {
        // The old clones are destroyed and the list is cleared first, so m_TeamList holds only the
        // latest rows and the handlers' highlight loops never reach rows from an earlier list.
        for (int i = 0; i < m_TeamList.Count; i++)
        {
            Destroy(m_TeamList[i]);
        }
        m_TeamList.Clear();

        // The "team" child is only a template: it is cloned but never added to m_TeamList, so the
        // destroy loop above leaves it alone.
        GameObject teamPrefab = transform.Find("team").gameObject;

        GameObject obj1 = null;

        // The row spacing is the gap between the "teampos" marker and the template, and row i sits
        // i gaps away. For example, a template at y 0 and teampos at y -90 put rows at 0, -90,
        // -180.
        float itemOffsetY = transform.Find("teampos").localPosition.y - teamPrefab.transform.localPosition.y;

        for (int i = 0; i < fleetList.Count; i++)
        {
            obj1 = null;
            obj1 = Instantiate(teamPrefab) as GameObject;
            // Setting transform.parent keeps the world transform, so the local scale is reset to 1
            // and the local position is set after reparenting.
            obj1.transform.parent = teamPrefab.transform.parent;
            obj1.transform.localScale = new Vector3(1, 1, 1);
            // The position is set relative to the template, so the first row (i = 0) lands exactly
            // on it.
            obj1.transform.localPosition = teamPrefab.transform.localPosition + new Vector3(0, itemOffsetY * i, 0);

            // A left pivot makes the progress bars that refreshItem scales on x shrink toward
            // their left edge and not toward their centre.
            obj1.transform.Find("caikuang2/dikuang/jing4").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
            obj1.transform.Find("caikuang/dikuang/jing").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;

            // Clones are only switched on when s_IsShowTeam is set; otherwise they keep the
            // template's active state.
            if (s_IsShowTeam)
            {
                obj1.SetActive(true);
            }

            m_TeamList.Add(obj1);

            // refreshItem renames the row to i, and every click handler below depends on that
            // name.
            refreshItem(obj1, fleetList[i], i);


            UITool.AddBoxCollider(obj1.transform.Find("caikuang"));
            // The handler for the marching panel. It selects this row and then acts on the fleet's
            // state.
            UIEventListener.Get(obj1.transform.Find("caikuang").gameObject).onClick = delegate(GameObject __obj)
            {

                // __obj is the "caikuang" panel, and its parent is the row, whose name refreshItem
                // set to the list index.
                int tlindex = int.Parse(__obj.transform.parent.name);
                // Highlights in both panels of every row are cleared before this one is set, so
                // only one row is ever shown as selected.
                for (int j = 0; j < m_TeamList.Count; j++)
                {
                    m_TeamList[j].transform.Find("caikuang/xuanzhong222").gameObject.SetActive(false);
                    m_TeamList[j].transform.Find("caikuang2/xuanzhong111").gameObject.SetActive(false);
                }

                __obj.transform.Find("xuanzhong222").gameObject.SetActive(true);
                // States 2 and 4 go to SelectTeam. State 3 recentres the map on the fleet's
                // arrival tile. Any other state only changes the highlight.
                if (m_Data.fleetList[tlindex].state == 2 || m_Data.fleetList[tlindex].state == 4)
                {

                    SelectTeam(m_Data.fleetList[tlindex].lineid, m_Data.fleetList[tlindex].name, string.Empty);
                }
                else if (m_Data.fleetList[tlindex].state == 3)
                {
                    RefreshFrame((int)m_Data.fleetList[tlindex].apos.x, (int)m_Data.fleetList[tlindex].apos.y);
                }

            };

            UITool.AddBoxCollider(obj1.transform.Find("caikuang2"));
            // The same selection logic for the garrison panel. The only difference is that it
            // lights its own highlight, "xuanzhong111".
            UIEventListener.Get(obj1.transform.Find("caikuang2").gameObject).onClick = delegate(GameObject __obj)
            {
                int tlindex = int.Parse(__obj.transform.parent.name);
                for (int j = 0; j < m_TeamList.Count; j++)
                {
                    m_TeamList[j].transform.Find("caikuang/xuanzhong222").gameObject.SetActive(false);
                    m_TeamList[j].transform.Find("caikuang2/xuanzhong111").gameObject.SetActive(false);
                }

                __obj.transform.Find("xuanzhong111").gameObject.SetActive(true);
                if (m_Data.fleetList[tlindex].state == 2 || m_Data.fleetList[tlindex].state == 4)
                {
                    
                        SelectTeam(m_Data.fleetList[tlindex].lineid, m_Data.fleetList[tlindex].name, string.Empty);
                }
                else if (m_Data.fleetList[tlindex].state == 3)
                {
                    RefreshFrame((int)m_Data.fleetList[tlindex].apos.x, (int)m_Data.fleetList[tlindex].apos.y);
                }
            };

            //加速按钮  
            UIEventListener.Get(obj1.transform.Find("caikuang/jiasu/anniu").gameObject).onClick = delegate(GameObject __obj)
            {
                // The button sits at row/caikuang/jiasu/anniu, so the row holding the index is
                // three parents up.
                int _index = int.Parse(__obj.transform.parent.parent.parent.name);
                // The popup calls back with the fleet id, the chosen item id and its cost. If the
                // item is out of stock, the player first has to confirm buying it with diamonds.
                UI_SpeedUpPopup.CreateSpeedUpPopup(m_Data.fleetList[_index].id, m_Data.fleetList[_index].endtime, m_Data.fleetList[_index].seconds, 
                    6, 6, delegate(long id, int itemid, int cost)
                {

                    if (PlayerData.GetItemInfoCnt(itemid) <= 0)
                    {

                        UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1,
                            string.Format(GameLocalData.GetLocalText("useDiamondBuyItem"), GameLocalData.GetItemDBByID(itemid).Name1, cost),
                         string.Empty, delegate()
                        {

                            // Diamonds are checked only after the player confirms. If there are
                            // too few, a notice is shown and no request is sent.
                            if (PlayerData.RoleInfo.diamond < cost)
                            {
                                UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("Diamond"))));
                            }
                            else
                            {
                                //发送加速的 详见 协议文档
                                if (m_Data.fleetList[_index].jijietype > 0)
                                {
                                    // When jijietype is above zero, line entries are matched to
                                    // the fleet by start and arrival coordinates truncated to int,
                                    // and one request goes out for each match. No match sends
                                    // nothing, and several matches send several requests.
                                    for (int j = 0; j < PlayerData.LineInfoList.Count; j++)
                                    {
                                        if (PlayerData.LineInfoList[j].departX == (int)m_Data.fleetList[_index].spos.x && PlayerData.LineInfoList[j].departY == (int)m_Data.fleetList[_index].spos.y
                                            && PlayerData.LineInfoList[j].arriveX == (int)m_Data.fleetList[_index].apos.x && PlayerData.LineInfoList[j].arriveY == (int)m_Data.fleetList[_index].apos.y)
                                        {
                                            StartCoroutine(NetCmd.JiasuTeam(PlayerData.LineInfoList[j].islandid, PlayerData.LineInfoList[j].teamId, itemid, delegate()
                                            {
                                            }));
                                        }

                                    }
                                }
                                else
                                {
                                    // Otherwise the request uses the fleet id directly, with its
                                    // island looked up through GetTeamIsland.
                                    StartCoroutine(NetCmd.JiasuTeam(PlayerData.GetTeamIsland(id), id, itemid, delegate()
                                    {
                                    }));
                                }
                            }
                        }));
                    }
                    else
                    {
                        //发送加速的 详见 协议文档
                        if (m_Data.fleetList[_index].jijietype > 0)
                        {
                            // The same request path as the diamond branch, used when the item is
                            // in stock, so there is no confirmation or diamond check.
                            for (int j = 0; j < PlayerData.LineInfoList.Count; j++)
                            {
                                if (PlayerData.LineInfoList[j].departX == (int)m_Data.fleetList[_index].spos.x && PlayerData.LineInfoList[j].departY == (int)m_Data.fleetList[_index].spos.y
                                    && PlayerData.LineInfoList[j].arriveX == (int)m_Data.fleetList[_index].apos.x && PlayerData.LineInfoList[j].arriveY == (int)m_Data.fleetList[_index].apos.y)
                                {
                                    StartCoroutine(NetCmd.JiasuTeam(PlayerData.LineInfoList[j].islandid, PlayerData.LineInfoList[j].teamId, itemid, delegate()
                                    {
                                    }));
                                }
                            }
                        }
                        else
                        {
                            StartCoroutine(NetCmd.JiasuTeam(PlayerData.GetTeamIsland(id), id, itemid, delegate()
                            {
                            }));
                        }
                    }
                });
            };

            //行军召回
            UIEventListener.Get((obj1.transform.Find("caikuang/zhaohui/anniu1")).gameObject).onClick = delegate(GameObject __obj)
            {

                // The recall button sits at row/caikuang/zhaohui/anniu1, again three levels below
                // the row.
                int _index = int.Parse(__obj.transform.parent.parent.parent.name);
                // A fleet with the Assemble action in state 3 opens the assembly view with its
                // start and arrival tiles instead of being recalled.
                if (m_Data.fleetList[_index].action == (int)GuaiWuType.Assemble && m_Data.fleetList[_index].state == 3)
                {
                    //自己集结发起者的时候可以看到集结界面
                    UI_Assemble2.Create((int)m_Data.fleetList[_index].spos.x, (int)m_Data.fleetList[_index].spos.y
                        , (int)m_Data.fleetList[_index].apos.x, (int)m_Data.fleetList[_index].apos.y);
                }
                else if (m_Data.fleetList[_index].state == 3)
                {
                    // Any other fleet in state 3 gets a plain confirmation, and the recall is sent
                    // from the island at PlayerData.MainLandIndex.
                    UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1,
                        GameLocalData.GetLocalText("confirmCallbackFleet"), string.Empty, delegate()
                        {
                            //发送召回的 详见 协议文档
                            StartCoroutine(NetCmd.TeamReturn(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_Data.fleetList[_index].id, delegate()
                            {
                                UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("ReturnTeamSuc"));
                                // On success a hint is shown and the detail page is closed.
                                CloseDetailPage();
                            }));
                        }));
                }
                else
                {
                    // In other states the prompt names the recall item, the player's stock of it
                    // and its shop price. Item 500020 is used when jijietype is nonzero and 500019
                    // otherwise.
                    string message = string.Empty;
                    if (m_Data.fleetList[_index].jijietype != 0)
                    {
                        ItemDB jiejiItem = GameLocalData.GetItemDBByID(500020);
                        ShopDB jiejiShop = GameLocalData.GetShopDBByID(jiejiItem.Shop);
                        message = string.Format(GameLocalData.GetLocalText("zhaohuitips"), GameLocalData.GetLocalText(jiejiItem.Name), PlayerData.GetItemInfoCnt(500020), jiejiShop.Price);
                    }
                    else
                    {
                        ItemDB zhaohuiItem = GameLocalData.GetItemDBByID(500019);
                        ShopDB zhaohuiShop = GameLocalData.GetShopDBByID(zhaohuiItem.Shop);
                        message = string.Format(GameLocalData.GetLocalText("zhaohuitips"), GameLocalData.GetLocalText(zhaohuiItem.Name), PlayerData.GetItemInfoCnt(500019), zhaohuiShop.Price);
                    }

                    // The message is empty only when the formatted text comes out empty; in that
                    // case the recall is sent at once without a prompt.
                    if (message != string.Empty)
                    {
                        UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1,
                       message, string.Empty, delegate()
                       {
                           //发送召回的 详见 协议文档
                           StartCoroutine(NetCmd.TeamReturn(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_Data.fleetList[_index].id, delegate()
                           {
                               UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("ReturnTeamSuc"));
                               CloseDetailPage();
                           }));

                       }));
                    }
                    else
                    {
                        // The button's collider stays off while the request runs, so repeated taps
                        // cannot send duplicates. Only the success callback turns it back on.
                        __obj.GetComponent<BoxCollider>().enabled = false;
                        StartCoroutine(NetCmd.TeamReturn(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_Data.fleetList[_index].id, delegate()
                        { __obj.GetComponent<BoxCollider>().enabled = true; UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("ReturnTeamSuc")); CloseDetailPage(); }));
                    }

                }

            };


            ///***驻扎界面**//
            //驻扎加速按钮
            UIEventListener.Get((obj1.transform.Find("caikuang2/jiasu/anniu")).gameObject).onClick = delegate(GameObject __obj)
            {
                // The garrison panel's speed-up uses the same index lookup, popup arguments and
                // request paths as the marching panel's speed-up.
                int _index = int.Parse(__obj.transform.parent.parent.parent.name);
                UI_SpeedUpPopup.CreateSpeedUpPopup(m_Data.fleetList[_index].id, m_Data.fleetList[_index].endtime, m_Data.fleetList[_index].seconds,
                    6, 6, delegate(long id, int itemid, int cost)
                    {
                        if (PlayerData.GetItemInfoCnt(itemid) <= 0)
                        {

                            UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1,
                     string.Format(GameLocalData.GetLocalText("useDiamondBuyItem"), GameLocalData.GetItemDBByID(itemid).Name1, cost),
                  string.Empty, delegate()
                   {

                       if (PlayerData.RoleInfo.diamond < cost)
                       {
                           UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("Diamond"))));
                       }
                       else
                       {
                           //发送加速的 详见 协议文档
                           if (m_Data.fleetList[_index].jijietype > 0)
                           {
                               for (int j = 0; j < PlayerData.LineInfoList.Count; j++)
                               {
                                   if (PlayerData.LineInfoList[j].departX == (int)m_Data.fleetList[_index].spos.x && PlayerData.LineInfoList[j].departY == (int)m_Data.fleetList[_index].spos.y
                                       && PlayerData.LineInfoList[j].arriveX == (int)m_Data.fleetList[_index].apos.x && PlayerData.LineInfoList[j].arriveY == (int)m_Data.fleetList[_index].apos.y)
                                   {
                                       StartCoroutine(NetCmd.JiasuTeam(PlayerData.LineInfoList[j].islandid, PlayerData.LineInfoList[j].teamId, itemid, delegate()
                                       {
                                       }));
                                   }
                               }
                           }
                           else
                           {
                               StartCoroutine(NetCmd.JiasuTeam(PlayerData.GetTeamIsland(id), id, itemid, delegate()
                               {
                               }));
                           }
                       }
                   }));



                        }
                        else
                        {
                            //发送加速的 详见 协议文档
                            if (m_Data.fleetList[_index].jijietype > 0)
                            {
                                for (int j = 0; j < PlayerData.LineInfoList.Count; j++)
                                {
                                    if (PlayerData.LineInfoList[j].departX == (int)m_Data.fleetList[_index].spos.x && PlayerData.LineInfoList[j].departY == (int)m_Data.fleetList[_index].spos.y
                                        && PlayerData.LineInfoList[j].arriveX == (int)m_Data.fleetList[_index].apos.x && PlayerData.LineInfoList[j].arriveY == (int)m_Data.fleetList[_index].apos.y)
                                    {
                                        StartCoroutine(NetCmd.JiasuTeam(PlayerData.LineInfoList[j].islandid, PlayerData.LineInfoList[j].teamId, itemid, delegate()
                                        {
                                        }));
                                    }
                                }
                            }
                            else
                            {
                                StartCoroutine(NetCmd.JiasuTeam(PlayerData.GetTeamIsland(id), id, itemid, delegate()
                                {
                                }));
                            }
                        }

                    });
            };




            //驻扎召回
            UIEventListener.Get((obj1.transform.Find("caikuang2/zhaohui/anniu1")).gameObject).onClick = delegate(GameObject __obj)
            {

                // The garrison recall has the same state-3 branches as the marching recall.
                int _index = int.Parse(__obj.transform.parent.parent.parent.name);
                if (m_Data.fleetList[_index].action == (int)GuaiWuType.Assemble && m_Data.fleetList[_index].state == 3)
                {
                    //自己集结发起者的时候可以看到集结界面
                    UI_Assemble2.Create((int)m_Data.fleetList[_index].spos.x, (int)m_Data.fleetList[_index].spos.y
                        , (int)m_Data.fleetList[_index].apos.x, (int)m_Data.fleetList[_index].apos.y);
                }
                else if (m_Data.fleetList[_index].state == 3)
                {
                    UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1,
                                           GameLocalData.GetLocalText("confirmCallbackFleet"), string.Empty, delegate()
                                           {
                                               //发送召回的 详见 协议文档
                                               StartCoroutine(NetCmd.TeamReturn(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_Data.fleetList[_index].id, delegate()
                                               {
                                                   UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("ReturnTeamSuc"));
                                                   CloseDetailPage();
                                               }));
                                           }));
                }
                else
                {
                    string message = string.Empty;
                    // Unlike the marching recall, the item shown here is chosen by the Assemble
                    // action rather than by jijietype.
                    if (m_Data.fleetList[_index].action == (int)GuaiWuType.Assemble)
                    {

                        ItemDB zhaohuiItem = GameLocalData.GetItemDBByID(500020);
                        ShopDB zhaohuiShop = GameLocalData.GetShopDBByID(zhaohuiItem.Shop);
                        message = string.Format(GameLocalData.GetLocalText("zhaohuitips"), GameLocalData.GetLocalText(zhaohuiItem.Name), PlayerData.GetItemInfoCnt(500020), zhaohuiShop.Price);
                    }
                    else
                    {
                        ItemDB zhaohuiItem = GameLocalData.GetItemDBByID(500019);
                        ShopDB zhaohuiShop = GameLocalData.GetShopDBByID(zhaohuiItem.Shop);
                        message = string.Format(GameLocalData.GetLocalText("zhaohuitips"), GameLocalData.GetLocalText(zhaohuiItem.Name), PlayerData.GetItemInfoCnt(500019), zhaohuiShop.Price);
                    }

                    if (message != string.Empty)
                    {
                        UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1,
                                message, string.Empty, delegate()
                                {
                                    //发送召回的 详见 协议文档
                                    StartCoroutine(NetCmd.TeamReturn(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_Data.fleetList[_index].id, delegate()
                                    {
                                        UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("ReturnTeamSuc"));
                                        CloseDetailPage();
                                    }));

                                }));
                    }
                    else
                    {
                        // As in the marching recall, the collider is off until the success
                        // callback runs.
                        __obj.GetComponent<BoxCollider>().enabled = false;
                        StartCoroutine(NetCmd.TeamReturn(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_Data.fleetList[_index].id, delegate()
                        { __obj.GetComponent<BoxCollider>().enabled = true; UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("ReturnTeamSuc")); CloseDetailPage(); }));
                    }

                }
            };
        }

    }

    /// <summary>
    /// Fills one row from a fleet. It shows either the marching panel ("caikuang") or the garrison
    /// panel ("caikuang2"), and sets labels, icon, highlight and progress.
    /// </summary>
    private void refreshItem(GameObject obj, MainFleetData data, int index)
    {
        // The row is named by its index, and every click handler int.Parse-s this name, so it must
        // stay a plain number.
        obj.name = index.ToString();
        // The recall button on these fleets opens UI_Assemble2, so its label is changed to
        // "CheckUp". Other fleets keep whatever text the label already has.
        if (data.action == (int)GuaiWuType.Assemble && data.state == 3)  //集结时显示"查看"
        {
            obj.transform.Find("caikuang2/zhaohui/zhaohui").GetComponent<UILabel>().text = GameLocalData.GetLocalText("CheckUp");
        }

        // Only state 2 with jijietype other than 2 uses the marching panel; every other
        // combination falls to the garrison panel.
        if (data.state == 2 && data.jijietype != 2)
        {
            obj.transform.Find("caikuang").gameObject.SetActive(true);
            obj.transform.Find("caikuang2").gameObject.SetActive(false);

            UITool.ActionLabelHelper(obj.transform.Find("caikuang/daox").GetComponent<UILabel>(), data.action);

            // The coordinates are appended after ActionLabelHelper has written the action text, so
            // these two steps must stay in this order.
            obj.transform.Find("caikuang/daox").GetComponent<UILabel>().text += "(X:" + data.apos.x + ", Y:" + data.apos.y + ")";
            UITool.SetSpriteMask2(obj.transform.Find("caikuang/tu11").GetComponent<UISprite>(), "mask_MainUI", data.icon);


            // The highlight follows m_SelectShipID, which RefreshFrame resets to -1.
            if (data.id == m_SelectShipID)
            {
                obj.transform.Find("caikuang/xuanzhong222").gameObject.SetActive(true);
            }
            else
            {
                obj.transform.Find("caikuang/xuanzhong222").gameObject.SetActive(false);
            }

            // remainTime is GetSpanTime(endtime) divided by 10. It drives both the bar and the
            // ChangeSecToTime label.
            int remainTime = TimeTools.GetSpanTime(data.endtime) / 10;
            // If remainTime is zero or less, the bar and time label on this panel are left as they
            // are.
            if (remainTime > 0)
            {
                // The bar shows elapsed progress. For example, seconds 100 and remainTime 25 give
                // 1 - 0.25 = 0.75, and the result is clamped to [0, 1].
                float tlscalex = 1 - ((float)(remainTime) / data.seconds);
                if (tlscalex > 1)
                {
                    tlscalex = 1;
                }
                if (tlscalex < 0)
                {
                    tlscalex = 0;
                }
                obj.transform.Find("caikuang/dikuang/jing").localScale = new Vector3(tlscalex, 1, 1);
                obj.transform.Find("caikuang/time").GetComponent<UILabel>().text = UITool.ChangeSecToTime(remainTime);
            }
        }
        else
        {
            obj.transform.Find("caikuang").gameObject.SetActive(false);
            obj.transform.Find("caikuang2").gameObject.SetActive(true);

            // State 4, or state 2 with jijietype 2, shows speed-up and hides recall. State 2 gets
            // the action text, while state 4 gets "Back" formatted with an empty argument.
            if (data.state == 4 || data.state == 2)
            {
                obj.transform.Find("caikuang2/zhaohui").gameObject.SetActive(false);
                obj.transform.Find("caikuang2/jiasu").gameObject.SetActive(true);

                if (data.state == 2)
                {
                    UITool.ActionLabelHelper(obj.transform.Find("caikuang2/daox1").GetComponent<UILabel>(), data.action);
                }
                else
                {
                    obj.transform.Find("caikuang2/daox1").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Back"), string.Empty);
                }
            }
            else
            {
                // All other states show recall instead of speed-up. SignRes gets a fixed "zhuzha"
                // text and every other action gets the action label.
                obj.transform.Find("caikuang2/zhaohui").gameObject.SetActive(true);
                obj.transform.Find("caikuang2/jiasu").gameObject.SetActive(false);
				if(data.action == (int)GuaiWuType.SignRes)
                {
                    obj.transform.Find("caikuang2/daox1").GetComponent<UILabel>().text = GameLocalData.GetLocalText("zhuzha");
                }
                else
                {
                    UITool.ActionLabelHelper(obj.transform.Find("caikuang2/daox1").GetComponent<UILabel>(), data.action);
                }
               
            }
            // The coordinates are appended after either branch has set the base text, for the same
            // ordering reason as in the marching panel.
            obj.transform.Find("caikuang2/daox1").GetComponent<UILabel>().text += "(X:" + data.apos.x + ", Y:" + data.apos.y + ")";
            UITool.SetSpriteMask2(obj.transform.Find("caikuang2/tu11").GetComponent<UISprite>(), "mask_MainUI", data.icon);


            if (data.id == m_SelectShipID)
            {
                obj.transform.Find("caikuang2/xuanzhong111").gameObject.SetActive(true);
            }
            else
            {
                obj.transform.Find("caikuang2/xuanzhong111").gameObject.SetActive(false);
            }

            int remainTime = TimeTools.GetSpanTime(data.endtime) / 10;

            if (remainTime > 0)
            {
                obj.transform.Find("caikuang2/dikuang/jing3").gameObject.SetActive(true);
                obj.transform.Find("caikuang2/dikuang/jing4").gameObject.SetActive(true);

                // A total of 0 is replaced by the current remainTime, and this change is written
                // back into data. So the bar starts at 0, and later refreshes measure against it:
                // remaining 50 sets seconds to 50, and a later 20 gives 1 - 20/50 = 0.6.
                if (data.seconds == 0)
                {
                    data.seconds = remainTime;
                }

                float tlscalex = 1.0f;

                if (data.seconds != 0)
                {
                    tlscalex = 1 - 1.0f * (float)(remainTime) / data.seconds;
                }

                if (tlscalex > 1)
                {
                    tlscalex = 1;
                }

                if (tlscalex < 0)
                {
                    tlscalex = 0;
                }

                obj.transform.Find("caikuang2/dikuang/jing4").localScale = new Vector3(tlscalex, 1, 1);
                obj.transform.Find("caikuang2/time").GetComponent<UILabel>().text = UITool.ChangeSecToTime(remainTime);
            }
            else
            {
                // Once time is up, both bars are hidden. KillGuaiWu2 and SignRes show a status
                // text in the time label, and other actions leave the label untouched.
                obj.transform.Find("caikuang2/dikuang/jing3").gameObject.SetActive(false);
                obj.transform.Find("caikuang2/dikuang/jing4").gameObject.SetActive(false);
				if(data.action == (int)GuaiWuType.KillGuaiWu2) //驻扎
                {
                    obj.transform.Find("caikuang2/time").GetComponent<UILabel>().text = GameLocalData.GetLocalText("xiefangzt");
                }
                else if(data.action == (int)GuaiWuType.SignRes) //标记
                {
                    obj.transform.Find("caikuang2/time").GetComponent<UILabel>().text = GameLocalData.GetLocalText("yijizhuzha");
                }
               
            }

        }
    }

    /// <summary>
    /// Re-runs Init around the stored centre m_Data.x/y, passing the current scroll offsets
    /// m_SX/m_SY and the player's map list.
    /// </summary>
    public void refreshFrame()
    {

        Init(CreateData(m_Data.x, m_Data.y), m_SX, m_SY, PlayerData.MapInfoList);
    }

    /// <summary>
    /// Only stores the new centre. Nothing is redrawn, and m_SX/m_SY are not changed.
    /// </summary>
    public void SetCurPos(int x, int y)
    {
        m_Data.x = x;
        m_Data.y = y;
    }
    
	//根据坐标修改地图显示
    public void RefreshFrame(int x, int y)
    {
		// Each tile is 128 units. m_SX/m_SY hold the total offset from the centre, and dx/dy are
		// the change from the previous offset. With centre x 100 and m_SX 0, moving to x 103 gives
		// m_SX 384 and dx 384; moving next to x 101 gives m_SX 128 and dx -256.
		float dx = ((x - m_Data.x) * 128 -m_SX);
        float dy = ((y- m_Data.y) * 128 - m_SY);
        m_SX = (x - m_Data.x) * 128;
        m_SY = (y - m_Data.y) * 128;

        //x为-1，-1表示选择了不是设定好的位置
        m_SelectShipID = -1;


        // Only the change dx, dy is handed to UI_MapSky, while m_SX/m_SY keep the running total.
        // Calling this twice for the same tile gives a zero change the second time.
        UIFactory.FindUI<UI_MapSky>().SetGroundOffSet(new Vector3(dx, dy, 0));

        // Any open detail page is closed after the map moves and m_SelectShipID is reset.
        CloseDetailPage();
    }

    private static float min(float x, float y)
    {
        return x < y ? x : y;
    }

    private static float max(float x, float y)
    {
        return x > y ? x : y;
    }

    /// <summary>
    /// True when the axis-aligned bounding boxes of the two segments overlap. Boxes that only touch
    /// at an edge also count, because the comparisons use &lt;=.
    /// </summary>
    private static bool IsRectCross(Vector2 p1, Vector2 p2, Vector2 q1, Vector2 q2)
    {
        bool ret = min(p1.x, p2.x) <= max(q1.x, q2.x)
        && min(q1.x, q2.x) <= max(p1.x, p2.x)
        && min(p1.y, p2.y) <= max(q1.y, q2.y)
        && min(q1.y, q2.y) <= max(p1.y, p2.y);
        return ret;
    }

    /// <summary>
    /// Each product checks that the endpoints of one segment fall on opposite sides of the other
    /// segment's line. The test is strict (&lt; 0), so touching or collinear segments return false.
    /// </summary>
    private static bool IsLineSegmentCross(Vector2 P1, Vector2 P2, Vector2 Q1, Vector2 Q2)
    {
        if (((Q1.x - P1.x) * (Q1.y - Q2.y) - (Q1.y - P1.y) * (Q1.x - Q2.x)) *
            ((Q1.x - P2.x) * (Q1.y - Q2.y) - (Q1.y - P2.y) * (Q1.x - Q2.x)) < 0 &&
            ((P1.x - Q1.x) * (P1.y - P2.y) - (P1.y - Q1.y) * (P1.x - P2.x)) *
            ((P1.x - Q2.x) * (P1.y - P2.y) - (P1.y - Q2.y) * (P1.x - P2.x)) < 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Clips the segment lineP1-lineP2 to the rectangle p1 (minimum corner), p2 (top-left), p3
    /// (top-right), p4 (bottom-right). It returns up to two points, ordered in the segment's
    /// direction. A z below 0 is treated as "not set" and a z above 0 as a found point.
    /// </summary>
    private LinePoint Check4Line(Vector2 lineP1, Vector2 lineP2, Vector2 p1, Vector2 p2,
                                        Vector2 p3, Vector2 p4)
    {
        LinePoint info = new LinePoint();
        Vector3 point = new Vector3(0, 0, -1);

        Vector2 q1 = lineP1;
        Vector2 q2 = lineP2;

        // The inside test reads the bounds only from p1 (minimum x and y), p3.x (maximum x) and
        // p2.y (maximum y), which matches the layout checkLineIsVisable builds.
        if (lineP1.x >= p1.x && lineP1.x <= p3.x &&
            lineP1.y >= p1.y && lineP1.y <= p2.y)
        {
            info.p1 = new Vector3(lineP1.x, lineP1.y, 1);
        }

        // The edges are tried in the order left p1-p2, top p2-p3, right p3-p4, bottom p4-p1. The
        // first hit fills p1 and the next different hit fills p2. Any further hit, such as a
        // corner shared by two edges, is ignored.
        point = Intersect(q1, q2, p1, p2);
        if (point.z > 0)
        {
            if (info.p1.z < 0)
            {
                info.p1 = point;
            }
            else if (info.p1.z > 0 && info.p1 != point && info.p2.z < 0)
            {
                info.p2 = point;
            }
        }

        point = Intersect(q1, q2, p2, p3);
        if (point.z > 0)
        {
            if (info.p1.z < 0)
            {
                info.p1 = point;
            }
            else if (info.p1.z > 0 && info.p1 != point && info.p2.z < 0)
            {
                info.p2 = point;
            }
        }

        point = Intersect(q1, q2, p3, p4);
        if (point.z > 0)
        {
            if (info.p1.z < 0)
            {
                info.p1 = point;
            }
            else if (info.p1.z > 0 && info.p1 != point && info.p2.z < 0)
            {
                info.p2 = point;
            }
        }

        point = Intersect(q1, q2, p4, p1);
        if (point.z > 0)
        {
            if (info.p1.z < 0)
            {
                info.p1 = point;
            }
            else if (info.p1.z > 0 && info.p1 != point && info.p2.z < 0)
            {
                info.p2 = point;
            }
        }

        // An endpoint inside the rectangle counts like an edge hit, so a segment lying fully
        // inside returns its own two endpoints.
        if (lineP2.x >= p1.x && lineP2.x <= p3.x &&
            lineP2.y >= p1.y && lineP2.y <= p2.y)
        {
            if (info.p1.z < 0)
            {
                info.p1 = new Vector3(lineP2.x, lineP2.y, 1);
            }
            else if (info.p1.z > 0 && info.p1 != new Vector3(lineP2.x, lineP2.y, 1)
                && info.p2.z < 0)
            {
                info.p2 = new Vector3(lineP2.x, lineP2.y, 1);
            }

        }

        // An error is logged when a found p1 and p2 share the same x and y.
        if (info.p1.z > 0)
        {
            if (info.p1.x == info.p2.x && info.p1.y == info.p2.y)
            {
                Debug.LogError("aaa");
            }
        }


        //保证p1 p2沿着正确的方向走
        if ((lineP1.x - lineP2.x) * (info.p1.x - info.p2.x) < 0)
        {
            // The points are swapped so that p1 to p2 runs the same way as lineP1 to lineP2. For
            // example, with the segment (10,0) to (0,0) and the rectangle spanning x 1 to 9, the
            // edges give p1 (1,0) and p2 (9,0); the product is 10 × -8 < 0, so they become (9,0)
            // and (1,0).
            Vector3 tempPt = info.p1;
            info.p1 = info.p2;
            info.p2 = tempPt;
        }
        // The same check on y handles vertical segments, where both x differences are zero and the
        // x test cannot decide.
        if ((lineP1.y - lineP2.y) * (info.p1.y - info.p2.y) < 0)
        {
            Vector3 tempPt = info.p1;
            info.p1 = info.p2;
            info.p2 = tempPt;
        }
        return info;
    }

    /// <summary>
    /// Returns the crossing point of segments p1-p2 and p3-p4 with z = 1, or (-1, -1, -1) when they
    /// do not meet. Check4Line relies on that z sign.
    /// </summary>
    public static Vector3 Intersect(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4)
    {
        float x1 = p1.x;
        float y1 = p1.y;
        float x2 = p2.x;
        float y2 = p2.y;
        float x3 = p3.x;
        float y3 = p3.y;
        float x4 = p4.x;
        float y4 = p4.y;

        // The segments are rejected when both endpoints of one lie strictly on the same side of
        // the other. A product of zero, meaning an endpoint lies on the line, still counts as a
        // crossing.
        if ((DirectionV3(x1, y1, x2, y2, x3, y3)
                * DirectionV3(x1, y1, x2, y2, x4, y4)) > 0)
        {
            return new Vector3(-1, -1, -1);
        }

        if ((DirectionV3(x3, y3, x4, y4, x1, y1)
                * DirectionV3(x3, y3, x4, y4, x2, y2)) > 0)
        {
            return new Vector3(-1, -1, -1);
        }

        Vector3 p;
        float x, y;
        // The x and y coordinates come from two line equations solved separately. For example,
        // (0,0)-(10,0) against (5,-5)-(5,5) gives a = 100 and b = 500, so x = 5; then a = -100 and
        // b = 0, so y = 0.
        float a = (p4.x - p3.x) * (p1.y - p2.y) - (p2.x - p1.x) * (p3.y - p4.y);
        float b = (p1.y - p3.y) * (p2.x - p1.x) * (p4.x - p3.x) + p3.x * (p4.y - p3.y) * (p2.x - p1.x) - p1.x * (p2.y - p1.y) * (p4.x - p3.x);
        x = b / a;

        a = (p1.x - p2.x) * (p4.y - p3.y) - (p2.y - p1.y) * (p3.x - p4.x);
        b = p2.y * (p1.x - p2.x) * (p4.y - p3.y) + (p4.x - p2.x) * (p4.y - p3.y) * (p1.y - p2.y) - p4.y * (p3.x - p4.x) * (p2.y - p1.y);
        y = b / a;
        p = new Vector3(x, y, 1);
        return p;
    }

    /// <summary>
    /// Returns twice the signed area of the triangle, in reversed sign: (0,0), (1,0), (0,1) give
    /// -1. Callers only compare the signs of products, so the sign convention does not matter.
    /// </summary>
    private static float DirectionV3(float x1, float y1, float x2, float y2,
                                            float x3, float y3)
    {
        return (x1 * y3 + x2 * y1 + x3 * y2) - (x1 * y2 + x2 * y3 + x3 * y1);
    }

    /// <summary>
    /// Builds a rectangle 8 tiles wide and 12 tall around the current centre, with corners ordered
    /// as Check4Line expects. It returns the part of the segment that lies inside that rectangle.
    /// </summary>
    private LinePoint checkLineIsVisable(float x1, float y1, float x2, float y2)
    {
        Vector2 p1 = new Vector2(m_Data.x - 4, m_Data.y - 6);
        Vector2 p2 = new Vector2(m_Data.x - 4, m_Data.y + 6);
        Vector2 p3 = new Vector2(m_Data.x + 4, m_Data.y + 6);
        Vector2 p4 = new Vector2(m_Data.x + 4, m_Data.y - 6);

        return Check4Line(new Vector2(x1, y1), new Vector2(x2, y2), p1, p2, p3, p4);
    }
}
