/*
 * Lists the player's heroes of quality 1 or lower that have a captain record, lets the player pick
 * one as protector and sends that choice to the server. Init filters and sorts the heroes, lays
 * out at most 16 icons in a two-column grid and records which range of list indexes those icons
 * show. Update then rebuilds icons as the scroll view moves, so only that range exists at a time.
 * The selection lives in m_ChooseHero: icon click handlers set it, rebuilt icons read it to redraw
 * their frame, and the confirm handler in Awake submits it.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_Protecter2 : MonoBehaviour {

    /// <summary>
    /// Hidden template that every icon is cloned from.
    /// </summary>
    GameObject m_HObj;
    /// <summary>
    /// Column and row spacing, measured from two reference markers against the template.
    /// </summary>
    float m_Hdx;
    float m_Hdy;
    /// <summary>
    /// Scroll view's local y captured in Awake before any scrolling; Update measures scroll
    /// movement against it.
    /// </summary>
    float m_HScY;
    Vector3 m_HFirstPos;
    /// <summary>
    /// Recycling thresholds, one row spacing before the first row and nine row spacings after it.
    /// </summary>
    float m_HMinY;
    float m_HMaxY;
    /// <summary>
    /// Inclusive range of m_ShowList indexes that the live icons show; it starts at 0..15 and moves
    /// by one per rebuilt icon.
    /// </summary>
    int m_HIndexMin;
    int m_HIndexMax;

    public static void OpenUIProtecter2()
    {
        CoroutineHost ch = CoroutineHost.GetCoroutineHost();
        List<string> resPath = new List<string>();
        resPath.Add(UIFactory.GetResPath<UI_Protecter2>());
        ch.StartCoroutine(ResourceMgr.LoadResBundle(resPath, delegate () {
            UI_Protecter2 ui = UIFactory.CreateGetUI<UI_Protecter2>();
            UIFactory.GrayShade(-1, ui.gameObject, 0.7f);
            ui.Init();
        }));
    }

    /// <summary>
    /// Live icons, at most 16, replaced in place by Update. m_ChooseHero holds the selected captain
    /// id, and 0 or less means none.
    /// </summary>
    List<GameObject> m_yiyongyouList = new List<GameObject>();
    int m_ChooseIndex = -1;
    long m_ChooseHero = -1;

    List<HerosDB> m_ShowList = new List<HerosDB>();
    /// <summary>
    /// Comparison for List.Sort, where a positive result places a after b. When only b's captain is
    /// on the mother island, b comes first. Otherwise heroes order by descending Star, then captain
    /// quality, then level, and a full tie returns 0. Both captains are looked up by hero id and
    /// must exist.
    /// </summary>
    public static int sortHero1(HerosDB a, HerosDB b)
    {
        Captain ca = PlayerData.GetCaptainByTid(a.Id);
        Captain cb = PlayerData.GetCaptainByTid(b.Id);
        if (cb.islandId == PlayerData.GetMotherIslandID() && ca.islandId!= PlayerData.GetMotherIslandID())
        {
            return 1;
        }
        else if (a.Star < b.Star)
        {
            return 1;
        }
        else if (a.Star == b.Star)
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
                else
                {
                    return -1;
                }
            }
            else
            {
                return -1;
            }
        }
        else
        {
            return -1;
        }
    }

    void Init() {
        List<HerosDB> list_hdb = GameLocalData.GetHerosDBList();
        m_ShowList.Clear();
        // Preselects the captain already stationed on an island, or 0 if none, so its icon shows
        // the frame.
        m_ChooseHero = getcurProtecter();
        for (int i = 0; i < list_hdb.Count; i++)
        {
            if (list_hdb[i].Quality <= 1)
            {
                Captain c = PlayerData.GetCaptainByTid(list_hdb[i].Id);
                if (c != null)
                {
                    if (c.islandId > 0)
                    {
                        m_ChooseIndex = i;
                    }
                    m_ShowList.Add(list_hdb[i]);
                }
            }

        }
        if (m_ShowList.Count > 0)
        {
            m_ShowList.Sort(new System.Comparison<HerosDB>(UI_Hero.sortHero1));
        }
        m_HObj = transform.Find("genghuanshz/sc1/ScrollView/icon1").gameObject;
        m_HObj.SetActive(false);

        m_Hdx = transform.Find("genghuanshz/sc1/ScrollView/ckao1").localPosition.x - m_HObj.transform.localPosition.x;
        m_Hdy = transform.Find("genghuanshz/sc1/ScrollView/ckao2").localPosition.y - m_HObj.transform.localPosition.y;
        transform.Find("genghuanshz/sc1/ScrollView/ckao1").gameObject.SetActive(false);
        transform.Find("genghuanshz/sc1/ScrollView/ckao2").gameObject.SetActive(false);

        // With no eligible heroes a placeholder shows and confirm is disabled; Update later ties
        // confirm to whether a hero is chosen.
        transform.Find("genghuanshz/wuchuanzhang").gameObject.SetActive(m_ShowList.Count <= 0);
        transform.Find("genghuanshz/di01/queding").GetComponent<UIButton>().isEnabled = m_ShowList.Count > 0;
        for (int i = 0; i < m_ShowList.Count && i < 16; i++)
        {
            GameObject icon = Instantiate(m_HObj) as GameObject;
            icon.transform.parent = m_HObj.transform.parent;
            icon.transform.localScale = new Vector3(1, 1, 1);
            // Index i goes to column i % 2 and row i / 2. For example, i = 5 sits at offset
            // (m_Hdx, 2 * m_Hdy) from the template.
            icon.transform.localPosition = m_HObj.transform.localPosition + new Vector3(m_Hdx * (i % 2), m_Hdy * (i / 2), 0);
            setYiyongyouObj(icon, m_ShowList[i], i);
            icon.SetActive(true);
            m_yiyongyouList.Add(icon);
        }
        m_HFirstPos = m_HObj.transform.localPosition;
        m_HMinY = m_HObj.transform.localPosition.y - m_Hdy;
        m_HMaxY = m_HObj.transform.localPosition.y + 9 * m_Hdy;
        m_HIndexMin = 0;
        // With fewer than 16 heroes the range still reads 0..15. Update never shifts it, because
        // m_HIndexMax is not below the last index and m_HIndexMin is 0.
        m_HIndexMax = 15;
    }
    /// <summary>
    /// Returns the id of the first captain with an island assignment, or 0.
    /// </summary>
    long getcurProtecter()
    {
        for (int i = 0; i < PlayerData.CaptainList.Count;i++ )
        {
            if (PlayerData.CaptainList[i].islandId > 0)
            {
                return PlayerData.CaptainList[i].id;
            }
        }
        return 0;
    }

    void setYiyongyouObj(GameObject obj, HerosDB 英雄的数据, int index) {
        // The list index is kept in the name so the click handler can recover it.
        obj.name = index.ToString();
        Captain cp = PlayerData.GetCaptainByTid(英雄的数据.Id);
        obj.transform.Find("xuanzhongkuang").gameObject.SetActive(false);
        obj.transform.Find("lv99").gameObject.SetActive(true);
        obj.transform.Find("lv99").GetComponent<UILabel>().text = "LV." + cp.lv;
        obj.transform.Find("shouhuzhong").gameObject.SetActive(cp.islandId > 0);
        //头像图标和质量背景图设置
        UITool.ChangeSprIcon(obj.transform.Find("touxiang/tu").GetComponent<UISprite>(), 英雄的数据.Icon);
        //更改英雄质量边框图片
        UITool.ChangeSmallKuang(obj.transform.Find("touxiang/touxiangkuang").GetComponent<UISprite>(), cp.quality);
        //英雄名称设置
        obj.transform.Find("czmc1").GetComponent<UILabel>().text = GameLocalData.GetLocalText(英雄的数据.Name);
        //星级设置
        for (int i = 1; i < 英雄的数据.Star; i++)
        {
            // A hero with Star n gets n - 1 copies of the first star under xing2..xingn; for
            // example, Star 3 fills xing2 and xing3.
            GameObject star = Instantiate(obj.transform.Find("5xing/xing1").gameObject) as GameObject;
            star.transform.parent = obj.transform.Find("5xing/xing" + (i + 1));
            star.transform.localScale = new Vector3(1, 1, 1);
            star.transform.localPosition = new Vector3(0, 0, 0);
        }
        // Rebuilt icons redraw the frame from m_ChooseHero, so the selection survives recycling.
        if (m_ChooseHero == cp.id)
        {
            obj.transform.Find("xuanzhongkuang").gameObject.SetActive(true);
        }
        // A click clears every frame before showing its own, so only one frame is visible.
        UIEventListener.Get(obj).onClick = delegate (GameObject _obj)
        {
            m_ChooseIndex = int.Parse(_obj.name);
            m_ChooseHero = cp.id;
            setalldown();
            _obj.transform.Find("xuanzhongkuang").gameObject.SetActive(true);
        };
    }
    void setalldown()
    {
        for (int i = 0; i < m_yiyongyouList.Count; i++)
        {
            m_yiyongyouList[i].transform.Find("xuanzhongkuang").gameObject.SetActive(false);
        }
    }
    private void Awake()
    {
        m_HScY = transform.Find("genghuanshz/sc1/ScrollView").localPosition.y;
        UIEventListener.Get(transform.Find("genghuanshz/di01/guanbi").gameObject).onClick = delegate (GameObject _obj)
        {
            UIFactory.DestroyUI<UI_Protecter2>();
        };
        UIEventListener.Get(transform.Find("genghuanshz/di01/queding").gameObject).onClick = delegate (GameObject _obj)
        {
            // Local captain data changes only in the success callback. Every islandId is cleared,
            // then the chosen captain gets the main island id, so at most one captain stays
            // assigned. The open UI_Protecter1 is refreshed before this panel closes.
            StartCoroutine(NetCmd.SetDefWujiang(m_ChooseHero, PlayerData.IslandList[PlayerData.MainLandIndex].id, delegate ()
            {
                for (int i = 0; i < PlayerData.CaptainList.Count; i++) { 
                    PlayerData.CaptainList[i].islandId = 0;
                }
                PlayerData.GetCaptain(m_ChooseHero).islandId = PlayerData.IslandList[PlayerData.MainLandIndex].id;
                UI_Protecter1 UIQiYu1 = UIFactory.FindUI<UI_Protecter1>();
                if (UIQiYu1 != null)
                {
                    UIQiYu1.setProtecterInfo();
                }
                UIFactory.DestroyUI<UI_Protecter2>();
            }));
        };
    }
    // Use this for initialization
    void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        // Confirm is recomputed every frame, so it becomes enabled as soon as any hero is chosen.
        transform.Find("genghuanshz/di01/queding").GetComponent<UIButton>().isEnabled = m_ChooseHero > 0;
        for (int i = 0; i < m_yiyongyouList.Count; i++) {
            Vector3 tempvec = m_yiyongyouList[i].transform.localPosition;
            // An icon that scrolled past the first threshold is destroyed and rebuilt as the entry
            // after the range. For example, with range 0..15 it becomes index 16 at column 0, row
            // 8.
            if (tempvec.y + transform.Find("genghuanshz/sc1/ScrollView").localPosition.y > m_HMinY + m_HScY)
            {
                if (m_HIndexMax < m_ShowList.Count - 1)
                {
                    m_HIndexMin++;
                    m_HIndexMax++;
                    Destroy(m_yiyongyouList[i]);
                    m_yiyongyouList[i] = Instantiate(m_HObj) as GameObject;
                    m_yiyongyouList[i].transform.parent = m_HObj.transform.parent;
                    m_yiyongyouList[i].transform.localScale = new Vector3(1, 1, 1);
                    m_yiyongyouList[i].transform.localPosition = m_HFirstPos + new Vector3(m_Hdx * (m_HIndexMax % 2), m_Hdy * (m_HIndexMax / 2), 0);
                    setYiyongyouObj(m_yiyongyouList[i], m_ShowList[m_HIndexMax], m_HIndexMax);
                    m_yiyongyouList[i].SetActive(true);
                }
            }
            else if(tempvec.y + transform.Find("genghuanshz/sc1/ScrollView").localPosition.y < m_HMaxY+m_HScY)
            {
                if (m_HIndexMin > 0)
                {
                    m_HIndexMin--;
                    m_HIndexMax--;
                    Destroy(m_yiyongyouList[i]);
                    m_yiyongyouList[i] = Instantiate(m_HObj) as GameObject;
                    m_yiyongyouList[i].transform.parent = m_HObj.transform.parent;
                    m_yiyongyouList[i].transform.localScale = new Vector3(1, 1, 1);
                    m_yiyongyouList[i].transform.localPosition = m_HFirstPos + new Vector3(m_Hdx * (m_HIndexMin % 2), m_Hdy * (m_HIndexMin / 2), 0);
                    setYiyongyouObj(m_yiyongyouList[i], m_ShowList[m_HIndexMin], m_HIndexMin);
                    m_yiyongyouList[i].SetActive(true);
                }
            }
        }
	}
}
