// Job 16: mail, reports and chat, from the main screen's mail button and chat bar as a player taps them.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static GameSession;

/// <summary>
/// Runs on the shared GameSession, so each test that edits the server's world or player data puts
/// it back in a finally block. Each test also counts errors from its own starting count rather than
/// from zero.
/// </summary>
[Collection("game")]
public class MailChatTests
{
    readonly GameSession game;
    public MailChatTests(GameSession game) { this.game = game; }

    static T F<T>() where T : MonoBehaviour => UIFactory.FindUI<T>();
    static bool On(Component ui, string path) => ui.transform.Find(path).gameObject.activeSelf;
    /// <summary>
    /// Returns active direct children whose names are all digits. Because All is true for an empty
    /// string, a child with an empty name would also count.
    /// </summary>
    static IEnumerable<Transform> Rows(Component ui, string list) => ui.transform.Find(list).Cast<Transform>().Where(t => t.gameObject.activeSelf && t.name.All(char.IsDigit));
    /// <summary>
    /// Matches on title or subtitle text and returns null when nothing matches, which lets RunUntil
    /// poll it.
    /// </summary>
    static GameObject Row(UI_MailMain mail, string text) => Rows(mail, "sc/ScrollView").FirstOrDefault(t => Text(t, "liebiao/biaoti").Contains(text) || Text(t, "liebiao/fubiao").Contains(text))?.gameObject;
    /// <summary>
    /// Reads the grandchildren of the scroll view, and uses activeInHierarchy so that lines under a
    /// hidden parent are skipped. A line with child "1" active is read from child "1"; otherwise it
    /// is read from child "2", which Opens treats as the player's own line.
    /// </summary>
    static IEnumerable<string> Lines(Component chat) => chat.transform.Find("sc/ScrollView").Cast<Transform>().SelectMany(p => p.Cast<Transform>()).Where(t => t.gameObject.activeInHierarchy && t.name.All(char.IsDigit)).Select(t => On(t, "1") ? Text(t, "1/233222") : Text(t, "2/3333"));
    /// <summary>
    /// Returns the live token inside the server's world, so assigning to it changes what the server
    /// replies next.
    /// </summary>
    JToken Reply(string name) => game.Server.World["replies"][name];
    // whether tapping one's own line opens a report, as a line with a report attached does
    static bool Opens(Component chat, string line) => chat.transform.Find("sc/ScrollView").Cast<Transform>().SelectMany(p => p.Cast<Transform>())
        .Where(t => t.gameObject.activeInHierarchy && t.name.All(char.IsDigit) && !On(t, "1") && Text(t, "2/3333") == line)
        .Any(t => UIEventListener.Get(t.Find("2/kuangkuang/kuangself2").gameObject).onClick != null);

    UI_MailMain OpenMail()
    {
        GameSession.Tap(F<UI_Bottom>(), "dibudaohang/anniu/youjian/youjian");
        var mail = game.WaitUI<UI_MailMain>();
        // Waiting for "Report 3-1", the first row the list is expected to show, means the list has
        // been filled before the caller reads it.
        game.RunUntil(() => Row(mail, "Report 3-1") != null);
        return mail;
    }

    GameObject Tab(UI_MailMain mail, string tab, string row)
    {
        GameSession.Tap(mail, "bottom/anniu/" + tab + "/ziyuandi2");
        // Row is looked up again after the wait, because the tab rebuilds the list.
        game.RunUntil(() => Row(mail, row) != null);
        return Row(mail, row);
    }

    void Home()
    {
        GameSession.Tap(F<UI_Bottom>(), "dibudaohang/anniu/zhudao/zhudao");
        game.RunUntil(() => F<UI_MailMain>() == null && F<UI_Main_New>() != null);
        // The extra frames let the main screen finish updating before the error count is compared.
        game.Frames(5);
    }

    void Say(string line, long group = 130001, long roleId = 10001, string name = "Nova")
    {
        // Nothing is sent here: this rewrites the broadcast the server returns on the next CS_Chat
        // request. That is why every Say is followed by a Send. The defaults target group 130001
        // as role 10001 named Nova.
        var info = (JObject)game.Server.World["broadcasts"]["CS_Chat"]["SC_NewChat_Broadcast"];
        info["groupId"] = group;
        info["info"]["roleId"] = roleId;
        info["info"]["roleName"] = name;
        info["info"]["content"] = line;
    }

