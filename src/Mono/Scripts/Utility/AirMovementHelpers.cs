using UnityEngine;
using System;

public static class AirMovementHelpers {

	// returns the number of actors that were moved
	public static int MovePushedActors() {

		int numActorsMoved = 0;

		// loop through all actors (as this doesn't lag YET)
		// and check if the cell they're on allows pushing in
		// one of its 4 directions; resolve them if so
		// we take the biggest push value
		var actors = ActorManager.Instance.AllActors;
		// Each actor moves at most once per call. The order of priority is momentum while in
		// space, then suction into adjacent space, then air pushes.
		for (int i = 0; i < actors.Count; i++) {

			Dpad pushDir = Dpad.Invalid;
			int maxPush = 0;

			Actor actor = actors[i];
			// find the path with the biggest positive push
			// and choose that for movement

			bool actorMoved = false;

			if(actor.Momentum != Dpad.Invalid) {
				// moving in space actually loses momentum
				// to give us the feeling of neutral floating

				CellInfo cell = WorldHelpers.GetCellInfoAt(actor.X, actor.Y);
				// Momentum is kept only while the actor stands in outer space.
				if(cell.CellType != CellType.outerSpace) {
					// lose momentum
					actor.Momentum = Dpad.Invalid;
				} else {
					// move in the direction of perpetual motion
					actorMoved = MovementHelpers.TrySuckedInDirection(actor, actor.Momentum);
				}
			}

			if(!actorMoved) {
				// oGod find out whether we're next to any space
				// and move toward it if so

				Dpad adjacentSpace = getAdjacentSpace(actor);
				if(adjacentSpace != Dpad.Invalid) {
					Log.Trace("{0} moves {1} to outer space", actor.name, adjacentSpace);
					if(!MovementHelpers.TrySuckedInDirection(actor, adjacentSpace)) {

						Log.Warning("Rejecting suction into space ({0},{1}) in {2}",
							actor.X, actor.Y, adjacentSpace);

					} else {
						// Storing the direction keeps the actor drifting on later calls.
						actor.Momentum = adjacentSpace;
						actorMoved = true;
					}
				}
			}

			if(!actorMoved) {
				// AirPushes is indexed by Dpad values 0 to 3. The strict comparison means ties
				// keep the lower index, and all-zero pushes leave pushDir at Invalid.
				for (int v = 0; v < 4; v++) {
					if (actor.AirPushes[v] > maxPush) {
						maxPush = actor.AirPushes[v];
						pushDir = (Dpad)v;
					}
				}

				var cell = WorldHelpers.GetCellInfoAt(actor.X, actor.Y);

				// ignore strong winds
				if (pushDir != Dpad.Invalid && cell.Air >= Settings.MinAirForBlowing) {
					actorMoved = MovementHelpers.TryMoveInDirection(actor, pushDir);
				}
			}

			if (actorMoved) {
				numActorsMoved++;
			}
		}

		return numActorsMoved;
	}

	static Dpad getAdjacentSpace(Actor actor) {

		// The integer Range excludes its upper bound, so this gives 0 to 3. A random start means
		// no direction is always preferred when several neighbours are space.
		int startingPosition = UnityEngine.Random.Range(0, 4);

		for(int i = 0; i < 4; i++) {
			int x = actor.X, y = actor.Y;

			var dir = (Dpad)((i + startingPosition) % 4);
			DirectionHelpers.MovePointsInDirection(ref x, ref y, dir, 1);

			if(WorldHelpers.GetCellInfoAt(x, y).CellType == CellType.outerSpace) {
				if(Rules.TileIsPassable(x, y)) {
					return dir;
				}
			}
		}

		return Dpad.Invalid;
	}

}
