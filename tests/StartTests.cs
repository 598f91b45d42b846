/*
 * Starting a fresh game should play both guide directors in order and set the clock.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void AFreshSavePlaysTheGuide()
    {
        using (GameScene game = new GameScene())
        {
            game.Start();
            Assert.Equal("NewBieGuide,New_BieGuide", GameScene.Played);
            // 21600 seconds past midnight is 06:00.
            Assert.Equal(21600, PlayerPrefs.GetInt("game_time"));
        }
    }
}
