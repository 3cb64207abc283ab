// Job 18: friends, the player's profile and the captains, reached from the main screen as a player taps them.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static GameSession;

[Collection("game")]
public class FriendCaptainTests
{
    readonly GameSession game;
    /// <summary>
    /// Clears the shared session's error list under that list's own lock, so each test's closing
    /// Assert.Empty(game.Errors) only sees errors logged after this test began.
    /// </summary>
    public FriendCaptainTests(GameSession game) { this.game = game; lock (game.Errors) game.Errors.Clear(); }


    /// <summary>
    /// Keeps only active children whose names parse as integers and sorts them numerically, so
    /// popups and templates beside the rows are skipped. For example, children "2", "10" and
    /// "tanchu" give ["2", "10"], with "10" after "2" where a text sort would put it first.
    /// </summary>
    static Transform[] Rows(Component ui, string list) => ui.transform.Find(list).Cast<Transform>()
        .Where(t => t.gameObject.activeSelf && int.TryParse(t.name, out _)).OrderBy(t => int.Parse(t.name)).ToArray();

    /// <summary>
    /// The list argument is the container path, such as "haoyouliebiao". Each visible row gives one
    /// label text, in numeric row order.
    /// </summary>
    static string[] Names(UI_Friend f, string list) => Rows(f, list + "/sc/ScrollView").Select(t => Text(t, "wenzi/wjmc")).ToArray();

    /// <summary>
    /// Returns null when no tips screen is open, so a RunUntil comparing against a message just
    /// keeps waiting instead of throwing.
    /// </summary>
    static string Tips() => UIFactory.FindUI<UI_Tips>() == null ? null : Text(UIFactory.FindUI<UI_Tips>(), "tishi/tishiyu");

    /// <summary>
    /// Blanks the tip label before an action, so a later wait for a given message can't be
    /// satisfied by text left over from an earlier one.
    /// </summary>
    static void ClearTips() { if (UIFactory.FindUI<UI_Tips>() != null) UIFactory.FindUI<UI_Tips>().transform.Find("tishi/tishiyu").GetComponent<UILabel>().text = ""; }

    /// <summary>
    /// Brings the session back to the main screen so the next test in the shared session starts
    /// from there. Every test ends with this call.
    /// </summary>
    void Home()
    {
        GameSession.Tap(UIFactory.FindUI<UI_Bottom>(), "dibudaohang/anniu/zhudao/zhudao");
        Opened(0);
        // Waits until the main screen exists and every screen these tests open is gone, because a
        // screen can still be closing after the bottom bar reports type 0.
        game.RunUntil(() => UIFactory.FindUI<UI_Main_New>() != null && UIFactory.FindUI<UI_Friend>() == null && UIFactory.FindUI<UI_Protecter1>() == null
            && UIFactory.FindUI<UI_Hero>() == null && UIFactory.FindUI<UI_CaptainProtecter>() == null && UIFactory.FindUI<UI_CaptainEnhance>() == null && UIFactory.FindUI<UI_CaptainHandbook>() == null);
        // The two extra frames let the main screen finish its own setup before the next tap.
        game.Frames(2);
    }

    /// <summary>
    /// Blocks until the bottom bar's current type equals frame. The tests wait for the values 0, 9,
    /// 16, 18, 19 and 23 after their taps.
    /// </summary>
    void Opened(int frame) => game.RunUntil(() => UIFactory.FindUI<UI_Bottom>().GetCurType() == frame);

    T Open<T>(int frame) where T : MonoBehaviour { Opened(frame); return UIFactory.FindUI<T>(); }

    /// <summary>
    /// Goes through the mail screen (type 9) and taps its friends icon, because the friends screen
    /// (type 16) is reached from there and not from the bottom bar directly.
    /// </summary>
    UI_Friend OpenFriends()
    {
        GameSession.Tap(UIFactory.FindUI<UI_Bottom>(), "dibudaohang/anniu/youjian/youjian");
        Opened(9);
        GameSession.Tap(UIFactory.FindUI<UI_MailMain>(), "bottom/di1/haoyou/haoyou_tubiao");
        return Open<UI_Friend>(16);
    }

