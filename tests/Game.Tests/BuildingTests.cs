// Buildings, defence buildings, enemy warnings and technology, from the main screen.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static GameSession;

[Collection("game")]
public class BuildingTests
{
    /// <summary>
    /// The error count and the count of factory product 1 are recorded on construction so that each
    /// test can assert it logged no new errors and can put the build queue back to this starting
    /// count.
    /// </summary>
    readonly GameSession game;
    readonly int errors, queue;
    public BuildingTests(GameSession game) { this.game = game; errors = game.Errors.Count; queue = PlayerData.GetFactoryProduct(1).count; }

    /// <summary>
    /// Every building, defence and technology lookup below is keyed by this mother island id.
    /// </summary>
    static long Island => PlayerData.GetMotherIslandID();
    /// <summary>
    /// Uses activeInHierarchy, so a node under an inactive parent counts as hidden; a wrong path
    /// makes Transform.Find return null and the call throws instead of returning false.
    /// </summary>
    static bool Shown(MonoBehaviour ui, string path) => ui.transform.Find(path).gameObject.activeInHierarchy;
    /// <summary>
    /// The tests read a null result as meaning the island has no building with that tid.
    /// </summary>
    static BuildingInfo Building(int tid) => PlayerData.GetBuildingInfoByTid(Island, tid);
    /// <summary>
    /// Returns null while no UI_Tips is open, so the RunUntil checks that compare it with a tip
    /// text stay false until the tip appears.
    /// </summary>
    static string Tip() { var t = UIFactory.FindUI<UI_Tips>(); return t == null ? null : Text(t, "tishi/tishiyu"); }
    /// <summary>
    /// Fills the localised template with the arguments through string.Format, so
    /// Lang("AddBuildList", "200", 2) puts "200" and 2 into the AddBuildList text.
    /// </summary>
    static string Lang(string key, params object[] args) => string.Format(GameLocalData.GetLocalText(key), args);

    /// <summary>
    /// Taps the path, waits for a UI of type T, then runs three more frames before returning it so
    /// its texts can be read straight away.
    /// </summary>
    T Open<T>(MonoBehaviour ui, string path) where T : MonoBehaviour
    {
        GameSession.Tap(ui, path);
        var t = game.WaitUI<T>();
        game.Frames(3);
        return t;
    }

    /// <summary>
    /// Opens the build list from the bottom bar, switches to the given tab, then taps the scroll
    /// view entry named after bid to open that building's popup.
    /// </summary>
    UI_BuildingPopup2 OpenBuilding(string tab, int bid)
    {
        var list = Open<UI_Building_New>(UIFactory.FindUI<UI_Bottom>(), "dibudaohang/anniu/jianzhu/jianzhu");
        GameSession.Tap(list, "anniu/" + tab + "/ziyuandi2");
        return Open<UI_BuildingPopup2>(list, "sc/ScrollView/" + bid);
    }

    // Builds the Hall of Fame (not built in the world) with the world's reply ending at `end` and a second build queue.
    UI_BuildingPopup2 Build(long end)
    {
        // The extra slot in factory 1 lets the build start at once; without it the first tap
        // raises the AddBuildList prompt that BuildFromTheBuildScreenThenCancel confirms.
        PlayerData.AddFactoryProductDic(1, 1);
        // This changes the fake server's canned reply, so callers Save "SC_CreateBuilding" first
        // and Undo restores it.
        game.Server.World["replies"]["SC_CreateBuilding"]["endTime"] = end;
        var pop = OpenBuilding("ziyuanjianzu", 15);
        GameSession.Tap(pop, "shengji/anniu/jianzao/an11");
        // The lvup1 progress bar shows once the create reply has been handled and the build is
        // under way.
        game.RunUntil(() => Shown(pop, "shengji/lvup1"));
        return pop;
    }

    /// <summary>
    /// Puts back only the replies named in saved, so an empty JObject restores none; it then drops
    /// any tid 15 building, resets the factory queue to the constructor's count and returns to the
    /// main screen.
    /// </summary>
    void Undo(JObject replies, JObject saved)
    {
        foreach (var p in saved.Properties()) replies[p.Name] = p.Value;
        PlayerData.BuildingList[Island].RemoveAll(b => b.tmpId == 15);
        PlayerData.GetFactoryProduct(1).count = queue;
        Home();
    }

