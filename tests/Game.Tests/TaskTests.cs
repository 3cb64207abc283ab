// The tasks job: task list and claims, activity chests, hand-in tasks, task tips, seven-day activity and shop, online chest.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static GameSession;

[Collection("game")]
public class TaskTests : IDisposable
{
    readonly GameSession game;
    /// <summary>
    /// Error count at construction. NoNewErrors compares against it, so errors logged by earlier
    /// tests in the shared session don't fail this one.
    /// </summary>
    readonly int errors;
    /// <summary>
    /// Builds new TaskInfo objects with the four fields rather than keeping references, because the
    /// tests change the live tasks' status (for example 1001 going to 4), which would otherwise
    /// change the snapshot too.
    /// </summary>
    readonly List<TaskInfo> tasks;
    readonly int honor, onlineId, onlineCount;
    readonly long onlineTime, ore;
    /// <summary>
    /// Holds only the state of each HonorRewardList entry, by position. Dispose writes them back by
    /// index, so the list must keep the same length and order while a test runs.
    /// </summary>
    readonly int[] chests;
    /// <summary>
    /// sevenDay maps each seven-day row id to its status; sevenShop maps each shop id to its bought
    /// count.
    /// </summary>
    readonly Dictionary<int, int> sevenDay, sevenShop;

    /// <summary>
    /// xUnit builds a new instance for each Fact and disposes it afterwards. This constructor and
    /// Dispose therefore bracket every test, so each test starts from the same player state inside
    /// the one shared GameSession.
    /// </summary>
    public TaskTests(GameSession game)
    {
        this.game = game;
        errors = game.Errors.Count;
        tasks = PlayerData.TaskList.Select(t => new TaskInfo { id = t.id, type = t.type, status = t.status, count = t.count }).ToList();
        honor = PlayerData.HonorPoint;
        chests = PlayerData.HonorRewardList.Select(h => h.state).ToArray();
        sevenDay = PlayerData.SevenDayInfoDict.ToDictionary(p => p.Key, p => p.Value.status);
        sevenShop = PlayerData.SevenDayShopInfoDict.ToDictionary(p => p.Key, p => p.Value.count);
        onlineId = PlayerData.OnlineRInfo.id; onlineCount = PlayerData.OnlineRInfo.count; onlineTime = PlayerData.OnlineRInfo.nextTime;
        // Ore on the main island. The hand-in test sets it to 999 and then 1000.
        ore = PlayerData.GetIslandOre(Island);
    }

    // puts back the shared player state the tests change
    public void Dispose()
    {
        // The list is replaced as a whole by the snapshot copies, so tasks added during a test
        // (such as 1002 from a broadcast) are dropped as well.
        PlayerData.TaskList.Clear();
        PlayerData.TaskList.AddRange(tasks);
        PlayerData.HonorPoint = honor;
        for (int i = 0; i < chests.Length; i++) PlayerData.HonorRewardList[i].state = chests[i];
        // Only status is written back, and only for ids present at construction. The indexer
        // throws if one of those ids has since disappeared.
        foreach (var p in sevenDay) PlayerData.SevenDayInfoDict[p.Key].status = p.Value;
        // The shop dictionary is rebuilt from scratch, with entries holding just id and count, so
        // purchases made during a test leave no extra entries.
        PlayerData.SevenDayShopInfoDict.Clear();
        foreach (var p in sevenShop) PlayerData.SevenDayShopInfoDict[p.Key] = new ServenDayShopInfo { id = p.Key, count = p.Value };
        PlayerData.OnlineRInfo.id = onlineId; PlayerData.OnlineRInfo.count = onlineCount; PlayerData.OnlineRInfo.nextTime = onlineTime;
        PlayerData.SetIslandOre(Island, ore);
        // These calls come after every field is restored, so whatever they read sees the snapshot.
        // Main can be null when a test ends off the main screen.
        Main?.RefreshTask();
        Bottom.RefreshTaskTip2();
        PlayerData.DataHasChanged();
    }

    /// <summary>
    /// The failure message lists only the errors added since construction, via Skip(errors).
    /// </summary>
    void NoNewErrors() => Assert.True(game.Errors.Count == errors, string.Join("\n", game.Errors.Skip(errors)));

