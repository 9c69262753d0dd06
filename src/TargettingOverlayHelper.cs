/*
 * Paints the tile overlay used to choose a target. Each Setup method first sets every tile
 * Inactive, then marks candidate tiles Highlighted. Ranged, bash and jump check tiles along the
 * four directions, while teleport and bomb scan a square around the origin. Tile states go through
 * WorldHelpers, and legality comes from Rules and ActorCanHasMaybe.
 */
using UnityEngine;

public static class TargettingOverlayHelper {
    public static void SetupAttackTargets()
    {
        var pb = PlayerBrain.Instance.Body;
        var t = LootModifier.weapon_trident;
        // Each ranged weapon picks its range setting; any other value only logs a warning and
        // leaves the overlay as it was.
        switch (t)
        {
            case LootModifier.weapon_shortbow:
                SetupRangedTargets(pb.X, pb.Y, 1, Settings.GameplayShortbowRange);
                break;
            case LootModifier.weapon_bow:
                SetupRangedTargets(pb.X, pb.Y, 1, Settings.GameplayBowRange);
                break;
            case LootModifier.weapon_crossbow:
                SetupRangedTargets(pb.X, pb.Y, 1, Settings.GameplayCrossbowRange);
                break;
            default:
                Log.Warning("Cannot understand targetting method {0}", t);
                break;
        }
    }

    public static void SetupRangedTargets(int originX, int originY, int minRange, int maxRange)
    {
        WorldHelpers.SetAllTilesToState(TileState.Inactive);
        var dirx = new int[] { 1, 0, 0, -1 };
        var diry = new int[] { 0, 1, -1, 0 };
        for (var j = 0; j < 4; j++)
        {
            // so this horrifying little mess performs movement in one direction
            var x = originX + dirx[j];
            var y = originY + diry[j];
            var cur_dist = maxRange;
            // The walk stops at the first tile that cannot be shot through, including tiles off
            // the ship, or after maxRange tiles.
            while (Rules.TileCanBeShotThrough(x, y) && cur_dist>0)
            {
                // At the k-th tile out, cur_dist is maxRange - k + 1, so this holds for k >=
                // minRange. With minRange 2 and maxRange 4, tiles 2 to 4 are lit and tile 1 is
                // passed over.
                if (cur_dist < maxRange - (minRange - 2))
                {
                    WorldHelpers.SetTileState(x, y, TileState.Highlighted);
                }
                cur_dist--;
                x += dirx[j];
                y += diry[j];
            }
            // A positive cur_dist means a blocker stopped the walk within range. The blocker is
            // lit only if an actor stands there, and minRange is not applied to it.
            if (cur_dist > 0 && Rules.TileIsValidAttackTarget(x, y))
            {
                WorldHelpers.SetTileState(x, y, TileState.Highlighted);
            }
        }
    }
    
    public static void SetupTeleportTargets(int originX, int originY, float maxRange)
    {
        WorldHelpers.SetAllTilesToState(TileState.Inactive);
        
        // The square spans (int)maxRange each way, and the distance test trims it to a disc. With
        // maxRange 2.5 the tile at offset (2,1), about 2.24 away, is lit, and (2,2), about 2.83
        // away, is not.
        for (var i = originY - (int)maxRange; i <= originY + (int)maxRange; i++)
        {
            for (var q = originX - (int)maxRange; q <= originX + (int)maxRange; q++)
            {
                if (Rules.TileIsTeleportable(q, i) && Rules.DistanceBetween(q, i, originX, originY) <= maxRange)
                {
                    WorldHelpers.SetTileState(q, i, TileState.Highlighted);
                }
            }            
        }
    }

    public static void SetupBombTargets(int originX, int originY, float maxRange)
    {
        WorldHelpers.SetAllTilesToState(TileState.Inactive);

        // Same square-and-disc scan as teleport, filtered by TileIsBombable.
        for (var i = originY - (int)maxRange; i <= originY + (int)maxRange; i++)
        {
            for (var q = originX - (int)maxRange; q <= originX + (int)maxRange; q++)
            {
                if (Rules.TileIsBombable(q, i) && Rules.DistanceBetween(q, i, originX, originY) <= maxRange)
                {
                    WorldHelpers.SetTileState(q, i, TileState.Highlighted);
                }
            }
        }
    }
    
