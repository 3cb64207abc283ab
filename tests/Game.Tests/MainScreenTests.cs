// The main city job: top bar, queues, island buttons and bottom bar, selling resources, resource and buff popups, confirms, tips, settings, tutorial.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static GameSession;

/// <summary>
/// Runs xUnit facts against one GameSession shared by the "game" collection. They drive the city
/// screen through taps and frame stepping, then check labels, PlayerData and the fake server's
/// replies and broadcasts. The constructor records how many session errors exist, and each test
/// that ends normally asserts that none were added. Tests that change PlayerData, server replies or
/// broadcasts save the old values and put them back in finally blocks, because the session and its
/// world outlive each test. Open and Home are used in pairs: Open waits until the bottom bar leaves
/// type 0 and the scene camera is hidden, and Home waits for the reverse.
/// </summary>
[Collection("game")]
public class MainScreenTests
{
    readonly GameSession game;
    /// <summary>
    /// Number of session errors already logged when this test instance was built; NoNewErrors looks
    /// only past this index.
    /// </summary>
    readonly int errors;
    public MainScreenTests(GameSession game) { this.game = game; errors = game.Errors.Count; }

    /// <summary>
    /// Skip(errors) ignores errors logged by earlier tests in the shared session, so only this
    /// test's own errors fail it.
    /// </summary>
    void NoNewErrors() => Assert.Empty(game.Errors.Skip(errors));

    // after putting player data back: let the city redraw from it
    void Redrawn() { PlayerData.DataHasChanged(); game.RunUntil(() => !PlayerData.DataChange); }

    /// <summary>
    /// Looked up on every access, so it yields null while the city is torn down, for example on the
    /// map, which the first test relies on.
    /// </summary>
    static UI_Main_New Main => UIFactory.FindUI<UI_Main_New>();
    static UI_Bottom Bottom => UIFactory.FindUI<UI_Bottom>();
    static IslandInfo Island => PlayerData.IslandList[PlayerData.MainLandIndex];
    /// <summary>
    /// Reads activeSelf rather than activeInHierarchy, so a child counts as active even when a
    /// parent above it is hidden.
    /// </summary>
    static bool Active(MonoBehaviour ui, string path) => ui.transform.Find(path).gameObject.activeSelf;
    // looks without Find: on the art-less stand-in, Find of a missing child makes one
    static bool Has(Transform t, string child) => Enumerable.Range(0, t.childCount).Any(i => t.GetChild(i).name == child);

    /// <summary>
    /// Gathers the label text of every root child whose name starts with "tishi", joined with "|",
    /// so tests can search for a localized message with Contains; with no such children it returns
    /// an empty string.
    /// </summary>
    static string Hints()
    {
        var root = GameObject.Find("UI Root").transform;
        return string.Join("|", Enumerable.Range(0, root.childCount).Select(root.GetChild).Where(t => t.name.StartsWith("tishi"))
            .Select(t => t.Find("tishiyu").GetComponent<UILabel>().text));
    }

    /// <summary>
    /// The returned UI is the one found right after the tap; the second wait only lets the bottom
    /// bar and the scene camera settle before the test goes on.
    /// </summary>
    T Open<T>(MonoBehaviour ui, string path) where T : MonoBehaviour
    {
        GameSession.Tap(ui, path);
        var t = game.WaitUI<T>();
        game.RunUntil(() => Bottom.GetCurType() != 0 && !UIFactory.GetSceneCamera().gameObject.activeSelf);
        return t;
    }

    /// <summary>
    /// Also waits for T to be gone, so the next Open or Find cannot pick up the closing screen.
    /// </summary>
    void Home<T>() where T : MonoBehaviour
    {
        GameSession.Tap(Bottom, "dibudaohang/anniu/zhudao/zhudao");
        game.RunUntil(() => Bottom.GetCurType() == 0 && UIFactory.FindUI<T>() == null && UIFactory.GetSceneCamera().gameObject.activeSelf);
    }

    // the popup re-reads its data (and its fields) whenever the player data changes: type again as a player would
    void Type(UI_MainPop1 pop, string bar, string value, string expect)
    {
        // The field is re-fetched here from the popup's current transform for the given bar.
        var input = pop.transform.Find("tanchu/" + bar + "/num1").GetComponent<UIInput>();
        input.value = value;
        game.Frames(1);
        // Sets the value again until it reads back as expect, which is the clamped result; for
        // example, typing 999999 into the oil bar settles at 5000.
        game.RunUntil(() => { if (input.value == expect) return true; input.value = value; return false; });
    }

