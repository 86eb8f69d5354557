/*
 * Checks the lucky wheel and the daily reward by seeding the save, tapping and clicking through
 * Game, and reading gold, gems, summed storage and saved rows. Time gives a timestamp some days
 * from now in the save's text format, so a test can place the last spin or claim today or over a
 * day back.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WheelAndDailyTests
{
    static string Time(double days) => DateTime.Now.AddDays(days).ToString("yyyy-MM-dd HH:mm:ss");
    /// <summary>
    /// Sums Current over silo and barn, so a prize that is not currency shows as one more item.
    /// </summary>
    static int Items => Game.Data.ListSilo().Concat(Game.Data.ListBarn()).Sum(c => c.Current);

    [Fact]
    public void OneSpinADayGivesThePrizeOfItsWedgeThenASpinIsBoughtWithGems()
    {
        var game = new Game();
        game.Do("tap -4 6", "wait 0.5");
        Assert.True(Game.Shown("LuckyWheel"));
        int gold = Game.Gold, gem = Game.Gem, items = Items;
        game.Do("click Spin", "wait 15");
        Luckywheel wheel = Luckywheel.Instance;
        // Maps the angle to one of 12 wedges of 30 degrees, shifted by 15. At 350 degrees, 365/30
        // gives 12 and (12-12)%12 = 0. At 5 degrees, 20/30 gives 0 and 12%12 = 0, so both land on
        // index 0.
        string prize = wheel.ID_product[(12 - (int)((wheel.itemcircle.transform.localEulerAngles.z + 15) / 30)) % 12];
        Assert.Equal(prize == "GOLD" ? gold + 500 : gold, Game.Gold);
        Assert.Equal(prize == "GEM" ? gem + 1 : gem, Game.Gem);
        Assert.Equal(prize == "GOLD" || prize == "GEM" ? items : items + 1, Items);
        // The day's free spin is spent, so the Spin click below leaves the wheel still.
        Assert.False(wheel.btspin.enabled);

        game.Do("click Spin", "wait 3", "click NewSpin", "wait 0.5");
        Assert.Equal(0f, wheel.itemcircle.speed);
        // Buying a spin costs 2 gems and the next price shown becomes 4.
        Assert.Equal((prize == "GEM" ? gem + 1 : gem) - 2, Game.Gem);
        Assert.True(wheel.btspin.enabled);
        Assert.Contains("HUD/LuckyWheel/NewSpin/Gem: 4", game.Screen());
    }

    [Fact]
    public void WedgesZeroAndTwelveBothGiveGoldWhichGrowsWithTheStars()
    {
        var game = new Game();
        ItemCircle circle = Luckywheel.Instance.itemcircle;
        int gold = Game.Gold;
        // Both angles fall in wedge 0; the wheel is stopped and turned by hand so the prize is
        // fixed.
        foreach (float angle in new[] { 350f, 5f })
        {
            game.Do("tap -4 6", "wait 0.5", "click NewSpin", "click Spin", "wait 0.5");
            circle.speed = 0;
            circle.transform.localEulerAngles = new Vector3(0, 0, angle);
            game.Do("wait 3");
        }
        // The first GOLD prize adds 500 and the second 1000, by which time the star count has
        // reached 2.
        Assert.Equal(gold + 500 + 1000, Game.Gold);
        Assert.Equal(2, Game.Data.GetLuckywheel().STAR);
        Assert.True(Game.Shown("LuckyWheel/Star2") && !Game.Shown("LuckyWheel/Star3"));
    }

    [Fact]
    public void TheDaysSpinUsedAndTooFewGemsForAnother()
    {
        // Spin already used today, at two stars, with one gem, fewer than a bought spin needs.
        var game = new Game("UPDATE LUCKYWHEEL SET ACTIVE = 0, STAR = 2, TIME = '" + Time(0) + "'", "UPDATE STORAGE SET GEM = 1");
        game.Do("tap -4 6", "wait 0.5");
        Assert.True(Game.Shown("LuckyWheel/Star2") && !Game.Shown("LuckyWheel/Star3"));
        game.Do("click Spin", "wait 1");
        Assert.Equal(0f, Luckywheel.Instance.itemcircle.speed);
        game.Do("click NewSpin", "wait 0.5");
        Assert.Contains("HUD/Dialog/Text: Not enough gems", game.Screen());
        Assert.Equal(1, Game.Gem);
        Assert.Equal(0, Game.Data.GetLuckywheel().ACTIVE);
    }

    [Fact]
    public void ANewDayGivesAFreeSpinAtTheFirstPrice()
    {
        // Last spin 1.01 days ago, so on load the spin is active again and the price drops from 6
        // to 2.
        var game = new Game("UPDATE LUCKYWHEEL SET ACTIVE = 0, GEM = 6, TIME = '" + Time(-1.01) + "'");
        Assert.Equal(1, Game.Data.GetLuckywheel().ACTIVE);
        Assert.Equal(2, Game.Data.GetLuckywheel().GEM);
        Assert.True(Luckywheel.Instance.btspin.enabled);
    }

    [Fact]
    public void TheDaysRewardIsClaimedOnce()
    {
        // Day 1 was last claimed over a day back, so the panel opens on load offering 1 gem.
        var game = new Game("UPDATE DAILYDAY SET TIME = '" + Time(-1.01) + "' WHERE ST = 1");
        Assert.True(Game.Shown("HUD/Daily"));
        Assert.Contains("HUD/Daily/Day1/Number: 1", game.Screen());
        game.Do("click Daily/Continue", "wait 0.5");
        Assert.False(Game.Shown("HUD/Daily"));
        Assert.Equal(101, Game.Gem);

        // Saving and reloading the scene checks the claim persists: the panel stays shut, gems
        // stay at 101 and the second day's row is active.
        Game.Data.SaveData();
        SceneManager.LoadScene(0);
        game.Do("wait 1");
        Assert.False(Game.Shown("HUD/Daily"));
        Assert.Equal(101, Game.Gem);
        Assert.Equal(1, game.Saved<DAILYDAY>()[1].ACTIVE);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(0)] // no day active yet
    public void TheFirstStartRecordsTheStartTimeWithoutAReward(int firstDayActive)
    {
        var game = new Game("UPDATE DAILYDAY SET ACTIVE = " + firstDayActive + " WHERE ST = 1");
        Assert.False(Game.Shown("HUD/Daily"));
        Dailyday daily = UnityEngine.Object.FindObjectOfType<Dailyday>();
        Assert.Equal("1", daily.arr_icon[0].transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text); // day 1: 1 gem
        Game.Data.SaveData();
        // Row 0's TIME holds the start moment, so it must lie within a minute of now.
        DateTime start = DateTime.Parse(game.Saved<DAILYDAY>()[0].TIME);
        Assert.True((DateTime.Now - start).TotalMinutes < 1);
    }
}