    void Attach(Component chat)
    {
        GameSession.Tap(chat.transform.Find("haoyouliaotian/disan/anniu").gameObject);
        var insert = game.WaitUI<UI_MailInsertReport>();
        // Picks the first report in the list and confirms it.
        GameSession.Tap(insert, "caruzhanbao/sc/ScrollView/0/yuan");
        GameSession.Tap(insert, "caruzhanbao/xia/anniu/anniu");
        // Done once some own line opens a report and the input box has been cleared.
        game.RunUntil(() => Lines(chat).Any(l => Opens(chat, l)) && chat.transform.Find("haoyouliaotian/input/inputBox").GetComponent<UIInput>().value == string.Empty);
    }

    void Send(Component chat, string line)
    {
        var input = chat.transform.Find("haoyouliaotian/input/inputBox").GetComponent<UIInput>();
        input.value = line;
        GameSession.Tap(chat.transform.Find("haoyouliaotian/diyi/anniu").gameObject);
        // An empty input box is taken as the sign that the line went out. Callers still wait for
        // the line itself to show in Lines.
        game.RunUntil(() => input.value == string.Empty);
    }

    /// <summary>
    /// b2 is always 1. For example, Report(7, 2, c) gives {"b1":7,"b2":1,"type":2,"content":c}.
    /// </summary>
    static string Report(int b1, int type, string content) => new JObject { ["b1"] = b1, ["b2"] = 1, ["type"] = type, ["content"] = content }.ToString();

    static string Gzip(string s)
    {
        var m = new MemoryStream();
        // The GZipStream is disposed before ToArray, so the gzip trailer has already been written.
        // MemoryStream.ToArray still works on a closed stream.
        using (var z = new GZipStream(m, CompressionLevel.Optimal)) z.Write(Encoding.UTF8.GetBytes(s));
        return Convert.ToBase64String(m.ToArray());
    }

