/*
 * Shows the player's saved map points in a scrolling list that reuses at most seven row objects.
 * CreateCollect loads the UI bundle, GetMapInfo asks the server for each saved point's map details
 * and merges them with PlayerData.CollectPointList, and Init fills the rows. Each row's GameObject
 * name holds the index of its entry in m_MapDataList. Update moves rows that scroll out of view to
 * the other end and rebinds them, and the row buttons read the row name to edit, delete or jump to
 * a point. UpdateCollectInfo pushes a rename into the list while it is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class UI_Collect : MonoBehaviour
{
	private long m_ticks;
	private List<MapData> m_MapDataList;
	public List<GameObject> m_ObjList = new List<GameObject>();
	private Vector3 m_FirstPos;
	/// <summary>
	/// Range of data indices currently bound to the pooled rows. Update shifts both by one together
	/// when it recycles a row, so they stay at most six apart.
	/// </summary>
	private int m_IndexMin;
	private int m_IndexMax;
	/// <summary>
	/// m_MinY and m_MaxY are the row y limits past which a row is recycled, measured against the
	/// scroll view's start offset m_ScY. m_DeltaY is the signed spacing between rows.
	/// </summary>
	private float m_MinY;
	private float m_MaxY;
	private float m_DeltaY;
	private float m_ScY;

	public static void GetMapInfo(Action<List<MapData>> callback)
	{
		List<Vector2> vec2ListMini = new List<Vector2>();	//小地图聚集点坐标list
		for (int i = 0; i < PlayerData.CollectPointList.Count; i++)
		{
			Vector2 pointInfo = new Vector2();
			pointInfo.x = (float)PlayerData.CollectPointList[i].x;
			pointInfo.y = (float)PlayerData.CollectPointList[i].y;
			vec2ListMini.Add(pointInfo);
		}
		
		// The callback pairs result i with CollectPointList[i] for type and name, so results are
		// matched to saved points by their position in the request.
		CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetSimpleMapPointList(vec2ListMini, (list) => {
			List<MapData> mapDataList = new List<MapData>();
			for (int i = 0; i < list.Count; i++)
			{
				MapData mapData = new MapData();
				mapData.type = PlayerData.CollectPointList[i].type;
				mapData.x = list[i].x;
				mapData.y = list[i].y;
				mapData.name = PlayerData.CollectPointList[i].name;
				
				// Icon choice: a role's own icon when role info is present, the fixed icon id 5022
				// when templateId is 0, and otherwise the creature table icon for templateId. A
				// negative templateId without role info leaves the icon unset.
				if (list[i].iInfo != null && list[i].iInfo.roleId > 0)	//icon
				{
					mapData.icon = list[i].iInfo.icon;
				}
				else if (list[i].templateId == 0)	//头像
				{
					mapData.icon = 5022;
				}
				else if (list[i].templateId > 0)	//怪物
				{
					CreatureDB cdb = GameLocalData.GetCreatureDBByID(list[i].templateId);
					mapData.icon = cdb.Icon;
				}
				mapDataList.Add (mapData);
			}
			callback.Invoke(mapDataList);
		}));
	}

	public static void CreateCollect()
	{
		CoroutineHost host = CoroutineHost.GetCoroutineHost();
		List<string> list = new List<string>();
		list.Add(UIFactory.GetResPath<UI_Collect>());
		// The list is created only after both the bundle and the server data have arrived, so Init
		// always gets the fetched list.
		host.StartCoroutine(ResourceMgr.LoadResBundle(list, () => {
			GetMapInfo(obj => {
				UI_Collect cc = UIFactory.CreateGetUI<UI_Collect>();
				cc.Init(obj);
			});
		}));
	}

	/// <summary>
	/// ui未打开过不会刷新数据
	/// </summary>
	public static void UpdateCollectInfo(int x, int y, string name)
	{
		UI_Collect cc = UIFactory.FindUI<UI_Collect>();
		if (cc == null)
		{
			return;
		}
		// Only the first entry with matching coordinates is renamed, then the row showing it is
		// redrawn. An entry scrolled out of view is repainted later, when Update rebinds a row to
		// it.
		for (int i = 0; i < cc.m_MapDataList.Count; i++)
		{
			if (cc.m_MapDataList[i].x == x && cc.m_MapDataList[i].y == y)
			{
				cc.m_MapDataList[i].name = name;
				break;
			}
		}
		cc.refreshcollectinfo(x, y);
		
	}
	private void refreshcollectinfo(int x, int y)
	{
		for (int i = 0; i < m_ObjList.Count; i++)
		{
			// Row names are data indices written by setObjData.
			int p = int.Parse(m_ObjList[i].name);
			if (m_MapDataList[p].x == x && m_MapDataList[p].y == y)
			{
				setObjData(m_ObjList[i], m_MapDataList[p], p);
				break;
			}
		}
	}

	private void Awake()
	{
		UICommon.ScreenAutoFit(gameObject);
		UIFactory.GrayShade(-1, this.gameObject, 0.7f);

		// The tiao child gives the row spacing in RefreshObj. The colliders on tiao and disan are
		// disabled so these objects don't take clicks.
		transform.Find("sc/ScrollView/tiao").GetComponent<BoxCollider>().enabled = false;
		transform.Find("sc/ScrollView/disan").GetComponent<BoxCollider>().enabled = false;
		// Starting y of the scroll view. Update adds the view's current y to each row's y and
		// compares the sum against limits shifted by this value, so only scrolling since the list
		// opened counts.
		m_ScY = transform.Find("sc/ScrollView").localPosition.y;
		
		UIEventListener.Get(transform.Find("guanbi").gameObject).onClick = delegate(GameObject obj) {
			UIFactory.DestroyUI<UI_Collect>();
		};

		//收藏点条数说明
		UIEventListener.Get(transform.Find("wenzi/yuan").gameObject).onClick = delegate(GameObject obj) {
			UI_CaptainQuality.Create(1, GameLocalData.GetLocalText("Collection")); //"收藏点";
		};
		UITool.UIPopUp(gameObject);
	}

	private void Start()
	{
		UIFactory.BackKeyCallback = ()=> {
			UIFactory.DestroyUI<UI_Collect>();
		};
	}
	void OnDestroy()
	{
		UIFactory.BackKeyCallback = null;
	}
	void Update()
	{
		m_ticks++;

		for (int i = 0; i < m_ObjList.Count; i++)
		{
			Vector3 pos = m_ObjList[i].transform.localPosition;
			// Example with the first row at y 0 and a spacing of -100: m_MinY is 100 and m_MaxY is
			// -600. A row dragged above 100 has left the top, so it takes the index after
			// m_IndexMax and moves to the bottom. A row dropped below -600 takes the index before
			// m_IndexMin and moves to the top. At either end of the data the row stays where it
			// is.
			if (pos.y + transform.Find("sc/ScrollView").localPosition.y > m_MinY + m_ScY)
			{
				//下
				if (m_IndexMax >= m_MapDataList.Count - 1)
				{
					continue;
				}
				m_IndexMin ++;
				m_IndexMax ++;
				m_ObjList[i].SetActive(true);
				m_ObjList[i].transform.parent = transform.Find("sc/ScrollView");
				m_ObjList[i].transform.localScale = new Vector3(1, 1,1);
				// m_IndexMax has already been advanced, so the row lands in the slot for the new
				// last index.
				m_ObjList[i].transform.localPosition = m_FirstPos + new Vector3(0, m_IndexMax * m_DeltaY, 0);
				setObjData(m_ObjList[i], m_MapDataList[m_IndexMax], m_IndexMax);
			}
			else if (pos.y + transform.Find("sc/ScrollView").localPosition.y < m_MaxY + m_ScY)
			{
				if (m_IndexMin <= 0)
				{
					continue;
				}
				m_IndexMin --;
				m_IndexMax --;
				m_ObjList[i].SetActive(true);
				m_ObjList[i].transform.parent = transform.Find("sc/ScrollView");
				m_ObjList[i].transform.localScale = new Vector3(1, 1,1);
				m_ObjList[i].transform.localPosition = m_FirstPos + new Vector3(0, m_IndexMin * m_DeltaY, 0);
				setObjData(m_ObjList[i], m_MapDataList[m_IndexMin], m_IndexMin);
			}
			else
			{
				continue;
			}
		}
	}

	private void Init(List<MapData> mapDataList)
	{
		// Shows the count against the limit from the Collection setting. m_MapDataList is assigned
		// after RefreshObj, which works because the row handlers read it only when clicked.
		transform.Find("wenzi/shoucang").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("CollectNum"), mapDataList.Count, GameLocalData.GetSettingDBByParam("Collection").Value);
		RefreshObj(mapDataList);
		m_MapDataList = mapDataList;
	}

		
	private void RefreshObj(List<MapData> mapDataList)
	{
		//清理
		for (int i = 0; i < m_ObjList.Count; i++)
		{
			// Rows are rebuilt from scratch on every call, including after a delete, which also
			// resets the index window to the top.
			Destroy(m_ObjList[i]);
		}
		m_ObjList.Clear();

		//初始化Obj
		GameObject firstObj = transform.Find("sc/ScrollView/diyi").gameObject;
		firstObj.SetActive(false);
		// Signed spacing between rows, taken from the tiao marker's offset from the diyi template.
		// The template stays hidden and is only cloned.
		var diff = transform.Find("sc/ScrollView/tiao").localPosition.y - firstObj.transform.localPosition.y;
		// At most seven rows are created, and Update recycles them for longer lists.
		for (int i = 0; i < mapDataList.Count && 7 > i; i++)
		{
			GameObject obj = GameObject.Instantiate(firstObj) as GameObject;
			obj.transform.parent = firstObj.transform.parent;
			obj.transform.localScale = new Vector3(1, 1,1);
			obj.transform.localPosition = firstObj.transform.localPosition + new Vector3(0, i * diff, 0);
			obj.SetActive(true);
			m_ObjList.Add(obj);
			setObjData(obj, mapDataList[i], i);
			UIEventListener.Get(obj.transform.Find("bianji").gameObject).onClick = delegate(GameObject btn)
			{   
				// The button's parent is the row, whose name is its current data index. The index
				// is therefore read at click time, so it stays correct after recycling.
				int index = int.Parse(btn.transform.parent.name);
				UI_Collect2.CreateCollect(m_MapDataList[index].x, m_MapDataList[index].y, m_MapDataList[index].name);
			};

			UIEventListener.Get(obj.transform.Find("anniu").gameObject).onClick = delegate(GameObject btn)
			{   
				int index = int.Parse(btn.transform.parent.name);
				MapData delData = m_MapDataList[index];
				// PlayerData and the local list change only after the server confirms the delete.
				// The whole list is then rebuilt and the count label redrawn.
				StartCoroutine(NetCmd.DelShoucang(delData.x, delData.y, () => {
					PlayerData.RemoveCollectPoint(delData.x, delData.y);
					m_MapDataList.Remove(delData);
					RefreshObj(m_MapDataList);
					transform.Find("wenzi/shoucang").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("CollectNum"), m_MapDataList.Count, GameLocalData.GetSettingDBByParam("Collection").Value);
				}));
			};

			//点击
			UIEventListener.Get(obj).onClick = delegate(GameObject __obj) {
				int index = int.Parse(__obj.name);
				// If both the expedition view and the fleet popup are open, both receive the point
				// before the list closes.
				UI_ExpeditionMain expeditionMain = UIFactory.FindUI<UI_ExpeditionMain>();
				if(expeditionMain != null)
				{
					expeditionMain.RefreshFrame(m_MapDataList[index].x, m_MapDataList[index].y); //切换三层信息
					UIFactory.DestroyUI<UI_Collect>();
				}
				
				UI_FleetPopup4 popup4 = UIFactory.FindUI<UI_FleetPopup4>();
				if(popup4 != null)
				{
					popup4.SetTargetPos(new Vector3(m_MapDataList[index].x, m_MapDataList[index].y, 0));
					UIFactory.DestroyUI<UI_Collect>();
				}
			};
		}

		m_IndexMin = 0;
		// The last bound index is min(count - 1, 6), so an empty list gives -1 and has no rows.
		m_IndexMax = mapDataList.Count - 1 >= 6 ? 6 : mapDataList.Count - 1;
		m_FirstPos = firstObj.transform.localPosition;
		m_MinY = firstObj.transform.localPosition.y - diff;
		// The limits are one spacing beyond the first slot and at the seventh slot.
		m_MaxY = firstObj.transform.localPosition.y + (6) * diff;
		m_DeltaY = diff;
	}

	private void setObjData(GameObject obj, MapData data, int index)
	{
		obj.name = index.ToString();
		obj.transform.Find("wanj").GetComponent<UILabel>().text = data.name;
		obj.transform.Find("zuobiao1").GetComponent<UILabel>().text = "x: " + data.x + ", y: " + data.y;
		// Types 2, 3 and 1 get a relation label. Any other type keeps whatever text the row
		// already had.
		switch(data.type)
		{
		case 2:
			obj.transform.Find("zuobiao2").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Friend");//"友好"
			break;
		case 3:
			obj.transform.Find("zuobiao2").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Neutrality");//"中立"
			break;
		case 1:
			obj.transform.Find("zuobiao2").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Hostility");//"敌人"
			break;
		}

		// The icon is a fresh clone of the hidden tou template each time. The previous clone touc
		// is destroyed first so that a recycled row doesn't pile up icons.
		obj.transform.Find("tou").gameObject.SetActive(false);
		if (obj.transform.Find("touc") != null)
		{
			Destroy(obj.transform.Find("touc").gameObject);
		}
		GameObject changeObj = GameObject.Instantiate(obj.transform.Find("tou").gameObject) as GameObject;
		changeObj.name = "touc";
		changeObj.transform.parent = obj.transform;
		changeObj.transform.localScale = obj.transform.Find("tou").localScale;
		changeObj.transform.localPosition = obj.transform.Find("tou").localPosition;
		changeObj.SetActive(true);
		UITool.ChangeSprIcon(changeObj.GetComponent<UISprite>(), data.icon);
	}
}