    /// <summary>
    /// The row index counts the numeric-sorted rows, so 0 is the first friend shown. The popup is
    /// the single "tanchu" child of the scroll view, so every call returns the same transform, now
    /// re-shown for the tapped row.
    /// </summary>
    Transform FriendPopup(UI_Friend f, int row)
    {
        GameSession.Tap(Rows(f, "haoyouliebiao/sc/ScrollView")[row].Find("touxiang").gameObject);
        var popup = f.transform.Find("haoyouliebiao/sc/ScrollView/tanchu");
        Assert.True(popup.gameObject.activeSelf);
        return popup;
    }

    /// <summary>
    /// Throws from First if no owned captain row has the given name. The frame waits give the
    /// screen and the newly selected tab time to build their rows before they are searched or
    /// tapped.
    /// </summary>
    UI_Hero OpenCaptainDetail(string name)
    {
        GameSession.Tap(UIFactory.FindUI<UI_Main_New>(), "daoyu/jiuguan/jiuguan");
        var hero = Open<UI_Hero>(18);
        game.Frames(3);
        GameSession.Tap(hero, "qieye/yongyou/yeqian2");
        game.Frames(3);
        // After this tap, the detail view of the chosen captain opens. The last tap switches it to
        // the tab holding the exp item slots that Press uses.
        GameSession.Tap(Rows(hero, "yiyongyou/hero/sc/ScrollView").First(t => Text(t, "mingc") == name).gameObject);
        game.Frames(1);
        GameSession.Tap(hero, "xiangqing/fenyeqian/dengji/anniu2");
        return hero;
    }

    /// <summary>
    /// Calls the press handler directly instead of tapping, so a test can hold an item down across
    /// many frames and release it later. Invoking the handler throws NullReferenceException if none
    /// is assigned.
    /// </summary>
    static void Press(UI_Hero hero, int item, bool down)
    {
        var icon = hero.transform.Find("xiangqing/dengji/dengji" + item + "/expicon").gameObject;
        UIEventListener.Get(icon).onPress(icon, down);
    }

    // Counts the requests of one kind that reach the server stand-in (it writes "GameServer: <name>" for each).
    static T Heard<T>(Func<Func<string, int>, T> act)
    {
        // Keeps the current writer so that the finally block puts it back even when act throws.
        // Otherwise later tests would write into a dead buffer.
        var console = Console.Out;
        var heard = new StringWriter();
        // The synchronized wrapper serializes writes from other threads into the buffer.
        Console.SetOut(TextWriter.Synchronized(heard));
        // Each call of the counter rescans the whole captured text, so counts are cumulative since
        // Heard began. For example, two lines "GameServer: CS_BuyChuanzhangShop" give 2. The \b
        // keeps a name from also counting longer names that start with it.
        try { return act(name => Regex.Matches(heard.ToString(), "GameServer: " + name + "\\b").Count); }
        finally { Console.SetOut(console); }
    }

