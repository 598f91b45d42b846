/*
 * Walks the collection hub that the main page's memory button opens: its select panel leads to the
 * album, showroom, memories and gift panels, each filled from PlayerPrefs keys, and to their
 * dialogs. OpenHub and OpenPanel reproduce the clicks, allowing a second of game time for a panel
 * to fill. The last two tests follow the album reward from an activity scene to the AlbumShare
 * page. That page pays diamonds and records the day only when the guide stage and the main page
 * allow it.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The collection hub (memories, album, showroom, item dialog) and the album reward.
/// </summary>
public class HubTests
{
    const string Hub = "UI/Holding";
    const string Main = "UI/TrainMainPage";

    /// <summary>
    /// The hub opens from the main page's button, so the scene must be started and that page
    /// showing.
    /// </summary>
    static void OpenHub()
    {
        GameScene.Click(Main, Main + "/gui/bt_memory");
    }

    /// <summary>
    /// Sends select with the panel's own object, as its button would, then runs a second so the
    /// panel can build its list before anything reads it.
    /// </summary>
    static void OpenPanel(string panel)
    {
        GameScene.Send(Hub, "select", Hub + "/select_gui/select/" + panel);
        GameScene.Run(1);
    }

    [Fact]
    public void HubShowsAlbumAndShowroomAndClosesBackToTheMainPage()
    {
        using (GameScene game = new GameScene())
        {
            // The photo is marked collected on day 3 and one compose item as produced, so each
            // panel has one filled cell to check.
            PlayerPrefs.SetInt("collectionphoto01", 1);
            PlayerPrefs.SetInt("collectionphoto01_time", 3);
            PlayerPrefs.SetInt("behavior_50002", 1);
            game.SaveInGame(36000);
            game.Start();

            OpenHub();
            Assert.False(GameScene.Active(Main + "/gui"));
            Assert.Equal(3, GameScene.Find(Hub + "/select_gui/select").transform.childCount);

            // Album: the collected photo with the day it was collected, one of three collected.
            OpenPanel("album_gui");
            Assert.Equal("2020/07/27", GameScene.Text(Hub + "/album_gui/root/1/time"));
            Assert.False(GameScene.Active(Hub + "/album_gui/root/1/Mask"));
            // One photo collected out of three rounds to 33%.
            Assert.Equal("33%", GameScene.Text(Hub + "/album_gui/scheduleNum"));
            // The album cell is both the handler and the clicked object; with its photo collected,
            // the share page opens without its lock.
            GameScene.Click(Hub + "/album_gui/root/1", Hub + "/album_gui/root/1");
            Assert.True(GameScene.Active(Hub + "/AlbumShare"));
            Assert.False(GameScene.Active(Hub + "/AlbumShare/lock"));
            GameScene.Click(Hub + "/AlbumShare", Hub + "/AlbumShare/close");
            GameScene.Click(Hub, Hub + "/album_gui/close");
            Assert.True(GameScene.Active(Hub + "/select_gui"));

            // Showroom: only the produced compose; its dialog falls back to the compose table.
            OpenPanel("showroom_gui");
            Transform room = GameScene.Find(Hub + "/showroom_gui/root").transform;
            Assert.Equal(1, room.childCount);
            Assert.Equal("Handmade towel", GameScene.Text(Hub + "/showroom_gui/root/50002/name"));
            GameScene.Click(Hub, Hub + "/showroom_gui/root/50002/bt");
            Assert.True(GameScene.Active(Hub + "/buy_gui"));
            // The dialog reuses its des label for the compose name and keeps the lock hidden for a
            // produced item.
            Assert.Equal("Handmade towel", GameScene.Text(Hub + "/buy_gui/des"));
            Assert.False(GameScene.Active(Hub + "/buy_gui/lock/lockl"));
            GameScene.Click(Hub, Hub + "/buy_gui/closeBuyBox");
            Assert.True(GameScene.Active(Hub + "/showroom_gui"));
            GameScene.Click(Hub, Hub + "/showroom_gui/close");

            // Closing from the select panel ends the hub and brings the main page back.
            GameScene.Click(Hub, Hub + "/select_gui/closeHolding");
            Assert.False(GameScene.Active(Hub + "/select_gui"));
            Assert.True(GameScene.Active(Main + "/gui"));
        }
    }

    [Fact]
    public void MemoriesUnlockByAffectionAndPlayTheirScene()
    {
        using (GameScene game = new GameScene())
        {
            // With 300 affection the first two memories are open and the third shows its lock and
            // the 1000 threshold.
            PlayerPrefs.SetInt("TrainValue_GoodFeeling", 300);
            game.SaveInGame(36000);
            game.Start();

            OpenHub();
            OpenPanel("memories_gui");
            // Cells are named by index, and an open cell holds a child named after the director
            // script it plays, group and name joined by a comma.
            string items = Hub + "/memories_gui/root/items_view/";
            Assert.NotNull(GameScene.Find(items + "1/memory,memory01"));
            // Affection equal to the threshold unlocks.
            Assert.NotNull(GameScene.Find(items + "2/memory,memory02"));
            Assert.NotNull(GameScene.Find(items + "3/lock"));
            Assert.Equal("Unlocks at 1000 affection.", GameScene.Text(items + "3/Explanation"));

            // Selecting an open memory plays its scene and closes both the memories panel and the
            // select panel.
            GameScene.Send(Hub + "/memories_gui", "select", items + "2/memory,memory02");
            Assert.Equal("memory,memory02", GameScene.Played);
            Assert.False(GameScene.Active(Hub + "/memories_gui"));
            Assert.False(GameScene.Active(Hub + "/select_gui"));

            // Reopened with more affection, the list is rebuilt.
            PlayerPrefs.SetInt("TrainValue_GoodFeeling", 1000);
            // Reopening the hub and the panel reads the affection again, so the third cell now
            // holds memory03.
            OpenHub();
            OpenPanel("memories_gui");
            Assert.NotNull(GameScene.Find(items + "3/memory,memory03"));
        }
    }

    [Fact]
    public void ItemDialogShowsAnItemOrItsLock()
    {
        using (GameScene game = new GameScene())
        {
            // Only item 30001 is owned, so the dialog for 30002 shows the lock and the shop hint,
            // and the dialog for 30001 shows the item.
            PlayerPrefs.SetInt("item_30001", 1);
            game.SaveInGame(36000);
            game.Start();

            // The gift panel's cells: owned structures open, the others locked.
            OpenHub();
            GameScene.Send(Hub, "select", Hub + "/select_gui/gift_gui");
            GameScene.Run(1);
            // Opening the item dialog hides the gift panel behind it.
            GameScene.Click(Hub, Hub + "/gift_gui/root/30002/bt");
            Assert.True(GameScene.Active(Hub + "/buy_gui/lock/lockl"));
            Assert.Equal("Locked", GameScene.Text(Hub + "/buy_gui/des"));
            Assert.Equal("Buy it in the shop", GameScene.Text(Hub + "/buy_gui/lock/Label"));
            Assert.False(GameScene.Active(Hub + "/gift_gui"));
            GameScene.Click(Hub, Hub + "/buy_gui/closeBuyBox");

            GameScene.Click(Hub, Hub + "/gift_gui/root/30001/bt");
            Assert.False(GameScene.Active(Hub + "/buy_gui/lock/lockl"));
            // An owned item fills both description labels instead of the lock text.
            Assert.Equal("Treadmill", GameScene.Text(Hub + "/buy_gui/des"));
            Assert.Equal("For running at home.", GameScene.Text(Hub + "/buy_gui/des_2"));

            // Back on the select panel, the gift button is still there.
            GameScene.Click(Hub, Hub + "/buy_gui/closeBuyBox");
            GameScene.Click(Hub, Hub + "/gift_gui/close");
            Assert.True(GameScene.Active(Hub + "/select_gui/gift_gui"));
        }
    }

    [Fact]
    public void ActivityWithAnIconPaysItsAlbumRewardOnceTheMainPageShows()
    {
        using (GameScene game = new GameScene())
        {
            // Asleep just before 06:00; the morning exercise can only be the treadmill (photo02).
            PlayerPrefs.SetInt("now_task_id", 0);
            // 21570 is 30 game seconds short of 06:00 (6 × 3600 = 21600); with the treadmill as
            // the only gear, that exercise is the one picked.
            PlayerPrefs.SetString("now_action_name", "game,sleep");
            PlayerPrefs.SetInt("item_30001", 1);
            // Starting at 100 diamonds makes the 30-diamond reward show as 130.
            PlayerPrefs.SetInt("dia", 100);
            game.SaveInGame(21570);
            game.Start();

            // The hub hides the main page; 20 s pass for the next clock tick.
            OpenHub();
            // world_time moves 20 s back, so a tick within the next 25 s catches up past 06:00 and
            // plays the treadmill scene.
            PlayerPrefs.SetString("world_time", (timer.now() - 20000).ToString());
            GameScene.Run(25);
            // The exercise plays while the hub is open, but nothing is paid and no photo is stored
            // until the main page shows.
            Assert.Equal("game,treadmill_run", GameScene.Played);
            Assert.Equal(100, game_player._instance.get_dia());
            Assert.False(PlayerPrefs.HasKey("collectionphoto02"));

            // Closing the hub shows the main page; about two seconds later the reward is paid, the
            // photo is stored with the current day, and AlbumShare opens with its reward text.
            GameScene.Click(Hub, Hub + "/select_gui/closeHolding");
            GameScene.Run(2.1f);
            Assert.Equal(130, game_player._instance.get_dia());
            Assert.Equal("130", GameScene.Text(Main + "/gui/dia/Label"));
            Assert.Equal(1, PlayerPrefs.GetInt("collectionphoto02"));
            Assert.Equal(PlayerPrefs.GetInt("DaysOfGameOperation"), PlayerPrefs.GetInt("collectionphoto02_time"));
            Assert.True(GameScene.Active(Hub + "/AlbumShare"));
            Assert.Equal("Reward: 30 diamonds", GameScene.Text(Hub + "/AlbumShare/reward"));

            // Six more seconds pay nothing further: the reward is given only once.
            GameScene.Run(6);
            Assert.Equal(130, game_player._instance.get_dia());
        }
        // A start that reaches the exercise plays it once and pays once. The treadmill's produce
        // roll (20 in 100) plays the gift scene instead; such a start is tried again.
        for (bool gift = true; gift;)
        {
            using (GameScene game = new GameScene())
            {
                PlayerPrefs.SetInt("now_task_id", 0);
                PlayerPrefs.SetString("now_action_name", "game,sleep");
                PlayerPrefs.SetInt("item_30001", 1);
                PlayerPrefs.SetInt("dia", 100);
                // Here the 20 s away come from the save itself, so the exercise is reached within
                // the six seconds of start.
                game.SaveInGame(21570, 20);
                game.Start(6);
                // A stored produce key marks a run where the gift scene played; the loop then
                // starts over with a fresh scene.
                gift = PlayerPrefs.HasKey("produce");
                if (!gift)
                {
                    // The director log must hold exactly one treadmill line, and the 30 diamonds
                    // must be paid once.
                    Assert.Single(Debug.History.FindAll(line => line == "play_director game,treadmill_run"));
                    Assert.Equal(130, game_player._instance.get_dia());
                }
            }
        }
    }

    [Fact]
    public void AlbumRewardWaitsForStageFourWhichALevelAboveThreeGrants()
    {
        using (GameScene game = new GameScene())
        {
            // 600 affection is level 3, and day 5 is what the photo's time must read once the
            // reward is paid.
            PlayerPrefs.SetInt("TrainValue_GoodFeeling", 600);
            PlayerPrefs.SetInt("DaysOfGameOperation", 5);
            PlayerPrefs.SetInt("dia", 100);
            game.SaveInGame(36000);
            game.Start();
            // ShowAlbumMessage is called directly on the hub's AlbumShare with the first album
            // row; its return value tells whether it paid.
            AlbumShare share = HoldingPageManager._instance.m_albumShaer;
            s_t_value photo = game_data._instance.get_t_Album()[0];

            // Stage 3 at level 3: no pay, the stage stays.
            PlayerPrefs.SetInt("NewTrainGameInitValue", 3);
            Assert.False(share.ShowAlbumMessage(photo));
            Assert.Equal(3, PlayerPrefs.GetInt("NewTrainGameInitValue"));

            // Level 4: still no pay, but the stage moves to 4 for the next try.
            PlayerPrefs.SetInt("TrainValue_GoodFeeling", 1000);
            // UpdateLevel recomputes the level from the new 1000 affection, which is level 4.
            TrainMainPage._instance.UpdateLevel();
            Assert.False(share.ShowAlbumMessage(photo));
            Assert.Equal(4, PlayerPrefs.GetInt("NewTrainGameInitValue"));
            Assert.Equal(100, game_player._instance.get_dia());
            Assert.False(PlayerPrefs.HasKey("collectionphoto01"));

            // The third call, now at stage 4, pays 20 diamonds (100 to 120), stores day 5 and
            // fills the data label.
            Assert.True(share.ShowAlbumMessage(photo));
            Assert.Equal(120, game_player._instance.get_dia());
            Assert.Equal(5, PlayerPrefs.GetInt("collectionphoto01_time"));
            Assert.Equal("Reading time", GameScene.Text(Hub + "/AlbumShare/data"));
        }
    }
}
