/*
 * Tests of air flow, hull damage and fire on a started game, kept in the Engine collection so they
 * never run alongside the other engine tests. Setup starts a game from a seed and keeps the
 * player's start cell in px and py. Each test then resets nearby cells with Fresh, changes their
 * air, fire or flammability, calls one manager step directly, and checks the cells or the player.
 */
using System.Linq;
using Xunit;
using static Play;

[Collection("Engine")]
public class AirAndFireTests
{
    /// <summary>
    /// The player's start cell as set by Setup; every cell the tests touch is placed relative to
    /// it, so they rely on the seed's layout around the start.
    /// </summary>
    int px, py;

    /// <summary>A started game; the player on the bridge's start marker, with floor all around.</summary>
    void Setup(int seed)
    {
        Started(seed);
        px = Player.X; py = Player.Y;
    }

    /// <summary>
    /// Sums Air over every cell of the current ship, outer space included, so the flow test can
    /// check that MoveAir moves air without making or losing any.
    /// </summary>
    static int TotalAir()
    {
        var ship = SpaceshipManager.Instance.Spaceship;
        return Enumerable.Range(0, ship.Width).Sum(x => Enumerable.Range(0, ship.Height).Sum(y => ship.GetCell(x, y).Air));
    }

    [Fact]
    public void AirFlowsFromFullCellsIntoAnEmptyOneAndNoneIsLost()
    {
        Setup(4);
        var ship = SpaceshipManager.Instance.Spaceship;
        // Every non-space cell is made fresh first, so the total before MoveAir is a known set of
        // fresh cells plus the one cell emptied below.
        for (int x = 0; x < ship.Width; x++)
            for (int y = 0; y < ship.Height; y++)
                if (ship.GetCell(x, y).CellType != CellType.outerSpace) Fresh(x, y, ship.GetCell(x, y).name);
        var empty = Cell(px, py + 1);
        empty.Air = 0;
        int before = TotalAir();
        AirManager.Instance.MoveAir();
        Assert.True(empty.Air > 0);
        Assert.Equal(before, TotalAir());
    }

    [Fact]
    public void AHitNextToSpaceOpensAVacuumAndASecondMakesWreckageWithAHullBreach()
    {
        Setup(4);
        var hull = Fresh(0, py, "wall");
        var inner = Fresh(px, py + 1, "floor");
        hull.DamageCell();
        inner.DamageCell();
        // After one hit, the hull cell beside space keeps its name but gets vacuum power 3 with 3
        // vacuums left, while the inner cell, not next to space, gets no vacuum power.
        Assert.Equal((1, "wall", 3, 3), (hull.damage, hull.name, hull.VacuumPower, hull.VacuumsLeft));
        Assert.Equal((1, 0), (inner.damage, inner.VacuumPower));
        hull.DamageCell();
        inner.DamageCell();
        // After the second hit both cells are wreckage. Only the hull one turns passable, with
        // vacuum power 15 and air below zero; the inner one keeps vacuum power 0 and air at or
        // above zero.
        Assert.Equal(("wreckage", true, 15), (hull.name, hull.passable, hull.VacuumPower));
        Assert.True(hull.Air < 0);
        Assert.Equal(("wreckage", 0), (inner.name, inner.VacuumPower));
        Assert.True(inner.Air >= 0);
    }

    [Fact]
    public void ACellOfIntegrityZeroStaysWhole()
    {
        Setup(4);
        var console = Fresh(0, py, "console");
        // A console has integrity 0, so neither DamageCell nor twenty tries of TryDamageCell
        // changes its damage, name, vacuum power or its air of 3.
        Assert.Equal(0, console.integrity);
        console.DamageCell();
        for (int i = 0; i < 20; i++) console.TryDamageCell();
        Assert.Equal((0, "console", 0, 3), (console.damage, console.name, console.VacuumPower, console.Air));
    }

    [Fact]
    public void FireGoesOutWithoutAirAndNeverCatchesAnAirlessCell()
    {
        Setup(5);
        var airless = Fresh(px, py + 1, "floor");
        var airlessNeighbour = Fresh(px + 1, py + 1, "floor");
        var burning = Fresh(px + 2, py + 1, "floor");
        // Three cells in a row: airless burns with no air, airlessNeighbour has no air but full
        // flammability, and burning has both fire and air.
        airless.Fire = burning.Fire = true;
        airless.Air = airlessNeighbour.Air = 0;
        airlessNeighbour.flammability = 100;
        FireManager.Instance.SpreadFire();
        Assert.False(airless.Fire);
        Assert.False(airlessNeighbour.Fire);
        Assert.True(burning.Fire);
        // Only the cell with air keeps burning, and it is left with 2 air.
        Assert.Equal(2, burning.Air);
    }

    [Fact]
    public void FireSpreadsToFlammableNeighboursOnly()
    {
        Setup(5);
        Fresh(px, py + 2, "floor").Fire = true;
        var flammable = Fresh(px + 1, py + 2, "floor");
        var fireproof = Fresh(px - 1, py + 2, "floor");
        // The two neighbours of the fire differ only in flammability, 100 against 0.
        flammable.flammability = 100;
        fireproof.flammability = 0;
        FireManager.Instance.SpreadFire();
        Assert.True(flammable.Fire);
        Assert.False(fireproof.Fire);
    }

    [Fact]
    public void FireBurnsTheActorOnItsCell()
    {
        Setup(5);
        Fresh(px, py, "floor").Fire = true;
        int health = Player.Health;
        FireManager.Instance.SpreadFire();
        // Spread runs before burn; the player, standing on the lit cell, loses exactly one health.
        FireManager.Instance.BurnEverything();
        Assert.Equal(health - 1, Player.Health);
    }
}
