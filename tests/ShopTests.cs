/*
 * Drives the shop pages and the buy dialog through the GameScene harness and the game's message
 * center. Each test seeds diamonds, and gold where needed, through StartWith. It then opens a page
 * by button or message, clicks grid cells by item id, and checks item counts, balances, prompt
 * text and which pages are active. Buy opens the dialog for an item taken straight from game_data
 * and presses ok, so a purchase is tested without the grid. The recharge test credits diamonds
 * only after setting Stores.StoreService.PayForTests, and the ad test adds a Recorder to the
 * message center to count messages.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 6 and 7: the shop (select page, grids, buy dialog, wearing, its messages) and recharge
/// through the store stand-in; and the buy dialog's ad prompt (Primaryclothing).
/// </summary>
public class ShopTests
{
    /// <summary>
    /// Grid cells are found at this prefix plus the item id, as ClickCell and the Find calls build
    /// them.
    /// </summary>
    const string Grid = "UI/Shop/ShopGui/root/";
    const string Main = "UI/TrainMainPage/gui";

    // Keeps the messages delivered, for those nothing in the game receives.
    class Recorder : IMessage
    {
        /// <summary>
        /// Message types in the order they arrive, so a test can count how often one was sent.
        /// </summary>
        public List<string> Types = new List<string>();
        public void message(s_message message) { Types.Add(message.m_type); }
        /// <summary>
        /// Network messages are ignored; the member is there to satisfy IMessage.
        /// </summary>
        public void net_message(s_net_message message) { }
    }

    /// <summary>
    /// The diamond balance is set before SaveInGame and Start, and every shop test starts with the
    /// same argument of 3.
    /// </summary>
    static void StartWith(GameScene game, int dia)
    {
        PlayerPrefs.SetInt("dia", dia);
        game.SaveInGame(36000);
        game.Start(3);
    }

    /// <summary>
    /// The cell object is both the receiver and the sender of the click.
    /// </summary>
    static void ClickCell(string id)
    {
        GameScene.Click(Grid + id, Grid + id);
    }

    /// <summary>
    /// Opens the buy dialog for the item's table entry with the shop gui behind it, then presses
    /// ok. The result is left to the caller to check.
    /// </summary>
    static void Buy(int id)
    {
        ShopManager._instance.OpenBuyDialog(game_data._instance.get_t_item(id), ShopManager._instance.m_shop.gameObject);
        GameScene.Click("UI/Shop/BuyDialog", "UI/Shop/BuyDialog/ok");
    }

    /// <summary>
    /// With 500 diamonds, the shop button hides the main page and shows three cards with the
    /// balance, and card 1 leads to the Decorations tab.
    /// </summary>
    [Fact]
    public void AnItemBoughtFromTheRoomCardCostsDiamondsAndCloseGoesBack()
    {
        using (GameScene game = new GameScene())
        {
            StartWith(game, 500);
            GameScene.Click("UI/TrainMainPage", Main + "/bt_shop");
            Assert.False(GameScene.Active(Main));
            Assert.Equal(3, GameScene.Find("UI/Shop/SelectPage/select").transform.childCount);
            Assert.Equal("500", GameScene.Text("UI/Shop/SelectPage/theme/dia/Label"));

            GameScene.Send("UI/Shop", "select", "UI/Shop/SelectPage/select/1");
            Assert.False(GameScene.Active("UI/Shop/SelectPage"));
            Assert.Equal("Decorations", GameScene.Text("UI/Shop/ShopGui/boothRoot/9/Label"));
            ClickCell("9001");
            Assert.True(GameScene.Active("UI/Shop/BuyDialog"));
            Assert.Equal("Buy Flower vase?", GameScene.Text("UI/Shop/BuyDialog/des"));

            // The vase costs 20, leaving 480. Its count becomes 1 and the bought prompt and new
            // balance appear.
            GameScene.Click("UI/Shop/BuyDialog", "UI/Shop/BuyDialog/ok");
            Assert.False(GameScene.Active("UI/Shop/BuyDialog"));
            Assert.Equal(480, PlayerPrefs.GetInt("dia"));
            Assert.Equal(1, PlayerPrefs.GetInt("item_9001"));
            Assert.Equal("Flower vase bought.", GameScene.Text("Systems/Prompt/Label"));
            Assert.Equal("480", GameScene.Text("UI/Shop/ShopGui/dia"));
            // Owned now: a click uses it instead of offering it again.
            ClickCell("9001");
            Assert.False(GameScene.Active("UI/Shop/BuyDialog"));

            // After close, the main page also shows 480.
            GameScene.Click("UI/Shop/ShopGui", "UI/Shop/ShopGui/close");
            Assert.False(GameScene.Active("UI/Shop/ShopGui"));
            Assert.True(GameScene.Active(Main));
            Assert.Equal("480", GameScene.Text(Main + "/dia/Label"));
        }
    }

    /// <summary>
    /// The mystery button opens its own ShopGui with four tabs.
    /// </summary>
    [Fact]
    public void TheMysteryPageShowsItsTabsAndBuysFromItsGrid()
    {
        using (GameScene game = new GameScene())
        {
            StartWith(game, 500);
            const string Page = "UI/Shop/Mystery/ShopGui";
            GameScene.Click("UI/TrainMainPage", Main + "/bt_mystrcal");
            Assert.False(GameScene.Active(Main));
            Assert.Equal(4, GameScene.Find(Page + "/boothRoot").transform.childCount);
            Assert.Equal("Lips", GameScene.Text(Page + "/boothRoot/16/Label"));

            GameScene.Click(Page + "/root/16001", Page + "/root/16001");
            Assert.Equal("Buy Pink lipstick?", GameScene.Text("UI/Shop/BuyDialog/des"));
            // Buying 16001 there costs 20 and sets its count to 1, and the main shop's gui stays
            // inactive.
            GameScene.Click("UI/Shop/BuyDialog", "UI/Shop/BuyDialog/ok");
            Assert.Equal(480, PlayerPrefs.GetInt("dia"));
            Assert.Equal(1, PlayerPrefs.GetInt("item_16001"));
            Assert.False(GameScene.Active("UI/Shop/ShopGui"));

            // Choosing tab 17 builds its grid; finding 17001 is the check. Close then hides the
            // mystery page and returns to the main page.
            GameScene.Send(Page, "select", Page + "/boothRoot/17");
            GameScene.Find(Page + "/root/17001");
            GameScene.Click(Page, Page + "/close");
            Assert.False(GameScene.Active("UI/Shop/Mystery"));
            Assert.True(GameScene.Active(Main));
        }
    }

    /// <summary>
    /// With 15 diamonds, the 20-diamond vase is refused: balance and count stay as they were, the
    /// not-enough prompt shows and the dialog closes.
    /// </summary>
    [Fact]
    public void TooFewDiamondsBuyNothingAndType24GivesFive()
    {
        using (GameScene game = new GameScene())
        {
            StartWith(game, 15);
            Buy(9001); // 20 diamonds
            Assert.Equal(15, PlayerPrefs.GetInt("dia"));
            Assert.Equal(0, PlayerPrefs.GetInt("item_9001"));
            Assert.Equal("Not enough diamonds.", GameScene.Text("Systems/Prompt/Label"));
            Assert.False(GameScene.Active("UI/Shop/BuyDialog"));

            // The 10-diamond item 24001 then goes through, leaving 5, and its count becomes 5
            // rather than 1.
            Buy(24001); // 10 diamonds for five seed bags
            Assert.Equal(5, PlayerPrefs.GetInt("dia"));
            Assert.Equal(5, PlayerPrefs.GetInt("item_24001"));
        }
    }

    /// <summary>
    /// Card 2 opens the grid. Buying a structure plays its scene and hides the shop and the main
    /// page, and both come back once the scene is over.
    /// </summary>
    [Fact]
    public void AStructureFromItsTabPlaysItsSceneThenTheShopShowsStructures()
    {
        using (GameScene game = new GameScene())
        {
            StartWith(game, 500);
            GameScene.Click("UI/TrainMainPage", Main + "/bt_shop");
            GameScene.Send("UI/Shop", "select", "UI/Shop/SelectPage/select/2");
            // Back from the recharge view to the tabs, a tab's grid shows again.
            GameScene.Click("UI/Shop/ShopGui", "UI/Shop/ShopGui/showRecharge");
            GameScene.Click("UI/Shop/ShopGui", "UI/Shop/ShopGui/close");
            GameScene.Send("UI/Shop/ShopGui", "select", "UI/Shop/ShopGui/boothRoot/24");
            Assert.True(GameScene.Active("UI/Shop/ShopGui/root"));
            GameScene.Find(Grid + "24001");
            GameScene.Send("UI/Shop/ShopGui", "select", "UI/Shop/ShopGui/boothRoot/30");
            // The treadmill costs 100, leaving 400. learn_treadmill plays and both the shop and
            // the main page are hidden.
            ClickCell("30001"); // the treadmill, 100 diamonds
            GameScene.Click("UI/Shop/BuyDialog", "UI/Shop/BuyDialog/ok");
            Assert.Equal(400, PlayerPrefs.GetInt("dia"));
            Assert.Equal(1, PlayerPrefs.GetInt("item_30001"));
            Assert.Equal("game,learn_treadmill", GameScene.Played);
            Assert.False(GameScene.Active("UI/Shop/ShopGui"));
            Assert.False(GameScene.Active(Main));

            // After 10.5 s the shop is back with exactly two structure cells, 30001 and 30002.
            GameScene.Run(10.5f);
            Assert.True(GameScene.Active("UI/Shop/ShopGui"));
            GameScene.Find(Grid + "30001");
            GameScene.Find(Grid + "30002");
            Assert.Equal(2, GameScene.Find("UI/Shop/ShopGui/root").transform.childCount);
            Assert.True(GameScene.Active(Main)); // the time update opens the main page again
        }
    }

    /// <summary>
    /// An owned wearable is worn on click, and during leisure a dress plays its change scene.
    /// </summary>
    [Fact]
    public void AnOwnedWearableIsWornAndADressInLeisurePlaysItsScene()
    {
        using (GameScene game = new GameScene())
        {
            StartWith(game, 500);
            // As a guide scene opens the shop: with the apparel card.
            GameScene.Message("Init_Select_type");
            // The guide message adds a fourth card, and card 0's opening grid shows 2001.
            Assert.Equal(4, GameScene.Find("UI/Shop/SelectPage/select").transform.childCount);
            GameScene.Send("UI/Shop", "select", "UI/Shop/SelectPage/select/0");
            GameScene.Find(Grid + "2001");

            GameScene.Send("UI/Shop/ShopGui", "select", "UI/Shop/ShopGui/boothRoot/1");
            // Short hair costs 30, leaving 470. Clicking the now owned cell records 1001 as
            // AutonomyItemPart1 with the wear-later prompt and no dialog.
            Buy(1001); // short hair, 30 diamonds
            Assert.Equal(470, PlayerPrefs.GetInt("dia"));
            ClickCell("1001");
            Assert.Equal(1001, PlayerPrefs.GetInt("AutonomyItemPart1"));
            Assert.Equal("She will wear it next time she changes.", GameScene.Text("Systems/Prompt/Label"));
            Assert.False(GameScene.Active("UI/Shop/BuyDialog"));

            // During leisure a dress closes the shop, plays its scene and is put on a second later.
            PlayerPrefs.SetInt("now_schedule_type", 11);
            PlayerPrefs.SetInt("item_2001", 1);
            GameScene.Send("UI/Shop/ShopGui", "select", "UI/Shop/ShopGui/boothRoot/2");
            ClickCell("2001");
            // After 1.5 s the dress is in part 2, change_dress01 has played, and girl01 carries
            // the dress01 part.
            GameScene.Run(1.5f);
            Assert.False(GameScene.Active("UI/Shop/ShopGui"));
            Assert.Equal(2001, PlayerPrefs.GetInt("AutonomyItemPart2"));
            Assert.Equal("game,change_dress01", GameScene.Played);
            Assert.True(GameScene.Find("World/Units/girl01").GetComponent<unit>().m_parts.ContainsKey("dress01"));
        }
    }

    /// <summary>
    /// Open_Shop_type 0 opens the apparel page on the Clothes tab. After buying 2001 the grid still
    /// shows that tab, with 2001 present and the hair cell 1001 absent.
    /// </summary>
    [Fact]
    public void TheApparelPageRedrawsTheTypeItOpenedOnAfterABuy()
    {
        using (GameScene game = new GameScene())
        {
            StartWith(game, 500);
            GameScene.Message("Open_Shop_type", "0");
            Buy(2001); // the summer dress, on the Clothes tab the page opens on
            Assert.Equal(1, PlayerPrefs.GetInt("item_2001"));
            GameScene.Find(Grid + "2001");
            Assert.Null(PlayerLoop.Find("Scene/" + Grid + "1001"));
        }
    }

    /// <summary>
    /// openDressGUI shows tab 5, the room card shows Decorations, and openDressGUI again shows
    /// 2001, so neither page picks up the other's categories.
    /// </summary>
    [Fact]
    public void EachShopPageKeepsItsOwnCategoriesTypeAndButtons()
    {
        using (GameScene game = new GameScene())
        {
            StartWith(game, 500);
            // The dress page, then the room card: each shows its own categories.
            ShopManager._instance.openDressGUI();
            GameScene.Find("UI/Shop/ShopGui/boothRoot/5");
            ShopManager._instance.closeShopGUI();
            GameScene.Click("UI/TrainMainPage", Main + "/bt_shop");
            GameScene.Send("UI/Shop", "select", "UI/Shop/SelectPage/select/1");
            Assert.Equal("Decorations", GameScene.Text("UI/Shop/ShopGui/boothRoot/9/Label"));
            ShopManager._instance.closeShopGUI();
            ShopManager._instance.openDressGUI();
            GameScene.Find(Grid + "2001");
            ShopManager._instance.closeShopGUI();
            // A select page the shop button built gets the apparel card when a scene asks for it.
            GameScene.Message("Init_Select_type");
            Assert.Equal(4, GameScene.Find("UI/Shop/SelectPage/select").transform.childCount);

            // Open_show_type redraws the tab last chosen, in the page's own layout.
            GameScene.Message("Open_Shop_type", "2");
            GameScene.Send("UI/Shop/ShopGui", "select", "UI/Shop/ShopGui/boothRoot/24");
            GameScene.Message("Open_show_type");
            GameScene.Find(Grid + "24001");
            GameScene.Message("Open_Shop_type", "0");
            GameScene.Send("UI/Shop/ShopGui", "select", "UI/Shop/ShopGui/boothRoot/1");
            // The cell's position before Open_show_type is kept, so the redraw can be shown to
            // place it in the same spot.
            Vector3 cell = GameScene.Find(Grid + "1002").transform.localPosition;
            GameScene.Message("Open_show_type");
            GameScene.Near(cell, GameScene.Find(Grid + "1002").transform.localPosition);

            // A dialog opened without its buttons' colliders has them back at the next open.
            s_t_item vase = game_data._instance.get_t_item(9001);
            ShopManager._instance.m_buyDialog.openDialog(vase, null, false);
            ShopManager._instance.OpenBuyDialog(vase);
            Assert.True(GameScene.Find("UI/Shop/BuyDialog/ok").GetComponent<BoxCollider>().enabled);
        }
    }

    /// <summary>
    /// With 1000 gold, Open_Shop_type 2 shows 13001 and Close_Shop closes it. show_recharge_gui
    /// shows the 8001 cell, and UpdateMystrcalGUI rebuilds the mystery grid even after Close_Shop.
    /// </summary>
    [Fact]
    public void TheShopsMessagesOpenCloseAndBuyWithGold()
    {
        using (GameScene game = new GameScene())
        {
            PlayerPrefs.SetInt("gold", 1000);
            StartWith(game, 500);
            GameScene.Message("Open_Shop_type", "2");
            GameScene.Find(Grid + "13001");
            GameScene.Message("Close_Shop");
            Assert.False(GameScene.Active("UI/Shop/ShopGui"));

            GameScene.Message("show_recharge_gui");
            GameScene.Find(Grid + "8001");
            GameScene.Message("OpenMystrcalGUI");
            Assert.True(GameScene.Active("UI/Shop/Mystery"));
            GameScene.Message("Close_Shop");
            GameScene.Message("UpdateMystrcalGUI");
            GameScene.Find("UI/Shop/Mystery/ShopGui/root/16001");

            // A buy_item message carrying ribbon 3001 spends 200 of the gold and no diamonds. It
            // puts the ribbon in part 3, closes the mystery page and shows the main page.
            s_message buy = new s_message();
            buy.m_type = "buy_item";
            buy.m_object.Add(game_data._instance.get_t_item(3001)); // a ribbon, 200 gold
            cmessage_center._instance.add_message(buy);
            GameScene.Run(0.1f);
            Assert.Equal(1, PlayerPrefs.GetInt("item_3001"));
            Assert.Equal(800, PlayerPrefs.GetInt("gold"));
            Assert.Equal(500, PlayerPrefs.GetInt("dia"));
            Assert.Equal(3001, PlayerPrefs.GetInt("AutonomyItemPart3"));
            Assert.False(GameScene.Active("UI/Shop/Mystery"));
            Assert.True(GameScene.Active(Main));

            // Lever_Upgrade_Prompt with item 4001 also puts that item in part 4.
            s_message level = new s_message();
            level.m_type = "Lever_Upgrade_Prompt";
            level.m_object.Add(game_data._instance.get_t_item(4001));
            cmessage_center._instance.add_message(level);
            GameScene.Run(0.1f);
            Assert.Equal(4001, PlayerPrefs.GetInt("AutonomyItemPart4"));
        }
    }

    /// <summary>
    /// The masonry button lists two recharge cells, the first named 60 diamonds.
    /// </summary>
    [Fact]
    public void ARechargeCreditsDiamondsOnlyWhenTheStorePays()
    {
        using (GameScene game = new GameScene())
        {
            StartWith(game, 500);
            GameScene.Click("UI/TrainMainPage", Main + "/bt_masonry");
            Assert.Equal(2, GameScene.Find("UI/Shop/ShopGui/root").transform.childCount);
            Assert.Equal("60 diamonds", GameScene.Text(Grid + "8001/name"));

            // Without PayForTests the click credits nothing and leaves no loading screen.
            ClickCell("8001");
            Assert.False(GameScene.Active("UI/Loading/gui"));
            Assert.Equal(500, PlayerPrefs.GetInt("dia"));

            Stores.StoreService.PayForTests = true;
            // With it set, the same click takes 500 to 560, shows the added prompt, updates the
            // main page label and leaves no loading screen.
            ClickCell("8001");
            Assert.Equal(560, PlayerPrefs.GetInt("dia"));
            Assert.Equal("Diamonds added.", GameScene.Text("Systems/Prompt/Label"));
            Assert.Equal("560", GameScene.Text(Main + "/dia/Label"));
            Assert.False(GameScene.Active("UI/Loading/gui"));
        }
    }

    /// <summary>
    /// The pose page's FBAD button opens the buy dialog as an ad prompt, with its text in des_2.
    /// </summary>
    [Fact]
    public void TheAdPromptsOkSendsFacebookAdsAndBuysNothing()
    {
        using (GameScene game = new GameScene())
        {
            StartWith(game, 500);
            Recorder recorder = new Recorder();
            // The recorder is registered before the click so that the FacebookAds message reaches
            // its list.
            cmessage_center._instance.add_handle(recorder);
            GameScene.Click("UI/PosePage", "UI/PosePage/gui/bt_FBAD");
            Assert.True(GameScene.Active("UI/Shop/BuyDialog"));
            Assert.Equal("Watch a short ad for a reward?", GameScene.Text("UI/Shop/BuyDialog/des_2"));

            // Ok sends FacebookAds, closes the dialog and leaves the 500 diamonds untouched.
            GameScene.Click("UI/Shop/BuyDialog", "UI/Shop/BuyDialog/ok");
            GameScene.Run(0.1f);
            Assert.Contains("FacebookAds", recorder.Types);
            Assert.False(GameScene.Active("UI/Shop/BuyDialog"));
            Assert.Equal(500, PlayerPrefs.GetInt("dia"));

            // A buy dialog opened afterwards buys again.
            Buy(9001);
            Assert.Equal(480, PlayerPrefs.GetInt("dia"));
            Assert.Single(recorder.Types.FindAll(type => type == "FacebookAds"));
        }
    }
}