    [Fact]
    public void MailReportsAndChatFromTheMainScreen()
    {
        int errs = game.Errors.Count;
        // The bag item, island cash and chat broadcasts are saved so that claiming the reward and
        // the Say calls below can be undone in finally.
        var bag = PlayerData.GetItemInfo(510001);
        long cash = PlayerData.GetIslandCash(20001);
        var saved = game.Server.World["broadcasts"]["CS_Chat"].DeepClone();
        try
        {
            var mail = OpenMail();
            // Subtitles in the order the list shows them.
            Assert.Equal(new[] { "Report 3-1", "Report 3-3", "Report 7-1", "Report 1-1", "Report 3-2" }, Rows(mail, "sc/ScrollView").Select(t => Text(t, "liebiao/fubiao")));
            Assert.Equal("4 hours ago", Text(Row(mail, "Report 3-1").transform, "liebiao/riqi"));
            // Opening "Report 3-1" leads to the plain mail page, not a report page.
            GameSession.Tap(Row(mail, "Report 3-1"));
            var page = game.WaitUI<UI_MailContent>();
            Assert.Equal("Battle report", Text(page, "youjian/youjianbiaot"));
            Assert.Equal("Battle report.", Text(page, "youjian/sc1/ScrollView/content1"));
            GameSession.Tap(page, "youjian/fanhui");
            game.RunUntil(() => F<UI_MailContent>() == null);

            GameSession.Tap(Tab(mail, "gongye", "Reward"));
            page = game.WaitUI<UI_MailContent>();
            Assert.Equal("Here is your reward.", Text(page, "youjian/sc2/ScrollView/content2"));
            Assert.Equal("x1000", Text(page, "youjian/fujian/ziyuan1"));
            GameSession.Tap(page, "youjian/shouqu/shouqu");
            var reward = game.WaitUI<UI_Reward>();
            Assert.Contains("1000", Text(reward, "jiangli/res1/10000"));
            // Status 2 follows the claim, and the claim button's collider is turned off, so the
            // button can no longer be tapped.
            Assert.Equal(2, PlayerData.MailDic[100002].status);
            Assert.False(page.transform.Find("youjian/shouqu/shouqu").GetComponent<BoxCollider>().enabled);
            // The reward popup has to close before the back button is tapped.
            game.RunUntil(() => F<UI_Reward>() == null);
            GameSession.Tap(page, "youjian/fanhui");

            GameSession.Tap(Tab(mail, "fangyu", "Vega"));
            var chat = game.WaitUI<UI_MailChat>();
            Assert.Equal("Vega", Text(chat, "toubu/haoyoumingc"));
            Assert.Contains("Ready when you are.", Lines(chat));
            Send(chat, "On my way.");
            // The sent line has to show in the chat itself, not just leave the input box.
            game.RunUntil(() => Lines(chat).Contains("On my way."));
            Attach(chat);
            Send(chat, "Seen it?");
            game.RunUntil(() => Lines(chat).Contains("Seen it?"));
            // A line sent after attaching a report carries no report of its own.
            Assert.False(Opens(chat, "Seen it?"));
            Say("Hi\nthere\nfriend!", 130001, 10002, "Vega"); // 16 characters, 14 without its line breaks
            // This send makes the server return the Say broadcast from Vega in the same group,
            // 130001.
            Send(chat, "Still there?");
            // The stored last content is compared without its line breaks.
            game.RunUntil(() => PlayerData.ChatDic[130001].lastContent == "Hitherefriend!");
            // The message arrived in the chat that is open, so it adds nothing to unread count 3.
            Assert.Equal(0, PlayerData.UnreadMailCnt[3]);
            GameSession.Tap(chat, "fanhui/fanhui");
            game.RunUntil(() => F<UI_MailChat>() == null && F<UI_MailMain>() != null);
            Home();
            Assert.Empty(game.Errors.Skip(errs));
        }
        finally
        {
            // Puts the saved item info back over whatever the reward added.
            PlayerData.UpdateBagInfoList(new List<ItemInfo> { bag });
            PlayerData.SetIslandCash(20001, cash);
            // Replaces the edited broadcasts with the clone taken before the first Say.
            game.Server.World["broadcasts"]["CS_Chat"] = saved;
        }
    }

    [Fact]
    public void UnreadCountsFollowReadingAndDeleting()
    {
        int errs = game.Errors.Count;
        var mail = OpenMail();
        // ToArray freezes the counts, since the live array changes as mail is read.
        var before = PlayerData.UnreadMailCnt.ToArray();
        // The bottom badge shows the overall count. It is checked later to drop by one along with
        // the tab's count.
        int badge = int.Parse(Text(F<UI_Bottom>(), "dibudaohang/anniu/youjian/hong/shuliangg"));
        var row = Tab(mail, "waijiao", "Notice");
        // Count 2 is the one shown on the waijiao tab.
        Assert.Equal(before[2].ToString(), Text(mail, "bottom/anniu/waijiao/reddot/shuliangg"));
        GameSession.Tap(row);
        GameSession.Tap(game.WaitUI<UI_MailContent>(), "youjian/fanhui");
        game.Frames(10);
        // Reading one mail lowers its tab's count by one. The tab's dot is then expected to be
        // off, so this needs exactly one unread mail under that tab.
        Assert.Equal(before[2] - 1, PlayerData.UnreadMailCnt[2]);
        Assert.False(On(mail, "bottom/anniu/waijiao/reddot"));
        Assert.False(On(row.transform, "liebiao/hong"));
        Assert.Equal((badge - 1).ToString(), Text(F<UI_Bottom>(), "dibudaohang/anniu/youjian/hong/shuliangg"));

        row = Tab(mail, "gongye", "Welcome");
        // A drag of -80 on x, sent straight to the row's handler, reveals the row's buttons.
        UIEventListener.Get(row).onDrag(row, new Vector2(-80f, 0f));
        Assert.True(On(row.transform, "anniu/yidu"));
        GameSession.Tap(row.transform.Find("anniu/shanchu").gameObject);
        // Confirms the delete in the popup.
        GameSession.Tap(game.WaitUI<UI_CommonPopup>(), "pannel/anniu/an1");
        // Waiting for "Reward" as well makes sure the list has been rebuilt, not just emptied.
        game.RunUntil(() => Row(mail, "Welcome") == null && Row(mail, "Reward") != null);
        Assert.Equal(before[1] - 1, PlayerData.UnreadMailCnt[1]);
        // Mail 100001 is removed from player data, not only from the list.
        Assert.DoesNotContain(PlayerData.MailIDList, m => m.id == 100001);
        Assert.False(On(mail, "bottom/anniu/gongye/reddot"));
        Home();
        Assert.Empty(game.Errors.Skip(errs));
    }

