// Fleets and the world map from the main screen: march, gather, scout, favourites, search, relics, rallies.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static GameSession;

/// <summary>
/// Shares the "game" collection with the factory tests, so they never run in parallel and each test
/// restores the world data it changes.
/// </summary>
[Collection("game")]
public class FleetMapTests : IDisposable
{
    /// <summary>
    /// Ids of the main island and its first fleet in the fake world; the JSON built below uses the
    /// same numbers.
    /// </summary>
    const long Island = 20001, Fleet = 70001;
    readonly GameSession game;
    /// <summary>
    /// xUnit builds a new instance for each test and calls Dispose after it, so the error baseline
    /// is per test. Joining the new errors into one string makes a failure print them.
    /// </summary>
    readonly int errors;
    public FleetMapTests(GameSession game) { this.game = game; errors = game.Errors.Count; }
    public void Dispose() => Assert.Equal("", string.Join("\n", game.Errors.Skip(errors)));

    static IEnumerable<Transform> Kids(Transform t) => t.Cast<Transform>();
    /// <summary>
    /// Depth-first walk that yields the transform itself and then all its descendants.
    /// </summary>
    static IEnumerable<Transform> All(Transform t) => new[] { t }.Concat(Kids(t).SelectMany(All));
    /// <summary>
    /// A map tile is found by its "x_y" name and its "aaa" label child; FirstOrDefault gives null
    /// when that tile is not drawn.
    /// </summary>
    static Transform Tile(string xy) => All(UIFactory.FindUI<UI_MapSky>().transform).FirstOrDefault(t => t.name == xy && Kids(t).Any(c => c.name == "aaa"));
    /// <summary>
    /// A fleet's march line is drawn as a transform named after the fleet id, "70001".
    /// </summary>
    static bool LineDrawn() => All(UIFactory.FindUI<UI_MapSky>().transform).Any(t => t.name == Fleet.ToString());

    /// <summary>
    /// Opens the world map from the bottom bar and waits until tile 54_56 exists, which shows the
    /// map around home has been drawn.
    /// </summary>
    UI_ExpeditionMain OpenMap()
    {
        GameSession.Tap(UIFactory.FindUI<UI_Bottom>(), "dibudaohang/anniu/zhengzhan/zhengzhan");
        var map = game.WaitUI<UI_ExpeditionMain>();
        game.RunUntil(() => All(UIFactory.FindUI<UI_MapSky>().transform).Any(t => t.name == "54_56"));
        return map;
    }

    /// <summary>
    /// Taps a tile's ground and returns the detail panel that opens for it. That panel has the same
    /// name as the tile, so the last matching node that has a menu child is taken. The wait ends
    /// when the gather info is hidden or its amount label has text from the detail reply.
    /// </summary>
    Transform TapTile(string xy)
    {
        GameSession.Tap(Tile(xy).Find("mapdikuai").gameObject);
        game.Frames(2);
        var detail = All(Tile(xy).parent).Last(t => t.name == xy && Kids(t).Any(c => c.name == "caidan"));
        game.RunUntil(() => !detail.Find("caidan/xinxi/wurencaiji").gameObject.activeInHierarchy || Text(detail, "caidan/xinxi/wurencaiji/xxnr3") != "");
        return detail;
    }

    /// <summary>
    /// Menu entries are named by action number, so action 1 taps the active node named "1" and then
    /// its icon.
    /// </summary>
    void TapAction(Transform detail, int action) =>
        GameSession.Tap(All(detail).First(t => t.name == action.ToString() && t.gameObject.activeInHierarchy).Find("icon").gameObject);

    /// <summary>
    /// Waits for any earlier tip to disappear first, so the text returned belongs to the tip raised
    /// by this action.
    /// </summary>
    string Hint(Action act)
    {
        game.RunUntil(() => UIFactory.FindUI<UI_Tips>() == null);
        act();
        game.RunUntil(() => UIFactory.FindUI<UI_Tips>() != null);
        return Text(UIFactory.FindUI<UI_Tips>(), "tishi/tishiyu");
    }

    UI_Expedition1 MarchTo(string xy, int action)
    {
        TapAction(TapTile(xy), action);
        return game.WaitUI<UI_Expedition1>();
    }

    UI_FleetMain OpenHarbour()
    {
        GameSession.Tap(UIFactory.FindUI<UI_Main_New>(), "daoyu/gangkou/chuandui");
        var fm = game.WaitUI<UI_FleetMain>();
        game.Frames(2);
        return fm;
    }

    /// <summary>
    /// Waits for the confirmation popup and presses its first button.
    /// </summary>
    void Confirm() => GameSession.Tap(game.WaitUI<UI_CommonPopup>(), "pannel/anniu/an1");

    /// <summary>
    /// Tapping the home tab closes the map and harbour windows; the wait needs both gone and the
    /// main screen present.
    /// </summary>
    void Home()
    {
        GameSession.Tap(UIFactory.FindUI<UI_Bottom>(), "dibudaohang/anniu/zhudao/zhudao");
        game.RunUntil(() => UIFactory.FindUI<UI_ExpeditionMain>() == null && UIFactory.FindUI<UI_FleetMain>() == null && UIFactory.FindUI<UI_Main_New>() != null);
        game.Frames(5);
    }

    /// <summary>
    /// Deletes the fleet's march line and resets the fleet to status 1 at 50,50, the home
    /// coordinates used as the departure point below. DataHasChanged then lets listeners refresh.
    /// </summary>
    static void FleetBackHome()
    {
        PlayerData.DelLine(Fleet);
        PlayerData.ChangeTeamStatus(Island, Fleet, 1, 0, 0, 0, 50, 50, -1, -1, -1, -1, "", 0, 0);
        PlayerData.DataHasChanged();
    }

