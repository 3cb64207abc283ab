// Factory production, storage and items, ship repair: from the main screen through UI_Factory01, UI_Storage and UI_Hospital.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests in the same xUnit collection never run in parallel, so they share one GameSession in
/// sequence. Each test therefore puts back in its finally block every server reply and every
/// PlayerData value it changed, so the next test starts from the same state.
/// </summary>
[Collection("game")]
public class FactoryTests
{
    /// <summary>
    /// The shared session supplies the fake server's world JSON, the frame pump, the error log and
    /// the helpers that wait for windows.
    /// </summary>
    readonly GameSession game;
    public FactoryTests(GameSession game) { this.game = game; }

    /// <summary>
    /// Read on every use, so it follows whichever island PlayerData.MainLandIndex points at; every
    /// PlayerData query in these tests is keyed by this id.
    /// </summary>
    static long Iid => PlayerData.IslandList[PlayerData.MainLandIndex].id;
    /// <summary>
    /// Current wall-clock time in Unix milliseconds, used to place server reply timestamps relative
    /// to the moment a test runs.
    /// </summary>
    static long Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    /// <summary>
    /// Reads the text of the UILabel at a path below the window; if the path is missing, Find
    /// returns null and the call throws instead of returning a value.
    /// </summary>
    static string L(MonoBehaviour ui, string p) => ui.transform.Find(p).GetComponent<UILabel>().text;
    /// <summary>
    /// Builds a string from the single reward row in the opened box. Single throws if there are
    /// zero or several "icon1(Clone)" rows. The two labels are joined with a space, so "Ore" and
    /// "1000" give "Ore 1000".
    /// </summary>
    static string Gain(UI_OpenBox box)
    {
        var gain = box.transform.Find("di01/sc/ScrollView").Cast<Transform>().Single(c => c.name == "icon1(Clone)");
        return gain.Find("icon1").GetComponent<UILabel>().text + " " + gain.Find("9999").GetComponent<UILabel>().text;
    }
    /// <summary>
    /// activeSelf is the object's own flag, so this is true even when a parent is hidden.
    /// </summary>
    static bool On(MonoBehaviour ui, string p) => ui.transform.Find(p).gameObject.activeSelf;
    /// <summary>
    /// Calls the onPress delegate of the NGUI listener directly instead of going through input
    /// handling; down true starts a press and false ends it.
    /// </summary>
    static void Press(GameObject go, bool down) => UIEventListener.Get(go).onPress(go, down);
    /// <summary>
    /// Picks the first active row in a list whose child label matches the text. The bare
    /// c.Find(label) relies on Unity's implicit bool for objects to skip rows without that label.
    /// First throws when no row matches, so a missing item fails the test here.
    /// </summary>
    static Transform Row(MonoBehaviour ui, string list, string label, string text) =>
        ui.transform.Find(list).Cast<Transform>().First(c => c.gameObject.activeSelf && c.Find(label) && c.Find(label).GetComponent<UILabel>().text == text);

    /// <summary>
    /// Leaves one frame between press and release, so the UI sees a press that spans an update
    /// rather than a press and release within the same frame.
    /// </summary>
    void Hold(GameObject go) { Press(go, true); game.Frames(1); Press(go, false); }

    /// <summary>
    /// Returns to the main screen from any state a test, or a failed test, left behind. Every test
    /// ends with it so the next one starts there.
    /// </summary>
    void Home()
    {
        // Each popup type that the tests can open is destroyed whether or not it is currently
        // shown.
        foreach (Action close in new Action[] { UIFactory.DestroyUI<UI_OpenBox>, UIFactory.DestroyUI<UI_CommonPopup>, UIFactory.DestroyUI<UI_StoragePopup2>, UIFactory.DestroyUI<UI_GiveupShip>, UIFactory.DestroyUI<UI_SpeedUpPopup>, UIFactory.DestroyUI<UI_FactoryDetail>, UIFactory.DestroyUI<UI_FactoryUnlock> }) close();
        var b = UIFactory.FindUI<UI_Bottom>();
        // The home tab is tapped only when the bottom bar reports a type other than 0; otherwise
        // the main screen is already selected.
        if (b.GetCurType() != 0) GameSession.Tap(b, "dibudaohang/anniu/zhudao/zhudao");
        // Waits until the main screen exists and the factory, storage and hospital windows are all
        // gone.
        game.RunUntil(() => UIFactory.FindUI<UI_Main_New>() != null && UIFactory.FindUI<UI_Factory01>() == null && UIFactory.FindUI<UI_Storage>() == null && UIFactory.FindUI<UI_Hospital>() == null);
        // A few extra frames let the main screen settle before the next tap.
        game.Frames(5);
    }

