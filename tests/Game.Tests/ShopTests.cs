// Shops, recharge, VIP, gifts and month card: buying, count bounds, black-market refreshes, unpaid billing and what only the server's broadcasts grant.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static GameSession;

[Collection("game")]
public class ShopTests
{
    readonly GameSession game;
    /// <summary>
    /// Holds how many errors game.Errors had when this instance was built, so the Skip(errors)
    /// checks see only errors raised during the current test. xunit builds a new instance for each
    /// test, so this count is taken again for each one.
    /// </summary>
    readonly int errors;
    /// <summary>
    /// The "game" collection runs these tests one after another against one shared GameSession.
    /// Tests that change player data put it back in finally blocks, so the next test starts from
    /// diamonds 500, VIP exp 150 and no month card.
    /// </summary>
    public ShopTests(GameSession game) { this.game = game; errors = game.Errors.Count; }

    /// <summary>
    /// Each access calls FindUI again and nothing is cached, so a screen that was closed and
    /// rebuilt is found fresh.
    /// </summary>
    static UI_Main_New Main => UIFactory.FindUI<UI_Main_New>();
    static UI_Bottom Bottom => UIFactory.FindUI<UI_Bottom>();
    /// <summary>
    /// Reads activeSelf, not activeInHierarchy, so a child under an inactive parent still counts as
    /// active. A path that Find can't resolve throws here instead of returning false.
    /// </summary>
    static bool Active(MonoBehaviour ui, string path) => ui.transform.Find(path).gameObject.activeSelf;

    static string Hints()
    {
        // Joins, with "|", the tishiyu label texts of every UI Root child whose name starts with
        // "tishi". A wait can then use Contains to match one hint among several shown together,
        // and the result is empty when none is up.
        var root = GameObject.Find("UI Root").transform;
        return string.Join("|", Enumerable.Range(0, root.childCount).Select(root.GetChild).Where(t => t.name.StartsWith("tishi"))
            .Select(t => t.Find("tishiyu").GetComponent<UILabel>().text));
    }

    T Open<T>(MonoBehaviour ui, string path) where T : MonoBehaviour
    {
        // Taps the control at path and returns whatever game.WaitUI gives back for T, so the
        // caller gets the screen that the tap opens.
        GameSession.Tap(ui, path);
        return game.WaitUI<T>();
    }

    void Home<T>() where T : MonoBehaviour
    {
        // Taps the bottom-bar button, then runs frames until tab 0 is current, screen T is gone
        // and the scene camera is active. After that it asserts that no new errors were logged.
        // Every test ends here so the next one starts on the main screen.
        GameSession.Tap(Bottom, "dibudaohang/anniu/zhudao/zhudao");
        game.RunUntil(() => Bottom.GetCurType() == 0 && UIFactory.FindUI<T>() == null && UIFactory.GetSceneCamera().gameObject.activeSelf);
        Assert.Empty(game.Errors.Skip(errors));
    }

    UI_Shop_New OpenShop()
    {
        // Bottom.Init(12) brings up UI_Shop_New. The wait for more than four rows makes sure row 0
        // is built before tests read it.
        Bottom.Init(12);
        var shop = game.WaitUI<UI_Shop_New>();
        game.RunUntil(() => shop.transform.Find("shop/sc/ScrollView").childCount > 4);
        return shop;
    }

    // Plays what a paid purchase brings: the billing stand-in says paid and the server sends the given broadcasts after the pay request.
    void Paid(string request, string broadcasts, Action body)
    {
        // The cast throws if the world's "broadcasts" value is not a JObject. Setting the entry
        // overwrites any broadcasts already registered under the same request name.
        var all = (JObject)game.Server.World["broadcasts"];
        all[request] = JObject.Parse(broadcasts);
        PlatformSdk.TestPayResult = true;
        // The finally block clears the paid flag and the registered broadcasts even when body
        // throws, so a failed test can't make later purchases come out paid.
        try { body(); } finally { PlatformSdk.TestPayResult = false; all.Remove(request); }
    }

    void Hold(UI_Shop2Popup pop, string button, int frames)
    {
        var go = pop.transform.Find(button).gameObject;
        // Sends a press, keeps it for the given number of frames, releases, then lets 6 frames
        // pass before texts are read. A longer hold moves the count further: 40 frames of plus
        // reach the cap of 3, while 3 frames take it from 0 to 1.
        UIEventListener.Get(go).onPress(go, true);
        game.Frames(frames);
        UIEventListener.Get(go).onPress(go, false);
        game.Frames(6);
    }