    /// <summary>
    /// Main and Bottom are looked up on every use, because screens are created and closed during a
    /// test and a cached reference would go stale.
    /// </summary>
    static UI_Main_New Main => UIFactory.FindUI<UI_Main_New>();
    static UI_Bottom Bottom => UIFactory.FindUI<UI_Bottom>();
    static long Island => PlayerData.IslandList[PlayerData.MainLandIndex].id;
    /// <summary>
    /// First throws if no task has that id, which fails the test instead of waiting.
    /// </summary>
    static TaskInfo Task(int id) => PlayerData.TaskList.First(t => t.id == id);
    /// <summary>
    /// Reads activeSelf, the object's own flag, not whether its parents are active. A wrong path
    /// makes Find return null and throws.
    /// </summary>
    static bool Active(Component c, string path) => c.transform.Find(path).gameObject.activeSelf;
    static string L(string key) => GameLocalData.GetLocalText(key);

    static string Hints()
    {
        // Collects the label text of every direct child of "UI Root" whose name starts with
        // "tishi", joined with "|". Tests only check Contains, so order and count don't matter.
        var root = GameObject.Find("UI Root").transform;
        return string.Join("|", Enumerable.Range(0, root.childCount).Select(root.GetChild).Where(t => t.name.StartsWith("tishi"))
            .Select(t => t.Find("tishiyu").GetComponent<UILabel>().text));
    }

    // the task list's daily rows in screen order: "name[progress] button"
    static Transform[] Rows(UI_Task ui)
    {
        // Keeps only active children with integer names and sorts them numerically, so "10" comes
        // after "2", which a string sort would not do.
        var sv = ui.transform.Find("renwumingxi/sc/ScrollView");
        return Enumerable.Range(0, sv.childCount).Select(sv.GetChild).Where(t => t.gameObject.activeSelf && int.TryParse(t.name, out _)).OrderBy(t => int.Parse(t.name)).ToArray();
    }
    /// <summary>
    /// Each row reads like "Daily production[Done] Claim", and rows are joined with ", ".
    /// </summary>
    static string RowList(UI_Task ui) => string.Join(", ", Rows(ui).Select(r => Text(r, "renwu1") + " " + Text(r, "lingj")));

    // the reward popup's lines, after which it closes by itself
    string Reward()
    {
        // Blocks until a reward popup exists.
        var r = game.WaitUI<UI_Reward>();
        var j = r.transform.Find("jiangli");
        // Children named "res…" read one label that already holds the colour markup, e.g. "Coin
        // [00ff00]1000[-]". Other children give name plus " x" and count, e.g. "Build Speed-up 1m
        // x2". Inactive slots are skipped.
        var lines = Enumerable.Range(0, j.childCount).Select(j.GetChild).Where(t => t.gameObject.activeSelf)
            .Select(t => t.name.StartsWith("res") ? Text(t, "10000") : Text(t, "icon/mzi1") + " x" + Text(t, "icon/10"));
        // string.Join forces the lazy query here, before the wait below lets the popup close. Read
        // afterwards, it would walk destroyed objects.
        var s = string.Join(", ", lines);
        // Waits for the popup to go so the next tap isn't swallowed by it.
        game.RunUntil(() => UIFactory.FindUI<UI_Reward>() == null);
        return s;
    }

    /// <summary>
    /// Temporarily swaps World[part][key] for the given JSON while body runs. part must hold a JSON
    /// object or the cast throws.
    /// </summary>
    void With(string part, string key, string json, Action body)
    {
        var o = (JObject)game.Server.World[part];
        var old = o[key];
        o[key] = JObject.Parse(json);
        // The finally puts the old value back even when an assertion in body fails; a key that was
        // absent before is removed again.
        try { body(); } finally { if (old == null) o.Remove(key); else o[key] = old; }
    }

    T Open<T>(MonoBehaviour ui, string path) where T : MonoBehaviour
    {
        // Taps, then waits for the screen of type T to appear and returns it.
        GameSession.Tap(ui, path);
        return game.WaitUI<T>();
    }

