/*
 * Thin accessors over the actor grid and the ship cells, plus the overlay-state setters used by
 * targeting.
 */
using UnityEngine;
using Eggs;

public static class WorldHelpers {
    public static Actor GetActorAt(int x, int y) {
        return ActorManager.Instance.GetActor(x, y);
    }

    public static CellInfo GetCellInfoAt(int x, int y) {
        return SpaceshipManager.Instance.Spaceship.GetCell(x, y);
    }
    
    public static void SetTileState(int x, int y, TileState state) {
        var cell = SpaceshipManager.Instance.Spaceship.GetCell(x, y);
        // Outer-space cells, and cells whose Cell is null, keep their current state.
        if (cell.CellType == CellType.outerSpace) {
            return;
        }
        var cellScript = cell.Cell;
        if (cellScript != null) {
            cellScript.State = state;
        }
    }

    public static void SetAllTilesToState(TileState state) {
        var ship = SpaceshipManager.Instance.Spaceship;
        var width = ship.Width;

        var height = ship.Height;
        // Visits every cell column by column, and the outer-space and null-Cell skips still apply.
        for (var i = 0; i < width; i++) {
            for (var j = 0; j < height; j++) {
                SetTileState(i, j, state);
            }
        }
    }
}