    [Fact]
    public void ShopBuyIsAcceptedAndRechargeEndsUnpaidWithNothingGranted()
    {
        var shop = OpenShop();
        Assert.Equal("Goods 14", Text(shop, "shop/sc/ScrollView/0/daoju1"));
        Assert.Equal("20", Text(shop, "shop/sc/ScrollView/0/zuanshi"));
        // The popup opens at count 1 with a total of 20, the same name and price as the row.
        var pop = Open<UI_Shop2Popup>(shop, "shop/sc/ScrollView/0/aniu");
        game.Frames(6);
        Assert.Equal("Goods 14", Text(pop, "tan/biaoti"));
        Assert.Equal("1", Text(pop, "tan/pan/tiao/num"));
        Assert.Equal("20", Text(pop, "tan/pan/zuanshiCnt"));
        // A successful buy shows the "Bought" hint and closes the popup.
        GameSession.Tap(pop, "tan/pan/anniu");
        game.RunUntil(() => Hints().Contains("Bought"));
        Assert.Null(UIFactory.FindUI<UI_Shop2Popup>());

        var rc = Open<UI_Recharge>(shop, "shop/shoptoubu/zuanshi/jia-anniu");
        game.RunUntil(() => UIFactory.FindUI<UI_Shop_New>() == null);
        // These are the start values the other tests restore: VIP exp 150 of 500.
        Assert.Equal("150/500", Text(rc, "toubu/jindutiao/daojishi"));
        Assert.Equal("VIP2", Text(rc, "toubu/vipjiba"));
        Assert.Equal("¥30", Text(rc, "tequan2/ScrollView/3/jiage"));
        var log = new List<string>();
        // Both the handler and the wait condition lock the list, so a message added while the
        // condition reads it can't corrupt it. The handler is removed in finally so it does not
        // outlive the test.
        Action<string, string> onLog = (type, message) => { lock (log) log.Add(message); };
        EngineHost.LogMessageReceived += onLog;
        try
        {
            // Row 3 is the ¥30 entry. With TestPayResult still false, the pay attempt logs
            // "WechatPay paid: False".
            GameSession.Tap(Open<UI_RechargePopup>(rc, "tequan2/ScrollView/3"), "tankuang/weixin/lmzdlan");
            game.RunUntil(() => { lock (log) return log.Contains("WechatPay paid: False"); });
        }
        finally { EngineHost.LogMessageReceived -= onLog; }
        game.Frames(10);
        // An unpaid result closes the pay popup and grants nothing: diamonds, VIP exp and the
        // first-recharge flag keep their start values 500, 150 and 0.
        Assert.Null(UIFactory.FindUI<UI_RechargePopup>());
        Assert.Equal(500, PlayerData.RoleInfo.diamond);
        Assert.Equal(150, PlayerData.VipInfo.exp);
        Assert.Equal(0, PlayerData.RoleInfo.firstRechargeReward);
        Home<UI_Recharge>();
    }