    [Fact]
    public void MapDrawsTheWorldAndSendsAFleetToGather()
    {
        try
        {
            var map = OpenMap();
            // The map point list holds 9 by 13 = 117 entries around home.
            Assert.Equal(9 * 13, PlayerData.MapInfoList.Count);
            Assert.Equal("Nova", Text(Tile("50_50"), "aaa/neir1ong1"));
            Assert.Equal("Orion", Text(Tile("48_53"), "aaa/neir1ong1"));
            Assert.Equal("Pirate Scout", Text(Tile("52_53"), "aaa/neir1ong1"));

            var detail = TapTile("47_48");
            Assert.Equal("5000", Text(detail, "caidan/xinxi/wurencaiji/xxnr3"));
            // The coordinate header keeps its own spacing, "X:47 Y: 48".
            Assert.Equal("X:47 Y: 48", Text(detail, "zuobiao/zuobiao"));
            TapAction(detail, 1);
            var ex = game.WaitUI<UI_Expedition1>();
            game.Frames(2);
            Assert.Equal("Fleet 1", Text(ex, "kuang2/sc/ScrollView/0/die"));
            // The fleet must be selected before the march figures are filled in.
            GameSession.Tap(ex, "kuang2/sc/ScrollView/0/anniu");
            game.Frames(2);
            // 10 frigates and 2 destroyers, 36 km: oil per ship type Energy/MarchA * n^(MarchC/100) * (km*50/MarchB), slowest ship, gather base 60 s + km*50/speed/100
            Assert.Equal("Distance: 36", Text(ex, "wenzi/juli99"));
            Assert.Equal("Oil: 21", Text(ex, "wenzi/shi99"));
            Assert.Equal("Speed: 18", Text(ex, "wenzi/zuida99"));
            Assert.Equal("Space: 660", Text(ex, "wenzi/kongjian99"));
            // Following the formula above: 36 km × 50 / 18 / 100 = 1 s, plus 60 s, gives 61 s,
            // shown as 01:01.
            Assert.Equal("Single trip: 01:01", Text(ex, "wenzi/danceng99"));

            Assert.Equal("Fleet departed", Hint(() => GameSession.Tap(ex, "kuang/kuang1")));
            // The march window closes once the depart reply is handled and the fleet's line
            // exists.
            game.RunUntil(() => UIFactory.FindUI<UI_Expedition1>() == null && PlayerData.GetLine(Fleet) != null);
            var line = PlayerData.GetLine(Fleet);
            // The line runs from home at 50,50 to the tile at 47,48.
            Assert.Equal(new[] { 50, 50, 47, 48 }, new[] { line.departX, line.departY, line.arriveX, line.arriveY });
            // A fleet on the move has status 2.
            Assert.Equal(2, PlayerData.GetTeamInfo(Fleet).status);
            game.RunUntil(() => LineDrawn());
            line.time = ServerData.SystemTime + 600000; // the world's arrival time is fixed; keep it 10 minutes ahead however long the session has run
            var route = All(UIFactory.FindUI<UI_MapSky>().transform).First(t => t.name == Fleet.ToString());
            GameSession.Tap(route.Find(Fleet + "/mapdikuai").gameObject);
            // The route's detail panel is the child named after the fleet that has a menu.
            Transform ShipDetail() => Kids(route).FirstOrDefault(t => t.name == Fleet.ToString() && t.Find("caidan") != null);
            game.RunUntil(() => ShipDetail() != null);
            var left = Text(ShipDetail(), "caidan/xinxi/bierencaiji/xxnr2");
            // With arrival 10 minutes ahead, the countdown reads 10:xx or 09:xx, depending on when
            // it is read.
            Assert.Matches("^(09|10):[0-9]{2}$", left);
            // Waiting for a different value shows that the countdown ticks.
            game.RunUntil(() => Text(ShipDetail(), "caidan/xinxi/bierencaiji/xxnr2") != left);
        }
        finally { FleetBackHome(); Home(); }
    }

    [Fact]
    public void AFreeColonyIslandAndAnotherPlayersGatheringShowTheirMenuAndCounter()
    {
        var replies = game.Server.World["replies"] as JObject;
        var points = (JArray)replies["SC_GetMapPointList"]["info"];
        var gathering = (JObject)replies["SC_GetPointDetailInfo"]["resourceDtInfo"];
        // One free island of template 2 at 49,47 and one gather point at 53,50 held by role 10002,
        // another player.
        var added = new[] { JObject.Parse("{ \"id\": 12, \"templateId\": 2, \"x\": 49, \"y\": 47 }"),
            JObject.Parse("{ \"id\": 13, \"templateId\": 5001, \"x\": 53, \"y\": 50, \"resource\": { \"roleId\": 10002 } }") };
        try
        {
            // The points are added before the map opens, so the first point list it loads contains
            // them.
            foreach (var p in added) points.Add(p);
            // The player name is put into the point detail reply, and the panel shows it.
            gathering["name"] = "Vega";
            OpenMap();
            var detail = TapTile("53_50");
            game.RunUntil(() => Text(detail, "caidan/xinxi/bierencaiji/xxnr1") == "Vega");
            var count = Text(detail, "caidan/xinxi/bierencaiji/xxnr2");
            Assert.StartsWith("Collecting ", count);
            // The "Collecting" counter changes over time.
            game.RunUntil(() => Text(detail, "caidan/xinxi/bierencaiji/xxnr2") != count);

            // Action 2 on the free island must open the march window; it is closed again at once.
            GameSession.Tap(MarchTo("49_47", 2), "guanbi");
        }
        finally { foreach (var p in added) p.Remove(); gathering["name"] = ""; Home(); }
    }

