/*
 * Opens the silo at (8, 4) and the barn at (10, 5) and checks their item lists and the detail
 * shown while an item is held. It also checks upgrades, which use up their supplies or buy missing
 * ones with gems, and selling for gold.
 */
using UnityEngine;
using Xunit;

public class StorageTests
{
    // A finger held on an item of the list: its details, hidden when it lifts.
    static string Details(Game game, string item)
    {
        // The screen is captured before release, while the detail is still up.
        string screen = game.Do("hold " + item + " 0.5").Screen();
        game.Do("release");
        Assert.False(Game.Shown("HUD/Storage/Detail"));
        return screen;
    }

    [Fact]
    public void SiloListsItsItemsUpgradesWithItsSuppliesAndSellsForGold()
    {
        var game = new Game();
        game.Do("tap 8 4", "wait 0.5");
        string screen = Details(game, "Items/Scroll/Grid/Item");
        Assert.Contains("HUD/Storage/Items/Title: Silo", screen);
        Assert.Contains("HUD/Storage/Items/State: 6/50", screen);
        Assert.Contains("HUD/Storage/Items/Scroll/Grid/Item/Number: 6", screen);
        Assert.Contains("HUD/Storage/Detail/Title: Wheat", screen);

        game.Do("click Items/Upgrade", "wait 0.5");
        Assert.Contains("HUD/Storage/UpgradePanel/Scroll/Grid/Item3/Need: /1", game.Screen());
        game.Do("click UpgradePanel/Confirm", "wait 0.5");
        // Confirm raises the silo from 50 to 75 and uses up S5, S6 and S7.
        Assert.Equal(75, Game.Data.Getstorage().FIELDSTORAGEMAX);
        Assert.Equal(0, Game.Stock("S5") + Game.Stock("S6") + Game.Stock("S7"));
        Assert.Contains("HUD/Storage/Items/State: 6/75", game.Screen());

        game.Do("click Items/Sell", "wait 0.5");
        Assert.Contains("HUD/Storage/SellPanel/Product/Gold: 9", game.Screen());  // half the wheat, 3 gold each
        // More raises the amount from 3 to 4 wheat at 3 gold each, so 12 gold: 1012 in all and 2
        // wheat left.
        game.Do("click SellPanel/Product/More", "click SellOK", "wait 0.5");
        Assert.Equal(1012, Game.Gold);
        Assert.Equal(2, Game.Stock("FC1"));
    }

    [Fact]
    public void BarnUpgradeWantsItsSuppliesThenBuysEachForGems()
    {
        var game = new Game();
        game.Do("tap 10 5", "wait 0.5");
        Assert.Contains("HUD/Storage/Detail/Title: Axe", Details(game, "Items/Scroll/Grid/Item"));
        game.Do("click Items/Upgrade", "wait 0.5", "click UpgradePanel/Confirm", "wait 0.5");
        // The barn lacks its supplies, so content 14 shows, closes by itself within 2 seconds, and
        // the limit stays 50.
        Assert.Contains("HUD/StorageDialog/Text: " + Game.Data.GetContent(14), game.Screen());
        game.Do("wait 2");
        Assert.False(Game.Shown("StorageDialog"));
        Assert.Equal(50, Game.Data.Getstorage().BARNSTORAGEMAX);

        // Buying only S8 is not enough, and the upgrade still refuses.
        game.Do("click Item1/BuyGem", "wait 0.5", "click UpgradePanel/Confirm", "wait 0.5");
        Assert.Equal(50, Game.Data.Getstorage().BARNSTORAGEMAX);
        Assert.Equal(1, Game.Stock("S8"));
        game.Do("click Item2/BuyGem", "click Item3/BuyGem", "wait 0.5");
        // The three supplies bought cost 15 gems in all.
        Assert.Equal(85, Game.Gem);
        Assert.Equal(1, Game.Stock("S10"));
        game.Do("click UpgradePanel/Confirm", "wait 0.5");
        Assert.Equal(75, Game.Data.Getstorage().BARNSTORAGEMAX);
        Assert.Equal(0, Game.Stock("S8") + Game.Stock("S9") + Game.Stock("S10"));
    }

    [Fact]
    public void FullyUpgradedSiloOffersNoUpgrade()
    {
        // At 100 the silo offers no upgrade, so Upgrade leaves the item grid showing.
        var game = new Game("UPDATE STORAGE SET FIELDSTORAGEMAX = 100");
        game.Do("tap 8 4", "wait 0.5", "click Items/Upgrade", "wait 0.5");
        Assert.False(Game.Shown("UpgradePanel"));
        Assert.True(Game.Shown("Items/Scroll/Grid"));
    }
}
