/*
 * Row types for static game tables, one instance per table row: each class is a flat record of
 * public fields with no logic, and every class carries the System.Serializable attribute. Numbers
 * are int, long or float, while many compound-looking values such as rewards, commodities,
 * conditions and points are held as raw strings whose inner format these types do not check.
 * Fields a loader never sets keep the C# defaults, 0 for numbers and null for strings. ActivityDB
 * is the only type with members beyond plain fields, namely its constants.
 */
using System;

/// <summary>
/// Id_cs is the key field here and in PostDB, rather than the Id used by types such as ShopDB. min
/// and max are independent ints, so the type accepts any pair, and Reward1 stays an unparsed
/// string.
/// </summary>
[System.Serializable]
public class ActiveDB
{
    public int Id_cs;
    public int Type;
    public int min;
    public int max;
    public string Reward1;
}

[System.Serializable]
public class ActivityDB
{
    /// <summary>
    /// RELIC_WAR and STATE_OFF share the value 1, so a raw 1 reads as either one depending on the
    /// field it is compared with; a state of 0 or 3 matches neither STATE_OFF nor STATE_ON.
    /// </summary>
    public const int RELIC_WAR = 1, STATE_OFF = 1, STATE_ON = 2;
    public string Name;
    public string Name1;
    public string icon;
    public int ActType;
    /// <summary>
    /// FirstTime is text while Duration and Nexttime are ints, so the start must be converted
    /// before any arithmetic with them.
    /// </summary>
    public string FirstTime;
    public int Duration;
    public int Nexttime;
    public string Desc;
    public string Desc1;
    public int Alliance;
    public int ActivityMonsterId;
}

/// <summary>
/// Same fields in the same order as ShopDB, except that ShopDB adds SubType.
/// </summary>
[System.Serializable]
public class AffiliateStoreDB
{
    public int Id;
    public string Name;
    public string Desc;
    public int Order;
    public int Tab;
    public int Label;
    public int Times;
    public string Commodity;
    public int Price;
}

/// <summary>
/// The five attack groups are separate string fields rather than a list, so they must be read by
/// name, and a group the data leaves out stays null.
/// </summary>
[System.Serializable]
public class AiDB
{
    public int Id;
    public string AttackGroup1;
    public string AttackGroup2;
    public string AttackGroup3;
    public string AttackGroup4;
    public string AttackGroup5;
}

[System.Serializable]
public class AllianceBuffDB
{
    public int Index;
    public int Id;
    public int BuffId;
    public string Desc1;
    public int NumberType;
}

/// <summary>
/// Exp is a long here, unlike the int Exp of BuildingDB or HerosLevelDB, so only this type can hold
/// values above 2,147,483,647.
/// </summary>
[System.Serializable]
public class AllianceBuffLvDB
{
    public int Id;
    public long Exp;

}

/// <summary>
/// Field names here are lowercase, and C# treats id and Id as different members, so code written
/// for Id on other row types will not compile against this one.
/// </summary>
[System.Serializable]
public class AllianceIconDB
{
    public int id;
    public int icon;
    public string desc;
}

[System.Serializable]
public class ApplicaConditionsDB
{
    public int Id;
    public string Conditions;
    public string Conditions1;
    public int Sort;
}

[System.Serializable]
public class AvatarDB
{
    public int id;
    /// <summary>
    /// name holds an int, not text, unlike the string Name of types such as ShopDB.
    /// </summary>
    public int name;
    public string Desc;
}

[System.Serializable]
public class BroadcastDB
{
    public int Id;
    public string Content;
    public string Content1;
    public string Des;
}

/// <summary>
/// Value is an int, so a fractional buff amount cannot be stored directly; ValueType is a separate
/// int alongside it.
/// </summary>
[System.Serializable]
public class BuffDB
{
    public int Id;
    public int GroupId;
    public string Name;
    public string Des;
    public int Type;
    public int ObjType;
    public int ValueType;
    public int Value;
    public int Stype; //判断状态
    public int Ctype; //是否出现给领主
}

