/*
 * Plays the animal flow through the harness: buying a coop and a chicken, feeding with bought or
 * stored feed, skipping the wait with gems and collecting. It also covers the cases where buying
 * or collecting is refused. Coop and Chicken are SQL templates for a prepared save. Coop's
 * placeholder is the coop's animal count; Chicken's are the feed start time, y position and state.
 */
using System;
using System.Linq;
using Xunit;

public class AnimalTests
{
    const string Coop = "INSERT INTO INGAMESHELTER (ID, POSITION, NUMBERANIMAL) VALUES ('M1', '(0.0, 0.0, 0.0)', {0})";
    const string Chicken = "INSERT INTO INGAMEANIMAL (STS, ID, IDS, IDFEED, TIMESTART, POSITION, DURATION, STATE) VALUES (1, 'A1', 'M1', 'P9', '{0}', '(0.0, {1}, 0.0)', 1, {2})";

    /// <summary>
    /// Animals of the first shelter found in the scene.
    /// </summary>
    static Animal[] Animals => UnityEngine.Object.FindObjectOfType<Shelter>().GetAllAnimalInShel().ToArray();
    /// <summary>
    /// An animal's x and y, formatted as a tap or drag command expects them.
    /// </summary>
    static string At(Animal a) => a.transform.position.x + " " + a.transform.position.y;

    [Fact]
    public void ChickenBoughtFedWithGemsSkippedAndCollected()
    {
        var game = new Game();
        game.Do("click ShopButton", "drag M1 0 0", "wait 1", "click ShopButton", "click TabAnimals", "drag A1 0 0", "wait 0.5");
        Animal chicken = Animals.Single();
        // Expects the two purchases to take 50 and 20 from the starting 1000 gold.
        Assert.Equal(1000 - 50 - 20, Game.Gold);

        game.Do("tap 0 0", "wait 0.5", "drag FeedItem " + At(chicken), "wait 0.5");
        // With no feed in stock, dropping feed opens a buy dialog listing the one missing feed.
        Assert.Contains("HUD/BuyDialog/Item1/Text: Chicken Feed x1", game.Screen());
        game.Do("click HUD/BuyDialog/OK", "wait 0.5", "tap " + At(chicken), "wait 0.5");
        Assert.Equal(1, chicken.ingameanimal.STATE);
        Assert.Contains("WorldCanvas/TimeLeft/Name: Chicken", game.Screen());
        Assert.InRange(UnityEngine.Player.Find("WorldCanvas/Feed").transform.position.y - chicken.transform.position.y, 0, 5); // above it
        game.Do("click Skip", "wait 1", "tap 0 0", "wait 0.5", "drag Collect " + At(chicken), "wait 1", "quit");
        // Both the feed bought through the dialog and the skip are paid in gems, bringing 100 down
        // to 98.
        Assert.Equal(98, Game.Gem);
        Assert.Equal(1, Game.Stock("G1"));
        Assert.Equal(1, Game.Data.Getstorage().EXP);
        // After quit, the saved chicken is back to state 0 and the coop still has one animal.
        Assert.Equal(0, game.Saved<INGAMEANIMAL>().Single().STATE);
        Assert.Equal(1, game.Saved<INGAMESHELTER>().Single().NUMBERANIMAL);
        Assert.DoesNotContain("Exception", game.Log.ToString());
    }

    [Fact]
    public void AnimalNotBoughtOnWrongOrFullShelterOrWithoutGold()
    {
        // Level 3 with 40 gold, A2's capacity raised to 5, M1 holding 3 animals, and a second
        // shelter M2 at x 4.
        var game = new Game("UPDATE STORAGE SET LEVEL = 3, GOLD = 40", "UPDATE CENTERSTORAGE SET MAX = 5 WHERE ID = 'A2'",
            string.Format(Coop, 3), "INSERT INTO INGAMESHELTER (ID, POSITION, NUMBERANIMAL) VALUES ('M2', '(4.0, 0.0, 0.0)', 0)");
        // Dropping A1 on M2 and then on M1 must open no dialog and create no animal.
        game.Do("click ShopButton", "click TabAnimals", "drag A1 4 0", "wait 0.5", "click ShopButton", "drag A1 0 0", "wait 0.5");
        Assert.False(Game.Shown("HUD/Dialog"));
        game.Do("click ShopButton", "drag A2 4 0", "wait 0.5");
        // A2 on M2 is refused only for gold, and the 40 gold is untouched.
        Assert.Contains("HUD/Dialog/Text: Not enough gold", game.Screen());
        Assert.Equal(40, Game.Gold);
        Assert.Null(UnityEngine.Object.FindObjectOfType<Animal>());
        Assert.Empty(Game.Data.GetDataAnimal(1).Concat(Game.Data.GetDataAnimal(2)));
    }

    [Fact]
    public void FeedFromStorageFeedsOnlyTheHungry()
    {
        // The fed chicken starts now, so it is still eating when the game loads.
        string now = DateTime.Now.ToString();
        // Three chickens at y 1.6, 0.9 and 0.2; the middle one is fed (state 1), and the others
        // are hungry with no start time.
        var game = new Game("UPDATE CENTERSTORAGE SET CURRENT = 5 WHERE ID = 'P9'", string.Format(Coop, 3),
            string.Format(Chicken, "", "1.6", 0), string.Format(Chicken, now, "0.9", 1), string.Format(Chicken, "", "0.2", 0));
        game.Do("tap 0 0", "wait 0.5", "drag FeedItem 0 0", "wait 0.5");
        Assert.False(Game.Shown("HUD/BuyDialog"));
        // Only the two hungry chickens use feed, so 5 in stock becomes 3 and no buy dialog
        // appears.
        Assert.Equal(3, Game.Stock("P9"));
        Assert.All(Animals, a => Assert.Equal(1, a.ingameanimal.STATE));
    }

    [Fact]
    public void FedLongAgoIsReadyButWaitsWhileTheBarnIsFull()
    {
        // Barn capacity 6 and a chicken fed long ago, so it loads ready in state 2.
        var game = new Game("UPDATE STORAGE SET BARNSTORAGEMAX = 6", string.Format(Coop, 1),
            string.Format(Chicken, "2020-01-01 00:00:00", "0.9", 1));
        Animal chicken = Animals.Single();
        Assert.Equal(2, chicken.ingameanimal.STATE);
        game.Do("tap 0 0", "wait 0.5", "drag Collect 0 0.9", "wait 0.5");
        Assert.Contains("HUD/Dialog/Text: The barn is full!", game.Screen());
        Assert.Equal(0, Game.Stock("G1"));
        // Collecting is refused: no G1 is added and the chicken stays ready.
        Assert.Equal(2, chicken.ingameanimal.STATE);
    }
}