    /// <summary>
    /// Opens the factory from its island icon and waits both for the window and for the waiting
    /// overlay, so later taps are not swallowed while the overlay is up.
    /// </summary>
    UI_Factory01 OpenFactory()
    {
        // Any waiting overlay left over from an earlier request is removed first so the icon tap
        // reaches the main screen.
        UI_Waiting.DestroyWaiting(true);
        GameSession.Tap(UIFactory.FindUI<UI_Main_New>(), "daoyu/zaochuanc/gongc_tubiao");
        var f = game.WaitUI<UI_Factory01>();
        // The overlay wait has a limit of 1500, so a reply that never arrives fails here instead
        // of hanging.
        game.RunUntil(() => UIFactory.FindUI<UI_Waiting>() == null, 1500);
        return f;
    }

    /// <summary>
    /// Opens the repair window from its island icon; the two frames give its ship list time to
    /// fill.
    /// </summary>
    UI_Hospital OpenHospital()
    {
        GameSession.Tap(UIFactory.FindUI<UI_Main_New>(), "daoyu/weixiuc/weixiu_tubiao");
        var h = game.WaitUI<UI_Hospital>();
        game.Frames(2);
        return h;
    }

    [Fact]
    public void ShipyardQueuesAShipAndTheBagOpensAPack()
    {
        // Baseline of logged errors; the final assertion requires the whole flow to add none.
        int errors = game.Errors.Count;
        // These are live references into the fake server's reply templates, so assigning their
        // fields changes what the next replies carry.
        var add = game.Server.World["replies"]["SC_AddUnit"];
        var sync = game.Server.World["replies"]["SC_GeneteZiyuan"];
        // The original start time is kept so the finally block can put it back.
        var start = add["startTime"];
        // The add reply's start time is moved 26000 ms into the past, so the queued unit completes
        // during the later wait for the queue to empty rather than after the test.
        add["startTime"] = Now - 26000;
        // The periodic resource sync reports 119900 coin, 100 below the 120000 the finally block
        // restores, and the cash assertion after queueing expects this value.
        sync["currentCoin"] = 119900;
        try
        {
            var f = OpenFactory();
            // Selects the first ship, which builds the detail panel that holds the assemble
            // button.
            GameSession.Tap(f, "feichuan/sc/ScrollView/0");
            Hold(GameSession.Find(f, "xiangxi(Clone)/zuzhuang"));
            // Waits for the add reply to put exactly one entry into production queue kind 1 of the
            // main island.
            game.RunUntil(() => PlayerData.GetProductInfo(Iid, 1).info.Count == 1);
            var queued = PlayerData.GetProductInfo(Iid, 1).info[0];
            Assert.Equal(1, queued.templateId);
            Assert.Equal(1, queued.count);
            Assert.Equal(119900, PlayerData.GetIslandCash(Iid));
            game.Frames(10);
            // The first queue slot appears and its count label shows the single queued unit.
            Assert.True(On(f, "toubu/shangtiao/zhizao1"));
            Assert.Equal("1", L(f, "toubu/shangtiao/zhizao1/cnt"));
            // Because of the backdated start time, the entry leaves the queue and the slot hides
            // within this limit of 3000.
            game.RunUntil(() => PlayerData.GetProductInfo(Iid, 1).info.Count == 0 && !On(f, "toubu/shangtiao/zhizao1"), 3000);
            Home();

            GameSession.Tap(UIFactory.FindUI<UI_Bottom>(), "dibudaohang/anniu/beibao/beibao_tubiao");
            var st = game.WaitUI<UI_Storage>();
            game.Frames(2);
            // The storage header formats 119900 as thousands with two decimals, giving "119.90K".
            Assert.Equal("119.90K", L(st, "top/zijing/ziyuan4"));
            GameSession.Tap(Row(st, "bag/sc1/ScrollView", "daojum", "Ore Pack").gameObject);
            var use = game.WaitUI<UI_StoragePopup2>();
            // The sync value is changed before the tap, so a sync arriving afterwards reports the
            // ore the pack produced and does not undo it.
            sync["currentKuangshi"] = 66000; // the periodic resource sync agrees with the pack's broadcast
            GameSession.Tap(use, "tan/anniu/anniu");
            var box = game.WaitUI<UI_OpenBox>();
            // Item 530001 starts at 3, the count the finally block restores; using one pack leaves
            // 2.
            game.RunUntil(() => PlayerData.GetItemInfoCnt(530001) == 2);
            // The ore rises from the restored 65000 by the pack's 1000 shown in the reward row,
            // giving 66000.
            Assert.Equal(66000, PlayerData.GetIslandOre(Iid));
            // The use popup closes as soon as the box window opens.
            Assert.Null(UIFactory.FindUI<UI_StoragePopup2>());
            Assert.Equal("Ore PackX1", L(box, "di01/tou/icon1"));
            Assert.Equal("Ore 1000", Gain(box));
            game.Frames(2);
            // The bag row's count label is refreshed to 2 while the box window is still open.
            Assert.Equal("2", Row(st, "bag/sc1/ScrollView", "daojum", "Ore Pack").Find("cnt").GetComponent<UILabel>().text);
            GameSession.Tap(box, "di01/guanbii");
            game.RunUntil(() => UIFactory.FindUI<UI_OpenBox>() == null);
            Assert.Equal(errors, game.Errors.Count);
        }
        finally
        {
            // The finally block restores every value the flow changed: reply start time, sync coin
            // and ore, queue contents, cash 120000, ore 65000 and three packs.
            add["startTime"] = start;
            sync["currentCoin"] = 120000;
            sync["currentKuangshi"] = 65000;
            PlayerData.GetProductInfo(Iid, 1).info.Clear();
            PlayerData.SetIslandCash(Iid, 120000);
            PlayerData.SetIslandOre(Iid, 65000);
            PlayerData.GetItemInfo(530001).count = 3;
            // Closes whatever windows are still open, even when an assertion failed partway.
            Home();
        }
    }

