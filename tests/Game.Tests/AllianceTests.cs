// Alliance and rankings job: without an alliance (list, search, create) and with one (members, settings, help, gifts, war, rankings).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static GameSession;

/// <summary>
/// Tests in the "game" collection share the one GameSession given to the constructor. Each test
/// therefore undoes, in its finally block, the server replies, broadcasts and client state it
/// changed, and ends back on the main screen.
/// </summary>
[Collection("game")]
public class AllianceTests
{
    readonly GameSession game;
    /// <summary>
    /// xUnit builds a new instance for every test, so this count marks where the current test's
    /// errors begin, and each Skip(errors) check ignores errors logged before it started.
    /// </summary>
    readonly int errors;
    public AllianceTests(GameSession game) { this.game = game; errors = game.Errors.Count; }

    [Fact]
    public void WithoutAllianceListSearchCreateAndPromoteAMember()
    {
        try
        {
            var main = OpenAlliance();
            Tap(main, "anniu/shezhi/anniukuang");
            // The player starts as the alliance's leader, so the setting window's tuichu button
            // offers to disband rather than to leave.
            Tap(game.WaitUI<UI_AllianceSetting>(), "anniu/tuichu/anniu");
            var pop = game.WaitUI<UI_CommonPopup>();
            Assert.Equal("Disband the alliance?", Text(pop, "pannel/neirong"));
            Tap(pop, "pannel/anniu/an1");
            // Waiting for all three conditions makes sure the client has dropped its alliance and
            // closed the setting window before the bottom button is tapped again.
            game.RunUntil(() => PlayerData.MyAlliance.info == null && F<UI_Main_New>() != null && F<UI_AllianceSetting>() == null);

            // With no alliance, the same bottom button opens UI_AllianceRank instead of
            // UI_AllianceMain.
            Tap(F<UI_Bottom>(), "dibudaohang/anniu/lianmeng/lianmeng");
            var rank = game.WaitUI<UI_AllianceRank>();
            // The rows are built after the window appears, so the test waits for row "0" before
            // reading it.
            game.RunUntil(() => rank.transform.Find("sc1/ScrollView/0") != null);
            Assert.Equal("Comet Riders", Text(rank, "sc1/ScrollView/0/lmmc"));
            Assert.Equal("Commander: Altair", Text(rank, "sc1/ScrollView/0/zhg"));
            Assert.Equal("12/30", Text(rank, "sc1/ScrollView/0/renshu"));
            Tap(rank, "sc1/ScrollView/0");
            Tap(rank, "sc1/ScrollView/allianceBtn/allianceLbl2/labeldi");
            Tap(rank, "sc1/ScrollView/0");   // deselected before the reply comes
            // The application must still be recorded in PlayerData even though the row was
            // deselected while the request was out.
            game.RunUntil(() => PlayerData.IsApplyAllianceByID(120002));
            game.Frames(2);
            Tap(rank, "sc1/ScrollView/0");
            Assert.Equal("Applying", Text(rank, "sc1/ScrollView/allianceBtn/allianceLbl2/lvdr"));
            Assert.Empty(game.Errors.Skip(errors));
            // The search text is set on UIInput directly, and a few frames pass before the search
            // button reads it.
            rank.transform.Find("sousuokuang/inputBox").GetComponent<UIInput>().value = "Comet";
            game.Frames(6);
            Tap(rank, "sousuokuang/ssanniu");
            game.RunUntil(() => Text(rank, "sc1/ScrollView/0/allianceLbl/allianceLbl1/chb") == GameLocalData.GetAllianceLblByID(3));
            // Exactly one child is named "0", so a search result replaces the old row rather than
            // adding a second one beside it.
            Assert.Single(rank.transform.Find("sc1/ScrollView").Cast<Transform>(), t => t.name == "0");

            Tap(rank, "chuangjian/createBtn");
            var create = game.WaitUI<UI_AllianceCreate>();
            create.transform.Find("lianmmc/inputBox").GetComponent<UIInput>().value = "Orion Pact";
            game.Frames(6);
            Tap(create, "anniu/anniu");
            main = game.WaitUI<UI_AllianceMain>();
            game.Frames(5);
            Assert.Equal("Orion Pact", Text(main, "meitou/lianmmc"));
            Assert.Equal("Nova", Text(main, "leirong/tubiao/wjmc"));
            Assert.Equal("1/30", Text(main, "leirong/tubiao/renshu"));
            // A creator's post is 1, the same value the leader holds in the other tests' replies.
            Assert.Equal(1, PlayerData.MyAlliance.post);
            Assert.Equal(1, PlayerData.MyAlliance.memberList.Single().vipLv);   // the world's VIP exp 150: VIP 1

            // Registered under the CS_ProcessReq request, so answering an application also
            // delivers this join broadcast. Lyra arrives as post 4, and memberList growing to 2
            // below depends on it.
            game.Server.World["broadcasts"]["CS_ProcessReq"] = JObject.Parse(@"{ ""SC_JoinGuild_ALL_Broadcast"": { ""member"": { ""roleId"": 10005, ""name"": ""Lyra"", ""icon"": 3, ""post"": 4, ""vipLv"": 0, ""fightScore"": 3900, ""lastLogoutDate"": 0, ""x"": 61, ""y"": 44 } } }");
            Tap(main, "anniu/liebiao/anniukuang");
            var apply = game.WaitUI<UI_AllianceApplyList>();
            game.Frames(3);
            Assert.Equal("Lyra", Text(apply, "sc1/ScrollView/0/wjmchc"));
            Tap(apply, "sc1/ScrollView/0/lananniu");
            game.RunUntil(() => PlayerData.MyAlliance.memberList.Count == 2);
            Tap(apply, "di/guanbi");

            Tap(main, "anniu/chengyuan/anniukuang");
            var sv = game.WaitUI<UI_AllianceMember>().transform.Find("sc/ScrollView");
            game.Frames(5);
            Assert.Equal("Lyra", Text(Kid(sv, "1", "wanjiajuesem"), "wanjiajuesem"));
            // Row opens the button group of member row "1". Its 103 button moves Lyra from post 4
            // to post 3, which the list shows as "Elite".
            Tap(Row(sv, "1").Find("103/dib").gameObject);
            game.RunUntil(() => Text(Kid(sv, "1", "wanjiajuesem"), "zhihuig") == "Elite");
            Assert.Equal(3, PlayerData.MyAlliance.memberList.First(m => m.name == "Lyra").post);
            Assert.Empty(game.Errors.Skip(errors));
        }
        finally
        {
            // PlayerData is static, so the application made above would otherwise stay recorded
            // for the later tests.
            PlayerData.MyAlliance.applyList.Remove(120002);
            // The ?. makes this a no-op when the test stopped before the broadcast was added;
            // Parent is the JProperty holding it.
            game.Server.World["broadcasts"]["CS_ProcessReq"]?.Parent.Remove();
            // Re-reading makes the client's alliance match the server's SC_GetRoleGuildInfo reply
            // again, whatever this test did to it.
            ReadGuild();
            Home();
        }
    }