/// <summary>
/// Shares many field names with TechnologyDB, among them Level, Time, Resource, Condition, BuffId,
/// Desc2, Desc22, help and NextLvClear, so both row types describe leveled entries in the same
/// shape.
/// </summary>
[System.Serializable]
public class BuildingDB
{
    public int Id;
    public int BudlingId;
    public string name;
    public string name1;
    public string Desc;
    public string Desc1;
	public string Desc2;
	public string Desc22;
    public int SubIsland;
    public int BudlingType;
    public int ShowType;
    public int Sequence;
    public int Level;
    public int Time;
    public int Space;
    public string Resource;
    public string UseItem;
    public int Pop;
    public int Exp;
    public int Icon;
    public int LevelDown;
    public string Condition;
    public string Display;
    public string CollectValue;
    /// <summary>
    /// BuffId is a string here, while AllianceBuffDB holds a single int BuffId.
    /// </summary>
    public string BuffId;
    public int UnitId;
    public int DefenseBudlingId;
    public int FightScore;
	public int help;
    public int IsShow;
    public string NextLvClear;

}

/// <summary>
/// Id is a string in this type and Type is the int, the reverse of types such as BuffDB.
/// </summary>
[System.Serializable]
public class CityBuffDB
{
    public int Type;
    public string Name;
    public string Desc;
    public int Icon;
    public string Id;
}

/// <summary>
/// AllianceGiftsId, buff and buffname are held as raw strings.
/// </summary>
[System.Serializable]
public class CreatureDB
{
    public int Id;
    public string Name;
    public string Name1;
    public string Dsc;
    public string Dsc1;
    public int Level; //有几种星等
    public int Type;//0采矿 1采气 2采油 3生产资源 4生产材料 5生产货物 6生产舰船零件 7怪物 8对话/调查 9公会礼物
    public int Rendezvous;
    public int Search;
    public int Icon;
    public int GroupId;
    public string Geology;
    public string Geology1;
    public int Size;
    public string buffname;
    public string buff;
    public string AllianceGiftsId;

}

/// <summary>
/// Has no Id field; rows carry BudlingId and BudlingLv as ints instead.
/// </summary>
[System.Serializable]
public class DefenseBudlingDB
{
    public int BudlingLv;
    public string Name;
    public int BudlingId;
    public int MaxNumber;
    public int Price;
    public int Pop;
    public int Times;
}

/// <summary>
/// DropGroupId is an int here and in ExploreDB but a string in GatherDB and MonsterGroupDB, so
/// values from those two need converting before they can be compared with this field.
/// </summary>
[System.Serializable]
public class DropDB
{
    public int DropGroupId;
    public int DropType;
    public string Desc;
    /// <summary>
    /// Resource, Item and Ship are three separate strings, so each kind of drop is read from its
    /// own field.
    /// </summary>
    public string Resource;
    public string Item;
    public string Ship;
}

[System.Serializable]
public class ErrorCodeDB
{
    /// <summary>
    /// Name is a number here, not text; the strings are Text and Desc.
    /// </summary>
    public int Name;
    public string Text;
    public string Desc;
}

[System.Serializable]
public class ExploreDB
{
    public int ID;
    public int Time;
    public int DropGroupId;
}

[System.Serializable]
public class FightReportDB
{
    public int Id;
    public int Type;
    public int SubType;
    public string MainTitle;
    public string SubTitle;
    public string Text;
}

/// <summary>
/// The seven Formula coefficients are floats, so fractional factors survive; TypeFormula is the
/// only int besides Id.
/// </summary>
[System.Serializable]
public class FightScoreDB
{
    public int Id;
    public float HpFormula;
    public float AtkAirFormula;
    public float AtkGroundFormula;
    public float DefFormula;
    public float AtkRepairFormula;
    public float MarchSpeedFormula;
    public float CarryFormula;
    public int TypeFormula;
}

/// <summary>
/// Two string fields with no key, so rows can only be told apart by position or content.
/// </summary>
[System.Serializable]
public class FightTestDB
{
    public string Number1;
    public string Number2;
}

[System.Serializable]
public class GameCourseActionDB
{
    public int ID; //对应GameCourse的ID
    public int Type; //1:Arrow 2:Text 3:UIAnim 4:Wait
    public int Index;
    public string TargetPath;
}

