/*
 * Answers tile questions for movement, combat and targeting by combining the actor grid from
 * ActorManager with cell properties of the current spaceship. Most predicates treat out-of-bounds
 * tiles as unusable. TileIsPassable and TileIsJumpable instead treat them as open once the actor
 * check passes. Actor lookups made before a bounds check rely on GetActor returning null beyond
 * its padded grid.
 */
using UnityEngine;
using System;
using LitJson;
using Eggs;

public static class Rules {
    private static Actor player { get { return ActorManager.Instance.Player; } }
    private static Spaceship ship { get { return SpaceshipManager.Instance.Spaceship; } }

    /// <summary>
    /// Any actor counts, and the tile itself gets no bounds check.
    /// </summary>
    public static bool TileIsValidAttackTarget(int x, int y) {
        var a = ActorManager.Instance.GetActor(x, y);
        return a != null;
    }

    public static bool TileIsKickable(int x, int y) {
        if(TileIsInBounds(x,y) == false) {return false;}
        var a = ActorManager.Instance.GetActor(x, y);
        if (a != null && a.IsPushable) {
            return true;
        }
        return false;
    }

    public static bool TileIsPassable(int x, int y)
    {
        var a = ActorManager.Instance.GetActor(x, y);
        // Powerups do not block movement.
        if (a != null && a.IsPowerup == false)
        {
            return false;
        }
        
        if (TileIsInBounds(x, y) == false)
        {
            return true;
        }

        return ship.GetCell(x, y).IsPassable();
    }

    public static bool TileIsTeleportable(int x, int y) {
        if (TileIsInBounds(x, y) == false)
        {
            return false;
        }
        var a = ActorManager.Instance.GetActor(x, y);
        // Telefraggable actors do not block a teleport destination.
        if (a != null && a.IsTelefraggable == false) {
            return false;
        }

        return ship.GetCell(x, y).IsPassable();
    }

    public static bool TileIsBombable(int x, int y) {
        if (TileIsInBounds(x, y) == false)
        {
            return false;
        }
        
        // Any actor blocks a bomb target.
        if (ActorManager.Instance.GetActor(x, y) != null)
        {
            return false;
        }

        return ship.GetCell(x, y).IsBombable();
    }
    public static bool TileIsJumpable(int x, int y)
    {
        var a = ActorManager.Instance.GetActor(x, y);
        if (a != null && a.CanBeJumpedOver == false)
        {
            return false;
        }

        if (TileIsInBounds(x, y) == false)
        {
            return true;
        }
        return ship.GetCell(x, y).IsJumpable();
    }
    /// <summary>
    /// Example: from (2,2) with dx 1, cell (3,2) must be jumpable but not passable and (4,2) must
    /// be passable. Actors are not checked.
    /// </summary>
    public static bool TileIsJumpableButNotPassable(int x, int y, int dx, int dy) {
        if (TileIsInBounds(x + dx, y + dy) == false) {
            return false;
        }
        if (TileIsInBounds(x + 2 * dx, y + 2 * dy) == false) {
            return false;
        }

        return (ship.GetCell(x + dx, y + dy).IsJumpable() &&
                !ship.GetCell(x + dx, y + dy).IsPassable() &&
                ship.GetCell(x + dx * 2, y + dy * 2).IsPassable());
    }

    public static bool TileCanBePushed(int x, int y, int dx, int dy) {        
        // The landing tile two steps out must be free. After that, the actor at (x, y) decides, or
        // the one at (x + dx, y + dy) if (x, y) is empty.
        if (TileIsPushReceivable(x + dx * 2, y + dy * 2) == false) {
            return false;
        }

        var a = ActorManager.Instance.GetActor(x, y);
        if (a == null)
        {
            return TileHasPushableActor(x + dx, y + dy);
        }
        return a.IsPushable;
    }
    public static bool TileCanBeShotThrough(int x, int y) {
        if (TileIsInBounds(x, y) == false) {
            return false;
        }

        var ship_cell = ship.GetCell(x, y);
        var a = ActorManager.Instance.GetActor(x, y);
        return (ship_cell.CanBeShotThrough() && 
           (null == a || a.CanBeShotThrough));
    }
    public static bool TileHasPushableActor(int x, int y) {
        var a = ActorManager.Instance.GetActor(x, y);
        return a != null && a.IsPushable;
    }
    public static bool TileIsPushReceivable(int x, int y) {
        if (TileIsInBounds(x, y) == false) {
            return false;
        }
        // The player's own position is tested separately from the actor grid.
        return ship.GetCell(x, y).IsPushReceivable() &&
               (player.X != x || player.Y != y) &&
               ActorManager.Instance.GetActor(x, y) == null;
    }