    /// <summary>
    /// Swaps the server's reply for one message name with the parsed JSON while body runs. The
    /// finally restores the previous reply, or removes the entry if there was none, even when body
    /// throws.
    /// </summary>
    void WithReply(string reply, string json, Action body)
    {
        var replies = (JObject)game.Server.World["replies"];
        var old = replies[reply];
        replies[reply] = JObject.Parse(json);
        try { body(); } finally { if (old == null) replies.Remove(reply); else replies[reply] = old; }
    }

    [Fact]
    public void StartShowsTheWorldsCityAndTheBottomBarSwitchesScreensAndBack()
    {
        var main = Main;
        // These expectations come from the world data the session was started with.
        Assert.Equal("Nova", PlayerData.RoleInfo.name);
        Assert.Equal("VIP1", Text(main, "dingbu/mingzi/dengji_lbl"));
        Assert.Equal(PlayerData.RoleInfo.diamond.ToString(), Text(main, "dingbu/huobi/zuanshi/neir1ong1"));
        Assert.Equal(UITool.ChangeNumToStr(Island.kuangshi), Text(main, "dingbu/ziyuan/diamond/d_neirong"));
        Assert.Equal(UITool.ChangeNumToStr(Island.coin), Text(main, "dingbu/ziyuan/zijing/zj_neirong"));
        Assert.Equal("80/100", Text(main, "dingbu/tili/tl_neirong"));
        Assert.Equal("800/1000", Text(main, "dingbu/renkou/rk_neirong"));
        // the lab's upgrade (30 minutes from the world's clock) counts down in the build queue; the idle research row waits
        var row = main.transform.Find("kuangshi/14");
        // Either 29 or 30 minutes is accepted, because a minute may tick over between the world's
        // start and this check.
        Assert.Matches(@"^(29|30):\d\d$", row.Find("shijian_lbl").GetComponent<UILabel>().text);
        Assert.Equal(GameLocalData.GetLocalText("leisure"), Text(main, "kuangshi/0/shijian_lbl"));
        Assert.Equal(GameLocalData.GetTaskDBByID(1001).Name, Text(main, "dibudaohang/tishi/ts_neirong"));   // claimable: the gold bar
        Assert.True(Active(main, "dibudaohang/tishi/jinsedi"));
        Assert.StartsWith("Vega: ", Text(main, "dibudaohang/liaotian/wenzi"));                          // the alliance's last chat line

        // to the map behind the clouds: the city goes, the home button shows; home brings the city back
        GameSession.Tap(Bottom, "dibudaohang/anniu/zhengzhan/zhengzhan");
        // Waiting for the cloud animation to appear first keeps the next wait's "cloud gone"
        // condition from passing before the transition has even begun.
        game.RunUntil(() => UIFactory.FindUI<UI_CloudAnim>() != null);
        game.RunUntil(() => Bottom.GetCurType() == 2 && Main == null && UIFactory.FindUI<UI_CloudAnim>() == null);
        Assert.NotNull(UIFactory.FindUI<UI_ExpeditionMain>());
        // On the map the home button replaces the map button; the city check below expects the
        // opposite.
        Assert.True(Active(Bottom, "dibudaohang/anniu/zhudao") && !Active(Bottom, "dibudaohang/anniu/zhengzhan"));
        Home<UI_ExpeditionMain>();
        // The wait for child "14" ensures the queue rows have been rebuilt, and Has avoids Find on
        // a row that may not exist yet.
        game.RunUntil(() => Main != null && UIFactory.FindUI<UI_CloudAnim>() == null && Has(Main.transform.Find("kuangshi"), "14"));
        Assert.True(!Active(Bottom, "dibudaohang/anniu/zhudao") && Active(Bottom, "dibudaohang/anniu/zhengzhan"));
        // The gas label is checked after the return to show that the top bar was filled in again.
        Assert.Equal(UITool.ChangeNumToStr(Island.qiti), Text(Main, "dingbu/ziyuan/qiti/qt_neirong"));
        NoNewErrors();
    }

