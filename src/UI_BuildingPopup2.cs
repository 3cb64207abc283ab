/*
 * Shows a popup for one building or one technology: its next-level requirements, costs and times,
 * and buttons to build, upgrade, finish instantly with diamonds, speed up, cancel, ask for guild
 * help or claim a free finish. A static opener loads the prefab bundle on a shared coroutine host,
 * creates the popup and calls the matching Init overload. Init stores the data in m_BData or
 * m_TData, fills m_conditionlist through getcondition and lays out the NGUI labels and buttons
 * under the shengji node. Update then reruns refreshObjTime each frame while the item is not at
 * status 3, and rebuilds the requirement rows, so countdowns and layout follow the clock. Button
 * handlers check state through checkIsValid or checkIsValidT, send NetCmd coroutines, and patch
 * PlayerData records in the success callbacks. They then either call refreshObj, which re-reads
 * the data and reruns Init, or destroy the popup and refresh UI_Building_New.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UI_BuildingPopup2 : MonoBehaviour
{
    /// <summary>
    /// Set only by Init(TechnologyData). RefreshCondition, refreshObj and Update branch on which of
    /// m_BData and m_TData is non-null, and they test m_BData first.
    /// </summary>
    private TechnologyData m_TData;
    /// <summary>
    /// Set only by Init(BuildingData). Many button closures read this field rather than the Init
    /// argument, so after refreshObj reruns Init they see the newest data object.
    /// </summary>
    private BuildingData m_BData;
    /// <summary>
    /// Holds the requirement rows for the next level, rebuilt by getcondition. setConditionInfo
    /// draws them and checkIsValid reads their unlock flags, so this list must be refilled before
    /// either of those runs.
    /// </summary>
    private List<Condition> m_conditionlist = new List<Condition>();
    /// <summary>
    /// Opens the popup for a building. Creation and Init wait until the resource bundle has loaded,
    /// and the optional callback runs only after Init has filled the popup.
    /// </summary>
    public static void OpenUIBuildingPopup2(BuildingData builddata, System.Action callback = null)
    {
        // The load coroutine runs on the shared host object because no popup instance exists yet
        // to run it.
        CoroutineHost corhost = CoroutineHost.GetCoroutineHost();
        List<string> respath = new List<string>();
        respath.Add(UIFactory.GetResPath<UI_BuildingPopup2>()); ;
        corhost.StartCoroutine(ResourceMgr.LoadResBundle(respath, () =>
        {
            // The popup is created inside the load callback, so UIFactory can find the prefab that
            // was just loaded.
            UI_BuildingPopup2 ui = UIFactory.CreateGetUI<UI_BuildingPopup2>();
            ui.Init(builddata);
            if (callback != null)
            {
                callback();
            }
        }, true));
    }
    /// <summary>
    /// Technology twin of the opener above. It differs only in calling Init(TechnologyData), which
    /// makes the popup run its technology-only methods from then on.
    /// </summary>
    public static void OpenUIBuildingPopup2(TechnologyData tecdata, System.Action callback = null)
    {
        CoroutineHost corhost = CoroutineHost.GetCoroutineHost();
        List<string> respath = new List<string>();
        respath.Add(UIFactory.GetResPath<UI_BuildingPopup2>()); ;
        corhost.StartCoroutine(ResourceMgr.LoadResBundle(respath, () =>
        {
            UI_BuildingPopup2 ui = UIFactory.CreateGetUI<UI_BuildingPopup2>();
            ui.Init(tecdata);
            if (callback != null)
            {
                callback();
            }
        }, true));
    }

    /// <summary>
    /// Runs every frame from Update, so the have/need text and the tick or cross icons follow
    /// resource counts as they change. If neither data field is set, the old list is drawn again
    /// unchanged.
    /// </summary>
    public void RefreshCondition()
    {
        if (m_BData != null)
        {
            m_conditionlist = getcondition(m_BData);
        }
        else if (m_TData != null)
        {
            m_conditionlist = getcondition(m_TData);
        }
        // Drawing happens even when neither field is set, which keeps the rows in step with
        // whatever button layout Init or refreshObjTime left.
        setConditionInfo();
    }

    /// <summary>
    /// Reloads the popup after a server action changed PlayerData. It fetches a new data object by
    /// id, reruns the whole Init, then asks the building list window, if it is open, to update as
    /// well.
    /// </summary>
    public void refreshObj()
    {
        if (m_BData != null)
        {
            // A fresh BuildingData is fetched instead of reusing m_BData, so the level, status and
            // times that a NetCmd callback just wrote into PlayerData appear in the popup.
            Init(UI_Building1.Getbuildingdata(m_BData.buildingID));
        }
        else if (m_TData != null)
        {
            Init(UI_Technology.GetTechnologyData1(m_TData.technologyID));
        }
        // The list window is refreshed after Init, so both views show the same state.
        UI_Building_New ui = UIFactory.FindUI<UI_Building_New>();
        if (ui != null)
        {
            ui.updatedata();
        }
    }

    long m_ticks;
    Vector3 m_pos;
    bool m_IsMax;
    /// <summary>
    /// Diamond price for finishing the building's next level at once, rounded up. It has up to
    /// three parts: the missing amount of resource key 2, the missing upgrade item bought at shop
    /// price, and a term based on the build time. doBuildLvUpOrCreateimmediately compares this
    /// price with the player's diamonds, and Init prints it on the lijishengji button.
    /// </summary>
    int getbuildcost()
    {
        float pmdcost = 0;
        int cost1 = 0;
        int cost2 = 0;
        List<int> keylist = new List<int>(m_BData.lvupItemDic.Keys);
        for (int i = 0; i < keylist.Count; i++)
        {
            // Only resource key 2 is priced, and the break stops the loop at the first match.
            // Other keys in lvupItemDic add nothing here.
            if (keylist[i] == 2)
            {
                // Prices only the shortfall. Example: need 1000, have 400, gives metar 600. If the
                // player has more than needed, the negative result is clamped to 0 on the next
                // lines.
                int metar = m_BData.lvupItemDic[keylist[i]] - (int)PlayerData.GetResCnt(PlayerData.IslandList[PlayerData.MainLandIndex].id, 2);
                if (metar <= 0)
                {
                    metar = 0;
                }
                // The discount row is chosen by table type 11 and the full required amount, but it
                // is applied to the shortfall. Example: ParameterA 500, ParameterB 10 and metar
                // 600 give 500/10000*600+10 = 40.
                ResourceDiscountDB df = GameLocalData.GetResourceDiscountDBByType(11, m_BData.lvupItemDic[keylist[i]]);
                pmdcost += df.ParameterA / 10000f * metar + df.ParameterB;
                break;
            }
        }
        UnityEngine.Debug.LogError("cost res:" + pmdcost);
        // The upgrade item comes from the next-level row, the same row that getcondition turns
        // into its type-4 requirement.
        BuildingDB targetDB = GameLocalData.GetBuildingDBByBIDLv(m_BData.buildingID, m_BData.lv + 1);
        if (targetDB != null && targetDB.UseItem != string.Empty)
        {
           // UseItem is read as "itemid|count". Entries with fewer than two parts are ignored, and
           // int.Parse throws if either part is not a number.
           string[] itemarr = targetDB.UseItem.Split('|');
           if (itemarr.Length >= 2)
           {
               int itemid = 0;
               int itemcount = 0;
               int num = 0;
               itemid = int.Parse(itemarr[0]);
               itemcount = int.Parse(itemarr[1]);
               num = PlayerData.GetItemInfoCnt(itemid);
               // Missing item count, clamped at 0. Example: count 3 with 1 owned gives 2, so the
               // shop Price is added twice.
               int haveitemnum = itemcount - num;
               if (haveitemnum <= 0)
               {
                   haveitemnum = 0;
               }
               ItemDB _itemDB = GameLocalData.GetItemDBByID(itemid);
               ShopDB _shopDB = GameLocalData.GetShopDBByID(_itemDB.Shop);
               int addcost = _shopDB.Price * haveitemnum;
               pmdcost += addcost;
               UnityEngine.Debug.LogError("cost item:" + addcost);
           }
        }
        ResourceDiscountDB rddb = null;
        // Type 3 reads discount table type 10, and all other types read table 1. Both are keyed by
        // subSecAll/10.
        if (m_BData.type == 3)
        {
            rddb = GameLocalData.GetResourceDiscountDBByType(10, m_BData.subSecAll / 10);
        }
        else
        {
            rddb = GameLocalData.GetResourceDiscountDBByType(1, m_BData.subSecAll / 10);
            // The next-level row is fetched again here without a null check, so this branch throws
            // if there is no next level.
            BuildingDB db = GameLocalData.GetBuildingDBByBIDLv(m_BData.buildingID, m_BData.lv + 1);
            if (db.CollectValue != string.Empty)
            {
                cost1 = int.Parse(db.CollectValue.Split('|')[1]);
                cost2 = 0;
                if (m_BData.lv > 0)
                {
                    cost2 = int.Parse(GameLocalData.GetBuildingDBByBIDLv(m_BData.buildingID, m_BData.lv).CollectValue.Split('|')[1]);
                }
            }
        }
        // Time part of the price. Example: subSecAll 36000 gives 3600, and ParameterA 100 with
        // ParameterB 5 adds 100/10000*3600+5 = 41.
        pmdcost += rddb.ParameterA / 10000f * (m_BData.subSecAll / 10) + rddb.ParameterB;
        // Rounds up, so any fraction of a diamond costs a whole one.
        return Mathf.CeilToInt(pmdcost);
    }
    /// <summary>
    /// Builds the requirement rows for the building's next level. It starts from the table
    /// conditions for this island, building and level+1, drops any row whose id equals this
    /// building's id, then appends one type-3 row for each resource in lvupItemDic and one type-4
    /// row for the UseItem.
    /// </summary>
    List<Condition> getcondition(BuildingData Bdata)
    {
        List<Condition> conlist = GameLocalData.GetConditionByBIdLv(PlayerData.IslandList[PlayerData.MainLandIndex].id, Bdata.buildingID, Bdata.lv + 1);
        for (int i = 0; i < conlist.Count; i++)
        {
            // Removes rows whose id matches this building's id, so the building is not listed as a
            // requirement of itself.
            if (conlist[i].id == Bdata.buildingID)
            {
                conlist.Remove(conlist[i]);
            }
        }
        List<int> keylist = new List<int>(Bdata.lvupItemDic.Keys);
        for (int i = 0; i < keylist.Count; i++)
        {
            Condition condi = new Condition();
            int icon = -1;
            // Keys above zero look up their icon in the typedef table. Zero and negative keys are
            // negated and looked up as part recipes, so key -5 uses recipe 5.
            if (keylist[i] > 0)
            {
                icon = GameLocalData.GetTypedefDBByID(keylist[i]).icon;
                condi.name = PlayerData.GetResCnt(PlayerData.IslandList[PlayerData.MainLandIndex].id, keylist[i]) + "/" + Bdata.lvupItemDic[keylist[i]];
            }
            else
            {
                icon = GameLocalData.GetPartRecipeDBByID(-keylist[i]).Icon;
                condi.name = PlayerData.GetResCnt(PlayerData.IslandList[PlayerData.MainLandIndex].id, keylist[i]) + "/" + Bdata.lvupItemDic[keylist[i]];
            }
            // A row counts as met when the island's count for the key is at least the required
            // amount. Example: 800/1000 is shown with the cross icon.
            condi.unlock = PlayerData.GetResCnt(PlayerData.IslandList[PlayerData.MainLandIndex].id, keylist[i]) >= Bdata.lvupItemDic[keylist[i]];
            condi.icon = icon;
            // lv -1 keeps the "dengjiji" label hidden, because setConditionInfo shows a level only
            // when lv > 0. Type 3 marks resource rows, which checkIsValid(false) lets through on
            // the instant path.
            condi.lv = -1;
            condi.type = 3;
            condi.id = keylist[i];
            conlist.Add(condi);
        }
        // The UseItem row gets type 4, which checkIsValid(false) also lets through, since
        // getbuildcost prices the missing items in diamonds.
        BuildingDB targetDB = GameLocalData.GetBuildingDBByBIDLv(Bdata.buildingID, Bdata.lv + 1);
        if (targetDB != null && targetDB.UseItem != string.Empty)
        {
            string[] itemarr = targetDB.UseItem.Split('|');
            if (itemarr.Length >= 2)
            {
                int itemid = 0;
                int itemcount = 0;
                itemid = int.Parse(itemarr[0]);
                itemcount = int.Parse(itemarr[1]);
                Condition condi = new Condition();
                condi.type = 4;
                condi.icon = GameLocalData.GetItemDBByID(itemid).Icon1;
                condi.lv = -1;
                condi.id = itemid;
                condi.unlock = PlayerData.GetItemInfoCnt(itemid) >= itemcount;
                // Label is the localized item name followed by "owned/needed".
                condi.name = GameLocalData.GetLocalText(GameLocalData.GetItemDBByID(itemid).Name) + PlayerData.GetItemInfoCnt(itemid) + "/" + itemcount;
                conlist.Add(condi);
            }
        }
        return conlist;
    }

    /// <summary>
    /// Shows the buffed duration in the "shengji/zzxx/time2" label. The input is in tenths of a
    /// second, and it is passed through PlayerData.GetTrueNumByBuff with the given buff type for
    /// the main island before formatting.
    /// </summary>
    void settrueTime(long time,GameLocalData.BUFFTYPE bufftype)       
    {
        int truetime = (int)PlayerData.GetTrueNumByBuff(time, bufftype, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 0, false);
        // Chooses the widest non-zero unit. Example: truetime 36000 is 3600 s, so days are 0,
        // hours are 1, and the label reads "01:00:00" after the localized prefix.
        if (truetime / 10 / 86400 > 0)
        {
            transform.Find("shengji/zzxx/time2").GetComponent<UILabel>().text = GameLocalData.GetLocalText("realtime") + (truetime / 10 / 86400).ToString("00") + "d " + ((truetime / 10 / 3600) % 24).ToString("00") + ":" + ((truetime / 10 / 60) % 60).ToString("00") + ":" + ((truetime / 10) % 60).ToString("00");
        }
        else if ((truetime / 10 / 3600) % 24 > 0)
        {
            transform.Find("shengji/zzxx/time2").GetComponent<UILabel>().text = GameLocalData.GetLocalText("realtime") + ((truetime / 10 / 3600) % 24).ToString("00") + ":" + ((truetime / 10 / 60) % 60).ToString("00") + ":" + ((truetime / 10) % 60).ToString("00");
        }
        else if ((truetime / 10 / 60) % 60 > 0)
        {
            transform.Find("shengji/zzxx/time2").GetComponent<UILabel>().text = GameLocalData.GetLocalText("realtime") + ((truetime / 10 / 60) % 60).ToString("00") + ":" + ((truetime / 10) % 60).ToString("00");
        }
        else
        {
            // Under a minute, the seconds are rounded up from tenths. Example: 455 gives 45.5 and
            // shows "46s".
            transform.Find("shengji/zzxx/time2").GetComponent<UILabel>().text = GameLocalData.GetLocalText("realtime") + Mathf.CeilToInt(truetime / 10f) + "s";
        }
    }

    /// <summary>
    /// Fills the popup for a building. It sets labels, the star row for type 3, the icon, the
    /// requirement rows and the next-level unlock strip, then chooses which of the anniu buttons
    /// are shown and wires their clicks. It ends with refreshObjTime, which fixes the layout for a
    /// running timer. refreshObj calls it again after each server change.
    /// </summary>
    void Init(BuildingData Bdata)
    {
        m_BData = Bdata;
        // Row for the current level. Here it is used only to find UnitId for type 3.
        BuildingDB dbdata = GameLocalData.GetBuildingDBByBIDLv(Bdata.buildingID, Bdata.lv);
        string lvstr = string.Empty;
        // Level 0 or below shows the bare name, and higher levels are prefixed with "LV.".
        if (Bdata.lv <= 0)
        {
            lvstr = string.Empty;
        }
        else
        {
            lvstr = "LV." + Bdata.lv;
        }
        if (Bdata.type == 3)
        {
            UnitsDB units = GameLocalData.GetUnitsDBByID(dbdata.UnitId);
            // Even star counts use the 4xing group and odd counts use 5xing. The xing1 star is
            // cloned into slots xing2 and up while i < Star. Example: Star 4 fills xing2 to xing4,
            // four stars in total, and Star 3 uses 5xing and fills xing2 and xing3.
            if(units.Star % 2 == 0)
            {
                transform.Find("shengji/4xing").gameObject.SetActive(true);
                transform.Find("shengji/5xing").gameObject.SetActive(false);
                GameObject star1 = transform.Find("shengji/4xing/xing1").gameObject;
                for (int i = 1; i < 4; i++)
                {
                    if (i < units.Star)
                    {
                        GameObject gg = GameObject.Instantiate(star1) as GameObject;
                        gg.transform.parent = transform.Find("shengji/4xing/xing" + (i + 1));
                        gg.transform.localScale = new Vector3(1, 1, 1);
                        gg.transform.localPosition = new Vector3(0, 0, 0);
                    }
                }
            }
            else
            {
                transform.Find("shengji/5xing").gameObject.SetActive(true);
                transform.Find("shengji/4xing").gameObject.SetActive(false);
                GameObject star1 = transform.Find("shengji/5xing/xing1").gameObject;
                for (int i = 1; i < 5; i++)
                {
                    if (i < units.Star)
                    {
                        GameObject gg = GameObject.Instantiate(star1) as GameObject;
                        gg.transform.parent = transform.Find("shengji/5xing/xing" + (i + 1));
                        gg.transform.localScale = new Vector3(1, 1, 1);
                        gg.transform.localPosition = new Vector3(0, 0, 0);
                    }
                }
            }
            // Type 3 also shows the current and maximum count from curCnt and cntMax.
            transform.Find("shengji/fyushuliang").gameObject.SetActive(true);
            transform.Find("shengji/fyushuliang").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Currentnumber") + Bdata.curCnt + "/" + Bdata.cntMax;
        }
        else
        {
            transform.Find("shengji/fyushuliang").gameObject.SetActive(false);
            transform.Find("shengji/4xing").gameObject.SetActive(false);
            transform.Find("shengji/5xing").gameObject.SetActive(false);

        }
        // Only type 3 changes the max-button caption. Other types keep the prefab's text.
        if (Bdata.type == 3)
        {
            transform.Find("shengji/anniu/max/manji").GetComponent<UILabel>().text = GameLocalData.GetLocalText("buildmax");
        }
        transform.Find("shengji/sjcg").GetComponent<UILabel>().text = lvstr + Bdata.name;
        transform.Find("shengji/miaosu").GetComponent<UILabel>().text = Bdata.des;
        UITool.ChangeSprIcon(transform.Find("shengji/icon/tu").GetComponent<UISprite>(), Bdata.icon);
        UITool.AddBoxCollider(transform.Find("shengji/icon/tu"));

        // Type 3 opens a factory popup built from the units table and the level-less building row.
        // Other types open the building help popup.
        UIEventListener.Get(transform.Find("shengji/icon/tu").GetComponent<UISprite>().gameObject).onClick = delegate(GameObject _obj)
        {
            if(Bdata.type == 3)
            {
                BuildingDB dbdata1 = GameLocalData.GetBuildingDBByBID(Bdata.buildingID);
                UnitsDB units = GameLocalData.GetUnitsDBByID(dbdata1.UnitId);
                FactorySpaceShipData data = FactorySpaceShipData.CreateData
                    (Bdata.buildingID, Bdata.icon, Bdata.name, units.AtkAir, units.AtkGround, units.Def, units.Hp, 0, 0, units.AtkRepair, dbdata1.Space, dbdata1.Pop, dbdata1.Time, null, GameLocalData.GetLocalText(dbdata1.Desc), units.Special, 2, "(" + units.UnitPosition + ")", units.Star, 0);
                UI_FactoryPopup1.CreateFactoryPopup1(data);
            }
            else
            {
                UI_BuildingHelp.OpenUIBuildingHelp(Bdata.buildingID);
            }
        };
        // Requirements are drawn before the button layout below is set. setConditionInfo checks
        // whether the max button is active at this moment, and Update draws the rows again each
        // frame once the layout is final.
        m_conditionlist = getcondition(Bdata);
        setConditionInfo();

        string nextlvunlock = string.Empty;
        // A null row means there is no next level. In that case the unlock strip gets an empty
        // string and hides itself.
        BuildingDB nextdbdata = GameLocalData.GetBuildingDBByBIDLv(Bdata.buildingID, Bdata.lv+1);
        if (nextdbdata != null)
        {
            nextlvunlock = nextdbdata.NextLvClear;
        }
        setNextLvUnLock(nextlvunlock); 
        // Status 3 is the idle state handled here. Other statuses keep the time layout that
        // refreshObjTime sets at the end of Init.
        if (Bdata.status == 3)
        {
            transform.Find("shengji/lvup1").gameObject.SetActive(false);
            // An idle building with a next level, or any type 3, shows the cost and time block.
            // Otherwise only the max button is left.
            if (nextdbdata != null || Bdata.type == 3)
            {
                if (Bdata.cntMax <= 0)
                {
                    // Writes into the shared BuildingData, so every later reader, including
                    // refreshObjTime, sees cntMax of at least 1.
                    Bdata.cntMax = 1;
                }
                transform.Find("shengji/zzxx").gameObject.SetActive(true);
                // The instant-finish button shows the diamond price from getbuildcost.
                transform.Find("shengji/anniu/lijishengji/zuans").GetComponent<UILabel>().text = getbuildcost().ToString();
                // Original time is dbtime*buildCnt in tenths of a second. Example: 9000 tenths
                // times 4 gives 3600 s, which shows "01:00:00".
                if (Bdata.dbtime * Bdata.buildCnt / 10 / 86400 > 0)
                {
                    transform.Find("shengji/zzxx/time").GetComponent<UILabel>().text = GameLocalData.GetLocalText("originaltime") + (Bdata.dbtime * Bdata.buildCnt / 10 / 86400).ToString("00") + "d " + ((Bdata.dbtime * Bdata.buildCnt / 10 / 3600) % 24).ToString("00") + ":" + ((Bdata.dbtime * Bdata.buildCnt / 10 / 60) % 60).ToString("00") + ":" + ((Bdata.dbtime * Bdata.buildCnt / 10) % 60).ToString("00");
                }
                else if ((Bdata.dbtime * Bdata.buildCnt / 10 / 3600) % 24 > 0)
                {
                    transform.Find("shengji/zzxx/time").GetComponent<UILabel>().text = GameLocalData.GetLocalText("originaltime") + ((Bdata.dbtime * Bdata.buildCnt / 10 / 3600) % 24).ToString("00") + ":" + ((Bdata.dbtime * Bdata.buildCnt / 10 / 60) % 60).ToString("00") + ":" + ((Bdata.dbtime * Bdata.buildCnt / 10) % 60).ToString("00");
                }
                else if ((Bdata.dbtime * Bdata.buildCnt / 10 / 60) % 60 > 0)
                {
                    transform.Find("shengji/zzxx/time").GetComponent<UILabel>().text = GameLocalData.GetLocalText("originaltime") + ((Bdata.dbtime * Bdata.buildCnt / 10 / 60) % 60).ToString("00") + ":" + ((Bdata.dbtime * Bdata.buildCnt / 10) % 60).ToString("00");
                }
                else
                {
                    transform.Find("shengji/zzxx/time").GetComponent<UILabel>().text = GameLocalData.GetLocalText("originaltime") + Mathf.CeilToInt((float)Bdata.dbtime * (float)Bdata.buildCnt / 10) + "s";
                }
                // The buffed time is shown next to the original time, using the BuildSpeed buff.
                settrueTime(Bdata.dbtime * Bdata.buildCnt, GameLocalData.BUFFTYPE.BuildSpeed);
                transform.Find("shengji/anniu/max").gameObject.SetActive(false);
                m_IsMax = true;
            }
            else
            {
                // No next level: every action button and the time block are hidden and only the
                // max button shows.
                m_IsMax = false;
                transform.Find("shengji/anniu/max").gameObject.SetActive(true);
                transform.Find("shengji/anniu/lijishengji").gameObject.SetActive(false);
                transform.Find("shengji/anniu/qiuzhu").gameObject.SetActive(false);
                transform.Find("shengji/anniu/shengji").gameObject.SetActive(false);
                transform.Find("shengji/anniu/jianzao").gameObject.SetActive(false);
                transform.Find("shengji/anniu/quxiao").gameObject.SetActive(false);
                transform.Find("shengji/zzxx").gameObject.SetActive(false);
            }
        }
        // The instant path pays diamonds and skips the resource checks; see
        // doBuildLvUpOrCreateimmediately.
        UIEventListener.Get(transform.Find("shengji/anniu/lijishengji/anniu").gameObject).onClick = delegate(GameObject _obj)
        {
            doBuildLvUpOrCreateimmediately();
        };
        if (transform.Find("shengji/anniu") != null)
        {
            // The cancel button does something only while an action is running, that is, when
            // status is not 3. The message names "Build" for status 1 and "Lvup" for other
            // statuses. Only non-type-3 items include the next level in it.
            UIEventListener.Get(transform.Find("shengji/anniu/quxiao/anniu33").gameObject).onClick = delegate(GameObject _obj)
            {
                if (m_BData.status != 3)
                {
                    string txt = GameLocalData.GetLocalText("Lvup");
                    if (m_BData.status == 1)
                    {
                        txt = GameLocalData.GetLocalText("Build");
                    }
                    string str = string.Empty;
                    if (m_BData.type != 3)
                    {
                        str = string.Format(GameLocalData.GetLocalText("IsCancel"), txt, m_BData.name, m_BData.lv + 1);
                    }
                    else
                    {
                        str = string.Format(GameLocalData.GetLocalText("IsCancel2"), txt, m_BData.name);
                    }
                    UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, str, string.Empty, () =>
                        {
                            // Each cost is halved with integer division before the check. Example:
                            // 5 becomes 2. The halved map is passed to
                            // PlayerData.CheckResOverMethod.
                            Dictionary<int, int> dic = new Dictionary<int, int>();
                            foreach (KeyValuePair<int, int> kv in m_BData.lvupItemDic)
                            {
                                dic.Add(kv.Key, kv.Value / 2);
                            }
                            List<string> names = PlayerData.CheckResOverMethod(PlayerData.IslandList[PlayerData.MainLandIndex].id, dic);
                            // If no names come back, the cancel is sent at once. Otherwise a
                            // second confirmation lists the returned names joined by commas, and
                            // accepting it sends the same cancel.
                            if (names == null || names.Count == 0)
                            {
                                // The server id is used when it is non-zero, otherwise the
                                // template buildingID.
                                cancelBuilding(PlayerData.IslandList[PlayerData.MainLandIndex].id,m_BData.id != 0? m_BData.id:  m_BData.buildingID, m_BData.type);
                            }
                            else
                            {
                                string s = string.Empty;
                                for (int i = 0; i < names.Count; i++)
                                {
                                    s += names[i];
                                    if (i < names.Count - 1)
                                    {
                                        s += ",";
                                    }
                                }
                                UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1,string.Format(GameLocalData.GetLocalText("resOver"),s),string.Empty,()=>{
                                    cancelBuilding(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_BData.id != 0 ? m_BData.id : m_BData.buildingID, m_BData.type);
                                }));
                            }
                        }));
                }
            };
        }
        else
        {
            Debug.LogError("anniu/an1");
            return;
        }
        // Baseline: the upgrade button is shown and the free button hidden. The branches below and
        // refreshObjTime then override this.
        transform.Find("shengji/anniu/shengji").gameObject.SetActive(true);
        transform.Find("shengji/anniu/mianfei").gameObject.SetActive(false);
        // Existing levels get the upgrade button, except type 3 items with no units yet, which get
        // the build button instead.
        if (m_BData.lv > 0 && !(m_BData.type == 3 && m_BData.curCnt <= 0))
        {
            transform.Find("shengji/anniu/shengji").gameObject.SetActive(true);
            transform.Find("shengji/anniu/jianzao").gameObject.SetActive(false);
            transform.Find("shengji/anniu/shengji/queren").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Lvup"); 
            // A full type 3 item disables the build button's an11 child by turning off its
            // UIButton and collider.
            if (m_BData.curCnt == m_BData.cntMax && m_BData.type == 3)
            {
                transform.Find("shengji/anniu/jianzao/an11").gameObject.SetActive(true);
                transform.Find("shengji/anniu/jianzao/an11").GetComponent<UIButton>().enabled = false;
                transform.Find("shengji/anniu/jianzao/an11").GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
                transform.Find("shengji/anniu/jianzao/an11").GetComponent<BoxCollider>().enabled = false;
            }
        }
        else
        {
            // Level 0 shows the build button, whose click goes through the resource-checking
            // doBuildLvUpOrCreate.
            transform.Find("shengji/anniu/shengji").gameObject.SetActive(false);
            transform.Find("shengji/anniu/jianzao").gameObject.SetActive(true);
            UIEventListener.Get(transform.Find("shengji/anniu/jianzao/an11").gameObject).onClick = delegate(GameObject _obj)
            {
                doBuildLvUpOrCreate();
            };
        }
        GameObject btnhelp = transform.Find("shengji/anniu/qiuzhu").gameObject;
        btnhelp.SetActive(false);
        long beens = 0;
        // The AddAlhelp buff is applied to a base of 0. The help button below is offered only when
        // the result is above 0.
        int truenum = (int)PlayerData.GetTrueNumByBuff(beens, new List<GameLocalData.BUFFTYPE> { GameLocalData.BUFFTYPE.AddAlhelp }, PlayerData.IslandList[PlayerData.MainLandIndex].id, true, 1, false);
        //这次建造时剩余时间
        int sytime = TimeTools.GetSpanTime2(m_BData.buildTime);
        // GetSpanTime2 is divided by 100 and the result is treated as seconds throughout this
        // class.
        int fentime = sytime / 100;
        // The free-finish button appears when the time left fits within the VIP level's FreeTime
        // and a build is running, meaning buildTime > 0 and status is not 3. It replaces the build
        // and upgrade buttons.
        if (fentime <= GameLocalData.GetVipDBByLv(PlayerData.VipInfo.lv).FreeTime && m_BData.buildTime > 0 && m_BData.status != 3)
        {
            transform.Find("shengji/anniu/mianfei").gameObject.SetActive(true);
            // Pulses the free button forever: it scales up to 1.1 over 0.7 s, then back to 1 over
            // 0.7 s.
            iAction.AddAction(transform.Find("shengji/anniu/mianfei").gameObject, new ActionForever(new ActionSequence(new ActionScaleTo(0.7f, new Vector3(1.1f, 1.1f, 1.1f)), new ActionScaleTo(0.7f, new Vector3(1, 1, 1)))));
            transform.Find("shengji/anniu/jianzao").gameObject.SetActive(false);
            transform.Find("shengji/anniu/shengji").gameObject.SetActive(false);
            // The ids are copied into locals, so the click handler uses the values from this Init
            // even if m_BData is replaced later.
            int id = m_BData.buildingID;
            long _id = m_BData.id;
            UIEventListener.Get(transform.Find("shengji/anniu/mianfei/mfjs").gameObject).onClick = delegate(GameObject _btn)
                    {
                        StartCoroutine(NetCmd.VIPFree(1, id, () =>
                        {
                            // Type 3 success resets endTime and sets the count to the buffed
                            // MaxNumber. That MaxNumber comes from the DefenseBudlingDB row for
                            // this id and the level of the building with template id 21, or level
                            // 0 if none exists. The popup then closes and the list window updates.
                            if (m_BData.type == 3)
                            {
                                UnityEngine.Debug.Log("FangyufreeSpeedUpSuccess");
                                int minelv = 0;
                                BuildingInfo minebuildingInfo = PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, 21);
                                if (minebuildingInfo != null)
                                {
                                    minelv = minebuildingInfo.level;
                                }
                                FangyuBuildingInfo info = PlayerData.GetFyBuilding(PlayerData.IslandList[PlayerData.MainLandIndex].id, id);
                                info.endTime = 0;
                                DefenseBudlingDB dddb = GameLocalData.GetDefenseBudlingDB(id, minelv);
                                info.count = (int)PlayerData.GetTrueNumByBuff(dddb.MaxNumber, new List<GameLocalData.BUFFTYPE> { GameLocalData.BUFFTYPE.Jianfangyu }, PlayerData.IslandList[PlayerData.MainLandIndex].id, true, 1, false);
                                UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(id).name) + GameLocalData.GetLocalText("buildOver"));
                                UIFactory.DestroyUI<UI_BuildingPopup2>();
                                UI_Building_New ui = UIFactory.FindUI<UI_Building_New>();
                                if (ui != null)
                                {
                                    ui.updatedata();
                                }
                            }
                            else
                            {
                                // Other buildings are marked finished locally: endTime 0, status
                                // 3, level plus one, before the popup closes.
                                BuildingInfo info = PlayerData.GetBuildingInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, _id);
                                info.endTime = 0;
                                info.status = 3;
                                info.level++;
                                UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(info.tmpId).name) + GameLocalData.GetLocalText("buildOver"));
                                UIFactory.DestroyUI<UI_BuildingPopup2>();
                                UI_Building_New ui = UIFactory.FindUI<UI_Building_New>();
                                if (ui != null)
                                {
                                    ui.updatedata();
                                }
                            }
                        }));
                    };
        }
        else if (PlayerData.MyAlliance.info != null && truenum > 0 && Bdata.status != 3 && Bdata.guildhelp <= 0)
        {
            // Guild help is offered only when the player has an alliance, the buff allows help,
            // the build is running and no help was requested yet (guildhelp <= 0). It hides the
            // upgrade and build buttons while shown.
            btnhelp.SetActive(true);
            transform.Find("shengji/anniu/shengji").gameObject.SetActive(false);
            transform.Find("shengji/anniu/jianzao").gameObject.SetActive(false);
            UIEventListener.Get(btnhelp.transform.Find("anniu66").gameObject).onClick = delegate(GameObject _btn)
            {
                // Help type 2 is sent for buildings, while the technology popup sends 1.
                BuildingData binfo = m_BData;
                GuildHelpBean grb = new GuildHelpBean();
                grb.id = binfo.buildingID;
                grb.islandId = PlayerData.IslandList[PlayerData.MainLandIndex].id;
                grb.roleId = PlayerData.Roleid;
                grb.type = 2;
                // The help button is hidden before the request, so a second click cannot send a
                // second request while the first is pending.
                btnhelp.SetActive(false);
                StartCoroutine(NetCmd.SendGuildHelp(grb, () =>
                {
                    // On success the upgrade button returns, and refreshObj reloads the data so
                    // the updated guildhelp value is shown.
                    transform.Find("shengji/anniu/shengji").gameObject.SetActive(true);
                    refreshObj();
                }));
            };
        }
        // With no total time on a non-type-3 building there is nothing to speed up, so the an1
        // button is made unclickable.
        if (m_BData.subSecAll == 0 && m_BData.type != 3)
        {
            transform.Find("shengji/anniu/shengji/an1").GetComponent<BoxCollider>().enabled = false;
            transform.Find("shengji/anniu/shengji/an1").GetComponent<UIButton>().enabled = false;
            transform.Find("shengji/anniu/shengji/an1").GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
        }
        if(transform.Find("shengji/anniu/shengji") != null)
        {
            // While the building is busy this button opens the speed-up popup. When idle it starts
            // a normal build or upgrade through doBuildLvUpOrCreate.
            UIEventListener.Get(transform.Find("shengji/anniu/shengji/an1").gameObject).onClick = delegate(GameObject _obj)
            {
                if (m_BData.status != 3)
                {
                    int playersubsectime = 0;
                    int bdtypeno = 0;
                    int bditemtype = 0;
                    long bdid = 0;
                    // Type 3 takes its full duration from subSecAll/10 and uses the template id.
                    // Other buildings rebuild the duration from the table and use the server id.
                    if (m_BData.type == 3)//部队
                    {
                        bdtypeno = 8;
                        bditemtype = 10;
                        playersubsectime = m_BData.subSecAll / 10;
                        bdid = m_BData.buildingID;
                    }
                    else
                    {
                        bdtypeno = 8;
                        bditemtype = 1;
                        BuildingInfo binfo = PlayerData.GetBuildingInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_BData.id);

                        // Status 1 is timed with the level 1 row, and other statuses with the row
                        // for level+1. The table Time is multiplied by 10, buffed with BuildSpeed,
                        // then divided by 10 again.
                        if (binfo.status == 1)
                        {
                            playersubsectime = (int)PlayerData.GetTrueNumByBuff(GameLocalData.GetBuildingDBByBIDLv(binfo.tmpId, 1).Time * 10, GameLocalData.BUFFTYPE.BuildSpeed, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1) / 10;
                        }
                        else
                        {
                            playersubsectime = (int)PlayerData.GetTrueNumByBuff(GameLocalData.GetBuildingDBByBIDLv(binfo.tmpId, binfo.level + 1).Time * 10, GameLocalData.BUFFTYPE.BuildSpeed, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1) / 10;
                        }
                        bdid = m_BData.id;
                    }
                    // The popup gets the end time and the full duration. It hands back the target
                    // id, the chosen item id and the diamond cost.
                    UI_SpeedUpPopup.CreateSpeedUpPopup(bdid, m_BData.buildTime, playersubsectime, bdtypeno, bditemtype, (id, itemid, cost) =>
                    {
                        // The request is refused only when the player owns none of the item and
                        // also lacks the diamonds.
                        if (PlayerData.GetItemInfoCnt(itemid) <= 0 && PlayerData.RoleInfo.diamond < cost)
                        {
                            UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("Diamond")), string.Empty, null));
                            return;
                        }
                        if (m_BData.type == 3)
                        {
                            // Type 3 speed-ups go through the defense-building command, with the
                            // id narrowed to int.
                            StartCoroutine(NetCmd.JiasuFangyuBuilding(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)id, itemid, cost, (iid, endtime,_id) =>
                            {
                                UnityEngine.Debug.Log("FangyuBuildSpeUp success");
                                int minelv = 0;
                                BuildingInfo minebuildingInfo = PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, 21);
                                if (minebuildingInfo != null)
                                {
                                    minelv = minebuildingInfo.level;
                                }
                                DefenseBudlingDB dddb = GameLocalData.GetDefenseBudlingDB(m_BData.buildingID, minelv);
                                FangyuBuildingInfo info = PlayerData.GetFyBuilding(iid, _id);
                                info.endTime = endtime;
                                // If the returned end time has already passed, the item is treated
                                // as finished: a hint is shown, the count is filled and the popup
                                // closes. Otherwise refreshObj shows the shorter timer.
                                if (TimeTools.GetSpanTime(endtime) <= 0)
                                {
                                    UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(info.tmpId).name) + GameLocalData.GetLocalText("buildOver"));
                                    //计数
                                    info.count = (int)PlayerData.GetTrueNumByBuff(dddb.MaxNumber, new List<GameLocalData.BUFFTYPE> { GameLocalData.BUFFTYPE.Jianfangyu }, PlayerData.IslandList[PlayerData.MainLandIndex].id, true, 1, false);
                                    UIFactory.DestroyUI<UI_BuildingPopup2>();
                                }
                                else
                                {
                                    refreshObj();
                                }
                            }));
                        }
                        else
                        {
                            StartCoroutine(NetCmd.BuildSpeUp(PlayerData.IslandList[PlayerData.MainLandIndex].id, id, itemid, cost, (_id, endtime) =>
                            {
                                UnityEngine.Debug.Log("BuildSpeUp success");
                                BuildingInfo info = PlayerData.GetBuildingInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, _id);
                                info.endTime = endtime;
                                if (TimeTools.GetSpanTime(endtime) <= 0)
                                {
                                    // The local record is finished by hand, level plus one and
                                    // status 3, so the list shows the new level without waiting
                                    // for another sync.
                                    info.level++;
                                    info.status = 3;
                                    UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(info.tmpId).name) + GameLocalData.GetLocalText("buildOver"));
                                    UIFactory.DestroyUI<UI_BuildingPopup2>();
                                }
                                else
                                {
                                    refreshObj();
                                }
                            }));
                        } 
                    });
                }
                else
                {
                    // Idle state: this button acts as the normal build or upgrade and keeps every
                    // resource check.
                    doBuildLvUpOrCreate();
                }
            };
        }
        else
        {
            Debug.LogError("anniu/an");
            return;
        }
        // Final button layout for type 3, based on how many units exist. cntMax 0 shows build. A
        // full count shows max. Zero units shows build and instant. Some units shows upgrade and
        // instant.
        if (Bdata.type == 3)
        {
            // Both values 0 means no count is set yet, so the build button and time block are
            // shown without the max button.
            if(Bdata.curCnt == Bdata.cntMax && Bdata.cntMax == 0)
            {
                transform.Find("shengji/anniu/max").gameObject.SetActive(false);
                transform.Find("shengji/anniu/lijishengji").gameObject.SetActive(false);
                transform.Find("shengji/anniu/qiuzhu").gameObject.SetActive(false);
                transform.Find("shengji/anniu/shengji").gameObject.SetActive(false);
                transform.Find("shengji/anniu/jianzao").gameObject.SetActive(true);
                transform.Find("shengji/anniu/quxiao").gameObject.SetActive(false);
                transform.Find("shengji/zzxx").gameObject.SetActive(true);
            }
            else if (Bdata.curCnt == Bdata.cntMax)
            {
                m_IsMax = true;
                transform.Find("shengji/anniu/max").gameObject.SetActive(true);
                transform.Find("shengji/anniu/lijishengji").gameObject.SetActive(false);
                transform.Find("shengji/anniu/qiuzhu").gameObject.SetActive(false);
                transform.Find("shengji/anniu/shengji").gameObject.SetActive(false);
                transform.Find("shengji/anniu/jianzao").gameObject.SetActive(false);
                transform.Find("shengji/anniu/quxiao").gameObject.SetActive(false);
                transform.Find("shengji/zzxx").gameObject.SetActive(false);
            }
            else if (Bdata.curCnt == 0)
            {
                m_IsMax = false;
                transform.Find("shengji/anniu/max").gameObject.SetActive(false);
                transform.Find("shengji/anniu/lijishengji").gameObject.SetActive(true);
                transform.Find("shengji/anniu/shengji").gameObject.SetActive(false);
                transform.Find("shengji/anniu/jianzao").gameObject.SetActive(true);
                transform.Find("shengji/anniu/quxiao").gameObject.SetActive(false);
                transform.Find("shengji/zzxx").gameObject.SetActive(false);
            }
            else
            {
                m_IsMax = false;
                transform.Find("shengji/anniu/max").gameObject.SetActive(false);
                transform.Find("shengji/anniu/lijishengji").gameObject.SetActive(true);
                transform.Find("shengji/anniu/shengji").gameObject.SetActive(true);
                transform.Find("shengji/anniu/jianzao").gameObject.SetActive(false);
                transform.Find("shengji/anniu/quxiao").gameObject.SetActive(false);
                transform.Find("shengji/zzxx").gameObject.SetActive(false);
            }
        }
        // Runs last so a running timer's layout, with speed-up, cancel and progress bar, replaces
        // the idle buttons set above.
        refreshObjTime(m_BData);
    }
    //取消建造
    void cancelBuilding(long islandID, long bid, int type)
    {
        // Type 3 cancels are sent through the defense command with the id narrowed to int. On
        // success endTime is cleared and the popup reloads.
        if (type == 3)
        {
            StartCoroutine(NetCmd.CancelFangyuBuilding(islandID, (int)bid, (iid, id) =>
            {
                UnityEngine.Debug.Log("fyBuildCancel success");
                FangyuBuildingInfo info = PlayerData.GetFyBuilding(iid, id);
                info.endTime = 0;

                refreshObj();
            }));
        }
        else
        {
            StartCoroutine(NetCmd.BuildCancel(islandID, bid, (id) =>
            {
                UnityEngine.Debug.Log("BuildCancel success");
                BuildingInfo info = PlayerData.GetBuildingInfo(islandID, id);
                info.endTime = 0;
                // A cancelled first build (status 1) is removed from the island's building list. A
                // cancelled upgrade goes back to idle status 3.
                if (info.status == 1)
                {
                    PlayerData.BuildingList[islandID].Remove(info);
                }
                else
                {
                    info.status = 3;
                }
                refreshObj();
            }));
        }
       
    }

    /// <summary>
    /// Finishes the next level or first build at once for diamonds. It runs checkIsValid(false),
    /// which skips resource and item rows because getbuildcost already prices their shortfall. Then
    /// it compares diamonds and sends the request with 1 where doBuildLvUpOrCreate sends 0. Each
    /// success path closes the popup and refreshes the list window.
    /// </summary>
    void doBuildLvUpOrCreateimmediately()
    {
        int type = 2;
        // The price is worked out before the checks, the same value shown on the lijishengji
        // label.
        float cost = getbuildcost();
        if (m_BData.type != 3)
        {
            BuildingDB buildinfo = GameLocalData.GetBuildingDBByBIDLv(m_BData.buildingID, m_BData.lv + 1);
            if (buildinfo.CollectValue != string.Empty)
            {
                type = 1;
            }
        }

        // Checks unmet non-resource conditions and the build queue. Failures show their own
        // messages, so this method just returns.
        if (!checkIsValid(false))
        {
            return;
        }
        // The shortage hint names the resource from typedef id 1.
        if (PlayerData.RoleInfo.diamond < cost)
        {
            UI_Tips.MessageHint(this.gameObject, string.Format(GameLocalData.GetLocalText("Lack"),GameLocalData.GetLocalText(GameLocalData.GetTypedefDBByID(1).Name)));
            return;
        }
        m_ticks = 1;
        if (m_BData.type == 3)
        {
            // Type 3: the returned record is merged into PlayerData. A missing record is created
            // with the returned template id, and its count is set from the buffed MaxNumber for
            // the level of the building with template id 21.
            StartCoroutine(NetCmd.CreateFyBuild(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_BData.buildingID, 1, (arg1, arg2, arg3, begintime) =>
            {
                UnityEngine.Debug.Log("CreateFyBuild success");
                FangyuBuildingInfo info = PlayerData.GetFyBuilding(arg1, arg2);
                BuildingInfo minebuildingInfo = PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, 21);
                // This lookup uses minebuildingInfo.level directly, with no null guard like the
                // one in the speed-up callbacks.
                DefenseBudlingDB dddb = GameLocalData.GetDefenseBudlingDB(arg2, minebuildingInfo.level);
                if (info == null)
                {
                    info = new FangyuBuildingInfo();
                    info.tmpId = arg2;
                }
                info.count = (int)PlayerData.GetTrueNumByBuff(dddb.MaxNumber, new List<GameLocalData.BUFFTYPE> { GameLocalData.BUFFTYPE.Jianfangyu }, PlayerData.IslandList[PlayerData.MainLandIndex].id, true, 1, false);
                info.beginTime = begintime;
                info.endTime = arg3;
                PlayerData.AddFyBuildingList(arg1, info);
                UIFactory.DestroyUI<UI_BuildingPopup2>();
                UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(info.tmpId).name) + GameLocalData.GetLocalText("buildOver"));
                UI_Building_New ui = UIFactory.FindUI<UI_Building_New>();
                if (ui != null)
                {
                    ui.updatedata();
                }
            }));
        }
        else if (m_BData.lv > 0)
        {
            // Existing buildings are upgraded by server id. New ones are created by template id,
            // and the returned record is added to the island list.
            StartCoroutine(NetCmd.BuildUpgrade(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_BData.id, 1, (id, endtime, _type, lv) =>
            {
                UnityEngine.Debug.Log("BuildUpgrade success");
                BuildingInfo info = PlayerData.GetBuildingInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, id);
                if (type == 0)
                {
                    info.endTime = TimeTools.GetTimeAfterSubSecs((int)PlayerData.GetTrueNumByBuff(GameLocalData.GetBuildingDBByBIDLv(info.tmpId, info.level + 1).Time * 10, GameLocalData.BUFFTYPE.BuildSpeed, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1, false));
                    info.status = 2;
                }
                else
                {
                    info.level = lv;
                }

                UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(info.tmpId).name) + GameLocalData.GetLocalText("buildOver"));
                UIFactory.DestroyUI<UI_BuildingPopup2>();
                UI_Building_New ui = UIFactory.FindUI<UI_Building_New>();
                if (ui != null)
                {
                    ui.updatedata();
                }
            }));
        }
        else 
        {
            // The created record from the server is added as-is, then the popup closes.
            StartCoroutine(NetCmd.CreateBuilding(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_BData.buildingID, 1, (id, binfo) =>
            {
                PlayerData.AddBuildingList(PlayerData.IslandList[PlayerData.MainLandIndex].id, binfo);
                UIFactory.DestroyUI<UI_BuildingPopup2>();
                UI_Building_New ui = UIFactory.FindUI<UI_Building_New>();
                if (ui != null)
                {
                    ui.updatedata();
                }
            })); 
        }
    }

    /// <summary>
    /// Queued build or upgrade, sent with 0 to the same commands as the instant path. It runs every
    /// check with checkIsValid(true). isquestion controls a one-time confirmation, and the
    /// recursive call after the player confirms passes false so the prompt is not shown twice.
    /// </summary>
    void doBuildLvUpOrCreate(bool isquestion = true)
    {
        if (!checkIsValid(true))
        {
            return;
        }
        // The prompt appears only for building 8 at level 5, while the island's protection end
        // time is still in the future and xinshouHudun is 1.
        if (isquestion && m_BData.buildingID == 8 && TimeTools.GetSpanTime(PlayerData.IslandList[PlayerData.MainLandIndex].protectendtime) > 0 && m_BData.lv == 5
            && PlayerData.IslandList[PlayerData.MainLandIndex].xinshouHudun == 1)
        {
            UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1,GameLocalData.GetLocalText("centerlv6"),string.Empty,()=>{
                doBuildLvUpOrCreate(false);
            }));
            return;
        }
        m_ticks = 1;
        if (m_BData.type == 3)
        {
            // A type 3 build creates the record if it is missing, with count 0. The count is not
            // filled here, unlike the instant path.
            StartCoroutine(NetCmd.CreateFyBuild(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_BData.buildingID, 0, (arg1, arg2, arg3, begintime) =>
            {
                UnityEngine.Debug.Log("CreateFyBuild success");
                FangyuBuildingInfo info = PlayerData.GetFyBuilding(arg1, arg2);
                if (info == null)
                {
                    info = new FangyuBuildingInfo();
                    info.tmpId = arg2;
                    info.count = (int)0;
                }
                info.beginTime = begintime;
                info.endTime = arg3;
                PlayerData.AddFyBuildingList(arg1, info);
                refreshObj();
            }));
        }
        else if (m_BData.lv > 0)
        {
            // An upgrade callback with type 0 sets endTime from the buffed next-level Time and
            // marks status 2. Other types take the level returned by the server.
            StartCoroutine(NetCmd.BuildUpgrade(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_BData.id, 0, (id, endtime, type, lv) =>
            {
                UnityEngine.Debug.Log("BuildUpgrade success");
                BuildingInfo info = PlayerData.GetBuildingInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, id);
                if (type == 0)
                {
                    info.endTime = TimeTools.GetTimeAfterSubSecs((int)PlayerData.GetTrueNumByBuff(GameLocalData.GetBuildingDBByBIDLv(info.tmpId, info.level + 1).Time * 10, GameLocalData.BUFFTYPE.BuildSpeed, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1, false));
                    info.status = 2;
                }
                else
                {
                    info.level = lv;
                }

                // refreshObj keeps the popup open and switches it to the running-timer layout.
                refreshObj();
            }));
        }
        else
        {
            StartCoroutine(NetCmd.CreateBuilding(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_BData.buildingID, 0, (id, binfo) =>
            {
                PlayerData.AddBuildingList(PlayerData.IslandList[PlayerData.MainLandIndex].id, binfo);
                refreshObj();
            }));
        }
    }

    /// <summary>
    /// Shared gate for the build actions. Unmet rows block first. Then a full build queue either
    /// offers to buy another slot or reports the shortage. Last, with isneedcheckres, the resource
    /// totals are checked. It returns false after showing exactly one message or popup.
    /// </summary>
    bool checkIsValid(bool isneedcheckres = true)
    {
        for (int i = 0; i < m_conditionlist.Count; i++)
        {
            // With isneedcheckres every unmet row blocks. Without it, resource rows (type 3) and
            // item rows (type 4) are let through.
            if (isneedcheckres)
            {
                if (!m_conditionlist[i].unlock)
                {
                    UI_Tips.MessageHint(this.gameObject, GameLocalData.GetLocalText("nolvup"));
                    return false;
                }
            }
            else
            {
                if (!m_conditionlist[i].unlock && m_conditionlist[i].type != 3 && m_conditionlist[i].type != 4)
                {
                    UI_Tips.MessageHint(this.gameObject, GameLocalData.GetLocalText("nolvup"));
                    return false;
                }
            }
        }
        // The queue is full when the number of slots is no greater than the number of busy
        // buildings on the main island.
        if (PlayerData.GetRestFactoryNum(1) <= PlayerData.GetBuildingNum(PlayerData.IslandList[PlayerData.MainLandIndex].id))
        {
            // Below the maximum slot count an extra slot can be bought. At the maximum only a
            // shortage popup is shown.
            if (PlayerData.GetRestFactoryNum(1) < GameLocalData.GetBuildMaxCnt())
            {
                // extranum is the number of slots beyond the base count. It selects one
                // comma-separated entry of the "BuildQueue" setting. Example: 2 slots with a base
                // of 1 gives entry 1, whose second "|" part goes into the text, with extranum+2 as
                // the other argument.
                int extranum = PlayerData.GetRestFactoryNum(1) - GameLocalData.GetBaseBuildingNum();
                string str = GameLocalData.GetSettingDBByParam("BuildQueue").Value;
                string[] arr = str.Split(',');
                string[] costinfo = arr[extranum].Split('|');
                UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("AddBuildList"), costinfo[1],extranum + 2), string.Empty, () =>
                {
                    // Buying a slot does not restart the build. The player has to press the button
                    // again after the success hint.
                    StartCoroutine(NetCmd.AddFactoryList(PlayerData.IslandList[PlayerData.MainLandIndex].id, 1, () =>
                    {
                        UnityEngine.Debug.Log("AddFactoryList success");
                        UI_Tips.MessageHint(this.gameObject, GameLocalData.GetLocalText("AddBuildListSuccess"));
                    }));
                }));
            }
            else
            {
                UnityEngine.Debug.Log("队列不足");
                UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(2, string.Format(GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("BuildList")), string.Empty, null));
            }
            // Returns false in both queue branches, even after a slot purchase is started.
            return false;
        }
        // Resource totals are checked by GameLocalData.GetNotEnoughRes. A non-empty message blocks
        // and is shown in a popup.
        if (isneedcheckres)
        {
            string errmsg = GameLocalData.GetNotEnoughRes(PlayerData.IslandList[PlayerData.MainLandIndex].id,m_BData . lvupItemDic, 1);
            if (errmsg != string.Empty)
            {
                UnityEngine.Debug.Log("资源不足: " + errmsg);
                UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(2, errmsg, string.Empty, null));
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Updates the building's timer area every frame from Update, and once at the end of Init.
    /// While a build is running it shows the countdown, progress bar, speed-up, cancel and possibly
    /// free buttons. Otherwise it rebuilds the idle layout the same way Init does.
    /// </summary>
    void refreshObjTime(BuildingData data)
    {
        int sytime = TimeTools.GetSpanTime2(data.buildTime);
        // Divided by 100 and used as seconds, as in Init.
        int fentime = sytime / 100;
        // The running layout is used only while buildTime is set and time remains.
        if (data.buildTime > 0 && TimeTools.GetSpanTime2(data.buildTime) > 0)
        {
            transform.Find("shengji/lvup1").gameObject.SetActive(true);
            // The speed-up button yields to the help or free button if either is already showing.
            if (!transform.Find("shengji/anniu/qiuzhu").gameObject.activeSelf && !transform.Find("shengji/anniu/mianfei").gameObject.activeSelf)
            {
                transform.Find("shengji/anniu/shengji").gameObject.SetActive(true);
            }
            else
            {
                transform.Find("shengji/anniu/shengji").gameObject.SetActive(false);
            }
            
            transform.Find("shengji/anniu/shengji/queren").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Speedup");
            transform.Find("shengji/anniu/quxiao").gameObject.SetActive(true);
            transform.Find("shengji/anniu/lijishengji").gameObject.SetActive(false);
            transform.Find("shengji/anniu/jianzao").gameObject.SetActive(false);
            transform.Find("shengji/zzxx").gameObject.SetActive(false);
            transform.Find("shengji/anniu/max").gameObject.SetActive(false);
            m_IsMax = false;
            // Example: fentime 90061 gives 1 day and shows "1d 01:01:01". 3725 gives "01:02:05".
            // Under an hour shows "mm:ss".
            int day = fentime / 60 / 60 / 24;
            if (day > 0)
            {
                transform.Find("shengji/lvup1/timeBar").GetComponent<UILabel>().text = day+"d "+((fentime / 60 / 60) % 24).ToString("00") + ":" + ((fentime / 60) % 60).ToString("00") + ":" + ((fentime) % 60).ToString("00");
            }
            else if ((fentime / 60 / 60) % 24 > 0)
            {
                transform.Find("shengji/lvup1/timeBar").GetComponent<UILabel>().text = ((fentime / 60 / 60) % 24).ToString("00") + ":" + ((fentime / 60) % 60).ToString("00") + ":" + ((fentime) % 60).ToString("00");
            }
            else
            {
                transform.Find("shengji/lvup1/timeBar").GetComponent<UILabel>().text = ((fentime / 60) % 60).ToString("00") + ":" + ((fentime) % 60).ToString("00");
            }
            transform.Find("shengji/lvup1/jin").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
            float ff = 0;
            // The fill is the elapsed share of the whole duration. Example: subSecAll 36000 gives
            // 360000, and sytime 90000 gives 1 - 0.25 = 0.75. A subSecAll of 0 divides a positive
            // float by zero, which gives infinity and is clamped to 0.
            ff = 1 - (sytime / (float)(data.subSecAll * 10));
            if (ff >= 1)
            {
                ff = 1;
            }
            if (ff < 0)
            {
                ff = 0;
            }
            transform.Find("shengji/lvup1/jin").localScale = new Vector3(ff, 1, 1);


            // Once the time left fits within the VIP FreeTime, the free button takes over from
            // speed-up, even if it was not offered when Init ran.
            if (fentime <= GameLocalData.GetVipDBByLv(PlayerData.VipInfo.lv).FreeTime)
            {
                // The condition is false once the free button is showing and both the upgrade and
                // build buttons are hidden. After that, frames skip this block, so the pulse and
                // click handler are not added again every frame.
                if (!transform.Find("shengji/anniu/mianfei").gameObject.activeInHierarchy
                    || transform.Find("shengji/anniu/shengji").gameObject.activeInHierarchy
                    || transform.Find("shengji/anniu/jianzao").gameObject.activeInHierarchy)
                {
                    GameObject gg = transform.Find("shengji/anniu/qiuzhu").gameObject;
                    gg.SetActive(false);
                    transform.Find("shengji/anniu/mianfei").gameObject.SetActive(true);
                    iAction.AddAction(transform.Find("shengji/anniu/mianfei").gameObject, new ActionForever(new ActionSequence(new ActionScaleTo(0.7f, new Vector3(1.1f, 1.1f, 1.1f)), new ActionScaleTo(0.7f, new Vector3(1, 1, 1)))));
                    transform.Find("shengji/anniu/jianzao").gameObject.SetActive(false);
                    transform.Find("shengji/anniu/shengji").gameObject.SetActive(false);
                    int id = data.buildingID;
                    long _id = data.id;
                    UIEventListener.Get(transform.Find("shengji/anniu/mianfei/mfjs").gameObject).onClick = delegate(GameObject _btn)
                    {
                        StartCoroutine(NetCmd.VIPFree(1, id, () =>
                        {
                            if (data.type == 3)
                            {
                                UnityEngine.Debug.Log("FangyufreeSpeedUpSuccess");
                                int minelv = 0;
                                BuildingInfo minebuildingInfo = PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, 21);
                                if (minebuildingInfo != null)
                                {
                                    minelv = minebuildingInfo.level;
                                }
                                FangyuBuildingInfo info = PlayerData.GetFyBuilding(PlayerData.IslandList[PlayerData.MainLandIndex].id, id);
                                info.endTime = 0;
                                DefenseBudlingDB dddb = GameLocalData.GetDefenseBudlingDB(id, minelv);
                                info.count = (int)PlayerData.GetTrueNumByBuff(dddb.MaxNumber, new List<GameLocalData.BUFFTYPE> { GameLocalData.BUFFTYPE.Jianfangyu }, PlayerData.IslandList[PlayerData.MainLandIndex].id, true, 1, false);
                                UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(id).name) + GameLocalData.GetLocalText("buildOver"));
                                UIFactory.DestroyUI<UI_BuildingPopup2>();
                                UI_Building_New ui = UIFactory.FindUI<UI_Building_New>();
                                if (ui != null)
                                {
                                    ui.updatedata();
                                }
                            }
                            else
                            {
                                BuildingInfo info = PlayerData.GetBuildingInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, _id);
                                // A first build that is still at level 0 with status 2 is raised
                                // to 1 before the increment, so it ends at level 2.
                                if(info.status == 2 && info.level == 0)
                                {
                                    info.level = 1;
                                }
                                info.level++;
                                info.endTime = 0;
                                info.status = 3;
                                UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(info.tmpId).name) + GameLocalData.GetLocalText("buildOver"));
                                UIFactory.DestroyUI<UI_BuildingPopup2>();
                                UI_Building_New ui = UIFactory.FindUI<UI_Building_New>();
                                if (ui != null)
                                {
                                    ui.updatedata();
                                }
                            }
                        }));
                    };
                }
            }
        }
        else
        {
            // Idle type 3 layout, chosen by curCnt and cntMax as at the end of Init. This branch
            // also shows the instant button and the time block when the count is zero.
            if (data.type == 3)
            {
                if(data.curCnt == data.cntMax && data.cntMax == 0)
                {
                    transform.Find("shengji/anniu/max").gameObject.SetActive(false);
                    transform.Find("shengji/anniu/lijishengji").gameObject.SetActive(true);
                    transform.Find("shengji/anniu/qiuzhu").gameObject.SetActive(false);
                    transform.Find("shengji/anniu/shengji").gameObject.SetActive(false);
                    transform.Find("shengji/anniu/jianzao").gameObject.SetActive(true);
                    transform.Find("shengji/anniu/quxiao").gameObject.SetActive(false);
                    transform.Find("shengji/zzxx").gameObject.SetActive(true);
                }else if (data.curCnt == data.cntMax)
                {
                    m_IsMax = true;
                    transform.Find("shengji/anniu/max").gameObject.SetActive(true);
                    transform.Find("shengji/anniu/lijishengji").gameObject.SetActive(false);
                    transform.Find("shengji/anniu/qiuzhu").gameObject.SetActive(false);
                    transform.Find("shengji/anniu/shengji").gameObject.SetActive(false);
                    transform.Find("shengji/anniu/jianzao").gameObject.SetActive(false);
                    transform.Find("shengji/anniu/quxiao").gameObject.SetActive(false);
                    transform.Find("shengji/zzxx").gameObject.SetActive(false);
                }
                else if (data.curCnt == 0)
                {
                    m_IsMax = false;
                    transform.Find("shengji/anniu/max").gameObject.SetActive(false);
                    transform.Find("shengji/anniu/lijishengji").gameObject.SetActive(true);
                    transform.Find("shengji/anniu/qiuzhu").gameObject.SetActive(false);
                    transform.Find("shengji/anniu/shengji").gameObject.SetActive(false);
                    transform.Find("shengji/anniu/jianzao").gameObject.SetActive(true);
                    transform.Find("shengji/anniu/quxiao").gameObject.SetActive(false);
                    transform.Find("shengji/zzxx").gameObject.SetActive(true);
                }
                else
                {
                    m_IsMax = false;
                    transform.Find("shengji/anniu/max").gameObject.SetActive(false);
                    transform.Find("shengji/anniu/lijishengji").gameObject.SetActive(true);
                    transform.Find("shengji/anniu/qiuzhu").gameObject.SetActive(false);
                    transform.Find("shengji/anniu/shengji").gameObject.SetActive(true);
                    transform.Find("shengji/anniu/jianzao").gameObject.SetActive(false);
                    transform.Find("shengji/anniu/quxiao").gameObject.SetActive(false);
                    transform.Find("shengji/zzxx").gameObject.SetActive(true);
                }
            }
            else
            {
                // Idle non-type-3 buildings hide the progress bar and cancel button and show the
                // instant button and time block.
                transform.Find("shengji/lvup1").gameObject.SetActive(false);
                transform.Find("shengji/anniu/quxiao").gameObject.SetActive(false);
                transform.Find("shengji/anniu/lijishengji").gameObject.SetActive(true);
                transform.Find("shengji/zzxx").gameObject.SetActive(true);
            }

            // The next-level row decides between the time block and the max layout, as in Init.
            BuildingDB nextdbdata = GameLocalData.GetBuildingDBByBIDLv(data.buildingID, data.lv+1);
            if (nextdbdata != null || data.type == 3)
            {
                // Same write-back as in Init: a cntMax of 0 or less becomes 1 on the shared data
                // object.
                if (data.cntMax <= 0)
                {
                    data.cntMax = 1;
                }

                if (data.dbtime * data.buildCnt / 10 / 86400 > 0)
                {
                    transform.Find("shengji/zzxx/time").GetComponent<UILabel>().text = GameLocalData.GetLocalText("originaltime") + (data.dbtime * data.buildCnt / 10 / 86400).ToString("00") + "d " + ((data.dbtime * data.buildCnt / 10 / 3600) % 24).ToString("00") + ":" + ((data.dbtime * data.buildCnt / 10 / 60) % 60).ToString("00") + ":" + ((data.dbtime * data.buildCnt / 10) % 60).ToString("00");
                }
                else if ((data.dbtime * data.buildCnt / 10 / 3600) % 24 > 0)
                {
                    transform.Find("shengji/zzxx/time").GetComponent<UILabel>().text = GameLocalData.GetLocalText("originaltime") + ((data.dbtime * data.buildCnt / 10 / 3600) % 24).ToString("00") + ":" + ((data.dbtime * data.buildCnt / 10 / 60) % 60).ToString("00") + ":" + ((data.dbtime * data.buildCnt / 10) % 60).ToString("00");
                }
                else if ((data.dbtime * data.buildCnt / 10 / 60) % 60 > 0)
                {
                    transform.Find("shengji/zzxx/time").GetComponent<UILabel>().text = GameLocalData.GetLocalText("originaltime") + ((data.dbtime * data.buildCnt / 10 / 60) % 60).ToString("00") + ":" + ((data.dbtime * data.buildCnt / 10 ) % 60).ToString("00");
                }
                else
                {
                    transform.Find("shengji/zzxx/time").GetComponent<UILabel>().text = GameLocalData.GetLocalText("originaltime") + Mathf.CeilToInt((float)data.dbtime * (float)data.buildCnt / 10) + "s";
                }
                settrueTime(data.dbtime * data.buildCnt,GameLocalData.BUFFTYPE.BuildSpeed);
            }
            else
            { 
                // No next level: all action buttons and the time block are hidden and only max
                // shows.
                transform.Find("shengji/anniu/max").gameObject.SetActive(true);
                transform.Find("shengji/anniu/lijishengji").gameObject.SetActive(false);
                transform.Find("shengji/anniu/qiuzhu").gameObject.SetActive(false);
                transform.Find("shengji/anniu/shengji").gameObject.SetActive(false);
                transform.Find("shengji/anniu/jianzao").gameObject.SetActive(false);
                transform.Find("shengji/anniu/quxiao").gameObject.SetActive(false);
                transform.Find("shengji/zzxx").gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// One-time setup of the prefab. It hides both star groups, keeps the requirement block's start
    /// position for setNextLvUnLock, wires the close button, makes the description grow in height,
    /// and adds the gray backdrop and pop-in effect.
    /// </summary>
    void Awake()
    {
        transform.Find("shengji/4xing").gameObject.SetActive(false);
        transform.Find("shengji/5xing").gameObject.SetActive(false);
        // m_pos is the reference point setNextLvUnLock moves the requirement block from, so it has
        // to be saved before any Init moves it.
        m_pos = transform.Find("shengji/tiaojian").localPosition;
        UIEventListener.Get(transform.Find("shengji/di0222/guanbi").gameObject).onClick = (GameObject btn) =>
        {
            UIFactory.DestroyUI<UI_BuildingPopup2>();
        };
        transform.Find("shengji/miaosu").GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
        transform.Find("shengji/miaosu").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
        UIFactory.GrayShade(-1, this.gameObject, 0.7f);
        UITool.UIPopUp(this.gameObject);
    }
    void Start()
    {

    }

    /// <summary>
    /// Each frame: running timers are redrawn, then the requirement rows. Once status reaches 3 the
    /// timer stops updating until refreshObj reruns Init.
    /// </summary>
    void Update()
    {
        if (m_BData != null && m_BData.status != 3)
        {
            refreshObjTime(m_BData);
        }
        if (m_TData != null && m_TData.status != 3)
        {
            refreshObjTime(m_TData);
        }
        RefreshCondition();
    }

    #region 解锁
    /// <summary>
    /// Fills the strip of things the next level unlocks. An empty or null string hides the strip
    /// and moves the requirement block up 140 units. Otherwise each entry gets a slot: an existing
    /// child named by its index, or a clone of icon1 spaced to the right. The icon1 to icon4
    /// templates stay hidden.
    /// </summary>
    void setNextLvUnLock(string nextlvunlock)
    {
        GameObject oneobj = transform.Find("shengji/jiesuo/sc/ScrollView/icon1").gameObject;
        Vector3 twopos = transform.Find("shengji/jiesuo/sc/ScrollView/icon2").localPosition;
        // The slot spacing is the horizontal distance between the icon1 and icon2 templates.
        float disposx = twopos.x - oneobj.transform.localPosition.x;
        oneobj.SetActive(false);
        transform.Find("shengji/jiesuo/sc/ScrollView/icon2").gameObject.SetActive(false);
        transform.Find("shengji/jiesuo/sc/ScrollView/icon3").gameObject.SetActive(false);
        transform.Find("shengji/jiesuo/sc/ScrollView/icon4").gameObject.SetActive(false);
        if (nextlvunlock == null || nextlvunlock == string.Empty)
        {
            transform.Find("shengji/jiesuo").gameObject.SetActive(false);
            transform.Find("shengji/tiaojian").localPosition = m_pos + new Vector3(0, 140, 0);
            return;
        }
        List<NextLvunLockItem> nextList = new List<NextLvunLockItem>();
        // Entries are separated by commas and fields by "|". Field 0 picks the kind: 1 reads a
        // building row by fields 1 and 2, 2 reads a technology row, and 3 reads a part recipe by
        // field 1. Kinds 1 and 2 take their level from field 3. Any other kind keeps only its
        // type.
        string[] arr = nextlvunlock.Split(',');
        for (int i = 0; i < arr.Length; i++)
        {
            NextLvunLockItem itemdata = new NextLvunLockItem();
            string[] aa = arr[i].Split('|');
            itemdata.type = int.Parse(aa[0]);
            if (int.Parse(aa[0]) == 1)
            {
                BuildingDB dbdata = GameLocalData.GetBuildingDBByBIDLv(int.Parse(aa[1]), int.Parse(aa[2]));
                itemdata.id = dbdata.Id;
                itemdata.lv = int.Parse(aa[3]);
                itemdata.icon = dbdata.Icon;
            }
            else if (int.Parse(aa[0]) == 2)
            {
                TechnologyDB dbdata = GameLocalData.GetTechnologyDBByTIDLV(int.Parse(aa[1]), int.Parse(aa[2]));
                itemdata.id = dbdata.Id;
                itemdata.lv = int.Parse(aa[3]);
                itemdata.icon = dbdata.Icon;
            }
            else if (int.Parse(aa[0]) == 3)
            {
                PartRecipeDB recipesdb = GameLocalData.GetPartRecipeDBByID(int.Parse(aa[1]));
                itemdata.id = recipesdb.Id;
                itemdata.lv = -1;
                itemdata.icon = recipesdb.Icon;
                itemdata.star = recipesdb.Star;
            }
            nextList.Add(itemdata);
        }
        for (int i = 0; i < nextList.Count; i++)
        {
            GameObject obj = null;
            // Slots named "0", "1", … are reused when they already exist, so calling this again
            // does not add duplicates.
            if (transform.Find("shengji/jiesuo/sc/ScrollView/" + i) != null)
            {
                obj = transform.Find("shengji/jiesuo/sc/ScrollView/" + i).gameObject;
            }
            else
            {
                obj = GameObject.Instantiate(oneobj) as GameObject;
                obj.name = i + "";
                obj.transform.parent = oneobj.transform.parent;
                obj.transform.localScale = new Vector3(1, 1, 1);
                obj.transform.localPosition = oneobj.transform.localPosition + new Vector3(disposx * i, 0, 0);
                obj.SetActive(true);
            }
            UITool.ChangeSprIcon(obj.transform.Find("jiesuoicon1").GetComponent<UISprite>(), nextList[i].icon);
            // Star display works as in Init. Building and technology entries keep star 0, which is
            // even and uses 4xing with no extra stars cloned.
            if (nextList[i].star % 2 == 0)
            {
                obj.transform.Find("4xing").gameObject.SetActive(true);
                obj.transform.Find("5xing").gameObject.SetActive(false);
                GameObject star1 = obj.transform.Find("4xing/xing1").gameObject;
                for (int j = 1; j < 4; j++)
                {
                    if (j < nextList[i].star)
                    {
                        GameObject gg = GameObject.Instantiate(star1) as GameObject;
                        gg.transform.parent = obj.transform.Find("4xing/xing" + (j + 1));
                        gg.transform.localScale = new Vector3(1, 1, 1);
                        gg.transform.localPosition = new Vector3(0, 0, 0);
                    }
                }
            }
            else
            {
                obj.transform.Find("5xing").gameObject.SetActive(true);
                obj.transform.Find("4xing").gameObject.SetActive(false);
                GameObject star1 = obj.transform.Find("5xing/xing1").gameObject;
                for (int j = 1; j < 5; j++)
                {
                    if (j < nextList[i].star)
                    {
                        GameObject gg = GameObject.Instantiate(star1) as GameObject;
                        gg.transform.parent = obj.transform.Find("5xing/xing" + (j + 1));
                        gg.transform.localScale = new Vector3(1, 1, 1);
                        gg.transform.localPosition = new Vector3(0, 0, 0);
                    }
                }
            }
            // The entry is copied into a local, so each click handler keeps its own entry.
            NextLvunLockItem itemdata = nextList[i];
            UITool.AddBoxCollider(obj.transform.Find("jiesuoicon1"));
            UIEventListener.Get(obj.transform.Find("jiesuoicon1").gameObject).onClick = delegate(GameObject btn)
            {
                // Only part recipe entries respond to a click. They open item tips with mode 4, or
                // mode 2 when the recipe's SecondaryType is 18.
                if (itemdata.type == 3)
                {
                    int type = 4;
                    PartRecipeDB dbdata = GameLocalData.GetPartRecipeDBByID(itemdata.id);
                    if (dbdata.SecondaryType == 18)
                    {
                        type = 2;
                    }
                    UI_ItemTips.Create(ItemTips.createData(type, itemdata.id, 0));
                }
            };
        }
        // Shown strip: the requirement block goes back to the saved position.
        transform.Find("shengji/jiesuo").gameObject.SetActive(true);
        transform.Find("shengji/tiaojian").localPosition = m_pos;

    }
    #endregion
    #region 需求条件

    /// <summary>
    /// Draws m_conditionlist as rows under tiaojian, reusing children named by index or cloning
    /// tiao1 downward. It runs every frame through RefreshCondition, and it also rewires each row's
    /// goto, free and speed-up buttons every time it runs.
    /// </summary>
    void setConditionInfo()
    {
        
        // At max level there is nothing to meet, so the whole block is hidden.
        if (transform.Find("shengji/anniu/max").gameObject.activeSelf)
        {
            transform.Find("shengji/tiaojian").gameObject.SetActive(false);
            return;
        }
        transform.Find("shengji/tiaojian").gameObject.SetActive(true);
        GameObject oneobj = transform.Find("shengji/tiaojian/tiao1").gameObject;
        Vector3 twopos = transform.Find("shengji/tiaojian/tiao2").localPosition;
        // Row spacing is the vertical gap between the tiao1 and tiao2 templates. Row i is placed i
        // gaps below tiao1.
        float disposy = oneobj.transform.localPosition.y - twopos.y;
        oneobj.SetActive(false);
        transform.Find("shengji/tiaojian/tiao2").gameObject.SetActive(false);
        transform.Find("shengji/tiaojian/tiao3").gameObject.SetActive(false);
        transform.Find("shengji/tiaojian/tiao4").gameObject.SetActive(false);
        for (int i = 0; i < m_conditionlist.Count; i++)
        {
            GameObject obj = null;
            // Looking up a row by its index name stops the per-frame redraw from cloning new rows.
            if (transform.Find("shengji/tiaojian").Find(i.ToString()) != null)
            {
                obj = transform.Find("shengji/tiaojian").Find(i.ToString()).gameObject;
            }
            else
            {
                obj = GameObject.Instantiate(oneobj) as GameObject;
                obj.name = i + "";
                obj.transform.parent = oneobj.transform.parent;
                obj.transform.localScale = new Vector3(1, 1, 1);
                obj.transform.localPosition = oneobj.transform.localPosition - new Vector3(0, i * disposy, 0);
                obj.SetActive(true);
            }

            UITool.ChangeSprIcon(obj.transform.Find("tiaoicon1").GetComponent<UISprite>(), m_conditionlist[i].icon);
            obj.transform.Find("mmingcccc").GetComponent<UILabel>().text = m_conditionlist[i].name;
            
            // A row with a future time that is not yet met shows a countdown instead of a level,
            // with a free or speed-up button and no goto button.
            if (m_conditionlist[i].time > 0 && m_conditionlist[i].time > ServerData.SystemTime && !m_conditionlist[i].unlock)
            {
                obj.transform.Find("dengjiji").gameObject.SetActive(false);
                obj.transform.Find("sjshijian").gameObject.SetActive(true);
                int sytime = TimeTools.GetSpanTime2(m_conditionlist[i].time);
                // Divided by 100 and used as seconds, as in refreshObjTime.
                int fentime = sytime / 100;
                if (m_conditionlist[i].time > 0 && TimeTools.GetSpanTime2(m_conditionlist[i].time) > 0)
                {
                    int day = fentime / 60 / 60 / 24;
                    if (day > 0)
                    {
                        obj.transform.Find("sjshijian").GetComponent<UILabel>().text = GameLocalData.GetLocalText("lvuping") + day + "d " + ((fentime / 60 / 60) % 24).ToString("00") + ":" + ((fentime / 60) % 60).ToString("00") + ":" + ((fentime) % 60).ToString("00");
                    }
                    else if ((fentime / 60 / 60) % 24 > 0)
                    {
                        obj.transform.Find("sjshijian").GetComponent<UILabel>().text = GameLocalData.GetLocalText("lvuping") + ((fentime / 60 / 60) % 24).ToString("00") + ":" + ((fentime / 60) % 60).ToString("00") + ":" + ((fentime) % 60).ToString("00");
                    }
                    else
                    {
                        obj.transform.Find("sjshijian").GetComponent<UILabel>().text = GameLocalData.GetLocalText("lvuping") + ((fentime / 60) % 60).ToString("00") + ":" + ((fentime) % 60).ToString("00");
                    }
                }
                // The row's free button replaces speed-up once the time left fits within the VIP
                // FreeTime.
                if (fentime <= GameLocalData.GetVipDBByLv(PlayerData.VipInfo.lv).FreeTime)
                {
                    obj.transform.Find("jiasu1").gameObject.SetActive(false);
                    obj.transform.Find("mianfei").gameObject.SetActive(true);
                }
                else
                {
                    obj.transform.Find("jiasu1").gameObject.SetActive(true);
                    obj.transform.Find("mianfei").gameObject.SetActive(false);
                }
                obj.transform.Find("qianwanniu").gameObject.SetActive(false);
            }
            else
            {
                obj.transform.Find("sjshijian").gameObject.SetActive(false);
                // Rows without a running timer show "Lv" plus the level only when it is above 0,
                // so resource and item rows with lv -1 have no level label.
                if (m_conditionlist[i].lv > 0)
                {
                    obj.transform.Find("dengjiji").gameObject.SetActive(true);
                    obj.transform.Find("dengjiji").GetComponent<UILabel>().text = "Lv" + m_conditionlist[i].lv;
                }
                else
                {
                    obj.transform.Find("dengjiji").gameObject.SetActive(false);
                }
                obj.transform.Find("jiasu1").gameObject.SetActive(false);
                obj.transform.Find("mianfei").gameObject.SetActive(false);
                if (!m_conditionlist[i].unlock)
                {
                    // Unmet rows get a goto button for types 1 and 2, for the type-3 row with id
                    // 1001, and for the type-4 row with id 560000. All other unmet rows have none.
                    if (m_conditionlist[i].type == 1 || m_conditionlist[i].type == 2
                        || (m_conditionlist[i].type == 3 && m_conditionlist[i].id == 1001)
                        || (m_conditionlist[i].type == 4 && m_conditionlist[i].id == 560000))
                    {
                        obj.transform.Find("qianwanniu").gameObject.SetActive(true);
                    }
                    else
                    {
                        obj.transform.Find("qianwanniu").gameObject.SetActive(false);
                    }
                }
                else
                {
                    obj.transform.Find("qianwanniu").gameObject.SetActive(false);
                }
            }
            // The two special rows use the "needmore" caption, and all others use "Goto".
            if ((m_conditionlist[i].type == 3 && m_conditionlist[i].id == 1001) || (m_conditionlist[i].type == 4 && m_conditionlist[i].id == 560000))
            {
                obj.transform.Find("qianwanniu/qianw").GetComponent<UILabel>().text = GameLocalData.GetLocalText("needmore");
            }
            else
            {
                obj.transform.Find("qianwanniu/qianw").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Goto");
            }

            // A met row shows the gouzi icon, and an unmet row shows the x icon.
            if (m_conditionlist[i].unlock)
            {
                obj.transform.Find("gouzi").gameObject.SetActive(true);
                obj.transform.Find("x").gameObject.SetActive(false);
            }
            else
            {
                obj.transform.Find("gouzi").gameObject.SetActive(false);
                obj.transform.Find("x").gameObject.SetActive(true);
            }

            // The row is copied into a local, so each handler acts on its own row.
            Condition success = m_conditionlist[i];
            UIEventListener.Get(obj.transform.Find("qianwanniu/an22").gameObject).onClick = delegate(GameObject btn)
            {
                UnityEngine.Debug.LogError("goto  co.type " + success.type);
                // Type 1 points the building window at the required building. If that window is
                // closed, the bottom menu opens tab 3 first and points once it is ready.
                if (success.type == 1)
                {
                    UI_Building_New ui = UIFactory.FindUI<UI_Building_New>();
                    if (ui != null)
                    {
                        ui.PointAt(success.id);
                    }
                    else
                    {
                        // The PointAt call is deferred to the Init callback, because the building
                        // window does not exist until the tab opens.
                        UIFactory.FindUI<UI_Bottom>().Init(3, () =>
                        {
                            UI_Building_New ui1 = UIFactory.FindUI<UI_Building_New>();
                            if (ui1 != null)
                            {
                                ui1.PointAt(success.id);
                            }
                        });
                    }
                }
                else if (success.type == 2)
                {
                    TechnologyDB dbdata = GameLocalData.GetTechnologyDBByTID(success.id);
                    UI_Tech_New.GotoByShowbyType(dbdata.ShowType, success.id);
                }
                else if (success.type == 3 && success.id == 1001)
                {
                    UI_Building_New ui = UIFactory.FindUI<UI_Building_New>();
                    if (ui != null)
                    {
                        ui.PointAt(7);
                    }
                }
                else if (success.type == 4 && success.id == 560000)
                {
                    UIFactory.FindUI<UI_Bottom>().Init(12, () =>
                    {
                        UIFactory.FindUI<UI_Shop_New>().m_ShopType = 4;
                    });
                }
                // Every goto click closes this popup, whichever branch ran.
                UIFactory.DestroyUI<UI_BuildingPopup2>();
            };
            UIEventListener.Get(obj.transform.Find("mianfei/mfjs").gameObject).onClick = delegate(GameObject btn)
            {
                // Type 1 rows send VIPFree with 1 for the required building. Other rows send 2 and
                // treat the id as a technology.
                if (success.type == 1)
                {
                    StartCoroutine(NetCmd.VIPFree(1, success.id, () =>
                    {
                        BuildingData data = UI_Building1.Getbuildingdata(success.id);
                        if (data.type == 3)
                        {
                            UnityEngine.Debug.Log("FangyufreeSpeedUpSuccess");
                            int minelv = 0;
                            BuildingInfo minebuildingInfo = PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, 21);
                            if (minebuildingInfo != null)
                            {
                                minelv = minebuildingInfo.level;
                            }
                            FangyuBuildingInfo info = PlayerData.GetFyBuilding(PlayerData.IslandList[PlayerData.MainLandIndex].id, success.id);
                            info.endTime = 0;
                            DefenseBudlingDB dddb = GameLocalData.GetDefenseBudlingDB(success.id, minelv);
                            info.count = (int)PlayerData.GetTrueNumByBuff(dddb.MaxNumber, new List<GameLocalData.BUFFTYPE> { GameLocalData.BUFFTYPE.Jianfangyu }, PlayerData.IslandList[PlayerData.MainLandIndex].id, true, 1, false);
                            UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(success.id).name) + GameLocalData.GetLocalText("buildOver"));
                            refreshObj();
                            UI_Building_New ui = UIFactory.FindUI<UI_Building_New>();
                            if (ui != null)
                            {
                                ui.updatedata();
                            }
                        }
                        else
                        {
                            // The required building's record is found by template id and marked
                            // finished locally, then this popup reloads so the row turns met.
                            BuildingInfo info = PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, success.id);
                            info.endTime = 0;
                            info.status = 3;
                            info.level++;
                            UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(info.tmpId).name) + GameLocalData.GetLocalText("buildOver"));
                            refreshObj();
                            UI_Building_New ui = UIFactory.FindUI<UI_Building_New>();
                            if (ui != null)
                            {
                                ui.updatedata();
                            }
                        }
                    }));
                }
                else
                {
                    //科技免费
                    StartCoroutine(NetCmd.VIPFree(2, success.id, () =>
                    {
                        // The required technology's record is marked finished the same way:
                        // endTime 0, status 3, level plus one.
                        ScienceInfo info = PlayerData.GetScienceInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, success.id);
                        info.endTime = 0;
                        info.status = 3;
                        info.level++;
                        UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetTechnologyDBByTID(info.tmpId).name) + GameLocalData.GetLocalText("researchOver"));
                        refreshObj();
                        UI_Building_New ui = UIFactory.FindUI<UI_Building_New>();
                        if (ui != null)
                        {
                            ui.updatedata();
                        }
                    }));
                }
            };
            UIEventListener.Get(obj.transform.Find("jiasu1/an11").gameObject).onClick = delegate(GameObject btn)
            {
                UnityEngine.Debug.Log("co type ：" + success.type + " ");
                // Speed-up on a row uses the required item's own data, not this popup's. Only type
                // 1 and type 2 rows respond, and only while they are busy.
                if (success.type == 1)
                {
                    BuildingData data = UI_Building1.Getbuildingdata(success.id);
                    UnityEngine.Debug.Log("id:" + success.id);
                    // Duration and ids follow the same rules as the popup's own speed-up button.
                    if (data.status != 3)
                    {
                        int playersubsectime = 0;
                        int bdtypeno = 0;
                        int bditemtype = 0;
                        long bdid = 0;
                        if (data.type == 3)//部队
                        {
                            bdtypeno = 8;
                            bditemtype = 10;
                            playersubsectime = data.subSecAll / 10;
                            bdid = data.buildingID;
                        }
                        else
                        {
           
                            bdtypeno = 8;
                            bditemtype = 1;
                            BuildingInfo binfo = PlayerData.GetBuildingInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, data.id);

                            if (binfo.status == 1)
                            {
                                playersubsectime = (int)PlayerData.GetTrueNumByBuff(GameLocalData.GetBuildingDBByBIDLv(binfo.tmpId, 1).Time * 10, GameLocalData.BUFFTYPE.BuildSpeed, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1) / 10;
                            }
                            else
                            {
                                playersubsectime = (int)PlayerData.GetTrueNumByBuff(GameLocalData.GetBuildingDBByBIDLv(binfo.tmpId, binfo.level + 1).Time * 10, GameLocalData.BUFFTYPE.BuildSpeed, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1) / 10;
                            }
                            bdid = data.id;
                        }
                        UI_SpeedUpPopup.CreateSpeedUpPopup(bdid, data.buildTime, playersubsectime, bdtypeno, bditemtype, (id, itemid, cost) =>
                        {

                            if (PlayerData.GetItemInfoCnt(itemid) <= 0 && PlayerData.RoleInfo.diamond < cost)
                            {
                                UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("Diamond")), string.Empty, null));
                                return;
                            }
                            // Type 3 success sets the new end time and refills the count without
                            // checking whether time remains, then reloads.
                            if (data.type == 3)
                            {
                                StartCoroutine(NetCmd.JiasuFangyuBuilding(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)id, itemid, cost, (iid, endtime, _id) =>
                                {
                                    UnityEngine.Debug.Log("FangyuBuildSpeUp success");
                                    int minelv = 0;
                                    BuildingInfo minebuildingInfo = PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, 21);
                                    if (minebuildingInfo != null)
                                    {
                                        minelv = minebuildingInfo.level;
                                    }
                                    DefenseBudlingDB dddb = GameLocalData.GetDefenseBudlingDB(data.buildingID, minelv);
                                    FangyuBuildingInfo info = PlayerData.GetFyBuilding(iid, _id);
                                    info.endTime = endtime;
                                    //计数
                                    info.count = (int)PlayerData.GetTrueNumByBuff(dddb.MaxNumber, new List<GameLocalData.BUFFTYPE> { GameLocalData.BUFFTYPE.Jianfangyu }, PlayerData.IslandList[PlayerData.MainLandIndex].id, true, 1, false);
                                    refreshObj();
                                }));
                            }
                            else
                            {
                                StartCoroutine(NetCmd.BuildSpeUp(PlayerData.IslandList[PlayerData.MainLandIndex].id, id, itemid, cost, (_id, endtime) =>
                                {
                                    UnityEngine.Debug.Log("BuildSpeUp success");
                                    BuildingInfo info = PlayerData.GetBuildingInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, _id);
                                    info.endTime = endtime;
                                    // The required building is marked finished only if the new end
                                    // time has already passed. Either way the popup reloads.
                                    if (TimeTools.GetSpanTime(endtime) <= 0)
                                    {
                                        info.level++;
                                        info.status = 3;
                                    }
                                    refreshObj();
                                }));
                            }
                        });
                    }
                }
                else if (success.type == 2)
                {
                    TechnologyData tecdata = UI_Technology.GetTechnologyData1(success.id);
                    // The technology duration uses the ResearchSpe buff, and the popup is opened
                    // with the type arguments 7 and 5.
                    if (tecdata.status != 3)
                    {
                        ScienceInfo sinfo = PlayerData.GetScienceInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, tecdata.id);
                        int num = 0;
                        if (sinfo.status == 1)
                        {
                            num = (int)PlayerData.GetTrueNumByBuff(GameLocalData.GetTechnologyDBByTIDLV(sinfo.tmpId, 1).Time * 10, GameLocalData.BUFFTYPE.ResearchSpe, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1) / 10;
                        }
                        else
                        {
                            num = (int)PlayerData.GetTrueNumByBuff(GameLocalData.GetTechnologyDBByTIDLV(sinfo.tmpId, sinfo.level + 1).Time * 10, GameLocalData.BUFFTYPE.ResearchSpe, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1) / 10;
                        }
                        UI_SpeedUpPopup.CreateSpeedUpPopup(tecdata.id, tecdata.buildTime, num, 7, 5, (id, itemid, cost) =>
                        {
                            if (PlayerData.GetItemInfoCnt(itemid) <= 0 && PlayerData.RoleInfo.diamond < cost)
                            {
                                UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("Diamond")), string.Empty, null));
                                return;
                            }
                            StartCoroutine(NetCmd.SpeUpTechnology(PlayerData.IslandList[PlayerData.MainLandIndex].id, id, itemid, cost, (_id, endtime) =>
                            {
                                UnityEngine.Debug.Log("SpeUpTechnology success");
                                ScienceInfo info = PlayerData.GetScienceInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, _id);
                                info.endTime = endtime;
                                // This check uses a strictly negative span, while the building
                                // paths use <= 0.
                                if (TimeTools.GetSpanTime(endtime) < 0)
                                {
                                    info.level++;
                                    info.status = 3;
                                }
                                refreshObj();
                            }));
                        });
                    }
                }
            };
        }
    }
    #endregion


    /// <summary>
    /// Technology twin of getcondition. It takes the table conditions for the technology's next
    /// level, drops rows that name the technology itself, and appends one type-3 row per resource.
    /// There is no item row, since technologies have no UseItem here.
    /// </summary>
    List<Condition> getcondition(TechnologyData Tdata)
    {
        List<Condition> conlist = GameLocalData.GetConditionsByTIdLv(PlayerData.IslandList[PlayerData.MainLandIndex].id, Tdata.technologyID, Tdata.lv + 1);
        for (int i = 0; i < conlist.Count; i++)
        {
            if (conlist[i].id == Tdata.technologyID)
            {
                conlist.Remove(conlist[i]);
            }
        }
        List<int> keylist = new List<int>(Tdata.lvupItemDic.Keys);
        for (int i = 0; i < keylist.Count; i++)
        {
            Condition condi = new Condition();
            int icon = -1;
            if (keylist[i] > 0)
            {
                icon = GameLocalData.GetTypedefDBByID(keylist[i]).icon;
                condi.name = PlayerData.GetResCnt(PlayerData.IslandList[PlayerData.MainLandIndex].id, keylist[i]) + "/" + Tdata.lvupItemDic[keylist[i]];
            }
            else
            {
                icon = GameLocalData.GetPartRecipeDBByID(-keylist[i]).Icon;
                condi.name = PlayerData.GetResCnt(PlayerData.IslandList[PlayerData.MainLandIndex].id, keylist[i]) + "/" + Tdata.lvupItemDic[keylist[i]];
            }
            condi.unlock = PlayerData.GetResCnt(PlayerData.IslandList[PlayerData.MainLandIndex].id, keylist[i]) >= Tdata.lvupItemDic[keylist[i]];
            condi.icon = icon;
            condi.lv = -1;
            condi.type = 3;
            condi.id = keylist[i];
            conlist.Add(condi);
        }
        return conlist;
    }

    /// <summary>
    /// Cancels a running research. On success a first research (status 1) is removed from the
    /// island's science list, an upgrade returns to status 3, and the popup reloads.
    /// </summary>
    void cancelResearch(long iid, long tid)
    {
        StartCoroutine(NetCmd.CancelTechnology(iid, tid, (id) =>
        {
            UnityEngine.Debug.Log("BuildCancel success");
            ScienceInfo info = PlayerData.GetScienceInfo(iid, id);
            info.endTime = 0;
            if (info.status == 1)
            {
                PlayerData.ScienceInfoDic[iid].Remove(info);
            }
            else
            {
                info.status = 3;
            }
            refreshObj();
        }));
    }
   
    /// <summary>
    /// Fills the popup for a technology, following Init(BuildingData) without stars or unit counts.
    /// Buttons call the technology methods: getbuildcost2, doBuildLvUpOrCreateT,
    /// doBuildLvUpOrCreateimmediately2 and cancelResearch. It ends with
    /// refreshObjTime(TechnologyData).
    /// </summary>
    void Init(TechnologyData Tdata)
    {
        // The unit count label is for buildings only, so it is hidden.
        transform.Find("shengji/fyushuliang").gameObject.SetActive(false);
        // The build button reads "Research" for technologies.
        transform.Find("shengji/anniu/jianzao/queren").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Research");
        m_TData = Tdata;
        TechnologyDB targetDB = GameLocalData.GetTechnologyDBByTIDLV(Tdata.technologyID, Tdata.lv);
        TechnologyDB nextTargetDB = GameLocalData.GetTechnologyDBByTIDLV(Tdata.technologyID, Tdata.lv + 1);
        string lvstr = string.Empty;
        if (Tdata.lv <= 0)
        {
            lvstr = string.Empty;
        }
        else
        {
            lvstr = "LV." + Tdata.lv;
        }
        transform.Find("shengji/sjcg").GetComponent<UILabel>().text = lvstr + Tdata.name;
        transform.Find("shengji/miaosu").GetComponent<UILabel>().text =Tdata.des;
        UITool.ChangeSprIcon(transform.Find("shengji/icon/tu").GetComponent<UISprite>(), Tdata.icon);
        UITool.AddBoxCollider(transform.Find("shengji/icon/tu"));
        UIEventListener.Get(transform.Find("shengji/icon/tu").GetComponent<UISprite>().gameObject).onClick = delegate(GameObject _obj)
        {
            UI_BuildingHelp.OpenUITechologyHelp(Tdata.technologyID);
        };

        m_conditionlist = getcondition(Tdata);
        setConditionInfo();
        string nextlvunlock = string.Empty;
        if (nextTargetDB != null)
        {
            nextlvunlock = nextTargetDB.NextLvClear;
        }
        setNextLvUnLock(nextlvunlock);
        // An idle technology with a next level shows its diamond price and both times. With no
        // next level only max is shown.
        if (Tdata.status == 3)
        {
            transform.Find("shengji/lvup1").gameObject.SetActive(false);
            if (nextTargetDB != null)
            {
                transform.Find("shengji/zzxx").gameObject.SetActive(true);
                // The diamond price from getbuildcost2, based on the missing key 2 and key 4
                // resources and on research time.
                transform.Find("shengji/anniu/lijishengji/zuans").GetComponent<UILabel>().text = getbuildcost2().ToString();
                // dbtime is used alone, with no count multiplier, in tenths of a second. Example:
                // 18000 shows "00:30:00" after the prefix.
                if (Tdata.dbtime / 10 / 86400 > 0)
                {
                    transform.Find("shengji/zzxx/time").GetComponent<UILabel>().text = GameLocalData.GetLocalText("originaltime") + (Tdata.dbtime / 10 / 86400).ToString("00") + "d " + ((Tdata.dbtime / 10 / 3600) % 24).ToString("00") + ":" + ((Tdata.dbtime / 10 / 60) % 60).ToString("00") + ":" + ((Tdata.dbtime / 10) % 60).ToString("00");
                }
                else if ((Tdata.dbtime / 10 / 3600) % 24 > 0)
                {
                    transform.Find("shengji/zzxx/time").GetComponent<UILabel>().text = GameLocalData.GetLocalText("originaltime") + ((Tdata.dbtime / 10 / 3600) % 24).ToString("00") + ":" + ((Tdata.dbtime / 10 / 60) % 60).ToString("00") + ":" + ((Tdata.dbtime / 10) % 60).ToString("00");
                }
                else if ((Tdata.dbtime / 10 / 60) % 60 > 0)
                {
                    transform.Find("shengji/zzxx/time").GetComponent<UILabel>().text =GameLocalData.GetLocalText("originaltime") + ((Tdata.dbtime / 10 / 60) % 60).ToString("00") + ":" + ((Tdata.dbtime / 10) % 60).ToString("00");
                }
                else
                {
                    transform.Find("shengji/zzxx/time").GetComponent<UILabel>().text = GameLocalData.GetLocalText("originaltime") + Mathf.CeilToInt(Tdata.dbtime / 10f) + "s";
                }
                // The buffed time uses ResearchSpe instead of BuildSpeed.
                settrueTime(Tdata.dbtime, GameLocalData.BUFFTYPE.ResearchSpe);
                transform.Find("shengji/anniu/max").gameObject.SetActive(false);
                m_IsMax = false;
            }
            else
            {
                // No next level. Unlike the building branch, this leaves the lijishengji label
                // unset.
                m_IsMax = false;
                transform.Find("shengji/anniu/max").gameObject.SetActive(true);
                transform.Find("shengji/anniu/lijishengji").gameObject.SetActive(false);
                transform.Find("shengji/anniu/qiuzhu").gameObject.SetActive(false);
                transform.Find("shengji/anniu/shengji").gameObject.SetActive(false);
                transform.Find("shengji/anniu/jianzao").gameObject.SetActive(false);
                transform.Find("shengji/anniu/quxiao").gameObject.SetActive(false);
                transform.Find("shengji/zzxx").gameObject.SetActive(false);
            }
        }
        // The instant research button: diamonds instead of resources, checked by
        // checkIsValidT(false).
        UIEventListener.Get(transform.Find("shengji/anniu/lijishengji/anniu").gameObject).onClick = delegate(GameObject _obj)
        {
            doBuildLvUpOrCreateimmediately2();
        };
        if (transform.Find("shengji/anniu") != null)
        {
            UIEventListener.Get(transform.Find("shengji/anniu/quxiao/anniu33").gameObject).onClick = delegate(GameObject _obj)
            {
                // Cancel works as for buildings. The message always names the next level, and half
                // of each cost is checked before cancelResearch.
                if (m_TData.status != 3)
                {
                    UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("IsCancel"), GameLocalData.GetLocalText("Research"), m_TData.name, m_TData.lv+1), string.Empty, () =>
                        {
                            Dictionary<int, int> dic = new Dictionary<int, int>();
                            foreach (KeyValuePair<int, int> kv in m_TData.lvupItemDic)
                            {
                                dic.Add(kv.Key, kv.Value / 2);
                            }
                            List<string> names = PlayerData.CheckResOverMethod(PlayerData.IslandList[PlayerData.MainLandIndex].id, dic);
                            if (names == null || names.Count == 0)
                            {
                                cancelResearch(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_TData.id);
                            }
                            else
                            {
                                string s = string.Empty;
                                for (int i = 0; i < names.Count; i++)
                                {
                                    s += names[i];
                                    if (i < names.Count - 1)
                                    {
                                        s += ",";
                                    }
                                }
                                UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("resOver"), s), string.Empty, () =>
                                     {
                                         cancelResearch(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_TData.id);
                                     }));
                            }
                        }));
                }
            };
        }
        else
        {
            Debug.LogError("anniu/an1");
            return;
        }
        transform.Find("shengji/anniu/shengji").gameObject.SetActive(true);
        transform.Find("shengji/anniu/mianfei").gameObject.SetActive(false);
        // Level 0 shows the research button. Higher levels show upgrade, which acts as
        // doBuildLvUpOrCreateT while idle.
        if (Tdata.lv > 0)
        {
            transform.Find("shengji/anniu/shengji").gameObject.SetActive(true);
            transform.Find("shengji/anniu/jianzao").gameObject.SetActive(false);
            transform.Find("shengji/anniu/shengji/queren").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Lvup");
        }
        else
        {
            transform.Find("shengji/anniu/shengji").gameObject.SetActive(false);
            transform.Find("shengji/anniu/jianzao").gameObject.SetActive(true);
            UIEventListener.Get(transform.Find("shengji/anniu/jianzao/an11").gameObject).onClick = delegate(GameObject _obj)
            {
                doBuildLvUpOrCreateT();
            };
        }
        // Same help gate as buildings. The request is sent with type 1 and the technology id.
        GameObject btnhelp = transform.Find("shengji/anniu/qiuzhu").gameObject;
        btnhelp.SetActive(false);
        long beens = 0;
        int truenum = (int)PlayerData.GetTrueNumByBuff(beens, new List<GameLocalData.BUFFTYPE> { GameLocalData.BUFFTYPE.AddAlhelp }, PlayerData.IslandList[PlayerData.MainLandIndex].id, true, 1, false);
        //这次建造时剩余时间
        int sytime = TimeTools.GetSpanTime2(m_TData.buildTime);
        int fentime = sytime / 100;
        // The free research button appears under the same FreeTime rule. Its handler sends VIPFree
        // with 2 and finishes the science record locally.
        if (fentime <= GameLocalData.GetVipDBByLv(PlayerData.VipInfo.lv).FreeTime && m_TData.buildTime > 0 && m_TData.status != 3)
        {
            transform.Find("shengji/anniu/mianfei").gameObject.SetActive(true);
            iAction.AddAction(transform.Find("shengji/anniu/mianfei").gameObject, new ActionForever(new ActionSequence(new ActionScaleTo(0.7f, new Vector3(1.1f, 1.1f, 1.1f)), new ActionScaleTo(0.7f, new Vector3(1, 1, 1)))));
            transform.Find("shengji/anniu/jianzao").gameObject.SetActive(false);
            transform.Find("shengji/anniu/shengji").gameObject.SetActive(false);
            int id = m_TData.technologyID;
            long _id = m_TData.id;
            UIEventListener.Get(transform.Find("shengji/anniu/mianfei/mfjs").gameObject).onClick = delegate(GameObject _btn)
                    {
                        StartCoroutine(NetCmd.VIPFree(2, id, () =>
                        {
                            ScienceInfo info = PlayerData.GetScienceInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, _id);
                            info.endTime = 0;
                            info.status = 3;
                            info.level++;
                            UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetTechnologyDBByTID(info.tmpId).name) + GameLocalData.GetLocalText("researchOver"));
                            UIFactory.DestroyUI<UI_BuildingPopup2>();
                            UI_Building_New ui = UIFactory.FindUI<UI_Building_New>();
                            if (ui != null)
                            {
                                ui.updatedata();
                            }
                        }));
                    };
        }
        else if (PlayerData.MyAlliance.info != null && truenum > 0 && Tdata.status != 3 && Tdata.guildhelp <= 0)
        {
            btnhelp.SetActive(true);
            transform.Find("shengji/anniu/shengji").gameObject.SetActive(false);
            transform.Find("shengji/anniu/jianzao").gameObject.SetActive(false);
            UIEventListener.Get(btnhelp.transform.Find("anniu66").gameObject).onClick = delegate(GameObject _btn)
            {
                TechnologyData tec = Tdata;
                GuildHelpBean grb = new GuildHelpBean();
                grb.id = tec.technologyID;
                grb.islandId = PlayerData.IslandList[PlayerData.MainLandIndex].id;
                grb.roleId = PlayerData.Roleid;
                grb.type = 1;
                btnhelp.SetActive(false);
                StartCoroutine(NetCmd.SendGuildHelp(grb, () =>
                {
                    transform.Find("shengji/anniu/shengji").gameObject.SetActive(true);
                    refreshObj();
                }));
            };
        }
        // A zero total time makes the an1 button unclickable. There is no type exemption here.
        if (Tdata.subSecAll == 0)
        {
            transform.Find("shengji/anniu/shengji/an1").GetComponent<BoxCollider>().enabled = false;
            transform.Find("shengji/anniu/shengji/an1").GetComponent<UIButton>().enabled = false;
            transform.Find("shengji/anniu/shengji/an1").GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
        }
        if (transform.Find("shengji/anniu/shengji") != null)
        {
            UIEventListener.Get(transform.Find("shengji/anniu/shengji/an1").gameObject).onClick = delegate(GameObject _obj)
            {
                // A busy technology opens the speed-up popup with its buffed full duration. An
                // idle one starts research normally.
                if (Tdata.status != 3)
                {
                    ScienceInfo sinfo = PlayerData.GetScienceInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, Tdata.id);
                    int dd = 0;
                    if (sinfo.status == 1)
                    {
                        dd = ((int)PlayerData.GetTrueNumByBuff(GameLocalData.GetTechnologyDBByTIDLV(sinfo.tmpId, 1).Time * 10, GameLocalData.BUFFTYPE.ResearchSpe, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1)) / 10;
                    }
                    else
                    {
                        dd = ((int)PlayerData.GetTrueNumByBuff(GameLocalData.GetTechnologyDBByTIDLV(sinfo.tmpId, sinfo.level + 1).Time * 10, GameLocalData.BUFFTYPE.ResearchSpe, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1)) / 10;
                    }
                    // The popup type arguments 7 and 5 are the same ones the requirement rows use
                    // for technologies.
                    UI_SpeedUpPopup.CreateSpeedUpPopup(Tdata.id, Tdata.buildTime, (int)dd, 7, 5, (id, itemid, cost) =>
                    {

                        if (PlayerData.GetItemInfoCnt(itemid) <= 0 && PlayerData.RoleInfo.diamond < cost)
                        {
                            UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("Diamond")), string.Empty, null));
                            return;
                        }
                        StartCoroutine(NetCmd.SpeUpTechnology(PlayerData.IslandList[PlayerData.MainLandIndex].id, id, itemid, cost, (_id, endtime) =>
                        {
                            UnityEngine.Debug.Log("SpeUpTechnology success");
                            ScienceInfo info = PlayerData.GetScienceInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, _id);
                            info.endTime = endtime;
                            // When no time remains, the record is finished and the popup closes.
                            // Otherwise the popup reloads with the new timer.
                            if (TimeTools.GetSpanTime(endtime) < 0)
                            {
                                info.level++;
                                info.status = 3;
                                UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetTechnologyDBByTID(info.tmpId).name) + GameLocalData.GetLocalText("researchOver"));
                                UIFactory.DestroyUI<UI_BuildingPopup2>();
                            }
                            else
                            {
                                refreshObj();
                            }
                        }));
                    });
                }
                else
                {
                    doBuildLvUpOrCreateT();
                }
            };
        }
        else
        {
            Debug.LogError("anniu/an");
            return;
        }
        // Runs last, so a running research's timer layout overrides the idle buttons.
        refreshObjTime(Tdata);
    }

    /// <summary>
    /// Technology version of refreshObjTime. It uses the same countdown, progress and free-button
    /// rules, and dbtime without a count for the idle time. It never changes m_IsMax.
    /// </summary>
    void refreshObjTime(TechnologyData data)
    {
        int sytime = TimeTools.GetSpanTime2(data.buildTime);
        int fentime = sytime / 100;
        if (data.buildTime > 0 && TimeTools.GetSpanTime2(data.buildTime) > 0)
        {
            transform.Find("shengji/lvup1").gameObject.SetActive(true);
            // The speed-up button again yields to the help or free button.
            if (!transform.Find("shengji/anniu/qiuzhu").gameObject.activeSelf && !transform.Find("shengji/anniu/mianfei").gameObject.activeSelf)
            {
                transform.Find("shengji/anniu/shengji").gameObject.SetActive(true);
            }
            else
            {
                transform.Find("shengji/anniu/shengji").gameObject.SetActive(false);
            }
            transform.Find("shengji/anniu/shengji/queren").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Speedup");
            transform.Find("shengji/anniu/quxiao").gameObject.SetActive(true);
            transform.Find("shengji/anniu/lijishengji").gameObject.SetActive(false);
            transform.Find("shengji/anniu/jianzao").gameObject.SetActive(false);
            transform.Find("shengji/zzxx").gameObject.SetActive(false);
            transform.Find("shengji/anniu/max").gameObject.SetActive(false);
            int day = fentime / 60 / 60 / 24;
            if (day > 0)
            {
                transform.Find("shengji/lvup1/timeBar").GetComponent<UILabel>().text = day + "d " + ((fentime / 60 / 60) % 24).ToString("00") + ":" + ((fentime / 60) % 60).ToString("00") + ":" + ((fentime) % 60).ToString("00");
            }
            else if ((fentime / 60 / 60) % 24 > 0)
            {
                transform.Find("shengji/lvup1/timeBar").GetComponent<UILabel>().text = ((fentime / 60 / 60) % 24).ToString("00") + ":" + ((fentime / 60) % 60).ToString("00") + ":" + ((fentime) % 60).ToString("00");
            }
            else
            {
                transform.Find("shengji/lvup1/timeBar").GetComponent<UILabel>().text = ((fentime / 60) % 60).ToString("00") + ":" + ((fentime) % 60).ToString("00");
            }
            transform.Find("shengji/lvup1/jin").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
            float ff = 0;
            ff = 1 - (sytime / (float)(data.subSecAll * 10));
            if (ff >= 1)
            {
                ff = 1;
            }
            if (ff < 0)
            {
                ff = 0;
            }
            transform.Find("shengji/lvup1/jin").localScale = new Vector3(ff, 1, 1);


            // Same takeover rule as for buildings, with VIPFree type 2 and "researchOver" in the
            // hint.
            if (fentime <= GameLocalData.GetVipDBByLv(PlayerData.VipInfo.lv).FreeTime)
            {
                if (!transform.Find("shengji/anniu/mianfei").gameObject.activeInHierarchy
                    || transform.Find("shengji/anniu/shengji").gameObject.activeInHierarchy
                    || transform.Find("shengji/anniu/jianzao").gameObject.activeInHierarchy)
                {
                    GameObject gg = transform.Find("shengji/anniu/qiuzhu").gameObject;
                    gg.SetActive(false);
                    transform.Find("shengji/anniu/mianfei").gameObject.SetActive(true);
                    iAction.AddAction(transform.Find("shengji/anniu/mianfei").gameObject, new ActionForever(new ActionSequence(new ActionScaleTo(0.7f, new Vector3(1.1f, 1.1f, 1.1f)), new ActionScaleTo(0.7f, new Vector3(1, 1, 1)))));
                    transform.Find("shengji/anniu/jianzao").gameObject.SetActive(false);
                    transform.Find("shengji/anniu/shengji").gameObject.SetActive(false);
                    int id = data.technologyID;
                    long _id = data.id;
                    UIEventListener.Get(transform.Find("shengji/anniu/mianfei/mfjs").gameObject).onClick = delegate(GameObject _btn)
                    {
                        StartCoroutine(NetCmd.VIPFree(2, id, () =>
                        {
                            ScienceInfo info = PlayerData.GetScienceInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, _id);
                            info.endTime = 0;
                            info.status = 3;
                            info.level++;
                            UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetTechnologyDBByTID(info.tmpId).name) + GameLocalData.GetLocalText("researchOver"));
                            UIFactory.DestroyUI<UI_BuildingPopup2>();
                        }));
                    };
                }
            }
        }
        else
        {
            // Idle layout: the progress bar and cancel button are hidden, and the instant button
            // and time block are shown.
            transform.Find("shengji/lvup1").gameObject.SetActive(false);
            transform.Find("shengji/anniu/quxiao").gameObject.SetActive(false);
            transform.Find("shengji/anniu/lijishengji").gameObject.SetActive(true);
            transform.Find("shengji/zzxx").gameObject.SetActive(true);
            // A missing next-level row switches to the max layout.
            TechnologyDB nextally = GameLocalData.GetTechnologyDBByTIDLV(data.technologyID, data.lv + 1);
            if (nextally != null)
            {
                if (data.dbtime / 10 / 86400 > 0)
                {
                    transform.Find("shengji/zzxx/time").GetComponent<UILabel>().text = GameLocalData.GetLocalText("originaltime") + (data.dbtime / 10 / 86400).ToString("00") + "d " + ((data.dbtime / 10 / 3600) % 24).ToString("00") + ":" + ((data.dbtime / 10 / 60) % 60).ToString("00") + ":" + ((data.dbtime / 10) % 60).ToString("00");
                }
                else if ((data.dbtime / 10 / 3600) % 24 > 0)
                {
                    transform.Find("shengji/zzxx/time").GetComponent<UILabel>().text = GameLocalData.GetLocalText("originaltime") + ((data.dbtime / 10 / 3600) % 24).ToString("00") + ":" + ((data.dbtime / 10 / 60) % 60).ToString("00") + ":" + ((data.dbtime / 10) % 60).ToString("00");
                }
                else if ((data.dbtime / 10 / 60) % 60 > 0)
                {
                    transform.Find("shengji/zzxx/time").GetComponent<UILabel>().text = GameLocalData.GetLocalText("originaltime") + ((data.dbtime / 10 / 60) % 60).ToString("00") + ":" + ((data.dbtime / 10) % 60).ToString("00");
                }
                else
                {
                    transform.Find("shengji/zzxx/time").GetComponent<UILabel>().text = GameLocalData.GetLocalText("originaltime") + Mathf.CeilToInt(data.dbtime / 10f) + "s";
                }
                settrueTime(data.dbtime, GameLocalData.BUFFTYPE.ResearchSpe);
            }
            else
            {
                transform.Find("shengji/anniu/max").gameObject.SetActive(true);
                transform.Find("shengji/anniu/lijishengji").gameObject.SetActive(false);
                transform.Find("shengji/anniu/qiuzhu").gameObject.SetActive(false);
                transform.Find("shengji/anniu/shengji").gameObject.SetActive(false);
                transform.Find("shengji/anniu/jianzao").gameObject.SetActive(false);
                transform.Find("shengji/anniu/quxiao").gameObject.SetActive(false);
                transform.Find("shengji/zzxx").gameObject.SetActive(false);
            }
        }


    }

    /// <summary>
    /// Starts normal research or a research upgrade, sent with 0. checkIsValidT(true) must pass
    /// first, covering both the queue and the resources. On success the popup reloads instead of
    /// closing.
    /// </summary>
    void doBuildLvUpOrCreateT()
    {
       
        int recipecost = 0;
        int techbookcost = 0;
        float pmdcost = 0;
        List<int> keylist = new List<int>(m_TData.lvupItemDic.Keys);
        for (int i = 0; i < keylist.Count; i++)
        {
            if (keylist[i] == 2)
            {
                ResourceDiscountDB df = GameLocalData.GetResourceDiscountDBByType(11, m_TData.lvupItemDic[keylist[i]]);
                pmdcost += df.ParameterA / 10000f * m_TData.lvupItemDic[keylist[i]] + df.ParameterB;
            }
            else if (keylist[i] == 4)
            {
                ResourceDiscountDB df = GameLocalData.GetResourceDiscountDBByType(12, m_TData.lvupItemDic[keylist[i]]);
                pmdcost += df.ParameterA / 10000f * m_TData.lvupItemDic[keylist[i]] + df.ParameterB;
            }
        }
        ResourceDiscountDB rddb = null;
        rddb = GameLocalData.GetResourceDiscountDBByType(5, m_TData.subSecAll / 10);
        pmdcost += rddb.ParameterA / 10000f * (m_TData.subSecAll / 10) + rddb.ParameterB;


        TechnologyDB db = GameLocalData.GetTechnologyDBByTIDLV(m_TData.technologyID, m_TData.lv + 1);
        int buildtime = m_TData.subSecAll / 10;
        int displaytime = 3;
        foreach (KeyValuePair<int, int> kv in m_TData.lvupItemDic)
        {
            switch (kv.Key)
            {
                case 2:
                    recipecost = kv.Value;
                    break;
                case 4:
                    techbookcost = kv.Value;
                    break;
            }

        }
        // Every check runs before anything is sent. If it fails, checkIsValidT has already shown
        // its message.
        if (!checkIsValidT(true))
        {
            return;
        }
        m_ticks = 1;
        // Existing technologies are upgraded by server id. New ones are created by technology id,
        // and the returned record is added to the island.
        if (m_TData.lv > 0)
        {
            StartCoroutine(NetCmd.UpgradeTechnology(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_TData.id, 0, (id, endtime, _type, lv) =>
            {
                UnityEngine.Debug.Log("UpgradeTechnology success");
                ScienceInfo info = PlayerData.GetScienceInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, id);
                // A callback type of 0 stores the returned end time and marks status 2. Other
                // types take the returned level.
                if (_type == 0)
                {
                    info.endTime = endtime;
                    info.status = 2;
                }
                else
                {
                    info.level = lv;
                }
                refreshObj();
            }));
        }
        else
        {
            StartCoroutine(NetCmd.CreateTechnology(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_TData.technologyID, 0, (iid, sinfo) =>
            {
                UnityEngine.Debug.Log("CreateTechnology success");
                PlayerData.AddScienceInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, sinfo);
                refreshObj();
            }));

        }
    }

    /// <summary>
    /// Gate for research. Any research already counted on the main island blocks with the
    /// research-queue shortage popup. With isneedcheckres, the resource totals are then checked as
    /// for buildings.
    /// </summary>
    bool checkIsValidT(bool isneedcheckres = true)
    {
        // A single queue: any research in progress blocks a new one, with no option to buy a slot.
        if (PlayerData.GetTechNum(PlayerData.IslandList[PlayerData.MainLandIndex].id) > 0)
        {
            UnityEngine.Debug.Log("队列不足");
            UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(2, string.Format(GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("ResearchList")), string.Empty, null));
            return false;
        }
        if (isneedcheckres)
        {
            string errmsg = GameLocalData.GetNotEnoughRes(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_TData.lvupItemDic, 1);
            if (errmsg != string.Empty)
            {
                UnityEngine.Debug.Log("资源不足: " + errmsg);
                UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(2, errmsg, string.Empty, null));
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Diamond price for finishing research at once, rounded up. It prices the missing parts of
    /// resource key 2 (table type 11) and key 4 (table type 12), each row chosen by the full
    /// requirement. It then adds the time term from table type 5, keyed and scaled by subSecAll/10.
    /// </summary>
    int getbuildcost2()
    {
        int recipecost = 0;
        int techbookcost = 0;
        float pmdcost = 0;
        List<int> keylist = new List<int>(m_TData.lvupItemDic.Keys);
        for (int i = 0; i < keylist.Count; i++)
        {
            if (keylist[i] == 2)
            {
                // Example: need 500 of key 2 with 200 owned gives 300. With ParameterA 1000 and
                // ParameterB 0 this adds 30.
                int metar = m_TData.lvupItemDic[keylist[i]] - (int)PlayerData.GetResCnt(PlayerData.IslandList[PlayerData.MainLandIndex].id, 2);
                if (metar <= 0)
                {
                    metar = 0;
                }
                ResourceDiscountDB df = GameLocalData.GetResourceDiscountDBByType(11, m_TData.lvupItemDic[keylist[i]]);
                pmdcost += df.ParameterA / 10000f * metar + df.ParameterB;
            }
            else if (keylist[i] == 4)
            {
                // Key 4 is handled the same way. A surplus clamps to 0, but the row's ParameterB
                // is still added.
                int togetbook = m_TData.lvupItemDic[keylist[i]] - (int)PlayerData.GetResCnt(PlayerData.IslandList[PlayerData.MainLandIndex].id, 4);
                if (togetbook <= 0)
                {
                    togetbook = 0;
                }
                ResourceDiscountDB df = GameLocalData.GetResourceDiscountDBByType(12, m_TData.lvupItemDic[keylist[i]]);
                pmdcost += df.ParameterA / 10000f * togetbook + df.ParameterB;
            }
        }
        ResourceDiscountDB rddb = null;
        // Time term. Example: subSecAll 6000 gives 600, and ParameterA 200 with ParameterB 2 adds
        // 200/10000*600+2 = 14.
        rddb = GameLocalData.GetResourceDiscountDBByType(5, m_TData.subSecAll / 10);
        pmdcost += rddb.ParameterA / 10000f * (m_TData.subSecAll / 10) + rddb.ParameterB;
        TechnologyDB db = GameLocalData.GetTechnologyDBByTIDLV(m_TData.technologyID, m_TData.lv + 1);
        int buildtime = m_TData.subSecAll / 10;
        int displaytime = 3;
        foreach (KeyValuePair<int, int> kv in m_TData.lvupItemDic)
        {
            switch (kv.Key)
            {
                case 2:
                    recipecost = kv.Value;
                    break;
                case 4:
                    techbookcost = kv.Value;
                    break;
            }

        }
        // Only pmdcost affects the result, rounded up to a whole diamond.
        return Mathf.CeilToInt(pmdcost);
    }

    /// <summary>
    /// Finishes research at once for diamonds. It checks only the research queue, compares the
    /// getbuildcost2 price with the player's diamonds, and sends the request with 1. Each success
    /// path closes the popup, shows the "researchOver" hint and refreshes the building list window.
    /// </summary>
    void doBuildLvUpOrCreateimmediately2()
    {
        float cost = getbuildcost2();
        TechnologyDB db = GameLocalData.GetTechnologyDBByTIDLV(m_TData.technologyID, m_TData.lv + 1);
        // Resources are not checked here, because the diamond price covers their shortfall.
        if (!checkIsValidT(false))
        {
            return;
        }
        // The shortage hint names the resource from typedef id 1, as in the building path.
        if (PlayerData.RoleInfo.diamond < cost)
        {
            //钻石不足
            UI_Tips.MessageHint(this.gameObject, string.Format(GameLocalData.GetLocalText("Lack"),GameLocalData.GetLocalText(GameLocalData.GetTypedefDBByID(1).Name)));
            return;
        }
        m_ticks = 1;
        // Upgrades use the server id, and first research uses the technology id, as in
        // doBuildLvUpOrCreateT.
        if (m_TData.lv > 0)
        {
            StartCoroutine(NetCmd.UpgradeTechnology(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_TData.id, 1, (id, endtime, _type, lv) =>
            {
                UnityEngine.Debug.Log("UpgradeTechnology success");
                ScienceInfo info = PlayerData.GetScienceInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, id);
                if (_type == 0)
                {
                    info.endTime = endtime;
                    info.status = 2;
                }
                else
                {
                    info.level = lv;
                }
                // The popup is destroyed before the hint and list refresh, which do not depend on
                // it.
                UIFactory.DestroyUI<UI_BuildingPopup2>();
                UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetTechnologyDBByTID(info.tmpId).name) + GameLocalData.GetLocalText("researchOver"));
                UI_Building_New ui = UIFactory.FindUI<UI_Building_New>();
                if (ui != null)
                {
                    ui.updatedata();
                }
            }));
        }
        else
        {
            // The created record is added to the island before the popup closes, so the list
            // refresh below already includes it.
            StartCoroutine(NetCmd.CreateTechnology(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_TData.technologyID, 1, (iid, sinfo) =>
            {
                UnityEngine.Debug.Log("CreateTechnology success");
                PlayerData.AddScienceInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, sinfo);
                UIFactory.DestroyUI<UI_BuildingPopup2>();
                UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetTechnologyDBByTID(sinfo.tmpId).name) + GameLocalData.GetLocalText("researchOver"));
                UI_Building_New ui = UIFactory.FindUI<UI_Building_New>();
                if (ui != null)
                {
                    ui.updatedata();
                }
            }));
        }
    }
}
