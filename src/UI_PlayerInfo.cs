/*
 * Builds a snapshot of the player's statistics when the panel opens and shows it in a popup panel.
 * Create loads the panel's resource bundle through a coroutine, then instantiates the panel and
 * passes it the result of CreateData. CreateData reads combat power, capacities, battle records
 * and buff percentages for the main island from PlayerData, the settings tables and the role
 * record. Each group of values is stored both in named fields and in a matching array, so the two
 * must stay in the same order. Awake wires buttons and layout, Start and OnDestroy set and clear
 * the global back-key handler, and Init uses the snapshot to add a build-speed line.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plain value holder filled by UI_PlayerInfo.CreateData. Nothing here recomputes itself, so the
/// values are frozen at the moment the panel was created.
/// </summary>
public class PlayerInfoData
{
    /// <summary>
    /// fightpAll is copied straight from the role record rather than summed from the four parts
    /// below, so it need not equal their total.
    /// </summary>
    public long fightpAll;
    public long fightpHero;
    public long fightpShip;
    public long fightpBuil;
    public long fightpTec;
    /// <summary>
    /// Holds the five fight-power fields in declaration order. The values are copied into the array
    /// when it is built, so changing a field afterwards does not change the array.
    /// </summary>
    public long[] arr1;

    /// <summary>
    /// Integer capacities and counts for the main island. arr2 repeats them in exactly this order.
    /// </summary>
    public int goFightMax;
    public int jijiepos;
    public int xiefangpos;
    public int heroCnt;
    public int oreProduct;
    public int oreMax;
    public int oreSafe;
    public int gasProduct;
    public int gasMax;
    public int gasSafe;
    public int oilProduct;
    public int oilMax;
    public int oilSafe;
    public int cashProduct;
    public int cashMax;
    public int buyp;
    public int popMax;
    public int powerMax;
    public int storehouse;
    public int shiphouse;
    public int fixhouse;
    public int warnradii;
    public int searchradii;
    public int[] arr2;

    /// <summary>
    /// Battle counts from the role record, widened to float so the whole group fits in the float
    /// array arr3. winRate is a percentage with two decimals.
    /// </summary>
    public float fightsucTimes;
    public float fightfailTimes;
    public float attsucTimes;
    public float attfailTimes;
    public float defsucTimes;
    public float winRate;
    public float scoutTimes;
    public float hornor;
    public float[] arr3;

    /// <summary>
    /// This and the following float groups come from GetBuff2ByID divided by 100. Each group is
    /// mirrored in its own array (arr4 to arr7) in field order.
    /// </summary>
    public float oreExtraProduct;
    public float gasExtraProduct;
    public float oilExtraProduct;
    public float cashExtraProduct;
    public float buildSpeed;
    public float fybuildSpeed;
    public float researchSpeed;
    public float[] arr4;

    public float materialMitigate1;
    public float materialMitigate3;
    public float materialMitigate5;
    public float materialMitigate6;
    public float materialMitigate7;
    public float shipBodyBuild;
    public float shipCannonBuild;
    public float shipPhotonBuild;
    public float shipEngineBuild;
    public float shipArmourBuild;
    public float shipShieldBuild;
    public float shipBuild;
    public float shipReply;
    public float shipconsumedown;
    public float robresdown;
    public float fixspace;
    public float fixcostdown;
    public float fixtimedown;
    public float caijispeed;
    public float shipspace;
    public float shiptransportNum;
    public float shipspeed;
    public float[] arr5;

    public float shipHp;
    public float shipAtk;
    public float shipDef;
    public float shipMove;
    public float fybuildHp;
    public float fybuildAtk;
    public float fybuildDef;
    public float fybuildCnt;
    public float[] arr6;

    public float powerMaxadd;
    public float powerSpeed;
    public float powerCost;
    public float[] arr7;
}

/// <summary>
/// Popup panel that displays a PlayerInfoData snapshot. m_Data keeps the snapshot passed to Init.
/// </summary>
public class UI_PlayerInfo : MonoBehaviour 
{
    private PlayerInfoData m_Data;
	private long m_ticks;

    /// <summary>
    /// Every island-specific value is taken for IslandList[MainLandIndex]. Settings are read with
    /// int.Parse and float.Parse, so a missing setting or a malformed value throws instead of
    /// falling back to a default.
    /// </summary>
    public static PlayerInfoData CreateData()
    {
        PlayerInfoData data = new PlayerInfoData();

        data.fightpAll = PlayerData.RoleInfo.fightP;
        data.fightpHero = PlayerData.GetAllHeroFightP();
        data.fightpShip = PlayerData.GetAllShipFightP();
        data.fightpBuil = PlayerData.GetAllBuildFightP();
        data.fightpTec = PlayerData.GetAllTecFightP();
        // Array order must match the field order above, because the same five values are listed
        // twice.
        data.arr1 = new long[] { data.fightpAll, data.fightpHero, data.fightpShip, data.fightpBuil, data.fightpTec };

        // The buff lookup starts from base 0, so only the buff contribution comes back, and the
        // Expedition setting is then added as the fixed base.
        data.goFightMax = (int)PlayerData.GetTrueNumByBuff(0, GameLocalData.BUFFTYPE.FleetNum, PlayerData.IslandList[PlayerData.MainLandIndex].id);
        data.goFightMax += int.Parse(GameLocalData.GetSettingDBByParam("Expedition").Value);
        data.jijiepos = (int)PlayerData.GetTrueNumByBuff(0, GameLocalData.BUFFTYPE.AddJijiePos, PlayerData.IslandList[PlayerData.MainLandIndex].id);
        // Only the first '|'-separated segment of BuildUp is used as the base. For example, "3|5"
        // adds 3.
        data.jijiepos += int.Parse(GameLocalData.GetSettingDBByParam("BuildUp").Value.Split('|')[0]);
        // defnum reads that same first BuildUp segment again, but here it is passed to the buff
        // lookup as the starting value instead of being added afterwards.
        int defnum = 0;
        SettingDB sdb2 = GameLocalData.GetSettingDBByParam("BuildUp");
        if (sdb2 != null)
        {
            int.TryParse(sdb2.Value.Split('|')[0], out defnum);
        }
        data.xiefangpos = (int)PlayerData.GetTrueNumByBuff(defnum, GameLocalData.BUFFTYPE.AllianceFleet, PlayerData.IslandList[PlayerData.MainLandIndex].id);
        data.heroCnt = PlayerData.CaptainList.Count;
        // Each of the three resources gets a production value, a cap and a safe amount. The safe
        // amount, like several other values here, is a buff applied to base 0.
        data.oreProduct = PlayerData.GetOreProduct(PlayerData.IslandList[PlayerData.MainLandIndex].id, 1);
        data.oreMax = (int)PlayerData.GetOreMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        data.oreSafe = (int)PlayerData.GetTrueNumByBuff(0, GameLocalData.BUFFTYPE.SafeOre, PlayerData.IslandList[PlayerData.MainLandIndex].id);
        data.gasProduct = PlayerData.GetGasProduct(PlayerData.IslandList[PlayerData.MainLandIndex].id, 1);
        data.gasMax = (int)PlayerData.GetGasMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        data.gasSafe = (int)PlayerData.GetTrueNumByBuff(0, GameLocalData.BUFFTYPE.SafeGas, PlayerData.IslandList[PlayerData.MainLandIndex].id);
        data.oilProduct = PlayerData.GetOilProduct(PlayerData.IslandList[PlayerData.MainLandIndex].id, 1);
        data.oilMax = (int)PlayerData.GetOilMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        data.oilSafe = (int)PlayerData.GetTrueNumByBuff(0, GameLocalData.BUFFTYPE.SafeOil, PlayerData.IslandList[PlayerData.MainLandIndex].id);
        // Cash production is the base production passed through the CashPro buff. cashExtraProduct
        // further down reads the same buff type through GetBuff2ByID.
        data.cashProduct = (int)PlayerData.GetTrueNumByBuff(PlayerData.GetCashProduct(PlayerData.IslandList[PlayerData.MainLandIndex].id), 
                                GameLocalData.BUFFTYPE.CashPro, PlayerData.IslandList[PlayerData.MainLandIndex].id);
        data.cashMax = (int)PlayerData.GetCashMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        long islandId = PlayerData.IslandList[PlayerData.MainLandIndex].id;
        // BuyMoneyParameter must hold at least six '|'-separated numbers p0 to p5, because the
        // formula below indexes param[0] through param[5].
        string[] param = GameLocalData.GetSettingDBByParam("BuyMoneyParameter").Value.Split('|');
        BuildingInfo bdInfo = PlayerData.GetBuildingInfoByTid(islandId, (int)BUILDINGINFOTID.YINHANGSUO);
        // If the building is not found, the level stays 0, and the formula still works with (0 +
        // p2).
        int YinHangLevel = 0;
        if (bdInfo != null) YinHangLevel = bdInfo.level;
        // value = (p0 + pop^p1 * (level + p2)^p3 * p4) * p5. For example, with p = 0|1|1|1|1|1,
        // population 50 and level 2, this gives (0 + 50 * 3 * 1) * 1 = 150.
        float value = (float.Parse(param[0]) + Mathf.Pow(PlayerData.GetPeopleAll(islandId), float.Parse(param[1])) * Mathf.Pow(YinHangLevel + float.Parse(param[2]), float.Parse(param[3])) * float.Parse(param[4])) * float.Parse(param[5]);
        value = PlayerData.GetTrueNumByBuffFloat(value, GameLocalData.BUFFTYPE.Goumaili, PlayerData.IslandList[PlayerData.MainLandIndex].id);
        value = PlayerData.GetTrueNumByBuffFloat(value, GameLocalData.BUFFTYPE.AddGoumailiPer, PlayerData.IslandList[PlayerData.MainLandIndex].id);
        // The value is rounded up to an integer, then integer division by 100 drops the remainder.
        // For example, 1234.2 becomes 1235, then 12, then 1200. Any value under 100 shows as 0.
        data.buyp = Mathf.CeilToInt(value) / 100 * 100;
        data.popMax = (int)PlayerData.GetTrueNumByBuff(0, GameLocalData.BUFFTYPE.PeopleMax, PlayerData.IslandList[PlayerData.MainLandIndex].id);
        data.popMax += int.Parse(GameLocalData.GetSettingDBByParam("WorkingPopulation").Value);
        data.powerMax = PlayerData.GetTiliMax();
        data.storehouse = (int)PlayerData.GetTrueNumByBuff(0, GameLocalData.BUFFTYPE.CangkuSpace, PlayerData.IslandList[PlayerData.MainLandIndex].id);
        // The base warehouse space is the fifth '|'-separated segment (index 4), so the setting
        // needs at least five segments.
        data.storehouse += int.Parse(GameLocalData.GetSettingDBByParam("WarehouseSpace").Value.Split('|')[4]);
        data.shiphouse = PlayerData.GetPlayerDockyardAll(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        data.fixhouse = PlayerData.GetHospitalSpaceAll(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        // The cast binds to the buff result only, so the buff value is truncated to an int before
        // it is multiplied by PerPointDistance. For example, 2.7 becomes 2, and with a distance of
        // 100 the result is 200.
        data.warnradii = (int)PlayerData.GetTrueNumByBuff(0, GameLocalData.BUFFTYPE.YujingBanjin, PlayerData.IslandList[PlayerData.MainLandIndex].id)
                            * int.Parse(GameLocalData.GetSettingDBByParam("PerPointDistance").Value);
        data.searchradii = (int)PlayerData.GetTrueNumByBuff(0, GameLocalData.BUFFTYPE.SearchFanwei, PlayerData.IslandList[PlayerData.MainLandIndex].id)
                            * int.Parse(GameLocalData.GetSettingDBByParam("PerPointDistance").Value);
        // arr2 lists the 23 integer fields in declaration order. Adding a field means updating
        // both places.
        data.arr2 = new int[] { data.goFightMax, data.jijiepos, data.xiefangpos, data.heroCnt, data.oreProduct, data.oreMax, 
                                data.oreSafe, data.gasProduct, data.gasMax, data.gasSafe, data.oilProduct, data.oilMax, 
                                data.oilSafe, data.cashProduct, data.cashMax, data.buyp, data.popMax, data.powerMax, data.storehouse, 
                                data.shiphouse, data.fixhouse, data.warnradii, data.searchradii };

        data.fightsucTimes = PlayerData.RoleInfo.winTimes;
        data.fightfailTimes = PlayerData.RoleInfo.failedTimes;
        data.attsucTimes = PlayerData.RoleInfo.attwinTimes;
        data.attfailTimes = PlayerData.RoleInfo.attfailedTimes;
        data.defsucTimes = PlayerData.RoleInfo.defwinTimes;
        // The win rate is a percentage truncated to two decimals. For example, 2 wins and 1 loss
        // give 0.6667 * 10000, which truncates to 6666, and 6666 / 100 is 66.66. When there are no
        // recorded battles the rate is 0, which also avoids dividing by zero.
        data.winRate = (PlayerData.RoleInfo.winTimes + PlayerData.RoleInfo.failedTimes) != 0 ?
                  (int)((PlayerData.RoleInfo.winTimes * 1f) / (PlayerData.RoleInfo.winTimes + PlayerData.RoleInfo.failedTimes) * 1f * 10000) / 100f : 0;
        data.scoutTimes = PlayerData.RoleInfo.recceTimes;
        data.hornor = PlayerData.RoleInfo.gongxun;
        data.arr3 = new float[] { data.fightsucTimes, data.fightfailTimes, data.attsucTimes, data.attfailTimes, 
                                    data.defsucTimes, data.winRate, data.scoutTimes, data.hornor };

        // Every buff below is read for the main island and divided by 100f. For example, a raw
        // 1500 becomes 15.
        data.oreExtraProduct = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.OrePro) / 100f;
        data.gasExtraProduct = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.GasPro) / 100f;
        data.oilExtraProduct = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.OilPro) / 100f;
        data.cashExtraProduct = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.CashPro) / 100f;
        data.buildSpeed = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.BuildSpeed) / 100f;
        data.fybuildSpeed = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.FYBuildSpeed) / 100f;
        data.researchSpeed = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.ResearchSpe) / 100f;
        data.arr4 = new float[] { data.oreExtraProduct, data.gasExtraProduct, data.oilExtraProduct, data.cashExtraProduct, 
                                    data.buildSpeed, data.fybuildSpeed, data.researchSpeed };

        data.materialMitigate1 = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.JianCaiMianhao) / 100f;
        data.materialMitigate3 = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.YanCaiMianhao) / 100f;
        data.materialMitigate5 = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.YouCaiMianhao) / 100f;
        data.materialMitigate6 = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.XianJinMianhao) / 100f;
        data.materialMitigate7 = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.FuHeCaiMianhao) / 100f;
        data.shipBodyBuild = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.AddShipBodySpe) / 100f;
        data.shipCannonBuild = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.AddShipPaoSpe) / 100f;
        data.shipPhotonBuild = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.AddguangziSpe) / 100f;
        data.shipEngineBuild = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.AddyinqinSpe) / 100f;
        data.shipArmourBuild = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.AddzhuangjiaSpe) / 100f;
        data.shipShieldBuild = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.AddHUdunSpe) / 100f;
        data.shipBuild = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.ShipBuildSpeed) / 100f;
        data.shipReply = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.AddRecover) / 100f;
        data.shipconsumedown = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.JianOilCost) / 100f;
        data.robresdown = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.AddResProtect) / 100f;
        data.fixspace = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.AddWeixiuSpacePer) / 100f;
        data.fixcostdown = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.WeixiuCost) / 100f;
        data.fixtimedown = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.AddweixiuTime) / 100f;
        data.caijispeed = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.AddCaijiSpe) / 100f;
        data.shipspace = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.AddCarryPer) / 100f;
        data.shiptransportNum = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.ShipUnKnowBuff) / 100f;
        data.shipspeed = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.JianFleetSpe) / 100f;
        // The 22 entries follow the field declaration order from materialMitigate1 through
        // shipspeed.
        data.arr5 = new float[] { data.materialMitigate1, data.materialMitigate3, data.materialMitigate5, data.materialMitigate6, 
                                    data.materialMitigate7, data.shipBodyBuild, data.shipCannonBuild, data.shipPhotonBuild, 
                                    data.shipEngineBuild, data.shipArmourBuild, data.shipShieldBuild, data.shipBuild, data.shipReply,
                                    data.shipconsumedown, data.robresdown, data.fixspace, data.fixcostdown, data.fixtimedown, data.caijispeed, 
                                    data.shipspace, data.shiptransportNum, data.shipspeed };

        data.shipHp = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.AddShipHp) / 100f;
        data.shipAtk = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.AddFleetAtk) / 100f;
        data.shipDef = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.AddShipDef) / 100f;
        data.shipMove = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.AddShipSpe) / 100f;
        data.fybuildHp = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.AddFYHp) / 100f;
        data.fybuildAtk = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.AddFYAtk) / 100f;
        data.fybuildDef = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.AddFyDef) / 100f;
        data.fybuildCnt = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.Jianfangyu) / 100f;
        data.arr6 = new float[] { data.shipHp, data.shipAtk, data.shipDef, data.shipMove, data.fybuildHp,
                                    data.fybuildAtk, data.fybuildDef, data.fybuildCnt };

        data.powerMaxadd = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.AddtiliPercent) / 100f;
        data.powerSpeed = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.AddtiliRecoverPercent) / 100f;
        data.powerCost = PlayerData.GetBuff2ByID(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)GameLocalData.BUFFTYPE.AddtiliCost) / 100f;
        data.arr7 = new float[] { data.powerMaxadd, data.powerSpeed, data.powerCost };

        return data;
    }

    /// <summary>
    /// Resource loading is asynchronous. The panel is created, and its data gathered, only inside
    /// the completion callback after the bundle has loaded, so the snapshot reflects the state at
    /// that moment.
    /// </summary>
    public static void Create()
    {
		CoroutineHost cor = CoroutineHost.GetCoroutineHost();
        List<string> list = new List<string>();
		list.Add(UIFactory.GetResPath<UI_PlayerInfo>());
    	cor.StartCoroutine(ResourceMgr.LoadResBundle(list, delegate(){
            UI_PlayerInfo ret = UIFactory.CreateGetUI<UI_PlayerInfo>();
            ret.Init(UI_PlayerInfo.CreateData());
        }, true));
    }
	
    /// <summary>
    /// Sets up layout, the dim backdrop and the click handlers once, when the panel object wakes.
    /// </summary>
    private void Awake()
    {
        UICommon.ScreenAutoFit(gameObject);
        UIFactory.GrayShade(-1, gameObject, 0.7f);
        // The rename button costs an item listed in shop entry 23. Its Commodity string is split
        // on '|', with index 1 giving the item id and index 2 the amount shown as the cost.
        UIEventListener.Get(transform.Find("duandi/shang/gaiming").gameObject).onClick = delegate(GameObject _obj){
            ShopDB sdb = GameLocalData.GetShopDBByID(23);
            string[] cost = sdb.Commodity.Split('|');
            ItemDB idb = GameLocalData.GetItemDBByID(int.Parse(cost[1]));
            int num = PlayerData.GetItemInfoCnt(int.Parse(cost[1]));
			// With none of the item held, the player is first asked to buy it with the shop price.
			// Only after confirming does the consume popup open, with the price followed by the
			// name of typedef 1.
			if(num <= 0)
			{
	            UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1,
	                                                string.Format(GameLocalData.GetLocalText("useDiamondBuyItem"), GameLocalData.GetLocalText(idb.Name), sdb.Price), string.Empty, delegate 
	                {
						TypedefDB tdb = GameLocalData.GetTypedefDBByID(1);
						UI_FleetPopup3.CreateFleetPopup3(-1, string.Empty, 2, string.Format(GameLocalData.GetLocalText("Consume"), sdb.Price + GameLocalData.GetLocalText(tdb.Name)));
	                }
	                , 0));
			}
			else
			{
				// With the item in stock, the popup shows the amount consumed, the shop entry name
				// and how many the player holds.
				UI_FleetPopup3.CreateFleetPopup3(-1, string.Empty, 2, string.Format(GameLocalData.GetLocalText("useTaskCost"), int.Parse(cost[2]), 
				                                                      GameLocalData.GetLocalText(sdb.Name), num));
			}
        };
		UIEventListener.Get(transform.Find("anniu/shezhi/shezhi").gameObject).onClick = delegate(GameObject _obj){
            UI_GameSetting.Create();
        };
        // Aligns zhandouli horizontally with qundao while keeping its own y. The next statement
        // does the same for wuzicku and kuang.
        transform.Find("duandi/shang/zhandouli").localPosition = new Vector3(transform.Find("duandi/shang/qundao").localPosition.x, transform.Find("duandi/shang/zhandouli").localPosition.y, 0);
        transform.Find("duandi/xia/sc/ScrollView/item/zu1/wuzicku").localPosition = new Vector3(transform.Find("duandi/xia/sc/ScrollView/item/zu1/kuang").localPosition.x,
                                                                transform.Find("duandi/xia/sc/ScrollView/item/zu1/wuzicku").localPosition.y, 0);
		// Gives the portrait a collider so that UIEventListener can receive clicks on it.
		UITool.AddBoxCollider(transform.Find("touxiang/touxiang"));
        UIEventListener.Get(transform.Find("touxiang/touxiang").gameObject).onClick = delegate(GameObject clickObj) {
		};
		// The level label is hidden on this panel.
		transform.Find("duandi/shang/dengji_lbl").gameObject.SetActive(false);
        UITool.UIPopUp(gameObject);
    }

    void Start()
    {
        // The back key is routed to close this panel for as long as it exists. OnDestroy clears
        // the handler again so that it does not point at a destroyed panel.
        UIFactory.BackKeyCallback = delegate {
            UIFactory.DestroyUI<UI_PlayerInfo>();
        };
    }
	
	void OnDestroy()
	{
		UIFactory.BackKeyCallback = null;
	}

    void Update()
	{
	    m_ticks++;
	}

    /// <summary>
    /// Called from Create's load callback with a freshly built snapshot.
    /// </summary>
    void Init(PlayerInfoData data)
    {
        m_Data = data;

        // jzjz serves only as a template. It is always hidden, so the build-speed line appears
        // only through the clone below.
        GameObject obj = transform.Find("duandi/xia/sc/ScrollView/item/zu2/jzjz").gameObject;
        obj.SetActive(false);
        // Nothing is shown when the build-speed buff is zero or negative.
        if (data.buildSpeed > 0)
        {
            GameObject jzEffObj = Instantiate(obj) as GameObject;
            // Assigning transform.parent keeps the world transform, so the local scale is then
            // reset to 1 and the template's local position is copied, making the clone sit exactly
            // where the template was.
            jzEffObj.transform.parent = obj.transform.parent;
            jzEffObj.transform.localScale = new Vector3(1, 1, 1);
            jzEffObj.transform.localPosition = obj.transform.localPosition;
            // The buff value is shown as it is stored after the division by 100. For example, 15
            // reads "+15%".
            jzEffObj.GetComponent<UILabel>().text = GameLocalData.GetLocalText("buildSpeed") + ": +" + data.buildSpeed + "%";
            jzEffObj.SetActive(true);
        }
    }
}
