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
        // These values come from the server's world; large counts show with two decimals and a K
        // suffix.
        Assert.NotNull(UIFactory.FindUI<UI_Main_New>());
        Assert.Equal("Nova", game.StartName);
        Assert.Equal(new[] { "500", "65.00K", "38.00K", "42.00K" }, game.StartTopBar);
        Assert.Empty(game.StartErrors);
    }
}
