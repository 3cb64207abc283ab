/*
 * Maps panel and static asset names to resource paths, instantiates NGUI panels on demand, and
 * keeps each panel it creates in a name-keyed table so later calls find, reuse or destroy that
 * same instance. Static entries (icon atlases, animation prefabs and a few shared panels) are
 * loaded in one batch by LoadStaticObj into inactive objects. Other panels are loaded by
 * CreateGetUI one at a time, and their source asset is released right after instancing. Each new
 * panel takes its depth from a shared counter that grows on every read, so later panels sort above
 * earlier ones. The rest builds modal backgrounds: GrayShade and GrayShade2 put a dimmed,
 * click-catching sprite under a parent, and CreateUIBgWithoutBlackPanel shows the blurred screen
 * capture that TakeBgPhoto renders into a shared texture. Lookups by type use
 * typeof(T).ToString(), so a panel class's full name must match its key in the tables.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// UI工厂，动态加载UI prefab
/// 1)假如UI是Static的，则启动时会创建对应的对象。
/// 2）bundle资源动态加载
/// </summary>
public class UIFactory
{
    /// <summary>
    /// UI对应的资源路径
    /// </summary>
    static Dictionary<string, string> s_UIResDic;

    /// <summary>
    /// toppanel对应的资源路径
    /// toppanle使用的是静态资源，从ab资源中读取，第一次进入场景时会把资源加载进来
    /// </summary>
    static Dictionary<string, string> s_UIStaticeResDic;

    /// <summary>
    /// 动态加载的UI集合
    /// </summary>
    static Dictionary<string, GameObject> s_UIObjDic;

    /// <summary>
    /// 静态加载的UI集合
    /// </summary>
    static Dictionary<string, GameObject> s_UIStaticObjDic;

    /// <summary>
    /// UI父对象
    /// </summary>
    static GameObject s_parent;
    /// <summary>
    /// Next depth to hand out. It starts at 1 and only moves through the UIDepth getter, unless the
    /// setter resets it.
    /// </summary>
    static int s_UIDepth = 1;
    public static int UIDepth
    {
        get
        {
            // The getter returns the current value and then increments it, so each read uses up
            // one depth. With s_UIDepth at 1, the first read gives 1 and the next gives 2. A read
            // made only to inspect the value also advances the counter.
            return s_UIDepth++;
        }
        set
        {
            // Sets the value the next read will return. Setting 10, for example, makes the next
            // new panel get depth 10 and the one after it 11.
            s_UIDepth = value;
        }
    }

    public static System.Action BackKeyCallback;

    /// <summary>
    /// Runs once, before any static member is first used. It fills the two path tables, creates the
    /// empty instance tables and creates the capture texture; every other method here relies on
    /// these fields already existing.
    /// </summary>
    static UIFactory()
    {
        // init ui dict
        s_UIResDic = new Dictionary<string, string>
        {
            // Main
            {"UI_Main_New", "Prefabs/UI/Main/UI_Main_New"},
            {"UI_Main", "Prefabs/UI/Main/UI_Main"},
            {"UI_Bottom", "Prefabs/UI/Main/UI_Bottom"},
            {"UI_Storage", "Prefabs/UI/Main/UI_Storage"},
            {"UI_MainPop1", "Prefabs/UI/Main/UI_MainPop1"},
            {"UI_SpeedUpPopup", "Prefabs/UI/Main/UI_SpeedUpPopup"},
            {"UI_StoragePopup2", "Prefabs/UI/Main/UI_StoragePopup2"},
            {"UI_MainPopup2", "Prefabs/UI/Main/UI_MainPopup2"},
            {"UI_MainChat", "Prefabs/UI/Main/UI_MainChat"},
            {"UI_Reward", "Prefabs/UI/Main/UI_Reward"},
            {"UI_GameSetting", "Prefabs/UI/Main/UI_GameSetting"},
            {"UI_GetCaptain", "Prefabs/UI/Main/UI_GetCaptain"},
            {"UI_OpenBox", "Prefabs/UI/Main/UI_OpenBox"},
            {"UI_ItemTips", "Prefabs/UI/Main/UI_ItemTips"},
            {"UI_Vip", "Prefabs/UI/Main/UI_Vip"},
            {"UI_SevenDayActivty", "Prefabs/UI/Main/UI_SevenDayActivty"},
            {"UI_SevenDayReward", "Prefabs/UI/Main/UI_SevenDayReward"},
            {"UI_SevenDayShop", "Prefabs/UI/Main/UI_SevenDayShop"},
            {"UI_RelicWallIntroduce", "Prefabs/UI/Main/UI_RelicWallIntroduce"},
            {"UI_RelicMain", "Prefabs/UI/Main/UI_RelicMain"},
            {"UI_CityBuffList", "Prefabs/UI/Main/UI_CityBuffList"},
            {"UI_Unlock", "Prefabs/UI/Main/UI_Unlock"},
            {"UI_Recharge", "Prefabs/UI/Main/UI_Recharge"},
            {"UI_OnlineReward", "Prefabs/UI/Main/UI_OnlineReward"},
            {"UI_RechargePopup", "Prefabs/UI/Main/UI_RechargePopup"},
            {"UI_Gifts", "Prefabs/UI/Main/UI_Gifts"},
            {"UI_MonthCard", "Prefabs/UI/Main/UI_MonthCard"},
            {"UI_LoginTips", "Prefabs/UI/Main/UI_LoginTips"},
            // expedition
            {"UI_ExpeditionMain", "Prefabs/UI/Expedition/UI_ExpeditionMain"},
            {"UI_Expedition1", "Prefabs/UI/Expedition/UI_Expedition1"},
            {"UI_Expedition2", "Prefabs/UI/Expedition/UI_Expedition2"},
            {"UI_ExpeditionPopup1", "Prefabs/UI/Expedition/UI_ExpeditionPopup1"},
            {"UI_ExpeditionPopup2", "Prefabs/UI/Expedition/UI_ExpeditionPopup2"},
            {"UI_Collect", "Prefabs/UI/Expedition/UI_Collect"},
            {"UI_Collect2", "Prefabs/UI/Expedition/UI_Collect2"},
            {"UI_MapSearch", "Prefabs/UI/Expedition/UI_MapSearch"},
            {"UI_GlobalNotice", "Prefabs/UI/Expedition/UI_GlobalNotice"},
            {"UI_BigMap", "Prefabs/UI/Expedition/UI_BigMap"},
            {"UI_MonsterDetail", "Prefabs/UI/Expedition/UI_MonsterDetail"},
            {"UI_CollectionInfo", "Prefabs/UI/Expedition/UI_CollectionInfo"},
            {"UI_GiveupShip", "Prefabs/UI/Expedition/UI_GiveupShip"},
            {"UI_Yiji", "Prefabs/UI/Expedition/UI_Yiji"},

            // fleet
            {"UI_FleetMain", "Prefabs/UI/FleetPopup/UI_FleetMain"},
            {"UI_FleetPopup1", "Prefabs/UI/FleetPopup/UI_FleetPopup1"},
            {"UI_FleetPopup2", "Prefabs/UI/FleetPopup/UI_FleetPopup2"},
            {"UI_FleetPopup3", "Prefabs/UI/FleetPopup/UI_FleetPopup3"},
            {"UI_FleetPopup4", "Prefabs/UI/FleetPopup/UI_FleetPopup4"},

            // building
            {"UI_Building1", "Prefabs/UI/Building/UI_Building1"},
            {"UI_BuildingPopup1", "Prefabs/UI/Building/UI_BuildingPopup1"},
            {"UI_Warning", "Prefabs/UI/Building/UI_Warning"},
            {"UI_WarningPopup", "Prefabs/UI/Building/UI_WarningPopup"},
            {"UI_WaringFrame", "Prefabs/UI/Building/UI_WaringFrame"},
            {"UI_BuildingHelp", "Prefabs/UI/Building/UI_BuildingHelp"},
            {"UI_BuildingPopup2", "Prefabs/UI/Building/UI_BuildingPopup2"},
            {"UI_Building_New", "Prefabs/UI/Building/UI_Building_New"},
            {"UI_FYBuild", "Prefabs/UI/Building/UI_FYBuild"},

            // Technology
            {"UI_Technology", "Prefabs/UI/Technology/UI_Technology"},
            {"UI_Tech_New", "Prefabs/UI/Technology/UI_Tech_New"},
            {"UI_GONGYEKEji", "Prefabs/UI/Technology/UI_GONGYEKEji"},
            {"UI_FYKeji", "Prefabs/UI/Technology/UI_FYKeji"},
            {"UI_jingjikeji", "Prefabs/UI/Technology/UI_jingjikeji"},
            {"UI_WarkEJI", "Prefabs/UI/Technology/UI_WarkEJI"},

            // factory
            {"UI_FactoryMain", "Prefabs/UI/Factory/UI_FactoryMain"},
            {"UI_FactoryShip1", "Prefabs/UI/Factory/UI_FactoryShip1"},
            {"UI_FactoryShip2", "Prefabs/UI/Factory/UI_FactoryShip2"},
            {"UI_FactoryPopup2", "Prefabs/UI/Factory/UI_FactoryPopup2"},
            {"UI_FactoryPopup1", "Prefabs/UI/Factory/UI_FactoryPopup1"},
            {"UI_FactoryUnlock", "Prefabs/UI/Factory/UI_FactoryUnlock"},
            {"UI_Factory01", "Prefabs/UI/Factory/UI_Factory01"},
            {"UI_FactoryDetail", "Prefabs/UI/Factory/UI_FactoryDetail"},

            // mail
            {"UI_MailMain", "Prefabs/UI/Mail/UI_MailMain"},
            {"UI_MailContent", "Prefabs/UI/Mail/UI_MailContent"},
            {"UI_WriteMail", "Prefabs/UI/Mail/UI_WriteMail"},
            {"UI_MailChat", "Prefabs/UI/Mail/UI_MailChat"},
            {"UI_MailInsertReport", "Prefabs/UI/Mail/UI_MailInsertReport"},
            {"UI_InviteMail", "Prefabs/UI/Mail/UI_InviteMail"},
            {"UI_MailChooseTarget", "Prefabs/UI/Mail/UI_MailChooseTarget"},
            {"UI_FightReport2", "Prefabs/UI/Mail/UI_FightReport2"},
            {"UI_FightReportPopup2", "Prefabs/UI/Mail/UI_FightReportPopup2"},
            {"UI_SpyRepoort", "Prefabs/UI/Mail/UI_SpyRepoort"},

            // icons
            {"UI_CommonPopup", "Prefabs/UI/Icons/UI_CommonPopup"},
            {"UI_Login", "Prefabs/UI/Icons/UI_Login"},

            // captain
            {"UI_CaptainList", "Prefabs/UI/Captain/UI_CaptainList"},
            {"UI_CaptainEnhance", "Prefabs/UI/Captain/UI_CaptainEnhance"},
            {"UI_CaptainUpQuality", "Prefabs/UI/Captain/UI_CaptainUpQuality"},
            {"UI_CaptainExchangeConfirm", "Prefabs/UI/Captain/UI_CaptainExchangeConfirm"},
            {"UI_CaptainQuality", "Prefabs/UI/Captain/UI_CaptainQuality"},
            {"UI_CaptianSkillDetail", "Prefabs/UI/Captain/UI_CaptianSkillDetail"},
            {"UI_CaptainHandbook", "Prefabs/UI/Captain/UI_CaptainHandbook"},
            {"UI_CaptainProtecter", "Prefabs/UI/Captain/UI_CaptainProtecter"},
            {"UI_HeroSkillPopup", "Prefabs/UI/Captain/UI_HeroSkillPopup"},
            {"UI_CaptainExchange", "Prefabs/UI/Captain/UI_CaptainExchange"},
            {"UI_CaptainQualityUp", "Prefabs/UI/Captain/UI_CaptainQualityUp"},
            {"UI_CaptianMaxInfo", "Prefabs/UI/Captain/UI_CaptianMaxInfo"},
            {"UI_Hero", "Prefabs/UI/Captain/UI_Hero"},
            {"UI_Protecter2", "Prefabs/UI/Captain/UI_Protecter2"},
            {"UI_Protecter1", "Prefabs/UI/Captain/UI_Protecter1"},
            {"UI_PlayerPro", "Prefabs/UI/Captain/UI_PlayerPro"},

            // shop
            {"UI_Shop", "Prefabs/UI/Shop/UI_Shop"},
            {"UI_Shop2Popup", "Prefabs/UI/Shop/UI_Shop2Popup"},
            {"UI_SecretShop", "Prefabs/UI/Shop/UI_SecretShop"},
            {"UI_Shop_New", "Prefabs/UI/Shop/UI_Shop_New"},
            
            // task
            {"UI_Task", "Prefabs/UI/Task/UI_Task"},
            {"UI_TaskPopup", "Prefabs/UI/Task/UI_TaskPopup"},
            {"UI_TaskPopup2", "Prefabs/UI/Task/UI_TaskPopup2"},
            {"UI_Tasktips", "Prefabs/UI/Task/UI_Tasktips"},

            // playerinfo
            {"UI_Friend", "Prefabs/UI/Friend/UI_Friend"},
            {"UI_FriendPopup", "Prefabs/UI/Friend/UI_FriendPopup"},
            {"UI_PlayerOtherInfo", "Prefabs/UI/PlayerInfo/UI_PlayerOtherInfo"},
            {"UI_PlayerInfo", "Prefabs/UI/PlayerInfo/UI_PlayerInfo"},

            // alliance
            {"UI_AllianceApply", "Prefabs/UI/Alliance/UI_AllianceApply"},
            {"UI_AllianceDeclaration", "Prefabs/UI/Alliance/UI_AllianceDeclaration"},
            {"UI_AllianceMain", "Prefabs/UI/Alliance/UI_AllianceMain"},
            {"UI_AllianceMember", "Prefabs/UI/Alliance/UI_AllianceMember"},
            {"UI_AllianceRank", "Prefabs/UI/Alliance/UI_AllianceRank"},
            {"UI_AllianceCreate", "Prefabs/UI/Alliance/UI_AllianceCreate"},
            {"UI_AllianceApplyList", "Prefabs/UI/Alliance/UI_AllianceApplyList"},
            {"UI_AllianceInvite", "Prefabs/UI/Alliance/UI_AllianceInvite"},
            {"UI_AllianceSetting", "Prefabs/UI/Alliance/UI_AllianceSetting"},
            {"UI_AllianceSetChange1", "Prefabs/UI/Alliance/UI_AllianceSetChange1"},
            {"UI_AllianceSetChange2", "Prefabs/UI/Alliance/UI_AllianceSetChange2"},
            {"UI_AllianceOtherInfo", "Prefabs/UI/Alliance/UI_AllianceOtherInfo"},
            {"UI_AlliancePopup1", "Prefabs/UI/Alliance/UI_AlliancePopup1"},
            {"UI_AllianceSetting3", "Prefabs/UI/Alliance/UI_AllianceSetting3"},
            {"UI_AllianceWar", "Prefabs/UI/Alliance/UI_AllianceWar"},
            {"UI_AllianceHelp", "Prefabs/UI/Alliance/UI_AllianceHelp"},
            {"UI_AllianceShop", "Prefabs/UI/Alliance/UI_AllianceShop"},
            {"UI_AllianceTips", "Prefabs/UI/Alliance/UI_AllianceTips"},
            {"UI_AllianceGifts", "Prefabs/UI/Alliance/UI_AllianceGifts"},
            //hospital
            {"UI_Hospital", "Prefabs/UI/Hospital/UI_Hospital"},
            // rank
            {"UI_Rank", "Prefabs/UI/Rank/UI_Rank"},
            {"UI_Rank1", "Prefabs/UI/Rank/UI_Rank1"},
            {"UI_Rank2", "Prefabs/UI/Rank/UI_Rank2"},
            // assemble
            {"UI_Assemble", "Prefabs/UI/Assemble/UI_Assemble"},
            {"UI_Assemble2", "Prefabs/UI/Assemble/UI_Assemble2"},
            {"UI_AssemblePopup", "Prefabs/UI/Assemble/UI_AssemblePopup"},

            {"UI_CollectionReport", "Prefabs/UI/Mail/UI_CollectionReport"},
            {"UI_FightReportSpecial", "Prefabs/UI/Mail/UI_FightReportSpecial"},
            // game course
            {"UI_GameCourseAnim", "Prefabs/UI/GameCourse/UI_GameCourseAnim"},
        };



        // Entries in this table are loaded together by LoadStaticObj rather than one panel at a
        // time. Their keys become the object names and are the lookup keys used by CreateGetUI and
        // GetStaticObj.
        s_UIStaticeResDic = new Dictionary<string, string>
        {
            {"UI_MapSky", "Prefabs/UI/Expedition/UI_MapSky"},
            {"UI_CloudAnim", "Prefabs/UI/Main/UI_CloudAnim"},
            {"UI_Waiting", "Prefabs/UI/Main/UI_Waiting"},
            {"UI_Tips", "Prefabs/UI/Main/UI_Tips"},
            {
                "ziyuan_icon", "Prefabs/Icon/ziyuan_icon"},
            {
                "map_icon", "Prefabs/Icon/map_icon"},
            {
                "SpaceShip_icon", "Prefabs/Icon/SpaceShip_icon"}, 
            {
                "ProtectBuilding_icon", "Prefabs/Icon/ProtectBuilding_icon"},
            {
                "baseBuilding_icon", "Prefabs/Icon/baseBuilding_icon"},
            {
                "AllianceBuilding_icon", "Prefabs/Icon/AllianceBuilding_icon"},
            {
                "Amry", "Prefabs/Icon/Amry"},
            {
                "Main_BG", "Prefabs/Icon/Main_BG"},
            {
                "techIcon", "Prefabs/Icon/techIcon"},
            {
                "component_icon", "Prefabs/Icon/component_icon"},
            {
                "Captain_icon", "Prefabs/Icon/Captain_icon"},
            {
                "Captain_icon2", "Prefabs/Icon/Captain_icon2"},
            {
                "item_icon", "Prefabs/Icon/item_icon"} ,
            {
                "skill_icon", "Prefabs/Icon/skill_icon"},
            {
                "Alliance_icon", "Prefabs/Icon/Alliance_icon"}, 
            {
                "Flag_Icon", "Prefabs/Icon/Flag_Icon"}, 
            {
                "Mask_Atlas", "Prefabs/Icon/Mask_Atlas"} ,
            {
                "Task_Icon", "Prefabs/Icon/Task_Icon"} ,
            {
                "actionIcon", "Prefabs/Icon/actionIcon"} ,
            {
                "feijiIcon", "Prefabs/Icon/feijiIcon"},
            {
                "emoji", "Prefabs/emoji/emoji"} ,
            {
                "Island", "Prefabs/Icon/Island"},
            {
                "Anim", "Prefabs/Icon/Anim"},
            {
                "7ri", "Prefabs/Icon/7ri"},
            {
                "gifts", "Prefabs/Icon/gifts"},
            {
                "SE_iconhr", "Prefabs/Anim/SE_iconhr"},
            {
                "SE_icongg1", "Prefabs/Anim/SE_icongg1"},
            {
                "SE_icongg2", "Prefabs/Anim/SE_icongg2"},
            {
                "SE_yuanguang", "Prefabs/Anim/SE_yuanguang"},
            {
                "SE_gg3", "Prefabs/Anim/SE_gg3"},
            {
                "SE_zidan", "Prefabs/Anim/SE_zidan"},
            {
                "SE_gwsw", "Prefabs/Anim/SE_gwsw"},
            {
                "SE_ziyuanxs", "Prefabs/Anim/SE_ziyuanxs"},
            {
                "SE_banqianchu", "Prefabs/Anim/SE_banqianchu"},
            {
                "SE_banqianru", "Prefabs/Anim/SE_banqianru"},
            {
                "SE_laba", "Prefabs/Anim/SE_laba"},
            {
                "SE_tasklg", "Prefabs/Anim/SE_tasklg"},
            {
                "SE_herolvup", "Prefabs/Anim/SE_herolvup"},
            {
                "SE_jzwc", "Prefabs/Anim/SE_jzwc"},
            {
                "SE_herobg", "Prefabs/Anim/SE_herobg"},
            {
                "SE_shouzhi", "Prefabs/Anim/SE_shouzhi"},
            {
                "SE_island_catchfire01", "Prefabs/Anim/SE_island_catchfire01"},
            {
                "SE_lakewave01", "Prefabs/Anim/SE_lakewave01"},
            {
                "SE_lakewave02", "Prefabs/Anim/SE_lakewave02"},
            {
                "SE_waterfall001", "Prefabs/Anim/SE_waterfall001"},
            {
                "SE_shipfire01", "Prefabs/Anim/SE_shipfire01"},
            {
                "SE_light_yanjiuyuan", "Prefabs/Anim/SE_light_yanjiuyuan"},
            {
                "SE_light_weixiuchang", "Prefabs/Anim/SE_light_weixiuchang"},
            {
                "SE_radar01", "Prefabs/Anim/SE_radar01"},
            {
                "SE_buildfinish01", "Prefabs/Anim/SE_buildfinish01"},
            {
                "SE_jiesuo2", "Prefabs/Anim/SE_jiesuo2"},
            {
                "SE_yiji_largering01", "Prefabs/Anim/SE_yiji_largering01"},
            {
                "SE_shengjiecg", "Prefabs/Anim/SE_shengjiecg"}



        };

        s_UIObjDic = new Dictionary<string, GameObject>();
        s_UIStaticObjDic = new Dictionary<string, GameObject>();
        
        
        // The capture target is sized to the screen at the moment this constructor runs and has no
        // depth buffer (0 bits). Nothing here recreates it, so it keeps that size if the screen
        // size changes later.
        m_SceneTex = new RenderTexture(Screen.width,Screen.height,0,RenderTextureFormat.Default);
        m_IsTakePhoto = false;

    }

    /// <summary>
    /// Forgets every tracked panel and static object without destroying them. It also clears the
    /// photo flag, so the next TakeBgPhoto renders again. The depth counter and the cached parent
    /// are left as they are.
    /// </summary>
    public static void ResetDic()
    {
        s_UIObjDic.Clear();
		s_UIStaticObjDic.Clear ();
        m_IsTakePhoto = false;
    }



    /// <summary>
    /// 调用该方法，将会静态创建界面对象
    /// </summary>
    public static IEnumerator LoadStaticObj()
    {
 
        //已加载的界面需要删掉
        List<GameObject> objlist = new List<GameObject>();
        for (int i = 0; i < objlist.Count; i++)
        {
            GameObject.Destroy(objlist[i]);
        }
     

        //再次加载静态UI
        s_UIStaticObjDic.Clear();
      
        // Values and Keys of the same Dictionary enumerate in matching order, which lets the
        // callback pair keys[i] with resPath[i].
        List<string> resPath = new List<string>(s_UIStaticeResDic.Values);

       // The yield makes this coroutine wait until the bundle loading coroutine has finished
       // before the release below.
       yield return CoroutineHost.GetCoroutineHost().StartCoroutine(ResourceMgr.LoadResBundleStatic(resPath, delegate()
        {
            List<string> keys = new List<string>(s_UIStaticeResDic.Keys);
            for (int i = 0; i < resPath.Count; i++)
            {
                // A key that is already present is skipped. Dictionary.Add would throw on a
                // duplicate.
                if (s_UIStaticObjDic.ContainsKey(keys[i]))
                    continue;
                //生成
                GameObject obj = UITool.GetAssetFromDict<GameObject>(resPath[i]);
                // A path with no loaded asset gives null and is skipped, leaving its key absent.
                // CreateGetUI then falls back to fetching that asset itself.
                if (obj != null)
                {
                    obj = Object.Instantiate(obj) as GameObject;
                    obj.name = keys[i];
                    // Clones stay inactive until CreateGetUI activates one when its panel is first
                    // requested.
                    obj.SetActive(false);
                    Debug.Log("LoadStaticObj: " + keys[i] + ": " + obj);
                    s_UIStaticObjDic.Add(keys[i], obj);
                }
            }
        }));
        // Runs only after the loading coroutine has completed, and releases every static path in
        // one call.
        UITool.ReleaseAssetFromDict(new List<string>(s_UIStaticeResDic.Values));
    }

    /// <summary>
    /// UI在创建时（包括静态，非静态）都需要设置深度
    /// </summary>
    public static void SetDepth(GameObject obj)
    {
        // Adds a UIPanel when the object has none, then gives it the next counter value, so the
        // most recently created panel ends up with the highest depth.
        UIPanel panel = obj.GetComponent<UIPanel>();
        if (panel == null)
        {
            panel = obj.AddComponent<UIPanel>();
        }
        panel.depth = UIDepth;

    }


    /// <summary>
    /// 获取资源路径
    /// </summary>
    public static string GetResPath<T>()
    {
        // typeof(T).ToString() yields the full type name, namespace included, so only classes
        // whose full name equals a table key are found.
        var typename = typeof(T).ToString();

        // The dynamic table is checked first, then the static one.
        if (s_UIResDic.ContainsKey(typename))
        {
            return s_UIResDic[typename];
        }

        if (s_UIStaticeResDic.ContainsKey(typename))
        {
            return s_UIStaticeResDic[typename];
        }

        // An empty string means the name is in neither table.
        return string.Empty;
    }

    /// <summary>
    /// 获取资源路径
    /// </summary>
    public static string GetResPath(string typeName)
    {
        // Same lookup order as the generic overload, but the name is given directly instead of
        // being taken from a type.
        if (s_UIResDic.ContainsKey(typeName))
        {
            return s_UIResDic[typeName];
        }

        if (s_UIStaticeResDic.ContainsKey(typeName))
        {
            return s_UIStaticeResDic[typeName];
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns the inactive instance built by LoadStaticObj, or null when that key was not built
    /// (or LoadStaticObj has not run yet).
    /// </summary>
    public static GameObject GetStaticObj(string res)
    {
        if (s_UIStaticObjDic.ContainsKey(res))
        {
            return s_UIStaticObjDic[res];
        }
        return null;
    }

    /// <summary>
    /// 创建UI,获取UI对象
    /// 如果已创建，则直接返回
    /// 否则加载资源并创建
    /// </summary>
    public static T CreateGetUI<T>(GameObject parent = null, bool forceCreate = false) where T : MonoBehaviour
    {
        var typename = typeof (T).ToString();
        
        // Opening any panel other than these four closes an open UI_AlliancePopup1 and UI_Tasktips
        // first, unless the panel being opened is that one itself. For example, opening UI_Shop
        // destroys both if they are tracked, while opening UI_Tips leaves them open.
        if(typename!="UI_Waiting" && typename!="UI_Tips" && typename!="UI_Reward" && typename!="UI_GetCaptain")
        {
            if(typename != "UI_AlliancePopup1")
            {
                if(FindUI<UI_AlliancePopup1>() != null)
                {
                    DestroyUI<UI_AlliancePopup1>();
                }
            }

            if (typename != "UI_Tasktips")
            {
                if (FindUI<UI_Tasktips>() != null)
                {
                    DestroyUI<UI_Tasktips>();
                }
            }
        }

        if (parent == null)
        {
            // The root is found by name once and cached. Unity's overloaded null check treats a
            // destroyed root as null, so it is looked up again after the old root is gone.
            if (s_parent == null)
                s_parent = GameObject.Find("UI Root");
            parent = s_parent;
        }

        //存储在字典中
        if (s_UIObjDic.ContainsKey(typename))
        {
            // An already tracked panel is returned as is. In that case parent is ignored and no
            // new depth is assigned.
            return s_UIObjDic[typename].GetComponent<T>();
        }

        GameObject obj = null;
        //先看是否静态界面 取出
        if (s_UIStaticeResDic.ContainsKey(typename))
        {
            // A pre-built static instance is used when LoadStaticObj made one; otherwise the asset
            // is fetched by its path.
            if (s_UIStaticObjDic.ContainsKey(typename))
            {
                obj = s_UIStaticObjDic[typename];
            }
            else{
                //如果没有，则动态创建
                
                var respath = s_UIStaticeResDic[typename];
                obj = UITool.GetAssetFromDict<GameObject>(respath);
            }
        }
        //获取非静态界面
        else
        {
            // A name that is in neither table makes this indexer throw KeyNotFoundException.
            var respath = s_UIResDic[typename];
            
            obj = UITool.GetAssetFromDict<GameObject>(respath);
        }
        
        // When the asset lookup gives null, nothing is tracked and null is returned, so callers
        // have to check the result.
        if (obj != null)
        {
            
            obj = ResourceMgr.CreateObject(obj, typename, parent, true);
            
            // The panel script is added at run time, so T must be a component that AddComponent
            // can attach.
            T panel =  obj.AddComponent<T>();
         
            obj.SetActive(true);
            // UI_Waiting skips SetDepth, so it keeps whatever depth it already has and does not
            // use up a counter value.
            if(typename != "UI_Waiting") SetDepth(obj);
            // Stored under the type name, which is the same key FindUI and DestroyUI use.
            s_UIObjDic[typename] = obj;
            
            // Only panels from the dynamic table release their asset path here; static paths are
            // released in LoadStaticObj.
            if(s_UIResDic.ContainsKey(typename)){
                List<string> it = new List<string> ();
				it.Add(s_UIResDic[typename]);
				UITool.ReleaseAssetFromDict(it);
            }
            // Puts the object on layer 5, Unity's built-in UI layer.
            UICommon.SetLayerWithChild(obj, 5);

            return panel;
        }
        
        return null;
    }

    /// <summary>
    /// 销毁UI
    /// </summary>
    public static void DestroyUI<T>() where T : MonoBehaviour
    {
        var typename = typeof (T).ToString();
        //存储在字典中
        if (s_UIObjDic.ContainsKey(typename))
        {
            // Object.Destroy takes effect at the end of the frame, but the entry is removed now.
            // FindUI therefore returns null for this type at once, and a CreateGetUI in the same
            // frame builds a fresh instance. A name that is not tracked does nothing.
            Object.Destroy(s_UIObjDic[typename]);
            s_UIObjDic.Remove(typename);
            if(s_UIResDic.ContainsKey(typename)){
                List<string> it = new List<string> ();
				it.Add(s_UIResDic[typename]);
				UITool.ReleaseAssetFromDict(it);
            }
        }
    }

    /// <summary>
    /// String overload of DestroyUI with the same steps. It lets callers close a panel known only
    /// by its object name, as GrayShade does.
    /// </summary>
    public static void DestroyUI(string typeName)
    {
        //存储在字典中
        if (s_UIObjDic.ContainsKey(typeName))
        {
            Object.Destroy(s_UIObjDic[typeName]);
            s_UIObjDic.Remove(typeName);
            if(s_UIResDic.ContainsKey(typeName)){
                List<string> it = new List<string> ();
				it.Add(s_UIResDic[typeName]);
				UITool.ReleaseAssetFromDict(it);
            }
        }
    }

    public static T FindUI<T>() where T : MonoBehaviour
    {
        var typename = typeof (T).ToString();
        //存储在字典中 
        if (s_UIObjDic.ContainsKey(typename))
        {
             // Only panels created through CreateGetUI are found, whether they are active or not.
             // A tracked object that has no T component gives null from GetComponent.
             return s_UIObjDic[typename].GetComponent<T>();
        }
        return null;
    }

    public static GameObject FindUI(string typeName)
    {
        //存储在字典中 
        if (s_UIObjDic.ContainsKey(typeName))
        {
            // Returns the tracked GameObject itself, or null when the name was never created here
            // or has already been destroyed.
            return s_UIObjDic[typeName];
        }
        return null;
    }

    /// <summary>
    /// Builds a dim full-screen blocker under parent with no click handler. It is a black sprite at
    /// the given alpha, anchored to the centre of UI Root, plus a BoxCollider of the same 2048 by
    /// 2272 size so it can take clicks meant for widgets behind it.
    /// </summary>
    public static GameObject GrayShade2(int depth,GameObject parent,float alpha =0.7f)
    {
        GameObject UIRoot = GameObject.Find("UI Root");
        GameObject gray = new GameObject();
        gray.name = "grayObj";
        UIAnchor ua = gray.AddComponent<UIAnchor>();
        ua.container = UIRoot;
        ua.side = UIAnchor.Side.Center;
        ua.pixelOffset = new Vector2(0, 0);
        UISprite nGUI_Sprite=gray.AddComponent<UISprite>();
        nGUI_Sprite.atlas=ResourceMgr.GetRes<GameObject>("Prefabs/UI/Icons/gray", true).GetComponent<UIAtlas>();
        nGUI_Sprite.spriteName="black";
        nGUI_Sprite.alpha=alpha;
        nGUI_Sprite.SetDimensions(2048,2272);
        // The depth is the caller's value and is not taken from the UIDepth counter.
        nGUI_Sprite.depth = depth;
        gray.AddComponent<BoxCollider>().size = new Vector3(2048,2272,1);
        // The shade is parented after its components are set up, then its local scale and position
        // are reset, so it sits centred on the parent at scale 1.
        gray.transform.parent = parent.transform;
        gray.transform.localScale = new Vector3(1, 1, 1);
        gray.transform.localPosition = new Vector3(0, 0, 0);
        return gray;
    }

    /// <summary>
    /// Builds the same shade as GrayShade2, but clicking it closes the parent it was put under,
    /// together with any tracked panels inside that parent.
    /// </summary>
    public static GameObject GrayShade(int depth, GameObject parent, float alpha = 0.7f)
    {
        GameObject UIRoot = GameObject.Find("UI Root");
        GameObject gray = new GameObject();
        gray.name = "grayObj";
        UIAnchor ua = gray.AddComponent<UIAnchor>();
        ua.container = UIRoot;
        ua.side = UIAnchor.Side.Center;
        ua.pixelOffset = new Vector2(0, 0);
        UISprite nGUI_Sprite = gray.AddComponent<UISprite>();
        nGUI_Sprite.atlas = ResourceMgr.GetRes<GameObject>("Prefabs/UI/Icons/gray", true).GetComponent<UIAtlas>();
        nGUI_Sprite.spriteName = "black";
        nGUI_Sprite.alpha = alpha;
        nGUI_Sprite.SetDimensions(2048, 2272);
        nGUI_Sprite.depth = depth;
        gray.AddComponent<BoxCollider>().size = new Vector3(2048, 2272, 1);
        gray.transform.parent = parent.transform;
        gray.transform.localScale = new Vector3(1, 1, 1);
        gray.transform.localPosition = new Vector3(0, 0, 0);
        UIEventListener.Get(gray).onClick = (button) =>
        {
            // The clicked object is the shade itself, so trans is the parent it was attached to,
            // as long as the shade has not been moved elsewhere.
            Transform trans = button.transform.parent;
            // Each tracked child of the parent, such as a popup opened inside it, is closed
            // through DestroyUI. Because Object.Destroy is deferred to the end of the frame,
            // childCount and the child indices stay stable during the loop.
            for (int i = 0; i < parent.transform.childCount; i++)
            {
                if (FindUI(trans.GetChild(i).name) != null)
                {
                    DestroyUI(trans.GetChild(i).name);
                }
            }
            // A tracked parent goes through DestroyUI so its table entry and asset path are
            // released. An untracked parent is destroyed directly, and the shade goes with it as
            // its child.
            if (FindUI(trans.name) != null)
            {
                DestroyUI(trans.name);
            }
            else
            {
                GameObject.Destroy(trans.gameObject);
            }
         
        };
        return gray;
    }

    /// <summary>
    /// Instantiates the TextureAlpha prefab as a child named uiBg that shows the capture texture,
    /// anchored to the centre of UI Root. DestoryUIBg later finds it by that name.
    /// </summary>
    public static GameObject CreateUIBgWithoutBlackPanel(int depth, GameObject parent, float alpha = 1.0f)
    {
        GameObject UIRoot = GameObject.Find("UI Root");
        GameObject uiBg = Object.Instantiate(ResourceMgr.GetRes<GameObject>("Prefabs/UI/Icons/TextureAlpha", true)) as GameObject;
        uiBg.name = "uiBg";
        uiBg.transform.parent = parent.transform;
        uiBg.transform.localScale = new Vector3(1, 1, 1);
        uiBg.transform.localPosition = new Vector3(0, 0, 0);
        UIAnchor ua = uiBg.AddComponent<UIAnchor>();
        ua.container = UIRoot;
        ua.side = UIAnchor.Side.Center;
        ua.pixelOffset = new Vector2(0, 0);

        UITexture uiTexture = uiBg.GetComponent<UITexture>();
        uiTexture.depth = depth;
        // The widget alpha is kept at no less than 1/255 (about 0.0039), so an alpha of 0 becomes
        // 1/255 here. The shader's _Alpha below receives the value without this clamp.
        uiTexture.alpha = (alpha < 1.0f / 255.0f) ? (1.0f / 255.0f) : alpha;
        Material oldMat = uiTexture.material;
        // The material is cloned so that setting its texture and alpha changes only this
        // background, not the shared material that other users of the prefab draw with.
        uiTexture.material = Object.Instantiate(uiTexture.material) as Material;
        // Shows the texture that TakeBgPhoto rendered. If no capture has been taken yet, it shows
        // whatever the texture currently holds.
        uiTexture.material.SetTexture("_MainTex", GetCamRenderTexture());
        uiTexture.material.SetFloat("_Alpha", alpha);

        // Turning the object off and on runs its components' OnDisable and OnEnable right after
        // the material swap.
        uiTexture.gameObject.SetActive(false);
        uiTexture.gameObject.SetActive(true);

        UITool.AddBoxCollider(uiBg.transform);
        return uiBg;
    }
    /// <summary>
    /// Transform.Find with a plain name searches only direct children, so only a uiBg directly
    /// under parent is removed, and only the first one found.
    /// </summary>
    public static void DestoryUIBg(GameObject parent)
    {
        if (parent.transform.Find("uiBg") != null)
        {
            GameObject.Destroy(parent.transform.Find("uiBg").gameObject);
        }
    }

    /// <summary>
    /// Shared capture target that TakeBgPhoto fills and CreateUIBgWithoutBlackPanel reads.
    /// </summary>
    static RenderTexture m_SceneTex;
    public static Texture GetCamRenderTexture(){
        return m_SceneTex;
    }
    /// <summary>
    /// Set after a successful capture and cleared only by ResetDic. While it is set, TakeBgPhoto
    /// skips rendering and calls back at once.
    /// </summary>
    static bool m_IsTakePhoto;
    public static IEnumerator TakeBgPhoto(System.Action callback){
        if(!m_IsTakePhoto){
            // The capture waits one frame and then until after the next FixedUpdate step, so it
            // reflects the scene after those updates have run.
            yield return null;
            yield return new WaitForFixedUpdate();
            GameObject uiCamera = GameObject.Find("UI Root").transform.Find("Camera").gameObject;
            // If the camera is inactive, nothing is rendered, the flag stays false and the
            // callback is not called, so a later call tries again.
            if(uiCamera!=null&&uiCamera.gameObject.activeInHierarchy)
            {   
                // The blur is added before Render because a camera's image effects are applied
                // during its rendering, so the captured texture comes out blurred. It uses the
                // cone-tap blur shader with 5 iterations.
                if(uiCamera.GetComponent<BlurEffect>()==null){
                    BlurEffect effect = uiCamera.AddComponent<BlurEffect>();
                    effect.blurShader = Shader.Find("Hidden/BlurEffectConeTap");
                    effect.iterations = 5;
                }
                Camera cam = uiCamera.GetComponent<Camera>();
                // The camera renders once into m_SceneTex and its target is then set back to null,
                // so its normal on-screen rendering continues unchanged.
                cam.targetTexture = m_SceneTex;
                cam.Render();
                cam.targetTexture = null;
                // Removes the BlurEffect afterwards, including one that was already on the camera
                // before this call, so the live view is not blurred.
                Object.Destroy(uiCamera.GetComponent<BlurEffect>());
                m_IsTakePhoto = true;
                if(callback!=null)
                    callback();
            }
            yield break;
        }else{
            // Once a capture exists, the callback runs immediately in the same frame, with no
            // waiting and no new render.
            if(callback!=null)
                callback();
        }
    }

    public static Camera GetUICamera(){
        // Each of these getters finds UI Root by name on every call and then looks up a fixed
        // child name; nothing is cached.
        GameObject uiCamera = GameObject.Find("UI Root").transform.Find("Camera").gameObject;
        return uiCamera.GetComponent<Camera>();
    }

    public static Camera GetSceneCamera(){
        GameObject sceneCamera = GameObject.Find("UI Root").transform.Find("SceneCamera").gameObject;
        return sceneCamera.GetComponent<Camera>();
    }

    public static Camera GetCurCamera(){
        GameObject curCamera = GameObject.Find("UI Root").transform.Find("CurtainCamera").gameObject;
        return curCamera.GetComponent<Camera>();
    }

    public static GameObject GetUIRoot(){
        GameObject uiRoot = GameObject.Find("UI Root").gameObject;
        return uiRoot;
    }

    public static bool CheckUIActived<T>() where T : MonoBehaviour{
        var typename = typeof (T).ToString();
        // For the two main-scene panels, an inactive scene camera makes the panel count as not
        // shown, whatever the panel's own state.
        if (typename == "UI_Main_New" || typename == "UI_ExpeditionMain")
        {
            if (!GetSceneCamera().gameObject.activeInHierarchy)
                return false;
        }
        T ui = FindUI<T>();
        // Otherwise the panel must be tracked and active in the hierarchy; a tracked but hidden
        // panel gives false.
        if (ui != null && ui.gameObject.activeInHierarchy)
        {
            return true;
        }

        return false;
    }

    public static bool CheckUIActived(string typeName)
    {
        if (typeName == "UI_Main_New" || typeName == "UI_ExpeditionMain") {
            if (!GetSceneCamera().gameObject.activeInHierarchy)
                return false;
        }
        GameObject ui = FindUI(typeName);
        // UI_Protecter1 counts as shown only while its static m_Type equals 1. This check runs
        // whether or not the panel is tracked.
        if (typeName == "UI_Protecter1" && UI_Protecter1.m_Type != 1) {
            return false;
        }
        if (ui != null && ui.activeInHierarchy)
        {
            return true;
        }
        return false;
    }
}