    [Fact]
    public void IslandButtonsOpenTheirScreensAndHomeKeepsOneRefreshLoop()
    {
        var main = Main;
        // Opens each screen and goes home again; the optional ui argument lets a button on the
        // bottom bar be tapped instead of one on the city.
        void Check<T>(string path, MonoBehaviour ui = null) where T : MonoBehaviour { Open<T>(ui ?? main, path); Home<T>(); }
        Check<UI_Warning>("daoyu/leida/leida");
        Check<UI_CaptainProtecter>("daoyu/mingrendiaoxiang/mingren");
        Check<UI_SecretShop>("daoyu/heishi/heishi");
        Check<UI_FleetMain>("daoyu/gangkou/chuandui");
        Check<UI_Protecter1>("daoyu/zhihuizhongxin/zhihuizhongxin");
        Check<UI_Factory01>("daoyu/zaochuanc/gongc_tubiao");
        Check<UI_MainPop1>("daoyu/maoyizhongxin/maoyizhongxin");
        Check<UI_Tech_New>("daoyu/yanjiuy/yanjiuy");
        Check<UI_Hospital>("daoyu/weixiuc/weixiu_tubiao");
        Check<UI_Hero>("daoyu/jiuguan/jiuguan");
        Check<UI_FYBuild>("daoyu/fangyu/fangyu");
        Check<UI_Vip>("dingbu/mingzi");
        Check<UI_Recharge>("dingbu/huobi/zuanshi/jia-anniu");
        Check<UI_Gifts>("kuangshi99/chaozhilibao/czlb");
        Check<UI_MainPopup2>("dingbu/ziyuan/qiti/ziyuan_di");
        Check<UI_CityBuffList>("dibudaohang/zengyi/zengyitub", Bottom);
        // the engine's pending Invoke calls: one city refresh loop, however often the city was re-entered
        var invokes = (IList)typeof(EngineHost).GetField("invokes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        // After sixteen trips away from the city and back, exactly one pending "refreshUpdate"
        // must remain, so returning home must not stack a new loop.
        Assert.Equal(1, invokes.Cast<object>().Count(i => (string)i.GetType().GetField("method").GetValue(i) == "refreshUpdate"));
        NoNewErrors();
    }

    [Fact]
    public void SellAmountIsBoundByStockAndByPurchasingPower()
    {
        long oil = Island.shiyou;
        // Oil is lowered to 5000 so that the stock limit, and not purchasing power, caps the oil
        // bar.
        Island.shiyou = 5000;
        try
        {
            var pop = Open<UI_MainPop1>(Main, "daoyu/maoyizhongxin/maoyizhongxin");
            // power = (100 + population cap 1000 x (trade centre lv 1 + 1) x 10) in hundreds, nothing used yet
            Assert.Equal("20100", Text(pop, "tanchu/500"));
            Type(pop, "tiao3", "999999", "5000");      // oil: no more than the island holds
            // The oil already typed uses 5000 of the 20100 power, so ore is capped at 20100 - 5000
            // = 15100.
            Type(pop, "tiao", "999999", "15100");      // ore: no more than the power left
            Type(pop, "tiao2", "50", "0");             // gas: no power left at all
            // A negative amount clamps to 0.
            Type(pop, "tiao", "-5", "0");
            // One frame lets the labels catch up with the last input.
            game.Frames(1);
            Assert.Equal("5000", Text(pop, "tanchu/12000"));
            // With ore back at 0, the label at tanchu/8000 reads the power still free: 20100 minus
            // the 5000 of oil.
            Assert.Equal("15100", Text(pop, "tanchu/8000"));
            GameSession.Tap(pop, "fanhui");
            game.RunUntil(() => UIFactory.FindUI<UI_MainPop1>() == null && Bottom.GetCurType() == 0);
        }
        finally { Island.shiyou = oil; }
        NoNewErrors();
    }

    [Fact]
    public void SellingSendsTheAmountsAndTakesPurchasingPowerAndCashFromTheServer()
    {
        long cash = Island.coin;
        int used = Island.goumailiCount;
        // A live token inside the server's world, so the edit below changes what the next periodic
        // sync sends.
        var sync = game.Server.World["replies"]["SC_GeneteZiyuan"];
        try
        {
            var pop = Open<UI_MainPop1>(Main, "daoyu/maoyizhongxin/maoyizhongxin");
            Type(pop, "tiao", "300", "300");
            // Without this, a sync arriving after the sale could put the coin back to the older
            // value and the wait below could fail.
            sync["currentCoin"] = 120300; // the periodic resource sync agrees with the sale's broadcast
            GameSession.Tap(pop, "tanchu/chushou");
            game.RunUntil(() => Hints().Contains(GameLocalData.GetLocalText("SaleSuc")));
            // 300 ore sold leaves 20100 - 300 = 19800 power, and the coin rises to 120300.
            game.RunUntil(() => Island.coin == 120300 && Text(pop, "tanchu/8000") == "19800");
            Assert.Equal(300, Island.goumailiCount);
            game.RunUntil(() => Text(pop, "ding/ziyuan/zijing/ziyuan1") == "120.30K");
            // After a sale the ore input is reset to 0.
            Assert.Equal("0", pop.transform.Find("tanchu/tiao/num1").GetComponent<UIInput>().value);
            Home<UI_MainPop1>();
            game.RunUntil(() => Text(Main, "dingbu/ziyuan/zijing/zj_neirong") == "120.30K");
        }
        finally { sync["currentCoin"] = 120000; Island.coin = cash; Island.goumailiCount = used; Redrawn(); }
        NoNewErrors();
    }

    [Fact]
    public void SellingRefusedByTheServerShowsTheErrorAndChangesNoResource()
    {
        var casts = (JObject)game.Server.World["broadcasts"];
        var cast = casts["CS_Duihuan"];
        // With this broadcast removed, the sale sends nothing that would change resources, so only
        // the error reply below reaches the client.
        casts.Remove("CS_Duihuan");
        long cash = Island.coin, ore = Island.kuangshi;
        int used = Island.goumailiCount;
        try
        {
            // The reply carries only an error code, and the test expects its localized description
            // as a hint.
            WithReply("SC_Duihuan", "{ \"errorCode\": 3 }", () =>
            {
                var pop = Open<UI_MainPop1>(Main, "daoyu/maoyizhongxin/maoyizhongxin");
                Type(pop, "tiao", "300", "300");
                GameSession.Tap(pop, "tanchu/chushou");
                game.RunUntil(() => Hints().Contains(GameLocalData.GetErrDes(3)));
                // Ten extra frames give any late success hint or resource change time to show
                // before the negative checks.
                game.Frames(10);
                Assert.DoesNotContain(GameLocalData.GetLocalText("SaleSuc"), Hints());
                Assert.Equal(cash, Island.coin);
                Assert.Equal(ore, Island.kuangshi);
                Home<UI_MainPop1>();
            });
        }
        finally { casts["CS_Duihuan"] = cast; Island.goumailiCount = used; }
        NoNewErrors();
    }

    [Fact]
    public void TheAddQueueRowSellsTheSecondBuildQueueAndGoesAwayAtTheMaximum()
    {
        // The purchase is expected to raise this record's count to 1; the finally sets it back to
        // 0.
        var rec = PlayerData.FactoryProductList.First(d => d.type == 1);
        var k = Main.transform.Find("kuangshi");
        // Names of the active queue rows in sibling order.
        string Rows() => string.Join(",", Enumerable.Range(0, k.childCount).Select(k.GetChild).Where(t => t.gameObject.activeSelf).Select(t => t.name));
        try
        {
            Assert.Equal("14,kuangshi3(Clone),0", Rows());   // the lab upgrading, the add row, the idle research queue
            GameSession.Tap(Main, "kuangshi/kuangshi3(Clone)");
            var popup = game.WaitUI<UI_CommonPopup>();
            // The confirmation text is the localized format filled with 200 and 2.
            Assert.Equal(string.Format(GameLocalData.GetLocalText("AddBuildList"), 200, 2), Text(popup, "pannel/neirong"));
            // The single-button variant is hidden, so this is the two-button popup, and an1
            // accepts it.
            Assert.False(Active(popup, "pannel/anniu1"));
            GameSession.Tap(popup, "pannel/anniu/an1");
            game.RunUntil(() => Hints().Contains(GameLocalData.GetLocalText("AddBuildListSuccess")));
            Assert.Equal(1, rec.count);
            // The add row is gone, and a second idle queue row "0" takes its place.
            Assert.Equal("14,0,0", Rows());
            Assert.Equal(GameLocalData.GetLocalText("leisure"), k.GetChild(k.childCount - 2).Find("shijian_lbl").GetComponent<UILabel>().text);
        }
        finally { rec.count = 0; Main.RefreshBuildList(PlayerData.GetBuildList(), PlayerData.GetScienceListData()); game.Frames(1); }
        Assert.Equal("14,kuangshi3(Clone),0", Rows());
        NoNewErrors();
    }

    [Fact]
    public void TwoResearchesUnderWayShowOneQueueRowEachOneSlotApart()
    {
        var k = Main.transform.Find("kuangshi");
        var slot2 = k.Find("kuangshi2");
        var at = slot2.localPosition;
        var list = PlayerData.ScienceInfoDic[Island.id];
        try
        {
            slot2.localPosition = k.Find("kuangshi1").localPosition + new Vector3(0, -50, 0);   // the art's row spacing: without art every row sits at 0
            // Two researches with status 1 that end one and two hours ahead; their tmpIds, 34 and
            // 38, become the row names checked below.
            list.Add(new ScienceInfo { id = 40101, tmpId = 34, status = 1, endTime = ServerData.SystemTime + 3600000 });
            list.Add(new ScienceInfo { id = 40102, tmpId = 38, status = 1, endTime = ServerData.SystemTime + 7200000 });
            Open<UI_Tech_New>(Main, "daoyu/yanjiuy/yanjiuy");                                  // to the lab and home: the city lists its queues again
            Home<UI_Tech_New>();
            var rows = Enumerable.Range(0, k.childCount).Select(k.GetChild).Where(t => t.gameObject.activeSelf).ToList();
            Assert.Equal("14,kuangshi3(Clone),34,38", string.Join(",", rows.Select(t => t.name)));
            // Rows stack downward one 50-unit slot apart, the same gap set between kuangshi1 and
            // kuangshi2 above.
            Assert.Equal(new[] { 0f, -50f, -100f, -150f }, rows.Select(t => t.localPosition.y));
        }
        finally { list.RemoveAll(s => s.id == 40101 || s.id == 40102); slot2.localPosition = at; Main.RefreshBuildList(PlayerData.GetBuildList(), PlayerData.GetScienceListData()); game.Frames(1); }
        NoNewErrors();
    }

    [Fact]
    public void ResourceInfoBuysAnItemWithoutStockAndBackWalksTheScreenStack()
    {
        long diamond = PlayerData.RoleInfo.diamond;
        try
        {
            var pop1 = Open<UI_MainPop1>(Main, "daoyu/maoyizhongxin/maoyizhongxin");
            // Tapping a resource on the trade popup replaces that popup with the resource popup,
            // and the bottom bar switches to type 17.
            GameSession.Tap(pop1, "ding/ziyuan/qiti/di");
            game.RunUntil(() => UIFactory.FindUI<UI_MainPop1>() == null && UIFactory.FindUI<UI_MainPopup2>() != null && Bottom.GetCurType() == 17);
            var pop2 = UIFactory.FindUI<UI_MainPopup2>();
            // More than three children means the scroll view's item rows have been filled in.
            game.RunUntil(() => pop2.transform.Find("sc/ScrollView").childCount > 3);
            Assert.Equal(UITool.ChangeNumToStr(Island.qiti) + "/100.00K", Text(pop2, "top/diyi0/shuzi2"));
            Assert.Equal("0", Text(pop2, "sc/ScrollView/0/9999"));          // gas packs: none in the bag, sold for 20 diamonds
            Assert.Equal("20", Text(pop2, "sc/ScrollView/0/zuanshi"));
            // One diamond short of the price of 20 must give the "Lack" hint; exactly 20 must then
            // succeed.
            PlayerData.RoleInfo.diamond = 19;
            GameSession.Tap(pop2, "sc/ScrollView/0/anniu");
            game.RunUntil(() => Hints().Contains(string.Format(GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("Diamond"))));
            PlayerData.RoleInfo.diamond = 20;
            GameSession.Tap(pop2, "sc/ScrollView/0/anniu");
            game.RunUntil(() => Hints().Contains(GameLocalData.GetLocalText("BuySuc")));
            // back: to the trade centre it came from, then to the city
            GameSession.Tap(pop2, "shengji/fanhui");
            // Back returns to the trade popup it came from (bottom type 10), not to the city.
            game.RunUntil(() => UIFactory.FindUI<UI_MainPopup2>() == null && UIFactory.FindUI<UI_MainPop1>() != null && Bottom.GetCurType() == 10);
            GameSession.Tap(UIFactory.FindUI<UI_MainPop1>(), "fanhui");
            game.RunUntil(() => UIFactory.FindUI<UI_MainPop1>() == null && Bottom.GetCurType() == 0 && UIFactory.GetSceneCamera().gameObject.activeSelf);
        }
        finally { PlayerData.RoleInfo.diamond = diamond; Redrawn(); }
        NoNewErrors();
    }

    [Fact]
    public void CityBuffListShowsAnActiveBuffsTimeAndAsksBeforeReplacingIt()
    {
        var casts = (JObject)game.Server.World["broadcasts"];
        // The quick-use request is answered with a broadcast adding buff 107, starting now and
        // expiring 86400000 ms (24 hours) later.
        casts["CS_UseItemQuick"] = JObject.Parse("{ \"SC_BufBroadcast\": { \"type\": 1, \"isLandId\": 20001, \"addbufInfo\": { \"bufId\": 107, \"subType\": 0, \"beginTime\": " + ServerData.SystemTime + ", \"expiredTime\": " + (ServerData.SystemTime + 86400000) + " } } }");
        try
        {
            var ui = Open<UI_CityBuffList>(Bottom, "dibudaohang/zengyi/zengyitub");
            Assert.Equal("Peace shield", Text(ui, "shouye/sc/ScrollView/1/lxming"));
            // Before the purchase, the row for this buff shows no progress bar.
            Assert.False(Active(ui, "shouye/sc/ScrollView/2/jindu"));
            GameSession.Tap(ui, "shouye/sc/ScrollView/2");
            Assert.True(Active(ui, "neiye") && !Active(ui, "shouye"));
            Assert.Equal("100", Text(ui, "neiye/sc/ScrollView/500032/anniu/zuanshi"));   // none in the bag: bought from shop row 9
            // Waits for a popup with exactly this text, because two different confirmations appear
            // in turn and only the text tells them apart.
            UI_CommonPopup Confirm(string text)
            {
                game.RunUntil(() => UIFactory.FindUI<UI_CommonPopup>() != null && Text(UIFactory.FindUI<UI_CommonPopup>(), "pannel/neirong") == text);
                return UIFactory.FindUI<UI_CommonPopup>();
            }
            GameSession.Tap(ui, "neiye/sc/ScrollView/500032/anniu/anniu");
            GameSession.Tap(Confirm(string.Format(GameLocalData.GetLocalText("buyuse"), 100)), "pannel/anniu/an1");
            game.RunUntil(() => Active(ui, "neiye/jindu") && Active(ui, "shouye/sc/ScrollView/2/jindu"));
            // 24 hours minus the few seconds already spent shows as 23:59:ss.
            Assert.Matches("^23:59:[0-5][0-9]" + GameLocalData.GetLocalText("endend") + "$", Text(ui, "neiye/jindu/xingjunsj"));
            // a second one while the first runs: asked twice, refused at the second question, nothing sent
            GameSession.Tap(ui, "neiye/sc/ScrollView/500032/anniu/anniu");
            GameSession.Tap(Confirm(string.Format(GameLocalData.GetLocalText("buyuse"), 100)), "pannel/anniu/an1");
            // an2 on the overwrite question refuses, so no second use is sent.
            GameSession.Tap(Confirm(GameLocalData.GetLocalText("fugaibuff")), "pannel/anniu/an2");
            game.RunUntil(() => UIFactory.FindUI<UI_CommonPopup>() == null);
            // The buff list must still hold one entry for 107.
            Assert.Equal(1, PlayerData.BufList.Count(b => b.bufId == 107));
            GameSession.Tap(ui, "fanhui");
            // The first back only returns from the inner page to the outer one; the second closes
            // the screen.
            Assert.True(Active(ui, "shouye") && !Active(ui, "neiye"));
            GameSession.Tap(ui, "fanhui");
            game.RunUntil(() => UIFactory.FindUI<UI_CityBuffList>() == null && Bottom.GetCurType() == 0);
        }
        finally { casts.Remove("CS_UseItemQuick"); PlayerData.BufList.RemoveAll(b => b.bufId == 107); }
        NoNewErrors();
    }

    [Fact]
    public void BottomBarCountsUnreadMailAndHelpsAllAlliesAtOnce()
    {
        var bottom = Bottom;
        // A copy, because the loop below overwrites the array in place.
        var unread = PlayerData.UnreadMailCnt.ToArray();
        var helps = UI_AllianceHelp.s_GuildAllHelpList;
        try
        {
            PlayerData.UnreadMailCnt[0] = 60; PlayerData.UnreadMailCnt[1] = 50;
            // 60 + 50 = 110 unread mails are shown as "99".
            game.RunUntil(() => Text(bottom, "dibudaohang/anniu/youjian/hong/shuliangg") == "99");
            for (int i = 0; i < 4; i++) PlayerData.UnreadMailCnt[i] = 0;
            game.RunUntil(() => !Active(bottom, "dibudaohang/anniu/youjian/hong"));
            Assert.True(Active(bottom, "dibudaohang/anniu/renwu/gantan"));             // main task 1001 is ready to claim
            // two allies ask for help (one already fully helped), and the player's own request
            UI_AllianceHelp.s_GuildAllHelpList = new System.Collections.Generic.List<GuildHelpBean> {
                new GuildHelpBean { roleId = 10002, curCount = 1, maxCount = 5 }, new GuildHelpBean { roleId = 10003, curCount = 5, maxCount = 5 },
                new GuildHelpBean { roleId = PlayerData.Roleid, curCount = 0, maxCount = 5 } };
            // Of the three entries, only ally 10002 still needs help, since 10003 is full and the
            // last one is the player's own request, so the count reads "1".
            game.RunUntil(() => Active(bottom, "dibudaohang/help") && Text(bottom, "dibudaohang/help/hong/shuliangg") == "1");
            GameSession.Tap(bottom, "dibudaohang/help/help");
            game.RunUntil(() => Hints().Contains(GameLocalData.GetLocalText("guildhelpallsucc")) && !Active(bottom, "dibudaohang/help"));
            // After helping everyone at once, only the player's own request is left in the list.
            Assert.Equal(PlayerData.Roleid, UI_AllianceHelp.s_GuildAllHelpList.Single().roleId);
        }
        finally { for (int i = 0; i < unread.Length; i++) PlayerData.UnreadMailCnt[i] = unread[i]; UI_AllianceHelp.s_GuildAllHelpList = helps; }
        NoNewErrors();
    }

    [Fact]
    public void UnbuiltRadarAsksWithOneButtonAndLeadsToItsBuilding()
    {
        var radar = PlayerData.GetBuildingInfoByTid(Island.id, 23);
        // Status is set to 1 for this test; the finally sets it back to 3.
        radar.status = 1;
        try
        {
            GameSession.Tap(Main, "daoyu/leida/leida");
            var popup = game.WaitUI<UI_CommonPopup>();
            Assert.Equal(string.Format(GameLocalData.GetLocalText("servicetips4"), 1), Text(popup, "pannel/neirong"));
            // The single-button variant is shown and the two-button one is hidden; its an1 leads
            // to the building screen.
            Assert.True(Active(popup, "pannel/anniu1") && !Active(popup, "pannel/anniu"));
            GameSession.Tap(popup, "pannel/anniu1/an1");
            game.WaitUI<UI_Building_New>();
            game.RunUntil(() => Bottom.GetCurType() == 3 && UIFactory.FindUI<UI_CommonPopup>() == null);
        }
        finally { radar.status = 3; }
        // Runs after the finally so that the status is restored before going home.
        Home<UI_Building_New>();
        NoNewErrors();
    }

    [Fact]
    public void CountdownConfirmOpensItsButtonOnlyAfterTheCount()
    {
        bool confirmed = false;
        // A popup created with a countdown of 2; the callback sets confirmed when the button is
        // tapped.
        UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(3, "Abandon?", "OK", () => confirmed = true, 2));
        var popup = game.WaitUI<UI_CommonPopup>();
        game.Frames(1);
        Assert.Equal("OK(2)", Text(popup, "pannel/anniu/queren"));
        // While counting down, the button's collider is disabled so taps do nothing.
        Assert.False(popup.transform.Find("pannel/anniu/an1").GetComponent<BoxCollider>().enabled);
        game.RunUntil(() => Text(popup, "pannel/anniu/queren") == "OK", 120);
        Assert.True(popup.transform.Find("pannel/anniu/an1").GetComponent<BoxCollider>().enabled);
        GameSession.Tap(popup, "pannel/anniu/an1");
        // The callback has already run when Tap returns, before the popup closes.
        Assert.True(confirmed);
        game.RunUntil(() => UIFactory.FindUI<UI_CommonPopup>() == null);
        NoNewErrors();
    }