    [Fact]
    public void SupplyBoxOpensItsUseWindowAndIsUsed()
    {
        int errors = game.Errors.Count;
        // A one-off bag item that the test adds itself and removes again by reference in the
        // finally block.
        var box = new ItemInfo { itemId = 90010, templateId = 550001, count = 1, attr = "" };
        // The broadcasts object maps a client request name to the messages the fake server pushes
        // after that request.
        var casts = (JObject)game.Server.World["broadcasts"];
        var oreBroadcasts = casts["CS_UseItem"];
        // Keeps only the resource broadcast of the CS_UseItem set, so using the box pushes just
        // that message; the full original set is put back afterwards.
        casts["CS_UseItem"] = new JObject { ["SC_Resource_Broadcast"] = oreBroadcasts["SC_Resource_Broadcast"] }; // drop 3: Ore 1000
        PlayerData.AddBagInfo(box);
        try
        {
            GameSession.Tap(UIFactory.FindUI<UI_Bottom>(), "dibudaohang/anniu/beibao/beibao_tubiao");
            var st = game.WaitUI<UI_Storage>();
            game.Frames(2);
            GameSession.Tap(Row(st, "bag/sc1/ScrollView", "daojum", "Supply Box").gameObject);
            var use = game.WaitUI<UI_StoragePopup2>();
            // The use popup is titled with the tapped item's name.
            Assert.Equal("Supply Box", L(use, "tan/wenzi/mingzi"));
            GameSession.Tap(use, "tan/anniu/anniu");
            var opened = game.WaitUI<UI_OpenBox>();
            Assert.Null(UIFactory.FindUI<UI_StoragePopup2>());
            Assert.Equal("Supply BoxX1", L(opened, "di01/tou/icon1"));
            // The reward row comes from the single resource broadcast left in place.
            Assert.Equal("Ore 1000", Gain(opened));
            Assert.Equal(errors, game.Errors.Count);
        }
        finally
        {
            casts["CS_UseItem"] = oreBroadcasts;
            // The resource broadcast changed the island's ore, so it is reset to the 65000
            // baseline.
            PlayerData.SetIslandOre(Iid, 65000);
            // Removes the same ItemInfo instance that was added, leaving the bag as before.
            PlayerData.ItemList.Remove(box);
            Home();
        }
    }