    /// <summary>
    /// DeepClone gives a copy that later edits to the live replies cannot change, which is what
    /// lets Undo restore the earlier values.
    /// </summary>
    JObject Save(params string[] names)
    {
        var saved = new JObject();
        foreach (var n in names) saved[n] = game.Server.World["replies"][n].DeepClone();
        return saved;
    }

    /// <summary>
    /// Destroys any open popups, taps the main island button and waits until the main UI is back
    /// and none of the list, defence, radar or technology screens remain, so the next test starts
    /// from the same screen.
    /// </summary>
    void Home()
    {
        foreach (var close in new Action[] { UIFactory.DestroyUI<UI_CommonPopup>, UIFactory.DestroyUI<UI_SpeedUpPopup>, UIFactory.DestroyUI<UI_BuildingPopup2>, UIFactory.DestroyUI<UI_WarningPopup>, UIFactory.DestroyUI<UI_BuildingHelp> }) close();
        game.Frames(2);
        GameSession.Tap(UIFactory.FindUI<UI_Bottom>(), "dibudaohang/anniu/zhudao/zhudao");
        game.RunUntil(() => UIFactory.FindUI<UI_Main_New>() != null && UIFactory.FindUI<UI_Building_New>() == null && UIFactory.FindUI<UI_FYBuild>() == null
            && UIFactory.FindUI<UI_Warning>() == null && UIFactory.FindUI<UI_Tech_New>() == null && UIFactory.FindUI<UI_jingjikeji>() == null);
        game.Frames(3);
    }

    /// <summary>
    /// Folds each colon-separated part into seconds: "01:02:03" gives ((0*60+1)*60+2)*60+3 = 3723
    /// and "05:07" gives 307; a part that is not a number makes int.Parse throw.
    /// </summary>
    static int Secs(string clock) { int s = 0; foreach (var part in clock.Split(':')) s = s * 60 + int.Parse(part); return s; }

    [Fact]
    public void BuildFromTheBuildScreenThenCancel()
    {
        // The first tap on build asks to add a build list, and confirming it raises factory 1's
        // free count to 2; only the second tap starts the build.
        var replies = (JObject)game.Server.World["replies"];
        var pop = OpenBuilding("ziyuanjianzu", 15);
        try
        {
            Assert.Equal("Hall of Fame", Text(pop, "shengji/sjcg"));
            GameSession.Tap(pop, "shengji/anniu/jianzao/an11");
            var ask = game.WaitUI<UI_CommonPopup>();
            Assert.Equal(Lang("AddBuildList", "200", 2), Text(ask, "pannel/neirong"));
            GameSession.Tap(ask, "pannel/anniu/an1");
            game.RunUntil(() => PlayerData.GetRestFactoryNum(1) == 2);

            GameSession.Tap(pop, "shengji/anniu/jianzao/an11");
            game.RunUntil(() => Shown(pop, "shengji/lvup1"));
            var info = Building(15);
            // The new building must carry the reply's endTime, with status 1 and level 0 while it
            // is being built.
            Assert.Equal(new object[] { 30015L, 1, 0, (long)replies["SC_CreateBuilding"]["endTime"] }, new object[] { info.id, info.status, info.level, info.endTime });
            // endTime and SystemTime are in milliseconds; the range allows for the timer ticking
            // between reads, so 120500 ms left gives 120 and accepts 118 to 121.
            var left = (info.endTime - ServerData.SystemTime) / 1000;
            Assert.InRange(Secs(Text(pop, "shengji/lvup1/timeBar")), left - 2, left + 1);
            Assert.True(Shown(pop, "shengji/anniu/quxiao"));

            // Cancelling asks for confirmation; once confirmed, the building is gone and the build
            // button shows again.
            GameSession.Tap(pop, "shengji/anniu/quxiao/anniu33");
            var sure = game.WaitUI<UI_CommonPopup>();
            Assert.Equal(Lang("IsCancel", GameLocalData.GetLocalText("Build"), "Hall of Fame", 1), Text(sure, "pannel/neirong"));
            GameSession.Tap(sure, "pannel/anniu/an1");
            game.RunUntil(() => Building(15) == null);
            game.Frames(3);
            Assert.True(Shown(pop, "shengji/anniu/jianzao"));
            Assert.Null(UIFactory.FindUI<UI_CommonPopup>());
            Assert.Equal(errors, game.Errors.Count);
        }
        finally { Undo(replies, new JObject()); }
    }