    [Fact]
    public void OneShipShortMarchCostsAtLeastOneOilAndTheBaseTime()
    {
        var team = PlayerData.GetTeamInfo(Fleet);
        var ships = team.info;
        try
        {
            // The fleet holds just one ship of template 102 for this test; the original list is
            // put back afterwards.
            team.info = new List<ZhanjianInfo> { new ZhanjianInfo { tempId = 102, count = 1 } };
            OpenMap();
            var ex = MarchTo("51_51", 3);
            GameSession.Tap(ex, "kuang2/sc/ScrollView/0/anniu");
            game.Frames(2);
            // 14 km: 10/100 * 1 * (14*50/100) = 0.7 rounds to 0, charged as 1; monster attack base 60 s + 14*50/18/100 s
            Assert.Equal("Distance: 14", Text(ex, "wenzi/juli99"));
            Assert.Equal("Oil: 1", Text(ex, "wenzi/shi99"));
            Assert.Equal("Speed: 18", Text(ex, "wenzi/zuida99"));
            Assert.Equal("Space: 80", Text(ex, "wenzi/kongjian99"));
            // 14 × 50 / 18 / 100 is about 0.39 s, so the single trip stays at the 60 s base.
            Assert.Equal("Single trip: 60s", Text(ex, "wenzi/danceng99"));
            Assert.Equal("Fleet departed", Hint(() => GameSession.Tap(ex, "kuang/kuang1")));
            game.RunUntil(() => PlayerData.GetLine(Fleet) != null && LineDrawn());
            var line = PlayerData.GetLine(Fleet);
            // The line records the target 51,51 and the action 3 that was chosen.
            Assert.Equal(new[] { 51, 51, 3 }, new[] { line.arriveX, line.arriveY, line.action });
        }
        finally { team.info = ships; FleetBackHome(); Home(); }
    }

    [Fact]
    public void FleetCannotDepartWithoutChoiceOilOrFreeSlot()
    {
        var island = PlayerData.IslandList[PlayerData.MainLandIndex];
        long oil = island.shiyou;
        try
        {
            OpenMap();
            var ex = MarchTo("47_48", 1);
            // Departing before a fleet is picked gives the first refusal.
            Assert.Equal("Choose a fleet", Hint(() => GameSession.Tap(ex, "kuang/kuang1")));
            GameSession.Tap(ex, "kuang2/sc/ScrollView/0/anniu");
            // Oil is cut to 20 inside the action, after Hint has waited out the previous tip; the
            // same trip costs 21 in the gather test above.
            Assert.Equal("Not enough Oil", Hint(() => { island.shiyou = 20; GameSession.Tap(ex, "kuang/kuang1"); }));
            island.shiyou = oil;
            // Two extra fleets, 79991 and 79992, with status 2 use up the free action slots, so
            // the next departure is refused for that reason.
            for (int i = 1; i <= 2; i++) PlayerData.AddTeam(Island, new TeamInfo { id = 79990 + i, name = "Busy " + i, status = 2, action = 1, info = new List<ZhanjianInfo>() });
            Assert.Equal("No actions left", Hint(() => GameSession.Tap(ex, "kuang/kuang1")));
            // None of the refusals closed the window or created a line.
            Assert.NotNull(UIFactory.FindUI<UI_Expedition1>());
            Assert.Null(PlayerData.GetLine(Fleet));
            GameSession.Tap(ex, "guanbi");
        }
        finally
        {
            island.shiyou = oil;
            for (int i = 1; i <= 2; i++) PlayerData.DelTeam(Island, 79990 + i);
            Home();
        }
    }

    [Fact]
    public void RejectedDepartureShowsTheServerErrorAndKeepsTheFleetHome()
    {
        var replies = game.Server.World["replies"] as JObject;
        var broadcasts = game.Server.World["broadcasts"] as JObject;
        var lines = broadcasts["CS_Depart"];
        try
        {
            // The depart reply becomes errorCode 9 and the depart broadcasts are removed, so no
            // line message arrives after the refusal.
            replies["SC_Depart"] = JObject.Parse("{ \"errorCode\": 9 }");
            broadcasts.Remove("CS_Depart");
            OpenMap();
            var ex = MarchTo("47_48", 1);
            GameSession.Tap(ex, "kuang2/sc/ScrollView/0/anniu");
            // The tip shows the text for the server's error code.
            Assert.Equal("Target not found", Hint(() => GameSession.Tap(ex, "kuang/kuang1")));
            game.Frames(10);
            Assert.NotNull(UIFactory.FindUI<UI_Expedition1>());
            Assert.Null(PlayerData.GetLine(Fleet));
            // The fleet keeps status 1, still at home.
            Assert.Equal(1, PlayerData.GetTeamInfo(Fleet).status);
            GameSession.Tap(ex, "guanbi");
        }
        finally { replies.Remove("SC_Depart"); broadcasts["CS_Depart"] = lines; Home(); }
    }