    public static void SetupBashTargets() {
        var pb = ActorManager.Instance.Player;
        int x = pb.X;
        int y = pb.Y;        
        WorldHelpers.SetAllTilesToState(TileState.Inactive);
        
        // Non-kickable neighbours are set Active rather than left Inactive.
        setTileTarget(x + 1, y, Rules.TileIsKickable(x + 1, y));
        setTileTarget(x - 1, y, Rules.TileIsKickable(x - 1, y));
        setTileTarget(x, y + 1, Rules.TileIsKickable(x, y + 1));
        setTileTarget(x, y - 1, Rules.TileIsKickable(x, y - 1));
    }
    public static void SetupJumpTargets() {
        var pb = ActorManager.Instance.Player;
        var x = pb.X;
        var y = pb.Y;
        // The jump is announced and recorded as the awaited action before any targets are drawn.
        MetagameEvents.PlayerSelectAction.Publish(new GameEventArgs<Ability>(Ability.jump));
        pb.AwaitingAction = Ability.jump;
        WorldHelpers.SetAllTilesToState(TileState.Inactive);
        
        var store = pb.Abilities;        
        var canJumpThroughWalls = store.HasAbility(Ability.upgrade_jump_through_walls);
        setTileTarget(x + 2, y, ActorCanHasMaybe.CanJumpHere(pb, x + 2, y, canJumpThroughWalls));
        setTileTarget(x - 2, y, ActorCanHasMaybe.CanJumpHere(pb, x - 2, y, canJumpThroughWalls));
        setTileTarget(x, y + 2, ActorCanHasMaybe.CanJumpHere(pb, x, y + 2, canJumpThroughWalls));
        setTileTarget(x, y - 2, ActorCanHasMaybe.CanJumpHere(pb, x, y - 2, canJumpThroughWalls));
        // Either upgrade adds 3-tile jumps, and the epic upgrade adds 4-tile jumps on top.
        if (store.HasAbility(Ability.upgrade_jump_further) || store.HasAbility(Ability.upgrade_jump_epic)) {
            setTileTarget(x + 3, y, ActorCanHasMaybe.CanJumpHere(pb, x + 3, y, canJumpThroughWalls));
            setTileTarget(x - 3, y, ActorCanHasMaybe.CanJumpHere(pb, x - 3, y, canJumpThroughWalls));
            setTileTarget(x, y + 3, ActorCanHasMaybe.CanJumpHere(pb, x, y + 3, canJumpThroughWalls));
            setTileTarget(x, y - 3, ActorCanHasMaybe.CanJumpHere(pb, x, y - 3, canJumpThroughWalls));
        }
        
        if (store.HasAbility(Ability.upgrade_jump_epic)) {
            setTileTarget(x + 4, y, ActorCanHasMaybe.CanJumpHere(pb, x + 4, y, canJumpThroughWalls));
            setTileTarget(x - 4, y, ActorCanHasMaybe.CanJumpHere(pb, x - 4, y, canJumpThroughWalls));
            setTileTarget(x, y + 4, ActorCanHasMaybe.CanJumpHere(pb, x, y + 4, canJumpThroughWalls));
            setTileTarget(x, y - 4, ActorCanHasMaybe.CanJumpHere(pb, x, y - 4, canJumpThroughWalls));
        }
    }

    /// <summary>
    /// Coordinates go straight to WorldHelpers.SetTileState with no bounds check here.
    /// </summary>
    static void setTileTarget(int x, int y, bool highlighted) {
        WorldHelpers.SetTileState(x, y,
            highlighted ? TileState.Highlighted : TileState.Active);
    }
    /// <summary>
    /// Highlights a tile only when it lies on the ship.
    /// </summary>
    static void highlightAttackable(int x, int y) {
        if (Rules.TileIsInBounds(x, y)) {
            WorldHelpers.SetTileState(x, y, TileState.Highlighted);
        }
    }
}
