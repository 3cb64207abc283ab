/*
 * Shows one spy report as an NGUI window. Create loads the window's asset bundle through a
 * coroutine on the object from CoroutineHost.GetCoroutineHost, and once loading finishes it
 * creates the window and passes the report to Init. Init fills the header labels and up to four
 * resource slots. Then, depending on the spied level lv, it clones hidden template blocks
 * (ziyuan3, ziyuan4, shouhuzhe and ziyuan1) and stacks them downward under ziyuan1, with preObj
 * holding the last block placed. Awake wires the back button to close the window and the delete
 * button to DelSpyReport. DelSpyReport sends the id stored in m_id to NetCmd.DelFightReport, then
 * closes the window and notifies the mail window.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// MonoBehaviour on the window's root. Every lookup uses transform.Find with a path relative to
/// this root, and the result is used directly. If a child is renamed or moved in the prefab, the
/// matching Find returns null and the following .gameObject or GetComponent call throws.
/// </summary>
public class UI_SpyRepoort : MonoBehaviour {

    /// <summary>
    /// Report id passed to Create. Init stores it here, and DelSpyReport sends it as the only id to
    /// delete.
    /// </summary>
    public long m_id;

    /// <summary>
    /// Static entry point that returns before the window exists. Only in the load callback is the
    /// window created and filled, so callers get no instance back and must not look the window up
    /// right after this call.
    /// </summary>
    public static void Create(FightReportDetailInfo data, string name, long id)
    {
        CoroutineHost c = CoroutineHost.GetCoroutineHost();
        List<string> reslist = new List<string>();
        reslist.Add(UIFactory.GetResPath<UI_SpyRepoort>());
        // The delegate captures data, name and id, so they are still available when the bundle
        // finishes loading.
        LoadAssetBundle_Callback callback = delegate()
        {
            UI_SpyRepoort worldUI = UIFactory.CreateGetUI<UI_SpyRepoort>();
            // Init has to run after CreateGetUI, because it reads children of the window that was
            // just created.
            worldUI.Init(data, name, id);
        };
        c.StartCoroutine(ResourceMgr.LoadResBundle(reslist, callback));
    }

	/// <summary>
	/// Only wires the two buttons under anniu and reads no report data, so it does not depend on
	/// Init having run.
	/// </summary>
	void Awake()
    {
        // The back button only destroys the window through UIFactory; the report itself is left
        // untouched.
        UIEventListener.Get(transform.Find("anniu/fanhui").gameObject).onClick = delegate(GameObject _obj)
        {
            UIFactory.DestroyUI<UI_SpyRepoort>();
        };
        // The delete button goes through DelSpyReport, which reads m_id, so it deletes the
        // intended report only after Init has stored the id.
        UIEventListener.Get(transform.Find("anniu/shanchuicon").gameObject).onClick = DelSpyReport;
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Fills the window from the report. The header gets the title, the time formatted by
    /// TimeTools.GetTime2, and the spied player's icon, name and coordinates. After that come the
    /// resource slots, the ziyuan1 block and the level-gated blocks of the region below.
    /// data.spyBean.lv decides how much detail appears. The branches read res, tm1, tm2, us and bds
    /// directly, so each list has to be present whenever its level branch is reached.
    /// </summary>
    void Init(FightReportDetailInfo data, string name,long id)
    {
        m_id = id;
        transform.Find("biaoti").GetComponent<UILabel>().text = name;
        transform.Find("sc/ScrollView/shijian").GetComponent<UILabel>().text = TimeTools.GetTime2(data.time);
        UITool.ChangeSprIcon(transform.Find("sc/ScrollView/touxiang/tu").GetComponent<UISprite>(), data.spyBean.icon);
        // When gname is set it is put in parentheses before the name. For example, gname "ABC" and
        // name "Pilot" give "(ABC) Pilot"; a null or empty gname shows the name alone.
        if (data.spyBean.gname != null && data.spyBean.gname!= string.Empty)
        {
            transform.Find("sc/ScrollView/touxiang/wanjiamc").GetComponent<UILabel>().text = "(" +data.spyBean.gname +") "+ data.spyBean.name;
        }
        else
        {
            transform.Find("sc/ScrollView/touxiang/wanjiamc").GetComponent<UILabel>().text = data.spyBean.name;
        }
        // Coordinates appear as, for example, "X: 120 Y: 45".
        transform.Find("sc/ScrollView/touxiang/zuobiao").GetComponent<UILabel>().text = "X: "+data.spyBean.x+" Y: "+data.spyBean.y;
        // Adds up the vertical space of blocks hidden above ziyuan1. ziyuan1 is later moved up by
        // this amount so no gap is left where they were.
        float height = 0;
        // With no resources the whole ziyuan block is hidden, and its measured widget height is
        // added to height.
        if (data.spyBean.res.Count == 0)
        {
            transform.Find("sc/ScrollView/ziyuan").gameObject.SetActive(false);
            height += NGUIMath.CalculateRelativeWidgetBounds(transform.Find("sc/ScrollView/ziyuan")).size.y;
        }
        else
        {
            // The template has four fixed slots, res1 to res4. Entries past the fourth are not
            // shown, and slots with no entry are hidden; three entries, for example, fill res1 to
            // res3 and hide res4.
            for(int i = 0; i<4;i++)
            {
                if (i < data.spyBean.res.Count)
                {
                    string a = string.Empty;
                    // A value containing "[" is treated as a localization key: both brackets are
                    // removed and the rest is looked up with GetLocalText, so "[key]" shows the
                    // text for "key". Any other value is shown as it is.
                    if (data.spyBean.res[i].value.Contains("["))
                    {
                        a = data.spyBean.res[i].value.Replace("[", string.Empty);
                        a = a.Replace("]", string.Empty);
                        a = GameLocalData.GetLocalText(a);
                    }
                    else
                    {
                        a = data.spyBean.res[i].value;
                    }
                    // The entry's type picks the TypedefDB row that supplies both the slot's name
                    // and its icon.
                    TypedefDB DB = GameLocalData.GetTypedefDBByID(data.spyBean.res[i].type);
                    // Both branches set the same name. They differ only in how the value is
                    // written: lv 3 and above wraps it in parentheses, for example "(1200)", and
                    // lower levels show it bare.
                    if (data.spyBean.lv >= 3)
                    {

                        transform.Find("sc/ScrollView/ziyuan/res" + (i + 1).ToString() + "/restxt").GetComponent<UILabel>().text = GameLocalData.GetLocalText(DB.Name);
                        transform.Find("sc/ScrollView/ziyuan/res" + (i + 1).ToString() + "/restxt99").GetComponent<UILabel>().text = "(" + a + ")";
                    }
                    else
                    {
                        transform.Find("sc/ScrollView/ziyuan/res" + (i + 1).ToString() + "/restxt").GetComponent<UILabel>().text = GameLocalData.GetLocalText(DB.Name);
                        transform.Find("sc/ScrollView/ziyuan/res" + (i + 1).ToString() + "/restxt99").GetComponent<UILabel>().text = a + string.Empty;
                    }
                    UITool.ChangeSprIcon(transform.Find("sc/ScrollView/ziyuan/res" + (i + 1).ToString() + "/icon").GetComponent<UISprite>(), DB.icon);
                }
                else
                {
                    transform.Find("sc/ScrollView/ziyuan/res" + (i + 1).ToString()).gameObject.SetActive(false);
                }
            }
        }
        // ziyuan1 is both a visible block and the anchor for all later layout. The first dynamic
        // block is positioned from it, and it is also cloned as the one-line "None"/"NotClear"
        // message block.
        GameObject ziyuan1 = transform.Find("sc/ScrollView/ziyuan1").gameObject;
        // From lv 3, wz and lj go into shuliang and ljshuliang unchanged. If either is null or
        // empty, the whole block is hidden and its measured height is added to height.
        if (data.spyBean.lv >= 3)
        {
            if (string.IsNullOrEmpty(data.spyBean.wz) || string.IsNullOrEmpty(data.spyBean.lj))
            {
                ziyuan1.SetActive(false);
                height += NGUIMath.CalculateRelativeWidgetBounds(transform.Find("sc/ScrollView/ziyuan1")).size.y;
            }
            else
            {
                transform.Find("sc/ScrollView/ziyuan1/shuliang").GetComponent<UILabel>().text = data.spyBean.wz;
                transform.Find("sc/ScrollView/ziyuan1/ljshuliang").GetComponent<UILabel>().text = data.spyBean.lj;
            }
               
        }else
        {
            // Below lv 3, only bracketed values are shown, after being looked up as localization
            // keys. A value without "[" leaves its label set to the empty string.
            string a = string.Empty;
            if (data.spyBean.wz.Contains("["))
            {
                a = data.spyBean.wz.Replace("[", string.Empty);
                a = a.Replace("]", string.Empty);
                a = GameLocalData.GetLocalText(a);                
            }
            transform.Find("sc/ScrollView/ziyuan1/shuliang").GetComponent<UILabel>().text = a;
            a = string.Empty;
            if (data.spyBean.lj.Contains("["))
            {
                a = data.spyBean.lj.Replace("[", string.Empty);
                a = a.Replace("]", string.Empty);
                a = GameLocalData.GetLocalText(a);
            }
            transform.Find("sc/ScrollView/ziyuan1/ljshuliang").GetComponent<UILabel>().text = a;
        }
        // Moves ziyuan1 up by the height of any hidden blocks; for example, a hidden ziyuan block
        // 80 high adds 80 to its y. Even a hidden ziyuan1 is moved, because later blocks take
        // their position from it.
        ziyuan1.transform.localPosition += new Vector3(0, height, 0);
        
       // Hides the three template blocks so only their clones appear. Each clone is activated
       // explicitly after it has been filled.
       GameObject ziyuan3 = transform.Find("sc/ScrollView/ziyuan3").gameObject;
       ziyuan3.SetActive(false);
       GameObject ziyuan4 = transform.Find("sc/ScrollView/ziyuan4").gameObject;
       ziyuan4.SetActive(false);
      
       GameObject shouhuzhe = transform.Find("sc/ScrollView/shouhuzhe").gameObject;
       shouhuzhe.SetActive(false);
       // Last block placed. While it is null, the next block goes directly under ziyuan1;
       // otherwise it goes under this block.
       GameObject preObj = null;

       #region 战斗分队


       // Level gates: below 4, nothing in this region is shown. 4 adds bds, 6 adds the tm1 list,
       // and 9 opens the tm2 list, though nothing is drawn for tm2 below 24. 12 adds us, 19 adds
       // the guardian and named tm1 entries, and 30 shows teams with full unit lists. Blocks are
       // placed in the order guardian, tm1, tm2, us, bds.
       if (data.spyBean.lv >= 2)
       {
           if (data.spyBean.lv >= 4)
           {
               if (data.spyBean.lv >= 6)
               {
                   //守护者
                   if (data.spyBean.lv >= 19 && data.spyBean.hb != null && data.spyBean.hb.id > 0)
                   {
                       // The guardian block needs lv 19 or more and a hero with id above zero. It
                       // is cloned under ziyuan3's parent, and its scale is reset to 1 because
                       // assigning transform.parent keeps the world scale.
                       GameObject ziyuanShouhuzhetemp = Instantiate(shouhuzhe) as GameObject;
                       ziyuanShouhuzhetemp.transform.parent = ziyuan3.transform.parent;
                       ziyuanShouhuzhetemp.transform.localScale = new Vector3(1, 1, 1);
                       ziyuanShouhuzhetemp.SetActive(true);
                       HerosDB db = GameLocalData.GetHerosDBByID(data.spyBean.hb.id);
                       ziyuanShouhuzhetemp.transform.Find("touxiang/cnt").GetComponent<UILabel>().text = "LV." + data.spyBean.hb.lv;
                       ziyuanShouhuzhetemp.transform.Find("touxiang/chuanzmc").GetComponent<UILabel>().text = GameLocalData.GetLocalText(db.Name);
                       UITool.ChangeSprIcon(ziyuanShouhuzhetemp.transform.Find("touxiang/tu").GetComponent<UISprite>(), db.Icon);
                       GameObject star = null;
                       Transform starTransform = null;
                       // An even Star count uses the s4 star group and an odd one uses s5; the
                       // other group is hidden.
                       if (db.Star % 2 == 0)
                       {
                           ziyuanShouhuzhetemp.transform.Find("touxiang/s4").gameObject.SetActive(true);
                           ziyuanShouhuzhetemp.transform.Find("touxiang/s5").gameObject.SetActive(false);
                           star = ziyuanShouhuzhetemp.transform.Find("touxiang/s4/xing1").gameObject;
                           starTransform = ziyuanShouhuzhetemp.transform.Find("touxiang/s4");
                       }
                       else
                       {
                           ziyuanShouhuzhetemp.transform.Find("touxiang/s4").gameObject.SetActive(false);
                           ziyuanShouhuzhetemp.transform.Find("touxiang/s5").gameObject.SetActive(true);
                           star = ziyuanShouhuzhetemp.transform.Find("touxiang/s5/xing1").gameObject;
                           starTransform = ziyuanShouhuzhetemp.transform.Find("touxiang/s5");
                       }
                       // xing1 is the original star, and each further star is a clone placed on
                       // the prefab marker xing2, xing3 and so on. For example, Star 5 uses s5 and
                       // adds four clones at xing2 to xing5, giving five stars. The group needs
                       // marker children up to xingStar, and a Star of 1 or less adds no clones.
                       for (int v = 1; v < db.Star; v++)
                       {
                           GameObject starTemp = Instantiate(star) as GameObject;
                           starTemp.transform.parent = starTransform;
                           starTemp.transform.localScale = new Vector3(1, 1, 1);
                           starTemp.transform.localPosition = starTransform.Find("xing" + (v + 1)).localPosition;
                       }

                       // The guardian is the first dynamic block, so preObj is always null at this
                       // point. Gap rule: half of ziyuan1's collider height plus half of the new
                       // collider height plus 10. Colliders of 100 and 60 put the block 50 + 30 +
                       // 10 = 90 below ziyuan1.
                       if (preObj == null)
                       {
                           ziyuanShouhuzhetemp.transform.localPosition = ziyuan1.transform.localPosition - new Vector3(0, ziyuan1.GetComponent<BoxCollider>().size.y / 2 + ziyuanShouhuzhetemp.GetComponent<BoxCollider>().size.y / 2 + 10);
                       }
                       else
                       {
                           ziyuanShouhuzhetemp.transform.localPosition = preObj.transform.localPosition - new Vector3(0, NGUIMath.CalculateRelativeWidgetBounds(preObj.transform).size.y - preObj.GetComponent<BoxCollider>().size.y / 2 + ziyuanShouhuzhetemp.GetComponent<BoxCollider>().size.y / 2 + 10);
                       }
                       preObj = ziyuanShouhuzhetemp;
                   }
                   // At lv 30 and above, each tm1 team gets its own row with every unit listed.
                   // The else branch shows teams by name only.
                   if (data.spyBean.lv >= 30)
                   {
                       GameObject ziyuanBudui1 = null;

                       // A fresh copy of ziyuan3 is made for this section. Its "team" child is
                       // hidden and cloned once per team, so the template row itself never shows.
                       if (data.spyBean.tm1.Count > 0)
                       {
                           ziyuanBudui1 = Instantiate(ziyuan3) as GameObject;
                           ziyuanBudui1.transform.parent = ziyuan3.transform.parent;
                           ziyuanBudui1.transform.localScale = new Vector3(1, 1, 1);
                           GameObject team = ziyuanBudui1.transform.Find("team").gameObject;
                           team.SetActive(false);
                           GameObject preteam = null;
                           for (int w = 0; w < data.spyBean.tm1.Count; w++)
                           {
                               GameObject teamLisit = Instantiate(team) as GameObject;
                               teamLisit.transform.parent = team.transform.parent;
                               teamLisit.transform.localScale = new Vector3(1, 1, 1);
                               // Rows stack downward. Each new row sits below the previous one by
                               // that row's measured widget height, so a row with more units
                               // pushes later rows further down.
                               if (preteam == null)
                               {
                                   teamLisit.transform.localPosition = team.transform.localPosition;
                               }
                               else
                               {
                                   teamLisit.transform.localPosition = preteam.transform.localPosition - new Vector3(0, NGUIMath.CalculateRelativeWidgetBounds(preteam.transform).size.y);
                               }
                               teamLisit.SetActive(true);
                               GameObject feij = teamLisit.transform.Find("feiji").gameObject;
                               feij.SetActive(false);
                               teamLisit.transform.Find("feiji2").gameObject.SetActive(false);
                               teamLisit.transform.Find("feiji3").gameObject.SetActive(false);
                               // The grid spacing comes from the template markers. feiji2's x
                               // minus feiji's x gives the column step, and feiji3's y minus
                               // feiji's y gives the row step.
                               float xspace = teamLisit.transform.Find("feiji2").localPosition.x - feij.transform.localPosition.x;
                               float yspace = teamLisit.transform.Find("feiji3").localPosition.y - feij.transform.localPosition.y;
                               int count = 0;
                               // Each element of l1 is one unit type of team w and gets one grid
                               // cell.
                               for (int i = 0; i < data.spyBean.tm1[w].l1.Count; i++)
                               {

                                   GameObject feijitemp = Instantiate(feij) as GameObject;
                                   feijitemp.transform.parent = feij.transform.parent;
                                   feijitemp.transform.localScale = new Vector3(1, 1, 1);
                                   // Two-column grid: index i goes to column i % 2 and row i / 2.
                                   // So i = 0, 1, 2, 3 land at (0,0), (x,0), (0,y) and (x,y).
                                   feijitemp.transform.localPosition = feij.transform.localPosition + new Vector3(i % 2 * xspace, i / 2 * yspace, 0);
                                   feijitemp.SetActive(true);
                                   // Name and icon come from the UnitsDB row for the unit id, with
                                   // the count c appended, for example "Name(12)".
                                   UnitsDB unitsDB = GameLocalData.GetUnitsDBByID(data.spyBean.tm1[w].l1[i].id);
                                   UITool.ChangeSprIcon(feijitemp.transform.Find("feiji1").GetComponent<UISprite>(), unitsDB.Icon);
                                   feijitemp.transform.Find("feijimc").GetComponent<UILabel>().text = GameLocalData.GetLocalText(unitsDB.Name) + "(" + data.spyBean.tm1[w].l1[i].c + ")";
                                   // count adds up the c values of the team's units for the header
                                   // total; units with 10 and 25, for example, give 35.
                                   count += data.spyBean.tm1[w].l1[i].c;
                               }
                               // With a commander hero (cz above zero), the header adds the team
                               // level, hero name and unit total via "teamNum", colored by pz
                               // through SetTextColorByQuailty. Otherwise it shows only the
                               // "FleetName" text and nm.
                               if (data.spyBean.tm1[w].cz > 0)
                               {
                                   HerosDB db = GameLocalData.GetHerosDBByID(data.spyBean.tm1[w].cz);
                                   teamLisit.transform.Find("cdmc").GetComponent<UILabel>().text = GameLocalData.GetLocalText("FleetName") + " " + data.spyBean.tm1[w].nm
                                      + UITool.SetTextColorByQuailty("(LV." + data.spyBean.tm1[w].lv + " " + GameLocalData.GetLocalText(db.Name) + ", " + string.Format(GameLocalData.GetLocalText("teamNum"), count) + ")", data.spyBean.tm1[w].pz);
                               }
                               else
                               {
                                   teamLisit.transform.Find("cdmc").GetComponent<UILabel>().text = GameLocalData.GetLocalText("FleetName") + " " + data.spyBean.tm1[w].nm;
                               }
                               preteam = teamLisit;
                           }
                           // A Top pivot keeps di3's top edge fixed so it grows downward. It is
                           // only ever enlarged, to the content height plus 20: content 345.7 high
                           // against a height of 200 sets (int)345.7 + 20 = 365.
                           ziyuanBudui1.transform.Find("di3").GetComponent<UISprite>().pivot = UIWidget.Pivot.Top;
                           Bounds b = NGUIMath.CalculateRelativeWidgetBounds(ziyuanBudui1.transform);
                           if (b.size.y > ziyuanBudui1.transform.Find("di3").GetComponent<UISprite>().height)
                           {
                               ziyuanBudui1.transform.Find("di3").GetComponent<UISprite>().height = (int)(b.size.y) + 20;
                           }
                       }
                       else
                       {
                           // With no teams in tm1, ziyuan1 is cloned as a one-line block. wuzizl
                           // shows "fightreportspyteam" filled with the "None" text, and the value
                           // labels are hidden.
                           ziyuanBudui1 = Instantiate(ziyuan1) as GameObject;
                           ziyuanBudui1.transform.parent = ziyuan1.transform.parent;
                           ziyuanBudui1.transform.localScale = new Vector3(1, 1, 1);
                           ziyuanBudui1.transform.Find("wuzizl").gameObject.SetActive(true);
                           ziyuanBudui1.transform.Find("wuzizl").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("fightreportspyteam"), GameLocalData.GetLocalText("None"));
                           ziyuanBudui1.transform.Find("shuliang").gameObject.SetActive(false);
                           ziyuanBudui1.transform.Find("ljshuliang").gameObject.SetActive(false);
                           ziyuanBudui1.transform.Find("ljzl").gameObject.SetActive(false);
                       }
                       ziyuanBudui1.SetActive(true);
                       // The lv 30 branch places its block under preObj using only the two
                       // collider heights. A previous collider of 120 and a new one of 60 give 60
                       // + 30 + 10 = 100.
                       if (preObj == null)
                       {
                           ziyuanBudui1.transform.localPosition = ziyuan1.transform.localPosition - new Vector3(0, ziyuan1.GetComponent<BoxCollider>().size.y / 2 + ziyuanBudui1.GetComponent<BoxCollider>().size.y / 2 + 10);
                       }
                       else
                       {
                           ziyuanBudui1.transform.localPosition = preObj.transform.localPosition - new Vector3(0, preObj.GetComponent<BoxCollider>().size.y / 2 + ziyuanBudui1.GetComponent<BoxCollider>().size.y / 2 + 10);
                       }
                       preObj = ziyuanBudui1;
                   }
                   else
                   {
                       GameObject ziyuanBudui1 = null;
                       // From lv 19 to 29, each tm1 team is a single cell showing nm and its c
                       // string. A bracketed c is looked up as a localization key.
                       if (data.spyBean.lv >= 19)
                       {
                           if (data.spyBean.tm1.Count > 0)
                           {
                               // A ziyuan4 copy holds one grid with no per-team rows; here each
                               // cell is a whole team rather than a unit.
                               ziyuanBudui1 = Instantiate(ziyuan4) as GameObject;
                               ziyuanBudui1.transform.parent = ziyuan4.transform.parent;
                               ziyuanBudui1.transform.localScale = new Vector3(1, 1, 1);
                               ziyuanBudui1.transform.Find("feiji2").gameObject.SetActive(false);
                               ziyuanBudui1.transform.Find("feiji3").gameObject.SetActive(false);
                               GameObject feij = ziyuanBudui1.transform.Find("feiji").gameObject;
                               feij.SetActive(false);
                               ziyuanBudui1.transform.Find("feiji2").gameObject.SetActive(false);
                               ziyuanBudui1.transform.Find("feiji3").gameObject.SetActive(false);
                               float xspace = ziyuanBudui1.transform.Find("feiji2").localPosition.x - feij.transform.localPosition.x;
                               float yspace = ziyuanBudui1.transform.Find("feiji3").localPosition.y - feij.transform.localPosition.y;
                               for (int i = 0; i < data.spyBean.tm1.Count; i++)
                               {

                                   GameObject feijitemp = Instantiate(feij) as GameObject;
                                   feijitemp.transform.parent = feij.transform.parent;
                                   feijitemp.transform.localScale = new Vector3(1, 1, 1);
                                   feijitemp.transform.localPosition = feij.transform.localPosition + new Vector3(i % 2 * xspace, i / 2 * yspace, 0);
                                   feijitemp.SetActive(true);
                                   string str = string.Empty;
                                   if (data.spyBean.tm1[i].c.Contains("["))
                                   {
                                       str = data.spyBean.tm1[i].c.Replace("[", string.Empty);
                                       str = str.Replace("]", string.Empty);
                                       str = GameLocalData.GetLocalText(str);
                                   }
                                   else
                                   {
                                       str = data.spyBean.tm1[i].c;
                                   }
                                   // These cells show text only, so the icon sprite feiji1 is
                                   // hidden.
                                   feijitemp.transform.Find("feiji1").gameObject.SetActive(false);
                                   feijitemp.transform.Find("feijimc").GetComponent<UILabel>().text = GameLocalData.GetLocalText("FleetName") + " " + data.spyBean.tm1[i].nm
                                      + "(" + str + ")";
                               }
                               ziyuanBudui1.transform.Find("di3").GetComponent<UISprite>().pivot = UIWidget.Pivot.Top;
                               Bounds b = NGUIMath.CalculateRelativeWidgetBounds(ziyuanBudui1.transform);
                               if (b.size.y > ziyuanBudui1.transform.Find("di3").GetComponent<UISprite>().height)
                               {
                                   ziyuanBudui1.transform.Find("di3").GetComponent<UISprite>().height = (int)(b.size.y) + 20;
                               }
                           }
                           else
                           {
                               ziyuanBudui1 = Instantiate(ziyuan1) as GameObject;
                               ziyuanBudui1.transform.parent = ziyuan1.transform.parent;
                               ziyuanBudui1.transform.localScale = new Vector3(1, 1, 1);
                               ziyuanBudui1.transform.Find("wuzizl").gameObject.SetActive(true);
                               ziyuanBudui1.transform.Find("wuzizl").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("fightreportspyteam"), GameLocalData.GetLocalText("None"));
                               ziyuanBudui1.transform.Find("shuliang").gameObject.SetActive(false);
                               ziyuanBudui1.transform.Find("ljshuliang").gameObject.SetActive(false);
                               ziyuanBudui1.transform.Find("ljzl").gameObject.SetActive(false);
                           }

                       }
                       else
                       {
                           // From lv 6 to 18, the same name list is shown, but a c of exactly "-1"
                           // is replaced by the "NotClear" text. With no teams, the message block
                           // says "NotClear" instead of "None".
                           if (data.spyBean.tm1.Count > 0)
                           {
                               ziyuanBudui1 = Instantiate(ziyuan4) as GameObject;
                               ziyuanBudui1.transform.parent = ziyuan4.transform.parent;
                               ziyuanBudui1.transform.localScale = new Vector3(1, 1, 1);
                               ziyuanBudui1.transform.Find("feiji2").gameObject.SetActive(false);
                               ziyuanBudui1.transform.Find("feiji3").gameObject.SetActive(false);
                               GameObject feij = ziyuanBudui1.transform.Find("feiji").gameObject;
                               feij.SetActive(false);
                               ziyuanBudui1.transform.Find("feiji2").gameObject.SetActive(false);
                               ziyuanBudui1.transform.Find("feiji3").gameObject.SetActive(false);
                               float xspace = ziyuanBudui1.transform.Find("feiji2").localPosition.x - feij.transform.localPosition.x;
                               float yspace = ziyuanBudui1.transform.Find("feiji3").localPosition.y - feij.transform.localPosition.y;
                               for (int i = 0; i < data.spyBean.tm1.Count; i++)
                               {

                                   GameObject feijitemp = Instantiate(feij) as GameObject;
                                   feijitemp.transform.parent = feij.transform.parent;
                                   feijitemp.transform.localScale = new Vector3(1, 1, 1);
                                   feijitemp.transform.localPosition = feij.transform.localPosition + new Vector3(i % 2 * xspace, i / 2 * yspace, 0);
                                   feijitemp.SetActive(true);
                                   string str = string.Empty;
                                   // The bracket test runs first, so "-1" gets special handling
                                   // only when it contains no "[".
                                   if (data.spyBean.tm1[i].c.Contains("["))
                                   {
                                       str = data.spyBean.tm1[i].c.Replace("[", string.Empty);
                                       str = str.Replace("]", string.Empty);
                                       str = GameLocalData.GetLocalText(str);
                                   }
                                   else if (data.spyBean.tm1[i].c != "-1")
                                   {
                                       str = data.spyBean.tm1[i].c;
                                   }
                                   else
                                   {
                                       str = GameLocalData.GetLocalText("NotClear");
                                   }
                                   feijitemp.transform.Find("feiji1").gameObject.SetActive(false);
                                   feijitemp.transform.Find("feijimc").GetComponent<UILabel>().text = GameLocalData.GetLocalText("FleetName") + " " + data.spyBean.tm1[i].nm
                                      + "(" + str + ")";
                               }
                               ziyuanBudui1.transform.Find("di3").GetComponent<UISprite>().pivot = UIWidget.Pivot.Top;
                               Bounds b = NGUIMath.CalculateRelativeWidgetBounds(ziyuanBudui1.transform);
                               if (b.size.y > ziyuanBudui1.transform.Find("di3").GetComponent<UISprite>().height)
                               {
                                   ziyuanBudui1.transform.Find("di3").GetComponent<UISprite>().height = (int)(b.size.y) + 20;
                               }
                           }
                           else
                           {
                               ziyuanBudui1 = Instantiate(ziyuan1) as GameObject;
                               ziyuanBudui1.transform.parent = ziyuan4.transform.parent;
                               ziyuanBudui1.transform.localScale = new Vector3(1, 1, 1);
                               ziyuanBudui1.transform.Find("wuzizl").gameObject.SetActive(true);
                               ziyuanBudui1.transform.Find("wuzizl").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("fightreportspyteam"), GameLocalData.GetLocalText("NotClear"));
                               ziyuanBudui1.transform.Find("shuliang").gameObject.SetActive(false);
                               ziyuanBudui1.transform.Find("ljshuliang").gameObject.SetActive(false);
                               ziyuanBudui1.transform.Find("ljzl").gameObject.SetActive(false);
                           }
                       }
                       ziyuanBudui1.SetActive(true);
                       // Gap rule under preObj: preObj's measured height, minus half its collider,
                       // plus half the new collider, plus 10. Bounds of 300, a previous collider
                       // of 100 and a new one of 60 give 300 - 50 + 30 + 10 = 290 below preObj.
                       if (preObj == null)
                       {
                           ziyuanBudui1.transform.localPosition = ziyuan1.transform.localPosition - new Vector3(0, ziyuan1.GetComponent<BoxCollider>().size.y / 2 + ziyuanBudui1.GetComponent<BoxCollider>().size.y / 2 + 10);
                       }
                       else
                       {
                           ziyuanBudui1.transform.localPosition = preObj.transform.localPosition - new Vector3(0, NGUIMath.CalculateRelativeWidgetBounds(preObj.transform).size.y - preObj.GetComponent<BoxCollider>().size.y / 2 + ziyuanBudui1.GetComponent<BoxCollider>().size.y / 2 + 10);
                       }
                       preObj = ziyuanBudui1;
                   }
               }
               // The tm2 list gets a full per-team view at lv 30 and above, or a name grid at 24
               // to 29. From 9 to 23 this block adds nothing.
               if (data.spyBean.lv >= 9)
               {
                   GameObject ziyuanBudui2 = null;

                   if (data.spyBean.lv >= 30)
                   {
                       if (data.spyBean.tm2.Count > 0)
                       {
                           ziyuanBudui2 = Instantiate(ziyuan3) as GameObject;
                           ziyuanBudui2.transform.parent = ziyuan3.transform.parent;
                           ziyuanBudui2.transform.localScale = new Vector3(1, 1, 1);
                           GameObject team = ziyuanBudui2.transform.Find("team").gameObject;
                           team.SetActive(false);
                           GameObject preteam = null;
                           // The chuandui heading of this ziyuan3 copy is replaced with the
                           // "help_def" text, so this section is labeled differently from the tm1
                           // list.
                           ziyuanBudui2.transform.Find("chuandui").GetComponent<UILabel>().text= GameLocalData.GetLocalText("help_def");
                           for (int w = 0; w < data.spyBean.tm2.Count; w++)
                           {
                               GameObject teamLisit = Instantiate(team) as GameObject;
                               teamLisit.transform.parent = team.transform.parent;
                               teamLisit.transform.localScale = new Vector3(1, 1, 1);
                               if (preteam == null)
                               {
                                   teamLisit.transform.localPosition = team.transform.localPosition;
                               }
                               else
                               {
                                   teamLisit.transform.localPosition = preteam.transform.localPosition - new Vector3(0, NGUIMath.CalculateRelativeWidgetBounds(preteam.transform).size.y);
                               }
                               // preteam is set before the row is filled. That is enough, because
                               // it is measured only when the next row is placed on the next
                               // iteration.
                               preteam = teamLisit;
                               teamLisit.SetActive(true);
                               GameObject feij = teamLisit.transform.Find("feiji").gameObject;
                               feij.SetActive(false);
                               teamLisit.transform.Find("feiji2").gameObject.SetActive(false);
                               teamLisit.transform.Find("feiji3").gameObject.SetActive(false);
                               float xspace = teamLisit.transform.Find("feiji2").localPosition.x - feij.transform.localPosition.x;
                               float yspace = teamLisit.transform.Find("feiji3").localPosition.y - feij.transform.localPosition.y;
                               int count = 0;
                               for (int i = 0; i < data.spyBean.tm2[w].l1.Count; i++)
                               {

                                   GameObject feijitemp = Instantiate(feij) as GameObject;
                                   feijitemp.transform.parent = feij.transform.parent;
                                   feijitemp.transform.localScale = new Vector3(1, 1, 1);
                                   feijitemp.transform.localPosition = feij.transform.localPosition + new Vector3(i % 2 * xspace, i / 2 * yspace, 0);
                                   feijitemp.SetActive(true);
                                   UnitsDB unitsDB = GameLocalData.GetUnitsDBByID(data.spyBean.tm2[w].l1[i].id);
                                   UITool.ChangeSprIcon(feijitemp.transform.Find("feiji1").GetComponent<UISprite>(), unitsDB.Icon);
                                   feijitemp.transform.Find("feijimc").GetComponent<UILabel>().text = GameLocalData.GetLocalText(unitsDB.Name) + "(" + data.spyBean.tm2[w].l1[i].c + ")";
                                   count += data.spyBean.tm2[w].l1[i].c;
                               }
                               if (data.spyBean.tm2[w].cz > 0)
                               {
                                   HerosDB db = GameLocalData.GetHerosDBByID(data.spyBean.tm2[w].cz);
                                   teamLisit.transform.Find("cdmc").GetComponent<UILabel>().text = GameLocalData.GetLocalText("FleetName") + " " + data.spyBean.tm2[w].nm
                                      + UITool.SetTextColorByQuailty("(LV." + data.spyBean.tm2[w].lv + " " + GameLocalData.GetLocalText(db.Name) + ", " + string.Format(GameLocalData.GetLocalText("teamNum"), count) + ")", data.spyBean.tm2[w].pz);
                               }
                               else
                               {
                                   teamLisit.transform.Find("cdmc").GetComponent<UILabel>().text = GameLocalData.GetLocalText("FleetName") + " " + data.spyBean.tm2[w].nm;
                               }

                           }
                           ziyuanBudui2.SetActive(true);
                           if (preObj == null)
                           {
                               ziyuanBudui2.transform.localPosition = ziyuan1.transform.localPosition - new Vector3(0, ziyuan1.GetComponent<BoxCollider>().size.y / 2 + ziyuanBudui2.GetComponent<BoxCollider>().size.y / 2 + 10);
                           }
                           else
                           {
                               ziyuanBudui2.transform.localPosition = preObj.transform.localPosition - new Vector3(0, NGUIMath.CalculateRelativeWidgetBounds(preObj.transform).size.y - preObj.GetComponent<BoxCollider>().size.y / 2 + ziyuanBudui2.GetComponent<BoxCollider>().size.y / 2 + 10);
                           }
                           ziyuanBudui2.transform.Find("di3").GetComponent<UISprite>().pivot = UIWidget.Pivot.Top;
                           Bounds b = NGUIMath.CalculateRelativeWidgetBounds(ziyuanBudui2.transform);
                           if (b.size.y > ziyuanBudui2.transform.Find("di3").GetComponent<UISprite>().height)
                           {
                               ziyuanBudui2.transform.Find("di3").GetComponent<UISprite>().height = (int)(b.size.y) + 20;
                           }
                           preObj = ziyuanBudui2;
                       }
                       else
                       {
                           // At lv 30 and above with an empty tm2, a ziyuan1 clone shows
                           // "fightreportspyxf" filled with the "None" text.
                           ziyuanBudui2 = Instantiate(ziyuan1) as GameObject;
                           ziyuanBudui2.transform.parent = ziyuan4.transform.parent;
                           ziyuanBudui2.transform.localScale = new Vector3(1, 1, 1);
                           ziyuanBudui2.transform.Find("wuzizl").gameObject.SetActive(true);
                           ziyuanBudui2.transform.Find("wuzizl").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("fightreportspyxf"), GameLocalData.GetLocalText("None"));
                           ziyuanBudui2.transform.Find("shuliang").gameObject.SetActive(false);
                           ziyuanBudui2.transform.Find("ljshuliang").gameObject.SetActive(false);
                           ziyuanBudui2.transform.Find("ljzl").gameObject.SetActive(false);
                           ziyuanBudui2.SetActive(true);
                           if (preObj == null)
                           {
                               ziyuanBudui2.transform.localPosition = ziyuan1.transform.localPosition - new Vector3(0, ziyuan1.GetComponent<BoxCollider>().size.y / 2 + ziyuanBudui2.GetComponent<BoxCollider>().size.y / 2 + 10);
                           }
                           else
                           {
                               ziyuanBudui2.transform.localPosition = preObj.transform.localPosition - new Vector3(0, NGUIMath.CalculateRelativeWidgetBounds(preObj.transform).size.y - preObj.GetComponent<BoxCollider>().size.y / 2 + ziyuanBudui2.GetComponent<BoxCollider>().size.y / 2 + 10);
                           }
                           preObj = ziyuanBudui2;
                       }
                   }
                   else if (data.spyBean.lv >= 24)
                   {
                       // From lv 24 to 29 an empty tm2 adds no block, and entries are shown as nm
                       // plus c just like the tm1 name grid.
                       if (data.spyBean.tm2.Count > 0)
                       {
                           ziyuanBudui2 = Instantiate(ziyuan4) as GameObject;
                           ziyuanBudui2.transform.parent = ziyuan4.transform.parent;
                           ziyuanBudui2.transform.localScale = new Vector3(1, 1, 1);
                           GameObject feij = ziyuanBudui2.transform.Find("feiji").gameObject;
                           feij.SetActive(false);
                           ziyuanBudui2.transform.Find("feiji2").gameObject.SetActive(false);
                           ziyuanBudui2.transform.Find("feiji3").gameObject.SetActive(false);
                           float xspace = ziyuanBudui2.transform.Find("feiji2").localPosition.x - feij.transform.localPosition.x;
                           float yspace = ziyuanBudui2.transform.Find("feiji3").localPosition.y - feij.transform.localPosition.y;
                           for (int i = 0; i < data.spyBean.tm2.Count; i++)
                           {

                               GameObject feijitemp = Instantiate(feij) as GameObject;
                               feijitemp.transform.parent = feij.transform.parent;
                               feijitemp.transform.localScale = new Vector3(1, 1, 1);
                               feijitemp.transform.localPosition = feij.transform.localPosition + new Vector3(i % 2 * xspace, i / 2 * yspace, 0);
                               feijitemp.SetActive(true);
                               string str = string.Empty;
                               if (data.spyBean.tm2[i].c.Contains("["))
                               {
                                   str = data.spyBean.tm2[i].c.Replace("[", string.Empty);
                                   str = str.Replace("]", string.Empty);
                                   str = GameLocalData.GetLocalText(str);
                               }
                               else
                               {
                                   str = data.spyBean.tm2[i].c;
                               }
                               feijitemp.transform.Find("feiji1").gameObject.SetActive(false);
                               feijitemp.transform.Find("feijimc").GetComponent<UILabel>().text = GameLocalData.GetLocalText("FleetName") + " " + data.spyBean.tm2[i].nm
                                  + "(" + str + ")";
                           }
                           ziyuanBudui2.transform.Find("di3").GetComponent<UISprite>().pivot = UIWidget.Pivot.Top;
                           Bounds b = NGUIMath.CalculateRelativeWidgetBounds(ziyuanBudui2.transform);
                           if (b.size.y > ziyuanBudui2.transform.Find("di3").GetComponent<UISprite>().height)
                           {
                               ziyuanBudui2.transform.Find("di3").GetComponent<UISprite>().height = (int)(b.size.y) + 20;
                           }
                           ziyuanBudui2.SetActive(true);
                           if (preObj == null)
                           {
                               ziyuanBudui2.transform.localPosition = ziyuan1.transform.localPosition - new Vector3(0, ziyuan1.GetComponent<BoxCollider>().size.y / 2 + ziyuanBudui2.GetComponent<BoxCollider>().size.y / 2 + 10);
                           }
                           else
                           {
                               ziyuanBudui2.transform.localPosition = preObj.transform.localPosition - new Vector3(0, NGUIMath.CalculateRelativeWidgetBounds(preObj.transform).size.y - preObj.GetComponent<BoxCollider>().size.y / 2 + ziyuanBudui2.GetComponent<BoxCollider>().size.y / 2 + 10);
                           }
                           preObj = ziyuanBudui2;

                       }
                   }
               }
               // From lv 12, each us entry is shown with unit name, count c and icon under the
               // "Ispacecraft" heading; an empty us list adds no block.
               if (data.spyBean.lv >= 12)
               {
                   GameObject ziyuanBudui2 = null;
                   if (data.spyBean.us.Count > 0)
                   {
                       ziyuanBudui2 = Instantiate(ziyuan4) as GameObject;
                       ziyuanBudui2.transform.parent = ziyuan4.transform.parent;
                       ziyuanBudui2.transform.localScale = new Vector3(1, 1, 1);
                       // The heading label weibiandui of this ziyuan4 copy is overwritten, so the
                       // same template serves several sections.
                       ziyuanBudui2.transform.Find("weibiandui").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Ispacecraft");
                       GameObject feij = ziyuanBudui2.transform.Find("feiji").gameObject;
                       feij.SetActive(false);
                       ziyuanBudui2.transform.Find("feiji2").gameObject.SetActive(false);
                       ziyuanBudui2.transform.Find("feiji3").gameObject.SetActive(false);
                       float xspace = ziyuanBudui2.transform.Find("feiji2").localPosition.x - feij.transform.localPosition.x;
                       float yspace = ziyuanBudui2.transform.Find("feiji3").localPosition.y - feij.transform.localPosition.y;
                       for (int i = 0; i < data.spyBean.us.Count; i++)
                       {
                           GameObject feijitemp = Instantiate(feij) as GameObject;
                           feijitemp.transform.parent = feij.transform.parent;
                           feijitemp.transform.localScale = new Vector3(1, 1, 1);
                           feijitemp.transform.localPosition = feij.transform.localPosition + new Vector3(i % 2 * xspace, i / 2 * yspace, 0);
                           // Unlike the per-team rows, counts appear per entry only, with no
                           // total.
                           UnitsDB unitsDB = GameLocalData.GetUnitsDBByID(data.spyBean.us[i].id);
                           feijitemp.transform.Find("feijimc").GetComponent<UILabel>().text = GameLocalData.GetLocalText(unitsDB.Name) + "(" + data.spyBean.us[i].c + ")";
                           UITool.ChangeSprIcon(feijitemp.transform.Find("feiji1").GetComponent<UISprite>(), unitsDB.Icon);
                           feijitemp.SetActive(true);

                       }
                       ziyuanBudui2.transform.Find("di3").GetComponent<UISprite>().pivot = UIWidget.Pivot.Top;
                       Bounds b = NGUIMath.CalculateRelativeWidgetBounds(ziyuanBudui2.transform);
                       if (b.size.y > ziyuanBudui2.transform.Find("di3").GetComponent<UISprite>().height)
                       {
                           ziyuanBudui2.transform.Find("di3").GetComponent<UISprite>().height = (int)(b.size.y) + 20;
                       }
                       ziyuanBudui2.SetActive(true);
                       if (preObj == null)
                       {
                           ziyuanBudui2.transform.localPosition = ziyuan1.transform.localPosition - new Vector3(0, ziyuan1.GetComponent<BoxCollider>().size.y / 2 + ziyuanBudui2.GetComponent<BoxCollider>().size.y / 2 + 10);
                       }
                       else
                       {
                           ziyuanBudui2.transform.localPosition = preObj.transform.localPosition - new Vector3(0, NGUIMath.CalculateRelativeWidgetBounds(preObj.transform).size.y - preObj.GetComponent<BoxCollider>().size.y / 2 + ziyuanBudui2.GetComponent<BoxCollider>().size.y / 2 + 10);
                       }
                       preObj = ziyuanBudui2;
                   }
               }
               // Shown from lv 4 whenever bds has entries. It is always the last block, placed
               // under whatever block came before, or under ziyuan1 when no other block was added.
               GameObject ziyuanBudui3 = null;
               if(data.spyBean.bds.Count>0)
               {
                   ziyuanBudui3 = Instantiate(ziyuan4) as GameObject;
                   ziyuanBudui3.transform.parent = ziyuan4.transform.parent;
                   ziyuanBudui3.transform.localScale = new Vector3(1, 1, 1);
                   // The heading comes from "fightreportspyfybuild" formatted with an empty
                   // argument, so any placeholder in that text is dropped.
                   ziyuanBudui3.transform.Find("weibiandui").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("fightreportspyfybuild"),string.Empty);
                   GameObject feij = ziyuanBudui3.transform.Find("feiji").gameObject;
                   feij.SetActive(false);
                   ziyuanBudui3.transform.Find("feiji2").gameObject.SetActive(false);
                   ziyuanBudui3.transform.Find("feiji3").gameObject.SetActive(false);
                   float xspace = ziyuanBudui3.transform.Find("feiji2").localPosition.x - feij.transform.localPosition.x;
                   float yspace = ziyuanBudui3.transform.Find("feiji3").localPosition.y - feij.transform.localPosition.y;
                   for (int i = 0; i < data.spyBean.bds.Count; i++)
                   {
                       GameObject feijitemp = Instantiate(feij) as GameObject;
                       feijitemp.transform.parent = feij.transform.parent;
                       feijitemp.transform.localScale = new Vector3(1, 1, 1);
                       feijitemp.transform.localPosition = feij.transform.localPosition + new Vector3(i % 2 * xspace, i / 2 * yspace, 0);
                       UnitsDB unitsDB = GameLocalData.GetUnitsDBByID(data.spyBean.bds[i].id);
                       feijitemp.transform.Find("feijimc").GetComponent<UILabel>().text = GameLocalData.GetLocalText(unitsDB.Name) + "(" + data.spyBean.bds[i].c + ")" ;
                       UITool.ChangeSprIcon(feijitemp.transform.Find("feiji1").GetComponent<UISprite>(), unitsDB.Icon);
                       feijitemp.SetActive(true);

                   }
                   ziyuanBudui3.transform.Find("di3").GetComponent<UISprite>().pivot = UIWidget.Pivot.Top;
                   Bounds b = NGUIMath.CalculateRelativeWidgetBounds(ziyuanBudui3.transform);
                   if (b.size.y > ziyuanBudui3.transform.Find("di3").GetComponent<UISprite>().height)
                   {
                       ziyuanBudui3.transform.Find("di3").GetComponent<UISprite>().height = (int)(b.size.y) + 20;
                   }
                   ziyuanBudui3.SetActive(true);
                   if (preObj == null)
                   {
                       ziyuanBudui3.transform.localPosition = ziyuan1.transform.localPosition - new Vector3(0, ziyuan1.GetComponent<BoxCollider>().size.y / 2 + ziyuanBudui3.GetComponent<BoxCollider>().size.y / 2 + 10);
                   }
                   else
                   {
                       ziyuanBudui3.transform.localPosition = preObj.transform.localPosition - new Vector3(0, NGUIMath.CalculateRelativeWidgetBounds(preObj.transform).size.y - preObj.GetComponent<BoxCollider>().size.y / 2 + ziyuanBudui3.GetComponent<BoxCollider>().size.y / 2 + 10);
                   }
                   preObj = ziyuanBudui3;
               }

           }
       }

    #endregion
    }

    /// <summary>
    /// Deletes this report. A one-element list holding m_id is passed to NetCmd.DelFightReport, run
    /// as a coroutine on this window, and the callback then closes the window and updates the mail
    /// list.
    /// </summary>
    void DelSpyReport(GameObject _obj)
    {
        List<long> ids = new List<long>();
        ids.Add(m_id);
        StartCoroutine(NetCmd.DelFightReport(ids,()=>
            {
                // The window is closed first. Then UI_MailMain, found through FindUI, has
                // DelFigthReport called with no id; FindUI must return it, because the result is
                // used unchecked.
                UIFactory.DestroyUI<UI_SpyRepoort>();
                UIFactory.FindUI<UI_MailMain>().DelFigthReport();
            }));
    }       
}
