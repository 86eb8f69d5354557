/*
 * Checks achievements and levelling. A harvest or a built machine raises an achievement's count,
 * and claiming a tier in the main house at (0, 6) pays exp and gems, then moves on to the next
 * tier. Exp past the next level opens a level-up screen whose rewards apply only on Continue.
 */
using Xunit;

public class ProgressTests
{
    /// <summary>
    /// One full field cycle at (-8, -4) as a single newline-separated command string: plant Seed1,
    /// skip the growing time, then harvest with the sickle.
    /// </summary>
    const string HarvestAField = "tap -8 -4\nwait 0.5\ndrag Seed1 -8 -4\nwait 0.5\ntap -8 -4\nwait 0.5\nclick Skip\nwait 1\n"
        + "tap -8 -4\nwait 0.5\ndrag Sickle -8 -4\nwait 1";

    [Fact]
    public void AHarvestedFieldCountsTowardsFasterHarvestWhoseTierIsClaimedInTheMainHouse()
    {
        var game = new Game();
        game.Do(HarvestAField, "tap 0 6", "wait 0.5");
        Assert.Contains("HUD/Achievements/List/AC9/State: 1/1", game.Screen());
        Assert.True(Game.Shown("HUD/AchievementNotice"));
        int exp = Game.Data.Getstorage().EXP, gem = Game.Gem;

        // AC9's first tier pays 2 exp and 1 gem; the next tier needs 5, and one star is lit.
        game.Do("click AC9/Receive", "wait 0.5");
        Assert.Equal(exp + 2, Game.Data.Getstorage().EXP);
        Assert.Equal(gem + 1, Game.Gem);
        Assert.Contains("HUD/Achievements/List/AC9/State: 0/5", game.Screen());
        Assert.True(Game.Shown("AC9/Star1") && !Game.Shown("AC9/Star2") && !Game.Shown("AC9/Receive"));
        Assert.False(Game.Shown("HUD/AchievementNotice"));
    }

    [Fact]
    public void ABuiltMachineCountsTowardsBiggestFarm()
    {
        var game = new Game();
        // Buys F1, skips its building time and taps it once built before opening the achievements.
        game.Do("click ShopButton", "wait 0.5", "click TabMachines", "wait 0.5", "drag F1 2 -8", "wait 1",
            "tap 2 -8", "wait 0.5", "click Skip", "wait 1", "tap 2 -8", "wait 3", "tap 0 6", "wait 0.5");
        Assert.Equal(1, Game.Data.GetIngameAchievement("AC8").NUMBER);
        Assert.Contains("HUD/Achievements/List/AC8/State: 1/1", game.Screen());
        Assert.True(Game.Shown("AC8/Receive"));
    }

    [Fact]
    public void TheLastTierClaimedEndsTheAchievementAndItsExpLevelsUp()
    {
        // STATE 2 with NUMBER 20 makes the next claim the last tier: STATE becomes 3, 5 gems are
        // paid, and the bar and Receive button are hidden.
        var game = new Game("UPDATE INGAMEACHIEVEMENT SET STATE = 2, NUMBER = 20 WHERE ID = 'AC1'");
        game.Do("tap 0 6", "wait 0.5", "click AC1/Receive", "wait 0.5");
        Assert.Equal(3, Game.Data.GetIngameAchievement("AC1").STATE);
        Assert.Equal(105, Game.Gem);
        Assert.True(Game.Shown("AC1/Star3") && !Game.Shown("AC1/Receive") && !Game.Shown("AC1/Bar"));
        Assert.Contains("HUD/LevelUp/Level: Level 2", game.Screen());
    }

    [Fact]
    public void ExpPastTheNextLevelOpensTheLevelUpWhoseContinueAppliesIt()
    {
        // Starting at 4 exp, the harvest's exp crosses into level 2, yet LEVEL stays 1 until
        // Continue is clicked.
        var game = new Game("UPDATE STORAGE SET EXP = 4");
        game.Do(HarvestAField);
        string screen = game.Screen();
        Assert.Contains("HUD/LevelUp/Level: Level 2", screen);
        Assert.Contains("HUD/LevelUp/Items: Bakery, Field, Corn", screen);
        Assert.Equal(1, Game.Data.Getstorage().LEVEL);
        int gold = Game.Gold, gem = Game.Gem;

        // Continue sets level 2, resets exp to 0, pays 20 gold and 1 gem, raises the F2 and M0
        // limits, adds 2 FC2 and unlocks F2 in the shop.
        game.Do("click LevelUp/Continue", "wait 0.5");
        Assert.False(Game.Shown("HUD/LevelUp"));
        Assert.Equal(2, Game.Data.Getstorage().LEVEL);
        Assert.Equal(0, Game.Data.Getstorage().EXP);
        Assert.Equal(gold + 20, Game.Gold);
        Assert.Equal(gem + 1, Game.Gem);
        Assert.Equal(1, Game.Data.GetCenterstorage("F2").Max);
        Assert.Equal(7, Game.Data.GetCenterstorage("M0").Max);
        Assert.Equal(2, Game.Stock("FC2"));
        game.Do("click ShopButton", "wait 0.5", "click TabMachines", "wait 0.5");
        Assert.False(Game.Shown("Machines/F2/Lock"));
    }
}
