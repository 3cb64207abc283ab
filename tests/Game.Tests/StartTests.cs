// The start job: from the start scene, as the player loads it, to the main screen with what the server's world gave.
using UnityEngine;
using Xunit;

[Collection("game")]
public class StartTests
{
    readonly GameSession game;
    public StartTests(GameSession game) { this.game = game; }

    [Fact]
    public void StartReachesMainScreenWithTheWorldsPlayer()
    {
        var main = UIFactory.FindUI<UI_Main_New>();
        Assert.NotNull(main);
        Assert.Equal("Nova", PlayerData.RoleInfo.name);
        Assert.Equal("500", main.transform.Find("dingbu/huobi/zuanshi/neir1ong1").GetComponent<UILabel>().text);
        Assert.Equal("65.00K", main.transform.Find("dingbu/ziyuan/diamond/d_neirong").GetComponent<UILabel>().text);
        Assert.Equal("38.00K", main.transform.Find("dingbu/ziyuan/qiti/qt_neirong").GetComponent<UILabel>().text);
        Assert.Equal("42.00K", main.transform.Find("dingbu/ziyuan/qiyou/qy_neirong").GetComponent<UILabel>().text);
        Assert.Empty(game.Errors);
    }
}