[System.Serializable]
public class GameCourseArrowDB
{
    public int index;
    public int angle;
    public int time;
    public string pos1; //可以为空，Panel有值
    public string pos2; //Target的偏移
    /// <summary>
    /// The field is a string even though its codes are numbers, so they arrive as text;
    /// GameCourseNpcDB keeps its position as an int instead.
    /// </summary>
    public string position; //0:中央偏上 1:中央 2:上 3:下 4:左 5:右 6:坐标 7:不变 8:恒定
    public string extraData; //恒定坐标x,y,zrot数据
    public int type;
}

/// <summary>
/// ActionID is a string while GameCourseActionDB.ID is an int, so any match between them needs a
/// conversion.
/// </summary>
[System.Serializable]
public class GameCourseDB
{
    public int ID;
    public string TriggerType;
    public string TriggerData; //目标路径
    public string ActionID; //执行动作的id
    public int IsRepeat;
    public int end;
}

[System.Serializable]
public class GameCourseNpcDB
{
    public int index;
    public string text;
    public string offsetPos;
    public int position;
}

[System.Serializable]
public class GameCourseUIAnimDB
{
    public int index;
    public string targetPath;
    public string Pos1;
    public string Pos2;
    public int time;
}

[System.Serializable]
public class GatherDB
{
    public int Id;
    public string desc;
    public string value;
    public string DropGroupId;
    public string TechnologyId;
}

/// <summary>
/// Item0 to Item20 give 21 separate item slots; a slot the data leaves out stays null, and code
/// reading them must address each one by name.
/// </summary>
[System.Serializable]
public class GiftsDB
{
    public int Id;
    public string Name;
    public string Desc;
    public int Icon;
    public int Index;
    public int Group;
    public int SubId;
    /// <summary>
    /// StartTimes is text while Times is an int.
    /// </summary>
    public string StartTimes;
    public int Times;
    public int IsTurn;
    public int DiamondNum;
    public string Item0;
    public string Item1;
    public string Item2;
    public string Item3;
    public string Item4;
    public string Item5;
    public string Item6;
    public string Item7;
    public string Item8;
    public string Item9;
    public string Item10;
    public string Item11;
    public string Item12;
    public string Item13;
    public string Item14;
    public string Item15;
    public string Item16;
    public string Item17;
    public string Item18;
    public string Item19;
    public string Item20;
}

/// <summary>
/// Five project groups, each made of three strings: projectN, projectNN and projectNID, for N from
/// 1 to 5.
/// </summary>
[System.Serializable]
public class HelpDB
{
    public int Id;
    public int type;
    public int BudlingId;
    public string name1;
    public string project1;
    public string project11;
    public string project1ID;
    public string project2;
    public string project22;
    public string project2ID;
    public string project3;
    public string project33;
    public string project3ID;
    public string project4;
    public string project44;
    public string project4ID;
    public string project5;
    public string project55;
    public string project5ID;
}

/// <summary>
/// Price is a string here, unlike the int Price of ShopDB and AffiliateStoreDB.
/// </summary>
[System.Serializable]
public class HeroShopDB
{
    public int Id;
    public string Name;
    public string Desc;
    public int Icon;
    public int Paint;
    public int Paint1;
    public int Star;
    public int Quality;
    public int Order;
    public string Commodity;
    public string Price;
}

/// <summary>
/// Inborn1 to Inborn3 and Skill1 to Skill3 are fixed int slots, three of each; UpQualityItem and
/// CommanderNumber are strings.
/// </summary>
[System.Serializable]
public class HerosDB
{
    public int Id;
    public string Name;
    public string Name1;
    public string Desc;
    public int Icon;
    public int Paint;
    public int Paint1;
    public int IsExchange;
    public int Star;
    public int MaxLv;
    public int Quality;
    public string UpQualityItem;
    public string CommanderNumber;
    public int Inborn1;
    public int Inborn2;
    public int Inborn3;
    public int Skill1;
    public int Skill2;
    public int Skill3;
    public int FightScore;
    public int FightScoreStar;
}

[System.Serializable]
public class HerosLevelDB
{
    public int HeroId;
    public int Level;
    public int Exp;
}

[System.Serializable]
public class InvestigateDB
{
    public int Type;
    public int SubType; // 类型内区分
    public int BaseTime; // 侦查默认时间
    public int Parameter; // 参数（复制的次数）
}

