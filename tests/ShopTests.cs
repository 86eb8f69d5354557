/*
 * Checks the build shop. The button plays the Showshop animation and shows notice badges, and the
 * tabs switch the item list. Dragging an item onto free ground builds it and takes its gold. Too
 * little gold, an occupied spot, a locked item or one already at its limit builds nothing. The
 * scroll arrows move the list while held and stop at its ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    static bool Notice(string tab) => Game.Shown(tab + "/Notice");

    [Fact]
    public void ShopOpensSwitchesTabsAndBuildsWhatIsDraggedOutPaidInGold()
    {
        var game = new Game();
        Assert.False(Game.Shown("HUD/Shop/Window"));
        game.Do("click ShopButton", "wait 0.5");
        Assert.Equal("Showshop", Object.FindObjectOfType<ShopController>().GetComponent<Animation>().current);
        Assert.True(Game.Shown("HUD/Shop/Window"));
        Assert.True(Notice("ShopButton") && Notice("TabBuildings") && Notice("TabAnimals") && Notice("TabMachines"));

        game.Do("click TabMachines", "wait 0.5");
        Assert.True(Game.Shown("HUD/Shop/Window/Machines"));
        Assert.False(Game.Shown("HUD/Shop/Window/Buildings"));
        game.Do("drag F1 0 0", "wait 1");
        Assert.False(Game.Shown("HUD/Shop/Window")); // hidden while the machine is placed
        Assert.Equal("(0.0, 0.0, 0.0)", Game.Data.GetProduction().Single(p => p.ID == "F1").POSITION);
        Assert.False(Notice("TabMachines")); // the one feed mill allowed is built

        // Each build hides the window, so the button is clicked again before every drag.
        game.Do("click ShopButton", "click TabBuildings", "drag M0 6 -1", "wait 1",
                "click ShopButton", "drag M1 -6 1", "wait 1",
                "click ShopButton", "click TabTrees", "drag Tree1 -2 3", "wait 1",
                "click ShopButton", "click TabBushes", "drag Bush1 2 3", "wait 1");
        Assert.Contains("(6.0, -1.0, 0.0)", Game.Data.GetDataField().Select(f => f.POSITION));
        Assert.Equal("M1 (-6.0, 1.0, 0.0)", string.Join(";", Game.Data.GetDataShelter().Select(s => s.ID + " " + s.POSITION)));
        Assert.Equal("TC1 (-2.0, 3.0, 0.0);BC1 (2.0, 3.0, 0.0)",
            string.Join(";", Game.Data.GetAllTreeandBush().Select(t => t.ID + " " + t.POSITION)));
        // F1 costs 50, M0 10, M1 50, Tree1 20 and Bush1 15 gold, leaving 855.
        Assert.Equal(1000 - 50 - 10 - 50 - 20 - 15, Game.Gold);
        Assert.Equal(4, Game.Stock("M0"));
    }

    [Fact]
    public void HoldingAScrollArrowScrollsTheItemsThatWay()
    {
        var game = new Game();
        RectTransform items = Object.FindObjectOfType<ShopController>().GetComponent<UnityEngine.UI.ScrollRect>().content;
        game.Do("click ShopButton", "wait 0.5", "hold ScrollRight 0.2", "release");
        // Holding right for 0.2 seconds moves the content left, giving a negative offset.
        float scrolled = items.offsetMin.x;
        Assert.True(scrolled < 0);
        game.Do("wait 0.5");
        Assert.Equal(scrolled, items.offsetMin.x); // it stops when the finger lifts
        // A full second to the left outlasts the 0.2 seconds to the right, so the offset must
        // reach its limit.
        game.Do("hold ScrollLeft 1", "release");
        Assert.Equal(0, items.offsetMin.x); // no further than the first item
    }

    [Fact]
    public void TooLittleGoldShowsTheDialogAndBuildsNothing()
    {
        // 40 gold is short of F1's 50.
        var game = new Game("UPDATE STORAGE SET GOLD = 40");
        game.Do("click ShopButton", "click TabMachines", "drag F1 0 0", "wait 1");
        Assert.Contains("HUD/Dialog/Text: Not enough gold", game.Screen());
        Assert.Empty(Game.Data.GetProduction());
        Assert.Null(Object.FindObjectOfType<Production>());
        Assert.Equal(40, Game.Gold);
    }

    [Fact]
    public void DroppedOntoAnotherBuildingIsNotBuilt()
    {
        var game = new Game();
        // (-6, -3) already holds one of the three starting fields, so neither M0 nor Tree1 is
        // built and no gold is spent.
        game.Do("click ShopButton", "drag M0 -6 -3", "wait 1", "click ShopButton", "click TabTrees", "drag Tree1 -6 -3", "wait 1");
        Assert.Equal(3, Game.Data.GetDataField().Count);
        Assert.Empty(Game.Data.GetAllTreeandBush());
        Assert.Equal(1000, Game.Gold);
    }

    [Fact]
    public void LockedOrMaxedItemsDoNotDrag()
    {
        // Current 1 puts F1 at its one-machine limit, and M2 is still locked at the starting
        // level.
        var game = new Game("UPDATE CENTERSTORAGE SET Current = 1 WHERE ID = 'F1'");
        game.Do("click ShopButton", "drag M2 0 0", "wait 1", "click TabMachines", "drag F1 0 0", "wait 1");
        Assert.Null(Object.FindObjectOfType<Shelter>());
        Assert.Null(Object.FindObjectOfType<Production>());
        Assert.Equal(1000, Game.Gold);
    }
}
