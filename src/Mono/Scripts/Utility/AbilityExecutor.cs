using UnityEngine;

/// <summary>
/// This class executes abilities. Generally Input will use
/// AbilityAttemptor for trying to perform ability, and
/// rules will use AbilityExecutor for automatic actions.
/// </summary>
public static class AbilityExecutor {

	// BASH
	public static void DoBash(int x, int y, Dpad dir, int pushDistance) {
		int dx, dy;
		dir.DeltasFromDirection(out dx, out dy);

		bool alertAbilityFinished = true;

		// The basher is always the player's body, whatever x and y are passed.
		Actor basher = PlayerBrain.Instance.Body;

		// If target is a pushable actor...
		Actor target = ActorManager.Instance.GetActor(x + dx, y + dy);

		// this is defaulted to the spot right next to us
		int dropDownX = x + dx;
		int dropDownY = y + dy;

		// If target is a pushable actor...
		if(target != null && target.IsPushable) {
			// figure out which spot we're actually going to land on
			bool bashImpacted = false;

			// Moves the target up to pushDistance tiles past its own tile and stops one short of
			// the first tile that cannot receive a push. For example, with the target at x+1,
			// distance 2 and x+3 blocked, it lands on x+2 with bashImpacted set. If the first tile
			// is blocked, the target stays put.
			for(int d = 0; d < pushDistance; d++) {
				dropDownX += dx;
				dropDownY += dy;
				if(!Rules.TileIsPushReceivable(dropDownX, dropDownY)) {
					// we can't bash into an impact receiving tile
					// but this also impacts the bash, causing it to fail
					bashImpacted = true;

					// also, we crash as if we're plowing into something
					// so we're going to land on the tile right before this
					dropDownX -= dx;
					dropDownY -= dy;
					break;
				}
			}

			target.BashToLocation(dropDownX, dropDownY, bashImpacted);

			// When a target is bashed, AbilityHasFinished is not published here.
			alertAbilityFinished = false;
		}

		// Do the bash ourself.
		basher.DoAbility(Ability.bash);

		MetagameEvents.PlayerSelectAction.Publish(new GameEventArgs<Ability>(Ability.none));

		if(alertAbilityFinished) {
			// This finished event carries a null actor.
			MetagameEvents.AbilityHasFinished.Publish(
				new GameEventArgs<Actor, Ability>(null, Ability.bash));
		}
	}

	// JUMP
	public static void DoJump(Actor jumper, int x, int y) {
		bool jumpWasTeleport = false;
		if (jumper.IsPlayer()) {
			MetagameEvents.PlayerSelectAction.Publish(new GameEventArgs<Ability>(Ability.none));
		}

		// The teleport upgrade replaces the jump movement. The oxygen cost is the same either way.
		if (jumper.Abilities.HasAbility(Ability.upgrade_epic_teleport)) {
			jumpWasTeleport = true;
		}
		jumper.DoAbility(Ability.jump);
		if (jumpWasTeleport) {
			jumper.TeleportToLocation(x, y);
		} else {
			jumper.JumpToLocation(x, y);
		}
		jumper.SetOxygen(jumper.Oxygen - Settings.ThrustOxygenAmount);
	}

	public static void DoPush(Actor pusher, Dpad dir, out bool pushIsFree) {

		int world_x = pusher.X;
		int world_y = pusher.Y;

		int deltaX, deltaY;
		dir.DeltasFromDirection(out deltaX, out deltaY);
		Actor pushee = ActorManager.Instance.GetActor(world_x + deltaX, world_y + deltaY);

		// pushee is dereferenced without a null check, so callers must ensure an actor is there.
		// TrySlidePush checks this.
		pushIsFree = pushee.IsPushable && !pushee.IsHeavy;

		// resolve pushing the second guy down
		int pushDistance = Settings.GameplayPushDistance;
		// Tries tiles starting two steps beyond the pusher, one step at a time. It stops at the
		// first tile that is out of bounds or cannot receive a push, so the pushee ends on the
		// last good tile or does not move. For example, a distance of 2 tries pusher+2d, then
		// pusher+3d.
		for (int dd = 0; dd < pushDistance; dd++) {
			int world_xx = world_x + (deltaX * (dd + 2));
			int world_yy = world_y + (deltaY * (dd + 2));

			if (!Rules.TileIsInBounds(world_xx, world_yy)) {
				break;
			}

			if (Rules.TileIsPushReceivable(world_xx, world_yy)) {
				pushee.SetLocation(
					world_xx, 
					world_yy, 
					MovementType.Walking);
			} else {
				break;
			}
		}

		// resolve walking this guy over
		pusher.WalkToLocation(world_x + deltaX, world_y + deltaY);
	}

	public static void DoRest(Actor rester) {
		rester.DoAbility(Ability.rest);

		MetagameEvents.AbilityHasFinished.Publish(new GameEventArgs<Actor, Ability>(rester, Ability.rest));
	}

}