/// <summary>
/// Five categories, Army, Resource, Material, Goods and ShipParts, each pair a Range string with a
/// Desc string.
/// </summary>
[System.Serializable]
public class InvestigationDB
{
    public int Id;
    public string ArmyRange;
    public string ArmyDesc;
    public string ResourceRange;
    public string ResourceDesc;
    public string MaterialRange;
    public string MaterialDesc;
    public string GoodsRange;
    public string GoodsDesc;
    public string ShipPartsRange;
    public string ShipPartsDesc;
}

[System.Serializable]
public class ItemDB
{
    public int Id;
    public int MainType;
    public int SecondaryType;
    public int Space;
    public int Stacking;
    public string Name;
    public string Name1;
    public string Desc;
    public string Desc1;
    public int Icon1;
    public int Icon2;
    public int Quality;
    public int Type;
    public int Aims;
    /// <summary>
    /// Buff, BuffE and BuffTime are separate strings, so any pairing between their entries rests on
    /// the data, not on this type.
    /// </summary>
    public string Buff;
    public string BuffE;
    public string BuffTime;
    public int DropId;
    public string UseRestrict;
    public int Whethercost;
    public string Recycle;
    public int UseAble;
    public int UseType;
    public int AddVipExp;
    public string Value;
    public int RollTime;
    public int Weight;
    public int Order;
    public int Shop;
    public int UseExp;
    public int HerosId;
}

[System.Serializable]
public class JungleTimesDB
{
    public int CreatureId;
    public int PhysicalCapacity;
    public string UseItemId;
}

[System.Serializable]
public class LabelDB
{
    public int Id;
    public string Name;
}

/// <summary>
/// Text plus one string per language, fifteen language columns in all; a language column the data
/// leaves out stays null.
/// </summary>
[System.Serializable]
public class LangureDB
{
    public string Text;
    public string Lang_S_Chinese;
    public string Lang_T_Chinese;
    public string Lang_English;
    public string Lang_French;
    public string Lang_German;
    public string Lang_Spanish;
    public string Lang_Italiano;
    public string Lang_Dutch;
    public string Lang_Norwegian;
    public string Lang_Portuguese;
    public string Lang_Turkish;
    public string Lang_Japanese;
    public string Lang_Korean;
    public string Lang_Russian;
    public string Lang_Arabic;
}

[System.Serializable]
public class LangureSettingDB
{
    public int Id;
    public string Name;
    public int Icon;
    public string Atlas;
    public int Sort;
    public string Desc;
}

/// <summary>
/// Holds two parallel sets of MainTitle, SubTitle and Text, the second set suffixed with 1.
/// </summary>
[System.Serializable]
public class MailDB
{
    public int Id;
    public string MainTitle;
    public string SubTitle;
    public string Text;
    public string MainTitle1;
    public string SubTitle1;
    public string Text1;
}

/// <summary>
/// MaxIslandPoint is an int while MaxMonsterPoint, MaxResourcePoint and MaxExplorePoint are
/// strings.
/// </summary>
[System.Serializable]
public class MapAreaDB
{
    public int Id;
    public string Area;
    public int Migration;
    public int MaxIslandPoint;
    public int PlayerAreaBorn;
    public string MaxMonsterPoint;
    public string MaxResourcePoint;
    public string MaxExplorePoint;
    public int RobotPoint;
    public int IsSpecial;
}

[System.Serializable]
public class MapEditDB
{
    public int Id;
    public int CreatureId;
    public string Point;
}

[System.Serializable]
public class MonsterGroupDB
{
    public int GroupId;
    public string Hero;
    public string Unit;
    public string BuffId;
    public string DropGroupId;
    public string Desc;
}

[System.Serializable]
public class MoonCardDB
{
    public int Id;
    public string Name;
    public string Name1;
    public string Desc;
    public string Desc1;
    public string Buff;
    public string Reward;
    /// <summary>
    /// Time is a string here, unlike the long endtime of MonthCardInfo.
    /// </summary>
    public string Time;
}

[System.Serializable]
public class OnLineRewardsDB
{
    public int Id;
    public int ControlCenterLv;
    public int Weight;
    public string Reward;
}

