/*
 * Drives the developer keys. A and B show the silo and barn lists, and S uses up supplies. G
 * brings the truck in, and A then C walk visitors into their houses and away, with their trade
 * records saved and cleared.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DevKeyTests
{
    [Fact]
    public void KeysShowTheSiloAndBarnAndUseUpSupplies()
    {
        var game = new Game();
        game.Do("key A", "wait 0.5");
        Assert.Contains("HUD/Storage/Items/Title: Silo", game.Screen());
        game.Do("key B", "wait 0.5");
        Assert.Contains("HUD/Storage/Items/Title: Barn", game.Screen());
        game.Do("key S", "key S", "key S");
        // Three presses of S leave S1, S2 and S3 all at zero.
        Assert.Equal(new[] { 0, 0, 0 }, new[] { "S1", "S2", "S3" }.Select(Game.Stock));
    }

    [Fact]
    public void KeysDriveTheTruckInAndWalkTheVisitorsInAndOut()
    {
        var game = new Game();
        Trucks truck = Object.FindObjectOfType<Trucks>();
        game.Do("key G", "wait 0.2");
        // 0.2 s after G the truck is still at negative x; 6 s later it stands at (4, 2, 0) with
        // its third state object active.
        Assert.True(truck.transform.position.x < 0);
        game.Do("wait 6");
        Assert.Equal(new Vector3(4, 2, 0), truck.transform.position);
        Assert.True(truck.StateStruck[2].activeSelf);

        game.Do("key A", "wait 12");
        var visitors = Object.FindObjectOfType<NPCManager>().gridNPCpoint.GetComponentsInChildren<PersonNPC>();
        Assert.All(visitors, v => Assert.Equal(PersonNPC.State.InHouse, v.state));
        Assert.All(Game.Data.GetAllNPCGiaoDich(), n => Assert.False(string.IsNullOrEmpty(n.IDN)));
        // Two visitors are stored, each trade record with a non-empty IDN, and key C empties the
        // list.
        Assert.Equal(2, Game.Data.GetAllNPCGiaoDich().Count);
        game.Do("key C", "wait 8");
        Assert.All(visitors, v => Assert.Equal(PersonNPC.State.None, v.state));
        Assert.Empty(Game.Data.GetAllNPCGiaoDich());
    }
}
