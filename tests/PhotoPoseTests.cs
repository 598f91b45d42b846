/*
 * Exercises photo mode, the photo pose picker, the pose page and the pose_value joint math. Most
 * tests save and start a game, click by scene path, run time, and then check active objects,
 * labels, saved files and positions. The photo test follows one full cycle: the main page is
 * hidden, pictures are taken and then saved or closed, and the page is shown again. The picker and
 * pose-page tests check where each button leads and which page returns on close. The last test
 * works on a bare pose_value with no scene.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Photo mode (hide the UI, take and save a picture), the photo pose picker and the pose page.
/// </summary>
public class PhotoPoseTests
{
    /// <summary>
    /// Scene paths for the main page, the photo manager and the pose page; child names are appended
    /// to them.
    /// </summary>
    const string Main = "UI/TrainMainPage";
    const string Photo = "UI/PhotoManager";
    const string Pose = "UI/PosePage";

    /// <summary>
    /// The hide button takes 0.6 s to scale the main gui and the reward pickups to zero and turn
    /// the toggle to 135 degrees, then the photo camera is on. Taking a picture hides the camera
    /// and fills a texture 1280 wide.
    /// </summary>
    [Fact]
    public void HidingTheUiOpensThePhotoCameraWhichSavesAPng()
    {
        using (GameScene game = new GameScene())
        {
            game.SaveInGame(36000);
            game.Start();
            // Pickups are already laid at start, so the first one shows the hide and show scaling
            // reaching the reward layer as well.
            Transform pickups = GameScene.Find("UI/RandomReward/DiaRoot").transform;
            Assert.True(pickups.childCount > 0);
            GameObject toggle = GameScene.Find(Main + "/bt_hideAndShow");

            GameScene.Click(Main, Main + "/bt_hideAndShow");
            GameScene.Run(0.6f);
            GameScene.Near(Vector3.zero, GameScene.Find(Main + "/gui").transform.localScale);
            GameScene.Near(new Vector3(0, 0, 135), toggle.transform.localEulerAngles);
            GameScene.Near(Vector3.zero, pickups.GetChild(0).localScale);
            Assert.True(GameScene.Active(Photo + "/cam"));

            GameScene.Click(Photo, Photo + "/cam/bt_photo");
            Assert.False(GameScene.Active(Photo + "/cam"));
            Assert.Equal(1280, GameScene.Find(Photo + "/PhotoView/tex").GetComponent<UITexture>().mainTexture.width);
            // Save writes exactly one Girl_*.png into the game's save folder and goes back to the
            // camera.
            GameScene.Click(Photo + "/PhotoView", Photo + "/PhotoView/bt_seve");
            Assert.Single(Directory.GetFiles(game.SaveDir, "Girl_*.png"));
            Assert.False(GameScene.Active(Photo + "/PhotoView"));
            Assert.True(GameScene.Active(Photo + "/cam"));

            // Closing a picture saves nothing.
            GameScene.Click(Photo, Photo + "/cam/bt_photo");
            GameScene.Click(Photo + "/PhotoView", Photo + "/PhotoView/close");
            Assert.Single(Directory.GetFiles(game.SaveDir, "Girl_*.png"));
            Assert.True(GameScene.Active(Photo + "/cam"));

            GameScene.Run(1);
            // The second press, after a 1 s wait, closes the camera. Within 1.1 s the gui and
            // pickups are back at scale one and the toggle's sprite shows again.
            GameScene.Click(Main, Main + "/bt_hideAndShow");
            GameScene.Run(1.1f);
            Assert.False(GameScene.Active(Photo + "/cam"));
            GameScene.Near(Vector3.one, GameScene.Find(Main + "/gui").transform.localScale);
            GameScene.Near(Vector3.one, pickups.GetChild(0).localScale);
            Assert.True(GameScene.Active(Main + "/bt_hideAndShow/Sprite"));
        }
    }

    /// <summary>
    /// Owning 19001 but not 19002 splits the two picker cases. After begin and 1 s, the picker
    /// lists both poses by name under tab 19 while the photo page gui is hidden.
    /// </summary>
    [Fact]
    public void PosePickerListsPosesAndClosesWhenOneIsUsed()
    {
        using (GameScene game = new GameScene())
        {
            PlayerPrefs.SetInt("item_19001", 1);
            game.SaveInGame(36000);
            game.Start();
            string page = "UI/photo_page";
            // The photo page's gui is switched on directly instead of being reached through
            // another page.
            GameScene.Find(page + "/gui").SetActive(true);

            GameScene.Click(page, page + "/gui/bt_begin");
            GameScene.Run(1);
            Assert.False(GameScene.Active(page + "/gui"));
            Assert.True(GameScene.Active(page + "/photo_gui"));
            Assert.Equal("Pose", GameScene.Text(page + "/photo_gui/boothRoot/19/Label"));
            Assert.Equal("Wave pose", GameScene.Text(page + "/photo_gui/root/19001/name"));
            Assert.Equal("Sitting pose", GameScene.Text(page + "/photo_gui/root/19002/name"));

            // An unowned pose offers itself; "no" goes back to the picker.
            GameScene.Click(page + "/photo_gui/root/19002", page + "/photo_gui/root/19002");
            GameScene.Click("UI/Shop/BuyDialog", "UI/Shop/BuyDialog/no");
            Assert.True(GameScene.Active(page + "/photo_gui"));
            Assert.False(GameScene.Active("UI/Shop/ShopGui"));

            // An owned pose is used: the picker closes and its caller shows again.
            GameScene.Click(page + "/photo_gui/root/19001", page + "/photo_gui/root/19001");
            GameScene.Run(0.1f);
            Assert.False(GameScene.Active(page + "/photo_gui"));
            Assert.Equal(0, GameScene.Find(page + "/photo_gui/root").transform.childCount);
            Assert.True(GameScene.Active(page + "/gui"));
            Assert.False(MakeupPage._instance.m_gui.activeSelf);

            // The camera button hands over to photo mode and the camera's close returns to the
            // page. bt_main then plays the view-mode close scenes and hides it.
            GameScene.Click(page, page + "/gui/bt_cam");
            Assert.True(GameScene.Active(Photo + "/cam"));
            Assert.False(GameScene.Active(page + "/gui"));
            GameScene.Click(Photo, Photo + "/cam/close");
            Assert.True(GameScene.Active(page + "/gui"));

            GameScene.Click(page, page + "/gui/bt_main");
            Assert.Equal("Start_ViewMode,ViewAction_close", GameScene.Played);
            Assert.False(GameScene.Active(page + "/gui"));
        }
    }

    /// <summary>
    /// Begin opens the pose editor and hides the pose gui, and expression opens the expression
    /// panel. showPoseMode is called again before the folder button for that reason. The folder
    /// opens the file folder for POSE files and shows the pose gui again on close.
    /// </summary>
    [Fact]
    public void PosePageButtonsOpenTheirPanels()
    {
        using (GameScene game = new GameScene())
        {
            game.SaveInGame(36000);
            game.Start();
            GameObject gui = GameScene.Find(Pose + "/gui");
            PosePage._instance.showPoseMode();

            GameScene.Click(Pose, Pose + "/gui/bt_begin");
            Assert.True(GameScene.Active("UI/PoseManager/edit"));
            Assert.False(gui.activeSelf);
            GameScene.Click(Pose, Pose + "/gui/bt_expression");
            Assert.True(GameScene.Active("UI/PoseManager/expression"));

            PosePage._instance.showPoseMode();
            GameScene.Click(Pose, Pose + "/gui/bt_folder");
            Assert.True(GameScene.Active("UI/FileManager/file_folder/gui"));
            Assert.Equal(eFileType.POSE, FileManager._instance.m_folder.m_type);
            Assert.False(gui.activeSelf);
            GameScene.Click("UI/FileManager/file_folder", "UI/FileManager/file_folder/gui/close");
            Assert.True(gui.activeSelf);

            // Save and share open their panels in POSE mode, and cam opens the photo camera. FBAD
            // opens the buy dialog, and Attention logs an OpenURL for the follow link held in
            // game_data.
            GameScene.Click(Pose, Pose + "/gui/bt_save");
            Assert.True(GameScene.Active("UI/FileManager/save_file/gui"));
            Assert.Equal(eFileType.POSE, save_file._instance.m_type);
            GameScene.Click(Pose, Pose + "/gui/bt_share");
            Assert.True(GameScene.Active("UI/ShareManager/share"));
            Assert.Equal(eFileType.POSE, ShareManager._instance.m_type);
            GameScene.Click(Pose, Pose + "/gui/bt_cam");
            Assert.True(GameScene.Active(Photo + "/cam"));
            GameScene.Click(Pose, Pose + "/gui/bt_FBAD");
            Assert.True(GameScene.Active("UI/Shop/BuyDialog"));
            GameScene.Click(Pose, Pose + "/gui/bt_Attention");
            Assert.True(GameScene.Logged("OpenURL " + game_data._instance.m_AttentionURL));
        }
    }

    /// <summary>
    /// The pose page's new entry asks with a Notice title before touching the pose. The two buttons
    /// either reset the pose or open the save dialog for poses.
    /// </summary>
    [Fact]
    public void NewPoseAsksFirstThenSavesOrResetsThePose()
    {
        using (GameScene game = new GameScene())
        {
            game.SaveInGame(36000);
            game.Start();
            string dialog = "UI/SelectDialog/gui";
            PosePage._instance.showPoseMode();

            GameScene.Send(Pose, "folderEvent", Pose + "/folder/new");
            Assert.True(GameScene.Active(dialog));
            Assert.Equal("Notice", GameScene.Text(dialog + "/title"));
            Assert.Equal("Save the current pose first?", GameScene.Text(dialog + "/message"));

            // "No": every joint back to its rest pose, 0 on each axis with a range of +-30.
            GameScene.Click("UI/SelectDialog", dialog + "/right");
            Assert.False(GameScene.Active(dialog));
            // After the reset the spine reads zero on all axes while the head reads 10 in z.
            GameScene.Near(Vector3.zero, GameScene.Find("UI/PoseManager/spine").transform.localEulerAngles);
            GameScene.Near(new Vector3(0, 0, 10), GameScene.Find("UI/PoseManager/head").transform.localEulerAngles);

            // "Yes": the save dialog for a pose, over the pose page.
            GameScene.Send(Pose, "folderEvent", Pose + "/folder/new");
            GameScene.Click("UI/SelectDialog", dialog + "/left");
            Assert.False(GameScene.Active(dialog));
            Assert.True(GameScene.Active("UI/FileManager/save_file/gui"));
            Assert.Equal(eFileType.POSE, save_file._instance.m_type);
            Assert.False(GameScene.Active(Pose + "/gui"));

            // A dialog opened with no events only closes.
            select_dialog_box._instance.openSelectDialogBox("t", "m", "l", "r", null, null);
            GameScene.Click("UI/SelectDialog", dialog + "/left");
            Assert.False(GameScene.Active(dialog));
        }
    }

    /// <summary>
    /// Builds a joint outside any scene, so reset and refresh are checked on their own. After reset
    /// each range's z holds a position: 0.5, 50/60, 1 and 0.5 for ranges 0 to 3, and m_add reads
    /// (100, 60, 40). Raising m_add.y to 30 moves range 0, the one tied to y, to 0 on refresh,
    /// while ranges 1 and 2 keep their values.
    /// </summary>
    [Fact]
    public void PoseValueResetAndRefreshMapRangesToAxes()
    {
        pose_value joint = new pose_value();
        // Ranges map to axes by the letters of m_range_name; only the first three set m_add.
        joint.m_range_name = "yxzw";
        joint.m_range = new List<Vector3>
        {
            new Vector3(-30, 30, 0), new Vector3(-10, 50, 0), new Vector3(0, 20, 0), new Vector3(-4, 4, 0),
        };

        joint.reset();
        GameScene.Near(new Vector3(100, 60, 40), joint.m_add);
        Assert.Equal(0.5f, joint.m_range[0].z, 4);
        Assert.Equal(50f / 60f, joint.m_range[1].z, 4);
        Assert.Equal(1f, joint.m_range[2].z, 4);
        Assert.Equal(0.5f, joint.m_range[3].z, 4);

        // refresh reads the positions back from m_add; an axis with no letter reads 0.
        joint.m_add.y = 30;
        joint.refresh();
        Assert.Equal(0f, joint.m_range[0].z, 4);
        Assert.Equal(50f / 60f, joint.m_range[1].z, 4);
        Assert.Equal(1f, joint.m_range[2].z, 4);
        Assert.Equal(-0.5f, joint.m_range[3].z, 4);
    }
}