    [Fact]
    public void SelectingAMarchingFleetOffScreenRecentresTheMap()
    {
        try
        {
            var map = OpenMap();
            var ex = MarchTo("47_48", 1);
            GameSession.Tap(ex, "kuang2/sc/ScrollView/0/anniu");
            GameSession.Tap(ex, "kuang/kuang1");
            game.RunUntil(() => PlayerData.GetLine(Fleet) != null && LineDrawn());
            // The jump popup moves the view to 120,130, far from the route, so the line is not
            // drawn there.
            GameSession.Tap(map, "tishi/tishidi");
            var jump = game.WaitUI<UI_ExpeditionPopup1>();
            jump.transform.Find("tan/zuobiao/num11").GetComponent<UIInput>().value = "120";
            jump.transform.Find("tan/zuobiao/num21").GetComponent<UIInput>().value = "130";
            game.Frames(2);
            GameSession.Tap(jump, "tan/anniu");
            game.RunUntil(() => Text(map, "tishi/X1112") == "X:120" && Text(map, "tishi/Y1112") == "Y:130");
            Assert.False(LineDrawn());
            // Selecting the marching fleet recentres the map on its target 47,48 and draws the
            // line again.
            GameSession.Tap(map, "0/caikuang");
            game.RunUntil(() => Text(map, "tishi/X1112") == "X:47" && Text(map, "tishi/Y1112") == "Y:48" && LineDrawn());
        }
        finally { FleetBackHome(); Home(); }
    }

    [Fact]
    public void HarbourCreatesAFleetWithShipsAndCaptainThenDisbandsIt()
    {
        // Captain 80001; the fleet's id is read from her teamId once she is assigned, and it is
        // reset to 0 afterwards.
        var ayla = PlayerData.GetCaptain(80001);
        long hawks = 0;
        try
        {
            var fm = OpenHarbour();
            // One fleet exists out of a maximum of 5.
            Assert.Equal("1/5", Text(fm, "chuandui/anniu/chuanjian1"));
            GameSession.Tap(fm, "chuandui/anniu/gotobuild");
            var naming = game.WaitUI<UI_FleetPopup3>();
            naming.transform.Find("mingzi/inputBox").GetComponent<UIInput>().value = "Fleet 1";
            game.Frames(2);
            // A name that an existing fleet already uses is refused with a tip.
            Assert.Equal("Fleet name already used", Hint(() => GameSession.Tap(naming, "anniu")));
            naming.transform.Find("mingzi/inputBox").GetComponent<UIInput>().value = "Hawks";
            game.Frames(2);
            // A name is typed and then cleared; tapping with an empty name keeps the naming window
            // and does not open the edit window.
            naming.transform.Find("mingzi/inputBox").GetComponent<UIInput>().value = "";
            game.Frames(2);
            GameSession.Tap(naming, "anniu");
            game.Frames(5);
            Assert.NotNull(UIFactory.FindUI<UI_FleetPopup3>());
            Assert.Null(UIFactory.FindUI<UI_FleetPopup1>());
            naming.transform.Find("mingzi/inputBox").GetComponent<UIInput>().value = "Hawks";
            game.Frames(2);
            GameSession.Tap(naming, "anniu");
            var edit = game.WaitUI<UI_FleetPopup1>();
            // Typing 500 is clamped to the 20 ships available.
            edit.transform.Find("sc/ScrollView/0/num1").GetComponent<UIInput>().value = "500";
            game.Frames(2);
            Assert.Equal("20", Text(edit, "sc/ScrollView/0/num"));
            edit.transform.Find("sc/ScrollView/0/num1").GetComponent<UIInput>().value = "4";
            edit.transform.Find("sc/ScrollView/1/num1").GetComponent<UIInput>().value = "3";
            game.Frames(2);
            // 4 + 3 = 7 ships out of a capacity of 100; with the captain the capacity becomes 113.
            Assert.Equal("7/100", Text(edit, "dier/fcsz99"));
            GameSession.Tap(edit, "di1");
            var captains = game.WaitUI<UI_FleetPopup2>();
            GameSession.Tap(captains, "sc/ScrollView/0");
            game.RunUntil(() => UIFactory.FindUI<UI_FleetPopup2>() == null);
            Assert.Equal("Ayla", Text(edit, "diyi/mingc"));
            Assert.Equal("7/113", Text(edit, "dier/fcsz99"));
            Assert.Equal("Fleet created", Hint(() => GameSession.Tap(edit, "anniu/anniu3")));
            game.RunUntil(() => UIFactory.FindUI<UI_FleetPopup1>() == null && Text(fm, "chuandui/anniu/chuanjian1") == "2/5");
            // The new fleet's id is taken from the captain just assigned.
            hawks = ayla.teamId;
            Assert.Equal(new[] { "Hawks", "7" }, new[] { Text(fm, "chuandui/sc/ScrollView/1/diyifendui"), Text(fm, "chuandui/sc/ScrollView/1/100") });
            Assert.Equal("101x4 102x3", string.Join(" ", PlayerData.GetTeamInfo(Island, hawks).info.Select(z => z.tempId + "x" + z.count)));

            // A second fleet, created without ships, raises the count to 3 distinct fleet ids.
            GameSession.Tap(fm, "chuandui/anniu/gotobuild");
            naming = game.WaitUI<UI_FleetPopup3>();
            naming.transform.Find("mingzi/inputBox").GetComponent<UIInput>().value = "Falcons";
            game.Frames(2);
            GameSession.Tap(naming, "anniu");
            edit = game.WaitUI<UI_FleetPopup1>();
            Assert.Equal("Fleet created", Hint(() => GameSession.Tap(edit, "anniu/anniu3")));
            game.RunUntil(() => Text(fm, "chuandui/anniu/chuanjian1") == "3/5");
            Assert.Equal(3, PlayerData.TeamDic[Island].Select(t => t.id).Distinct().Count());

            // Row 2 goes first, so removing it cannot shift the index of row 1.
            foreach (var row in new[] { "2", "1" })
            {
                GameSession.Tap(fm, "chuandui/sc/ScrollView/" + row);
                edit = game.WaitUI<UI_FleetPopup1>();
                Assert.Equal("Fleet disbanded", Hint(() => GameSession.Tap(edit, "dier/anniu1")));
                game.RunUntil(() => UIFactory.FindUI<UI_FleetPopup1>() == null);
            }
            game.RunUntil(() => Text(fm, "chuandui/anniu/chuanjian1") == "1/5");
            Assert.Null(PlayerData.GetTeamInfo(Island, hawks));
        }
        finally { PlayerData.TeamDic[Island].RemoveAll(t => t.id != Fleet); ayla.teamId = 0; Home(); }
    }