    [Fact]
    public void QueueSlotCostsTheNextPriceAndRejectedAddsLeaveTheQueue()
    {
        int errors = game.Errors.Count;
        var reply = game.Server.World["replies"]["SC_AddUnit"];
        var sync = game.Server.World["replies"]["SC_GeneteZiyuan"];
        try
        {
            var f = OpenFactory();
            // Before the unlock, the fourth slot shows no lock icon and the fifth does; after it,
            // the open count of queue kind 1 is 5.
            Assert.False(On(f, "toubu/shangtiao/zhizao4k/shizi"));
            Assert.True(On(f, "toubu/shangtiao/zhizao5k/shizi"));
            GameSession.Tap(f, "toubu/shangtiao/zhizao5k/shizi");
            var cp = game.WaitUI<UI_CommonPopup>();
            Assert.Equal("Unlock a queue for 20 diamonds? (queue 2)", L(cp, "pannel/neirong"));
            // Confirming the popup sends the unlock; the wait below needs both the new open count
            // and the hidden lock icon.
            GameSession.Tap(cp, "pannel/anniu/an1");
            game.RunUntil(() => PlayerData.GetOpenCnt(1) == 5 && !On(f, "toubu/shangtiao/zhizao5k/shizi"));

            GameSession.Tap(f, "feichuan/sc/ScrollView/0");
            var assemble = GameSession.Find(f, "xiangxi(Clone)/zuzhuang");
            // Cash is lowered on the server sync and locally together; changing only the local
            // value would let the next sync raise it again before the press.
            sync["currentCoin"] = 50;
            PlayerData.SetIslandCash(Iid, 50);
            Hold(assemble);
            cp = game.WaitUI<UI_CommonPopup>();
            Assert.Equal("Not enough Coin", L(cp, "pannel/neirong"));
            // Closes the single-button "Not enough Coin" popup.
            GameSession.Tap(cp, "pannel/anniu1/an1");
            // Cash is restored before the checks so only the rejected add is being tested.
            sync["currentCoin"] = 120000;
            PlayerData.SetIslandCash(Iid, 120000);
            game.Frames(10);
            // The refused add left the queue empty and the first slot hidden.
            Assert.Empty(PlayerData.GetProductInfo(Iid, 1).info);
            Assert.False(On(f, "toubu/shangtiao/zhizao1"));

            // With errorCode 2 the add reply becomes a failure; the finally block removes the key
            // again.
            reply["errorCode"] = 2;
            Hold(assemble);
            // The waiting overlay goes away once the failure reply has been handled.
            game.RunUntil(() => UIFactory.FindUI<UI_Waiting>() == null);
            game.Frames(10);
            Assert.Empty(PlayerData.GetProductInfo(Iid, 1).info);
            // Reopening the factory checks that a freshly built window also shows no queued slot.
            Home();
            f = OpenFactory();
            game.Frames(10);
            Assert.False(On(f, "toubu/shangtiao/zhizao1"));
            Assert.Equal(errors, game.Errors.Count);
        }
        finally
        {
            ((JObject)reply).Remove("errorCode");
            // Resets factory product 5's count to 1 after the queue unlock above changed the queue
            // state.
            PlayerData.GetFactoryProduct(5).count = 1;
            sync["currentCoin"] = 120000;
            PlayerData.SetIslandCash(Iid, 120000);
            Home();
        }
    }

    [Fact]
    public void HoldingTheQueueSlotRemovesAndSpeedUpEmptiesTheQueue()
    {
        int errors = game.Errors.Count;
        var replies = (JObject)game.Server.World["replies"];
        var start = replies["SC_AddUnit"]["startTime"];
        // Starting the unit now means it cannot finish by itself during the test, so only the slot
        // hold or the speed-up can empty the queue.
        replies["SC_AddUnit"]["startTime"] = Now;
        // Adds an SC_ReduceUnit reply carrying a count of 0; it is removed afterwards so other
        // tests get no such reply.
        replies["SC_ReduceUnit"] = new JObject { ["=count"] = 0 };
        try
        {
            var f = OpenFactory();
            GameSession.Tap(f, "feichuan/sc/ScrollView/0");
            var assemble = GameSession.Find(f, "xiangxi(Clone)/zuzhuang");
            Hold(assemble);
            game.RunUntil(() => PlayerData.GetProductInfo(Iid, 1).info.Count == 1 && On(f, "toubu/shangtiao/zhizao1"));
            var slot = GameSession.Find(f, "toubu/shangtiao/zhizao1/yuan");
            // The slot stays pressed until its count label counts down from 1 to "0"; only then is
            // it released.
            Press(slot, true);
            game.RunUntil(() => L(f, "toubu/shangtiao/zhizao1/cnt") == "0");
            Press(slot, false);
            // Releasing the slot after the count reaches 0 removes the entry from the queue and
            // hides the slot.
            game.RunUntil(() => PlayerData.GetProductInfo(Iid, 1).info.Count == 0 && !On(f, "toubu/shangtiao/zhizao1"));

            // A second unit is queued so the speed-up path can be checked on its own.
            Hold(assemble);
            game.RunUntil(() => PlayerData.GetProductInfo(Iid, 1).info.Count == 1 && On(f, "toubu/shangtiao/zhizao1"));
            // The speed-up popup's confirm button completes the queued unit at once, which empties
            // the queue.
            GameSession.Tap(f, "toubu/shangtiao/anniu/jiasuanniu");
            var speed = game.WaitUI<UI_SpeedUpPopup>();
            GameSession.Tap(speed, "di/anniu");
            game.RunUntil(() => PlayerData.GetProductInfo(Iid, 1).info.Count == 0 && !On(f, "toubu/shangtiao/zhizao1"));
            Assert.Equal(errors, game.Errors.Count);
        }
        finally
        {
            replies["SC_AddUnit"]["startTime"] = start;
            replies.Remove("SC_ReduceUnit");
            PlayerData.GetProductInfo(Iid, 1).info.Clear();
            Home();
        }
    }