    [Fact]
    public void RightsFollowThePost()
    {
        // A deep copy, so the post edits below change only the live reply and the copy can restore
        // it in finally.
        var guild = R("SC_GetRoleGuildInfo").DeepClone();
        try
        {
            var main = OpenAlliance();
            Tap(main, "anniu/chengyuan/anniukuang");
            var sv = game.WaitUI<UI_AllianceMember>().transform.Find("sc/ScrollView");
            game.Frames(5);
            // Kids lists the numbered buttons that are visible. With the original posts, row "1"
            // shows five buttons, while row "0" shows only 0 and 106.
            Assert.Equal("0,100,103,105,106", Kids(Row(sv, "1")));
            Assert.Equal("0,106", Kids(Row(sv, "0")));
            Home();

            // Member 0 of the reply is the player, as the check below shows: after the swap the
            // player holds post 4 and member 1 holds post 1.
            R("SC_GetRoleGuildInfo")["member"][0]["post"] = 4;
            R("SC_GetRoleGuildInfo")["member"][1]["post"] = 1;
            ReadGuild();
            Assert.Equal(4, PlayerData.MyAlliance.post);
            main = OpenAlliance();
            Tap(main, "anniu/yaoqing/anniukuang");
            // At post 4 the invite button only shows the "No permission" tip and opens no invite
            // window.
            game.RunUntil(() => Hint() == "No permission");
            Assert.Null(F<UI_AllianceInvite>());
            Tap(main, "anniu/chengyuan/anniukuang");
            sv = game.WaitUI<UI_AllianceMember>().transform.Find("sc/ScrollView");
            game.Frames(5);
            Assert.Equal("Vega", Text(Kid(sv, "1", "wanjiajuesem"), "wanjiajuesem"));
            // At post 4 no row shows anything beyond button 0.
            Assert.Equal("0", Kids(Row(sv, "0")));
            Assert.Equal("0", Kids(Row(sv, "1")));
            Tap(F<UI_AllianceMember>(), "fanhui");
            main = game.WaitUI<UI_AllianceMain>();
            game.Frames(5);
            Tap(main, "anniu/shezhi/anniukuang");
            var set = game.WaitUI<UI_AllianceSetting>();
            game.Frames(5);
            Tap(set, "anniu/xiugai/anniu");
            game.RunUntil(() => Hint() == "No permission");
            // UI_FleetPopup3 is the rename window (see the test for error replies), so it must not
            // open here.
            Assert.Null(F<UI_FleetPopup3>());
            Tap(set, "anniu/tuichu/anniu");
            var pop = game.WaitUI<UI_CommonPopup>();
            // A member who is not the leader is offered to leave rather than to disband.
            Assert.Equal("Leave the alliance?", Text(pop, "pannel/neirong"));
            Tap(pop, "pannel/anniu/an1");
            game.RunUntil(() => PlayerData.MyAlliance.info == null && F<UI_Main_New>() != null && F<UI_AllianceSetting>() == null);
            Assert.Empty(game.Errors.Skip(errors));
        }
        finally
        {
            R("SC_GetRoleGuildInfo").Replace(guild);
            ReadGuild();
            Home();
        }
    }