[System.Serializable]
public class PartRecipeDB
{
    public int Id;
    public int Time;
    public int Pop;
    public string Resource;
    public int TechnologyPoint;
    public int Exp;
    public string Name;
    public string Name1;
    public int Icon;
    public string Condition;
    public string Recipe;
    public int ItemId;
    public int WorkShop;
    public int SubClass;
    public int SecondaryType;
    public int Sequence;
    public int Star;
    public int IsShow;
}

/// <summary>
/// cnPay and usPay are ints, so a fractional price cannot be stored directly.
/// </summary>
[System.Serializable]
public class PayDB
{
    public int Id;
    public int Type;
    public string Name;
    public string Name1;
    public int Icon;
    public int cnPay;   // 零售价
    public int usPay;   // 普通价
    public int VipExp;  // Vip经验
    public int Grade;	// Vip等级
    public int Addition;
    public string Desc;
    public string Desc1;
    public int SYID; //商用計費點iOS
}

[System.Serializable]
public class PlayerDataShowDB
{
    public int Index;
    public int Type; // 1.领主资料，2.领主资料－作战记录（军队统帅/舰队统帅缩写）
    public string Desc;
    public int SubType;
    public string Desc1;
    public int NumberType; // 是否显示为百分比 0 不是百分比 1 是百分比
}

[System.Serializable]
public class PostDB
{
    public int Id_cs;
    public string Post;
    public string Post1;
    public int Places;
    public string Right1;
    public string Right2;
}

/// <summary>
/// Times and Parameter are the only fields, with no key.
/// </summary>
[System.Serializable]
public class PvpPlunderDB
{
    public int Times;
    public int Parameter;
}

/// <summary>
/// Condition and Commodity are strings; CostZijin and CostZuanshi are two separate int costs.
/// </summary>
[System.Serializable]
public class RandomItemDB
{
    public int Id;
    public int GroupId;
    public int Weight;
    public string Condition;
    public string Commodity;
    public int CostZijin;
    public int CostZuanshi;
}

/// <summary>
/// Like PvpPlunderDB, a two-int row with no key field.
/// </summary>
[System.Serializable]
public class RepairShipDB
{
    public int FightType;
    public int Parameter;
}

/// <summary>
/// Six int parameters, A through F, follow the RangeMin and RangeMax pair.
/// </summary>
[System.Serializable]
public class ResourceDiscountDB
{
    public int Type;
    public int RangeMin;//BCDE为取值范围
    public int RangeMax;
    public int ParameterA;
    public int ParameterB;
    public int ParameterC;
    public int ParameterD;
    public int ParameterE;
    public int ParameterF;
}

/// <summary>
/// icon1 and icon2 are strings while Icon1 is an int; C# treats icon1 and Icon1 as different fields
/// because names are case sensitive.
/// </summary>
[System.Serializable]
public class ResourcesDB
{
    public int id;
    public string name;
    public string icon1;
    public string icon2;
    public string resPath;
    public int Icon1;
    public int speed;
}

/// <summary>
/// Ore, Gas and Oil each appear twice, once plain and once with the Team prefix, all as ints.
/// </summary>
[System.Serializable]
public class RobotDB
{
    public int Id;
    public int CCLv;
    public int LvUpDays;
    public int Ore;
    public int Gas;
    public int Oil;
    public int TeamOre;
    public int TeamGas;
    public int TeamOil;
    public int FightScore;
}

[System.Serializable]
public class SecondaryTypeDB
{
    public int id;
    public string name;
    public string name1;
}

/// <summary>
/// Both Param and Value are strings, so numeric settings arrive as text and must be converted where
/// used.
/// </summary>
[System.Serializable]
public class SettingDB
{
    public string Param;
    public string Value;
}

[System.Serializable]
public class SevenDaysDB
{
    public int Index;
    public int Days;
    public int TabType;
    public string TabName;
    public string TargetType;
    public string Desc;
    public int GetType;
    public string Reward;
    public int IsGo;
}

[System.Serializable]
public class SevenDaysShopDB
{
    public int Index;
    public int Times;
    public string Name;
    public string NameKey;
    public string Commodity;
    public int Price;
}

[System.Serializable]
public class ShopDB
{
    public int Id;
    public string Name;
    public string Desc;
    public int Order;
    public int Tab;
    public int Label;
    public int Times;
    public string Commodity;
    public int Price;
    public int SubType;
}