    [Fact]
    public void ReportsAndMailsOpenThePageOfTheirKind()
    {
        int errs = game.Errors.Count;
        // content is a live reference into the SC_OpenFightReport reply, so each assignment to
        // content["content"] below changes the next report the server hands out.
        var saved = new[] { Reply("SC_OpenFightReport").DeepClone(), Reply("SC_OpenMail").DeepClone() };
        var content = Reply("SC_OpenFightReport")["reportInfo"];
        try
        {
            var mail = OpenMail();
            // With error code 5 only a tip appears. After 20 frames neither the report page nor
            // the mail page has opened. Code 1 is used for the cases that open.
            Reply("SC_OpenFightReport")["errorCode"] = 5;
            GameSession.Tap(Row(mail, "Report 3-2"));
            game.WaitUI<UI_Tips>();
            game.Frames(20);
            Assert.Null(F<UI_FightReport2>());
            Assert.Null(F<UI_MailContent>());

            Reply("SC_OpenFightReport")["errorCode"] = 1;
            var role = "{\"name\":\"Nova\",\"icon\":1,\"ry\":12,\"teams\":[{\"teamName\":\"Fleet 1\",\"units\":[{\"id\":101,\"c\":10,\"sh\":2,\"lost\":1,\"hf\":1,\"lt\":8}]}]}";
            var fight = "{\"atk\":{\"name\":\"Nova\",\"guildName\":\"Star League\",\"teamName\":\"Fleet 1\",\"leaderId\":1,\"lv\":3,\"pz\":1,\"star\":1,\"x\":50,\"y\":50,\"tm\":[" + role + "]},"
                + "\"def\":{\"name\":\"Pirate Nest\",\"tp\":2,\"lv\":1,\"pz\":1,\"x\":60,\"y\":52,\"fs\":[],\"xf\":[]},"
                + "\"res\":{\"winCamp\":1,\"atkkill\":3,\"atkdead\":1,\"atklast\":8,\"atkry\":12,\"luoduo\":[{\"type\":5,\"value\":\"300\"}]},\"round\":[{\"atklast\":[{\"id\":101,\"c\":8}],\"deflast\":[]}]}";
            // Only this fight report content is gzipped and base64 encoded; the other reports
            // below pass plain JSON.
            content["content"] = Report(3, 3, Gzip(fight));
            GameSession.Tap(Row(mail, "Report 3-2"));
            var detail = game.WaitUI<UI_FightReport2>();
            Assert.Contains("Nova", Text(detail, "sc/ScrollView/shouye/jingong/wjmc"));
            Assert.Equal("3", Text(detail, "sc/ScrollView/shouye/jingong/chuihui999"));
            GameSession.Tap(detail, "sc/ScrollView/shouye/xqanniu/xiangqing");
            // The details tap switches the page in place. The first back tap returns to the
            // summary, and only the second closes the page.
            Assert.True(On(detail, "sc/ScrollView/xiangqing"));
            GameSession.Tap(detail, "sc/ScrollView/xiangqing/jingongfang/0");
            // Tapping attacker row 0 opens a fleet popup titled with the attacker's name.
            var fleet = game.WaitUI<UI_FightReportPopup2>();
            Assert.Equal("Nova", Text(fleet, "biaoti"));
            GameSession.Tap(fleet, "guanbi");
            GameSession.Tap(detail, "anniu/fanhui");
            Assert.True(On(detail, "sc/ScrollView/shouye"));
            GameSession.Tap(detail, "anniu/fanhui");

            content["content"] = Report(7, 2, "{\"name\":\"Pirate Nest\",\"gname\":\"\",\"x\":60,\"y\":52,\"lv\":1,\"icon\":1,\"res\":[{\"type\":5,\"value\":\"3000\"}],\"wz\":\"\",\"lj\":\"\"}");
            GameSession.Tap(Row(mail, "Report 7-1"));
            // The coordinates come from this content.
            Assert.Equal("X: 60 Y: 52", Text(game.WaitUI<UI_SpyRepoort>(), "sc/ScrollView/touxiang/zuobiao"));
            GameSession.Tap(F<UI_SpyRepoort>(), "anniu/fanhui");
            game.RunUntil(() => F<UI_SpyRepoort>() == null);
            Reply("SC_OpenFightReport")["errorCode"] = 5;
            // A second open succeeds even though the server now answers with error code 5, and
            // shows the same name as before.
            GameSession.Tap(Row(mail, "Report 7-1"));
            Assert.Equal("Pirate Nest", Text(game.WaitUI<UI_SpyRepoort>(), "sc/ScrollView/touxiang/wanjiamc"));
            GameSession.Tap(F<UI_SpyRepoort>(), "anniu/fanhui");
            Reply("SC_OpenFightReport")["errorCode"] = 1;

            content["content"] = Report(1, 2, "{\"x\":47,\"y\":48,\"id\":5001,\"seconds\":600,\"teamName\":\"Fleet 1\",\"res\":[{\"id\":5,\"value\":1200}]}");
            GameSession.Tap(Row(mail, "Report 1-1"));
            Assert.Equal("X:47 Y:48", Text(game.WaitUI<UI_CollectionReport>(), "touxiang/zuobiao"));
            GameSession.Tap(F<UI_CollectionReport>(), "anniu/fanhui");

            // Restores the world file's original content, whose report page shows "Pirate Scout".
            content["content"] = saved[0]["reportInfo"]["content"];
            GameSession.Tap(Row(mail, "Report 3-3"));
            Assert.Equal("Pirate Scout", Text(game.WaitUI<UI_FightReportSpecial>(), "sc/ScrollView/touxiang/wanjiamc"));
            GameSession.Tap(F<UI_FightReportSpecial>(), "anniu/fanhui");

            // The invitation reply is pointed at mail 100003, with the alliance name as its only
            // parameter.
            Reply("SC_OpenMail")["mailInfo"]["mailId"] = 100003;
            Reply("SC_OpenMail")["mailInfo"]["param"] = new JArray("Comet Riders");
            GameSession.Tap(Tab(mail, "gongye", "Invitation"));
            var invite = game.WaitUI<UI_InviteMail>();
            Assert.Equal("Comet Riders", Text(invite, "youjian/lmxx/lmmc"));
            Assert.Equal("12/30", Text(invite, "youjian/lmxx/renshu"));
            GameSession.Tap(invite, "youjian/anniu/an");
            // After tapping "an", that button hides and "jujue" shows the HasRefuse text.
            game.RunUntil(() => !On(invite, "youjian/anniu/an"));
            Assert.Equal(GameLocalData.GetLocalText("HasRefuse"), Text(invite, "youjian/anniu/jujue"));
            Assert.True(On(invite, "youjian/anniu/jujue"));
            GameSession.Tap(invite, "youjian/guanbi");
            game.RunUntil(() => F<UI_InviteMail>() == null);
            GameSession.Tap(Row(mail, "Invitation"));
            // On reopening, "an1" stays hidden, so the answer given before still holds.
            game.RunUntil(() => F<UI_InviteMail>() != null && Text(F<UI_InviteMail>(), "youjian/lmxx/lmmc") == "Comet Riders");
            Assert.False(On(F<UI_InviteMail>(), "youjian/anniu/an1"));
            GameSession.Tap(F<UI_InviteMail>(), "youjian/guanbi");
            game.RunUntil(() => F<UI_InviteMail>() == null && F<UI_FightReportSpecial>() == null);
            Home();
            Assert.Empty(game.Errors.Skip(errs));
        }
        finally
        {
            // Puts both replies back, which also undoes the edits made through content.
            game.Server.World["replies"]["SC_OpenFightReport"] = saved[0];
            game.Server.World["replies"]["SC_OpenMail"] = saved[1];
        }
    }