    [Fact]
    public void JoinConditionCyclesOnCreateAdmitsToAnOpenAllianceAndIsSaved()
    {
        var guild = R("SC_GetRoleGuildInfo").DeepClone();
        try
        {
            // With status 0 the client reads no alliance, so the bottom button leads to the rank
            // list and its create button.
            R("SC_GetRoleGuildInfo")["status"] = 0;
            ReadGuild();
            Tap(F<UI_Bottom>(), "dibudaohang/anniu/lianmeng/lianmeng");
            var rank = game.WaitUI<UI_AllianceRank>();
            game.Frames(5);
            Tap(rank, "chuangjian/createBtn");
            var create = game.WaitUI<UI_AllianceCreate>();
            Func<string> cond = () => Text(create, "shenqingtiaoj/tiaojian1");
            Tap(create, "shenqingtiaoj/you");
            Assert.Equal("Closed", cond());
            // After "you" shows "Closed", each "zuo" tap steps the condition through ids 1, 2, 3
            // and 4 and then wraps back to 1.
            foreach (var id in new[] { 1, 2, 3, 4, 1 })
            {
                Tap(create, "shenqingtiaoj/zuo");
                Assert.Equal(GameLocalData.GetAppCondition(id), cond());
            }
            Tap(create, "beijingg/guanbi");
            game.Frames(3);
            Assert.Null(F<UI_AllianceCreate>());

            // A copy of another alliance's reply with addType 1. Its member list is its first
            // member plus the player, Nova (roleId 10001), at post 4.
            var open = (JObject)R("SC_GetOtherGuildInfo").DeepClone();
            open["info"]["addType"] = 1;
            open["member"] = new JArray(open["member"][0], JObject.Parse(@"{ ""roleId"": 10001, ""name"": ""Nova"", ""icon"": 1, ""post"": 4, ""vipLv"": 1, ""fightScore"": 12500, ""lastLogoutDate"": 0, ""x"": 50, ""y"": 50 }"));
            // Applying to that alliance is answered with a single-player join broadcast, so the
            // client enters it at once instead of waiting on an application.
            game.Server.World["broadcasts"]["CS_ApplyJoinGuild"] = new JObject(new JProperty("SC_JoinGuild_SINGLE_Broadcast", new JObject(new JProperty("guildInfo", open["info"]), new JProperty("member", open["member"]))));
            Tap(rank, "sc1/ScrollView/0");
            Tap(rank, "sc1/ScrollView/allianceBtn/allianceLbl2/labeldi");
            game.RunUntil(() => F<UI_AllianceMain>() != null);
            game.Frames(5);
            Assert.Equal("Comet Riders", Text(F<UI_AllianceMain>(), "meitou/lianmmc"));
            Assert.Equal(4, PlayerData.MyAlliance.post);
            Home();

            // A copy is passed, keeping guild itself for the restore in the finally block.
            R("SC_GetRoleGuildInfo").Replace(guild.DeepClone());
            ReadGuild();
            Tap(OpenAlliance(), "anniu/shezhi/anniukuang");
            Tap(game.WaitUI<UI_AllianceSetting>(), "anniu/tiaojian/anniu");
            var change = game.WaitUI<UI_AllianceSetChange1>();
            // With the reply restored, the change window first marks condition 1. Tapping
            // condition 3 moves the mark, and saving stores addtype 3.
            Assert.True(change.transform.Find("neirong/wenzi/tiaojian1/gouzi").gameObject.activeSelf);
            Tap(change, "neirong/wenzi/tiaojian3/yuan");
            Assert.True(change.transform.Find("neirong/wenzi/tiaojian3/gouzi").gameObject.activeSelf);
            Assert.False(change.transform.Find("neirong/wenzi/tiaojian1/gouzi").gameObject.activeSelf);
            Tap(change, "neirong/anniu/anniu");
            game.RunUntil(() => F<UI_AllianceSetChange1>() == null);
            Assert.Equal(3, PlayerData.MyAlliance.info.addtype);
            Assert.Empty(game.Errors.Skip(errors));
        }
        finally
        {
            // Removed only if present, as with the CS_ProcessReq broadcast in the first test.
            game.Server.World["broadcasts"]["CS_ApplyJoinGuild"]?.Parent.Remove();
            R("SC_GetRoleGuildInfo").Replace(guild);
            ReadGuild();
            Home();
        }
    }

