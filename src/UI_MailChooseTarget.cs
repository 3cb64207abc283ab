/*
 * Popup for picking one mail recipient from a friends tab or an alliance tab. Create loads the
 * prefab bundle, builds the window and passes Init the two lists from CreateData. Init then shows
 * the requested tab. Each tab is drawn with at most ten cloned rows, which Update rebinds to other
 * entries as the list scrolls. Selection is kept in each entry's isSelect flag, so it survives row
 * reuse and tab switches. The confirm button sends the first selected name to the mail-writing
 * window and closes the popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChooseTargetData
{
    public long id;
    public string name;
    public int icon;
    public bool isSelect;
}
public class MailChooseTargetData
{
    public List<ChooseTargetData> friends = new List<ChooseTargetData>();
    public List<ChooseTargetData> alliances = new List<ChooseTargetData>();
}

public class UI_MailChooseTarget : MonoBehaviour {

    private MailChooseTargetData m_Data;
    private int m_Type;
    /// <summary>
    /// Data indices bound to the first and last pooled row. RefreshObjs sets them to 0 and 9, and
    /// Update always moves both together.
    /// </summary>
    private int m_IndexMin;
    private int m_IndexMax;
    /// <summary>
    /// m_FirstPos is the template row's position. m_MinY lies one row spacing before it and m_MaxY
    /// ten spacings after it; these are the recycle thresholds.
    /// </summary>
    private Vector3 m_FirstPos;
    private float m_MinY;
    private float m_MaxY;
    private float m_DeltaY;
    /// <summary>
    /// Starting local y of the scroll view. Update compares row y plus current scroll y against
    /// thresholds shifted by this, so only scrolling done since Awake counts.
    /// </summary>
    private float m_ScY;

    private List<GameObject> m_ObjList = new List<GameObject>();

    /// <summary>
    /// The player's own record is skipped in the alliance list. That list stays empty when there is
    /// no alliance or no member list.
    /// </summary>
    public static MailChooseTargetData CreateData()
    {
        MailChooseTargetData data = new MailChooseTargetData ();
        //玩家好友
        for (int i = 0; i < PlayerData.FriendList.Count; ++i)
        {
            ChooseTargetData cdata = new ChooseTargetData();
            cdata.id = PlayerData.FriendList[i].roleId;
            cdata.icon = -1;
            cdata.name = PlayerData.FriendList[i].name;
            data.friends.Add(cdata);
        }
        if (PlayerData.MyAlliance != null && PlayerData.MyAlliance.memberList != null)
        {
            for (int i = 0; i < PlayerData.MyAlliance.memberList.Count; ++i)
            {
                if (PlayerData.MyAlliance.memberList [i].roleId != PlayerData.Roleid)
                {
                    ChooseTargetData data1 = new ChooseTargetData();
                    data1.id = PlayerData.MyAlliance.memberList[i].roleId;
                    data1.icon = -1;
                    data1.name = PlayerData.MyAlliance.memberList[i].name;
                    data.alliances.Add(data1);
                }
            }
        }
        return data;
    }

    /// <summary>
    /// The window is created only after the bundle has loaded, so the recipient lists are read at
    /// that point.
    /// </summary>
    public static void Create(int type)
    {
        CoroutineHost cHost = CoroutineHost.GetCoroutineHost ();
        List<string> respath = new List<string>();
        respath.Add(UIFactory.GetResPath<UI_MailChooseTarget>());
        cHost.StartCoroutine (ResourceMgr.LoadResBundle (respath,delegate(){
            UI_MailChooseTarget ui = UIFactory.CreateGetUI<UI_MailChooseTarget>(null, false);
            ui.Init(type,CreateData());
        },true));
    }


	void Awake()
    {
        UICommon.ScreenAutoFit (gameObject,true);
        UIFactory.GrayShade (-1, this.gameObject, 0.7f);
        UIEventListener.Get (gameObject.transform.Find ("di/guanbi").gameObject).onClick = delegate(GameObject clickobj) {
            UIFactory.DestroyUI<UI_MailChooseTarget>();
        };
        // Confirm checks only the tab currently shown and passes on the first selected name; with
        // nothing selected it just closes.
        UIEventListener.Get (gameObject.transform.Find ("di/an").gameObject).onClick = delegate(GameObject clickobj){
          List<ChooseTargetData> lists = null;
          if (m_Type == 1)
          {
              lists = m_Data.friends;
          }
          else
          {
              lists = m_Data.alliances;
          }
          for (int i = 0; i < lists.Count; ++i)
          {
              if (lists[i].isSelect)
              {
                  UIFactory.FindUI<UI_WriteMail>().SetName(lists[i].name);
                  break;
              }
          }
          UIFactory.DestroyUI<UI_MailChooseTarget>();
        };
        //好友选项
        UITool.AddBoxCollider (transform.Find ("an2/di5"));
        UIEventListener.Get (transform.Find ("an2/di5").gameObject).onClick = delegate(GameObject clickobj){
            RefreshType(1);
        };
        //联盟选项
        UITool.AddBoxCollider (transform.Find ("an1/di5"));
        UIEventListener.Get (transform.Find ("an1/di5").gameObject).onClick = delegate(GameObject clickobj){
            RefreshType(2);
        };
        // tiao2's position is read by RefreshObjs to measure row spacing; its collider and tiao3's
        // are turned off here.
        transform.Find ("sc1/ScrollView/tiao2").GetComponent<BoxCollider> ().enabled = false;
        transform.Find ("sc1/ScrollView/tiao3").GetComponent<BoxCollider> ().enabled = false;
        m_ScY = transform.Find ("sc1/ScrollView").localPosition.y;
        
        UITool.UIPopUp (gameObject);
    }
	void Start()
    {
	
	}
	void Update()
    {
        List<ChooseTargetData> lists = null;
        if (m_Type == 1)
        {
            lists = m_Data.friends;
        }
        else
        {
            lists = m_Data.alliances;
        }
        for (int i = 0; i < m_ObjList.Count; ++i)
        {
            // A row scrolled past m_MinY moves to the slot after m_IndexMax. Example: with 25
            // entries bound to 0–9, when row 0 crosses, the range becomes 1–10 and that row shows
            // entry 10. This stops once m_IndexMax reaches 24.
            if (m_ObjList[i].transform.localPosition.y + transform.Find("sc1/ScrollView").localPosition.y > m_MinY + m_ScY)
            {
                // With ten or fewer entries, m_IndexMax already starts at or past the last index,
                // so no row moves.
                if (m_IndexMax >= lists.Count - 1)
                {
                    continue;
                }
                m_IndexMin++;
                m_IndexMax++;
                m_ObjList[i].transform.localPosition = m_FirstPos +  new Vector3(0,m_IndexMax * m_DeltaY , 0);
                SetObj(m_ObjList[i],lists[m_IndexMax],m_IndexMax);
            }
            else if (m_ObjList[i].transform.localPosition.y + transform.Find("sc1/ScrollView").localPosition.y < m_MaxY + m_ScY)
            {
                // Mirror case: a row past m_MaxY moves back to the slot before m_IndexMin, until
                // index 0 is bound again.
                if (m_IndexMin <= 0)
                {
                    continue;
                }
                m_IndexMin--;
                m_IndexMax--;
                m_ObjList[i].transform.localPosition = m_FirstPos +  new Vector3(0,m_IndexMin * m_DeltaY , 0);
                SetObj(m_ObjList[i],lists[m_IndexMin],m_IndexMin);
            }
        }
	}
    
    /// <summary>
    /// Update reads m_Data, so this must run before the first Update; Create calls it right after
    /// building the window.
    /// </summary>
    private void Init(int type,MailChooseTargetData data)
    {
        m_Data = data;
        RefreshType (type);
    }
    /// <summary>
    /// Rows are rebuilt from index 0 each time. The active tab hides its clickable di5 and shows
    /// dididi. A type other than 1 or 2 leaves no rows but is still stored.
    /// </summary>
    private void RefreshType(int type)
    {
        for (int i = 0; i < m_ObjList.Count; ++i)
        {
            Destroy(m_ObjList[i]); 
        }
        m_ObjList.Clear();
        switch(type)
        {
        case 1:
            transform.Find("an2/di5").gameObject.SetActive(false);
            transform.Find("an2/dididi").gameObject.SetActive(true);
            transform.Find("an1/di5").gameObject.SetActive(true);
            transform.Find("an1/dididi").gameObject.SetActive(false);
            RefreshObjs(m_Data.friends);
            break;
        case 2:
            transform.Find("an2/di5").gameObject.SetActive(true);
            transform.Find("an2/dididi").gameObject.SetActive(false);
            transform.Find("an1/di5").gameObject.SetActive(false);
            transform.Find("an1/dididi").gameObject.SetActive(true);
            RefreshObjs(m_Data.alliances);
            break;
        }
        m_Type = type;
    }
    private void RefreshObjs(List<ChooseTargetData> dataList)
    {
        // tiao1 is the hidden template that gets cloned. Row spacing is tiao2's y minus tiao1's y.
        GameObject initObj = transform.Find ("sc1/ScrollView/tiao1").gameObject;
        initObj.SetActive (false);
        Vector3 v3 = transform.Find("sc1/ScrollView/tiao2").localPosition;
        float deltaY = v3.y - initObj.transform.localPosition.y;
        // At most ten rows are created, however long the list is.
        for (int i = 0; i < dataList.Count && i < 10; ++i)
        {
            GameObject obj = GameObject.Instantiate(initObj) as GameObject;
            obj.transform.parent = initObj.transform.parent;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = initObj.transform.localPosition + new Vector3(0,i * deltaY ,0);
            obj.SetActive (true);
            m_ObjList.Add(obj);
            SetObj(obj,dataList[i],i);
            // The entry index comes from the row's name, which SetObj keeps equal to the bound
            // data index. The list is chosen by m_Type at click time.
            UIEventListener.Get (obj.transform.Find ("quan").gameObject).onClick = delegate(GameObject clickObj) {
                int index = int.Parse(clickObj.transform.parent.name);
                List<ChooseTargetData> lists = null;
                switch (m_Type)
                {
                case 1:
                    lists = m_Data.friends;
                    break;
                case 2:
                    lists = m_Data.alliances;
                    break;
                }
                // Single choice: picking an entry hides every other row's check and clears
                // isSelect on the whole list before marking it. Clicking a selected entry
                // unselects it.
                if (!lists[index].isSelect)
                {
                    clickObj.transform.parent.Find ("gou").gameObject.SetActive(true);
                    for (int i2 = 0; i2 < m_ObjList.Count; ++i2)
                    {
                        int index2 = int.Parse(m_ObjList[i2].name);
                        if (index != index2)
                        {
                            m_ObjList[i2].transform.Find ("gou").gameObject.SetActive(false);
                        }
                        lists[index2].isSelect = false;
                    }
                    for (int i3 = 0; i3 < lists.Count; ++i3)
                    {
                        lists[i3].isSelect = false;
                    }
                    lists[index].isSelect = true;
                }
                else
                {
                    lists[index].isSelect = false;
                    clickObj.transform.parent.Find ("gou").gameObject.SetActive(false);
                }
            
            };
        }
        // These are set even when fewer than ten rows exist; Update's bounds checks then prevent
        // any recycling.
        m_IndexMin = 0;
        m_IndexMax = 9;
        m_FirstPos = initObj.transform.localPosition;
        m_MinY = initObj.transform.localPosition.y - deltaY;
        m_MaxY = initObj.transform.localPosition.y + 10 * deltaY;
        m_DeltaY = deltaY;
    }
    /// <summary>
    /// Renaming the row lets clicks map back to the entry. Setting the check from isSelect makes a
    /// recycled row show its new entry's selection.
    /// </summary>
    private void SetObj(GameObject obj,ChooseTargetData data,int index)
    {
        obj.name = index.ToString();
        obj.transform.Find("mingzi").GetComponent<UILabel>().text = data.name;
        UITool.ChangeSprIcon(obj.transform.Find("touxiang").GetComponent<UISprite>(), data.icon);

        if (data.isSelect)
        {
            obj.transform.Find("gou").gameObject.SetActive(true);
        }
        else
        {
            obj.transform.Find("gou").gameObject.SetActive(false);
        }
    }
}
