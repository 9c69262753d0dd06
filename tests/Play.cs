using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the game tests share: a game on the host, and ways to find and set up its cells.</summary>
public static class Play
{
    /// <summary>A new game from the title screen, started, its level intro closed.</summary>
    public static Host Started(int seed = 1)
    {
        // "start" leaves the level intro open and "escape" closes it, as EscapeHidesTheLevelIntro
        // checks.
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
        // Callers count on a match; a missing cell fails the test here.
        throw new InvalidOperationException("no such cell");
    }

    /// <summary>Puts the player on a cell, as if it had walked there.</summary>
    public static void Place(int x, int y) { Player.SetLocation(x, y, MovementType.Placement); }

    /// <summary>
    /// A cell counts as lit only while its tile is in the Highlighted state.
    /// </summary>
    public static bool Lit(int x, int y) { return Cell(x, y).Cell.State == TileState.Highlighted; }

    /// <summary>Makes cell x, y a new cell of that name in Tiles.csv: undamaged, not burning, no vacuum.</summary>
    public static CellInfo Fresh(int x, int y, string name)
    {
        var cell = Cell(x, y);
        CellInfoFactory.AssignCellType(cell, CellInfoFactory.CreateFromCSVName(name).CellType, name);
        // Cleared after the type is set, so the cell starts undamaged with no vacuum whatever it
        // held before.
        cell.damage = cell.VacuumPower = cell.VacuumsLeft = 0;
        cell.Fire = false;
        return cell;
    }

    static readonly Dictionary<char, string> Kinds = new Dictionary<char, string> {
        { '.', "floor" }, { '#', "wall" }, { 'c', "console" }, { ' ', "outerSpace" } };
    static readonly Dictionary<char, string> Actors = new Dictionary<char, string> {
        { 'C', "crate" }, { 'A', "alien" }, { 'K', "powerup_knife" } };

    /// <summary>
    /// Lays out cells from x, y, one a step of dx, dy: '.' floor, '#' wall, 'c' console, ' ' outer space,
    /// 'C' a crate, 'A' an alien, 'K' a knife powerup (on floor); '@' leaves the player's cell. Actors that
    /// stood there are moved off the ship.
    /// </summary>
    public static void Lay(int x, int y, int dx, int dy, string cells)
    {
        for (int i = 0; i < cells.Length; i++, x += dx, y += dy)
        {
            // The player's cell keeps its type and the player stays on it.
            if (cells[i] == '@') continue;
            var there = ActorManager.Instance.GetActor(x, y);
            // Moving the old actor off the ship keeps GetActor from finding it here, so a laid
            // actor stands alone on the cell.
            if (there != null) there.SetLocation(-40, -40, MovementType.Placement);
            // Letters that are not in Kinds, including 'C', 'A' and 'K', get floor under them.
            Fresh(x, y, Kinds.ContainsKey(cells[i]) ? Kinds[cells[i]] : "floor");
            if (Actors.ContainsKey(cells[i])) ActorManager.Instance.CreateActor(Actors[cells[i]], x, y);
        }
    }
}