    void Home<T>() where T : MonoBehaviour
    {
        // Returns to the main screen through the bottom bar. The wait needs all five conditions,
        // including the cloud animation gone and the scene camera active, so the next step starts
        // from a settled main screen.
        GameSession.Tap(Bottom, "dibudaohang/anniu/zhudao/zhudao");
        game.RunUntil(() => Bottom.GetCurType() == 0 && UIFactory.FindUI<T>() == null && Main != null && UIFactory.FindUI<UI_CloudAnim>() == null && UIFactory.GetSceneCamera().gameObject.activeSelf);
    }

    [Fact]
    public void ClaimsATaskASevenDayRowAndTheOnlineChestFromTheMainScreen()
    {
        var ui = Open<UI_Task>(Bottom, "dibudaohang/anniu/renwu/renwu");
        Assert.Equal("Upgrade the Control Center[Done]", Text(ui, "zhuxianrenwu/tiao1/renwuming"));
        var pop = Open<UI_TaskPopup>(ui, "zhuxianrenwu/tiao1");
        Assert.Equal(L("GetReward"), Text(pop, "anniu/lingqu/queren"));
        GameSession.Tap(pop, "anniu/lingqu/an1");
        // After a claim the task's status becomes 4. The rejected-claim test shows a ready task
        // sitting at 3.
        game.RunUntil(() => Task(1001).status == 4);
        Assert.Equal("Coin [00ff00]1000[-], Build Speed-up 1m x2", Reward());
        game.RunUntil(() => Text(ui, "zhuxianrenwu/tiao1/qianw") == L("HasFinish"));
        Home<UI_Task>();

        var sd = Open<UI_SevenDayActivty>(Main, "kuangshi99/7rihuodong/sevenhd");
        // Day 2 is the last enabled day button; day 3 is not yet enabled.
        Assert.True(sd.transform.Find("7ri/2/anniu2").GetComponent<UIButton>().isEnabled && !sd.transform.Find("7ri/3/anniu3").GetComponent<UIButton>().isEnabled);
        Assert.True(Active(sd, "7ri/2/xuanzhong2"));                                      // the event's second day
        Assert.Equal(new[] { "Growth", "Battle", "Supply" }, Enumerable.Range(1, 3).Select(i => Text(sd, "bottom/anniu/" + i + "/fuli" + i)));
        GameSession.Tap(sd, "7ri/1/anniu1");
        var row = sd.transform.Find("sc/ScrollView/0");
        Assert.Equal("Control Center Lv.2(1/2)", Text(row, "kuanggshi"));
        GameSession.Tap(row.Find("anniu/aniu33").gameObject);
        // A seven-day row goes from status 1 to 2 when claimed.
        game.RunUntil(() => PlayerData.GetSevenDayInfoByID(1).status == 2);
        Assert.True(Active(row, "anniu1") && !Active(row, "anniu"));
        Assert.Equal("Diamonds [00ff00]20[-], Build Speed-up 1m x1", Reward());
        Home<UI_SevenDayActivty>();

        Assert.True(Active(Main, "zaixian/baoxiang2"));                                   // the world's chest is due
        var online = Open<UI_OnlineReward>(Main, "zaixian/baoxiang2");
        Assert.Equal("Coin", Text(online, "tan/baoxiang1/1mingc"));
        Assert.Equal("500", Text(online, "tan/baoxiang1/cnt"));
        GameSession.Tap(online, "tan/anniu/anniu");
        Assert.Equal("Coin [00ff00]500[-]", Reward());
        Assert.Null(UIFactory.FindUI<UI_OnlineReward>());
        // The claimed online chest advances the chest id to 2.
        Assert.Equal(2, PlayerData.OnlineRInfo.id);
        game.RunUntil(() => Active(Main, "zaixian/baoxiang1") && !Active(Main, "zaixian/baoxiang2"));
        NoNewErrors();
    }

