/*
 * Drives a Game built from save updates through scripted taps, clicks and waits, then checks
 * visitors, gold, stock and the screen. Visitors reads every PersonNPC under the NPC grid point.
 * InYard picks the one standing in the house, so a test that taps needs exactly one waiting.
 */
using System.Linq;
using Xunit;

public class VisitorTests
{
    // A visitor in the yard in the save (level 3: no first visitor walks in beside it).
    const string Level3 = "UPDATE STORAGE SET LEVEL = 3";
    /// <summary>
    /// The {0} slot takes the amount asked for; row ST = 1 is made to want FC1 for 9 gold.
    /// </summary>
    const string WantsWheat = "UPDATE NPC SET STATE = 1, IDN = 'FC1', NUMBER = {0}, GOLD = 9 WHERE ST = 1";

    static PersonNPC[] Visitors => NPCManager.Instance.gridNPCpoint.GetComponentsInChildren<PersonNPC>();
    /// <summary>
    /// Single throws when no visitor or more than one is InHouse.
    /// </summary>
    static PersonNPC InYard => Visitors.Single(v => v.state == PersonNPC.State.InHouse);
    static string TapVisitor => $"tap {InYard.transform.position.x} {InYard.transform.position.y}";

    [Fact]
    public void FirstVisitorAtLevelTwoBuysAnItemForGold()
    {
        var game = new Game("UPDATE STORAGE SET LEVEL = 2", "UPDATE CENTERSTORAGE SET Current = 20 WHERE NameStorage IN ('FIELD', 'BARN')");
        game.Do("wait 13");
        // Kept before the sale so its record can still be checked after the visitor leaves.
        NPC npc = InYard.npc;
        game.Do(TapVisitor, "wait 0.5");
        Assert.Contains("HUD/Visitor/Number: " + npc.NUMBER, game.Screen());
        game.Do("click Yes", "wait 1");
        Assert.Equal(1000 + npc.GOLD, Game.Gold);
        // Both storages were set to 20, so stock falls by the amount asked.
        Assert.Equal(20 - npc.NUMBER, Game.Stock(npc.IDN));
        Assert.Equal(0, npc.STATE);
        game.Do("wait 8");
        Assert.All(Visitors, v => Assert.Equal(PersonNPC.State.None, v.state));
    }

    [Fact]
    public void TooFewItemsSellNothing()
    {
        var game = new Game(Level3, string.Format(WantsWheat, 10));
        game.Do(TapVisitor, "wait 0.5", "click Yes", "wait 0.5");
        Assert.Contains("HUD/Dialog/Text: Not enough of this item", game.Screen());
        Assert.Equal(1000, Game.Gold);
        // With 10 asked and 6 held, stock, gold and the waiting visitor all stay as they were.
        Assert.Equal(6, Game.Stock("FC1"));
        Assert.Equal(PersonNPC.State.InHouse, InYard.state);
    }

    [Fact]
    public void WaitKeepsTheVisitorAndNoSendsItAway()
    {
        var game = new Game(Level3, string.Format(WantsWheat, 2));
        game.Do(TapVisitor, "wait 0.5", "click Wait", "wait 0.5");
        // Wait closes the panel but leaves STATE at 1, so the same visitor can be tapped again.
        Assert.False(Game.Shown("Visitor"));
        Assert.Equal(1, InYard.npc.STATE);

        NPC npc = InYard.npc;
        game.Do(TapVisitor, "wait 0.5", "click No", "wait 8");
        Assert.Equal(0, npc.STATE);
        Assert.All(Visitors, v => Assert.Equal(PersonNPC.State.None, v.state));
        Assert.Equal(1000, Game.Gold);
        Assert.Equal(6, Game.Stock("FC1"));
    }

    [Fact]
    public void WithNoneInTheYardAVisitorComesWithinFiveMinutes()
    {
        var game = new Game(Level3);
        // After 290 seconds nobody has arrived; by 315 exactly one visitor waits.
        game.Do("wait 290");
        Assert.All(Visitors, v => Assert.Equal(PersonNPC.State.None, v.state));
        game.Do("wait 25");
        Assert.Single(Visitors, v => v.state == PersonNPC.State.InHouse);
    }

    [Fact]
    public void NoVisitorComesAtLevelOne()
    {
        var game = new Game();
        game.Do("wait 20");
        Assert.All(Visitors, v => Assert.Equal(PersonNPC.State.None, v.state));
    }
}
