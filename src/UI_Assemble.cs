/*
 * Shows a popup that names a target by icon, optional guild, name and map coordinates, offers four
 * buttons that send 5, 10, 30 or 60 to a caller-supplied callback, and closes itself after any
 * button or the close control is pressed. Create loads the asset bundle first, builds the UI in
 * the load callback (which runs Awake), and only then calls Init to store the callback. The plain
 * data classes below hold island, slot and team details, and Assemble2Data.CreateData fills them
 * from a JijieInfo, building a slot list whose type field marks each slot as filled, open or
 * extra.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class UI_Assemble : MonoBehaviour {
    /// <summary>
    /// Assigned only in Init. The Awake click handlers read it when clicked, not when they are
    /// wired, so Init must run before any button press.
    /// </summary>
    System.Action<int> m_callback;

    /// <summary>
    /// Returns before the popup exists, because the UI is built and initialised only when the
    /// coroutine finishes loading the bundle. The parameter named m_callback is this method's own
    /// argument, captured by the lambda and handed to Init.
    /// </summary>
    public static void Create(int icon, string name, string guildname, int x, int y, Action<int> m_callback) {
        CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
        List<string> bundlePathList = new List<string> {
            UIFactory.GetResPath<UI_Assemble>(),
        };
        coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(bundlePathList, () => {
            var ui = UIFactory.CreateGetUI<UI_Assemble>(null, false);
            ui.Init(icon, name, guildname, x, y, m_callback);
        }, true));
    }

    /// <summary>
    /// Each of the four buttons calls the callback with its fixed value before destroying the UI.
    /// The close control destroys it without calling back.
    /// </summary>
    void Awake() {
        UICommon.ScreenAutoFit(gameObject, true);
        UIFactory.GrayShade(-1, gameObject, 0.7f);
        UIEventListener.Get(transform.Find("jijieshijian/anniu/1/anniu").gameObject).onClick = (GameObject clickObj) => {
            m_callback(5);
            UIFactory.DestroyUI<UI_Assemble>();
        };
        UIEventListener.Get(transform.Find("jijieshijian/anniu/2/anniu").gameObject).onClick = (GameObject clickObj) => {
            m_callback(10);
            UIFactory.DestroyUI<UI_Assemble>();
        };
        UIEventListener.Get(transform.Find("jijieshijian/anniu/3/anniu").gameObject).onClick = (GameObject clickObj) => {
            m_callback(30);
            UIFactory.DestroyUI<UI_Assemble>();
        };
        UIEventListener.Get(transform.Find("jijieshijian/anniu/4/anniu").gameObject).onClick = (GameObject clickObj) => {
            m_callback(60);
            UIFactory.DestroyUI<UI_Assemble>();
        };
        UIEventListener.Get(transform.Find("jijieshijian/guanbi").gameObject).onClick = (GameObject clickObj) => {
            UIFactory.DestroyUI<UI_Assemble>();
        };
        UITool.UIPopUp(gameObject);
    }


    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }

    /// <summary>
    /// With guildName "Sea" and name "Bob", the label reads the localised "Target2" text followed
    /// by ": (Sea) Bob". A null or empty guild gives ": Bob" instead. Coordinates x = 3 and y = 7
    /// give "(X: 3, Y: 7)".
    /// </summary>
    void Init(int icon, string name, string guildName, int x, int y, System.Action<int> callback) {
        UITool.ChangeSprIcon(transform.Find("jijieshijian/tou").GetComponent<UISprite>(), icon);
        if (guildName != null && guildName != string.Empty) {
            transform.Find("jijieshijian/mubiao").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Target2") + ": (" + guildName + ") " + name;
        } else {
            transform.Find("jijieshijian/mubiao").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Target2") + ": " + name;
        }
        transform.Find("jijieshijian/mubiao2").GetComponent<UILabel>().text = "(X: " + x + ", Y: " + y + ")";
        m_callback = callback;
    }
}

/// <summary>
/// id comes from the id argument passed to CreateData, while _id and type are copied from the
/// attacker or definer info.
/// </summary>
public class AssembleIslandInfo {
    public long id;
    public string name;
    public string guildName;
    public int x;
    public int y;
    public int icon;
    public int type;
    public int _id;
}

/// <summary>
/// CreateData sets type to 1 for a slot filled from team info, to 2 for an open slot below maxPos,
/// and to 3 for the extra slot appended for type 1. num is the sum of the unit counts.
/// </summary>
public class AssemblePosData {
    public int type;
    public long roleid;
    public long teamid;
    public long islandid;
    public string name;
    public string gname;
    public string tname;
    public int num = 0;
    public long time;
    public long begintime;
    public int icon;
    public List<UnitBean> unitList = new List<UnitBean>();
}

public class Assemble2Data {
    public long teamid;
    public long roleid;
    public long gid;
    public int type;
    public AssembleIslandInfo self;
    public AssembleIslandInfo target;
    public long time;
    public long begintime;
    public CaptainData cd;
    public List<AssemblePosData> posList;
    public JijieGeneralInfo targetGeInfo;
    public int maxTeamNum;
    public int action;
    public int curUnits;
    public int maxUnits;
        

    /// <summary>
    /// begint and endT go to begintime and time. self holds the start coordinates and target holds
    /// the end coordinates.
    /// </summary>
    public static Assemble2Data CreateData(int type, JijieInfo jijieInfo, long atkid, long defineid, long begint, long endT, int action) {
        Assemble2Data dt = new Assemble2Data();
        dt.targetGeInfo = jijieInfo.info.definerGeInfo;
        dt.roleid = jijieInfo.roleid;
        dt.gid = jijieInfo.gid;
        dt.type = type;
        dt.begintime = begint;
        dt.time = endT;

        dt.self = new AssembleIslandInfo();
        dt.self.id = atkid;
        dt.self.name = jijieInfo.info.atkerInfo.name;
        dt.self.guildName = jijieInfo.info.atkerInfo.guildName;
        dt.self.x = jijieInfo.beginX;
        dt.self.y = jijieInfo.beginY;
        dt.self._id = jijieInfo.info.atkerInfo.id;
        dt.self.type = jijieInfo.info.atkerInfo.type;
        dt.target = new AssembleIslandInfo();
        dt.target.id = defineid;
        dt.target.name = jijieInfo.info.definerInfo.name;
        dt.target.guildName = jijieInfo.info.definerInfo.guildName;
        dt.target.x = jijieInfo.endX;
        dt.target.y = jijieInfo.endY;
        dt.target._id = jijieInfo.info.definerInfo.id;
        dt.target.type = jijieInfo.info.definerInfo.type;

        dt.cd = new CaptainData();
        dt.cd.tmpid = jijieInfo.info.heroInfo.id;
        dt.cd.lv = jijieInfo.info.heroInfo.lv;
        dt.cd.quality = jijieInfo.info.heroInfo.pinzhi;
        dt.cd.starNum = jijieInfo.info.heroInfo.star;
        dt.action = action;

        // When no hero record matches the template id and quality, the captain gets an empty name
        // and icon -1.
        HerosDB hdb = GameLocalData.GetHerosDBByID(dt.cd.tmpid, dt.cd.quality);
        if (hdb != null) {
            dt.cd.name = GameLocalData.GetLocalText(hdb.Name);
            dt.cd.icon = hdb.Icon;
        } else {
            dt.cd.name = string.Empty;
            dt.cd.icon = -1;
        }
        dt.maxTeamNum = jijieInfo.info.maxPos;
        dt.curUnits = jijieInfo.info.curUnits;
        dt.maxUnits = jijieInfo.info.maxUnits;
        // Types 1 and 2 get maxPos slots, and other types get one slot per team. With maxPos 5,
        // three teams and type 1, slots 0 to 2 get type 1 and slots 3 and 4 get type 2. With type
        // 1 or 2, teams beyond maxPos get no slot.
        int num = 0;
        if (dt.type == 1 || dt.type == 2) {
            num = jijieInfo.info.maxPos;
        } else {
            num = jijieInfo.info.teamInfo.Count;
        }
        dt.posList = new List<AssemblePosData>();
        for (int i = 0; i < num; i++) {
            AssemblePosData posdt = new AssemblePosData();
            if (i < jijieInfo.info.teamInfo.Count) {
                posdt.roleid = jijieInfo.info.teamInfo[i].roleid;
                posdt.teamid = jijieInfo.info.teamInfo[i].teamid;
                posdt.islandid = jijieInfo.info.teamInfo[i].islandid;
                posdt.begintime = jijieInfo.info.teamInfo[i].beginTime;
                posdt.time = jijieInfo.info.teamInfo[i].endTime;
                posdt.name = jijieInfo.info.teamInfo[i].name;
                posdt.tname = jijieInfo.info.teamInfo[i].teamName;
                posdt.icon = jijieInfo.info.teamInfo[i].icon;
                // Unit counts 10 and 20 give num 30 and two UnitBean entries.
                for (int j = 0; j < jijieInfo.info.teamInfo[i].units.Count; j++) {
                    posdt.num += jijieInfo.info.teamInfo[i].units[j].count;
                    UnitBean ub = new UnitBean();
                    ub.id = jijieInfo.info.teamInfo[i].units[j].id;
                    ub.c = jijieInfo.info.teamInfo[i].units[j].count;
                    posdt.unitList.Add(ub);
                }
                posdt.type = 1;
            } else {
                if (i < jijieInfo.info.maxPos) {
                    posdt.type = 2;
                } else {
                    posdt.type = 3;
                }
            }
            dt.posList.Add(posdt);
        }
        // For type 1 only, one extra type-3 slot is appended when building template 100 is absent
        // from the mother island, or when records exist for both its current level and the next
        // level.
        if (dt.type == 1) {
            BuildingInfo bi = PlayerData.GetBuildingInfoByTid(PlayerData.GetMotherIslandID(), 100);
            if (bi == null || (GameLocalData.GetBuildingDBByBIDLv(bi.tmpId, bi.level) != null && GameLocalData.GetBuildingDBByBIDLv(bi.tmpId, bi.level + 1) != null)) {
                AssemblePosData posdt = new AssemblePosData();
                posdt.type = 3;
                dt.posList.Add(posdt);
            }
        }
        return dt;
    }
}
