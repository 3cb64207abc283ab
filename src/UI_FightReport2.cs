/*
 * Turns a server fight record into a view model and shows it as a two-frame report window. The
 * static builders walk info.fightBean (attacker, defender, result totals, loot lists and rounds)
 * into a FightReport2Data, resolving hero, unit, item and skill ids through GameLocalData into
 * icons and localized text. Create loads the window's resource bundle on a shared coroutine host,
 * then instantiates the window and calls Init. Init stores the model in m_Data, fills the summary
 * frame and the detail frame once, and shows one of them. switchFrame only toggles which frame is
 * visible, resetting the shared scroll view to the state captured in Awake. Layout is built by
 * cloning hidden template objects and measuring NGUI widget bounds, so that later sections can be
 * pushed down by however much earlier ones grew.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_FightReport2 : MonoBehaviour
{
    #region field

    /// <summary>
    /// Index of the visible frame: 0 is the summary, 1 is the detail. Both the back button and the
    /// back key read it to choose between closing the window and returning to frame 0.
    /// </summary>
    private int m_Type;

    /// <summary>
    /// Set in Init and read by every refresh method and click handler, so Init must run before any
    /// of them.
    /// </summary>
    private FightReport2Data m_Data;

    /// <summary>
    /// Local position of the scroll view, read in Awake before any content is added or scrolled.
    /// switchFrame writes it back so that each frame opens at its top.
    /// </summary>
    private Vector3 m_Scy;

    /// <summary>
    /// Clip offset of the same panel, captured together with m_Scy. switchFrame restores both,
    /// because restoring only one would leave the content shifted against its clip region.
    /// </summary>
    private Vector2 m_ClipY;

    #endregion

    #region 静态方法

    /// <summary>
    /// Copies the attacker's identity, coordinates and the atk-prefixed totals of res into a
    /// SideBaseData. Captain fields are filled only when leaderId &gt; 0; otherwise they keep
    /// SideBaseData's defaults, and refreshDetailFrame tests icon &gt; 0 to decide whether to show
    /// the captain or the "NoCaptain" fallback.
    /// </summary>
    private static SideBaseData createAtkSide(AtkBean atk, ResultBean res)
    {
        SideBaseData data = new SideBaseData();
        data.atkerName = atk.name;
        data.guildName = atk.guildName;
        data.atkerX = atk.x;
        data.atkerY = atk.y;
        if (atk.leaderId > 0)
        {
            HerosDB heroDB = GameLocalData.GetHerosDBByID(atk.leaderId);
            data.captianname = GameLocalData.GetLocalText(heroDB.Name);
            data.icon = heroDB.Icon;
            data.star = heroDB.Star;
            data.lv = atk.lv;
            data.quality = atk.pz;
        }
        data.honor = res.atkry;
        data.restNum = res.atklast;
        data.recoverNum = res.atkhf;
        data.injuryNum = res.atksb;
        data.lostNum = res.atkkill;
        data.destoryNum = res.atkdead;
        data.exp = res.atkExp;
        // Each entry of atk.tm becomes one role, holding its teams, which hold their units. Every
        // attacker role has isHelper false.
        for (int i = 0; i < atk.tm.Count; i++)
        {
            FightReportRoleInfo roleInfo = new FightReportRoleInfo();
            roleInfo.gx = atk.tm[i].ry;
            roleInfo.name = atk.tm[i].name;
            roleInfo.icon = atk.tm[i].icon;
            roleInfo.isHelper = false;
            for (int j = 0; j < atk.tm[i].teams.Count; j++)
            {
                FightReportTeamData teamData = new FightReportTeamData();
                teamData.tname = atk.tm[i].teams[j].teamName;
                for (int k = 0; k < atk.tm[i].teams[j].units.Count; k++)
                {
                    FightReportFleetData fleetData = new FightReportFleetData();
                    fleetData.id = atk.tm[i].teams[j].units[k].id;
                    // Icon, localized name and star come from local unit data by id. The four
                    // per-unit counts come from the report itself.
                    UnitsDB unitsDB = GameLocalData.GetUnitsDBByID(fleetData.id);
                    fleetData.icon = unitsDB.Icon;
                    fleetData.name = GameLocalData.GetLocalText(unitsDB.Name);
                    fleetData.star = unitsDB.Star;
                    fleetData.injuryNum = atk.tm[i].teams[j].units[k].sh;
                    fleetData.lostNum = atk.tm[i].teams[j].units[k].lost;
                    fleetData.recoverNum = atk.tm[i].teams[j].units[k].hf;
                    fleetData.restNum = atk.tm[i].teams[j].units[k].lt;
                    teamData.fleetList.Add(fleetData);
                }
                roleInfo.teamList.Add(teamData);
            }
            data.roleInfoList.Add(roleInfo);
        }
        return data;
    }

    /// <summary>
    /// Mirrors createAtkSide for the defender. The two branches on def.tp differ only in that tp ==
    /// 1 also copies guildName; for any other tp, guildName stays unset, so the summary's
    /// null-or-empty test decides whether a guild prefix is drawn.
    /// </summary>
    private static SideBaseData createDefSide(DefBean def, ResultBean res)
    {
        SideBaseData data = new SideBaseData();
        if (def.tp == 1)
        {
            data.atkerName = def.name;
            data.guildName = def.guildName;
            if (def.leaderId > 0)
            {
                HerosDB heroDB = GameLocalData.GetHerosDBByID(def.leaderId);
                data.captianname = GameLocalData.GetLocalText(heroDB.Name);
                data.icon = heroDB.Icon;
                data.star = heroDB.Star;
                data.lv = def.lv;
                data.quality = def.pz;
            }
        }
        else
        {
            data.atkerName = def.name;
            if (def.leaderId > 0)
            {
                HerosDB heroDB = GameLocalData.GetHerosDBByID(def.leaderId);
                data.captianname = GameLocalData.GetLocalText(heroDB.Name);
                data.icon = heroDB.Icon;
                data.star = heroDB.Star;
                data.lv = def.lv;
                data.quality = def.pz;
            }
        }
        data.atkerX = def.x;
        data.atkerY = def.y;
        data.honor = res.defry;
        data.restNum = res.deflast;
        data.recoverNum = res.defhf;
        data.injuryNum = res.defsb;
        data.lostNum = res.defkill;
        data.destoryNum = res.defdead;
        data.exp = res.defExp;
        // Roles from def.fs are added first, as non-helpers. Roles from def.xf follow from the
        // second loop, flagged as helpers. The detail frame shows them in this order and finds
        // them again by list index.
        for (int i = 0; i < def.fs.Count; i++)
        {
            FightReportRoleInfo roleInfo = new FightReportRoleInfo();
            roleInfo.gx = def.fs[i].ry;
            roleInfo.name = def.fs[i].name;
            roleInfo.icon = def.fs[i].icon;
            roleInfo.isHelper = false;
            for (int j = 0; j < def.fs[i].teams.Count; j++)
            {
                FightReportTeamData teamData = new FightReportTeamData();
                teamData.tname = def.fs[i].teams[j].teamName;
                for (int k = 0; k < def.fs[i].teams[j].units.Count; k++)
                {
                    FightReportFleetData fleetData = new FightReportFleetData();
                    fleetData.id = def.fs[i].teams[j].units[k].id;
                    UnitsDB unitsDB = GameLocalData.GetUnitsDBByID(fleetData.id);
                    fleetData.icon = unitsDB.Icon;
                    fleetData.name = GameLocalData.GetLocalText(unitsDB.Name);
                    fleetData.star = unitsDB.Star;
                    fleetData.injuryNum = def.fs[i].teams[j].units[k].sh;
                    fleetData.lostNum = def.fs[i].teams[j].units[k].lost;
                    fleetData.recoverNum = def.fs[i].teams[j].units[k].hf;
                    fleetData.restNum = def.fs[i].teams[j].units[k].lt;
                    teamData.fleetList.Add(fleetData);
                }
                roleInfo.teamList.Add(teamData);
            }
            data.roleInfoList.Add(roleInfo);
        }
        for (int i = 0; i < def.xf.Count; i++)
        {
            FightReportRoleInfo roleInfo = new FightReportRoleInfo();
            roleInfo.gx = def.xf[i].ry;
            roleInfo.name = def.xf[i].name;
            roleInfo.icon = def.xf[i].icon;
            // Helpers get a localized "Help" suffix after their name in the defender column of the
            // detail frame.
            roleInfo.isHelper = true;
            for (int j = 0; j < def.xf[i].teams.Count; j++)
            {
                FightReportTeamData teamData = new FightReportTeamData();
                teamData.tname = def.xf[i].teams[j].teamName;
                for (int k = 0; k < def.xf[i].teams[j].units.Count; k++)
                {
                    FightReportFleetData fleetData = new FightReportFleetData();
                    fleetData.id = def.xf[i].teams[j].units[k].id;
                    UnitsDB unitsDB = GameLocalData.GetUnitsDBByID(fleetData.id);
                    fleetData.icon = unitsDB.Icon;
                    fleetData.name = GameLocalData.GetLocalText(unitsDB.Name);
                    fleetData.star = unitsDB.Star;
                    fleetData.injuryNum = def.xf[i].teams[j].units[k].sh;
                    fleetData.lostNum = def.xf[i].teams[j].units[k].lost;
                    fleetData.recoverNum = def.xf[i].teams[j].units[k].hf;
                    fleetData.restNum = def.xf[i].teams[j].units[k].lt;
                    teamData.fleetList.Add(fleetData);
                }
                roleInfo.teamList.Add(teamData);
            }
            data.roleInfoList.Add(roleInfo);
        }
        return data;
    }

    /// <summary>
    /// Builds the complete model. The caller supplies id and title; everything else comes from
    /// info.fightBean. result is res.winCamp, which the summary treats as an attacker win when it
    /// equals 1 and as a defender win for any other value.
    /// </summary>
    public static FightReport2Data CreateData(long id, string title, FightReportDetailInfo info)
    {
        FightReport2Data data = new FightReport2Data();
        data.id = id;
        data.title = title;
        data.time = info.time;
        data.x = info.fightBean.x;
        data.y = info.fightBean.y;
        data.result = info.fightBean.res.winCamp;
        // Both sides must be built before the round loop, because the skill lines below read
        // data.atker.captianname and data.defer.captianname.
        data.atker = createAtkSide(info.fightBean.atk, info.fightBean.res);
        data.defer = createDefSide(info.fightBean.def, info.fightBean.res);
        // Three loot lists are flattened into one lostRes list, tagged 1, 2 and 3 in this order.
        // refreshFirstFrame uses the tag to choose between a typedef, item or unit lookup for the
        // icon and name.
        for (int i = 0; i < info.fightBean.res.luoduo.Count; i++)
        {
            LostRes lostRes = new LostRes();
            lostRes.type = 1;
            lostRes.id = info.fightBean.res.luoduo[i].type;
            // The count arrives as a string. int.Parse throws on a non-numeric or out-of-range
            // value, which aborts building the whole report.
            lostRes.cnt = int.Parse(info.fightBean.res.luoduo[i].value);
            data.lostRes.Add(lostRes);
        }
        for (int i = 0; i < info.fightBean.res.goods.Count; i++)
        {
            LostRes lostRes = new LostRes();
            lostRes.type = 2;
            lostRes.id = info.fightBean.res.goods[i].type;
            lostRes.cnt = int.Parse(info.fightBean.res.goods[i].value);
            data.lostRes.Add(lostRes);
        }
        for (int i = 0; i < info.fightBean.res.ships.Count; i++)
        {
            LostRes lostRes = new LostRes();
            lostRes.type = 3;
            lostRes.id = info.fightBean.res.ships[i].type;
            lostRes.cnt = int.Parse(info.fightBean.res.ships[i].value);
            data.lostRes.Add(lostRes);
        }
        // Each round becomes one RoundData with surviving-ship lists and two text blocks. A
        // surviving unit with c = 12 gives the line "Name(12)", and its icon is stored at the same
        // index in the parallel icon list.
        for (int i = 0; i < info.fightBean.round.Count; i++)
        {
            RoundData roundData = new RoundData();
            for (int j = 0; j < info.fightBean.round[i].atklast.Count; j++)
            {
                UnitsDB unitsDB = GameLocalData.GetUnitsDBByID(info.fightBean.round[i].atklast[j].id);
                roundData.atkShipICONList.Add(unitsDB.Icon);
                roundData.atkShipList.Add(GameLocalData.GetLocalText(unitsDB.Name) + "(" + info.fightBean.round[i].atklast[j].c + ")");
            }
            for (int j = 0; j < info.fightBean.round[i].atkerSkillList.Count; j++)
            {
                SkillDB skillDB = GameLocalData.GetSkillDBByID(info.fightBean.round[i].atkerSkillList[j]);
                // Fills the "fightreportatkdmg2" template with the captain name and a skill tag.
                // For example, a level 3 skill yields the tag Lv. 3 followed by the quoted
                // localized skill name. Each skill gets its own line.
                roundData.atkContent += string.Format(GameLocalData.GetLocalText("fightreportatkdmg2"), data.atker.captianname, "Lv. " + skillDB.Lv + " \"" + GameLocalData.GetLocalText(skillDB.Name) + "\"") + "\n";
            }
            // A blank line separates the skill lines from the damage line. When there are no
            // skills, the block starts with this newline.
            roundData.atkContent += "\n";
            // The attacker block ends with defHurt and the defender block (at 240) ends with
            // atkHurt. Both are formatted through the same "fightreportdefdmg1" template.
            roundData.atkContent += string.Format(GameLocalData.GetLocalText("fightreportdefdmg1"), info.fightBean.round[i].defHurt);
            roundData.atkContent += "\n";
            for (int j = 0; j < info.fightBean.round[i].deflast.Count; j++)
            {
                UnitsDB unitsDB = GameLocalData.GetUnitsDBByID(info.fightBean.round[i].deflast[j].id);
                roundData.defShipICONList.Add(unitsDB.Icon);
                roundData.defShipList.Add(GameLocalData.GetLocalText(unitsDB.Name) + "(" + info.fightBean.round[i].deflast[j].c + ")");
            }
            for (int j = 0; j < info.fightBean.round[i].deferSkillList.Count; j++)
            {
                SkillDB skillDB = GameLocalData.GetSkillDBByID(info.fightBean.round[i].deferSkillList[j]);
                roundData.defContent += string.Format(GameLocalData.GetLocalText("fightreportdefdmg2"), data.defer.captianname, "Lv. " + skillDB.Lv + " \"" + GameLocalData.GetLocalText(skillDB.Name) + "\"") + "\n";
            }
            roundData.defContent += "\n";
            roundData.defContent += string.Format(GameLocalData.GetLocalText("fightreportdefdmg1"), info.fightBean.round[i].atkHurt);
            roundData.defContent += "\n";
            data.roundDataList.Add(roundData);
        }
        return data;
    }

    /// <summary>
    /// Opens the window asynchronously. The coroutine runs on the shared CoroutineHost because no
    /// UI_FightReport2 exists yet. The window is created and initialized only in the load callback,
    /// and it always opens on frame 0.
    /// </summary>
    public static void Create(FightReport2Data data)
    {
        CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
        List<string> ls = new List<string>();
        ls.Add(UIFactory.GetResPath<UI_FightReport2>());
        coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(ls, delegate
        {
            UI_FightReport2 my = UIFactory.CreateGetUI<UI_FightReport2>();
            my.Init(data, 0);
        }, true));
    }

    #endregion

    #region 系统方法

    /// <summary>
    /// Wires the buttons and records the scroll view's starting position and clip offset before any
    /// content changes them.
    /// </summary>
    private void Awake()
    {
        // Same rule as the back key in Start: from the summary the window closes, and from the
        // detail frame it returns to the summary.
        UIEventListener.Get(transform.Find("anniu/fanhui").gameObject).onClick = delegate
        {
            if (m_Type == 0)
            {
                UIFactory.DestroyUI<UI_FightReport2>();
            }
            else
            {
                switchFrame(0);
            }
        };
        UIEventListener.Get(transform.Find("anniu/shanchuicon").gameObject).onClick = onDeleteClick;
        // Opens the detail frame. Its content was already built by Init, so this only switches
        // visibility.
        UIEventListener.Get(transform.transform.Find("sc/ScrollView/shouye/xqanniu/xiangqing").gameObject).onClick = delegate { switchFrame(1); };

        // qiti and shiyou are never shown. refreshFirstFrame reads their local positions only as
        // spacing markers for the resource grid.
        transform.Find("sc/ScrollView/shouye/ziyuan/qiti").gameObject.SetActive(false);
        transform.Find("sc/ScrollView/shouye/ziyuan/shiyou").gameObject.SetActive(false);
        m_Scy = transform.Find("sc/ScrollView").localPosition;
        m_ClipY = transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset;
    }

    private void Start()
    {
        // Assigning with = replaces whatever back-key handler was registered before, so this
        // window owns the back key while it is open.
        UIFactory.BackKeyCallback = delegate()
        {
            if (m_Type == 0)
            {
                UIFactory.DestroyUI<UI_FightReport2>();
            }
            else
            {
                switchFrame(0);
            }
        };
    }

    private void OnDestroy()
    {
        // Clears the global back-key slot so that the handler, which references this component, is
        // not kept after the window is destroyed.
        UIFactory.BackKeyCallback = null;
    }

    private void Update()
    {
    }

    /// <summary>
    /// Both frames are filled up front, so later frame switches need no rebuild. The delete button
    /// stays visible only if data.id is found in PlayerData.FightReportIDList, searched linearly.
    /// </summary>
    private void Init(FightReport2Data data, int type)
    {
        m_Data = data;
        transform.Find("biaoti").GetComponent<UILabel>().text = data.title;
        switchFrame(type);
        refreshFirstFrame();
        refreshDetailFrame();
        bool isCanDel = false;
        for (int i = 0; i < PlayerData.FightReportIDList.Count; i++)
        {
            if (PlayerData.FightReportIDList[i].id == data.id)
            {
                isCanDel = true;
                break;
            }
        }
        // Hiding the icon is the only thing that keeps onDeleteClick unreachable for reports not
        // in the player's list.
        if (!isCanDel)
        {
            transform.Find("anniu/shanchuicon").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Any type other than 0 or 1 still updates m_Type and resets the scroll view, but it leaves
    /// both frames' visibility unchanged.
    /// </summary>
    private void switchFrame(int type)
    {
        m_Type = type;
        transform.Find("sc/ScrollView").localPosition = m_Scy;
        transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset = m_ClipY;
        switch (m_Type)
        {
            case 0:
                transform.Find("sc/ScrollView/shouye").gameObject.SetActive(true);
                transform.Find("sc/ScrollView/xiangqing").gameObject.SetActive(false);
                break;
            case 1:
                transform.Find("sc/ScrollView/shouye").gameObject.SetActive(false);
                transform.Find("sc/ScrollView/xiangqing").gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Fills the summary frame: place, time, result, a grid of loot entries, and each side's
    /// totals. If the loot grid outgrows its background, every section below it moves down by the
    /// overflow, deltay.
    /// </summary>
    private void refreshFirstFrame()
    {
        Transform tran = transform.Find("sc/ScrollView/shouye");
        tran.transform.Find("fasheng").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("fightreport1"), m_Data.x, m_Data.y);
        tran.transform.Find("shijian").GetComponent<UILabel>().text = TimeTools.GetTime2(m_Data.time);
        if (m_Data.result == 1)
        {
            tran.transform.Find("zhandoujieguo/jieguo").GetComponent<UILabel>().text = GameLocalData.GetLocalText("AtkWin");
        }
        else
        {
            tran.transform.Find("zhandoujieguo/jieguo").GetComponent<UILabel>().text = GameLocalData.GetLocalText("DefWin");
        }
        // kuangshi is the hidden template for loot entries. The column step is the x distance to
        // the qiti marker, and the row step is the y distance to the shiyou marker.
        GameObject template = tran.Find("ziyuan/kuangshi").gameObject;
        template.SetActive(false);
        float offsetx = tran.Find("ziyuan/qiti").localPosition.x - template.transform.localPosition.x;
        float offsety = tran.Find("ziyuan/shiyou").localPosition.y - template.transform.localPosition.y;
        float deltay = 0;
        if (m_Data.lostRes.Count > 0)
        {
            tran.transform.Find("ziyuan/wuziyuan").gameObject.SetActive(false);
            for (int i = 0; i < m_Data.lostRes.Count; i++)
            {
                GameObject obj = Instantiate(template) as GameObject;
                // Assigning transform.parent keeps the clone's world transform, so its local scale
                // is reset to 1 on the next line.
                obj.transform.parent = template.transform.parent;
                obj.transform.localScale = new Vector3(1, 1, 1);
                // Two-column grid: i % 2 picks the column and i / 2 the row. For example, entry 3
                // lands at template + (offsetx, offsety), and entry 4 at template + (0, 2 *
                // offsety).
                obj.transform.localPosition = template.transform.localPosition + new Vector3(i % 2 * offsetx, i / 2 * offsety, 0);
                obj.SetActive(true);
                if (m_Data.lostRes[i].type == 1)
                {
                    TypedefDB typedefDB = GameLocalData.GetTypedefDBByID(m_Data.lostRes[i].id);
                    UITool.ChangeSprIcon(obj.transform.Find("ziyuanicon").GetComponent<UISprite>(), typedefDB.icon);
                    obj.transform.Find("kuangshi").GetComponent<UILabel>().text = GameLocalData.GetLocalText(typedefDB.Name) + ": " + m_Data.lostRes[i].cnt;
                }
                else if (m_Data.lostRes[i].type == 2)
                {
                    ItemDB itemDB = GameLocalData.GetItemDBByID(m_Data.lostRes[i].id);
                    UITool.ChangeSprIcon(obj.transform.Find("ziyuanicon").GetComponent<UISprite>(), itemDB.Icon1);
                    obj.transform.Find("kuangshi").GetComponent<UILabel>().text = GameLocalData.GetLocalText(itemDB.Name) + ": " + m_Data.lostRes[i].cnt;
                }
                else if (m_Data.lostRes[i].type == 3)
                {
                    UnitsDB unitsDB = GameLocalData.GetUnitsDBByID(m_Data.lostRes[i].id);
                    UITool.ChangeSprIcon(obj.transform.Find("ziyuanicon").GetComponent<UISprite>(), unitsDB.Icon);
                    obj.transform.Find("kuangshi").GetComponent<UILabel>().text = GameLocalData.GetLocalText(unitsDB.Name) + ": " + m_Data.lostRes[i].cnt;
                }
            }
            // Measures the ziyuan subtree including the new clones. If it is taller than the di1
            // background, di1 is pivoted to Top so it grows downward. For bounds 180 and di1
            // height 120, deltay becomes 60 and di1 becomes 190; the extra 10 is added to the
            // height only.
            Bounds tmpbounds = NGUIMath.CalculateRelativeWidgetBounds(tran.Find("ziyuan"), true);
            if (tmpbounds.size.y > tran.Find("ziyuan/di1").GetComponent<UISprite>().height)
            {
                tran.Find("ziyuan/di1").GetComponent<UISprite>().pivot = UIWidget.Pivot.Top;
                deltay = tmpbounds.size.y - tran.Find("ziyuan/di1").GetComponent<UISprite>().height;
                tran.Find("ziyuan/di1").GetComponent<UISprite>().height = (int)tmpbounds.size.y + 10;
            }
        }
        else
        {
            tran.transform.Find("ziyuan/wuziyuan").gameObject.SetActive(true);
        }
        // jingong, fangyu and xqanniu are all moved down by the same deltay. deltay is 0 when
        // there is no loot or no overflow.
        tran.transform.Find("jingong").localPosition -= new Vector3(0, deltay, 0);
        if (m_Data.atker.guildName == null || m_Data.atker.guildName == string.Empty)
        {
            // The coordinates are wrapped in NGUI color markup: [f8a350] opens the color and [-]
            // closes it. A guild name, when present, is put in parentheses before the player name.
            tran.transform.Find("jingong/wjmc").GetComponent<UILabel>().text = m_Data.atker.atkerName + "[f8a350]" + "(X: " + m_Data.atker.atkerX + ",   Y:" + m_Data.atker.atkerY + ")" + "[-]";
        }
        else
        {
            tran.transform.Find("jingong/wjmc").GetComponent<UILabel>().text = "(" + m_Data.atker.guildName + ")" + m_Data.atker.atkerName + "[f8a350]" + "(X: " + m_Data.atker.atkerX + ",   Y:" + m_Data.atker.atkerY + ")" + "[-]";
        }
        // A collider is added so the label can receive clicks. A click closes this window and the
        // mail window, then calls UI_Bottom.Init with 2 and a callback. The callback asks
        // UI_ExpeditionMain to go to the attacker's coordinates, which are read from m_Data when
        // the callback runs.
        UITool.AddBoxCollider(tran.transform.Find("jingong/wjmc"));
        UIEventListener.Get(tran.transform.Find("jingong/wjmc").gameObject).onClick = delegate(GameObject clickobj)
        {
            UIFactory.DestroyUI<UI_FightReport2>();
            UIFactory.DestroyUI<UI_MailMain>();
            UIFactory.FindUI<UI_Bottom>().Init(2, delegate()
            {
                UIFactory.FindUI<UI_ExpeditionMain>().RefreshFrame(m_Data.atker.atkerX, m_Data.atker.atkerY);
            });
        };
        // Label-to-field pairing follows createAtkSide: lostNum holds res.atkkill, destoryNum
        // holds atkdead, restNum holds atklast, recoverNum holds atkhf, injuryNum holds atksb,
        // honor holds atkry, and exp holds atkExp.
        tran.transform.Find("jingong/chuihui999").GetComponent<UILabel>().text = m_Data.atker.lostNum.ToString();
        tran.transform.Find("jingong/ss999").GetComponent<UILabel>().text = m_Data.atker.destoryNum.ToString();
        tran.transform.Find("jingong/sybd999").GetComponent<UILabel>().text = m_Data.atker.restNum.ToString();
        tran.transform.Find("jingong/huifu999").GetComponent<UILabel>().text = m_Data.atker.recoverNum.ToString();
        tran.transform.Find("jingong/ssbd999").GetComponent<UILabel>().text = m_Data.atker.injuryNum.ToString();
        tran.transform.Find("jingong/gongxun999").GetComponent<UILabel>().text = m_Data.atker.honor.ToString();
        tran.transform.Find("jingong/czjy999").GetComponent<UILabel>().text = m_Data.atker.exp.ToString();
        // The defender section moves by the same deltay. Its labels come from the def-prefixed
        // result fields copied in createDefSide.
        tran.transform.Find("fangyu").localPosition -= new Vector3(0, deltay, 0);
        if (m_Data.defer.guildName == null || m_Data.defer.guildName == string.Empty)
        {
            tran.transform.Find("fangyu/wjmc").GetComponent<UILabel>().text = m_Data.defer.atkerName + "[f8a350]" + "(X: " + m_Data.defer.atkerX + ",   Y:" + m_Data.defer.atkerY + ")" + "[-]";
        }
        else
        {
            tran.transform.Find("fangyu/wjmc").GetComponent<UILabel>().text = "(" + m_Data.defer.guildName + ")" + m_Data.defer.atkerName + "[f8a350]" + "(X: " + m_Data.defer.atkerX + ",   Y:" + m_Data.defer.atkerY + ")" + "[-]";
        }
        UITool.AddBoxCollider(tran.transform.Find("fangyu/wjmc"));
        // Same navigation as the attacker label, but it targets the defender's coordinates.
        UIEventListener.Get(tran.transform.Find("fangyu/wjmc").gameObject).onClick = delegate(GameObject clickobj)
        {
            UIFactory.DestroyUI<UI_FightReport2>();
            UIFactory.DestroyUI<UI_MailMain>();
            UIFactory.FindUI<UI_Bottom>().Init(2, delegate()
            {
                Debug.LogError("bbb");
                UIFactory.FindUI<UI_ExpeditionMain>().RefreshFrame(m_Data.defer.atkerX, m_Data.defer.atkerY);
            });
        };
        tran.transform.Find("fangyu/chuihui999").GetComponent<UILabel>().text = m_Data.defer.lostNum.ToString();
        tran.transform.Find("fangyu/ss999").GetComponent<UILabel>().text = m_Data.defer.destoryNum.ToString();
        tran.transform.Find("fangyu/sybd999").GetComponent<UILabel>().text = m_Data.defer.restNum.ToString();
        tran.transform.Find("fangyu/huifu999").GetComponent<UILabel>().text = m_Data.defer.recoverNum.ToString();
        tran.transform.Find("fangyu/ssbd999").GetComponent<UILabel>().text = m_Data.defer.injuryNum.ToString();
        tran.transform.Find("fangyu/gongxun999").GetComponent<UILabel>().text = m_Data.defer.honor.ToString();
        tran.transform.Find("fangyu/czjy999").GetComponent<UILabel>().text = m_Data.defer.exp.ToString();
        tran.transform.Find("xqanniu").localPosition -= new Vector3(0, deltay, 0);
    }

    /// <summary>
    /// Fills the detail frame: captain header and role rows for each side, then equal background
    /// heights for both columns, then one block per round stacked underneath.
    /// </summary>
    private void refreshDetailFrame()
    {
        Transform tran = transform.Find("sc/ScrollView/xiangqing");
        // icon > 0 serves as the "has captain" test. Even star counts use the s4 star container
        // and odd counts use s5. xing1 already exists, so the loop adds star − 1 clones placed at
        // markers xing2 to xingN; a star of 4 adds 3 clones. The container must hold a marker for
        // every star, or Find returns null and the positioning throws.
        if (m_Data.atker.icon > 0)
        {
            tran.transform.Find("jingongfang/touxiang/chuanzmc").GetComponent<UILabel>().text = m_Data.atker.captianname;
            tran.transform.Find("jingongfang/touxiang/cnt").GetComponent<UILabel>().text = "Lv. " + m_Data.atker.lv;
            UITool.ChangeSprIcon(tran.transform.Find("jingongfang/touxiang/tu").GetComponent<UISprite>(), m_Data.atker.icon);
            UITool.ChangeKuang(tran.transform.Find("jingongfang/touxiang/touxiangkuang").GetComponent<UISprite>(), m_Data.atker.quality);
            GameObject template = null;
            Transform tmptrans = null;
            if (m_Data.atker.star % 2 == 0)
            {
                tran.transform.Find("jingongfang/touxiang/s4").gameObject.SetActive(true);
                tran.transform.Find("jingongfang/touxiang/s5").gameObject.SetActive(false);
                template = tran.transform.Find("jingongfang/touxiang/s4/xing1").gameObject;
                tmptrans = tran.transform.Find("jingongfang/touxiang/s4");
            }
            else
            {
                tran.transform.Find("jingongfang/touxiang/s4").gameObject.SetActive(false);
                tran.transform.Find("jingongfang/touxiang/s5").gameObject.SetActive(true);
                template = tran.transform.Find("jingongfang/touxiang/s5/xing1").gameObject;
                tmptrans = tran.transform.Find("jingongfang/touxiang/s5");
            }
            for (int i = 1; i < m_Data.atker.star; i++)
            {
                GameObject tmpobj = Instantiate(template) as GameObject;
                tmpobj.transform.parent = tmptrans;
                tmpobj.transform.localScale = new Vector3(1, 1, 1);
                tmpobj.transform.localPosition = tmptrans.Find("xing" + (i + 1)).localPosition;
            }
        }
        else
        {
            // No-captain fallback: a fixed icon id, the localized "NoCaptain" text, and the stars
            // and level hidden.
            UITool.ChangeSprIcon(tran.transform.Find("jingongfang/touxiang/tu").GetComponent<UISprite>(), 50042);
            tran.transform.Find("jingongfang/touxiang/chuanzmc").GetComponent<UILabel>().text = GameLocalData.GetLocalText("NoCaptain");
            tran.transform.Find("jingongfang/touxiang/s4").gameObject.SetActive(false);
            tran.transform.Find("jingongfang/touxiang/s5").gameObject.SetActive(false);
            tran.transform.Find("jingongfang/touxiang/cnt").gameObject.SetActive(false);
        }
        // diyidui is the hidden row template, and each row steps by the y distance to the ckao1
        // marker. Each clone is named with its index, and the click handler parses that name back.
        // A lambda capturing i directly would see its final value, because a for loop's variable
        // is shared across iterations.
        GameObject firstfleettemplate = tran.transform.Find("jingongfang/diyidui").gameObject;
        firstfleettemplate.SetActive(false);
        float firstfleetoffsety = tran.transform.Find("jingongfang/ckao1").localPosition.y - firstfleettemplate.transform.localPosition.y;
        for (int i = 0; i < m_Data.atker.roleInfoList.Count; i++)
        {
            GameObject obj = Instantiate(firstfleettemplate) as GameObject;
            obj.name = i.ToString();
            obj.transform.parent = firstfleettemplate.transform.parent;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = firstfleettemplate.transform.localPosition + new Vector3(0, i * firstfleetoffsety, 0);
            obj.SetActive(true);
            obj.transform.Find("diyidui").GetComponent<UILabel>().text = m_Data.atker.roleInfoList[i].name;
            UITool.ChangeSprIcon(obj.transform.Find("tou").GetComponent<UISprite>(), m_Data.atker.roleInfoList[i].icon);
            UITool.AddBoxCollider(obj.transform);
            UIEventListener.Get(obj).onClick = delegate(GameObject clickObj)
            {
                int objname = int.Parse(clickObj.name);
                // Opens the popup for the clicked role with its gx value. Any role list works the
                // same way, as long as the object name is still the index.
                UI_FightReportPopup2.Create(UI_FightReportPopup2.CreateData(m_Data.atker.roleInfoList[objname], 0, m_Data.atker.roleInfoList[objname].gx));
            };
        }
        tran.transform.Find("fangyufang/fyf").GetComponent<UILabel>().text = GameLocalData.GetLocalText("defer") + ":";
        if (m_Data.defer.icon > 0)
        {
            tran.transform.Find("fangyufang/touxiang/chuanzmc").GetComponent<UILabel>().text = m_Data.defer.captianname;
            tran.transform.Find("fangyufang/touxiang/cnt").GetComponent<UILabel>().text = "Lv. " + m_Data.defer.lv;
            UITool.ChangeSprIcon(tran.transform.Find("fangyufang/touxiang/tu").GetComponent<UISprite>(), m_Data.defer.icon);
            UITool.ChangeKuang(tran.transform.Find("fangyufang/touxiang/touxiangkuang").GetComponent<UISprite>(), m_Data.defer.quality);
            GameObject template = null;
            Transform tmptrans = null;
            if (m_Data.defer.star % 2 == 0)
            {
                tran.transform.Find("fangyufang/touxiang/s4").gameObject.SetActive(true);
                tran.transform.Find("fangyufang/touxiang/s5").gameObject.SetActive(false);
                template = tran.transform.Find("fangyufang/touxiang/s4/xing1").gameObject;
                tmptrans = tran.transform.Find("fangyufang/touxiang/s4");
            }
            else
            {
                tran.transform.Find("fangyufang/touxiang/s4").gameObject.SetActive(false);
                tran.transform.Find("fangyufang/touxiang/s5").gameObject.SetActive(true);
                template = tran.transform.Find("fangyufang/touxiang/s5/xing1").gameObject;
                tmptrans = tran.transform.Find("fangyufang/touxiang/s5");
            }
            for (int i = 1; i < m_Data.defer.star; i++)
            {
                GameObject tmpobj = Instantiate(template) as GameObject;
                tmpobj.transform.parent = tmptrans;
                tmpobj.transform.localScale = new Vector3(1, 1, 1);
                tmpobj.transform.localPosition = tmptrans.Find("xing" + (i + 1)).localPosition;
            }
        }
        else
        {
            UITool.ChangeSprIcon(tran.transform.Find("fangyufang/touxiang/tu").GetComponent<UISprite>(), 50042);
            tran.transform.Find("fangyufang/touxiang/chuanzmc").GetComponent<UILabel>().text = GameLocalData.GetLocalText("NoCaptain");
            tran.transform.Find("fangyufang/touxiang/s4").gameObject.SetActive(false);
            tran.transform.Find("fangyufang/touxiang/s5").gameObject.SetActive(false);
            tran.transform.Find("fangyufang/touxiang/cnt").gameObject.SetActive(false);
        }
        // The defender column reuses the same variables for its own template and row step.
        firstfleettemplate = tran.transform.Find("fangyufang/diyidui").gameObject;
        firstfleettemplate.SetActive(false);
        firstfleetoffsety = tran.transform.Find("fangyufang/ckao1").localPosition.y - firstfleettemplate.transform.localPosition.y;
        for (int i = 0; i < m_Data.defer.roleInfoList.Count; i++)
        {
            GameObject obj = Instantiate(firstfleettemplate) as GameObject;
            obj.name = i.ToString();
            obj.transform.parent = firstfleettemplate.transform.parent;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = firstfleettemplate.transform.localPosition + new Vector3(0, i * firstfleetoffsety, 0);
            obj.SetActive(true);
            if (m_Data.defer.roleInfoList[i].isHelper)
            {
                obj.transform.Find("diyidui").GetComponent<UILabel>().text = m_Data.defer.roleInfoList[i].name + "(" + GameLocalData.GetLocalText("Help") + ")";
            }
            else
            {
                obj.transform.Find("diyidui").GetComponent<UILabel>().text = m_Data.defer.roleInfoList[i].name;
            }
            UITool.ChangeSprIcon(obj.transform.Find("tou").GetComponent<UISprite>(), m_Data.defer.roleInfoList[i].icon);
            UITool.AddBoxCollider(obj.transform);
            UIEventListener.Get(obj).onClick = delegate(GameObject clickObj)
            {
                int objname = int.Parse(clickObj.name);
                UI_FightReportPopup2.Create(UI_FightReportPopup2.CreateData(m_Data.defer.roleInfoList[objname], 0, m_Data.defer.roleInfoList[objname].gx));
            };
        }
        // Both columns are measured, and the taller height is applied to both jgdi backgrounds,
        // pivoted to Top so they grow downward equally. With attacker bounds 300, defender bounds
        // 420 and jgdi height 250, deltaBottomY is 420 − 250 + 10 = 180, and both backgrounds
        // become 420.
        float deltaBottomY = 0;
        Bounds jinggongbounds = NGUIMath.CalculateRelativeWidgetBounds(tran.transform.Find("jingongfang"), true);
        Bounds fangyubounds = NGUIMath.CalculateRelativeWidgetBounds(tran.transform.Find("fangyufang"), true);
        tran.transform.Find("jingongfang/jgdi").GetComponent<UISprite>().pivot = UIWidget.Pivot.Top;
        tran.transform.Find("fangyufang/jgdi").GetComponent<UISprite>().pivot = UIWidget.Pivot.Top;
        if (jinggongbounds.size.y > fangyubounds.size.y)
        {
            deltaBottomY = jinggongbounds.size.y - tran.transform.Find("jingongfang/jgdi").GetComponent<UISprite>().height + 10;
            tran.transform.Find("jingongfang/jgdi").GetComponent<UISprite>().height = (int)jinggongbounds.size.y;
            tran.transform.Find("fangyufang/jgdi").GetComponent<UISprite>().height = (int)jinggongbounds.size.y;
        }
        else
        {
            deltaBottomY = fangyubounds.size.y - tran.transform.Find("jingongfang/jgdi").GetComponent<UISprite>().height + 10;
            tran.transform.Find("jingongfang/jgdi").GetComponent<UISprite>().height = (int)fangyubounds.size.y;
            tran.transform.Find("fangyufang/jgdi").GetComponent<UISprite>().height = (int)fangyubounds.size.y;
        }
        // The round background and the round template move down by the same amount, so rounds
        // start below the taller column.
        tran.transform.Find("huihedi").localPosition -= new Vector3(0, deltaBottomY, 0);
        tran.transform.Find("huihe").localPosition -= new Vector3(0, deltaBottomY, 0);
        // huihe is the hidden round template. Each clone is filled by setRound, measured, and
        // given a UIWidget sized to its bounds, so the next round can read the previous round's
        // height.
        GameObject roundTemplate = tran.transform.Find("huihe").gameObject;
        roundTemplate.SetActive(false);
        GameObject lastRound = null;
        float roundY = 0;
        if (m_Data.roundDataList.Count > 0)
        {
            for (int i = 0; i < m_Data.roundDataList.Count; i++)
            {
                GameObject newRound = Instantiate(roundTemplate) as GameObject;
                newRound.transform.parent = roundTemplate.transform.parent;
                newRound.transform.localScale = new Vector3(1, 1, 1);
                newRound.SetActive(true);
                setRound(newRound, m_Data.roundDataList[i], i);
                Bounds cbn = NGUIMath.CalculateRelativeWidgetBounds(newRound.transform, true);
                UIWidget widget = newRound.AddComponent<UIWidget>();
                widget.width = (int)cbn.size.x;
                widget.height = (int)cbn.size.y;
                // roundY sums height + 40 per round for the background. For example, rounds of 200
                // and 150 give 430.
                roundY += widget.height + 40;
                if (lastRound == null)
                {
                    newRound.transform.localPosition = roundTemplate.transform.localPosition;
                }
                else
                {
                    // Each round sits below the previous one by half of each height plus 40.
                    // Heights 200 and 151 give 100 + 75 + 40 = 215; the int division drops the
                    // half.
                    newRound.transform.localPosition = lastRound.transform.localPosition - new Vector3(0, widget.height / 2 + lastRound.GetComponent<UIWidget>().height / 2 + 40, 0);
                }
                lastRound = newRound;
            }
        }
        else
        {
            // With no rounds, the template itself is shown with every content part hidden and its
            // title set to the localized "allwin". roundY stays 0 for the background.
            roundTemplate.SetActive(true);
            roundTemplate.transform.Find("content/feichuan1").gameObject.SetActive(false);
            roundTemplate.transform.Find("content/feichuan2").gameObject.SetActive(false);
            roundTemplate.transform.Find("content/jgf").gameObject.SetActive(false);
            roundTemplate.transform.Find("content/fyicon").gameObject.SetActive(false);
            roundTemplate.transform.Find("content/jgicon").gameObject.SetActive(false);
            roundTemplate.transform.Find("content/content").gameObject.SetActive(false);
            roundTemplate.transform.Find("content/xian").gameObject.SetActive(false);
            roundTemplate.transform.Find("diyihuihe").GetComponent<UILabel>().text = GameLocalData.GetLocalText("allwin");
        }
        // Top pivot makes the background grow downward from its top edge, to the total roundY cut
        // down to an int.
        tran.transform.Find("huihedi").GetComponent<UISprite>().pivot = UIWidget.Pivot.Top;
        tran.transform.Find("huihedi").GetComponent<UISprite>().height = (int)roundY;
    }

    /// <summary>
    /// Fills one round clone. The title is "fightreportround" formatted with index + 1. The
    /// attacker's ships and text go into the existing content node, and a copy of content, sp3, is
    /// filled for the defender and placed underneath.
    /// </summary>
    private void setRound(GameObject obj, RoundData data, int index)
    {
        obj.transform.Find("diyihuihe").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("fightreportround"), index + 1);
        // TopLeft pivot and ResizeHeight let the label grow downward with its text, so printedSize
        // can later place the separator line.
        obj.transform.Find("content/content").GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
        obj.transform.Find("content/content").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
        // The copy is made at this point, so it inherits the pivot and overflow settings set just
        // above. It does not inherit the attacker ships, the hidden fyicon or the UIWidget that
        // are added to the original afterward.
        GameObject sp3 = Instantiate(obj.transform.Find("content").gameObject) as GameObject;
        // The attacker block hides fyicon here, and the defender copy hides jgicon at 699, so each
        // block shows only its own side's icon.
        obj.transform.Find("content/fyicon").gameObject.SetActive(false);
        UIWidget uiw = obj.transform.Find("content").gameObject.AddComponent<UIWidget>();
        GameObject template1 = obj.transform.Find("content/feichuan1").gameObject;
        template1.SetActive(false);
        GameObject template2 = obj.transform.Find("content/feichuan2").gameObject;
        template2.SetActive(false);
        // Ships alternate between two columns: even indexes clone feichuan1 and odd indexes
        // feichuan2. Each pair moves down 33: indexes 0 and 1 sit at offset 0, 2 and 3 at −33, and
        // 4 at −66.
        for (int i = 0; i < data.atkShipList.Count; i++)
        {
            GameObject tmpobj = null;
            if (i % 2 == 0)
            {
                tmpobj = Instantiate(template1) as GameObject;
                tmpobj.transform.parent = template1.transform.parent;
                tmpobj.transform.localScale = new Vector3(1, 1, 1);
                tmpobj.transform.localPosition = template1.transform.localPosition - new Vector3(0, i / 2 * 33, 0);
            }
            else
            {
                tmpobj = Instantiate(template2) as GameObject;
                tmpobj.transform.parent = template2.transform.parent;
                tmpobj.transform.localScale = new Vector3(1, 1, 1);
                tmpobj.transform.localPosition = template2.transform.localPosition - new Vector3(0, i / 2 * 33, 0);
            }
            tmpobj.SetActive(true);
            UITool.ChangeSprIcon(tmpobj.transform.Find("tu").GetComponent<UISprite>(), data.atkShipICONList[i]);
            tmpobj.transform.Find("feichuan").GetComponent<UILabel>().text = data.atkShipList[i];
        }
        // The text label moves down (count / 2) * 33 using int division. Five ships give 2 * 33 =
        // 66; three ships give 33.
        obj.transform.Find("content/content").localPosition -= new Vector3(0, data.atkShipList.Count / 2 * 33, 0);
        obj.transform.Find("content/content").GetComponent<UILabel>().text = data.atkContent;
        // xian is reparented under the label so it follows the label, then placed printedSize.y −
        // 50 below the label's origin. For a printed height of 120, that puts it at y = −70.
        obj.transform.Find("content/xian").parent = obj.transform.Find("content/content");
        obj.transform.Find("content/content/xian").transform.localPosition = new Vector3(obj.transform.Find("content/content/xian").transform.localPosition.x, -(obj.transform.Find("content/content").GetComponent<UILabel>().printedSize.y - 50), 0);
        // Measured over the whole round clone while sp3 is not yet one of its children, so check1
        // covers only the attacker block.
        Bounds check1 = NGUIMath.CalculateRelativeWidgetBounds(obj.transform, true);
        uiw.width = (int)check1.size.x;
        uiw.height = (int)check1.size.y;
        // sp3 is parented only after check1 has been taken. Its scale is reset because assigning a
        // parent keeps the world transform.
        sp3.transform.parent = obj.transform;
        sp3.transform.localScale = new Vector3(1, 1, 1);
        sp3.transform.Find("jgf").GetComponent<UILabel>().text = GameLocalData.GetLocalText("defer") + ":";
        // RGB 54, 193, 6, each divided by 255 for Unity's 0–1 color range.
        sp3.transform.Find("jgf").GetComponent<UILabel>().color = new Color(54 / 255.0f, 193 / 255.0f, 6 / 255.0f);
        sp3.transform.Find("jgicon").gameObject.SetActive(false);
        // The templates now point at sp3's own copies. Those copies were taken before the
        // originals were hidden, so they are hidden here as well.
        template1 = sp3.transform.Find("feichuan1").gameObject;
        template1.SetActive(false);
        template2 = sp3.transform.Find("feichuan2").gameObject;
        template2.SetActive(false);
        for (int i = 0; i < data.defShipList.Count; i++)
        {
            GameObject tmpobj = null;
            if (i % 2 == 0)
            {
                tmpobj = Instantiate(template1) as GameObject;
                tmpobj.transform.parent = template1.transform.parent;
                tmpobj.transform.localScale = new Vector3(1, 1, 1);
                tmpobj.transform.localPosition = template1.transform.localPosition - new Vector3(0, i / 2 * 33, 0);
            }
            else
            {
                tmpobj = Instantiate(template2) as GameObject;
                tmpobj.transform.parent = template2.transform.parent;
                tmpobj.transform.localScale = new Vector3(1, 1, 1);
                tmpobj.transform.localPosition = template2.transform.localPosition - new Vector3(0, i / 2 * 33, 0);
            }
            tmpobj.SetActive(true);
            UITool.ChangeSprIcon(tmpobj.transform.Find("tu").GetComponent<UISprite>(), data.defShipICONList[i]);
            tmpobj.transform.Find("feichuan").GetComponent<UILabel>().text = data.defShipList[i];
        }
        UIWidget sp3uiw = sp3.AddComponent<UIWidget>();
        // Same row shift, separator placement and measurement as the attacker block, but using the
        // defender's ship count and text.
        sp3.transform.Find("content").localPosition -= new Vector3(0, data.defShipList.Count / 2 * 33, 0);
        sp3.transform.Find("content").GetComponent<UILabel>().text = data.defContent;
        sp3.transform.Find("xian").parent = sp3.transform.Find("content");
        Debug.Log("height2" + sp3.transform.Find("content").GetComponent<UILabel>().height);
        sp3.transform.Find("content/xian").transform.localPosition = new Vector3(sp3.transform.Find("content/xian").transform.localPosition.x, -(sp3.transform.Find("content").GetComponent<UILabel>().printedSize.y - 50), 0);
        Bounds check2 = NGUIMath.CalculateRelativeWidgetBounds(sp3.transform, true);
        sp3uiw.width = (int)check2.size.x;
        sp3uiw.height = (int)check2.size.y;
        // Places sp3 below content by half of each measured height plus 60. For check1 = 200 and
        // check2 = 160, that is 100 + 80 + 60 = 240 below content.
        sp3.transform.localPosition = obj.transform.Find("content").localPosition - new Vector3(0, check1.size.y / 2 + check2.size.y / 2 + 60, 0);
    }

    /// <summary>
    /// Sends a delete request for this single report id. The window closes, and UI_MailMain is told
    /// through DelFigthReport, only when the request's callback runs.
    /// </summary>
    private void onDeleteClick(GameObject _obj)
    {
        List<long> ls = new List<long>();
        ls.Add(m_Data.id);
        StartCoroutine(NetCmd.DelFightReport(ls, delegate
        {
            UIFactory.DestroyUI<UI_FightReport2>();
            UIFactory.FindUI<UI_MailMain>().DelFigthReport();
        }));
    }

    /// <summary>
    /// Runs the same two steps as the delete callback, in the same order: destroy this window, then
    /// tell UI_MailMain.
    /// </summary>
    static private void closeAfterDelete()
    {
        UIFactory.DestroyUI<UI_FightReport2>();
        UIFactory.FindUI<UI_MailMain>().DelFigthReport();
    }
    #endregion
}
