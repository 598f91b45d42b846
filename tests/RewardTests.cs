using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Reward pickups: laid for the time away, growing, collected, refilled, banked on destroy
/// and pause; super reward pickups.
/// </summary>
public class RewardTests
{
    const string Dia = "UI/RandomReward/DiaRoot";
    const string Good = "UI/RandomReward/GoodRoot";

    internal static int[] Nums(string root)
    {
        List<int> nums = new List<int>();
        foreach (RandomReward pickup in GameScene.Find(root).GetComponentsInChildren<RandomReward>())
        {
            nums.Add(pickup.num);
        }
        return nums.ToArray();
    }

    static RandomReward First(string root)
    {
        return GameScene.Find(root).GetComponentInChildren<RandomReward>();
    }

    // Clears the layer (what was on it banked), sets the bank, lays a reward for that time away.
    static int[] Lay(bool dia, int time, int banked = -1)
    {
        RandomReward_gui._instance.JumpUpdateRandom();
        GameScene.Run(0.05f);
        string key = dia ? "GameRewardDia" : "GameRewardGood";
        PlayerPrefs.DeleteKey(key);
        if (banked >= 0)
        {
            PlayerPrefs.SetInt(key, banked);
        }
        if (dia)
        {
            RandomReward_gui._instance.InitGameRewardDia(time);
        }
        else
        {
            RandomReward_gui._instance.InitGameRewardGood(time);
        }
        return Nums(dia ? Dia : Good);
    }

    [Fact]
    public void PickupsForTheTimeAwayGrowAreCollectedAndRefilled()
    {
        using (GameScene game = new GameScene())
        {
            // 1000 s away: diamonds 1000 -> 60 + 40; affection 1000 -> 500
            game.SaveInGame(46800, 1000);
            game.Start();
            // the layer is on screen with the main page
            Assert.Equal(Vector3.zero, GameScene.Find("UI/RandomReward").transform.localPosition);
            Assert.Equal(new[] { 60, 40 }, Nums(Dia));
            Assert.Equal(new[] { 500 }, Nums(Good));
            GameScene.Run(15);
            Assert.Equal(new[] { 60, 41 }, Nums(Dia));

            GameScene.Send(Dia + "/pickup(Clone)", "select", Dia + "/pickup(Clone)/AddDia");
            Assert.Equal(60, PlayerPrefs.GetInt("dia"));
            Assert.Equal("60", GameScene.Text("UI/TrainMainPage/gui/dia/Label"));
            Assert.Contains(Debug.History, line => line.StartsWith("TalkingData OnReward 60 "));
            // back to the pool; 41 of 60 left is not full enough for a refill
            Assert.Equal(new[] { 41 }, Run(Dia, 3.5f));
            Assert.Single(Run(Dia, 10));

            int affection = First(Good).num;
            GameScene.Send(Good + "/pickup(Clone)", "select", Good + "/pickup(Clone)/AddGood");
            Assert.Equal(affection, PlayerPrefs.GetInt("TrainValue_GoodFeeling"));
            GameScene.Run(3.1f);
            Assert.Equal("2", GameScene.Text("UI/TrainMainPage/gui/feel/BG/lever"));
            // the emptied affection layer gets a new small pickup 2 s after the old one is pooled
            Assert.Equal(new[] { 1 }, Run(Good, 2.5f));
        }
    }

    static int[] Run(string root, float seconds)
    {
        GameScene.Run(seconds);
        return Nums(root);
    }

    [Fact]
    public void RewardsSplitIntoPickupsWithTheBankAdded()
    {
        using (GameScene game = new GameScene())
        {
            game.SaveInGame(49800);
            game.Start();
            // diamonds: one pickup a 600, full ones 60, the last the rest / 10; at most six, each at most 60
            Assert.Equal(new[] { 60, 60, 30 }, Lay(true, 1500));
            Assert.Equal(new[] { 60, 60, 60, 60, 60, 60 }, Lay(true, 5000));
            Assert.True(First(Dia).m_aura.gameObject.activeSelf);
            Assert.Equal(new[] { 1 }, Lay(true, 0));
            // a banked diamond counts 10
            Assert.Equal(new[] { 8 }, Lay(true, 30, 5));
            Assert.Equal(0, PlayerPrefs.GetInt("GameRewardDia"));

            // affection: one pickup a 1200, full ones 600, the last the rest / 2; banked counts 2
            Assert.Equal(new[] { 600, 600, 50 }, Lay(false, 2500));
            Assert.Equal(new[] { 100 }, Lay(false, 100, 50));
            Assert.Equal(0, PlayerPrefs.GetInt("GameRewardGood"));
            // nothing banked and no time: a small one 2 s later
            Assert.Empty(Lay(false, 0, 0));
            Assert.Equal(new[] { 1 }, Run(Good, 2.1f));
        }
    }