    [Fact]
    public void HarbourEditsAFleetsNameAndShips()
    {
        var team = PlayerData.GetTeamInfo(Island, Fleet);
        var ships = team.info;
        try
        {
            var fm = OpenHarbour();
            GameSession.Tap(fm, "chuandui/sc/ScrollView/0");
            var edit = game.WaitUI<UI_FleetPopup1>();
            GameSession.Tap(edit, "gaiming");
            var naming = game.WaitUI<UI_FleetPopup3>();
            naming.transform.Find("mingzi/inputBox").GetComponent<UIInput>().value = "Strikers";
            game.Frames(2);
            GameSession.Tap(naming, "anniu");
            // The first ship row goes to 0 and the second to 6, leaving only template 102.
            edit.transform.Find("sc/ScrollView/0/num1").GetComponent<UIInput>().value = "0";
            edit.transform.Find("sc/ScrollView/1/num1").GetComponent<UIInput>().value = "6";
            game.Frames(2);
            Assert.Equal("Fleet saved", Hint(() => GameSession.Tap(edit, "anniu/anniu3")));
            game.RunUntil(() => UIFactory.FindUI<UI_FleetPopup1>() == null && Text(fm, "chuandui/sc/ScrollView/0/diyifendui") == "Strikers");
            Assert.Equal("6", Text(fm, "chuandui/sc/ScrollView/0/100"));
            Assert.Equal("102x6", string.Join(" ", team.info.Select(z => z.tempId + "x" + z.count)));
        }
        finally { team.name = "Fleet 1"; team.info = ships; PlayerData.DataHasChanged(); Home(); }
    }

    [Fact]
    public void HarbourSendsAFleetToCoordinatesWithACargoCappedByItsSpace()
    {
        try
        {
            var fm = OpenHarbour();
            GameSession.Tap(fm, "chuandui/sc/ScrollView/0/chuzheng/chuzhenganniu");
            var target = game.WaitUI<UI_FleetPopup4>();
            Assert.Equal("Fleet 1", Text(target, "tan/mingzi"));
            // The fleet's cargo space is 660.
            Assert.Equal("660", Text(target, "tan/kongjian"));
            target.transform.Find("tan/zuobiao/num11").GetComponent<UIInput>().value = "53";
            target.transform.Find("tan/zuobiao/num21").GetComponent<UIInput>().value = "46";
            GameSession.Tap(target, "tan/anniu");
            var ex = game.WaitUI<UI_Expedition1>();
            game.Frames(2);
            Assert.Equal("Distance: 50", Text(ex, "wenzi/juli99"));
            GameSession.Tap(ex, "kuang2/sc/ScrollView/0/anniu");
            var ore = ex.transform.Find("sc2/ScrollView/0/num1").GetComponent<UIInput>();
            // Cargo of 100 shows against the 660 space.
            ore.value = "100";
            game.Frames(2);
            Assert.Equal("100/660", Text(ex, "di/ditext1"));
            // 5000 is more than the space, so the input is rewritten to 660.
            ore.value = "5000";
            game.Frames(2);
            Assert.Equal("660", ore.value);
            Assert.Equal("660/660", Text(ex, "di/ditext1"));
            Assert.Equal("Fleet departed", Hint(() => GameSession.Tap(ex, "kuang/kuang1")));
            game.RunUntil(() => UIFactory.FindUI<UI_Expedition1>() == null);
        }
        finally { Home(); }
    }