    [Fact]
    public void ErrorRepliesLeavePostAndNameAlone()
    {
        // These hold the live reply tokens (or null when absent) so that Put can put them back or
        // remove them afterwards.
        var post = R("SC_Post");
        var setting = R("SC_ChangeSetting");
        var changed = game.Server.World["broadcasts"]["CS_Post"];
        try
        {
            // Without the CS_Post broadcast, the error reply is the only answer the promotion
            // gets.
            changed.Parent.Remove();
            game.Server.World["replies"]["SC_Post"] = JObject.Parse(@"{ ""errorCode"": 2 }");
            game.Server.World["replies"]["SC_ChangeSetting"] = JObject.Parse(@"{ ""errorCode"": 13 }");
            var main = OpenAlliance();
            Tap(main, "anniu/chengyuan/anniukuang");
            var sv = game.WaitUI<UI_AllianceMember>().transform.Find("sc/ScrollView");
            game.Frames(5);
            Tap(Row(sv, "1").Find("103/dib").gameObject);
            game.RunUntil(() => Hint() == GameLocalData.GetErrDes(2));
            // The error leaves member 1 at post 4 both in PlayerData and in the label.
            Assert.Equal(4, PlayerData.MyAlliance.memberList[1].post);
            Assert.Equal("Member", Text(Kid(sv, "1", "wanjiajuesem"), "zhihuig"));
            Tap(F<UI_AllianceMember>(), "fanhui");
            Tap(game.WaitUI<UI_AllianceMain>(), "anniu/shezhi/anniukuang");
            Tap(game.WaitUI<UI_AllianceSetting>(), "anniu/xiugai/anniu");
            var popup = game.WaitUI<UI_FleetPopup3>();
            popup.transform.Find("mingzi/inputBox").GetComponent<UIInput>().value = "Star Union";
            game.Frames(6);
            Tap(popup, "anniu");
            game.RunUntil(() => Hint() == GameLocalData.GetErrDes(13));
            Assert.Equal("Star League", PlayerData.MyAlliance.info.name);
            // A failed rename keeps the window open and the old name "Star League".
            Assert.NotNull(F<UI_FleetPopup3>());
            Tap(popup, "guanbi");
            Assert.Empty(game.Errors.Skip(errors));
        }
        finally
        {
            game.Server.World["broadcasts"]["CS_Post"] = changed;
            // If a reply was absent when saved, Put removes the key instead of storing null.
            Put("SC_Post", post);
            Put("SC_ChangeSetting", setting);
            Home();
        }
    }

