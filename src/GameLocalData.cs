/*
 * Loads the game's static configuration tables from JSON text assets under the Json/ resource
 * folder and answers lookups over them. The s_InitTbls entries only record which file feeds which
 * row type. A table is read, parsed by GameJson into a List of rows and cached by Type the first
 * time GetData asks for it. LoadLocalData, or LoadLocalLangData for the two text tables, must
 * therefore run before any lookup, and again after Reset. Lookups are linear scans that return the
 * first matching row, null, 0 or an empty value, and several helpers join rows with PlayerData to
 * work out costs, shortages, unlock conditions and map-point actions.
 */
using UnityEngine;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using System;
/// <summary>
/// All members are static, so the table cache and the file registry are shared by every caller, and
/// one Reset affects all of them.
/// </summary>
public class GameLocalData
{
    public static int SpyUnitID = 1;
    public static int SpecMapAreaIcon = 5026;
    /// <summary>
    /// ZhangaiID and ZhangaiID2 are the two template ids that GetActionListByMapPointInfo leaves
    /// out of action 14 when a point is unowned.
    /// </summary>
    public static int ZhangaiID = 1001;
    public static int ZhangaiID2 = 1002;
    public static int Suijibanjia = 500000;
    public static int TiliId = 17;
    /// <summary>
    /// Resource-relative folder put in front of every table file name, so "ItemJson" is requested
    /// as "Json/ItemJson". The same full path is used when the asset is released.
    /// </summary>
    private static readonly string LOCAL_RES_PATH = ("Json/");
    /// <summary>
    /// Cache of parsed tables. The key is the row type and the value is the List&lt;T&gt; for that
    /// type, stored as object and cast back in GetData. LoadDataFromDict fills it lazily and Reset
    /// discards it.
    /// </summary>
    private static Dictionary<Type, object> GameDataBaseDicData = new Dictionary<Type, object>();//基础数据
    /// <summary>
    /// Registry from a row type's simple Name to the file names that feed it, filled by LoadData.
    /// Keys are Type.Name rather than the Type itself, so two row types with the same simple name
    /// in different namespaces would share one file list.
    /// </summary>
    private static Dictionary<string, List<string>> GameDataBaseTypeFileDict = new Dictionary<string, List<string>>();//数据类型配置
    /// <summary>
    /// One registration action per table. Running an action only records a file name and reads
    /// nothing. LoadLocalLangData runs entries 0 and 1 (LangureDB and TipsDB) by position, so
    /// inserting a new entry before them changes what it registers.
    /// </summary>
    private static Action[] s_InitTbls = new Action[] {
        () => { LoadData<LangureDB>("LangureJson" ); },
        () => { LoadData<TipsDB>("TipsJson" ); },
        () => { LoadData<ActiveDB>("ActiveJson" ); },
        () => { LoadData<BuffDB>("BuffJson" ); },
        () => { LoadData<CreatureDB>("CreatureJson" ); },
        () => { LoadData<DropDB>("DropJson" ); },
        () => { LoadData<ExploreDB>("ExploreJson" ); },
        () => { LoadData<FightTestDB>("FightTestJson" ); },
		() => { LoadData<GatherDB>("GatherJson" ); },
        () => { LoadData<HerosDB>("HerosJson" ); },
        () => { LoadData<HerosLevelDB>("HerosLevelJson" ); },
        () => { LoadData<InvestigationDB>("InvestigationJson" ); },
        () => { LoadData<ItemDB>("ItemJson" ); },
        () => { LoadData<MailDB>("MailJson" ); },
        () => { LoadData<MapAreaDB>("MapAreaJson" ); },
        () => { LoadData<MonsterGroupDB>("MonsterGroupJson" ); },
        () => { LoadData<PartRecipeDB>("PartRecipeJson" ); },
        () => { LoadData<PvpPlunderDB>("PvpPlunderJson" ); },
        () => { LoadData<ResourceDiscountDB>("ResourceDiscountJson" ); },
        () => { LoadData<SettingDB>("SettingJson" ); },
        () => { LoadData<SkillDB>("SkillJson" ); },
        () => { LoadData<TechnologyDB>("TechnologyJson" ); },
        () => { LoadData<TypedefDB>("TypedefJson" ); },
        () => { LoadData<TaskDB>("TaskJson" ); },
        () => { LoadData<UninhabitedIslandDB>("UninhabitedIslandJson" ); },
        () => { LoadData<UnitsDB>("UnitsJson" ); },
        () => { LoadData<LangureSettingDB>("LangureSettingJson" ); },
        () => { LoadData<BuildingDB>("BuildingJson" ); },
        () => { LoadData<ResourcesDB>("ResourcesJson" ); },
        () => { LoadData<ErrorCodeDB>("ErrorCodeJson" ); },
        () => { LoadData<FightReportDB>("FightReportJson" ); },
        () => { LoadData<DefenseBudlingDB>("DefenseBudlingJson" ); },
        () => { LoadData<ShopDB>("ShopJson" ); },
        () => { LoadData<HeroShopDB>("HeroShopJson" ); },
        () => { LoadData<RandomItemDB>("RandomItemJson" ); },
        () => { LoadData<LabelDB>("LabelJson" ); },
        () => { LoadData<ApplicaConditionsDB>("ApplicaConditionsJson" ); },
        () => { LoadData<PostDB>("PostJson" ); },
        () => { LoadData<SecondaryTypeDB>("SecondaryTypeJson" ); },
        () => { LoadData<AllianceIconDB>("AllianceIconJson"); },
        () => { LoadData<AvatarDB>("AvatarJson"); },
        () => { LoadData<FightScoreDB>("FightScoreJson"); },
        () => { LoadData<BroadcastDB>("BroadcastJson"); },
        () => { LoadData<GameCourseDB>("GameCourseJson" ); },
        () => { LoadData<GameCourseActionDB>("GameCourseActionJson" ); },
        () => { LoadData<GameCourseArrowDB>("GameCourseArrowJson" ); },
        () => { LoadData<GameCourseNpcDB>("GameCourseNpcJson" ); },
        () => { LoadData<GameCourseUIAnimDB>("GameCourseUIAnimJson" ); },
        () => { LoadData<JungleTimesDB>("JungleTimesJson" ); },
        () => { LoadData<HelpDB>("HelpJson" ); },
        () => { LoadData<AffiliateStoreDB>("AffiliateStoreJson" ); },
        () => { LoadData<VipDB>("VipJson" ); },
        () => { LoadData<PlayerDataShowDB>("PlayerDataShowJson" ); },
        () => { LoadData<SevenDaysDB>("SevenDaysJson" ); },
        () => { LoadData<SevenDaysShopDB>("SevenDaysShopJson" ); },
        () => { LoadData<InvestigateDB>("InvestigateJson" ); },
        () => { LoadData<MapEditDB>("MapEditJson" ); },
        () => { LoadData<CityBuffDB>("CityBuffJson" ); },
        () => { LoadData<ActivityDB>("ActivityJson" ); },
        () => { LoadData<OnLineRewardsDB>("OnLineRewardsJson" ); },
        () => { LoadData<PayDB>("PayJson" ); },
        () => { LoadData<GiftsDB>("GiftsJson" ); },
        () => { LoadData<MoonCardDB>("MoonCardJson" ); },
        () => { LoadData<AllianceBuffDB>("AllianceBuffJson" ); },
        () => { LoadData<AllianceBuffLvDB>("AllianceBuffLvJson" ); }
    };
    /// <summary>
    /// Replaces both dictionaries rather than clearing them, and asks ResourceMgr to drop every
    /// loaded resource. The registry is emptied too, so every GetData returns null afterwards until
    /// LoadLocalData or LoadLocalLangData registers the files again.
    /// </summary>
    public static void Reset()
    {
        GameDataBaseDicData = new Dictionary<Type, object>();
        GameDataBaseTypeFileDict = new Dictionary<string, List<string>>();
        ResourceMgr.ReleaseAllRes();
    }

    /// <summary>
    /// Returns the cached list for T and loads it on first use. The cast is valid because
    /// LoadDataFromDict only ever stores a List&lt;T&gt; under typeof(T). If no file is registered
    /// for T, or none of its files could be loaded, the result is null.
    /// </summary>
    private static List<T> GetData<T>()
    {
        Type type = typeof(T);
        if (GameDataBaseDicData.ContainsKey(type))
        {
            return (List<T>)GameDataBaseDicData[type];
        }
        else
        {
            // On a cache miss, reads every registered file for T and then checks the cache again.
            // LoadDataFromDict only adds an entry when at least one asset was found, so the second
            // check can still fail.
            LoadDataFromDict<T>();
            if (GameDataBaseDicData.ContainsKey(type))
            {
                return (List<T>)GameDataBaseDicData[type];
            }
        }
        return null;
    }
    /// <summary>
    /// Despite its name, this only registers fileName under typeof(T).Name; the JSON is parsed
    /// later, on the first GetData&lt;T&gt;. Each call appends, so a name registered twice before
    /// first use is read twice and its rows appear twice. Once T is cached, further registrations
    /// have no effect until Reset.
    /// </summary>
    private static void LoadData<T>(string fileName)
    {
        Type type = typeof(T);
        string typeName = typeof(T).Name;
        if (!GameDataBaseTypeFileDict.ContainsKey(typeName))
        {
            GameDataBaseTypeFileDict[typeName] = new List<string>();
        }
        GameDataBaseTypeFileDict[typeName].Add(fileName);
    }
    /// <summary>
    /// Reads each file registered for T, in registry order. Rows from the first file found become
    /// the cached list, and rows from later files are appended to that same list, so one row type
    /// can be spread across several JSON files. A file whose asset is missing is skipped without
    /// any message.
    /// </summary>
    private static void LoadDataFromDict<T>()
    {
        Type type = typeof(T);
        string typeName = typeof(T).Name;
        if (GameDataBaseTypeFileDict.ContainsKey(typeName))
        {
            for (int i = 0; i < GameDataBaseTypeFileDict[typeName].Count; i++)
            {
                string fileName = GameDataBaseTypeFileDict[typeName][i];
                // The requested path is the Json/ prefix plus the registered name.
                TextAsset asset = ResourceMgr.GetRes<TextAsset>(LOCAL_RES_PATH + fileName, true);
                if (asset != null)
                {
                    // Logs each table name as it is parsed, which shows when each lazy load
                    // happens.
                    Debug.Log(fileName);
                    string json = asset.text;
                    // The JSON text must be an array whose elements deserialize into T.
                    List<T> dataList = GameJson.ToObject<List<T>>(json);
                    // For a second or later file of the same type, its rows are merged into the
                    // list already cached instead of replacing it.
                    if(GameDataBaseDicData.ContainsKey(type))
                    {
                        List<T> dict = (List<T>)GameDataBaseDicData[type];
                        for(int n = 0; n < dataList.Count; n ++)
                        {
                            dict.Add(dataList[n]);
                        }
                    }
                    else
                    {
                        GameDataBaseDicData.Add(type, dataList);
                    }
                    
                }
                // The asset is released after every file, including one that could not be loaded.
                // Only the parsed rows are kept.
                ResourceMgr.ReleaseRes(LOCAL_RES_PATH + fileName,false);
            }
        }
    }

    //语言表(载入菜单界面的时候把语言的输出)
    public static void LoadLocalLangData()
    {
        // Registers only the LangureDB and TipsDB files, by array position. That is enough for
        // GetLocalText and GetRandomLoadingTip before the full set is registered. If LoadLocalData
        // runs before either table is first read, those two names are registered a second time.
        s_InitTbls[0]();//表里面的一些字符表，语言表,提示表
        s_InitTbls[1]();
    }

    /// <summary>
    /// Registers every table in array order. Nothing is parsed here, so the call is cheap; the cost
    /// of reading each file falls on whichever lookup first touches that table.
    /// </summary>
    public static void LoadLocalData()
    {
        for (int i = 0; i < s_InitTbls.Length; i++)
        {
            s_InitTbls[i]();
        }
    }

    //判断表语言
    public static string GetLocalText(string key)
    {
        // Looks up key in the Text column and returns the Chinese column when it is filled,
        // otherwise the Text value, which equals key. A key with no row, or a language table that
        // is not registered, also returns key itself, so callers always get a string to show.
        // Example: a row with Text "Lack" and an empty Chinese column yields "Lack".
        List<LangureDB> list_LangureDB = GetData<LangureDB>();
        if (list_LangureDB != null)
        {
            for (int i = 0, l = list_LangureDB.Count; i < l; ++i)
            {
                if (list_LangureDB[i].Text == key)
                {
                    if (list_LangureDB[i].Lang_S_Chinese != null && list_LangureDB[i].Lang_S_Chinese != string.Empty)
                    {
                        return list_LangureDB[i].Lang_S_Chinese;
                    }
                    else
                    {
                        return list_LangureDB[i].Text;
                    }
                }
            }
        }
        return key;
    }

    //基础工厂数量
    public static int GetBaseFactoryNum()
    {
        // This count and the four below are constants in code, not values from a table, so
        // changing one needs a rebuild rather than a data update.
        return 3;
    }

    //基础建筑数量
    public static int GetBaseBuildingNum()
    {
        return 1;
    }

	//建筑可Build 最大数量
	public static int GetBuildMaxCnt()
	{
		return 2;
	}

	//基础科技数量
	public static int GetBaseScienceNum()
	{
		return 1;
	}

	//科技可Build 最大数量
	public static int GetScienceMaxCnt()
	{
		return 1;
	}



    /**************************技能 start***************************/
    public static ActiveDB GetActiveDBByID(int id)
    {
        // Matches on Id_cs rather than Id and returns the first match or null.
        List<ActiveDB> list_ActiveDB = GetData<ActiveDB>();
        for(int i = 0; i < list_ActiveDB.Count; i ++)
        {
            if(list_ActiveDB[i].Id_cs == id)
            {
                return list_ActiveDB[i];
            }
        }
        return null;
    }

    /**************************技能 end***************************/


    /**************************Buff start***************************/
    public static int GetBuffTypeByStype(int stype)
    {
        // Returns the Type of the first buff row whose Stype matches, or 0 when none does.
        // GetPartRecipeCostDict casts this result to BUFFTYPE, where 0 names no member.
        List<BuffDB> list_BuffDB = GetData<BuffDB>();
        for (int i = 0; i < list_BuffDB.Count; i++)
        {
            if (list_BuffDB[i].Stype == stype)
            {
                return list_BuffDB[i].Type;
            }
        }
        return 0;
    }

    public static BuffDB GetBuffDBByID(int id)
    {
        // Returns the first buff row with this Id, or null.
        List<BuffDB> list_BuffDB = GetData<BuffDB>();
        for (int i = 0, l = list_BuffDB.Count; i < l; i++)
        {
            if (list_BuffDB[i].Id == id)
            {
                return list_BuffDB[i];
            }
        }
        return null;
    }

    public static List<BUFFTYPE> GetBuffDBByStype(int stype)
    {
        // The HashSet collapses Type values repeated across rows with the same Stype, so each
        // BUFFTYPE appears once. The returned order follows the set's enumeration, not table
        // order.
        HashSet<BUFFTYPE> hashSet = new HashSet<BUFFTYPE>();
        List<BuffDB> list_BuffDB = GetData<BuffDB>();
        for (int i = 0; i < list_BuffDB.Count; i++)
        {
            if (list_BuffDB[i].Stype == stype)
            {
                // Type values are cast without any check, so a table value that BUFFTYPE lacks
                // still comes through as an unnamed enum value.
                hashSet.Add((BUFFTYPE)list_BuffDB[i].Type);
            }
        }
        return new List<BUFFTYPE>(hashSet);
    }

    /// <summary>
    /// Member values must equal the buff table's Type column, because Type integers are cast
    /// straight to this enum; renumbering a member changes which table rows it matches. The numbers
    /// are not contiguous and include values from 10000 up.
    /// </summary>
    public enum BUFFTYPE
    {
        PeopleMax = 1,//人口上限
        BuildSpeed = 2,//建筑队列
        ShipBuildSpeed = 3,//船舶制造队列
        LingjianBuildSpeed = 5,//零件制造队列
        Goumaili = 6,//购买力
        ResearchSpe = 7,//研究队列
        AllianceMemMax = 8,//联盟成员上限
        AllianceWaijiao = 9,//联盟外交队列
        CangkuSpace = 10,//仓库空间
        ChuanwuSpace = 11,//船务中心存储空间
        AllianceFleet = 12,//联盟舰队上限
        BuildSpace = 13,//建造空间
        FYBuildSpeed = 14,//防御工事队列
        CashPro = 15,//货币产量
        YujingBanjin = 16,//预警班机
        SearchFanwei = 17,//侦查范围
        OrePro = 20,//金属产量
        GasPro = 21,//气体产量
        OilPro = 22,//石油产量
        Reducetype1 = 23,//小型矿床资源获取量
        Reducetype2 = 24,//中型矿床资源获取量
        Reducetype3 = 25,//大型矿床资源获取量
        Reducetype4 = 26,//小型流体资源获取量
        Reducetype5 = 27,//中型流体资源获取量
        Reducetype6 = 28,//大型流体资源获取量
        Reducetype7 = 29,//首都星资源获取量
        GetMoreScPoint1 = 30,//小型矿床资源点数量
        AddShipHp = 31,//舰船生命提升
        AddShipDef = 32,//舰船防御提升
        AddShipSpe = 33,//舰船移动速度
        GetMoreScPoint2 = 34,//中型矿床资源点数量
        GetMoreScPoint3 = 35,//大型矿床资源点数量
        AddFYAtk = 38,//工事伤害提升
        AddFYHp = 39,//工事生命提升
        AddShipBodySpe = 40,//舰体生产速度
        AddShipPaoSpe = 41,//船炮生产速度
        AdddaodanSpe = 42,//导弹生产速度
        AddguangziSpe = 43,//光子炮生产速度
        AddyinqinSpe = 44,//引擎生产速度
        AddzhuangjiaSpe = 45,//装甲生产速度
        AddHUdunSpe = 46,//护盾生产速度
        AddhuocangSpe = 47,//火舱生产速度
        AddQingbao1 = 48,//情报收集量1
        AddQingbao2 = 49,//情报收集量2
        AlLingjianSpe = 51,//联盟增加零件制造速度
        AlFySpe = 52,//联盟增加防御工事建造速度
        AlBuildingSpe = 10000,//联盟增加建筑建造速度
        AlRewardSpe = 10002,//联盟增加邮件领取速度
        AlCangku = 10003,//联盟增加仓库容量
        AlShipSpeed = 58,//联盟新增舰队速度
        AlShipType2 = 59,//联盟新增舰队类型
        AlResearchSpe = 60,//联盟增加研究速度
        AlWarning = 61,//联盟增加舰队预警
        FleetNum = 62,//舰队行军数量提升
        AddZhadanSpe = 63,//炸弹生产速度
        JianFleetSpe = 64,//航行速度提升
        AddRecover = 65,//自动补兵速度提升
        AddFleetAtk = 66,//舰队伤害提升
        AddOreChu = 67,//全局金属产量提升
        AddGasChu = 68,//全局气矿产量提升
        AddOilChu = 69,//全局石油产量提升
        AddCashChu = 70,//全局货币产量提升
        JianOilCost = 71,//减少行军石油消耗
        JianLueduo = 72,//侦查行动-降低敌方的任务触发概率
        Jianfangyu = 73,//降低工事建造消耗    
        GetMoreScPoint4 = 75,//全局资源点的数量提升
        AddweixiuSpace = 76,//维修所容量提升
        AddweixiuTime = 77,//维修所速度提升
        AddJijiePos = 78,//增加小类别的集结队列
        SafeOre = 79,//增加金属拉维坦掉落保护
        SafeGas = 80,//增加气体拉维坦掉落保护
        SafeOil = 81,//增加石油拉维坦掉落保护
        AddCaijiSpe = 82,//采金速度
        AddAlhelp = 83,//增加联盟加速比例
        AddtiliPercent = 84,//消耗减少
        AddtiliRecoverPercent = 85,//体力恢复减少
        AddtiliCost = 86,//调整体力消耗
        AddFyDef = 87,//增加工事生命和防御
        WeixiuCost = 88,//增加维修所遣返的损失率
        WeixiuTime = 89,//增加维修所的维修时间
        AddResProtect = 90,//增加自身的保护性资源保护的上限
        AddChuanwuSpacePer = 91,//船务中心空间增加
        AddWeixiuSpacePer = 92,//维修所空间增加
        AddCarryPer = 93,//船务中心空间增加
        /// <summary>
        /// These four members fill the gaps at 18, 19, 36 and 37 left by the entries above.
        /// </summary>
        WarehouseSpace0 = 18, WarehouseSpace1 = 19, WarehouseSpace2 = 36, WarehouseSpace3 = 37,
        AddGoumailiPer = 94,//购买力增加
        JianCaiMianhao = 95,
        YanCaiMianhao = 96,
        YouCaiMianhao = 97,
        XianJinMianhao = 98,
        FuHeCaiMianhao = 99,
        ShipUnKnowBuff = 100,

    }
    /**************************Buff end***************************/
    public enum MATERTYPE { BUILD = 1000, POP = 1001 }
    public enum BUILDINGSTATUS { CAN_BUILDING = 3, BUILDED = 3 }
    /// <summary>
    /// AIGEZHEN's value 21 is the same id that GetBuildingCostDict passes as a literal to
    /// PlayerData.GetBuildingInfoByTid.
    /// </summary>
    public enum BUILD { AIGEZHEN = 21 }
    public enum SCIENCESTATUS { RESEARCHED = 3 }
    /// <summary>
    /// FEICHUAN's value 1 is the WorkShop value that GetResStorageSpace leaves out of its storage
    /// total.
    /// </summary>
    public enum WORKSHOPTYPE { FEICHUAN = 1, LINGJIAN = 2 }
    public enum BUFVALUETYPE { PERCENT = 2 }
    public enum PRODUCTTYPE { BUILD = 1, LINGJIAN = 4, FYBUILD = 5 }
    public enum CHUZHENGTYPE { GIFT = 3 }
    public enum EVENTSTATE { EVENT_FIGHTAUTO = 2 }
    public enum GIFTSTATE { STATE_1 = 1 }