    [Fact]
    public void LockedShipShowsItsConditionsAndPartsShowTheShipsUsingThem()
    {
        int errors = game.Errors.Count;
        var f = OpenFactory();
        // Switches to the parts tab; the two frames let its list build before the row taps.
        GameSession.Tap(f, "yeqian/ljzz/yeqian2");
        game.Frames(2);
        GameSession.Tap(f, "ljfj/sc/ScrollView/0");
        // Opens the detail of the row named 2001 after the first row has been selected.
        GameSession.Tap(f, "ljfj/sc/ScrollView/2001/lananniu");
        var d = game.WaitUI<UI_FactoryDetail>();
        Assert.Equal("Hull Plate", L(d, "biaoti"));
        // Collects the names of the active rows that carry a name label, in list order, so both
        // their order and their count are checked.
        Assert.Equal(new[] { "Frigate", "Destroyer", "Alloy Core" }, d.transform.Find("lingjxq/hecheng").Cast<Transform>().Where(c => c.gameObject.activeSelf && c.Find("hcmc")).Select(c => c.Find("hcmc").GetComponent<UILabel>().text));
        GameSession.Tap(d, "guanbi");
        game.RunUntil(() => UIFactory.FindUI<UI_FactoryDetail>() == null);

        // Back on the ships tab, row 3 is a ship whose conditions are not met, so its assemble
        // button reads "Locked".
        GameSession.Tap(f, "yeqian/fczz/yeqian2");
        game.Frames(2);
        GameSession.Tap(f, "feichuan/sc/ScrollView/3");
        Assert.Equal("Locked", L(f, "xiangxi(Clone)/zuzhuang"));
        // Holding a locked ship's button opens the unlock window instead of queueing anything.
        Hold(GameSession.Find(f, "xiangxi(Clone)/zuzhuang"));
        var u = game.WaitUI<UI_FactoryUnlock>();
        Assert.Equal("Cruiser(Space)", L(u, "biaoti"));
        var yard = u.transform.Find("sc/ScrollView/100/1/name").GetComponent<UILabel>();
        var tech = u.transform.Find("sc/ScrollView/100/3/name").GetComponent<UILabel>();
        Assert.Equal("Assembly Yard Lv.2", yard.text);
        // Met conditions are coloured green and unmet ones red; Unity's three-argument Color sets
        // alpha to 1.
        Assert.Equal(new Color(0, 1, 0), yard.color);
        Assert.Equal("Armor Plating Lv.1", tech.text);
        Assert.Equal(new Color(1, 0, 0), tech.color);
        // Tapping a condition opens the building window and closes both the unlock and the factory
        // windows.
        GameSession.Tap(u, "sc/ScrollView/100/1");
        game.WaitUI<UI_Building_New>();
        game.RunUntil(() => UIFactory.FindUI<UI_FactoryUnlock>() == null && UIFactory.FindUI<UI_Factory01>() == null);
        Home();
        Assert.Equal(errors, game.Errors.Count);
    }

    [Fact]
    public void ShipDetailNamesEachAttackByItsTarget()
    {
        int errors = game.Errors.Count;
        var f = OpenFactory();
        GameSession.Tap(f, "feichuan/sc/ScrollView/1");
        GameSession.Tap(f, "xiangxi(Clone)/feichuan/wenhao");
        var d = game.WaitUI<UI_FactoryDetail>();
        Assert.Equal("Frigate (Space)", L(d, "biaoti"));
        // Each attribute row is two labels, a caption and a value, joined here so one assertion
        // covers both.
        Assert.Equal("Air attack: 20", L(d, "feichuanxq/shuxing/1/gognji100") + L(d, "feichuanxq/shuxing/1/9999"));
        Assert.Equal("Attack: 30", L(d, "feichuanxq/shuxing/2/gognji100") + L(d, "feichuanxq/shuxing/2/9999"));
        GameSession.Tap(d, "guanbi");
        game.RunUntil(() => UIFactory.FindUI<UI_FactoryDetail>() == null);
        Home();
        Assert.Equal(errors, game.Errors.Count);
    }