    [Fact]
    public void RefillAddsOnlyToAnEmptyOrFullLayerOfLessThanSix()
    {
        using (GameScene game = new GameScene())
        {
            game.SaveInGame(49800);
            game.Start();
            RandomReward_gui._instance.JumpUpdateRandom();
            GameScene.Run(0.05f);
            // empty: one small diamond pickup after 10 s, one affection pickup after 2 s
            RandomReward_gui._instance.AddGameReward(true);
            RandomReward_gui._instance.AddGameReward();
            Assert.Equal(new[] { 1 }, Run(Good, 2.1f));
            Assert.Empty(Run(Dia, 7.5f));
            Assert.Equal(new[] { 1 }, Run(Dia, 0.5f));
            // one not full: none
            RandomReward_gui._instance.AddGameReward(true);
            Assert.Single(Run(Dia, 10.1f));
            // all full: one more, unless no longer full when the wait is over
            Lay(true, 1200);
            RandomReward_gui._instance.AddGameReward(true);
            Assert.Equal(new[] { 60, 60, 1 }, Run(Dia, 10.1f));
            Lay(true, 1200);
            RandomReward_gui._instance.AddGameReward(true);
            RandomReward_gui._instance.InitGameRewardDia(0);
            Assert.Equal(new[] { 60, 60, 1 }, Run(Dia, 10.1f));
            // six: none
            Lay(true, 3600);
            RandomReward_gui._instance.AddGameReward(true);
            Assert.Equal(6, Run(Dia, 10.1f).Length);
        }
    }

    [Fact]
    public void PickupsAreBankedWhenDestroyedOrPausedAndComeBackWithTheTimeAway()
    {
        using (GameScene game = new GameScene())
        {
            game.SaveInGame(46800, 1000);
            game.Start();
            Object.Destroy(First(Dia).gameObject);
            GameScene.Run(0.05f);
            Assert.Equal(60, PlayerPrefs.GetInt("GameRewardDia"));

            int affection = First(Good).num;
            PlayerLoop.SendApplicationPause(true);
            GameScene.Run(0.05f);
            Assert.Equal(100, PlayerPrefs.GetInt("GameRewardDia"));
            Assert.Equal(affection, PlayerPrefs.GetInt("GameRewardGood"));
            Assert.Empty(Nums(Dia));
            Assert.Empty(Nums(Good));

            // back after 600 s: the clock catches up; diamonds 600 + 10 x 100, affection 600 + 2 x banked
            ClockTests.Away(600);
            PlayerLoop.SendApplicationPause(false);
            GameScene.Run(0.2f);
            Assert.Equal("14:20", GameScene.Text("UI/TrainMainPage/gui/time"));
            Assert.Equal(new[] { 60, 60, 40 }, Nums(Dia));
            Assert.Equal(new[] { 600, (600 + 2 * affection - 1200) / 2 }, Nums(Good));
            Assert.Equal(0, PlayerPrefs.GetInt("GameRewardDia"));

            // Affection collected is not banked again when its bubble goes within the three seconds.
            int banked = PlayerPrefs.GetInt("GameRewardGood");
            GameScene.Send(Good + "/pickup(Clone)", "select", Good + "/pickup(Clone)/AddGood");
            Object.Destroy(First(Good).gameObject);
            GameScene.Run(0.05f);
            Assert.Equal(banked, PlayerPrefs.GetInt("GameRewardGood"));
        }
    }

    [Fact]
    public void SuperRewardsOpenTheBonusPopupAndComeBackWithTheLayer()
    {
        using (GameScene game = new GameScene())
        {
            game.SaveInGame(49800);
            game.Start();
            Transform super = GameScene.Find("UI/RandomReward/GoodSuperRoot").transform;
            for (int i = 0; i < 4; i++)
            {
                RandomReward_gui._instance.AddSuperReward();
            }
            Assert.Equal(3, super.childCount);
            Assert.Equal(3, PlayerPrefs.GetInt("SuperRewardNum"));

            // hide and show all
            RandomReward_gui._instance.hideAllObj();
            GameScene.Run(0.6f);
            Assert.Equal(0, super.Find("AddSuperGood").localScale.x);
            Assert.Equal(0, First(Dia).transform.localScale.x);
            RandomReward_gui._instance.ShowAllObj();
            GameScene.Run(0.7f);
            Assert.Equal(1, super.Find("AddSuperGood").localScale.x);
            Assert.Equal(1, First(Dia).transform.localScale.x);

            GameScene.Send("UI/RandomReward", "OnClick", "UI/RandomReward/GoodSuperRoot/AddSuperGood");
            int bonus = PlayerPrefs.GetInt("TrainValue_GoodFeeling");
            Assert.InRange(bonus, 10, 30);
            Assert.True(GameScene.Find("UI/GoodSuperRandom/SuperReward").activeSelf);
            Assert.Equal("+" + bonus, GameScene.Text("UI/GoodSuperRandom/SuperReward/bonus"));
            Assert.Equal(20, GameScene.Find("UI/TrainMainPage/gui/feel/BG").GetComponent<UIPanel>().depth);
            Assert.Equal(2, super.childCount);
            Assert.Equal(2, PlayerPrefs.GetInt("SuperRewardNum"));
            GameScene.Click("UI/GoodSuperRandom", "UI/GoodSuperRandom/SuperReward/close");
            Assert.False(GameScene.Find("UI/GoodSuperRandom/SuperReward").activeSelf);
            Assert.Equal(2, GameScene.Find("UI/TrainMainPage/gui/feel/BG").GetComponent<UIPanel>().depth);

            // laid again (jump, pause): the two left come back
            RandomReward_gui._instance.JumpUpdateRandom();
            GameScene.Run(0.05f);
            Assert.Equal(2, super.childCount);
            Assert.Equal(2, PlayerPrefs.GetInt("SuperRewardNum"));

        }
    }
}
