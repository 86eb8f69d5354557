/*
 * Tests the roadside stall at (-8, 6), which opens from level 6. Buying an item pays its GOLD and
 * adds its NUMBER to storage, and a sold slot is restocked for the item's GEM. NewStock redraws
 * the whole stock for 20 gems, and a new start also redraws it once the time kept in PlayerPrefs
 * is old enough. Stock() joins each slot's ID, NUMBER and GOLD into one string, so any change to
 * the stock shows as inequality.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoadsideShopTests
{
    const string Level6 = "UPDATE STORAGE SET LEVEL = 6";
    static SHOPINGAME Item1 => Game.Data.GetAllShopInGame()[0];
    static string Stock() => string.Join(" ", Game.Data.GetAllShopInGame().Select(s => s.ID + "x" + s.NUMBER + "=" + s.GOLD));

    [Fact]
    public void BuyingRestockingAndNewStock()
    {
        var game = new Game(Level6);
        game.Do("tap -8 6", "wait 0.5");
        Assert.True(Game.Shown("Roadside"));
        string id = Item1.ID;
        // The slot's own GOLD, NUMBER and GEM give the expected gold, stock and gem figures below.
        int number = Item1.NUMBER, gold = Item1.GOLD, gem = Item1.GEM, had = Game.Stock(id);
        game.Do("click Item1", "wait 0.5");
        Assert.Equal(1000 - gold, Game.Gold);
        Assert.Equal(had + number, Game.Stock(id));
        Assert.True(Game.Shown("Item1/Sold"));

        game.Do("click Item1/Sold", "wait 0.5");
        Assert.Contains($"HUD/Roadside/Restock/Title: Restock for {gem} gems", game.Screen());
        game.Do("click Roadside/Restock/OK", "wait 0.5");
        Assert.Equal(100 - gem, Game.Gem);
        Assert.False(Game.Shown("Item1/Sold"));

        string stock = Stock();
        game.Do("click Roadside/NewStock", "wait 0.5");
        // NewStock costs 20 gems on top of the restock, hence 100 - gem - 20.
        Assert.Equal(80 - gem, Game.Gem);
        Assert.NotEqual(stock, Stock());
    }

    [Fact]
    public void NewStockEveryNinetyMinutes()
    {
        var game = new Game(Level6);
        string stock = Stock();
        game.Do("tap -8 6", "wait 2");
        Assert.Equal(stock, Stock());
        // Two seconds after a fresh stock, 89 minutes and some seconds remain, shown as 1 hours:29
        // minutes.
        Assert.Contains("HUD/Roadside/NewStockIn: New items in 1 hours:29 minutes", game.Screen());

        // the next start, with the stock's time 100 minutes back in the player's preferences
        game.Player.Quit();
        // Written with DateTime.ToString in the current culture; after the next start the stall
        // replaces the stock and stores a time close to now.
        PlayerPrefs.SetString("DateTime_ShopIngame", DateTime.Now.AddMinutes(-100).ToString());
        PlayerPrefs.Save();
        game.Player.Start();
        game.Do("wait 1");
        Assert.NotEqual(stock, Stock());
        Assert.True(DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("DateTime_ShopIngame")) < TimeSpan.FromMinutes(1));
    }

    [Fact]
    public void BelowLevelSixTheStallShowsADialog()
    {
        var game = new Game("UPDATE STORAGE SET LEVEL = 5");
        game.Do("tap -8 6", "wait 0.5");
        Assert.False(Game.Shown("Roadside"));
        Assert.Contains("HUD/Dialog/Text: Level 6", game.Screen());
    }

    [Fact]
    public void TooLittleGoldBuysNothing()
    {
        var game = new Game(Level6, "UPDATE STORAGE SET GOLD = 0");
        game.Do("tap -8 6", "wait 0.5", "click Item1", "wait 0.5");
        Assert.Contains("HUD/Dialog/Text: Not enough gold", game.Screen());
        Assert.Equal(0, Item1.ISBUY);
    }

    [Fact]
    public void FullStorageBuysNothing()
    {
        // With both storage limits at 0, any item overflows, so the purchase is refused before any
        // gold is taken.
        var game = new Game(Level6, "UPDATE STORAGE SET FIELDSTORAGEMAX = 0, BARNSTORAGEMAX = 0");
        game.Do("tap -8 6", "wait 0.5", "click Item1", "wait 0.5");
        Assert.Contains(" is full!", game.Screen());
        Assert.Equal(1000, Game.Gold);
        Assert.Equal(0, Item1.ISBUY);
    }

    [Fact]
    public void NewStockNeedsTwentyGems()
    {
        // 19 gems is one short of the 20 NewStock needs.
        var game = new Game(Level6, "UPDATE STORAGE SET GEM = 19");
        string stock = Stock();
        game.Do("tap -8 6", "wait 0.5", "click Roadside/NewStock", "wait 0.5");
        Assert.Contains("HUD/Dialog/Text: Not enough gems", game.Screen());
        Assert.Equal(19, Game.Gem);
        Assert.Equal(stock, Stock());
    }
}