    [Fact]
    public void EveryShopPageAndTabListsItsGoodsAndSecretGoodsSellOnce()
    {
        var shop = OpenShop();
        // Each string is a page name followed by the expected first-row name for tabs 1 to 4.
        // After Split, p[t] is the expectation for tab t.
        foreach (var page in new[] { "shop|Goods 14|Goods 1|Goods 4|Goods 24", "AllianceShop|Alliance goods 1|Alliance goods 5|Alliance goods 6|Alliance goods 7" })
        {
            var p = page.Split('|');
            // The shop opens on the "shop" page, so only the alliance page needs a tap to switch.
            if (p[0] == "AllianceShop")
            {
                GameSession.Tap(shop, "qieye/AllianceShopan/yeqian2");
                game.RunUntil(() => Active(shop, "AllianceShop") && !Active(shop, "shop"));
            }
            for (int t = 1; t <= 4; t++)
            {
                // Tapping a tab's xtabhui hides that sprite and shows its xtabliang, which the
                // next two asserts check for each tab.
                GameSession.Tap(shop, p[0] + "/xbiaoqian/biaoqian" + t + "/xtabhui");
                game.Frames(2);
                Assert.Equal(p[t], Text(shop, p[0] + "/sc/ScrollView/0/daoju1"));
                Assert.True(Active(shop, p[0] + "/xbiaoqian/biaoqian" + t + "/xtabliang"));
                Assert.False(Active(shop, p[0] + "/xbiaoqian/biaoqian" + t + "/xtabhui"));
            }
        }
        GameSession.Tap(shop, "AllianceShop/sc/ScrollView/0");   // Alliance goods 7 holds one item
        var tips = game.WaitUI<UI_ItemTips>();
        Assert.Equal("1", Text(tips, "tan/shuliang"));
        GameSession.Tap(tips, "tan/guanbi");

        GameSession.Tap(shop, "qieye/SecretShopan/yeqian2");
        game.RunUntil(() => Active(shop, "SecretShop") && !Active(shop, "AllianceShop"));
        // Name and price come from the first entry of SSItemInfo, so the check holds whatever the
        // secret shop contains.
        var item = PlayerData.SSItemInfo[0];
        Assert.Equal(GameLocalData.GetSecretShopItemName(item.id), Text(shop, "SecretShop/sc/ScrollView/0/mingzi"));
        Assert.Equal(item.moneyValue.ToString(), Text(shop, "SecretShop/sc/ScrollView/0/zuan/zuans"));
        try
        {
            GameSession.Tap(shop, "SecretShop/sc/ScrollView/0/zuan/aniu");
            // The buy goes through a confirmation popup. After confirming, the row shows yigoumai
            // instead of its price and the item's count becomes 0. The finally block sets it back
            // to 1 for later tests.
            GameSession.Tap(game.WaitUI<UI_CommonPopup>(), "pannel/anniu/an1");
            game.RunUntil(() => Active(shop, "SecretShop/sc/ScrollView/0/yigoumai") && !Active(shop, "SecretShop/sc/ScrollView/0/zuan"));
            Assert.Equal(0, item.count);
        }
        finally { item.count = 1; }
        Home<UI_Shop_New>();
    }

    [Fact]
    public void BuyCountStaysWithinWhatTheCoinsPayFor()
    {
        var shop = OpenShop();
        try
        {
            // 19 is one diamond short of the first row's price of 20. Tapping buy then shows "Not
            // enough Diamonds" and opens no popup.
            PlayerData.RoleInfo.diamond = 19;
            GameSession.Tap(shop, "shop/sc/ScrollView/0/aniu");
            game.RunUntil(() => Hints().Contains("Not enough Diamonds"));
            game.Frames(5);
            Assert.Null(UIFactory.FindUI<UI_Shop2Popup>());
        }
        finally { PlayerData.RoleInfo.diamond = 500; }

        GameSession.Tap(shop, "qieye/AllianceShopan/yeqian2");
        game.RunUntil(() => Active(shop, "AllianceShop") && shop.transform.Find("AllianceShop/sc/ScrollView").childCount > 4);
        // The alliance currency starts at 340. The next checks show a price of 100 each (300 / 3).
        Assert.Equal("340", Text(shop, "AllianceShop/AllianceShoptoubu/lmb/neir1ong1"));
        var pop = Open<UI_Shop2Popup>(shop, "AllianceShop/sc/ScrollView/0/aniu");
        // The count stops at 3 because 3 × 100 = 300 fits in 340, while 4 × 100 = 400 does not.
        Hold(pop, "tan/pan/tiao/jia", 40);
        Assert.Equal("3", Text(pop, "tan/pan/tiao/num"));
        Assert.Equal("300", Text(pop, "tan/pan/zuanshiCnt"));
        // Minus stops at 0. Buying at count 0 does nothing, so the popup is still open 10 frames
        // later.
        Hold(pop, "tan/pan/tiao/jian", 40);
        Assert.Equal("0", Text(pop, "tan/pan/tiao/num"));
        GameSession.Tap(pop, "tan/pan/anniu");
        game.Frames(10);
        Assert.NotNull(UIFactory.FindUI<UI_Shop2Popup>());

        var input = pop.transform.Find("tan/pan/tiao/num1").GetComponent<UIInput>();
        // Typed values are clamped and written back to the input: 99 becomes the affordable
        // maximum of 3, and -4 becomes 0.
        input.value = "99";
        game.Frames(2);
        Assert.Equal("3", Text(pop, "tan/pan/tiao/num"));
        Assert.Equal("3", input.value);
        input.value = "-4";
        game.Frames(2);
        Assert.Equal("0", Text(pop, "tan/pan/tiao/num"));
        // An empty input must not log errors. Plus from it gives 1.
        input.value = "";
        Hold(pop, "tan/pan/tiao/jia", 3);
        Assert.Empty(game.Errors.Skip(errors));
        Assert.Equal("1", Text(pop, "tan/pan/tiao/num"));

        var bar = pop.transform.Find("tan/pan/tiao/jin1");
        var point = pop.transform.Find("tan/pan/tiao/point").gameObject;
        // With the bar 300 wide, the pointer is placed 150 along it, halfway, in world space by
        // transforming the bar-local offset through its parent. That drag gives 2. The same spot
        // with a negative delta gives 1, so the drag direction matters as well as the position.
        bar.GetComponent<UISprite>().width = 300;
        UICamera.lastWorldPosition = bar.parent.TransformPoint(bar.localPosition + new Vector3(150, 0, 0));
        UIEventListener.Get(point).onDrag(point, new Vector2(5, 0));
        game.Frames(6);
        Assert.Equal("2", Text(pop, "tan/pan/tiao/num"));
        UIEventListener.Get(point).onDrag(point, new Vector2(-5, 0));
        game.Frames(6);
        Assert.Equal("1", Text(pop, "tan/pan/tiao/num"));
        // A point 900 along lies past the bar's end and clamps to the maximum of 3.
        UICamera.lastWorldPosition = bar.parent.TransformPoint(bar.localPosition + new Vector3(900, 0, 0));
        UIEventListener.Get(point).onDrag(point, new Vector2(5, 0));
        game.Frames(6);
        Assert.Equal("3", Text(pop, "tan/pan/tiao/num"));

        GameSession.Tap(pop, "tan/pan/anniu");
        game.RunUntil(() => Hints().Contains("Bought"));
        Home<UI_Shop_New>();
    }

