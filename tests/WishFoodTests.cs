using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Wish food: the wish bands, the bt_Time page and a satisfied wish.
/// </summary>
public class WishFoodTests
{
    const string Page = "UI/WishFood/page/";

    static void OpenWishPage()
    {
        GameScene.Click("UI/TrainMainPage", "UI/TrainMainPage/gui/bt_Time");
    }

    static void CloseWishPage()
    {
        GameScene.Send("UI/WishFood", "OnClick", "UI/WishFood/page/close");
    }

    [Fact]
    public void AWishedSnackIsEatenAndThePageShowsTheWishLeft()
    {
        using (GameScene game = new GameScene())
        {
            // What the 09:30 band left: a cake and a juice wished for, and one cake held.
            PlayerPrefs.SetInt("WishFoodTyge", 1);
            PlayerPrefs.SetInt("WishFoodID", 22001);
            PlayerPrefs.SetInt("WishWaterID", 21001);
            PlayerPrefs.SetInt("item_22001", 1);
            game.SaveInGame(35000); // 09:43, the morning snack
            game.Start(3);

            Assert.True(GameScene.Logged("play_director game,eat_cake"));
            Assert.Equal(0, PlayerPrefs.GetInt("item_22001"));
            Assert.Equal(1, PlayerPrefs.GetInt("SuperRewardNum"));
            Assert.Equal(1, GameScene.Find("UI/RandomReward/GoodSuperRoot").transform.childCount);

            OpenWishPage();
            Assert.False(GameScene.Find("UI/TrainMainPage/gui").activeSelf);
            Assert.True(GameScene.Find(Page + "one").activeSelf);
            Assert.False(GameScene.Find(Page + "two").activeSelf);
            Assert.Equal("Juice", GameScene.Text(Page + "one/des"));
            Assert.Equal("10:00~10:30", GameScene.Text(Page + "one/time"));
            // The notices of the tasks two before through two after the morning snack (task 4).
            Assert.Equal("Breakfast", GameScene.Text(Page + "date/Tips1"));
            Assert.Equal("10:30~12:30", GameScene.Text(Page + "date/time5"));

            CloseWishPage();
            Assert.False(GameScene.Find("UI/WishFood/page").activeSelf);
            Assert.True(GameScene.Find("UI/TrainMainPage/gui").activeSelf);
        }
    }

    [Fact]
    public void EachBandDrawsItsWishesOnceAndThePageShowsOneOrTwo()
    {
        using (GameScene game = new GameScene())
        {
            game.SaveInGame(3600); // 01:00, asleep: the night band is the morning's
            game.Start(3);
            Assert.Equal(22001, PlayerPrefs.GetInt("WishFoodID"));
            Assert.Equal(21001, PlayerPrefs.GetInt("WishWaterID"));
            OpenWishPage();
            Assert.True(GameScene.Find(Page + "two").activeSelf);
            Assert.Equal("Cake", GameScene.Text(Page + "two/des1"));
            Assert.Equal("09:30~10:00", GameScene.Text(Page + "two/time1"));
            Assert.Equal("10:00~10:30", GameScene.Text(Page + "two/time2"));
            // Task 0 wraps: its notices run from task 19 to task 2.
            Assert.Equal("Evening rest", GameScene.Text(Page + "date/Tips1"));
            Assert.Equal("Breakfast", GameScene.Text(Page + "date/Tips5"));
            CloseWishPage();

            // A wish eaten within its band is not drawn again until the band changes.
            PlayerPrefs.DeleteKey("WishFoodID");
            WishFood._instance.ShowWishFood(30000);
            Assert.False(PlayerPrefs.HasKey("WishFoodID"));

            // Lunch band: a sandwich at 12:30 and a milk tea at 13:00.
            WishFood._instance.ShowWishFood(40000);
            Assert.Equal(22002, PlayerPrefs.GetInt("WishFoodID"));
            Assert.Equal(21002, PlayerPrefs.GetInt("WishWaterID"));

            // Between lunch and the drink only the drink is left.
            WishFood._instance.ShowWishFood(46000);
            Assert.False(PlayerPrefs.HasKey("WishFoodID"));
            OpenWishPage();
            Assert.True(GameScene.Find(Page + "one").activeSelf);
            Assert.Equal("Milk tea", GameScene.Text(Page + "one/des"));
            Assert.Equal("13:00~13:30", GameScene.Text(Page + "one/time"));
            CloseWishPage();

            // The afternoon band wishes for a snack only.
            WishFood._instance.ShowWishFood(50000);
            Assert.False(PlayerPrefs.HasKey("WishWaterID"));
            Assert.Contains(PlayerPrefs.GetInt("WishFoodID"), new[] { 22001, 22002 });
            OpenWishPage();
            Assert.True(GameScene.Find(Page + "one").activeSelf);
            Assert.Equal("14:30~15:00", GameScene.Text(Page + "one/time"));
            CloseWishPage();

            // Evening band: a sandwich at 18:00 and a juice at 18:30.
            WishFood._instance.ShowWishFood(60000);
            Assert.Equal(22002, PlayerPrefs.GetInt("WishFoodID"));
            Assert.Equal(21001, PlayerPrefs.GetInt("WishWaterID"));
        }
    }

