/*
 * Turns each directional input event into a player action by trying, in order, a move, a special
 * interaction, a slide-push and a slide-jump, and stopping at the first that succeeds. It does
 * nothing unless the game is in gameplay, the turn phase is player idling, the player has health
 * left and the player is not on an outer-space cell.
 */
using UnityEngine;

public class DirectionalInputHandler : CommandMonoBehaviour {

	void Awake() {
		Subscribe<GameEventArgs<Dpad>>(MetagameEvents.InputMove, a => onInputMove(a.Value));
	}

	bool playerMovementAllowed { get {
		return GameStateManager.Instance.CurrentState == GameState.Gameplay 
			&& GameStateManager.Instance.Phase == TurnPhase.PlayerIdling
			&& ActorManager.Instance.Player.Health > 0;
		} }

    void onInputMove(Dpad dir) {
        var p = ActorManager.Instance.Player;
        if (playerMovementAllowed && p.CellType () != CellType.outerSpace)  {
			
			bool success = AbilityAttemptor.TryMove (dir);
            // see if there's a special interaction
			if ( !success && (AbilityAttemptor.TrySpecialInteraction (p, dir)))
				success = true;

			bool pushIsFree;

			// The two slide fallbacks each need their own setting enabled, and only these two
			// publish an ability-started event from here.
			if (!success && Settings.GameplaySlideToPush && AbilityAttemptor.TrySlidePush (dir, out pushIsFree)) { 
				MetagameEvents.AbilityHasStarted.Publish (new GameEventArgs<Actor, Ability> (p, Ability.bash));
				success = true;
			}

			if (!success && Settings.GameplayPlayerSlideToJump && AbilityAttemptor.TrySlideJump (dir)) {
				MetagameEvents.AbilityHasStarted.Publish (new GameEventArgs<Actor, Ability> (p, Ability.jump));
          }
         }
        }
	}
