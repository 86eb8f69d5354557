/*
 * Drives the farm through Game.Do command strings (holds, moves, taps, pinches and waits at world
 * coordinates) and checks the scene and the saved rows. The first tests cover the long-press move
 * panel: OK keeps a building's new place and rotation, while Cancel or an occupied spot puts it
 * back. Obstacles and animals do not open that panel. The rest cover the camera: one-finger pans
 * with glide, pinch and double-tap zoom, limits that depend on the zoom, and taps that must not
 * move it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MoveAndCameraTests
{
    [Fact]
    public void ALongPressMovesABuildingOkKeepsItRotatedAndCancelPutsItBack()
    {
        // The machine at the origin takes clicks meant for the panel if the panel fails to catch
        // them, so its ROTATE must still be 1 afterwards.
        var game = new Game("INSERT INTO INGAMEPRODUCTION (ID, TIMESTART, TIMEBUILD, STATE, POSITION, NUMBERWAIT, ROTATE) " +
            "VALUES ('F1', '2020-01-01 00:00:00', 1, 2, '(0, 0, 0)', 2, 1)"); // a machine under the move buttons
        // Holding the field at (-8, -4) for 1.5 seconds opens the move panel.
        game.Do("hold -8 -4 1.5");
        Assert.True(Game.Shown("MovePanel"));
        game.Do("move -2 -3", "release", "click MovePanel/Rotate", "click MovePanel/OK");
        Assert.False(Game.Shown("MovePanel"));
        Assert.Equal(1, Object.FindObjectOfType<Production>().ingameproduction.ROTATE);
        // Pausing writes the save, so the saved field row shows the new place and, after one
        // Rotate click, a ROTATE of -1.
        game.Player.Pause(true);
        INGAMEFIELD moved = game.Saved<INGAMEFIELD>().Single(f => f.ST == 1);
        Assert.Equal("(-2.0, -3.0, 0.0)", moved.POSITION);
        Assert.Equal(-1, moved.ROTATE);

        Transform silo = Player.Find("Silo").transform;
        game.Do("hold 8 4 1.5", "move 6 0", "release");
        Assert.Equal(new Vector2(6, 1), (Vector2)silo.position); // follows the touch (SelectCross may bring it to the front: z)
        // Cancel restores the start place in the scene and in the map row; the row's z is left
        // unchecked.
        game.Do("click MovePanel/Cancel", "wait 1");
        Assert.Equal(new Vector2(8, 4), (Vector2)silo.position);
        Assert.StartsWith("(8.0, 4.0, ", Game.Data.ListAllObject().Single(m => m.ID == "SILO").POSITION);
    }

    [Fact]
    public void OkOnAnotherBuildingPutsItBack()
    {
        var game = new Game(TreeTests.Ripe("TC1", "Apple Tree", 0));
        game.Do("hold -8 -4 1.5", "move -6 -3", "release", "click MovePanel/OK", "wait 1");
        // The row keeps the unformatted string from the insert, so it was never rewritten after OK
        // over the field at (-6, -3).
        Assert.Equal("(-8, -4, 0)", Game.Data.GetDataField().Single(f => f.ST == 1).POSITION);
        Assert.Equal(new Vector3(-8, -4, 0), Object.FindObjectOfType<Field>().transform.position);
        game.Do("hold 0 -2 1.5", "move -6 -3", "release", "click MovePanel/OK", "wait 1");
        // The tree row likewise keeps the string Ripe wrote.
        Assert.Equal("(0.0, -2.0, 0.0)", Game.Data.GetAllTreeandBush().Single().POSITION);
    }

    [Fact]
    public void ObstaclesAndAnimalsDoNotMove()
    {
        var game = new Game("INSERT INTO INGAMESHELTER (ID, POSITION, NUMBERANIMAL) VALUES ('M1', '(-6, 1, 0)', 1)",
            "INSERT INTO INGAMEANIMAL (STS, ID, IDS, IDFEED, POSITION, DURATION, STATE) VALUES (1, 'A1', 'M1', 'P9', '(-7, 1, 0)', 0, 0)");
        // (8, -4) is obstacle E2 and (-7, 1) the animal; neither long press opens the panel.
        game.Do("hold 8 -4 1.5");
        Assert.False(Game.Shown("MovePanel"));
        game.Do("release", "hold -7 1 1.5");
        Assert.False(Game.Shown("MovePanel"));
    }

    [Fact]
    public void OneFingerPansPinchZoomsDoubleTapZoomsInATappedBuildingComesIntoView()
    {
        var game = new Game("INSERT INTO INGAMEFIELD (ID, STATE, POSITION, ROTATE) VALUES ('M0', 0, '(-4, 0, 0)', 1)");
        Camera camera = Camera.main;
        // Zooming in by a factor of 3 stops at MinZoom.
        game.Do("pinch 3", "wait 0.5");
        Assert.Equal(camera.GetComponent<CameraController>().MinZoom, camera.orthographicSize);
        game.Do("tap -3.3 0", "wait 1.5"); // the field's edge, its middle out of view
        // The camera moves just far enough to bring the field into view; precision 1 compares to
        // one decimal place.
        Assert.Equal(-1, camera.transform.position.x, 1);

        // Two quick taps centre the camera on the tapped point at size 6, and a pinch below 1 then
        // widens the view.
        game.Do("tap 1 -1", "tap 1 -1", "wait 1.5");
        Assert.Equal(new Vector2(1, -1), (Vector2)camera.transform.position);
        Assert.Equal(6, camera.orthographicSize);

        game.Do("pinch 0.5", "wait 0.5");
        Assert.True(camera.orthographicSize > 6);
    }

    [Fact]
    public void TheWorldFollowsTheFingerGlidesOnAtAnyZoomAndStaysWithinTheLimits()
    {
        var game = new Game();
        Transform camera = Camera.main.transform;
        // Moving the finger 5 units right moves the camera 5 units left.
        game.Do("hold 0 0 0.2", "move 5 0");
        Assert.Equal(-5, camera.position.x, 1);        // the world moved with the finger
        game.Do("release", "wait 2");
        Assert.True(camera.position.x < -5.5f);        // and glides on the same way

        game.Do("pinch 0.85", "wait 0.5");
        float zoom = Camera.main.orthographicSize, x = camera.position.x;
        Assert.True(zoom > 9);
        // At the wider zoom a 3-unit drag still moves the camera 3 units, so the pan matches the
        // finger at any size.
        game.Do($"hold {x} 2 0.2", $"move {x} -1");
        Assert.Equal(3, camera.position.y, 1);         // the same reach at a wider zoom
        // Three 6-unit downward drags with glide would carry the camera far up, but it stops at a
        // y limit that shrinks as the view widens: at size 10 it is 13 - 8 = 5.
        for (int i = 0; i < 3; i++) game.Do($"hold {x} 3 0.2", $"move {x} -3", "release", "wait 2");
        Assert.Equal(13 - (zoom - 2), camera.position.y, 3);
    }

    [Fact]
    public void SlowTapsAndATapOnABuildingInViewLeaveTheCamera()
    {
        var game = new Game();
        // Taps half a second apart are not a double tap, and the field at (-8, -4) is already in
        // view, so the camera keeps its start place and size 7.
        game.Do("tap 1 -1", "wait 0.5", "tap 1 -1", "wait 0.5", "tap -8 -4", "wait 1.5");
        Assert.Equal(new Vector3(0, 0, -100), Camera.main.transform.position);
        Assert.Equal(7, Camera.main.orthographicSize);
    }
}