    [Fact]
    public void BlackMarketRefreshCostRisesPerRefreshAndStopsAfterFour()
    {
        // Keeps a copy of the entries because a refresh replaces them. The finally block restores
        // them, then calls DataHasChanged so the screens redraw.
        var items = PlayerData.SSItemInfo.ToList();
        PlayerData.SSRefreshTimes = 0;
        try
        {
            var ss = Open<UI_SecretShop>(Main, "daoyu/heishi/heishi");
            game.RunUntil(() => ss.transform.Find("sc1/ScrollView").childCount > 5);
            // The refresh cost depends on SSRefreshTimes: 10 at 0, 20 at 1, 50 at 2 and 100 at 3.
            // There are no refreshes at 4.
            Assert.Equal("10", Text(ss, "shuju/shuaxinshij/an/zuanshi"));
            Assert.Equal("Refreshes used: 0", Text(ss, "shuju/shuaxinshij/tishi"));

            GameSession.Tap(ss, "shuju/shuaxinshij/an/di1");
            game.RunUntil(() => PlayerData.SSRefreshTimes == 1 && Text(ss, "shuju/shuaxinshij/an/zuanshi") == "20");
            // The server's refresh answer lists items with ids 2, 3 and 6.
            Assert.Equal(new[] { 2, 3, 6 }, PlayerData.SSItemInfo.Select(i => i.id));
            game.RunUntil(() => ss.transform.Find("sc1/ScrollView").childCount > 5);
            Assert.Equal(GameLocalData.GetSecretShopItemName(2), Text(ss, "sc1/ScrollView/0/mingzi"));
            GameSession.Tap(ss, "sc1/ScrollView/0/anniu11");
            // A bought row shows shouqing and hides its buy button.
            game.RunUntil(() => Active(ss, "sc1/ScrollView/0/shouqing") && !Active(ss, "sc1/ScrollView/0/anniu11"));
            Assert.Equal(0, PlayerData.SSItemInfo[0].count);

            // Setting the count directly and calling DataHasChanged redraws the screen without a
            // server round trip.
            PlayerData.SSRefreshTimes = 3;
            PlayerData.DataHasChanged();
            game.RunUntil(() => Text(ss, "shuju/shuaxinshij/an/zuanshi") == "100");
            GameSession.Tap(ss, "shuju/shuaxinshij/an/di1");
            // The fourth refresh reaches the limit. The label replaces the price, and another tap
            // only shows a hint while the count stays at 4.
            game.RunUntil(() => PlayerData.SSRefreshTimes == 4 && Active(ss, "shuju/shuaxinshij/an/shuaxin2"));
            Assert.Equal("No refreshes left", Text(ss, "shuju/shuaxinshij/an/shuaxin2"));
            Assert.False(Active(ss, "shuju/shuaxinshij/an/zuanshi"));
            GameSession.Tap(ss, "shuju/shuaxinshij/an/di1");
            game.RunUntil(() => Hints().Contains("No refreshes left"));
            game.Frames(10);
            Assert.Equal(4, PlayerData.SSRefreshTimes);

            PlayerData.SSRefreshTimes = 2;
            // At 2 refreshes the cost is 50, and 49 diamonds is one short, so the refresh is
            // refused and the count stays 2.
            PlayerData.RoleInfo.diamond = 49;
            PlayerData.DataHasChanged();
            game.RunUntil(() => Text(ss, "shuju/shuaxinshij/an/zuanshi") == "50" && Text(ss, "ding/zuanshi/neir1ong1") == "49");
            GameSession.Tap(ss, "shuju/shuaxinshij/an/di1");
            game.RunUntil(() => Hints().Contains("Not enough Diamonds"));
            game.Frames(10);
            Assert.Equal(2, PlayerData.SSRefreshTimes);
        }
        finally
        {
            PlayerData.RoleInfo.diamond = 500;
            PlayerData.SSRefreshTimes = 0;
            PlayerData.SSItemInfo.Clear();
            PlayerData.SSItemInfo.AddRange(items);
            PlayerData.DataHasChanged();
        }
        Home<UI_SecretShop>();
    }