    [Fact]
    public void DefenceWorkIconShowsItsUnitInfo()
    {
        int errors = game.Errors.Count;
        // The waiting overlay is cleared first so the defence icon tap is not blocked.
        UI_Waiting.DestroyWaiting(true);
        GameSession.Tap(UIFactory.FindUI<UI_Main_New>(), "daoyu/fangyu/fangyu");
        var fy = game.WaitUI<UI_FYBuild>();
        game.Frames(2);
        // Both the waiting overlay and the unlock window must be gone before the list can be
        // tapped.
        game.RunUntil(() => UIFactory.FindUI<UI_Waiting>() == null && UIFactory.FindUI<UI_Unlock>() == null, 1500);
        GameSession.Tap(fy, "sc/ScrollView/1_0");
        var pop = game.WaitUI<UI_BuildingPopup2>();
        GameSession.Tap(pop, "shengji/icon/tu");
        var info = game.WaitUI<UI_FactoryPopup1>();
        Assert.Equal("Laser Turret", L(info, "tan/zhencha"));
        Assert.Equal("Air attack: 30", L(info, "tan/ddd/duikong3"));
        Assert.Equal("HP: 500", L(info, "tan/ddd/duikong11"));
        Assert.Equal("Build time: 30s", L(info, "tan/ddd/duikong12"));
        // The row after build time is hidden for this unit.
        Assert.False(On(info, "tan/ddd/duikong13"));
        GameSession.Tap(info, "tan/guanbi");
        GameSession.Tap(pop, "shengji/di0222/guanbi");
        // Both the info popup and the building popup must have closed before going home.
        game.RunUntil(() => UIFactory.FindUI<UI_FactoryPopup1>() == null && UIFactory.FindUI<UI_BuildingPopup2>() == null);
        Home();
        Assert.Equal(errors, game.Errors.Count);
    }

    [Fact]
    public void PackOverTheOreLimitAsksFirstAndMaterialsCanBeDropped()
    {
        int errors = game.Errors.Count;
        var sync = game.Server.World["replies"]["SC_GeneteZiyuan"];
        // Ore is set to 99500 on the sync and locally; adding the pack's 1000 would give 100500,
        // and the game answers with the over-limit popup.
        sync["currentKuangshi"] = 99500;
        PlayerData.SetIslandOre(Iid, 99500);
        try
        {
            GameSession.Tap(UIFactory.FindUI<UI_Bottom>(), "dibudaohang/anniu/beibao/beibao_tubiao");
            var st = game.WaitUI<UI_Storage>();
            game.Frames(2);
            GameSession.Tap(Row(st, "bag/sc1/ScrollView", "daojum", "Ore Pack").gameObject);
            var use = game.WaitUI<UI_StoragePopup2>();
            GameSession.Tap(use, "tan/anniu/anniu");
            var cp = game.WaitUI<UI_CommonPopup>();
            Assert.Equal("Over the limit", L(cp, "pannel/neirong"));
            // The second button declines, so the pack count stays at 3 and no box window opens.
            GameSession.Tap(cp, "pannel/anniu/an2");
            game.Frames(10);
            Assert.Equal(3, PlayerData.GetItemInfoCnt(530001));
            Assert.Null(UIFactory.FindUI<UI_OpenBox>());
            // Closes the use popup that stayed open behind the declined prompt.
            GameSession.Tap(use, "tan/guanbi");

            // Switches storage to the materials tab, whose rows carry the name label used by Row.
            GameSession.Tap(st, "bottom/anniu/gongye/ziyuandi2");
            game.Frames(2);
            GameSession.Tap(Row(st, "zhongkuang/sc/ScrollView", "1mingc", "Alloy Core").gameObject);
            var drop = game.WaitUI<UI_GiveupShip>();
            // The typed input is cleared so the amount comes only from holding the + button.
            drop.transform.Find("tan/num1").GetComponent<UIInput>().value = "";
            var more = GameSession.Find(drop, "tan/jia");
            // The + button is held until the amount reaches 3, then released.
            Press(more, true);
            game.RunUntil(() => L(drop, "tan/num") == "3");
            Press(more, false);
            // The maximum shown is the stored count, 25, which the finally block restores.
            Assert.Equal("/25", L(drop, "tan/num2"));
            GameSession.Tap(drop, "tan/an2");
            cp = game.WaitUI<UI_CommonPopup>();
            Assert.Equal("Drop 3 Alloy Core?", L(cp, "pannel/neirong"));
            GameSession.Tap(cp, "pannel/anniu/an1");
            // Dropping 3 of the 25 leaves 22 in storage, and the row label follows.
            game.RunUntil(() => UIFactory.FindUI<UI_GiveupShip>() == null && PlayerData.GetStorageInfoCnt(Iid, 560000) == 22);
            game.Frames(2);
            Assert.Equal("22", Row(st, "zhongkuang/sc/ScrollView", "1mingc", "Alloy Core").Find("cnt").GetComponent<UILabel>().text);
            Assert.Equal(errors, game.Errors.Count);
        }
        finally
        {
            sync["currentKuangshi"] = 65000;
            PlayerData.SetIslandOre(Iid, 65000);
            PlayerData.GetStorageInfo(Iid, 560000).count = 25;
            Home();
        }
    }

