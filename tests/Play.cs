using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the game tests share: a game on the host, and ways to find and set up its cells.</summary>
public static class Play
{
    /// <summary>A new game from the title screen, started, its level intro closed.</summary>
    public static Host Started(int seed = 1)
    {
        var host = new Host(seed);
        host.Do("start");
        host.Do("escape");
        return host;
    }

    public static Actor Player { get { return ActorManager.Instance.Player; } }
    public static CellInfo Cell(int x, int y) { return SpaceshipManager.Instance.Spaceship.GetCell(x, y); }

    /// <summary>The first cell, bottom row first, that matches.</summary>
    public static Point Find(Func<CellInfo, int, int, bool> match)
    {
        var ship = SpaceshipManager.Instance.Spaceship;
        for (int y = 0; y < ship.Height; y++)
            for (int x = 0; x < ship.Width; x++)
                if (match(ship.GetCell(x, y), x, y)) return new Point(x, y);
        throw new InvalidOperationException("no such cell");
    }

    /// <summary>Puts the player on a cell, as if it had walked there.</summary>
    public static void Place(int x, int y) { Player.SetLocation(x, y, MovementType.Placement); }

    public static bool Lit(int x, int y) { return Cell(x, y).Cell.State == TileState.Highlighted; }
}