    [Fact]
    public void ConditionsResourcesAndDiamondsBlockABuild()
    {
        // Coin, diamonds and the tid 8 building are kept so that the finally block can put them
        // back even if an assert fails midway.
        var island = PlayerData.IslandList[PlayerData.MainLandIndex];
        long coin = island.coin, diamond = PlayerData.RoleInfo.diamond;
        var center = Building(8);
        try
        {
            // With tid 8 at level 1, upgrading tid 9 is refused with the nolvup tip and tid 9
            // keeps status 3.
            center.level = 1;
            var pop = OpenBuilding("ziyuanjianzu", 9);
            GameSession.Tap(pop, "shengji/anniu/shengji/an1");
            game.RunUntil(() => Tip() == GameLocalData.GetLocalText("nolvup"));
            Assert.Equal(3, Building(9).status);
            // Raising tid 8 to level 3 and adding a queue lets the upgrade through: status becomes
            // 2 and level 2.
            center.level = 3;
            PlayerData.AddFactoryProductDic(1, 1);
            game.Frames(2);
            GameSession.Tap(pop, "shengji/anniu/shengji/an1");
            game.RunUntil(() => Building(9).status == 2);
            Assert.Equal(2, Building(9).level);
            // The time left, divided by ten, must fall within one of 163 either way.
            Assert.InRange(TimeTools.GetSpanTime(Building(9).endTime) / 10, 162, 164);
            // Puts tid 9 back to idle by hand instead of waiting for its upgrade to end.
            Building(9).status = 3;
            Building(9).endTime = 0;
            PlayerData.GetFactoryProduct(1).count = queue;
            Home();

            pop = OpenBuilding("ziyuanjianzu", 15);
            // Reads the instant-build diamond price with the starting coins, so it can be compared
            // with the price shown once coins drop to 100.
            int cost = int.Parse(Text(pop, "shengji/anniu/lijishengji/zuans"));
            Home();
            island.coin = 100;
            pop = OpenBuilding("ziyuanjianzu", 15);
            // With only 100 coins the price rises by exactly 4, and the ordinary build is refused
            // with nolvup.
            Assert.Equal(cost + 4, int.Parse(Text(pop, "shengji/anniu/lijishengji/zuans")));
            GameSession.Tap(pop, "shengji/anniu/jianzao/an11");
            game.RunUntil(() => Tip() == GameLocalData.GetLocalText("nolvup"));

            PlayerData.AddFactoryProductDic(1, 1);
            // Diamonds are set to one less than the new price, so the instant build fails with a
            // Lack tip that names typedef 1 and builds nothing.
            PlayerData.RoleInfo.diamond = cost + 3;
            GameSession.Tap(pop, "shengji/anniu/lijishengji/anniu");
            game.RunUntil(() => Tip() == Lang("Lack", GameLocalData.GetLocalText(GameLocalData.GetTypedefDBByID(1).Name)));
            game.Frames(10);
            Assert.Null(Building(15));
            Assert.Equal(errors, game.Errors.Count);
        }
        finally
        {
            // Restores each changed value whether or not the test passed, so later tests see the
            // island as it was.
            center.level = 3;
            Building(9).status = 3;
            Building(9).endTime = 0;
            island.coin = coin;
            PlayerData.RoleInfo.diamond = diamond;
            Undo((JObject)game.Server.World["replies"], new JObject());
        }
    }

