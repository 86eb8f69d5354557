/*
 * Plays the feed mill F1 through building, gem skips, queueing chicken feed and collecting. It
 * also covers refusals for a locked product, missing ingredients, a full queue and a full barn.
 * Mill is a SQL template whose placeholder is the building state; it uses build time 1 and 2 queue
 * slots. ChickenFeed's placeholders are a queued P9's start time and duration. Mill0 is the first
 * Production found in the scene.
 */
using System.Linq;
using Xunit;

public class MachineTests
{
    const string Mill = "INSERT INTO INGAMEPRODUCTION (ID, TIMESTART, TIMEBUILD, STATE, POSITION, NUMBERWAIT, ROTATE) VALUES ('F1', '2020-01-01 00:00:00', 1, {0}, '(0.0, 0.0, 0.0)', 2, 1)";
    const string ChickenFeed = "INSERT INTO INGAMEPRODUCT (ID, STP, IDP, TIMESTART, COMPLETE, DURATION) VALUES ('P9', 1, 'F1', '{0}', 0, {1})";

    static Production Mill0 => UnityEngine.Object.FindObjectOfType<Production>();

    [Fact]
    public void FeedMillBuiltWithGemsMakesChickenFeed()
    {
        var game = new Game();
        game.Do("click ShopButton", "click TabMachines", "drag F1 0 0", "wait 1", "tap 0 0", "wait 0.5");
        // Buying the mill takes 50 of the 1000 gold.
        Assert.Equal(950, Game.Gold);
        Assert.Contains("WorldCanvas/TimeLeft/Name: Feed Mill", game.Screen());
        game.Do("click Skip", "wait 1", "tap 0 0", "wait 3", "tap 0 0", "wait 0.5");
        // The skip and 3 s of waiting bring the mill to state 2, where tapping shows its product
        // list.
        Assert.Equal(2, Mill0.ingameproduction.STATE);
        Assert.True(Game.Shown("WorldCanvas/Products"));

        game.Do("drag Products/Product1 0 0", "wait 1.5");
        // Queueing chicken feed uses one FC1, leaving 5.
        Assert.Equal(5, Game.Stock("FC1"));
        Assert.Equal("P9", Mill0.ingameproductWait.Single().ID);
        // A gem on the queued slot, then collecting, leaves 98 gems, one P9 and 1 EXP, and the
        // save has an empty product queue.
        game.Do("click Slot1/UseGem", "wait 1", "tap 0 0", "wait 1", "quit");
        Assert.Equal(98, Game.Gem);
        Assert.Equal(1, Game.Stock("P9"));
        Assert.Equal(1, Game.Data.Getstorage().EXP);
        Assert.Empty(game.Saved<INGAMEPRODUCT>());
        Assert.Equal(2, game.Saved<INGAMEPRODUCTION>().Single().STATE);
    }

    [Fact]
    public void MachineFinishesBuildingByTime()
    {
        // State 0 with a long-past start and build time 1: taps alone finish the build, gems stay
        // at 100, and the save holds state 2.
        var game = new Game(string.Format(Mill, 0));
        game.Do("tap 0 0", "wait 3", "tap 0 0", "wait 0.5");
        Assert.Equal(100, Game.Gem);
        Assert.True(Game.Shown("WorldCanvas/Products"));
        Assert.Equal(2, game.Do("quit").Saved<INGAMEPRODUCTION>().Single().STATE);
    }

    [Fact]
    public void LockedProductNotMadeMissingIngredientsBoughtWithGems()
    {
        var game = new Game("UPDATE CENTERSTORAGE SET CURRENT = 0 WHERE ID = 'FC1'", string.Format(Mill, 2));
        // With no wheat, dragging Product2 queues nothing and opens no buy dialog.
        game.Do("tap 0 0", "wait 0.5", "drag Products/Product2 0 0", "wait 0.5");
        Assert.Empty(Mill0.ingameproductWait);
        Assert.False(Game.Shown("HUD/BuyDialog"));

        game.Do("drag Products/Product1 0 0", "wait 0.5");
        Assert.Contains("HUD/BuyDialog/Item1/Text: Wheat x1", game.Screen());
        // Confirming buys the one missing wheat for 1 gem and spends it at once, so FC1 stays 0
        // and P9 is queued.
        game.Do("click HUD/BuyDialog/OK", "wait 0.5");
        Assert.Equal(99, Game.Gem);
        Assert.Equal(0, Game.Stock("FC1"));
        Assert.Equal("P9", Mill0.ingameproductWait.Single().ID);
    }