    [Fact]
    public void HarbourRecallsAndSpeedsUpAMarchDismissesShipsAndSendsAnAllyHome()
    {
        var broadcasts = game.Server.World["broadcasts"] as JObject;
        // A copy of the allied fleets, since the test empties the live list.
        var ally = PlayerData.XiefangTeamDic[Island].ToList();
        // The march is set to end in 10 minutes; the speed-up broadcast below moves the end to 1
        // minute from now.
        long now = ServerData.SystemTime, end = now + 600000, sooner = now + 60000;
        try
        {
            // The marching state is built directly in PlayerData, so the harbour shows a fleet on
            // the move without any use of the map.
            PlayerData.AddLineList(new LineInfo { teamId = Fleet, islandid = Island, departX = 50, departY = 50, arriveX = 47, arriveY = 48, time = end, seconds = 600, action = 1, chuzhengType = 1, cnt = 12 });
            PlayerData.ChangeTeamStatus(Island, Fleet, 2, 1, now, end, -1, -1, 47, 48, 50, 50, "", 0, Fleet);
            var fm = OpenHarbour();
            GameSession.Tap(fm, "chuandui/sc/ScrollView/0/zhaohui/zhaohuianniu");
            // With no recall orders held, the popup offers to buy one.
            Assert.Equal("Use Recall Order? You have 0; buy for 50 diamonds", Text(game.WaitUI<UI_CommonPopup>(), "pannel/neirong"));
            Assert.Equal("Fleet returning", Hint(Confirm));

            // The speed-up request's broadcast carries the new team status with end time sooner;
            // the wait below checks the fleet took it.
            broadcasts["CS_JiasuTeam"] = JObject.Parse("{ \"SC_TeamStatusBroadcast\": { \"islandId\": 20001, \"status\": 2, \"action\": 1, \"beginTime\": " + now + ", \"time\": " + sooner + ", \"x\": 50, \"y\": 50, \"target\": { \"x\": 47, \"y\": 48 }, \"lineId\": 70001 } }");
            GameSession.Tap(fm, "chuandui/sc/ScrollView/0/jiasu/aniu");
            GameSession.Tap(game.WaitUI<UI_SpeedUpPopup>(), "di/anniu");
            Assert.Equal("Buy March Speed-up for 30 diamonds?", Text(game.WaitUI<UI_CommonPopup>(), "pannel/neirong"));
            Confirm();
            game.RunUntil(() => PlayerData.GetTeamInfo(Fleet).endTime == sooner);

            // Opens the ship entry whose name label reads "Frigate" in the idle ship list.
            GameSession.Tap(Kids(fm.transform.Find("xianzhifeichuan/sc/ScrollView")).First(t => t.gameObject.activeSelf && Kids(t).Any(c => c.name == "feiji") && Text(t, "feiji") == "Frigate").gameObject);
            var dismiss = game.WaitUI<UI_GiveupShip>();
            // Three ships are typed in; the frames let the window update before the button is
            // pressed.
            dismiss.transform.Find("tan/num1").GetComponent<UIInput>().value = "3";
            game.Frames(4);
            GameSession.Tap(dismiss, "tan/an2");
            Assert.Equal("Dismiss 3 Frigate?", Text(game.WaitUI<UI_CommonPopup>(), "pannel/neirong"));
            Assert.Equal("Ships dismissed", Hint(Confirm));
            game.RunUntil(() => UIFactory.FindUI<UI_GiveupShip>() == null);

            // Opens the allies tab, where Vega's fleet is stationed.
            GameSession.Tap(fm, "anniu/xiefang/anniu2");
            game.Frames(2);
            Assert.Equal("Vega", Text(fm, "wo1fang2/sc/ScrollView/0/wanjia"));
            GameSession.Tap(fm, "wo1fang2/sc/ScrollView/0/aniu");
            Assert.Equal("Fleet sent home", Hint(Confirm));
            // Sending the ally home empties the island's allied list.
            Assert.Empty(PlayerData.XiefangTeamDic[Island]);
        }
        finally
        {
            // Removes the added broadcast, restores the copied allies and brings the fleet home.
            broadcasts.Remove("CS_JiasuTeam");
            PlayerData.XiefangTeamDic[Island].Clear();
            PlayerData.XiefangTeamDic[Island].AddRange(ally);
            FleetBackHome();
            Home();
        }
    }

    [Fact]
    public void ScoutingAnEnemyIslandNeedsAScoutShipAndSendsOne()
    {
        // The island's scout ship entry; its count is cut to 0 to trigger the refusal and then
        // restored.
        var scouts = PlayerData.GetSpaceShipInfo(Island, GameLocalData.SpyUnitID);
        int count = scouts.count;
        try
        {
            OpenMap();
            scouts.count = 0;
            Assert.Equal("No scout ship", Hint(() => TapAction(TapTile("48_53"), 7)));
            scouts.count = count;
            // With scouts available, action 7 opens the scout window.
            TapAction(TapTile("48_53"), 7);
            var spy = game.WaitUI<UI_Expedition2>();
            Assert.Equal("Orion(X: 48, Y: 53)", Text(spy, "kuang1/wanjia"));
            Assert.Equal("36 km", Text(spy, "wenzi/juli"));
            Assert.Equal("60s", Text(spy, "wenzi/shi"));
            Assert.Equal("3", Text(spy, "wenzi/shuliang"));
            GameSession.Tap(spy, "kuang/kuang1");
            game.RunUntil(() => UIFactory.FindUI<UI_Expedition2>() == null);
            // The scout leaves as a new fleet with id 70009, action 7 and status 2; it is deleted
            // afterwards.
            var team = PlayerData.GetTeamInfo(Island, 70009);
            Assert.Equal(7, team.action);
            Assert.Equal(2, team.status);
        }
        finally { scouts.count = count; PlayerData.DelTeam(Island, 70009); Home(); }
    }