    [Fact]
    public void SpeedUpChargesTheTimeLeftThenFinishesTheBuild()
    {
        var replies = (JObject)game.Server.World["replies"];
        var saved = Save("SC_CreateBuilding");
        long diamond = PlayerData.RoleInfo.diamond;
        try
        {
            // A build ending 3000500 ms from now must cost 31 diamonds to finish at once.
            var pop = Build(ServerData.SystemTime + 3000500);
            GameSession.Tap(pop, "shengji/anniu/shengji/an1");
            var speed = game.WaitUI<UI_SpeedUpPopup>();
            game.Frames(2);
            Assert.Equal(Lang("SpendDiaFinish", 31), Text(speed, "neirong/jiasushijian"));
            // With 30 diamonds, one short of the price, the speed-up opens a Lack popup and the
            // building stays at status 1.
            PlayerData.RoleInfo.diamond = 30;
            GameSession.Tap(speed, "di/anniu");
            var lack = game.WaitUI<UI_CommonPopup>();
            Assert.Equal(Lang("Lack", GameLocalData.GetLocalText("Diamond")), Text(lack, "pannel/neirong"));
            GameSession.Tap(lack, "pannel/anniu/an1");
            Assert.Equal(1, Building(15).status);

            PlayerData.RoleInfo.diamond = diamond;
            // With diamonds restored the speed-up goes through, the popup closes itself and the
            // building is finished at level 1 with status 3.
            GameSession.Tap(pop, "shengji/anniu/shengji/an1");
            speed = game.WaitUI<UI_SpeedUpPopup>();
            GameSession.Tap(speed, "di/anniu");
            game.RunUntil(() => UIFactory.FindUI<UI_BuildingPopup2>() == null);
            Assert.Equal(new[] { 1, 3 }, new[] { Building(15).level, Building(15).status });
            Assert.Equal(errors, game.Errors.Count);
        }
        finally
        {
            PlayerData.RoleInfo.diamond = diamond;
            Undo(replies, saved);
        }
    }

    [Fact]
    public void ErrorReplyShowsTheErrorAndBuildsNothing()
    {
        var replies = (JObject)game.Server.World["replies"];
        var saved = Save("SC_CreateBuilding");
        try
        {
            // A non-zero errorCode in the create reply must show that error's description as a tip
            // and leave no building behind.
            replies["SC_CreateBuilding"]["errorCode"] = 3;
            PlayerData.AddFactoryProductDic(1, 1);
            var pop = OpenBuilding("ziyuanjianzu", 15);
            GameSession.Tap(pop, "shengji/anniu/jianzao/an11");
            game.RunUntil(() => Tip() == GameLocalData.GetErrDes(3));
            game.Frames(5);
            Assert.Null(Building(15));
            Assert.True(Shown(pop, "shengji/anniu/jianzao"));
            Assert.Equal(errors, game.Errors.Count);
        }
        finally { Undo(replies, saved); }
    }

    [Fact]
    public void VipFreeFinishesTheBuildingAndClearsItsHelp()
    {
        var replies = (JObject)game.Server.World["replies"];
        var saved = Save("SC_CreateBuilding");
        try
        {
            // A build ending 200000 ms from now shows the free-finish button.
            var pop = Build(ServerData.SystemTime + 200000);
            Assert.True(Shown(pop, "shengji/anniu/mianfei"));
            game.Frames(10);
            // After ten frames the free button must still hold exactly one action.
            Assert.Equal(1, Find(pop, "shengji/anniu/mianfei").GetComponent<ActionHandler>().ActionCount);
            // guildHelp is set first so the test can check that the free finish clears it back to
            // 0.
            Building(15).guildHelp = 1;
            GameSession.Tap(pop, "shengji/anniu/mianfei/mfjs");
            game.RunUntil(() => UIFactory.FindUI<UI_BuildingPopup2>() == null);
            Assert.Equal(new[] { 1, 3, 0 }, new[] { Building(15).level, Building(15).status, Building(15).guildHelp });
            Assert.Equal(errors, game.Errors.Count);
        }
        finally { Undo(replies, saved); }
    }

    [Fact]
    public void AllianceHelpIsAskedOnceForABuild()
    {
        var replies = (JObject)game.Server.World["replies"];
        var saved = Save("SC_CreateBuilding");
        // With buff 127 in the list, a build shows the help request button in place of the
        // speed-up button.
        var buff = new BufferInfo { bufId = 127 };
        PlayerData.BufList.Add(buff);
        try
        {
            var pop = Build(ServerData.SystemTime + 3000000);
            Assert.True(Shown(pop, "shengji/anniu/qiuzhu"));
            Assert.False(Shown(pop, "shengji/anniu/shengji"));
            GameSession.Tap(pop, "shengji/anniu/qiuzhu/anniu66");
            // Once help is asked, guildHelp becomes 1, the request button hides and speed-up shows
            // again.
            game.RunUntil(() => Building(15).guildHelp == 1);
            game.Frames(2);
            Assert.False(Shown(pop, "shengji/anniu/qiuzhu"));
            Assert.True(Shown(pop, "shengji/anniu/shengji"));
            Assert.Equal(errors, game.Errors.Count);
        }
        finally
        {
            // Removes the same buff object that was added, leaving any other buff 127 entries
            // alone.
            PlayerData.BufList.Remove(buff);
            Undo(replies, saved);
        }
    }

