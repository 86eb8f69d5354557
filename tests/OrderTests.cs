/*
 * Exercises the order board at (4, 6), which needs storage level 4. Delivering sends the truck,
 * and tapping it at (4, 2) once back pays gold and exp. Missing items are bought with gems, and a
 * deleted order returns either at once for gems or after a five-minute wait. Order(st) indexes
 * GetAllOrder at st - 1, so ST 1 is the first row.
 */
using System;
using Xunit;

public class OrderTests
{
    const string Level4 = "UPDATE STORAGE SET LEVEL = 4";
    static INGAMEORDER Order(int st) => Game.Data.GetAllOrder()[st - 1];
    static TRUCK Truck => Game.Data.GetTRUCK();

    [Fact]
    public void DeliveredOrderSendsTheTruckWhichBringsGoldAndExp()
    {
        var game = new Game(Level4);
        game.Do("tap 4 6", "wait 0.5");
        Assert.Contains("HUD/Orders/Order1/Background/Location: Hill Town", game.Screen()); // O1: wheat x2, 6 gold, 4 exp
        game.Do("click Order1", "wait 0.5", "click Deliver", "wait 0.5");
        Assert.False(Game.Shown("Orders"));
        // Two of the six wheat go, leaving 4, and the truck row's STATE becomes 1.
        Assert.Equal(4, Game.Stock("FC1"));
        Assert.Equal(1, Truck.STATE);
        Assert.NotEqual("2020-01-01 00:00:00", Order(1).TIMESTART); // a new order took its place

        game.Do("tap 4 6", "wait 0.5");
        Assert.False(Game.Shown("Orders/Deliver")); // the truck is out
        // After 12 seconds the truck is back; tapping it adds the order's 6 gold and 4 exp and
        // zeroes the truck's GOLD.
        game.Do("click Close", "wait 12", "tap 4 2", "wait 1");
        Assert.Equal(1006, Game.Gold);
        Assert.Equal(4, Game.Data.Getstorage().EXP);
        Assert.Equal(0, Truck.GOLD);
    }

    [Fact]
    public void MissingItemsAreBoughtWithGemsAndTheOrderGoes()
    {
        var game = new Game(Level4);
        game.Do("tap 4 6", "wait 0.5", "click Order2", "wait 0.5", "click Deliver", "wait 0.5"); // O2: wheat x2, egg x1
        Assert.Contains("HUD/BuyDialog/Item1/Text: Egg x1", game.Screen());
        game.Do("click BuyDialog/OK", "wait 0.5");
        // The egg costs 1 gem, and the truck then carries 22 gold for this order.
        Assert.Equal(99, Game.Gem);
        Assert.Equal(4, Game.Stock("FC1"));
        Assert.Equal(0, Game.Stock("G1"));
        Assert.Equal(1, Truck.STATE);
        Assert.Equal(22, Truck.GOLD);
    }

    [Fact]
    public void DeletedOrderComesBackAtOnceForGemsWhileGemsLast()
    {
        var game = new Game(Level4, "UPDATE STORAGE SET GEM = 3");
        // Deleting hides the order's gold and exp texts and offers NewOrder.
        game.Do("tap 4 6", "wait 0.5", "click Order1", "click Delete", "wait 0.5");
        Assert.Equal(0, Order(1).ACTIVE);
        Assert.True(Game.Shown("Orders/NewOrder"));
        Assert.False(OrderManager.Instance.tx_gold.gameObject.activeInHierarchy || OrderManager.Instance.tx_exp.gameObject.activeInHierarchy);
        // Bringing the order back costs all 3 gems, so the second attempt, with 0 gems, fails and
        // that order stays inactive.
        game.Do("click BuyOrder", "wait 0.5");
        Assert.Equal(1, Order(1).ACTIVE);
        Assert.Equal(0, Game.Gem);

        game.Do("click Order2", "click Delete", "click BuyOrder", "wait 0.5");
        Assert.Equal(0, Order(2).ACTIVE);
        Assert.Contains("HUD/Dialog/Text: Not enough gems", game.Screen());
    }

    [Fact]
    public void DeletedOrderComesBackAfterItsFiveMinutes()
    {
        string past = DateTime.Now.AddMinutes(-6).ToString("yyyy-MM-dd HH:mm:ss");
        // An order deleted 6 minutes ago is past its five minutes and returns when the board
        // opens.
        var game = new Game(Level4, $"UPDATE INGAMEORDER SET ACTIVE = 0, TIMESTART = '{past}' WHERE ST = 1");
        game.Do("tap 4 6", "wait 1.5");
        Assert.Equal(1, Order(1).ACTIVE);

        game.Do("click Order2", "click Delete", "wait 2");
        Assert.Equal(0, Order(2).ACTIVE);
        // Two seconds into a new five-minute wait, the remainder shows as 4 minutes.
        Assert.Contains("HUD/Orders/Wait: 4 minutes", game.Screen());
    }

    [Fact]
    public void BelowLevelFourTheBoardDoesNothing()
    {
        var game = new Game("UPDATE STORAGE SET LEVEL = 3");
        game.Do("tap 4 6", "wait 0.5");
        Assert.False(Game.Shown("Orders"));
    }
}
