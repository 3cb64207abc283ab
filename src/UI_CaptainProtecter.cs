/*
 * Drives a screen for assigning captains to the player's islands, one to each. The static
 * CreateData builds a view model from PlayerData.CaptainList. Create loads the screen's asset
 * bundle and instantiates it, and Init then fills the island tabs, the selected island's captain
 * detail and a scrolling two-column captain grid. Update recycles a fixed pool of grid cells as
 * the list scrolls, so cells are renamed and rebound to different data indices. Click handlers
 * find their data index again by parsing those names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_CaptainProtecter : MonoBehaviour
{
    /// <summary>
    /// Index into PlayerData.IslandList of the tab currently shown; the tab buttons, the upgrade
    /// button and the grid click handler all read it.
    /// </summary>
    private int m_CurIslandIndex;
    private CaptainProtecterData m_Data;
    /// <summary>
    /// Data index shown by the topmost pooled grid cell; Update keeps m_IndexMax1 - m_IndexMin1 at
    /// 11 by shifting both together.
    /// </summary>
    private int m_IndexMin1;
    private int m_IndexMax1;
    /// <summary>
    /// Grid origin and scroll thresholds captured in RefreshCp; a cell for data index n sits at
    /// m_FirstPos1 + (n % 2 * m_DeltaX1, n / 2 * m_DeltaY1).
    /// </summary>
    private Vector3 m_FirstPos1;
    private float m_MinY1;
    private float m_MaxY1;
    private float m_DeltaX1;
    private float m_DeltaY1;
    /// <summary>
    /// Local y of the selection ScrollView as captured in Awake, so the current y minus this value
    /// is how far the list has scrolled.
    /// </summary>
    private float m_ScY1;

    /// <summary>
    /// Pooled captain grid cells, created at most 12, and the skill rows cloned for the captain
    /// currently shown; the skill rows are destroyed on each refresh.
    /// </summary>
    List<GameObject> m_CpObjList = new List<GameObject>();
    List<GameObject> m_SkillObjList = new List<GameObject>();
    /// <summary>
    /// Builds one CaptainDetailData2 per entry of PlayerData.CaptainList, in list order, with each
    /// captain's skills resolved against the skill table at that skill's level. The list order sets
    /// the data indices that grid cell names and skill row names later encode.
    /// </summary>
    public static CaptainProtecterData CreateData()
    {
        CaptainProtecterData data = new CaptainProtecterData();
        for(int i=0;i<PlayerData.CaptainList.Count;i++)
        {
            HerosDB db = GameLocalData.GetHerosDBByID(PlayerData.CaptainList[i].tmpId, PlayerData.CaptainList[i].quality);
            CaptainDetailData2 data2 = new CaptainDetailData2();
            // Fight power is not computed here and is always left at zero.
            data2.fightP = 0;
            data2.icon1 = db.Paint;
            data2.icon2 = db.Icon;
            data2.id = PlayerData.CaptainList[i].id;
            data2.lv = PlayerData.CaptainList[i].lv;
            data2.star = db.Star;
            data2.quality = PlayerData.CaptainList[i].quality;
            data2.name = GameLocalData.GetLocalText(db.Name);
            for(int j=0;j<PlayerData.CaptainList[i].skillInfo.Count;j++)
            {
                SkillDB db2 = GameLocalData.GetSkillDBBySkillID(PlayerData.CaptainList[i].skillInfo[j].id, PlayerData.CaptainList[i].skillInfo[j].lv);
                CpSkillData data3 = new CpSkillData();
                data3.skillid = PlayerData.CaptainList[i].skillInfo[j].id;
                data3.name = GameLocalData.GetLocalText(db2.Name);
                data3.lv = PlayerData.CaptainList[i].skillInfo[j].lv;
                data3.icon = db2.Icon;
                // Shifts the table's skill type down by one, so table type 1 becomes 0 and is laid
                // out in the first skill column by RefreshCp1; every other value goes to the
                // second column.
                data3.type = db2.Type - 1;
                data3.des = db2.Desc1;
                data2.skillList.Add(data3);
            }
            data.cpList.Add(data2);
        }
        return data;
    }
    /// <summary>
    /// Loads the bundle holding this screen's prefab on the shared coroutine host, then
    /// instantiates the UI once loading completes. callback2 runs before the UI exists and callback
    /// runs after it is created; Init is not called here.
    /// </summary>
    public static void Create(Action callback = null,Action callback2 = null)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> tmpNeedCahceAsset = new List<string>();
        tmpNeedCahceAsset.Add(UIFactory.GetResPath<UI_CaptainProtecter>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(tmpNeedCahceAsset, delegate
        {     
            if (callback2 != null)
            {
                callback2();
            }

            UI_CaptainProtecter ui = UIFactory.CreateGetUI<UI_CaptainProtecter>();
            if (callback != null)
            {
                callback();
            }
        }));
    }

    /// <summary>
    /// Wires the static buttons and prepares layout before any data arrives. The three bookmark
    /// handlers both set m_CurIslandIndex and redraw, so the two stay in sync.
    /// </summary>
    void Awake()
    {
        UICommon.ScreenAutoFit(gameObject);
        UIEventListener.Get(transform.Find("fanhui").gameObject).onClick = delegate(GameObject obj)
        {
            UITool.ReturnLastUI();
        };
        UIEventListener.Get(transform.Find("anniu1/dise2").gameObject, "m_bookmark").onClick = delegate(GameObject obj)
        {
            m_CurIslandIndex = 0;
            RefreshIsland(0);
        };
        UIEventListener.Get(transform.Find("anniu2/dise2").gameObject, "m_bookmark").onClick = delegate(GameObject obj)
        {
            m_CurIslandIndex = 1;
            RefreshIsland(1);
        };
        UIEventListener.Get(transform.Find("anniu3/dise2").gameObject, "m_bookmark").onClick = delegate(GameObject obj)
        {
            m_CurIslandIndex = 2;
            RefreshIsland(2);
        };
        // Clicking the captain panel swaps the detail view for the captain selection grid, hiding
        // the empty-island hint as well.
        UITool.AddBoxCollider(transform.Find("di/hei"));
        UIEventListener.Get(transform.Find("di/hei").gameObject).onClick = delegate(GameObject obj)
        {
            transform.Find("wenzi").gameObject.SetActive(false);
            transform.Find("xuanze").gameObject.SetActive(true);
            transform.Find("wenzi1").gameObject.SetActive(false);
        };
        // Pushes this screen onto the back stack with the current island index as its argument,
        // destroys it, and opens the enhance screen for that island's captain.
        UIEventListener.Get(transform.Find("qushengji/shengjidi").gameObject).onClick = delegate(GameObject obj)
        {
            UITool.AddLastUI<UI_CaptainProtecter>(new List<string> { m_CurIslandIndex.ToString() });
            UIFactory.DestroyUI<UI_CaptainProtecter>();
            UI_CaptainEnhance.CreateCaptainEnhance(PlayerData.IslandList[m_CurIslandIndex].captainID);
        };
        transform.Find("wenzi1/shuom").GetComponent<UILabel>().spacingY = 10;
        // These children exist only as position references for row and column spacing, so their
        // colliders are turned off to keep them from taking clicks.
        transform.Find("xuanze/sc/ScrollView/yin2").GetComponent<BoxCollider>().enabled = false;
        transform.Find("xuanze/sc/ScrollView/yin3").GetComponent<BoxCollider>().enabled = false;
        transform.Find("xuanze/sc/ScrollView/yin4").GetComponent<BoxCollider>().enabled = false;
        transform.Find("wenzi/sc/ScrollView/jineng2").GetComponent<BoxCollider>().enabled = false;
        transform.Find("wenzi/sc/ScrollView/jineng6").GetComponent<BoxCollider>().enabled = false;
        m_ScY1 = transform.Find("xuanze/sc/ScrollView").localPosition.y;
        // Aligns the fyu and yunz labels to the x of zhuihuili, and xiufuli and sudu to the x of
        // gongji, forming two aligned columns of stat text.
        transform.Find("wenzi/sc/ScrollView/wenzizi/fyu").localPosition =
            new Vector3(transform.Find("wenzi/sc/ScrollView/wenzizi/zhuihuili").localPosition.x, transform.Find("wenzi/sc/ScrollView/wenzizi/fyu").localPosition.y, transform.Find("wenzi/sc/ScrollView/wenzizi/fyu").localPosition.z);
        transform.Find("wenzi/sc/ScrollView/wenzizi/xiufuli").localPosition =
            new Vector3(transform.Find("wenzi/sc/ScrollView/wenzizi/gongji").localPosition.x, transform.Find("wenzi/sc/ScrollView/wenzizi/xiufuli").localPosition.y, transform.Find("wenzi/sc/ScrollView/wenzizi/xiufuli").localPosition.z);
        transform.Find("wenzi/sc/ScrollView/wenzizi/yunz").localPosition =
            new Vector3(transform.Find("wenzi/sc/ScrollView/wenzizi/zhuihuili").localPosition.x, transform.Find("wenzi/sc/ScrollView/wenzizi/yunz").localPosition.y, transform.Find("wenzi/sc/ScrollView/wenzizi/yunz").localPosition.z);
        transform.Find("wenzi/sc/ScrollView/wenzizi/sudu").localPosition =
            new Vector3(transform.Find("wenzi/sc/ScrollView/wenzizi/gongji").localPosition.x, transform.Find("wenzi/sc/ScrollView/wenzizi/sudu").localPosition.y, transform.Find("wenzi/sc/ScrollView/wenzizi/sudu").localPosition.z);
        transform.Find("wenzi/sc/ScrollView").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
        transform.Find("xuanze/sc/ScrollView").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
        m_ScY1 = transform.Find("xuanze/sc/ScrollView").localPosition.y;
    }

    void Start()
    {
    }

    /// <summary>
    /// Recycles grid cells as the selection list scrolls. A cell that has moved past the top
    /// threshold jumps to the next index after m_IndexMax1, and one past the bottom threshold jumps
    /// to the index before m_IndexMin1. Before Init the pool is empty and nothing runs.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < m_CpObjList.Count; i++)
        {
            Vector3 objpos = m_CpObjList[i].transform.localPosition;
            // Cell y plus the ScrollView's current y compared with threshold plus the Awake y is
            // the same as comparing cell y plus scroll distance with the threshold. With row
            // spacing negative, m_MinY1 lies one row above the first row and m_MaxY1 seven rows
            // below it.
            if (objpos.y + transform.Find("xuanze/sc/ScrollView").localPosition.y > m_MinY1 + m_ScY1)
            {
                // At the end of the data the cell stays where it is, so scrolling past the last
                // captain recycles nothing.
                if (m_IndexMax1 >= m_Data.cpList.Count - 1)
                    continue;
                m_IndexMin1++;
                m_IndexMax1++;
                // Example: when m_IndexMax1 becomes 12, the cell moves to column 12 % 2 = 0 and
                // row 12 / 2 = 6, one row below the last original row.
                m_CpObjList[i].transform.localPosition = m_FirstPos1 + new Vector3(m_IndexMax1 % 2 * m_DeltaX1, m_IndexMax1 / 2 * m_DeltaY1);
                SetCpObj(m_CpObjList[i], m_Data.cpList[m_IndexMax1],m_IndexMax1);

            }
            else if (objpos.y + transform.Find("xuanze/sc/ScrollView").localPosition.y < m_MaxY1 + m_ScY1)
            {
                // At the start of the data no cell moves upward, so index 0 is never left behind.
                if (m_IndexMin1 <= 0)
                    continue;
                m_IndexMin1--;
                m_IndexMax1--;
                m_CpObjList[i].transform.localPosition = m_FirstPos1 + new Vector3(m_IndexMin1 % 2 * m_DeltaX1, m_IndexMin1 / 2 * m_DeltaY1);
                SetCpObj(m_CpObjList[i], m_Data.cpList[m_IndexMin1], m_IndexMin1);
            }
        }
    }
    /// <summary>
    /// Sets m_Data first because RefreshIsland looks up the island's captain in m_Data.cpList. Tabs
    /// for islands 2 and 3 are hidden unless the player owns that many islands, and a shown tab is
    /// labelled with the island's x and y through the localized "subIsland" format.
    /// </summary>
    public void Init(CaptainProtecterData data,int islandIndex)
    {
        m_Data = data;
        if (PlayerData.IslandList.Count > 1)
        {
            transform.Find("anniu2/zidao1").gameObject.SetActive(true);
            transform.Find("anniu2/zidao1").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("subIsland"), PlayerData.IslandList[1].x, PlayerData.IslandList[1].y);
        }
        else
        {
            transform.Find("anniu2").gameObject.SetActive(false);
        }
        if (PlayerData.IslandList.Count > 2)
        {
            transform.Find("anniu3/zidao1").gameObject.SetActive(true);
            transform.Find("anniu3/zidao1").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("subIsland"), PlayerData.IslandList[2].x, PlayerData.IslandList[2].y);
        }
        else
        {
            transform.Find("anniu3").gameObject.SetActive(false);
        }
        m_CurIslandIndex = islandIndex;
        RefreshIsland(islandIndex);
        RefreshCp(m_Data.cpList);
    }
    /// <summary>
    /// Clones the hidden template yin1 into a two-column grid of at most 12 cells. Column spacing
    /// comes from yin2 and row spacing from yin3, both measured against yin1. The thresholds set at
    /// the end are the ones Update uses for recycling.
    /// </summary>
    void RefreshCp(List<CaptainDetailData2> cpList)
    {
        GameObject cpobj = transform.Find("xuanze/sc/ScrollView/yin1").gameObject;
        cpobj.SetActive(false);
        float deltay = transform.Find("xuanze/sc/ScrollView/yin3").localPosition.y - cpobj.transform.localPosition.y;
        float deltax = transform.Find("xuanze/sc/ScrollView/yin2").localPosition.x - cpobj.transform.localPosition.x;
        for(int i=0;i<cpList.Count && i<12;i++)
        {
            GameObject cpobj2 = Instantiate(cpobj) as GameObject;
            cpobj2.transform.parent = cpobj.transform.parent;
            cpobj2.transform.localScale = new Vector3(1, 1, 1);
            // Example: cell 5 sits one column spacing right (5 % 2 = 1) and two row spacings down
            // (5 / 2 = 2) from the template.
            cpobj2.transform.localPosition = cpobj.transform.localPosition + new Vector3(i % 2 * deltax, i / 2 * deltay);
            cpobj2.SetActive(true);
            SetCpObj(cpobj2, cpList[i], i);
            m_CpObjList.Add(cpobj2);
            UIEventListener.Get(cpobj2).onClick = delegate(GameObject __obj)
            {
                // The cell name holds the data index it currently shows; SetCpObj rewrites it
                // whenever Update rebinds the cell, so the index stays correct after recycling.
                int index = int.Parse(__obj.name);
                // Clicking a captain other than the island's current one assigns it. Clicking the
                // current one sends 0, which clears the island's captain. Both paths redraw the
                // island after the server call returns.
                if (PlayerData.IslandList[m_CurIslandIndex].captainID != m_Data.cpList[index].id)
                {
                    StartCoroutine(NetCmd.SetDefWujiang(m_Data.cpList[index].id, PlayerData.IslandList[m_CurIslandIndex].id, delegate
                    {
                        RefreshIsland(m_CurIslandIndex);
                    }));
                }
                else
                {
                    StartCoroutine(NetCmd.SetDefWujiang(0, PlayerData.IslandList[m_CurIslandIndex].id, delegate
                    {
                        RefreshIsland(m_CurIslandIndex);
                    }));
                }
            };
        }
        m_IndexMin1 = 0;
        m_IndexMax1 = 11;
        m_FirstPos1 = cpobj.transform.localPosition;
        m_MinY1 = cpobj.transform.localPosition.y - deltay;
        m_MaxY1 = cpobj.transform.localPosition.y + 7 * deltay;
        m_DeltaX1 = deltax;
        m_DeltaY1 = deltay;
    }
    /// <summary>
    /// Binds one grid cell to a captain and stores the data index in its name. Qualities 1 to 4
    /// each show one matching frame; any other quality leaves the frames as they were, except
    /// touxiangkuang4, which is always hidden.
    /// </summary>
    void SetCpObj(GameObject obj, CaptainDetailData2 data, int index)
    {
        obj.name = index.ToString();
        UITool.ChangeSprIcon(obj.transform.Find("touxiang/tou").GetComponent<UISprite>(), data.icon2);
        obj.transform.Find("touxiang/touxiangkuang4").gameObject.SetActive(false);
        switch(data.quality)
        {
            case 1:
                obj.transform.Find("touxiang/touxiangkuang").gameObject.SetActive(true);
                obj.transform.Find("touxiang/touxiangkuang1").gameObject.SetActive(false);
                obj.transform.Find("touxiang/touxiangkuang2").gameObject.SetActive(false);
                obj.transform.Find("touxiang/touxiangkuang3").gameObject.SetActive(false);
                break;
            case 2:
                obj.transform.Find("touxiang/touxiangkuang").gameObject.SetActive(false);
                obj.transform.Find("touxiang/touxiangkuang1").gameObject.SetActive(true);
                obj.transform.Find("touxiang/touxiangkuang2").gameObject.SetActive(false);
                obj.transform.Find("touxiang/touxiangkuang3").gameObject.SetActive(false);
                break;
            case 3:
                obj.transform.Find("touxiang/touxiangkuang").gameObject.SetActive(false);
                obj.transform.Find("touxiang/touxiangkuang1").gameObject.SetActive(false);
                obj.transform.Find("touxiang/touxiangkuang2").gameObject.SetActive(true);
                obj.transform.Find("touxiang/touxiangkuang3").gameObject.SetActive(false);
                break;
            case 4:
                obj.transform.Find("touxiang/touxiangkuang").gameObject.SetActive(false);
                obj.transform.Find("touxiang/touxiangkuang1").gameObject.SetActive(false);
                obj.transform.Find("touxiang/touxiangkuang2").gameObject.SetActive(false);
                obj.transform.Find("touxiang/touxiangkuang3").gameObject.SetActive(true);
                break;
        }
        obj.transform.Find("chuanzhang").GetComponent<UILabel>().text = data.name;
        obj.transform.Find("100").GetComponent<UILabel>().text = "Lv." + data.lv;
        // Shows the first data.star of the five star slots; for example, 3 stars turns on s1 to s3
        // and turns off s4 and s5.
        for(int i=0;i<5;i++)
        {
            if(i < data.star)
            {
                obj.transform.Find("xing/s" + (i + 1)).gameObject.SetActive(true);
            }
            else
            {
                obj.transform.Find("xing/s" + (i + 1)).gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Highlights the chosen tab, using dise for the selected tab and dise2, the clickable
    /// bookmark, for the others. It then shows either the island's captain detail or the
    /// empty-island hint. Indices outside 0 to 2 skip the tab styling but still index IslandList.
    /// </summary>
    void RefreshIsland(int islandIndex)
    {
        switch(islandIndex)
        {
            case 0:
                transform.Find("anniu1/dise").gameObject.SetActive(true);
                transform.Find("anniu1/dise2").gameObject.SetActive(false);
                transform.Find("anniu2/dise").gameObject.SetActive(false);
                transform.Find("anniu2/dise2").gameObject.SetActive(true);
                transform.Find("anniu3/dise").gameObject.SetActive(false);
                transform.Find("anniu3/dise2").gameObject.SetActive(true);
                break;
            case 1:
                transform.Find("anniu1/dise").gameObject.SetActive(false);
                transform.Find("anniu1/dise2").gameObject.SetActive(true);
                transform.Find("anniu2/dise").gameObject.SetActive(true);
                transform.Find("anniu2/dise2").gameObject.SetActive(false);
                transform.Find("anniu3/dise").gameObject.SetActive(false);
                transform.Find("anniu3/dise2").gameObject.SetActive(true);
                break;
            case 2:
                transform.Find("anniu1/dise").gameObject.SetActive(false);
                transform.Find("anniu1/dise2").gameObject.SetActive(true);
                transform.Find("anniu2/dise").gameObject.SetActive(false);
                transform.Find("anniu2/dise2").gameObject.SetActive(true);
                transform.Find("anniu3/dise").gameObject.SetActive(true);
                transform.Find("anniu3/dise2").gameObject.SetActive(false);
                break;
        }
        // A positive captainID means the island has a captain; the detail is drawn only if that id
        // is found in m_Data.cpList, so an unmatched id shows the panels with their previous
        // contents.
        if(PlayerData.IslandList[islandIndex].captainID > 0)
        {
            transform.Find("wenzi").gameObject.SetActive(true);
            transform.Find("xuanze").gameObject.SetActive(false);
            transform.Find("wenzi1").gameObject.SetActive(false);
            transform.Find("wenhao").gameObject.SetActive(true);
            transform.Find("chuanz").gameObject.SetActive(true);
            transform.Find("yingxiong").gameObject.SetActive(true);
            transform.Find("xuanze1").gameObject.SetActive(false);
            transform.Find("qushengji").gameObject.SetActive(true);
            for(int i=0;i<m_Data.cpList.Count;i++)
            {
                if(m_Data.cpList[i].id == PlayerData.IslandList[islandIndex].captainID)
                {
                    RefreshCp1(m_Data.cpList[i], i);
                    break;
                }
            }
        }
        else
        {
            transform.Find("wenzi").gameObject.SetActive(false);
            transform.Find("xuanze").gameObject.SetActive(false);
            transform.Find("wenzi1").gameObject.SetActive(true);
            transform.Find("wenhao").gameObject.SetActive(false);
            transform.Find("chuanz").gameObject.SetActive(false);
            transform.Find("yingxiong").gameObject.SetActive(false);
            transform.Find("qushengji").gameObject.SetActive(false);
            transform.Find("xuanze1").gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Redraws the detail panel for one captain: star background and stars, quality frame and
    /// portrait, command value and skill rows. cpIndex is the captain's position in m_Data.cpList
    /// and is written into each skill row's name for the click handlers.
    /// </summary>
    void RefreshCp1(CaptainDetailData2 data,int cpIndex)
    {
        transform.Find("chuanz/zhandouli/mingzi").GetComponent<UILabel>().text = "LV." + data.lv + " " + data.name;
        // The star background from the previous call is found by its fixed name and destroyed, so
        // repeated refreshes do not stack clones.
        if(transform.Find("yingxiong/starInstantiate") != null)
        {
            Destroy(transform.Find("yingxiong/starInstantiate").gameObject);
        }        
        transform.Find("yingxiong/s4").gameObject.SetActive(false);
        transform.Find("yingxiong/s5").gameObject.SetActive(false);
        GameObject starbg = null;
        // Even star counts use the s4 layout and odd counts use the s5 layout; both templates stay
        // hidden, and only the clone is shown.
        if(data.star % 2 == 0)
        {
            starbg = Instantiate(transform.Find("yingxiong/s4").gameObject) as GameObject;
            starbg.transform.parent = transform.Find("yingxiong");
            starbg.transform.localScale = new Vector3(1, 1, 1);
            starbg.transform.localPosition = transform.Find("yingxiong/s4").localPosition;
        }
        else
        {
            starbg = Instantiate(transform.Find("yingxiong/s5").gameObject) as GameObject;
            starbg.transform.parent = transform.Find("yingxiong");
            starbg.transform.localScale = new Vector3(1, 1, 1);
            starbg.transform.localPosition = transform.Find("yingxiong/s5").localPosition;
        }
        starbg.name = "starInstantiate";
        starbg.SetActive(true);
        GameObject star = starbg.transform.Find("xing1").gameObject;
        // One xing1 clone per star, each placed at the position of the xing1, xing2 and following
        // slot markers in the chosen layout; the layout must have at least data.star markers.
        for(int i=0;i<data.star;i++)
        {
            GameObject star2 = Instantiate(star) as GameObject;
            star2.transform.parent = star.transform.parent;
            star2.transform.localScale = new Vector3(1, 1, 1);
            star2.transform.localPosition = starbg.transform.Find("xing" + (i+1)).localPosition;
        }

        Captain cp = PlayerData.GetCaptain(data.id);
        HerosDB db = GameLocalData.GetHerosDBByID(cp.tmpId, data.quality);
        // Qualities 1 to 5 each enable one coloured frame and set its portrait from the hero
        // table; any other quality leaves all frames as they were.
        switch (data.quality)
        {
            case  1:
                transform.Find("yingxiong/baise").gameObject.SetActive(true);
                transform.Find("yingxiong/lanse").gameObject.SetActive(false);
                transform.Find("yingxiong/zise").gameObject.SetActive(false);
                transform.Find("yingxiong/hongse").gameObject.SetActive(false);
                transform.Find("yingxiong/jinse").gameObject.SetActive(false);
                UITool.ChangeSprIcon(transform.Find("yingxiong/baise/yingxiong").GetComponent<UISprite>(), db.Paint);
                break;
            case 2:
                transform.Find("yingxiong/baise").gameObject.SetActive(false);
                transform.Find("yingxiong/lanse").gameObject.SetActive(true);
                transform.Find("yingxiong/zise").gameObject.SetActive(false);
                transform.Find("yingxiong/hongse").gameObject.SetActive(false);
                transform.Find("yingxiong/jinse").gameObject.SetActive(false);
                UITool.ChangeSprIcon(transform.Find("yingxiong/lanse/yingxiong").GetComponent<UISprite>(), db.Paint);
                break;
            case 3:
                transform.Find("yingxiong/baise").gameObject.SetActive(false);
                transform.Find("yingxiong/lanse").gameObject.SetActive(false);
                transform.Find("yingxiong/zise").gameObject.SetActive(true);
                transform.Find("yingxiong/hongse").gameObject.SetActive(false);
                transform.Find("yingxiong/jinse").gameObject.SetActive(false);
                UITool.ChangeSprIcon(transform.Find("yingxiong/zise/yingxiong").GetComponent<UISprite>(), db.Paint);
                break;
            case 4:
                transform.Find("yingxiong/baise").gameObject.SetActive(false);
                transform.Find("yingxiong/lanse").gameObject.SetActive(false);
                transform.Find("yingxiong/zise").gameObject.SetActive(false);
                transform.Find("yingxiong/hongse").gameObject.SetActive(true);
                transform.Find("yingxiong/jinse").gameObject.SetActive(false);
                UITool.ChangeSprIcon(transform.Find("yingxiong/hongse/yingxiong").GetComponent<UISprite>(), db.Paint);
                break;
            case 5:
                transform.Find("yingxiong/baise").gameObject.SetActive(false);
                transform.Find("yingxiong/lanse").gameObject.SetActive(false);
                transform.Find("yingxiong/zise").gameObject.SetActive(false);
                transform.Find("yingxiong/hongse").gameObject.SetActive(false);
                transform.Find("yingxiong/jinse").gameObject.SetActive(true);
                UITool.ChangeSprIcon(transform.Find("yingxiong/jinse/yingxiong").GetComponent<UISprite>(), db.Paint);
                break;
        }
        // CommanderNumber holds a base and a per-level step separated by '|'; for example, "10|2"
        // at level 5 shows 10 + 5 * 2 = 20.
        string[] strs = db.CommanderNumber.Split('|');
        transform.Find("wenzi/sc/ScrollView/wenzizi/zhuihuili").GetComponent<UILabel>().text = GameLocalData.GetLocalText("CommanderNumber") + ":" + (int.Parse(strs[0]) + data.lv * int.Parse(strs[1]));
        //清除旧的技能对象
        for(int i=0;i<m_SkillObjList.Count;i++)
        {
            Destroy(m_SkillObjList[i]);
        }
        m_SkillObjList.Clear();
        // jineng1 is the template for type-0 skills and jineng5 for all others. Each column has
        // its own counter and spacing, the latter measured from jineng2 and jineng6, so the two
        // columns stack independently.
        GameObject jineng1 = transform.Find("wenzi/sc/ScrollView/jineng1").gameObject;
        jineng1.SetActive(false);
        float deltay1 = transform.Find("wenzi/sc/ScrollView/jineng2").localPosition.y - jineng1.transform.localPosition.y;
        GameObject jineng2 = transform.Find("wenzi/sc/ScrollView/jineng5").gameObject;
        jineng2.SetActive(false);
        float deltay2 = transform.Find("wenzi/sc/ScrollView/jineng6").localPosition.y - jineng2.transform.localPosition.y;
        int num1 = 0;
        int num2 = 0;
        for(int i=0;i<data.skillList.Count;i++)
        {
            GameObject jineng = null;
            if(data.skillList[i].type == 0)
            {
                jineng = Instantiate(jineng1) as GameObject;
                jineng.transform.parent = jineng1.transform.parent;
                jineng.transform.localScale = new Vector3(1, 1, 1);
                jineng.transform.localPosition = jineng1.transform.localPosition + new Vector3(0, num1 * deltay1);
                num1++;
            }
            else
            {
                jineng = Instantiate(jineng2) as GameObject;
                jineng.transform.parent = jineng2.transform.parent;
                jineng.transform.localScale = new Vector3(1, 1, 1);
                jineng.transform.localPosition = jineng2.transform.localPosition + new Vector3(0, num2 * deltay2);
                num2++;
                // Raises the depth of the use button parts by one, drawing them above the rest of
                // the cloned row.
                jineng.transform.Find("shiyong/hui/Background").GetComponent<UIWidget>().depth += 1;
                jineng.transform.Find("shiyong/jinru").GetComponent<UIWidget>().depth += 1;
                UIEventListener.Get(jineng.transform.Find("shiyong/hui").gameObject, "m_useskills").onClick = delegate(GameObject __obj)
                {
                    // The use button sits two levels below the row, whose name SetSkillObj sets to
                    // "cpIndex|skillIndex". The handler maps back to the captain and skill through
                    // that name, not through the loop variables.
                    string[] nametemp = __obj.transform.parent.parent.name.Split('|');
                    StartCoroutine(NetCmd.UseSkill(m_Data.cpList[int.Parse(nametemp[0])].id, m_Data.cpList[int.Parse(nametemp[0])].skillList[int.Parse(nametemp[1])].skillid,delegate{
                                UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("useskill"));
                    
                
                    }));
                };
            }
            // The row's own collider is turned off; the icon gets a collider of its own below, so
            // icon clicks open the skill detail.
            jineng.GetComponent<BoxCollider>().enabled = false;
            jineng.SetActive(true);
            m_SkillObjList.Add(jineng);
            SetSkillObj(jineng, data.skillList[i], i, cpIndex);

            UITool.AddBoxCollider(jineng.transform.Find("jinengicon"));
            // Rebuilds the captain and skill from the row name and opens the detail popup with
            // name, level and both table descriptions for that skill level.
            UIEventListener.Get(jineng.transform.Find("jinengicon").gameObject).onClick = delegate(GameObject __obj)
            {
                string[] nametemp = __obj.transform.parent.name.Split('|');
                SkillDB tempdb = GameLocalData.GetSkillDBBySkillID(m_Data.cpList[int.Parse(nametemp[0])].skillList[int.Parse(nametemp[1])].skillid, m_Data.cpList[int.Parse(nametemp[0])].skillList[int.Parse(nametemp[1])].lv);
                UI_CaptianSkillDetail.Create(m_Data.cpList[int.Parse(nametemp[0])].skillList[int.Parse(nametemp[1])].name + " Lv." + m_Data.cpList[int.Parse(nametemp[0])].skillList[int.Parse(nametemp[1])].lv, tempdb.Desc1, tempdb.Desc2);
            };            
        }
    }
    /// <summary>
    /// Names the row "cpIndex|index" so click handlers can find the data again; index is the
    /// position in the captain's full skill list, not in its column. For a skill of type 1 whose
    /// table UseType is 1, the use button is hidden.
    /// </summary>
    void SetSkillObj(GameObject obj,CpSkillData data,int index,int cpIndex)
    {
        obj.name = cpIndex + "|" + index.ToString();
        if(data.type == 1)
        {
            SkillDB db = GameLocalData.GetSkillDBBySkillID(data.skillid, data.lv);
            if(db.UseType == 1)
            {
                obj.transform.Find("shiyong").gameObject.SetActive(false);
            }
        }
        UITool.ChangeSprIcon(obj.transform.Find("jinengicon").GetComponent<UISprite>(), data.icon);
        obj.transform.Find("jinengming").GetComponent<UILabel>().text = data.name;
        obj.transform.Find("120").GetComponent<UILabel>().text = "Lv." + data.lv;
    }
}