    [Fact]
    public void FriendsProfileAndCaptainLevelUpFromTheStart()
    {
        // The finally block puts friend 10003's star and remark and captain 80001's level and exp
        // back to their starting values, so later tests in the shared session see the same data
        // even when an assertion here fails.
        try
        {
            var f = OpenFriends();
            Assert.Equal(new[] { "wingman(Star League)", "Orion" }, Names(f, "haoyouliebiao"));
            // Row 1 is the friend shown as "Orion", whose data the later checks read as friend
            // 10003.
            var popup = FriendPopup(f, 1);
            Assert.Equal("Star", Text(popup, "xingji/xingjij"));
            GameSession.Tap(popup.Find("xingji/anniu1").gameObject);
            // Waits on the player data rather than the label. The extra frame lets the list redraw
            // before the popup is reopened to read the fresh label.
            game.RunUntil(() => PlayerData.GetFriend(10003).star == 1);
            game.Frames(1);
            Assert.Equal("Unstar", Text(FriendPopup(f, 1), "xingji/xingjij"));
            // Reuses the earlier popup reference, which is valid because FriendPopup always
            // returns the same "tanchu" transform.
            GameSession.Tap(popup.Find("xiugai/anniu1").gameObject);
            var remark = game.WaitUI<UI_FriendPopup>();
            remark.transform.Find("inputBox").GetComponent<UIInput>().value = "Hunter";
            GameSession.Tap(remark, "anniu/anniu1");
            game.RunUntil(() => UIFactory.FindUI<UI_FriendPopup>() == null);
            game.Frames(1);
            Assert.Equal("Hunter", PlayerData.GetFriend(10003).beizhu);
            // Row 1 now shows the remark in place of the friend's own name.
            Assert.Equal(new[] { "wingman(Star League)", "Hunter" }, Names(f, "haoyouliebiao"));

            // Row 0's profile button opens the profile screen (type 23) for that friend rather
            // than for the player.
            GameSession.Tap(FriendPopup(f, 0).Find("geren/anniu1").gameObject);
            var profile = Open<UI_Protecter1>(23);
            Assert.Equal("Vega (Star League)", Text(profile, "toubu/gamer"));
            Assert.Equal("Friends", Text(profile, "yeqian/chengjiu/chengjiu"));
            // On a friend's profile this tab button is disabled.
            Assert.False(profile.transform.Find("yeqian/chengjiu/yeqian2").GetComponent<UIButton>().isEnabled);
            Home();

            var hero = OpenCaptainDetail("Ayla");
            // Ayla starts at level 3 with 120 exp, as the finally block restores.
            Assert.Equal("3", Text(hero, "xiangqing/zuocenr/herolv/99"));
            // Holds item slot 1 until the level reaches 4, then releases it. The two frames let
            // the labels catch up with the data.
            Press(hero, 1, true);
            game.RunUntil(() => PlayerData.GetCaptain(80001).lv == 4);
            Press(hero, 1, false);
            game.Frames(2);
            Assert.Equal("4", Text(hero, "xiangqing/zuocenr/herolv/99"));
            // Reads the exp label after the level-up; the displayed maximum grows from 400 at
            // level 3 to 500 at level 4.
            Assert.Equal("20/500", Text(hero, "xiangqing/zuocenr/herolv/exp"));
            Home();
            Assert.Empty(game.Errors);
        }
        finally
        {
            PlayerData.GetFriend(10003).star = 0;
            PlayerData.GetFriend(10003).beizhu = "";
            PlayerData.GetCaptain(80001).lv = 3;
            PlayerData.GetCaptain(80001).exp = 120;
        }
    }

    [Fact]
    public void AcceptedRequestJoinsTheFriendsUnderTheLimitAndCanBeDeleted()
    {
        // The finally block removes Rigel (10004) from the friends and re-adds the pending request
        // only when the list is empty, so cleanup after a failure that came before the accept
        // doesn't leave a duplicate request.
        try
        {
            var f = OpenFriends();
            Assert.Equal("My friends(2/50)", Text(f, "anniu/haoyoumd"));
            Assert.Equal("Friend request(1)", Text(f, "anniu/haoyousq"));
            // Switching to the requests tab hides the friends scroll view.
            GameSession.Tap(f, "anniu/shengqing-off/sq2");
            Assert.False(f.transform.Find("haoyouliebiao/sc/ScrollView").gameObject.activeSelf);
            Assert.Equal(new[] { "Rigel" }, Names(f, "haoyoushenq"));
            GameSession.Tap(Rows(f, "haoyoushenq/sc/ScrollView")[0].Find("neirong/anniu2").gameObject);
            // Waits for both counters, since accepting moves one entry from the requests to the
            // friends.
            game.RunUntil(() => Text(f, "anniu/haoyoumd") == "My friends(3/50)" && Text(f, "anniu/haoyousq") == "Friend request(0)");
            game.Frames(1);
            Assert.Empty(Names(f, "haoyoushenq"));
            GameSession.Tap(f, "anniu/haoyou-off/sq3");
            Assert.Equal(new[] { "wingman(Star League)", "Orion", "Rigel" }, Names(f, "haoyouliebiao"));
            // Single throws unless exactly one section header clone exists, so a second header
            // added by the accept would fail here.
            Assert.Equal("My friends", f.transform.Find("haoyouliebiao/sc/ScrollView").Cast<Transform>().Where(t => t.name == "xingji(Clone)").Select(t => Text(t, "xingji")).Single());

            // Row 2 is Rigel, the friend just added.
            GameSession.Tap(FriendPopup(f, 2).Find("shanchu/anniu1").gameObject);
            // Refresh is called on the screen directly, before waiting for the counter to drop
            // back to 2.
            f.Refresh();
            game.RunUntil(() => Text(f, "anniu/haoyoumd") == "My friends(2/50)");
            game.Frames(1);
            // The deleted friend is gone from the player data as well as from the list.
            Assert.Null(PlayerData.GetFriend(10004));
            Assert.Equal(new[] { "wingman(Star League)", "Orion" }, Names(f, "haoyouliebiao"));
            Home();
            Assert.Empty(game.Errors);
        }
        finally
        {
            PlayerData.FriendList.RemoveAll(x => x.roleId == 10004);
            if (PlayerData.FriendApplyList.Count == 0)
                PlayerData.FriendApplyList.Add(new FriendApply { roleId = 10004, name = "Rigel", icon = 2, vipLv = 1, guildName = "", countryId = 1, fightP = 5100 });
        }
    }

