/*
 * Covers trees and bushes. A bought tree grows, is harvested three times and is then cleared with
 * its saw. A bush gives one harvest and needs its shovel, a full silo keeps the fruit on the tree,
 * and too little gold plants nothing. Ripe builds the insert for a tree or bush planted long ago,
 * so it is ripe when the game starts.
 */
using UnityEngine;
using Xunit;

public class TreeTests
{
    // A ripe tree or bush in the save (planted long ago) at (0, -2).
    internal static string Ripe(string id, string name, int type) =>
        "INSERT INTO TREESANDBUSH (ID, NAME, TYPE, TIMESTART, DURATION, NUMBERHARVEST, POSITION, COMPLETE) " +
        $"VALUES ('{id}', '{name}', {type}, '2020-01-01 00:00:00', 3, 0, '(0.0, -2.0, 0.0)', 0)";

    [Fact]
    public void TreeBoughtGrowsGivesThreeHarvestsThenIsSawnDown()
    {
        var game = new Game();
        // Tree1 costs 20 gold.
        game.Do("click ShopButton", "wait 1", "click TabTrees", "wait 0.5", "drag Tree1 0 -2", "wait 1");
        Assert.Equal(980, Game.Gold);
        TREESANDBUSH tree = Assert.Single(Game.Data.GetAllTreeandBush());

        for (int i = 0; i < 3; i++)
        {
            // Each round shows the growing timer, skips it and harvests with the sickle.
            game.Do("tap 0 -2", "wait 0.5");
            Assert.Contains("WorldCanvas/TimeLeft/Name: Apple Tree", game.Screen());
            game.Do("click Skip", "wait 1", "tap 0 -2", "wait 0.5", "drag Sickle 0 -2", "wait 1");
        }
        // Three harvests give 2 fruit each, and the three skips cost 1 gem each.
        Assert.Equal(6, Game.Stock("TC1"));
        Assert.Equal(97, Game.Gem);
        Assert.True(Game.Shown("LevelUp"));                                     // 3 x 3 exp
        Assert.Equal(1, tree.COMPLETE);

        // Once COMPLETE, a tap shows the tools instead of the timer; the saw is used up after the
        // clearing animation.
        game.Do("tap 0 -2", "wait 0.5");
        Assert.False(Game.Shown("TimeLeft"));
        Assert.Contains("WorldCanvas/Supplies/Tool/Count: 1", game.Screen());    // the saw, S2
        game.Do("drag Tool 0 -2", "wait 6");
        Assert.Equal(0, Game.Stock("S2"));
        Assert.Empty(Game.Data.GetAllTreeandBush());
        Assert.Null(Object.FindObjectOfType<TreeAndBush>());
    }

    [Fact]
    public void BushGivesOneHarvestThenTakesOnlyItsShovelBoughtWithGems()
    {
        // S4 is set to 0, so no shovel is in stock.
        var game = new Game(Ripe("BC1", "Raspberry Bush", 1), "UPDATE CENTERSTORAGE SET Current = 0 WHERE ID = 'S4'");
        game.Do("tap 0 -2", "wait 0.5", "drag Sickle 0 -2", "wait 1");
        Assert.Equal(2, Game.Stock("BC1"));
        Assert.Equal(1, Assert.Single(Game.Data.GetAllTreeandBush()).COMPLETE);

        // The axe from E1's supplies does not fit the bush: content 27 shows and the axe is kept.
        game.Do("tap 6 -3", "wait 0.5", "drag Tool 0 -2", "wait 0.5");            // the obstacle's axe
        Assert.Contains("HUD/Dialog/Text: " + Game.Data.GetContent(27), game.Screen());
        Assert.Equal(1, Game.Stock("S1"));

        game.Do("click Dialog/OK", "wait 0.5", "tap 0 -2", "wait 0.5", "drag Tool 0 -2", "wait 0.5"); // no shovel left
        Assert.True(Game.Shown("BuyDialog"));
        // The shovel bought costs 3 gems, and the bush is removed.
        game.Do("click BuyDialog/OK", "wait 6");
        Assert.Equal(97, Game.Gem);
        Assert.Empty(Game.Data.GetAllTreeandBush());
    }

    [Fact]
    public void RipeTreeKeepsItsFruitWhileTheSiloIsFull()
    {
        // 50 wheat fills the silo's 50 places.
        var game = new Game(Ripe("TC1", "Apple Tree", 0), "UPDATE CENTERSTORAGE SET Current = 50 WHERE ID = 'FC1'");
        game.Do("tap 0 -2", "wait 0.5", "drag Sickle 0 -2", "wait 1");
        // Content 8 shows, no fruit is stored, and NUMBERHARVEST stays 0.
        Assert.Contains("HUD/Dialog/Text: " + Game.Data.GetContent(8), game.Screen());
        Assert.Equal(0, Game.Stock("TC1"));
        Assert.Equal(0, Assert.Single(Game.Data.GetAllTreeandBush()).NUMBERHARVEST);
    }

    [Fact]
    public void TreeNotPlantedWithoutItsGold()
    {
        // 10 gold is less than Tree1's 20.
        var game = new Game("UPDATE STORAGE SET GOLD = 10");
        game.Do("click ShopButton", "wait 1", "click TabTrees", "wait 0.5", "drag Tree1 0 -2", "wait 1");
        Assert.Contains("HUD/Dialog/Text: " + Game.Data.GetContent(18), game.Screen());
        Assert.Equal(10, Game.Gold);
        Assert.Empty(Game.Data.GetAllTreeandBush());
        Assert.Null(Object.FindObjectOfType<TreeAndBush>());
    }
}
