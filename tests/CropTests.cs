/*
 * Plays planting a field crop, skipping its growth with a gem and harvesting it, checking silo
 * stock, gems and experience along the way.
 */
using System.Linq;
using Xunit;

public class CropTests
{
    [Fact]
    public void SeedsPlantedGrowHarvestedIntoTheSilo()
    {
        var game = new Game();
        game.Do("tap -8 -4", "wait 0.5");
        Assert.True(Game.Shown("Seeds"));
        game.Do("drag Seed1 -4 -4", "wait 0.5");
        // The drag plants two fields, and FC1 stock reads 4; the harvest later brings it to 6.
        Assert.Equal(4, Game.Stock("FC1"));
        Assert.Equal(2, Game.Data.GetDataField().Count(f => f.STATE == (int)FieldState.Growing));

        game.Do("tap -6 -3", "wait 0.5");
        Assert.Contains("WorldCanvas/TimeLeft/Name: Wheat", game.Screen());
        game.Do("click Skip", "wait 1", "tap -6 -3", "wait 0.5");
        Assert.True(Game.Shown("Sickle"));
        game.Do("drag Sickle -6 -3", "wait 1");
        Assert.Equal(6, Game.Stock("FC1"));
        // The skip costs one gem from 100, and the harvest gives 2 EXP.
        Assert.Equal(99, Game.Gem);
        Assert.Equal(2, Game.Data.Getstorage().EXP);
    }
}
