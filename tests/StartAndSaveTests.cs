/*
 * Seeds a save with one of each kind of building and checks that the scene and top bar load from
 * it. Saved positions must parse under a locale with a decimal comma. Changes reach the save every
 * five minutes, on pause and on quit, and load again on the next start.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartAndSaveTests
{
    [Fact]
    public void TheSavedFarmLoadsAndTheTopBarShowsIt()
    {
        // A field ripe long ago, a shelter with two animals, a built machine, a ripe tree, E2 with
        // BREAK 0, the silo moved to (6, 3), and NPC row ST 1 set to STATE 1.
        var game = new Game("UPDATE STORAGE SET GOLD = 1234, GEM = 56, LEVEL = 3, EXP = 7",
            "UPDATE INGAMEFIELD SET IDCROP = 'FC1', STATE = 1, TIMESTART = '2020-01-01 00:00:00', DURATION = 1 WHERE ST = 1",
            "INSERT INTO INGAMESHELTER (ID, POSITION, NUMBERANIMAL) VALUES ('M1', '(-6, 1, 0)', 2)",
            "INSERT INTO INGAMEANIMAL (STS, ID, IDS, IDFEED, POSITION, DURATION, STATE) VALUES " +
                "(1, 'A1', 'M1', 'P9', '(-7, 1, 0)', 0, 0), (1, 'A1', 'M1', 'P9', '(-5, 1, 0)', 0, 0)",
            "INSERT INTO INGAMEPRODUCTION (ID, TIMESTART, TIMEBUILD, STATE, POSITION, NUMBERWAIT, ROTATE) " +
                "VALUES ('F1', '2020-01-01 00:00:00', 1, 2, '(0, 0, 0)', 2, 1)",
            "INSERT INTO TREESANDBUSH (ID, NAME, TYPE, TIMESTART, DURATION, NUMBERHARVEST, POSITION, COMPLETE) " +
                "VALUES ('TC1', 'Apple Tree', 0, '2020-01-01 00:00:00', 3, 0, '(-2, 3, 0)', 0)",
            "UPDATE ENEMYDECO SET BREAK = 0 WHERE ID = 'E2'",
            "UPDATE MAPOBJECT SET POSITION = '(6, 3, 0)' WHERE ID = 'SILO'",
            "UPDATE NPC SET STATE = 1, IDN = 'FC1', NUMBER = 2, GOLD = 10 WHERE ST = 1");

        Assert.True(Object.FindObjectOfType<Field>().sprite_harvest.activeSelf); // (-8, -4) ripe
        var shelter = Object.FindObjectOfType<Shelter>();
        Assert.Equal(new Vector3(-6, 1, 0), shelter.transform.position);
        Assert.Equal(2, shelter.GetAllAnimalInShel().Count(a => a.ID == "A1"));
        var machine = Object.FindObjectOfType<Production>();
        Assert.Equal(new Vector3(0, 0, 0), machine.transform.position);
        Assert.Equal((int)ProductionState.Built, machine.ingameproduction.STATE);
        var tree = Object.FindObjectOfType<TreeAndBush>();
        Assert.Equal(new Vector3(-2, 3, 0), tree.transform.position);
        Assert.True(tree.statetree[3].activeSelf); // fruit ripe
        // Only E1 is loaded, since E2's BREAK is 0.
        Assert.Equal("E1", Object.FindObjectOfType<TreeDeco>().ID);
        Assert.Single(Game.Data.GetAllTreeDeco());
        Assert.Equal(new Vector3(6, 3, 0), Player.Find("Silo").transform.position);
        Assert.Equal(-11, Player.Find("Visitor1").transform.position.x); // in the yard
        Assert.Equal(-16, Player.Find("Visitor2").transform.position.x); // outside

        string screen = game.Screen();
        // Each needle ends in a newline, so a longer value such as Gold: 12345 would not pass for
        // Gold: 1234.
        foreach (string bar in new[] { "Gold: 1234", "Gem: 56", "Level: 3", "Exp: 7 / 30", "Silo: 6/50", "Barn: 6/50" })
            Assert.Contains("HUD/" + bar + "\n", screen);
    }

    [Fact]
    public void SavedPlacesLoadOnAPhoneWhoseLocaleWritesADecimalComma()
    {
        // Decimal comma with dot grouping, as many phone locales write numbers.
        CultureInfo phone = (CultureInfo)CultureInfo.InvariantCulture.Clone(), before = CultureInfo.CurrentCulture;
        phone.NumberFormat.NumberDecimalSeparator = ",";
        phone.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = phone;
        try
        {
            // The saved string uses a dot, which this culture reads as a group separator, yet the
            // silo must still land at (6, 3, 0).
            new Game("UPDATE MAPOBJECT SET POSITION = '(6.0, 3.0, 0.0)' WHERE ID = 'SILO'");
            Assert.Equal(new Vector3(6, 3, 0), Player.Find("Silo").transform.position);
        }
        finally { CultureInfo.CurrentCulture = before; }
    }

    [Fact]
    public void SavesEveryFiveMinutesOnPauseAndOnQuitAndTheNextStartLoadsIt()
    {
        var game = new Game();
        game.Do("click ShopButton", "drag M1 -6 1", "wait 1");
        // Shelter M1 cost 50, but the save holds 1000 until the five-minute save at 300 seconds.
        Assert.Equal(1000, game.Saved<STORAGE>()[0].GOLD);
        game.Do("wait 300");
        Assert.Equal(950, game.Saved<STORAGE>()[0].GOLD);

        game.Do("click ShopButton", "drag M0 6 -1", "wait 1");
        // M0 costs 10, and pausing saves 940 at once.
        game.Do("pause");
        Assert.Equal(940, game.Saved<STORAGE>()[0].GOLD);
        game.Do("resume");

        // Tree1 costs 20, and quitting saves 920.
        game.Do("click ShopButton", "click TabTrees", "drag Tree1 -2 3", "wait 1", "quit");
        Assert.Equal(920, game.Saved<STORAGE>()[0].GOLD);

        // new Game(game) starts again from the first game's save, restoring the gold and the
        // buildings placed.
        new Game(game);
        Assert.Equal(920, Game.Gold);
        Assert.Equal(new Vector3(-6, 1, 0), Object.FindObjectOfType<Shelter>().transform.position);
        Assert.Contains("(6.0, -1.0, 0.0)", Game.Data.GetDataField().Select(f => f.POSITION));
        Assert.Equal(new Vector3(-2, 3, 0), Object.FindObjectOfType<TreeAndBush>().transform.position);
    }
}
