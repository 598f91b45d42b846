/*
 * Checks the affection level shown on the main page and the analytics start-up. Level writes
 * affection to PlayerPrefs and asks the main page to recompute; the tests then read the level and
 * progress labels, the bar's sprite width and whether the level-up prompt is active. PromptItems
 * lists the prompt's reward cells as name plus description. The last test starts the scene once
 * per distribution channel and reads the analytics lines that get logged.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 4 (affection level: bar, upgrade prompt) and 22 (analytics).
/// Levels (level.txt): 1 at 100, 2 at 300, 3 at 600, 4 at 1000, 5 at 1500, then up to 50 at
/// 127500 with no reward items.
/// </summary>
public class LevelTests
{
    const string Feel = "UI/TrainMainPage/gui/feel/BG/";
    const string Good = "UI/RandomReward/GoodRoot/pickup(Clone)";

    static void Level(int affection)
    {
        PlayerPrefs.SetInt("TrainValue_GoodFeeling", affection);
        TrainMainPage._instance.UpdateLevel();
    }

    /// <summary>
    /// A full bar is 300 wide, so the width is 300 times the progress fraction: 50 of 100 gives
    /// 150.
    /// </summary>
    static int BarWidth => GameScene.Find(Feel + "bg_schedule/schedule").GetComponent<UISprite>().width;

    static bool Prompted => GameScene.Find("UI/LevelUp/gui").activeSelf;

    /// <summary>
    /// Each entry is the cell's object name, a space, then its des label, in grid order.
    /// </summary>
    static string[] PromptItems()
    {
        Transform grid = GameScene.Find("UI/LevelUp/gui/Grid").transform;
        string[] names = new string[grid.childCount];
        int i = 0;
        foreach (Transform item in grid)
        {
            names[i++] = item.name + " " + item.Find("des").GetComponent<UILabel>().text;
        }
        return names;
    }

    [Fact]
    public void CollectedAffectionRaisesTheLevelAndItsPromptPlaysTheScene()
    {
        using (GameScene game = new GameScene())
        {
            // level 1 already prompted; 200 s away: an affection pickup of 100
            game.SaveInGame(49800, 200);
            PlayerPrefs.SetInt("TrainValue_GoodFeeling", 250);
            PlayerPrefs.SetInt("Luna_Feel_Lever", 1);
            game.Start();
            Assert.Equal("1", GameScene.Text(Feel + "lever"));
            Assert.False(Prompted);
            // The pickup's amount varies, so it is read before collecting and every expected value
            // is computed from it.
            int num = GameScene.Find(Good).GetComponent<RandomReward>().num;
            GameScene.Send(Good, "select", Good + "/AddGood");
            GameScene.Run(3.1f);

            // Level 2 starts at 300 and level 3 at 600, so progress counts from 300 over a span of
            // 300; with num 100, gained is 50, shown as 50 / 300 (17%).
            int gained = 250 + num - 300;
            Assert.Equal("2", GameScene.Text(Feel + "lever"));
            Assert.Equal(gained + " / 300 (" + (gained / 300f * 100).ToString("0") + "%)", GameScene.Text(Feel + "experience"));
            Assert.Equal((int)(300 * (gained / 300f)), BarWidth);
            Assert.True(Prompted);
            Assert.Equal("Affection up! LV2", GameScene.Text("UI/LevelUp/gui/LevelNum"));
            Assert.Equal(new[] { "3001 Ribbon", "4001 Sneakers" }, PromptItems());

            // Pressing ok plays that level's scene and hides the main page for it.
            GameScene.Click("UI/LevelUp", "UI/LevelUp/gui/ok");
            Assert.False(Prompted);
            Assert.False(GameScene.Find("UI/TrainMainPage/gui").activeSelf);
            Assert.Equal("game,level02", GameScene.Played);

            // analytics: the level is reported on pause
            PlayerLoop.SendApplicationPause(true);
            Assert.Contains(Debug.History, line => line.StartsWith("TalkingData SetLevel 2 "));
        }
    }

    [Fact]
    public void LevelBarThresholdsAppRatingAndPromptOncePerLevel()
    {
        using (GameScene game = new GameScene())
        {
            game.SaveInGame(49800);
            game.Start();
            // below the first level: level 0, the bar towards 100
            Level(50);
            Assert.Equal("0", GameScene.Text(Feel + "lever"));
            Assert.Equal("50 / 100 (50%)", GameScene.Text(Feel + "experience"));
            Assert.Equal(150, BarWidth);
            Assert.False(Prompted);

            // within a level: progress inside it, and the prompt once
            Level(160);
            Assert.Equal("1", GameScene.Text(Feel + "lever"));
            Assert.Equal("60 / 200 (30%)", GameScene.Text(Feel + "experience"));
            Assert.Equal(90, BarWidth);
            Assert.True(Prompted);
            Assert.Equal(new[] { "1001 Short hair" }, PromptItems());
            // Once the prompt is closed by hand, 200 (still level 1) does not show it again.
            GameScene.Find("UI/LevelUp/gui").SetActive(false);
            Level(200);
            Assert.False(Prompted);

            // past level 2: the app-rating placeholder once, instead of the prompt
            Level(700);
            Assert.Equal("3", GameScene.Text(Feel + "lever"));
            Assert.NotNull(GameScene.Find("UI/TrainMainPage").transform.Find("AppRating(Clone)"));
            Assert.Equal(1, PlayerPrefs.GetInt("IsClickAppRating"));
            Assert.False(Prompted);
            // At 1000 (level 4) the prompt shows as usual, with that level's item.
            Level(1000);
            Assert.True(Prompted);
            Assert.Equal(new[] { "5001 Round glasses" }, PromptItems());

            // a level with no reward items: no prompt
            GameScene.Find("UI/LevelUp/gui").SetActive(false);
            // 2100 falls in level 6, which has no reward items.
            Level(2100);
            Assert.Equal("6", GameScene.Text(Feel + "lever"));
            Assert.False(Prompted);

            // the last level: MAX and a full bar
            Level(127500);
            Assert.Equal("MAX", GameScene.Text(Feel + "experience"));
            Assert.Equal("50", GameScene.Text(Feel + "lever"));
            Assert.Equal(300, BarWidth);
        }
    }

    [Fact]
    public void ThePromptWaitsForTheSuperRewardPopup()
    {
        using (GameScene game = new GameScene())
        {
            game.SaveInGame(49800);
            game.Start();
            // the bonus (10 to 30) from 40 stays below level 1; from 90 it reaches it while the popup is up
            foreach ((int affection, string level) in new[] { (40, "0"), (90, "1") })
            {
                PlayerPrefs.SetInt("TrainValue_GoodFeeling", affection);
                // AddSuperReward sets up the super pickup and OnClick collects it; the level label
                // changes at once, but the prompt waits for the popup's close. From 90, even the
                // smallest bonus of 10 reaches exactly 100.
                RandomReward_gui._instance.AddSuperReward();
                GameScene.Send("UI/RandomReward", "OnClick", "UI/RandomReward/GoodSuperRoot/AddSuperGood");
                Assert.Equal(level, GameScene.Text(Feel + "lever"));
                Assert.False(Prompted);
                GameScene.Click("UI/GoodSuperRandom", "UI/GoodSuperRandom/SuperReward/close");
                Assert.Equal(level == "1", Prompted);
            }
            Assert.Equal("Affection up! LV1", GameScene.Text("UI/LevelUp/gui/LevelNum"));
        }
    }

    [Fact]
    public void AnalyticsStartsPerChannel()
    {
        // Each channel gets its own fresh scene; the channel is set after Activate and before the
        // first Run, so start-up sees it.
        foreach ((e_distribution_channel channel, string name, string start) in new[]
        {
            (e_distribution_channel.channel_android_universal, "Taptap", "TalkingData OnStart YOUR_TALKINGDATA_APP_ID_UNIVERSAL Taptap"),
            (e_distribution_channel.channel_android_google, "GooglePlay", "TalkingData OnStart YOUR_TALKINGDATA_APP_ID_GOOGLE GooglePlay"),
            (e_distribution_channel.channel_ios, "IOSChinese", null),
        })
        {
            using (GameScene game = new GameScene())
            {
                game.SaveInGame(49800);
                PlayerLoop.Activate(MainScene.Build());
                game_data._instance.m_distribution_channel = channel;
                GameScene.Run(1);
                Assert.Equal(name, InitTalkingData._instance.chnnel);
                // The iOS entry expects no OnStart line at all, while SetAccount is expected for
                // every channel.
                Assert.Equal(start != null, Debug.History.Exists(line => line.StartsWith("TalkingData OnStart")));
                if (start != null)
                {
                    Assert.True(GameScene.Logged(start));
                }
                Assert.Contains(Debug.History, line => line.StartsWith("TalkingData SetAccount "));
            }
        }
    }
}