    [Fact]
    public void ReportsMarkedReadTogetherOpenTheirOwnDetails()
    {
        int errs = game.Errors.Count;
        // casts is the live broadcasts object, so assigning into it changes what the next chat
        // request returns.
        var casts = (JObject)game.Server.World["broadcasts"];
        var saved = casts["CS_Chat"].DeepClone();
        try
        {
            var mail = OpenMail();
            GameSession.Tap(Tab(mail, "fangyu", "Vega"));
            var chat = game.WaitUI<UI_MailChat>();
            foreach (var (id, type, sub) in new[] { (110011L, 7, 2), (110012L, 1, 1) }) // two fights end while the player chats
            {
                casts["CS_Chat"]["SC_NewFightReportBroadcast"] = new JObject { ["reportid"] = id, ["sendTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), ["=type"] = type, ["subType"] = sub }; // "=type": the chat request's own type field does not override it
                Send(chat, "Brb");
            }
            // Both reports arrived while the chat was open and should now be listed in the mail
            // screen.
            GameSession.Tap(chat, "fanhui/fanhui");
            game.RunUntil(() => F<UI_MailChat>() == null && F<UI_MailMain>() != null);

            mail = F<UI_MailMain>();
            var rows = new[] { Tab(mail, "ziyuanjianzu", "Report 7-2"), Row(mail, "Report 1-1") }; // the newest rows
            GameSession.Tap(mail, "top/tubiao");
            // Tapping top/tubiao and then each row's dian/yuan1 selects the two rows before they
            // are marked read together.
            foreach (var row in rows) GameSession.Tap(row.transform.Find("dian/yuan1").gameObject);
            // This reply carries each report's content, keyed by reportId. The coordinates 61 and
            // 53 appear only here.
            game.Server.World["replies"]["SC_SetFightReportRead"] = new JObject { ["infos"] = new JArray(
                new JObject { ["reportId"] = 110011, ["content"] = Report(7, 2, "{\"name\":\"Pirate Nest\",\"gname\":\"\",\"x\":61,\"y\":53,\"lv\":1,\"icon\":1,\"res\":[],\"wz\":\"\",\"lj\":\"\"}") },
                new JObject { ["reportId"] = 110012, ["content"] = Report(1, 2, "{\"x\":47,\"y\":48,\"id\":5001,\"seconds\":600,\"teamName\":\"Fleet 1\",\"res\":[]}") }) };
            GameSession.Tap(mail, "bottom/di2/yiduguo");
            // Both reports need status 1 before either is opened.
            game.RunUntil(() => PlayerData.SimpleFightReportDic[110011].status == 1 && PlayerData.SimpleFightReportDic[110012].status == 1);
            game.Frames(5);
            GameSession.Tap(Row(mail, "Report 7-2"));
            // Shows 61 and 53, so the page uses the content that came with the mark-read reply.
            Assert.Equal("X: 61 Y: 53", Text(game.WaitUI<UI_SpyRepoort>(), "sc/ScrollView/touxiang/zuobiao"));
            GameSession.Tap(F<UI_SpyRepoort>(), "anniu/fanhui");
            Home();
            Assert.Empty(game.Errors.Skip(errs));
        }
        finally
        {
            casts["CS_Chat"] = saved;
            (game.Server.World["replies"] as JObject).Remove("SC_SetFightReportRead");
            PlayerData.DelFightReport(new List<long> { 110011, 110012 });
        }
    }

    [Fact]
    public void WrittenMailGoesToTheChosenPlayersChat()
    {
        int errs = game.Errors.Count;
        // Saves the SC_Chat reply and the broadcasts, which are both edited below.
        var saved = new[] { Reply("SC_Chat").DeepClone(), game.Server.World["broadcasts"]["CS_Chat"].DeepClone() };
        try
        {
            var mail = OpenMail();
            GameSession.Tap(mail, "bottom/di1/youjiantubiao");
            var write = game.WaitUI<UI_WriteMail>();
            GameSession.Tap(write, "xieyoujian/top/jia");
            var choose = game.WaitUI<UI_MailChooseTarget>();
            GameSession.Tap(choose, "an1/di5");
            game.Frames(1);
            // The first list holds only Vega. Tapping an2/di5 adds Orion, who becomes row 1.
            Assert.Equal(new[] { "Vega" }, Rows(choose, "sc1/ScrollView").Select(t => Text(t, "mingzi")));
            GameSession.Tap(choose, "an2/di5");
            game.Frames(1);
            Assert.Equal(new[] { "Vega", "Orion" }, Rows(choose, "sc1/ScrollView").Select(t => Text(t, "mingzi")));
            GameSession.Tap(choose, "sc1/ScrollView/1/quan");
            GameSession.Tap(choose, "di/an");
            // Confirming the choice fills the recipient box.
            Assert.Equal("Orion", write.transform.Find("xieyoujian/top/inputBox").GetComponent<UIInput>().value);

            GameSession.Tap(write, "xieyoujian/neirong/anniu/disan");
            var insert = game.WaitUI<UI_MailInsertReport>();
            // The insert list shows four of the mail list's five reports; "Report 1-1" is not
            // offered.
            Assert.Equal(new[] { "Report 3-1", "Report 3-3", "Report 7-1", "Report 3-2" }, Rows(insert, "caruzhanbao/sc/ScrollView").Select(t => Text(t, "fubiaoti")));
            GameSession.Tap(insert, "caruzhanbao/sc/ScrollView/0/yuan");
            GameSession.Tap(insert, "caruzhanbao/xia/anniu/anniu");
            var body = write.transform.Find("xieyoujian/neirong/sc1/ScrollView/inputBox2").GetComponent<UIInput>().value;
            // The inserted report goes into the body as text starting with [u].
            Assert.StartsWith("[u]", body);

            Reply("SC_Chat")["errorCode"] = 5;
            GameSession.Tap(write, "xieyoujian/neirong/send/shengji");
            game.WaitUI<UI_Tips>();
            game.Frames(10);
            // With error code 5 a tip shows and the write page stays open.
            Assert.NotNull(F<UI_WriteMail>());
            Reply("SC_Chat")["errorCode"] = 1;
            // The next SC_Chat reply names group 130002. The chat that opens takes that group and
            // Orion's name.
            Reply("SC_Chat")["groupId"] = 130002;
            Say("@content", 130002); // the server stand-in sends back what was written
            GameSession.Tap(write, "xieyoujian/neirong/send/shengji");
            var chat = game.WaitUI<UI_MailChat>();
            Assert.Equal("Orion", Text(chat, "toubu/haoyoumingc"));
            Assert.Equal(130002, chat.GetCurGroupId());

            Send(chat, "Hi Orion");
            game.RunUntil(() => Lines(chat).Contains("Hi Orion"));
            // This message goes to group 130001 while group 130002 is open.
            Say("Are you there?", 130001, 10002, "Vega");
            Send(chat, "Anyone?");
            game.RunUntil(() => PlayerData.ChatDic[130001].lastContent == "Are you there?");
            game.Frames(5);
            // The message does not show in the open chat. It stays unread and raises count 3 to 1.
            Assert.DoesNotContain("Are you there?", Lines(chat));
            Assert.Equal(ChatInfo.UNREAD, PlayerData.ChatDic[130001].status);
            Assert.Equal(1, PlayerData.UnreadMailCnt[3]);
            GameSession.Tap(chat, "fanhui/fanhui");
            game.RunUntil(() => F<UI_MailChat>() == null && F<UI_Main_New>() != null);

            mail = OpenMail();
            var row = Tab(mail, "fangyu", "Vega");
            // Count 3 is the one shown on the fangyu tab.
            Assert.Equal("1", Text(mail, "bottom/anniu/fangyu/reddot/shuliangg"));
            GameSession.Tap(mail, "top/tubiao");
            GameSession.Tap(row.transform.Find("dian/yuan1").gameObject);
            // Marks the selected chat as read, which sets its status to READED and clears count 3
            // and the tab's dot.
            GameSession.Tap(mail, "bottom/di2/yiduguo");
            game.RunUntil(() => PlayerData.ChatDic[130001].status == ChatInfo.READED);
            game.Frames(5);
            Assert.Equal(0, PlayerData.UnreadMailCnt[3]);
            Assert.False(On(mail, "bottom/anniu/fangyu/reddot"));
            Home();
            Assert.Empty(game.Errors.Skip(errs));
        }
        finally
        {
            game.Server.World["replies"]["SC_Chat"] = saved[0];
            game.Server.World["broadcasts"]["CS_Chat"] = saved[1];
        }
    }

    [Fact]
    public void MainChatChannelsHornAndHistory()
    {
        int errs = game.Errors.Count;
        var saved = game.Server.World["broadcasts"]["CS_Chat"].DeepClone();
        try
        {
            GameSession.Tap(F<UI_Main_New>(), "dibudaohang/liaotian/lt_di");
            var chat = game.WaitUI<UI_MainChat>();
            // This GetType is the chat screen's own method, which returns a channel number. The
            // screen may open on channel 2 or 3, so it is switched to 3 first.
            game.RunUntil(() => chat.GetType() == 2 || chat.GetType() == 3);
            if (chat.GetType() == 2) GameSession.Tap(chat, "qundaoliaotiao/anniu2");
            game.RunUntil(() => chat.GetType() == 3);
            Send(chat, "Hello galaxy!");
            game.RunUntil(() => Lines(chat).Contains("Hello galaxy!"));
            // Channel 3 feeds PlayerData.WorldChat. Channel 2, used below, feeds the alliance's
            // chat info.
            Assert.Equal("Hello galaxy!", PlayerData.WorldChat.lastContent);
            Attach(chat);
            Send(chat, "Seen it?");
            game.RunUntil(() => Lines(chat).Contains("Seen it?"));
            Assert.False(Opens(chat, "Seen it?"));

            GameSession.Tap(chat, "lianmengliaotian/anniu2");
            game.RunUntil(() => chat.GetType() == 2);
            Send(chat, "Hello alliance");
            game.RunUntil(() => Lines(chat).Contains("Hello alliance"));
            Assert.Equal("Hello alliance", PlayerData.MyAlliance.chatinfo.lastContent);

            GameSession.Tap(chat, "qundaoliaotiao/anniu2");
            game.RunUntil(() => chat.GetType() == 3);
            GameSession.Tap(chat, "haoyouliaotian/dier/anniu");
            // The count shown is the player's count of item 500011.
            Assert.Equal(PlayerData.GetItemInfoCnt(500011).ToString(), Text(chat, "haoyouliaotian/dierhong/99"));
            Send(chat, "Fleet sale at the nebula");
            // A line sent this way shows as a global notice in the form "name:text".
            game.RunUntil(() => F<UI_GlobalNotice>() != null && Text(F<UI_GlobalNotice>(), "gonggao/wenzi") == "Nova:Fleet sale at the nebula");
            GameSession.Tap(chat, "haoyouliaotian/dierhong/anniu11");
            GameSession.Tap(chat, "fanhui/fanhui");
            game.RunUntil(() => F<UI_MainChat>() == null && F<UI_Main_New>() != null);

            // Histories are kept per role and channel, for example R_type2_chatcontent.txt and
            // R_type3_chatcontent.txt for role id R.
            string history = MemTools.s_MemPath + "/" + PlayerData.Roleid + "_type";
            Assert.True(File.Exists(history + "2_chatcontent.txt") && File.Exists(history + "3_chatcontent.txt"));
            PlayerData.DelGuildChat();
            // DelGuildChat removes only the channel 2 history; channel 3's file stays.
            Assert.False(File.Exists(history + "2_chatcontent.txt"));
            Assert.True(File.Exists(history + "3_chatcontent.txt"));
            Assert.Empty(game.Errors.Skip(errs));
        }
        finally
        {
            game.Server.World["broadcasts"]["CS_Chat"] = saved;
        }
    }
}