    [Fact]
    public void RemarkRefusedByTheServerKeepsTheOldOne()
    {
        // The replies object is read live by the game server. Setting a key there overrides the
        // answer to that message until the key is removed.
        var replies = game.Server.World["replies"];
        try
        {
            var f = OpenFriends();
            GameSession.Tap(FriendPopup(f, 0).Find("xiugai/anniu1").gameObject);
            var remark = game.WaitUI<UI_FriendPopup>();
            remark.transform.Find("inputBox").GetComponent<UIInput>().value = "Ace";
            // Sets the error reply after typing but before confirming, so only this confirm is
            // refused.
            replies["SC_ModifyBeizhu"] = new JObject { ["errorCode"] = 2 };
            ClearTips();
            GameSession.Tap(remark, "anniu/anniu1");
            game.RunUntil(() => Tips() == "Operation failed");
            game.Frames(2);
            // After the refusal the remark dialog stays open and both the data and the list keep
            // the old remark "wingman".
            Assert.NotNull(UIFactory.FindUI<UI_FriendPopup>());
            Assert.Equal("wingman", PlayerData.GetFriend(10002).beizhu);
            Assert.Equal("wingman(Star League)", Names(f, "haoyouliebiao")[0]);
            // This second button closes the dialog without sending anything further.
            GameSession.Tap(remark, "anniu/anniu");
            game.RunUntil(() => UIFactory.FindUI<UI_FriendPopup>() == null);
            Home();
            Assert.Empty(game.Errors);
        }
        finally
        {
            // Removes the whole override property from the replies object, which restores the
            // default answer. The null-conditional skips this when no override was set.
            replies["SC_ModifyBeizhu"]?.Parent.Remove();
        }
    }

    [Fact]
    public void CaptainExpAndLevelFollowHerosLevelJsonUpToTheMaxLevel()
    {
        var replies = game.Server.World["replies"];
        var captain = PlayerData.GetCaptain(80001);
        // Keeps the current override, which may be null, so that the finally block can put back
        // exactly what was there.
        var reply = replies["SC_AddWujiangExp"];
        try
        {
            // Fixes the server's answer to exp 120 at level 4, whatever the client sends.
            replies["SC_AddWujiangExp"] = new JObject { ["exp"] = 120, ["level"] = 4 };
            var hero = OpenCaptainDetail("Ayla");
            Assert.Equal("120/400", Text(hero, "xiangqing/zuocenr/herolv/exp"));
            // Item slot 2 adds 200 shown exp one frame after the press: 120 + 200 = 320 out of
            // 400, still at level 3.
            Press(hero, 2, true);
            game.Frames(1);
            Assert.Equal("3", Text(hero, "xiangqing/zuocenr/herolv/99"));
            Assert.Equal("320/400", Text(hero, "xiangqing/zuocenr/herolv/exp"));
            // Once the level display reaches 4, the exp label shows the reply's 120 against the
            // level-4 maximum of 500.
            game.RunUntil(() => Text(hero, "xiangqing/zuocenr/herolv/99") == "4");
            Assert.Equal("120/500", Text(hero, "xiangqing/zuocenr/herolv/exp"));
            game.RunUntil(() => captain.lv == 4);
            Press(hero, 2, false);
            // The stored exp is the reply's value, not one computed on the client.
            Assert.Equal(120, captain.exp);

            // Sets the level to 10 directly. Going back and reopening the captain redraws the
            // detail from that level, which the exp label then shows as "Max level".
            captain.lv = 10;
            GameSession.Tap(hero, "xiangqing/fanhui");
            game.Frames(2);
            GameSession.Tap(Rows(hero, "yiyongyou/hero/sc/ScrollView").First(t => Text(t, "mingc") == "Ayla").gameObject);
            Assert.Equal("Max level", Text(hero, "xiangqing/zuocenr/herolv/exp"));
            // Holding slot 1 for 12 frames at the max level must leave the level at 10. The slot's
            // count label reads 5 after the release.
            Press(hero, 1, true);
            game.Frames(12);
            Press(hero, 1, false);
            game.Frames(5);
            Assert.Equal("10", Text(hero, "xiangqing/zuocenr/herolv/99"));
            Assert.Equal("Max level", Text(hero, "xiangqing/zuocenr/herolv/exp"));
            Assert.Equal("5", Text(hero, "xiangqing/dengji/dengji1/cnt1"));
            Home();
            Assert.Empty(game.Errors);
        }
        finally
        {
            replies["SC_AddWujiangExp"] = reply;
            captain.lv = 3;
            captain.exp = 120;
        }
    }