    [Fact]
    public void DraggingTheIslandStopsAtItsEdgesAndMovesTheSkySlower()
    {
        var island = Main.transform.Find("daoyu");
        var ground = UIFactory.FindUI<UI_MapSky>().transform.Find("ground");
        float x0 = island.localPosition.x, g0 = ground.localPosition.x;
        // A drag of +1000 is clamped at the right edge, 340.
        UIEventListener.Get(island.gameObject).onDrag(island.gameObject, new Vector2(1000, 0));
        Assert.Equal(340f, island.localPosition.x);
        // The ground moves one fifteenth as far as the island; for example, from x0 = 0 to 340 it
        // moves 340 / 15 ≈ 22.667.
        Assert.Equal(g0 + (340f - x0) / 15, ground.localPosition.x, 3);
        UIEventListener.Get(island.gameObject).onDrag(island.gameObject, new Vector2(-2000, 0));
        // A drag of -2000 is clamped at the left edge, -300.
        Assert.Equal(-300f, island.localPosition.x);
        // Dragging by x0 + 300 from -300 lands back on x0, which leaves the island where it
        // started.
        UIEventListener.Get(island.gameObject).onDrag(island.gameObject, new Vector2(x0 + 300, 0));
        Assert.Equal(x0, island.localPosition.x, 3);
    }

