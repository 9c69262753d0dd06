/*
 * Tries player moves and abilities for input code and reports whether each one happened, so a
 * caller can fall through from one attempt to the next. Each Try method turns a Dpad into a
 * one-tile offset, checks Rules, ActorManager or the cell info, and only then calls the action on
 * the actor or AbilityExecutor. TryBumpAttack and TrySpecialInteraction take the acting actor as a
 * parameter, and the others act on PlayerBrain.Instance.Body.
 */
using UnityEngine;

/// <summary>
/// This class is designed to be used by the scripts in Input by
/// (mostly) abstracting away the PlayerBrain for easier readability.
/// </summary>
public static class AbilityAttemptor {

	/// <summary>
	/// Looks up ActorManager.Instance on every read instead of storing it.
	/// </summary>
	static ActorManager actorManager {
		get {
			return ActorManager.Instance;
		}
	}

	// MOVE/ABILITY METHODS
	/// <summary>
	/// Attempts to bump-attack in a direction, returning true if an attack happened.
	/// </summary>
	/// <param name="direction">Direction to try to attack</param>
	public static bool TryBumpAttack(Actor attacker, Dpad direction, bool hostileOnly) {

			// North adds one to y and South subtracts one, as in every method here; any other Dpad
			// value leaves the target on the attacker's own tile. An attacker at (3,5) facing
			// North checks (3,6).
			int xxToBattle = attacker.X;
			int yyToBattle = attacker.Y;
			switch(direction) {
				case Dpad.East: xxToBattle++; break;
				case Dpad.West: xxToBattle--; break;
				case Dpad.North: yyToBattle++; break;
				case Dpad.South: yyToBattle--; break;
			}

			bool battled = false;

			// bump-attack enemy
			Actor victim = actorManager.GetActor(xxToBattle, yyToBattle);
			if (victim != null) {
				if (victim.IsAttackable) {
					// With hostileOnly false, any attackable actor is hit; with it true, only a
					// hostile actor or the player is hit. Health drops by attacker.Damage, so 5 -
					// 2 gives 3, and nothing here clamps the result.
					if (!hostileOnly || victim.IsHostile || victim.IsPlayer()) {
						attacker.DoAttack(direction);
						victim.SetHealth(victim.Health - attacker.Damage,
							attacker.DamageType);
						battled = true;
					}
				}
			}

		return battled;
	}

	public static bool TrySlideJump(Dpad direction) {

		int x = PlayerBrain.Instance.Body.X;
		int y = PlayerBrain.Instance.Body.Y;

		int dX = 0;
		int dY = 0;
		switch(direction) {
			case Dpad.East : dX++; break;
			case Dpad.West : dX--; break;
			case Dpad.North : dY++; break;
			case Dpad.South : dY--; break;
		}

		// Rules checks from the origin and the one-tile delta that the way ahead is jumpable but
		// not passable. The landing spot two tiles out is then checked separately, so a player at
		// (4,4) moving East lands on (6,4).
		if (Rules.TileIsJumpableButNotPassable(x, y, dX, dY)) {
			if (PlayerCanHasMaybe.CanJumpHere(x + (dX * 2), y + (dY * 2))) {
				PlayerBrain.Instance.Body.JumpToLocation(x + (dX * 2), y + (dY * 2));
				return true;
			}
		}

		return false;
	}

	public static bool TrySlidePush(Dpad direction, out bool pushIsFree) {

		int x = PlayerBrain.Instance.Body.X;
		int y = PlayerBrain.Instance.Body.Y;

		int dX = 0;
		int dY = 0;
		switch(direction) {
			case Dpad.East : dX++; break;
			case Dpad.West : dX--; break;
			case Dpad.North : dY++; break;
			case Dpad.South : dY--; break;
		}

		if (Rules.TileCanBePushed(x, y, dX, dY)) {
			Actor target = actorManager.GetActor(x + dX, y + dY);
			// Only a pushable actor that is not heavy on the adjacent tile can be pushed; an empty
			// tile or a heavy actor gives false. pushIsFree comes from DoPush on success and is
			// set to false on the failure path, because an out parameter must be assigned before
			// returning.
			if (target != null && target.IsPushable && !target.IsHeavy) {
				AbilityExecutor.DoPush(PlayerBrain.Instance.Body, direction, out pushIsFree);
				return true;
			}
		}

		pushIsFree = false;
		return false;
	}

	public static bool TryMove(Dpad direction) {
		int xxToTry = PlayerBrain.Instance.Body.X;
		int yyToTry = PlayerBrain.Instance.Body.Y;
		switch(direction) {
			case Dpad.North : yyToTry++; break;
			case Dpad.South : yyToTry--; break;
			case Dpad.East : xxToTry++; break;
			case Dpad.West : xxToTry--; break;
		}

		// AbilityHasStarted is published first, then any powerup on the destination is collected,
		// and only then does the body walk onto the tile.
		if (Rules.TileIsPassable(xxToTry, yyToTry)) {

			MetagameEvents.AbilityHasStarted.Publish(
				new GameEventArgs<Actor, Ability>(ActorManager.Instance.Player, Ability.move));

			Actor powerup = actorManager.GetActor(xxToTry, yyToTry);
			if (powerup != null && powerup.IsPowerup)
				powerup.CollectAsPowerup();

			PlayerBrain.Instance.Body.WalkToLocation(xxToTry, yyToTry);
			return true;
		}
		return false;
	}

	// interact with everything in tile
	public static bool TrySpecialInteraction(Actor interactor, Dpad dir) {
		int world_x = interactor.X;
		int world_y = interactor.Y;

		Log.Trace("TrySpecialInteraction");

		DirectionHelpers.MovePointsInDirection(ref world_x, ref world_y, dir, 1);

		Actor actor = ActorManager.Instance.GetActor(world_x, world_y);
		var cell_info = WorldHelpers.GetCellInfoAt(world_x, world_y);

		// An interactable actor on the adjacent tile takes priority. The cell's Interact is called
		// only when no interactable actor is there.
		if(actor != null && actor.IsInteractable) {
			MetagameEvents.AbilityHasStarted.Publish(
				new GameEventArgs<Actor, Ability>(interactor, Ability.interaction));

			MetagameEvents.PlayerSwipedInteractable.Publish(
				new GameEventArgs<Actor>(actor));

			return true;

		} else if (cell_info.Interact(interactor)) {

			// Unlike the actor branch, this branch also publishes AbilityHasFinished straight
			// away. The actor passed to PlayerSwipedInteractable may be null here.
			MetagameEvents.AbilityHasStarted.Publish(
				new GameEventArgs<Actor, Ability>(interactor, Ability.interaction));
			
			MetagameEvents.PlayerSwipedInteractable.Publish(
				new GameEventArgs<Actor>(actor));

			MetagameEvents.AbilityHasFinished.Publish(
				new GameEventArgs<Actor, Ability>(interactor, Ability.interaction));

			return true;
		} else {
			return false;
		}
		
	}

}