    [Fact]
    public void ReleasingAnExpItemDuringTheLevelUpSendsItsItemsOnce()
    {
        var replies = game.Server.World["replies"];
        var captain = PlayerData.GetCaptain(80001);
        var reply = replies["SC_AddWujiangExp"];
        try
        {
            // The reply's level is fixed at 4.
            replies["SC_AddWujiangExp"] = new JObject { ["exp"] = "@count", ["level"] = 4 }; // the reply's exp tells how many items were sent
            var hero = OpenCaptainDetail("Ayla");
            int sent = Heard(requests =>
            {
                Press(hero, 2, true);
                // Keeps holding until the display fills to 400/400, then releases while the
                // level-up is still under way.
                game.RunUntil(() => Text(hero, "xiangqing/zuocenr/herolv/exp") == "400/400");
                Press(hero, 2, false);
                game.RunUntil(() => captain.lv == 4);
                // Ten extra frames give any late second request time to be captured before
                // counting.
                game.Frames(10);
                return requests("CS_AddWujiangExp");
            });
            Home();
            Assert.Equal(1, sent);
            // The stored exp of 2 is the reply's "@count", matching the single request that was
            // sent.
            Assert.Equal(2, captain.exp);
            Assert.Empty(game.Errors);
        }
        finally
        {
            replies["SC_AddWujiangExp"] = reply;
            captain.lv = 3;
            captain.exp = 120;
        }
    }

    [Fact]
    public void HoldingTheCaptainExchangeButtonDoesNotBuyAgainOnRelease()
    {
        var hero = OpenCaptainDetail("Ayla");
        GameSession.Tap(hero, "xiangqing/youcenr/youceshegnji/youcedh");
        var exchange = game.WaitUI<UI_CaptainExchange>();
        var buy = exchange.transform.Find("tankuang/duihuang1/duihuang11/duihuansp/anniu1").gameObject;
        // The tuple holds the request count while the button is held and the total after release
        // plus a tap.
        var (held, all) = Heard(requests =>
        {
            UIEventListener.Get(buy).onPress(buy, true);
            // Waits for at least one purchase request and for the button's collider to be enabled
            // again, so the later release and tap reach a button that accepts input.
            game.RunUntil(() => requests("CS_BuyChuanzhangShop") > 0 && buy.GetComponent<BoxCollider>().enabled);
            int n = requests("CS_BuyChuanzhangShop");
            UIEventListener.Get(buy).onPress(buy, false);
            // The release and the tap that follows it together must add no purchase request; the
            // twenty frames let any such request arrive before the final count.
            GameSession.Tap(buy);
            game.Frames(20);
            return (n, requests("CS_BuyChuanzhangShop"));
        });
        GameSession.Tap(exchange, "tankuang/guanbii");
        Home();
        Assert.Equal(held, all);
        Assert.Empty(game.Errors);
    }