    [Fact]
    public void SoundAndMusicSwitchesAreSavedForTheNextStart()
    {
        // The settings file whose first line the test reads back after each toggle.
        var path = MemTools.s_MemPath + "/gamesetting.txt";
        GameSession.Tap(Main, "dingbu/touxiang/touxiang_di");
        var profile = game.WaitUI<UI_Protecter1>();
        GameSession.Tap(profile, "yeqian/set/yeqian2");
        var ui = game.WaitUI<UI_GameSetting>();
        Assert.Equal(PlayerData.Roleid.ToString(), Text(ui, "tan/zuobiao/wjid"));
        GameSession.Tap(ui, "tan/yinyue/di3");
        // After one tap on the music switch, its "guan" child shows and "kai1" hides.
        Assert.True(Active(ui, "tan/yinyue/guan") && !Active(ui, "tan/yinyue/kai1"));
        var saved = GameJson.ToObject<GameSetting>(System.IO.File.ReadAllLines(path)[0]);   // as UI_GameStart reads it
        Assert.False(saved.gameBgm);
        Assert.True(saved.gameSe);
        GameSession.Tap(ui, "tan/yinxiao/di3");
        // Turning sound effects off is written to the file straight away.
        Assert.False(GameJson.ToObject<GameSetting>(System.IO.File.ReadAllLines(path)[0]).gameSe);
        GameSession.Tap(ui, "tan/yinxiao/di3");
        // Both switches are turned back on, so the saved file ends as it began, with both on.
        GameSession.Tap(ui, "tan/yinyue/di3");
        saved = GameJson.ToObject<GameSetting>(System.IO.File.ReadAllLines(path)[0]);
        Assert.True(saved.gameBgm && saved.gameSe);
        // Closing the settings leaves the profile screen open, so the test goes home from there.
        GameSession.Tap(ui, "guanbi");
        game.RunUntil(() => UIFactory.FindUI<UI_GameSetting>() == null);
        Home<UI_Protecter1>();
        NoNewErrors();
    }

