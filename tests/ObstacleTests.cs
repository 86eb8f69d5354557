/*
 * Clears the two obstacles by dragging a tool from the Supplies pop-up onto them, then checks tool
 * stock, gems, gold and the saved BREAK flags. Gold is paid only after the clearing animation, so
 * the tests wait several seconds before checking it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The obstacles stand where TreeDeco.Start snaps them: E1 (axe S1) at (6, -3), E2 (dynamite S3) at (8, -4).
public class ObstacleTests
{
    [Fact]
    public void ObstacleClearedWithItsToolPaysGoldAfterItsAnimation()
    {
        var game = new Game();
        game.Do("tap 6 -3", "wait 0.5");
        Assert.Contains("WorldCanvas/Supplies/Tool/Count: 1", game.Screen());
        game.Do("drag Tool 6 -3", "wait 1");
        Assert.Equal(0, Game.Stock("S1"));
        Assert.False(Game.Shown("Supplies"));
        // One second after the drop the axe is spent but no gold is paid yet; the 10 gold arrives
        // after five more seconds.
        Assert.Equal(1000, Game.Gold);
        game.Do("wait 5");
        Assert.Equal(1010, Game.Gold);
        Assert.Null(Player.Find("E1(Clone)"));
        game.Do("quit");
        // After quit, only E2, the obstacle still standing, keeps BREAK 1 in the save.
        Assert.Equal(new[] { "E2" }, game.Saved<ENEMYDECO>().Where(e => e.BREAK == 1).Select(e => e.ID));
    }

    [Fact]
    public void WrongToolShowsItsDialogAndAMissingToolIsBoughtWithGems()
    {
        var game = new Game();
        // The tool offered for E2 is dropped on E1, where it does not fit, so content 27 shows
        // instead of a purchase offer.
        game.Do("tap 8 -4", "wait 0.5", "drag Tool 6 -3", "wait 0.5");
        Assert.Contains("HUD/Dialog/Text: " + Game.Data.GetContent(27), game.Screen());
        Assert.False(Game.Shown("BuyDialog"));

        game.Do("click Dialog/OK", "wait 0.5", "drag Tool 8 -4", "wait 0.5");
        Assert.Contains("HUD/BuyDialog/Item1/Text: Dynamite x1", game.Screen());
        // With no dynamite in stock, OK buys it for 5 gems, and clearing E2 pays 20 gold while E1
        // stays.
        game.Do("click BuyDialog/OK", "wait 6");
        Assert.Equal(95, Game.Gem);
        Assert.Equal(0, Game.Stock("S3"));
        Assert.Equal(1020, Game.Gold);
        Assert.Null(Player.Find("E2(Clone)"));
        Assert.NotNull(Player.Find("E1(Clone)"));
    }
}