    [Fact]
    public void RankingOpensAnotherAllianceAndComesBackAfterScrolling()
    {
        try
        {
            Tap(OpenAlliance(), "anniu/paihang/anniukuang");
            var rs = game.WaitUI<UI_Rank2>().transform.Find("di/sc/ScrollView");
            game.Frames(5);
            var row = Kid(rs, "0", "czanniu");
            Assert.Equal("Comet Riders", Text(row, "neirong/wanjiamingc"));
            Assert.Equal("Commander:Altair", Text(row, "neirong/lmmc"));
            // Only the first-ranked row has its diyi mark active.
            Assert.True(row.Find("neirong/diyi").gameObject.activeSelf);
            Assert.Equal("Star League", Text(Kid(rs, "1", "czanniu"), "neirong/wanjiamingc"));
            game.Server.World["replies"]["SC_GetGroupId"] = new JObject { ["groupId"] = "@roleId" };   // the chat group of the role asked for
            Tap(row.gameObject);
            Tap(row.Find("czanniu/g1/anniu").gameObject);   // chat with the alliance's leader
            Assert.Equal(10006, game.WaitUI<UI_MailChat>().GetCurGroupId());
            game.Frames(5);
            Tap(F<UI_MailChat>(), "fanhui/fanhui");
            // The rank window may be rebuilt after the chat closes, so rs is looked up again on
            // each check, and row is taken from the new tree.
            game.RunUntil(() => F<UI_MailChat>() == null && F<UI_Rank2>() != null && Kid(rs = F<UI_Rank2>().transform.Find("di/sc/ScrollView"), "0", "czanniu") != null);
            row = Kid(rs, "0", "czanniu");
            Tap(row.gameObject);
            Assert.True(row.Find("czanniu").gameObject.activeSelf);
            Tap(row.Find("czanniu/g2/anniu").gameObject);
            var other = game.WaitUI<UI_AllianceOtherInfo>();
            game.Frames(5);
            Assert.Equal("Comet Riders", Text(other, "shang/lmmc"));
            Assert.Equal("Leader", Text(other, "sc1/ScrollView/0/zhihuiguan11"));
            Tap(other, "sc1/ScrollView/0");
            // A scroll offset of 12.5 is set here, and after the mail chat round trip the re-found
            // window must still show it.
            other.transform.Find("sc1/ScrollView").localPosition = new Vector3(0, 12.5f, 0);
            Tap(other, "sc1/ScrollView/btnGroup/youjian/anniu1");
            game.WaitUI<UI_MailChat>();
            game.Frames(5);
            Tap(F<UI_MailChat>(), "fanhui/fanhui");
            game.RunUntil(() => F<UI_AllianceOtherInfo>() != null && F<UI_MailChat>() == null);
            other = F<UI_AllianceOtherInfo>();
            Assert.Equal(12.5f, other.transform.Find("sc1/ScrollView").localPosition.y);
            Tap(other, "anniu/gp1/anniu2");
            var pop = game.WaitUI<UI_CommonPopup>();
            // Applying from here shows the localized applyAllianceerr2 text, formatted with 1.
            Assert.Equal(string.Format(GameLocalData.GetLocalText("applyAllianceerr2"), 1), Text(pop, "pannel/neirong"));
            game.Frames(2);
            // The back key closes the popup without tapping any of its buttons.
            UIFactory.BackKeyCallback();
            game.Frames(2);
            Assert.Null(F<UI_CommonPopup>());
            Assert.Empty(game.Errors.Skip(errors));
        }
        finally
        {
            // Removes the SC_GetGroupId reply added by this test.
            Put("SC_GetGroupId", null);
            Home();
        }
    }