    [Fact]
    public void RepairYardNeedsItsBuildingAndCostsTheSelectedShips()
    {
        int errors = game.Errors.Count;
        // The Repair Yard is the building with template id 18. With status 1 the repair icon shows
        // a build-first popup instead of the hospital; status 3, restored in the finally block,
        // lets the hospital open.
        var yard = PlayerData.GetBuildingInfoByTid(Iid, 18);
        yard.status = 1;
        try
        {
            GameSession.Tap(UIFactory.FindUI<UI_Main_New>(), "daoyu/weixiuc/weixiu_tubiao");
            var cp = game.WaitUI<UI_CommonPopup>();
            Assert.Equal("Build the Repair Yard Lv.1 first", L(cp, "pannel/neirong"));
            Assert.Null(UIFactory.FindUI<UI_Hospital>());
            // The popup's button leads to the building window instead of the hospital.
            GameSession.Tap(cp, "pannel/anniu1/an1");
            game.WaitUI<UI_Building_New>();
        }
        finally
        {
            yard.status = 3;
            Home();
        }
        // From here the yard is back at status 3, so the hospital opens normally.
        var h = OpenHospital();
        Assert.Equal("Frigate", L(h, "weixiu1/sc/ScrollView/0/feichuanm"));
        // The frigate row shows 4 damaged ships available.
        Assert.Equal("/4", L(h, "weixiu1/sc/ScrollView/0/shuzi1"));
        // The label keeps NGUI colour markup, [634e3c] up to [-], so the raw text is compared.
        Assert.Equal("[634e3c]Repair space8/20[-]", L(h, "weixiu1/wxanniu/kongjian/kongjian"));
        // Select-all puts all 4 frigates in the repair.
        GameSession.Tap(h, "weixiu1/wxanniu/quanxuan/an1");
        game.Frames(2);
        // Four ships cost 40 of the first resource, 10 each; at three ships further down it
        // becomes 30.
        Assert.Equal("[634e3c]40/65.00K[-]", L(h, "weixiu1/ziyuan/diamond/qy_neirong"));
        Assert.Equal("[634e3c]20/38.00K[-]", L(h, "weixiu1/ziyuan/qiti/qy_neirong"));
        Assert.Equal("[634e3c]20/42.00K[-]", L(h, "weixiu1/ziyuan/qiyou/qy_neirong"));
        // Four ships take 02:00, 30 s each; three take 01:30.
        Assert.Equal("02:00", L(h, "weixiu1/wxanniu/ptweixiu/shijian"));
        Assert.Equal("3", L(h, "weixiu1/wxanniu/lijiweixiu/50"));
        // The minus button is held until the row's count drops from 4 to 3, then released; the
        // costs, the time and the instant-repair price all follow.
        var less = GameSession.Find(h, "weixiu1/sc/ScrollView/0/jindutiao/jian");
        Press(less, true);
        game.RunUntil(() => L(h, "weixiu1/sc/ScrollView/0/num") == "3");
        Press(less, false);
        Assert.Equal("[634e3c]30/65.00K[-]", L(h, "weixiu1/ziyuan/diamond/qy_neirong"));
        Assert.Equal("01:30", L(h, "weixiu1/wxanniu/ptweixiu/shijian"));
        Assert.Equal("2", L(h, "weixiu1/wxanniu/lijiweixiu/50"));
        // The clear button puts the selection back to 0 and the costs with it.
        GameSession.Tap(h, "weixiu1/wxanniu/qingchu/an2");
        game.Frames(2);
        Assert.Equal("0", L(h, "weixiu1/sc/ScrollView/0/num"));
        Assert.Equal("[634e3c]0/65.00K[-]", L(h, "weixiu1/ziyuan/diamond/qy_neirong"));
        Home();
        Assert.Equal(errors, game.Errors.Count);
    }

