/*
 * Drives the main training page and the appearance page through the GameScene harness. Each test
 * seeds PlayerPrefs, saves a game with SaveInGame and calls Start. It then clicks buttons or sends
 * events by scene path and checks which objects are active, what labels read and what PlayerPrefs
 * hold. GameScene.Run advances time so fades, scene loads and delayed resets can finish, and the
 * Fade helper queues a cam_mask message and runs one 0.05 s frame. Every test keeps its GameScene
 * in a using block, and seeding always comes before SaveInGame and Start.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The main page's makeup folder, backpack, calendar and dress scene; dance mode and the fades;
/// the ad prompt and follow link; the cameras; the produced gift.
/// </summary>
public class PagesTests
{
    /// <summary>
    /// Scene path of the main training page; child paths such as /gui, /folder/new and
    /// /gui/bt_calendar are built by appending to it.
    /// </summary>
    const string Main = "UI/TrainMainPage";
    /// <summary>
    /// Scene path of the appearance page, where playDance shows the /dance panel in place of /gui.
    /// </summary>
    const string Appear = "UI/AppearPage";

    /// <summary>
    /// The folder's new entry asks about saving before anything else. The right answer resets the
    /// makeup, the left one opens the save dialog, and import opens the share manager. Each of the
    /// two panels hides the main page, and closing it brings the page back.
    /// </summary>
    [Fact]
    public void MakeupFolderAsksFirstThenSavesOrResetsTheMakeup()
    {
        using (GameScene game = new GameScene())
        {
            // Index 3 is marked as used for five types, so the reset below shows which of them it
            // touches.
            foreach (int type in new[] { 16, 17, 18, 20, 1 })
            {
                PlayerPrefs.SetInt("ItemUsed_" + type, 3);
            }
            game.SaveInGame(36000);
            game.Start();
            string dialog = "UI/SelectDialog/gui";

            GameScene.Send(Main, "folderEvent", Main + "/folder/new");
            // The dialog opens with this question; neither button has been pressed yet.
            Assert.Equal("Save the current makeup first?", GameScene.Text(dialog + "/message"));
            GameScene.Click("UI/SelectDialog", dialog + "/right");
            // After the right button, types 16, 17, 18 and 20 are back at index 0 while type 1
            // still holds its 3.
            foreach (int type in new[] { 16, 17, 18, 20 })
            {
                Assert.Equal(0, ShopManager._instance.getUsedItemIndex(type));
            }
            Assert.Equal(3, ShopManager._instance.getUsedItemIndex(1));

            GameScene.Send(Main, "folderEvent", Main + "/folder/new");
            GameScene.Click("UI/SelectDialog", dialog + "/left");
            // The left button opens the save dialog in MAKEUP mode and hides the main page until
            // its close button is clicked.
            Assert.True(GameScene.Active("UI/FileManager/save_file/gui"));
            Assert.Equal(eFileType.MAKEUP, save_file._instance.m_type);
            Assert.False(GameScene.Active(Main + "/gui"));
            GameScene.Click("UI/FileManager/save_file", "UI/FileManager/save_file/gui/close");
            Assert.True(GameScene.Active(Main + "/gui"));

            // Import opens the share manager's import view, also in MAKEUP mode, with the same
            // hide-and-return behaviour.
            GameScene.Send(Main, "folderEvent", Main + "/folder/import");
            Assert.True(GameScene.Active("UI/ShareManager/import"));
            Assert.Equal(eFileType.MAKEUP, ShareManager._instance.m_type);
            Assert.False(GameScene.Active(Main + "/gui"));
            GameScene.Click("UI/ShareManager", "UI/ShareManager/import/close");
            Assert.True(GameScene.Active(Main + "/gui"));
        }
    }

    /// <summary>
    /// Ten days of play are seeded before the save, and the page then reads day 3 of August. The
    /// calendar shows the matching full date while the main page is hidden. The dress button brings
    /// up the loading screen and the log records scene 2 being loaded asynchronously.
    /// </summary>
    [Fact]
    public void CalendarAndDressSceneOpenFromTheMainPage()
    {
        using (GameScene game = new GameScene())
        {
            PlayerPrefs.SetInt("DaysOfGameOperation", 10);
            game.SaveInGame(36000);
            game.Start();
            Assert.Equal("3", GameScene.Text(Main + "/gui/day"));
            Assert.Equal("August", GameScene.Text(Main + "/gui/month"));

            GameScene.Click(Main, Main + "/gui/bt_calendar");
            Assert.Equal("2020/08/03", GameScene.Text("UI/Calendar/gui/date"));
            Assert.False(GameScene.Active(Main + "/gui"));
            GameScene.Click("UI/Calendar", "UI/Calendar/gui/close");
            Assert.True(GameScene.Active(Main + "/gui"));

            GameScene.Click(Main, Main + "/gui/bt_Dress");
            // The loading screen and the load call are checked only after a 0.2 s run following
            // the click.
            GameScene.Run(0.2f);
            Assert.True(GameScene.Active("UI/Loading/gui"));
            Assert.True(GameScene.Logged("LoadSceneAsync 2"));
        }
    }

    /// <summary>
    /// The backpack lists owned items as cells whose button opens the shop's buy dialog for one
    /// more, even for an item already owned.
    /// </summary>
    [Fact]
    public void BackpackListsOwnedItemsWhoseDialogBuysOneMore()
    {
        using (GameScene game = new GameScene())
        {
            PlayerPrefs.SetInt("item_9001", 2);
            PlayerPrefs.SetInt("item_8001", 1);
            PlayerPrefs.SetInt("item_2000001", 51);
            // A vase costs 20 here, so 100 diamonds leaves 80 after one buy and proves the
            // dialog's ok spent them.
            PlayerPrefs.SetInt("dia", 100);
            game.SaveInGame(36000);
            game.Start();
            // Start leaves the seeded count of 51 for item 2000001 unchanged.
            Assert.Equal(51, PlayerPrefs.GetInt("item_2000001"));
            const string Pack = "UI/Backpack/gui";

            GameScene.Click(Main, Main + "/gui/bt_lockers");
            Assert.False(GameScene.Active(Main + "/gui"));
            // The vase, and the meal and water each start gives; the recharge item aside.
            Assert.Equal(3, GameScene.Find(Pack + "/root").transform.childCount);
            Assert.Equal("Flower vase", GameScene.Text(Pack + "/root/9001/name"));

            // Ok takes the vase count from 2 to 3 and the diamonds from 100 to 80. A second open
            // answered with no closes only the dialog and leaves the backpack on screen.
            GameScene.Click("UI/Backpack", Pack + "/root/9001/bt");
            Assert.Equal("Buy Flower vase?", GameScene.Text("UI/Shop/BuyDialog/des"));
            GameScene.Click("UI/Shop/BuyDialog", "UI/Shop/BuyDialog/ok");
            Assert.Equal(3, PlayerPrefs.GetInt("item_9001"));
            Assert.Equal(80, PlayerPrefs.GetInt("dia"));
            GameScene.Click("UI/Backpack", Pack + "/root/9001/bt");
            GameScene.Click("UI/Shop/BuyDialog", "UI/Shop/BuyDialog/no");
            Assert.False(GameScene.Active("UI/Shop/BuyDialog"));
            Assert.True(GameScene.Active(Pack));

            GameScene.Click("UI/Backpack", Pack + "/close");
            Assert.True(GameScene.Active(Main + "/gui"));
        }
    }

    /// <summary>
    /// playDance takes scene names joined by a comma, and after a 0.1 s frame the dance panel
    /// replaces the appearance gui. The break button turns the mask on but keeps the dance panel up
    /// until the next 1.1 s run. After that run the height slider is at 0.85, girl01 is in standby,
    /// the pole and chair are hidden, and the camera has shifted by (0.055, -0.06, 0.504) from
    /// where it stood at start.
    /// </summary>
    [Fact]
    public void DanceEndsBehindTheMaskAndResetsTheScene()
    {
        using (GameScene game = new GameScene())
        {
            game.SaveInGame(36000);
            game.Start();
            // The camera position is read right after Start so the reset below can be compared
            // with it.
            Transform cam = CharacterCameraCtrl._instance.m_cam.transform;
            Vector3 camStart = cam.localPosition;
            GameObject mask = GameScene.Find("UI/Mask/gui");

            AppearPage._instance.playDance("dance,folk_dance");
            GameScene.Run(0.1f);
            Assert.Equal("dance,folk_dance", GameScene.Played);
            Assert.False(GameScene.Active(Appear + "/gui"));
            Assert.True(GameScene.Active(Appear + "/dance"));

            GameScene.Click(Appear, Appear + "/dance/bt_break");
            Assert.True(mask.activeSelf);
            Assert.True(GameScene.Active(Appear + "/dance"));
            GameScene.Run(1.1f);
            // danceEnd ran once the mask was black: scene reset, then the mask fades out.
            Assert.False(GameScene.Active(Appear + "/dance"));
            Assert.True(GameScene.Active(Appear + "/gui"));
            Assert.Equal(0.85f, GameScene.Find(Appear + "/gui/height").GetComponent<UISlider>().value);
            Assert.Equal("standby", director._instance.get_unit("girl01").GetComponent<Animator>().LastState);
            Assert.False(GameScene.Active("World/Pole"));
            Assert.False(GameScene.Active("World/ChairDance_chair"));
            GameScene.Near(camStart + new Vector3(0.055f, -0.06f, 0.504f), cam.localPosition);
            GameScene.Near(new Vector3(17.02219f, -175.5533f, 0), cam.eulerAngles);
            Assert.True(mask.activeSelf);
            // The mask is still on after the reset and goes off only after a further 1.1 s.
            GameScene.Run(1.1f);
            Assert.False(mask.activeSelf);
        }
    }

    /// <summary>
    /// The second cam_mask string is the fade's length in seconds. With the helper's own 0.05 s
    /// frame, 1.05 s into a 2 s black_in gives alpha near 0.525, inside 0.45 to 0.55. Alpha is
    /// exactly 1 after 2.15 s. A 0.5 s black_out still shows the mask at 0.35 s and has turned it
    /// off by 0.65 s.
    /// </summary>
    [Fact]
    public void CamMaskMessageFadesAtTheGivenSpeed()
    {
        using (GameScene game = new GameScene())
        {
            game.SaveInGame(36000);
            game.Start();
            GameObject mask = GameScene.Find("UI/Mask/gui");

            Fade("black_in", "2");
            GameScene.Run(1f);
            Assert.True(mask.activeSelf);
            Assert.InRange(mask.GetComponent<UISprite>().color.a, 0.45f, 0.55f);
            GameScene.Run(1.1f);
            Assert.Equal(1f, mask.GetComponent<UISprite>().color.a);

            Fade("black_out", "0.5");
            GameScene.Run(0.3f);
            Assert.True(mask.activeSelf);
            GameScene.Run(0.3f);
            Assert.False(mask.activeSelf);
        }
    }

    /// <summary>
    /// Checks that the dance panel closes after a break in two cases. In the first, the speed left
    /// behind by a 0.25 s black_out is still set. In the second, a 0.25 s black_in has already
    /// finished, and the panel is gone straight after the click with no run in between.
    /// </summary>
    [Fact]
    public void AFadeThatLandsOnItsTargetEnds()
    {
        using (GameScene game = new GameScene())
        {
            game.SaveInGame(36000);
            game.Start();
            // The speed stays 0.25 s after the message: frames of 0.05 s step alpha by 0.2 to 1 exactly.
            Fade("black_out", "0.25");
            AppearPage._instance.playDance("dance,folk_dance");
            GameScene.Run(0.1f);
            GameScene.Click(Appear, Appear + "/dance/bt_break");
            GameScene.Run(0.5f);
            Assert.False(GameScene.Active(Appear + "/dance"));

            // A break while a scene keeps the overlay black ends the dance on the next frame.
            Fade("black_in", "0.25");
            // Half a second lets the black_in reach full black before the second dance begins.
            GameScene.Run(0.5f);
            AppearPage._instance.playDance("dance,folk_dance");
            GameScene.Run(0.1f);
            GameScene.Click(Appear, Appear + "/dance/bt_break");
            Assert.False(GameScene.Active(Appear + "/dance"));
        }
    }

    /// <summary>
    /// Queues a cam_mask message whose two strings are the state and the seconds, then runs one
    /// 0.05 s frame. The timings in the tests above include that frame.
    /// </summary>
    static void Fade(string state, string seconds)
    {
        s_message message = new s_message();
        message.m_type = "cam_mask";
        message.m_string.Add(state);
        message.m_string.Add(seconds);
        cmessage_center._instance.add_message(message);
        GameScene.Run(0.05f);
    }

    /// <summary>
    /// moveCamForTarot puts the rig and the camera at fixed local positions. MoveCamForMakeup then
    /// moves the camera to (-0.055, 0.06, 0.646), which is 1.15 minus 0.504 in z, and resetCam
    /// returns it to z 1.15.
    /// </summary>
    [Fact]
    public void CamerasMoveAndTheRoomMapSelectsOne()
    {
        using (GameScene game = new GameScene())
        {
            game.SaveInGame(36000);
            game.Start();
            CharacterCameraCtrl ctrl = CharacterCameraCtrl._instance;
            Transform cam = ctrl.m_cam.transform;

            ctrl.moveCamForTarot();
            GameScene.Near(new Vector3(0, 1.462f, 0.001f), ctrl.transform.localPosition);
            GameScene.Near(new Vector3(0, 0, 1.15f), cam.localPosition);
            // The makeup move and resetCam undo each other.
            ctrl.MoveCamForMakeup();
            GameScene.Near(new Vector3(-0.055f, 0.06f, 1.15f - 0.504f), cam.localPosition);
            ctrl.resetCam();
            GameScene.Near(new Vector3(0, 0, 1.15f), cam.localPosition);

            // The map marker mirrors the main camera's x and z.
            string room = "UI/RoomCamera";
            // With the main camera at x 1 and z 2, the marker lands at (-28, -56), so each unit of
            // x or z moves the marker 28 the other way.
            GameScene.Find("World/Cameras/main_cam").transform.localPosition = new Vector3(1, 5, 2);
            RoomCameraCtrl._instance.OpenGUI(TrainMainPage._instance.m_gui);
            Assert.False(GameScene.Active(Main + "/gui"));
            GameScene.Near(new Vector3(-28, -56, 0), GameScene.Find(room + "/gui/marker").transform.localPosition);

            // Choosing cam01 activates it, deactivates main_cam, closes the map and shows the page
            // whose gui was passed to OpenGUI.
            GameScene.Send(room, "OnClick", room + "/gui/cam01");
            Assert.True(GameScene.Active("World/Cameras/cam01"));
            Assert.False(GameScene.Active("World/Cameras/main_cam"));
            Assert.False(GameScene.Active(room + "/gui"));
            Assert.True(GameScene.Active(Main + "/gui"));

            // Opened with no argument, choosing main_cam switches cameras back but leaves the map
            // open. Only the close button hides the map, after which the main page gui is active.
            RoomCameraCtrl._instance.OpenGUI();
            GameScene.Send(room, "OnClick", room + "/gui/main_cam");
            Assert.True(GameScene.Active("World/Cameras/main_cam"));
            Assert.False(GameScene.Active("World/Cameras/cam01"));
            Assert.True(GameScene.Active(room + "/gui"));
            GameScene.Send(room, "OnClick", room + "/gui/close");
            Assert.False(GameScene.Active(room + "/gui"));
            Assert.True(GameScene.Active(Main + "/gui"));
        }
    }

    /// <summary>
    /// A seeded produce id is handed out at start. The game,songli scene plays, the game is not in
    /// normal runtime, and item 50001 reaches 1.
    /// </summary>
    [Fact]
    public void ProducedGiftPlaysAtStartAndIsShownOnce()
    {
        using (GameScene game = new GameScene())
        {
            PlayerPrefs.SetInt("produce", 50001);
            game.SaveInGame(36000);
            game.Start();
            Assert.Equal("game,songli", GameScene.Played);
            Assert.False(ManagerCtrl.IsGameNormalRuntime);
            Assert.Equal(1, game_player._instance.get_item_num("50001"));

            // The gift scene shows the page.
            GameObject page = GameScene.Find("UI/StartGiftShare");
            // Activating the gift page adds a second 50001 and deletes the produce key.
            page.SetActive(true);
            Assert.True(GameScene.Active("UI/StartGiftShare/root/pack"));
            Assert.Equal("Little poem", GameScene.Text("UI/StartGiftShare/root/pack/Sprite/Label"));
            Assert.Equal(2, game_player._instance.get_item_num("50001"));
            Assert.False(PlayerPrefs.HasKey("produce"));

            // Hiding and showing the page again leaves the count at 2, since the key is gone.
            page.SetActive(false);
            page.SetActive(true);
            Assert.Equal(2, game_player._instance.get_item_num("50001"));
        }
    }
}