    [Fact]
    public void TutorialRunsWhenTheRoleHasNotDoneItAndMarksItDone()
    {
        long flags = PlayerData.RoleInfo.courseFlag1;
        // Flag 5 is already set in the world's role, so no tutorial UI exists at the start.
        Assert.True(PlayerData.GetFlagValue(5));                    // the world's role has done it: nothing ran at the start
        Assert.Null(UIFactory.FindUI<UI_GameCourseAnim>());
        // Clears only bit 5 and leaves the other flags as they were.
        PlayerData.RoleInfo.courseFlag1 = flags & ~(1L << 5);
        try
        {
            // Destroy takes effect at the end of the frame, so one frame passes before a new
            // course object is created.
            UnityEngine.Object.Destroy(GameCourse.GetCourseObj().gameObject);
            game.Frames(1);
            GameCourse.CreateCourseObj();
            var npc = game.WaitUI<UI_GameCourseAnim>(200);
            Assert.True(GameCourse.GetCourseObj().IsDoingCourse());
            game.RunUntil(() => Text(npc, "g1/text") == "Welcome, commander!");
            GameSession.Tap(npc.gameObject);                           // the last letter just shown: this tap only completes the line
            // Three frames after the first tap, the tutorial UI must still be there; only the
            // second tap closes it.
            game.Frames(3);
            Assert.NotNull(UIFactory.FindUI<UI_GameCourseAnim>());
            GameSession.Tap(npc.gameObject);
            game.RunUntil(() => UIFactory.FindUI<UI_GameCourseAnim>() == null);
            var target = Bottom.transform.Find("dibudaohang/zengyi/zengyitub");
            // True while the pointing finger is a child of the buff button.
            bool Finger() => Has(target, "SE_shouzhi");
            game.RunUntil(Finger);                                     // the finger points at the buff button
            GameSession.Tap(target.gameObject);
            game.WaitUI<UI_CityBuffList>();
            // Tapping the pointed-at button ends the course, sets flag 5 again and removes the
            // finger.
            game.RunUntil(() => !GameCourse.GetCourseObj().IsDoingCourse() && PlayerData.GetFlagValue(5) && !Finger());
            Home<UI_CityBuffList>();
        }
        finally { PlayerData.RoleInfo.courseFlag1 = flags; }
        NoNewErrors();
    }
}