    [Fact]
    public void HelpWarAndGiftsShowWhatTheServerSends()
    {
        var help = R("SC_GetGuildHelp_List").DeepClone();
        var lines = R("SC_GetLineList").DeepClone();
        var gifts = R("SC_GetGuildGiftInfo").DeepClone();
        var lineInfo = R("SC_GetLineInfo").DeepClone();
        try
        {
            // A time later than ServerData.SystemTime, used as the line's time and as each gift's
            // endTime.
            long t = ServerData.SystemTime + 600000;
            // Three help entries: one from roleId 10002 and two from the player, 10001, on island
            // 20001 at lv 1 and lv 2. Only the 10002 entry counts toward the main window's "1".
            R("SC_GetGuildHelp_List")["list"] = JArray.Parse(@"[ { ""id"": 9, ""islandId"": 20602, ""type"": 2, ""roleId"": 10002, ""lv"": 1, ""curCount"": 1, ""maxCount"": 5 }, { ""id"": 14, ""islandId"": 20001, ""type"": 2, ""roleId"": 10001, ""lv"": 1, ""curCount"": 2, ""maxCount"": 5 }, { ""id"": 9, ""islandId"": 20001, ""type"": 2, ""roleId"": 10001, ""lv"": 2, ""curCount"": 3, ""maxCount"": 5 } ]");
            R("SC_GetLineList")["info"] = JArray.Parse(@"[ { ""departX"": 150, ""departY"": 40, ""arriveX"": 50, ""arriveY"": 50, ""time"": " + t + @", ""teamId"": 70777, ""seconds"": 1800, ""action"": 3, ""islandId"": 20601, ""count"": 40, ""atkerId"": 10006, ""definerId"": 10001, ""chuzhengType"": 1, ""jijieType"": 0 } ]");
            R("SC_GetLineInfo")["info"] = JArray.Parse(@"[ { ""teamId"": 70777, ""atkerName"": ""Altair"", ""atkerGuildName"": ""Comet Riders"", ""atkerIcon"": 4, ""definerName"": ""Nova"", ""definerGuildName"": ""Star League"", ""definerIcon"": 1, ""creatureId"": 1 } ]");
            R("SC_GetGuildGiftInfo")["info"] = JArray.Parse(@"[ { ""itemId"": 550001, ""rewardItemId"": 530001, ""status"": 1, ""endTime"": " + t + @" }, { ""itemId"": 550001, ""rewardItemId"": 530002, ""status"": 1, ""endTime"": " + t + @" } ]");
            // The edited replies only reach the client once these requests are made again.
            ReadHelpLinesGifts();
            var main = OpenAlliance();
            Assert.Equal("1", Text(main, "anniu/bangzhu/shuliangg"));
            Assert.Equal("1", Text(main, "anniu/zhanzheng/shuliangg"));
            Assert.Equal("2", Text(main, "anniu/liwu/shuliangg"));

            Tap(main, "anniu/bangzhu/anniukuang");
            var hui = game.WaitUI<UI_AllianceHelp>();
            game.Frames(5);
            // The 10002 entry is the only active row (1/5). The player's two entries fill the
            // gerenxinxi bars as "Help2/5" and "Help3/5".
            var hrow = hui.transform.Find("jingbao/sc1/ScrollView").Cast<Transform>().Single(c => c.gameObject.activeSelf);
            Assert.Equal("Vega", Text(hrow, "wjxx"));
            Assert.Equal("1/5", Text(hrow, "jindu1/xingjunsj"));
            Assert.Equal("Help2/5", Text(hui, "gerenxinxi/jindu22/jd"));
            Assert.Equal("Help3/5", Text(hui, "gerenxinxi/jindu11/jd"));
            Assert.True(hui.transform.Find("gerenxinxi/jindu11").gameObject.activeSelf);
            Assert.False(hui.transform.Find("gerenxinxi/jindu33").gameObject.activeSelf);
            Tap(hrow.Find("bzan/an").gameObject);
            // Helping removes that entry, leaving the player's two, so no help is left to give.
            game.RunUntil(() => UI_AllianceHelp.s_GuildAllHelpList.Count == 2);
            Assert.Equal(0, UI_AllianceHelp.GetneedHelpNum());
            Tap(hui, "jingbao/fanhui");

            Tap(game.WaitUI<UI_AllianceMain>(), "anniu/zhanzheng/anniukuang");
            var war = game.WaitUI<UI_AllianceWar>();
            game.Frames(3);
            Assert.True(war.transform.Find("wuzhanzheng").gameObject.activeSelf);
            Tap(war, "bgroup2/feixuanzhong");
            game.RunUntil(() => Text(war, "sc/ScrollView/0/gongji1") == "(Comet Riders) Altair");
            Assert.Equal("(Star League) Nova", Text(war, "sc/ScrollView/0/fyu1"));
            // The coordinates are the line's departX and departY, 150 and 40.
            Assert.Equal("150, 40", Text(war, "sc/ScrollView/0/jgtou/zuobiao"));
            Assert.False(war.transform.Find("wuzhanzheng").gameObject.activeSelf);
            Tap(war, "fanhui");

            Tap(F<UI_AllianceMain>(), "anniu/liwu/anniukuang");
            var gui = game.WaitUI<UI_AllianceGifts>();
            game.Frames(3);
            Assert.Equal("Supply Box", Text(gui, "jingbao/sc1/ScrollView/0/wjxx"));
            Assert.Equal("Ore Packx1", Text(gui, "jingbao/sc1/ScrollView/0/jiangli/neirong1"));
            Tap(gui, "jingbao/sc1/ScrollView/0/kaiqian/an");
            // Opening the first gift sets its status to 2 and shows a reward window. The test
            // waits for that window to close before tapping on.
            game.RunUntil(() => PlayerData.GuildGifts[0].status == 2 && F<UI_Reward>() != null);
            game.RunUntil(() => F<UI_Reward>() == null);
            Tap(gui, "jingbao/sc1/ScrollView/0/qingchuan/an1");
            // Clearing the opened gift leaves only the one with reward 530002, and clearall then
            // empties the list.
            game.RunUntil(() => PlayerData.GuildGifts.Count == 1);
            Assert.Equal(530002, PlayerData.GuildGifts[0].rewardid);
            Tap(gui, "jingbao/clearall/an11");
            game.RunUntil(() => PlayerData.GuildGifts.Count == 0);
            Assert.Empty(game.Errors.Skip(errors));
        }
        finally
        {
            R("SC_GetGuildHelp_List").Replace(help);
            R("SC_GetLineList").Replace(lines);
            R("SC_GetGuildGiftInfo").Replace(gifts);
            R("SC_GetLineInfo").Replace(lineInfo);
            ReadHelpLinesGifts();
            Home();
        }
    }

