/*
 * Checks the movement, push, shot, jump, teleport and bump rules on a cross of cells laid around
 * the player, plus the WorldModel bounds and the Dpad direction helpers. Setup starts seed 3,
 * keeps the player's cell in px, py and rewrites the cells on each side with Play.Lay, so every
 * test works in offsets from the player. DirectionTests touches no game state and is not in the
 * Engine collection.
 */
using Xunit;
using static Play;

[Collection("Engine")]
public class RulesTests
{
    /// <summary>
    /// The player's cell, set by Setup; every cell checked below is an offset from it.
    /// </summary>
    int px, py;

    /// <summary>
    /// Around the player: east a console, floor, wall, floor, crate, alien, knife powerup, space; north a
    /// crate then floor; west a knife powerup then floor; south a console then a wall.
    /// </summary>
    void Setup()
    {
        Started(3);
        px = Player.X; py = Player.Y;
        // East offsets: +1 console, +2 floor, +3 wall, +4 floor, +5 crate, +6 alien, +7 knife
        // powerup, +8 outer space.
        Lay(px, py, 1, 0, "@c.#.CAK ");
        Lay(px, py, 0, 1, "@C.");
        Lay(px, py, -1, 0, "@K.");
        Lay(px, py, 0, -1, "@c#");
    }

    [Fact]
    public void PassableCellsAreFloorPowerupsSpaceAndBeyondTheShip()
    {
        Setup();
        // Floor at +2, the knife powerup at +7 and space at +8 are passable, as is x = -1, which
        // lies off the ship.
        foreach (var dx in new[] { 2, 7, 8 }) Assert.True(Rules.TileIsPassable(px + dx, py), "east " + dx);
        Assert.True(Rules.TileIsPassable(-1, py));
        foreach (var dx in new[] { 3, 5 }) Assert.False(Rules.TileIsPassable(px + dx, py), "east " + dx);
    }

    [Fact]
    public void JumpableButNotPassableNeedsAnObstacleOnFloorAndAPassableLanding()
    {
        Setup();
        // East passes over the console at +1 onto floor at +2. West fails because the knife
        // powerup at -1 is itself passable. From +2 eastward the wall at +3 is no obstacle on
        // floor. South lands on a wall.
        Assert.True(Rules.TileIsJumpableButNotPassable(px, py, 1, 0));
        Assert.False(Rules.TileIsJumpableButNotPassable(px, py, -1, 0));
        Assert.False(Rules.TileIsJumpableButNotPassable(px + 2, py, 1, 0));
        Assert.False(Rules.TileIsJumpableButNotPassable(px, py, 0, -1));
        Assert.False(Rules.TileIsJumpableButNotPassable(SpaceshipManager.Instance.Spaceship.Width - 2, py, 1, 0));
    }

    [Fact]
    public void PushReceivableCellsAreEmptyPassableCellsOnTheShip()
    {
        Setup();
        // Floor at +2 takes a push. The wall at +3 and the crate at +5 do not, and neither does x
        // = -1, although it counts as passable above.
        Assert.True(Rules.TileIsPushReceivable(px + 2, py));
        foreach (var dx in new[] { 3, 5 }) Assert.False(Rules.TileIsPushReceivable(px + dx, py), "east " + dx);
        Assert.False(Rules.TileIsPushReceivable(-1, py));
    }

    [Fact]
    public void ShotsPassFloorAndPowerupsButNotWallsCratesOrTheShipsEdge()
    {
        Setup();
        foreach (var dx in new[] { 2, 7 }) Assert.True(Rules.TileCanBeShotThrough(px + dx, py), "east " + dx);
        foreach (var dx in new[] { 3, 5 }) Assert.False(Rules.TileCanBeShotThrough(px + dx, py), "east " + dx);
        Assert.False(Rules.TileCanBeShotThrough(-1, py));
        int ex, ey;
        // North of the player sits the crate at py + 1 (North is +y), so a shot of range 5 stops
        // after one cell and ends on the crate.
        Assert.Equal(1, TargettingHelper.ShotDistance(px, py, Dpad.North, 5, out ex, out ey));
        Assert.Equal((px, py + 1), (ex, ey));
    }

    [Fact]
    public void TheTileGridGivesTheDefaultTileOutsideItsBoundsOnEitherAxis()
    {
        var model = new WorldModel(2, 2, null, null);
        model.SetTile(1, 1, Tile.Ground);
        Assert.Equal(Tile.Ground, model.GetTile(1, 1));
        // Each case is out of range on just one axis, on one side, and each gives
        // Settings.DefaultTile.
        foreach (var (x, y) in new[] { (-1, 0), (2, 1), (0, -1), (1, 2) }) Assert.Equal(Settings.DefaultTile, model.GetTile(x, y));
    }

