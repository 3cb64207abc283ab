/*
 * Lets the player compose a fleet: pick a captain and set how many of each ship type to send, then
 * save it to the server as a new or edited team. The static CreateFleetPopup1 calls load this
 * popup's bundle and then call one of the Init overloads. Those build up to ten rows cloned from a
 * template row and call SetCaptian, which fills the captain panel and sets the fleet limit
 * m_MaxCnt. Counts change through the drag handle, held plus/minus buttons polled in Update, or
 * the typed input. Each path clamps to the ship's MaxCnt and to m_MaxCnt and ends in refreshCntUI,
 * which keeps m_Data.curCnt as the total and redraws the stats through refreshNumText. Update also
 * recycles the ten rows as the list scrolls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_FleetPopup1 : MonoBehaviour
{
    /// <summary>
    /// Fleet being shown; every handler reads ship counts and totals from it. Its curCnt must equal
    /// the sum of the ships' curCnt, because refreshCntUI only adjusts it by differences.
    /// </summary>
    private FleetPopup1Data m_Data;

    /// <summary>
    /// Plus button currently held down, or null; set by the onPress handlers and polled by Update
    /// through refreshAdd.
    /// </summary>
    private GameObject m_AddObj;
    /// <summary>
    /// Minus button currently held down, or null; set by the onPress handlers and polled by Update
    /// through refreshMinus.
    /// </summary>
    private GameObject m_MinusObj;
    /// <summary>
    /// Maps each row's num1 input to that row's num label. refreshNumInput uses the label as the
    /// last applied value, so it only reacts when the typed text yields a different count.
    /// </summary>
    private Dictionary<UIInput, UILabel> m_CntLabelDic = new Dictionary<UIInput, UILabel>();

    /// <summary>
    /// Row objects cloned from the tiao4 template, at most ten; Update moves and refills them to
    /// show longer ship lists.
    /// </summary>
    private List<GameObject> m_ShipList = new List<GameObject>();
    /// <summary>
    /// Upper bound on the fleet's total ship count, written by refreshNumText and including the
    /// captain's addFleetNum; every count change is capped so the total stays within it.
    /// </summary>
    private int m_MaxCnt;

    /// <summary>
    /// Frame counter that limits held-button repeats to every third Update; pressing a button
    /// resets it to 0 so the first step lands on the next frame.
    /// </summary>
    private long m_ticks;

    /// <summary>
    /// Range of list indices the ten rows currently show; Init sets 0 and 9 and Update shifts both
    /// together, so they stay nine apart.
    /// </summary>
    int m_ShipIndexMin;
    int m_ShipIndexMax;
    /// <summary>
    /// Row layout captured by Init: the first row's slot, recycle thresholds one spacing before the
    /// first slot and nine spacings after it, the spacing itself, and the scroll view's starting
    /// offset that row positions are compared against.
    /// </summary>
    Vector3 m_ShipFirstPos;
    float m_ShipMinY;
    float m_ShipMaxY;
    float m_ShipDeltaY;
    float m_ShipScY;

    /// <summary>
    /// Comparison for List.Sort that orders ships by ascending sq; ships with equal sq have no
    /// guaranteed order because List.Sort is not stable.
    /// </summary>
    public static int sortShip(SpaceShipData a,SpaceShipData b)
    {
        if (a.sq>b.sq)
        {
            return 1;
        }
        else if (a.sq == b.sq)
        {
            return 0;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Loads this popup's resource bundle on the shared coroutine host, then creates the UI and
    /// fills it for editing. Init runs only inside the load callback, so the panel is not populated
    /// until the bundle is ready.
    /// </summary>
    public static void CreateFleetPopup1(FleetPopup1Data data)
    {
        CoroutineHost c = CoroutineHost.GetCoroutineHost();
        List<string> list = new List<string>();
        list.Add(UIFactory.GetResPath<UI_FleetPopup1>());
        c.StartCoroutine(ResourceMgr.LoadResBundle(list, delegate()
        {
            var ui = UIFactory.CreateGetUI<UI_FleetPopup1>(null, false);
            ui.Init(data);

        }, true));
    }

    /// <summary>
    /// Same load-then-create path, but the FleetPopup1Data2 overload of Init shows the fleet
    /// read-only.
    /// </summary>
    public static void CreateFleetPopup1(FleetPopup1Data2 data)
    {
        CoroutineHost c = CoroutineHost.GetCoroutineHost();
        List<string> list = new List<string>();
        list.Add(UIFactory.GetResPath<UI_FleetPopup1>());
        c.StartCoroutine(ResourceMgr.LoadResBundle(list, delegate ()
        {
            var ui = UIFactory.CreateGetUI<UI_FleetPopup1>(null, false);
            ui.Init(data);

        }, true));
    }

    /// <summary>
    /// Returns a map with one entry, from the localized CommanderNumber label to its value at level
    /// lv, or an empty map when CommanderNumber is empty.
    /// </summary>
    public static Dictionary<string, string> CreateAblilityDict2(HerosDB db,int lv)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();

        if (db.CommanderNumber != string.Empty)
        {
            // CommanderNumber holds two integers split by '|', a base and a per-level increment:
            // "10|2" at lv 5 gives 10 + 5*2 = 20. int.Parse throws if either part is not an
            // integer.
            string[] s = db.CommanderNumber.Split('|');
            dict.Add(GameLocalData.GetLocalText("CommanderNumber"), (int.Parse(s[0]) + lv * int.Parse(s[1])).ToString());
        }

        return dict;
    }

    /// <summary>
    /// Builds the same CommanderNumber entry as CreateAblilityDict2; this one feeds the captain
    /// list passed to UI_FleetPopup2.
    /// </summary>
    public static Dictionary<string, string> CreateAblilityDict(HerosDB db, int lv)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();

        if (db.CommanderNumber != string.Empty)
        {
            string[] s = db.CommanderNumber.Split('|');
            dict.Add(GameLocalData.GetLocalText("CommanderNumber"), (int.Parse(s[0]) + lv * int.Parse(s[1])).ToString());
        }

        return dict;
    }

    private void Awake()
    {
        UICommon.ScreenAutoFit(this.gameObject, true);
        UIFactory.GrayShade2(-1, this.gameObject, 0.7f);

        // Rows are stacked vertically, so the list only scrolls on that axis; the row recycling in
        // Update compares vertical offsets alone.
        transform.Find("sc/ScrollView").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;

        // Tapping di1 opens the captain picker, but only when the fleet's status is 1; otherwise a
        // hint is shown and nothing opens.
        UITool.AddBoxCollider(transform.Find("di1"));
        UIEventListener.Get(transform.Find("di1").gameObject).onClick = delegate (GameObject _obj)
            {
                if (m_Data.status != 1)
                {
                    UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("CaptainCannotOnline"));
                    return;
                }

                List<CaptainDetailData> captainList = new List<CaptainDetailData>();
                
                // Builds one entry per owned captain, working out whether it leads a team and what
                // state that team is in.
                for (int i = 0; i < PlayerData.CaptainList.Count; i++)
                {
                    HerosDB db = GameLocalData.GetHerosDBByID(PlayerData.CaptainList[i].tmpId, PlayerData.CaptainList[i].quality);
                    int herostatus = 0;
                    List<long> list = new List<long>(PlayerData.TeamDic.Keys);
                    long teamid = 0;
                    // Scans every team list for one led by this captain. herostatus becomes 1 if
                    // that team's status is 1 and 2 otherwise, and stays 0 if the captain leads no
                    // team.
                    for (int j = 0; j < list.Count; j++)
                    {
                        for (int k = 0; k < PlayerData.TeamDic[list[j]].Count; k++)
                        {
                            if(PlayerData.TeamDic[list[j]][k].leaderId== PlayerData.CaptainList[i].id)
                            {
                                if(PlayerData.TeamDic[list[j]][k].status != 1)
                                {
                                    herostatus = 2;
                                }
                                else
                                {
                                    herostatus = 1;
                                }
                                teamid = PlayerData.TeamDic[list[j]][k].id;
                                break;
                            }
                        }
                        // The inner break only leaves one team list; a found team id also stops
                        // the outer scan.
                        if(teamid>0)
                        {
                            break;
                        }
                    }

                    TeamInfo teamInfo = PlayerData.GetTeamInfo(PlayerData.CaptainList[i].teamId);
                    // The last argument flags the captain that is already assigned to this fleet.
                    captainList.Add(CaptainDetailData.CreateData(
                        PlayerData.CaptainList[i].id,
                        PlayerData.CaptainList[i].tmpId,
                        GameLocalData.GetLocalText(db.Name),
                        teamid,
                        PlayerData.CaptainList[i].lv,
                        db.Icon,
                        PlayerData.CaptainList[i].star,
                        herostatus,
                        CreateAblilityDict(db,PlayerData.CaptainList[i].lv),
                        (m_Data.captainData != null && m_Data.captainData.id == PlayerData.CaptainList[i].id)
                        ));
                }

                UI_FleetPopup2.CreateFleetPopup2(FleetPopup2Data.createData(m_Data.fleetid, captainList));
            };

        // Disbanding an existing fleet asks the server to delete it and closes the popup in the
        // success callback. A fleet not yet created (fleetid -1) has nothing to delete, so the
        // popup just closes.
        UIEventListener.Get(transform.Find("dier/anniu1").gameObject).onClick = delegate(GameObject _obj)//解散
        {
            if (m_Data.fleetid != -1)
            {
                StartCoroutine(NetCmd.DeleteTeam(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_Data.fleetid, delegate
                {
                    UI_Tips.MessageHint(this.gameObject, GameLocalData.GetLocalText("DelTeamSuc"));
                    UIFactory.DestroyUI<UI_FleetPopup1>();
                }));
            }
            else
            {
                UIFactory.DestroyUI<UI_FleetPopup1>();
            }
        };
        UIEventListener.Get(transform.Find("anniu/anniu2").gameObject).onClick = delegate(GameObject _obj)//返回
        {
            UIFactory.DestroyUI<UI_FleetPopup1>();
        };
        UIEventListener.Get(transform.Find("anniu/anniu3").gameObject).onClick = OnSaveClick;//保存
        // Opens UI_FleetPopup3 with this fleet's id and current name.
        UIEventListener.Get(transform.Find("gaiming").gameObject).onClick = delegate(GameObject _obj)
        {
            UI_FleetPopup3.CreateFleetPopup3(m_Data.fleetid, m_Data.fleetName, 4, string.Empty);
        };
        UIEventListener.Get(transform.Find("guanbi1").gameObject).onClick = delegate (GameObject _obj)//guanbi1
        {
            UIFactory.DestroyUI<UI_FleetPopup1>();
        };
        // Toggles between filling every ship type up to capacity and clearing all counts. Init2
        // runs with the current flag and then the flag flips, so the first press fills (m_IsaddAll
        // starts true) and the second clears.
        UIEventListener.Get(transform.Find("anniu/anniu44").gameObject).onClick = delegate(GameObject _obj)
        {
            Init2(m_Data, m_IsaddAll);
            m_IsaddAll = !m_IsaddAll;
        };
    }

    // Use this for initialization
    void Start()
    {
        // Hardware back closes the popup; OnDestroy clears the callback so it does not outlive the
        // panel.
        UIFactory.BackKeyCallback = ()=> {
            UIFactory.DestroyUI<UI_FleetPopup1>();
        };
    }

    void OnDestroy()
    {
        UIFactory.BackKeyCallback = null;
    }

    // Update is called once per frame
    void Update()
    {
        // Held plus/minus buttons and typed input are applied every third frame, which sets how
        // fast a held button repeats.
        if ((m_ticks % 3) == 0)
        {
            refreshAdd();
            refreshMinus();
            refreshNumInput();
        }
        m_ticks++;
        // Virtual scrolling: ten rows serve a longer list. A row that has scrolled past one
        // threshold moves to the other end of the window and is refilled with the ship at the new
        // index.
        for (int i = 0; i < m_ShipList.Count; i++)
        {
            // Row position plus the scroll view's current offset is compared with m_ShipMinY
            // shifted by the starting offset, telling whether the row has passed beyond the first
            // slot's side.
            if (m_ShipList[i].transform.localPosition.y + transform.Find("sc/ScrollView").localPosition.y > (m_ShipMinY + m_ShipScY))
            {
                // At the end of the list the row stays where it is.
                if (m_ShipIndexMax >= m_Data.spaceShipList.Count - 1)
                {
                    continue;
                }
                else
                {

                    // The window moves one step forward and the row takes the new last index;
                    // setShipObj renames it so its name still matches its list index.
                    m_ShipIndexMin++;
                    m_ShipIndexMax++;

                    // With spacing s, a window moving from 0-9 to 1-10 places this row at the
                    // first slot plus 10*s.
                    m_ShipList[i].transform.localPosition = m_ShipFirstPos + new Vector3(0, m_ShipIndexMax * m_ShipDeltaY,0);
                    setShipObj(m_ShipList[i], m_Data.spaceShipList[m_ShipIndexMax], m_ShipIndexMax);
                }
            }
            else if (m_ShipList[i].transform.localPosition.y + transform.Find("sc/ScrollView").localPosition.y < (m_ShipMaxY + m_ShipScY))
            {
                // Mirror case for the other direction: stop at index 0, otherwise step the window
                // back and put the row at the new first index.
                if (m_ShipIndexMin <= 0)
                {
                    continue;
                }
                else
                {
                    m_ShipIndexMin--;
                    m_ShipIndexMax--;

                    m_ShipList[i].transform.localPosition = m_ShipFirstPos + new Vector3(0, m_ShipIndexMin * m_ShipDeltaY, 0);
                    setShipObj(m_ShipList[i], m_Data.spaceShipList[m_ShipIndexMin], m_ShipIndexMin);
                }
            }
        }
    }

    /// <summary>
    /// Stores a new fleet name and shows it in the title; OnSaveClick sends m_Data.fleetName, so
    /// the new name is saved with the fleet.
    /// </summary>
    public void SetName(string fleetName)
    {
        m_Data.fleetName = fleetName;
        UILabel label = transform.Find("diyifendui").GetComponent<UILabel>();
        label.text = m_Data.fleetName;
    }

    /// <summary>
    /// Read-only view that shows the fleet's name, captain and ships without count controls,
    /// disband, rename or save buttons.
    /// </summary>
    private void Init(FleetPopup1Data2 data)
    {
        // Removes rows left by an earlier Init so repeated calls do not stack rows.
        for (int i = 0; i < m_ShipList.Count; i++)
        {
            Destroy(m_ShipList[i]);
        }
        m_ShipList.Clear();
        m_CntLabelDic.Clear();

        // Works on a new FleetPopup1Data holding only name, captain and ship list, so fleetid,
        // status and the counts keep that type's defaults.
        m_Data = new FleetPopup1Data();

       
        m_Data.fleetName = data.name;
        m_Data.captainData = data.captainData;
        m_Data.spaceShipList = data.spaceShipList;
        transform.Find("dier/feichuan").gameObject.SetActive(false);
        transform.Find("dier/fcsz99").gameObject.SetActive(false);
        transform.Find("dier/anniu1").gameObject.SetActive(false);
        transform.Find("jiesan").gameObject.SetActive(false);
        transform.Find("anniu").gameObject.SetActive(false);
        transform.Find("dier/feichuandi").gameObject.SetActive(false);
        transform.Find("gaiming").gameObject.SetActive(false);
        transform.Find("weirenmingtx/anniu").gameObject.SetActive(false);
        transform.Find("weirenming").gameObject.SetActive(false);

        UILabel label2 = transform.Find("diyifendui").GetComponent<UILabel>();
        label2.text = m_Data.fleetName;


        // SetCaptian also computes the stat labels and m_MaxCnt from the ship counts just copied
        // in.
        SetCaptian(data.captainData);

        GameObject c = transform.Find("sc/ScrollView/tiao4").gameObject;

        float spacing;

        // Row spacing comes from the distance between the two template rows tiao3 and tiao4; both
        // templates are then hidden and only clones are shown.
        spacing = transform.Find("sc/ScrollView/tiao3").localPosition.y - transform.Find("sc/ScrollView/tiao4").localPosition.y;
        c.SetActive(false);
        transform.Find("sc/ScrollView/tiao3").gameObject.SetActive(false);
        // Only the first ten ships get rows and ships with no units are skipped, yet each row is
        // still placed at its list index, so a skipped ship leaves an empty slot.
        for (int i = 0; i < data.spaceShipList.Count && i < 10; i++)
        {
            if (data.spaceShipList[i].curCnt <= 0)
            {
                continue;
            }
            GameObject b = GameObject.Instantiate(c) as GameObject;
            b.transform.parent = c.transform.parent;
            b.transform.localScale = new Vector3(1, 1, 1);
            b.transform.localPosition = c.transform.localPosition + new Vector3(0, i * spacing, 0);
            b.SetActive(true);

            b.transform.Find("num1/Label").GetComponent<UILabel>().trueTypeFont = null;
            // The count input accepts integers only, at most 20 characters, and asks for a number
            // pad on mobile keyboards.
            b.transform.Find("num1").GetComponent<UIInput>().keyboardType = UIInput.KeyboardType.NumberPad;
            b.transform.Find("num1").GetComponent<UIInput>().validation = UIInput.Validation.Integer;
            b.transform.Find("num1").GetComponent<UIInput>().characterLimit = 20;

            // Keyed by the input component, so a row that is reused replaces its label entry
            // instead of adding a second one.
            if (m_CntLabelDic.ContainsKey(b.transform.Find("num1").GetComponent<UIInput>()))
            {
                m_CntLabelDic[b.transform.Find("num1").GetComponent<UIInput>()] = b.transform.Find("num").GetComponent<UILabel>();
            }
            else
            {
                m_CntLabelDic.Add(b.transform.Find("num1").GetComponent<UIInput>(), b.transform.Find("num").GetComponent<UILabel>());
            }

            m_ShipList.Add(b);
            setShipObj(b, data.spaceShipList[i], i);
            // Hides the input, plus/minus buttons, bars and drag handle so counts can only be
            // viewed.
            b.transform.Find("num1").gameObject.SetActive(false);
            b.transform.Find("jia").gameObject.SetActive(false);
            b.transform.Find("jian").gameObject.SetActive(false);
            b.transform.Find("jindu").gameObject.SetActive(false);
            b.transform.Find("jindu2").gameObject.SetActive(false);
            b.transform.Find("yuan").gameObject.SetActive(false);

        }

        // Records the window and thresholds Update uses; m_ShipMaxY is nine spacings past the
        // first slot, the position of the tenth row.
        m_ShipIndexMin = 0;
        m_ShipIndexMax = 9;
        m_ShipFirstPos = c.transform.localPosition;
        m_ShipMinY = c.transform.localPosition.y - spacing;
        m_ShipMaxY = c.transform.localPosition.y + 9 * spacing;
        m_ShipDeltaY = spacing;
        m_ShipScY = transform.Find("sc/ScrollView").localPosition.y;
    }

    /// <summary>
    /// Lays the editable rows out again for the current fleet, reusing existing row objects. Every
    /// count is either filled toward capacity (isaddall true) or set to 0.
    /// </summary>
    private void Init2(FleetPopup1Data data,bool isaddall)
    {
        m_Data = data;
        
        // Sorting by sq fixes which ship each list index, and so each row name, refers to.
        data.spaceShipList.Sort(sortShip);

        UILabel label2 = transform.Find("diyifendui").GetComponent<UILabel>();
        label2.text = m_Data.fleetName;

        SetCaptian(data.captainData);

        // A fleet not yet created (fleetid -1) has nothing to disband, so those controls are
        // hidden.
        if (data.fleetid == -1)
        {
            transform.Find("dier/anniu1").gameObject.SetActive(false);
            transform.Find("jiesan").gameObject.SetActive(false);
        }
        int totalCnt = 0;
        // Fills from the end of the sorted list: each ship gets its MaxCnt until m_MaxCnt is
        // reached, then the remainder, then 0. With m_MaxCnt 10 and three ships of MaxCnt 6, the
        // counts from last to first are 6, 4, 0.
        for (int i = data.spaceShipList.Count-1; i >= 0; i--)
        {
            int x = 0;
            if (isaddall)
            {
                if (data.spaceShipList[i].MaxCnt + totalCnt > m_MaxCnt)
                {
                    x = m_MaxCnt - totalCnt;
                }
                else
                {
                    x = data.spaceShipList[i].MaxCnt;
                }
            }
            data.spaceShipList[i].curCnt = x;
            totalCnt += x;
        }
        // The total is set to the sum just assigned, so it is consistent before refreshCntUI
        // starts adjusting it by differences.
        m_Data.curCnt = totalCnt;

        GameObject c = transform.Find("sc/ScrollView/tiao4").gameObject;

        float spacing;

        spacing = transform.Find("sc/ScrollView/tiao3").localPosition.y - transform.Find("sc/ScrollView/tiao4").localPosition.y;
        c.SetActive(false);
        transform.Find("sc/ScrollView/tiao3").gameObject.SetActive(false);
        transform.Find("guanbi1").gameObject.SetActive(false);
        transform.Find("guanbi").gameObject.SetActive(false);
        for (int i = 0; i < data.spaceShipList.Count && i < 10; i++)
        {
            GameObject b;
            // Existing rows are reused and only missing ones are cloned, so m_ShipList and
            // m_CntLabelDic keep pointing at the objects on screen.
            if(i < m_ShipList.Count)
            {
                b = m_ShipList[i];
            }
            else
            {
                b = GameObject.Instantiate(c) as GameObject;
                b.transform.parent = c.transform.parent;
                b.transform.localScale = new Vector3(1, 1, 1);
            }

            b.transform.localPosition = c.transform.localPosition + new Vector3(0, i * spacing, 0);

            // Setting num to the count here means refreshNumInput sees no change until the user
            // edits the input.
            b.transform.Find("num").GetComponent<UILabel>().text = data.spaceShipList[i].curCnt + string.Empty;

            b.transform.Find("num1/Label").GetComponent<UILabel>().trueTypeFont = null;
            b.transform.Find("num1/Label").gameObject.SetActive(false);
            b.transform.Find("num1").GetComponent<UIInput>().keyboardType = UIInput.KeyboardType.NumberPad;
            b.transform.Find("num1").GetComponent<UIInput>().validation = UIInput.Validation.Integer;
            b.transform.Find("num1").GetComponent<UIInput>().characterLimit = 20;

            if (m_CntLabelDic.ContainsKey(b.transform.Find("num1").GetComponent<UIInput>()))
            {
                m_CntLabelDic[b.transform.Find("num1").GetComponent<UIInput>()] = b.transform.Find("num").GetComponent<UILabel>();
            }
            else
            {
                m_CntLabelDic.Add(b.transform.Find("num1").GetComponent<UIInput>(), b.transform.Find("num").GetComponent<UILabel>());
            }

            if (i >= m_ShipList.Count)
            {
                m_ShipList.Add(b);
            }
            setShipObj(b, data.spaceShipList[i], i);
            UITool.AddBoxCollider(b.transform.Find("yuan"));
            // Assigning the handler replaces any earlier one on a reused row, so a drag is not
            // handled twice.
            UIEventListener.Get(b.transform.Find("yuan").gameObject).onDrag = delegate (GameObject _go, Vector2 _delta) {
                Transform parent = _go.transform.parent;
                Transform jindu2 = parent.Find("jindu");
                // The row name is its index in spaceShipList, set by setShipObj.
                int index = int.Parse(parent.name);
                float y = _go.transform.localPosition.y;

                // The handle follows the touch point horizontally; its previous y is restored so
                // it stays on the bar.
                _go.transform.position = CoroutineHost.GetCoroutineHost().TouchPosDown;

                _go.transform.localPosition = new Vector3(_go.transform.localPosition.x, y, 0);

                float dis = _go.transform.localPosition.x - jindu2.localPosition.x;
                // Handle offset from the bar's left edge (pivot set to Left in setShipObj), as a
                // whole percent of the bar width.
                int numPercent = (int)(dis / jindu2.GetComponent<UISprite>().width * 100);
                int cnt = 0;
                // Rounded up when dragging right and down when dragging left, so small moves
                // change the count in either direction: 25% of MaxCnt 10 is 2.5, giving 3
                // rightward and 2 leftward.
                if (_delta.x > 0)
                {
                    cnt = Mathf.CeilToInt((float)numPercent * m_Data.spaceShipList[index].MaxCnt / 100f);
                }
                else
                {
                    cnt = (int)((float)numPercent * m_Data.spaceShipList[index].MaxCnt / 100f);
                }
                // Clamped to 0..MaxCnt, then capped so this row plus all others stays within
                // m_MaxCnt. With m_MaxCnt 20, a total of 15 and this row at 5, othercnt is 10 and
                // a count of 12 becomes 10.
                if(cnt<0)
                {
                    cnt = 0;
                }
                if (cnt > m_Data.spaceShipList[index].MaxCnt)
                {
                    cnt = m_Data.spaceShipList[index].MaxCnt;
                }
                int othercnt = m_Data.curCnt - m_Data.spaceShipList[index].curCnt;
                if (cnt+ othercnt > m_MaxCnt)
                {
                    cnt = m_MaxCnt - othercnt;
                }

                refreshCntUI(index, parent, cnt);
            };
            // Holding minus or plus records the button for refreshMinus or refreshAdd in Update
            // and resets m_ticks; releasing clears it, which stops the repeats.
            UIEventListener.Get(b.transform.Find("jian").gameObject).onPress = delegate (GameObject _obj,bool state) //计数减
            {
                if(state)
                {
                    m_MinusObj = _obj;
                    m_ticks = 0;
                }
                else
                {
                    m_MinusObj = null;
                }
            };
            UIEventListener.Get(b.transform.Find("jia").gameObject).onPress = delegate (GameObject _obj, bool state)//计数加
            {
                if (state)
                {
                    m_AddObj = _obj;
                    m_ticks = 0;
                }
                else
                {
                    m_AddObj = null;
                }
            };
            b.SetActive(true);
        }
        // Resets the scroll so rows are back at the positions the thresholds below assume.
        transform.Find("sc/ScrollView").GetComponent<UIScrollView>().ResetPosition();

        m_ShipIndexMin = 0;
        m_ShipIndexMax = 9;
        m_ShipFirstPos = c.transform.localPosition;
        m_ShipMinY = c.transform.localPosition.y - spacing;
        m_ShipMaxY = c.transform.localPosition.y + 9 * spacing;
        m_ShipDeltaY = spacing;
        m_ShipScY = transform.Find("sc/ScrollView").localPosition.y;
    }

    /// <summary>
    /// Editable view: destroys old rows, sorts ships, sets up the captain panel, then clones up to
    /// ten rows with drag, plus/minus and typed-count controls. Counts are taken as given, so
    /// data.curCnt should already equal the sum of the ships' curCnt.
    /// </summary>
    private void Init(FleetPopup1Data data)
    {
        for (int i = 0; i < m_ShipList.Count; i++)
        {
            Destroy(m_ShipList[i]);
        }
        m_ShipList.Clear();
        m_CntLabelDic.Clear();

        m_Data = data;


        data.spaceShipList.Sort(sortShip);

        UILabel label2 = transform.Find("diyifendui").GetComponent<UILabel>();
        label2.text = m_Data.fleetName;

        // Runs before the rows are built, so m_MaxCnt is already set when the count handlers first
        // clamp.
        SetCaptian(data.captainData);

        if (data.fleetid == -1)
        {
            transform.Find("dier/anniu1").gameObject.SetActive(false);
            transform.Find("jiesan").gameObject.SetActive(false);
        }

        GameObject c = transform.Find("sc/ScrollView/tiao4").gameObject;
        

        float spacing;

        spacing = transform.Find("sc/ScrollView/tiao3").localPosition.y - transform.Find("sc/ScrollView/tiao4").localPosition.y;
        c.SetActive(false);
        transform.Find("sc/ScrollView/tiao3").gameObject.SetActive(false);
        transform.Find("guanbi1").gameObject.SetActive(false);
        transform.Find("guanbi").gameObject.SetActive(false);
        // Unlike the read-only Init, every ship among the first ten gets a row here, including
        // ships with zero units.
        for (int i = 0; i < data.spaceShipList.Count && i < 10; i++)
        {
            GameObject b = GameObject.Instantiate(c) as GameObject;
            b.transform.parent = c.transform.parent;
            b.transform.localScale = new Vector3(1, 1, 1);
            b.transform.localPosition = c.transform.localPosition + new Vector3(0, i * spacing, 0);
            b.SetActive(true);

            b.transform.Find("num1/Label").GetComponent<UILabel>().trueTypeFont = null;
            b.transform.Find("num1").GetComponent<UIInput>().keyboardType = UIInput.KeyboardType.NumberPad;
            b.transform.Find("num1").GetComponent<UIInput>().validation = UIInput.Validation.Integer;
            b.transform.Find("num1").GetComponent<UIInput>().characterLimit = 20;

            if (m_CntLabelDic.ContainsKey(b.transform.Find("num1").GetComponent<UIInput>()))
            {
                m_CntLabelDic[b.transform.Find("num1").GetComponent<UIInput>()] = b.transform.Find("num").GetComponent<UILabel>();
            }
            else
            {
                m_CntLabelDic.Add(b.transform.Find("num1").GetComponent<UIInput>(), b.transform.Find("num").GetComponent<UILabel>());
            }

            m_ShipList.Add(b);
            setShipObj(b, data.spaceShipList[i], i);
            UITool.AddBoxCollider(b.transform.Find("yuan"));
            // Same drag-to-count rule as in Init2: a percent of the bar width, rounded by drag
            // direction, clamped to MaxCnt and to the fleet limit.
            UIEventListener.Get(b.transform.Find("yuan").gameObject).onDrag = delegate (GameObject _go, Vector2 _delta) {
                Transform parent = _go.transform.parent;
                Transform jindu2 = parent.Find("jindu");
                int index = int.Parse(parent.name);
                float y = _go.transform.localPosition.y;
                _go.transform.position = CoroutineHost.GetCoroutineHost().TouchPosDown;
                _go.transform.localPosition = new Vector3(_go.transform.localPosition.x, y, 0);

                float dis = _go.transform.localPosition.x - jindu2.localPosition.x;
                int numPercent = (int)(dis / jindu2.GetComponent<UISprite>().width * 100);
                int cnt = 0;
                if (_delta.x > 0)
                {
                    cnt = Mathf.CeilToInt((float)numPercent * m_Data.spaceShipList[index].MaxCnt / 100f);
                }
                else
                {
                    cnt = (int)((float)numPercent * m_Data.spaceShipList[index].MaxCnt / 100f);
                }
                if(cnt < 0)
                {
                    cnt = 0;
                }
                if (cnt > m_Data.spaceShipList[index].MaxCnt)
                {
                    cnt = m_Data.spaceShipList[index].MaxCnt;
                }
                int othercnt = m_Data.curCnt - m_Data.spaceShipList[index].curCnt;
                if (cnt+ othercnt > m_MaxCnt)
                {
                    cnt = m_MaxCnt - othercnt;
                }

                refreshCntUI(index, parent, cnt);
            };
            UIEventListener.Get(b.transform.Find("jian").gameObject).onPress = delegate (GameObject _obj, bool state) //计数减
            {
                if (state)
                {
                    m_MinusObj = _obj;
                    m_ticks = 0;
                }
                else
                {
                    m_MinusObj = null;
                }
            };
            UIEventListener.Get(b.transform.Find("jia").gameObject).onPress = delegate (GameObject _obj, bool state)//计数加
            {
                if (state)
                {
                    m_AddObj = _obj;
                    m_ticks = 0;
                }
                else
                {
                    m_AddObj = null;
                }
            };
        }

        m_ShipIndexMin = 0;
        m_ShipIndexMax = 9;
        m_ShipFirstPos = c.transform.localPosition;
        m_ShipMinY = c.transform.localPosition.y - spacing;
        m_ShipMaxY = c.transform.localPosition.y + 9 * spacing;
        m_ShipDeltaY = spacing;
        m_ShipScY = transform.Find("sc/ScrollView").localPosition.y;

    }

    /// <summary>
    /// Writes the ship count, capacity, cargo volume, speed and fight power labels, and sets
    /// m_MaxCnt. With a captain, capacity gains addFleetNum and volume and speed are scaled by (1 +
    /// addCarry) and (1 + addSpeed), so volume 1000 with addCarry 0.1 shows 1100, truncated to a
    /// long.
    /// </summary>
    private void refreshNumText(int curCnt,int maxCnt,long volume,int speed,long fightPower)
    {
        if(m_Data.captainData == null)
        {
            transform.Find("dier/feichuan").GetComponent<UILabel>().text = GameLocalData.GetLocalText("UI_FleetPopup1_feichuan");
            transform.Find("dier/fcsz99").GetComponent<UILabel>().text = curCnt + "/" + maxCnt;
            transform.Find("yunzailiang").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Volume"),string.Empty);
            transform.Find("yunzailiang999").GetComponent<UILabel>().text = volume + string.Empty;
            transform.Find("sudu").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Speed"),string.Empty);
            transform.Find("sudu999").GetComponent<UILabel>().text = speed + string.Empty;
            m_MaxCnt = maxCnt;
        }
        else
        {
            transform.Find("dier/feichuan").GetComponent<UILabel>().text = GameLocalData.GetLocalText("UI_FleetPopup1_feichuan");
            transform.Find("dier/fcsz99").GetComponent<UILabel>().text = curCnt + "/" + (maxCnt + m_Data.captainData.addFleetNum);
            transform.Find("yunzailiang").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Volume"),string.Empty);

            transform.Find("yunzailiang999").GetComponent<UILabel>().text = (long)(volume + volume * m_Data.captainData.addCarry) + string.Empty;
            transform.Find("sudu").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Speed"),string.Empty);
            transform.Find("sudu999").GetComponent<UILabel>().text = (long)(speed + speed * m_Data.captainData.addSpeed) + string.Empty;
            m_MaxCnt = maxCnt + m_Data.captainData.addFleetNum;
        }
        transform.Find("zhandou").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("fleetPower"), string.Empty);
        transform.Find("zhandou999").GetComponent<UILabel>().text = fightPower + string.Empty;
    }

    private void setAll()
    {
    }

    /// <summary>
    /// Fills a row for one ship and names the row with its list index, which every count handler
    /// parses back to find the ship.
    /// </summary>
    private void setShipObj(GameObject obj, SpaceShipData shipdata,int index)
    {
        obj.name = index.ToString();
        UITool.ChangeSprIcon(obj.transform.Find("miw003").GetComponent<UISprite>(), shipdata.icon);

        obj.transform.Find("diyifendui1").GetComponent<UILabel>().text = shipdata.name;

        obj.transform.Find("jindu").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;

        // Ships with MaxCnt 0 only show their count text; refreshCntUI sizes the bar as a ratio of
        // MaxCnt, so it is not called for them.
        if (shipdata.MaxCnt > 0)
        {
            refreshCntUI(index, obj.transform, shipdata.curCnt);
        }
        else
        {
            obj.transform.Find("num").GetComponent<UILabel>().text = shipdata.curCnt + string.Empty;
        }

    }

    /// <summary>
    /// Central update for one ship's count n: it adjusts the fleet total by the difference, writes
    /// n back to the input, sizes the bar and moves the handle to n/MaxCnt of the bar width, then
    /// recomputes the fleet stats. With n 3, MaxCnt 12 and a bar 200 wide, the bar scale is 0.25
    /// and the handle sits 50 right of the bar.
    /// </summary>
    private void refreshCntUI(int _index, Transform _parent,int n)
    {
        // The old per-ship count is subtracted here before the next line overwrites it.
        m_Data.curCnt = m_Data.curCnt - m_Data.spaceShipList[_index].curCnt + n;
        m_Data.spaceShipList[_index].curCnt = n;
        // Writing the applied value back means an out-of-range typed number is replaced by the
        // count actually used.
        _parent.Find("num1").GetComponent<UIInput>().value = n + string.Empty;
        Transform jindu2 = _parent.Find("jindu");
        Transform jindu3 = _parent.Find("yuan");
        jindu2.localScale = new Vector3((float)n / m_Data.spaceShipList[_index].MaxCnt, 1, 1);
        jindu3.localPosition = jindu2.localPosition + new Vector3((float)jindu2.GetComponent<UISprite>().width * n / m_Data.spaceShipList[_index].MaxCnt, 0, 0);

        // Fleet speed is the slowest buffed speed among ships with units, starting from
        // int.MaxValue and shown as 0 when no ship has units. Volume sums count times volume, and
        // fight power sums score times count, with captain bonuses when a captain is set.
        long volume = 0;
        int speed = int.MaxValue;
        long fightPower = 0;
        for (int i = 0; i < m_Data.spaceShipList.Count; i++)
        {
            if(m_Data.spaceShipList[i].curCnt <= 0)
            {
                continue;
            }
            long se = m_Data.spaceShipList[i].speed;

            List<GameLocalData.BUFFTYPE> list = new List<GameLocalData.BUFFTYPE>();
            list.Add(GameLocalData.BUFFTYPE.AddShipSpe);
            list.Add(GameLocalData.BUFFTYPE.AlShipSpeed);
            speed = Mathf.Min(speed, (int)PlayerData.GetTrueNumByBuff(se, list,PlayerData.IslandList[PlayerData.MainLandIndex].id, true,1,false));
            volume += m_Data.spaceShipList[i].curCnt * m_Data.spaceShipList[i].volume;

            if (m_Data.captainData != null)
            {
                fightPower += GameLocalData.GetFightScore(PlayerData.IslandList[PlayerData.MainLandIndex].id,
                    m_Data.spaceShipList[i].id, m_Data.captainData.addAirAtk,m_Data.captainData.addGroundAtk, m_Data.captainData.addDef, 
                    m_Data.captainData.addXiufu, m_Data.captainData.addSpeed, m_Data.captainData.addCarry) 
                    * m_Data.spaceShipList[i].curCnt;
            }
            else
            {
                fightPower += GameLocalData.GetFightScore(PlayerData.IslandList[PlayerData.MainLandIndex].id,
                    m_Data.spaceShipList[i].id,0,0,0,0,0,0) * m_Data.spaceShipList[i].curCnt;
            }
        }

        // The total volume gets the AddCarryPer buff for the home island before display, and the
        // result is cast to int.
        refreshNumText(m_Data.curCnt, m_Data.maxCnt, (int)PlayerData.GetTrueNumByBuff(volume, GameLocalData.BUFFTYPE.AddCarryPer, PlayerData.GetMotherIslandID(), true,0,false), speed != int.MaxValue?speed:0, fightPower);
    }

    /// <summary>
    /// Applies one step of a held plus button: reads the row's input (0 if it does not parse), adds
    /// 1, clamps to MaxCnt and the fleet limit, then calls refreshCntUI.
    /// </summary>
    private void refreshAdd()
    {
        if(m_AddObj != null)
        {
            Transform parent = m_AddObj.transform.parent;
            int index = int.Parse(parent.name);
            Transform jindu2 = parent.Find("jindu");
            
            SpaceShipData shipData = m_Data.spaceShipList[index];
            string value = parent.Find("num1").GetComponent<UIInput>().value;
            int numc;
            int.TryParse(value, out numc);
            numc += 1;
            if (numc < 0)
            {
                numc = 0;
            }
            if (numc > shipData.MaxCnt)
            {
                numc = shipData.MaxCnt;
            }
            int othercnt = m_Data.curCnt -m_Data.spaceShipList[index].curCnt;
            if (numc + othercnt > m_MaxCnt)
            {
                numc = m_MaxCnt - othercnt;
            }
            refreshCntUI(index, parent, numc);
        }
    }

    /// <summary>
    /// Same as refreshAdd but subtracts 1, never going below 0.
    /// </summary>
    private void refreshMinus()
    {
        if(m_MinusObj != null)
        {
            Transform parent = m_MinusObj.transform.parent;
            int index = int.Parse(parent.name);
            Transform jindu2 = parent.Find("jindu");
            
            SpaceShipData shipData = m_Data.spaceShipList[index];
            string value = parent.Find("num1").GetComponent<UIInput>().value;
            int numc;
            int.TryParse(value, out numc);
            numc -= 1;
            if (numc < 0)
            {
                numc = 0;
            }
            if (numc > shipData.MaxCnt)
            {
                numc = shipData.MaxCnt;
            }
            int othercnt = m_Data.curCnt - m_Data.spaceShipList[index].curCnt;
            if (numc + othercnt > m_MaxCnt)
            {
                numc = m_MaxCnt - othercnt;
            }

            refreshCntUI(index, parent, numc);
        }
    }

    /// <summary>
    /// Applies typed counts: each parseable input is clamped like the other paths. refreshCntUI
    /// runs only when the clamped value differs from the row's num label, and the label is updated
    /// first, so each change is applied once.
    /// </summary>
    private void refreshNumInput()
    {
        foreach(var v in m_CntLabelDic)
        {
            int numc;
            if(int.TryParse(v.Key.value, out numc))
            {
                int index = int.Parse((v.Key.transform.parent.name));
                Transform parent = v.Key.transform.parent;
                SpaceShipData shipData = m_Data.spaceShipList[index];
                // Skipped, as in setShipObj, because refreshCntUI sizes the bar as a ratio of
                // MaxCnt.
                if (shipData.MaxCnt==0)
                {
                    continue;
                }
                if (numc < 0)
                {
                    numc = 0;
                }
                if (numc > shipData.MaxCnt)
                {
                    numc = shipData.MaxCnt;
                }
                int othercnt = m_Data.curCnt - m_Data.spaceShipList[index].curCnt;
                if (numc + othercnt > m_MaxCnt)
                {
                    numc = m_MaxCnt - othercnt;
                }

                if(v.Value.text != numc + string.Empty)
                {
                    v.Value.text = numc + string.Empty;
                    refreshCntUI(index, parent, numc);
                }
            }
        }
    }

    /// <summary>
    /// Clones one captain property entry into a two-column grid: even indices go in the first
    /// column, odd in the second, and each pair shares a row. Index 3 lands one deltaX right and
    /// one deltaY down.
    /// </summary>
    private void RefreshCaptainShuju(GameObject propertyObj, float deltaX, float deltaY, string propertykey, string propertyvalue, int index)
    {
        GameObject d;
        d = GameObject.Instantiate(propertyObj) as GameObject;
        d.transform.parent = propertyObj.transform.parent;
        d.transform.localScale = new Vector3(1, 1, 1);
        d.transform.localPosition = propertyObj.transform.localPosition + new Vector3((index % 2) * deltaX, (index / 2) * deltaY, 0);
        d.SetActive(true);
        m_PropertyObjList.Add(d);
        d.transform.Find("zhihuili").GetComponent<UILabel>().text = propertykey + ":";
        d.transform.Find("99999").GetComponent<UILabel>().text = propertyvalue;
    }

    #region 船长
    List<GameObject> starList = new List<GameObject>();
    List<GameObject> m_PropertyObjList = new List<GameObject>();
    bool m_IsaddAll = true;

    /// <summary>
    /// Applies a captain, or none, to the fleet and refreshes the captain panel and stat labels.
    /// Returns false and changes nothing if the captain's capacity (maxCnt + addFleetNum) is below
    /// the ships already assigned. m_Data must be set, since it is read without a check after that
    /// test.
    /// </summary>
    public bool SetCaptian(CaptainData captainData)
    {
        if(m_Data != null)
        { 
            if(captainData != null && m_Data.maxCnt+ captainData.addFleetNum < m_Data.curCnt)
            {
                return false;
            }
        }
        // Removes the previous captain's stars before drawing new ones.
        for (int i = 0; i < starList.Count; i++)
        {
            Destroy(starList[i]);
        }
        starList.Clear();

        UILabel label = transform.Find("diyifendui").GetComponent<UILabel>();

        // A captain with id 0 or below is shown as no captain.
        if (captainData != null && captainData.id > 0)
        {
            transform.Find("weirenmingtx/s4").gameObject.SetActive(true);
            transform.Find("weirenmingtx/s5").gameObject.SetActive(true);
            
            // Even star counts use the s4 layout and odd ones s5. The template xing1 is hidden and
            // clones are placed on the positions of xing1..xingN, so starNum 3 uses s5 and slots
            // xing1 to xing3.
            if (captainData.starNum % 2 == 0)
            {
                GameObject a;
                a = transform.Find("weirenmingtx/s4/xing1").gameObject;
                a.gameObject.SetActive(false);
                transform.Find("weirenmingtx/s5").gameObject.SetActive(false);
                for (int i = 0; i < captainData.starNum; i++)
                {
                    GameObject b;
                    b = GameObject.Instantiate(a) as GameObject;
                    b.transform.parent = a.transform.parent;
                    b.transform.localScale = new Vector3(1, 1, 1);
                    b.transform.localPosition = transform.Find("weirenmingtx/s4/xing" + (i + 1)).transform.localPosition;
                    b.SetActive(true);
                    starList.Add(b);
                }
            }
            else
            {
                GameObject a;
                a = transform.Find("weirenmingtx/s5/xing1").gameObject;
                a.gameObject.SetActive(false);
                transform.Find("weirenmingtx/s4").gameObject.SetActive(false);
                for (int i = 0; i < captainData.starNum; i++)
                {
                    GameObject b;
                    b = GameObject.Instantiate(a) as GameObject;
                    b.transform.parent = a.transform.parent;
                    b.transform.localScale = new Vector3(1, 1, 1);
                    b.transform.localPosition = transform.Find("weirenmingtx/s5/xing"+(i+1)).transform.localPosition;
                    b.SetActive(true);
                    starList.Add(b);
                }
            }

            // Property entries from the previous captain are removed first.
            for (int i = 0; i < m_PropertyObjList.Count; i++)
            {
                Destroy(m_PropertyObjList[i]);
            }
            m_PropertyObjList.Clear();

            HerosDB db = GameLocalData.GetHerosDBByID(captainData.tmpid, captainData.quality);
            Dictionary<string, string> property = CreateAblilityDict2(db, captainData.lv);
            GameObject propertyObj = transform.Find("diyi/aaa").gameObject;
            propertyObj.SetActive(false);
            transform.Find("diyi/aaa2").gameObject.SetActive(false);
            transform.Find("diyi/aaa3").gameObject.SetActive(false);
            // Column and row offsets of the grid come from the hidden templates aaa2 and aaa3
            // relative to aaa.
            float deltaX = transform.Find("diyi/aaa2").localPosition.x - propertyObj.transform.localPosition.x;
            float deltaY = transform.Find("diyi/aaa3").localPosition.y - propertyObj.transform.localPosition.y;

            List<string> list = new List<string>(property.Keys);

            for(int i = 0;i < list.Count;i++)
            {
                RefreshCaptainShuju(propertyObj, deltaX, deltaY, list[i], property[list[i]], i);
            }
            
            UITool.ChangeSprIcon(transform.Find("weirenmingtx/wutouxiang").GetComponent<UISprite>(), captainData.icon);
            UITool.ChangeSmallKuang(transform.Find("weirenmingtx/kuang").GetComponent<UISprite>(), captainData.quality);
            transform.Find("diyi/mingc").GetComponent<UILabel>().text = captainData.name;
            transform.Find("weirenmingtx/cnt").GetComponent<UILabel>().text = "LV." + captainData.lv;

            // Each of the three skill icons opens the skill detail popup for its skill at the
            // captain's level and quality; the handlers are reassigned on every call, so they use
            // the current captain.
            UITool.ChangeSprIcon(transform.Find("diyi/jineng1").GetComponent<UISprite>(), GameLocalData.GetSkillDBBySkillID(db.Skill1, captainData.lv).Icon);
            UITool.AddBoxCollider(transform.Find("diyi/jineng1"));
            UIEventListener.Get(transform.Find("diyi/jineng1").gameObject).onClick = delegate(GameObject _obj)//技能详情
            {
                UI_HeroSkillPopup.Create(4, db.Id, captainData.lv, captainData.quality,-1,db.Skill1);
            };


            UITool.ChangeSprIcon(transform.Find("diyi/jineng2").GetComponent<UISprite>(), GameLocalData.GetSkillDBBySkillID(db.Skill2, captainData.lv).Icon);
            UITool.AddBoxCollider(transform.Find("diyi/jineng2"));
            UIEventListener.Get(transform.Find("diyi/jineng2").gameObject).onClick = delegate(GameObject _obj)//技能详情
            {
                UI_HeroSkillPopup.Create(4, db.Id, captainData.lv, captainData.quality,-1, db.Skill2);
            };

            UITool.ChangeSprIcon(transform.Find("diyi/jineng3").GetComponent<UISprite>(), GameLocalData.GetSkillDBBySkillID(db.Skill3, captainData.lv).Icon);
            UITool.AddBoxCollider(transform.Find("diyi/jineng3"));
            UIEventListener.Get(transform.Find("diyi/jineng3").gameObject).onClick = delegate(GameObject _obj)//技能详情
            {
                UI_HeroSkillPopup.Create(4, db.Id, captainData.lv, captainData.quality,-1, db.Skill3);
            };

            transform.Find("weirenmingtx/cnt").gameObject.SetActive(true);
            transform.Find("diyi").gameObject.SetActive(true);
            transform.Find("weirenming").gameObject.SetActive(false);

            transform.Find("weirenmingtx/anniu").gameObject.SetActive(false);
        }
        else
        {
            // No captain: the title shows the fleet name, and the unassigned panel and its button
            // replace the stars, level and property panel.
            label.text = m_Data.fleetName;
            transform.Find("weirenming").gameObject.SetActive(true);
            transform.Find("weirenmingtx/anniu").gameObject.SetActive(true);
            transform.Find("weirenmingtx/s4").gameObject.SetActive(false);
            transform.Find("weirenmingtx/s5").gameObject.SetActive(false);
            transform.Find("weirenmingtx/cnt").gameObject.SetActive(false);
            transform.Find("diyi").gameObject.SetActive(false);
        }

        // Stored before the stat pass so fight power uses this captain's bonuses.
        m_Data.captainData = captainData;

        // Unlike refreshCntUI, this pass uses raw ship speed and volume without buff lookups;
        // speed is the minimum among ships with units, or 0 if none have units.
        long volume = 0;
        int speed = int.MaxValue;
        long fightPower = 0;
        for (int i = 0; i < m_Data.spaceShipList.Count; i++)
        {
            if (m_Data.spaceShipList[i].speed < speed && m_Data.spaceShipList[i].curCnt > 0)
            {
                speed = m_Data.spaceShipList[i].speed;
            }
            volume += m_Data.spaceShipList[i].curCnt * m_Data.spaceShipList[i].volume;

            if (m_Data.captainData != null)
            {
                fightPower += GameLocalData.GetFightScore(PlayerData.IslandList[PlayerData.MainLandIndex].id,
                    m_Data.spaceShipList[i].id, m_Data.captainData.addAirAtk,
                    m_Data.captainData.addGroundAtk, m_Data.captainData.addDef,
                    m_Data.captainData.addXiufu, m_Data.captainData.addSpeed, m_Data.captainData.addCarry)
                    * m_Data.spaceShipList[i].curCnt;
            }
            else
            {
                fightPower += GameLocalData.GetFightScore(PlayerData.IslandList[PlayerData.MainLandIndex].id,
                    m_Data.spaceShipList[i].id, 0, 0,
                    0,
                    0, 0, 0)
                    * m_Data.spaceShipList[i].curCnt;
            }

        }

        if (speed== int.MaxValue)
        {
            speed = 0;
        }
        refreshNumText(m_Data.curCnt, m_Data.maxCnt, volume, speed, fightPower);
        return true;

    }


    #endregion

    /// <summary>
    /// Saves the fleet only when its status is 1. It sends each ship type with a positive count,
    /// creating a team when fleetid is -1 and editing the existing one otherwise; captain id 0
    /// means no captain. The popup closes only in the success callback.
    /// </summary>
    private void OnSaveClick(GameObject _obj)//保存
    {
        if(m_Data.status != 1)
        {
            UI_Tips.MessageHint(this.gameObject, GameLocalData.GetLocalText("fleetSaveErr1"));
            return;
        }
        
        List<ZhanjianInfo> list = new List<ZhanjianInfo>();
        for(int i=0;i< m_Data.spaceShipList.Count;i++)
        {
            if (m_Data.spaceShipList[i].curCnt>0)
            {
                ZhanjianInfo a = new ZhanjianInfo();
                a.tempId = m_Data.spaceShipList[i].id;
                a.count = m_Data.spaceShipList[i].curCnt;
                list.Add(a);
            }
            
        }
        if (m_Data.fleetid == -1)
        {
            StartCoroutine(NetCmd.CreateTeam(m_Data.fleetName, m_Data.captainData!=null? m_Data.captainData.id:0, PlayerData.IslandList[PlayerData.MainLandIndex].id, 
                list,
            delegate
            {
                UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("CreateTeamSuc"));
                UIFactory.DestroyUI<UI_FleetPopup1>();
            }));
        }
        else
        {
            StartCoroutine(NetCmd.EditTeam(m_Data.fleetid, m_Data.fleetName, m_Data.captainData != null ? m_Data.captainData.id : 0, PlayerData.IslandList[PlayerData.MainLandIndex].id, 
                list,
            delegate
            {
                UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("EditTeamSuc"));

                // An open expedition panel is refreshed so it shows the edited team.
                UI_Expedition1 b = UIFactory.FindUI<UI_Expedition1>();
                if(b!=null)
                {
                    b.refreshFrame();
                }
                UIFactory.DestroyUI<UI_FleetPopup1>();
            }));
        }
    }

    private void OnCreateTeamSuc()
    {
        UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("CreateTeamSuc"));
        UIFactory.DestroyUI<UI_FleetPopup1>();
    }

    private void OnEditTeamSuc()
    {
        UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("EditTeamSuc"));

        UI_Expedition1 b = UIFactory.FindUI<UI_Expedition1>();
        if (b != null)
        {
            b.refreshFrame();
        }
        UIFactory.DestroyUI<UI_FleetPopup1>();
    }
}