    /// <summary>
    /// Returns the server world's reply token for name, or null when there is none. Editing it
    /// changes what the server sends next.
    /// </summary>
    JToken R(string name) => game.Server.World["replies"][name];
    /// <summary>
    /// Removing works through the JProperty that holds the reply, so it needs the reply to exist.
    /// </summary>
    void Put(string name, JToken value) { if (value == null) R(name).Parent.Remove(); else game.Server.World["replies"][name] = value; }
    static T F<T>() where T : MonoBehaviour => UIFactory.FindUI<T>();
    static void Tap(GameObject go) => GameSession.Tap(go);
    static void Tap(MonoBehaviour ui, string path) => GameSession.Tap(ui, path);
    /// <summary>
    /// The tip text, or null while no tip window is found.
    /// </summary>
    static string Hint() => F<UI_Tips>() == null ? null : Text(F<UI_Tips>(), "tishi/tishiyu");
    /// <summary>
    /// Joins the names of active children whose names parse as integers, for example "0,106".
    /// Inactive and non-numeric children are skipped.
    /// </summary>
    static string Kids(Transform t) => string.Join(",", t.Cast<Transform>().Where(c => c.gameObject.activeSelf && int.TryParse(c.name, out _)).Select(c => c.name));

    /// <summary>
    /// Member rows and their button groups can share a numeric name, so a child only matches if it
    /// is active and has a direct child named having, such as wanjiajuesem for the row or wanjia
    /// for the group.
    /// </summary>
    static Transform Kid(Transform t, string name, string having) =>
        t.Cast<Transform>().FirstOrDefault(c => c.name == name && c.gameObject.activeSelf && c.Cast<Transform>().Any(g => g.name == having));

