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
            Assert.True(GameScene.Logged("play_director NewBieGuide,New_BieGuide"));
            Assert.Equal(21600, PlayerPrefs.GetInt("game_time"));
        }
    }
}