    [Fact]
    public void OwnProfileRenamesAndPicksAnotherProtector()
    {
        try
        {
            GameSession.Tap(UIFactory.FindUI<UI_Main_New>(), "dingbu/touxiang/touxiang_di");
            var profile = Open<UI_Protecter1>(23);
            // The profile shows the current protector, Ayla, at level 3 with 120/400 exp.
            Assert.Equal("3", Text(profile, "zhongjian/shouhuzhe/heronr1/lv/lv"));
            Assert.Equal("120/400", Text(profile, "zhongjian/shouhuzhe/heronr1/lv/exp"));
            GameSession.Tap(profile, "toubu/xiugai");
            var rename = game.WaitUI<UI_FleetPopup3>();
            Assert.Equal("Costs 100Diamonds", Text(rename, "mingzi/chongfu"));
            rename.transform.Find("mingzi/inputBox").GetComponent<UIInput>().value = "Nova Prime";
            game.Frames(2);
            // Typing a name and then clearing it leaves the box empty. The confirm below must then
            // keep the dialog open and the name unchanged.
            rename.transform.Find("mingzi/inputBox").GetComponent<UIInput>().value = "";
            game.Frames(2);
            GameSession.Tap(rename, "anniu");
            game.Frames(5);
            Assert.NotNull(UIFactory.FindUI<UI_FleetPopup3>());
            Assert.Equal("Nova", PlayerData.RoleInfo.name);
            rename.transform.Find("mingzi/inputBox").GetComponent<UIInput>().value = "Nova Prime";
            game.Frames(2);
            GameSession.Tap(rename, "anniu");
            // With a non-empty name the dialog closes, and both the player data and the profile
            // header take the new name.
            game.RunUntil(() => UIFactory.FindUI<UI_FleetPopup3>() == null);
            game.Frames(1);
            Assert.Equal("Nova Prime", PlayerData.RoleInfo.name);
            Assert.Equal("Nova Prime", Text(profile, "toubu/gamer"));

            GameSession.Tap(profile, "zhongjian/shouhuzhe/heronr1/bianji");
            var pick = game.WaitUI<UI_Protecter2>();
            var rows = Rows(pick, "genghuanshz/sc1/ScrollView");
            Assert.Equal(new[] { "Ayla", "Borin" }, rows.Select(t => Text(t, "czmc1")));
            // The first row, Ayla, carries the active marker as the current protector.
            Assert.True(rows[0].Find("shouhuzhong").gameObject.activeSelf);
            GameSession.Tap(rows[1].gameObject);
            GameSession.Tap(pick, "genghuanshz/di01/queding");
            game.RunUntil(() => UIFactory.FindUI<UI_Protecter2>() == null);
            // The new protector takes the main island's id and the old one's island id drops to 0.
            Assert.Equal(PlayerData.IslandList[PlayerData.MainLandIndex].id, PlayerData.GetCaptain(80002).islandId);
            Assert.Equal(0, PlayerData.GetCaptain(80001).islandId);
            // The profile now shows the new protector, Borin, at level 1 with 0/200 exp.
            Assert.Equal("1", Text(profile, "zhongjian/shouhuzhe/heronr1/lv/lv"));
            Assert.Equal("0/200", Text(profile, "zhongjian/shouhuzhe/heronr1/lv/exp"));
            Home();
            Assert.Empty(game.Errors);
        }
        finally
        {
            // The finally block also sets the main island's captainID back to 80001, alongside
            // both captains' island ids.
            PlayerData.RoleInfo.name = "Nova";
            PlayerData.GetCaptain(80001).islandId = PlayerData.IslandList[PlayerData.MainLandIndex].id;
            PlayerData.GetCaptain(80002).islandId = 0;
            PlayerData.IslandList[PlayerData.MainLandIndex].captainID = 80001;
        }
    }

    [Fact]
    public void ProfileAttributesNameTheValuesShown()
    {
        GameSession.Tap(UIFactory.FindUI<UI_Main_New>(), "dingbu/touxiang/touxiang_di");
        GameSession.Tap(Open<UI_Protecter1>(23), "yeqian/shuxing/yeqian2");
        var pro = game.WaitUI<UI_PlayerPro>();
        // Flattens the active groups of the scroll view and keeps their active children whose
        // names start with "1". Each row yields its two labels joined as "name=value".
        var rows = pro.transform.Find("sc/ScrollView").Cast<Transform>().Where(g => g.gameObject.activeSelf).SelectMany(g => g.Cast<Transform>())
            .Where(t => t.gameObject.activeSelf && t.name.StartsWith("1")).Select(t => Text(t, "kuang") + "=" + Text(t, "kuang99"));
        Assert.Equal(new[] { "Fight power=12500", "Captain fight power=240", "Ship fight power=930", "Fleets=2", "Rally slots=2" }, rows);
        GameSession.Tap(pro, "di01/guanbi");
        game.RunUntil(() => UIFactory.FindUI<UI_PlayerPro>() == null);
        Home();
        Assert.Empty(game.Errors);
    }