    [Fact]
    public void PressingAQueuedProductShowsItsDetailsUntilTheFingerLifts()
    {
        var game = new Game(string.Format(Mill, 2));
        // Holding a queued icon for 0.5 s shows its name, machine and time until the finger lifts.
        game.Do("tap 0 0", "wait 0.5", "drag Products/Product1 0 0", "wait 0.5", "hold Slot1/Icon 0.5");
        Assert.Contains("WorldCanvas/Products/Slot1/Icon/Detail/Name: Chicken Feed\nWorldCanvas/Products/Slot1/Icon/Detail/Content: Made in Feed Mill\nWorldCanvas/Products/Slot1/Icon/Detail/Time: 1m", game.Screen());
        game.Do("release");
        Assert.False(Game.Shown("Slot1/Icon/Detail"));
        Assert.False(Game.Shown("Slot2/Icon")); // an empty slot has no product to press
    }

    [Fact]
    public void FullQueueNeedsASlotBoughtWithGems()
    {
        // Only 3 gems, and the third drag finds both slots taken.
        var game = new Game("UPDATE STORAGE SET GEM = 3", string.Format(Mill, 2));
        game.Do("tap 0 0", "wait 0.5");
        for (int i = 0; i < 3; i++) game.Do("drag Products/Product1 0 0", "wait 0.5");
        Assert.Contains("HUD/Dialog/Text: No free production slot\nHUD/Dialog/OK/Text: OK", game.Screen());
        Assert.Equal(2, Mill0.ingameproductWait.Count);
        Assert.False(Game.Shown("Slot3/Icon")); // the slot that offers a place has no product to press

        game.Do("click HUD/Dialog/OK", "click Slot3/BuyWait", "wait 0.5", "drag Products/Product1 0 0", "wait 0.5");
        // Buying slot 3 costs 2 gems (3 to 1) and raises NUMBERWAIT to 3; slot 4, with 1 gem left,
        // is refused.
        Assert.Equal(3, Mill0.ingameproduction.NUMBERWAIT);
        Assert.Equal(3, Mill0.ingameproductWait.Count);
        Assert.Equal(1, Game.Gem);
        game.Do("click Slot4/BuyWait", "wait 0.5");
        Assert.Contains("HUD/Dialog/Text: Not enough gems", game.Screen());
        Assert.Equal(3, Mill0.ingameproduction.NUMBERWAIT);
    }

    [Fact]
    public void BuiltMachineWithAProductInTheQueueLoadsBuilt()
    {
        // A P9 started now with duration 60 is still queued after loading, and the mill shows its
        // third state child, not its first.
        new Game(string.Format(Mill, 2), string.Format(ChickenFeed, System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), 60));
        Assert.Equal("P9", Mill0.ingameproductWait.Single().ID);
        UnityEngine.Transform states = Mill0.grid_state.transform;
        Assert.True(states.GetChild(2).gameObject.activeSelf && !states.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void ProductDoneByTimeWaitsWhileTheBarnIsFull()
    {
        // Barn capacity 6 and a P9 started long ago with duration 1, so it loads done but cannot
        // be collected; P9 stock stays 0.
        var game = new Game("UPDATE STORAGE SET BARNSTORAGEMAX = 6", string.Format(Mill, 2),
            string.Format(ChickenFeed, "2020-01-01 00:00:00", 1));
        Assert.Single(Mill0.ingameproductDone);
        game.Do("tap 0 0", "wait 0.5");
        Assert.Contains("HUD/Dialog/Text: The barn is full!", game.Screen());
        Assert.Equal(0, Game.Stock("P9"));
        Assert.Single(Mill0.ingameproductDone);
    }
}