    [Fact]
    public void BetweenTwoWishesTheDrinkDrawnIsStoredAndShown()
    {
        using (GameScene game = new GameScene())
        {
            game.SaveInGame(36000); // 10:00, no wish stored yet
            game.Start(3);
            OpenWishPage();
            Assert.Equal(21001, PlayerPrefs.GetInt("WishWaterID"));
            Assert.True(GameScene.Find(Page + "one").activeSelf);
            Assert.Equal("Juice", GameScene.Text(Page + "one/des"));
        }
    }

    [Fact]
    public void TheEveningFoodWishIsMetAtDinner()
    {
        using (GameScene game = new GameScene())
        {
            // 17:30 in chores, its action replayed: the evening band draws its wishes
            ClockTests.Start(game, 63000, 0, "now_task_id=13", "now_action_name=game,water_flowers", "item_22002=1");
            ManagerCtrl._instance.JumpToNextNode();
            GameScene.Run(1);
            Assert.Equal("game,eat_sandwich", GameScene.Played);
            Assert.Equal(0, PlayerPrefs.GetInt("item_22002"));
            Assert.Equal(1, PlayerPrefs.GetInt("SuperRewardNum"));
        }
    }

    [Fact]
    public void EnjoyFoodPaysOnlyForAWishedItemInTheList()
    {
        using (GameScene game = new GameScene())
        {
            game.SaveInGame(3600);
            game.Start(3);
            List<s_t_schedule> rows = ManagerCtrl._instance.m_schedule.m_schedules;
            List<s_t_schedule> drinks = rows.FindAll(row => row.m_type == 8);
            List<s_t_schedule> morningMeals = rows.FindAll(row => row.m_type == 5 && row.m_cast_id_0 != 22002);
            PlayerPrefs.SetInt("WishFoodID", 22002);
            PlayerPrefs.SetInt("WishWaterID", 21002);
            PlayerPrefs.SetInt("item_22002", 1);
            PlayerPrefs.SetInt("item_21002", 1);
            PlayerPrefs.DeleteKey("SuperRewardNum");

            // No wished sandwich among the rows: nothing chosen, paid or cleared.
            Assert.Equal(0, ManagerCtrl._instance.EnjoyFood(5, morningMeals).m_cast_id_0);
            Assert.Equal(22002, PlayerPrefs.GetInt("WishFoodID"));
            Assert.Equal(1, PlayerPrefs.GetInt("item_22002"));
            // A meal wish does not answer a drink.
            Assert.Equal(0, ManagerCtrl._instance.EnjoyFood(6, drinks).m_cast_id_0);
            Assert.False(PlayerPrefs.HasKey("SuperRewardNum"));

            // The wished drink: its row, the item paid, the wish cleared, a super reward.
            s_t_schedule chosen = ManagerCtrl._instance.EnjoyFood(8, drinks);
            Assert.Equal("game,drink_milk_tea", chosen.m_action);
            Assert.Equal(0, PlayerPrefs.GetInt("item_21002"));
            Assert.False(PlayerPrefs.HasKey("WishWaterID"));
            Assert.Equal(1, PlayerPrefs.GetInt("SuperRewardNum"));
            // Type 6 counts as a meal.
            Assert.Equal("game,eat_sandwich", ManagerCtrl._instance.EnjoyFood(6, rows).m_action);
            Assert.Equal(0, PlayerPrefs.GetInt("item_22002"));
            Assert.Equal(2, GameScene.Find("UI/RandomReward/GoodSuperRoot").transform.childCount);
        }
    }
}