[System.Serializable]
public class SkillDB
{
    public int Id;
    public string Name;
    public string Name1;
    public string Desc;
    public string Desc1;
    public string Desc2;
    public string Desc3;
    public int Icon;
    public int SkillId;
    public int Lv;
    public int ConsumeSkillPoint;
    public int Type;  //技能类型 1主动 2被动（技能属性） 3由道具自动释放技能
    public int UseType; //使用类型 1攻击 2恢复 3buff
    public int Time;  //技能持续时间
    public int Cd;    //技能冷却时间
    public string TargetType;  //对那些单位类型有效
    public string Effect;  //效果类型
    public string BuffId;//Buff Id
    /// <summary>
    /// Kept as a string, not a number, so the value is not range-checked by this type.
    /// </summary>
    public string StartProbability;  //成功率
    public int Continue; //buff是否累加 1不可累加(赋值) 2可以累加(叠加)
    public string AddType;  //效果类型
}

[System.Serializable]
public class SoundDB
{
    public int Id;
    public string Name;
    public string Desc;
}

/// <summary>
/// GId and Id are separate ints; Reward, Condition and Purchase stay raw strings.
/// </summary>
[System.Serializable]
public class TaskDB
{
    public int GId;
    public int Id;
    public int NextTaskId;
    public int TaskType;
    public string Name;
    public string Desc;
    public int Icon;
    public string Reward;
    public string Condition;
    public string Purchase;
    public int Active;
    public int IsGo;
}

/// <summary>
/// Carries both Id and TechnologyId, as BuildingDB carries Id and BudlingId.
/// </summary>
[System.Serializable]
public class TechnologyDB
{
    public int Id;
    public int TechnologyId;
    public int TechnologyType;
    public int ShowType;
    public int Sequence;
    public int Level;
    public int Time;
    public string Resource;
    public int Exp;
    public string name;
    public string name1;
    public string Desc;
    public string Desc1;
    public string Desc2;
    public string Desc22;
    public int Icon;
    public string Condition;
    public string BuffId;
    public int SubIsland;
    public int FightScore;
	public int help;
    public string NextLvClear;

}

[System.Serializable]
public class TipsDB
{
    public int Id;
    public string Name;
    public string Desc;
}

[System.Serializable]
public class TypedefDB
{
    public int Id;
    public string Name;
    public string Name1;
    public int icon;
    public int icon1;
}

[System.Serializable]
public class UninhabitedIslandDB
{
    public int Id;
    public string DefenseArmy;
}

/// <summary>
/// Combat stats are ints, while Expend, Value, HeroExp and RepairResource stay raw strings.
/// </summary>
[System.Serializable]
public class UnitsDB
{
    public int Id;
    public string Name;
    public string Name1;
    public string Desc;
    public string Desc1; //战斗备注参数
    public int Icon;
    public string UnitPosition; //训练地点
    public int Star;
    public int UnitType; //0陆军 1 海军
    public int UnitTypeIcon; //军队类型图标
    public int GroundType; //适应地面
    public int TargetType;
    public int AiId;
    public int Special;
    public int Space;
    public int Hp;
    public int AtkAir; //对空
    public int AtkGround; //对地
    public int AtkRepair; //对船载
    public int Def;
    public int AtkSpeed;
    public int Hit;
    public int Avo;
    public int MarchSpeed;
    public int Carry;
    public int Energy;
    public int BuildingID;
    public string Expend;
    public string Value;
    public string HeroExp;
    public int RepairPriority;
    public string RepairResource; 
    public int RepairTime;
    public int FightScoreId;
    public int FightScore;
    public int IsTeam;
    public int IsShow;
}

/// <summary>
/// Exp and VipExp are two separate int fields; Free, Pay, Pri and Week are strings.
/// </summary>
[System.Serializable]
public class VipDB
{
    public int Lv;
    public int Exp;
    public string Desc;
    public string Desc1;
    public string SpeBuffId;
    public int SearchTime; // 当前开放次数
    public int PhysicalTime; // 体力次数
    public int FreeTime; // 免费开放次数
    public int VipExp;  // 充值次数
    public string Free;
	public string Pay;
	public string Pri;
	public string Week;
}