    [Fact]
    public void ProtectorScreenListsTheCaptainsSkillsAndUsesAGuardSkill()
    {
        GameSession.Tap(UIFactory.FindUI<UI_Main_New>(), "daoyu/mingrendiaoxiang/mingren");
        var screen = Open<UI_CaptainProtecter>(19);
        // Waits for the header, because the skill rows are built after the screen opens.
        game.RunUntil(() => Text(screen, "chuanz/zhandouli/mingzi") == "LV.3 Ayla");
        // Skill rows are the children whose names contain "|". They are sorted by name so they
        // line up with the expected order.
        var skills = screen.transform.Find("wenzi/sc/ScrollView").Cast<Transform>().Where(t => t.name.Contains("|")).OrderBy(t => t.name).ToArray();
        Assert.Equal(new[] { "Focus Fire Lv.2", "Shield Wall Lv.1", "Veteran Lv.1" }, skills.Select(t => Text(t, "jinengming") + " " + Text(t, "120")));
        Assert.Equal(new[] { "0|0", "0|1", "0|2" }, skills.Select(t => t.name));
        ClearTips();
        // The third skill's use button shows the tip "Use skill".
        GameSession.Tap(skills[2].Find("shiyong/hui").gameObject);
        game.RunUntil(() => Tips() == "Use skill");
        Home();
        Assert.Empty(game.Errors);
    }

    [Fact]
    public void EnhanceScreenListsTheSkillsAndLevelsThemWithSciencePointsOrDiamonds()
    {
        var replies = game.Server.World["replies"];
        // The reply, the captain's live skill list and the science points are kept so that the
        // finally block can undo every change this test makes.
        var reply = replies["SC_UpSkill"];
        var skills = PlayerData.GetCaptain(80001).skillInfo;
        long points = PlayerData.SciencePoint;
        try
        {
            GameSession.Tap(UIFactory.FindUI<UI_Main_New>(), "daoyu/mingrendiaoxiang/mingren");
            var screen = Open<UI_CaptainProtecter>(19);
            game.Frames(2);
            GameSession.Tap(screen, "qushengji/shengjidi");
            var enhance = game.WaitUI<UI_CaptainEnhance>();
            game.Frames(2);
            GameSession.Tap(enhance, "anniu/jineng/anniu1");
            // Each row is read as its name, its "120" label and its "9999" label, joined by
            // spaces.
            string[] Skills() => Rows(enhance, "jineng/sc1/ScrollView").Select(t => Text(t, "jinengming") + " " + Text(t, "120") + " " + Text(t, "9999")).ToArray();
            // Taps a row's plus button and waits for the upgrade popup that the caller then
            // confirms.
            UI_BuildingPopup1 Plus(int row) { GameSession.Tap(Rows(enhance, "jineng/sc1/ScrollView")[row].Find("jia").gameObject); return game.WaitUI<UI_BuildingPopup1>(); }
            Assert.Equal(new[] { "Focus Fire Lv.2 3", "Shield Wall Lv.1 2", "Veteran Lv.1 2" }, Skills());

            var popup = Plus(0);
            // The popup's immediate-upgrade button shows 2.
            Assert.Equal("2", Text(popup, "anniu/lijishengji/zuans"));
            // This button is the science-point upgrade. After it, row 0's third label rises from 3
            // to 4.
            GameSession.Tap(popup, "anniu/shengji/an1");
            game.RunUntil(() => skills[0].lv == 3);
            game.Frames(1);
            Assert.Equal("Focus Fire Lv.3 4", Skills()[0]);

            // The override answers the immediate upgrade with level 2, the level Shield Wall
            // should reach.
            replies["SC_UpSkill"] = new JObject { ["lv"] = 2 };
            GameSession.Tap(Plus(1), "anniu/lijishengji/anniu");
            game.RunUntil(() => skills[1].lv == 2);
            game.Frames(1);
            Assert.Equal(new[] { "Focus Fire Lv.3 4", "Shield Wall Lv.2 3", "Veteran Lv.1 2" }, Skills());
            GameSession.Tap(Plus(2), "anniu/shengji/an1");
            game.RunUntil(() => skills[2].lv == 2);
            game.Frames(1);
            Assert.Equal("Veteran Lv.2 3", Skills()[2]);

            popup = Plus(1);
            ClearTips();
            // The points are lowered after the popup is open, so the check happens at confirm
            // time.
            PlayerData.SetIslandSciencePoint(0, 2);
            GameSession.Tap(popup, "anniu/shengji/an1");
            // The tip is read straight after the tap with no wait, so the shortage must be
            // reported during the tap itself. The five frames then let any request land before
            // checking that the level stayed at 2.
            Assert.Equal("Not enough Science point", Tips());
            game.Frames(5);
            Assert.Equal(2, skills[1].lv);
            Assert.Equal("Shield Wall Lv.2 3", Skills()[1]);
            GameSession.Tap(enhance, "fanhui");
            game.RunUntil(() => UIFactory.FindUI<UI_CaptainEnhance>() == null && UIFactory.FindUI<UI_CaptainProtecter>() != null);
            Home();
            Assert.Empty(game.Errors);
        }
        finally
        {
            replies["SC_UpSkill"] = reply;
            skills[0].lv = 2;
            skills[1].lv = 1;
            skills[2].lv = 1;
            PlayerData.SetIslandSciencePoint(0, points);
        }
    }

