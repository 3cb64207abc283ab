/*
 * Shows a scrollable popup of captains from which one is picked for the fleet being edited in
 * UI_FleetPopup1. CreateFleetPopup2 loads the bundle, sorts the captain list and calls Init, which
 * clones at most six rows from a template and wires their click handlers. As the view scrolls,
 * Update recycles those six rows by moving a row that leaves one end to the other end and
 * refilling it with setCpObj. Each row's name holds its list index, and every click handler parses
 * that name to find its captain, so setCpObj must rename a row each time it is refilled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Per-captain row data. abilityDict is keyed by localised ability names, and its values may end in
/// a percent sign, which the row click handler strips.
/// </summary>
public class CaptainDetailData
{
    public long id;
    public int tmpid;
    public string name;
    public int lv;
    public int icon;
    public int star;
    public int state;
    public bool isCur;
    public long teamid;
    public Dictionary<string, string> abilityDict = new Dictionary<string, string>();
    /// <summary>
    /// Stores abilityDict as the caller's reference, replacing the empty dictionary created by the
    /// field initialiser.
    /// </summary>
    public static CaptainDetailData CreateData(long id, int tmpid, string name, long teamid, int lv, int icon, int star, int state, Dictionary<string, string> abilityDict, bool isCur)
    {
        CaptainDetailData data = new CaptainDetailData();
        data.id = id;
        data.tmpid = tmpid;
        data.name = name;
        data.teamid = teamid;
        data.lv = lv;
        data.icon = icon;
        data.star = star;
        data.state = state;
        data.abilityDict = abilityDict;
        data.isCur = isCur;
        return data;
    }
}

/// <summary>
/// Input for the popup. curFleetID is compared with each captain's teamid to tell captains already
/// in this fleet apart from the others.
/// </summary>
public class FleetPopup2Data
{
    public long curFleetID;
    public List<CaptainDetailData> captainList;
    public static FleetPopup2Data createData(long curFleetID, List<CaptainDetailData> captainList)
    {
        FleetPopup2Data data = new FleetPopup2Data();
        data.captainList = captainList;
        data.curFleetID = curFleetID;
        return data;
    }
}

public class UI_FleetPopup2 : MonoBehaviour 
{
    private FleetPopup2Data m_Data;

    /// <summary>
    /// The pooled row objects, at most six, which Update reuses as the list scrolls.
    /// </summary>
    private List<GameObject> m_CpObjList = new List<GameObject>();

    /// <summary>
    /// m_CpIndexMin and m_CpIndexMax are the captain indices shown by the top and bottom pooled
    /// rows. They start at 0 and 5 and always change together, so the window spans six entries even
    /// when there are fewer captains.
    /// </summary>
    private int m_CpIndexMin;
    private int m_CpIndexMax;
    /// <summary>
    /// Recycling geometry set in Init: the first row's position, the thresholds past which a row is
    /// moved, the row spacing, and the scroll view's y at Init, which offsets both thresholds.
    /// </summary>
    private Vector3 m_CpFirstPos;
    private float m_CpMinY;
    private float m_CpMaxY;
    private float m_CpDeltaY;
    private float m_CpScY;

    public static void CreateFleetPopup2(FleetPopup2Data data)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> resList = new List<string>();
        resList.Add(UIFactory.GetResPath<UI_FleetPopup2>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(resList, delegate()
        {
            UI_FleetPopup2 ui = UIFactory.CreateGetUI<UI_FleetPopup2>();
            // Sorting runs inside the load callback, so it reorders the caller's list in place
            // just before Init reads it.
            data.captainList.Sort(sortHero1);
            ui.Init(data);
        }));
    }

    /// <summary>
    /// Orders captains for display: the current captain first, then higher star, then higher
    /// quality, then higher level. Quality and level come from PlayerData's Captain looked up by
    /// tmpid, not from the row data. For example, stars 5 for a and 3 for b fall through to return
    /// -1, so a sorts first. A tie on every key returns 0, and List.Sort is not stable, so equal
    /// captains may appear in any order.
    /// </summary>
    private static int sortHero1(CaptainDetailData a, CaptainDetailData b)
    {
        Captain ca = PlayerData.GetCaptainByTid(a.tmpid);
        Captain cb = PlayerData.GetCaptainByTid(b.tmpid);
        if (a.isCur != b.isCur)
        {
            return a.isCur ? -1 : 1;
        }
        else if (a.star < b.star)
        {
            return 1;
        }
        else if (a.star == b.star)
        {
            if (ca.quality < cb.quality)
            {
                return 1;
            }
            else if (ca.quality == cb.quality)
            {
                if (ca.lv < cb.lv)
                {
                    return 1;
                }
                else if (ca.lv == cb.lv)
                {
                    return 0;
                }
                return -1;
            }
            return -1;
        }
        return -1;
    }

    void Awake() 
    {
        UICommon.ScreenAutoFit(this.gameObject);
        UIFactory.GrayShade(-1, this.gameObject, 0.7f);
        // Closing only destroys the popup; no captain is assigned.
        UIEventListener.Get(this.transform.Find("di/guanbi").gameObject).onClick = delegate(GameObject _obj)
        {
            UIFactory.DestroyUI<UI_FleetPopup2>();
        };
        // Forces vertical movement, which Update's recycling relies on because it tracks only y.
        this.transform.Find("sc/ScrollView").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;

        UITool.UIPopUp(this.gameObject);
	}
    
	// Update is called once per frame
	void Update () 
    {
        // Each pooled row is checked once per frame and moves by at most one slot per check.
        for (int i = 0; i < m_CpObjList.Count; i++)
        {
            Vector3 pos = m_CpObjList[i].transform.localPosition;
            // Adding the scroll view's current y gives the row's height in the popup, and adding
            // m_CpScY to the threshold cancels the scroll offset at Init. With deltaY negative
            // (rows stacked downward), this fires once the row has passed one slot above the first
            // row, and the row is moved to the slot after the current bottom.
            if (pos.y + this.transform.Find("sc/ScrollView").localPosition.y > m_CpMinY + m_CpScY)
            {
                // Stops at the end of the list. With six or fewer captains, m_CpIndexMax is
                // already at or past the last index, so rows never recycle.
                if (m_CpIndexMax >= m_Data.captainList.Count - 1)
                    continue;
                m_CpIndexMin++;
                m_CpIndexMax++;
                // The slot position comes from the absolute index; for example, index 7 sits at
                // m_CpFirstPos plus 7 × deltaY inside the scrolled content.
                m_CpObjList[i].transform.localPosition = m_CpFirstPos + new Vector3(0, m_CpIndexMax * m_CpDeltaY, 0);
                setCpObj(m_CpObjList[i], m_Data.captainList[m_CpIndexMax], m_CpIndexMax);
            }
            else if (pos.y + this.transform.Find("sc/ScrollView").localPosition.y < m_CpMaxY + m_CpScY)
            {
                if (m_CpIndexMin <= 0)
                    continue;
                m_CpIndexMin--;
                m_CpIndexMax--;
                m_CpObjList[i].transform.localPosition = m_CpFirstPos + new Vector3(0, m_CpIndexMin * m_CpDeltaY, 0);
                setCpObj(m_CpObjList[i], m_Data.captainList[m_CpIndexMin], m_CpIndexMin);
            }
        }
	}

    /// <summary>
    /// Builds the pooled rows from the hidden template tiao. tiao2 only supplies the row spacing
    /// and tiao3 is simply hidden. Every handler finds its captain through the row's current name
    /// rather than the loop variable, so it stays correct after recycling.
    /// </summary>
    private void Init(FleetPopup2Data data)
    {
        m_Data = data;
        GameObject tiao = this.transform.Find("sc/ScrollView/tiao").gameObject;
        GameObject tiao2 = this.transform.Find("sc/ScrollView/tiao2").gameObject;
        // deltaY is the signed vertical spacing between consecutive rows; row i is placed at
        // tiao's position plus i × deltaY.
        float deltaY = tiao2.transform.localPosition.y - tiao.transform.localPosition.y;
        tiao.SetActive(false);
        tiao2.SetActive(false);
        this.transform.Find("sc/ScrollView/tiao3").gameObject.SetActive(false);
        for (int i = 0; i < data.captainList.Count && i < 6; i++)
        {
            GameObject obj = UnityEngine.Object.Instantiate(tiao) as GameObject;
            obj.transform.parent = tiao.transform.parent;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = tiao.transform.localPosition + new Vector3(0, i * deltaY, 0);
            obj.SetActive(true);
            setCpObj(obj, data.captainList[i], i);
            m_CpObjList.Add(obj);

            UITool.AddBoxCollider(obj.transform.Find("jineng1"));
            UIEventListener.Get(obj.transform.Find("jineng1").gameObject).onClick = delegate(GameObject __obj)
            {
                // The skill icon's parent is the row, whose name setCpObj sets to the captain's
                // list index.
                int index = int.Parse(__obj.transform.parent.name);
                Captain c = PlayerData.GetCaptain(m_Data.captainList[index].id);
                HerosDB hd = GameLocalData.GetHerosDBByID(c.tmpId, c.quality);
                UI_HeroSkillPopup.Create(UI_HeroSkillPopup.eType.Max, c.tmpId, c.lv, c.quality, -1, hd.Skill1);
            };

            UITool.AddBoxCollider(obj.transform.Find("jineng2"));
            UIEventListener.Get(obj.transform.Find("jineng2").gameObject).onClick = delegate(GameObject __obj)
            {
                int index = int.Parse(__obj.transform.parent.name);
                Captain c = PlayerData.GetCaptain(m_Data.captainList[index].id);
                HerosDB hd = GameLocalData.GetHerosDBByID(c.tmpId, c.quality);
                UI_HeroSkillPopup.Create(UI_HeroSkillPopup.eType.Max, c.tmpId, c.lv, c.quality, -1, hd.Skill2);
            };

            UITool.AddBoxCollider(obj.transform.Find("jineng3"));
            UIEventListener.Get(obj.transform.Find("jineng3").gameObject).onClick = delegate(GameObject __obj)
            {
                int index = int.Parse(__obj.transform.parent.name);
                Captain c = PlayerData.GetCaptain(m_Data.captainList[index].id);
                HerosDB hd = GameLocalData.GetHerosDBByID(c.tmpId, c.quality);
                UI_HeroSkillPopup.Create(UI_HeroSkillPopup.eType.Max, c.tmpId, c.lv, c.quality, -1, hd.Skill3);
            };

            UIEventListener.Get(obj).onClick = delegate(GameObject __obj)
            {
                int index = int.Parse(__obj.name);
                // A captain with a nonzero state who belongs to another fleet cannot be taken;
                // captains already in this fleet pass this check.
                if (m_Data.captainList[index].state != 0 && m_Data.captainList[index].teamid != m_Data.curFleetID)
                {
                    UI_Tips.MessageHint(this.gameObject, GameLocalData.GetLocalText("CaptainCannotOffline2"));
                    return;
                }
                string abName = "";
                int commanderNumber = 0;
                abName = GameLocalData.GetLocalText("CommanderNumber");
                // Ability values are looked up under localised names, so a key missing from the
                // dictionary leaves that value at zero.
                if (m_Data.captainList[index].abilityDict.ContainsKey(abName)) 
                    commanderNumber = int.Parse(m_Data.captainList[index].abilityDict[abName]);

                abName = GameLocalData.GetLocalText("CarryNumber");
                float carryNumber = 0;
                if (m_Data.captainList[index].abilityDict.ContainsKey(abName))
                    carryNumber = float.Parse(m_Data.captainList[index].abilityDict[abName].Replace("%", string.Empty)) / 100.0f;

                abName = GameLocalData.GetLocalText("SpeedNumber");
                float marchSpeed = 0;
                if (m_Data.captainList[index].abilityDict.ContainsKey(abName))
                    marchSpeed = float.Parse(m_Data.captainList[index].abilityDict[abName].Replace("%", string.Empty)) / 100.0f;
                
                abName = GameLocalData.GetLocalText("AtkNumber");
                float atkBuff = 0;
                if (m_Data.captainList[index].abilityDict.ContainsKey(abName))
                    atkBuff = float.Parse(m_Data.captainList[index].abilityDict[abName].Replace("%", string.Empty)) / 100.0f;

                // The attack value is passed twice to CaptainData.CreateData, as both atkBuff and
                // atkNumber.
                float atkNumber = atkBuff;

                abName = GameLocalData.GetLocalText("DefNumber");
                float defNumber = 0;
                if (m_Data.captainList[index].abilityDict.ContainsKey(abName))
                    defNumber = float.Parse(m_Data.captainList[index].abilityDict[abName].Replace("%", string.Empty)) / 100.0f;

                abName = GameLocalData.GetLocalText("RepairNumber");
                float repairNumber = 0f;
                if (m_Data.captainList[index].abilityDict.ContainsKey(abName))
                    repairNumber = float.Parse(m_Data.captainList[index].abilityDict[abName].Replace("%", string.Empty)) / 100.0f;

                // SetCaptian on the open UI_FleetPopup1 reports whether the captain was accepted,
                // and this popup closes only in that case.
                if (UIFactory.FindUI<UI_FleetPopup1>().SetCaptian(CaptainData.CreateData(
                    m_Data.captainList[index].id, m_Data.captainList[index].tmpid, m_Data.captainList[index].star,
                    PlayerData.GetCaptain(m_Data.captainList[index].id).quality, m_Data.captainList[index].name, 
                    m_Data.captainList[index].lv, m_Data.captainList[index].icon, commanderNumber, carryNumber,
                    marchSpeed, atkBuff, atkNumber, defNumber, repairNumber)))
                {
                    // The success hint is attached to the coroutine host rather than to this
                    // popup, which is destroyed on the next line.
                    UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText("CaptainOnline"));
                    UIFactory.DestroyUI<UI_FleetPopup2>();
                }
                else
                {
                    UI_Tips.MessageHint(this.gameObject, GameLocalData.GetLocalText("CaptainCannotOffline"));
                }
            };
        }
        
        // The window starts at indices 0 to 5 whatever the list length. m_CpMinY is one slot
        // before the first row and m_CpMaxY is the sixth slot.
        m_CpIndexMin = 0;
        m_CpIndexMax = 5;
        m_CpFirstPos = tiao.transform.localPosition;
        m_CpMinY = tiao.transform.localPosition.y - deltaY;
        m_CpMaxY = tiao.transform.localPosition.y + 5 * deltaY;
        m_CpDeltaY = deltaY;
        // Snapshot of the scroll view's y, so Update's thresholds are measured relative to the
        // scroll position at Init.
        m_CpScY = this.transform.Find("sc/ScrollView").localPosition.y;
    }

    /// <summary>
    /// Refills a row for one captain, and the row's name becomes the index that the click handlers
    /// parse. Rows are reused, so every element touched here is reset, including the star clones
    /// left by the previous captain.
    /// </summary>
    void setCpObj(GameObject obj, CaptainDetailData data, int index)
    {
        obj.name = index.ToString();
        obj.transform.Find("chuanzhang").GetComponent<UILabel>().text = "LV." + data.lv.ToString() + " " + data.name;
        UITool.ChangeSprIcon(obj.transform.Find("chuan").GetComponent<UISprite>(), data.icon);
        obj.transform.Find("shuliangg").gameObject.SetActive(false);
        Captain c = PlayerData.GetCaptain(data.id);
        
        HerosDB hd = GameLocalData.GetHerosDBByID(data.tmpid, c.quality);
        string[] commandNum = hd.CommanderNumber.Split('|');
        // CommanderNumber holds base|perLevel, and the shown value is base + level × perLevel; for
        // example, "100|5" at level 3 gives 100 + 3 × 5 = 115.
        obj.transform.Find("shuxing3").GetComponent<UILabel>().text = GameLocalData.GetLocalText("cpNum") + ":" + (int.Parse(commandNum[0]) + c.lv * int.Parse(commandNum[1]) );
        // Skill icons are looked up at the captain's current level.
        UITool.ChangeSprIcon(obj.transform.Find("jineng1").GetComponent<UISprite>(), GameLocalData.GetSkillDBBySkillID(hd.Skill1, c.lv).Icon);
        UITool.ChangeSprIcon(obj.transform.Find("jineng2").GetComponent<UISprite>(), GameLocalData.GetSkillDBBySkillID(hd.Skill2, c.lv).Icon);
        UITool.ChangeSprIcon(obj.transform.Find("jineng3").GetComponent<UISprite>(), GameLocalData.GetSkillDBBySkillID(hd.Skill3, c.lv).Icon);
        UITool.ChangeSmallKuang(obj.transform.Find("yuan").GetComponent<UISprite>(), c.quality);
        obj.transform.Find("zhiqing").gameObject.SetActive(false);
        obj.transform.Find("yiren").gameObject.SetActive(false);
        
        if (data.teamid == m_Data.curFleetID)
        {
            obj.transform.Find("yiren").gameObject.SetActive(true);
        }
        else if (data.teamid > 0)
        {
            obj.transform.Find("zhiqing").gameObject.SetActive(true);
        }
        // Both markers are reset again here, so their final visibility depends only on state: 1
        // shows yiren, 2 shows zhiqing and any other value hides both.
        Transform trans1 = obj.transform.Find("yiren");
        Transform trans2 = obj.transform.Find("zhiqing");
        trans1.gameObject.SetActive(false);
        trans2.gameObject.SetActive(false);
        switch (data.state)
        {
            case 1:
                trans1.gameObject.SetActive(true);
                break;
            case 2:
                trans2.gameObject.SetActive(true);
                break;
        }

        // Removes star clones left by an earlier fill of this reused row.
        UICommon.DestroyCloneChild(obj.transform.Find("s4"));
        UICommon.DestroyCloneChild(obj.transform.Find("s5"));
        // Even star counts use the s4 layout and odd counts use s5. The hidden xing1 is the clone
        // template, and each clone takes the position of placeholder xing1 to xingN, so the layout
        // needs a placeholder for every star. For example, 3 stars use s5 with clones at xing1,
        // xing2 and xing3.
        if (data.star % 2 == 0)
        {
            GameObject obj2 = obj.transform.Find("s4/xing1").gameObject;
            obj2.SetActive(false);
            obj.transform.Find("s5").gameObject.SetActive(false);
            obj.transform.Find("s4").gameObject.SetActive(true);

            for (int i = 0; i < data.star; i++)
            {
                GameObject ___obj = UnityEngine.Object.Instantiate(obj2) as GameObject;
                ___obj.transform.parent = obj2.transform.parent;
                ___obj.transform.localScale = new Vector3(1, 1, 1);
                ___obj.transform.localPosition = obj.transform.Find("s4/xing" + (i + 1)).localPosition;
                ___obj.SetActive(true);
            }
        }
        else
        {
            GameObject obj2 = obj.transform.Find("s5/xing1").gameObject;
            obj2.SetActive(false);
            obj.transform.Find("s4").gameObject.SetActive(false);
            obj.transform.Find("s5").gameObject.SetActive(true);

            for (int i = 0; i < data.star; i++)
            {
                GameObject ___obj = UnityEngine.Object.Instantiate(obj2) as GameObject;
                ___obj.transform.parent = obj2.transform.parent;
                ___obj.transform.localScale = new Vector3(1, 1, 1);
                ___obj.transform.localPosition = obj.transform.Find("s5/xing" + (i + 1)).localPosition;
                ___obj.SetActive(true);
            }
        }
    }
}