    [Fact]
    public void ClaimableTasksComeFirstAndClaimedOnesLastAndStayClaimed()
    {
        var ui = Open<UI_Task>(Bottom, "dibudaohang/anniu/renwu/renwu");
        // Claimable rows sort first, then the rest in their listed order.
        Assert.Equal("Daily production[Done] Claim, Daily collecting[1/3] Go, Daily supply[0/1000] Go", RowList(ui));
        Assert.True(Active(Rows(ui)[0], "anniulv") && Active(Rows(ui)[1], "anniulan"));
        GameSession.Tap(Rows(ui)[0].Find("anniulv").gameObject);
        game.RunUntil(() => Task(2002).status == 4);
        Assert.Equal("Build Speed-up 1m x1", Reward());
        // After the claim, 2002 moves to the end and its button reads Done.
        game.RunUntil(() => RowList(ui) == "Daily collecting[1/3] Go, Daily supply[0/1000] Go, Daily production[Done] Done");
        Assert.True(Active(Rows(ui)[2], "anniuhui"));

        // the claimed main task's popup says so, and redraws without piling up reward lines
        GameSession.Tap(ui, "zhuxianrenwu/tiao1/anniulv");
        game.RunUntil(() => Task(1001).status == 4);
        Reward();
        var pop = Open<UI_TaskPopup>(ui, "zhuxianrenwu/tiao1");
        Assert.Equal(L("HasFinish"), Text(pop, "anniu/lingqu/queren"));
        // Forces a data-change cycle and waits until the flag clears, plus 20 frames, so any
        // redraw of the open popup has happened before its reward lines are counted.
        PlayerData.DataHasChanged();
        game.RunUntil(() => !PlayerData.DataChange);
        game.Frames(20);
        var list = pop.transform.Find("reward/ScrollView");
        // Counts active reward entries other than "canzhao1". Two means a redraw added no
        // duplicate lines.
        Assert.Equal(2, Enumerable.Range(0, list.childCount).Count(i => list.GetChild(i).gameObject.activeSelf && list.GetChild(i).name != "canzhao1"));
        GameSession.Tap(pop, "anniu/lingqu/an1");
        // Claiming an already claimed task gives a hint rather than a reward.
        game.RunUntil(() => Hints().Contains(L("HasFinish")));
        GameSession.Tap(pop, "guanbi");
        game.RunUntil(() => UIFactory.FindUI<UI_TaskPopup>() == null);
        Home<UI_Task>();
        NoNewErrors();
    }

    [Fact]
    public void ActivityChestsOpenAtTheirThresholds()
    {
        // For chest i, returns the first k in 1..3 whose child "i"+k is active, e.g. "ganjin/2/22"
        // gives 2. Per the note below, 3 is claimed, 2 open and 1 shut.
        Func<UI_Task, int, int> state = (t, i) => Enumerable.Range(1, 3).First(k => Active(t, "ganjin/" + i + "/" + i + k));
        var ui = Open<UI_Task>(Bottom, "dibudaohang/anniu/renwu/renwu");
        Assert.Equal(new[] { 3, 2, 1, 1, 1 }, Enumerable.Range(1, 5).Select(i => state(ui, i)));    // 50 points: 20 claimed, 40 open, 60.. shut
        Assert.True(Active(ui, "zhouhuoyue/5/52") && Active(ui, "zhouhuoyue/6/61") && Active(ui, "zhouhuoyue/7/71"));   // week 120: 100 open
        Assert.Equal("300", Text(ui, "zhouhuoyue/zhouhuoyue2"));
        // The bar's x scale follows points over 100: 50 gives 0.5, and at 60 points it becomes 0.6
        // below.
        Assert.Equal(0.5f, ui.transform.Find("ganjin/qian").localScale.x);

        var shut = Open<UI_TaskPopup2>(ui, "ganjin/3");
        Assert.Equal("Activity reward: 60", Text(shut, "tan/biaoti"));
        // A shut chest's popup shows no claim button.
        Assert.False(Active(shut, "tan/an"));
        GameSession.Tap(shut, "tan/guanbi");
        game.RunUntil(() => UIFactory.FindUI<UI_TaskPopup2>() == null);

        var open = Open<UI_TaskPopup2>(ui, "ganjin/2");
        GameSession.Tap(open, "tan/an");
        // HonorRewardList[1] is the second chest. Its list state 2 shows on screen as state 3.
        game.RunUntil(() => PlayerData.HonorRewardList[1].state == 2);
        Assert.Equal("Build Speed-up 1m x1", Reward());
        game.RunUntil(() => state(ui, 2) == 3);

        // a claimed task brings the server's activity to 60: the third chest opens, exactly at its minimum
        GameSession.Tap(Rows(ui)[0].Find("anniulv").gameObject);
        // Claiming the first daily row (2002) raises activity from 50 to 60, exactly the third
        // chest's threshold.
        game.RunUntil(() => PlayerData.HonorPoint == 60 && state(ui, 3) == 2);
        Assert.Equal(0.6f, ui.transform.Find("ganjin/qian").localScale.x, 3);
        Reward();
        Home<UI_Task>();
        NoNewErrors();
    }