    [Fact]
    public void RecruitedCaptainCanBeMarkedForDecompositionInTheHandbook()
    {
        try
        {
            GameSession.Tap(UIFactory.FindUI<UI_Main_New>(), "daoyu/jiuguan/jiuguan");
            var hero = Open<UI_Hero>(18);
            game.Frames(3);
            GameSession.Tap(hero, "qieye/yongyou/yeqian2");
            game.Frames(3);
            // Single throws unless exactly one owned-list row is named Cassia. Its recruit marker
            // must be active before the tap.
            var cassia = Rows(hero, "yiyongyou/hero/sc/ScrollView").Single(t => Text(t, "mingc") == "Cassia");
            Assert.True(cassia.Find("dianjizhaomu").gameObject.activeSelf);
            GameSession.Tap(cassia.gameObject);
            var got = game.WaitUI<UI_GetCaptain>();
            Assert.Equal("Cassia", Text(got, "mingc"));
            // Waits for the new captain 80003 in the player data. The forty frames let the result
            // screen finish before its shade is tapped to close it.
            game.RunUntil(() => PlayerData.GetCaptain(80003) != null);
            game.Frames(40);
            GameSession.Tap(got.m_Shade);
            Home();

            GameSession.Tap(UIFactory.FindUI<UI_Main_New>(), "daoyu/mingrendiaoxiang/mingren");
            var screen = Open<UI_CaptainProtecter>(19);
            game.Frames(2);
            GameSession.Tap(screen, "qushengji/shengjidi");
            var enhance = game.WaitUI<UI_CaptainEnhance>();
            game.Frames(2);
            GameSession.Tap(enhance, "fenjie/huidi");
            var book = game.WaitUI<UI_CaptainHandbook>();
            game.Frames(2);
            var title = book.transform.Find("tujian/sc1/ScrollView").Cast<Transform>().Single(t => t.name == "biaoti1(Clone)");
            // Of the five markers s1 to s5 on the handbook's title row, only s1 is active.
            Assert.Equal(new[] { true, false, false, false, false }, Enumerable.Range(1, 5).Select(i => title.Find("s" + i).gameObject.activeSelf));
            var rows = Rows(book, "fenjie/sc1/ScrollView");
            Assert.Equal(new[] { "Cassia" }, rows.Select(t => Text(t, "chuanzmz")));
            GameSession.Tap(rows[0].gameObject);
            // Selecting Cassia fills the four decomposition slots as 0, 0, 5, 0. Tapping the row
            // again deselects it and slot 3 returns to 0.
            Assert.Equal(new[] { "0", "0", "5", "0" }, Enumerable.Range(1, 4).Select(i => Text(book, "fenjie/fenjieliebiao/fenjieliebiao/" + i)));
            GameSession.Tap(rows[0].gameObject);
            Assert.Equal("0", Text(book, "fenjie/fenjieliebiao/fenjieliebiao/3"));
            // Backs out one screen at a time, waiting each time for the screen below to be present
            // before tapping its back button.
            GameSession.Tap(book, "fanhui");
            game.RunUntil(() => UIFactory.FindUI<UI_CaptainHandbook>() == null && UIFactory.FindUI<UI_CaptainEnhance>() != null);
            GameSession.Tap(UIFactory.FindUI<UI_CaptainEnhance>(), "fanhui");
            game.RunUntil(() => UIFactory.FindUI<UI_CaptainEnhance>() == null && UIFactory.FindUI<UI_CaptainProtecter>() != null);
            Home();
            Assert.Empty(game.Errors);
        }
        finally
        {
            // The finally block removes the recruited captain and clears AddHero, so later tests
            // see the original captain list.
            PlayerData.CaptainList.RemoveAll(c => c.id == 80003);
            PlayerData.AddHero.Clear();
        }
    }
}
