using UnityEngine;

public static class EnemiesHelpers {

	// checks whether no enemy still wants to move

	public static bool AllEnemiesAreDoneMoving {
		get {
			var enemies = ActorManager.Instance.AllEnemies;
			// An empty enemy list counts as done.
			for(int i = 0; i < enemies.Count; i++) {
				if(enemies[i].WantsToMove) {
					return false;
				}
			}

			return true;
		}
	}

	// checks whether no enemy still wants to attack
	public static bool AllEnemiesAreDoneAttacking {
		get {
			var enemies = ActorManager.Instance.AllEnemies;
			for(int i = 0; i < enemies.Count; i++) {
				if(enemies[i].WantsToAttack) {
					return false;
				}
			}

			return true;
		}
	}

	/// <summary>
	/// Only the first enemy in list order that wants to attack acts per call. Callers repeat until
	/// AllEnemiesAreDoneAttacking.
	/// </summary>
	public static void TellNextEnemyToAttack() {
		var enemies = ActorManager.Instance.AllEnemies;
		for(int i = 0; i < enemies.Count; i++) {
			var enemy = enemies[i];
			if(enemy.WantsToAttack) {
				var player = ActorManager.Instance.Player;
				enemy.DoAttack(enemy.DirectionToCoords(player.X, player.Y));
				return;
			}
		}

		Log.Warning("Cannot find enemy to attack");
	}

	/// <summary>
	/// At most one late action per call. A return of false means no enemy took one.
	/// </summary>
	public static bool TryNextEnemyLateAction() {

		var enemies = ActorManager.Instance.AllEnemies;
		for(int i = 0; i < enemies.Count; i++) {
			var enemy = enemies[i];
			if(enemy.TryLateAction()) {
				return true;
			}
		}

		return false;
	}

	public static bool ActorsAreDoneMisbehaving {
		get {
			var actors = ActorManager.Instance.AllActors;
			for(int i = 0; i < actors.Count; i++) {
				if(actors[i].WantsToMisbehave) {
					return false;
				}
			}

			// Corpses can still misbehave, so they block completion too.
			var corpses = ActorManager.Instance.AllCorpses;
			for(int i = 0; i < corpses.Count; i++) {
				if(corpses[i].WantsToMisbehave) {
					return false;
				}
			}

			return true;
		}
	}

	// determines whether it's possible for the shooter to ever hit the target
	public static bool ActorCanShootActor(Actor shooter, Actor target) {
		// to get to the target we need a direct line of sight
		// to it, else we can never actually REACH them
		if (!Rules.LineOfSightToActorExists(shooter, target, shooter.MaxAttackRange)) {
			// Range is checked first. A distance below MinAttackRange also fails.
			return false;
		}

		// if the target is too close, we will not try to shoot
		// because no bullets will be placed immediately then
		// advance forward
		return Rules.DistanceBetween(shooter, target) >= shooter.MinAttackRange;
	}

	/// <summary>
	/// Actors come before corpses, one per call, in the same order ActorsAreDoneMisbehaving checks
	/// them.
	/// </summary>
	public static void TellNextActorToMisbehave() {
		var actors = ActorManager.Instance.AllActors;
		for(int i = 0; i < actors.Count; i++) {
			if(actors[i].WantsToMisbehave) {
				actors[i].DoMisbehave();
				return;
			}
		}

		var corpses = ActorManager.Instance.AllCorpses;
		for(int i = 0; i < corpses.Count; i++) {
			if(corpses[i].WantsToMisbehave) {
				corpses[i].DoMisbehave();
				return;
			}
		}

		Log.Warning("Cannot find enemy to misbehave");
	}

}
