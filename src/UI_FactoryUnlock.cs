/*
 * Builds and shows a scrollable panel listing the conditions that must be met before a recipe item
 * can be produced. CreateData reads the main island's resources and walks the item's recipe to
 * fill up to three sections of FactoryUnlockItemData. Create or Crefate load the prefab bundle,
 * make the panel and call Init, which clones a header template and a row template for each section
 * and hands each row to SetObj. Each row's name encodes its section and index, so its click
 * handlers can look the entry up again in m_Data and pass it to gotoFunc, which may jump to a
 * building view before closing the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_FactoryUnlock : MonoBehaviour
{
    /// <summary>
    /// Set in Init; the row click handlers read it to recover the entry behind a clicked slot.
    /// </summary>
    private FactoryUnlockData m_Data;
    /// <summary>
    /// Recorded in Awake from the prefab's scroll view; Crefate passes these two back into Init.
    /// </summary>
    private float m_Scy;
    private float m_ClicpY;

    /// <summary>
    /// Builds a row for the item pid itself: slot 1 holds its first condition, and with a second
    /// condition, slot 3 holds that one and slot 2 holds building 14. Needs at least one condition
    /// string, or indexing cstrlist[0] throws.
    /// </summary>
    public static FactoryUnlockItemData createUnlockItemData1(long iid, int pid)
    {
        List<string> cstrlist = GameLocalData.GetConditionByPId(iid, pid);
        PartRecipeDB partDB = GameLocalData.GetPartRecipeDBByID(pid);
        FactoryUnlockItemData fuid = new FactoryUnlockItemData();

        // Each condition string is "description|type,id,level". For example "X|1,7,3" gives
        // description X, type 1, id 7, level 3; a missing part or a non-integer makes Split
        // indexing or int.Parse throw.
        string[] cstr1 = cstrlist[0].Split('|');
        string[] tcon1 = cstr1[1].Split(',');
        int ttype1 = int.Parse(tcon1[0]);
        int tid1 = int.Parse(tcon1[1]);
        int tlv1 = int.Parse(tcon1[2]);
        // Type 1 takes the icon from the building table and type 2 from the technology table; any
        // other type leaves icon1 at 0.
        if (ttype1 == 1)
        {
            BuildingDB db1 = GameLocalData.GetBuildingDBByBIDLv(tid1, tlv1);
            fuid.icon1 = db1.Icon;
        }
        else if (ttype1 == 2)
        {
            TechnologyDB db1 = GameLocalData.GetTechnologyDBByTIDLV(tid1, tlv1);
            fuid.icon1 = db1.Icon;
        }
        fuid.id1 = tid1;
        fuid.des1 = cstr1[0];
        fuid.lv1 = tlv1;
        BuildingInfo tbinfo = PlayerData.GetBuildingInfoByTid(iid,fuid.id1);
        // Only type 2 reads the science record, so the check below compares science level for type
        // 2 and building level for every other type.
        ScienceInfo tsinfo1 = ttype1 == 2 ? PlayerData.GetScienceInfoByTid(iid,fuid.id1) : null;
        // A missing record or a level below the requirement marks the slot 2 (shown red by
        // SetObj), otherwise 3 (shown green).
        if (ttype1 == 2 ? (tsinfo1 == null || tsinfo1.level < fuid.lv1) : (tbinfo == null || tbinfo.level < fuid.lv1))
        {
            fuid.unlock1 = 2;
        }
        else
        {
            fuid.unlock1 = 3;
        }
        fuid.type1 = ttype1;

        // With a single condition, slots 2 and 3 keep icon 0, and SetObj hides both.
        if (cstrlist.Count > 1)
        {
            string[] cstr3 = cstrlist[1].Split('|');
            tcon1 = cstr3[1].Split(',');
            ttype1 = int.Parse(tcon1[0]);
            tid1 = int.Parse(tcon1[1]);
            tlv1 = int.Parse(tcon1[2]);
            if (ttype1 == 1)
            {
                BuildingDB db1 = GameLocalData.GetBuildingDBByBIDLv(tid1, tlv1);
                fuid.icon3 = db1.Icon;
            }
            else if (ttype1 == 2)
            {
                TechnologyDB db1 = GameLocalData.GetTechnologyDBByTIDLV(tid1, tlv1);
                fuid.icon3 = db1.Icon;
            }
            fuid.id3 = tid1;
            fuid.des3 = cstr3[0];
            fuid.lv3 = tlv1;
            ScienceInfo tsinfo = PlayerData.GetScienceInfoByTid(iid,fuid.id3);
            if (tsinfo == null || tsinfo.level < fuid.lv3)
            {
                fuid.unlock3 = 2;
            }
            else
            {
                fuid.unlock3 = 3;
            }
            fuid.type3 = ttype1;

            fuid.id2 = 14;
            // Slot 2's level is not parsed from a condition string but comes from
            // GetMaxResearchLvByPid for this pid.
            fuid.lv2 = GameLocalData.GetMaxResearchLvByPid(pid);
            BuildingDB db2 = GameLocalData.GetBuildingDBByBIDLv(fuid.id2,fuid.lv2);
            fuid.type2 = 1;
            fuid.icon2 = db2.Icon;
            tbinfo = PlayerData.GetBuildingInfoByTid(iid,fuid.id2);
            if (tbinfo == null || tbinfo.level < fuid.lv2)
            {
                fuid.unlock2 = 2;
            }
            else
            {
                fuid.unlock2 = 3;
            }
            // Built from the localized building name, e.g. lv2 = 4 gives "<name> Lv.4".
            fuid.des2 = GameLocalData.GetLocalText(db2.name) + " Lv." + fuid.lv2;
        }
        return fuid;
    }

    /// <summary>
    /// Same parsing as createUnlockItemData1 but shifted by one slot: slot 1 shows the part pid
    /// itself, slot 2 its first condition and slot 3 its second. No building-14 slot is added here.
    /// </summary>
    public static FactoryUnlockItemData createUnlockItemData2(long iid, int pid)
    {
        List<string> cstrlist = GameLocalData.GetConditionByPId(iid, pid);
        PartRecipeDB partDB = GameLocalData.GetPartRecipeDBByID(pid);
        FactoryUnlockItemData fuid = new FactoryUnlockItemData();

        fuid.id1 = pid;
        // type1 = 0 makes SetObj attach no click handler to slot 1, and unlock1 = 1 matches
        // neither colour branch there, so the label keeps its prefab colour.
        fuid.type1 = 0;
        fuid.icon1 = partDB.Icon;
        fuid.unlock1 = 1;
        fuid.des1 = GameLocalData.GetLocalText(partDB.Name);
        string[] cstr1 = cstrlist[0].Split('|');
        string[] tcon1 = cstr1[1].Split(',');
        int ttype1 = int.Parse(tcon1[0]);
        int tid1 = int.Parse(tcon1[1]);
        int tlv1 = int.Parse(tcon1[2]);
        if (ttype1 == 1)
        {
            BuildingDB db1 = GameLocalData.GetBuildingDBByBIDLv(tid1, tlv1);
            fuid.icon2 = db1.Icon;
        }
        else if (ttype1 == 2)
        {
            TechnologyDB db1 = GameLocalData.GetTechnologyDBByTIDLV(tid1, tlv1);
            fuid.icon2 = db1.Icon;
        }
        fuid.id2 = tid1;
        fuid.des2 = cstr1[0];
        fuid.lv2 = tlv1;
        BuildingInfo tbinfo = PlayerData.GetBuildingInfoByTid(iid,fuid.id2);
        // As in createUnlockItemData1, type 2 is checked against science level and every other
        // type against building level; a missing record counts as not met.
        ScienceInfo tsinfo2 = ttype1 == 2 ? PlayerData.GetScienceInfoByTid(iid,fuid.id2) : null;
        if (ttype1 == 2 ? (tsinfo2 == null || tsinfo2.level < fuid.lv2) : (tbinfo == null || tbinfo.level < fuid.lv2))
        {
            fuid.unlock2 = 2;
        }
        else
        {
            fuid.unlock2 = 3;
        }
        fuid.type2 = ttype1;

        if (cstrlist.Count > 1)
        {
            string[] cstr3 = cstrlist[1].Split('|');
            tcon1 = cstr3[1].Split(',');
            ttype1 = int.Parse(tcon1[0]);
            tid1 = int.Parse(tcon1[1]);
            tlv1 = int.Parse(tcon1[2]);
            if (ttype1 == 1)
            {
                BuildingDB db1 = GameLocalData.GetBuildingDBByBIDLv(tid1, tlv1);
                fuid.icon3 = db1.Icon;
            }
            else if (ttype1 == 2)
            {
                TechnologyDB db1 = GameLocalData.GetTechnologyDBByTIDLV(tid1, tlv1);
                fuid.icon3 = db1.Icon;
            }
            fuid.id3 = tid1;
            fuid.des3 = cstr3[0];
            fuid.lv3 = tlv1;
            ScienceInfo tsinfo = PlayerData.GetScienceInfoByTid(iid,fuid.id3);
            if (tsinfo == null || tsinfo.level < fuid.lv3)
            {
                fuid.unlock3 = 2;
            }
            else
            {
                fuid.unlock3 = 3;
            }
            fuid.type3 = ttype1;
        }
        return fuid;
    }

    /// <summary>
    /// Collects everything the panel shows for item pid: a snapshot of the main island's resources
    /// plus up to three sections keyed 1, 2 and 3. The type chooses where the item starts: type 3
    /// fills only section 3, type 2 fills 2 and 3, type 1 fills all three; any other type leaves
    /// unlockDict empty.
    /// </summary>
    public static FactoryUnlockData CreateData(int type, int pid, string name)
    {
        // All resource counts and unlock checks below use the island at PlayerData.MainLandIndex.
        long iid = PlayerData.IslandList[PlayerData.MainLandIndex].id;
        FactoryUnlockData fud = new FactoryUnlockData();
        fud.oreCnt = PlayerData.GetIslandOre(iid);
        fud.oreCntMax = PlayerData.GetOreMaxNum(iid);
        fud.gasCnt = PlayerData.GetIslandGas(iid);
        fud.gasCntMax = PlayerData.GetGasMaxNum(iid);
        fud.oilCnt = PlayerData.GetIslandOil(iid);
        fud.oilCntMax = PlayerData.GetOilMaxNum(iid);
        fud.popCntMax = PlayerData.GetPeopleAll(iid);
        fud.popCnt = PlayerData.GetIslandPop(iid);
        fud.diamond = (int)PlayerData.RoleInfo.diamond;
        fud.name = name;
        fud.type = type;
        fud.pid= pid;
        // Type 3 is one section holding only the item's own row.
        if (type == 3)
        {
            fud.unlockDict.Add(3, new List<FactoryUnlockItemData>());
            fud.unlockDict[3].Add(createUnlockItemData1(iid, pid));
        }
        else if (type == 2)
        {
            // Type 2: the item goes in section 2 and the recipe's parts that are still locked go
            // in section 3.
            fud.unlockDict.Add(2, new List<FactoryUnlockItemData>());
            fud.unlockDict[2].Add(createUnlockItemData1(iid, pid));

            PartRecipeDB db = GameLocalData.GetPartRecipeDBByID(pid);
            // Recipe is a comma-separated list whose entries start with a part id before '|'. Key
            // 3 is added here even if every part is then skipped; Init shows no section for an
            // empty list.
            if (db.Recipe != string.Empty)
            {
                fud.unlockDict.Add(3, new List<FactoryUnlockItemData>());
                string[] cpidstr = db.Recipe.Split(',');
                for (int i = 0; i < cpidstr.Length; i++)
                {
                    string[] cpid = cpidstr[i].Split('|');
                    // Parts whose condition is already met are left out of the list.
                    if (GameLocalData.GetIsUnlockConditionByPId(iid,int.Parse(cpid[0])))
                    {
                        continue;
                    }
                    fud.unlockDict[3].Add(createUnlockItemData2(iid, int.Parse(cpid[0])));
                }
            }
        }
        else if (type == 1)
        {
            // Type 1 spans three levels: the item in section 1, its locked direct parts in section
            // 2, and the locked parts of those parts in section 3.
            fud.unlockDict.Add(1, new List<FactoryUnlockItemData>());
            fud.unlockDict[1].Add(createUnlockItemData1(iid, pid));

            PartRecipeDB db = GameLocalData.GetPartRecipeDBByID(pid);
            if (db.Recipe != string.Empty)
            {
                fud.unlockDict.Add(2, new List<FactoryUnlockItemData>());
                string[] cpidstr = db.Recipe.Split(',');
                for (int i = 0; i < cpidstr.Length; i++)
                {
                    string[] cpid = cpidstr[i].Split('|');
                    if (GameLocalData.GetIsUnlockConditionByPId(iid,int.Parse(cpid[0])))
                    {
                        continue;
                    }
                    fud.unlockDict[2].Add(createUnlockItemData2(iid, int.Parse(cpid[0])));

                    PartRecipeDB db2 = GameLocalData.GetPartRecipeDBByID(int.Parse(cpid[0]));
                    if (db2.Recipe != string.Empty)
                    {
                        // Key 3 is created only when the first direct part with a recipe is found,
                        // so it can be absent; Init checks ContainsKey before reading it.
                        if (!fud.unlockDict.ContainsKey(3))
                        {
                            fud.unlockDict.Add(3, new List<FactoryUnlockItemData>());
                        }
                        string[] cpidstr2 = db2.Recipe.Split(',');
                        for (int j = 0; j < cpidstr2.Length; j++)
                        {
                            string[] cpid2 = cpidstr2[j].Split('|');
                            if (GameLocalData.GetIsUnlockConditionByPId(iid,int.Parse(cpid2[0])))
                            {
                                continue;
                            }
                            // Section 3 is searched by id1, which createUnlockItemData2 sets to
                            // the part id, so a sub-part needed by two direct parts appears once.
                            bool hasdata = false;
                            for (int m = 0; m < fud.unlockDict[3].Count; m++)
                            {
                                if (fud.unlockDict[3][m].id1 == int.Parse(cpid2[0]))
                                {
                                    hasdata = true;
                                    break;
                                }
                            }
                            if (!hasdata)
                            {
                                fud.unlockDict[3].Add(createUnlockItemData2(iid, int.Parse(cpid2[0])));
                            }
                        }
                    }
                }
            }
        }
        return fud;
    }

    /// <summary>
    /// Waits one frame, then applies UIFactory.SetDepth; Awake runs it for the panel and Init again
    /// for the scroll view.
    /// </summary>
    IEnumerator SetDepth(GameObject obj)
    {
        yield return null;
        UIFactory.SetDepth(obj);
    }

    /// <summary>
    /// Loads the panel's resource bundle through a coroutine on the shared CoroutineHost and, once
    /// loaded, creates the panel and puts a 0.7 gray shade behind it.
    /// </summary>
    public static void Crefate(int type, int pid, string name)
    {
        CoroutineHost ch = CoroutineHost.GetCoroutineHost();
        List<string> strlist = new List<string>();
        strlist.Add(UIFactory.GetResPath<UI_FactoryUnlock>());
        ch.StartCoroutine(ResourceMgr.LoadResBundle(strlist, delegate()
        {
            UI_FactoryUnlock ui = UIFactory.CreateGetUI<UI_FactoryUnlock>();
            // Passes the panel's own m_Scy and m_ClicpY; if Awake has already filled them, Init
            // moves the scroll view by zero and keeps its prefab clip offset.
            ui.Init(UI_FactoryUnlock.CreateData(type,pid,name),ui.m_Scy,ui.m_ClicpY);
            UIFactory.GrayShade(-1,ui.gameObject, 0.7f);
        }));
    }

    /// <summary>
    /// Same as Crefate except that the caller supplies the scroll view's y and clip offset y, and
    /// no gray shade is added.
    /// </summary>
    public static void Create(int type, int pid, string name,float scy,float clipy)
    {
        CoroutineHost ch = CoroutineHost.GetCoroutineHost();
        List<string> strlist = new List<string>();
        strlist.Add(UIFactory.GetResPath<UI_FactoryUnlock>());
        ch.StartCoroutine(ResourceMgr.LoadResBundle(strlist, delegate()
        {
            UI_FactoryUnlock ui = UIFactory.CreateGetUI<UI_FactoryUnlock>();
            ui.Init(UI_FactoryUnlock.CreateData(type, pid, name), scy, clipy);
        }));
    }

    void Awake()
    {
        // Registers the close button and hides the templates used only for measuring spacing; the
        // scroll view's start values are read here before Init can move it.
        StartCoroutine(SetDepth(this.gameObject));
        transform.Find("sc/ScrollView/2hang").gameObject.SetActive(false);
        transform.Find("sc/ScrollView/tab2").gameObject.SetActive(false);
        // tab3 stays active; only its collider is turned off.
        transform.Find("sc/ScrollView/tab3").GetComponent<BoxCollider>().enabled = false;

        m_Scy = transform.Find("sc/ScrollView").localPosition.y;
        m_ClicpY = transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset.y;

        // The close button destroys this panel without going through gotoFunc.
        UIEventListener.Get(transform.Find("guanbii").gameObject).onClick = delegate(GameObject _obj)
        {
            UIFactory.DestroyUI<UI_FactoryUnlock>();
        };
    }

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Places the scroll view, then lays out the sections top to bottom in key order 1, 2, 3 by
    /// cloning templates. Each section's clones are positioned from a running y, starty.
    /// </summary>
    void Init(FactoryUnlockData data,float scy,float clipy)
    {
        m_Data = data;
        StartCoroutine(SetDepth(transform.Find("sc/ScrollView").gameObject));
        // Adds the difference to the current y, so y ends at exactly scy while x and z stay
        // unchanged.
        transform.Find("sc/ScrollView").localPosition += new Vector3(0, scy - transform.Find("sc/ScrollView").localPosition.y, 0);
        transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset = new Vector2(transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset.x, clipy);
        transform.Find("biaoti").GetComponent<UILabel>().text = data.name;
        // starty starts at the header template's y and advances by gaps measured between template
        // objects.
        float starty = transform.Find("sc/ScrollView/tab").localPosition.y;
        GameObject temp1 = transform.Find("sc/ScrollView/1hang").gameObject;
        if (temp1.GetComponent<BoxCollider>()!=null)
	    {
            temp1.GetComponent<BoxCollider>().enabled = false;
	    }
        // Both templates stay hidden; only the clones made below are activated.
        temp1.SetActive(false);
        GameObject temp2 = transform.Find("sc/ScrollView/tab").gameObject;
        temp2.SetActive(false);
        // Gap between rows (distanceh2), header to first row (distanceh4) and last row to next
        // header (distanceh5). For example, with tab at 0, 1hang at -60, 2hang at -160 and tab2 at
        // -140: header at 0, rows at -60 and -160, next header at -160 + -80 = -240.
        float distanceh2 = transform.Find("sc/ScrollView/2hang").localPosition.y - transform.Find("sc/ScrollView/1hang").localPosition.y;
        float distanceh4 = transform.Find("sc/ScrollView/1hang").localPosition.y - transform.Find("sc/ScrollView/tab").localPosition.y;
        float distanceh5 = transform.Find("sc/ScrollView/tab2").localPosition.y - transform.Find("sc/ScrollView/1hang").localPosition.y;
        if (data.unlockDict.ContainsKey(1) && data.unlockDict[1].Count > 0)
        {
            GameObject gtemp = Instantiate(temp2) as GameObject;
            // In Unity, setting transform.parent keeps the world transform, so local scale and
            // position are reset right after.
            gtemp.transform.parent = temp2.transform.parent;
            gtemp.transform.localScale = new Vector3(1, 1, 1);
            gtemp.transform.localPosition = temp2.transform.localPosition;
            // Only y moves to starty; x and z stay those of the template.
            gtemp.transform.localPosition += new Vector3(0, starty - gtemp.transform.localPosition.y, 0);
            gtemp.transform.Find("biaoti1").GetComponent<UILabel>().text = GameLocalData.GetLocalText("shipUnlock");
            gtemp.SetActive(true);
            starty += distanceh4;
            for (int i = 0; i < data.unlockDict[1].Count; i++)
            {
                GameObject gtemp2 = Instantiate(temp1) as GameObject;
                gtemp2.transform.parent = temp1.transform.parent;
                gtemp2.transform.localScale = new Vector3(1, 1, 1);
                gtemp2.transform.localPosition = temp1.transform.localPosition;
                gtemp2.transform.localPosition += new Vector3(0, starty - gtemp2.transform.localPosition.y, 0);
                gtemp2.SetActive(true);
                SetObj(gtemp2, data.unlockDict[1][i],1,i);
                // The row gap is added only between rows; after the last row distanceh5 leads to
                // the next header instead.
                if (i < data.unlockDict[1].Count - 1)
                {
                    starty += distanceh2;
                }
            }
            starty += distanceh5;
        }

        // Each section is drawn only when its key exists with at least one row, so empty sections
        // leave no gap.
        if (data.unlockDict.ContainsKey(2) && data.unlockDict[2].Count > 0)
        {
            GameObject gtemp = Instantiate(temp2) as GameObject;
            gtemp.transform.parent = temp2.transform.parent;
            gtemp.transform.localScale = new Vector3(1, 1, 1);
            gtemp.transform.localPosition = temp2.transform.localPosition;
            gtemp.transform.localPosition += new Vector3(0, starty - gtemp.transform.localPosition.y, 0);
            gtemp.transform.Find("biaoti1").GetComponent<UILabel>().text = GameLocalData.GetLocalText("componentUnlock");
            gtemp.SetActive(true);
            starty += distanceh4;
            for (int i = 0; i < data.unlockDict[2].Count; i++)
            {
                GameObject gtemp2 = Instantiate(temp1) as GameObject;
                gtemp2.transform.parent = temp1.transform.parent;
                gtemp2.transform.localScale = new Vector3(1, 1, 1);
                gtemp2.transform.localPosition = temp1.transform.localPosition;
                gtemp2.transform.localPosition += new Vector3(0, starty - gtemp2.transform.localPosition.y, 0);
                gtemp2.SetActive(true);
                SetObj(gtemp2, data.unlockDict[2][i],2,i);
                if (i < data.unlockDict[2].Count - 1)
                {
                    starty += distanceh2;
                }
            }
            starty += distanceh5;
        }

        if (data.unlockDict.ContainsKey(3) && data.unlockDict[3].Count > 0)
        {
            GameObject gtemp = Instantiate(temp2) as GameObject;
            gtemp.transform.parent = temp2.transform.parent;
            gtemp.transform.localScale = new Vector3(1, 1, 1);
            gtemp.transform.localPosition = temp2.transform.localPosition;
            gtemp.transform.localPosition += new Vector3(0, starty - gtemp.transform.localPosition.y, 0);
            gtemp.transform.Find("biaoti1").GetComponent<UILabel>().text = GameLocalData.GetLocalText("goodsUnlock");
            gtemp.SetActive(true);
            starty += distanceh4;
            for (int i = 0; i < data.unlockDict[3].Count; i++)
            {
                GameObject gtemp2 = Instantiate(temp1) as GameObject;
                gtemp2.transform.parent = temp1.transform.parent;
                gtemp2.transform.localScale = new Vector3(1, 1, 1);
                gtemp2.transform.localPosition = temp1.transform.localPosition;
                gtemp2.transform.localPosition += new Vector3(0, starty - gtemp2.transform.localPosition.y, 0);
                gtemp2.SetActive(true);
                SetObj(gtemp2, data.unlockDict[3][i], 3, i);
                if (i < data.unlockDict[3].Count - 1)
                {
                    starty += distanceh2;
                }
            }
            starty += distanceh5;
        }
    }

    /// <summary>
    /// Writes each resource label and scales its bar in x by count over max, clamped to 1. For
    /// example, ore 300 with max 1200 gives 0.25, and ore 1500 with max 1200 gives 1.
    /// </summary>
    void refreshRes(long ore, long oreMax, long gas, long gasMax, long oil, long oilMax, int pop, int popMax, int diamond)
    {
        transform.Find("toubu/kuangshi/ks_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(ore);
        if (ore > oreMax)
        {
            transform.Find("toubu/kuangshi/ziyuan_di_jindutiao1").localScale = new Vector3(1, 1, 1);
        }
        else
        {
            transform.Find("toubu/kuangshi/ziyuan_di_jindutiao1").localScale = new Vector3((float)ore / (float)oreMax, 1, 1);
        }
        transform.Find("toubu/qiti/qt_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(gas);
        if (gas > gasMax)
        {
            transform.Find("toubu/qiti/ziyuan_di_jindutiao2").localScale = new Vector3(1, 1, 1);
        }
        else
        {
            transform.Find("toubu/qiti/ziyuan_di_jindutiao2").localScale = new Vector3((float)gas / (float)gasMax, 1, 1);
        }
        transform.Find("toubu/shiyou/sy_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(oil);
        if (oil > oilMax)
        {
            transform.Find("toubu/shiyou/ziyuan_di_jindutiao3").localScale = new Vector3(1, 1, 1);
        }
        else
        {
            transform.Find("toubu/shiyou/ziyuan_di_jindutiao3").localScale = new Vector3((float)oil / (float)oilMax, 1, 1);
        }
        transform.Find("toubu/renkou/renkou1").GetComponent<UILabel>().text = pop + "/" + popMax;
        if (pop > popMax)
        {
            transform.Find("toubu/renkou/di_jindutiao2").localScale = new Vector3(1, 1, 1);
        }
        else
        {
            transform.Find("toubu/renkou/di_jindutiao2").localScale = new Vector3((float)pop / (float)popMax, 1, 1);
        }
        transform.Find("toubu/zuanshi/neir1ong1").GetComponent<UILabel>().text = diamond.ToString();
    }

    /// <summary>
    /// Counts SetObj calls across all sections of this panel, so only the first row drawn hides
    /// "di03".
    /// </summary>
    int mindex = 0;
    void SetObj(GameObject obj, FactoryUnlockItemData data, int type, int index)
    {
        if (mindex <= 0)
        {
            obj.transform.Find("di03").gameObject.SetActive(false);
        }
        mindex++;
        // Name encodes section and index as type * 100 + index, e.g. section 2 row 5 gives "205".
        // The click handlers decode it with / 100 and % 100, which holds only while a section has
        // fewer than 100 rows.
        obj.name = (type * 100 + index).ToString();
        UITool.AddBoxCollider(obj.transform.Find("1"));
        UITool.AddBoxCollider(obj.transform.Find("2"));
        UITool.AddBoxCollider(obj.transform.Find("3"));
        UITool.ChangeSprIcon(obj.transform.Find("1/11/icon").GetComponent<UISprite>(), data.icon1);
        obj.transform.Find("1/name").GetComponent<UILabel>().text = data.des1;
        if (data.unlock1 == 3)
        {
            obj.transform.Find("1/name").GetComponent<UILabel>().color = new Color(0, 1, 0);
        }
        else if (data.unlock1 == 2)
        {
            obj.transform.Find("1/name").GetComponent<UILabel>().color = new Color(1, 0, 0);
        }
        // An icon greater than 0 marks a filled slot; slots left at 0 by the factories are hidden.
        if (data.icon2 > 0)
        {
            UITool.ChangeSprIcon(obj.transform.Find("2/icon").GetComponent<UISprite>(), data.icon2);
            obj.transform.Find("2/name").GetComponent<UILabel>().text = data.des2;
            if (data.unlock2 == 3)
            {
                obj.transform.Find("2/name").GetComponent<UILabel>().color = new Color(0, 1, 0);
            }
            else if (data.unlock2 == 2)
            {
                obj.transform.Find("2/name").GetComponent<UILabel>().color = new Color(1, 0, 0);
            }
        }
        else
        {
            obj.transform.Find("2").gameObject.SetActive(false);
        }
        if (data.icon3 > 0)
        {
            // Slot 3 is set active again explicitly before being filled.
            obj.transform.Find("3").gameObject.SetActive(true);
            UITool.ChangeSprIcon(obj.transform.Find("3/icon").GetComponent<UISprite>(), data.icon3);
            obj.transform.Find("3/name").GetComponent<UILabel>().text = data.des3;
            if (data.unlock3 == 3)
            {
                obj.transform.Find("3/name").GetComponent<UILabel>().color = new Color(0, 1, 0);
            }
            else if (data.unlock3 == 2)
            {
                obj.transform.Find("3/name").GetComponent<UILabel>().color = new Color(1, 0, 0);
            }
        }
        else
        {
            obj.transform.Find("3").gameObject.SetActive(false);
        }

        // Attaching the drag component lets a drag that starts on a slot still scroll the list.
        obj.transform.Find("1").gameObject.AddComponent<UIDragScrollView>().scrollView = transform.Find("sc/ScrollView").GetComponent<UIScrollView>();
        // A part's own slot has type1 = 0, so it gets no click handler.
        if (data.type1 != 0)
        {
            UIEventListener.Get(obj.transform.Find("1").gameObject).onClick = delegate(GameObject clickObj)
            {
                // The handler reads the row name from the clicked slot's parent instead of
                // capturing data, then looks the entry up in m_Data.
                int objname = int.Parse(clickObj.transform.parent.name);
                int type2 = objname / 100;
                int index2 = objname % 100;
                gotoFunc(m_Data.unlockDict[type2][index2].type1, m_Data.unlockDict[type2][index2].id1, m_Data.unlockDict[type2][index2].lv1);
            };
        }

        obj.transform.Find("2").gameObject.AddComponent<UIDragScrollView>().scrollView = transform.Find("sc/ScrollView").GetComponent<UIScrollView>();
        // Slots 2 and 3 get handlers even when they were hidden above.
        UIEventListener.Get(obj.transform.Find("2").gameObject).onClick = delegate(GameObject clickObj)
        {
            int objname = int.Parse(clickObj.transform.parent.name);
            int type2 = objname / 100;
            int index2 = objname % 100;
            gotoFunc(m_Data.unlockDict[type2][index2].type2, m_Data.unlockDict[type2][index2].id2, m_Data.unlockDict[type2][index2].lv2);
        };

        obj.transform.Find("3").gameObject.AddComponent<UIDragScrollView>().scrollView = transform.Find("sc/ScrollView").GetComponent<UIScrollView>();
        UIEventListener.Get(obj.transform.Find("3").gameObject).onClick = delegate(GameObject clickObj)
        {
            int objname = int.Parse(clickObj.transform.parent.name);
            int type2 = objname / 100;
            int index2 = objname % 100;
            gotoFunc(m_Data.unlockDict[type2][index2].type3, m_Data.unlockDict[type2][index2].id3, m_Data.unlockDict[type2][index2].lv3);
        };
    }

    /// <summary>
    /// Sends the panel's type and pid as strings to UI_Factory01's addLastUI and to
    /// UITool.AddLastUI, so both receive the same id list.
    /// </summary>
    void addlastui()
    {
        List<string> idlist = new List<string>();
        idlist.Add(m_Data.type.ToString());
        idlist.Add(m_Data.pid.ToString());

        UI_Factory01 ui = UIFactory.FindUI<UI_Factory01>();
        ui.addLastUI(idlist);

        UITool.AddLastUI<UI_FactoryUnlock>(idlist);
    }

    /// <summary>
    /// Handles a click on a condition slot; only type 1, a building, opens another view, and every
    /// path closes this panel.
    /// </summary>
    void gotoFunc(int type, int id, int lv)
    {
        int frametype = 0;
        switch (type)
        {
            case 1:
                BuildingDB db = GameLocalData.GetBuildingDBByBIDLv(id, lv);
                frametype = UI_Building1.GetFrameBuildType(db);
                // addlastui runs before the bottom bar switches views, while m_Data is still set.
                addlastui();
                // The callback points the building view at the building id, and does nothing if no
                // UI_Building_New is found.
                UIFactory.FindUI<UI_Bottom>().Init(3, delegate()
                {
                    UI_Building_New ui = UIFactory.FindUI<UI_Building_New>();
                    if (ui != null)
                    {
                        ui.PointAt(id);
                    }
                });
                break;
            case 2:
                break;
        }
        // Reached for every type, including 2 and unknown ones, so those clicks only close the
        // panel.
        UIFactory.DestroyUI<UI_FactoryUnlock>();
    }
}