    [Fact]
    public void MonthCardIsSoldUntilTheServerSaysBoughtThenGivesItsRewardOnceADayUntilItEnds()
    {
        try
        {
            var mc = Open<UI_MonthCard>(Main, "kuangshi99/yueka/mooncard");
            game.Frames(2);
            Assert.Equal("¥30", Text(mc, "card1/jiage"));
            Assert.Equal("¥98", Text(mc, "card2/jiage"));
            // Before purchase the card shows no status and no daily-reward button.
            Assert.False(Active(mc, "card1/ztai"));
            Assert.False(Active(mc, "card1/meirijiangli/anniu"));
            Assert.False(PlayerData.IsHaveMonthCard());

            // SystemTime is in milliseconds: 86400000 per day and 3600000 per hour. The extra hour
            // keeps more than 30 whole days left while the test runs, and the label is expected to
            // read "Effect: 30d ".
            long end = ServerData.SystemTime + 30 * 86400000L + 3600000L;
            Paid("CS_GetAliPayInfo", "{ 'SC_YuekaInfoBuy_Broadcast': { 'info': { 'id': 1, 'endTime': " + end + ", 'lastGetRewardTime': 0 } } }", () =>
            {
                // This pay goes out as CS_GetAliPayInfo, which Paid answers with the month-card
                // broadcast.
                GameSession.Tap(Open<UI_RechargePopup>(mc, "card1/di22"), "tankuang/zhifubao/grzdlan");
                game.RunUntil(() => Active(mc, "card1/ztai"));
            });
            Assert.Equal("Effect: 30d ", Text(mc, "card1/ztai"));
            Assert.False(Active(mc, "card1/jiage"));
            Assert.True(Active(mc, "card2/jiage"));
            Assert.True(PlayerData.IsHaveMonthCard());
            Assert.True(UI_MonthCard.IsCanGetReward());
            // Once card1 is owned, tapping it opens no pay popup. Card2 keeps its price.
            GameSession.Tap(mc, "card1/di22");
            game.Frames(10);
            Assert.Null(UIFactory.FindUI<UI_RechargePopup>());

            Assert.True(Active(mc, "card1/meirijiangli/anniu/lingqu1"));
            // Claiming swaps lingqu1 for lingqu2, and IsCanGetReward turns false until the next
            // day.
            GameSession.Tap(mc, "card1/meirijiangli/anniu/lingqu1");
            game.RunUntil(() => UIFactory.FindUI<UI_Reward>() != null);
            Assert.False(Active(mc, "card1/meirijiangli/anniu/lingqu1"));
            Assert.True(Active(mc, "card1/meirijiangli/anniu/lingqu2"));
            Assert.False(UI_MonthCard.IsCanGetReward());
            game.RunUntil(() => UIFactory.FindUI<UI_Reward>() == null, 300);

            // An end time one second in the past ends the card at once, and the recharge screen
            // then shows ztai2 instead of ztai.
            PlayerData.MonthCardInfos[0].endtime = ServerData.SystemTime - 1000;
            Assert.False(PlayerData.IsHaveMonthCard());
            GameSession.Tap(mc, "guanbi");
            game.RunUntil(() => UIFactory.FindUI<UI_MonthCard>() == null);
            var rc = Open<UI_Recharge>(Main, "dingbu/huobi/zuanshi/jia-anniu");
            game.Frames(2);
            Assert.True(Active(rc, "yuekarukou/ztai2"));
            Assert.False(Active(rc, "yuekarukou/ztai"));
        }
        finally { PlayerData.MonthCardInfos.Clear(); }
        Home<UI_Recharge>();
    }