    // Taps a member row until its button group is open (a second tap on the open row closes it) and returns the group.
    Transform Row(Transform sv, string i)
    {
        // Checks before each tap, so a group that is already open costs no tap. If two taps do not
        // open it, the result is null.
        for (int n = 0; n < 2 && Kid(sv, i, "wanjia") == null; n++) { Tap(Kid(sv, i, "wanjiajuesem").gameObject); game.Frames(2); }
        return Kid(sv, i, "wanjia");
    }

    UI_AllianceMain OpenAlliance()
    {
        Tap(F<UI_Bottom>(), "dibudaohang/anniu/lianmeng/lianmeng");
        // The few frames after the window appears let it fill in its contents before the caller
        // reads or taps them.
        var main = game.WaitUI<UI_AllianceMain>();
        game.Frames(5);
        return main;
    }

    /// <summary>
    /// Runs a client request coroutine on CoroutineHost and pumps the game until it ends, so the
    /// client state it writes is ready when this returns.
    /// </summary>
    void Until(System.Collections.IEnumerator request)
    {
        bool done = false;
        CoroutineHost.GetCoroutineHost().StartCoroutine(Wrap(request, () => done = true));
        game.RunUntil(() => done);
    }

    /// <summary>
    /// yield return on the request makes the coroutine wait for the request to finish before
    /// calling done.
    /// </summary>
    static System.Collections.IEnumerator Wrap(System.Collections.IEnumerator request, Action done) { yield return request; done(); }

    // The client re-reads its alliance and the alliance chat's last line, as at start.
    void ReadGuild()
    {
        Until(NetCmd.GetRoleGuildInfo(() => { }));
        // The chat line is requested only when the re-read left the client in an alliance.
        if (PlayerData.MyAlliance.info != null) Until(NetCmd.GetPubContact(2, () => { }));
    }

    void ReadHelpLinesGifts()
    {
        // Each request finishes before the next starts.
        Until(NetCmd.GetGuildHelpList());
        Until(NetCmd.GetLineLst(PlayerData.InitLineList));
        Until(NetCmd.GetGuildGift());
    }

    void Home()
    {
        Tap(F<UI_Bottom>(), "dibudaohang/anniu/zhudao/zhudao");
        // Waits until the main screen is back and the alliance, rank and member windows are gone,
        // so the next test starts from the same screen.
        game.RunUntil(() => F<UI_Main_New>() != null && F<UI_AllianceMain>() == null && F<UI_AllianceRank>() == null && F<UI_AllianceMember>() == null);
        game.Frames(5);
    }
}
