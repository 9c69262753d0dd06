/*
 * Tests of the procedural ship design steps: wall ringing, autotiling, door placement, and whole
 * ships at two levels. Grid builds a CellInfo array of floors with walls at the listed cells. Each
 * test first builds a Host from seed 7, which sets up the managers the designers use.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

[Collection("Engine")]
public class DesignerTests
{
    /// <summary>
    /// Cells are indexed [x, y]. Any (x, y) listed in walls becomes a wall, and every other cell
    /// becomes a floor.
    /// </summary>
    static CellInfo[,] Grid(int width, int height, params (int x, int y)[] walls)
    {
        var cells = new CellInfo[width, height];
        for (int x = 0; x < width; x++)
            for (int y = 0; y < height; y++)
                cells[x, y] = CellInfoFactory.CreateFromType(walls.Contains((x, y)) ? CellType.wall : CellType.floor);
        return cells;
    }

    [Fact]
    public void WallsRingTheFilledAreaAndNothingElse()
    {
        new Host(7);
        // The test reads layer 0 through ".f#", so 0, 1 and 2 show as empty, floor and wall.
        var tiles = new int[7, 6, 2];
        for (int x = 2; x <= 4; x++)
            for (int y = 2; y <= 3; y++) tiles[x, y, 0] = 1;
        PCGWallGenerator.AddWalls(tiles);
        // Rows are listed from y = 5 down to 0 so the picture reads top first. The 3x2 floor block
        // at x 2..4, y 2..3 gets a one-cell ring of walls, and the outer border stays empty.
        var rows = Enumerable.Range(0, 6).Reverse().Select(y => string.Concat(Enumerable.Range(0, 7).Select(x => ".f#"[tiles[x, y, 0]])));
        Assert.Equal(new[] { ".......", ".#####.", ".#fff#.", ".#fff#.", ".#####.", "......." }, rows);
    }

    [Fact]
    public void AutotiledSpritesGetASuffixForEachNeighbourOfTheSameName()
    {
        new Host(7);
        // Walls stand at (0,0), (1,0) and (0,1). (0,0) has wall neighbours to the north and east,
        // giving wall-ne; (1,0) has one to the west only; (0,1) has one to the south only. The
        // floor keeps its plain name.
        var cells = Grid(3, 2, (0, 0), (1, 0), (0, 1));
        PCGAutotiler.Autotile(cells);
        Assert.Equal(new[] { "wall-ne", "wall-w", "wall-s", "floor" }, new[] { cells[0, 0].sprite, cells[1, 0].sprite, cells[0, 1].sprite, cells[1, 1].sprite });
    }

    [Fact]
    public void DoorsJoinRoomsThatMeetThroughTheWallBetweenThem()
    {
        new Host(7);
        // All 169 cells of the 13x13 grid start as walls; index i maps to (i % 13, i / 13).
        var cells = Grid(13, 13, Enumerable.Range(0, 169).Select(i => (i % 13, i / 13)).ToArray());
        var room = new PCGShipInfoLayout.Room { X = 1, Y = 1, Width = 5, Height = 5 };
        // east and north are the first room shifted to X = 7 and Y = 7. Each spans 5 cells, so
        // each one meets the first room across the wall line at 6.
        var east = room; east.X = 7;
        var north = room; north.Y = 7;
        var layout = new PCGShipInfoLayout { Rooms = new[] { room, east, north } };
        PCGDoorDesigner.PlaceDoors(layout, cells);
        // Two doors are placed: first the one between the first room and east, then the one to
        // north. East and north touch only diagonally, so they get no door between them.
        Assert.Equal(2, layout.Doors.Length);
        var side = layout.Doors[0];
        var below = layout.Doors[1];
        Assert.Equal(6, side.X);
        Assert.InRange(side.Y, 1, 5);
        // Although the grid started all walls, the cells on either side of the door read floor,
        // with the closed door on the shared wall line between them.
        Assert.Equal(("floor", "door_closed", "floor"), (cells[5, side.Y].name, cells[6, side.Y].name, cells[7, side.Y].name));
        Assert.Equal(6, below.Y);
        Assert.InRange(below.X, 1, 5);
        Assert.Equal(("floor", "door_closed", "floor"), (cells[below.X, 5].name, cells[below.X, 6].name, cells[below.X, 7].name));
    }

    static readonly string[] BridgePowerups = { "powerup_heart", "powerup_knife", "powerup_bomb", "powerup_teleport", "powerup_hourglass", "powerup_freeze", "powerup_possession" };

    /// <summary>
    /// Designs a ship; checks that walls close its rooms in, the bridge is at its left end and the engines'
    /// exit at its right, reachable from the start.
    /// </summary>
    static CellInfo[,] DesignShip()
    {
        var cells = PCGShipDesigner.Create();
        int w = cells.GetLength(0), h = cells.GetLength(1);
        // open means inside the grid and neither space nor wall. space treats anything off the
        // grid as outer space, so an open cell on the grid's edge fails the check.
        bool open(int x, int y) { return x >= 0 && y >= 0 && x < w && y < h && cells[x, y].CellType != CellType.outerSpace && cells[x, y].CellType != CellType.wall; }
        bool space(int x, int y) { return x < 0 || y < 0 || x >= w || y >= h || cells[x, y].CellType == CellType.outerSpace; }
        for (int x = 0; x < w; x++)
            for (int y = 0; y < h; y++)
                if (open(x, y)) Assert.False(space(x - 1, y) || space(x + 1, y) || space(x, y - 1) || space(x, y + 1), "open to space at " + x + "," + y);

        var actors = ActorManager.Instance.AllStartingActorNames;
        int sx = PCGShipDesigner.PlayerStartX, sy = PCGShipDesigner.PlayerStartY;
        // The seven bridge powerups stand at x 1 to 7, two rows above the start, in this order;
        // the start itself is a floor at x = 4.
        Assert.Equal(BridgePowerups, Enumerable.Range(1, 7).Select(x => actors[x, sy + 2]));
        Assert.Equal((4, "floor"), (sx, cells[sx, sy].name));

        var exits = Enumerable.Range(0, w * h).Where(i => cells[i % w, i / w].name == "exit").ToList();
        Assert.Single(exits);
        // The single exit's x must equal the largest x of any open cell, which puts it at the
        // ship's right end.
        Assert.Equal(Enumerable.Range(0, w * h).Where(i => open(i % w, i / w)).Max(i => i % w), exits[0] % w);

        // The exit can be reached from the start through floors and doors.
        var reached = new HashSet<(int, int)> { (sx, sy) };
        // Breadth-first search from the start over open cells that are passable or doors; doors
        // count even when closed, since a step into one opens it, as JobTests shows.
        var next = new Queue<(int x, int y)>(reached);
        while (next.Count > 0)
        {
            var (x, y) = next.Dequeue();
            foreach (var (nx, ny) in new[] { (x + 1, y), (x - 1, y), (x, y + 1), (x, y - 1) })
                if (open(nx, ny) && (cells[nx, ny].passable || cells[nx, ny].interactor == "door") && reached.Add((nx, ny))) next.Enqueue((nx, ny));
        }
        Assert.Contains((exits[0] % w, exits[0] / w), reached);
        return cells;
    }

    [Fact]
    public void TheShipFitsItsRoomsBetweenBridgeAndEnginesAndGrowsAtLevelTwo()
    {
        new Host(7);
        // Reset comes first so the first design is made at a known level. After NextLevel, the
        // second design must be taller and at least as wide.
        GameStatsManager.Instance.Reset();
        var first = DesignShip();
        GameStatsManager.Instance.NextLevel();
        var second = DesignShip();
        Assert.True(second.GetLength(1) > first.GetLength(1));
        Assert.True(second.GetLength(0) >= first.GetLength(0));
    }
}