    [Fact]
    public void RejectedClaimsStayOpen()
    {
        // The server answers the seven-day claim with error 5.
        With("replies", "SC_GetServenDayReward", "{ \"errorCode\": 5 }", () =>
        {
            var sd = Open<UI_SevenDayActivty>(Main, "kuangshi99/7rihuodong/sevenhd");
            GameSession.Tap(sd, "7ri/1/anniu1");
            var row = sd.transform.Find("sc/ScrollView/0");
            GameSession.Tap(row.Find("anniu/aniu33").gameObject);
            game.RunUntil(() => Hints().Contains(GameLocalData.GetErrDes(5)));
            // Ten extra frames give any wrong state change time to show before checking that
            // nothing changed.
            game.Frames(10);
            Assert.Equal(1, PlayerData.GetSevenDayInfoByID(1).status);
            Assert.True(Active(row, "anniu") && !Active(row, "anniu1"));
            Assert.Null(UIFactory.FindUI<UI_Reward>());
            Home<UI_SevenDayActivty>();
        });
        // The task-claim reply is swapped only after the first With has put its own reply back.
        With("replies", "SC_GetTaskReward", "{ \"errorCode\": 6 }", () =>
        {
            var ui = Open<UI_Task>(Bottom, "dibudaohang/anniu/renwu/renwu");
            GameSession.Tap(ui, "zhuxianrenwu/tiao1/anniulv");
            game.RunUntil(() => Hints().Contains(GameLocalData.GetErrDes(6)));
            game.Frames(10);
            // The rejected main task keeps status 3 and its claim label.
            Assert.Equal(3, Task(1001).status);
            Assert.Equal(L("GetReward"), Text(ui, "zhuxianrenwu/tiao1/qianw"));
            Assert.Null(UIFactory.FindUI<UI_Reward>());
            Home<UI_Task>();
        });
        NoNewErrors();
    }

    [Fact]
    public void HandInTaskNeedsTheOreAndIsFinishedByTheServer()
    {
        var ui = Open<UI_Task>(Bottom, "dibudaohang/anniu/renwu/renwu");
        Func<Transform> row = () => Rows(ui).First(r => Text(r, "renwu1").StartsWith("Daily supply"));
        // One short of the 1000 Ore the task asks for.
        PlayerData.SetIslandOre(Island, 999);
        GameSession.Tap(row().Find("anniulan").gameObject);
        var ask = game.WaitUI<UI_CommonPopup>();
        Assert.Equal("Hand in 1000 Ore?", Text(ask, "pannel/neirong"));
        GameSession.Tap(ask, "pannel/anniu/an1");
        // The lack-of-ore message arrives in a CommonPopup too, so the wait is for a popup whose
        // text differs from the question.
        game.RunUntil(() => UIFactory.FindUI<UI_CommonPopup>() != null && Text(UIFactory.FindUI<UI_CommonPopup>(), "pannel/neirong") != "Hand in 1000 Ore?");
        var lack = UIFactory.FindUI<UI_CommonPopup>();
        Assert.Equal(string.Format(L("itemNotEnough"), "Ore"), Text(lack, "pannel/neirong"));
        GameSession.Tap(lack, "pannel/anniu/an2");
        game.RunUntil(() => UIFactory.FindUI<UI_CommonPopup>() == null);
        // A failed hand-in leaves the task untouched at status 0.
        Assert.Equal(0, Task(2003).status);

        PlayerData.SetIslandOre(Island, 1000);
        GameSession.Tap(row().Find("anniulan").gameObject);
        GameSession.Tap(game.WaitUI<UI_CommonPopup>(), "pannel/anniu/an1");
        // With enough ore, the task reaches status 3 with the taskFinish hint.
        game.RunUntil(() => Task(2003).status == 3 && Hints().Contains(L("taskFinish")));
        game.RunUntil(() => Text(row(), "renwu1") == "Daily supply[Done]" && Active(row(), "anniulv"));
        Home<UI_Task>();
        NoNewErrors();
    }