    [Fact]
    public void TimerEndsTheBuildWhenItsTimeComes()
    {
        var replies = (JObject)game.Server.World["replies"];
        var saved = Save("SC_CreateBuilding");
        try
        {
            // The build ends 3000 ms from now; the popup must close on its own once its timer runs
            // out, and the second RunUntil argument gives it a longer limit.
            Build(ServerData.SystemTime + 3000);
            game.RunUntil(() => UIFactory.FindUI<UI_BuildingPopup2>() == null, 5000);
            Assert.Equal(new[] { 1, 3 }, new[] { Building(15).level, Building(15).status });
            Assert.Equal(errors, game.Errors.Count);
        }
        finally { Undo(replies, saved); }
    }

    [Fact]
    public void HelpShowsTheLevelsOfABuildingOrTechnology()
    {
        try
        {
            var pop = OpenBuilding("ziyuanjianzu", 15);
            // Tapping the Hall of Fame icon opens no help screen, checked after ten frames.
            GameSession.Tap(pop, "shengji/icon/tu");
            game.Frames(10);
            Assert.Null(UIFactory.FindUI<UI_BuildingHelp>());
            Home();

            pop = OpenBuilding("gongye", 1);
            var help = Open<UI_BuildingHelp>(pop, "shengji/icon/tu");
            Assert.Equal("Ore Mine I", Text(help, "biaoti"));
            Assert.Equal("Mines ore.", Text(help, "cnt"));
            Assert.Equal("Output", Text(help, "sc/ScrollView/0/1/biaoti1"));
            // The help rows list the levels, and row 2 must be marked as selected while row 3 is
            // not.
            Assert.Equal("200", Text(help, "sc/ScrollView/2/1/biaoti1"));
            Assert.True(Shown(help, "sc/ScrollView/2/xuanzhong"));
            Assert.False(Shown(help, "sc/ScrollView/3/xuanzhong"));
            Home();

            var lab = Open<UI_Tech_New>(UIFactory.FindUI<UI_Main_New>(), "daoyu/yanjiuy/yanjiuy");
            // Technology help is reached from the lab's economy list; for this technology row 1 is
            // selected.
            pop = Open<UI_BuildingPopup2>(Open<UI_jingjikeji>(lab, "zhuye/rikou/keji1/keji1"), "sc/ScrollView/icon_1");
            help = Open<UI_BuildingHelp>(pop, "shengji/icon/tu");
            Assert.Equal("Mining", Text(help, "biaoti"));
            Assert.True(Shown(help, "sc/ScrollView/1/xuanzhong"));
            Assert.Equal(errors, game.Errors.Count);
        }
        finally { Home(); }
    }

    [Fact]
    public void DefenceTurretUnlocksBuildsAndSpeedsUp()
    {
        PlayerData.AddFactoryProductDic(1, 1);
        try
        {
            GameSession.Tap(UIFactory.FindUI<UI_Main_New>(), "daoyu/fangyu/fangyu");
            // Opening the defence screen runs an unlock step first; the wait ends once
            // FangyuDB31's local flag reads "1" and the waiting and unlock screens are gone.
            game.RunUntil(() => GameLocalFlag.GetValue("FangyuDB31", "lv") == "1" && UIFactory.FindUI<UI_Waiting>() == null && UIFactory.FindUI<UI_Unlock>() == null, 900);
            var fy = UIFactory.FindUI<UI_FYBuild>();
            Assert.Equal("Missile Battery", Text(fy, "sc/ScrollView/2_0/thj"));
            // Entry 2_0 must show 0 of 10 before any turret is built.
            Assert.Equal("0/10", Text(fy, "sc/ScrollView/2_0/dengji1/dengji"));

            var pop = Open<UI_BuildingPopup2>(fy, "sc/ScrollView/2_0");
            Assert.Equal(Lang("Currentnumber") + "0/10", Text(pop, "shengji/fyushuliang"));
            GameSession.Tap(pop, "shengji/anniu/jianzao/an11");
            game.RunUntil(() => Shown(pop, "shengji/lvup1"));
            // While the build is under way, count stays 0 and endTime lies in the future.
            var info = PlayerData.GetFyBuilding(Island, 31);
            Assert.Equal(0, info.count);
            Assert.True(TimeTools.GetSpanTime(info.endTime) > 0);

            GameSession.Tap(pop, "shengji/anniu/shengji/an1");
            var speed = game.WaitUI<UI_SpeedUpPopup>();
            GameSession.Tap(speed, "di/anniu");
            game.RunUntil(() => UIFactory.FindUI<UI_BuildingPopup2>() == null);
            // The speed-up fills the turret count to 10 and clears endTime to 0.
            Assert.Equal(10, info.count);
            Assert.Equal(0, info.endTime);
            Assert.Equal(errors, game.Errors.Count);
        }
        finally
        {
            // Removes the tmpId 31 entry so that later runs begin with the turret locked again.
            PlayerData.FangyuBuildingInfoDic[Island].RemoveAll(f => f.tmpId == 31);
            PlayerData.GetFactoryProduct(1).count = queue;
            Home();
        }
    }