    [Fact]
    public void RepairEndsByTheTimerBySpeedUpOrAtOnce()
    {
        int errors = game.Errors.Count;
        var reply = game.Server.World["replies"]["SC_Weixiu"];
        var end = reply["endTime"];
        // True while the frigate row named "0" exists, meaning damaged frigates are still listed.
        Func<UI_Hospital, bool> listed = h => h.transform.Find("weixiu1/sc/ScrollView").Cast<Transform>().Any(c => c.name == "0");
        try
        {
            // The repair ends 1.5 s from now, so the timer path finishes inside the limit of 3000
            // below.
            reply["endTime"] = Now + 1500;
            var h = OpenHospital();
            GameSession.Tap(h, "weixiu1/wxanniu/quanxuan/an1");
            GameSession.Tap(h, "weixiu1/wxanniu/ptweixiu/wxanniu1/an4");
            // A started repair sets the island's repair end time and shows the in-progress panel.
            game.RunUntil(() => PlayerData.RepairShipInfo[Iid].endTime > 0 && On(h, "weixiu2"));
            Assert.Equal("Repair count 4", L(h, "weixiu2/wenzi/wxsl1"));
            // count2 records how many frigates are under repair, here all 4.
            Assert.Equal(4, PlayerData.RepairList[Iid][0].count2);
            // When the timer runs out, the end time returns to 0 and the panel hides.
            game.RunUntil(() => PlayerData.RepairShipInfo[Iid].endTime == 0 && !On(h, "weixiu2"), 3000);
            Assert.Equal(0, PlayerData.RepairList[Iid][0].count2);

            // An end time one hour ahead means this repair can only finish through the speed-up
            // button.
            reply["endTime"] = Now + 3600000;
            GameSession.Tap(h, "weixiu1/wxanniu/quanxuan/an1");
            GameSession.Tap(h, "weixiu1/wxanniu/ptweixiu/wxanniu1/an4");
            game.RunUntil(() => On(h, "weixiu2"));
            GameSession.Tap(h, "weixiu2/wxzt/lijiwx2/an5");
            game.RunUntil(() => PlayerData.RepairShipInfo[Iid].endTime == 0 && !On(h, "weixiu2"));
            game.Frames(2);
            // After the speed-up, the frigate row is no longer listed.
            Assert.False(listed(h));
            Home();

            // A zero end time in the reply is used for the immediate-repair path below.
            reply["endTime"] = 0;
            // On reopening, the hospital lists the frigate row again with 4 ships.
            h = OpenHospital();
            Assert.True(listed(h));
            Assert.Equal("4", L(h, "weixiu1/sc/ScrollView/0/num"));
            var less = GameSession.Find(h, "weixiu1/sc/ScrollView/0/jindutiao/jian");
            Press(less, true);
            game.RunUntil(() => L(h, "weixiu1/sc/ScrollView/0/num") == "3");
            Press(less, false);
            // Immediate repair of 3 of the 4 resets the selection to 0 and leaves "/1" available.
            GameSession.Tap(h, "weixiu1/wxanniu/lijiweixiu/wxanniu/an3");
            game.RunUntil(() => L(h, "weixiu1/sc/ScrollView/0/num") == "0");
            Assert.Equal("/1", L(h, "weixiu1/sc/ScrollView/0/shuzi1"));
            // Selecting the last ship and repairing it at once clears count2 and removes the row.
            GameSession.Tap(h, "weixiu1/wxanniu/quanxuan/an1");
            GameSession.Tap(h, "weixiu1/wxanniu/lijiweixiu/wxanniu/an3");
            game.RunUntil(() => PlayerData.RepairList[Iid][0].count2 == 0 && !listed(h));
            Assert.Equal(errors, game.Errors.Count);
        }
        finally
        {
            // Restores the reply's end time and clears the repair state, whichever path the test
            // stopped on.
            reply["endTime"] = end;
            PlayerData.RepairList[Iid][0].count2 = 0;
            PlayerData.RepairShipInfo[Iid].endTime = 0;
            Home();
        }
    }
}
