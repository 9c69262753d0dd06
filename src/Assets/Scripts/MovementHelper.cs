using System;
public static class MovementHelpers
{

	/// <summary>
	/// Takes one step along the axis with the larger gap, and x wins ties. If that tile is blocked,
	/// it tries the other axis toward the target, then the other axis away from it, then backing
	/// off. If all four are blocked, the mover walks to its own tile.
	/// </summary>
	public static void MoveTowardsActor(Actor mover, Actor target)
	{
		// check the x distance and y distance
		int x = mover.X;
		int y = mover.Y;
		int tarx = target.X;
		int tary = target.Y;
		// These stay +1 when the target shares the row or column. If the mover stands on the
		// target's tile, it steps +x.
		int xchange = 1;
		int ychange = 1;

		if (tary < y) 
		{
			ychange = -1;
		}
		if (tarx < x) 
		{
			xchange = -1;
		}

		if (Math.Abs(tarx - x) < Math.Abs (tary-y)) 
		{//Target is farther away along the y axis, across is the priority
			if (Rules.TileIsPassable(x, y + ychange))
			{ //If you can get across, do that instead of going parallel to the target
				y += ychange;
			} else if (Rules.TileIsPassable(x + xchange, y))
			{
				x += xchange; 
			} else if (Rules.TileIsPassable (x - xchange, y))
			{
				x -= xchange;
			} else if (Rules.TileIsPassable (x, y - ychange))
			{
				y -= ychange;
			}
		} else
		{ //Distance along the x axis is greater, or they are the same
			if (Rules.TileIsPassable(x + xchange, y))
			{ //If you can get closer, do that instead of going parallel to the target
				x += xchange;
			} else if (Rules.TileIsPassable(x, y + ychange))
			{
				y += ychange; 
			} else if (Rules.TileIsPassable(x, y - ychange))
			{
				y -= ychange;
			} else if (Rules.TileIsPassable(x - xchange, y))
			{
				x -= xchange;
			}
		}
		mover.WalkToLocation(x, y);
	}

	/// <summary>
	/// Mirror of MoveTowardsActor. The signs are flipped so the first choice widens the gap along
	/// the larger axis.
	/// </summary>
	public static void MoveAwayFromActor(Actor mover, Actor target)
	{
		int x = mover.X;
		int y = mover.Y;
		int tarx = target.X;
		int tary = target.Y;
		int xchange = 1;
		// These stay +1 when the target shares the row or column, so ties on that axis move in the
		// positive direction.
		int ychange = 1;

		if (tary > y) 
		{
			ychange = -1;
		}
		if (tarx > x) 
		{
			xchange = -1;
		}

		if (Math.Abs(tarx - x) < Math.Abs (tary-y)) 
		{//Target is farther away along the y axis, parallel to the target is the priority
			if (Rules.TileIsPassable(x, y + ychange))
			{ //If you can get behind, do that instead of going across from the target
				y += ychange;
			} else if (Rules.TileIsPassable(x + xchange, y))
			{
				x += xchange; 
			} else if (Rules.TileIsPassable (x - xchange, y))
			{
				x -= xchange;
			} else if (Rules.TileIsPassable (x, y - ychange))
			{
				y -= ychange;
			} 
		} else
		{//Target is farther away along the x axis or equally distant, across from the target, or diagnoally behind here is most important
			if (Rules.TileIsPassable(x + xchange, y))
			{
				x += xchange;
			} else if (Rules.TileIsPassable (x, y + ychange))
			{
				y += ychange; 
			} else if (Rules.TileIsPassable (x, y - ychange))
			{
				y -= ychange;
			} else if (Rules.TileIsPassable(x - xchange, y))
			{
				x -= xchange;
			}
		}
		mover.WalkToLocation(x, y);
	}

	/// <summary>
	/// Moves one tile only if it is passable. Returns false and leaves the mover in place
	/// otherwise.
	/// </summary>
	public static bool TryMoveInDirection(Actor mover, Dpad direction)
	{
		int suggestedX = mover.X;
		int suggestedY = mover.Y;
		DirectionHelpers.MovePointsInDirection(ref suggestedX, ref suggestedY, direction, 1);
		bool isPassable = Rules.TileIsPassable(suggestedX, suggestedY);
		if (isPassable)
		{
			mover.WalkToLocation(suggestedX, suggestedY);
		}
		else 
		{
			Log.Trace ("TryMoveInDirection says no");
		}
		return isPassable;
	}
	/// <summary>
	/// Same check as TryMoveInDirection, but moves through GetSuckedToLocation.
	/// </summary>
	public static bool TrySuckedInDirection(Actor mover, Dpad direction)
	{
		int suggestedX = mover.X;
		int suggestedY = mover.Y;
		DirectionHelpers.MovePointsInDirection(ref suggestedX, ref suggestedY, direction, 1);
		bool isPassable = Rules.TileIsPassable(suggestedX, suggestedY);
		if (isPassable)
		{
			mover.GetSuckedToLocation(suggestedX, suggestedY);
		}
		else 
		{
			Log.Trace ("TrySuckedInDirection says no");
		}
		return isPassable;
	}
}