    [Fact]
    public void ABumpAttackDealsTheAttackersOwnDamage()
    {
        Setup();
        // The hammer on the player leaves the player's weapon out of it: the alien at +6 bumps
        // west into the crate at +5, which is left with health 1.
        Player.Weapon = Weapon.Hammer;
        Assert.True(AbilityAttemptor.TryBumpAttack(ActorManager.Instance.GetActor(px + 6, py), Dpad.West, false));
        Assert.Equal(1, ActorManager.Instance.GetActor(px + 5, py).Health);
    }

    [Fact]
    public void TeleportTargetsArePassableCellsOnTheShipOrTelefraggableActors()
    {
        Setup();
        // Floor at +2 and the alien at +6 are targets. The wall at +3, the crate at +5 and x = -1
        // are not.
        foreach (var dx in new[] { 2, 6 }) Assert.True(Rules.TileIsTeleportable(px + dx, py), "east " + dx);
        foreach (var dx in new[] { 3, 5 }) Assert.False(Rules.TileIsTeleportable(px + dx, py), "east " + dx);
        Assert.False(Rules.TileIsTeleportable(-1, py));
    }

    [Fact]
    public void JumpsGoStraightOverJumpableCellsOntoPassableOnesAndThroughWallsOnlyWhenAllowed()
    {
        Setup();
        var p = Player;
        // Each jump is two cells: over the console east, over the powerup west, over the north
        // crate onto floor, over the wall at +3 onto floor at +4, onto the crate at +5, and to a
        // cell off the straight lines.
        Assert.True(ActorCanHasMaybe.CanJumpHere(p, px + 2, py, false), "over a console");
        Assert.True(ActorCanHasMaybe.CanJumpHere(p, px - 2, py, false), "over a powerup");
        Assert.False(ActorCanHasMaybe.CanJumpHere(p, px, py + 2, false), "over a crate");
        Assert.False(ActorCanHasMaybe.CanJumpHere(p, px + 4, py, false), "through a wall");
        Assert.True(ActorCanHasMaybe.CanJumpHere(p, px + 4, py, true), "through a wall when allowed");
        Assert.False(ActorCanHasMaybe.CanJumpHere(p, px + 5, py, true), "onto a crate");
        Assert.False(ActorCanHasMaybe.CanJumpHere(p, px + 2, py + 1, false), "not in a straight line");
        // Floor on both diagonals, so only the diagonal direction is under test.
        Lay(px, py, -1, 1, "@..");
        Lay(px, py, 1, -1, "@..");
        Assert.True(ActorCanHasMaybe.CanJumpHere(p, px - 2, py + 2, false), "up and left");
        Assert.True(ActorCanHasMaybe.CanJumpHere(p, px + 2, py - 2, false), "down and right");
    }
}

public class DirectionTests
{
    [Theory]
    [InlineData(Dpad.North, 0, 1, Dpad.South)]
    [InlineData(Dpad.East, 1, 0, Dpad.West)]
    [InlineData(Dpad.South, 0, -1, Dpad.North)]
    [InlineData(Dpad.West, -1, 0, Dpad.East)]
    [InlineData(Dpad.Invalid, 0, 0, Dpad.Invalid)]
    public void DirectionDeltasMoveAndInverseAgree(Dpad dir, int dx, int dy, Dpad inverse)
    {
        // Invalid gives zero deltas, leaves the point where it was, and is its own inverse.
        int x, y, mx = 5, my = 5;
        dir.DeltasFromDirection(out x, out y);
        DirectionHelpers.MovePointsInDirection(ref mx, ref my, dir);
        Assert.Equal((dx, dy), (x, y));
        Assert.Equal((5 + dx, 5 + dy), (mx, my));
        Assert.Equal(inverse, dir.Inverse());
    }

    [Theory]
    [InlineData(3, -1, Dpad.East)]
    [InlineData(-3, 1, Dpad.West)]
    [InlineData(1, 3, Dpad.North)]
    [InlineData(-1, -3, Dpad.South)]
    [InlineData(-2, 2, Dpad.West)]
    [InlineData(0, 0, Dpad.Invalid)]
    public void DirFromCoordsTakesTheLongerAxisOnATieTheXAxisAndNoMoveIsInvalid(int dx, int dy, Dpad expected)
    {
        // From (2, 2) the longer axis decides. (-2, 2) ties and takes x, so West. No move gives
        // Invalid.
        Assert.Equal(expected, DirectionHelpers.DirFromCoords(2, 2, 2 + dx, 2 + dy));
    }
}
