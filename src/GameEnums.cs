/// <summary>
/// Shared integer codes, some as enums and some as static classes of int constants. The constant
/// classes compare with plain ints without a cast, while enum members need one. Several enums give
/// two names the same value, as TaskStatus does with FINISH and HAVE_GOT at 3. Such names are
/// interchangeable in comparisons, and a switch cannot list both as separate cases.
/// </summary>
public enum TaskStatus { FINISH = 3, HAVE_GOT = 3, TOGETPRIZE = 4 }
public enum TaskType { PLAYER = 1 }
public enum TASK_STATUS { TASK_STATUS_ACTIVE = 3 }
public class TaskBean { public enum TaskStatus { COMPLETE = 3 } }
public enum ShopType { Nomall = 1, Guild = 2 }
public enum RechargeType { WeiXin = 1, ZhiFuBao = 2 }
public static class RewardType { public const int ITEM = 1; }
public enum eItemReward { Gold = 1, Item = 2, Hero = 4, Unit = 5 }
public enum MailType { REPORT = 3 }
public enum MAIL_FILTER_TYPE { AllMail = 0 }
public enum NoticeType { NORMAL = 1 }
public static class MainChat { public const int None = -1, GUILDCHAT = 2, WORLD = 3, VIPWORLD = 4; }
public static class CHATTYPE { public const int PRIVATE = 1; }
public static class ChatContentType { public const int JIJIEBILL = 2, MASSBILL = 5; }
public class ChatManager { public enum Channel { World = 1 } }
/// <summary>
/// Only UI_Rank1 has an explicit value and the rest count up by one, so UI_Protecter1 is 23,
/// UI_Recharge 40 and UI_AllianceGifts 42. Inserting or reordering a member shifts every later
/// value.
/// </summary>
public enum FrameType { UI_Rank1 = 22, UI_Protecter1, UI_Vip, UI_Rank2, UI_AllianceMember, UI_AllianceHelp, UI_AllianceSetting, UI_AllianceOtherInfo, UI_MailChat, UI_SevenDayActivty,
	UI_jingjikeji, UI_FYKeji, UI_WarkEJI, UI_GONGYEKEji, UI_FYBuild, UI_SevenDayShop, UI_RelicMain, UI_CityBuffList, UI_Recharge, UI_Gifts, UI_AllianceGifts }
public static class InitType { public const int ChatOtherPlayer = 23; }
public static class BottomButtonPreset { public const int ALLIANCE = 4; }
public enum UI_MODE { MARKET = 10 }
public enum UIName { JingJiKeJiUI = 40 }
public enum UIBottomType { UIT_AllianceInformation = 29, UIT_RankingPlayerInfomation = 30 }
public enum UILayers { CURTAIN = 8 }
public static class MASK_TYPE { public const int RENDERTEXTURE = 9; }
public enum FLAG_TYPE { m_oneFlag = 1 }
public enum Flags { UPDATE_ROLE = 3 }
public static class CommonPopupType { public const int OneButton = 2; }
public enum ButtonTextID { Immediately = 0 }
public enum GuaiWuType { SignRes = 2, KillGuaiWu2 = 4, Assemble = 13 }
public enum Action_Status { Line = 2 }
/// <summary>
/// No and Uncomplete share 1, and END and NotOpen share 3.
/// </summary>
public enum ScienceStatus { No = 1, Uncomplete = 1, END = 3, NotOpen = 3 }
public enum BuildStatus { No = 1, END = 3 }
public enum BUILDSTATUS { UPGRADE = 1 }
/// <summary>
/// Both members are 3, so they compare equal.
/// </summary>
public enum ISLANDSTATUS { SCIENCE_FREE = 3, FACTORY_FREE = 3 }
public enum BUILD { DEFENSE_SUPER_FACTORY = 21 }
public enum BUILDINGINFOTID { YINHANGSUO = 13 }
public enum BuildingList { BUILD_ALLIANCE_BUILDING = 15 }
/// <summary>
/// LMSWDT is a const alias for Type.ALLIANCE, so it equals 15 once cast to int.
/// </summary>
public class BuildingType { public enum Type { ALLIANCE = 15 } public const Type LMSWDT = Type.ALLIANCE; }
public enum DefenseBudlingType { FANGYU = 2 }
public enum SPEED_TYPE { BUILD = 1, SCINECE = 5, FANGYU_BUILD = 10 }
public enum GOLD_MAIN_TYPE { ACCELERATE = 5 }
public enum VIPTHING { BUILDING = 1, TECHNOLOGY = 2 }
/// <summary>
/// Every value is explicit, so the gaps between levels are deliberate and members must not be
/// renumbered.
/// </summary>
public enum RealSpyLevel { Level2 = 2, Level3 = 3, Level4 = 4, Level6 = 6, Level9 = 9, Level12 = 12, Level15 = 15, Level18 = 18, Level19 = 19, Level24 = 24, Level30 = 30 }
/// <summary>
/// Nested static classes give scoped constants, such as SEnum.FightType.TYPE_FIGHT_WITH_ROB with
/// the value 3.
/// </summary>
public static class SEnum
{
	public const int MailMainGroupNum = 10;
	public static class FightType { public const int TYPE_FIGHT_WITH_ATTACK = 1, TYPE_FIGHT_WITH_MONSTER = 2, TYPE_FIGHT_WITH_ROB = 3, TYPE_FIGHT_WITH_FARM = 4, TYPE_FIGHT_WITH_LOOTED = 5, TYPE_FIGHT_WITH_EXPROB = 6; }
	public static class FightSubType { public const int TYPE_FIGHT_WITH_DEFENCER = 1; }
}