    [Fact]
    public void RadarListsOnlyMarchesAtMyIsland()
    {
        // Both added marches target this player, one arriving at (50, 50) and the other at (50,
        // 44).
        PlayerData.AddLineList(new LineInfo { teamId = 80002, atkerId = 10002, definerId = PlayerData.Roleid, arriveX = 50, arriveY = 50, time = ServerData.SystemTime + 600000, seconds = 900 });
        PlayerData.AddLineList(new LineInfo { teamId = 80006, atkerId = 10006, definerId = PlayerData.Roleid, arriveX = 50, arriveY = 44, time = ServerData.SystemTime + 600000, seconds = 900 });
        try
        {
            var radar = Open<UI_Warning>(UIFactory.FindUI<UI_Main_New>(), "daoyu/leida/leida");
            game.RunUntil(() => Text(radar, "jingbao/sc1/ScrollView/0/wjxx") == "[Comet Riders] Altair(x: 60, y: 52)");
            var rows = radar.transform.Find("jingbao/sc1/ScrollView");
            // Counts only active rows whose names parse as integers, so children with other names
            // are not counted.
            Func<int> shown = () => Enumerable.Range(0, rows.childCount).Count(i => rows.GetChild(i).gameObject.activeSelf && int.TryParse(rows.GetChild(i).name, out _));
            Assert.Equal(1, shown());
            var left = (PlayerData.GetLine(70901).time - ServerData.SystemTime) / 1000;
            Assert.InRange(Secs(Text(radar, "jingbao/sc1/ScrollView/0/jindu1/xingjunsj")), left - 2, left + 1);
            PlayerData.AddLineList(new LineInfo { teamId = 80008, atkerId = 10006, definerId = PlayerData.Roleid, arriveX = 50, arriveY = 50, time = ServerData.SystemTime + 300000, seconds = 900 });
            radar.RefreshData(80008);   // what SC_LineChangeBroadcast does with a new march at my island while the radar is open
            game.Frames(2);
            // The march added while the radar is open raises the count of shown rows from 1 to 2.
            Assert.Equal(2, shown());

            // The popup for row 0 shows the attacker's name, total troops, commander and fleet
            // name.
            var popup = Open<UI_WarningPopup>(radar, "jingbao/sc1/ScrollView/0");
            Assert.Equal("(Comet Riders) Altair", Text(popup, "tanchu/wjmccc"));
            Assert.Equal(GameLocalData.GetLocalText("Allteam") + "40", Text(popup, "tanchu/aaa/budui"));
            Assert.Equal("Borin", Text(popup, "tanchu/touxiang/chuanzmc"));
            Assert.Equal(GameLocalData.GetLocalText("FleetName") + "Raiders", Text(popup, "tanchu/sc1/ScrollView/g1(Clone)/chuanduim"));
            Assert.Equal(errors, game.Errors.Count);
        }
        finally
        {
            // Every march this test added is deleted, whatever the outcome.
            PlayerData.DelLine(80002);
            PlayerData.DelLine(80006);
            PlayerData.DelLine(80008);
            Home();
        }
    }

