using System;
using UnityEngine;

public static class ActorCanHasMaybe {

	public static bool CanJumpHere(Actor jumper, int targetX, int targetY,
		bool canJumpThroughWalls) {
		
		int sourceX = jumper.X;
		int sourceY = jumper.Y;
		int dX = targetX - sourceX;
		int dY = targetY - sourceY;

		// Only straight or exact diagonal jumps are allowed. An offset of (2,1) is rejected, while
		// (2,2) and (0,3) are accepted.
		bool invalid_jump_direction = Math.Abs(dX) != Math.Abs(dY) && dX != 0 && dY != 0;
		if (invalid_jump_direction) {
			return false;
		}

		// The number of steps along the path, landing tile included.
		int maxTest = Math.Abs(dX) > Math.Abs(dY) ? Math.Abs(dX) : Math.Abs(dY);

		if (dX > 0) dX = 1;
		else if (dX < 0) dX = -1;

		if (dY > 0) dY = 1;
		else if (dY < 0) dY = -1;

		int xToTest = sourceX;
		int yToTest = sourceY;
		// Every tile on the path, including the landing tile, must be jumpable unless
		// canJumpThroughWalls is set. With a zero offset the loop is skipped and the source tile
		// itself is tested.
		while (maxTest > 0) {
			xToTest += dX;
			yToTest += dY;

			if (!Rules.TileIsJumpable(xToTest, yToTest) && !canJumpThroughWalls) {
				return false;
			}

			maxTest--;
		}

		// An impassable landing tile is allowed only when it holds a landing-killable actor and
		// the jumper has upgrade_jump_landing_kills.
		if (Rules.TileIsPassable(xToTest, yToTest)) {
			return true;
		} else {
			// we want to jump on this guy!

			// Check if the target actor is jumpable...
			Actor jump_target = WorldHelpers.GetActorAt(targetX, targetY);

			if (jump_target == null) {
				// if there's no actor to jump on, then we can't do this jump.
				return false;
			} else if (!jumper.Abilities.HasAbility(Ability.upgrade_jump_landing_kills)) {
				// we don't have the ability to destroy people,
				// so we can't really jump on them either.
				return false;
			} else {
				// return whether the actor can be crushed or not.
				return jump_target.IsLandingKillable;
			}
		}
	}

	/// <summary>
	/// Only straight lines count. The target's own tile is never tested, so an adjacent target or
	/// one on the same tile returns true at once.
	/// </summary>
	public static bool HasClearLineOfSight(Actor shooter, Actor target) {
		// just try to go to that tile until we reach it
		int xDirection = target.X - shooter.X,
			yDirection = target.Y - shooter.Y;
		if (xDirection > 1) {
			xDirection = 1;
		} else if (xDirection < -1) {
			xDirection = -1;
		}
		if (yDirection > 1) {
			yDirection = 1;
		} else if (yDirection < -1) {
			yDirection = -1;
		}

		// can't shoot diagonal
		if (xDirection != 0 && yDirection != 0) {
			return false;
		}

		int newX = shooter.X + xDirection;
		int newY = shooter.Y + yDirection;

		while (newX != target.X || newY != target.Y) {
			if (!Rules.TileCanBeShotThrough(newX, newY)) {
				return false;
			}
			newX += xDirection;
			newY += yDirection;
		}

		return true;
	}

	/// <summary>
	/// Tests only the four orthogonal neighbours, so the result is 0 to 4.
	/// </summary>
	public static int NumValidKickTargets(Actor kicker) {
		// 1. Count the tiles around us that are valid kick tiles.
		int kickerX = kicker.X;
		int kickerY = kicker.Y;
		int numAppropriateKickTargetTiles = 0;
		if (Rules.TileIsKickable(kickerX - 1, kickerY)) {
			numAppropriateKickTargetTiles++;
		}
		if (Rules.TileIsKickable(kickerX + 1, kickerY)) {
			numAppropriateKickTargetTiles++;
		}
		if (Rules.TileIsKickable(kickerX, kickerY + 1)) {
			numAppropriateKickTargetTiles++;
		}
		if (Rules.TileIsKickable(kickerX, kickerY - 1)) {
			numAppropriateKickTargetTiles++;
		}

		return numAppropriateKickTargetTiles;
	}

	/// <summary>
	/// Counts only straight jumps of exactly two tiles, and never through walls. The result is 0 if
	/// the jumper lacks the jump ability.
	/// </summary>
	public static int NumValidJumpTargets(Actor jumper) {
		// 1. Count the tiles around us that are valid jump tiles.
		int jumperX = jumper.X;
		int jumperY = jumper.Y;
		int numAppropriateJumpTargetTiles = 0;

		bool jumpThroughWalls = false;

		if (jumper.Abilities.HasAbility(Ability.jump)) {
			if (ActorCanHasMaybe.CanJumpHere(jumper, jumperX - 2, jumperY, jumpThroughWalls)) {
				numAppropriateJumpTargetTiles++;
			}
			if (ActorCanHasMaybe.CanJumpHere(jumper, jumperX + 2, jumperY, jumpThroughWalls)) {
				numAppropriateJumpTargetTiles++;
			}
			if (ActorCanHasMaybe.CanJumpHere(jumper, jumperX, jumperY + 2, jumpThroughWalls)) {
				numAppropriateJumpTargetTiles++;
			}
			if (ActorCanHasMaybe.CanJumpHere(jumper, jumperX, jumperY - 2, jumpThroughWalls)) {
				numAppropriateJumpTargetTiles++;
			}
		}

		return numAppropriateJumpTargetTiles;
	}

}