    public static bool TileIsValidSpawnPoint(int x, int y) {
        if (TileIsInBounds(x, y) == false) {
            return false;
        }
        return TileCanBeSlidOver(x, y);
    }

    public static bool ConsumesTile(int x, int y)
    {
        return false;
    }

    public static bool TileCanBeSlidOver(int x, int y) {
        if (TileIsInBounds(x, y) == false) {
            return false;
        }

        if (ActorManager.Instance.GetActor(x, y) != null)
        {
            return false;
        }

        if (player.X == x && player.Y == y)
        {
            return false;
        }

        return ship.GetCell(x, y).CanBeSlidOver();
    }

    public static bool TileIsInBounds(int x, int y) {
        return x >= 0 && x < SpaceshipManager.Instance.Spaceship.Width 
            && y >= 0 && y < SpaceshipManager.Instance.Spaceship.Height;
    }

    public static int DistanceBetween(Actor a1, Actor a2) {
        // Diagonals fall back to Euclidean distance truncated to int: (0,0) to (3,4) gives 5, but
        // (0,0) to (1,1) gives 1.
        if (a1.X != a2.X && a1.Y != a2.Y) {
            Log.Warning("DistanceBetween trying to calculate diagonal");
            return (int)Math.Sqrt(((a1.X - a2.X) * (a1.X - a2.X)) + ((a1.Y - a2.Y) * (a1.Y - a2.Y)));
        }

        // On a shared row or column this sum is the straight-line distance.
        return Math.Abs(a1.X - a2.X) + Math.Abs(a1.Y - a2.Y);
    }

    /// <summary>
    /// Same rule without truncation, so (0,0) to (1,1) gives about 1.41; the targeting overlay
    /// compares it against float ranges.
    /// </summary>
    public static float DistanceBetween(int x1, int y1, int x2, int y2) {
        if (x1 != x2 && y1 != y2) {
            return (float)Math.Sqrt(((x1 - x2) * (x1 - x2)) + ((y1 - y2) * (y1 - y2)));
        }

        return Math.Abs(x1 - x2) + Math.Abs(y1 - y2);
    }
    public static bool LineOfSightToActorExists(Actor shooter, Actor target, int distance) {
        int startX = shooter.X;
        int startY = shooter.Y;
        int endX = target.X;
        int endY = target.Y;

        int dx = 0;
        int dy = 0;

        // Only targets in the same row or column can be seen; diagonals return false.
        if (endX == startX) {
            if (endY > startY) {
                dy = 1;
            }
            else {
                dy = -1;
            }
        }
        else if (endY == startY) {
            if (endX > startX) {
                dx = 1;
            }
            else {
                dx = -1;
            }
        }
        else {
            return false;
        }

        // Example: shooter (1,1), target (1,4) and distance 3 reach the target on the third step,
        // after checking (1,2) and (1,3); distance 2 returns false. The target's own tile is never
        // tested. A target on the shooter's tile gives false because the walk moves away from it.
        for (int i = 0; i < distance; i++) {
            startX += dx;
            startY += dy;
            if (endX == startX && endY == startY) {
                return true;
            }

            if (TileCanBeShotThrough(startX, startY) == false) {
                return false;
            }
        }

        return false;
    }

    public static bool PlayerCanAttackInThisDirection(Dpad dir) {
        var playerActor = PlayerBrain.Instance.Body;
        var nextX = playerActor.X;
        var nextY = playerActor.Y;
        DirectionHelpers.MovePointsInDirection(ref nextX, ref nextY, dir);
        return TileIsValidAttackTarget(nextX, nextY);
    }

    public static bool PlayerIsAtExit() {
        return false;
    }
    public static bool PlayerIsAtEntrance() {
        return false;
    }
    public static bool PlayerIsAtWinExit() {
        return false;

    }
    public static bool IsOnscreen(Actor actor) {
        // Only the vertical distance from the player is compared.
        return Math.Abs(actor.Y - ActorManager.Instance.Player.Y) <= Settings.MaxLiveDistanceFromPlayer;
    }
}