    /**************************Creature start***************************/
    public static CreatureDB GetCreatureDBByID(int id)
    {
        List<CreatureDB> list_CreatureDB = GetData<CreatureDB>();
        for (int i = 0; i < list_CreatureDB.Count; i++)
        {
            if (list_CreatureDB[i].Id == id)
            {
                return list_CreatureDB[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first row with both the given Type and Level, or null when that level is not in
    /// the table.
    /// </summary>
    public static CreatureDB GetCreatureDBByType(int type, int lv)
    {
        List<CreatureDB> list_CreatureDB = GetData<CreatureDB>();
        for (int i = 0; i < list_CreatureDB.Count; i++)
        {
            if (list_CreatureDB[i].Type == type && list_CreatureDB[i].Level == lv)
            {
                return list_CreatureDB[i];
            }
        }
        return null;
    }

    public static List<CreatureDB> GetCdbList()
    {
        // Walks CreatureDB in table order and treats each run of consecutive rows with the same
        // Type as one group. Within a group it keeps the row with the highest Level, the earliest
        // on ties. When a group ends, its top row is added only if its level is above 0 and its
        // Search is 1. Example: rows (type 3, lv 1), (type 3, lv 2), (type 5, lv 1) give the lv 2
        // row of type 3, then the type 5 row, each subject to the Search test.
        List<CreatureDB> list_cdb = GetData<CreatureDB>();
        List<CreatureDB> ret_cdb = new List<CreatureDB>();
        int cdbtype = 0;
        int cdblv = 0;
        CreatureDB maxCdb = null;
        // Grouping depends on the rows of one type being adjacent in the table; a type split into
        // two separate runs produces two entries.
        for (int i = 0; i < list_cdb.Count; i++)
        {
            // A new Type closes the previous group. The cdblv > 0 test also skips the very first
            // change of type, when no group has been seen yet.
            if (list_cdb[i].Type != cdbtype)
            {
                cdbtype = list_cdb[i].Type;
                if (cdblv > 0 && maxCdb.Search == 1)
                {
                    ret_cdb.Add(maxCdb);
                }
                cdblv = list_cdb[i].Level;
                maxCdb = list_cdb[i];
                continue;
            }
            if (list_cdb[i].Level > cdblv)
            {
                cdblv = list_cdb[i].Level;
                maxCdb = list_cdb[i];
                continue;
            }
        }
        // The last group has no following row to close it, so it is added here with the same test.
        if (cdblv > 0 && maxCdb.Search == 1)
        {
            ret_cdb.Add(maxCdb);
        }
        return ret_cdb;
    }
    /**************************Creature end*****************************/



    /**************************Drop start*******************************/
    public static DropDB GetDropDBByID(int id)
    {
        // Matches DropGroupId, so when a group spans several rows only the first row is returned.
        List<DropDB> list_DropDB = GetData<DropDB>();
        for (int i = 0; i < list_DropDB.Count; i++)
        {
            if (list_DropDB[i].DropGroupId == id)
            {
                return list_DropDB[i];
            }
        }
        return null;
    }
    /**************************Drop end*********************************/


    /**************************Explore start*******************************/
    public static ExploreDB GetExploreDBByID(int id)
    {
        // The key column here is the upper-case ID, unlike most tables.
        List<ExploreDB> list_ExploreDB = GetData<ExploreDB>();
        for (int i = 0; i < list_ExploreDB.Count; i++)
        {
            if (list_ExploreDB[i].ID == id)
            {
                return list_ExploreDB[i];
            }
        }
        return null;
    }
    /**************************Explore end*******************************/

    /**************************Gather start*******************************/
	public static GatherDB GetGatherDBByID(int id)
    {
		List<GatherDB> list_GatherDB = GetData<GatherDB>();
		for (int i = 0; i < list_GatherDB.Count; i++)
        {
			if (list_GatherDB[i].Id == id)
            {
				return list_GatherDB[i];
            }
        }
        return null;
    }
    /**************************Gather end*******************************/

    /**************************Heros start*******************************/
    public static List<HerosDB> GetHerosDBList()
    {
        // Returns the cached list itself, not a copy. Adding or removing rows through it changes
        // the table that every other lookup sees.
        List<HerosDB> list_HerosDB = GetData<HerosDB>();
        return list_HerosDB;
    }

    //获取星级最高的
    public static HerosDB GetHerosDBByID(int id)
    {
        // Several rows may share an Id at different Quality values; this keeps the one with the
        // highest Quality. Because the comparison is strict, ties keep the earliest row, and rows
        // with Quality 0 or below are never chosen, which gives null. Example: qualities 1, 3 and
        // 2 for the same Id return the quality 3 row.
        int qulity = 0;
        HerosDB ret = null;
        List<HerosDB> list_HerosDB = GetData<HerosDB>();
        for (int i = 0; i < list_HerosDB.Count; i++)
        {
            if (list_HerosDB[i].Id == id && list_HerosDB[i].Quality > qulity)
            {
                qulity = list_HerosDB[i].Quality;
                ret = list_HerosDB[i];
            }
        }
        return ret;
    }

    /// <summary>
    /// Requires an exact match on both Id and Quality. Use the one-argument overload when the
    /// highest quality is wanted.
    /// </summary>
    public static HerosDB GetHerosDBByID(int id, int quality)
    {
        List<HerosDB> list_HerosDB = GetData<HerosDB>();
        for(int i = 0; i < list_HerosDB.Count; i ++)
        {
            if(list_HerosDB[i].Id == id && list_HerosDB[i].Quality == quality)
            {
                return list_HerosDB[i];
            }
        }
        return null;
    }
    /**************************Heros end**********************************/

    /**************************Investigation start*******************************/
    public static InvestigationDB GetInvestigationDBByID(int id)
    {
        List<InvestigationDB> list_InvestigationDB = GetData<InvestigationDB>();
        for (int i = 0; i < list_InvestigationDB.Count; i++)
        {
            if (list_InvestigationDB[i].Id == id)
            {
                return list_InvestigationDB[i];
            }
        }
        return null;
    }
    /**************************Investigation end*********************************/

    /**************************Item start*******************************/
    public static ItemDB GetItemDBByID(int id)
    {
        // Returns the first item row with this Id, or null.
        List<ItemDB> list_ItemDB = GetData<ItemDB>();
        for (int i = 0; i < list_ItemDB.Count; i++)
        {
            if (list_ItemDB[i].Id == id)
            {
                return list_ItemDB[i];
            }
        }
        return null;
    }

    public static List<ItemDB> GetItemBySecondaryType(int type)
    {
        // Builds a new list on each call, in table order. The rows inside it are the cached row
        // objects.
        List<ItemDB> ret = new List<ItemDB>();
        List<ItemDB> listdb = GetData<ItemDB>();
        for (int i = 0; i < listdb.Count; i++)
        {
            if (listdb[i].SecondaryType == type)
            {
                ret.Add(listdb[i]);
            }
        }
        return ret;
    }

    public static List<ItemDB> GetItemByType(int type)
    {
        // Same as above, filtering on the primary Type column instead of SecondaryType.
        List<ItemDB> ret = new List<ItemDB>();
        List<ItemDB> listdb = GetData<ItemDB>();
        for (int i = 0; i < listdb.Count; i++)
        {
            if (listdb[i].Type == type)
            {
                ret.Add(listdb[i]);
            }
        }
        return ret;
    }

    /**************************Item end*********************************/


    /**************************Mail start*******************************/
    public static MailDB GetMailDBByID(int id)
    {
        List<MailDB> list_MailDB = GetData<MailDB>();
        for(int i = 0; i < list_MailDB.Count; i ++)
        {
            if(list_MailDB[i].Id == id)
            {
                return list_MailDB[i];
            }
        }
        return null;
    }
    /**************************Mail end*********************************/

    /**************************MapArea start*******************************/
    public static List<MapAreaDB> GetSpecMapAreaDB()
    {
        // Returns the map-area rows flagged IsSpecial == 1, in table order, as a new list.
        List<MapAreaDB> ret = new List<MapAreaDB>();
        List<MapAreaDB> ls = GetData<MapAreaDB>();
        for (int i = 0; i < ls.Count; i++)
        {
            if (ls[i].IsSpecial == 1)
            {
                ret.Add(ls[i]);
            }
        }
        return ret;
    }

    public static MapAreaDB GetMapAreaDBByID(int id)
    {
        List<MapAreaDB> list_MapAreaDB = GetData<MapAreaDB>();
        for(int i = 0; i < list_MapAreaDB.Count; i ++)
        {
            if(list_MapAreaDB[i].Id == id)
            {
                return list_MapAreaDB[i];
            }
        }
        return null;
    }
    /**************************MapArea end*********************************/


    /**************************MonsterGroup start**************************/
    public static MonsterGroupDB GetMonsterGroupDBByID(int id)
    {
        // Matches GroupId rather than a row Id.
        List<MonsterGroupDB> list_MonsterGroupDB = GetData<MonsterGroupDB>();
        for(int i = 0; i < list_MonsterGroupDB.Count; i ++)
        {
            if(list_MonsterGroupDB[i].GroupId == id)
            {
                return list_MonsterGroupDB[i];
            }
        }
        return null;
    }
    /**************************MonsterGroup end**************************/

    /**************************PartRecipe start**************************/
    public static List<int> GetPartRecipeDBParentDB(int tid)
    {
        // Finds every recipe that uses tid as an ingredient. Recipe holds comma-separated
        // "id|count" pairs, and only the id part is compared. Example: with Recipe "3001|2,3002|1"
        // and tid 3002, that row's Id is added once. Rows with an empty Recipe are skipped before
        // parsing.
        List<int> retls = new List<int>();
        List<PartRecipeDB> list_PartRecipeDB = GetData<PartRecipeDB>();
        for (int i = 0; i < list_PartRecipeDB.Count; i++)
        {
            if (list_PartRecipeDB[i].Recipe == "")
            {
                continue;
            }
            string[] recipeArr = list_PartRecipeDB[i].Recipe.Split(',');
            for (int j = 0; j < recipeArr.Length; j++)
            {
                string[] res = recipeArr[j].Split('|');
                // int.Parse throws on a non-numeric id, so every pair in a non-empty Recipe must
                // start with a number.
                if (int.Parse(res[0]) == tid)
                {
                    retls.Add(list_PartRecipeDB[i].Id);
                    // Stopping at the first hit means a recipe that lists tid twice is still
                    // reported only once.
                    break;
                }
            }
        }
        return retls;
    }

    public static PartRecipeDB GetPartRecipeDBByTID(int tid)
    {
        // Matches ItemId, the item the recipe produces, not the recipe's own Id.
        List<PartRecipeDB> list_PartRecipeDB = GetData<PartRecipeDB>();
        for (int i = 0; i < list_PartRecipeDB.Count; i++)
        {
            if (list_PartRecipeDB[i].ItemId == tid)
            {
                return list_PartRecipeDB[i];
            }
        }
        return null;
    }

    public static PartRecipeDB GetPartRecipeDBByID(int id)
    {
        List<PartRecipeDB> list_PartRecipeDB = GetData<PartRecipeDB>();
        for (int i = 0; i < list_PartRecipeDB.Count; i++)
        {
            if (list_PartRecipeDB[i].Id == id)
            {
                return list_PartRecipeDB[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Comparer for List.Sort, ascending by Sequence. List.Sort is not stable, so rows with equal
    /// Sequence may come back in either relative order.
    /// </summary>
    private static int sortPartRecipe(PartRecipeDB a, PartRecipeDB b)
    {
        if (a.Sequence > b.Sequence)
        {
            return 1;
        }
        else if (a.Sequence == b.Sequence)
        {
            return 0;
        }
        else
        {
            return -1;
        }
    }
    public static List<PartRecipeDB> GetPartRecipeDBListBytype(int type1, int type2)
    {
        // Rows with IsShow 2 are hidden from this list. Of the rest, the rows with WorkShop equal
        // to type1 and SubClass equal to type2 are returned as a new list sorted by Sequence.
        List<PartRecipeDB> list_PartRecipeDB = GetData<PartRecipeDB>();
        List<PartRecipeDB> retlist_PartRecipeDB = new List<PartRecipeDB>();
        for (int i = 0; i < list_PartRecipeDB.Count; i++)
        {
            if(list_PartRecipeDB[i].IsShow == 2)
            {
                continue;
            }
            if (list_PartRecipeDB[i].WorkShop == type1 && list_PartRecipeDB[i].SubClass == type2)
            {
                retlist_PartRecipeDB.Add(list_PartRecipeDB[i]);
            }
        }
        retlist_PartRecipeDB.Sort(sortPartRecipe);
        return retlist_PartRecipeDB;

    }

    public static string GetPartRecipeSecondTypeName(int stype)
    {
        // Returns the localized name of the SecondaryTypeDB row with this lower-case id, or an
        // empty string when the id is absent.
        List<SecondaryTypeDB> list_SecondaryTypeDB = GetData<SecondaryTypeDB>();
        for (int i = 0; i < list_SecondaryTypeDB.Count; i++)
        {
            if (list_SecondaryTypeDB[i].id == stype)
            {
                return GetLocalText(list_SecondaryTypeDB[i].name);
            }
        }
        return string.Empty;
    }

    /**************************PartRecipe end*******************************/


    /**************************ResourceDiscount start*******************************/
    public static ResourceDiscountDB GetResourceDiscountDBByType(int type, int value)
    {
        // Both range ends are inclusive and the first matching row wins, so with rows [1,10] and
        // [10,20] a value of 10 picks the first. Returns null when no range of that type covers
        // value.
        List<ResourceDiscountDB> list_ResourceDiscountDB = GetData<ResourceDiscountDB>();
        for (int i = 0; i < list_ResourceDiscountDB.Count; i++)
        {
            if (list_ResourceDiscountDB[i].Type == type && value >= list_ResourceDiscountDB[i].RangeMin && value <= list_ResourceDiscountDB[i].RangeMax)
            {
                return list_ResourceDiscountDB[i];
            }
        }
        return null;
    }
    /**************************ResourceDiscount end*********************************/

    /**************************Setting start*******************************/
    public static SettingDB GetSettingDBByParam(string param)
    {
        // Exact, case-sensitive match on Param. GetBaseProCnt reads the Yield row through this
        // method.
        List<SettingDB> list_SettingDB = GetData<SettingDB>();
        for(int i = 0; i < list_SettingDB.Count; i ++)
        {
            if(list_SettingDB[i].Param == param)
            {
                return list_SettingDB[i];
            }
        }
        return null;
    }
    /**************************Setting end*********************************/


    /**************************Skill start*******************************/
    public static SkillDB GetSkillDBByID(int id)
    {
        List<SkillDB> list_SkillDB = GetData<SkillDB>();
        for (int i = 0; i < list_SkillDB.Count; i++)
        {
            if (list_SkillDB[i].Id == id)
            {
                return list_SkillDB[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Skill rows are keyed by SkillId plus Lv; the plain Id lookup above addresses a single row
    /// directly.
    /// </summary>
    public static SkillDB GetSkillDBBySkillID(int id, int lv)
    {
        List<SkillDB> list_SkillDB = GetData<SkillDB>();
        for (int i = 0; i < list_SkillDB.Count; i++)
        {
            if (list_SkillDB[i].SkillId == id && list_SkillDB[i].Lv == lv)
            {
                return list_SkillDB[i];
            }
        }
        return null;
    }

    public static int  SkillQuality(int heroid, int skillid)
    {
        return -1;
    }

    /**************************Skill end*********************************/

    /**************************Technology start*******************************/
    public static List<TechnologyDB> GetLocalTechDB()
    {
        // Keeps one row per TechnologyId, the first in table order, and returns them as a new
        // list. The list order follows the dictionary's enumeration of its values.
        List<TechnologyDB> list_TechnologyDB = GetData<TechnologyDB>();
        Dictionary<int, TechnologyDB> dic = new Dictionary<int, TechnologyDB>();
        for (int i = 0; i < list_TechnologyDB.Count; i++)
        {
            if (!dic.ContainsKey(list_TechnologyDB[i].TechnologyId))
            {
                dic.Add(list_TechnologyDB[i].TechnologyId, list_TechnologyDB[i]);
            }
        }
        List<TechnologyDB> ls = new List<TechnologyDB>(dic.Values);
        return ls;
    }

    public static bool GetTechShowTypeIsMaxLv(int showType)
    {
        // Returns true when the mother island has researched every row of the given ShowType to at
        // least that row's Level. A missing science record, or a lower level on any row, returns
        // false at once. Example: rows at levels 1 to 3 and a player level of 3 give true, while
        // level 2 fails on the level 3 row. A ShowType with no rows gives true.
        long islandid = PlayerData.GetMotherIslandID();
        List<TechnologyDB> list_TechnologyDB = GetData<TechnologyDB>();
        for (int i = 0; i < list_TechnologyDB.Count; i++)
        {
            if (list_TechnologyDB[i].ShowType == showType)
            {
                ScienceInfo info = PlayerData.GetScienceInfoByTid(islandid, list_TechnologyDB[i].Id);
                if (info == null || info.level < list_TechnologyDB[i].Level)
                {
                    return false;
                }
            }
        }
        return true;
    }

    public static int GetTechnologyMaxLv(int tid)
    {
        // Counts the rows for tid rather than reading Level values. The result equals the top
        // level only when the table has one row per level from 1 upward. Example: rows for levels
        // 1 to 5 give 5.
        List<TechnologyDB> ret = new List<TechnologyDB>();
        List<TechnologyDB> list_TechnologyDB = GetData<TechnologyDB>();
        for (int i = 0; i < list_TechnologyDB.Count; i++)
        {
            if (list_TechnologyDB[i].TechnologyId == tid)
            {
                ret.Add(list_TechnologyDB[i]);
            }
        }
        return ret.Count;
    }

    public static TechnologyDB GetTechnologyDBByID(int id)
    {
        List<TechnologyDB> list_TechnologyDB = GetData<TechnologyDB>();
        for (int i = 0; i < list_TechnologyDB.Count; i++)
        {
            if (list_TechnologyDB[i].Id == id)
            {
                return list_TechnologyDB[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns every level row of the technology as a new list, in table order.
    /// </summary>
    public static List<TechnologyDB> GetTechnologysDBByID(int tid)
    {
        List<TechnologyDB> ret = new List<TechnologyDB>();
        List<TechnologyDB> list_TechnologyDB = GetData<TechnologyDB>();
        for (int i = 0; i < list_TechnologyDB.Count; i++)
        {
            if (list_TechnologyDB[i].TechnologyId == tid)
            {
                ret.Add(list_TechnologyDB[i]);
            }
        }
        return ret;
    }

    public static TechnologyDB GetTechnologyDBByTID(int tid)
    {
        // Returns the first row in table order for tid, whichever level it holds.
        List<TechnologyDB> list_TechnologyDB = GetData<TechnologyDB>();
        for (int i = 0; i < list_TechnologyDB.Count; i++)
        {
            if (list_TechnologyDB[i].TechnologyId == tid)
            {
                return list_TechnologyDB[i];
            }
        }
        return null;
    }

    public static TechnologyDB GetTechnologyDBByTIDLV(int tid, int level)
    {
        // Level 0 is read as level 1, so a technology not yet researched resolves to its
        // first-level row. GetBuildingDBByBIDLv does the same for buildings.
        if (level == 0)
        {
            level = 1;
        }
        List<TechnologyDB> list_TechnologyDB = GetData<TechnologyDB>();
        for (int i = 0; i < list_TechnologyDB.Count; i++)
        {
            if (list_TechnologyDB[i].TechnologyId == tid && list_TechnologyDB[i].Level == level)
            {
                return list_TechnologyDB[i];
            }
        }
        return null;
    }
    /**************************Technology end*********************************/


    /**************************Typedef start*******************************/
    public static TypedefDB GetTypedefDBByID(int id)
    {
        List<TypedefDB> list_TypedefDB = GetData<TypedefDB>();
        for (int i = 0; i < list_TypedefDB.Count; i++)
        {
            if (list_TypedefDB[i].Id == id)
            {
                return list_TypedefDB[i];
            }
        }
        return null;
    }
    /**************************Typedef end*********************************/

    /**************************UninhabitedIslanddef start*******************************/
    public static UninhabitedIslandDB GetUninhabitedIslandDBByID(int id)
    {
        List<UninhabitedIslandDB> list_UninhabitedIslandDB = GetData<UninhabitedIslandDB>();
        for (int i = 0; i < list_UninhabitedIslandDB.Count; i++)
        {
            if (list_UninhabitedIslandDB[i].Id == id)
            {
                return list_UninhabitedIslandDB[i];
            }
        }
        return null;
    }
    /**************************Typedef end*********************************/

    /**************************UnitsDB start*******************************/
    public static UnitsDB GetUnlockTopUnitsDB()
    {
        // Scans UnitsDB from the last row backwards. It returns the first visible unit (IsShow not
        // 2) with BuildingID 0 whose Id passes GetIsUnlockConditionByPId for the mother island, so
        // the unit Id is also used as a PartRecipe id. When no unit qualifies, the first row is
        // returned instead of null.
        long islandid = PlayerData.GetMotherIslandID();
        List<UnitsDB> list_UnitsDB = GetData<UnitsDB>();
        for (int i = list_UnitsDB.Count - 1; i >= 0; i--)
        {
            if (list_UnitsDB[i].IsShow == 2)
            {
                continue;
            }
            // GetIsUnlockConditionByPId returns false when no recipe has this Id, so such units
            // never qualify.
            if (GetIsUnlockConditionByPId(islandid, list_UnitsDB[i].Id))
            {
                if(list_UnitsDB[i].BuildingID == 0)
                {
                    return list_UnitsDB[i];
                }
            }
        }
        // This fallback needs the units table to have at least one row.
        return list_UnitsDB[0];
    }

    public static UnitsDB GetUnitsDBByID(int id)
    {
        List<UnitsDB> list_UnitsDB = GetData<UnitsDB>();
        for (int i = 0; i < list_UnitsDB.Count; i++)
        {
            if (list_UnitsDB[i].Id == id)
            {
                return list_UnitsDB[i];
            }
        }
        return null;
    }

    public static Dictionary<int, List<UnitsDB>> GetFyBuild()
    {
        // Groups the units whose BuildingID is above 0 by their Star value, keeping table order
        // within each list. Units with BuildingID 0 or below are left out.
        List<UnitsDB> list_UnitsDB = GetData<UnitsDB>();
        Dictionary<int, List<UnitsDB>> dic = new Dictionary<int, List<UnitsDB>>();
        for (int i = 0; i < list_UnitsDB.Count; i++)
        {
            if (list_UnitsDB[i].BuildingID > 0)
            {
                if (dic.ContainsKey(list_UnitsDB[i].Star))
                {
                    dic[list_UnitsDB[i].Star].Add(list_UnitsDB[i]);
                }
                else
                {
                    dic.Add(list_UnitsDB[i].Star, new List<UnitsDB>() { list_UnitsDB[i] });
                }
            }
        }
        return dic;
    }
    /**************************FleetDB end*******************************/

    /**************************Building start*******************************/
    public static List<BuildingDB> GetBuildLocalList()
    {
        // Keeps one row per BudlingId: the first row of that id whose BudlingType is not 3. Ids
        // whose rows are all type 3 are left out. Returned as a new list in the dictionary's value
        // order.
        List<BuildingDB> list_BuildingDB = GetData<BuildingDB>();
        Dictionary<int, BuildingDB> dic = new Dictionary<int, BuildingDB>();
        for (int i = 0; i < list_BuildingDB.Count; i++)
        {
            if (!dic.ContainsKey(list_BuildingDB[i].BudlingId) && list_BuildingDB[i].BudlingType != 3)
            {
                dic.Add(list_BuildingDB[i].BudlingId, list_BuildingDB[i]);
            }
        }
        List<BuildingDB> ls = new List<BuildingDB>(dic.Values);
        return ls;
    }

    public static BuildingDB GetBuildingDBByBID(int bid)
    {
        // Returns the first row for the building id, whatever its level.
        List<BuildingDB> list_BuildingDB = GetData<BuildingDB>();
        for (int i = 0; i < list_BuildingDB.Count; i++)
        {
            if (list_BuildingDB[i].BudlingId == bid)
            {
                return list_BuildingDB[i];
            }
        }
        return null;
    }

    public static List<BuildingDB> GetBuildingDBsByBID(int bid)
    {
        // Returns all level rows of one building id, in table order.
        List<BuildingDB> list_BuildingDB = GetData<BuildingDB>();
        List<BuildingDB> ls = new List<BuildingDB>();
        for (int i = 0; i < list_BuildingDB.Count; i++)
        {
            if (list_BuildingDB[i].BudlingId == bid)
            {
                ls.Add(list_BuildingDB[i]);
            }
        }

        return ls;

    }

    public static BuildingDB GetBuildingDBByID(int id)
    {
        List<BuildingDB> list_BuildingDB = GetData<BuildingDB>();
        for (int i = 0; i < list_BuildingDB.Count; i++)
        {
            if (list_BuildingDB[i].Id == id)
            {
                return list_BuildingDB[i];
            }
        }
        return null;
    }

    public static BuildingDB GetBuildingDBByBIDLv(int bid, int lv)
    {
        // Level 0, a building not yet built, is read as level 1.
        if (lv == 0)
        {
            lv = 1;
        }
        List<BuildingDB> list_BuildingDB = GetData<BuildingDB>();
        for (int i = 0; i < list_BuildingDB.Count; i++)
        {
            if (list_BuildingDB[i].BudlingId == bid && list_BuildingDB[i].Level == lv)
            {
                return list_BuildingDB[i];
            }
        }
        return null;
    }
    /**************************Building end*********************************/

    /**************************ResourceDB start*********************************/
    public static int GetCostStorageSpace(Dictionary<int, int> resDic)
    {
        // Only negative keys count; in cost dictionaries from GetPartRecipeCostDict, a negative
        // key is a component recipe id. For each one, the Space of the item that recipe produces
        // is added once, whatever quantity the value holds. Example: {-3001: 4, 2: 100} adds the
        // item Space of recipe 3001 once and ignores key 2.
        int ret = 0;
        foreach (var item in resDic)
        {
            if (item.Key < 0)
            {
                // -item.Key recovers the recipe id. That recipe must exist, because its ItemId is
                // read directly.
                PartRecipeDB prdb = GameLocalData.GetPartRecipeDBByID(-item.Key);
                ret += GetItemDBByID(prdb.ItemId).Space;
            }
        }
        return ret;
    }
    //查询不足资源
    public static Dictionary<int, int> GetNotEnoughResAll(long iid, Dictionary<int, int> resDic)
    {
        // For each cost entry the island cannot cover, returns the full required amount, not the
        // missing part. Keys 1001 and 1000 are population and build space, as the comment on
        // GetPartRecipeCostDict states; every other key is compared with PlayerData.GetResCnt.
        // Example: needing 500 of key 2 while holding 300 yields {2: 500}.
        Dictionary<int, int> ret = new Dictionary<int, int>();
        foreach (var item in resDic)
        {
            if (item.Key == 1001)
            {
                // Free population is the total for iid minus the pop of the island at
                // MainLandIndex.
                if (PlayerData.GetPeopleAll(iid) - PlayerData.IslandList[PlayerData.MainLandIndex].pop < item.Value)
                {
                    ret.Add(item.Key, item.Value);
                }
            }
            else if (item.Key == 1000)
            {
                // Free build space is the island's total minus the space already used.
                if (PlayerData.GetBuildSpaceAll(iid) - PlayerData.GetBuildSpace(iid) < item.Value)
                {
                    ret.Add(item.Key, item.Value);
                }
            }
            else
            {
                long curCnt = PlayerData.GetResCnt(iid, item.Key);
                if (curCnt < item.Value)
                {
                    ret.Add(item.Key, item.Value);
                }
            }
        }
        return ret;
    }


    public static int GetResStorageSpace(Dictionary<int, int> resDic, int cnt = 1)
    {
        // Sums storage space for a cost dictionary keyed by positive recipe ids, multiplied by
        // cnt, and skips keys 1001 and 1000. Recipes whose WorkShop is 1 add nothing. For the
        // others, the produced item's Space times cnt is added once per key, whatever the value
        // holds. Example: two recipe keys with item Space 5 and 3 and cnt 2 give 16.
        int ret = 0;
        foreach (var item in resDic)
        {
            if (item.Key == 1001)
            {
                continue;
            }
            else if (item.Key == 1000)
            {
                continue;
            }

            // Every key other than 1000 and 1001 must be a recipe id here, because the result is
            // dereferenced directly. GetCostStorageSpace expects negated ids instead.
            PartRecipeDB prdb = GameLocalData.GetPartRecipeDBByID(item.Key);
            if (prdb.WorkShop != 1)
            {
                ret += GetItemDBByID(prdb.ItemId).Space * cnt;
            }

        }
        return ret;
    }

    public static string GetNotEnoughRes(long iid, Dictionary<int, int> resDic, int cnt = 1)
    {
        // Builds a message for the first shortage met while enumerating resDic and stops there, so
        // at most one localized line is returned; an empty string means every cost is covered.
        // Each requirement is its value times cnt, except item 560000. That item is compared
        // without cnt against the count from PlayerData.GetItemInfoCnt.
        string ret = string.Empty;
        foreach (var item in resDic)
        {
            if (item.Key == 1001)
            {
                if (PlayerData.GetPeopleAll(iid) - PlayerData.IslandList[PlayerData.MainLandIndex].pop < item.Value * cnt)
                {
                    ret += GetLocalText("peoplelack");
                    break;
                }
            }
            else if (item.Key == 1000)
            {
                if (PlayerData.GetBuildSpaceAll(iid) - PlayerData.GetBuildSpace(iid) < item.Value * cnt)
                {
                    // The localized "Lack" text is used as a format string whose {0} receives the
                    // localized name of the missing resource.
                    ret += string.Format(GetLocalText("Lack"), GetLocalText("BuildSpace")); 
                    break;
                }
            }
            else if(item.Key == 560000)
            {
                if(PlayerData.GetItemInfoCnt(560000) < item.Value)
                {
                    ret += string.Format(GetLocalText("Lack"), GetLocalText(GetItemDBByID(560000).Name));
                    break;
                }
            }
            else
            {
                long curCnt = PlayerData.GetResCnt(iid, item.Key);
                // The long cast makes the multiplication run in 64 bits, so 2,000,000,000 times 2
                // does not wrap.
                if (curCnt < (long)item.Value * cnt)
                {
                    // Positive keys are resource ids, named from TypedefDB. Negative keys are
                    // component recipes, named from the recipe whose id is -key.
                    if (item.Key > 0)
                    {
                        ret += string.Format(GetLocalText("Lack"), GetLocalText(GetTypedefDBByID(item.Key).Name));
                    }
                    else
                    {
                        ret += string.Format(GetLocalText("Lack"), GetLocalText(GetPartRecipeDBByID(-item.Key).Name));
                    }
                    break;
                }
            }


        }
        return ret;
    }

    //获取零件和建造的消耗，这边是不带当前等级对应消耗的 人口id为1001，建造空间id为1000
    public static Dictionary<int, int> GetPartRecipeCostDict(int pid)
    {
        // Lists the costs of recipe pid as id-to-amount. When Resource is filled, its "id|count"
        // pairs are taken as raw resources with positive keys. Otherwise the Recipe pairs are
        // taken as components and stored under negated ids, which GetCostStorageSpace and
        // GetNotEnoughRes rely on. Each count goes through PlayerData.GetTrueNumByBuff for the
        // main island, using the buff type matched to the produced item's SecondaryType.
        Dictionary<int, int> ret = new Dictionary<int, int>();
        List<PartRecipeDB> list_PartRecipeDB = GetData<PartRecipeDB>();
        for (int i = 0; i < list_PartRecipeDB.Count; i++)
        {
            if (list_PartRecipeDB[i].Id == pid)
            {
                ItemDB idb = GetItemDBByID(list_PartRecipeDB[i].ItemId);
                int type = 0;
                // If the produced item is missing, type stays 0 and the buff call receives
                // (BUFFTYPE)0.
                if (idb != null)
                {
                    type = GetBuffTypeByStype(idb.SecondaryType);
                }
                if (list_PartRecipeDB[i].Resource != string.Empty)
                {
                    string[] costArrResource = list_PartRecipeDB[i].Resource.Split(',');
                    for (int j = 0; j < costArrResource.Length; j++)
                    {
                        string[] costres = costArrResource[j].Split('|');
                        // An id repeated in the string is summed, each part after its own buff
                        // adjustment. Example: "2|100,3|50" yields {2: adjusted 100, 3: adjusted
                        // 50}.
                        if (ret.ContainsKey(int.Parse(costres[0])))
                        {
                            ret[int.Parse(costres[0])] = ret[int.Parse(costres[0])] + (int)PlayerData.GetTrueNumByBuff(int.Parse(costres[1]), (BUFFTYPE)type, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 2, true);
                        }
                        else
                        {
                            ret.Add(int.Parse(costres[0]), (int)PlayerData.GetTrueNumByBuff(int.Parse(costres[1]), (BUFFTYPE)type, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 2, true));
                        }
                    }
                }
                else
                {
                    string[] costArrResource = list_PartRecipeDB[i].Recipe.Split(',');
                    for (int k = 0; k < costArrResource.Length; k++)
                    {
                        string[] costres = costArrResource[k].Split('|');
                        // Negation marks a component: "3001|2" in Recipe becomes key -3001 holding
                        // the adjusted count of 2.
                        if (ret.ContainsKey(-int.Parse(costres[0])))
                        {
                            ret[-int.Parse(costres[0])] = ret[-int.Parse(costres[0])] + (int)PlayerData.GetTrueNumByBuff(int.Parse(costres[1]), (BUFFTYPE)type, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 2, true);
                        }
                        else
                        {
                            ret.Add(-int.Parse(costres[0]), (int)PlayerData.GetTrueNumByBuff(int.Parse(costres[1]), (BUFFTYPE)type, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 2, true));
                        }
                    }
                }
                if (list_PartRecipeDB[i].Pop > 0)
                {
                    // Population is taken straight from the Pop column, with no buff adjustment,
                    // and only when it is positive.
                    ret.Add(1001, list_PartRecipeDB[i].Pop);
                }
            }
        }
        return ret;
    }


    public static Dictionary<int, int> GetBuildingCostDict(int bid, int lv)
    {
        // Collects the cost of building bid at level lv. Rows of BudlingType 2 are priced from
        // DefenseBudlingDB for the units still missing. Other rows take their "id|count" Resource
        // pairs as they stand, with no buff adjustment, and add build space under key 1000.
        Dictionary<int, int> ret = new Dictionary<int, int>();
        List<BuildingDB> list_BuildingDB = GetData<BuildingDB>();
        for (int i = 0; i < list_BuildingDB.Count; i++)
        {
            if (list_BuildingDB[i].BudlingId == bid && list_BuildingDB[i].Level == lv)
			{
                if (list_BuildingDB[i].BudlingType == 2)//特殊防御工事消耗
                {
                    int fyLv = 0;
                    // The level of the building record that PlayerData returns for id 21 on the
                    // main island selects the DefenseBudlingDB row; without such a record the
                    // level is 0.
                    BuildingInfo binfo = PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, 21);
                    if (binfo != null)
                    {
                        fyLv = binfo.level;
                    }
                    DefenseBudlingDB defdb = GetDefenseBudlingDB(list_BuildingDB[i].BudlingId, fyLv);
                    if (defdb != null)
                    {
                        int cnt = 0;
                        // Finds how many of this defense building the main island already has; the
                        // count stays 0 when there is no record.
                        List<FangyuBuildingInfo> list_FangyuBuildingInfo = PlayerData.FangyuBuildingInfoDic[PlayerData.IslandList[PlayerData.MainLandIndex].id];
                        for (int j = 0; j < list_FangyuBuildingInfo.Count; j++)
                        {
                            if (list_FangyuBuildingInfo[j].tmpId == list_BuildingDB[i].BudlingId)
                            {
                                cnt = (int)list_FangyuBuildingInfo[j].count;
                                break;
                            }
                        }
                        // The allowed count is MaxNumber adjusted by the Jianfangyu buff, and the
                        // cost covers only the remaining num - cnt units. Example: an adjusted
                        // maximum of 10, 4 already built and a Price of 50 put 300 under key 2.
                        int num = (int)PlayerData.GetTrueNumByBuff(defdb.MaxNumber, new List<BUFFTYPE>() { BUFFTYPE.Jianfangyu }, PlayerData.IslandList[PlayerData.MainLandIndex].id, true, 1, false);
                        ret.Add(2, (defdb.Price * (num - cnt)));
                        // Population and build space are added only when the total for the
                        // remaining units is positive.
                        if (defdb.Pop * (num - cnt) > 0)
                        {
                            ret.Add(1001, defdb.Pop * (num - cnt));
                        }
                        if (list_BuildingDB[i].Space * (num - cnt) > 0)
                        {
                            ret.Add(1000, list_BuildingDB[i].Space * (num - cnt));
                        }
                    }

                    // Type 2 rows never reach the Resource parsing below.
                    continue;
                }
                // An empty Resource skips the row completely, so neither resources nor build space
                // are listed for it.
                if (list_BuildingDB[i].Resource == string.Empty)
                {
                   continue;
                }
                string[] costArrResource = list_BuildingDB[i].Resource.Split(',');
                for (int j = 0; j < costArrResource.Length; j++)
                {
                    string[] costres = costArrResource[j].Split('|');
                    if (ret.ContainsKey(int.Parse(costres[0])))
                    {
                        ret[int.Parse(costres[0])] = ret[int.Parse(costres[0])] + int.Parse(costres[1]);
                    }
                    else
                    {
                        ret.Add(int.Parse(costres[0]), int.Parse(costres[1]));
                    }
                }
                if (list_BuildingDB[i].Space > 0)
                {
                    // Above level 1, only the extra space over the previous level is charged.
                    // Example: Space 30 at level 2 and 20 at level 1 put 10 under key 1000. The
                    // previous level's row must exist.
                    if (lv > 1)
					{
                   	 	ret.Add(1000, list_BuildingDB[i].Space - GetBuildingDBByBIDLv(bid, lv - 1).Space);
				    } else {
                    	ret.Add(1000, list_BuildingDB[i].Space);
				    }
                }
            }


        }
        return ret;
    }
    //获取科技消耗的数据（这边是带当前数据的）
    public static Dictionary<int, int> GetTechnologyCostDict(int bid, int lv)
    {
        // Sums the "id|count" Resource pairs of the row for technology bid at level lv, with no
        // buff adjustment. A matching row with an empty Resource ends the search and yields an
        // empty dictionary.
        Dictionary<int, int> ret = new Dictionary<int, int>();
        List<TechnologyDB> list_TechnologyDB = GetData<TechnologyDB>();
        for (int i = 0; i < list_TechnologyDB.Count; i++)
        {
            if (list_TechnologyDB[i].TechnologyId == bid && list_TechnologyDB[i].Level == lv)
            {
                if (list_TechnologyDB[i].Resource == string.Empty)
                {
                    break;
                }
                string[] costArrResource = list_TechnologyDB[i].Resource.Split(',');
                for (int j = 0; j < costArrResource.Length; j++)
                {
                    string[] costres = costArrResource[j].Split('|');
                    if (ret.ContainsKey(int.Parse(costres[0])))
                    {
                        ret[int.Parse(costres[0])] = ret[int.Parse(costres[0])] + int.Parse(costres[1]);
                    }
                    else
                    {
                        ret.Add(int.Parse(costres[0]), int.Parse(costres[1]));
                    }
                }
            }
        }
        return ret;
    }

    public static int GetMaxResearchLvByPid(int pid)
    {
        // Returns the highest level reported for anything the recipe depends on. Condition entries
        // of type 2 go through GetResreachLvByTIdLv and type 1 entries through
        // GetResreachLvByBIdLv at the stated level. Then each component recipe in the cost
        // dictionary is processed recursively and its result folded into the maximum.
        List<PartRecipeDB> list_PartRecipeDB = GetData<PartRecipeDB>();
        int level = 0;
        for (int i = 0; i < list_PartRecipeDB.Count; i++)
        {
            if (list_PartRecipeDB[i].Id == pid)
            {
                if (list_PartRecipeDB[i].Condition == string.Empty)
                {
                    // An empty Condition only ends the row scan; the component recursion below
                    // still runs.
                    break;
                }
                string[] costArrResource = list_PartRecipeDB[i].Condition.Split(',');
                for (int j = 0; j < costArrResource.Length; j++)
                {
                    string[] costres = costArrResource[j].Split('|');
                    if (int.Parse(costres[0]) == 2)
                    {
                        int tid = int.Parse(costres[1]);
                        int tlv = int.Parse(costres[2]);
                        // Reads the technology's level 1 row, whatever level tlv the condition
                        // names.
                        int templevel = GetResreachLvByTIdLv(tid, 1);
                        if (level < templevel)
                        {
                            level = templevel;
                        }
                        
                    }
                    else if (int.Parse(costres[0]) == 1)
                    {
                        int bid = int.Parse(costres[1]);
                        int blv = int.Parse(costres[2]);
                        int templevel = GetResreachLvByBIdLv(bid, blv);
                        if (level < templevel)
                        {
                            level = templevel;
                        }
                        
                    }
                }
            }
        }
        //判断资源
        Dictionary<int, int> costdic = GetPartRecipeCostDict(pid);
        // Negative keys are component recipes. Recursing on each one requires the recipe graph to
        // be free of cycles, or the recursion never ends. Example: if recipe A needs component B,
        // and B's conditions give 4 while A's own give 2, the result is 4.
        List<int> keys = new List<int>(costdic.Keys);
        for (int m = 0; m < keys.Count; m++)
        {
            if (keys[m] < 0)
            {
                // These error-level logs trace each recursion step with the parent and component
                // ids.
                Debug.LogError("pid: " + pid);
                Debug.LogError("costkey: " + (-keys[m]));
                int templevel = GetMaxResearchLvByPid(-keys[m]);
                if (level < templevel)
                {
                    level = templevel;
                }
            }

        }
        return level;
    }
    //判断零件是否解锁
    public static bool GetIsUnlockConditionByPId(long islandid, int pid)
    {
        // Returns false when no recipe has Id pid, and true when the recipe exists with an empty
        // Condition. Otherwise Condition holds "type|id|level" entries, each of which must pass.
        // Type 1 needs a building of that template above the level, or at exactly that level with
        // a status other than 1; type 2 applies the same test to science. Types 3 and any others
        // always pass. Example: "1|5|3" passes for a level 4 building, passes at level 3 unless
        // status is 1, and fails at level 2.
        bool returnb = false;
        List<PartRecipeDB> list_PartRecipeDB = GetData<PartRecipeDB>();
        for (int i = 0; i < list_PartRecipeDB.Count; i++)
        {
            if (list_PartRecipeDB[i].Id == pid)
            {
                returnb = true;
                if (list_PartRecipeDB[i].Condition == string.Empty)
                {
                    break;
                }
                string[] costArrResource = list_PartRecipeDB[i].Condition.Split(',');
                bool b = true;
                for (int j = 0; j < costArrResource.Length; j++)
                {
                    string[] costres = costArrResource[j].Split('|');
                    switch (int.Parse(costres[0]))
                    {
                        case 1:
                            {
                                b = false;
                                // Any one of the island's buildings with that template passing the
                                // test is enough.
                                for (int m = 0; m < PlayerData.BuildingList[islandid].Count; m++)
                                {
                                    if (PlayerData.BuildingList[islandid][m].tmpId == int.Parse(costres[1]))
                                    {
                                        if (PlayerData.BuildingList[islandid][m].level > int.Parse(costres[2]) || (PlayerData.BuildingList[islandid][m].level == int.Parse(costres[2]) && PlayerData.BuildingList[islandid][m].status != 1))
                                        {
                                            b = true;
                                            break;
                                        }
                                    }
                                }
                                break;
                            }
                        case 2:
                            {
                                b = false;
                                for (int n = 0; n < PlayerData.ScienceInfoDic[islandid].Count; n++)
                                {
                                    if (PlayerData.ScienceInfoDic[islandid][n].tmpId == int.Parse(costres[1]))
                                    {
                                        if (PlayerData.ScienceInfoDic[islandid][n].level > int.Parse(costres[2]) || (PlayerData.ScienceInfoDic[islandid][n].level == int.Parse(costres[2]) && PlayerData.ScienceInfoDic[islandid][n].status != 1))
                                        {
                                            b = true;
                                            break;
                                        }
                                    }
                                }
                                break;
                            }
                        case 3:
                            {
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                    if (!b)
                    {
                        // The first failing entry decides the result; later entries are not
                        // checked.
                        return false;
                    }
                }
            }
        }
        if (!returnb)
        {
            return false;
        }
        return true;
    }

    public static bool GetIsUnlockConditionByTIdLv(long islandid, int tid, int lv)
    {
        // Applies the same rule as GetIsUnlockConditionByPId to the technology row for tid at
        // level lv. Unlike that method, a missing row returns true rather than false, as does an
        // empty Condition.
        List<TechnologyDB> list_TechnologyDB = GetData<TechnologyDB>();
        for (int i = 0; i < list_TechnologyDB.Count; i++)
        {
            if (list_TechnologyDB[i].TechnologyId == tid && list_TechnologyDB[i].Level == lv)
            {
                if (list_TechnologyDB[i].Condition == string.Empty)
                {
                    break;
                }
                string[] costArrResource = list_TechnologyDB[i].Condition.Split(',');
                bool b = true;
                for (int j = 0; j < costArrResource.Length; j++)
                {
                    string[] costres = costArrResource[j].Split('|');
                    switch (int.Parse(costres[0]))
                    {
                        case 1:
                            {
                                b = false;
                                for (int m = 0; m < PlayerData.BuildingList[islandid].Count; m++)
                                {
                                    if (PlayerData.BuildingList[islandid][m].tmpId == int.Parse(costres[1]))
                                    {
                                        if (PlayerData.BuildingList[islandid][m].level > int.Parse(costres[2]) || (PlayerData.BuildingList[islandid][m].level == int.Parse(costres[2]) && PlayerData.BuildingList[islandid][m].status != 1))
                                        {
                                            b = true;
                                            break;
                                        }
                                    }
                                }
                                break;
                            }
                        case 2:
                            {
                                b = false;
                                for (int n = 0; n < PlayerData.ScienceInfoDic[islandid].Count; n++)
                                {
                                    if (PlayerData.ScienceInfoDic[islandid][n].tmpId == int.Parse(costres[1]))
                                    {
                                        if (PlayerData.ScienceInfoDic[islandid][n].level > int.Parse(costres[2]) || (PlayerData.ScienceInfoDic[islandid][n].level == int.Parse(costres[2]) && PlayerData.ScienceInfoDic[islandid][n].status != 1))
                                        {
                                            b = true;
                                            break;
                                        }
                                    }
                                }
                                break;
                            }
                        case 3:
                            {
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                    if (!b)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }
    //获取建筑对科技升级等级的影响
    public static int GetResreachLvByBIdLv(int bid, int lv)
    {
        // Takes the building row for bid at lv and returns what GetResreachLvByTIdLv gives, at
        // level 1, for the first type 2 (technology) entry in its Condition. Returns 0 when the
        // row is missing, its Condition is empty, or it has no type 2 entry; other entry types are
        // passed over.
        List<BuildingDB> list_BuildingDB = GetData<BuildingDB>();
        for (int i = 0; i < list_BuildingDB.Count; i++)
        {
            if (list_BuildingDB[i].BudlingId == bid && list_BuildingDB[i].Level == lv)
            {
                if (list_BuildingDB[i].Condition == string.Empty)
                {
                    break;
                }
                string[] costArrResource = list_BuildingDB[i].Condition.Split(',');
                for (int j = 0; j < costArrResource.Length; j++)
                {
                    string[] costres = costArrResource[j].Split('|');
                    switch (int.Parse(costres[0]))
                    {
                        case 2:
                            {
                                int tid = int.Parse(costres[1]);
                                int tlv = int.Parse(costres[2]);
                                return GetResreachLvByTIdLv(tid, 1);
                            }
                        default:
                            {
                                break;
                            }
                    }
               

                }
            }
        }
        return 0;
    }

    public static bool GetIsUnlockConditionByBIdLv(long islandid, int bid, int lv)
    {
        // Applies the same unlock test to the building row bid at lv. A missing row or an empty
        // Condition counts as unlocked.
        List<BuildingDB> list_BuildingDB = GetData<BuildingDB>();
        for (int i = 0; i < list_BuildingDB.Count; i++)
        {
            if (list_BuildingDB[i].BudlingId == bid && list_BuildingDB[i].Level == lv)
            {
                if (list_BuildingDB[i].Condition == string.Empty)
                {
                    break;
                }
                string[] costArrResource = list_BuildingDB[i].Condition.Split(',');
                bool b = true;
                for (int j = 0; j < costArrResource.Length; j++)
                {
                    string[] costres = costArrResource[j].Split('|');
                    switch (int.Parse(costres[0]))
                    {
                        case 1:
                            {
                                b = false;
                                for (int m = 0; m < PlayerData.BuildingList[islandid].Count; m++)
                                {
                                    if (PlayerData.BuildingList[islandid][m].tmpId == int.Parse(costres[1]))
                                    {
                                        if (PlayerData.BuildingList[islandid][m].level > int.Parse(costres[2]) || (PlayerData.BuildingList[islandid][m].level == int.Parse(costres[2]) && PlayerData.BuildingList[islandid][m].status != 1))
                                        {
                                            b = true;
                                            break;
                                        }
                                    }
                                }
                                break;
                            }
                        case 2:
                            {
                                b = false;
                                for (int n = 0; n < PlayerData.ScienceInfoDic[islandid].Count; n++)
                                {
                                    if (PlayerData.ScienceInfoDic[islandid][n].tmpId == int.Parse(costres[1]))
                                    {
                                        if (PlayerData.ScienceInfoDic[islandid][n].level > int.Parse(costres[2]) || (PlayerData.ScienceInfoDic[islandid][n].level == int.Parse(costres[2]) && PlayerData.ScienceInfoDic[islandid][n].status != 1))
                                        {
                                            b = true;
                                            break;
                                        }
                                    }
                                }
                                break;
                            }
                        case 3:
                            {
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                    if (!b)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }
    //获取解锁条件列表
    public static List<string> GetConditionByPId(long islandid, int pid)
    {
        // Describes each building and technology condition of recipe pid as a string "name
        // Lv.level|type,id,level|flag", where the flag is 1 when met and 0 when not. Example:
        // building template 5 at level 3, met by the island, gives "<localized name>
        // Lv.3|1,5,3|1". Type 3 and unknown types add nothing.
        List<string> retls = new List<string>();
        List<PartRecipeDB> list_PartRecipeDB = GetData<PartRecipeDB>();
        for (int i = 0; i < list_PartRecipeDB.Count; i++)
        {
            if (list_PartRecipeDB[i].Id == pid)
            {
                if (list_PartRecipeDB[i].Condition == string.Empty)
                {
                    break;
                }
                string[] costArrResource = list_PartRecipeDB[i].Condition.Split(',');
                for (int j = 0; j < costArrResource.Length; j++)
                {
                    string[] costres = costArrResource[j].Split('|');
                    bool b = true;
                    switch (int.Parse(costres[0]))
                    {
                        case 1:
                            {
                                b = false;
                                // The display row is fetched at the condition's level, so a level
                                // of 0 shows the level 1 row. The row must exist, because its name
                                // is read directly.
                                BuildingDB bdb = GetBuildingDBByBIDLv(int.Parse(costres[1]), int.Parse(costres[2]));
                                for (int m = 0; m < PlayerData.BuildingList[islandid].Count; m++)
                                {
                                    if (PlayerData.BuildingList[islandid][m].tmpId == int.Parse(costres[1]))
                                    {
                                        if (PlayerData.BuildingList[islandid][m].level > int.Parse(costres[2]) || (PlayerData.BuildingList[islandid][m].level == int.Parse(costres[2]) && PlayerData.BuildingList[islandid][m].status != 1))
                                        {
                                            b = true;
                                            break;
                                        }
                                    }
                                }
                                retls.Add(GetLocalText(bdb.name) + " Lv." + bdb.Level + "|" + costres[0] + "," + costres[1] + "," + costres[2] + "|" + (!b ? "0" : "1"));
                                break;
                            }
                        case 2:
                            {
                                b = false;
                                TechnologyDB tdb = GetTechnologyDBByTIDLV(int.Parse(costres[1]), int.Parse(costres[2]));
                                for (int n = 0; n < PlayerData.ScienceInfoDic[islandid].Count; n++)
                                {
                                    if (PlayerData.ScienceInfoDic[islandid][n].tmpId == int.Parse(costres[1]))
                                    {
                                        if (PlayerData.ScienceInfoDic[islandid][n].level > int.Parse(costres[2]) || (PlayerData.ScienceInfoDic[islandid][n].level == int.Parse(costres[2]) && PlayerData.ScienceInfoDic[islandid][n].status != 1))
                                        {
                                            b = true;
                                            break;
                                        }
                                    }
                                }
                                retls.Add(GetLocalText(tdb.name) + " Lv." + tdb.Level + "|" + costres[0] + "," + costres[1] + "," + costres[2] + "|" + (!b ? "0" : "1"));
                                break;
                            }
                        case 3:
                            {
                                break;
                            }
                    }

                }
            }
        }
        return retls;
    }
    //获取未解锁条件列表
    public static List<string> GetUnlockConditionByPId(long islandid, int pid)
    {
        // Does the same walk as GetConditionByPId but keeps only the conditions not yet met, and
        // drops the trailing flag, leaving "name Lv.level|type,id,level".
        List<string> retls = new List<string>();
        List<PartRecipeDB> list_PartRecipeDB = GetData<PartRecipeDB>();
        for (int i = 0; i < list_PartRecipeDB.Count; i++)
        {
            if (list_PartRecipeDB[i].Id == pid)
            {
                if (list_PartRecipeDB[i].Condition == string.Empty)
                {
                    break;
                }
                string[] costArrResource = list_PartRecipeDB[i].Condition.Split(',');
                for (int j = 0; j < costArrResource.Length; j++)
                {
                    string[] costres = costArrResource[j].Split('|');
                    bool b = true;
                    switch (int.Parse(costres[0]))
                    {
                        case 1:
                            {
                                b = false;
                                BuildingDB bdb = GetBuildingDBByBIDLv(int.Parse(costres[1]), int.Parse(costres[2]));
                                for (int m = 0; m < PlayerData.BuildingList[islandid].Count; m++)
                                {
                                    if (PlayerData.BuildingList[islandid][m].tmpId == int.Parse(costres[1]))
                                    {
                                        if (PlayerData.BuildingList[islandid][m].level > int.Parse(costres[2]) || (PlayerData.BuildingList[islandid][m].level == int.Parse(costres[2]) && PlayerData.BuildingList[islandid][m].status != 1))
                                        {
                                            b = true;
                                            break;
                                        }
                                    }
                                }
                                if (!b)
                                {
                                    retls.Add(GetLocalText(bdb.name) + " Lv." + bdb.Level + "|" + costres[0] + "," + costres[1] + "," + costres[2]);
                                }
                                break;
                            }
                        case 2:
                            {
                                b = false;
                                TechnologyDB tdb = GetTechnologyDBByTIDLV(int.Parse(costres[1]), int.Parse(costres[2]));
                                for (int n = 0; n < PlayerData.ScienceInfoDic[islandid].Count; n++)
                                {
                                    if (PlayerData.ScienceInfoDic[islandid][n].tmpId == int.Parse(costres[1]))
                                    {
                                        if (PlayerData.ScienceInfoDic[islandid][n].level > int.Parse(costres[2]) || (PlayerData.ScienceInfoDic[islandid][n].level == int.Parse(costres[2]) && PlayerData.ScienceInfoDic[islandid][n].status != 1))
                                        {
                                            b = true;
                                            break;
                                        }
                                    }
                                }
                                if (!b)
                                {
                                    retls.Add(GetLocalText(tdb.name) + " Lv." + tdb.Level + "|" + costres[0] + "," + costres[1] + "," + costres[2]);
                                }
                                break;
                            }
                        case 3:
                            {
                                break;
                            }
                    }

                }
            }
        }
        return retls;
    }
    //获取科技对科技升级的影响
    public static int GetResreachLvByTIdLv(int tid, int lv)
    {
        // Returns the level of building 14 required by the technology row tid at lv, taken from
        // the first type 1 entry whose building id is 14, or 0 if there is none. Example:
        // Condition "2|3|1,1|14|6" returns 6. Entries naming other building ids are skipped.
        List<TechnologyDB> list_TechnologyDB = GetData<TechnologyDB>();
        for (int i = 0; i < list_TechnologyDB.Count; i++)
        {
            if (list_TechnologyDB[i].TechnologyId == tid && list_TechnologyDB[i].Level == lv)
            {
                if (list_TechnologyDB[i].Condition == string.Empty)
                {
                    break;
                }
                string[] costArrResource = list_TechnologyDB[i].Condition.Split(',');
                for (int j = 0; j < costArrResource.Length; j++)
                {
                    string[] costres = costArrResource[j].Split('|');
                    bool b = true;
                    switch (int.Parse(costres[0]))
                    {
                        case 1:
                            {
                                int bid = int.Parse(costres[1]);
                                if (bid == 14)
                                {
                                    return int.Parse(costres[2]);
                                }
                                break;
                            }
                    }

                }
            }
        }
        return 0;
    }
    //获取科技解锁条件列表
    public static List<string> GetConditionByTIdLv(long islandid, int tid, int lv)
    {
        // Technology counterpart of GetConditionByPId: one "name Lv.level|type,id,level|flag"
        // string for each building or technology condition of row tid at lv.
        List<string> retls = new List<string>();
        List<TechnologyDB> list_TechnologyDB = GetData<TechnologyDB>();
        for (int i = 0; i < list_TechnologyDB.Count; i++)
        {
            if (list_TechnologyDB[i].TechnologyId == tid && list_TechnologyDB[i].Level == lv)
            {
                if (list_TechnologyDB[i].Condition == string.Empty)
                {
                    break;
                }
                string[] costArrResource = list_TechnologyDB[i].Condition.Split(',');
                for (int j = 0; j < costArrResource.Length; j++)
                {
                    string[] costres = costArrResource[j].Split('|');
                    bool b = true;
                    switch (int.Parse(costres[0]))
                    {
                        case 1:
                            {
                                b = false;
                                BuildingDB bdb = GetBuildingDBByBIDLv(int.Parse(costres[1]), int.Parse(costres[2]));
                                for (int m = 0; m < PlayerData.BuildingList[islandid].Count; m++)
                                {
                                    if (PlayerData.BuildingList[islandid][m].tmpId == int.Parse(costres[1]))
                                    {
                                        if (PlayerData.BuildingList[islandid][m].level > int.Parse(costres[2]) || (PlayerData.BuildingList[islandid][m].level == int.Parse(costres[2]) && PlayerData.BuildingList[islandid][m].status != 1))
                                        {
                                            b = true;
                                            break;
                                        }
                                    }
                                }
                                retls.Add(GetLocalText(bdb.name) + " Lv." + bdb.Level + "|" + costres[0] + "," + costres[1] + "," + costres[2] + "|" + (!b ? "0" : "1"));
                                break;
                            }
                        case 2:
                            {
                                b = false;
                                TechnologyDB tdb = GetTechnologyDBByTIDLV(int.Parse(costres[1]), int.Parse(costres[2]));
                                for (int n = 0; n < PlayerData.ScienceInfoDic[islandid].Count; n++)
                                {
                                    if (PlayerData.ScienceInfoDic[islandid][n].tmpId == int.Parse(costres[1]))
                                    {
                                        if (PlayerData.ScienceInfoDic[islandid][n].level > int.Parse(costres[2]) || (PlayerData.ScienceInfoDic[islandid][n].level == int.Parse(costres[2]) && PlayerData.ScienceInfoDic[islandid][n].status != 1))
                                        {
                                            b = true;
                                            break;
                                        }
                                    }
                                }
                                retls.Add(GetLocalText(tdb.name) + " Lv." + tdb.Level + "|" + costres[0] + "," + costres[1] + "," + costres[2] + "|" + (!b ? "0" : "1"));
                                break;
                            }
                        case 3:
                            {

                                break;
                            }
                    }

                }
            }
        }
        return retls;
    }
    //获取未解锁科技解锁条件列表
    public static List<string> GetUnlockConditionByTIdLv(long islandid, int tid, int lv)
    {
        // Returns only the unmet conditions of the technology row tid at lv, in the same format
        // without the flag.
        List<string> retls = new List<string>();
        List<TechnologyDB> list_TechnologyDB = GetData<TechnologyDB>();
        for (int i = 0; i < list_TechnologyDB.Count; i++)
        {
            if (list_TechnologyDB[i].TechnologyId == tid && list_TechnologyDB[i].Level == lv)
            {
                if (list_TechnologyDB[i].Condition == string.Empty)
                {
                    break;
                }
                string[] costArrResource = list_TechnologyDB[i].Condition.Split(',');
                for (int j = 0; j < costArrResource.Length; j++)
                {
                    string[] costres = costArrResource[j].Split('|');
                    bool b = true;
                    switch (int.Parse(costres[0]))
                    {
                        case 1:
                            {
                                b = false;
                                BuildingDB bdb = GetBuildingDBByBIDLv(int.Parse(costres[1]), int.Parse(costres[2]));
                                for (int m = 0; m < PlayerData.BuildingList[islandid].Count; m++)
                                {
                                    if (PlayerData.BuildingList[islandid][m].tmpId == int.Parse(costres[1]))
                                    {
                                        if (PlayerData.BuildingList[islandid][m].level > int.Parse(costres[2]) || (PlayerData.BuildingList[islandid][m].level == int.Parse(costres[2]) && PlayerData.BuildingList[islandid][m].status != 1))
                                        {
                                            b = true;
                                            break;
                                        }
                                    }
                                }
                                if (!b)
                                {
                                    retls.Add(GetLocalText(bdb.name) + " Lv." + bdb.Level + "|" + costres[0] + "," + costres[1] + "," + costres[2]);
                                }
                                break;
                            }
                        case 2:
                            {
                                b = false;
                                TechnologyDB tdb = GetTechnologyDBByTIDLV(int.Parse(costres[1]), int.Parse(costres[2]));
                                for (int n = 0; n < PlayerData.ScienceInfoDic[islandid].Count; n++)
                                {
                                    if (PlayerData.ScienceInfoDic[islandid][n].tmpId == int.Parse(costres[1]))
                                    {
                                        if (PlayerData.ScienceInfoDic[islandid][n].level > int.Parse(costres[2]) || (PlayerData.ScienceInfoDic[islandid][n].level == int.Parse(costres[2]) && PlayerData.ScienceInfoDic[islandid][n].status != 1))
                                        {
                                            b = true;
                                            break;
                                        }
                                    }
                                }
                                if (!b)
                                {
                                    retls.Add(GetLocalText(tdb.name) + " Lv." + tdb.Level + "|" + costres[0] + "," + costres[1] + "," + costres[2]);
                                }
                                break;
                            }
                        case 3:
                            {
                                break;
                            }
                    }


                }
            }
        }
        return retls;
    }
    //获取科技解锁条件键值对
    public static List<Condition> GetConditionsByTIdLv(long islandid, int tid, int lv)
    {
        // Returns the same conditions as GetConditionByTIdLv, as Condition objects carrying type,
        // localized name, level, icon, id and unlock flag.
        List<Condition> retls = new List<Condition>();
        List<TechnologyDB> list_TechnologyDB = GetData<TechnologyDB>();
        for (int i = 0; i < list_TechnologyDB.Count; i++)
        {
            if (list_TechnologyDB[i].TechnologyId == tid && list_TechnologyDB[i].Level == lv)
            {
                if (list_TechnologyDB[i].Condition == string.Empty)
                {
                    break;
                }
                string[] costArrResource = list_TechnologyDB[i].Condition.Split(',');
                for (int j = 0; j < costArrResource.Length; j++)
                {
                    string[] costres = costArrResource[j].Split('|');
                    bool b = true;
                    switch (int.Parse(costres[0]))
                    {
                        case 1:
                            {
                                Condition c = new Condition();
                                b = false;
                                BuildingDB bdb = GetBuildingDBByBIDLv(int.Parse(costres[1]), int.Parse(costres[2]));
                                for (int m = 0; m < PlayerData.BuildingList[islandid].Count; m++)
                                {
                                    if (PlayerData.BuildingList[islandid][m].tmpId == int.Parse(costres[1]))
                                    {
                                        // time is set from each player building of that template
                                        // before the test. It ends as the endTime of the record
                                        // that passed, or of the last matching record if none did,
                                        // and stays at its default when the player has no such
                                        // building.
                                        c.time = PlayerData.BuildingList[islandid][m].endTime;
                                    }
                                    if (PlayerData.BuildingList[islandid][m].tmpId == int.Parse(costres[1]))
                                    {
                                        if (PlayerData.BuildingList[islandid][m].level > int.Parse(costres[2]) || (PlayerData.BuildingList[islandid][m].level == int.Parse(costres[2]) && PlayerData.BuildingList[islandid][m].status != 1))
                                        {
                                            b = true;
                                            break;
                                        }
                                    }
                                }
                                c.type = 1;
                                c.name = GetLocalText(bdb.name);
                                c.lv = bdb.Level;
                                c.icon = bdb.Icon;

                                // id is the building template id from the display row, not that
                                // row's own Id.
                                c.id = bdb.BudlingId;
                                if (!b)
                                {
                                    c.unlock = false;
                                    
                                }
                                else
                                {
                                    c.unlock = true;
                                }
                                retls.Add(c);
                                break;
                            }
                        case 2:
                            {
                                Condition c = new Condition();
                                b = false;
                                TechnologyDB tdb = GetTechnologyDBByTIDLV(int.Parse(costres[1]), int.Parse(costres[2]));
                                for (int n = 0; n < PlayerData.ScienceInfoDic[islandid].Count; n++)
                                {
                                    if (PlayerData.ScienceInfoDic[islandid][n].tmpId == int.Parse(costres[1]))
                                    {
                                        c.time = PlayerData.ScienceInfoDic[islandid][n].endTime;
                                    }
                                    if (PlayerData.ScienceInfoDic[islandid][n].tmpId == int.Parse(costres[1]))
                                    {
                                        if (PlayerData.ScienceInfoDic[islandid][n].level > int.Parse(costres[2]) || (PlayerData.ScienceInfoDic[islandid][n].level == int.Parse(costres[2]) && PlayerData.ScienceInfoDic[islandid][n].status != 1))
                                        {
                                            b = true;
                                            break;
                                        }
                                    }
                                }
                                c.type = 2;
                                c.name = GetLocalText(tdb.name);
                                c.lv = tdb.Level;
                                c.icon = tdb.Icon;

                                // id is the TechnologyId, the same value as the condition's id
                                // field.
                                c.id = tdb.TechnologyId;
                                if (!b)
                                {
                                    c.unlock = false;

                                }
                                else
                                {
                                    c.unlock = true;
                                }
                                retls.Add(c);
                                break;
                            }
                        case 3:
                            {

                                break;
                            }
                    }
                }
            }
        }
        return retls;
    }
    //获取解锁条件键值对
    public static List<Condition> GetConditionByBIdLv(long islandid, int bid, int lv)
    {
        // Returns Condition objects for the building row bid at lv. For BudlingType 2 buildings,
        // every row of bid matches whatever lv is, so the conditions of each such row are appended
        // in turn. A matching row with an empty Condition ends the whole scan.
        List<Condition> retls = new List<Condition>();
        List<BuildingDB> list_BuildingDB = GetData<BuildingDB>();
        for (int i = 0; i < list_BuildingDB.Count; i++)
        {
            if (list_BuildingDB[i].BudlingId == bid && (list_BuildingDB[i].Level == lv || list_BuildingDB[i].BudlingType == 2))
            {
                if (list_BuildingDB[i].Condition == string.Empty)
                {
                    break;
                }
                string[] costArrResource = list_BuildingDB[i].Condition.Split(',');
                for (int j = 0; j < costArrResource.Length; j++)
                {
                    string[] costres = costArrResource[j].Split('|');
                    bool b = true;
                    switch (int.Parse(costres[0]))
                    {
                        case 1:
                            {
                                Condition c = new Condition();
                                b = false;
                                BuildingDB bdb = GetBuildingDBByBIDLv(int.Parse(costres[1]), int.Parse(costres[2]));
                                for (int m = 0; m < PlayerData.BuildingList[islandid].Count; m++)
                                {
                                    if (PlayerData.BuildingList[islandid][m].tmpId == int.Parse(costres[1]))
                                    {
                                        c.time = PlayerData.BuildingList[islandid][m].endTime;
                                    }
                                    if (PlayerData.BuildingList[islandid][m].tmpId == int.Parse(costres[1]))
                                    {
                                        if (PlayerData.BuildingList[islandid][m].level > int.Parse(costres[2]) || (PlayerData.BuildingList[islandid][m].level == int.Parse(costres[2]) && PlayerData.BuildingList[islandid][m].status != 1))
                                        {
                                            b = true;
                                            break;
                                        }
                                    }
                                }
                                c.type = 1;
                                c.name = GetLocalText(bdb.name);
                                c.lv = bdb.Level;
                                c.icon = bdb.Icon;

                                c.id = bdb.BudlingId;
                                if (!b)
                                {
                                    c.unlock = false;

                                }
                                else
                                {
                                    c.unlock = true;
                                }
                                retls.Add(c);

                                break;
                            }
                        case 2:
                            {
                                Condition c = new Condition();

                                b = false;
                                TechnologyDB tdb = GetTechnologyDBByTIDLV(int.Parse(costres[1]), int.Parse(costres[2]));
                                for (int n = 0; n < PlayerData.ScienceInfoDic[islandid].Count; n++)
                                {
                                    if (PlayerData.ScienceInfoDic[islandid][n].tmpId == int.Parse(costres[1]))
                                    {
                                        c.time = PlayerData.ScienceInfoDic[islandid][n].endTime;
                                    }
                                    if (PlayerData.ScienceInfoDic[islandid][n].tmpId == int.Parse(costres[1]))
                                    {
                                        if (PlayerData.ScienceInfoDic[islandid][n].level > int.Parse(costres[2]) || (PlayerData.ScienceInfoDic[islandid][n].level == int.Parse(costres[2]) && PlayerData.ScienceInfoDic[islandid][n].status != 1))
                                        {
                                            b = true;
                                            break;
                                        }
                                    }
                                }
                                c.type = 2;
                                c.name = GetLocalText(tdb.name);
                                c.lv = tdb.Level;
                                c.icon = tdb.Icon;

                                c.id = tdb.TechnologyId;
                                if (!b)
                                {
                                    c.unlock = false;

                                }
                                else
                                {
                                    c.unlock = true;
                                }
                                retls.Add(c);
                                break;
                            }
                        case 3:
                            {

                                break;
                            }
                    }

                }
            }
        }
        return retls;
    }
    //获取未通过解锁检测的条件列表
    public static List<string> GetUnlockConditionByBIdLv(long islandid, int bid, int lv)
    {
        // Returns the unmet building and technology conditions of building row bid at lv, as "name
        // Lv.level|type,id,level" strings. Only the row at exactly lv is used, unlike
        // GetConditionByBIdLv.
        List<string> retls = new List<string>();
        List<BuildingDB> list_BuildingDB = GetData<BuildingDB>();
        for (int i = 0; i < list_BuildingDB.Count; i++)
        {
            if (list_BuildingDB[i].BudlingId == bid && list_BuildingDB[i].Level == lv)
            {
                if (list_BuildingDB[i].Condition == string.Empty)
                {
                    break;
                }
                string[] costArrResource = list_BuildingDB[i].Condition.Split(',');
                for (int j = 0; j < costArrResource.Length; j++)
                {
                    string[] costres = costArrResource[j].Split('|');
                    bool b = true;
                    switch (int.Parse(costres[0]))
                    {
                        case 1:
                            {
                                b = false;
                                BuildingDB bdb = GetBuildingDBByBIDLv(int.Parse(costres[1]), int.Parse(costres[2]));
                                for (int m = 0; m < PlayerData.BuildingList[islandid].Count; m++)
                                {
                                    if (PlayerData.BuildingList[islandid][m].tmpId == int.Parse(costres[1]))
                                    {
                                        if (PlayerData.BuildingList[islandid][m].level > int.Parse(costres[2]) || (PlayerData.BuildingList[islandid][m].level == int.Parse(costres[2]) && PlayerData.BuildingList[islandid][m].status != 1))
                                        {
                                            b = true;
                                            break;
                                        }
                                    }
                                }
                                if (!b)
                                {
                                    retls.Add(GetLocalText(bdb.name) + " Lv." + bdb.Level + "|" + costres[0] + "," + costres[1] + "," + costres[2]);
                                }
                                break;
                            }
                        case 2:
                            {
                                b = false;
                                TechnologyDB tdb = GetTechnologyDBByTIDLV(int.Parse(costres[1]), int.Parse(costres[2]));
                                for (int n = 0; n < PlayerData.ScienceInfoDic[islandid].Count; n++)
                                {
                                    if (PlayerData.ScienceInfoDic[islandid][n].tmpId == int.Parse(costres[1]))
                                    {
                                        if (PlayerData.ScienceInfoDic[islandid][n].level > int.Parse(costres[2]) || (PlayerData.ScienceInfoDic[islandid][n].level == int.Parse(costres[2]) && PlayerData.ScienceInfoDic[islandid][n].status != 1))
                                        {
                                            b = true;
                                            break;
                                        }
                                    }
                                }
                                if (!b)
                                {
                                    retls.Add(GetLocalText(tdb.name) + " Lv." + tdb.Level + "|" + costres[0] + "," + costres[1] + "," + costres[2]);
                                }
                                break;
                            }
                        case 3:
                            {

                                break;
                            }
                    }

                }
            }
        }

        return retls;
    }

    public static List<string> GetstrListByTarType(int targetType)
    {
        // Always returns three strings: a title made by formatting the localized "Target" text
        // with the action name, the action name, and a tips text. Unknown types leave all three
        // empty, and types 5 and 13 have no tips text. Example: type 3 yields Target formatted
        // with the Attack text, the Attack text, and the AttackTips text.
        List<string> retls = new List<string>() { string.Empty, string.Empty, string.Empty };
        switch (targetType)
        {
            case 1:
                {
                    retls[0] = string.Format(GetLocalText("Target"), GetLocalText("Collect"));
                    retls[1] = GetLocalText("Collect");
                    retls[2] = GetLocalText("CollectTips");
                    break;
                }
            case 2:
                {
                    retls[0] = string.Format(GetLocalText("Target"), GetLocalText("Occupy"));
                    retls[1] = GetLocalText("Occupy");
                    retls[2] = GetLocalText("OccupyTips");
                    break;
                }
            case 3:
                {
                    retls[0] = string.Format(GetLocalText("Target"), GetLocalText("Attack"));
                    retls[1] = GetLocalText("Attack");
                    retls[2] = GetLocalText("AttackTips");
                    break;
                }
            case 4:
                {
                    retls[0] = string.Format(GetLocalText("Target"), GetLocalText("Help"));
                    retls[1] = GetLocalText("Help");
                    retls[2] = GetLocalText("HelpTips");
                    break;
                }
            case 5:
                {
                    retls[0] = string.Format(GetLocalText("Target"), GetLocalText("Transport"));
                    retls[1] = GetLocalText("Transport");
                    retls[2] = string.Empty;
                    break;
                }
            case 6:
                {
                    retls[0] = string.Format(GetLocalText("Target"), GetLocalText("Recycle"));
                    retls[1] = GetLocalText("Recycle");
                    retls[2] = GetLocalText("RecycleTips");
                    break;
                }
            case 7:
                {
                    retls[0] = string.Format(GetLocalText("Target"), GetLocalText("Spy"));
                    retls[1] = GetLocalText("Spy");
                    retls[2] = GetLocalText("SpyTips");
                    break;
                }
            case 8:
                {
                    retls[0] = string.Format(GetLocalText("Target"), GetLocalText("Dispatch"));
                    retls[1] = GetLocalText("Dispatch");
                    retls[2] = GetLocalText("DispatchTips");
                    break;
                }
            case 9:
                {
                    retls[0] = string.Format(GetLocalText("Target"), GetLocalText("Move"));
                    retls[1] = GetLocalText("Move");
                    retls[2] = GetLocalText("MoveTips");
                    break;
                }
            case 10:
                {
                    retls[0] = string.Format(GetLocalText("Target"), GetLocalText("Explore"));
                    retls[1] = GetLocalText("Explore");
                    retls[2] = GetLocalText("ExploreTips");
                    break;
                }
            case 13:
                {
                    retls[0] = string.Format(GetLocalText("Target"), GetLocalText("Assemble2"));
                    retls[1] = GetLocalText("Assemble2");
                    retls[2] = string.Empty;
                    break;
                }
			case 15:
				{
					retls[0] = string.Format(GetLocalText("Target"), GetLocalText("zhuzha"));
					retls[1] = GetLocalText("zhuzha");
					retls[2] = GetLocalText("zhuzhaTips");
					break;
				}
            case 100:
                {   
                    retls[0] = string.Format(GetLocalText("Target"), GetLocalText("Task"));
                    retls[1] = GetLocalText("Task");
                    retls[2] = GetLocalText("TaskTips");
                    break;
                }
        }
        return retls;
    }

    //获取矿床开采基础值
    public static int GetBaseProCnt(int type)
    {
        // The Yield setting holds three '|'-separated numbers, and types 5, 6 and 7 pick the
        // first, second and third. Other types return 0. The setting is read before the switch, so
        // it must exist for every call.
        string[] db = GetSettingDBByParam("Yield").Value.Split('|');
        switch (type)
        {
            case 5:
                {
                    return int.Parse(db[0]);
                }
            case 6:
                {
                    return int.Parse(db[1]);
                }
            case 7:
                {
                    return int.Parse(db[2]);
                }
            default:
                {
                    return 0;
                }
        }
    }
    //获取地区icon路径
    public static ResourcesDB GetIconPathByID(int id)
    {
        // Despite the name, returns the whole ResourcesDB row with this id, or null.
        List<ResourcesDB> list_ResourcesDB = GetData<ResourcesDB>();
        for (int i = 0; i < list_ResourcesDB.Count; i++)
        {
            if (list_ResourcesDB[i].id == id)
            {
                return list_ResourcesDB[i];
            }
        }
        return null;
    }
    //根据地区信息获得列表
    public static List<int> GetActionListByMapPointInfo(MapInfo info, bool isMap = true)
    {
        // Tests each action index from 0 to 16 in order and returns the ones available for the map
        // point, so the list is ascending with no repeats. Availability depends on the creature
        // Type of info.templateId, on who holds the point (info.iInfo.roleId against
        // PlayerData.Roleid), on alliance membership, and on isMap, which several indices require.
        // When the template has no CreatureDB row, only indices 9 and 14 can be added.
        List<int> retLs = new List<int>();
        CreatureDB cdb = GetCreatureDBByID(info.templateId);
        for (int i = 0; i <= 16; i++)
        {
            switch (i)
            {
                // Index 0 (map view only): a type 1 or 15 point held by the player.
                case 0:
                    {
                        if (isMap)
                        {
                            if (cdb != null)
                            {
                                if (cdb.Type == 1 || cdb.Type == 15)
                                {
                                    if (info.iInfo != null && info.iInfo.roleId == PlayerData.Roleid)
                                    {
                                        retLs.Add(i);
                                    }
                                }
                            }
                        }

                        break;
                    }
                // Index 1: any point of types 10 to 14, whoever holds it and whatever the view.
                case 1:
                    {
                        if (cdb != null)
                        {
                            if (cdb.Type == 10 || cdb.Type == 11 || cdb.Type == 12 || cdb.Type == 13 || cdb.Type == 14)
                            {
                                retLs.Add(i);
                            }
                        }
                        break;
                    }
                // Index 2: a type 1 or 15 point that nobody holds (no iInfo, or roleId 0).
                case 2:
                    {
                        if (cdb != null)
                        {
                            if (cdb.Type == 1 || cdb.Type == 15)
                            {
                                if (info.iInfo == null || info.iInfo.roleId == 0)
                                {
                                    retLs.Add(i);
                                }
                            }
                        }
                        break;
                    }
                // Index 3: a type 1 or 15 point held by another player outside the player's
                // alliance (or any other player when the player has none), plus every type 3 or 6
                // point. The two tests cover different types, so the index is added at most once.
                case 3:
                    {
                        if (cdb != null)
                        {
                            if (cdb.Type == 1 || cdb.Type == 15)  
                            {
                                if (info.iInfo != null && info.iInfo.roleId != PlayerData.Roleid && info.iInfo.roleId > 0)
                                {
                                    if (PlayerData.MyAlliance == null || PlayerData.MyAlliance.info == null || info.iInfo.guildID != PlayerData.MyAlliance.info.id)
                                    {
                                        retLs.Add(i);
                                    }
                                    
                                }
                            }
                        }
                        if (cdb != null)
                        {
                            if (cdb.Type == 3 || cdb.Type == 6)
                            {
                                retLs.Add(i);
                            }
                        }
                        break;
                    }

                // Index 4: a type 1 or 15 point held by another member of the player's own
                // alliance.
                case 4:
                    {
                        if (cdb != null)
                        {
                            if (cdb.Type == 1 || cdb.Type == 15)
                            {
                                if (PlayerData.MyAlliance != null && PlayerData.MyAlliance.info != null && info.iInfo != null && info.iInfo.roleId != PlayerData.Roleid && info.iInfo.guildID == PlayerData.MyAlliance.info.id)
                                {
                                    retLs.Add(i);
                                }
                            }
                        }
                        break;
                    }

                // Index 5: a type 1 or 15 point the player holds, other than the island at
                // MainLandIndex.
                case 5:
                    {
                        if (cdb != null)
                        {
                            if (cdb.Type == 1 || cdb.Type == 15)
                            {
                                if (info.iInfo != null && info.iInfo.roleId == PlayerData.Roleid && info.id != PlayerData.IslandList[PlayerData.MainLandIndex].id)
                                {
                                    retLs.Add(i);
                                }
                            }
                        }
                        break;
                    }
                // Index 6: any type 5 point.
                case 6:
                    {
                        if (cdb != null)
                        {
                            if (cdb.Type == 5)
                            {
                                retLs.Add(i);
                            }
                        }
                        break;
                    }
                // Index 7 (map view only) has three branches. For types 10 to 14, it is added only
                // when rInfo shows another role holding the point. For types 1 and 15, the point
                // must be held neither by the player nor by the player's alliance. For type 16,
                // yInfo status must be 2 and its guild must differ from the player's.
                case 7:
                    {
                        if (isMap)
                        {
                            if ((cdb != null && (cdb.Type == 1 || cdb.Type == 15))
                                || (cdb != null && (cdb.Type == 10 || cdb.Type == 11 || cdb.Type == 12 || cdb.Type == 13 || cdb.Type == 14))
                            )
                            {
                                if (cdb != null)
                                {
                                    if (cdb.Type == 10 || cdb.Type == 11 || cdb.Type == 12 || cdb.Type == 13 || cdb.Type == 14)
                                    {
                                        if (info.rInfo != null && info.rInfo.roleId > 0 && info.rInfo.roleId != PlayerData.Roleid)//已被人占领
                                        {
                                            retLs.Add(i);
                                        }
                                        // This break leaves the switch, not the for loop. The 1/15
                                        // test below is skipped for these types, and the loop
                                        // moves on to index 8.
                                        break;
                                    }
                                }
                                if (info.iInfo == null || info.iInfo.roleId != PlayerData.Roleid)
                                {
                                    if (PlayerData.MyAlliance == null || PlayerData.MyAlliance.info == null || info.iInfo == null || info.iInfo.guildID != PlayerData.MyAlliance.info.id)
                                    {
                                        retLs.Add(i);//侦查
                                    }
                                }
                            }
                            else if (cdb != null && cdb.Type == 16)
                            {
                                if (info.yInfo.status == 2)
                                {
                                    if (PlayerData.MyAlliance == null || PlayerData.MyAlliance.info == null || info.yInfo == null || info.yInfo.guildId != PlayerData.MyAlliance.info.id)
                                    {
                                        retLs.Add(i);
                                    }
                                }
                            }
                        }
                        break;
                    }
                // Index 8: the same test as index 5, a held point other than the main island.
                case 8:
                    {
                        if (cdb != null)
                        {
                            if (cdb.Type == 1 || cdb.Type == 15)
                            {
                                if (info.iInfo != null && info.iInfo.roleId == PlayerData.Roleid && info.id != PlayerData.IslandList[PlayerData.MainLandIndex].id)
                                {
                                    retLs.Add(i);//回收
                                }
                            }
                        }

                        break;
                    }

                // Index 9 (map view only): a point whose templateId is 0.
                case 9:
                    {
                        if (isMap)
                        {
                            if (info.templateId == 0)
                            {
                                retLs.Add(i);
                            }
                        }

                        break;
                    }

                // Index 10: any type 4 point.
                case 10:
                    {
                        if (cdb != null)
                        {
                            if (cdb.Type == 4)
                            {
                                retLs.Add(i);
                            }
                        }
                        break;
                    }
                case 11:
                    {
                        break;
                    }

                // Index 12 (map view only): a type 1 or 15 point the player holds whose iInfo.type
                // is not 1.
                case 12:
                    {
                        if (isMap)
                        {
                            if (cdb != null)
                            {
                                if (cdb.Type == 1 || cdb.Type == 15)
                                {
                                    if (info.iInfo != null && info.iInfo.roleId == PlayerData.Roleid && info.iInfo.type != 1)
                                    {
                                        retLs.Add(i);
                                    }
                                }
                            }
                        }
                        break;
                    }
                // Index 13 requires the player to be in an alliance. It is added for a type 1
                // point, or a type 15 point while PlayerData.IsRelicWar() is true, held by a
                // player of another alliance. It is also added for a type 3 or 6 point whose
                // Rendezvous is 1, and for a type 16 point with yInfo status 2 that belongs to
                // another guild.
                case 13:
                    {
                        if (PlayerData.MyAlliance != null && PlayerData.MyAlliance.info != null)
                        {
                            if (cdb != null)
                            {
                                if (cdb.Type == 1 || (cdb.Type == 15 && PlayerData.IsRelicWar()))
                                {
                                    if (info.iInfo != null && info.iInfo.roleId != PlayerData.Roleid && info.iInfo.roleId > 0 && info.iInfo.guildID != PlayerData.MyAlliance.info.id)
                                    {
                                        retLs.Add(i);//部队集结并侦查
                                    }
                                }
                                else if (cdb.Type == 3 || cdb.Type == 6)
                                {
                                    if (cdb.Rendezvous == 1)
                                    {
                                        retLs.Add(i);//集中
                                    }
                                }
                                else if (cdb.Type == 16)
                                {
                                    if (info.yInfo.status == 2)
                                    {
                                        if (PlayerData.MyAlliance == null || PlayerData.MyAlliance.info == null || info.yInfo == null || info.yInfo.guildId != PlayerData.MyAlliance.info.id)
                                        {
                                            retLs.Add(i);
                                            //集合
                                        }
                                    }
                                }
                            }
                        }

                        break;
                    }
                // Index 14 (map view only) is added when another player holds the point, or when
                // nobody holds it and its template is neither 0 nor one of the two Zhangai ids.
                // The two tests exclude each other, so the index is added at most once.
                case 14:
                    {
                        if (isMap)
                        {
                            if (info.iInfo != null && info.iInfo.roleId > 0 && info.iInfo.roleId != PlayerData.Roleid)
                            {
                                retLs.Add(i);
                            }

                            if (info.iInfo == null || info.iInfo.roleId == 0)
                            {
                                if (info.templateId > 0 && info.templateId != ZhangaiID && info.templateId != ZhangaiID2)
                                {
                                    retLs.Add(i);
                                }
                            }
                        }

                        break;
                    }

                // Index 15: a type 16 point with yInfo status 2 and a creature Id other than 8006,
                // held by the player or by the player's alliance.
                case 15:
                    {
                        if (cdb != null)
                        {
                            if (cdb.Type == 16 && info.yInfo.status == 2 && cdb.Id != 8006)
                            {
                                if ((info.yInfo != null && info.yInfo.roleId == PlayerData.Roleid) || (PlayerData.MyAlliance != null && PlayerData.MyAlliance.info != null && info.yInfo.guildId == PlayerData.MyAlliance.info.id))
                                {
                                    retLs.Add(i);
                                }
                            }
                        }
                        break;
                    }

                // Index 16: the same test as index 0.
                case 16:
                    {
                        if (isMap)
                        {
                            if (cdb != null)
                            {
                                if (cdb.Type == 1 || cdb.Type == 15)
                                {
                                    if (info.iInfo != null && info.iInfo.roleId == PlayerData.Roleid)
                                    {
                                        retLs.Add(i);
                                    }
                                }
                            }
                        }
                        break;
                    }
            }

        }
        return retLs;
    }

    public static string GetErrDes(int code)
    {
        // ErrorCodeDB's Name column holds the numeric code. Desc is returned as stored, without
        // GetLocalText. When the code is unknown or Desc is empty, the code itself is returned as
        // text, so callers always get something to show.
        List<ErrorCodeDB> list_ErrorCodeDB = GetData<ErrorCodeDB>();
        for (int i = 0; i < list_ErrorCodeDB.Count; i++)
        {
            if (list_ErrorCodeDB[i].Name == code)
            {
                if (list_ErrorCodeDB[i].Desc != null && list_ErrorCodeDB[i].Desc != string.Empty)
                {
                    return list_ErrorCodeDB[i].Desc;
                }
                else
                {
                    return code.ToString();
                }
            }
        }
        return code.ToString();
    }


    /**************************FightReport start*******************************/
    public static FightReportDB GetFightReport(int type, int subType)
    {
        // Returns the first report row with both the given Type and SubType.
        List<FightReportDB> li = GetData<FightReportDB>();
        for (int i = 0; i < li.Count; i++)
        {
            if (li[i].Type == type && li[i].SubType == subType)
            {
                return li[i];
            }
        }
        return null;
    }
    /**************************FightReport end*********************************/

    /**************************DefenseBudling start*******************************/
    public static DefenseBudlingDB GetDefenseBudlingDB(int id, int lv)
    {
        // Matches the building id together with BudlingLv. GetBuildingCostDict asks for level 0
        // when the player has no building record for id 21.
        List<DefenseBudlingDB> li = GetData<DefenseBudlingDB>();
        for (int i = 0; i < li.Count; i++)
        {
            if (li[i].BudlingId == id && li[i].BudlingLv == lv)
            {
                return li[i];
            }
        }
        return null;
    }
    /**************************DefenseBudling end*********************************/

    /**************************ShopDB start*******************************/
    public static List<AffiliateStoreDB> GetAllianceShopDB()
    {
        // Returns the cached alliance-store list itself, not a copy; changes to it are seen by
        // every later lookup.
        List<AffiliateStoreDB> list_ShopDB = GetData<AffiliateStoreDB>();
        return list_ShopDB;
    }

    public static List<ShopDB> GetShopDB()
    {
        // Returns the cached shop list itself, not a copy.
        List<ShopDB> list_ShopDB = GetData<ShopDB>();
        return list_ShopDB;
    }

    public static ShopDB GetShopDBByID(int id)
    {
        List<ShopDB> list_ShopDB = GetData<ShopDB>();
        for (int i = 0; i < list_ShopDB.Count; i++)
        {
            if (list_ShopDB[i].Id == id)
            {
                return list_ShopDB[i];
            }
        }
        return null;
    }
    /**************************ShopDB end*********************************/


    /**************************HeroShopDB start*******************************/
    public static List<HeroShopDB> GetHreoShopDBList()
    {
        List<HeroShopDB> list_HeroShopDB = GetData<HeroShopDB>();
        return list_HeroShopDB;
    }

    public static HeroShopDB GetHreoShopDBByHeroTbIDEndType(int id, int type)
    {
        List<HeroShopDB> list_HeroShopDB = GetData<HeroShopDB>();
        // Takes the first '|' field of the hero's UpQualityItem, using the hero's highest-quality
        // row. Returns the shop row whose Commodity starts with type followed by that same value.
        // Example: UpQualityItem "42|10" with type 2 matches a Commodity of "2|42|...". The hero
        // must exist, because its row is dereferenced directly.
        HerosDB hda = GetHerosDBByID(id);
        string[] qualityarr = hda.UpQualityItem.Split('|');
        for (int i = 0; i < list_HeroShopDB.Count; i++)
        {
            string[] strarr = list_HeroShopDB[i].Commodity.Split('|');
            if (int.Parse(strarr[0]) == type && int.Parse(strarr[1]) == int.Parse(qualityarr[0]))
            {
                return list_HeroShopDB[i];
            }
        }
        return null;
    }

    public static HeroShopDB GetHreoShopDB(int id)
    {
        List<HeroShopDB> list_HeroShopDB = GetData<HeroShopDB>();
        for (int i = 0; i < list_HeroShopDB.Count; i++)
        {
            if (list_HeroShopDB[i].Id == id)
            {
                return list_HeroShopDB[i];
            }
        }
        return null;
    }
    /**************************HeroShopDB end*********************************/

    public static int GetHerosLevelDB(int heroid, int lv)
    {
        // Despite its name, returns an int: the Exp of the hero's row at level lv, or 0 when that
        // level is absent.
        List<HerosLevelDB> list_HerosLevelDB = GetData<HerosLevelDB>();
        for (int i = 0; i < list_HerosLevelDB.Count; i++)
        {
            if (list_HerosLevelDB[i].HeroId == heroid && list_HerosLevelDB[i].Level == lv)
            {
                return list_HerosLevelDB[i].Exp;
            }
        }
        return 0;
    }

    /**************************RandomItemDB start*******************************/
    public static string GetSecretShopItemDesc(int id)
    {
        // Commodity is "kind|id|count". Kind 1 reads TypedefDB and returns its localized Name;
        // kind 2 returns the item's localized Desc. For any other kind the scan moves on, and the
        // result ends up as an empty string.
        List<RandomItemDB> list_RandomItemDB = GetData<RandomItemDB>();
        for (int i = 0; i < list_RandomItemDB.Count; i++)
        {
            if (list_RandomItemDB[i].Id == id)
            {
                string[] strarr = list_RandomItemDB[i].Commodity.Split('|');
                switch (int.Parse(strarr[0]))
                {
                    case 1:
                        return GetLocalText(GetTypedefDBByID(int.Parse(strarr[1])).Name);
                    case 2:
                        return GetLocalText(GetItemDBByID(int.Parse(strarr[1])).Desc);
                }
            }
        }

        return string.Empty;
    }

    public static int GetSecretShopItemNum(int id)
    {
        // Returns the third Commodity field, the count. The row's Commodity needs at least three
        // fields.
        List<RandomItemDB> list_RandomItemDB = GetData<RandomItemDB>();
        for (int i = 0; i < list_RandomItemDB.Count; i++)
        {
            if (list_RandomItemDB[i].Id == id)
            {
                string[] strarr = list_RandomItemDB[i].Commodity.Split('|');
                return int.Parse(strarr[2]);
            }
        }
        return 0;
    }

    public static int GetSecretShopItemType(int id)
    {
        // Returns the first Commodity field, the kind, which selects the table that the id refers
        // to.
        List<RandomItemDB> list_RandomItemDB = GetData<RandomItemDB>();
        for (int i = 0; i < list_RandomItemDB.Count; i++)
        {
            if (list_RandomItemDB[i].Id == id)
            {
                string[] strarr = list_RandomItemDB[i].Commodity.Split('|');
                return int.Parse(strarr[0]);
            }
        }
        return 0;
    }

    public static string GetSecretShopItemName(int id)
    {
        List<RandomItemDB> list_RandomItemDB = GetData<RandomItemDB>();
        for (int i = 0; i < list_RandomItemDB.Count; i++)
        {
            if (list_RandomItemDB[i].Id == id)
            {
                string[] strarr = list_RandomItemDB[i].Commodity.Split('|');
                switch (int.Parse(strarr[0]))
                {
                    case 1:
                        return GetLocalText(GetTypedefDBByID(int.Parse(strarr[1])).Name);
                    case 2:
                        return GetLocalText(GetItemDBByID(int.Parse(strarr[1])).Name);
                }
            }
        }

        return string.Empty;
    }

    public static int GetSecretShopItemTID(int id)
    {
        // Resolves the id through TypedefDB or ItemDB and returns that row's Id, which equals the
        // parsed id. The referenced row must exist.
        List<RandomItemDB> list_RandomItemDB = GetData<RandomItemDB>();
        for (int i = 0; i < list_RandomItemDB.Count; i++)
        {
            if (list_RandomItemDB[i].Id == id)
            {
                string[] strarr = list_RandomItemDB[i].Commodity.Split('|');
                switch (int.Parse(strarr[0]))
                {
                    case 1:
                        return GetTypedefDBByID(int.Parse(strarr[1])).Id;
                    case 2:
                        return GetItemDBByID(int.Parse(strarr[1])).Id;
                }
            }
        }
        return 0;
    }

    public static int GetSecretShopItemIcon(int id)
    {
        // Kind 1 uses TypedefDB's icon1 field and kind 2 uses ItemDB's Icon1.
        List<RandomItemDB> list_RandomItemDB = GetData<RandomItemDB>();
        for (int i = 0; i < list_RandomItemDB.Count; i++)
        {
            if (list_RandomItemDB[i].Id == id)
            {
                string[] strarr = list_RandomItemDB[i].Commodity.Split('|');
                switch (int.Parse(strarr[0]))
                {
                    case 1:
                        return GetTypedefDBByID(int.Parse(strarr[1])).icon1;
                    case 2:
                        return GetItemDBByID(int.Parse(strarr[1])).Icon1;
                }
            }
        }
        return 0;
    }

    public static int GetShopItemId(int id)
    {
        // Uses the same Commodity layout as the secret shop, read from ShopDB. Kind 4 resolves
        // heroes, taking the highest-quality row, and kind 5 resolves units. Other kinds give 0
        // once the scan ends.
        List<ShopDB> list_RandomItemDB = GetData<ShopDB>();
        for (int i = 0; i < list_RandomItemDB.Count; i++)
        {
            if (list_RandomItemDB[i].Id == id)
            {
                string[] strarr = list_RandomItemDB[i].Commodity.Split('|');
                switch (int.Parse(strarr[0]))
                {
                    case 1:
                        return GetTypedefDBByID(int.Parse(strarr[1])).Id;
                    case 2:
                        return GetItemDBByID(int.Parse(strarr[1])).Id;
                    case 4:
                        return GetHerosDBByID(int.Parse(strarr[1])).Id;
                    case 5:
                        return GetUnitsDBByID(int.Parse(strarr[1])).Id;
                }
            }
        }
        return 0;
    }

    public static int GetAllianceShopItemId(int id)
    {
        // Alliance-store version of GetShopItemId, reading AffiliateStoreDB rows with the same
        // Commodity layout.
        List<AffiliateStoreDB> list_RandomItemDB = GetData<AffiliateStoreDB>();
        for (int i = 0; i < list_RandomItemDB.Count; i++)
        {
            if (list_RandomItemDB[i].Id == id)
            {
                string[] strarr = list_RandomItemDB[i].Commodity.Split('|');
                switch (int.Parse(strarr[0]))
                {
                    case 1:
                        return GetTypedefDBByID(int.Parse(strarr[1])).Id;
                    case 2:
                        return GetItemDBByID(int.Parse(strarr[1])).Id;
                    case 4:
                        return GetHerosDBByID(int.Parse(strarr[1])).Id;
                    case 5:
                        return GetUnitsDBByID(int.Parse(strarr[1])).Id;
                }
            }
        }
        return 0;
    }

    public static int GetShopItemCnt(int id)
    {
        // Returns the count field of a ShopDB Commodity, or 0 when the id is absent.
        List<ShopDB> list_RandomItemDB = GetData<ShopDB>();
        for (int i = 0; i < list_RandomItemDB.Count; i++)
        {
            if (list_RandomItemDB[i].Id == id)
            {
                string[] strarr = list_RandomItemDB[i].Commodity.Split('|');
                return int.Parse(strarr[2]);
            }
        }
        return 0;
    }

    public static int GetAllianceShopItemCnt(int id)
    {
        // Returns the count field of an AffiliateStoreDB Commodity, or 0 when the id is absent.
        List<AffiliateStoreDB> list_RandomItemDB = GetData<AffiliateStoreDB>();
        for (int i = 0; i < list_RandomItemDB.Count; i++)
        {
            if (list_RandomItemDB[i].Id == id)
            {
                string[] strarr = list_RandomItemDB[i].Commodity.Split('|');
                return int.Parse(strarr[2]);
            }
        }
        return 0;
    }

    public static int GetShopItemType(int id)
    {
        // Returns the kind field of a ShopDB Commodity.
        List<ShopDB> list_RandomItemDB = GetData<ShopDB>();
        for (int i = 0; i < list_RandomItemDB.Count; i++)
        {
            if (list_RandomItemDB[i].Id == id)
            {
                string[] strarr = list_RandomItemDB[i].Commodity.Split('|');
                return int.Parse(strarr[0]);
            }
        }
        return 0;
    }

    public static int GetAllianceShopItemType(int id)
    {
        // Returns the kind field of an AffiliateStoreDB Commodity.
        List<AffiliateStoreDB> list_RandomItemDB = GetData<AffiliateStoreDB>();
        for (int i = 0; i < list_RandomItemDB.Count; i++)
        {
            if (list_RandomItemDB[i].Id == id)
            {
                string[] strarr = list_RandomItemDB[i].Commodity.Split('|');
                return int.Parse(strarr[0]);
            }
        }
        return 0;
    }

    public static int GetShopItemIcon(int id)
    {
        // Unlike the secret shop, kind 1 here uses TypedefDB's icon field, not icon1.
        List<ShopDB> list_RandomItemDB = GetData<ShopDB>();
        for (int i = 0; i < list_RandomItemDB.Count; i++)
        {
            if (list_RandomItemDB[i].Id == id)
            {
                string[] strarr = list_RandomItemDB[i].Commodity.Split('|');
                switch (int.Parse(strarr[0]))
                {
                    case 1:
                        return GetTypedefDBByID(int.Parse(strarr[1])).icon;
                    case 2:
                        return GetItemDBByID(int.Parse(strarr[1])).Icon1;
                    case 4:
                        return GetHerosDBByID(int.Parse(strarr[1])).Icon;
                    case 5:
                        return GetUnitsDBByID(int.Parse(strarr[1])).Icon;
                }
            }
        }
        return 0;
    }

    public static int GetAllianceShopItemIcon(int id)
    {
        // Alliance-store icons, using the same field choices as GetShopItemIcon.
        List<AffiliateStoreDB> list_RandomItemDB = GetData<AffiliateStoreDB>();
        for (int i = 0; i < list_RandomItemDB.Count; i++)
        {
            if (list_RandomItemDB[i].Id == id)
            {
                string[] strarr = list_RandomItemDB[i].Commodity.Split('|');
                switch (int.Parse(strarr[0]))
                {
                    case 1:
                        return GetTypedefDBByID(int.Parse(strarr[1])).icon;
                    case 2:
                        return GetItemDBByID(int.Parse(strarr[1])).Icon1;
                    case 4:
                        return GetHerosDBByID(int.Parse(strarr[1])).Icon;
                    case 5:
                        return GetUnitsDBByID(int.Parse(strarr[1])).Icon;
                }
            }
        }
        return 0;
    }

    public static int GetSecretShopRefreshCost(int cnt)
    {
        // ShopUpDataTimes holds "times|cost" pairs separated by commas, and the cost paired with
        // exactly cnt is returned. Example: "1|10,2|20" with cnt 2 gives 20, while a cnt that is
        // not listed, such as 3, gives 0.
        List<SettingDB> list_SettingDB = GetData<SettingDB>();
        for (int i = 0; i < list_SettingDB.Count; i++)
        {
            if (list_SettingDB[i].Param == "ShopUpDataTimes")
            {
                string[] arr = list_SettingDB[i].Value.Split(',');
                for (int j = 0; j < arr.Length; j++)
                {
                    string[] strarr = arr[j].Split('|');
                    if (int.Parse(strarr[0]) == cnt)
                    {
                        return int.Parse(strarr[1]);
                    }
                }
            }
        }
        return 0;
    }

    public static RandomItemDB GetRandomItemByID(int id)
    {
        // Returns the random-shop row with this Id, or null.
        List<RandomItemDB> list_RandomItemDB = GetData<RandomItemDB>();
        for (int i = 0; i < list_RandomItemDB.Count; i++)
        {
            if (list_RandomItemDB[i].Id == id)
            {
                return list_RandomItemDB[i];
            }
        }
        return null;
    }
    /**************************RandomItemDB end*********************************/


    /**************************TaskDB start*******************************/
    public static TaskDB GetTaskDBByID(int id)
    {
        // Returns the task row with this Id, or null.
        List<TaskDB> li = GetData<TaskDB>();
        for (int i = 0; i < li.Count; i++)
        {
            if (li[i].Id == id)
            {
                return li[i];
            }
        }
        return null;
    }
    /**************************TaskDB* end*********************************/


    public static List<ShopDB> GetShopDBBySubType(int res)
    {
        // Only rows on Tab 1 are considered. Of those, the rows whose SubType equals res are
        // returned in table order.
        List<ShopDB> ls = new List<ShopDB>();
        List<ShopDB> li = GetData<ShopDB>();
        for (int i = 0; i < li.Count; i++)
        {
            if (li[i].Tab == 1 && li[i].SubType == res)
            {
                ls.Add(li[i]);
            }
        }
        return ls;
    }
    /**************************AllianceBanner start*******************************/
    public static List<LabelDB> GetAllianceLblList()
    {
        // Returns the cached label list itself.
        List<LabelDB> list_LabelDB = GetData<LabelDB>();
        return list_LabelDB;
    }

    public static string GetAllianceLblByID(int id)
    {
        // Returns the label's Name as stored, not localized.
        List<LabelDB> list_LabelDB = GetData<LabelDB>();
        for (int i = 0; i < list_LabelDB.Count; i++)
        {
            if (list_LabelDB[i].Id == id)
            {
                return list_LabelDB[i].Name;
            }
        }
        return string.Empty;
    }


    public static List<string> GetAllianceLbl(List<int> lbl)
    {
        // Keeps the order of lbl. Ids without a label row are skipped, and an id repeated in lbl
        // yields its name again.
        List<string> retls = new List<string>();
        List<LabelDB> list_LabelDB = GetData<LabelDB>();
        for (int j = 0; j < lbl.Count; j++)
        {
            for (int i = 0; i < list_LabelDB.Count; i++)
            {
                if (list_LabelDB[i].Id == lbl[j])
                {
                    retls.Add(list_LabelDB[i].Name);
                    break;
                }
            }
        }

        return retls;
    }
    /**************************AllianceBanner end*********************************/

    /**************************AllianceApply start*******************************/
    public static string GetAppCondition(int id)
    {
        // Returns the Conditions1 text as stored, or an empty string when the id is absent.
        List<ApplicaConditionsDB> list_ApplicaConditionsDB = GetData<ApplicaConditionsDB>();
        for (int i = 0; i < list_ApplicaConditionsDB.Count; i++)
        {
            if (list_ApplicaConditionsDB[i].Id == id)
            {
                return list_ApplicaConditionsDB[i].Conditions1;
            }
        }
        return string.Empty;
    }
    /**************************AllianceApply end*********************************/

    /**************************PostTab start*******************************/
    public static PostDB GetPostDBByID(int post)
    {
        // Post rows are keyed by Id_cs.
        List<PostDB> list_PostDB = GetData<PostDB>();
        for (int i = 0; i < list_PostDB.Count; i++)
        {
            if (list_PostDB[i].Id_cs == post)
            {
                return list_PostDB[i];
            }
        }
        return null;
    }

    public static string GetPostNameByID(int post)
    {
        // Same lookup as GetPostDBByID, returning the localized Post name.
        List<PostDB> list_PostDB = GetData<PostDB>();
        for (int i = 0; i < list_PostDB.Count; i++)
        {
            if (list_PostDB[i].Id_cs == post)
            {
                return GetLocalText(list_PostDB[i].Post);
            }
        }
        return string.Empty;
    }
    /**************************PostTab end*********************************/

    //语言表获取
    public static List<LangureSettingDB> LangNameList()
    {
        // Returns the cached list of language settings.
        List<LangureSettingDB> list_LangureSettingDB = GetData<LangureSettingDB>();
        return list_LangureSettingDB;
    }
    //语言ID获取类型
    public static LangureSettingDB LangType(int id)
    {
        // Returns the first language-settings row with this id, or null.
        List<LangureSettingDB> list_LangureSettingDB = GetData<LangureSettingDB>();

        for (int i = 0; i < list_LangureSettingDB.Count; i++)
        {
            if (id == list_LangureSettingDB[i].Id)
            {
                return list_LangureSettingDB[i];
            }
        }
        return null;
    }

    public static string LangName(int id)
    {
        // Returns the language Name as stored, without GetLocalText; an empty string when the id
        // is absent.
        List<LangureSettingDB> list_LangureSettingDB = GetData<LangureSettingDB>();

        for (int i = 0; i < list_LangureSettingDB.Count; i++)
        {
            if (id == list_LangureSettingDB[i].Id)
            {
                return list_LangureSettingDB[i].Name;
            }
        }
        return string.Empty;
    }

     /**************************PostTab start*******************************/
    public static List<AllianceIconDB> GetAllianceIconList()
     {
         // Returns the cached alliance-icon list itself.
         List<AllianceIconDB> list_AllianceIconDB = GetData<AllianceIconDB>();
        return list_AllianceIconDB;
     }
 
     public static AllianceIconDB GetAllianceIconDB(int id)
     {
         // Matches the lower-case id column.
         List<AllianceIconDB> list_AllianceIconDB = GetData<AllianceIconDB>();
         for (int i = 0; i < list_AllianceIconDB.Count; i++)
         {
             if (list_AllianceIconDB[i].id == id)
             {
                 return list_AllianceIconDB[i];
             }
         }
         return null;
     }


     /**************************PLAYER HEAD start*******************************/
     public static List<AvatarDB> GetAvatarList()
     {
         // Returns the cached avatar list itself.
         List<AvatarDB> li = GetData<AvatarDB>();
         return li;
     }
     public static int GetAvatarIDByIcon(int icon)
     {
         // Reverse lookup: finds the avatar row whose name column, an int, equals icon. Returns -1
         // rather than 0 when no row matches.
         List<AvatarDB> li = GetData<AvatarDB>();
         for (int i = 0; i < li.Count; i++)
         {
             if (li[i].name == icon)
             {
                 return li[i].id;
             }
         }
         return -1;
     }
     /**************************PLAYER HEAD end*******************************/

     public static bool CheckHeroExp(int id, int lv, int curExp, int addExp)
     {
         // Sums the Exp of every level row of the hero at level lv and above, and reports whether
         // curExp + addExp still fits within that total. Example: rows at levels 5 and 6 with Exp
         // 100 and 200, lv 5, curExp 50 and addExp 200 give 250, which is at most 300, so true;
         // addExp 260 gives 310, so false.
         List<HerosLevelDB> list_HerosLevelDB = GetData<HerosLevelDB>();
         int leftexp = 0;
         for(int i = 0; i < list_HerosLevelDB.Count; i ++)
         {
             if(list_HerosLevelDB[i].HeroId == id && list_HerosLevelDB[i].Level >= lv)
             {
                 leftexp += list_HerosLevelDB[i].Exp;
             }
         }

         if(leftexp < curExp + addExp)
         {
             return false;
         }

         return true;

     }

    public static int GetFightScore(long islandid, int shiptmpid,
      float addAirAtk, float addGroundAtk, float addDef, float addXiufu, float addSpeed, float addCarry)
     {
         // The score is the FightScore of the UnitsDB row for shiptmpid. That row must exist.
         UnitsDB udb = GetUnitsDBByID(shiptmpid);
         return udb.FightScore;
        
     }

    /**************************BroadcastDB**************************/
     public static BroadcastDB GetBroadcastDBByID(int id)
     {
         // Returns the broadcast row with this Id, or null.
         List<BroadcastDB> li = GetData<BroadcastDB>();
         for (int i = 0; i < li.Count; i++)
         {
             if (li[i].Id == id)
             {
                 return li[i];
             }
         }
         return null;
     }


    /**************************GameCourse**************************/
    public static List<GameCourseDB> GetGameCourseList()
    {
        // Returns the cached tutorial list itself.
        List<GameCourseDB> li = GetData<GameCourseDB>();
        return li;
    }

    public static GameCourseArrowDB FindGameCourseArrow(int id)
    {
        // Arrow, NPC and UI-animation tutorial rows are keyed by an index column; action rows are
        // keyed by ID.
        List<GameCourseArrowDB> li = GetData<GameCourseArrowDB>();
        for(int i = 0; i < li.Count; i++)
        {
            if(li[i].index == id)
            {
                return li[i];
            }
        }
        return null;
    }

    public static GameCourseActionDB FindGameCourseAction(int id)
    {
        List<GameCourseActionDB> li = GetData<GameCourseActionDB>();
        for (int i = 0; i < li.Count; i++)
        {
            if (li[i].ID == id)
            {
                return li[i];
            }
        }
        return null;
    }

    
    public static GameCourseNpcDB FindGameCourseNpc(int id)
    {
        List<GameCourseNpcDB> li = GetData<GameCourseNpcDB>();
        for (int i = 0; i < li.Count; i++)
        {
            if (li[i].index == id)
            {
                return li[i];
            }
        }
        return null;
    }

    public static GameCourseUIAnimDB FindGameCourseUIAnim(int id)
    {
        List<GameCourseUIAnimDB> li = GetData<GameCourseUIAnimDB>();
        for (int i = 0; i < li.Count; i++)
        {
            if (li[i].index == id)
            {
                return li[i];
            }
        }
        return null;
    }

    public static string GetRandomLoadingTip()
    {
        List<TipsDB> list_TipsDB = GetData<TipsDB>();
        // Picks an index from 0 to Count-1, because the integer form of Random.Range excludes the
        // maximum. Returns the localized Name of the tip whose Id equals that index. Tip Ids must
        // therefore run from 0 to Count-1, and an index with no matching Id returns null.
        int index = UnityEngine.Random.Range(0, list_TipsDB.Count);
        for(int i = 0; i < list_TipsDB.Count; i ++)
        {
            if(list_TipsDB[i].Id == index)
            {
				return GetLocalText(list_TipsDB[i].Name);
            }
        }
        return null;
    }

    public static JungleTimesDB GetJungleTimes(int id)
    {
        // Matches CreatureId, not a row id.
        List<JungleTimesDB> list_JungleTimesDB = GetData<JungleTimesDB>();
        for(int i = 0; i < list_JungleTimesDB.Count; i ++)
        {
            if(list_JungleTimesDB[i].CreatureId == id)
            {
                return list_JungleTimesDB[i];
            }
        }
        return null;
    }


    /**************************Help**************************/
    public static HelpDB GetHelpDBByIDandType(int id, int type)
    {
        // Help rows are keyed by building id and type together.
        List<HelpDB> list_HelpDB = GetData<HelpDB>();
        for (int i = 0; i < list_HelpDB.Count; i++)
        {
            if (list_HelpDB[i].BudlingId == id && list_HelpDB[i].type == type)
            {
                return list_HelpDB[i];
            }
        }
        return null;
    }

    /**************************Investigate start*******************************/
    public static InvestigateDB GetInvestigate(int type1, int type2)
    {
        // Returns the first investigation row with both Type and SubType, or null.
        List<InvestigateDB> list_InvestigateDB = GetData<InvestigateDB>();
        for (int i = 0; i < list_InvestigateDB.Count; i++)
        {
            if (list_InvestigateDB[i].Type == type1 && list_InvestigateDB[i].SubType == type2)
            {
                return list_InvestigateDB[i];
            }
        }
        return null;
    }

    /**************************Vip**************************/
    public static int GetVipLvByExp(int exp)
    {
        // Expects rows in ascending Exp order. Finds the consecutive pair of rows whose Exp values
        // bracket exp and returns the lower row's Lv. An exp at or above the last threshold gives
        // the last Lv, and an exp below the first gives 0. Example: Exp 0, 100 and 300 with Lv 0,
        // 1 and 2 give 1 for exp 150 and 2 for exp 300.
        List<VipDB> list_VipDB = GetData<VipDB>();
        int lastexp = 0;
        for(int i = 0; i < list_VipDB.Count; i ++)
        {
            if(i > 0)
            {
                lastexp = list_VipDB[i - 1].Exp;
                if(exp >= lastexp && exp < list_VipDB[i].Exp)
                {
                    return list_VipDB[i - 1].Lv;
                }
            }
        }
        // Reads the last row, so the VIP table must not be empty.
        if(exp >= list_VipDB[list_VipDB.Count - 1].Exp)
        {
            return list_VipDB[list_VipDB.Count - 1].Lv;
        }
        return 0;
    }

    public static VipDB GetVipDBByLv(int lv)
    {
        List<VipDB> list_VipDB = GetData<VipDB>();
        for (int i = 0; i < list_VipDB.Count; i++)
        {
            if(list_VipDB[i].Lv == lv)
            {
                return list_VipDB[i];
            }
        }
        return null;
    }

    public static int GetVipCount()
    {
        List<VipDB> list_VipDB = GetData<VipDB>();
        // Returns the row count minus one, which is the number of levels above the first row when
        // there is one row per level.
        return list_VipDB.Count - 1;
    }

    /**************************PlayerDataShow**************************/
    public static int GetPlayerProTypeCnt()
    {
        // Returns the largest Type value, or 0 when the table is empty or every Type is 0 or
        // below. It equals the number of types only when Types run from 1 to n.
        int cnt = 0;
        List<PlayerDataShowDB> list_PlayerDataShowDB = GetData<PlayerDataShowDB>();
        for (int i = 0; i < list_PlayerDataShowDB.Count; i++)
        {
            if (list_PlayerDataShowDB[i].Type == cnt)
            {
                continue;
            }
            if (list_PlayerDataShowDB[i].Type > cnt)
            {
                cnt = list_PlayerDataShowDB[i].Type;
            }
        }
        return cnt;
    }

    public static List<PlayerDataShowDB> GetPlayerProByType(int type)
    {
        List<PlayerDataShowDB> ls = new List<PlayerDataShowDB>();
        // Returns a new list of the rows with this Type, in table order.
        List<PlayerDataShowDB> list_PlayerDataShowDB = GetData<PlayerDataShowDB>();
        for (int i = 0; i < list_PlayerDataShowDB.Count; i++)
        {
            if (list_PlayerDataShowDB[i].Type == type)
            {
                ls.Add(list_PlayerDataShowDB[i]);
            }
        }
        return ls;
    }

    /**************************SevenDay**************************/
    public static SevenDaysDB GetSevenDaysDBbyID(int id)
    {
        // Seven-day rows are keyed by Index.
        List<SevenDaysDB> list_SevenDaysDB = GetData<SevenDaysDB>();
        for (int i = 0; i < list_SevenDaysDB.Count; i++)
        {
            if (list_SevenDaysDB[i].Index == id)
            {
                return list_SevenDaysDB[i];
            }
        }
        return null;
    }

    /**************************SevenDay end*******************************/

    public static List<SevenDaysDB> GetSevenDaysDBbyDay(int day)
    {
        // Returns a new list of the rows for the given day, in table order.
        List<SevenDaysDB> ls = new List<SevenDaysDB>();
        List<SevenDaysDB> list_SevenDaysDB = GetData<SevenDaysDB>();
        for (int i = 0; i < list_SevenDaysDB.Count; i++)
        {
            if (list_SevenDaysDB[i].Days == day)
            {
                ls.Add(list_SevenDaysDB[i]);
            }
        }
        return ls;
    }

    public static List<SevenDaysDB> GetSevenDaysDBbyDayandType(int day, int type)
    {
        // Returns a new list of the rows for the given day whose TabType also matches.
        List<SevenDaysDB> ls = new List<SevenDaysDB>();
        List<SevenDaysDB> list_SevenDaysDB = GetData<SevenDaysDB>();
        for (int i = 0; i < list_SevenDaysDB.Count; i++)
        {
            if (list_SevenDaysDB[i].Days == day && list_SevenDaysDB[i].TabType == type)
            {
                ls.Add(list_SevenDaysDB[i]);
            }
        }
        return ls;
    }

    public static List<int> GetSevenDaysTypebyday(int day)
    {
        // Returns the distinct TabType values for the day, in the order they first appear.
        List<int> ls = new List<int>();
        List<SevenDaysDB> list_SevenDaysDB = GetData<SevenDaysDB>();
        for (int i = 0; i < list_SevenDaysDB.Count; i++)
        {
            if (list_SevenDaysDB[i].Days == day && !ls.Contains(list_SevenDaysDB[i].TabType))
            {
                ls.Add(list_SevenDaysDB[i].TabType);
            }
        }
        return ls;
    }

    /**************************SevenDayShop start*******************************/
    public static List<SevenDaysShopDB> GetSevenDaysShopDB()
    {
        List<SevenDaysShopDB> list_SevenDaysShopDB = GetData<SevenDaysShopDB>();
        return list_SevenDaysShopDB;
    }

    public static List<string> GetSevenDaysTypeNamesbyday(int day)
    {
        // Uses the same filter and order as GetSevenDaysTypebyday, but each entry is the localized
        // TabName of the first row with that TabType, so the two lists line up by position.
        List<string> ls = new List<string>();
        List<int> ls2 = new List<int>();
        List<SevenDaysDB> list_SevenDaysDB = GetData<SevenDaysDB>();
        for (int i = 0; i < list_SevenDaysDB.Count; i++)
        {
            if (list_SevenDaysDB[i].Days == day && !ls2.Contains(list_SevenDaysDB[i].TabType))
            {
                ls.Add(GetLocalText(list_SevenDaysDB[i].TabName));
                ls2.Add(list_SevenDaysDB[i].TabType);
            }
        }
        return ls;
    }

    public static SevenDaysShopDB GetSevenDaysShopDBbyID(int id)
    {
        List<SevenDaysShopDB> list_SevenDaysShopDB = GetData<SevenDaysShopDB>();
        for (int i = 0; i < list_SevenDaysShopDB.Count; i++)
        {
            if (list_SevenDaysShopDB[i].Index == id)
            {
                return list_SevenDaysShopDB[i];
            }
        }
        return null;
    }
    /**************************SevenDayShop end*********************************/

    /**************************Mapedit start*******************************/
    public static MapEditDB GetMapEditDBbyCID(int CID)
    {
        // Matches CreatureId and returns the first row, or null.
        List<MapEditDB> list_MapEditDB = GetData<MapEditDB>();
        for (int i = 0; i < list_MapEditDB.Count; i++)
        {
            if (list_MapEditDB[i].CreatureId == CID)
            {
                return list_MapEditDB[i];
            }
        }
        return null;
    }

    public static List<MapEditDB> GetMapAllrelices()
    {
        // Walks CreatureDB for Type 16 creatures and collects their MapEditDB rows, in creature
        // table order. Creatures without a MapEditDB row are skipped.
        List<MapEditDB> ls = new List<MapEditDB>();
        List<CreatureDB> list_CreatureDB = GetData<CreatureDB>();
        for (int i = 0; i < list_CreatureDB.Count; i++)
        {
            if (list_CreatureDB[i].Type == 16)
            {
                MapEditDB medb = GetMapEditDBbyCID(list_CreatureDB[i].Id);
                if (medb != null)
                {
                    ls.Add(medb);
                }
            }
        }

        return ls;
    }

    /**************************Citybuff start*******************************/
    public static List<CityBuffDB> GetCityBuffDBAll()
    {
        List<CityBuffDB> list_CityBuffDB = GetData<CityBuffDB>();
        return list_CityBuffDB;
    }
    public static CityBuffDB GetCityBuffDBbyType(int type)
    {
        // Returns the first city-buff row of this Type, or null.
        List<CityBuffDB> list_CityBuffDB = GetData<CityBuffDB>();
        for (int i = 0; i < list_CityBuffDB.Count; i++)
        {
            if (list_CityBuffDB[i].Type == type)
            {
                return list_CityBuffDB[i];
            }
        }
        return null;
    }
    /**************************Citybuff end*********************************/
    /**************************Activity start*******************************/
    public static ActivityDB GetActivityDBbyType(int type)
    {
        // Matches the ActType column.
        List<ActivityDB> list_ActivityDB = GetData<ActivityDB>();
        for (int i = 0; i < list_ActivityDB.Count; i++)
        {
            if (list_ActivityDB[i].ActType == type)
            {
                return list_ActivityDB[i];
            }
        }
        return null;
    }
    /**************************Activity end*********************************/

    /**************************Pay start*******************************/
    public static List<PayDB> GetPayDBAll()
    {
        List<PayDB> list_PayDB = GetData<PayDB>();
        return list_PayDB;
    }

    public static PayDB GetPayDBbyid(int id)
    {
        // Returns the pay row with this Id, or null.
        List<PayDB> list_PayDB = GetData<PayDB>();
        for (int i = 0; i < list_PayDB.Count; i++)
        {
            if (list_PayDB[i].Id == id)
            {
                return list_PayDB[i];
            }
        }
        return null;
    }

    public static List<PayDB> GetPayDBbyType(int type)
    {
        // Returns a new list of pay rows with the given Type. GetGiftsPriceByID uses type 3 and
        // GetMonthCardPriceByID uses type 1.
        List<PayDB> list_PayDB = GetData<PayDB>();
        List<PayDB> ls = new List<PayDB>();
        for (int i = 0; i < list_PayDB.Count; i++)
        {
            if (list_PayDB[i].Type == type)
            {
                ls.Add(list_PayDB[i]);
            }
        }
        return ls;
    }
    /**************************Pay end*********************************/

    //在线领取
    public static OnLineRewardsDB GetOnLineRewardsDBByID(int id)
    {
        List<OnLineRewardsDB> list_OnLineRewardsDB = GetData<OnLineRewardsDB>();
        for (int i = 0; i < list_OnLineRewardsDB.Count; i++)
        {
            if (list_OnLineRewardsDB[i].Id == id)
            {
                return list_OnLineRewardsDB[i];
            }
        }
        return null;
    }

    //首次礼包
    public static List<GiftsDB> GetgiftsDBbyGroup(int group)
    {
        // Filters on the Group column.
        List<GiftsDB> list_GiftsDB = GetData<GiftsDB>();
        List<GiftsDB> ls = new List<GiftsDB>();
        for (int i = 0; i < list_GiftsDB.Count; i++)
        {
            if (list_GiftsDB[i].Group == group)
            {
                ls.Add(list_GiftsDB[i]);
            }
        }
        return ls;
    }

    public static GiftsDB GetgiftsDBbyGroupandSubId(int group, int SubId)
    {
        // Matches the Index column against group, together with SubId. GetgiftsDBbyGroup filters
        // on the Group column instead.
        List<GiftsDB> list_GiftsDB = GetData<GiftsDB>();
        for (int i = 0; i < list_GiftsDB.Count; i++)
        {
            if (list_GiftsDB[i].Index == group && list_GiftsDB[i].SubId == SubId)
            {
                return list_GiftsDB[i];
            }
        }
        return null;
    }


    public static int GetgiftsMaxGroup()
    {
        List<GiftsDB> list_GiftsDB = GetData<GiftsDB>();
        // Returns the largest Index value, or 0 when the table is empty.
        int group = 0;
        for (int i = 0; i < list_GiftsDB.Count; i++)
        {
            if (list_GiftsDB[i].Index >= group)
            {
                group = list_GiftsDB[i].Index;
            }
        }
        return group;
    }

    public static int GetgiftsMaxSubIDByIndex(int index)
    {
        List<GiftsDB> list_GiftsDB = GetData<GiftsDB>();
        // Returns the largest SubId among rows with this Index, or 0 if there are none.
        int subid = 0;
        for (int i = 0; i < list_GiftsDB.Count; i++)
        {
            if (list_GiftsDB[i].Index == index && list_GiftsDB[i].SubId >= subid)
            {
                subid = list_GiftsDB[i].SubId;
            }
        }
        return subid;
    }

    //限时礼包
    public static long GetGiftsLimitTimeByGroup(int group)
    {
        // Reads the SubId 1 row for the group, parses its StartTimes as '|'-separated integers and
        // passes the first six to TimeTools.GetTimeTic. The end is Times * 3600 seconds later, so
        // Times counts hours; Times 24 adds 86400 seconds. The row must exist and StartTimes needs
        // at least six fields.
        long ltime = 0L;
        GiftsDB db = GetgiftsDBbyGroupandSubId(group, 1);
        string[] strarr = db.StartTimes.Split('|');
        List<int> intls = new List<int>();
        for (int i = 0; i < strarr.Length; i++)
        {
            intls.Add(int.Parse(strarr[i]));
        }
        long starttictime = TimeTools.GetTimeTic(intls[0], intls[1], intls[2], intls[3], intls[4], intls[5]);
        ltime = TimeTools.GetAddSecTimeTic(starttictime, db.Times * 3600);
        return ltime;
    }

    public static long GetGiftsLimitstartTimeByGroup(int group)
    {
        // Uses the same start-time parsing as GetGiftsLimitTimeByGroup and returns the start
        // without adding the duration.
        GiftsDB db = GetgiftsDBbyGroupandSubId(group, 1);
        string[] strarr = db.StartTimes.Split('|');
        List<int> intls = new List<int>();
        for (int i = 0; i < strarr.Length; i++)
        {
            intls.Add(int.Parse(strarr[i]));
        }
        long starttictime = TimeTools.GetTimeTic(intls[0], intls[1], intls[2], intls[3], intls[4], intls[5]);
        return starttictime;
    }

    public static PayDB GetGiftsPriceByID(int id)
    {
        // Searches type 3 pay rows and matches on SYID.
        List<PayDB> list_PayDB = GetPayDBbyType(3);
        for (int i = 0; i < list_PayDB.Count; i++)
        {
            if (list_PayDB[i].SYID == id)
            {
                return list_PayDB[i];
            }
        }
        return null;
    }

    public static PayDB GetMonthCardPriceByID(int id)
    {
        // Searches type 1 pay rows and matches on SYID.
        List<PayDB> list_PayDB = GetPayDBbyType(1);
        for (int i = 0; i < list_PayDB.Count; i++)
        {
            if (list_PayDB[i].SYID == id)
            {
                return list_PayDB[i];
            }
        }
        return null;
    }

    public static MoonCardDB GetMoonCardDBByID(int id)
    {
        // Returns the month-card row with this Id, or null.
        List<MoonCardDB> list_MoonCardDB = GetData<MoonCardDB>();
        for (int i = 0; i < list_MoonCardDB.Count; i++)
        {
            if (list_MoonCardDB[i].Id == id)
            {
                return list_MoonCardDB[i];
            }
        }
        return null;
    }

    /**************************AllianceBuff start*******************************/
    public static List<AllianceBuffDB> GetAllianceBuffDBbyLv(int lv)
    {
        // Matches Id against lv, so these rows carry their level in the Id column.
        List<AllianceBuffDB> list_AllianceBuffDB = GetData<AllianceBuffDB>();
        List<AllianceBuffDB> ls = new List<AllianceBuffDB>();
        for(int i = 0; i < list_AllianceBuffDB.Count; i ++)
        {
            if(list_AllianceBuffDB[i].Id == lv)
            {
                ls.Add(list_AllianceBuffDB[i]);
            }
        }
        return ls;
    }
    /**************************AllianceBuff start*******************************/

    public static int GetAllianceBuffLvByExp(long exp)
    {
        // Uses the same bracketing as GetVipLvByExp, with Id as the level. Expects ascending Exp,
        // returns the Id of the last row whose Exp is at most exp, and returns 0 below the first
        // threshold.
        List<AllianceBuffLvDB> list_AllianceBuffLvDB = GetData<AllianceBuffLvDB>();
        long lastexp = 0L;
        for (int i = 0; i < list_AllianceBuffLvDB.Count; i++)
        {
            if (i > 0)
            {
                lastexp = list_AllianceBuffLvDB[i - 1].Exp;
                if (exp >= lastexp && exp < list_AllianceBuffLvDB[i].Exp)
                {
                    return list_AllianceBuffLvDB[i - 1].Id;
                }
            }
        }
        if (exp >= list_AllianceBuffLvDB[list_AllianceBuffLvDB.Count - 1].Exp)
        {
            return list_AllianceBuffLvDB[list_AllianceBuffLvDB.Count - 1].Id;
        }
        return 0;
    }

    public static long GetAllianceExpMax()
    {
        List<AllianceBuffLvDB> list_AllianceBuffLvDB = GetData<AllianceBuffLvDB>();

        // Takes the level from the alliance's exp, adds one and caps the result at the top Id,
        // then returns that row's Exp. Example: Ids 1 to 5 and a current level of 3 return row 4's
        // Exp, while level 5 returns row 5's. PlayerData.MyAlliance and its info must be set.
        int getid = GetAllianceBuffLvByExp(PlayerData.MyAlliance.info.exp) + 1;
        if(getid >= list_AllianceBuffLvDB[list_AllianceBuffLvDB.Count - 1].Id)
        {
            getid = list_AllianceBuffLvDB[list_AllianceBuffLvDB.Count - 1].Id;
        }

        for (int i = 0; i < list_AllianceBuffLvDB.Count; i++)
        {
            if(list_AllianceBuffLvDB[i].Id == getid)
            {
                return list_AllianceBuffLvDB[i].Exp;
            }
        }
        return 0L;
    }
}
