using System;

public static class PlayerCanHasMaybe
{
	private static int X {get{return ActorManager.Instance.Player.X;} }
	private static int Y {get{return ActorManager.Instance.Player.Y;} }

	/// <summary>
	/// Jumps go in straight lines only. Every tile on the way, including the landing tile, must be
	/// jumpable, and the landing tile must also be passable.
	/// </summary>
	public static bool CanJumpHere(int targetX, int targetY)
	{
		// To move via jump
		int changeX = targetX - X;
		int changeY = targetY - Y;

		// check the bounds, if it is no good, return no good
		// if the distance is greater than our jit speed, return no good
		if (changeX != 0 && changeY != 0)
		{
			// jump/shoot only moves in stright lines, never diagonal
			return false;
		}
		// One of the two changes is zero here, so this is the straight-line distance. For example,
		// a target 3 tiles left gives changeX -3, a magnitude of 3 and a step of -1.
		int magnitude = Math.Abs (changeX) > Math.Abs (changeY) ? Math.Abs (changeX) : Math.Abs (changeY);

		if (changeX > 0)
		{
			changeX = 1;
		} else if (changeX < 0)
		{
			changeX = -1;
		}

		if (changeY > 0)
		{
			changeY = 1;
		} else if (changeY < 0)
		{
			changeY = -1;
		}

		// The player's own tile gives a magnitude of 0 and is rejected only when the minimum range
		// is above 0.
		if (magnitude < Settings.GameplayPlayerMinJumpRange || magnitude > Settings.GameplayPlayerMaxJumpRange)
		{
			// can't jump
			return false;
		}
		int locX = X;
		int locY = Y;
		while (magnitude > 0)
		{
			locX += changeX;
			locY += changeY;
			if (!Rules.TileIsJumpable(locX, locY))
			{
				// one of the cells isn't passable or can't be jumped over
				return false;
			}
			magnitude--;
		}
		// the last pt is passable
		return Rules.TileIsPassable(locX, locY);
	}

	public static bool CanAttackHere(int targetX, int targetY)
	{
		Actor player = ActorManager.Instance.Player;

		int changeX = targetX - X;
		int changeY = targetY - Y;

		// check the bounds, if it is no good, return no good
		// if the distance is greater than our jit speed, return no good
		if (changeX != 0 && changeY  != 0)
		{
			Log.Trace ("Rejecting diagonal attack");
			return false;
		}
		int magnitude = Math.Abs (changeX) > Math.Abs (changeY) ? Math.Abs (changeX) : Math.Abs (changeY);

		if (changeX > 0)
		{
			changeX = 1;
		} else if (changeX < 0)
		{
			changeX = -1;
		}

		if (changeY > 0)
		{
			changeY = 1;
		} else if (changeY < 0)
		{
			changeY = -1;
		}
		

		// Range comes from the player's own attack stats, not from Settings.
		if (magnitude < player.MinAttackRange || magnitude > player.MaxAttackRange)
		{
			// can't attack
			Log.Trace ("Attack is out of range max = {0}",magnitude);
			return false;
		}
		int locX = X;
		int locY = Y;

		// Stopping at 1 checks only the tiles strictly between the player and the target. A
		// magnitude of 3 checks 2 tiles.
		while (magnitude > 1)
		{
			// shooting is kinda like jump because can't jump through walls.
			locX += changeX;
			locY += changeY;
			if (!Rules.TileCanBeShotThrough(locX, locY))
			{
				Log.Trace ("Tile can be shot through returning false at {0}, {1}",locX,locY);
				// one of the cells isn't passable or can't be jumped over
				return false;
			}
			
			magnitude--;
		}
		// the last pt is attackable
		Actor target = ActorManager.Instance.GetActor(locX + changeX, locY + changeY);
		return target != null && target.IsAttackable;
	}
}
