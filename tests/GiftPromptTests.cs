/*
 * Drives the real main scene through the GameScene helper to check the gift button, the help hint,
 * the prompt page's speech box and guide messages, and the main page's show and hide messages.
 * Each test opens a fresh GameScene in a using block, seeds a save through PlayerPrefs, and starts
 * the scene for some game time. It then clicks buttons or posts messages and checks active flags,
 * label text, stored keys and the last director script logged. Leaving the using block disposes
 * the scene, which also fails the test if the player loop recorded any exception.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 10 to 13: the daily gift, the help hint, the speech box and guide messages (PromptPage) and
/// the main page's messages.
/// </summary>
public class GiftPromptTests
{
    const string Main = "UI/TrainMainPage/gui";
    const string Speak = "UI/PromptPage/SpeakBox/Speak";

    /// <summary>
    /// Clicks the gift button and gives the speech box time to type what it says.
    /// </summary>
    static string GiftButtonSays()
    {
        GameScene.Click("UI/TrainMainPage", Main + "/bt_grft");
        // Three seconds covers the typing of every reason checked here; reading the label sooner
        // would risk getting a partly typed line.
        GameScene.Run(3f);
        // These two checks hold for every refusal case: the gift page stays shut and the share
        // button stays hidden, so the typed reason returned from the Speak label is the click's
        // only effect.
        Assert.False(GameScene.Active("UI/GiftManagerPage/gui"));
        Assert.False(GameScene.Active("UI/PromptPage/SpeakBox/bt_share"));
        return GameScene.Text(Speak);
    }

    /// <summary>
    /// Rewrites the saved real time as if it were that many seconds earlier, in the milliseconds
    /// timer.now() counts, so the next clock tick treats the gap as time away and catches up on it.
    /// </summary>
    static void MoveWorldTimeBack(int seconds)
    {
        PlayerPrefs.SetString("world_time", (timer.now() - (ulong)seconds * 1000).ToString());
    }

    [Fact]
    public void TheDailyGiftIsGivenOnceADay()
    {
        using (GameScene game = new GameScene())
        {
            game.SaveInGame(23400); // 06:30, no gear for the morning exercise: leisure
            game.Start(3);
            // The stored activity must be the leisure one before the gift is offered, so the start
            // is checked before any click.
            Assert.Equal(11, PlayerPrefs.GetInt("now_schedule_type"));
            Assert.True(GameScene.Active(Main + "/bt_grft"));

            GameScene.Click("UI/TrainMainPage", Main + "/bt_grft");
            // While she is free, the click opens the gift page and hides the main page; ok then
            // records today's gift, plays the gift scene and removes the button.
            Assert.True(GameScene.Active("UI/GiftManagerPage/gui"));
            Assert.False(GameScene.Active(Main));
            GameScene.Click("UI/GiftManagerPage", "UI/GiftManagerPage/gui/ok");
            Assert.False(GameScene.Active("UI/GiftManagerPage/gui"));
            Assert.Equal(1, PlayerPrefs.GetInt("IsThereTodayGift"));
            Assert.Equal("Start_Hostel,GiveGift", GameScene.Played);
            Assert.False(GameScene.Active(Main + "/bt_grft"));

            // The gift scene ends: the main page comes back, without the button today.
            ManagerCtrl._instance.EndGiftsBehavior();
            GameScene.Run(1.5f);
            Assert.True(GameScene.Active(Main));
            Assert.False(GameScene.Active(Main + "/bt_grft"));

            // Seven hours later it is the next game day; the button is back when the page shows.
            MoveWorldTimeBack(7 * 3600);
            // Twenty seconds of play let a clock tick read the earlier world_time; seven real
            // hours carry the game clock past midnight, so the day counter reaches 2 and the daily
            // flag is deleted.
            GameScene.Run(20f);
            Assert.Equal(2, PlayerPrefs.GetInt("DaysOfGameOperation"));
            Assert.False(PlayerPrefs.HasKey("IsThereTodayGift"));
            // The calendar round trip hides and reshows the main page, and the reshow is where the
            // gift button is restored.
            GameScene.Click("UI/TrainMainPage", Main + "/bt_calendar");
            GameScene.Click("UI/Calendar", "UI/Calendar/gui/close");
            Assert.True(GameScene.Active(Main + "/bt_grft"));
        }
    }

    [Fact]
    public void TheGiftButtonSaysWhyNotUnlessSheIsFree()
    {
        using (GameScene game = new GameScene())
        {
            game.SaveInGame(23400);
            game.Start(3);
            // Each refusal is set up directly through PlayerPrefs or the static flag and undone
            // before the next, so only one reason applies at a time: already given, not in the
            // normal run, eating, then studying or resting.
            PlayerPrefs.SetInt("IsThereTodayGift", 1);
            Assert.Equal("You have already given a gift today.", GiftButtonSays());
            PlayerPrefs.DeleteKey("IsThereTodayGift");

            // As a need scene leaves it: not in the normal run.
            ManagerCtrl.IsGameNormalRuntime = false;
            Assert.Equal("Not now. Wait until she is doing something.", GiftButtonSays());
            ManagerCtrl.IsGameNormalRuntime = true;

            PlayerPrefs.SetInt("now_schedule_type", 5);
            Assert.Equal("She is eating. Give the gift later.", GiftButtonSays());
            PlayerPrefs.SetInt("now_schedule_type", 12);
            Assert.Equal("She is studying or resting. Give the gift later.", GiftButtonSays());

            // With no activity stored she is free.
            PlayerPrefs.DeleteKey("now_schedule_type");
            GameScene.Click("UI/TrainMainPage", Main + "/bt_grft");
            // With nothing in the way, the click opens the gift page instead of typing a reason.
            Assert.True(GameScene.Active("UI/GiftManagerPage/gui"));
        }
    }

    [Fact]
    public void TheHelpButtonTypesTheTasksHint()
    {
        using (GameScene game = new GameScene())
        {
            game.SaveInGame(59400); // 16:30, training with no gear: she asks for it
            game.Start(3);
            Assert.True(GameScene.Active(Main + "/bt_help"));

            GameScene.Click("UI/TrainMainPage", Main + "/bt_help");
            // The help button's collider is off while the hint is typed, so the button cannot be
            // pressed again until the text is done.
            Assert.False(GameScene.Find(Main + "/bt_help").GetComponent<BoxCollider>().enabled);
            ManagerCtrl._instance.GameUpdateTime(59400); // a clock tick within the second
            GameScene.Run(1.5f);
            Assert.Equal("Time to exercise.", GameScene.Text(Speak));
            Assert.True(GameScene.Find(Main + "/bt_help").GetComponent<BoxCollider>().enabled);
            Assert.True(GameScene.Active("UI/PromptPage/hide_gui"));

            // The speech box's button leads to the shop; hide_gui closes the box.
            GameScene.Click("UI/PromptPage", "UI/PromptPage/SpeakBox/bt_share");
            Assert.False(GameScene.Active("UI/PromptPage/SpeakBox"));
            Assert.True(GameScene.Active("UI/Shop/SelectPage"));
            // The second help press reopens the box so that hide_gui can be checked closing both
            // the box and itself.
            GameScene.Click("UI/TrainMainPage", Main + "/bt_help");
            GameScene.Click("UI/PromptPage", "UI/PromptPage/hide_gui");
            Assert.False(GameScene.Active("UI/PromptPage/SpeakBox"));
            Assert.False(GameScene.Active("UI/PromptPage/hide_gui"));
        }
    }

    [Fact]
    public void TheGuideMessagesLeadFromTheFirstRunToStageFour()
    {
        using (GameScene game = new GameScene())
        {
            // No save is seeded here, so the scene starts at the beginning of the guide and plays
            // its first director script.
            game.Start();
            Assert.Equal("NewBieGuide,New_BieGuide", GameScene.Played);
            // Each guide end moves the stored stage on by one: a fresh start ends at 1, and stage
            // 2 ends at 3.
            GameScene.Message("New_BieGuide_Over");
            Assert.Equal(1, PlayerPrefs.GetInt("NewTrainGameInitValue"));
            GameScene.Message("Show_MainGUI");
            GameScene.Run(2f);
            Assert.True(GameScene.Active(Main));

            // As the opening scene leaves it at 07:00: stage 2, then its end moves on to 3.
            PlayerPrefs.SetInt("NewTrainGameInitValue", 2);
            GameScene.Message("New_BieGuide_Over");
            Assert.Equal(3, PlayerPrefs.GetInt("NewTrainGameInitValue"));

            // The learn text hides the main page and shows speakGui with the hint's text, but
            // keeps StartGame hidden until its wait is over.
            GameScene.Message("show_learn_text", "", "waltman_hint05", "learn01", "", "1");
            Assert.True(GameScene.Active("UI/PromptPage/speakGui"));
            Assert.False(GameScene.Active(Main));
            Assert.Equal("Time to study.", GameScene.Text("UI/PromptPage/speakGui/text"));
            Assert.False(GameScene.Active("UI/PromptPage/speakGui/StartGame"));
            GameScene.Run(2.5f); // no voice clip: two seconds
            Assert.True(GameScene.Active("UI/PromptPage/speakGui/StartGame"));

            // The first StartGame press finishes the guide: the opening scene plays, the stage
            // becomes 4 and the clock is set to 25500 (7 × 3600 + 300, so 07:05).
            GameScene.Click("UI/PromptPage", "UI/PromptPage/speakGui/StartGame");
            Assert.Equal("game,kaichang2", GameScene.Played);
            Assert.Equal(4, PlayerPrefs.GetInt("NewTrainGameInitValue"));
            Assert.Equal(25500, PlayerPrefs.GetInt("game_time"));
            Assert.False(GameScene.Active("UI/PromptPage/speakGui"));

            // Later presses only bring the main page back; after an upgrade prompt the press
            // restarts the clock, which catches up on the time away.
            GameScene.Message("show_learn_text", "", "waltman_hint05", "learn01", "", "1");
            GameScene.Click("UI/PromptPage", "UI/PromptPage/speakGui/StartGame");
            Assert.True(GameScene.Active(Main));
            Assert.False(GameScene.Active("UI/PromptPage/speakGui"));
            GameScene.Message("Update_Upgrade_Prompt");
            // After the upgrade prompt, 100 real seconds away come out as 300 game seconds: the
            // press restarts the clock and 25500 becomes 25800.
            MoveWorldTimeBack(100);
            GameScene.Click("UI/PromptPage", "UI/PromptPage/speakGui/StartGame");
            Assert.Equal(25800, PlayerPrefs.GetInt("game_time"));

            // A learn text within the second after Show_MainGUI leaves its clock start standing.
            MoveWorldTimeBack(100);
            GameScene.Message("Show_MainGUI");
            GameScene.Message("show_learn_text", "", "waltman_hint05", "learn01", "", "1");
            GameScene.Run(1f);
            // The same 100 seconds again add 300 (25800 to 26100), so the learn text sent right
            // after Show_MainGUI does not cancel the catch-up.
            Assert.Equal(26100, PlayerPrefs.GetInt("game_time"));
        }
    }

    [Fact]
    public void TheSpeechBoxMessagesShowMoveAndHideIt()
    {
        using (GameScene game = new GameScene())
        {
            game.SaveInGame(36000);
            game.Start(3);
            // Update_Speak_text shows the box without its share button and types the named hint
            // over the next second.
            GameScene.Message("Update_Speak_text", "waltman_hint11");
            Assert.True(GameScene.Active("UI/PromptPage/SpeakBox"));
            Assert.False(GameScene.Active("UI/PromptPage/SpeakBox/bt_share"));
            GameScene.Run(1f);
            Assert.Equal("Time to rest.", GameScene.Text(Speak));

            // A position with three numbers moves the box; the two-number one is ignored, so the
            // box stays at 10,20,0.
            GameScene.Message("Update_Speak_Position", "10,20,0");
            Assert.Equal(new Vector3(10, 20, 0), GameScene.Find("UI/PromptPage/SpeakBox").transform.localPosition);
            GameScene.Message("Update_Speak_Position", "30,40");
            Assert.Equal(new Vector3(10, 20, 0), GameScene.Find("UI/PromptPage/SpeakBox").transform.localPosition);

            GameScene.Message("Hide_SpeakBox");
            Assert.False(GameScene.Active("UI/PromptPage/SpeakBox"));
            // Open_SpeakBox shows the box again and also returns it to the origin, undoing the
            // earlier move.
            GameScene.Message("Open_SpeakBox");
            Assert.True(GameScene.Active("UI/PromptPage/SpeakBox"));
            Assert.Equal(Vector3.zero, GameScene.Find("UI/PromptPage/SpeakBox").transform.localPosition);
        }
    }

    [Fact]
    public void TheMainPagesMessagesShowAndHideItsParts()
    {
        using (GameScene game = new GameScene())
        {
            game.SaveInGame(36000);
            game.Start(3);
            // light_state and bad_state each show one button on the main page, and clicking that
            // button hides it again.
            GameScene.Message("light_state");
            GameScene.Message("bad_state");
            Assert.True(GameScene.Active(Main + "/bt_closeLight"));
            Assert.True(GameScene.Active(Main + "/bt_covered"));
            GameScene.Click("UI/TrainMainPage", Main + "/bt_closeLight");
            GameScene.Click("UI/TrainMainPage", Main + "/bt_covered");
            Assert.False(GameScene.Active(Main + "/bt_closeLight"));
            Assert.False(GameScene.Active(Main + "/bt_covered"));

            GameScene.Message("Hide_GrftUI");
            Assert.False(GameScene.Active(Main + "/bt_grft"));
            GameScene.Message("Show_GrftUI");
            Assert.True(GameScene.Active(Main + "/bt_grft"));

            // The pickups and the hide toggle follow the page.
            GameScene.Message("Hide_MainGUi");
            Assert.False(GameScene.Active(Main));
            // Hiding the page moves the random reward pickups to y -2000 and hides the toggle;
            // showing it puts both back.
            Assert.Equal(new Vector3(0, -2000, 0), GameScene.Find("UI/RandomReward").transform.localPosition);
            Assert.False(GameScene.Active("UI/TrainMainPage/bt_hideAndShow"));
            GameScene.Message("Show_Main_m_gui");
            Assert.True(GameScene.Active(Main));
            Assert.Equal(Vector3.zero, GameScene.Find("UI/RandomReward").transform.localPosition);
            Assert.True(GameScene.Active("UI/TrainMainPage/bt_hideAndShow"));
        }
    }
}