    [Fact]
    public void FirstRechargeGiftWaitsForThePaidPurchaseTheServerBroadcasts()
    {
        try
        {
            var rc = Open<UI_Recharge>(Main, "dingbu/huobi/zuanshi/jia-anniu");
            Assert.Equal("First top-up reward", Text(rc, "tequan2/ScrollView/diyi1/jiage"));
            GameSession.Tap(rc, "tequan2/ScrollView/diyi1");
            // Before any paid recharge, the first-recharge row only hints "Conditions not met".
            game.RunUntil(() => Hints().Contains("Conditions not met"));

            // The resource broadcast's current value, 210, is 150 + 60, and the wait expects VIP
            // exp to become exactly that. Diamonds stay at 500.
            Paid("CS_GetWeixinPayInfo", "{ 'SC_ShouchongBroadcast': {}, 'SC_Resource_Broadcast': { 'islandId': 0, 'moneyType': 21, 'moneyValue': 60, 'current': 210 } }", () =>
            {
                GameSession.Tap(Open<UI_RechargePopup>(rc, "tequan2/ScrollView/2"), "tankuang/weixin/lmzdlan");
                game.RunUntil(() => PlayerData.RoleInfo.firstRechargeReward == 1 && PlayerData.VipInfo.exp == 210);
            });
            Assert.Equal("210/500", Text(rc, "toubu/jindutiao/daojishi"));
            Assert.Equal(500, PlayerData.RoleInfo.diamond);

            GameSession.Tap(rc, "tequan2/ScrollView/diyi1");
            // Claiming sets firstRechargeReward to 2 and hides the row, and a UI_GetCaptain screen
            // follows. Tapping its shade after 40 frames closes it.
            game.RunUntil(() => PlayerData.RoleInfo.firstRechargeReward == 2 && !Active(rc, "tequan2/ScrollView/diyi1"));
            game.RunUntil(() => UIFactory.FindUI<UI_GetCaptain>() != null, 300);
            game.Frames(40);
            GameSession.Tap(UIFactory.FindUI<UI_GetCaptain>().m_Shade);
            game.RunUntil(() => UIFactory.FindUI<UI_GetCaptain>() == null);
        }
        finally
        {
            PlayerData.RoleInfo.firstRechargeReward = 0;
            PlayerData.VipInfo.exp = 150;
            PlayerData.DataHasChanged();
        }
        Home<UI_Recharge>();
    }