    [Fact]
    public void DraggingFavouritesAndSearchMoveTheMap()
    {
        var replies = game.Server.World["replies"] as JObject;
        var points = replies["SC_GetSimpleMapPointList"];
        int searches = PlayerData.RoleInfo.searchcount;
        try
        {
            // The simple point list reply is replaced with two entries; the original is restored
            // in the finally block.
            replies["SC_GetSimpleMapPointList"] = JObject.Parse("{ \"info\": [ { \"id\": 10, \"templateId\": 2001, \"x\": 60, \"y\": 52 }, { \"id\": 3, \"templateId\": 2001, \"x\": 52, \"y\": 53 } ] }");
            var map = OpenMap();
            var ground = Tile("50_50").Find("mapdikuai").gameObject;
            // Dragging the ground 300 to the left moves the centre from X:50 to X:52, the first
            // map point's x to 48, and tile 56_50 is drawn.
            UIEventListener.Get(ground).onDrag(ground, new Vector2(-300, 0));
            game.RunUntil(() => Text(map, "tishi/X1112") == "X:52" && PlayerData.MapInfoList[0].x == 48 && Tile("56_50") != null);
            GameSession.Tap(TapTile("52_53").Find("zuobiao/shoucnagkuang").gameObject);
            var save = game.WaitUI<UI_Collect2>();
            // The bookmark name defaults to the tile's name.
            Assert.Equal("Pirate Scout", save.transform.Find("mingzi/inputBox").GetComponent<UIInput>().value);
            save.transform.Find("mingzi/inputBox").GetComponent<UIInput>().value = "Pirates";
            GameSession.Tap(save, "anniu/an1");
            game.RunUntil(() => PlayerData.PointIsCollect(52, 53));

            GameSession.Tap(map, "shoucang/shoucang");
            var list = game.WaitUI<UI_Collect>();
            // One bookmark already existed, so adding this one gives 2 of 20.
            Assert.Equal("Bookmarks 2/20", Text(list, "wenzi/shoucang"));
            Assert.Equal("Pirates", Text(list, "sc/ScrollView/1/wanj"));
            Assert.Equal("x: 52, y: 53", Text(list, "sc/ScrollView/1/zuobiao1"));
            GameSession.Tap(list, "sc/ScrollView/1");
            game.RunUntil(() => UIFactory.FindUI<UI_Collect>() == null && Text(map, "tishi/X1112") == "X:52" && Text(map, "tishi/Y1112") == "Y:53");

            GameSession.Tap(map, "shoucang/shoucang");
            list = game.WaitUI<UI_Collect>();
            GameSession.Tap(list, "sc/ScrollView/1/anniu");
            // Deleting the bookmark clears the point and brings the count back to 1.
            game.RunUntil(() => !PlayerData.PointIsCollect(52, 53) && Text(list, "wenzi/shoucang") == "Bookmarks 1/20");
            GameSession.Tap(list, "guanbi");

            GameSession.Tap(map, "leida");
            var search = game.WaitUI<UI_MapSearch>();
            Assert.Equal("Ore", Text(search, "sousuo/dy/ScrollView/0/mingc1"));
            GameSession.Tap(search, "sousuo/anniu/anniu");
            // The search moves the map to the 47,48 tile and uses one search.
            game.RunUntil(() => Text(map, "tishi/X1112") == "X:47" && Text(map, "tishi/Y1112") == "Y:48");
            Assert.Equal(1, PlayerData.RoleInfo.searchcount);
            // The search window is destroyed directly, since it is still open at this point.
            UIFactory.DestroyUI<UI_MapSearch>();
        }
        finally { replies["SC_GetSimpleMapPointList"] = points; PlayerData.RemoveCollectPoint(52, 53); PlayerData.RoleInfo.searchcount = searches; Home(); }
    }

    [Fact]
    public void RelicsShowTheirWallInfoAndAnAlliedStationEvenWithoutAnAttackerInTheReply()
    {
        // The relic info in the reply; its attacker entry is removed later and put back
        // afterwards.
        var info = (JObject)game.Server.World["replies"]["SC_GetYijiInfo"]["ack"]["info"];
        var attacker = info["atkerInfo"];
        try
        {
            GameSession.Tap(UIFactory.FindUI<UI_Main_New>(), "kuangshi99/yijiyugao/yjygd");
            var wall = game.WaitUI<UI_RelicWallIntroduce>();
            Assert.Equal("Ancient Relic", Text(wall, "yijizuobiao/hxyji"));
            Assert.Equal("X:100  Y:100", Text(wall, "yijizuobiao/hxzb"));
            GameSession.Tap(wall, "yijizuobiao/hxzb");
            var map = game.WaitUI<UI_ExpeditionMain>();
            // The jump from the relic wall centres the map on 100,100 and draws tile 104_106
            // around it.
            game.RunUntil(() => Text(map, "tishi/X1112") == "X:100" && Text(map, "tishi/Y1112") == "Y:100" && Tile("104_106") != null);
            Home();

            OpenMap();
            TapAction(TapTile("54_52"), 14);
            Assert.Equal("Ancient Relic", Text(game.WaitUI<UI_RelicMain>(), "meitou/lianmmc"));
            Home();

            OpenMap();
            // Action 15 on 46_45 opens the allied station.
            TapAction(TapTile("46_45"), 15);
            var station = game.WaitUI<UI_Yiji>();
            Assert.Equal("[Star League]Vega", Text(station, "toubu/mingc"));
            Assert.Equal("Vanguard", Text(station, "sc/ScrollView/0/cdmc"));
            GameSession.Tap(station, "sc/ScrollView/0");
            var member = game.WaitUI<UI_AssemblePopup>();
            Assert.Equal("Vanguard", Text(member, "toubu/cdmc"));
            GameSession.Tap(member, "fanhui");
            GameSession.Tap(station, "fanhui");
            game.RunUntil(() => UIFactory.FindUI<UI_Yiji>() == null);

            // With no attacker in the reply and the station owned by the player, the station still
            // lists its fleet and offers its button with a confirmation.
            info.Remove("atkerInfo");
            PlayerData.GetMapInfo(46, 45).yInfo.roleId = PlayerData.Roleid;
            TapAction(TapTile("46_45"), 15);
            station = game.WaitUI<UI_Yiji>();
            Assert.Equal("Vanguard", Text(station, "sc/ScrollView/0/cdmc"));
            GameSession.Tap(station, "bgroup1/an");
            Confirm();
            game.RunUntil(() => UIFactory.FindUI<UI_Yiji>() == null);
        }
        finally { info["atkerInfo"] = attacker; Home(); }
    }

