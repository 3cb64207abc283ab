/*
 * Draws and maintains the map part of the expedition screen. refreshMap keeps a 9×13 tile window
 * of map objects around the centre tile in m_Data: it destroys objects outside the window and
 * creates or updates the rest through refreshMapPoint, a few per frame. Every tile object is keyed
 * by x*1000+y. The tiles' click, drag and press handlers share the scroll offset m_SX/m_SY and the
 * inertia fields m_Accelerated, m_IsMove and m_DragDeltaPos. Init should store the new centre and
 * offset before refreshMap or RefreshDistanceFromIsland read them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class UI_ExpeditionMain : MonoBehaviour
{
	/// <summary>
	/// Shows how far the current view is from the main island. When the island is off screen, it
	/// also places and rotates an arrow on the screen edge that points toward it.
	/// </summary>
	private void RefreshDistanceFromIsland()
	{
		SettingDB setting = GameLocalData.GetSettingDBByParam("PerPointDistance");
		// The setting must hold an integer string, because int.Parse throws on anything else.
		int perpoint = int.Parse(setting.Value);
		int dis = 0;
		if(PlayerData.GetFlagValue(PlayerData.FlagID.Guide))
		{
			// The view centre in tiles is m_Data plus the pixel offset divided by 128. The
			// Euclidean distance from it to the main island is scaled by perpoint and truncated.
			// Example: 3 tiles right, 0 up, no offset and perpoint 10 gives dis = 30.
			dis = (int)(Mathf.Sqrt((m_Data.x + m_SX / 128 - PlayerData.IslandList[PlayerData.MainLandIndex].x)
			                       * (m_Data.x + m_SX / 128 - PlayerData.IslandList[PlayerData.MainLandIndex].x) +
			                       (m_Data.y + m_SY / 128 - PlayerData.IslandList[PlayerData.MainLandIndex].y) * 
			                       (m_Data.y + m_SY / 128 - PlayerData.IslandList[PlayerData.MainLandIndex].y)) * perpoint);
		}
		else
		{
			dis = 0;
		}
		transform.Find("jiantou/juli").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("kilometre"), dis);	
		// A zero distance also covers the flag-off case. Returning here avoids the zero-length
		// direction below.
		if (dis == 0)
		{
			transform.Find("jiantou").gameObject.SetActive(false);
			return;
		}
		// This is the island's offset from the view centre in screen pixels, using the same 128
		// pixels per tile as tile placement. With the island 3 tiles right, x1 = 384 and y1 = 0.
		float x1 = (PlayerData.IslandList[PlayerData.MainLandIndex].x - m_Data.x) * 128 - m_SX;
		float y1 = (PlayerData.IslandList[PlayerData.MainLandIndex].y - m_Data.y) * 128 - m_SY;
		float x2 = 0;
		float y2 = 0;
		// Here cos is the cosine of the angle between +x and the vector from the island to the
		// centre. Acos only returns 0–180°, so the sign of y1 picks the rotation direction, and
		// 57.295776 converts radians to degrees. In the example cos = -1, giving a rotation of
		// +180.
		float cos = (x2 - x1) / Mathf.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
		if (y1 > y2)
		{
			transform.Find("jiantou").localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, -(57.295776f * Mathf.Acos(cos))));
		}
		else
		{
			transform.Find("jiantou").localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 57.295776f * Mathf.Acos(cos)));
		}
		// This finds where the ray meets the vertical line at x = 237.5, so yl = 237.5·|tan|. Past
		// 300, yl is clamped and xl is recomputed on the same ray as yl/|tan|. When x1 is 0 the
		// tangent is infinite, so yl clamps to 300 and xl becomes 0.
		float xl = 237.5f;
		float xtemp = xl / cos;
		float yl = Mathf.Sqrt(xtemp * xtemp - xl * xl);
		if (yl > 300)
		{
			yl = 300;
			xl = Mathf.Sqrt(yl * yl / (1 / (cos * cos) - 1));
		}
		// yl and xl are unsigned until these checks. A downward target is clamped to -230 after
		// the mirroring, without recomputing xl.
		if (y2 > y1)
		{
			yl = -yl;
			if (yl < -230) yl = -230;
		}
		if (x2 > x1)
		{
			xl = -xl;
		}
		// A positive xl means the island is to the right, so the rotation is over 90°. Scaling the
		// label by (-1,-1) adds a half turn, so the text is not upside down.
		if (xl > 0)
		{
			transform.Find("jiantou/juli").localScale = new Vector3 (-1, -1, 1);
		}
		else
		{
			transform.Find("jiantou/juli").localScale = new Vector3(1, 1, 1);
		}
		transform.Find("jiantou").localPosition = new Vector3(xl, yl, 0);
		// The arrow is hidden when the island is nearer than the arrow's own screen position.
		// Example: the arrow at (237.5, 0) is 237.5/128·10 ≈ 18.6 away, which is under 30, so it
		// stays visible.
		if (dis < Mathf.Sqrt(xl * xl + yl * yl) / 128 * perpoint)
		{
			transform.Find("jiantou").gameObject.SetActive(false);
		}
		else
		{
			if(!transform.Find("jiantou").gameObject.activeInHierarchy)
			{
				transform.Find("jiantou").gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Puts the last chat line into the chat strip, top-left aligned and shrunk to fit. The final
	/// formatting is left to UILabel.dealPos with the blue colour tag.
	/// </summary>
	public void RefreshChatInfo(string lastChat)
	{
		UILabel lbl = transform.Find("liao/sssd").GetComponent<UILabel>();
		lbl.pivot = UIWidget.Pivot.TopLeft;
		lbl.overflowMethod = UILabel.Overflow.ShrinkContent;
		lbl.text = lastChat;
		UILabel.dealPos(lbl, lastChat, false, "[0000ff]");
	}

	/// <summary>
	/// Applies fresh expedition data to the screen. It prunes route-line objects, updates the
	/// header, team, coordinates and island tabs, wires the chat button, re-checks the selected
	/// ship, and greys the radar button if its building is not ready.
	/// </summary>
	void Init(ExpeditionMainData data, float sx, float sy, List<MapInfo> mapInfoList = null)
	{
		Dictionary<long, GameObject> ob = new Dictionary<long, GameObject>();
		// Keeps a line object only if its id is still in mapLineData or is a fleet in state 2 or
		// 4. Every other line object is destroyed.
		foreach (KeyValuePair<long, GameObject> kkk in m_LineDic) {
			bool isFind = false;
			for (int i = 0; i < data.mapLineData.Count; i++)
			{
				if (data.mapLineData [i].id == kkk.Key) {
					isFind = true;
					ob.Add (kkk.Key, kkk.Value);
					break;
				}
			}
			for (int i = 0; i < data.fleetList.Count; i++)
			{
				// The ContainsKey check stops a second Add of a key already kept from mapLineData.
				if (!ob.ContainsKey (kkk.Key) && data.fleetList [i].id == kkk.Key) {
					if (data.fleetList [i].state == 2 || data.fleetList [i].state == 4) {
						isFind = true;
						ob.Add (kkk.Key, kkk.Value);
						break;
					}
				}
			}
			if (!isFind) {
				UnityEngine.Object.Destroy (kkk.Value);
			}
		}
		// The surviving objects move to the new dictionary, and the destroyed ones are dropped
		// with the old one.
		m_LineDic.Clear ();
		m_LineDic = ob;
		
		refreshTopData (data);
		refreshTeam (data.fleetList);
		
		// The centre and pixel offset stored here are read later by refreshMap, refreshMapPoint
		// and RefreshDistanceFromIsland.
		m_Data = data;
		m_SX = sx;
		m_SY = sy;
		refreshPos (m_Data.x, m_Data.y);
		
		refreshCurIsland ();
		refreshPlayerIcon();
		
		UITool.AddBoxCollider (transform.Find ("liao/di3"));
		// Assigning with = replaces any earlier handler, so calling Init again does not stack
		// click actions.
		UIEventListener.Get (transform.Find ("liao/di3").gameObject).onClick = (GameObject cObj) => 
		{
			UITool.AddLastUI<UI_ExpeditionMain>(null);
			UI_Bottom bottom = UIFactory.FindUI<UI_Bottom>();
			int index = 15;
			bottom.Init(index, delegate()
			            {
				// With no remembered page, the chat opens on page 3 without an alliance and page 2
				// with one. Otherwise it reopens the last page. Every variant closes bottom frame
				// 15 when the chat closes.
				if(UI_MainChat.CurPage == -1)
				{
					if (PlayerData.MyAlliance == null || PlayerData.MyAlliance.info == null) 
					{
						UI_MainChat.CreateFrame(1, ServerData.SystemTime, 3, delegate () 
						                        {
							UIFactory.FindUI<UI_Bottom>().closeCurFrame(15);
						});
					}
					else
					{
						UI_MainChat.CreateFrame(1, ServerData.SystemTime, 2, delegate () 
						                        {
							UIFactory.FindUI<UI_Bottom>().closeCurFrame(15);
						});
					}
				}
				else
				{
					UI_MainChat.CreateFrame(1, ServerData.SystemTime, UI_MainChat.CurPage, delegate () 
					                        {
						UIFactory.FindUI<UI_Bottom>().closeCurFrame(15);
					});
				}
			});
		};
		
		transform.Find ("mudao/mudao3").gameObject.SetActive (true);
		transform.Find ("mudao/mudao2").gameObject.SetActive (true);
		transform.Find ("mudao/mudao1").gameObject.SetActive (true);
		// With one island all three tabs are hidden, with two the third is hidden, and with three
		// or more all show.
		if (data.islandList.Count < 3) {
			transform.Find ("mudao/mudao3").gameObject.SetActive (false);
		}
		if (data.islandList.Count < 2) {
			transform.Find ("mudao/mudao2").gameObject.SetActive (false);
			transform.Find ("mudao/mudao1").gameObject.SetActive (false);
		}
		// The main island's tab label turns yellow and the others white. An index outside 0–2
		// leaves the colours unchanged.
		switch (PlayerData.MainLandIndex) {
		case 0:	
			transform.Find ("mudao/mudao1/zhudao").GetComponent<UILabel> ().color = new Color(1,1,0);
			transform.Find ("mudao/mudao2/zhudao").GetComponent<UILabel> ().color = new Color(1,1,1);
			transform.Find ("mudao/mudao3/zhudao").GetComponent<UILabel> ().color = new Color(1,1,1);
			break;
		case 1:
			transform.Find ("mudao/mudao1/zhudao").GetComponent<UILabel> ().color = new Color(1,1,1);
			transform.Find ("mudao/mudao2/zhudao").GetComponent<UILabel> ().color = new Color(1,1,0);
			transform.Find ("mudao/mudao3/zhudao").GetComponent<UILabel> ().color = new Color(1,1,1);
			break;
		case 2:
			transform.Find ("mudao/mudao1/zhudao").GetComponent<UILabel> ().color = new Color(1,1,1);
			transform.Find ("mudao/mudao2/zhudao").GetComponent<UILabel> ().color = new Color(1,1,1);
			transform.Find ("mudao/mudao3/zhudao").GetComponent<UILabel> ().color = new Color(1,1,0);
			break;
		}
		// The detail page stays open only while the selected ship is a fleet in state 2 or 4, or
		// still has a map line.
		if (m_SelectShipID > 0)
		{
			bool isFind = false;
			for (int i = 0; i < data.fleetList.Count; i++)
			{
				if (data.fleetList [i].id == m_SelectShipID) {
					if (data.fleetList [i].state == 2 || data.fleetList [i].state == 4) {
						isFind = true;
						break;
					}
				}
			}
			for (int j = 0; j < data.mapLineData.Count; j ++)
			{
				if (data.mapLineData [j].id == m_SelectShipID)
				{
					List<long> infos = new List<long>();
					infos.Add(m_SelectShipID);
					// Requests fresh line info for the selected line. The completion callback does
					// nothing.
					StartCoroutine(NetCmd.GetLineInfo(infos, delegate(List<LineDetailInfo> obj){}));
					isFind = true;
					break;
				}
			}
			if (!isFind) 
			{
				CloseDetailPage ();
			}
		}
		// Radar is shown as usable when building template 23 on the main island has a status above
		// 1.
		BuildingInfo bi = PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, 23);
		if(bi != null && bi.status > 1)
		{
			transform.Find("leida").GetComponent<UIButton>().defaultColor = new Color(1,1,1,1);
		}
		else
		{
			// Greying sets both the button's default colour and its background sprite. The white
			// branch changes only the default colour.
			transform.Find("leida").GetComponent<UIButton>().defaultColor = new Color(0.5f, 0.5f, 0.5f, 1);
			transform.Find("leida/Background").GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f, 1);
		}
	}
	
	private void refreshPlayerIcon()
	{
		UITool.SetSpriteMask2(transform.Find("dingbu/touxiang/touxiang").GetComponent<UISprite>(), "mask_MainUI", PlayerData.Icon);
	}
	
	private void refreshCurIsland()
	{
	}
	
	private void refreshPos(int x, int y)
	{
		transform.Find("tishi/X1112").GetComponent<UILabel>().text = "X:" + x;
		transform.Find("tishi/Y1112").GetComponent<UILabel>().text = "Y:" + y;
	}
	
	/// <summary>
	/// Plays the relocation effect on an existing tile that is owned by a role. Tiles outside the
	/// loaded window are ignored.
	/// </summary>
	public void AddPos(int x, int y, MapInfo minfo)
	{
		if (m_MapObjList.ContainsKey (x * 1000 + y) && minfo.iInfo != null && minfo.iInfo.roleId > 0) 
		{
			StartCoroutine (CreateAnim (m_MapObjList [x * 1000 + y].transform.Find ("mapdikuai"), "SE_banqianchu", 5));
		}
	}
	
	/// <summary>
	/// Clears a tile's effects and resets its MapInfo to an empty entry with the same coordinates.
	/// It then plays an effect chosen by what the tile held.
	/// </summary>
	public void DelPos(int x, int y)
	{
		if (m_MapObjList.ContainsKey (x * 1000 + y))
		{
			if(m_MapObjList [x * 1000 + y].transform.Find("mapdikuai/anim") != null)
			{
				UnityEngine.GameObject.Destroy (m_MapObjList [x * 1000 + y].transform.Find("mapdikuai/anim").gameObject);
			}
			if(m_MapObjList [x * 1000 + y].transform.Find("mapdikuai/zhaohuo") != null)
			{
				UnityEngine.GameObject.Destroy (m_MapObjList [x * 1000 + y].transform.Find("mapdikuai/zhaohuo").gameObject);			
			}
			// There is no break, so every entry with these coordinates is checked.
			for (int i = 0; i < m_MapInfoList.Count; i++)
			{
				if (m_MapInfoList[i].x == x && m_MapInfoList[i].y == y)
				{
					if (m_MapInfoList [i].iInfo != null && m_MapInfoList [i].iInfo.roleId > 0)
					{
						m_MapInfoList[i] = new MapInfo ();
						m_MapInfoList [i].x = x;
						m_MapInfoList [i].y = y;
						setMapObj (m_MapObjList [x * 1000 + y], m_MapInfoList [i]);
						StartCoroutine (CreateAnim (m_MapObjList [x * 1000 + y].transform.Find ("mapdikuai"), "SE_banqianchu", 5));
					}
					else if (m_MapInfoList [i].templateId > 2000 && m_MapInfoList [i].templateId < 5001)
					{
						m_MapInfoList[i] = new MapInfo ();
						m_MapInfoList [i].x = x;
						m_MapInfoList [i].y = y;
						setMapObj (m_MapObjList [x * 1000 + y], m_MapInfoList [i]);
						StartCoroutine (CreateAnim (m_MapObjList [x * 1000 + y].transform.Find ("mapdikuai"), "SE_gwsw", 5));
					}
					else if (m_MapInfoList [i].templateId > 5000 && m_MapInfoList [i].templateId < 8001)
					{
						m_MapInfoList[i] = new MapInfo ();
						m_MapInfoList [i].x = x;
						m_MapInfoList [i].y = y;
						setMapObj (m_MapObjList [x * 1000 + y], m_MapInfoList [i]);
						StartCoroutine (CreateAnim (m_MapObjList [x * 1000 + y].transform.Find ("mapdikuai"), "SE_ziyuanxs", 5));
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Spawns effect str for sec under a container child named pName of obj. It creates the
	/// container at the given scale if none exists.
	/// </summary>
	IEnumerator CreateAnim(Transform obj, string str, int sec, string pName = "anim", float scale = 1)
	{
		// Destroy takes effect only after the current frame, so this wait lets an "anim" container
		// removed in DelPos disappear before Find checks for it.
		yield return null;
		//创建前先删除同名的预设，再一起创建，使后创建的预设在界面的最上层
		if (obj.Find (pName) != null) 
		{
			if(obj.Find(pName + "/" + str)!=null)
			{
				UnityEngine.GameObject.Destroy (obj.Find (pName + "/" + str).gameObject);
				yield return null;
				yield return null;
				yield return null;
			}
			UITool.CreateAnim (obj.Find (pName), str, sec, null, true, true, 9);
		}		
		else 
		{
			// The new container is placed at the tile origin. The three frames waited below pass
			// before the effect is created inside it.
			UnityEngine.GameObject _obj = new UnityEngine.GameObject ();
			_obj.name = pName;
			_obj.transform.parent = obj;
			_obj.transform.localScale = new Vector3 (scale, scale, scale);
			_obj.transform.localPosition = new Vector3 (0, 0, 0);
			
			UILabel lbl = _obj.AddComponent<UILabel>();
			lbl.text = ".";

			yield return null;
			yield return null;
			yield return null;

			UITool.CreateAnim (_obj.transform, str, sec, null, true, true, 9);
		}	
	}
	
	/// <summary>
	/// 刷新地图上的某点
	/// </summary>
	/// <param name="maplist">Maplist.</param>
	public void refreshMapPoint(MapInfo maplist)
	{
		// Creates or updates the object for one map tile. New objects are made only inside the
		// window of ±4 tiles in x and ±6 in y around m_Data.
		if (maplist == null)
		{
			return;
		}
		GameObject obj = null;
		GameObject mapokuai = transform.Find("mapdikuai").gameObject;
		
		if (!m_MapObjList.ContainsKey(maplist.x * 1000 + maplist.y))
		{
			// This is the same window test that refreshMap uses to keep or destroy objects.
			if (m_Data.x - 4 <= maplist.x && m_Data.x + 4 >= maplist.x && m_Data.y - 6 <= maplist.y && m_Data.y + 6 >= maplist.y)
			{

				obj = UnityEngine.Object.Instantiate(mapokuai) as GameObject;
				obj.transform.parent = m_DragObj.transform;
				obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				obj.SetActive(true);
				UITool.AddBoxCollider(obj.transform.Find ("mapdikuai"));
				// Records the template's own local position on each new tile.
				m_OffSetX = mapokuai.transform.localPosition.x;
				m_OffSetY = mapokuai.transform.localPosition.y;
				// The click handler parses this "x_y" name back into coordinates, so the format
				// must stay two integers joined by an underscore.
				obj.name = maplist.x + "_" + maplist.y;
				// Tiles are 128 pixels apart, shifted by the scroll offset. Example: tile
				// (m_Data.x+2, m_Data.y-1) with m_SX = 40 and m_SY = 0 sits at (216, -128).
				obj.transform.localPosition = new Vector3((maplist.x - m_Data.x) * 128 - m_SX , (maplist.y - m_Data.y) * 128 - m_SY, 0);
				UIEventListener.Get(obj.transform.Find("mapdikuai").gameObject, "m_spaceclick").onClick = delegate(GameObject _obj)
				{
					string key = _obj.transform.parent.name;
					Vector3 pos = _obj.transform.position;
					string[] str = key.Split('_');
					int x = int.Parse(str[0]);
					int y = int.Parse(str[1]);
					if (x < 0 || x > 899 || y < 0 || y > 899) return;
					// Clicks are ignored while a request is pending, while inertial scrolling
					// still moves, or when the tile is already selected.
					if (m_IsSend || Mathf.Abs(m_Accelerated.x) > 0.001f || Mathf.Abs(m_Accelerated.y) > 0.001f || m_CutSelectIndex == (x * 1000 + y)) return;
					int index = -1;
					for (int i = 0; i < m_MapInfoList.Count; i++)
					{
						if (m_MapInfoList[i].x == x && m_MapInfoList[i].y == y)
						{
							index = i;
							break;
						}
					}
					if (index > -1)
					{
						m_LightChoosen.transform.position = pos;
						m_LightChoosen.SetActive(true);
						iAction.AddAction(m_LightChoosen, new ActionForever(new ActionSequence(new ActionFadeInNGUI(0.5f, 0.6f, 0), new ActionFadeOutNGUI(0.5f, 0.6f))));
						refreshObjDetailInfo(m_MapInfoList[index], _obj.transform.parent.gameObject);					
					}
				};
				UIEventListener.Get(obj.transform.Find("mapdikuai").gameObject).onDrag = delegate(GameObject go, Vector2 delta) 
				{
					// Dragging moves the offset opposite to the finger. The first drag event
					// stamps the start time and stops any inertia. Each event closes the details,
					// hides the highlight and moves the sky layer by the same delta.
					m_SX -= delta.x;
					m_SY -= delta.y;
					if (m_DragStartFrame < 0)
					{
						m_DragStartFrame = UnityEngine.Time.realtimeSinceStartup;;
						m_Accelerated = new Vector3(0, 0, 0);
						m_IsMove = false;
					}
					CloseDetailPage();
					m_DragDeltaPos = new Vector3(delta.x, delta.y, 0);
					m_LightChoosen.SetActive(false);
					UIFactory.FindUI<UI_MapSky>().SetGroundOffSet(new Vector3(delta.x, delta.y, 0));
				};
				// On release, the last drag delta becomes the inertial velocity m_Accelerated. The
				// drag state is then reset so the next drag starts fresh.
				UIEventListener.Get(obj.transform.Find("mapdikuai").gameObject).onPress = delegate(GameObject go, bool state)
				{
					if (state == true)
					{
						m_IsDrag = true;					
					}
					else
					{
						m_IsDrag = false;
						m_SpringFrame = UnityEngine.Time.realtimeSinceStartup;
						m_Accelerated = m_DragDeltaPos;
						m_IsMove = true;
						m_DragStartFrame = -1;
						m_DragDeltaPos = new Vector3(0, 0, 0);
					}
				};
				
				//判断该点是否有建筑物
				m_MapObjList.Add(maplist.x * 1000 + maplist.y, obj);
				setMapObj(obj, maplist);
			}
		}
		else
		{
			obj = m_MapObjList[maplist.x * 1000 + maplist.y];
			setMapObj(obj, maplist);
		}
	}

	/// <summary>
	/// 刷新整体地图
	/// </summary>
	/// <param name="maplist">Maplist.</param>
	public IEnumerator refreshMap(List<MapInfo> maplist)
	{
		// Rebuilds the map from maplist while a spinner turns. It destroys tile objects outside
		// the window, refreshes each point, then reopens the selected tile's details if it is
		// still in the list.
		transform.Find ("jiazaizhong").gameObject.SetActive (true);
		iAction.AddAction (transform.Find ("jiazaizhong").gameObject, new ActionForever (new ActionRotateBy (0.2f, new Vector3 (0, 0, 90))));
		GameObject mapobj = transform.Find ("mapdikuai").gameObject;
		UICommon.SetDepthWithChild (mapobj, 3);
		mapobj.transform.Find ("mapdikuai").GetComponent<UIWidget> ().depth = 2;
		m_MapInfoList = maplist;
		Dictionary<int, GameObject> mapObjList = new Dictionary<int, GameObject>();
		List<int> keys = new List<int> (m_MapObjList.Keys);
		for (int i = 0; i < keys.Count; i++)
		{
			// Keys decode as x = key/1000 and y = key%1000, so 12345 becomes tile (12, 345).
			int x = keys[i] / 1000;
			int y = keys[i] % 1000;
			if (m_Data.x - 4 <= x && m_Data.x + 4 >= x && m_Data.y - 6 <= y && m_Data.y + 6 >= y)
			{
				mapObjList.Add(x * 1000 + y, m_MapObjList[keys[i]]);
			}
			else
			{
				UnityEngine.Object.Destroy(m_MapObjList[keys[i]]);
			}
		}
		m_MapObjList = mapObjList;
		for (int i = 0; i < maplist.Count; i++)
		{
			refreshMapPoint(maplist[i]);
			// This yields after indices 0, 5, 10 and so on, so the first frame builds one tile and
			// later frames build five.
			if (i % 5 == 0)
			{
				yield return null;
			}
		}
		yield return null;
		// m_CutSelectIndex uses the same x*1000+y key as the tile dictionary.
		if (m_CutSelectIndex > -1)
		{
			int selectIndex = -1;
			int x = m_CutSelectIndex / 1000;
			int y = m_CutSelectIndex % 1000;
			for (int i = 0; i < m_MapInfoList.Count; i++)
			{
				if (m_MapInfoList[i].x == x && m_MapInfoList[i].y == y)
				{
					selectIndex = i;
					break;
				}
			}
			if (selectIndex > -1)
			{
				refreshObjDetailInfo(m_MapInfoList[selectIndex], m_MapObjList[x * 1000 + y]);
			}
		}
		transform.Find ("jiazaizhong").gameObject.SetActive (false);
		if(m_IsDisable)
		{
			m_IsDisable = false;
		}
	}
	
	/// <summary>
	/// Opens the detail popup above a moving ship's route object. It shows the ship as returning or
	/// attacking, with a countdown, and marks the ship's label as searched.
	/// </summary>
	private void refreshObjDetailInfo2(long teamid, int index, string tname, string name, int state)
	{
		CloseDetailPage();
		m_SelectShipID = teamid;
		LineInfo line = PlayerData.GetLine (teamid);
		if (line != null)
		{
			m_ObjDetail = UnityEngine.Object.Instantiate(transform.Find("dianji").gameObject) as GameObject;
			m_ObjDetail.name = teamid.ToString();
			// The popup is parented beside the ship object found through m_LineDic and
			// m_LineshipDic. Both lookups throw if teamid has no entry.
			m_ObjDetail.transform.parent = m_LineshipDic[m_LineDic[m_SelectShipID]].transform.parent;
			m_ObjDetail.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			Vector3 tepos = transform.Find ("dianji").localPosition;
			m_ObjDetail.transform.position = m_LineshipDic [m_LineDic [m_SelectShipID]].transform.position;
			// The popup starts at the ship's world position, then moves by the template's y and
			// back by the tile template's x.
			m_ObjDetail.transform.localPosition += new Vector3 (-transform.Find ("mapdikuai").localPosition.x, tepos.y, 0);
			m_ObjDetail.SetActive(true);
			m_ObjDetail.transform.Find("caidan/xinxi/wurencaiji").gameObject.SetActive(false);
			m_ObjDetail.transform.Find("caidan/xinxi/chakanwj").gameObject.SetActive(false);
			m_ObjDetail.transform.Find("caidan/xinxi/zijicaiji").gameObject.SetActive(false);
			m_ObjDetail.transform.Find("caidan/xinxi/bierencaiji").gameObject.SetActive(true);
			if (line.chuzhengType == 2) 
			{
				m_ObjDetail.transform.Find ("caidan/xinxi/bierencaiji/xxnr1").GetComponent<UILabel>().text = GameLocalData.GetLocalText("returning");
				// The span from GetSpanTime is divided by 10 and then used as seconds for both the
				// label and the countdown.
				int shengyu = TimeTools.GetSpanTime(line.time);
				m_ObjDetail.transform.Find ("caidan/xinxi/bierencaiji/xxnr2").GetComponent<UILabel>().text = UITool.ChangeSecToTime (shengyu/10);
				// The countdown runs on a host attached to the popup itself, so destroying the
				// popup stops it.
				MonoBehaviour mono = m_ObjDetail.AddComponent<CoroutineHost> ();
				mono.StartCoroutine (refreshShipTime (m_ObjDetail.transform.Find ("caidan/xinxi/bierencaiji/xxnr2").GetComponent<UILabel> (), shengyu/10));
			} 
			else 
			{
				m_ObjDetail.transform.Find ("caidan/xinxi/bierencaiji/xxnr1").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("atkzhong"), line.arriveX + ":" + line.arriveY);
				m_ObjDetail.transform.Find ("caidan/xinxi/bierencaiji/xxnr1").GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
				UILabel.dealPos(m_ObjDetail.transform.Find ("caidan/xinxi/bierencaiji/xxnr1").GetComponent<UILabel>(),string.Format(GameLocalData.GetLocalText("atkzhong"), line.arriveX + ":" + line.arriveY),false, "[ffc63e]");
				int shengyu = TimeTools.GetSpanTime(line.time);
				m_ObjDetail.transform.Find ("caidan/xinxi/bierencaiji/xxnr2").GetComponent<UILabel>().text = UITool.ChangeSecToTime (shengyu/10);
				MonoBehaviour mono = m_ObjDetail.AddComponent<CoroutineHost> ();
				mono.StartCoroutine (refreshShipTime (m_ObjDetail.transform.Find ("caidan/xinxi/bierencaiji/xxnr2").GetComponent<UILabel> (), shengyu/10));
			}
		}
		
		m_ObjDetail.transform.Find("zuobiao").gameObject.SetActive(false);
		m_ObjDetail.transform.Find("caidan/caidananniu").gameObject.SetActive(false);
		m_ObjDetail.transform.Find("caidan/jishucaidananniu").gameObject.SetActive(false);
		
		// The popup starts at zero scale and grows in over 0.1 seconds.
		m_ObjDetail.transform.localScale = new Vector3(0, 0, 1); 
		iAction.AddAction(m_ObjDetail, new ActionBezierScaleTo(0.1f, new Vector3(0.8f, 0.8f, 0.8f), new Vector3(1, 1, 1)));
		//设置为已搜索状态
		m_LineshipDic [m_LineDic[teamid]].transform.Find ("mapdikuai/aaa/huobi_di1").gameObject.SetActive (true);
		// The label shows name when it is non-empty and falls back to tname otherwise.
		if (name != string.Empty)
		{
			m_LineshipDic [m_LineDic[teamid]].transform.Find ("mapdikuai/aaa/neir1ong1").gameObject.SetActive (true);
			m_LineshipDic [m_LineDic[teamid]].transform.Find ("mapdikuai/aaa/neir1ong1").GetComponent<UILabel> ().text = name;
		}
		else
		{
			m_LineshipDic [m_LineDic[teamid]].transform.Find ("mapdikuai/aaa/neir1ong1").gameObject.SetActive (true);
			m_LineshipDic [m_LineDic[teamid]].transform.Find ("mapdikuai/aaa/neir1ong1").GetComponent<UILabel> ().text = tname;
		}
	}

	/// <summary>
	/// Counts down once per second and shows each new value. Example: 3 shows 2, 1 and 0 over three
	/// seconds. A start of 0 or less never changes the label.
	/// </summary>
	private IEnumerator refreshShipTime(UILabel lbl, int secAll)
	{
		while (secAll > 0) {
			yield return new WaitForSeconds (1.0f);
			secAll--;
			lbl.text = UITool.ChangeSecToTime (secAll);
		}
	}
} 