    [Fact]
    public void VipPagesStayWithinTheLevelsAndOnlyReachedGiftsAreClaimedOnce()
    {
        var vip = Open<UI_Vip>(Main, "dingbu/mingzi");
        try
        {
            Assert.Equal("VIP1", Text(vip, "top/dengji"));
            Assert.Equal("150/500", Text(vip, "top/jingyan"));
            Assert.Equal("VIP1", Text(vip, "xinxi/biaoti"));
            Assert.Equal("100", Text(vip, "libao/fufei/jiage"));
            // Six right taps stop at VIP5 and six left taps stop at VIP0, so paging never leaves
            // that range.
            for (int i = 0; i < 6; i++) GameSession.Tap(vip, "xinxi/you");
            Assert.Equal("VIP5", Text(vip, "xinxi/biaoti"));
            // The free-gift button is hidden on a level the player has not reached and shown on
            // VIP0.
            Assert.False(Active(vip, "libao/mianfei/anniu"));
            for (int i = 0; i < 6; i++) GameSession.Tap(vip, "xinxi/zuo");
            Assert.Equal("VIP0", Text(vip, "xinxi/biaoti"));
            Assert.True(Active(vip, "libao/mianfei/anniu"));
            // One right tap moves to VIP1. Claiming its free gift shows yilingqu, hides the free
            // button, leaves the paid button and records level 1 in freegiftlist.
            GameSession.Tap(vip, "xinxi/you");
            GameSession.Tap(vip, "libao/mianfei/anniu");
            game.RunUntil(() => Active(vip, "libao/mianfei/yilingqu"));
            Assert.False(Active(vip, "libao/mianfei/anniu"));
            Assert.True(Active(vip, "libao/fufei/anniu"));
            Assert.Equal(new[] { 1 }, PlayerData.VipInfo.freegiftlist);
        }
        finally { PlayerData.VipInfo.freegiftlist.Clear(); }
        Home<UI_Vip>();
    }

    [Fact]
    public void GiftsShowEachGroupsNextPackAndSellItThroughThePopup()
    {
        var gifts = Open<UI_Gifts>(Main, "kuangshi99/chaozhilibao/czlb");
        game.Frames(2);
        Assert.Equal("Builder Pack", Text(gifts, "toubu/lbmc"));
        Assert.Equal("¥ 12", Text(gifts, "shuju/shuaxinshij/an/zuanshi"));
        // The right arrow steps from Builder to Captain and then wraps back to Builder after the
        // two groups.
        GameSession.Tap(gifts, "toubu/you");
        Assert.Equal("Captain Pack", Text(gifts, "toubu/lbmc"));
        Assert.Equal("¥ 30", Text(gifts, "shuju/shuaxinshij/an/zuanshi"));
        GameSession.Tap(gifts, "toubu/you");
        Assert.Equal("Builder Pack", Text(gifts, "toubu/lbmc"));
        var pay = Open<UI_RechargePopup>(gifts, "shuju/shuaxinshij/an/anniu");
        // Closing the pay popup with guanbi pays nothing.
        GameSession.Tap(pay, "tankuang/guanbi");
        game.RunUntil(() => UIFactory.FindUI<UI_RechargePopup>() == null);

        // Buying the last packs of both groups leaves no group to show: the screen, its arrows and reopening it still work.
        var owned = PlayerData.GiftsInfos.Select(g => new GiftsInfo { index = g.index, subid = g.subid, version = g.version }).ToList();
        try
        {
            // Each string names the group index, subId and version that the broadcast reports as
            // bought. Each paid run shows a reward screen and waits for it to close.
            foreach (var bought in new[] { "{ 'index': 1, 'subId': 2, 'version': '1' }", "{ 'index': 2, 'subId': 1, 'version': '1' }" })
                Paid("CS_GetWeixinPayInfo", "{ 'SC_GiftsInfo_Broadcast': { 'info': " + bought + " } }", () =>
                {
                    GameSession.Tap(Open<UI_RechargePopup>(gifts, "shuju/shuaxinshij/an/anniu"), "tankuang/weixin/lmzdlan");
                    game.RunUntil(() => UIFactory.FindUI<UI_Reward>() != null);
                    game.RunUntil(() => UIFactory.FindUI<UI_Reward>() == null, 300);
                });
            Assert.Empty(game.Errors.Skip(errors));
            // With no group left, both arrows and reopening the screen must still work. Home
            // checks that they logged no errors.
            GameSession.Tap(gifts, "toubu/you");
            GameSession.Tap(gifts, "toubu/zuo");
            Home<UI_Gifts>();
            Open<UI_Gifts>(Main, "kuangshi99/chaozhilibao/czlb");
            game.Frames(2);
        }
        finally { PlayerData.GiftsInfos.Clear(); PlayerData.GiftsInfos.AddRange(owned); }
        Home<UI_Gifts>();
    }
}