    [Fact]
    public void TaskHintLeadsToTheNextMainTaskAndTipsFollowOffTheMainScreen()
    {
        // For the task-claim request, the world's broadcasts are set so the claim is followed by a
        // refresh bringing task 1002 at status 0. That makes the hint bar move on to it.
        With("broadcasts", "CS_GetTaskReward", "{ \"SC_RefreshTask_Broadcast\": { \"taskInfo\": [ { \"id\": 1002, \"type\": 1, \"status\": 0, \"count\": 0 } ] } }", () =>
        {
            Assert.True(Active(Main, "dibudaohang/tishi/jinsedi"));                      // 1001 is ready: the gold bar
            GameSession.Tap(Main, "dibudaohang/tishi/tishi_di");
            game.RunUntil(() => Text(Main, "dibudaohang/tishi/ts_neirong") == "Build a Research Lab");
            Assert.True(!Active(Main, "dibudaohang/tishi/jinsedi") && Active(Main, "dibudaohang/tishi/anniu"));
            Assert.Equal("Coin [00ff00]1000[-], Build Speed-up 1m x2", Reward());
        });
        // On the main screen the hint bar is used, so no tips popup opens.
        Assert.Null(UIFactory.FindUI<UI_Tasktips>());
        // This time a seven-day claim is followed by a broadcast setting 1002 to status 3. Off the
        // main screen, that brings up the tips popup.
        With("broadcasts", "CS_GetServenDayReward", "{ \"SC_RefreshTaskStatus_Broadcast\": { \"taskId\": 1002, \"status\": 3, \"count\": 1 } }", () =>
        {
            var sd = Open<UI_SevenDayActivty>(Main, "kuangshi99/7rihuodong/sevenhd");
            GameSession.Tap(sd, "7ri/1/anniu1");
            GameSession.Tap(sd.transform.Find("sc/ScrollView/0/anniu/aniu33").gameObject);
            var tips = game.WaitUI<UI_Tasktips>();
            Assert.Equal("Build a Research Lab", Text(tips, "tishi/ts_neirong"));
            Assert.True(Active(tips, "tishi/jinsedi") && Active(tips, "tishi/anniu2"));
            Reward();
            GameSession.Tap(tips, "tishi/tishi_di");
            // Tapping the tips claims 1002 and closes the popup.
            game.RunUntil(() => Task(1002).status == 4 && UIFactory.FindUI<UI_Tasktips>() == null);
            Assert.Equal("Ore [00ff00]1000[-], Captain Exp 100 x1", Reward());
            Home<UI_SevenDayActivty>();
        });
        NoNewErrors();
    }

