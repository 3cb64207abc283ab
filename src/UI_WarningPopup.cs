/*
 * Shows an incoming-attack warning popup. Create loads the popup's resource bundle, then requests
 * details from the server: NetCmd.GetYujingInfo when type is 1, or NetCmd.GetJijieInfo with a
 * single position otherwise. Once the reply arrives, it instantiates the popup and calls the
 * matching Init overload. Each Init fills the attacker name, departure coordinates, attack type,
 * troop total, and captain portrait and stars, then builds one scroll entry per team; SetTobj and
 * SetUobj fill each entry and its unit cells. Init also stores the time value that Update reads to
 * refresh the countdown label.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_WarningPopup : MonoBehaviour
{
    void Awake()
    {
        UICommon.ScreenAutoFit(gameObject);
        UIFactory.GrayShade(-1, gameObject, 0.7f);
        UITool.UIPopUp(gameObject);
        // Scrolling is limited to vertical movement because Init stacks the team entries downward
        // in this scroll view.
        transform.Find("tanchu/sc1/ScrollView").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
    }

    void Start()
    {

    }

    /// <summary>
    /// Frame counter that Update increments on every call; it throttles how often the countdown
    /// label is rebuilt.
    /// </summary>
    long m_Tick;

    /// <summary>
    /// Time value passed through Create and stored by Init. It stays 0 until Init runs.
    /// </summary>
    long m_Time;

    void Update()
    {
        // The label is rebuilt when the tick is 0, 8, 16 and so on, so the label work happens on
        // one frame in eight rather than every frame.
        if (m_Tick % 8 == 0)
        {
            // Integer division by 10 is applied to the span before it is formatted. For example, a
            // span of 1234 is shown as 123.
            int time = TimeTools.GetSpanTime(m_Time) / 10;
            // Negative spans are clamped to 0 so the countdown rests at zero instead of showing a
            // negative time.
            if(time<0)
            {
                time = 0;
            }
            transform.Find("tanchu/aaa/dida").GetComponent<UILabel>().text=string.Format(GameLocalData.GetLocalText("warning1"),UITool.ChangeSecToTime(time));

        }
        m_Tick++;
    }

    #region 剿匪预警
    /// <summary>
    /// With type 1 the request uses islandid and teamid, and x and y are ignored. Any other type
    /// requests by position, and islandid and teamid go unused. In both cases time is forwarded to
    /// Init.
    /// </summary>
    public static void Create(long islandid, long teamid, long time,int type,int x,int y)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        var resName = new List<string>();
        resName.Add(UIFactory.GetResPath<UI_WarningPopup>());
        // The popup exists only after two nested async steps finish: the bundle load, then the
        // server reply. No popup is created before then.
        host.StartCoroutine(ResourceMgr.LoadResBundle(resName, delegate()
        {
            if (type ==1)
            {
                CoroutineHost.GetCoroutineHost().StartCoroutine((NetCmd.GetYujingInfo(islandid,teamid, delegate(GetYujingInfo obj)
                {
                    UI_WarningPopup myComponent = UIFactory.CreateGetUI<UI_WarningPopup>(null,false);
                    myComponent.Init(obj, time);
                })));
            }
            else
            {
                CoroutineHost host2 = CoroutineHost.GetCoroutineHost();
                List<Vector4> pos = new List<Vector4>();
                // The Vector4 holds the given x and y, followed by the x and y of the player's
                // main island (IslandList at MainLandIndex) as z and w.
                pos.Add(new Vector4(x, y, PlayerData.IslandList[PlayerData.MainLandIndex].x, PlayerData.IslandList[PlayerData.MainLandIndex].y));
                host2.StartCoroutine((NetCmd.GetJijieInfo(pos, delegate(List<JijieInfo> obj)
                {
                    // If the reply list is empty, no popup is created. If it holds several
                    // entries, only the first is shown.
                    if(obj.Count>0)
                    {
                        UI_WarningPopup myComponent = UIFactory.CreateGetUI<UI_WarningPopup>(null, false);
                        myComponent.Init(obj[0], time);
                    }
                   
                })));
            }
           
        }, true));
    }


    /// <summary>
    /// Fills the popup from a JijieInfo reply. The header uses atkerInfo, and each team row also
    /// shows the player name.
    /// </summary>
    void Init(JijieInfo data, long time)
    {
        // If a guild name is present, it is prefixed in brackets. For example, guild "G" and name
        // "N" display as "(G) N".
        if (data.info.atkerInfo.guildName != null && data.info.atkerInfo.guildName != string.Empty)
        {
            transform.Find("tanchu/wjmccc").GetComponent<UILabel>().text = "(" + data.info.atkerInfo.guildName + ") " + data.info.atkerInfo.name;
        }
        else
        {
            transform.Find("tanchu/wjmccc").GetComponent<UILabel>().text = data.info.atkerInfo.name;
        }
        transform.Find("tanchu/aaa/zuobiao").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Depart") + "(X:" + data.info.atkerInfo.x + ", Y:" + data.info.atkerInfo.y + ")";
        transform.Find("tanchu/aaa/leixing").GetComponent<UILabel>().text = GameLocalData.GetLocalText("AllianceAtk");
        // The troop total sums count over every unit of every team. For example, one team with
        // units of 10 and 5 plus another with 3 gives 18.
        int count = 0;
        for(int i=0;i<data.info.teamInfo.Count;i++)
        {
            for(int j=0;j<data.info.teamInfo[i].units.Count;j++)
            {
                count += data.info.teamInfo[i].units[j].count;
            }
        }
        transform.Find("tanchu/aaa/budui").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Allteam") + count;
      
        m_Time = time;
        // The captain is looked up by hero id and quality. If no record is found, the level label
        // is hidden, the name shows the NoCaptain text and the fixed icon 50042 is used.
        HerosDB herodb = GameLocalData.GetHerosDBByID(data.info.heroInfo.id, data.info.heroInfo.pinzhi);
        if (herodb != null)
        {
            UITool.ChangeSprIcon(transform.Find("tanchu/touxiang/tu").GetComponent<UISprite>(), herodb.Icon);
            transform.Find("tanchu/touxiang/chuanzmc").GetComponent<UILabel>().text = GameLocalData.GetLocalText(herodb.Name);
            transform.Find("tanchu/touxiang/cnt").GetComponent<UILabel>().text = "LV." + data.info.heroInfo.lv;
            
        }
        else
        {
            transform.Find("tanchu/touxiang/cnt").gameObject.SetActive(false);
            transform.Find("tanchu/touxiang/chuanzmc").GetComponent<UILabel>().text = GameLocalData.GetLocalText("NoCaptain");
            UITool.ChangeSprIcon(transform.Find("tanchu/touxiang/tu").GetComponent<UISprite>(), 50042);
        }
        // There are two star templates: even star counts use s4 and odd counts use s5, while 0
        // hides both and leaves tg null. The loop then adds star−1 copies of xing1 into slots
        // xing2 to xingN. For example, 3 stars activates s5 and fills xing2 and xing3. With 0
        // stars the loop never runs, so the null tg is never touched.
        GameObject tg = null;
        //星星
        if (data.info.heroInfo.star == 0)
        {
            transform.Find("tanchu/touxiang/s5").gameObject.SetActive(false);
            transform.Find("tanchu/touxiang/s4").gameObject.SetActive(false);
        }
        else if (data.info.heroInfo.star % 2 == 0)
        {
            transform.Find("tanchu/touxiang/s5").gameObject.SetActive(false);
            transform.Find("tanchu/touxiang/s4").gameObject.SetActive(true);
            tg = transform.Find("tanchu/touxiang/s4").gameObject;
        }
        else
        {
            transform.Find("tanchu/touxiang/s5").gameObject.SetActive(true);
            transform.Find("tanchu/touxiang/s4").gameObject.SetActive(false);
            tg = transform.Find("tanchu/touxiang/s5").gameObject;
        }
        for (int i = 1; i < data.info.heroInfo.star; i++)
        {
            // Each copy is parented to slot xing(i+1) and its position is zeroed, so it sits
            // exactly on that slot.
            GameObject xing = Instantiate(tg.transform.Find("xing1").gameObject) as GameObject;
            xing.transform.parent = tg.transform.Find("xing" + (i + 1));
            xing.transform.localScale = new Vector3(1, 1, 1);
            xing.transform.localPosition = new Vector3(0, 0, 0);
        }

        // The g1 template is hidden and only serves as the source for clones. Each team gets its
        // own visible copy.
        GameObject g1 = transform.Find("tanchu/sc1/ScrollView/g1").gameObject;
        g1.SetActive(false);
        GameObject lastobj = null;
        for (int i = 0; i < data.info.teamInfo.Count; i++)
        {
            GameObject obj = Instantiate(g1) as GameObject;
            obj.transform.parent = transform.Find("tanchu/sc1/ScrollView");
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = g1.transform.localPosition;
            obj.SetActive(true);
            // The widget starts at zero size with a top pivot. After SetTobj fills the entry,
            // UITool.AddBoxCollider adds a collider, and that collider's size becomes the widget's
            // width and height. The filling therefore has to come before the collider and the
            // sizing.
            UIWidget w = obj.AddComponent<UIWidget>();

            w.width = 0;
            w.height = 0;
            w.pivot=UIWidget.Pivot.Top;
            SetTobj(obj, data.info.teamInfo[i]);
            UITool.AddBoxCollider(obj.transform);
            w.width = (int)obj.GetComponent<BoxCollider>().size.x;
            w.height = (int)obj.GetComponent<BoxCollider>().size.y;
            if (lastobj != null)
            {
                // Each entry after the first is placed below the previous one, offset by the
                // previous entry's collider height. For example, if the template sits at y=0 and
                // the first entry is 120 tall, the second entry goes to y=-120.
                obj.transform.localPosition = lastobj.transform.localPosition - new Vector3(0, lastobj.GetComponent<BoxCollider>().size.y, 0);
            }
            lastobj = obj;
        }
    }

    /// <summary>
    /// Fills one team row with the fleet name and player name, then clones the hidden feiji cell
    /// once per unit into a two-column grid.
    /// </summary>
    void SetTobj(GameObject obj, JijieTeamInfo info)
    {
        obj.transform.Find("chuanduim").GetComponent<UILabel>().text = GameLocalData.GetLocalText("FleetName") + info.teamName;
        obj.transform.Find("wanjmc").GetComponent<UILabel>().text = info.name;
        GameObject g1 = obj.transform.Find("feiji").gameObject;
        g1.SetActive(false);

        // Column spacing w and row step h are measured from the cankao1 and cankao2 markers
        // relative to the feiji template's position.
        float w, h;
        Vector3 cankao1 = obj.transform.Find("cankao1").localPosition;
        w = cankao1.x - obj.transform.Find("feiji").localPosition.x;
        Vector3 cankao2 = obj.transform.Find("cankao2").localPosition;
        h = cankao2.y - obj.transform.Find("feiji").localPosition.y;

        for (int j = 0; j < info.units.Count; j++)
        {

            GameObject gw = Instantiate(g1) as GameObject;
            gw.transform.parent = g1.transform.parent;
            gw.transform.localScale = new Vector3(1, 1, 1);
            // j%2 picks the column and j/2 the row. For example, j=3 gives column 1, row 1, which
            // is an offset of (w, h).
            gw.transform.localPosition = g1.transform.localPosition + new Vector3(j % 2 * w, j / 2 * h, 0);
            gw.SetActive(true);
            SetUobj(gw, info.units[j]);
        }
    }

    /// <summary>
    /// Sets the unit's icon and a label of the form "Name(count)", using the UnitsDB record for the
    /// unit id.
    /// </summary>
    void SetUobj(GameObject obj, JijieUnitInfo info)
    {
        UnitsDB unit = GameLocalData.GetUnitsDBByID(info.id);
        UITool.ChangeSprIcon(obj.transform.Find("feiji").GetComponent<UISprite>(), unit.Icon);
        obj.transform.Find("xiaofeiji").GetComponent<UILabel>().text = GameLocalData.GetLocalText(unit.Name) + "(" + info.count + ")";
    }
    #endregion

    #region 小怪预警
    /// <summary>
    /// Fills the popup from a GetYujingInfo reply. Unlike the JijieInfo overload, this one reads
    /// the troop count as a string from roleInfo and has no separate zero-star branch.
    /// </summary>
    void Init(GetYujingInfo data, long time)
    {
        if (data.info.roleInfo.guildName != null && data.info.roleInfo.guildName != string.Empty)
        {
            transform.Find("tanchu/wjmccc").GetComponent<UILabel>().text = "(" + data.info.roleInfo.guildName + ") " + data.info.roleInfo.name;
        }
        else
        {
            transform.Find("tanchu/wjmccc").GetComponent<UILabel>().text = data.info.roleInfo.name;
        }
        transform.Find("tanchu/aaa/zuobiao").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Depart") + "(X:" + data.info.roleInfo.x + ", Y:" + data.info.roleInfo.y + ")";
        transform.Find("tanchu/aaa/leixing").GetComponent<UILabel>().text = GameLocalData.GetLocalText("singleAtk");
        // A count of "-1" displays the NotClear text instead of a number.
        if (data.info.roleInfo.count == "-1")
        {
            transform.Find("tanchu/aaa/budui").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Allteam") + GameLocalData.GetLocalText("NotClear");
        }
        else
        {
            string str = string.Empty;
            // A bracketed count is treated as a text key: "[key]" becomes "key" and is looked up
            // with GetLocalText. A value without brackets is shown as-is.
            if (data.info.roleInfo.count.Contains("["))
            {
                str = data.info.roleInfo.count.Replace("[", string.Empty);
                str = str.Replace("]", string.Empty);
                transform.Find("tanchu/aaa/budui").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Allteam") + GameLocalData.GetLocalText(str);
            }
            else
            {
                transform.Find("tanchu/aaa/budui").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Allteam") + data.info.roleInfo.count;
            }
           
        }
        m_Time = time;
        HerosDB herodb = GameLocalData.GetHerosDBByID(data.info.roleInfo.heroId, data.info.roleInfo.quailty);
        if (herodb != null)
        {
            UITool.ChangeSprIcon(transform.Find("tanchu/touxiang/tu").GetComponent<UISprite>(), herodb.Icon);
            transform.Find("tanchu/touxiang/chuanzmc").GetComponent<UILabel>().text = GameLocalData.GetLocalText(herodb.Name);
            transform.Find("tanchu/touxiang/cnt").GetComponent<UILabel>().text = "LV."+data.info.roleInfo.lv;

        }
        else
        {
            transform.Find("tanchu/touxiang/cnt").gameObject.SetActive(false);
            transform.Find("tanchu/touxiang/chuanzmc").GetComponent<UILabel>().text = GameLocalData.GetLocalText("NoCaptain");
            UITool.ChangeSprIcon(transform.Find("tanchu/touxiang/tu").GetComponent<UISprite>(), 50042);
        }
       
        // A star value of 0 is even here, so s4 is shown and the loop below adds no copies.
        GameObject tg;
        //星星
        if (data.info.roleInfo.star % 2 == 0)
        {
            transform.Find("tanchu/touxiang/s5").gameObject.SetActive(false);
            transform.Find("tanchu/touxiang/s4").gameObject.SetActive(true);
            tg = transform.Find("tanchu/touxiang/s4").gameObject;
        }
        else
        {
            transform.Find("tanchu/touxiang/s5").gameObject.SetActive(true);
            transform.Find("tanchu/touxiang/s4").gameObject.SetActive(false);
            tg = transform.Find("tanchu/touxiang/s5").gameObject;
        }
        for (int i = 1; i < data.info.roleInfo.star; i++)
        {
            GameObject xing = Instantiate(tg.transform.Find("xing1").gameObject) as GameObject;
            xing.transform.parent = tg.transform.Find("xing" + (i + 1));
            xing.transform.localScale = new Vector3(1, 1, 1);
            xing.transform.localPosition = new Vector3(0, 0, 0);
        }


        GameObject g1 = transform.Find("tanchu/sc1/ScrollView/g1").gameObject;
        g1.SetActive(false);
        GameObject lastobj = null;
        for (int i = 0; i < data.info.teamInfo.Count; i++)
        {
            GameObject obj = Instantiate(g1) as GameObject;
            obj.transform.parent = transform.Find("tanchu/sc1/ScrollView");
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = g1.transform.localPosition;
            obj.SetActive(true);
            UIWidget w = obj.AddComponent<UIWidget>();

            w.width = 0;
            w.height = 0;
            w.pivot = UIWidget.Pivot.Top;
            SetTobj(obj, data.info.teamInfo[i]);
            UITool.AddBoxCollider(obj.transform);
            w.width = (int)obj.GetComponent<BoxCollider>().size.x;
            w.height = (int)obj.GetComponent<BoxCollider>().size.y;
            if (lastobj != null)
            {
                obj.transform.localPosition = lastobj.transform.localPosition - new Vector3(0, lastobj.GetComponent<BoxCollider>().size.y, 0);
            }
            lastobj = obj;
        }
    }
    /// <summary>
    /// Same layout as the JijieTeamInfo version, except that the player name label is hidden for
    /// these rows.
    /// </summary>
    void SetTobj(GameObject obj, YujingTeamInfo info)
    {
        obj.transform.Find("chuanduim").GetComponent<UILabel>().text = GameLocalData.GetLocalText("FleetName") + info.teamName;
        obj.transform.Find("wanjmc").gameObject.SetActive(false);
        GameObject g1 = obj.transform.Find("feiji").gameObject;
        g1.SetActive(false);

        float w, h;
        Vector3 cankao1 = obj.transform.Find("cankao1").localPosition;
        w = cankao1.x - obj.transform.Find("feiji").localPosition.x;
        Vector3 cankao2 = obj.transform.Find("cankao2").localPosition;
        h = cankao2.y - obj.transform.Find("feiji").localPosition.y;

        for (int j = 0; j < info.units.Count; j++)
        {

            GameObject gw = Instantiate(g1) as GameObject;
            gw.transform.parent = g1.transform.parent;
            gw.transform.localScale = new Vector3(1, 1, 1);
            gw.transform.localPosition = g1.transform.localPosition + new Vector3(j % 2 * w, j / 2 * h, 0);
            gw.SetActive(true);
            SetUobj(gw, info.units[j]);
        }
    }

    /// <summary>
    /// Sets the unit's icon and a "Name(count)" label from the UnitsDB record, the same as the
    /// JijieUnitInfo version.
    /// </summary>
    void SetUobj(GameObject obj, YujingUnitInfo info)
    {
        UnitsDB unit = GameLocalData.GetUnitsDBByID(info.id);
        UITool.ChangeSprIcon(obj.transform.Find("feiji").GetComponent<UISprite>(), unit.Icon);
        obj.transform.Find("xiaofeiji").GetComponent<UILabel>().text = GameLocalData.GetLocalText(unit.Name) + "(" + info.count + ")";
    }
    #endregion
}