    [Fact]
    public void RallyOnAnEnemyIslandIsDeclaredAndCanBeDisbanded()
    {
        try
        {
            OpenMap();
            // Action 13 on the enemy island opens the rally window.
            TapAction(TapTile("48_53"), 13);
            var wait = game.WaitUI<UI_Assemble>();
            Assert.Equal("(X: 48, Y: 53)", Text(wait, "jijieshijian/mubiao2"));
            GameSession.Tap(wait, "jijieshijian/anniu/2/anniu");
            var ex = game.WaitUI<UI_Expedition1>();
            GameSession.Tap(ex, "kuang2/sc/ScrollView/0/anniu");
            GameSession.Tap(ex, "kuang/kuang1");
            // The rally departs with action 13 and a line, and the fleet's status becomes 3.
            game.RunUntil(() => UIFactory.FindUI<UI_Expedition1>() == null && PlayerData.GetTeamInfo(Fleet).action == 13 && PlayerData.GetLine(Fleet) != null);
            Assert.Equal(3, PlayerData.GetTeamInfo(Fleet).status);
            Home();

            var fm = OpenHarbour();
            // For a fleet in a rally, the recall button reads "Check" and opens the rally window.
            Assert.Equal("Check", Text(fm, "chuandui/sc/ScrollView/0/zhaohui/zhaohui"));
            GameSession.Tap(fm, "chuandui/sc/ScrollView/0/zhaohui/zhaohuianniu");
            var rally = game.WaitUI<UI_Assemble2>();
            Assert.Equal("(Star League) Nova", Text(rally, "toubu/mingc"));
            Assert.Equal("Orion", Text(rally, "toubu/mingc2"));
            GameSession.Tap(rally, "bgroup1/an");
            Assert.Equal("Disband the rally?", Text(game.WaitUI<UI_CommonPopup>(), "pannel/neirong"));
            Confirm();
            game.RunUntil(() => UIFactory.FindUI<UI_Assemble2>() == null);
        }
        finally { FleetBackHome(); Home(); }
    }

    [Fact]
    public void MovingTheIslandAndAbandoningAColonyAskFirst()
    {
        var island = PlayerData.IslandList[PlayerData.MainLandIndex];
        try
        {
            OpenMap();
            // Action 9 asks before moving the main island.
            TapAction(TapTile("49_49"), 9);
            Assert.Equal("Move your Main island from 50,50 to 49,49? Relocation items: 0 (or 200 diamonds)", Text(game.WaitUI<UI_CommonPopup>(), "pannel/neirong"));
            Confirm();
            game.RunUntil(() => island.x == 49 && island.y == 49);

            TapAction(TapTile("52_49"), 12);
            var ask = game.WaitUI<UI_CommonPopup>();
            Assert.Equal("Abandon this island?", Text(ask, "pannel/neirong"));
            // The confirm button's collider starts disabled and is enabled after a delay, so the
            // test waits before confirming.
            Assert.False(ask.transform.Find("pannel/anniu/an1").GetComponent<BoxCollider>().enabled);
            game.RunUntil(() => ask.transform.Find("pannel/anniu/an1").GetComponent<BoxCollider>().enabled);
            Confirm();
            // The abandoned tile is cleared to template 0, leaving only the main island.
            game.RunUntil(() => PlayerData.GetMapInfo(52, 49).templateId == 0);
            Assert.Single(PlayerData.IslandList);
        }
        finally { island.x = 50; island.y = 50; Home(); }
    }

    [Fact]
    public void PointInfoScreensShowTableAndServerDataAndLeadToAnAttack()
    {
        var replies = game.Server.World["replies"] as JObject;
        var detail = replies["SC_GetPointDetailInfo"];
        try
        {
            var map = OpenMap();
            TapAction(TapTile("47_48"), 14);
            var ore = game.WaitUI<UI_CollectionInfo>();
            Assert.Equal("Ore Deposit", Text(ore, "caiji/shiu"));
            Assert.Equal("5000", Text(ore, "caiji/shiu33"));
            // Table data for the ore point, with the amount and a rate per hour.
            Assert.Equal("7200/h", Text(ore, "caiji/shiu44"));
            GameSession.Tap(ore, "guanbi");
            TapAction(TapTile("49_52"), 14);
            var wreckGather = game.WaitUI<UI_CollectionInfo>();
            Assert.Equal("Derelict Station", Text(wreckGather, "caiji/shiu"));
            GameSession.Tap(wreckGather, "guanbi");

            // The detail reply is replaced with exploration data that began 90 s ago, which the
            // popup shows as 01:30 or a few seconds more.
            replies["SC_GetPointDetailInfo"] = JObject.Parse("{ \"tansuoDtInfo\": { \"name\": \"Vega\", \"beginTime\": " + (ServerData.SystemTime - 90000) + ", \"endTime\": 0 } }");
            TapAction(TapTile("49_52"), 14);
            var wreck = game.WaitUI<UI_ExpeditionPopup2>();
            game.Frames(5);
            Assert.Equal("Total 10:00", Text(wreck, "tansuo/shiu4"));
            Assert.Matches("^Explored for 01:3[0-9]$", Text(wreck, "tansuo/shiu2"));
            // The exploration popup is destroyed directly.
            UIFactory.DestroyUI<UI_ExpeditionPopup2>();

            TapAction(TapTile("52_53"), 14);
            var monster = game.WaitUI<UI_MonsterDetail>();
            Assert.Equal("Pirate Scout", Text(monster, "biaoti"));
            Assert.Equal("X:52 Y:53", Text(monster, "toubu/zuobiaoshu"));
            // The monster's attack button opens the march window for its tile.
            GameSession.Tap(monster, "diban/anniu");
            var ex = game.WaitUI<UI_Expedition1>();
            Assert.Equal("Distance: 36", Text(ex, "wenzi/juli99"));
            GameSession.Tap(ex, "guanbi");

            // Opens and closes the large map; the wait needs it and the march window gone.
            GameSession.Tap(map, "ditu/bigMap");
            GameSession.Tap(game.WaitUI<UI_BigMap>(), "guanbi");
            game.RunUntil(() => UIFactory.FindUI<UI_BigMap>() == null && UIFactory.FindUI<UI_Expedition1>() == null);
        }
        finally { replies["SC_GetPointDetailInfo"] = detail; Home(); }
    }
}