    [Fact]
    public void SevenDayChoiceRowsAndShopLimits()
    {
        var sd = Open<UI_SevenDayActivty>(Main, "kuangshi99/7rihuodong/sevenhd");
        GameSession.Tap(sd, "7ri/1/anniu1");
        // Switches to the third tab, where row 0 is a choice reward.
        GameSession.Tap(sd, "bottom/anniu/3/yeqian2");
        var row = sd.transform.Find("sc/ScrollView/0");
        Assert.Equal("Captain Lv.2(2/2)", Text(row, "kuanggshi"));
        GameSession.Tap(row.Find("anniu/aniu33").gameObject);
        var pick = game.WaitUI<UI_SevenDayReward>();
        Assert.Equal("Ore|Gas", Text(pick, "tan/0/mzi1") + "|" + Text(pick, "tan/1/mzi1"));
        // Picking the second option moves the tick to it; the claim then pays Gas rather than Ore.
        GameSession.Tap(pick, "tan/1/tu");
        Assert.True(Active(pick, "tan/1/gouzi") && !Active(pick, "tan/0/gouzi"));
        GameSession.Tap(pick, "tan/lingqu/an1");
        Assert.Equal("Gas [00ff00]1000[-]", Reward());
        Assert.Equal(2, PlayerData.GetSevenDayInfoByID(16).status);
        Assert.True(Active(row, "anniu1"));
        GameSession.Tap(sd, "7ri/2/anniu2");
        GameSession.Tap(sd, "bottom/anniu/3/yeqian2");
        Assert.Equal("Captain Lv.3(1/3)", Text(row, "kuanggshi"));
        // On day 2 the same tab's row is not done, so the go button shows instead of claim.
        Assert.True(Active(row, "anniu/anniu22") && !Active(row, "anniu/aniu33"));        // not done yet: go
        GameSession.Tap(sd, "7ri/1/anniu1");

        // the last day's prize can be looked at, not taken
        var prize = Open<UI_SevenDayReward>(sd, "7ri/7/wenhao");
        // The last day's prize opens the picker with no claim button.
        Assert.False(Active(prize, "tan/lingqu"));
        Assert.Equal("Cassia|Diamonds", Text(prize, "tan/0/mzi1") + "|" + Text(prize, "tan/1/mzi1"));
        GameSession.Tap(prize, "tan/guanbi");
        game.RunUntil(() => UIFactory.FindUI<UI_SevenDayReward>() == null);

        var shop = Open<UI_SevenDayShop>(sd, "youce/baoxiang");
        // The shop replaces the seven-day screen rather than opening over it.
        game.RunUntil(() => UIFactory.FindUI<UI_SevenDayActivty>() == null);
        var sv = shop.transform.Find("sc/ScrollView");
        var goods = Enumerable.Range(0, sv.childCount).Select(sv.GetChild).Where(t => t.gameObject.activeSelf).ToArray();
        Assert.Equal("Day pack Limit:0/1, Captain pack Limit:1/1, Shield pack Limit:0/1", string.Join(", ", goods.Select(g => Text(g, "kuanggshi") + " " + Text(g, "xiangou"))));
        Assert.True(Active(goods[1], "anniu1") && !Active(goods[1], "anniu"));             // sold out
        // Dispose doesn't snapshot diamonds, so the balance is restored here in finally.
        var diamonds = PlayerData.RoleInfo.diamond;
        try
        {
            // 199 diamonds is too few for the shield pack, which gives a hint and no confirmation
            // popup.
            PlayerData.RoleInfo.diamond = 199;
            GameSession.Tap(goods[2].Find("anniu/anniu22").gameObject);
            game.RunUntil(() => Hints().Contains(L("nodiamond")));
            Assert.Null(UIFactory.FindUI<UI_CommonPopup>());
        }
        finally { PlayerData.RoleInfo.diamond = diamonds; }
        GameSession.Tap(goods[0].Find("anniu/anniu22").gameObject);
        GameSession.Tap(game.WaitUI<UI_CommonPopup>(), "pannel/anniu/an1");
        Assert.Equal("Build Speed-up 1h x2", Reward());
        // The bought day pack shows its limit reached and swaps to the sold-out button.
        Assert.Equal("Day pack Limit:1/1", Text(goods[0], "kuanggshi") + " " + Text(goods[0], "xiangou"));
        Assert.True(Active(goods[0], "anniu1"));
        Home<UI_SevenDayShop>();
        NoNewErrors();
    }

    [Fact]
    public void EveryTenthOnlineChestPaysFiveTimes()
    {
        // One second in the past, so the chest is already due when claimed.
        var due = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 1000;
        // The reply to this claim sets the gift count to 10. After With restores the world, the
        // next chest opened is therefore the fivefold one.
        With("replies", "SC_GetNextOnlineGift", "{ \"giftId\": 3, \"count\": 10, \"time\": " + due + " }", () =>
        {
            var online = Open<UI_OnlineReward>(Main, "zaixian/baoxiang2");
            Assert.Equal("Claims to a 5x gift: 10", Text(online, "tan/tips"));
            Assert.False(Active(online, "tan/baoxiang1/5bei"));
            GameSession.Tap(online, "tan/anniu/anniu");
            Assert.Equal("Coin [00ff00]500[-]", Reward());
        });
        var tenth = Open<UI_OnlineReward>(Main, "zaixian/baoxiang2");
        Assert.Equal("Claims to a 5x gift: 1", Text(tenth, "tan/tips"));
        Assert.True(Active(tenth, "tan/baoxiang1/5bei"));
        Assert.Equal("10", Text(tenth, "tan/baoxiang1/cnt"));
        GameSession.Tap(tenth, "tan/anniu/anniu");
        // The fivefold chest pays 50 diamonds, where the ordinary chests paid 500 Coin.
        Assert.Equal("Diamonds [00ff00]50[-]", Reward());
        NoNewErrors();
    }
}