    [Fact]
    public void MarchInsideTheWarningRangeRaisesTheWarningFrame()
    {
        Assert.Null(UIFactory.FindUI<UI_WaringFrame>());       // the world's buff list holds the radar's warning range (buff 128: 10 points)
        // Departing from (54, 50) for (50, 50) puts the march 4 points from the island, inside the
        // 10-point warning range.
        var line = new LineInfo { teamId = 80007, atkerId = 10006, definerId = PlayerData.Roleid, departX = 54, departY = 50, arriveX = 50, arriveY = 50, time = ServerData.SystemTime + 600000, seconds = 600 };
        try
        {
            PlayerData.AddLineList(line);                  // what SC_LineChangeBroadcast does with a march at my island
            PlayerData.RefreshWarningDict(line.teamId);
            game.WaitUI<UI_WaringFrame>();
            Assert.Equal(errors, game.Errors.Count);
        }
        finally
        {
            PlayerData.DelLine(line.teamId);
            // Waits for the frame to close once the march is gone, so later tests do not start
            // with it still up.
            game.RunUntil(() => UIFactory.FindUI<UI_WaringFrame>() == null);
        }
    }

    [Fact]
    public void ResearchOneTechnologyAtATimeFromTheLab()
    {
        try
        {
            var lab = Open<UI_Tech_New>(UIFactory.FindUI<UI_Main_New>(), "daoyu/yanjiuy/yanjiuy");
            // The lab's progress strip stays hidden while no research is running.
            Assert.False(Shown(lab, "zhuye/tishitishi"));
            var economy = Open<UI_jingjikeji>(lab, "zhuye/rikou/keji1/keji1");
            var pop = Open<UI_BuildingPopup2>(economy, "sc/ScrollView/icon_34");
            Assert.Equal("Refining", Text(pop, "shengji/sjcg"));
            GameSession.Tap(pop, "shengji/anniu/jianzao/an11");
            game.RunUntil(() => Shown(pop, "shengji/lvup1"));
            var info = PlayerData.GetScienceInfoByTid(Island, 34);
            // Starting Refining creates a record with status 1 and level 0.
            Assert.Equal(new object[] { 40100L, 1, 0 }, new object[] { info.id, info.status, info.level });
            GameSession.Tap(pop, "shengji/di0222/guanbi");

            pop = Open<UI_BuildingPopup2>(economy, "sc/ScrollView/icon_38");
            GameSession.Tap(pop, "shengji/anniu/jianzao/an11");
            // A second research while one is running is refused with a Lack popup for the research
            // list, and no record is created.
            var busy = game.WaitUI<UI_CommonPopup>();
            Assert.Equal(Lang("Lack", GameLocalData.GetLocalText("ResearchList")), Text(busy, "pannel/neirong"));
            Assert.Null(PlayerData.GetScienceInfoByTid(Island, 38));
            GameSession.Tap(busy, "pannel/anniu1/an1");
            GameSession.Tap(pop, "shengji/di0222/guanbi");

            GameSession.Tap(economy, "bottom/fanhui");
            game.RunUntil(() => UIFactory.FindUI<UI_Tech_New>() != null && UIFactory.FindUI<UI_jingjikeji>() == null);
            lab = UIFactory.FindUI<UI_Tech_New>();
            // Back in the lab, the strip shows the running research's name and a time left that
            // must match endTime within the same tolerance as the builds.
            game.Frames(12);
            Assert.Equal("Refining", Text(lab, "zhuye/tishitishi/jindu11/jd"));
            var left = (info.endTime - ServerData.SystemTime) / 1000;
            Assert.InRange(Secs(Text(lab, "zhuye/tishitishi/jindu11/jd1")), left - 2, left + 1);
            // This button removes the running research, after which the strip hides again.
            GameSession.Tap(lab, "zhuye/tishitishi/qiansan");
            game.RunUntil(() => PlayerData.GetScienceInfoByTid(Island, 34) == null);
            Assert.False(Shown(lab, "zhuye/tishitishi"));
            Assert.Equal(errors, game.Errors.Count);
        }
        finally
        {
            // Removes the tid 34 record in case the test failed before its research was removed.
            PlayerData.ScienceInfoDic[Island].RemoveAll(s => s.tmpId == 34);
            Home();
        }
    }
}
