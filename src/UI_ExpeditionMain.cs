/*
 * Styles the expedition map's tiles and fills its top status bar. setMapObj restyles one tile
 * GameObject from a MapInfo. It first undoes any enlarged layout, then takes one of two paths:
 * tiles with island data (iInfo) get owner-coloured names, a level badge, a shield and a fire
 * effect, while other tiles become empty or obstacle cells or resource points, with ownership
 * flags taken from rInfo. It reads the shared fields m_IsDisable, m_AddPosList and m_MapSpec, and
 * removes an m_AddPosList entry once that tile's drop-in animation ends. refreshTopData writes
 * resource counts and clamped fill bars for the main island, and setshowoffTeam shows or hides
 * every entry in m_TeamList.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class UI_ExpeditionMain : MonoBehaviour
{
    /// <summary>
    /// Tiles are restyled in place, so every branch sets the visibility of each child it uses
    /// rather than relying on earlier state; the scale check below undoes the Size &gt; 1 layout
    /// that the resource-point branch applies.
    /// </summary>
    void setMapObj(GameObject obj, MapInfo info)
    {
        // Looked up before the disabled check so the existing "anim" child can be removed. It is
        // renamed before Destroy because Unity defers destruction to the end of the frame, and a
        // later Find for "mapdikuai/anim" in the same frame would otherwise still return it.
        Transform thisAction = obj.transform.Find("mapdikuai/anim");

        //如果是禁用状态。则将当前地图上的燃烧效果删掉
        if (m_IsDisable)
        {
            if (thisAction != null)
            {
                thisAction.name = "del_Anim";
                GameObject.Destroy(thisAction.gameObject);
            }
        }

        //如果当前是大图标的情况。设置回来
        if (obj.transform.localScale.x > 1.0f)
        {
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            obj.transform.Find("mapdikuai").GetComponent<UISprite>().depth -= 1;
            obj.transform.Find("aaa/neir1ong1").GetComponent<UILabel>().depth -= 1;
            obj.transform.Find("aaa/huobi_di1").GetComponent<UISprite>().depth -= 1;
            obj.transform.Find("aaa").localPosition -= new Vector3(0f, -15f, 0f);
            obj.transform.Find("aaa").localScale = new Vector3(1f, 1f, 1f);
        }

        obj.transform.Find("aaa/neir1ong1").GetComponent<UILabel>().depth += 1;
        obj.transform.Find("aaa/neir1ong2").GetComponent<UILabel>().depth += 1;

        // Island branch: all three flags are hidden here whatever rInfo holds, since flags are
        // only shown on non-island tiles.
        if (info.iInfo != null)
        {
            //红色旗帜关闭
            obj.transform.Find("hongqi").gameObject.SetActive(false);
            //蓝色旗帜关闭
            obj.transform.Find("lanqi").gameObject.SetActive(false);
            obj.transform.Find("lmqi").gameObject.SetActive(false);


            //如果是角标
            obj.transform.Find("jiaobiao").gameObject.SetActive(true);
            obj.transform.Find("aaa/neir1ong1").gameObject.SetActive(true);
            obj.transform.Find("aaa/huobi_di1").gameObject.SetActive(true);
            obj.transform.Find("aaa/neir1ong2").gameObject.SetActive(false);
            obj.transform.Find("mapdikuai").GetComponent<UISprite>().alpha = 1f;

            obj.transform.Find("jiaobiao/jiaobiao22").GetComponent<UILabel>().text = info.iInfo.level.ToString();
            //换图标
            UITool.ChangeIslandIcon(obj.transform.Find("mapdikuai").GetComponent<UISprite>(), info.iInfo.level);

            // Name colour is green (34,172,56)/255 for the player's own island, teal
            // (34,164,172)/255 for an island in the player's alliance, and white otherwise; the
            // MyAlliance.info null check skips the guild comparison for players without an
            // alliance.
            if (info.iInfo.roleId == PlayerData.Roleid)
            {
                obj.transform.Find("aaa/neir1ong1").GetComponent<UILabel>().color = new Color(34f / 255f, 172f / 255f, 56f / 255f);
            }
            else if (PlayerData.MyAlliance.info != null && info.iInfo.guildID == PlayerData.MyAlliance.info.id)
            {
                obj.transform.Find("aaa/neir1ong1").GetComponent<UILabel>().color = new Color(34f / 255f, 164f / 255f, 172f / 255f);
            }
            else
            {
                obj.transform.Find("aaa/neir1ong1").GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
            }

            // A positive roleId means a player owns the island and their name is shown; otherwise
            // the name comes from the creature template for templateId.
            if(info.iInfo.roleId > 0)
            {
                //设置名字
                if (info.iInfo.guildName != string.Empty)
                {
                    obj.transform.Find("aaa/neir1ong2").gameObject.SetActive(true);
                    obj.transform.Find("aaa/neir1ong2").GetComponent<UILabel>().text = "(" + info.iInfo.guildName + ")";
                    // Copies the colour chosen above, so this must run after the ownership colour
                    // is set.
                    obj.transform.Find("aaa/neir1ong2").GetComponent<UILabel>().color = obj.transform.Find("aaa/neir1ong1").GetComponent<UILabel>().color;
                }
                else
                {
                    obj.transform.Find("aaa/neir1ong2").gameObject.SetActive(false);
                }
                // Only the part before the first '#' is shown, e.g. "Hero#12" shows "Hero"; a name
                // without '#' is shown whole.
                obj.transform.Find("aaa/neir1ong1").GetComponent<UILabel>().text = info.iInfo.name.Split('#')[0];

                // Coordinates are packed as x*1000+y, e.g. x=12, y=34 gives 12034, which keeps
                // keys distinct only while y stays below 1000. The tile is lifted 50 units and
                // slides back to its saved position over 0.2 seconds, then the key is removed so
                // the drop plays only once.
                if (m_AddPosList.Contains(info.x * 1000 + info.y))
                {
                    Vector3 pos = obj.transform.localPosition;
                    obj.transform.localPosition += new Vector3(0f, 50f, 0f);
                    iAction.AddAction(obj, new ActionSequence(new ActionBase[]{ 
                        new ActionAcceleratedMoveTo(0.2f, pos, true),
                        new ActionCallback(
                        ()=>{
                            m_AddPosList.Remove(info.x * 1000 + info.y);
                        })}));
                }
            }
            else
            {
                //设置名字
                obj.transform.Find("aaa/neir1ong1").GetComponent<UILabel>().text = GameLocalData.GetCreatureDBByID(info.templateId).Name;
            }

            //设置护盾
            if (info.iInfo.hudunType > 0)
            {
                obj.transform.Find("hundunxiaoguo").gameObject.SetActive(true);
            }
            else
            {
                obj.transform.Find("hundunxiaoguo").gameObject.SetActive(false);
            }

            //处理起火逻辑
            int timeFire = TimeTools.GetSpanTime(info.iInfo.zhaohuoEndTime);
            if (timeFire > 0)
            {
                // If a "zhaohuo" child already exists, a new fire animation starts only in the
                // disabled state; with no such child one starts whenever the span is positive.
                if (obj.transform.Find("mapdikuai/zhaohuo") != null)
                {
                    if (m_IsDisable)
                    {
                        Debug.LogError("SE_island_catchfire01");
                        StartCoroutine(CreateAnim(obj.transform.Find("mapdikuai"),
                            "SE_island_catchfire01", timeFire / 10, "zhaohuo", 1.0f));
                    }
                }
                else
                {
                    StartCoroutine(CreateAnim(obj.transform.Find("mapdikuai"),
                        "SE_island_catchfire01", timeFire / 10, "zhaohuo", 1.0f));
                }
            }
        }
        else
        {
            //如果是角标
            obj.transform.Find("jiaobiao").gameObject.SetActive(false);
            obj.transform.Find("hundunxiaoguo").gameObject.SetActive(false);
            obj.transform.Find("aaa/neir1ong2").gameObject.SetActive(false);
            //如果是空位置
            if (info.templateId == 0 || info.templateId == GameLocalData.ZhangaiID || info.templateId == GameLocalData.ZhangaiID2)
            {
                //如果是跨区域的情况
                bool isEds = false;
                for (int i = 0; i < m_MapSpec.Count; i++)
                {
                    // Each Area string holds inclusive bounds "minX|maxX|minY|maxY", e.g.
                    // "10|20|5|8" covers x 10 to 20 and y 5 to 8; the bounds are parsed again for
                    // every cell, and the loop stops at the first match.
                    string[] splitArea = m_MapSpec[i].Area.Split('|');

                    if (info.x >= int.Parse(splitArea[0]) &&
                        info.x <= int.Parse(splitArea[1]) &&
                        info.y >= int.Parse(splitArea[2]) &&
                        info.y <= int.Parse(splitArea[3]))
                    {
                        //在区域内::用一个东西盖住
                        isEds = true;
                        break;
                    }
                }

                // Inside a special area a ZhangaiID cell is faded to alpha 0.01, a ZhangaiID2 cell
                // shows its own template icon, and an empty cell shows SpecMapAreaIcon; outside
                // any area every such cell is faded to 0.01. Labels are hidden in both cases.
                if (isEds)
                {
                    if (info.templateId == GameLocalData.ZhangaiID)
                    {
                        obj.transform.Find("mapdikuai").GetComponent<UISprite>().alpha = 0.01f;
                    }
                    else if (info.templateId == GameLocalData.ZhangaiID2)
                    {
                        CreatureDB dbz = GameLocalData.GetCreatureDBByID(GameLocalData.ZhangaiID2);
                        obj.transform.Find("mapdikuai").GetComponent<UISprite>().alpha = 1f;
                        UITool.ChangeSprIcon(obj.transform.Find("mapdikuai").GetComponent<UISprite>(), dbz.Icon);
                    }
                    else
                    {
                        obj.transform.Find("mapdikuai").GetComponent<UISprite>().alpha = 1f;
                        UITool.ChangeSprIcon(obj.transform.Find("mapdikuai").GetComponent<UISprite>(), 
                            GameLocalData.SpecMapAreaIcon);
                    }
                        
                    obj.transform.Find("aaa/neir1ong1").gameObject.SetActive(false);
                    obj.transform.Find("aaa/huobi_di1").gameObject.SetActive(false);
                }
                else
                {
                    obj.transform.Find("mapdikuai").GetComponent<UISprite>().alpha = 0.01f;
                    obj.transform.Find("aaa/neir1ong1").gameObject.SetActive(false);
                    obj.transform.Find("aaa/huobi_di1").gameObject.SetActive(false);
                }
            }
            else if (info.templateId > 0)
            {
                //别人的资源点之类。
                CreatureDB db = GameLocalData.GetCreatureDBByID(info.templateId);
                UITool.ChangeSprIcon(obj.transform.Find("mapdikuai").GetComponent<UISprite>(), db.Icon);
                obj.transform.Find("aaa/neir1ong1").gameObject.SetActive(true);
                obj.transform.Find("aaa/huobi_di1").gameObject.SetActive(true);

                // When no guild name is present, the guild label stays hidden from the reset at
                // the top of this branch.
                if (info.yInfo != null && !string.IsNullOrEmpty(info.yInfo.guildName))
                {
                    obj.transform.Find("aaa/neir1ong2").gameObject.SetActive(true);
                    obj.transform.Find("aaa/neir1ong2").GetComponent<UILabel>().text = "(" + info.yInfo.guildName + ")";
                }

                // A yInfo status of 1 shows the shield effect; a missing yInfo or any other status
                // hides it.
                if (info.yInfo != null && info.yInfo.status == 1)
                {
                    obj.transform.Find("hundunxiaoguo").gameObject.SetActive(true);
                }
                else
                {
                    obj.transform.Find("hundunxiaoguo").gameObject.SetActive(false);
                }

                //设置名字
                obj.transform.Find("aaa/neir1ong1").GetComponent<UILabel>().text = db.Name;
                obj.transform.Find("aaa/neir1ong1").GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
                obj.transform.Find("mapdikuai").GetComponent<UISprite>().alpha = 1f;

                // Enlarges the tile to the template size and shrinks "aaa" to one third so its
                // text stays at normal size for a Size 3 tile (a Size 2 tile shows it at two
                // thirds); it also raises the depths and moves "aaa" down 15 units, all of which
                // the scale check at the top undoes.
                if (db.Size > 1)
                {
                    obj.transform.localScale = new Vector3((float)db.Size, (float)db.Size, (float)db.Size);
                    obj.transform.Find("mapdikuai").GetComponent<UISprite>().depth += 1;
                    obj.transform.Find("aaa/neir1ong1").GetComponent<UILabel>().depth += 1;
                    obj.transform.Find("aaa/huobi_di1").GetComponent<UISprite>().depth += 1;
                    obj.transform.Find("aaa").localScale = new Vector3(0.33333334f, 0.33333334f, 0.33333334f);
                    obj.transform.Find("aaa").localPosition += new Vector3(0f, -15f, 0f);
                }
                else
                {
                    obj.transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }

            //处理旗帜逻辑
            if (info.rInfo != null)
            {
                if (info.rInfo.roleId == PlayerData.Roleid)
                {
                    obj.transform.Find("hongqi").gameObject.SetActive(false);
                    obj.transform.Find("lmqi").gameObject.SetActive(false);
                    obj.transform.Find("lanqi").gameObject.SetActive(true);
                }
                else if (info.rInfo.roleId > 0)
                {
                    if (PlayerData.IsInOneAlliance(info.rInfo.roleId))
                    {
                        obj.transform.Find("hongqi").gameObject.SetActive(false);
                        obj.transform.Find("lanqi").gameObject.SetActive(false);
                        obj.transform.Find("lmqi").gameObject.SetActive(true);
                    }
                    else
                    {
                        obj.transform.Find("lanqi").gameObject.SetActive(false);
                        obj.transform.Find("lmqi").gameObject.SetActive(false);
                        obj.transform.Find("hongqi").gameObject.SetActive(true);
                    }
                }
                else
                {
                    //红色旗帜关闭
                    obj.transform.Find("hongqi").gameObject.SetActive(false);
                    obj.transform.Find("lanqi").gameObject.SetActive(false);
                    obj.transform.Find("lmqi").gameObject.SetActive(false);
                }
            }
            else
            {
                //红色旗帜关闭
                obj.transform.Find("hongqi").gameObject.SetActive(false);
                obj.transform.Find("lanqi").gameObject.SetActive(false);
                obj.transform.Find("lmqi").gameObject.SetActive(false);
            }
        }
    }

	/// <summary>
	/// Each bar's x scale is the count over the main island's maximum, clamped to 1, e.g. 1500 ore
	/// against a maximum of 1000 gives 1.5, which is clamped to 1; there is no lower clamp.
	/// </summary>
	void refreshTopData(ExpeditionMainData data){
		//////////////////顶部通用///////////////////////////////
		//战斗力
		transform.Find("dingbu/touxiang/zhandouli/zhanli_lbl").GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
		transform.Find("dingbu/touxiang/zhandouli/zhanli_lbl").GetComponent<UILabel>().text = data.power.ToString();
		//设置资源条
        //矿石
        transform.Find("dingbu/ziyuan/diamond/d_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(data.oreCnt);
        //气体
        transform.Find("dingbu/ziyuan/qiti/qt_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(data.gasCnt);
        //气油
        transform.Find("dingbu/ziyuan/qiyou/qy_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(data.oilCnt);
        //金钱
        transform.Find("dingbu/ziyuan/zijing/zj_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(data.cashCnt);
		//vip
		transform.Find("dingbu/mingzi/dengji_lbl").GetComponent<UILabel>().text = "VIP" + PlayerData.VipInfo.lv;
		
		// All maxima are looked up for the island at MainLandIndex. Float division means a zero
		// maximum with a positive count gives infinity, which the clamp turns into 1.
		float jindu = (float)data.oreCnt / (float)PlayerData.GetOreMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
		jindu = jindu > 1.0f ? 1f : jindu;
		transform.Find("dingbu/ziyuan/diamond/ziyuan_di_jindutiao1").localScale = new Vector3(jindu, 1f, 1f);
		
		jindu = (float)data.gasCnt / (float)PlayerData.GetGasMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
		jindu = jindu > 1.0f ? 1f : jindu;
		transform.Find("dingbu/ziyuan/qiti/ziyuan_di_jindutiao2").localScale = new Vector3(jindu, 1f, 1f);
		
		jindu = (float)data.oilCnt / (float)PlayerData.GetOilMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
		jindu = jindu > 1.0f ? 1f : jindu;
		transform.Find("dingbu/ziyuan/qiyou/ziyuan_di_jindutiao3").localScale = new Vector3(jindu, 1f, 1f);
		
		jindu = (float)data.cashCnt / (float)PlayerData.GetCashMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
		jindu = jindu > 1.0f ? 1f : jindu;
		transform.Find("dingbu/ziyuan/zijing/ziyuan_di_jindutiao4").localScale = new Vector3(jindu, 1f, 1f);
		
		transform.Find("dingbu/huobi/zuanshi/neir1ong1").GetComponent<UILabel>().text = data.diamondCnt.ToString();
		
		// Stamina label reads "current/max", and the bar below uses the same ratio clamp.
		transform.Find("dingbu/tili/tl_neirong").GetComponent<UILabel>().text = PlayerData.GetTili().ToString() + "/" + PlayerData.GetTiliMax().ToString();
		jindu = (float)PlayerData.GetTili() / (float)PlayerData.GetTiliMax();
		jindu = jindu > 1.0f ? 1f : jindu;
		transform.Find("dingbu/tili/ziyuan_di_jindutiao5").localScale = new Vector3(jindu, 1f, 1f);
		
		// Population label is "popNow/capacity" for the main island, with its bar clamped the same
		// way.
		transform.Find("dingbu/renkou/rk_neirong").GetComponent<UILabel>().text = PlayerData.IslandList[PlayerData.MainLandIndex].popNow + "/"
			+ PlayerData.GetPeopleAll(PlayerData.IslandList[PlayerData.MainLandIndex].id);
		jindu = (float)PlayerData.IslandList[PlayerData.MainLandIndex].popNow / (float)PlayerData.GetPeopleAll(PlayerData.IslandList[PlayerData.MainLandIndex].id);
		jindu = jindu > 1.0f ? 1f : jindu;
		transform.Find("dingbu/renkou/ziyuan_di_jindutiao66").localScale = new Vector3(jindu, 1f, 1f);
	}

    /// <summary>
    /// Sets the same active state on every entry in m_TeamList; an empty list leaves nothing to
    /// change.
    /// </summary>
    void setshowoffTeam(bool onoff)
	{
		for(int i=0; i<m_TeamList.Count; i++)
		{
			m_TeamList[i].gameObject.SetActive(onoff);
		}
	}
}
