/*
 * Holds the logged-in player's client-side state in one PlayerData object and exposes it through
 * static properties and helper methods. Those methods read and edit its lists and its dictionaries
 * keyed by island id. The Init*, Add*, Update* and Del* methods replace or edit that data, and the
 * Get* methods derive figures from it. Derived figures such as storage caps, production rates,
 * build times and combat scores combine GameLocalData setting strings and table rows with the
 * player's active buffs, mostly through GetTrueNumByBuff. The RefreshData coroutine loops while
 * logged in: it checks timers, starts NetCmd requests when they expire, and updates this data and
 * any open screens. Fight reports, mail, alliance mail and chat are mirrored to text files under
 * MemTools.s_MemPath, and a stack of screen names with per-screen argument lists handles page
 * navigation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerData
{
    public static GameSetting gameSetting;

    /// <summary>
    /// The single object behind almost every static member. It is null until InitPlayerDate or
    /// ResetPlayerInfo creates it. ResetPlayerData sets it back to null, and ResetPlayerInfo swaps
    /// in a blank one, which drops every list and dictionary at once.
    /// </summary>
    static PlayerData instance;

    /// <summary>
    /// Set by DataHasChanged and cleared by DataHasRefresh. It is read through the DataChange
    /// property, which can still report false while the flag is set.
    /// </summary>
    bool dataChange = false;

    /// <summary>
    /// Static rather than an instance field, so neither ResetPlayerData nor ResetPlayerInfo clears
    /// it. RefreshData does its timer work only while this is true.
    /// </summary>
    static bool isLogin = false;

    public static bool IsInGuide = false;
    public enum FLAG { TASK4EACH = 2 }
    public enum XinShouHuDun { EXHaust = 2 }
    public class FlagID { public const int Guide = 1; }

    //页面跳转栈
    public static Stack<string> uiStack = new Stack<string>();
    /// <summary>
    /// Runs alongside uiStack: each pushed screen name also pushes its argument list onto a
    /// per-name stack here. A name pushed twice therefore has two argument lists queued, last in
    /// first out.
    /// </summary>
    static Dictionary<string, Stack<List<string>>> uiDicValue = new Dictionary<string, Stack<List<string>>>();

    string donghuaset = string.Empty;
    /// <summary>
    /// Like most static members below, this forwards to the instance field. It throws
    /// NullReferenceException when no instance exists, whether before InitPlayerDate or
    /// ResetPlayerInfo or after ResetPlayerData.
    /// </summary>
    public static string Donghuaset
    {
        get { return instance.donghuaset; }
        set { instance.donghuaset = value; }
    }


    List<string> jiemianLab = new List<string>();
    public static List<string> JiemianLab
    {
        get { return instance.jiemianLab; }
        set { instance.jiemianLab = value; }
    }

    Dictionary<int, Paihangbang> paihangbang = new Dictionary<int, Paihangbang>();
    public static Dictionary<int, Paihangbang> Paihangbang
    {
        get { return instance.paihangbang; }
        set { instance.paihangbang = value; }
    }

    //额外获得资源
    public static List<ResBean> AddRes
    {
        get
        {
            return instance.addRes;
        }

        set
        {
            instance.addRes = value;
        }
    }

    //额外获得物品
    public static List<RewardBean> AddItem
    {
        get
        {
            return instance.addItem;
        }

        set
        {
            instance.addItem = value;
        }
    }

    //额外获得物品
    public static List<RewardBean> AddHero
    {
        get
        {
            return instance.addHero;
        }

        set
        {
            instance.addHero = value;
        }
    }

    /// <summary>
    /// Returns the screen to go back to. On an empty stack it asks the bottom bar for its current
    /// tab instead of popping: tab 0 gives "UI_Main_New" and tab 2 gives "UI_ExpeditionMain". Only
    /// the name stack is popped here; the matching arguments have to be taken with UIStackValue.
    /// </summary>
    public static string UIStackPOP()
    {
        if (uiStack.Count == 0)
        {
            // FindUI is dereferenced straight away, so this branch expects a UI_Bottom to be open
            // whenever the stack runs empty.
            int curdouble = UIFactory.FindUI<UI_Bottom>().GetCurType2();
            if (curdouble == 0)
            {
                return "UI_Main_New";
            }
            else if (curdouble == 2)
            {
                return "UI_ExpeditionMain";
            }
        }

        // Popping from a non-empty stack returns the name most recently pushed by UIStackPush.
        return uiStack.Pop();
    }

    /// <summary>
    /// Pops the newest argument list stored for uiName, or returns null when that name was never
    /// pushed. The key stays in the dictionary after its stack empties, so a later call for the
    /// same name pops an empty Stack, which throws InvalidOperationException.
    /// </summary>
    public static List<string> UIStackValue(string uiName)
    {
        if (uiDicValue.ContainsKey(uiName))
        {
            var stackvaluelist = uiDicValue[uiName];
            // Example: after Push("A", x), Push("B", y), Push("A", z), UIStackPOP returns "A" and
            // this returns z; the next pair returns "B" with y, then "A" with x.
            var valuelist = stackvaluelist.Pop();

            return valuelist;
        }
        return null;
    }

    /// <summary>
    /// Clears both structures together so that names and argument lists cannot drift out of step.
    /// </summary>
    public static void UIStackClear()
    {
        uiStack.Clear();
        uiDicValue.Clear();
    }

    /// <summary>
    /// Records one navigation step. The argument list is stacked under the screen name first, then
    /// the name goes on uiStack, so UIStackPOP followed by UIStackValue(name) returns the pair
    /// pushed last.
    /// </summary>
    public static void UIStackPush(string uiName, List<string> value)
    {
        if (uiDicValue.ContainsKey(uiName))
        {
            uiDicValue[uiName].Push(value);
        }
        else
        {
            Stack<List<string>> valuestack = new Stack<List<string>>();
            valuestack.Push(value);
            uiDicValue.Add(uiName, valuestack);
        }

        // The name is pushed even when value is null. In that case UIStackValue later hands back
        // null for this step.
        uiStack.Push(uiName);
    }


    List<TaskInfo> taskList = new List<TaskInfo>();
    public static List<TaskInfo> TaskList
    {
        get
        {
            return instance.taskList;
        }

        set
        {
            instance.taskList = value;
        }
    }

    int honorPoint;
    public static int HonorPoint
    {
        get
        {
            return instance.honorPoint;
        }

        set
        {
            instance.honorPoint = value;
        }
    }

    int honorPointWeek;
    public static int HonorPointWeek
    {
        get
        {
            return instance.honorPointWeek;
        }

        set
        {
            instance.honorPointWeek = value;
        }
    }

    List<Friend> friendList = new List<Friend>();
    List<FriendApply> friendApplyList = new List<FriendApply>();

    /// <summary>
    /// Four unread counters, indexed by the code further down: 0 for fight reports, 1 for mail, 2
    /// for alliance mail and 3 for chat. The Add and Del methods for each kind raise or lower their
    /// own slot.
    /// </summary>
    List<int> unreadMailCnt = new List<int>() { 0, 0, 0, 0 };
    public static List<int> UnreadMailCnt
    {
        get
        {
            return instance.unreadMailCnt;
        }

        set
        {
            instance.unreadMailCnt = value;
        }
    }

    public static bool IsLogin
    {
        get
        {
            return isLogin;
        }

        set
        {
            isLogin = value;
        }
    }

    /// <summary>
    /// True only when the change flag is set and no GameCourse is running. While a course is
    /// active, changes stay pending until it ends or DataHasRefresh clears them.
    /// </summary>
    public static bool DataChange {
        get {
            // GetCourseObj is called twice; a null result counts as no course in progress.
            return instance.dataChange && (GameCourse.GetCourseObj() == null || !GameCourse.GetCourseObj().IsDoingCourse());
        }
    }

    //基本信息
    RoleInfo roleInfo;
    int viplv;

    public static string Userid
    {
        get
        {
            return instance.roleInfo.userId;
        }
    }

    public static long Roleid
    {
        get
        {
            return instance.roleInfo.roleId;
        }
    }

    /// <summary>
    /// Returns the part of the stored name before the first '#'. For example "abc#123" gives "abc",
    /// and a name without '#' comes back whole.
    /// </summary>
    public static string Name
    {
        get
        {
            string[] curname = instance.roleInfo.name.Split('#');
            return curname[0];
        }
    }

    public static RoleInfo RoleInfo
    {
        get
        {
            return instance.roleInfo;
        }
    }

    //VIP等级，vip等级决定加成
    public static int Viplv
    {
        get
        {
            // The level is read from vipinfo, the VipInfo object that the VipInfo property
            // replaces, and not from roleInfo.
            return instance.vipinfo.lv;
        }
    }

    //玩家头像
    public static int Icon
    {
        get
        {
            return instance.roleInfo.icon;
        }

        set
        {
            instance.roleInfo.icon = value;
        }
    }

    //玩家等级，为解锁功能
    public static int CurLv
    {
        get
        {
            return instance.roleInfo.curLv;
        }

        set
        {
            instance.roleInfo.curLv = value;
        }
    }

    //玩家指挥官战力
    public static long Power
    {
        get
        {
            return instance.roleInfo.fightP;
        }
        set {
            instance.roleInfo.fightP = value;
        }
    }

    /// <summary>
    /// One tech point total kept on roleInfo. SetIslandSciencePoint and GetIslandSciencePoint read
    /// and write this same value whatever island id they are given.
    /// </summary>
    public static long SciencePoint
    {
        get
        {
            return instance.roleInfo.techPoint;
        }
    }

    //岛屿列表
    //个数决定遗迹多少，主岛岛屿信息决定自己岛屿显示
    List<IslandInfo> islandList = new List<IslandInfo>();
    /// <summary>
    /// No setter: InitPlayerIsLand replaces the list and AddPlayerIsland appends to it. Both sort
    /// by type, which can move islands to new indexes.
    /// </summary>
    public static List<IslandInfo> IslandList
    {
        get
        {
            return instance.islandList;
        }
    }

    //第七天检查制造的时间
    Dictionary<int, ServenDayRewardInfo> sevendayRwdDic = new Dictionary<int, ServenDayRewardInfo>();
    public static Dictionary<int, ServenDayRewardInfo> SevenDayInfoDict
    {
        get
        {
            return instance.sevendayRwdDic;
        }
        set
        {
            instance.sevendayRwdDic = value;
        }
    }

    Dictionary<int, ServenDayShopInfo> sevendayShopDic = new Dictionary<int, ServenDayShopInfo>();
    public static Dictionary<int, ServenDayShopInfo> SevenDayShopInfoDict
    {
        get
        {
            return instance.sevendayShopDic;
        }
        set
        {
            instance.sevendayShopDic = value;
        }
    }

    //主岛index, 个数为0代表没有岛屿
    int mainLandIndex;
    /// <summary>
    /// Stores an index into IslandList, not an island id. Callers index IslandList with it
    /// directly, so it has to be recomputed with ResetIslandIndex whenever the list is replaced,
    /// sorted or shrunk.
    /// </summary>
    public static int MainLandIndex
    {
        get
        {
            return instance.mainLandIndex;
        }

        set
        {
            instance.mainLandIndex = value;
        }
    }

    //当前英雄
    List<Captain> captainList = new List<Captain>();
    public static List<Captain> CaptainList
    {
        get
        {
            return instance.captainList;
        }

        set
        {
            instance.captainList = value;
        }
    }

    //玩家舰船
    //个数以及飞船信息决定战斗能力；这两个是主要的，岛屿上的在computespace时会自动计算

    //舰船
    Dictionary<long, List<SpaceShipInfo>> spaceShipDic = new Dictionary<long, List<SpaceShipInfo>>();
    /// <summary>
    /// These per-island dictionaries are keyed by island id. Many getters below index them
    /// directly, so an island whose lists were never initialised throws KeyNotFoundException there
    /// rather than returning an empty result.
    /// </summary>
    Dictionary<long, List<TeamInfo>> teamDic = new Dictionary<long, List<TeamInfo>>();
    /// <summary>
    /// Kept per island next to teamDic; InitTeamList fills both dictionaries in one call.
    /// </summary>
    Dictionary<long, List<XiefangInfo>> xiefangTeamDic = new Dictionary<long, List<XiefangInfo>>();

    //建筑, 主岛有防御长城等,
    //科技
    Dictionary<long, List<ScienceInfo>> scienceInfoDic = new Dictionary<long, List<ScienceInfo>>();
    Dictionary<long, List<StorageInfo>> storageInfoDic = new Dictionary<long, List<StorageInfo>>();
    Dictionary<long, List<BuildingInfo>> buildingInfoDic = new Dictionary<long, List<BuildingInfo>>();
    Dictionary<long, List<FangyuBuildingInfo>> fangyuBuildingInfoDic = new Dictionary<long, List<FangyuBuildingInfo>>();
    Dictionary<long, List<ProductList>> productListDic = new Dictionary<long, List<ProductList>>();

    //增加资源投递点
    List<CollectPointInfo> collectPointList = new List<CollectPointInfo>();
    public static List<CollectPointInfo> CollectPointList
    {
        get
        {
            return instance.collectPointList;
        }

        set
        {
            instance.collectPointList = value;
        }
    }

    //资源点
    List<MapInfo> mapInfoList = new List<MapInfo>();
    public static List<MapInfo> MapInfoList
    {
        get
        {
            return instance.mapInfoList;
        }

        set
        {
            instance.mapInfoList = value;
        }
    }

    int ssRefreshTimes = 0;
    /// <summary>
    /// Together with SSRefreshTime below, this holds the secret shop refresh state. RefreshData
    /// calls NetCmd.RefreshShenmiShop once SSRefreshTime has passed.
    /// </summary>
    public static int SSRefreshTimes
    {
        get
        {
            return instance.ssRefreshTimes;
        }

        set
        {
            instance.ssRefreshTimes = value;
        }
    }

    long ssRefreshTime = 0;
    public static long SSRefreshTime
    {
        get
        {
            return instance.ssRefreshTime;
        }

        set
        {
            instance.ssRefreshTime = value;
        }
    }

    /// <summary>
    /// Guild coin counters live on roleInfo, so they are replaced whenever InitPlayerDate stores a
    /// new RoleInfo.
    /// </summary>
    public static int todayGuildCoin
    {
        get
        {
            return instance.roleInfo.todayGuildCoin;
        }
        set
        {
            instance.roleInfo.todayGuildCoin = value;
        }
    }

    public static long totalGuildCoin
    {
        get
        {
            return instance.roleInfo.totalGuildCoin;
        }
        set
        {
            instance.roleInfo.totalGuildCoin = value;
        }
    }

    List<SecretShopItemInfo> ssItemInfo = new List<SecretShopItemInfo>();
    public static List<SecretShopItemInfo> SSItemInfo
    {
        get
        {
            return instance.ssItemInfo;
        }

        set
        {
            instance.ssItemInfo = value;
        }
    }

    List<HonorReward> honorRewardList = new List<HonorReward>();
    public static List<HonorReward> HonorRewardList
    {
        get
        {
            return instance.honorRewardList;
        }

        set
        {
            instance.honorRewardList = value;
        }
    }

    List<HonorRewardWeek> honorRewardWeekList = new List<HonorRewardWeek>();
    public static List<HonorRewardWeek> HonorRewardWeekList
    {
        get
        {
            return instance.honorRewardWeekList;
        }

        set
        {
            instance.honorRewardWeekList = value;
        }
    }

    //聊天
    //现在为聊天信息ID单独管理, 即ChatIDList, ChatDic
    ChatInfo worldChat = new ChatInfo();
    public static ChatInfo WorldChat
    {
        get
        {
            return instance.worldChat;
        }

        set
        {
            instance.worldChat = value;
        }
    }

    public static List<Friend> FriendList
    {
        get
        {
            return instance.friendList;
        }

        set
        {
            instance.friendList = value;
        }
    }

    public static List<FriendApply> FriendApplyList
    {
        get
        {
            return instance.friendApplyList;
        }

        set
        {
            instance.friendApplyList = value;
        }
    }

    //联盟列表
    MyGuildInfo myAlliance;
    public static MyGuildInfo MyAlliance
    {
        get
        {
            return instance.myAlliance;
        }

        set
        {
            instance.myAlliance = value;
        }
    }

    //战损飞船
    Dictionary<long, List<ZhansunFeichuanInfo>> repairList = new Dictionary<long, List<ZhansunFeichuanInfo>>();
    public static Dictionary<long, List<ZhansunFeichuanInfo>> RepairList
    {
        get
        {
            return instance.repairList;
        }

        set
        {
            instance.repairList = value;
        }
    }

    //维修飞船队列
    Dictionary<long, RepairShipInfo> repairShipInfo = new Dictionary<long, RepairShipInfo>();
    public static Dictionary<long, RepairShipInfo> RepairShipInfo
    {
        get
        {
            return instance.repairShipInfo;
        }

        set
        {
            instance.repairShipInfo = value;
        }
    }

    //联盟红包
    List<GuildGiftInfo> guildGift = new List<GuildGiftInfo>();
    public static List<GuildGiftInfo> GuildGifts
    {
        get
        {
            return instance.guildGift;
        }

        set
        {
            instance.guildGift = value;
        }
    }

    //系统公告
    SysNotice sysNotice = new SysNotice();
    public static SysNotice SysNotice
    {
        get
        {
            return instance.sysNotice;
        }

        set
        {
            instance.sysNotice = value;
        }
    }

    //带跳转的报警信息
    Dictionary<long, long> warningDict = new Dictionary<long, long>();

    //征途，出战的
    List<LineInfo> lineInfoList = new List<LineInfo>();
    /// <summary>
    /// No setter: InitLineList replaces the list and AddLineList and DelLine edit it. Entries are
    /// matched by teamId throughout.
    /// </summary>
    public static List<LineInfo> LineInfoList
    {
        get {
            return instance.lineInfoList;
        }
    }

    //在线奖励
    OnlineRewardInfo onlineReward = new OnlineRewardInfo();
    public static OnlineRewardInfo OnlineRInfo
    {
        get
        {
            return instance.onlineReward;
        }

        set
        {
            instance.onlineReward = value;
        }
    }

    //需求系统
    //购买次数，探索次数
    List<BuyCnt> buyList = new List<BuyCnt>();
    /// <summary>
    /// No setter and no method here adds to it. GetBuyCnt and GetBuyCntlianmeng look up entries by
    /// id or lianmeng_id and return 0 when nothing matches.
    /// </summary>
    public static List<BuyCnt> BuyList
    {
        get
        {
            return instance.buyList;
        }
    }

    //战报
    List<FightReportId> fightReportIDList = new List<FightReportId>();
    public static List<FightReportId> FightReportIDList
    {
        get
        {
            return instance.fightReportIDList;
        }

        set
        {
            instance.fightReportIDList = value;
        }
    }

    /// <summary>
    /// Keyed by report id. AddFightReport and ReadSimpleReport4Local fill it, and the fight report
    /// methods use each entry's status as the read flag, where 0 counts as unread.
    /// </summary>
    Dictionary<long, SimpleFightReportInfo> simpleFightReportDic = new Dictionary<long, SimpleFightReportInfo>();
    public static Dictionary<long, SimpleFightReportInfo> SimpleFightReportDic
    {
        get
        {
            return instance.simpleFightReportDic;
        }
    }

    //邮件
    List<MailIDInfo> mailIDList = new List<MailIDInfo>();
    public static List<MailIDInfo> MailIDList
    {
        get
        {
            return instance.mailIDList;
        }

        set
        {
            instance.mailIDList = value;
        }
    }

    /// <summary>
    /// Mail bodies keyed by mail id. The order of mail is kept separately in mailIDList, so one
    /// mail can be listed there before its body has been loaded into this dictionary.
    /// </summary>
    Dictionary<long, MailInfo> mailDic = new Dictionary<long, MailInfo>();
    public static Dictionary<long, MailInfo> MailDic
    {
        get
        {
            return instance.mailDic;
        }
    }

    //军团邮件
    List<MailIDInfo> allianceIDList = new List<MailIDInfo>();
    public static List<MailIDInfo> AllianceIDList
    {
        get
        {
            return instance.allianceIDList;
        }

        set
        {
            instance.allianceIDList = value;
        }
    }

    Dictionary<long, MailInfo> allianceDic = new Dictionary<long, MailInfo>();
    public static Dictionary<long, MailInfo> AllianceDic
    {
        get
        {
            return instance.allianceDic;
        }
    }

    //聊天
    List<long> chatIDList = new List<long>();
    public static List<long> ChatIDList
    {
        get
        {
            return instance.chatIDList;
        }

        set
        {
            instance.chatIDList = value;
        }
    }

    Dictionary<long, ChatInfo> chatDic = new Dictionary<long, ChatInfo>();
    public static Dictionary<long, ChatInfo> ChatDic
    {
        get
        {
            return instance.chatDic;
        }
    }

    //仓库满，可继续生产, int keep on product list, insert type
    List<ResBean> addRes = new List<ResBean>();
    /// <summary>
    /// Backing lists for the AddItem and AddHero properties declared near the top; AddRes's list is
    /// on the line above.
    /// </summary>
    List<RewardBean> addItem = new List<RewardBean>();
    List<RewardBean> addHero = new List<RewardBean>();

    //工厂生成列表
    List<DuiLieInfo> factoryProductList = new List<DuiLieInfo>();
    /// <summary>
    /// One entry per queue type. Each count is added on top of GameLocalData.GetBaseBuildingNum or
    /// GetBaseFactoryNum to give the number of usable slots.
    /// </summary>
    public static List<DuiLieInfo> FactoryProductList
    {
        get
        {
            return instance.factoryProductList;
        }
    }

    //科技列表返回对应的共识，用于需求系统
    public static Dictionary<long, List<ScienceInfo>> ScienceInfoDic
    {
        get
        {
            return instance.scienceInfoDic;
        }
    }

    //后期改成一个包含共识个数的东西,需求系统
    public static Dictionary<long, List<StorageInfo>> StorageInfoDic
    {
        get
        {
            return instance.storageInfoDic;
        }
    }

    //后期改成一个包含共识个数的东西,需求系统
    public static Dictionary<long, List<SpaceShipInfo>> SpaceShipDic
    {
        get
        {
            return instance.spaceShipDic;
        }
    }

    //后期改成一个包含共识个数的东西,需求系统  多层阵型
    public static Dictionary<long, List<TeamInfo>> TeamDic
    {
        get
        {
            return instance.teamDic;
        }
    }

    public static Dictionary<long, List<XiefangInfo>> XiefangTeamDic
    {
        get
        {
            return instance.xiefangTeamDic;
        }
    }

    public static Dictionary<long, List<ProductList>> ProductListDic
    {
        get
        {
            return instance.productListDic;
        }
    }

    //建筑列表返回建筑，domain内设定主岛，用于需求系统
    public static Dictionary<long, List<BuildingInfo>> BuildingList
    {
        get
        {
            return instance.buildingInfoDic;
        }
    }

    public static Dictionary<long, List<FangyuBuildingInfo>> FangyuBuildingInfoDic
    {
        get
        {
            return instance.fangyuBuildingInfoDic;
        }
    }

    //玩家物品cnt
    List<ItemInfo> itemList = new List<ItemInfo>();
    public static List<ItemInfo> ItemList
    {
        get
        {
            return instance.itemList;
        }
    }

    //玩家buf
    List<BufferInfo> bufList = new List<BufferInfo>();
    public static List<BufferInfo> BufList
    {
        get
        {
            return instance.bufList;
        }
    }

    //活动列表
    List<Activity> activity = new List<Activity>();
    public static List<Activity> ActivityList
    {
        get
        {
            return instance.activity;
        }

        set
        {
            instance.activity = value;
        }
    }

    List<GiftsInfo> gifts = new List<GiftsInfo>();
    public static List<GiftsInfo> GiftsInfos
    {
        get
        {
            return instance.gifts;
        }

        set
        {
            instance.gifts = value;
        }
    }
    List<MonthCardInfo> monthcard = new List<MonthCardInfo>();
    public static List<MonthCardInfo> MonthCardInfos
    {
        get
        {
            return instance.monthcard;
        }

        set {
            instance.monthcard = value;
        }
    }

    VipInfo vipinfo = new VipInfo();
    public static VipInfo VipInfo
    {
        get
        {
            return instance.vipinfo;
        }
        set
        {
            instance.vipinfo = value;
        }
    }

    Dictionary<string, JijieInfo> jijieInfoDict = new Dictionary<string, JijieInfo>();
    public static Dictionary<string, JijieInfo> JijieInfoDict
    {
        get
        {
            return instance.jijieInfoDict;
        }
        set
        {
            instance.jijieInfoDict = value;
        }
    }

    /// <summary>
    /// Null-safe unlike the other Jijie helpers, so it can run before any instance exists.
    /// </summary>
    public static void ClearJijieInfo()
    {
        if (instance != null)
        {
            JijieInfoDict.Clear();
        }
    }

    /// <summary>
    /// Adds or replaces the entry keyed by the four coordinates. A second call for the same route
    /// overwrites the first.
    /// </summary>
    public static void AddJijieInfo(JijieInfo jijie)
    {
        // The key is the four numbers written as decimal strings with no separator. For example
        // (1, 23, 4, 5) gives "12345". GetJijieInfo and DelJijie must be passed a string built the
        // same way.
        string key = jijie.beginX.ToString() + jijie.beginY.ToString() + jijie.endX.ToString() + jijie.endY.ToString();
        if (!JijieInfoDict.ContainsKey(key))
        {
            JijieInfoDict.Add(key, jijie);
        }
        else
        {
            JijieInfoDict[key] = jijie;
        }
    }

    /// <summary>
    /// Returns null when nothing is stored under key.
    /// </summary>
    public static JijieInfo GetJijieInfo(string key)
    {
        if (JijieInfoDict.ContainsKey(key))
        {
            return JijieInfoDict[key];
        }

        return null;
    }

    public static void DelJijie(string key)
    {
        if (JijieInfoDict.ContainsKey(key))
        {
            JijieInfoDict.Remove(key);
        }
    }

    //资源点描点
    public static void AddCollectPoint(int x, int y, int type, string name)
    {
        // Adds or replaces by map position: if a point at (x, y) already exists, the whole entry
        // is swapped for the new one, so its old type and name are lost.
        CollectPointInfo src = new CollectPointInfo();
        src.x = x;
        src.y = y;
        src.type = type;
        src.name = name;
        for (int i = 0; i < instance.collectPointList.Count; i++)
        {
            if (instance.collectPointList[i].x == x && instance.collectPointList[i].y == y)
            {
                instance.collectPointList[i] = src;
                return;
            }
        }
        instance.collectPointList.Add(src);
    }

    /// <summary>
    /// Removes only the first point at (x, y); the loop stops after one removal.
    /// </summary>
    public static void RemoveCollectPoint(int x, int y)
    {
        for (int i = 0; i < instance.collectPointList.Count; i++)
        {
            if (instance.collectPointList[i].x == x && instance.collectPointList[i].y == y)
            {
                instance.collectPointList.RemoveAt(i);
                break;
            }
        }
    }

    public static int GetTili()
    {
        return instance.roleInfo.tili;
    }

    /// <summary>
    /// Cache for GetTiliMax. These are filled on the first call and reused on every later call, so
    /// buffs gained afterwards do not change the cached maxtili.
    /// </summary>
    static string[] max;
    static long max0;
    static int max1;
    static int maxtili;
    /// <summary>
    /// Returns the lower of two numbers read from the "MaxTL" setting: the cap in its second part,
    /// and its first part raised by the player's AddtiliPercent buffs.
    /// </summary>
    public static int GetTiliMax()
    {
        if (max == null)
        {
            max = GameLocalData.GetSettingDBByParam("MaxTL").Value.Split('|');
            max0 = long.Parse(max[0]);
            max1 = int.Parse(max[1]);
            // Add mode of GetTrueNumByBuff on the mother island. Example: a base of 100 with one
            // percent buff of 2000 becomes floor(100 * 1.2) = 120. With a cap of 150 the method
            // returns 120.
            maxtili = (int)GetTrueNumByBuff(max0, GameLocalData.BUFFTYPE.AddtiliPercent, GetMotherIslandID(), true);
        }

        return max1 <= maxtili ? max1 : maxtili;
    }

    /// <summary>
    /// Counts this island's teams whose action is not 0. The island must have an entry in teamDic,
    /// or the indexer throws KeyNotFoundException.
    /// </summary>
    public static int GetExpeditionNum(long iid)
    {
        int num = 0;
        for (int i = 0; i < instance.teamDic[iid].Count; i++)
        {
            if (instance.teamDic[iid][i].action != 0)
            {
                num++;
            }
        }

        return num;
    }

    /// <summary>
    /// Sums the Value of every active FleetNum buff, then adds the "Expedition" setting. For
    /// example, buffs of 1 and 2 with a setting of "3" give 6.
    /// </summary>
    public static int GetExpeditionMaxNum(long iid)
    {
        int num = 0;
        for (int i = 0; i < instance.bufList.Count; i++)
        {
            // This active-buff test recurs throughout: an expiredTime of 0 marks a permanent buff,
            // and a positive GetSpanTime counts as not yet expired.
            if (instance.bufList[i].expiredTime == 0 || TimeTools.GetSpanTime(instance.bufList[i].expiredTime) > 0)
            {
                BuffDB db = GameLocalData.GetBuffDBByID(instance.bufList[i].bufId);
                if (db.Type == (int)GameLocalData.BUFFTYPE.FleetNum)
                {
                    num += db.Value;
                }
            }
        }

        return num + int.Parse(GameLocalData.GetSettingDBByParam("Expedition").Value);


    }

    /// <summary>
    /// Updates the damaged-ship entry of the island that matches either the template id or the
    /// record id. A new entry is created if neither matches, and a new list if the island has none.
    /// </summary>
    public static void UpdateInjureShipList(long iid, int tempid, int cnt, long id)
    {
        bool b = false;
        if (instance.repairList.ContainsKey(iid))
        {
            for (int i = 0; i < instance.repairList[iid].Count; i++)
            {
                // Only the first matching entry is touched, thanks to the break below.
                if (instance.repairList[iid][i].templateId == tempid || instance.repairList[iid][i].id == id)
                {
                    // Same template under a new id adds the count; a matching id sets it instead.
                    // Example: entry {template 5, id 10, count 3}. A call with (5, cnt 2, id 11)
                    // leaves count 5 and id 11, while (5, 2, 10) leaves count 2.
                    if (instance.repairList[iid][i].templateId == tempid && instance.repairList[iid][i].id != id)
                    {
                        instance.repairList[iid][i].count += cnt;
                    }
                    else
                    {
                        instance.repairList[iid][i].count = cnt;
                    }

                    instance.repairList[iid][i].id = id;
                    b = true;
                    break;
                }
            }
        }

        // No entry matched, so a fresh record with the given template, count and id is appended.
        if (!b)
        {
            ZhansunFeichuanInfo info = new ZhansunFeichuanInfo();
            info.templateId = tempid;
            info.count = cnt;
            info.id = id;
            if (instance.repairList.ContainsKey(iid))
            {
                instance.repairList[iid].Add(info);
            }
            else
            {
                instance.repairList.Add(iid, new List<ZhansunFeichuanInfo>() { info });
            }
        }
    }

    /// <summary>
    /// Adds up unit Space times count over the island's damaged ships. Templates with no UnitsDB
    /// row are skipped. The island must have a repairList entry.
    /// </summary>
    public static int GetHospitalSpace(long islandId)
    {
        int space = 0;
        for (int i = 0; i < instance.repairList[islandId].Count; i++)
        {
            UnitsDB unit = GameLocalData.GetUnitsDBByID(instance.repairList[islandId][i].templateId);
            if (unit != null)
            {
                space += unit.Space * instance.repairList[islandId][i].count;
            }
        }

        return space;
    }

    /// <summary>
    /// Capacity for damaged ships. Flat AddweixiuSpace buff values are summed first, and that sum
    /// is then scaled by the AddWeixiuSpacePer percent buffs for the island.
    /// </summary>
    public static int GetHospitalSpaceAll(long islandId)
    {
        int all = 0;

        for (int i = 0; i < instance.bufList.Count; i++)
        {
            if (instance.bufList[i].expiredTime == 0 || TimeTools.GetSpanTime(instance.bufList[i].expiredTime) > 0)
            {
                BuffDB db = GameLocalData.GetBuffDBByID(instance.bufList[i].bufId);
                if (db.Type == (int)GameLocalData.BUFFTYPE.AddweixiuSpace)
                {
                    all += db.Value;
                }
            }
        }

        // When no flat buff exists the sum is 0. If a percent buff exists, the float overload
        // treats 0 as 1, so for example a 5000 percent buff yields floor(1 * 1.5) = 1.
        all = (int)GetTrueNumByBuff(all, GameLocalData.BUFFTYPE.AddWeixiuSpacePer, islandId, true);
        return all;
    }

    /// <summary>
    /// Removes the first entry matching either id or template. The island must already have a list.
    /// </summary>
    public static void DelInjureShip(long iid, int tempid, long id)
    {
        for (int i = 0; i < instance.repairList[iid].Count; i++)
        {
            if (instance.repairList[iid][i].id == id || instance.repairList[iid][i].templateId == tempid)
            {
                instance.repairList[iid].RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Replaces the island's list with the caller's list object; no copy is made.
    /// </summary>
    public static void AddInjureShipList(long iid, List<ZhansunFeichuanInfo> injureList)
    {
        if (instance.repairList.ContainsKey(iid))
        {
            instance.repairList[iid] = injureList;
        }
        else
        {
            instance.repairList.Add(iid, injureList);
        }
    }

    /// <summary>
    /// Adds or replaces the repair queue for an island. RefreshData reads the main island's entry
    /// on every pass.
    /// </summary>
    public static void AddInjureInfo(long iid, RepairShipInfo info)
    {
        if (instance.repairShipInfo.ContainsKey(iid))
        {
            instance.repairShipInfo[iid] = info;
        }
        else
        {
            instance.repairShipInfo.Add(iid, info);
        }
    }

    /// <summary>
    /// Removes the chat id from both the ordered id list and chatDic. This does not change the
    /// unread counter or the local files; DelChatInfo handles those.
    /// </summary>
    public static void DelChat(long groupid)
    {

        int index = -1;
        for (int i = 0; i < instance.chatIDList.Count; i++)
        {
            if (instance.chatIDList[i] == groupid)
            {
                index = i;
                break;
            }
        }

        if (index > -1)
        {
            instance.chatIDList.RemoveAt(index);
        }

        if (instance.chatDic.ContainsKey(groupid))
        {
            instance.chatDic.Remove(groupid);
        }
    }

    /// <summary>
    /// 获取指定好友
    /// </summary>
    /// <param name="roleid"></param>
    /// <returns></returns>
    public static Friend GetFriend(long roleid)
    {
        for (int i = 0; i < instance.friendList.Count; i++)
        {
            if (instance.friendList[i].roleId == roleid)
            {
                return instance.friendList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Removes the first pending application from roleid; missing ids are ignored.
    /// </summary>
    public static void RemoveFriendApply(long roleid)
    {
        int index = -1;
        for (int i = 0; i < instance.friendApplyList.Count; i++)
        {
            if (instance.friendApplyList[i].roleId == roleid)
            {
                index = i;
                break;
            }
        }

        if (index > -1)
        {
            instance.friendApplyList.RemoveAt(index);
        }
    }

    /// <summary>
    /// The first island of type 1 is treated as the player's own. Returns 0 when the player has
    /// none.
    /// </summary>
    public static long GetMotherIslandID()
    {
        for (int i = 0; i < instance.islandList.Count; i++)
        {
            if (instance.islandList[i].type == 1)
            {
                return instance.islandList[i].id;
            }
        }

        return 0;
    }

    /// <summary>
    /// Count for a buy entry matched by id; 0 when no entry exists.
    /// </summary>
    public static int GetBuyCnt(int id)
    {
        for (int i = 0; i < instance.buyList.Count; i++)
        {
            if (instance.buyList[i].id == id)
            {
                return instance.buyList[i].count;
            }
        }

        return 0;
    }

    /// <summary>
    /// Same lookup over the lianmeng_id and lianmeng_count fields of the same entries.
    /// </summary>
    public static int GetBuyCntlianmeng( int id)
    {
        for (int i = 0; i < instance.buyList.Count; i++)
        {
            if (instance.buyList[i].lianmeng_id == id)
            {
                return instance.buyList[i].lianmeng_count;
            }
        }

        return  0;
    }


    /// <summary>
    /// Drops the instance entirely. Most static members throw afterwards until InitPlayerDate or
    /// ResetPlayerInfo creates a new one.
    /// </summary>
    public static void ResetPlayerData()
    {
        if (instance != null)
        {
            instance = null;
        }
    }
    /// <summary>
    /// Points mainLandIndex at the last type-1 island in the list. With no type-1 island the
    /// previous index is left unchanged.
    /// </summary>
    public static void ResetIslandIndex()
    {
        for (int i = 0; i < instance.islandList.Count; i++)
        {
            if (instance.islandList[i].type == 1)
            {
                instance.mainLandIndex = i;
            }
        }
    }

    /// <summary>
    /// Finds the last captain with this id and removes it; nothing happens if no captain has the
    /// id.
    /// </summary>
    public static void DelCaptain(long id)
    {
        Captain info = null;
        for (int i = 0; i < instance.captainList.Count; i++)
        {
            if (instance.captainList[i].id == id)
            {
                info = instance.captainList[i];
            }
        }

        if (info != null)
        {
            instance.captainList.Remove(info);
        }
    }

    /// <summary>
    /// No duplicate check, so adding the same captain twice lists it twice.
    /// </summary>
    public static void AddCaptain(Captain cp)
    {
        instance.captainList.Add(cp);
    }

    /// <summary>
    /// Counts captains by template id. A negative quality, the default, counts every quality;
    /// otherwise both template and quality must match.
    /// </summary>
    public static int GetCaptainNum(int tid, int quality = -1)
    {
        int num = 0;
        for (int i = 0; i < instance.captainList.Count; i++)
        {
            if (quality < 0)
            {
                if (instance.captainList[i].tmpId == tid)
                {
                    num++;
                }
            }
            else
            {
                if (instance.captainList[i].tmpId == tid && instance.captainList[i].quality == quality)
                {
                    num++;
                }
            }
        }

        return num;
    }

    /// <summary>
    /// Returns the first captain with this template id; GetCaptainByTbID does the same lookup with
    /// a long argument.
    /// </summary>
    public static Captain GetCaptainByTid(int tid)
    {
        for (int i = 0; i < instance.captainList.Count; i ++)
        {
            if (tid == instance.captainList[i].tmpId)
            {
				return instance.captainList[i];
            }
        }

		return null;
    }

    public static Captain GetCaptain(long id)
    {
        for (int i = 0; i < instance.captainList.Count; i++)
        {
            if (id == instance.captainList[i].id)
            {
                return instance.captainList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Matches tmpId, not id, despite taking a long.
    /// </summary>
    public static Captain GetCaptainByTbID(long id)
    {
        for (int i = 0; i < instance.captainList.Count; i++)
        {
            if (id == instance.captainList[i].tmpId)
            {
                return instance.captainList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Sums the Value of permanent buffs only (expiredTime 0) whose type equals id. Timed buffs are
    /// ignored even while running.
    /// </summary>
    public static int GetBuff1ByID(long iid, int id)
    {
        int value = 0;
        for (int i = 0; i < BufList.Count; i++)
        {
            if (BufList[i].expiredTime == 0)
            {
                BuffDB db = GameLocalData.GetBuffDBByID(BufList[i].bufId);
                if (db.Type == id)
                {
                    value += db.Value;
                }
            }
        }

        return value;
    }


    /// <summary>
    /// Same sum but over all active buffs, permanent and still-running timed ones.
    /// </summary>
    public static int GetBuff2ByID(long iid, int id)
    {
        int value = 0;
        for (int i = 0; i < BufList.Count; i++)
        {
            if (BufList[i].expiredTime == 0 || TimeTools.GetSpanTime(BufList[i].expiredTime) > 0)
            {
                BuffDB db = GameLocalData.GetBuffDBByID(BufList[i].bufId);
                if (db.Type == id)
                {
                    value += db.Value;
                }
            }
        }

        return value;
    }

    /// <summary>
    /// Same sum over running timed buffs only; permanent ones are excluded.
    /// </summary>
    public static int GetBuff3ByID(long iid, int id)
    {
        int value = 0;
        for (int i = 0; i < BufList.Count; i++)
        {
            if (BufList[i].expiredTime != 0 && TimeTools.GetSpanTime(BufList[i].expiredTime) > 0)
            {
                BuffDB db = GameLocalData.GetBuffDBByID(BufList[i].bufId);
                if (db.Type == id)
                {
                    value += db.Value;
                }
            }
        }

        return value;
    }

    /// <summary>
    /// Expiry time of the first running timed buff of this type whose subtype is not 8, or -1 when
    /// there is none.
    /// </summary>
    public static long GetBuff3TimeByID(long iid, int id)
    {
        int value = 0;
        for (int i = 0; i < BufList.Count; i++)
        {
            if (BufList[i].expiredTime != 0 && TimeTools.GetSpanTime(BufList[i].expiredTime) > 0 && BufList[i].subtype != 8)
            {
                BuffDB db = GameLocalData.GetBuffDBByID(BufList[i].bufId);
                if (db.Type == id)
                {
                    return BufList[i].expiredTime;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Start time of the first running timed buff of this type, with no subtype filter, or -1 when
    /// there is none.
    /// </summary>
    public static long GetBuff3BeginTimeByID(long iid, int id)
    {
        int value = 0;
        for (int i = 0; i < BufList.Count; i++)
        {
            if (BufList[i].expiredTime != 0 && TimeTools.GetSpanTime(BufList[i].expiredTime) > 0)
            {
                BuffDB db = GameLocalData.GetBuffDBByID(BufList[i].bufId);
                if (db.Type == id)
                {
                    return BufList[i].begintime;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Ore yield of the main island: the first part of the "Yield" setting, plus the second
    /// CollectValue field of buildings with template 1 and 2 at their current levels, plus a
    /// percent bonus in units of 1/10000.
    /// </summary>
    public static int GetOreProduct(long islandId, int type = 1)
    {
        string[] temps = GameLocalData.GetSettingDBByParam("Yield").Value.Split('|');
        int basenum = int.Parse(temps[0]);


        // The buildings are always read from the main island, whatever islandId is passed. Only
        // the buff lookup receives islandId.
        BuildingInfo info1 = GetBuildingInfoByTid(IslandList[MainLandIndex].id, 1);
        if (info1 != null)
        {
            string[] tempsA = GameLocalData.GetBuildingDBByBIDLv(info1.tmpId, info1.level).CollectValue.Split('|');
            basenum += int.Parse(tempsA[1]);
        }

        info1 = GetBuildingInfoByTid(IslandList[MainLandIndex].id, 2);
        if (info1 != null)
        {
            string[] tempsA = GameLocalData.GetBuildingDBByBIDLv(info1.tmpId, info1.level).CollectValue.Split('|');
            basenum += int.Parse(tempsA[1]);
        }

        // type 1 counts permanent OrePro buffs only; any other type also counts running timed
        // buffs.
        int value = 0;
        if (type == 1)
        {
            value = GetBuff1ByID(islandId, (int)GameLocalData.BUFFTYPE.OrePro);
        }
        else
        {
            value = GetBuff2ByID(islandId, (int)GameLocalData.BUFFTYPE.OrePro);
        }

        // Example: base 1000 + 200 + 300 = 1500 with a bonus value of 1500 gives 1500 + floor(1500
        // * 0.15) = 1725.
        return basenum + (int)Mathf.FloorToInt(basenum * (value / 10000f));
    }

    /// <summary>
    /// Gas version of GetOreProduct: uses the second "Yield" part, buildings 3 and 4, and GasPro
    /// buffs.
    /// </summary>
    public static int GetGasProduct(long islandId, int type = 1)
    {
        string[] temps = GameLocalData.GetSettingDBByParam("Yield").Value.Split('|');
        int basenum = int.Parse(temps[1]);

        BuildingInfo info1 = GetBuildingInfoByTid(IslandList[MainLandIndex].id, 3);
        if (info1 != null)
        {
            string[] tempsA = GameLocalData.GetBuildingDBByBIDLv(info1.tmpId, info1.level).CollectValue.Split('|');
            basenum += int.Parse(tempsA[1]);
        }

        info1 = GetBuildingInfoByTid(IslandList[MainLandIndex].id, 4);
        if (info1 != null)
        {
            string[] tempsA = GameLocalData.GetBuildingDBByBIDLv(info1.tmpId, info1.level).CollectValue.Split('|');
            basenum += int.Parse(tempsA[1]);
        }

        int value = 0;
        if (type == 1)
        {
            value = GetBuff1ByID(islandId, (int)GameLocalData.BUFFTYPE.GasPro);
        }
        else
        {
            value = GetBuff2ByID(islandId, (int)GameLocalData.BUFFTYPE.GasPro);
        }

        return basenum + (int)Mathf.FloorToInt(basenum * (value / 10000f));
    }

    /// <summary>
    /// Oil version of GetOreProduct: uses the third "Yield" part, buildings 5 and 6, and OilPro
    /// buffs.
    /// </summary>
    public static int GetOilProduct(long islandId, int type = 1)
    {
        string[] temps = GameLocalData.GetSettingDBByParam("Yield").Value.Split('|');
        int basenum = int.Parse(temps[2]);
        BuildingInfo info1 = GetBuildingInfoByTid(IslandList[MainLandIndex].id, 5);
        if (info1 != null)
        {
            string[] tempsA = GameLocalData.GetBuildingDBByBIDLv(info1.tmpId, info1.level).CollectValue.Split('|');
            basenum += int.Parse(tempsA[1]);
        }

        info1 = GetBuildingInfoByTid(IslandList[MainLandIndex].id, 6);
        if (info1 != null)
        {
            string[] tempsA = GameLocalData.GetBuildingDBByBIDLv(info1.tmpId, info1.level).CollectValue.Split('|');
            basenum += int.Parse(tempsA[1]);
        }

        int value = 0;
        if (type == 1)
        {

            value = GetBuff1ByID(islandId, (int)GameLocalData.BUFFTYPE.OilPro);
        }
        else
        {
            value = GetBuff2ByID(islandId, (int)GameLocalData.BUFFTYPE.OilPro);
        }

        return basenum + (int)Mathf.FloorToInt(basenum * (value / 10000f));
    }

    /// <summary>
    /// Population gained per hour, worked out from the main island's worker cap and the
    /// "PopRecover" setting.
    /// </summary>
    public static int GetpopProduct(long islandId, int type = 1)
    {
        int value = int.Parse(GameLocalData.GetSettingDBByParam("PopRecover").Value);
        // The expression reduces to 3600 * people / PopRecover. Example: 200 workers and a setting
        // of 60 give 3600 / (1 / (200 / 60)) = 12000.
        int realValue = (int)(3600f / (1f / (GetPeopleAll(IslandList[MainLandIndex].id) * 1f / value * 1f)));
        return realValue;
    }

    /// <summary>
    /// Cash yield from the main island's building with template 22: the second CollectValue field
    /// at its level, or 0 without that building.
    /// </summary>
    public static int GetCashProduct(long islandId)
    {
        BuildingInfo info1 = GetBuildingInfoByTid(IslandList[MainLandIndex].id, 22);
        if (info1 != null)
        {
            string[] tempsA = GameLocalData.GetBuildingDBByBIDLv(info1.tmpId, info1.level).CollectValue.Split('|');
            return int.Parse(tempsA[1]);
        }


        return 0;
    }


    /// <summary>
    /// Space used in an island's warehouse: each stored item's ItemDB Space times its count. A
    /// mainType other than -1 counts only items of that MainType; an island not in IslandList gives
    /// 0.
    /// </summary>
    public static long GetStorage(long islandId,int mainType = -1)
    {
        for (int i = 0; i < IslandList.Count; i++)
        {
            if (islandId == IslandList[i].id)
            {
                int num = 0;

                // The island must have a StorageInfoDic entry once it is found in IslandList.
                for (int j = 0; j < StorageInfoDic[islandId].Count; j++)
                {
                    ItemDB db = GameLocalData.GetItemDBByID(StorageInfoDic[islandId][j].templateId);
					if (mainType == -1 || mainType == db.MainType)
					{
						num += db.Space * StorageInfoDic[islandId][j].count;
					}

                }

                return num;
            }
        }

        return 0;
    }

    /// <summary>
    /// Cash cap: the first part of the "WarehouseSpace" setting plus active WarehouseSpace0 buffs.
    /// </summary>
    public static long GetCashMaxNum(long islandId)
    {
        int all = 0;
        for (int i = 0; i < BufList.Count; i++)
        {
            if (BufList[i].expiredTime == 0 || TimeTools.GetSpanTime(BufList[i].expiredTime) > 0)
            {
                BuffDB db = GameLocalData.GetBuffDBByID(BufList[i].bufId);
                if (db.Type == (int)GameLocalData.BUFFTYPE.WarehouseSpace0)
                {
                    all += db.Value;
                }
            }
        }

        // "WarehouseSpace" parts are read by position: 0 for cash, 1 for ore, 2 for gas, 3 for oil
        // and 4 for the shared item warehouse, as in the sibling methods.
        return int.Parse(GameLocalData.GetSettingDBByParam("WarehouseSpace").Value.Split('|')[0]) + all;
    }

    /// <summary>
    /// Gas cap: part 2 of "WarehouseSpace" plus WarehouseSpace2 buffs.
    /// </summary>
    public static long GetGasMaxNum(long islandId)
    {
        int all = 0;
        for (int i = 0; i < BufList.Count; i++)
        {
            if (BufList[i].expiredTime == 0 || TimeTools.GetSpanTime(BufList[i].expiredTime) > 0)
            {
                BuffDB db = GameLocalData.GetBuffDBByID(BufList[i].bufId);
                if (db.Type == (int)GameLocalData.BUFFTYPE.WarehouseSpace2)
                {
                    all += db.Value;
                }
            }
        }

        return int.Parse(GameLocalData.GetSettingDBByParam("WarehouseSpace").Value.Split('|')[2]) + all;
    }

    /// <summary>
    /// Oil cap: part 3 plus WarehouseSpace3 buffs.
    /// </summary>
    public static long GetOilMaxNum(long islandId)
    {
        int all = 0;
        for (int i = 0; i < BufList.Count; i++)
        {
            if (BufList[i].expiredTime == 0 || TimeTools.GetSpanTime(BufList[i].expiredTime) > 0)
            {
                BuffDB db = GameLocalData.GetBuffDBByID(BufList[i].bufId);
                if (db.Type == (int)GameLocalData.BUFFTYPE.WarehouseSpace3)
                {
                    all += db.Value;
                }
            }
        }

        return int.Parse(GameLocalData.GetSettingDBByParam("WarehouseSpace").Value.Split('|')[3]) + all;
    }

    /// <summary>
    /// Ore cap: part 1 plus WarehouseSpace1 buffs.
    /// </summary>
    public static long GetOreMaxNum(long islandId)
    {
        int all = 0;
        for (int i = 0; i < BufList.Count; i++)
        {
            if (BufList[i].expiredTime == 0 || TimeTools.GetSpanTime(BufList[i].expiredTime) > 0)
            {
                BuffDB db = GameLocalData.GetBuffDBByID(BufList[i].bufId);
                if (db.Type == (int)GameLocalData.BUFFTYPE.WarehouseSpace1)
                {
                    all += db.Value;
                }
            }
        }

        return int.Parse(GameLocalData.GetSettingDBByParam("WarehouseSpace").Value.Split('|')[1]) + all;
    }

    /// <summary>
    /// Item warehouse cap: part 4 of "WarehouseSpace" plus CangkuSpace buffs. GetStorage gives the
    /// space used, and RefreshData compares the two before finishing a part.
    /// </summary>
    public static long GetStorageAll(long islandId)
    {
        int all = 0;
        for (int i = 0; i < BufList.Count; i++)
        {
            if (BufList[i].expiredTime == 0 || TimeTools.GetSpanTime(BufList[i].expiredTime) > 0)
            {
                BuffDB db = GameLocalData.GetBuffDBByID(BufList[i].bufId);
                if (db.Type == (int)GameLocalData.BUFFTYPE.CangkuSpace)
                {
                    all += db.Value;
                }
            }
        }

        return int.Parse(GameLocalData.GetSettingDBByParam("WarehouseSpace").Value.Split('|')[4]) + all;
    }

    /// <summary>
    /// Worker cap: the "WorkingPopulation" setting plus active PeopleMax buffs. GetpopProduct and
    /// GetSaleCnt build on it.
    /// </summary>
    public static int GetPeopleAll(long islandId)
    {
        int all = 0;
        for (int i = 0; i < BufList.Count; i++)
        {
            if (BufList[i].expiredTime == 0 || TimeTools.GetSpanTime(BufList[i].expiredTime) > 0)
            {
                BuffDB db = GameLocalData.GetBuffDBByID(BufList[i].bufId);
                if (db.Type == (int)GameLocalData.BUFFTYPE.PeopleMax)
                {
                    all += db.Value;
                }
            }
        }

        return int.Parse(GameLocalData.GetSettingDBByParam("WorkingPopulation").Value) + all;
    }

    /// <summary>
    /// Build space in use on an island: each building's Space at its current level, plus each
    /// defensive building's level-1 Space times its count. Both dictionaries need an entry for iid.
    /// </summary>
    public static int GetBuildSpace(long iid)
    {
        int space = 0;
        for (int i = 0; i < BuildingList[iid].Count; i++)
        {
            BuildingDB db = GameLocalData.GetBuildingDBByBIDLv(BuildingList[iid][i].tmpId, BuildingList[iid][i].level);
            if (db != null)
            {
                space += db.Space;
            }
        }

        // Defensive buildings always use the level-1 row, so their space depends only on count.
        for (int j = 0; j < FangyuBuildingInfoDic[iid].Count; j++)
        {
            BuildingDB db = GameLocalData.GetBuildingDBByBIDLv(FangyuBuildingInfoDic[iid][j].tmpId, 1);
            if (db != null)
            {
                space += db.Space * (int)FangyuBuildingInfoDic[iid][j].count;
            }
        }

        return space;
    }

    /// <summary>
    /// Total build space. For the main island (type 1) it is the "BuildingSpace" setting plus
    /// BuildSpace buffs. Other islands get their own area less the pre difference from the main
    /// island, with no buffs.
    /// </summary>
    public static int GetBuildSpaceAll(long iid)
    {
		int all = 0;

		for (int i = 0; i < BufList.Count; i++)
		{
			if (BufList[i].expiredTime == 0 || TimeTools.GetSpanTime(BufList[i].expiredTime) > 0)
			{
				BuffDB db = GameLocalData.GetBuffDBByID(BufList[i].bufId);
				if (db.Type == (int)GameLocalData.BUFFTYPE.BuildSpace)
				{
					all += db.Value;
				}
			}
		}

        // Returns 0 when iid is not in the island list.
        for (int i = 0; i < instance.islandList.Count; i++)
        {
            if (instance.islandList[i].id == iid)
            {
                if (instance.islandList[i].type == 1)
                {
                    return int.Parse(GameLocalData.GetSettingDBByParam("BuildingSpace").Value) + all;
                }
                else
                {
                    for (int j = 0; j < instance.islandList.Count; j++)
                    {
                        if (instance.islandList[j].type == 1)
                        {
                            // Example: area 100, main island pre 30, this island pre 10 gives 100
                            // - (30 - 10) = 80. A tpId different from the main island's halves
                            // that to 40 by integer division.
                            int she = instance.islandList[i].area - (instance.islandList[j].pre - instance.islandList[i].pre);
                            //加入行星类型对建筑面积的影响
                            if(instance.islandList[j].tpId != instance.islandList[i].tpId)
                            {
                                she = she /2;
                            }
                            return she;
                        }
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Dock space in use: each idle ship's Space times its count, plus the "TeamSpace" setting once
    /// for every team on the island.
    /// </summary>
    public static int GetDockyard(long islandId)
    {
        int dock = 0;
        for (int i = 0; i < SpaceShipDic[islandId].Count; i++)
        {
            UnitsDB db = GameLocalData.GetUnitsDBByID(SpaceShipDic[islandId][i].templateId);
            if (db != null)
            {
                dock += (db.Space * SpaceShipDic[islandId][i].count);
            }
        }

        for (int i = 0; i < TeamDic[islandId].Count; i++)
        {
            // The setting is parsed again for each team, so changing it changes the cost of every
            // team equally.
            dock += int.Parse(GameLocalData.GetSettingDBByParam("TeamSpace").Value);
        }

        return dock;
    }

    /// <summary>
    /// Dock capacity: "DockSpacePlayer" raised by ChuanwuSpace flat buffs and AddChuanwuSpacePer
    /// percent buffs, always on the mother island.
    /// </summary>
    public static int GetPlayerDockyardAll(long islandId)
    {
        long all = long.Parse(GameLocalData.GetSettingDBByParam("DockSpacePlayer").Value);
        List<GameLocalData.BUFFTYPE> typeList = new List<GameLocalData.BUFFTYPE>();
        typeList.Add(GameLocalData.BUFFTYPE.ChuanwuSpace);
        typeList.Add(GameLocalData.BUFFTYPE.AddChuanwuSpacePer);
        // The list overload with its default ctype 1 counts buffs whose Ctype is 0 or 1. Example:
        // 1000 + 200 flat with a 1000 percent buff gives floor(1200 * 1.1) = 1320.
        return (int)GetTrueNumByBuff(all, typeList, GetMotherIslandID(), true);
        
    }

    /// <summary>
    /// Creates a blank instance, discarding all earlier data. IsLogin and the UI stack are static
    /// and are left as they are.
    /// </summary>
    public static void ResetPlayerInfo()
    {
        instance = new PlayerData();
    }

    /// <summary>
    /// Creates the instance on first use and stores info. Userid, Roleid and Name are then served
    /// from info.
    /// </summary>
    public static void InitPlayerDate(string userid, long roleid, string name, RoleInfo info)
    {
        if (instance == null)
        {
            instance = new PlayerData();
        }

        // A later call keeps every other list and dictionary and swaps only the role record.
        instance.roleInfo = info;
	}

    /// <summary>
    /// Stores the caller's list object. Every buff-based calculation here reads it, so it should be
    /// set before those methods run.
    /// </summary>
    public static void InitPlayerBuf(List<BufferInfo> bufList)
    {
        instance.bufList = bufList;
    }

    /// <summary>
    /// Ascending order by templateId for List.Sort.
    /// </summary>
    public static int sortItemList(ItemInfo a, ItemInfo b)
    {
        if (a.templateId > b.templateId)
        {
            return 1;
        }
        else if (a.templateId == b.templateId)
        {
            return 0;
        }
        else
        {
            return -1;
        }
    }

    //增加结构体，在使用，补充，删除物品时修改
    public static void InitBagInfoList(List<ItemInfo> itemList)
    {
        // The caller's list is stored and sorted in place, so the caller sees the new order.
        instance.itemList = itemList;
        instance.itemList.Sort(sortItemList);
    }

    /// <summary>
    /// Merges by templateId: every entry with the same template gets the incoming count added. Only
    /// when none matches is the item appended and the bag re-sorted.
    /// </summary>
    public static void AddBagInfo(ItemInfo itemList)
    {
        bool b = false;
        for (int i = 0; i < instance.itemList.Count; i++)
        {
            // There is no break, so if several entries share a templateId, each one receives the
            // added count.
            if (instance.itemList[i].templateId == itemList.templateId)
            {
                instance.itemList[i].count += itemList.count;
                b = true;
            }
        }

        if (!b)
        {
            instance.itemList.Add(itemList);
            instance.itemList.Sort(sortItemList);
        }
    }

    /// <summary>
    /// Applies a batch by itemId rather than templateId. A matching entry's count is overwritten,
    /// not increased, and unknown items are appended before the whole bag is re-sorted.
    /// </summary>
    public static void AddBagInfoList(List<ItemInfo> itemList)
    {
        List<ItemInfo> tmplist = new List<ItemInfo>();
        for (int i = 0; i < itemList.Count; i++)
        {
            bool flag = true;
            for (int j = 0; j < instance.itemList.Count; j++)
            {
                // Each incoming item is compared with every bag entry, so a batch of n items
                // against a bag of m costs n * m comparisons.
                if (itemList[i].itemId == instance.itemList[j].itemId)
                {
                    instance.itemList[j].count = itemList[i].count;
                    flag = false;
                }
            }

            if (flag)
            {
                tmplist.Add(itemList[i]);
            }
        }

        // Items are appended only after the scan, so an incoming item is never compared with
        // another item from the same batch.
        instance.itemList.AddRange(tmplist);
        instance.itemList.Sort(sortItemList);
    }

    /// <summary>
    /// Replaces whole entries matched by itemId in place. Items not already in the bag are ignored,
    /// and the bag is not re-sorted.
    /// </summary>
    public static void UpdateBagInfoList(List<ItemInfo> itemList)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            for (int j = 0; j < instance.itemList.Count; j++)
            {
                if (instance.itemList[j].itemId == itemList[i].itemId)
                {
                    instance.itemList[j] = itemList[i];
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Builds a new list without any entry whose itemId appears in itemList. A list obtained
    /// earlier from ItemList still holds the removed entries.
    /// </summary>
    public static void DelBagInfoList(List<ItemInfo> itemList)
    {
        List<ItemInfo> tmplist = new List<ItemInfo>();
        for (int i = 0; i < instance.itemList.Count; i++)
        {
            bool flag = true;
            for (int j = 0; j < itemList.Count; j++)
            {
                if (instance.itemList[i].itemId == itemList[j].itemId)
                {
                    flag = false;
                    break;
                }
            }

            if (flag)
            {
                tmplist.Add(instance.itemList[i]);
            }
        }
        // Survivors keep their relative order, so the templateId sort from earlier calls is
        // preserved.
        instance.itemList = tmplist;
    }

    /// <summary>
    /// Total count over every bag entry with this template id; 0 when none.
    /// </summary>
    public static int GetItemInfoCnt(int id)
    {
        int cnt = 0;
        for (int i = 0; i < instance.itemList.Count; i++)
        {
            if (instance.itemList[i].templateId == id)
            {
                //返回的数量，single item可能会大于0
                cnt += instance.itemList[i].count;
            }
        }

        return cnt;
    }
    //单一物品列表，类似锐石
    public static ItemInfo GetItemInfo(int id)
    {
        // The int overload matches templateId, while the long overload below matches itemId. An
        // int argument selects this one, so ids must be passed with the intended type.
        for (int i = 0; i < instance.itemList.Count; i++)
        {
            if (instance.itemList[i].templateId == id)
            {
                return instance.itemList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Lookup by the unique itemId; returns null when absent.
    /// </summary>
    public static ItemInfo GetItemInfo(long id)
    {
        for (int i = 0; i < instance.itemList.Count; i++)
        {
            if (instance.itemList[i].itemId == id)
            {
                return instance.itemList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Ascending order by island type for List.Sort. That sort is not stable, so islands of equal
    /// type can change places.
    /// </summary>
    public static int SortIsland(IslandInfo a, IslandInfo b)
    {
        if (a.type > b.type)
        {
            return 1;
        }
        else if (a.type == b.type)
        {
            return 0;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Stores and sorts the caller's list. mainLandIndex is not recomputed here.
    /// </summary>
    public static void InitPlayerIsLand(List<IslandInfo> islandList)
    {
        instance.islandList = islandList;
        instance.islandList.Sort(SortIsland);
    }

    //后期考虑占领遗迹完整过程
    public static void AddPlayerIsland(IslandInfo iinfo)
    {
        // Appends and re-sorts, which can shift the main island's index; ResetIslandIndex
        // recomputes it.
        instance.islandList.Add(iinfo);
        instance.islandList.Sort(SortIsland);
    }

    public static void InitFactoryProductDic(List<DuiLieInfo> duilieList)
    {
        instance.factoryProductList = duilieList;
    }

    /// <summary>
    /// Adds num to the first queue of the given type. An unknown type changes nothing, and a
    /// negative num lowers the count.
    /// </summary>
    public static void AddFactoryProductDic(int type, int num)
    {
        for (int i = 0; i < instance.factoryProductList.Count; i++)
        {
            if (instance.factoryProductList[i].type == type)
            {
                instance.factoryProductList[i].count += num;
                break;
            }
        }
    }

    public static DuiLieInfo GetFactoryProduct(int type)
    {
        for (int i = 0; i < instance.factoryProductList.Count; i++)
        {
            if (instance.factoryProductList[i].type == type)
            {
                return instance.factoryProductList[i];
            }
        }

        return null;
    }

    //需求系统
    public static void InitScienceInfoDic(long islandID, List<ScienceInfo> scList)
    {
        // Adds or replaces an island's research list with the caller's list object.
        if (instance.scienceInfoDic.ContainsKey(islandID))
        {
            instance.scienceInfoDic[islandID] = scList;
        }
        else
        {
            instance.scienceInfoDic.Add(islandID, scList);
        }
    }

    /// <summary>
    /// Finds a research entry by record id on one island. Logs an error and returns null when the
    /// island has no list.
    /// </summary>
    public static ScienceInfo GetScienceInfo(long islandID, long id)
    {
        if (instance.scienceInfoDic.ContainsKey(islandID))
        {
            for (int i = 0; i < instance.scienceInfoDic[islandID].Count; i++)
            {
                if (instance.scienceInfoDic[islandID][i].id == id)
                {
                    return instance.scienceInfoDic[islandID][i];
                }
            }
        }
        else
        {
            UnityEngine.Debug.LogError("GetScienceInfo err");
        }

        return null;
    }

    /// <summary>
    /// Same lookup by template id; the first match wins.
    /// </summary>
    public static ScienceInfo GetScienceInfoByTid(long islandID, int tid)
    {
        if (instance.scienceInfoDic.ContainsKey(islandID))
        {
            for (int i = 0; i < instance.scienceInfoDic[islandID].Count; i++)
            {
                if (instance.scienceInfoDic[islandID][i].tmpId == tid)
                {
                    return instance.scienceInfoDic[islandID][i];
                }
            }
        }
        else
        {
            UnityEngine.Debug.LogError("GetScienceInfo err");
        }

        return null;
    }
    /// <summary>
    /// 新增加科技
    /// </summary>
    public static void AddScienceInfo(long islandID, ScienceInfo info)
    {
        // Appends only when the island already has a list; otherwise it just logs an error, so
        // InitScienceInfoDic has to run first.
        if (instance.scienceInfoDic.ContainsKey(islandID))
        {
            instance.scienceInfoDic[islandID].Add(info);
        }
        else
        {
            UnityEngine.Debug.LogError("AddScienceInfo err");
        }
    }

    /// <summary>
    /// Orders stored items by their recipe's SecondaryType, then by Sequence. Both recipes are
    /// looked up on every comparison, and a template with no PartRecipeDB row throws
    /// NullReferenceException here.
    /// </summary>
    public static int SortStorageInfo(StorageInfo a, StorageInfo b)
    {
        PartRecipeDB adb = GameLocalData.GetPartRecipeDBByTID(a.templateId);
        PartRecipeDB bdb = GameLocalData.GetPartRecipeDBByTID(b.templateId);

        // Example: (SecondaryType 1, Sequence 5) sorts before (2, 1), and (2, 1) sorts before (2,
        // 3).
        if (adb.SecondaryType > bdb.SecondaryType)
        {
            return 1;
        }
        else if (adb.SecondaryType == bdb.SecondaryType)
        {
            if (adb.Sequence > bdb.Sequence)
            {
                return 1;
            }
            else if (adb.Sequence == bdb.Sequence)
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

    /// <summary>
    /// Adds or replaces the island's warehouse list, then sorts the stored list, which is the
    /// caller's object.
    /// </summary>
    public static void InitStorageInfoDic(long islandID, List<StorageInfo> siList)
    {
        if (instance.storageInfoDic.ContainsKey(islandID))
        {
            instance.storageInfoDic[islandID] = siList;
        }
        else
        {
            instance.storageInfoDic.Add(islandID, siList);
        }

        instance.storageInfoDic[islandID].Sort(SortStorageInfo);
    }

    /// <summary>
    /// Appends the new entries, or stores the caller's list for an unseen island, then re-sorts the
    /// whole list.
    /// </summary>
    public static void AddStorageInfo(long islandID, List<StorageInfo> siList)
    {
        if (instance.storageInfoDic.ContainsKey(islandID))
        {
            instance.storageInfoDic[islandID].AddRange(siList);
        }
        else
        {
            instance.storageInfoDic.Add(islandID, siList);   
        }

        instance.storageInfoDic[islandID].Sort(SortStorageInfo);
    }

    /// <summary>
    /// Replaces entries matched by itemId in place; new items are not added and the list is not
    /// re-sorted.
    /// </summary>
    public static void UpdateStorageInfo(long islandID, List<StorageInfo> siList)
    {
        if (instance.storageInfoDic.ContainsKey(islandID))
        {

            for (int i = 0; i < siList.Count; i++)
            {
                for (int j = 0; j < instance.storageInfoDic[islandID].Count; j++)
                {
                    if (siList[i].itemId == instance.storageInfoDic[islandID][j].itemId)
                    {
                        instance.storageInfoDic[islandID][j] = siList[i];
                        break;
                    }
                }
            }
        }
        else
        {
            UnityEngine.Debug.LogError("UpdateStorageInfo");
        }
    }

    /// <summary>
    /// Rebuilds the island's list without any entry whose itemId is in siList. Logs an error if the
    /// island has none.
    /// </summary>
    public static void DelStorageInfo(long islandID, List<StorageInfo> siList)
    {
        if (instance.storageInfoDic.ContainsKey(islandID))
        {
            List<StorageInfo> tmplist = new List<StorageInfo>();
            for (int i = 0; i < instance.storageInfoDic[islandID].Count; i++)
            {
                bool flag = true;
                for (int j = 0; j < siList.Count; j++)
                {
                    if (siList[j].itemId == instance.storageInfoDic[islandID][i].itemId)
                    {
                        flag = false;
                        break;
                    }
                }

                if (flag)
                {
                    tmplist.Add(instance.storageInfoDic[islandID][i]);
                }
            }

            instance.storageInfoDic[islandID] = tmplist;
        }
        else
        {
            UnityEngine.Debug.LogError("DelStorageInfo");
        }
    }

    /// <summary>
    /// Count of the first entry with this template id, or 0 when none is found or the island is
    /// unknown.
    /// </summary>
    public static int GetStorageInfoCnt(long islandID, int tid)
    {
        if (instance.storageInfoDic.ContainsKey(islandID))
        {
            for (int i = 0; i < instance.storageInfoDic[islandID].Count; i++)
            {
                if (instance.storageInfoDic[islandID][i].templateId == tid)
                {
                    return instance.storageInfoDic[islandID][i].count;
                }
            }
        }
        else
        {
            UnityEngine.Debug.LogError("GetStorageInfo err");
        }

        return 0;
    }

    public static StorageInfo GetStorageInfo(long islandID, int tid)
    {
        if (instance.storageInfoDic.ContainsKey(islandID))
        {
            for (int i = 0; i < instance.storageInfoDic[islandID].Count; i++)
            {
                if (instance.storageInfoDic[islandID][i].templateId == tid)
                {
                    return instance.storageInfoDic[islandID][i];
                }
            }
        }
        else
        {
            UnityEngine.Debug.LogError("GetStorageInfo err");
        }

        return null;
    }

    /// <summary>
    /// Orders ships by their recipe's Sequence alone; ships with equal Sequence may change places,
    /// since the sort is not stable.
    /// </summary>
    public static int SortSpaceShipInfo(SpaceShipInfo a, SpaceShipInfo b)
    {
        PartRecipeDB adb = GameLocalData.GetPartRecipeDBByTID(a.templateId);
        PartRecipeDB bdb = GameLocalData.GetPartRecipeDBByTID(b.templateId);

		if (adb.Sequence > bdb.Sequence)
        {
            return 1;
        }
        else if (adb.Sequence == bdb.Sequence)
        {
            return 0;
        }
        else
        {
            return -1;
        }
    }
    //战船
    //技术
    public static void InitSpaceShipInfoDic(long islandID, List<SpaceShipInfo> ssList)
    {
        // Adds or replaces the island's ship list and sorts it in place.
        if (instance.spaceShipDic.ContainsKey(islandID))
        {
            instance.spaceShipDic[islandID] = ssList;
        }
        else
        {
            instance.spaceShipDic.Add(islandID, ssList);
        }

        instance.spaceShipDic[islandID].Sort(SortSpaceShipInfo);
    }

    /// <summary>
    /// Appends new ship records, or stores the caller's list for an unseen island, then re-sorts.
    /// </summary>
    public static void AddSpaceShipInfoDic(long islandID, List<SpaceShipInfo> ssList)
    {
        if (instance.spaceShipDic.ContainsKey(islandID))
        {
            instance.spaceShipDic[islandID].AddRange(ssList);
        }
        else
        {
            instance.spaceShipDic.Add(islandID, ssList);
        }

        instance.spaceShipDic[islandID].Sort(SortSpaceShipInfo);
    }

    /// <summary>
    /// Replaces ship entries matched by feichuanId; unknown ones are dropped.
    /// </summary>
    public static void UpdateSpaceShipInfoDic(long islandID, List<SpaceShipInfo> ssList)
    {
        if (instance.spaceShipDic.ContainsKey(islandID))
        {
            for (int i = 0; i < ssList.Count; i++)
            {
                for (int j = 0; j < instance.spaceShipDic[islandID].Count; j++)
                {
                    if (ssList[i].feichuanId == instance.spaceShipDic[islandID][j].feichuanId)
                    {
                        instance.spaceShipDic[islandID][j] = ssList[i];
                        break;
                    }
                }
            }
        }
        else
        {
            UnityEngine.Debug.LogError("UpdateSpaceShipInfoDic");
        }
    }

    /// <summary>
    /// Rebuilds the island's ship list without any entry whose feichuanId is in ssList.
    /// </summary>
    public static void DelSpaceShipInfoDic(long islandID, List<SpaceShipInfo> ssList)
    {
        if (instance.spaceShipDic.ContainsKey(islandID))
        {
            List<SpaceShipInfo> tmplist = new List<SpaceShipInfo>();
            for (int i = 0; i < instance.spaceShipDic[islandID].Count; i++)
            {
                bool flag = true;

                for (int j = 0; j < ssList.Count; j++)
                {
                    if (ssList[j].feichuanId == instance.spaceShipDic[islandID][i].feichuanId)
                    {
                        flag = false;
                        break;
                    }
                }

                if (flag)
                {
                    tmplist.Add(instance.spaceShipDic[islandID][i]);
                }
            }

            instance.spaceShipDic[islandID] = tmplist;
        }
        else
        {
            UnityEngine.Debug.LogError("UpdateSpaceShipInfoDic");
        }
    }

    /// <summary>
    /// Count of the first ship entry with this template id; 0 when absent.
    /// </summary>
    public static int GetSpaceShipInfoCnt(long islandID, int tid)
    {
        if (instance.spaceShipDic.ContainsKey(islandID))
        {
            for (int i = 0; i < instance.spaceShipDic[islandID].Count; i++)
            {
                if (tid == instance.spaceShipDic[islandID][i].templateId)
                {
                    return instance.spaceShipDic[islandID][i].count;
                }
            }
        }
        else
        {
            UnityEngine.Debug.LogError("UpdateSpaceShipInfoDic");
        }
        
        return 0;
    }

    public static SpaceShipInfo GetSpaceShipInfo(long islandID, int tid)
    {
        if (instance.spaceShipDic.ContainsKey(islandID))
        {
            for (int i = 0; i < instance.spaceShipDic[islandID].Count; i++)
            {
                if (tid == instance.spaceShipDic[islandID][i].templateId)
                {
                    return instance.spaceShipDic[islandID][i];
                }
            }
        }
        else
        {
            UnityEngine.Debug.LogError("UpdateSpaceShipInfoDic");
        }
        return null;
    }

    /// <summary>
    /// Replaces an island's team list and its Xiefang list in one call. Both are stored as the
    /// caller's objects.
    /// </summary>
    public static void InitTeamList(long islandID, List<TeamInfo> teamList, List<XiefangInfo> teamList2)
    {
        if (instance.teamDic.ContainsKey(islandID))
        {
            instance.teamDic[islandID] = teamList;
        }
        else
        {
            instance.teamDic.Add(islandID, teamList);
        }
        if (instance.xiefangTeamDic.ContainsKey(islandID))
        {
            instance.xiefangTeamDic[islandID] = teamList2;
        }
        else
        {
            instance.xiefangTeamDic.Add(islandID, teamList2);
        }
    }

    /// <summary>
    /// Finds an Xiefang team by id on one island; logs an error and returns null when the island
    /// has no list.
    /// </summary>
    public static XiefangInfo GetXiefangTeam(long islandID, long id)
    {
        if (instance.xiefangTeamDic.ContainsKey(islandID))
        {
            for (int i = 0; i < instance.xiefangTeamDic[islandID].Count; i++)
            {
                if (instance.xiefangTeamDic[islandID][i].id == id)
                {
                    return instance.xiefangTeamDic[islandID][i];
                }
            }
        }
        else
        {
            UnityEngine.Debug.LogError("have not this helper team");
        }

        return null;
    }

    /// <summary>
    /// Moves a team to another island under a new id and sets its status to 1, creating the target
    /// list when needed. Nothing happens if the team is not found on islandID.
    /// </summary>
    public static void ChangeTeamID(long islandID, long newIslandid, long teamid, long newid)
    {
        if (instance.teamDic.ContainsKey(islandID))
        {
            for (int i = 0; i < instance.teamDic[islandID].Count; i++)
            {
                if (instance.teamDic[islandID][i].id == teamid)
                {
                    instance.teamDic[islandID][i].id = newid;
                    instance.teamDic[islandID][i].status = 1;
                    // The team object itself is moved, not copied, so references held elsewhere
                    // see the new id and status.
                    if (instance.teamDic.ContainsKey(newIslandid))
                    {
                        instance.teamDic[newIslandid].Add(instance.teamDic[islandID][i]);
                    }
                    else
                    {
                        instance.teamDic.Add(newIslandid, new List<TeamInfo>() { instance.teamDic[islandID][i] });
                    }

                    // Removing at i is done after the add, so when the target is the same island
                    // the team ends up at the end of its own list.
                    instance.teamDic[islandID].RemoveAt(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Searches every island's teams for teamID and returns the island id, or 0 when the team is
    /// not found.
    /// </summary>
    public static long GetTeamIsland(long teamID)
    {
        // The keys are copied first so the dictionary is only read through its indexer while
        // searching.
        List<long> tids = new List<long>(instance.teamDic.Keys);
        for (int i = 0; i < tids.Count; i++)
        {
            for (int j = 0; j < instance.teamDic[tids[i]].Count; j++)
            {
                if (instance.teamDic[tids[i]][j].id == teamID)
                {
                    return tids[i];
                }
            }
        }

        return 0;
    }
    /// <summary>
    /// 功勋查看时使用
    /// </summary>
    /// <param name="cpid"></param>
    /// <returns></returns>
    public static long GetTeamIDByCaptain(long cpid)
    {
        // Returns the id of the first team led by this captain, or 0 when none is found.
        List<long> tids = new List<long>(TeamDic.Keys);
        long teamid=0;

        for (int i = 0; i < tids.Count; i++)
        {
            for (int j = 0; j < TeamDic[tids[i]].Count; j++)
            {
                if (TeamDic[tids[i]][j].leaderId == cpid)
                {
                    teamid = TeamDic[tids[i]][j].id;
                    break;
                }
            }

            // This check ends the search over islands once a team has been found; the break above
            // only leaves the inner loop.
            if (teamid > 0)
            {
                break;
            }
        }

        return teamid;
    }

    /// <summary>
    /// Searches all islands for a team by id; the overload below searches a single island.
    /// </summary>
    public static TeamInfo GetTeamInfo(long teamID)
    {
        List<long> tids = new List<long>(instance.teamDic.Keys);
        for (int i = 0; i < tids.Count; i++)
        {
            for (int j = 0; j < instance.teamDic[tids[i]].Count; j++)
            {
                if (instance.teamDic[tids[i]][j].id == teamID)
                {
                    return instance.teamDic[tids[i]][j];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns null when the island has no list or the team is not on it.
    /// </summary>
    public static TeamInfo GetTeamInfo(long islandID, long teamID)
    {
        if (instance.teamDic.ContainsKey(islandID))
        {

            for (int j = 0; j < instance.teamDic[islandID].Count; j++)
            {
                if (instance.teamDic[islandID][j].id == teamID)
                {
                    return instance.teamDic[islandID][j];
                }
            }

        }
        return null;
    }

    /// <summary>
    /// Appends a team, creating the island's list on first use.
    /// </summary>
    public static void AddTeam(long islandID, TeamInfo info)
    {
        if (instance.teamDic.ContainsKey(islandID))
        {
            instance.teamDic[islandID].Add(info);
        }
        else
        {
            instance.teamDic.Add(islandID, new List<TeamInfo>() { info });
        }

    }

    /// <summary>
    /// Appends an Xiefang team, creating the island's list on first use.
    /// </summary>
    public static void AddXiefangTeam(long islandID, XiefangInfo info)
    {
        if (instance.xiefangTeamDic.ContainsKey(islandID))
        {
            instance.xiefangTeamDic[islandID].Add(info);
        }
        else
        {
            instance.xiefangTeamDic.Add(islandID, new List<XiefangInfo>(){ info });
        }
    }

    /// <summary>
    /// Removes a team and sets its leader's teamId to 0 so the captain shows as free.
    /// </summary>
    public static void DelTeam(long islandID, long teamid)
    {
        if (instance.teamDic.ContainsKey(islandID))
        {
            for (int j = 0; j < instance.teamDic[islandID].Count; j++)
            {
                if (instance.teamDic[islandID][j].id == teamid)
                {
                    // GetCaptain's result is used without a null check, so a leader id missing
                    // from captainList throws NullReferenceException here.
                    if (instance.teamDic[islandID][j].leaderId > 0)
                    {
                        Captain cp = GetCaptain(instance.teamDic[islandID][j].leaderId);
                        cp.teamId = 0;
                    }
                    instance.teamDic[islandID].RemoveAt(j);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Removes the first Xiefang team with this id; unknown islands or ids are ignored.
    /// </summary>
    public static void DelXiefangTeam(long islandID, long teamid)
    {
        if (instance.xiefangTeamDic.ContainsKey(islandID))
        {
            for (int i = 0; i < instance.xiefangTeamDic[islandID].Count; i++)
            {
                if (instance.xiefangTeamDic[islandID][i].id == teamid)
                {
                    instance.xiefangTeamDic[islandID].RemoveAt(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Overwrites a team's movement fields with the given status, times and coordinates. It then
    /// updates the map point at (x, y), the team's target, according to the new status.
    /// </summary>
    public static void ChangeTeamStatus(long islandID, long teamid, int status, int action, long beginTime, long time,
        int x, int y, int arriveX, int arriveY, int departX, int departY, string roleName, int taskid, long lineid)
    {
        if (instance.teamDic.ContainsKey(islandID))
        {
            for (int i = 0; i < instance.teamDic[islandID].Count; i++)
            {
                if (instance.teamDic[islandID][i].id == teamid)
                {
                    instance.teamDic[islandID][i].status = status;
                    instance.teamDic[islandID][i].action = action;
                    instance.teamDic[islandID][i].startTime = beginTime;
                    instance.teamDic[islandID][i].endTime = time;
                    instance.teamDic[islandID][i].x = x;
                    instance.teamDic[islandID][i].y = y;
                    instance.teamDic[islandID][i].departX = departX;
                    instance.teamDic[islandID][i].departY = departY;
                    instance.teamDic[islandID][i].arrX = arriveX;
                    instance.teamDic[islandID][i].arrY = arriveY;
                    instance.teamDic[islandID][i].xiefangName = roleName;
                    instance.teamDic[islandID][i].taskID = taskid;
                    instance.teamDic[islandID][i].lineid = lineid;

                    // Only the first map point at (x, y) is updated. If none exists, only the team
                    // fields change.
                    for (int j = 0; j < instance.mapInfoList.Count; j++)
                    {
                        if (instance.mapInfoList[j].x == x && instance.mapInfoList[j].y == y)
                        {
                            // Status 3 marks the point as held by this player, status 4 clears the
                            // holder, and any other status only plays the departure sound when the
                            // expedition screen is open.
                            if (status == 3)
                            {
                                if (instance.mapInfoList[j].rInfo != null)
                                {
                                    instance.mapInfoList[j].rInfo.roleId = Roleid;
                                }
                            }
                            else if (status == 4)
                            {
                                if (instance.mapInfoList[j].rInfo != null)
                                {
                                    instance.mapInfoList[j].rInfo.roleId = 0;
                                }
                            }
                            else
                            {
                                if (UIFactory.FindUI<UI_ExpeditionMain>() != null)
                                {
                                    UITool.PlaySound("m_setoff", 0);
                                }
                                //具体explore类型操作动画在Expedition部分处理
                            }

                            break;
                        }
                    }
                    break;
                }
            }
        }
        else
        {
            UnityEngine.Debug.LogError("ChangeTeamStatus");
        }
    }



    /// <summary>
    /// Finds a map point by coordinates; the int overload below matches templateId instead.
    /// </summary>
    public static MapInfo GetMapInfo(int x, int y)
    {
        for (int i = 0; i < instance.mapInfoList.Count; i++)
        {
            if (instance.mapInfoList[i].x == x && instance.mapInfoList[i].y == y)
            {
                return instance.mapInfoList[i];
            }
        }

        return null;

    }

    /// <summary>
    /// Returns the first point with this template id, or null.
    /// </summary>
    public static MapInfo GetMapInfo(int cid)
    {
        for (int i = 0; i < instance.mapInfoList.Count; i++)
        {
            if (instance.mapInfoList[i].templateId == cid)
            {
                return instance.mapInfoList[i];
            }
        }

        return null;
    }


    /// <summary>
    /// Safe to call with no instance. It replaces every point at (x, y) and does nothing if none
    /// exists, since new points are not added.
    /// </summary>
    public static void SetMapInfo(int x, int y, MapInfo map)
    {
        if (instance == null)
        {
            return;
        }

        for (int i = 0; i < instance.mapInfoList.Count; i++)
        {
            if (instance.mapInfoList[i].x == x && instance.mapInfoList[i].y == y)
            {
                instance.mapInfoList[i] = map;
            }
        }
    }

    /// <summary>
    /// Empties the island's queue list but keeps the key. InitProductList then appends the fresh
    /// queues one by one.
    /// </summary>
    public static void ResetProductList(long islandID)
    {
        if (instance.productListDic.ContainsKey(islandID))
        {
            instance.productListDic[islandID].Clear();
        }
    }

    /// <summary>
    /// Appends a queue without checking for duplicates, so a ResetProductList call is needed first
    /// to avoid listing a type twice.
    /// </summary>
    public static void InitProductList(long islandID, ProductList productList)
    {
        if (instance.productListDic.ContainsKey(islandID))
        {
            instance.productListDic[islandID].Add(productList);
        }
        else
        {
            instance.productListDic.Add(islandID, new List<ProductList>() { productList });
        }
    }

    /// <summary>
    /// Replaces the first queue of the same type; a type not present is not added.
    /// </summary>
    public static void SetProductInfo(long islandID, ProductList productList)
    {
        if (instance.productListDic.ContainsKey(islandID))
        {
            for (int i = 0; i < instance.productListDic[islandID].Count; i++)
            {
                if (instance.productListDic[islandID][i].type == productList.type)
                {
                    instance.productListDic[islandID][i] = productList;
                    return;
                }
            }
        }
        else
        {
            UnityEngine.Debug.Log("RemoveProductInfo err");
        }
    }

    /// <summary>
    /// Clears the items in the queue of this type but keeps the queue itself and its startTime.
    /// </summary>
    public static void RemoveProductInfo(long islandID, int type)
    {
        if (instance.productListDic.ContainsKey(islandID))
        {
            for (int i = 0; i < instance.productListDic[islandID].Count; i++)
            {
                if (instance.productListDic[islandID][i].type == type)
                {
                    instance.productListDic[islandID][i].info.Clear();
                    return;
                }
            }
        }
        else
        {
            UnityEngine.Debug.Log("RemoveProductInfo err");
        }
    }

    /// <summary>
    /// First queue of this type on the island, or null.
    /// </summary>
    public static ProductList GetProductInfo(long islandID, int type)
    {
        if (instance.productListDic.ContainsKey(islandID))
        {
            for (int i = 0; i < instance.productListDic[islandID].Count; i++)
            {
                if (instance.productListDic[islandID][i].type == type)
                {
                    return instance.productListDic[islandID][i];
                }
            }
        }
        else
        {
            UnityEngine.Debug.Log("GetStartedProductInfo err");
        }

        return null;
    }

    /// <summary>
    /// Changes the count of part pid in the queue with this type and index, and returns the queue's
    /// startTime. The return value is 0 when no queue matches, or when addcnt is not positive and
    /// pid is not queued.
    /// </summary>
    public static long ProductInfoAddUnits(long islandID, int type, int index, int pid, int addcnt)
    {
        if (instance.productListDic.ContainsKey(islandID))
        {
            for (int i = 0; i < instance.productListDic[islandID].Count; i++)
            {
                if (instance.productListDic[islandID][i].type == type && instance.productListDic[islandID][i].index == index)
                {
                    for (int j = 0; j < instance.productListDic[islandID][i].info.Count; j++)
                    {
                        // An existing entry for pid is adjusted, and removed once its count drops
                        // to 0 or below.
                        if (instance.productListDic[islandID][i].info[j].templateId == pid)
                        {
                            //生产
                            instance.productListDic[islandID][i].info[j].count += addcnt;
                            // Remaining entries keep their stored index values after a removal, so
                            // the index field can skip numbers.
                            if (instance.productListDic[islandID][i].info[j].count <= 0)
                            {
                                instance.productListDic[islandID][i].info.RemoveAt(j);
                            }

                            return instance.productListDic[islandID][i].startTime;
                        }
                    }

                    // A new part can only be added with a positive count. A negative count for a
                    // part that is not queued falls through to the next queue.
                    if (addcnt > 0)
                    {
                        //增加时间单位  如果队列为空，则设置开始时间
                        if (instance.productListDic[islandID][i].info.Count == 0)
                        {
                            // An empty queue starts its clock now, so the first item's production
                            // time counts from this call.
                            instance.productListDic[islandID][i].startTime = TimeTools.GetTimeNow();
                        }

                        // A queue holds at most three different parts. A fourth is not added, but
                        // startTime is still returned as though it were.
                        if (instance.productListDic[islandID][i].info.Count < 3)
                        {
                            ProductInfo pinfo = new ProductInfo();
                            // Example: an empty queue gets pid 7 with 5 units as entry index 0.
                            // Adding -5 later brings it to 0 and removes it.
                            pinfo.index = instance.productListDic[islandID][i].info.Count;
                            pinfo.templateId = pid;
                            pinfo.count = addcnt;
                            instance.productListDic[islandID][i].info.Add(pinfo);
                        }

                        return instance.productListDic[islandID][i].startTime;
                    }
                }
            }
        }
        else
        {
            UnityEngine.Debug.Log("ProductInfoAddUnits err");
        }

        // Reached when the island has no queues or nothing matched.
        return 0;
    }

    /// <summary>
    /// Replaces the line list but carries over the entry whose teamId is -1, if one exists, by
    /// appending it to the new list.
    /// </summary>
    public static void InitLineList(List<LineInfo> lList)
    {
        LineInfo l = null;
        // With several such entries, the last one found is kept.
        for (int i = 0; i < instance.lineInfoList.Count; i++)
        {
            if(instance.lineInfoList[i].teamId == -1)
            {
                l = instance.lineInfoList[i];
            }
        }

        // The caller's list becomes the stored list, and the carried-over entry is appended to
        // that same object.
        instance.lineInfoList = lList;

        if (l != null)
        {
            instance.lineInfoList.Add(l);
        }
    }

    /// <summary>
    /// warningDict maps a line's teamId to the time at which its warning appears. This adds or
    /// overwrites one entry.
    /// </summary>
    public static void InitWarningDict(long id, long time)
    {
        if (instance.warningDict.ContainsKey(id))
        {
            instance.warningDict[id] = time;
        }
        else
        {
            instance.warningDict.Add(id, time);
        }
    }

    /// <summary>
    /// Recomputes the warning time for the line with teamId id, from the first active buff whose
    /// GroupId is YujingBanjin, then syncs the notice list. Lines that end where they start, or
    /// that do not target this player's main island, get no warning.
    /// </summary>
    public static void RefreshWarningDict(long id)
    {
        LineInfo info = GetLine(id);
        if (info != null)
        {
            // Attacker and defender being the same player means a move between the player's own
            // points; it returns before touching the dictionary or the notices.
            if (info.atkerId == info.definerId)
            {
                return;
            }

            // A line that is not aimed at the main island loses any stored warning, and the notice
            // list is not refreshed on this path.
            if (!CheckLineTargetIsMine(info))
            {
                if (instance.warningDict.ContainsKey(id))
                {
                    instance.warningDict.Remove(id);
                }
                return;
            }
        }

		// mainid is not used again below.
		long mainid = GetMotherIslandID();
        for (int i = 0; i < instance.bufList.Count; i++)
        {
            if (instance.bufList[i].expiredTime == 0 || TimeTools.GetSpanTime(instance.bufList[i].expiredTime) > 0)
            {
                BuffDB db = GameLocalData.GetBuffDBByID(instance.bufList[i].bufId);
                // When the line id is unknown (info is null), nothing is written here. Only
                // RefreshWorningNotice runs.
                if (info != null && db.GroupId == (int)GameLocalData.BUFFTYPE.YujingBanjin)
                {
                    // The buff value is a distance in map points. Multiplying by
                    // "PerPointDistance" puts it in the same units as totalDist.
                    int panxin = int.Parse(GameLocalData.GetSettingDBByParam("PerPointDistance").Value);
                    int subpan = db.Value * panxin;
                    // Only lines with at least 10 units of their remaining span get a warning
                    // time.
                    int warningTime = TimeTools.GetSpanTime(info.time) / 10;
                    if (warningTime > 0)
                    {
                        // Straight-line distance between the depart and arrive points, scaled by
                        // the same setting.
                        int totalDist = (int)(Mathf.Sqrt((info.arriveX - info.departX) * (info.arriveX - info.departX) + (info.arriveY - info.departY) * (info.arriveY - info.departY)) * panxin);
                        // subSec is the part of the trip, in the units of info.seconds * 10, that
                        // remains before the line enters the radius. Example: distance 1000,
                        // radius 300, seconds 60 gives 700 / 1000 * 600 = 420.
                        int subSec = (int)((float)(totalDist - subpan) / (float)totalDist * info.seconds * 10);
                        int spanTime = TimeTools.GetSpanTime(info.time);

                        UnityEngine.Debug.LogError("sec: " + subSec);

                        // The entry is created with 0 even when subSec turns out not to be
                        // positive, and then keeps 0.
                        if (!instance.warningDict.ContainsKey(id))
                        {
                            instance.warningDict.Add(id, 0);
                        }

                        if (subSec > 0)
                        {
                            // Subtracts the part of the trip already elapsed: with 500 of 600
                            // units left, 420 - (600 - 500) = 320 is passed to
                            // GetTimeAfterSubSecs.
                            instance.warningDict[id] = TimeTools.GetTimeAfterSubSecs((int)(subSec - (info.seconds * 10 - spanTime)));
                        }
                    }

                    break;
                }
            }
        }

        // The notice list is resynced on every path through here except the two early returns
        // above.
        RefreshWorningNotice();
    }

    public static void RefreshWarningDict()
    {
    }

    /// <summary>
    /// Adds or replaces a line by teamId.
    /// </summary>
    public static void AddLineList(LineInfo info)
    {
        for (int i = 0; i < instance.lineInfoList.Count; i++)
        {
            if (instance.lineInfoList[i].teamId == info.teamId)
            {
                instance.lineInfoList[i] = info;
                return;
            }
        }

        instance.lineInfoList.Add(info);
    }

    /// <summary>
    /// Removes the line and its warning entry, so RefreshData's radar check no longer sees it.
    /// </summary>
    public static void DelLine(long id)
    {
        int index = -1;
        for (int i = 0; i < instance.lineInfoList.Count; i++)
        {
            if (instance.lineInfoList[i].teamId == id)
            {
                index = i;
                break;
            }
        }

        if (index > -1)
        {
            instance.lineInfoList.RemoveAt(index);
        }

        if (instance.warningDict.ContainsKey(id))
        {
            instance.warningDict.Remove(id);
        }
    }

    /// <summary>
    /// First line with this teamId, or null.
    /// </summary>
    public static LineInfo GetLine(long id)
    {
        for (int i = 0; i < instance.lineInfoList.Count; i++)
        {
            if (instance.lineInfoList[i].teamId == id)
            {
                return instance.lineInfoList[i];
            }
        }

        return null;
    }
    //防护建筑
    public static void InitFyBuildingList(long islandID, List<FangyuBuildingInfo> list)
    {
        // Adds or replaces an island's defensive building list with the caller's list object.
        if (instance.fangyuBuildingInfoDic.ContainsKey(islandID))
        {
            instance.fangyuBuildingInfoDic[islandID] = list;
        }
        else
        {
            instance.fangyuBuildingInfoDic.Add(islandID, list);
        }
    }

    /// <summary>
    /// Replaces the entry with the same tmpId or appends a new one. It only logs an error when the
    /// island has no list.
    /// </summary>
    public static void AddFyBuildingList(long islandID, FangyuBuildingInfo binfo)
    {
        if (instance.fangyuBuildingInfoDic.ContainsKey(islandID))
        {
            for (int i = 0; i < instance.fangyuBuildingInfoDic[islandID].Count; i++)
            {
                if (instance.fangyuBuildingInfoDic[islandID][i].tmpId == binfo.tmpId)
                {
                    instance.fangyuBuildingInfoDic[islandID][i] = binfo;
                    return;
                }
            }

            instance.fangyuBuildingInfoDic[islandID].Add(binfo);
        }
        else
        {
            UnityEngine.Debug.LogError("AddFyBuildingList");
        }
    }

    /// <summary>
    /// Unlike AddFyBuildingList, this copies only the count into an existing entry and keeps that
    /// entry's other fields. Unknown templates are appended whole.
    /// </summary>
    public static void UpdateFyBuildingList(long islandID, FangyuBuildingInfo binfo)
    {
        bool flag = false;
        if (instance.fangyuBuildingInfoDic.ContainsKey(islandID))
        {
            for (int i = 0; i < instance.fangyuBuildingInfoDic[islandID].Count; i++)
            {
                if (instance.fangyuBuildingInfoDic[islandID][i].tmpId == binfo.tmpId)
                {
                    instance.fangyuBuildingInfoDic[islandID][i].count = binfo.count;
                    flag = true;
                    break;
                }
            }

            if (!flag)
            {
                instance.fangyuBuildingInfoDic[islandID].Add(binfo);
            }
        }
        else
        {
            UnityEngine.Debug.LogError("UpdateFyBuildingList");
        }
    }

    /// <summary>
    /// First defensive building with this template on the island, or null after logging an error
    /// for an unknown island.
    /// </summary>
    public static FangyuBuildingInfo GetFyBuilding(long islandID, int tempid)
    {
        if (instance.fangyuBuildingInfoDic.ContainsKey(islandID))
        {
            for (int i = 0; i < instance.fangyuBuildingInfoDic[islandID].Count; i++)
            {
                if (instance.fangyuBuildingInfoDic[islandID][i].tmpId == tempid)
                {
                    return instance.fangyuBuildingInfoDic[islandID][i];
                }
            }
        }
        else
        {
            UnityEngine.Debug.LogError("GetFyBuilding");
        }

        return null;
    }

    //联盟建筑
    public static void InitBuildingList(long islandID, List<BuildingInfo> list)
    {
        // Adds or replaces an island's building list with the caller's list object.
        if (instance.buildingInfoDic.ContainsKey(islandID))
        {
            instance.buildingInfoDic[islandID] = list;
        }
        else
        {
            instance.buildingInfoDic.Add(islandID, list);
        }
    }

    /// <summary>
    /// Appends a building without a duplicate check, creating the island's list on first use.
    /// </summary>
    public static void AddBuildingList(long islandID, BuildingInfo binfo)
    {
        if (instance.buildingInfoDic.ContainsKey(islandID))
        {
            instance.buildingInfoDic[islandID].Add(binfo);
        }
        else
        {
            instance.buildingInfoDic.Add(islandID, new List<BuildingInfo>() { binfo });
        }
    }
   

    /// <summary>
    /// Building by record id; logs an error and returns null for an unknown island.
    /// </summary>
    public static BuildingInfo GetBuildingInfo(long islandID, long id)
    {
        if (instance.buildingInfoDic.ContainsKey(islandID))
        {
            for (int i = 0; i < instance.buildingInfoDic[islandID].Count; i++)
            {
                if (instance.buildingInfoDic[islandID][i].id == id)
                {
                    return instance.buildingInfoDic[islandID][i];
                }
            }
        }
        else
        {
            UnityEngine.Debug.LogError("GetBuildingInfo");
        }

        return null;
    }

    /// <summary>
    /// First building with this template id. The resource and defence code below uses it to look up
    /// buildings such as templates 1 to 6, 13, 22 and AIGEZHEN on the main island.
    /// </summary>
    public static BuildingInfo GetBuildingInfoByTid(long islandID, int tid)
    {
        if (instance.buildingInfoDic.ContainsKey(islandID))
        {
            for (int i = 0; i < instance.buildingInfoDic[islandID].Count; i++)
            {
                if (instance.buildingInfoDic[islandID][i].tmpId == tid)
                {
                    return instance.buildingInfoDic[islandID][i];
                }
            }
        }
        else
        {
            UnityEngine.Debug.LogError("GetBuildingInfoByTid");
        }

        return null;
    }

    /// <summary>
    /// Level of the main island's building with this template, or 0 when it is not built.
    /// </summary>
    public static int GetBuildingLvByTid(int tid)
    {
        BuildingInfo info = GetBuildingInfoByTid(IslandList[MainLandIndex].id, tid);
        if (info != null)
        {
            return info.level;
        }

        return 0;
    }

    /// <summary>
    /// Counts research entries on the island whose TechnologyDB ShowType equals type and whose
    /// status is not 3.
    /// </summary>
    public static int GetResearchNumByType(long islandID, int type)
    {
        int num = 0;
        if (instance.scienceInfoDic.ContainsKey(islandID))
        {
            for (int i = 0; i < instance.scienceInfoDic[islandID].Count; i++)
            {
                TechnologyDB tdb = GameLocalData.GetTechnologyDBByTID(instance.scienceInfoDic[islandID][i].tmpId);
                if (tdb.ShowType == type)
                {
                    if (instance.scienceInfoDic[islandID][i].status != 3)
                    {
                        num++;
                    }
                }
            }
        }
        else
        {
            UnityEngine.Debug.LogError("GetResearchNumByType: " + type);
        }

        return num;
    }

    /// <summary>
    /// For types up to 3, counts buildings of that ShowType whose status is not 3. For larger
    /// types, counts every defensive building with a non-zero endTime, whatever its kind.
    /// </summary>
    public static int GetBuildNumByType(long islandID, int type)
    {
        int num = 0;
        if (type <= 3)
        {
            if (instance.buildingInfoDic.ContainsKey(islandID))
            {
                for (int i = 0; i < instance.buildingInfoDic[islandID].Count; i++)
                {
                    BuildingDB db = GameLocalData.GetBuildingDBByBID(instance.buildingInfoDic[islandID][i].tmpId);
                    if (db.ShowType == type)
                    {
                        if (instance.buildingInfoDic[islandID][i].status != 3)
                        {
                            num++;
                        }
                    }
                }
            }
            else
            {
                UnityEngine.Debug.LogError("GetBuildNumByType: " + type);
            }
        }
        else
        {
            // type is not used in this branch, so every type above 3 gives the same count.
            if (instance.fangyuBuildingInfoDic.ContainsKey(islandID))
            {
                for (int i = 0; i < instance.fangyuBuildingInfoDic[islandID].Count; i++)
                {
                    if (instance.fangyuBuildingInfoDic[islandID][i].endTime != 0)
                    {
                        num++;
                    }
                }
            }
        }

        return num;
    }

    /// <summary>
    /// Checks every island's teams for an exact, case-sensitive name match.
    /// </summary>
    public static bool CheckTeamNameIsRepeat(string name)
    {
        foreach (var item in instance.teamDic)
        {
            for (int j = 0; j < item.Value.Count; j++)
            {
                if (item.Value[j].name == name)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Marks main-island buildings with this id as finished. A status of 1 also raises the level by
    /// one; any other status only sets status 3.
    /// </summary>
    public static void AddBuildingLv(long id)
    {
        List<BuildingInfo> list = instance.buildingInfoDic[instance.islandList[instance.mainLandIndex].id];

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id == id)
            {
                if (list[i].status == 1)
                {
                    list[i].level++;
                }

                list[i].status = 3;
            }
        }
    }

    /// <summary>
    /// Writes the count to the first island with this id.
    /// </summary>
    public static void SetIslandSaleCnt(long iid, int saleCnt)
    {
        for (int i = 0; i < instance.islandList.Count; i++)
        {
            if (instance.islandList[i].id == iid)
            {
                instance.islandList[i].goumailiCount = saleCnt;
                return;
            }
        }
    }

    /// <summary>
    /// Stores the new cash total and keeps the difference from the old one in addcoin. Example:
    /// coin 500 set to 800 leaves addcoin 300 and coin 800.
    /// </summary>
    public static void SetIslandCash(long iid, long cash)
    {
        for (int i = 0; i < instance.islandList.Count; i++)
        {
            if (instance.islandList[i].id == iid)
            {
                instance.islandList[i].addcoin = cash - instance.islandList[i].coin;
                instance.islandList[i].coin = cash;
                return;
            }
        }
    }

    public static long GetIslandCash(long iid)
    {
        for (int i = 0; i < instance.islandList.Count; i++)
        {
            if (instance.islandList[i].id == iid)
            {
                return instance.islandList[i].coin;
            }
        }

        return 0;
    }

    /// <summary>
    /// Writes the single role-wide tech point total; iid does not select an island.
    /// </summary>
    public static void SetIslandSciencePoint(long iid, long sciencePoint)
    {
        instance.roleInfo.techPoint = sciencePoint;
    }

    public static long GetIslandSciencePoint(long iid)
    {
        return instance.roleInfo.techPoint;
    }

    /// <summary>
    /// Same bookkeeping as SetIslandCash for ore: addkuangshi receives the change and kuangshi the
    /// new total.
    /// </summary>
    public static void SetIslandOre(long iid, long ore)
    {
        for (int i = 0; i < instance.islandList.Count; i++)
        {
            if (instance.islandList[i].id == iid)
            {
                instance.islandList[i].addkuangshi = ore - instance.islandList[i].kuangshi;
                instance.islandList[i].kuangshi = ore;
                return;
            }
        }
    }

    public static long GetIslandOre(long iid)
    {
        for (int i = 0; i < instance.islandList.Count; i++)
        {
            if (instance.islandList[i].id == iid)
            {
                return instance.islandList[i].kuangshi;
            }
        }

        return 0;
    }

    /// <summary>
    /// Gas version: addqiti receives the change and qiti the new total.
    /// </summary>
    public static void SetIslandGas(long iid, long gas)
    {
        for (int i = 0; i < instance.islandList.Count; i++)
        {
            if (instance.islandList[i].id == iid)
            {
                instance.islandList[i].addqiti = gas - instance.islandList[i].qiti;
                instance.islandList[i].qiti = gas;
                return;
            }
        }
    }

    public static long GetIslandGas(long iid)
    {
        for (int i = 0; i < instance.islandList.Count; i++)
        {
            if (instance.islandList[i].id == iid)
            {
                return instance.islandList[i].qiti;
            }
        }

        return 0;
    }

    /// <summary>
    /// Writes through the RoleInfo property, so an instance with a role must exist.
    /// </summary>
    public static void SetTili(int tili)
    {
        PlayerData.RoleInfo.tili = tili;
    }

    /// <summary>
    /// Unlike SetIslandSaleCnt, this writes to every island with the id, not just the first.
    /// </summary>
    public static void SetGoumai(long iid, int goumai)
    {
        for (int i = 0; i < instance.islandList.Count; i++)
        {
            if (instance.islandList[i].id == iid)
            {
                instance.islandList[i].goumailiCount = goumai;
            }
        }
    }

    /// <summary>
    /// Oil version: addshiyou receives the change and shiyou the new total.
    /// </summary>
    public static void SetIslandOil(long iid, long oil)
    {
        for (int i = 0; i < instance.islandList.Count; i++)
        {
            if (instance.islandList[i].id == iid)
            {
                instance.islandList[i].addshiyou = oil - instance.islandList[i].shiyou;
                instance.islandList[i].shiyou = oil;
                return;
            }
        }
    }

    public static long GetIslandOil(long iid)
    {
        for (int i = 0; i < instance.islandList.Count; i++)
        {
            if (instance.islandList[i].id == iid)
            {
                return instance.islandList[i].shiyou;
            }
        }

        return 0;
    }

    /// <summary>
    /// Writes pop, while GetIslandPop below reads popNow.
    /// </summary>
    public static void SetIslandPop(long iid, int pop)
    {
        for (int i = 0; i < instance.islandList.Count; i++)
        {
            if (instance.islandList[i].id == iid)
            {
                instance.islandList[i].pop = pop;
                return;
            }
        }
    }

    /// <summary>
    /// Returns popNow of the first island with this id, or 0.
    /// </summary>
    public static int GetIslandPop(long iid)
    {
        for (int i = 0; i < instance.islandList.Count; i++)
        {
            if (instance.islandList[i].id == iid)
            {
                return instance.islandList[i].popNow;
            }
        }

        return 0;
    }

    /// <summary>
    /// Safe with no instance; marks data as changed for the DataChange property.
    /// </summary>
    public static void DataHasChanged()
    {
        if (instance == null)
        {
            return;
        }

        instance.dataChange = true;
    }

    public static void DataHasRefresh()
    {
        instance.dataChange = false;
    }


    //返回指定类型的货币量；多个岛屿作用相同的按照岛屿编号，建筑编号等
    public static long GetResCnt(long iid, int type)
    {
        // Current amount of a resource by type code. Positive codes select role or island fields,
        // and a negative code is a negated PartRecipe id whose item is looked up in the island's
        // warehouse.
        switch (type)
        {
            //钻石
            case 1:
                return instance.roleInfo.diamond;

            //金币
            case 2:
                return GetIslandCash(iid);

            //科技
            case 4:

                return GetIslandSciencePoint(iid);

            //矿石
            case 5:

                return GetIslandOre(iid);

            //气体
            case 6:

                return GetIslandGas(iid);

            //石油
            case 7:

                return GetIslandOil(iid);

            //蓝图
            case 10:
                break;

            //岛民人口
            case 1001:

                // Population always comes from the main island, whatever iid is passed.
                return instance.islandList[MainLandIndex].popNow;

            // Free build space: the total from GetBuildSpaceAll minus the space already used from
            // GetBuildSpace.
            case 1000:
                //建造空间
                return GetBuildSpaceAll(iid) - GetBuildSpace(iid);
        }

        // Example: type -12 reads recipe 12, takes its ItemId, and returns that item's warehouse
        // count, or 0 when it is not stored.
        if (type < 0)
        {
            StorageInfo sInfo = GetStorageInfo(iid, GameLocalData.GetPartRecipeDBByID(-type).ItemId);

            if (sInfo != null)
            {
                return sInfo.count;
            }

        }

        return 0;
    }

    /// <summary>
    /// Cap for a resource type. Cash, ore, gas and oil have their own caps, any warehouse item
    /// (negative type) shares the item warehouse total, and every other type gets int.MaxValue.
    /// </summary>
    public static long GetResMaxNum(long iid, int type)
    {
        switch (type)
        {
            case 1:
                break;

            //金币
            case 2:
                return GetCashMaxNum(iid);

            case 3:
                break;

            case 4:
                break;

            //矿石
            case 5:
                return GetOreMaxNum(iid);

            //气体
            case 6:
                return GetGasMaxNum(iid);

            //石油
            case 7:
                return GetOilMaxNum(iid);

            case 8:
                break;

            case 9:
                break;

            case 10:
                break;

            case 11:
                break;

            case 12:
                break;
            case 13:
                break;
            case 14:

                break;
            case 15:


                break;
            case 16:
                break;
        }

        // All parts share one cap, so the check compares against the whole warehouse, not a
        // per-item limit.
        if (type < 0)
        {
            return GetStorageAll(iid);
        }

        // int.MaxValue lets CheckResOverMethod treat these types as never full.
        return int.MaxValue;
    }

    /// <summary>
    /// Usable slots for a queue type: its stored count plus the base building number, or 0 when the
    /// type has no entry.
    /// </summary>
    public static int GetRestFactoryNum(int type)
    {
        for (int i = 0; i < instance.factoryProductList.Count; i++)
        {
            if (instance.factoryProductList[i].type == type)
            {
                return instance.factoryProductList[i].count + GameLocalData.GetBaseBuildingNum();
            }
        }

        return 0;
    }

    //多个资源共同判定
    public static List<string> CheckResOverMethod(long iid, Dictionary<int, int> resDic)
    {
        // Returns the localized names of resources that would go over their cap if resDic's
        // amounts were added; an empty list means everything fits.
        List<string> typeNums = new List<string>();
        foreach (KeyValuePair<int, int> item in resDic)
        {
            // Population and build space are never checked here.
            if (item.Key == (int)GameLocalData.MATERTYPE.POP || item.Key == (int)GameLocalData.MATERTYPE.BUILD)
            {
                continue;
            }

            // Example: ore at 900 with 200 more and a cap of 1000 gives 1100 > 1000, so the ore
            // name is added.
            if (GetResCnt(iid, item.Key) + item.Value > GetResMaxNum(iid, item.Key))
            {
                if (item.Key < 0)
                {
                    typeNums.Add(GameLocalData.GetLocalText(GameLocalData.GetPartRecipeDBByID(-item.Key).Name));
                }
                else
                {
                    typeNums.Add(GameLocalData.GetLocalText(GameLocalData.GetTypedefDBByID(item.Key).Name));
                }
            }
        }

        return typeNums;
    }

    /// <summary>
    /// Counts buildings and defensive buildings on the island whose endTime is still in the future,
    /// meaning work in progress. Both dictionaries need an entry for iid.
    /// </summary>
    public static int GetBuildingNum(long iid)
    {
        int num = 0;
        for (int i = 0; i < instance.buildingInfoDic[iid].Count; ++i)
        {
            int time = TimeTools.GetSpanTime(instance.buildingInfoDic[iid][i].endTime);
            if (time > 0)
            {
                num++;
            }
        }

        for (int i = 0; i < instance.fangyuBuildingInfoDic[iid].Count; i++)
        {
            int time = TimeTools.GetSpanTime(instance.fangyuBuildingInfoDic[iid][i].endTime);
            if (time > 0)
            {
                num++;
            }
        }

        return num;
    }

    /// <summary>
    /// Counts research entries whose endTime is still in the future; the island must have a list.
    /// </summary>
    public static int GetTechNum(long iid)
    {
        int num = 0;
        for (int i = 0; i < instance.scienceInfoDic[iid].Count; ++i)
        {
            int time = TimeTools.GetSpanTime(instance.scienceInfoDic[iid][i].endTime);
            if (time > 0)
            {
                num++;
            }
        }

        return num;
    }

    /// <summary>
    /// Endless polling coroutine. While logged in, each pass checks timers for the market, stamina,
    /// lines, warnings, repair, population, the secret shop, buildings, defences, research and
    /// factory queues. Expired items are sent to the server and open screens refreshed. Awaited
    /// requests hold up the rest of the pass, and the loop yields one frame before the next pass.
    /// </summary>
    public static IEnumerator RefreshData()
    {
        while (true)
        {
            // The main-island lookups below assume IslandList is filled and MainLandIndex is valid
            // whenever IsLogin is true.
            if(IsLogin)
            {
                // When the main island's goumailiRefreshDate has passed, the pass waits for a
                // MARKET refresh. Its callback stores the next date (arg2) and the new count
                // (arg3), which keeps the request from firing again.
                int timeAt = TimeTools.GetSpanTime(PlayerData.IslandList[PlayerData.MainLandIndex].goumailiRefreshDate);
                if (timeAt <= 0)
                {
                    yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.Refresh(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)ItemType.MARKET,
                        (arg1, arg2, arg3) =>
                        {
                            PlayerData.IslandList[PlayerData.MainLandIndex].goumailiRefreshDate = arg2;
                            PlayerData.IslandList[PlayerData.MainLandIndex].goumailiCount = (int)arg3;
                            UI_Main_New ui_main = UIFactory.FindUI<UI_Main_New>();
                            if (ui_main != null)
                            {
                                ui_main.Refreshdaoyu();
                            }
                        }));
                }

                // Same pattern for stamina: once tiliRefresh has passed, the TILI refresh sets the
                // new tili value and the next refresh time.
                timeAt = TimeTools.GetSpanTime(PlayerData.RoleInfo.tiliRefresh);
                if (timeAt <= 0)
                {
                    yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.Refresh(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)ItemType.TILI,
                        (arg1, arg2, arg3) =>
                        {
                            PlayerData.RoleInfo.tili = (int)arg3;
                            PlayerData.RoleInfo.tiliRefresh = arg2;
                        }));
                }



                bool logistIsChange = false;
                // Lines whose time has passed are dropped through DelLine, which also removes
                // their warning entries.
                for (int i = 0; i < PlayerData.LineInfoList.Count; i++)
                {
                    if (TimeTools.GetSpanTime(PlayerData.LineInfoList[i].time) <= 0)
                    {
                        PlayerData.DelLine(PlayerData.LineInfoList[i].teamId);
                        logistIsChange = true;
                    }
                }

                if (logistIsChange)
                {
                    PlayerData.RefreshWarningDict();
                    PlayerData.DataHasChanged();
                }

                UI_WaringFrame warFrame = UIFactory.FindUI<UI_WaringFrame>();
                bool isChange = false;
                // The radar state follows warningDict: if any warning time has passed, the warning
                // frame is opened if absent and the radar animation started; otherwise both are
                // removed.
                List<long> lines = new List<long>(PlayerData.instance.warningDict.Keys);
                for (int i = 0; i < lines.Count; i++)
                {
                    timeAt = TimeTools.GetSpanTime(PlayerData.instance.warningDict[lines[i]]);
                    if (timeAt <= 0)
                    {
                        isChange = true;
                        break;
                    }
                }

                if (isChange)
                {
                    if (warFrame == null)
                    {
                        UI_WaringFrame.Create();
                    }
                    UI_Main_New mainui = UIFactory.FindUI<UI_Main_New>();
                    if (mainui != null)
                    {
                        mainui.CreateAnim("SE_radar01",-1);
                    }
                }
                else
                {
                    UI_Main_New mainui = UIFactory.FindUI<UI_Main_New>();
                    if (mainui != null)
                    {
                        mainui.DestroyAnim("SE_radar01");
                    }
                    if (warFrame != null)
                    {
                        UIFactory.DestroyUI<UI_WaringFrame>();
                    }
                }
#region 维修
                // Expects a RepairShipInfo entry for the main island, since the indexer throws
                // KeyNotFoundException otherwise. An endTime of 0 or less means no repair is
                // running.
                long reTime = PlayerData.RepairShipInfo[PlayerData.IslandList[PlayerData.MainLandIndex].id].endTime;
                if (reTime > 0)
                {
                    timeAt = TimeTools.GetSpanTime(reTime);
                    if (timeAt <= 0)
                    {
                        // Waits for EndWeixiu when the repair time has passed. The island view
                        // refreshes in the callback.
                        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.EndWeixiu(PlayerData.IslandList[PlayerData.MainLandIndex].id, () =>
                        {
                            //维修完成后刷新界面
                            UnityEngine.Debug.Log("EndWeixiu");
                            UI_Main_New ui_main = UIFactory.FindUI<UI_Main_New>();
                            if (ui_main != null)
                            {
                                ui_main.Refreshdaoyu();
                            }
                        }));
                    }
                }
#endregion

                // Once popRefreshDate has passed, the POP refresh stores the next date and the new
                // pop value.
                timeAt = TimeTools.GetSpanTime(PlayerData.IslandList[PlayerData.MainLandIndex].popRefreshDate);
                if (timeAt <= 0)
                {
                    yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.Refresh(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)ItemType.POP,
                        (arg1, arg2, arg3) =>
                        {
                            PlayerData.IslandList[PlayerData.MainLandIndex].popRefreshDate = arg2;
                            PlayerData.IslandList[PlayerData.MainLandIndex].pop = (int)arg3;
                        }));
                }

                // Once SSRefreshTime has passed, the pass waits for the secret shop refresh and
                // rebuilds the shop screen if it is open.
                timeAt = TimeTools.GetSpanTime(PlayerData.SSRefreshTime);
                if (timeAt <= 0)
                {
                    yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.RefreshShenmiShop(() =>
                        {
                            UI_SecretShop ui_secret = UIFactory.FindUI<UI_SecretShop>();
                            if (ui_secret != null)
                            {
                                ui_secret.Init(UI_SecretShop.CreateData());
                            }
                            UI_Main_New ui_main = UIFactory.FindUI<UI_Main_New>();
                            if (ui_main != null)
                            {
                                ui_main.Refreshdaoyu();
                            }
                        }));
                }

                // Island ids are copied first. The loops below are resumed after awaited requests,
                // so they never enumerate the live key collection across a yield.
                List<long> iList = new List<long>(PlayerData.instance.buildingInfoDic.Keys);
                for (int j = 0; j < iList.Count; j++)
                {
                    List<BuildingInfo> binfoList = PlayerData.instance.buildingInfoDic[iList[j]];
                    for (int i = 0; i < binfoList.Count; i++)
                    {
                        // Status 3 is the idle state and is skipped; every other building is
                        // checked against its endTime.
                        if (binfoList[i].status != 3)
                        {
                            timeAt = TimeTools.GetSpanTime(binfoList[i].endTime);
                            if (timeAt <= 0)
                            {
                                // The level and status change locally before the server confirms,
                                // so the lists and popups redraw at once. The EndBuilding callback
                                // then reports completion and closes the building popup.
                                binfoList[i].level++;
                                binfoList[i].status = (int)GameLocalData.BUILDINGSTATUS.CAN_BUILDING;

                                UI_Main_New temp = UIFactory.FindUI<UI_Main_New>();
                                if (temp != null)
                                {
                                    temp.RefreshBuildList(PlayerData.GetBuildList(),PlayerData.GetScienceListData());
                                }

                                UI_BuildingPopup2 popup = UIFactory.FindUI<UI_BuildingPopup2>();

                                if (popup != null && PlayerData.instance.islandList[PlayerData.MainLandIndex].id == iList[j])
                                {
                                    popup.refreshObj();
                                }

                                UI_Building_New ui_nb = UIFactory.FindUI<UI_Building_New>();

                                if (ui_nb != null)
                                {
                                    ui_nb.updatedata();
                                }

                                // Waits for the server before checking the next building, so
                                // several buildings finishing in the same pass are handled one at
                                // a time.
                                yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.EndBuilding(iList[j], binfoList[i].id, (islandid, id) =>
                                    {
                                        UITool.PlaySound("m_prompt");
                                        BuildingInfo info = PlayerData.GetBuildingInfo(islandid, id);
                                        if (info.status == (int)GameLocalData.BUILDINGSTATUS.BUILDED)
                                        {
                                            UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(info.tmpId).name) + GameLocalData.GetLocalText("LvupOver"));
                                        }
                                        else
                                        {
                                            UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(info.tmpId).name) + GameLocalData.GetLocalText("buildOver"));
                                        }

                                        //更新信息


                                        UI_BuildingPopup2 temp2 = UIFactory.FindUI<UI_BuildingPopup2>();
                                        if (temp2 != null)
                                        {
                                            UIFactory.DestroyUI<UI_BuildingPopup2>();
                                        }
                                    }));
                            }
                        }
                    }
                }

                // Defensive buildings in production are those with a positive endTime.
                List<long> iList2 = new List<long>(PlayerData.instance.fangyuBuildingInfoDic.Keys);
                for (int j = 0; j < iList2.Count; j++)
                {
                    List<FangyuBuildingInfo> binfoList = PlayerData.instance.fangyuBuildingInfoDic[iList2[j]];
                    for (int i = 0; i < binfoList.Count; i++)
                    {
                        if (binfoList[i].endTime > 0)
                        {
                            int time = TimeTools.GetSpanTime(binfoList[i].endTime);
                            if (time <= 0)
                            {
                                // endTime is zeroed before the request starts, so later passes
                                // skip this entry while the non-awaited OverFangyuBuilding call is
                                // still running.
                                binfoList[i].endTime = 0L;
                                // Not awaited: the pass goes on while the request runs. The
                                // callback later fills the count to the AIGEZHEN-level maximum and
                                // refreshes the screens.
                                CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.OverFangyuBuilding(iList2[j], binfoList[i].tmpId, (iid, id) =>
                                {
                                    int temp = 0;
                                    BuildingInfo bi = PlayerData.GetBuildingInfoByTid(iid, (int)GameLocalData.BUILD.AIGEZHEN);
                                    if (bi != null)
                                    {
                                        temp = bi.level;
                                    }
                                    FangyuBuildingInfo fb = PlayerData.GetFyBuilding(iid, id);
                                    fb.endTime = 0L;
                                    DefenseBudlingDB db = GameLocalData.GetDefenseBudlingDB(id, temp);

                                    // The count is set to the table maximum for the current
                                    // AIGEZHEN level (level 0 when that building is missing),
                                    // without the Jianfangyu bonus that GetFyBuildMax adds.
                                    fb.count = db.MaxNumber;
                                    UITool.PlaySound("m_prompt");
                                    UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(id).name) + GameLocalData.GetLocalText("buildOver"));

                                    UI_BuildingPopup2 temp2 = UIFactory.FindUI<UI_BuildingPopup2>();
                                    if (temp2 != null)
                                    {
                                        UIFactory.DestroyUI<UI_BuildingPopup2>();
                                    }

                                    UI_Main_New temp3 = UIFactory.FindUI<UI_Main_New>();
                                    if (temp3 != null)
                                    {
                                        temp3.RefreshBuildList(PlayerData.GetBuildList(),PlayerData.GetScienceListData());
                                    }

                                    UI_Building1 temp4 = UIFactory.FindUI<UI_Building1>();
                                    if (temp4 != null && PlayerData.instance.islandList[PlayerData.MainLandIndex].id == iid)
                                    {
                                        temp4.SetAnim(id);
                                        temp4.refreshObj(bi.tmpId);
                                    }
                                }));
                            }
                        }
                    }
                }

                // Research timers follow the building pattern: a local level-up and RESEARCHED
                // status first, then a non-awaited EndScience request whose callback shows the
                // message.
                List<long> iList3 = new List<long>(instance.scienceInfoDic.Keys);
                for (int j = 0; j < iList3.Count; j++)
                {
                    List<ScienceInfo> binfoList = instance.scienceInfoDic[iList3[j]];
                    for (int i = 0; i < binfoList.Count; i++)
                    {
                        if (binfoList[i].status != 3)
                        {
                            int time = TimeTools.GetSpanTime(binfoList[i].endTime);
                            if (time <= 0)
                            {
                                // The local change is made before the request, so the lists and
                                // island view redraw without waiting for the server.
                                binfoList[i].level++;
                                binfoList[i].status = (int)GameLocalData.SCIENCESTATUS.RESEARCHED;

                                UI_Main_New temp = UIFactory.FindUI<UI_Main_New>();
                                if (temp != null)
                                {
                                    temp.RefreshBuildList(PlayerData.GetBuildList(), PlayerData.GetScienceListData());
                                    temp.Refreshdaoyu();
                                }


                                UI_BuildingPopup2 popup = UIFactory.FindUI<UI_BuildingPopup2>();
                                if (popup != null)
                                {
                                    popup.refreshObj();
                                }

                                CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.EndScience(iList3[j], binfoList[i].id, (islandid, id) =>
                                    {
                                        UITool.PlaySound("m_prompt");
                                        ScienceInfo info = PlayerData.GetScienceInfo(islandid, id);
                                        if (info.status == (int)GameLocalData.BUILDINGSTATUS.BUILDED)
                                        {
                                            UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetTechnologyDBByTID(info.tmpId).name) + GameLocalData.GetLocalText("LvupOver"));
                                        }
                                        else
                                        {
                                            UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetTechnologyDBByTID(info.tmpId).name) + GameLocalData.GetLocalText("researchOver"));
                                        }
                                        UI_BuildingPopup2 popup2 = UIFactory.FindUI<UI_BuildingPopup2>();
                                        if (popup2 != null)
                                        {
                                            UIFactory.DestroyUI<UI_BuildingPopup2>();
                                        }
                                    }));
                            }
                        }
                    }
                }


                // Factory queues per island. Only the head item of each queue is timed, and each
                // finished unit is reported through OverUnit.
                List<long> iList4 = new List<long>(instance.productListDic.Keys);
                for (int j = 0; j < iList4.Count; j++)
                {
                    List<ProductList> info = instance.productListDic[iList4[j]];//所有的队列
                    for (int i = 0; i < info.Count; i++)
                    {
                        int time = 0;
                        // Null queues, empty queues and queues whose head count is 0 or less are
                        // skipped.
                        if (info[i] == null)
                        {
                            continue;
                        }

                        if (info[i].info == null || info[i].info.Count <= 0 || info[i].info[0].count <= 0)
                        {
                            continue;
                        }

                        if (info[i].startTime == -1) //暂停中
                        {
                            continue;
                        }

                        // The two-argument GetSpanTime compares the queue start plus the head
                        // item's buffed production time with now; a positive result means the unit
                        // is not done yet.
                        time = TimeTools.GetSpanTime(info[i].startTime, PlayerData.GetProductTime(info[i].info[0].templateId, iList4[j]));
                        if (time > 0)
                        {
                            continue;
                        }

                        UnityEngine.Debug.Log("count: " + info[i].info[0].count);

                        PartRecipeDB db = GameLocalData.GetPartRecipeDBByID(info[i].info[0].templateId);
                        // Before finishing a unit, checks that it fits: ships against dock space,
                        // other parts against the item warehouse. No room pauses the queue with
                        // startTime -1, and room restarts its clock now.
                        if (info[i].type == (int)ItemType.FEICHUAN)
                        {
                            if (GameLocalData.GetUnitsDBByID(db.ItemId).Space + PlayerData.GetDockyard(iList4[j]) > PlayerData.GetPlayerDockyardAll(iList4[j]))
                            {
                                info[i].startTime = -1;
                            }
                            else
                            {
                                info[i].startTime = TimeTools.GetTimeNow();
                            }
                        }
                        else
                        {
                            if (GameLocalData.GetItemDBByID(db.ItemId).Space + PlayerData.GetStorage(iList4[j]) > PlayerData.GetStorageAll(iList4[j]))
                            {
                                info[i].startTime = -1;
                            }
                            else
                            {
                                info[i].startTime = TimeTools.GetTimeNow();
                            }
                        }

                        // A paused queue still reports to the server, with an empty callback. The
                        // open factory screen is told of the -1 start time first.
                        if (info[i].startTime < 0)
                        {  
                            //暂停
                            UI_Factory01 ui_f01 = UIFactory.FindUI<UI_Factory01>();
                            if (ui_f01 != null)
                            {
                                ui_f01.RefreshCurStarrTime(info[i].startTime, info[i].type);
                            }

                            yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.OverUnit(iList4[j], info[i].type, info[i].index, 
                                (_islandid, _index, _type, obj) =>
                                {

                                }));

                            continue;
                        }

                        // ui_fac01 stays null for other islands, so the callback below only
                        // refreshes the factory screen for main-island queues.
                        UI_Factory01 ui_fac01 = null;
                        if (iList4[j] == PlayerData.IslandList[PlayerData.MainLandIndex].id)
                        {
                            ui_fac01 = UIFactory.FindUI<UI_Factory01>();
                            if (ui_fac01 != null)
                            {
                                //由于时间之前会不增加，导致一直在显示123之类的数字，现在如果时间到了，会添加时间，更多时候依靠这个与服务器同步
                                yield return CoroutineHost.GetCoroutineHost().StartCoroutine(ui_fac01.SendAddUnitBeforeEnd(info[i].type));
                            }
                        }

                        // Waits for OverUnit. Its callback finds the queue by type and takes the
                        // server's start time from obj.
                        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.OverUnit(iList4[j], info[i].type,
                            info[i].index, (_islandid, _index, _type, obj) =>
                            {
                                List<ProductList> product = PlayerData.instance.productListDic[_islandid];
                                for (int m = 0; m < product.Count; m++)
                                {
                                    if (product[m].type == _type)
                                    {
                                        // A negative obj stores the pause marker and skips the
                                        // decrement below.
                                        product[m].startTime = obj;
                                        if (obj >= 0 && product[m].info != null && product[m].info.Count > 0 && product[m].info[0] != null)
                                        {
                                            // One unit leaves the head entry; at 0 the entry is
                                            // removed, so the next part becomes the head on a
                                            // later pass.
                                            product[m].info[0].count--;
                                            if (ui_fac01 != null)
                                            {
                                                ui_fac01.RefreshCurStarrTime(product[m].startTime, _type);
                                                //刷新数字信息
                                                ui_fac01.RefreshProductListItem(_type, product[m].info[0].count);
                                            }

                                            if (product[m].info[0].count <= 0)
                                            {
                                                product[m].info.RemoveAt(0);
                                            }
                                        }
                                        break;
                                    }
                                }
                            }));
                    }
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Production time of a recipe for the main island. The recipe Time is multiplied by 10, then
    /// shortened by speed buffs chosen by workshop, with ctype 1.
    /// </summary>
    public static int GetProductTime(int pid)
    {
        PartRecipeDB db = GameLocalData.GetPartRecipeDBByID(pid);
        ItemDB idb = GameLocalData.GetItemDBByID(db.ItemId);
        int time = db.Time;
        List<GameLocalData.BUFFTYPE> list = new List<GameLocalData.BUFFTYPE>();
        // Ship workshops use ShipBuildSpeed. Part workshops use LingjianBuildSpeed plus the buff
        // types that GetBuffDBByStype returns for the item's SecondaryType. Other workshops get no
        // buffs, so their time is just Time * 10.
        switch (db.WorkShop)
        {
            case (int)GameLocalData.WORKSHOPTYPE.FEICHUAN:
                list.Add(GameLocalData.BUFFTYPE.ShipBuildSpeed);
                break;


            case (int)GameLocalData.WORKSHOPTYPE.LINGJIAN:
                list.Add(GameLocalData.BUFFTYPE.LingjianBuildSpeed);
                if (idb.SecondaryType > 0)
                {
                    list.AddRange(GameLocalData.GetBuffDBByStype(idb.SecondaryType));
                }
                break;
        }

        // Reduce mode. Example: Time 30 gives 300; a flat 20 gives 280, and a 5000 percent buff
        // then gives ceil(280 / 1.5) = 187.
        time = (int)GetTrueNumByBuff(time * 10, list, instance.islandList[instance.mainLandIndex].id, false);
        return time;
    }

    /// <summary>
    /// Same calculation as the overload above, passing the given island id to the buff math instead
    /// of the main island's.
    /// </summary>
    public static int GetProductTime(int pid, long iid)
    {
        PartRecipeDB db = GameLocalData.GetPartRecipeDBByID(pid);
        ItemDB idb = GameLocalData.GetItemDBByID(db.ItemId);
        int time = db.Time;
        List<GameLocalData.BUFFTYPE> list = new List<GameLocalData.BUFFTYPE>();
        switch (db.WorkShop)
        {
            case (int)GameLocalData.WORKSHOPTYPE.FEICHUAN:
                list.Add(GameLocalData.BUFFTYPE.ShipBuildSpeed);
                break;


            case (int)GameLocalData.WORKSHOPTYPE.LINGJIAN:
                list.Add(GameLocalData.BUFFTYPE.LingjianBuildSpeed);
                if (idb.SecondaryType > 0)
                {
                    list.AddRange(GameLocalData.GetBuffDBByStype(idb.SecondaryType));
                }
                break;
        }

        time = (int)GetTrueNumByBuff(time * 10, list, iid, false);
        return time;
    }

    /// <summary>
    /// Float variant without rounding. Every matching active buff value is summed into one total,
    /// and the total is treated as a percent once any one of those buffs is a percent.
    /// </summary>
    public static float GetTrueNumByBuffFloat(float num, GameLocalData.BUFFTYPE type, long islandId, bool isAdd = true, int ctype = 0)
    {
        float numAdd = 0;
        bool isPercent = false;

        for (int i = 0; i < instance.bufList.Count; i++)
        {
            if (instance.bufList[i].expiredTime == 0 || TimeTools.GetSpanTime(instance.bufList[i].expiredTime) > 0)
            {
                BuffDB db = GameLocalData.GetBuffDBByID(instance.bufList[i].bufId);
                if (db.Type == (int)type)
                {
                    // A buff with Ctype 0 always applies; otherwise its Ctype has to equal ctype.
                    if (db.Ctype == 0 || db.Ctype == ctype)
                    {
                        if (db.ValueType == (int)GameLocalData.BUFVALUETYPE.PERCENT)
                        {
                            isPercent = true;
                        }

                        numAdd += db.Value;
                    }
                }
            }
        }

        float aNum = (float)num;
        // Example: a percent buff of 1000 plus a flat buff of 5 gives numAdd 1005, all read as
        // percent, so num * 1.1005. Without a percent buff, flat values are simply added or, in
        // reduce mode, subtracted.
        if (isAdd)
        {
            if (isPercent)
            {
                num = num * (1 + (float)numAdd / 10000);
            }
            else
            {
                aNum += (float)numAdd;
                num = aNum;
            }
        }
        else
        {
            if (isPercent)
            {
                num = num / (1 + (float)numAdd / 10000);
            }
            else
            {
                aNum -= (float)numAdd;
                num = aNum;
            }
        }

        return num;
    }

    /// <summary>
    /// Applies one buff type to num with flat and percent values kept apart. In add mode, flat
    /// values are added, the total is multiplied by the percent and floored. In reduce mode, flat
    /// values are subtracted, the total is divided by the percent and ceiled, or floored when isSp
    /// is set.
    /// </summary>
    public static long GetTrueNumByBuff(float num, GameLocalData.BUFFTYPE type, long islandId, bool isAdd = true, int ctype = 0, bool isSp = false)
    {
        float numAdd = 0;
        float numPer = 0;
        long result = 0;
        bool isPercent = false;

        for (int i = 0; i < instance.bufList.Count; i++)
        {
            if (instance.bufList[i].expiredTime == 0 || TimeTools.GetSpanTime(instance.bufList[i].expiredTime) > 0)
            {
                BuffDB db = GameLocalData.GetBuffDBByID(instance.bufList[i].bufId);
                if (db.Type == (int)type)
                {
                    // With the default ctype 0 only Ctype-0 buffs count; callers pass 1 to also
                    // include Ctype-1 buffs.
                    if (db.Ctype == 0 || db.Ctype == ctype)
                    {
                        if (db.ValueType == (int)GameLocalData.BUFVALUETYPE.PERCENT)
                        {
                            isPercent = true;
                            numPer += db.Value;
                        }
                        else
                        {
                            numAdd += db.Value;
                        }
                    }
                }
            }
        }

        // Flat buffs only apply when their sum is positive, so a negative flat total is ignored
        // rather than reversing the change.
        float aNum = (float)num;
        if (isAdd)
        {
            if (numAdd > 0)
            {
                aNum = aNum + numAdd;
            }

            if (isPercent)
            {
                // A zero base becomes 1 before the percent is applied, so a percent buff alone
                // still gives a value such as floor(1 * 1.5) = 1.
                if (aNum == 0)
                {
                    aNum = 1;
                }
                result = Mathf.FloorToInt((float)aNum * (1 + (float)numPer / 10000));
            }
            else
            {
                result = Mathf.FloorToInt(aNum);
            }
        }
        else
        {
            // Reduce example: 300 with flat 20 and percent 5000 gives ceil(280 / 1.5) = 187, or
            // 186 when isSp is set.
            if (numAdd > 0)
            {
                aNum = aNum - numAdd;
            }

            //减法的时候ceil，加法的时候floor
            if (isPercent)
            {
                // A raised value is floored and a reduced value ceiled, so a buffed time never
                // rounds below the exact result unless isSp asks for the floor.
                if (isSp)
                {
                    result = Mathf.FloorToInt((float)aNum / (1 + (float)numPer / 10000));
                }
                else
                {
                    result = Mathf.CeilToInt((float)aNum / (1 + (float)numPer / 10000));
                }
            }
            else
            {
                if (isSp)
                {
                    result = Mathf.FloorToInt(aNum);
                }
                else
                {
                    result = Mathf.CeilToInt(aNum);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// List version of the method above: buffs of any listed type are pooled before the same add or
    /// reduce math. The default ctype is 1 here, and a zero base is not raised to 1.
    /// </summary>
    public static long GetTrueNumByBuff(long num, List<GameLocalData.BUFFTYPE> typeList, long islandId, bool isAdd = true, int ctype = 1, bool isSp = false)
    {
        float numAdd = 0;
        float numPer = 0;
        bool isPercent = false;

        for (int i = 0; i < instance.bufList.Count; i++)
        {
            if (instance.bufList[i].expiredTime == 0 || TimeTools.GetSpanTime(instance.bufList[i].expiredTime) > 0)
            {
                BuffDB db = GameLocalData.GetBuffDBByID(instance.bufList[i].bufId);
                for (int j = 0; j < typeList.Count; j++)
                {
                    if (db.Type == (int)typeList[j])
                    {
                        // One buff can match several listed types and is then counted once per
                        // match.
                        if (db.Ctype == 0 || db.Ctype == ctype)
                        {
                            if (db.ValueType == (int)GameLocalData.BUFVALUETYPE.PERCENT)
                            {
                                isPercent = true;
                                numPer += db.Value;
                            }
                            else
                            {
                                numAdd += db.Value;
                            }
                        }

                    }
                }
            }
        }

        // Add example: 1000 with flat 200 and percent 1000 gives floor(1200 * 1.1) = 1320.
        float aNum = (float)num;
        if (isAdd)
        {
            if (numAdd > 0)
            {
                aNum = aNum + numAdd;
            }

            if (isPercent)
            {
                num = Mathf.FloorToInt((float)aNum * (1 + (float)numPer / 10000));
            }
            else
            {
                num = Mathf.FloorToInt(aNum);
            }
        }
        else
        {
            if (numAdd > 0)
            {
                aNum = aNum - numAdd;
            }

            //减法的时候ceil，加法的时候floor
            if (isPercent)
            {
                if (isSp)
                {
                    num = Mathf.FloorToInt((float)aNum / (1 + (float)numPer / 10000));
                }
                else
                {
                    num = Mathf.CeilToInt((float)aNum / (1 + (float)numPer / 10000));
                }
            }
            else
            {
                if (isSp)
                {
                    num = Mathf.FloorToInt(aNum);
                }
                else
                {
                    num = Mathf.CeilToInt(aNum);
                }
            }
        }

        return num;
    }


    //战报
    public static void InitFightReportList(List<FightReportId> idlist)
    {
        // Merges a server id list that is newest first. When reports are already stored, only
        // leading entries newer than the stored head are prepended; otherwise all are appended.
        if (instance.fightReportIDList.Count > 0)
        {
            List<FightReportId> templist = new List<FightReportId>();
            for (int i = 0; i < idlist.Count; i++)
            {
                // Example: stored head time 100 and incoming times 130, 120, 90 prepend 130 and
                // 120, then stop at 90 even if later entries are newer.
                if (instance.fightReportIDList.Count == 0 || instance.fightReportIDList[0] == null || idlist[i].time > instance.fightReportIDList[0].time)
                {
                    templist.Add(idlist[i]);
                }
                else
                {
                    break;
                }
            }

            if (templist.Count > 0)
            {
                instance.fightReportIDList.InsertRange(0, templist);
            }
        }
        else if (idlist.Count > 0)
        {
            // First load: the whole incoming list is appended in its given order.
            instance.fightReportIDList.AddRange(idlist);
        }
    }

    /// <summary>
    /// Removes the listed report ids. The unread counter drops for each one still marked unread,
    /// the id list is saved, and both local files of every listed id are deleted.
    /// </summary>
    public static void DelFightReport(List<long> idlist)
    {
        List<FightReportId> templist = new List<FightReportId>();
        for (int i = 0; i < FightReportIDList.Count; i++)
        {
            bool flag = false;
            for (int j = 0; j < idlist.Count; j++)
            {
                if (idlist[j] == FightReportIDList[i].id)
                {
                    if (instance.simpleFightReportDic.ContainsKey(FightReportIDList[i].id))
                    {
                        if (instance.simpleFightReportDic[FightReportIDList[i].id].status == 0)
                        {
                            // Only reports whose summary is loaded and still has status 0 lower
                            // the counter.
                            instance.unreadMailCnt[0]--;
                        }
                    }
                    flag = true;
                }
            }

            if (!flag)
            {
                templist.Add(FightReportIDList[i]);
            }
        }

        // Assigns a new list through the setter, so a list obtained earlier from FightReportIDList
        // keeps the removed entries.
        FightReportIDList = templist;
        WriteReport2Local();

        for (int i = 0; i < idlist.Count; i++)
        {
            // Paths join the role id and report id digits directly. For example role 12 and report
            // 345 give "12345.txt" and "12345content.txt".
            MemTools.DelFile(MemTools.s_MemPath + "/" + Roleid + idlist[i] + ".txt");
            MemTools.DelFile(MemTools.s_MemPath + "/" + Roleid + idlist[i] + "content.txt");
        }
       }

    /// <summary>
    /// Adds a new report id at the head, raises the unread fight report counter and saves the id
    /// list. No duplicate check is made.
    /// </summary>
    public static void AddFightReportIdList(long id, int shareType, long time)
    {
        FightReportId sr = new FightReportId();
        sr.id = id;
        sr.types = shareType;
        sr.time = time;
        instance.fightReportIDList.Insert(0, sr);

        instance.unreadMailCnt[0]++;

        WriteReport2Local();
    }

    /// <summary>
    /// Keeps only the first summary for a report id and writes it to disk; later copies are
    /// ignored, not merged.
    /// </summary>
    public static void AddFightReport(SimpleFightReportInfo info)
    {
        if (!instance.simpleFightReportDic.ContainsKey(info.reportId))
        {
            instance.simpleFightReportDic.Add(info.reportId, info);
            WriteSimpleReport2Local(info);
        }
    }

    /// <summary>
    /// Marks a report read once and saves its summary. The summary has to be in
    /// simpleFightReportDic, or the indexer throws KeyNotFoundException. The unread counter is not
    /// changed here.
    /// </summary>
    public static void SetFightReportReaded(long id)
    {
        for (int i = 0; i < instance.fightReportIDList.Count; i++)
        {
            // The status test stops repeat calls from rewriting the file.
            if (instance.fightReportIDList[i].id == id && instance.simpleFightReportDic[instance.fightReportIDList[i].id].status != 1)
            {
                instance.simpleFightReportDic[instance.fightReportIDList[i].id].status = 1;
                instance.simpleFightReportDic[instance.fightReportIDList[i].id].hasChange = true;
                WriteSimpleReport2Local(instance.simpleFightReportDic[instance.fightReportIDList[i].id]);
                break;
            }
        }
    }

    /// <summary>
    /// Saves one summary as a single JSON line in "&lt;Roleid&gt;&lt;reportId&gt;.txt".
    /// </summary>
    public static void WriteSimpleReport2Local(SimpleFightReportInfo report)
    {
        // hasChange is cleared before serializing, so the saved copy always holds false.
        report.hasChange = false;
        string path = MemTools.s_MemPath + "/" + Roleid + report.reportId + ".txt";
        List<string> temp = new List<string>();
        temp.Add(GameJson.ToJson(report));

        MemTools.WriteLinesToFile(path, temp);
    }

    /// <summary>
    /// Saves the report id list, one JSON object per line, skipping null entries.
    /// </summary>
    public static void WriteReport2Local()
    {
        List<string> temp = new List<string>();
        for (int i = 0; i < instance.fightReportIDList.Count; ++i)
        {
            if (instance.fightReportIDList[i] != null)
            {
                temp.Add(GameJson.ToJson(instance.fightReportIDList[i]));
            }
        }

        MemTools.WriteLinesToFile(MemTools.s_MemPath + "/" + Roleid + "reportIdlist.txt", temp);
    }

    /// <summary>
    /// Loads a saved summary into memory. Returns true when the file had content, even if a summary
    /// with that id was already loaded and the new one was ignored.
    /// </summary>
    public static bool ReadSimpleReport4Local(long id)
    {
        List<string> temp = MemTools.ReadLinesFromFile(MemTools.s_MemPath + "/" + Roleid + id + ".txt");
        if (temp != null && temp.Count > 0 && temp[0] != string.Empty)
        {
            // Goes through AddFightReport, which also rewrites the same file.
            AddFightReport(GameJson.ToObject<SimpleFightReportInfo>(temp[0]));
            return true;
        }

        return false;
    }

    /// <summary>
    /// Appends the saved ids to the current list without clearing it, so loading twice lists
    /// reports twice.
    /// </summary>
    public static void ReadReport4Local()
    {
        List<string> temp = MemTools.ReadLinesFromFile(MemTools.s_MemPath + "/" + Roleid + "reportIdlist.txt");
        if (temp != null)
        {
            for (int i = 0; i < temp.Count; ++i)
            {
                FightReportId info = GameJson.ToObject<FightReportId>(temp[i]);

                if (info != null)
                {
                    // Lines that deserialize to null are skipped.
                    instance.fightReportIDList.Add(info);
                }
            }
        }
    }

    //邮件
    public static void InitMailList(List<MailIDInfo> idlist)
    {
        // Same newest-first merge as InitFightReportList, applied to the mail id list.
        if (instance.mailIDList.Count > 0)
        {
            List<MailIDInfo> templist = new List<MailIDInfo>();
            for (int i = 0; i < idlist.Count; i++)
            {
                if (instance.mailIDList.Count == 0 || instance.mailIDList[0] == null || idlist[i].time > instance.mailIDList[0].time)
                {
                    templist.Add(idlist[i]);
                }
                else
                {
                    break;
                }
            }

            if (templist.Count > 0)
            {
                instance.mailIDList.InsertRange(0, templist);
            }
        }
        else if (idlist.Count > 0)
        {
            instance.mailIDList.AddRange(idlist);
        }
    }


    /// <summary>
    /// Removes the listed mail ids. Unread mails lower counter slot 1, the list is saved, and the
    /// two mail files per id are deleted.
    /// </summary>
    public static void DelMail(List<long> idlist)
    {
        List<MailIDInfo> templist = new List<MailIDInfo>();
        for (int i = 0; i < instance.mailIDList.Count; i++)
        {
            bool flag = false;
            for (int j = 0; j < idlist.Count; j++)
            {
                if (idlist[j] == instance.mailIDList[i].id)
                {
                    if (instance.mailDic.ContainsKey(instance.mailIDList[i].id))
                    {
                        if (instance.mailDic[instance.mailIDList[i].id].status == 0)
                        {
                            // Only mails whose body is loaded and still has status 0 lower the
                            // counter.
                            instance.unreadMailCnt[1]--;
                        }
                    }
                    flag = true;
                }

            }

            if (!flag)
            {
                templist.Add(instance.mailIDList[i]);
            }
        }

        instance.mailIDList = templist;
        WriteMailID2Local();

        for (int i = 0; i < idlist.Count; i++)
        {
            MemTools.DelFile(MemTools.s_MemPath + "/" + Roleid + idlist[i] + "mailInfo.txt");
            MemTools.DelFile(MemTools.s_MemPath + "/" + Roleid + idlist[i] + "mailcontent.txt");
        }
    }

    /// <summary>
    /// Puts an id at the head of the mail list without saving or touching the unread counter.
    /// </summary>
    public static void AddMailIdList(MailIDInfo m)
    {
        instance.mailIDList.Insert(0, m);
    }

    /// <summary>
    /// Registers a mail body. A new id goes to the head of the list, raises unread counter 1 and
    /// saves the list; a new body is stored and written to disk.
    /// </summary>
    public static void AddMail(MailInfo info)
    {
        bool flag = true;
        for (int i = 0; i < instance.mailIDList.Count; i++)
        {
            if (instance.mailIDList[i].id == info.id)
            {
                flag = false;
            }
        }

        if (flag)
        {
            MailIDInfo m = new MailIDInfo();
            m.id = info.id;
            m.time = info.sendTime;
            instance.mailIDList.Insert(0, m);

            // Raised whenever the id is new, whatever the mail's status, unlike AddChatInfo.
            instance.unreadMailCnt[1]++;

            WriteMailID2Local();
        }

        if (!instance.mailDic.ContainsKey(info.id))
        {
            instance.mailDic.Add(info.id, info);
            WriteMail2Local(info);
        }
    }


    /// <summary>
    /// Marks a mail read once and saves it. Its body has to be in mailDic, or the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    public static void SetMailReaded(long id)
    {
        for (int i = 0; i < instance.mailIDList.Count; i++)
        {
            if (instance.mailIDList[i].id == id && instance.mailDic[instance.mailIDList[i].id].status != 1)
            {
                instance.mailDic[instance.mailIDList[i].id].status = 1;
                instance.mailDic[instance.mailIDList[i].id].hasChange = true;
                WriteMail2Local(instance.mailDic[instance.mailIDList[i].id]);
                break;
            }
        }
    }

    /// <summary>
    /// Saves one mail as a single JSON line in "&lt;Roleid&gt;&lt;id&gt;mailInfo.txt", with
    /// hasChange cleared first.
    /// </summary>
    public static void WriteMail2Local(MailInfo report)
    {
        report.hasChange = false;
        string path = MemTools.s_MemPath + "/" + Roleid + report.id + "mailInfo.txt";
        List<string> temp = new List<string>();
        temp.Add(GameJson.ToJson(report));
        MemTools.WriteLinesToFile(path, temp);
    }

    /// <summary>
    /// Saves the mail id list, one JSON object per line, skipping nulls.
    /// </summary>
    public static void WriteMailID2Local()
    {
        List<string> temp = new List<string>();
        for (int i = 0; i < instance.mailIDList.Count; ++i)
        {
            if (instance.mailIDList[i] != null)
            {
                temp.Add(GameJson.ToJson(instance.mailIDList[i]));
            }
        }

        MemTools.WriteLinesToFile(MemTools.s_MemPath + "/" + Roleid + "mailIDlist.txt", temp);
    }

    /// <summary>
    /// Loads a saved mail through AddMail. When the id list was read first, the id is already
    /// there, so the unread counter is not raised again.
    /// </summary>
    public static bool ReadMail4Local(long id)
    {
        List<string> temp = MemTools.ReadLinesFromFile(MemTools.s_MemPath + "/" + Roleid + id + "mailInfo.txt");
        if (temp != null && temp.Count > 0 && temp[0] != string.Empty)
        {
            AddMail(GameJson.ToObject<MailInfo>(temp[0]));
            return true;
        }

        return false;
    }

    /// <summary>
    /// Appends every saved line to the mail list, null results included, without clearing the list
    /// first.
    /// </summary>
    public static void ReadMailIDList4Local()
    {
        List<string> temp = MemTools.ReadLinesFromFile(MemTools.s_MemPath + "/" + Roleid + "mailIDlist.txt");
        if (temp != null)
        {
            for (int i = 0; i < temp.Count; ++i)
            {
                instance.mailIDList.Add(GameJson.ToObject<MailIDInfo>(temp[i]));
            }
        }
    }

    //邮件
    public static void InitAllianceMailList(List<MailIDInfo> idlist)
    {
        // Alliance mail version of the newest-first merge used for fight reports and mail.
        if (instance.allianceIDList.Count > 0)
        {
            List<MailIDInfo> templist = new List<MailIDInfo>();
            for (int i = 0; i < idlist.Count; i++)
            {
                if (instance.allianceIDList.Count == 0 || instance.allianceIDList[0] == null || idlist[i].time > instance.allianceIDList[0].time)
                {
                    templist.Add(idlist[i]);
                }
                else
                {
                    break;
                }
            }

            if (templist.Count > 0)
            {
                instance.allianceIDList.InsertRange(0, templist);
            }
        }
        else if (idlist.Count > 0)
        {
            instance.allianceIDList.AddRange(idlist);
        }
    }


    /// <summary>
    /// Removes alliance mail ids. Unread ones lower counter slot 2, the list is saved, and the two
    /// alliance files per id are deleted.
    /// </summary>
    public static void DelAlliance(List<long> idlist)
    {
        List<MailIDInfo> templist = new List<MailIDInfo>();
        for (int i = 0; i < instance.allianceIDList.Count; i++)
        {
            bool flag = false;
            for (int j = 0; j < idlist.Count; j++)
            {
                if (idlist[j] == instance.allianceIDList[i].id)
                {
                    if (instance.allianceDic.ContainsKey(instance.allianceIDList[i].id))
                    {
                        if (instance.allianceDic[instance.allianceIDList[i].id].status == 0)
                        {
                            instance.unreadMailCnt[2]--;
                        }
                    }
                    flag = true;
                }

            }

            if (!flag)
            {
                templist.Add(instance.allianceIDList[i]);
            }
        }

        instance.allianceIDList = templist;
        WriteAllianceID2Local();


        for (int i = 0; i < idlist.Count; i++)
        {
            MemTools.DelFile(MemTools.s_MemPath + "/" + Roleid + idlist[i] + "allianceInfo.txt");
            MemTools.DelFile(MemTools.s_MemPath + "/" + Roleid + idlist[i] + "alliancecontent.txt");
        }
    }

    /// <summary>
    /// Alliance version of AddMail using counter slot 2. The search stops at the first matching id.
    /// </summary>
    public static void AddAlliance(MailInfo info)
    {
        bool flag = true;
        for (int i = 0; i < instance.allianceIDList.Count; i++)
        {
            if (instance.allianceIDList[i].id == info.id)
            {
                flag = false;
                break;
            }
        }

        if (flag)
        {
            MailIDInfo m = new MailIDInfo();
            m.id = info.id;
            m.time = info.sendTime;
            instance.allianceIDList.Insert(0, m);

            // Raised for every new id regardless of status.
            instance.unreadMailCnt[2]++;

            WriteAllianceID2Local();
        }

        if (!instance.allianceDic.ContainsKey(info.id))
        {
            instance.allianceDic.Add(info.id, info);
            WriteAlliance2Local(info);
        }
    }


    /// <summary>
    /// Marks alliance mail read once and saves it; the body has to be in allianceDic.
    /// </summary>
    public static void SetAllianceReaded(long id)
    {
        for (int i = 0; i < instance.allianceIDList.Count; i++)
        {
            if (instance.allianceIDList[i].id == id && instance.allianceDic[instance.allianceIDList[i].id].status != 1)
            {
                instance.allianceDic[instance.allianceIDList[i].id].status = 1;
                instance.allianceDic[instance.allianceIDList[i].id].hasChange = true;
                WriteAlliance2Local(instance.allianceDic[instance.allianceIDList[i].id]);
                break;
            }
        }
    }

    /// <summary>
    /// Saves one alliance mail to "&lt;Roleid&gt;&lt;id&gt;allianceInfo.txt" with hasChange
    /// cleared.
    /// </summary>
    public static void WriteAlliance2Local(MailInfo report)
    {
        report.hasChange = false;
        string path = MemTools.s_MemPath + "/" + Roleid + report.id + "allianceInfo.txt";
        List<string> temp = new List<string>();
        temp.Add(GameJson.ToJson(report));
        MemTools.WriteLinesToFile(path, temp);
    }

    /// <summary>
    /// Saves the alliance id list as JSON lines, skipping nulls.
    /// </summary>
    public static void WriteAllianceID2Local()
    {
        List<string> temp = new List<string>();
        for (int i = 0; i < instance.allianceIDList.Count; ++i)
        {
            if (instance.allianceIDList[i] != null)
            {
                temp.Add(GameJson.ToJson(instance.allianceIDList[i]));
            }
        }

        MemTools.WriteLinesToFile(MemTools.s_MemPath + "/" + Roleid + "allianceIDlist.txt", temp);
    }

    /// <summary>
    /// Loads a saved alliance mail through AddAlliance; returns true when the file had content.
    /// </summary>
    public static bool ReadAlliance4Local(long id)
    {
        List<string> temp = MemTools.ReadLinesFromFile(MemTools.s_MemPath + "/" + Roleid + id + "allianceInfo.txt");
        if (temp != null && temp.Count > 0 && temp[0] != string.Empty)
        {
            AddAlliance(GameJson.ToObject<MailInfo>(temp[0]));
            return true;
        }

        return false;
    }

    /// <summary>
    /// Appends every saved alliance id line without clearing the list.
    /// </summary>
    public static void ReadAllianceIDList4Local()
    {
        List<string> temp = MemTools.ReadLinesFromFile(MemTools.s_MemPath + "/" + Roleid + "allianceIDlist.txt");
        if (temp != null)
        {
            for (int i = 0; i < temp.Count; ++i)
            {
                instance.allianceIDList.Add(GameJson.ToObject<MailIDInfo>(temp[i]));
            }
        }
    }


    //聊天
    public static void InitChatInfoList(List<long> idlist)
    {
        // Merges chat ids. When some are already stored, the incoming list comes first, followed
        // by stored ids it lacks, and that list becomes the stored one.
        if (instance.chatIDList.Count > 0)
        {
            List<long> templist = new List<long>();
            for (int i = 0; i < instance.chatIDList.Count; i++)
            {
                // Example: stored [5, 3] and incoming [7, 5] give [7, 5, 3]. The caller's list
                // object is extended and kept.
                if (!idlist.Contains(instance.chatIDList[i]))
                {
                    templist.Add(instance.chatIDList[i]);
                }
            }

            if (templist.Count > 0)
            {
                idlist.AddRange(templist);
            }

            // From here on the caller's list object is the one stored, so later edits through
            // ChatIDList change it too.
            instance.chatIDList = idlist;
        }
        else if (idlist.Count > 0)
        {
            instance.chatIDList.AddRange(idlist);
        }
    }

    /// <summary>
    /// Deletes the saved world chat file, the one named with type 3.
    /// </summary>
    public static void DelWorldChat()
    {
        MemTools.DelFile(MemTools.s_MemPath + "/" + Roleid + "_type" + 3 + "_chatcontent.txt");
    }

    /// <summary>
    /// Deletes the saved guild chat file, the one named with type 2.
    /// </summary>
    public static void DelGuildChat()
    {
        MemTools.DelFile(MemTools.s_MemPath + "/" + Roleid + "_type" + 2 + "_chatcontent.txt");
    }

    /// <summary>
    /// Removes chat ids. Unread ones lower counter slot 3, the list is saved, and both chat files
    /// per id are deleted.
    /// </summary>
    public static void DelChatInfo(List<long> idlist)
    {
        List<long> templist = new List<long>();
        for (int i = 0; i < instance.chatIDList.Count; i++)
        {
            bool flag = false;
            for (int j = 0; j < idlist.Count; j++)
            {
                if (idlist[j] == instance.chatIDList[i])
                {
                    if (instance.chatDic.ContainsKey(instance.chatIDList[i]))
                    {
                        if (instance.chatDic[instance.chatIDList[i]].status == 0)
                        {
                            instance.unreadMailCnt[3]--;
                        }
                    }
                    flag = true;
                }

            }

            if (!flag)
            {
                templist.Add(instance.chatIDList[i]);
            }
        }

        instance.chatIDList = templist;
        WriteChatID2Local();

        for (int i = 0; i < idlist.Count; i++)
        {
            MemTools.DelFile(MemTools.s_MemPath + "/" + Roleid + idlist[i] + "chatInfo.txt");
            MemTools.DelFile(MemTools.s_MemPath + "/" + Roleid + idlist[i] + "chatcontent.txt");
        }
    }

    /// <summary>
    /// Puts an id at the head of the chat list without saving or counting it.
    /// </summary>
    public static void AddChatIdList(long id)
    {
        instance.chatIDList.Insert(0, id);
    }

    /// <summary>
    /// Registers a chat. A new id goes to the head of the list and is saved; a new ChatInfo is
    /// stored and written to disk.
    /// </summary>
    public static void AddChatInfo(ChatInfo info)
    {
        bool flag = true;
        for (int i = 0; i < instance.chatIDList.Count; i++)
        {
            if (instance.chatIDList[i] == info.chatID)
            {
                flag = false;
                break;
            }
        }

        if (flag)
        {
            instance.chatIDList.Insert(0, info.chatID);

            //非世界聊天红点计数
            if (info.status == 0)
            {
                // Unlike mail, only a chat with status 0 raises the counter.
                instance.unreadMailCnt[3]++;
            }

            WriteChatID2Local();
        }

        if (!instance.chatDic.ContainsKey(info.chatID))
        {
            instance.chatDic.Add(info.chatID, info);
            WriteChatInfo2Local(info);
        }
    }


    /// <summary>
    /// Marks a chat read once and saves it; the chat has to be in chatDic.
    /// </summary>
    public static void SetChatInfoReaded(long id)
    {
        for (int i = 0; i < instance.chatIDList.Count; i++)
        {
            if (instance.chatIDList[i] == id && instance.chatDic[instance.chatIDList[i]].status != 1)
            {
                instance.chatDic[instance.chatIDList[i]].status = 1;
                instance.chatDic[instance.chatIDList[i]].hasChange = true;
                WriteChatInfo2Local(instance.chatDic[instance.chatIDList[i]]);
                break;
            }
        }
    }

    /// <summary>
    /// Saves one chat to "&lt;Roleid&gt;&lt;chatID&gt;chatInfo.txt" with hasChange cleared.
    /// </summary>
    public static void WriteChatInfo2Local(ChatInfo report)
    {
        report.hasChange = false;
        string path = MemTools.s_MemPath + "/" + Roleid + report.chatID + "chatInfo.txt";
        List<string> temp = new List<string>();
        temp.Add(GameJson.ToJson(report));
        MemTools.WriteLinesToFile(path, temp);
    }

    /// <summary>
    /// Chat ids are saved as plain numbers, one per line, not as JSON.
    /// </summary>
    public static void WriteChatID2Local()
    {
        List<string> temp = new List<string>();
        for (int i = 0; i < instance.chatIDList.Count; ++i)
        {
            temp.Add(instance.chatIDList[i].ToString());
        }

        MemTools.WriteLinesToFile(MemTools.s_MemPath + "/" + Roleid + "chatIDlist.txt", temp);
    }

    /// <summary>
    /// Returns the saved chat, or null, without adding it to chatDic or the id list.
    /// </summary>
    public static ChatInfo ReadChatInfo4Local(long id)
    {
        List<string> temp = MemTools.ReadLinesFromFile(MemTools.s_MemPath + "/" + Roleid + id + "chatInfo.txt");

        if (temp != null && temp.Count > 0 && temp[0] != string.Empty)
        {
            return GameJson.ToObject<ChatInfo>(temp[0]);
        }

        return null;
    }

    /// <summary>
    /// Appends the saved ids without clearing. long.Parse throws FormatException on a line that is
    /// not a number.
    /// </summary>
    public static void ReadChatIDList4Local()
    {
        List<string> temp = MemTools.ReadLinesFromFile(MemTools.s_MemPath + "/" + Roleid + "chatIDlist.txt");
        if (temp != null)
        {
            for (int i = 0; i < temp.Count; ++i)
            {
                instance.chatIDList.Add(long.Parse(temp[i]));
            }
        }
    }

    /// <summary>
    /// True when a collection point exists at (x, y).
    /// </summary>
    public static bool PointIsCollect(int x, int y)
    {
        for (int i = 0; i < instance.collectPointList.Count; i++)
        {
            if (instance.collectPointList[i].x == x && instance.collectPointList[i].y == y)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Frees the captains that led teams on the island, then takes the island out of IslandList.
    /// </summary>
    public static void RemoveIsland(long iid)
    {
        int index = -1;
        if (instance.teamDic.ContainsKey(iid))
        {
            for (int i = 0; i < instance.teamDic[iid].Count; i++)
            {
                // Uses GetCaptain with a null check, so a leader missing from captainList is
                // skipped.
                if (instance.teamDic[iid][i].leaderId > 0)
                {
                    Captain cp = GetCaptain(instance.teamDic[iid][i].leaderId);
                    if (cp != null)
                    {
                        cp.teamId = 0;
                    }
                }
            }
        }

        for (int i = 0; i < instance.islandList.Count; i++)
        {
            if (instance.islandList[i].id == iid)
            {
                index = i;
                break;
            }
        }

        if (index > 0)
        {
            instance.islandList.RemoveAt(index);
        }
    }

    /// <summary>
    /// Drops the island at (x, y) with its research, warehouse, ship, team, building, defence and
    /// queue data.
    /// </summary>
    public static void GiveupIsland(int x, int y)
    {
        // When the main island is the one given up, its index is recomputed before the removal
        // below.
        if (instance.islandList[instance.mainLandIndex].x == x && instance.islandList[instance.mainLandIndex].y == y)
        {
            ResetIslandIndex();
        }

        for (int i = 0; i < instance.islandList.Count; i++)
        {
            if (instance.islandList[i].x == x && instance.islandList[i].y == y)
            {
                long iid = instance.islandList[i].id;
                // Dictionary.Remove on a missing key just returns false, so islands with partial
                // data are handled.
                instance.scienceInfoDic.Remove(iid);
                instance.storageInfoDic.Remove(iid);
                instance.spaceShipDic.Remove(iid);
                instance.teamDic.Remove(iid);
                instance.buildingInfoDic.Remove(iid);
                instance.fangyuBuildingInfoDic.Remove(iid);
                instance.productListDic.Remove(iid);

                RemoveIsland(iid);
            }
        }
    }

    /// <summary>
    /// True when id is in the alliance's application list. myAlliance must not be null, since only
    /// applyList is checked for null.
    /// </summary>
    public static bool IsApplyAllianceByID(long id)
    {
        if (instance.myAlliance.applyList != null && instance.myAlliance.applyList.Count > 0)
        {
            for (int i = 0; i < instance.myAlliance.applyList.Count; i++)
            {
                if (instance.myAlliance.applyList[i] == id)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Counts captains with this template id, the same count as GetCaptainNum without a quality.
    /// </summary>
    public static int GetHeroCntByID(int id)
    {
        int cnt = 0;
        for (int i = 0; i < instance.captainList.Count; i++)
        {
            if (instance.captainList[i].tmpId == id)
            {
                cnt++;
            }
        }


        return cnt;
    }

    /// <summary>
    /// True when roleid is a member of the player's alliance. With no alliance or no member list
    /// the result is false.
    /// </summary>
    public static bool IsInOneAlliance(long roleid)
    {
        if (instance.myAlliance != null && instance.myAlliance.memberList != null)
        {
            for (int i = 0; i < instance.myAlliance.memberList.Count; i++)
            {
                if (instance.myAlliance.memberList[i].roleId == roleid)
                {
                    return true;
                }
            }

        }

        return false;
    }

    /// <summary>
    /// Purchase count: a formula over the "BuyMoneyParameter" setting, the worker cap and the level
    /// of building template 13, rounded down to hundreds, minus the main island's goumailiCount.
    /// </summary>
    public static int GetSaleCnt()
    {
        long islandid = instance.islandList[instance.mainLandIndex].id;
		string[] temp = GameLocalData.GetSettingDBByParam("BuyMoneyParameter").Value.Split('|');
		BuildingInfo info = GetBuildingInfoByTid(islandid, 13);
		int lv = 0;
		if (info != null)
		{
			lv = info.level;
		}
		// With parts p0..p5: ceil((p0 + people^p1 * (lv + p2)^p3 * p4) * p5), then / 100 * 100 in
		// integer math. Example: 100 + 200 * 4 * 0.5 = 500, times 1.23 gives 615, rounded to 600,
		// and a count of 2 leaves 598.
		int dddd = UnityEngine.Mathf.CeilToInt((float.Parse(temp[0]) + Mathf.Pow((float)GetPeopleAll(islandid), float.Parse(temp[1])) * Mathf.Pow(lv + float.Parse(temp[2]), float.Parse(temp[3])) * float.Parse(temp[4])) * float.Parse(temp[5])) / 100 * 100;

		//所有物品通用购买价格
		return dddd - instance.islandList[instance.mainLandIndex].goumailiCount;
    }

    /// <summary>
    /// 获取 建造列表
    /// </summary>
    public static List<BuildListData> GetBuildList()
    {
        // One blank row per usable build slot: the BUILD queue count plus the base number.
        // Main-island buildings and then defences that are in progress fill the rows in order.
        List<BuildListData> ret = new List<BuildListData>();
        for (int i = 0; i < instance.factoryProductList.Count; i++)
        {
            if (instance.factoryProductList[i].type == (int)GameLocalData.PRODUCTTYPE.BUILD)
            {
                // A FactoryProductList without a BUILD entry produces no rows.
                for (int j = 0; j < instance.factoryProductList[i].count + GameLocalData.GetBaseBuildingNum(); j++)
                {
                    ret.Add(BuildListData.CreateData());
                }
            }
        }

        // valid_index indexes into the pre-made rows, so there have to be at least as many rows as
        // items in progress.
        int valid_index = 0;
        for (int i = 0; i < instance.buildingInfoDic[instance.islandList[instance.mainLandIndex].id].Count; i++)
        {
            if (instance.buildingInfoDic[instance.islandList[instance.mainLandIndex].id][i].status != 3)
            {
                int time = TimeTools.GetSpanTime(instance.buildingInfoDic[instance.islandList[instance.mainLandIndex].id][i].endTime);
                if (time > 0)
                {
                    ret[valid_index].id = instance.buildingInfoDic[instance.islandList[instance.mainLandIndex].id][i].tmpId;
                    ret[valid_index].name = GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(instance.buildingInfoDic[instance.islandList[instance.mainLandIndex].id][i].tmpId).name);
                    ret[valid_index].icon = GameLocalData.GetBuildingDBByBID(instance.buildingInfoDic[instance.islandList[instance.mainLandIndex].id][i].tmpId).Icon;
                    ret[valid_index].time = instance.buildingInfoDic[instance.islandList[instance.mainLandIndex].id][i].endTime;

                    ret[valid_index].allSec = GameLocalData.GetBuildingDBByBIDLv(instance.buildingInfoDic[instance.islandList[instance.mainLandIndex].id][i].tmpId, instance.buildingInfoDic[instance.islandList[instance.mainLandIndex].id][i].level + 1).Time;
                    // The next level's Time is scaled by 10, reduced by BuildSpeed buffs with
                    // ctype 1, then divided by 10 again. For example 60 with a 2000 percent buff
                    // becomes ceil(600 / 1.2) / 10 = 50.
                    ret[valid_index].allSec = (int)GetTrueNumByBuff(ret[valid_index].allSec * 10, GameLocalData.BUFFTYPE.BuildSpeed, instance.islandList[instance.mainLandIndex].id, false, 1) / 10;

                    valid_index++;
                }
            }
        }

        // A defence counts as in progress while its endTime is in the future.
        for (int i = 0; i < instance.fangyuBuildingInfoDic[instance.islandList[instance.mainLandIndex].id].Count; i++)
        {
            int time = TimeTools.GetSpanTime(instance.fangyuBuildingInfoDic[instance.islandList[instance.mainLandIndex].id][i].endTime);
            if (time > 0)
            {
                ret[valid_index].id = instance.fangyuBuildingInfoDic[instance.islandList[instance.mainLandIndex].id][i].tmpId;
                ret[valid_index].name = GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(instance.fangyuBuildingInfoDic[instance.islandList[instance.mainLandIndex].id][i].tmpId).name);
                ret[valid_index].icon = GameLocalData.GetBuildingDBByBID(instance.fangyuBuildingInfoDic[instance.islandList[instance.mainLandIndex].id][i].tmpId).Icon;
                ret[valid_index].time = instance.fangyuBuildingInfoDic[instance.islandList[instance.mainLandIndex].id][i].endTime;

                int temp = 0;
                BuildingInfo info = GetBuildingInfoByTid(instance.islandList[instance.mainLandIndex].id, (int)GameLocalData.BUILD.AIGEZHEN);
                if (info != null)
                {
                    temp = info.level;
                }
                // The table row for the current AIGEZHEN level (0 without it) gives the base
                // maximum, which the Jianfangyu bonus then raises.
                DefenseBudlingDB db = GameLocalData.GetDefenseBudlingDB(instance.fangyuBuildingInfoDic[instance.islandList[instance.mainLandIndex].id][i].tmpId, temp);
                long maxNum = db.MaxNumber;

                int trueNum = 0;

                List<GameLocalData.BUFFTYPE> typeList = new List<GameLocalData.BUFFTYPE>();
                typeList.Add(GameLocalData.BUFFTYPE.Jianfangyu);
                trueNum = (int)GetTrueNumByBuff(maxNum, typeList, instance.islandList[instance.mainLandIndex].id, true);

                // Time for the units still missing, Times * (max - count) * 10, shortened by
                // FYBuildSpeed. Unlike the building rows, it is not divided by 10 afterwards.
                ret[valid_index].allSec = (int)GetTrueNumByBuff(db.Times * (trueNum - instance.fangyuBuildingInfoDic[instance.islandList[instance.mainLandIndex].id][i].count) * 10, GameLocalData.BUFFTYPE.FYBuildSpeed, instance.islandList[instance.mainLandIndex].id, false, 1);
                valid_index++;
            }

        }
    
        return ret;
    }

    /// <summary>
    /// 获取 研究列表
    /// </summary>
    public static List<ScienceListData> GetScienceListData()
    {
        // Starts from the base research slot count and adds a row whenever more research is in
        // progress than there are slots.
        List<ScienceListData> ret = new List<ScienceListData>();
        for (int i = 0; i < GameLocalData.GetBaseScienceNum(); i++)
        {
            ret.Add(ScienceListData.CreateData());
        }
        int valid_index = 0;
        for (int i = 0; i < PlayerData.ScienceInfoDic[instance.islandList[instance.mainLandIndex].id].Count; i++)
        {
            if (PlayerData.ScienceInfoDic[instance.islandList[instance.mainLandIndex].id][i].status != 3)
            {
                // New rows are created on demand, so this list cannot run short the way
                // GetBuildList can.
                if (valid_index == ret.Count)
                {
                    ret.Add(ScienceListData.CreateData());
                }
                ret[valid_index].id = PlayerData.ScienceInfoDic[instance.islandList[instance.mainLandIndex].id][i].tmpId;
                ret[valid_index].name = GameLocalData.GetLocalText(GameLocalData.GetTechnologyDBByTID(PlayerData.ScienceInfoDic[instance.islandList[instance.mainLandIndex].id][i].tmpId).name);
                ret[valid_index].icon = GameLocalData.GetTechnologyDBByTID(PlayerData.ScienceInfoDic[instance.islandList[instance.mainLandIndex].id][i].tmpId).Icon;
                ret[valid_index].time = PlayerData.ScienceInfoDic[instance.islandList[instance.mainLandIndex].id][i].endTime;

                ret[valid_index].allSec = GameLocalData.GetTechnologyDBByTIDLV(PlayerData.ScienceInfoDic[instance.islandList[instance.mainLandIndex].id][i].tmpId, PlayerData.ScienceInfoDic[instance.islandList[instance.mainLandIndex].id][i].level).Time;
                // Base time for the current level, scaled by 10, reduced by ResearchSpe buffs with
                // ctype 1, then divided by 10.
                ret[valid_index].allSec = (int)GetTrueNumByBuff(ret[valid_index].allSec * 10, GameLocalData.BUFFTYPE.ResearchSpe, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1) / 10;
                valid_index++;
            }
        }

        return ret;
    }


    /// <summary>
    /// True for lines from the player's own mother island, or, when in an alliance, lines whose
    /// attacker is a member.
    /// </summary>
    public static bool CheckLineBelongToAlliance(LineInfo info)
    {
        if (MyAlliance == null || MyAlliance.info == null)
        {
            if (info.islandid == GetMotherIslandID())
            {
                return true;
            }

            return false;
        }
        else
        {
            if (info.islandid == GetMotherIslandID())
            {
                return true;
            }

            for (int i = 0; i < MyAlliance.memberList.Count; i++)
            {
                if (MyAlliance.memberList[i].roleId == info.atkerId)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Without an alliance, true when the player is the defender. With one, true when the defender
    /// is a member or the player, provided the member list is not empty.
    /// </summary>
    public static bool CheckLineBelongToEnemy(LineInfo info)
    {
        if (MyAlliance == null || MyAlliance.info == null)
        {
            if (info.definerId == Roleid)
            {
                return true;
            }

            return false;
        }
        else
        {
            for (int i = 0; i < MyAlliance.memberList.Count; i++)
            {
                if (MyAlliance.memberList[i].roleId == info.definerId || info.definerId == Roleid)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Whether a line leaves from this side. Gift lines never do. Without an alliance the player
    /// must be the attacker. With one, a member defender rules it out, and otherwise a member
    /// attacker qualifies.
    /// </summary>
    public static bool CheckLineDepartIsAlliance(LineInfo info)
    {
        if (info.chuzhengType == (int)GameLocalData.CHUZHENGTYPE.GIFT)
        {
            return false;
        }
        if (MyAlliance == null || MyAlliance.info == null)
        {
            if (info.atkerId == Roleid)
            {
                return true;
            }

            return false;
        }
        else
        {
            // The defender check comes first, so a move between two members is not counted as
            // departing.
            for (int i = 0; i < MyAlliance.memberList.Count; i++)
            {
                if (MyAlliance.memberList[i].roleId == info.definerId)
                {
                    return false;
                }
            }

            for (int i = 0; i < MyAlliance.memberList.Count; i++)
            {
                if (MyAlliance.memberList[i].roleId == info.atkerId)
                {
                    return true;
                }
            }

        }

        return false;
    }

    /// <summary>
    /// Mirror of CheckLineDepartIsAlliance for the target. Gift lines and lines with a member
    /// attacker are excluded; otherwise a member defender, or the player without an alliance,
    /// qualifies.
    /// </summary>
    public static bool CheckLineTargetIsAlliance(LineInfo info)
    {
        if (info.chuzhengType == (int)GameLocalData.CHUZHENGTYPE.GIFT)
        {
            return false;
        }
        if (MyAlliance == null || MyAlliance.info == null)
        {
            if (info.definerId == Roleid)
            {
                return true;
            }

            return false;
        }
        else
        {
            for (int i = 0; i < MyAlliance.memberList.Count; i++)
            {
                if (info.atkerId == MyAlliance.memberList[i].roleId)
                {
                    return false;
                }
            }

            for (int i = 0; i < MyAlliance.memberList.Count; i++)
            {
                if (MyAlliance.memberList[i].roleId == info.definerId)
                {
                    return true;
                }
            }

        }

        return false;
    }

    /// <summary>
    /// True only for non-gift lines from outside the alliance that target this player and arrive at
    /// the main island's coordinates. RefreshWarningDict uses it to decide which lines get
    /// warnings.
    /// </summary>
    public static bool CheckLineTargetIsMine(LineInfo info)
    {
        if (info.chuzhengType == (int)GameLocalData.CHUZHENGTYPE.GIFT)
        {
            return false;
        }
        if (MyAlliance != null && MyAlliance.info != null)
        {
            for (int i = 0; i < MyAlliance.memberList.Count; i++)
            {
                if (info.atkerId == MyAlliance.memberList[i].roleId) 
                {
                    return false;
                }
            }
        }

        // Both the defender id and the exact arrival point must match, so attacks on the player's
        // other islands are not counted.
        if (info.definerId == Roleid && info.arriveX == IslandList[MainLandIndex].x && info.arriveY == IslandList[MainLandIndex].y)
        {
            return true;
        }

        return false;
    }

    //同步报警通知列表，并请求新增报警的行军详情
    public static void RefreshWorningNotice()
    {
        // Makes the notice list's keys match warningDict. Stale notices are dropped and new ids
        // are added with a null placeholder, then their details are requested from the server.
        List<long> newList = new List<long>();
        List<long> delList = new List<long>();
        // Keys to drop are collected first, because removing entries while enumerating Keys would
        // throw InvalidOperationException.
        foreach (long key in SysNotice.WorNotice.Keys)
        {
            if (!instance.warningDict.ContainsKey(key))
            {
                delList.Add(key);
            }
        }

        for (int i = 0; i < delList.Count; i++)
        {
            SysNotice.WorNotice.Remove(delList[i]);
        }

        // Only ids added in this call go into newList, so ids that already have notices are not
        // requested again.
        foreach (long key in instance.warningDict.Keys)
        {
            if (!SysNotice.WorNotice.ContainsKey(key))
            {
                SysNotice.WorNotice.Add(key, null);
                newList.Add(key);
            }
        }

        // The request is started even when newList is empty. The callback fills only notices that
        // still exist when the answer arrives.
        CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetLineInfo(newList, (List<LineDetailInfo> dlist) =>
        {
            for (int k = 0; k < dlist.Count; k++)
            {
                if (SysNotice.WorNotice.ContainsKey(dlist[k].teamId))
                {
                    // The time and departure point come from the local line, and the attacker and
                    // guild names from the server details.
                    LineInfo line = GetLine(dlist[k].teamId);
                    SysNotice.WorNotice[dlist[k].teamId] = new WorningInfo();
                    SysNotice.WorNotice[dlist[k].teamId].time = line.time;
                    SysNotice.WorNotice[dlist[k].teamId].x = line.departX;
                    SysNotice.WorNotice[dlist[k].teamId].y = line.departY;
                    SysNotice.WorNotice[dlist[k].teamId].name = dlist[k].atkerName;
                    SysNotice.WorNotice[dlist[k].teamId].gname = dlist[k].atkerGuildName;
                }
            }
        }));
    }

    /// <summary>
    /// Int overload: sets guild help times on every main-island building with this template id.
    /// Skipped when buildings or islands are empty.
    /// </summary>
    public static void SetBuildGuildHelpTimes(int buid, int times)
    {
        UnityEngine.Debug.LogError("SetBuildGuildHelpTimes  int id" + buid);
        if (instance.buildingInfoDic.Count == 0 || instance.islandList.Count == 0)
        {
            return;
        }

        for (int i = 0; i < instance.buildingInfoDic[instance.islandList[instance.mainLandIndex].id].Count;i++ )
        {
            if (instance.buildingInfoDic[instance.islandList[instance.mainLandIndex].id][i].tmpId == buid)
            {
                instance.buildingInfoDic[instance.islandList[instance.mainLandIndex].id][i].guildHelp = times;
            }
        }
    }

    /// <summary>
    /// Long overload matching the building record id instead of the template. An int argument
    /// selects the overload above.
    /// </summary>
    public static void SetBuildGuildHelpTimes( long buid,int times )
    {
        UnityEngine.Debug.LogError("SetBuildGuildHelpTimes  long id" + buid);
        if (instance.buildingInfoDic.Count == 0 || instance.islandList.Count == 0)
        {
            return;
        }

        for (int i = 0; i < instance.buildingInfoDic[instance.islandList[instance.mainLandIndex].id].Count;i++ )
        {
            if (instance.buildingInfoDic[instance.islandList[instance.mainLandIndex].id][i].id == buid)
            {
                instance.buildingInfoDic[instance.islandList[instance.mainLandIndex].id][i].guildHelp = times;
            }
        }
    }

    /// <summary>
    /// Tests one bit of courseFlag1. For example, index 3 gives mask 8, and the result is true when
    /// that bit is set.
    /// </summary>
    public static bool GetFlagValue(int index)
    {
        // The mask is built as an int shift, then widened to long.
        long num = 1 << index;
        long res = instance.roleInfo.courseFlag1 & num;
        return res == num; 
    }

    /// <summary>
    /// Sets guild help times on every main-island defensive building with this template; the island
    /// must have a defence list.
    /// </summary>
    public static void SetFYBuildGuildHelpTimes(int buid, int times)
    {
        for (int i = 0; i < instance.fangyuBuildingInfoDic[instance.islandList[instance.mainLandIndex].id].Count; i++)
        {
            if (instance.fangyuBuildingInfoDic[instance.islandList[instance.mainLandIndex].id][i].tmpId == buid)
            {
                instance.fangyuBuildingInfoDic[instance.islandList[instance.mainLandIndex].id][i].guildhelp = times;
            }
        }
    }

    /// <summary>
    /// Int overload matching research by template id.
    /// </summary>
    public static void SetTechGuildHelpTimes( int tecid,int times )
    {
        UnityEngine.Debug.LogError("SetTechGuildHelpTimes  int id" + tecid);
        for (int i = 0; i < instance.scienceInfoDic[instance.islandList[instance.mainLandIndex].id].Count;i++ )
        {
            if (instance.scienceInfoDic[instance.islandList[instance.mainLandIndex].id][i].tmpId == tecid)
            {
                instance.scienceInfoDic[instance.islandList[instance.mainLandIndex].id][i].guildHelp =  times;
            }
        }
    }

    /// <summary>
    /// Long overload matching research by record id.
    /// </summary>
    public static void SetTechGuildHelpTimes( long tecid,int times )
    {
        UnityEngine.Debug.LogError("SetTechGuildHelpTimes  long id" + tecid);
        for (int i = 0; i < instance.scienceInfoDic[instance.islandList[instance.mainLandIndex].id].Count;i++ )
        {
            if (instance.scienceInfoDic[instance.islandList[instance.mainLandIndex].id][i].id == tecid)
            {
                instance.scienceInfoDic[instance.islandList[instance.mainLandIndex].id][i].guildHelp =  times;
            }
        }
    }

    /// <summary>
    /// Sets or clears one bit of courseFlag1, then sends the whole flag word to the server. The
    /// second argument is 2 when isend is set and 1 otherwise.
    /// </summary>
    public static void SetFlagValue(int index, bool value,bool isend=false)
    {
        long num = 1 << index;
        if (!value)
        {
            // The inverted mask keeps every other bit: flags 13 (binary 1101) with index 2 give 13
            // AND NOT 4 = 9.
            num = ~num;
            instance.roleInfo.courseFlag1 = instance.roleInfo.courseFlag1 & num;
        }
        else
        {
            instance.roleInfo.courseFlag1 = instance.roleInfo.courseFlag1 | num;
        }
        // The request is started without waiting, so the local flags change before the server
        // acknowledges them.
        if (!isend)
        {
            CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.Xinshoujiaocheng(instance.roleInfo.courseFlag1, 1));
        }
        else
        {
            CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.Xinshoujiaocheng(instance.roleInfo.courseFlag1, 2));
        }

    }

    /// <summary>
    /// Same test as the radar step in RefreshData: true when any warning time has already passed.
    /// </summary>
    public static bool IsShowWarning()
    {
        bool flag = false;
        List<long> lines = new List<long>(instance.warningDict.Keys);
        for (int i = 0; i < lines.Count; i++)
        {
            int timeAt = TimeTools.GetSpanTime(instance.warningDict[lines[i]]);
            if (timeAt <= 0)
            {
                flag = true;
                break;
            }
        }

        return flag;
    }


    /// <summary>
    /// 获取所有可建造建筑的数量（科技类型和事务类型的建筑个数总和）
    /// 显示在建造科技页数上
    /// </summary>
    /// <returns></returns>
    public static int GetBuildingRedPointNum()
    {
        // Adds up GetBuildNumByType for types 1 to 4 on the main island. Type 4 goes to the
        // defensive-building branch and counts every defence in progress.
        int num = 0;
        for (int i = 0; i < 4; i++)
        {
            int temp = GetBuildNumByType(instance.islandList[instance.mainLandIndex].id,i+1);
            if (temp >= 0)
            {
                num = num + temp;
            }
        }
        return num;
    }

    /// <summary>
    /// Each captain adds its table FightScore plus its level times FightScoreStar. Captains with no
    /// HerosDB row for their template and quality are skipped.
    /// </summary>
    public static int GetAllHeroFightP()
    {
        int value = 0;

        for (int i = 0; i < instance.captainList.Count; i++)
        {
            HerosDB db = GameLocalData.GetHerosDBByID(instance.captainList[i].tmpId, instance.captainList[i].quality);
            if (db == null)
            {
                continue;
            }

            // Example: FightScore 100, FightScoreStar 20 and level 5 add 100 + 5 * 20 = 200.
            value += db.FightScore + instance.captainList[i].lv * db.FightScoreStar;
        }

        return value;
        
    }

    /// <summary>
    /// Combat score of main-island ships, idle ones plus those assigned to teams, each unit's
    /// FightScore times its count. Both dictionaries need entries for the main island.
    /// </summary>
    public static int GetAllShipFightP()
    {
        int value = 0;
        //舰船
        List<SpaceShipInfo> dict = instance.spaceShipDic[instance.islandList[instance.mainLandIndex].id];
        for (int i = 0; i < dict.Count; i++)
        {
            UnitsDB db = GameLocalData.GetUnitsDBByID(dict[i].templateId);
            if (db != null)
            {
                value += db.FightScore * dict[i].count;
            }
        }

        //小队 舰队
        long iid = instance.islandList[instance.mainLandIndex].id;
        // Team members are counted from each team's info list, so ships already in teams are not
        // missed.
        List<TeamInfo> dict2 = instance.teamDic[iid];
        for (int i = 0; i < dict2.Count; i++)
        {
           for(int j = 0;j<dict2[i].info.Count;j++)
           {
               UnitsDB db = GameLocalData.GetUnitsDBByID(dict2[i].info[j].tempId);
               if (db != null)
               {
                   value += db.FightScore * dict2[i].info[j].count;
               }
           }
        }

        return value;
    }

    /// <summary>
    /// Combat score of main-island structures: built buildings score by their level row, and
    /// defences score by count times the FightScore of their unit.
    /// </summary>
    public static int GetAllBuildFightP()
    {
        int value = 0;

		//建筑
		List<BuildingInfo> dict = instance.buildingInfoDic[instance.islandList[instance.mainLandIndex].id];
		List<FangyuBuildingInfo> dict2 = instance.fangyuBuildingInfoDic[instance.islandList[instance.mainLandIndex].id];

		for (int i = 0; i < dict.Count; i++)
		{
            if (dict[i].level <= 0)
            {
                continue;
            }
			BuildingDB db = GameLocalData.GetBuildingDBByBIDLv(dict[i].tmpId, dict[i].level);

			if (db != null)
			{
				value += db.FightScore;
			}
		}

		//防御型建筑按数量计算对应单位的战力
		for (int i = 0; i < dict2.Count; i++)
		{
            // Defences with no units score nothing and are skipped before any table lookup.
            if (dict2[i].count <= 0)
            {
                continue;
            }
            int num = (int)dict2[i].count;
			// A defence's unit comes from BuildingDB.UnitId. A missing building row logs an error
			// and the entry is skipped.
			BuildingDB db = GameLocalData.GetBuildingDBByID(dict2[i].tmpId);
            if (db == null)
            {
                UnityEngine.Debug.LogError("builddb is null");
                continue;
            }
            UnitsDB db2 = GameLocalData.GetUnitsDBByID(db.UnitId);
			if (db2 != null)
			{
				value += db2.FightScore * num;
			}
		}

        return value;
    }

    /// <summary>
    /// Adds the FightScore of every main-island research at its current level, skipping entries at
    /// level 0 or with no table row.
    /// </summary>
    public static int GetAllTecFightP()
    {
        int value = 0;

        List<ScienceInfo> dict = instance.scienceInfoDic[instance.islandList[instance.mainLandIndex].id];
        for (int i = 0; i < dict.Count; i++)
        {
            if (dict[i].level <= 0)
            {
                continue;
            }
            TechnologyDB db = GameLocalData.GetTechnologyDBByTIDLV(dict[i].tmpId, dict[i].level);
            if (db != null)
            {
                value += db.FightScore;
            }
        }

        return value;
    }

    /// <summary>
    /// TryGetValue leaves temp null when the id is absent, so the result can be null.
    /// </summary>
    public static ServenDayRewardInfo GetSevenDayInfoByID(int id)
    {
        ServenDayRewardInfo temp = null;
        instance.sevendayRwdDic.TryGetValue(id, out temp);
        return temp;
    }

    public static ServenDayShopInfo GetSevenDayShopInfoByID(int id)
    {
        ServenDayShopInfo temp = null;
        instance.sevendayShopDic.TryGetValue(id, out temp);
        return temp;
    }


    /// <summary>
    /// Counts one purchase for a seven-day shop id, creating the entry with count 1 the first time.
    /// </summary>
    public static void addServenDayShopTimes(int id)
    {
        if (instance.sevendayShopDic.ContainsKey(id))
        {
            instance.sevendayShopDic[id].count++;
        }
        else
        {
            ServenDayShopInfo temp = new ServenDayShopInfo();
            temp.id = id;
            temp.count = 1;
            instance.sevendayShopDic.Add(id, temp);
        }
    }

    /// <summary>
    /// Buffed time for the next research level: the level lv + 1 row's Time times 10, reduced by
    /// ResearchSpe with ctype 1. Returns 0 when there is no next level.
    /// </summary>
    public static int GetTrueSecForTech(int tid, int lv)
    {
        int num = 0;
        TechnologyDB ddd = GameLocalData.GetTechnologyDBByTIDLV(tid, lv + 1);
        if (ddd != null)
        {
            num = (int)GetTrueNumByBuff(ddd.Time * 10, GameLocalData.BUFFTYPE.ResearchSpe, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1);
        }
        else
        {
            num = 0;
        }

        // num is already an int, so CeilToInt returns it unchanged.
        return UnityEngine.Mathf.CeilToInt(num);
    }

    /// <summary>
    /// Unbuffed time of level lv itself, times 10; 0 when the row is missing.
    /// </summary>
    public static int GetSecForTech(int tid, int lv)
    {
        int num = 0;
        TechnologyDB ddd = GameLocalData.GetTechnologyDBByTIDLV(tid, lv);
        if (ddd != null)
        {
            num = ddd.Time * 10;
        }
        else
        {
            num = 0;
        }

        return UnityEngine.Mathf.CeilToInt(num);
    }

    /// <summary>
    /// Maximum count of a defence: the table MaxNumber for the AIGEZHEN level, raised by Jianfangyu
    /// buffs. Returns 0 without that building or a matching row.
    /// </summary>
    public static int GetFyBuildMax(int tid)
    {
        int num = 0;
        BuildingInfo info = GetBuildingInfoByTid(instance.islandList[instance.mainLandIndex].id, (int)GameLocalData.BUILD.AIGEZHEN);
        if (info != null)
        {
            num = info.level;
        }
        if (num > 0)
        {
            DefenseBudlingDB ddd = GameLocalData.GetDefenseBudlingDB(tid, num);
            if (ddd != null)
            {
                long maxNum = ddd.MaxNumber;
                int trueMaxNum = 0;

                //防护建筑限制类加成计算
                List<GameLocalData.BUFFTYPE> typeList = new List<GameLocalData.BUFFTYPE>();
                typeList.Add(GameLocalData.BUFFTYPE.Jianfangyu);
                trueMaxNum = (int)GetTrueNumByBuff(maxNum, typeList, instance.islandList[instance.mainLandIndex].id, true);

                return trueMaxNum;
            }
        }

        return 0;
    }

    /// <summary>
    /// Time to build the missing units, Times * (maxCnt - curCnt) * 10, reduced by FYBuildSpeed.
    /// Example: Times 6, max 10 and current 4 give 360, and a 2000 percent buff gives ceil(360 /
    /// 1.2) = 300.
    /// </summary>
    public static int GetFyBuildSecSubAll(int tid, int curCnt, int maxCnt)
    {
        int num = 0;
        BuildingInfo info = GetBuildingInfoByTid(instance.islandList[instance.mainLandIndex].id, (int)GameLocalData.BUILD.AIGEZHEN);
        if (info != null)
        {
            num = info.level;
        }
        if (num > 0)
        {
            DefenseBudlingDB ddd = GameLocalData.GetDefenseBudlingDB(tid, num);
            if (ddd != null)
            {
                int all = (int)GetTrueNumByBuff(ddd.Times * (maxCnt - curCnt) * 10, GameLocalData.BUFFTYPE.FYBuildSpeed, instance.islandList[instance.mainLandIndex].id, false, 1);
                return all;
            }
        }

        return 0;
    }

    /// <summary>
    /// Matches the activity's id field against type; returns null when absent.
    /// </summary>
    public static Activity GetActivityByType(int type)
    {
        for (int i = 0; i < instance.activity.Count; i++)
        {
            if (instance.activity[i].id == type)
            {
                return instance.activity[i];
            }
        }

        return null;
    }

    /// <summary>
    /// True while activity 1 exists and is in the EVENT_FIGHTAUTO state.
    /// </summary>
    public static bool IsRelicWar()
    {
        Activity ac = GetActivityByType(1);
        if (ac != null && ac.status == (int)GameLocalData.EVENTSTATE.EVENT_FIGHTAUTO)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Open slots for a shop: the base factory number plus the FYBUILD queue count for shoptype 1,
    /// or the LINGJIAN count otherwise. The matching queue entry must exist, since its count is
    /// read without a null check.
    /// </summary>
    public static int GetOpenCnt(int shoptype)
    {
        int num = 0;
        if (shoptype == 1)
        {
            num = GameLocalData.GetBaseFactoryNum() + GetFactoryProduct((int)GameLocalData.PRODUCTTYPE.FYBUILD).count;
        }
        else
        {
            num = GameLocalData.GetBaseFactoryNum() + GetFactoryProduct((int)GameLocalData.PRODUCTTYPE.LINGJIAN).count;
        }

        return num;
    }

    /// <summary>
    /// Current sub id of the gift at this index, or 0 when none is stored.
    /// </summary>
    public static int GetGiftNowSubIDByIndex(int index)
    {
        for (int i = 0; i < instance.gifts.Count; i++)
        {
            if (instance.gifts[i].index == index)
            {
                return instance.gifts[i].subid;
            }
        }

        return 0;
    }

    /// <summary>
    /// Next sub id of the gift at this index. An index not found, or a gift already at the table
    /// maximum, gives 1.
    /// </summary>
    public static int GetGiftNextSubIDByIndex(int index)
    {
        for (int i = 0; i < instance.gifts.Count; i++)
        {
            // Example: subid 2 with a maximum of 3 returns 3, while subid 3 returns 1.
            if (instance.gifts[i].index == index && instance.gifts[i].subid < GameLocalData.GetgiftsMaxSubIDByIndex(index))
            {
                return instance.gifts[i].subid + 1;
            }
        }

        return 1;
    }

    /// <summary>
    /// Stored version string of the gift at this index, or string.Empty when absent.
    /// </summary>
    public static string GetGiftVersionByIndex(int index)
    {
        for (int i = 0; i < instance.gifts.Count; i++)
        {
            if (instance.gifts[i].index == index)
            {
                return instance.gifts[i].version;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// End time of the month card with this id, or 0 when the player has none.
    /// </summary>
    public static long GetMonthCardEndTimeByID(int id)
    {
        for (int i = 0; i < instance.monthcard.Count; i++)
        {
            if (instance.monthcard[i].id == id)
            {
                return instance.monthcard[i].endtime;
            }
        }

        return 0;
    }

    /// <summary>
    /// Last reward time of the card with this id, or 0 when absent.
    /// </summary>
    public static long GetMonthCardLastRewardTimeByID(int id)
    {
        for (int i = 0; i < instance.monthcard.Count; i++)
        {
            if (instance.monthcard[i].id == id)
            {
                return instance.monthcard[i].lastrewardtime;
            }
        }

        return 0;
    }


    /// <summary>
    /// Stamps the current server time as the last reward time on every card with this id.
    /// </summary>
    public static void SetMonthCardLastRewardTimeByID(int id)
    {
        for (int i = 0; i < instance.monthcard.Count; i++)
        {
            if (instance.monthcard[i].id == id)
            {
                instance.monthcard[i].lastrewardtime = ServerData.SystemTime;
            }
        }
    }

    /// <summary>
    /// True when any card's end time is still after the current server time.
    /// </summary>
    public static bool IsHaveMonthCard()
    {
        for (int i = 0; i < instance.monthcard.Count; i++)
        {
            if (instance.monthcard[i].endtime > ServerData.SystemTime)
            {
                return true;
            }
        }

        return false;
    }

   
    /// <summary>
    /// Counts guild gifts in STATE_1 whose end time has not passed; a gift ending exactly now still
    /// counts.
    /// </summary>
    public static int GetGuildGiftsNum()
    {
        int num = 0;
        for (int i = 0; i < instance.guildGift.Count; i++)
        {
            if (instance.guildGift[i].status == (int)GameLocalData.GIFTSTATE.STATE_1 && instance.guildGift[i].endtime >= ServerData.SystemTime)
            {
                num++; 
            }
        }

        return num;
    }
}
