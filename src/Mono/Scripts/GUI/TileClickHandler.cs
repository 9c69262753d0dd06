using UnityEngine;

/// <summary>
/// Handles clicks on the world, determining and executing which
/// ability to use based on the player's action and their
/// awaiting action.
/// </summary>
public class TileClickHandler : CommandMonoBehaviour {

	void Awake() {
		Subscribe<GameEventArgs<Point>>(MetagameEvents.TileWasClicked, a => onTileWasClicked(a.Value));
	}

	void onTileWasClicked(Point tilePos) {
		// do nothing if we're among the intervening turns.
		if (GameStateManager.Instance.Phase != TurnPhase.PlayerSelectAction) {
			return;
		}

		Actor player = ActorManager.Instance.Player;
		int xx = tilePos.iX;
		int yy = tilePos.iY;
		Actor target = WorldHelpers.GetActorAt(xx, yy);

		// use an ability based on what the player wants
		switch(player.AwaitingAction) {
			// jump
			case Ability.jump:
				// Any actor on the landing tile is killed before the jump starts, so the jumper
				// never lands on an occupied tile.
				if (target != null) {
					// telefrag!
					target.SetHealth(0, DamageType.Telefrag);
					target.KillSelf(DeathType.Telefragged);
				}
				AbilityExecutor.DoJump(player, xx, yy);
				break;
			// bash
			case Ability.bash :
				if (target == null) {
					// With no actor on the tile, the bash runs with push distance 0. DoBash only
					// moves pushable targets.
					AbilityExecutor.DoBash(player.X, player.Y, player.DirectionToCoords(xx, yy), 0);
				} else {
					int distance = target.IsHeavy ? Settings.GameplayBashHeavyDistance : Settings.GameplayBashLightDistance;
					AbilityExecutor.DoBash(player.X, player.Y, player.DirectionToCoords(xx, yy), distance);
				}
				break;
			// item
			case Ability.item:
				ItemExecutor.UseItem(tilePos, InventoryManager.Instance.CurrentlySelectedItem);
				break;
			// attack_adjacent
			case Ability.attack_adjacent:
				Log.Warning("Don't know how to attack adjacent");
				// Clears the selected action so the player is not left stuck in attack_adjacent.
				MetagameEvents.PlayerSelectAction.Publish(new GameEventArgs<Ability>(Ability.none));
				break;
			// anything else: do nothing
		}
	}

}
