using System;
using UniRx;
using UnityEngine;

public class GameStateManager : CommandMonoBehaviour {
	public static GameStateManager Instance;

	// Global turn tracker; ticks forever
	public static int TurnCount = 0;
	
	// This turn tracks whole number turns (i.e. player gets a move)
	public static int GameTurn = 0;

	[SerializeField] private TurnPhase _phase = TurnPhase.Uninitialized;
	[SerializeField] private GameState state = GameState.Uninitialized;

	public TurnPhase Phase { get { return _phase; } }
	public GameState CurrentState { get { return state; } }

	private void Awake() {
		Instance = this;
		
        this.Subscribe<GameEventArgs<GameState>>(MetagameEvents.GameStateTransition, a => onGameStateTransition(a.Value));
        this.Subscribe<GameEventArgs<Ability>>(MetagameEvents.PlayerSelectAction, a => onPlayerSelectAction(a.Value));
		this.Subscribe<GameEventArgs<Actor, Ability>>(MetagameEvents.AbilityHasStarted, a => onAbilityHasStarted(a.Value1, a.Value2));
		this.Subscribe<GameEventArgs<Actor, Ability>>(MetagameEvents.AbilityHasFinished, a => onAbilityHasFinished(a.Value1, a.Value2));
		this.Subscribe<GameEventArgs>(MetagameEvents.StartNextLevel, _ => onStartNextLevel());
		this.Subscribe<GameEventArgs>(MetagameEvents.StartNewGame, _ => onStartOrLoadGame());
		this.Subscribe<GameEventArgs>(MetagameEvents.LoadGame, _ => onStartOrLoadGame());
	}
	private void Start() {
		TurnCount = 0;
		// Phases 0 to 4 are published synchronously and in order before Intro. Subscribers use the
		// phase number to order their setup.
		for(int i = 0; i < 5; i++) {
			MetagameEvents.GameInitialization.Publish(new GameEventArgs<int>(i));
		}

		MetagameEvents.GameStateTransition.Publish(new GameEventArgs<GameState>(GameState.Intro));
	}
	public void Update() {
		// I experimented with trying to track progress based on the number of times
		// this method was called but it's pretty useless... Can't do FPS stuff like that
		// anyways
		TurnCount++;
	}
	private void onGameStateTransition(GameState newState) {
		// Re-publishing the current state is ignored, so Gameplay published again does not restart
		// the turn.
		if(state == newState) { return; }

		state = newState;

		if(newState == GameState.Gameplay) {
			MetagameEvents.OverlayHasChanged.Publish(new GameEventArgs<TileState>(TileState.Active));
			transition(TurnPhase.Beginning);
		} else {
			// Resetting the phase here means re-entering Gameplay can start at Beginning, the only
			// phase allowed after Uninitialized.
			_phase = TurnPhase.Uninitialized;
		}
	}
	private void onPlayerSelectAction(Ability action) {
		if(action != Ability.none) {
			transition(TurnPhase.PlayerSelectAction);
		} else if(_phase == TurnPhase.PlayerSelectAction) {
			transition(TurnPhase.PlayerIdling);
		}
	}
	private void onStartNextLevel() {
		// Forcing Uninitialized makes Beginning legal whatever phase the previous level ended in.
		_phase = TurnPhase.Uninitialized;
		transition(TurnPhase.Beginning);
	}
	private void onStartOrLoadGame() {
		GameTurn = 0;
	}

	private void transition(TurnPhase newPhase) {
		// Transition requests are ignored outside Gameplay.
		if(state != GameState.Gameplay) { return; }

		// Check to see if we're trying to do a nonproper transition
		bool transitionNotAllowed;
		switch(_phase) {
			case TurnPhase.Uninitialized:
			case TurnPhase.TurnIsOver:
				transitionNotAllowed = !(newPhase == TurnPhase.Beginning);
				break;
			case TurnPhase.PlayerIdling:
				transitionNotAllowed = !(newPhase == TurnPhase.PlayerAction || 
					newPhase == TurnPhase.PlayerSelectAction ||
					newPhase == TurnPhase.PlayerMovement ||
					newPhase == TurnPhase.EnvironmentAction ||
					newPhase == TurnPhase.Beginning);
				break;
			case TurnPhase.PlayerSelectAction:
				transitionNotAllowed = !(newPhase == TurnPhase.PlayerAction ||
					newPhase == TurnPhase.PlayerIdling);
				break;
			case TurnPhase.PlayerAction:
				transitionNotAllowed = !(newPhase == TurnPhase.PlayerLateAction ||
					newPhase == TurnPhase.PlayerUpgrading);
				break;
			default:
				// Here only the next TurnPhase member is allowed, so the declaration order of
				// TurnPhase defines the turn sequence from EnvironmentAction onwards.
				transitionNotAllowed = (int)newPhase != (int)_phase + 1;
				break;
		}

		if(transitionNotAllowed) {
			// Rejected requests are always dropped, but a warning is logged only when the target
			// is not MonstersLateAction and the current phase is not PlayerIdling.
			// MonstersLateAction is requested both by doMonstersMove and by each enemy's finished
			// move, so repeats are rejected without a warning.
			if(newPhase != TurnPhase.MonstersLateAction && _phase != TurnPhase.PlayerIdling) {
				Log.Warning("Invalid turn phase transition {0} to {1}", _phase, newPhase);
			}
			return;
		}

		// The phase is stored and published before the follow-up step. Chained transitions
		// therefore recurse within one call; for example, TurnIsOver runs Beginning and then
		// PlayerIdling.
		_phase = newPhase;
		MetagameEvents.NextTurnPhase.Publish(new GameEventArgs<TurnPhase>(newPhase));
		switch (newPhase) {
			case TurnPhase.Beginning: transition(TurnPhase.PlayerIdling); break;
			case TurnPhase.PlayerLateAction: doPlayerLateAction(); break;
			case TurnPhase.EnvironmentAction: doEnvironmentAction(); break;
			case TurnPhase.EnvironmentSinking: transition(TurnPhase.MonstersAction); break;
			case TurnPhase.MonstersAction: doMonstersAction(); break;
			case TurnPhase.MonstersMove: doMonstersMove(); break;
			case TurnPhase.MonstersLateAction: doMonstersLateAction(); break;
			case TurnPhase.Oxygen: doTurnPhaseOxygen(); break;
			case TurnPhase.OxygenMovement: doTurnPhaseOxygenMovement(); break;
			case TurnPhase.Fire: doTurnPhaseFire(); break;
			case TurnPhase.Burning: doTurnPhaseBurning(); break;
			case TurnPhase.Ending: transition(TurnPhase.TurnIsOver); break;
			case TurnPhase.TurnIsOver: 
				// Counts completed turns. It is reset on a new or loaded game.
				GameTurn++;
				transition(TurnPhase.Beginning); 
				break;
		}
	}
	private void onAbilityHasStarted(Actor actor, Ability ability) {

		// A player tantrum does not change the phase; its finish is handled during the monster
		// phases.
		if(actor == ActorManager.Instance.Player)
		{
			if(ability == Ability.move) {
				transition(TurnPhase.PlayerMovement);
			} else if(ability == Ability.tantrum) {

			} else {
				transition(TurnPhase.PlayerAction);
			}
		}
	}
	private void onAbilityHasFinished(Actor actor, Ability ability) {
		// During OxygenMovement, the first finished move advances the phase to Fire.
		if(_phase == TurnPhase.OxygenMovement && ability == Ability.move) {
			transition(TurnPhase.Fire);
		}
		// I wish I had some proper monad pipelining here
		// its cancereous that I have to do all these attribute checks like this
		if (actor.IsPlayer())
		{
			// && binds tighter than ||, so this reads as (not bash and PlayerAction) or
			// PlayerMovement.
			bool playerAction = ability != Ability.bash && _phase == TurnPhase.PlayerAction || _phase == TurnPhase.PlayerMovement;
			if (playerAction)
				transition(TurnPhase.PlayerLateAction);
			else if (_phase == TurnPhase.PlayerLateAction)
				doPlayerLateAction();
			else if (_phase == TurnPhase.MonstersAction && ability == Ability.tantrum)
				doMonstersAction();
			else if (_phase == TurnPhase.MonstersLateAction && ability == Ability.tantrum) 
				doMonstersLateAction();
		}
		else if (ability == Ability.bash && _phase == TurnPhase.PlayerAction)
			transition(TurnPhase.PlayerLateAction);
		else if (ability == Ability.move)
		{
			// Each enemy move finishing re-checks this, so only the last one advances the phase.
			if (EnemiesHelpers.AllEnemiesAreDoneMoving)
				transition(TurnPhase.MonstersLateAction);
		}
		else if (ability != Ability.bash && _phase == TurnPhase.MonstersAction)
			doMonstersAction();
		else if (_phase == TurnPhase.EnvironmentAction)
			doEnvironmentAction();
	}
	private void doPlayerLateAction() {
		// A true result means a late action is running. Its finish calls back here through
		// onAbilityHasFinished until this returns false.
		if(!PlayerBrain.Instance.Body.TryLateAction()) {
			transition(TurnPhase.EnvironmentAction);
		}
	}
	private void doEnvironmentAction() {
		// Each actor's finished ability calls back here, one actor at a time, until all are done.
		if(EnemiesHelpers.ActorsAreDoneMisbehaving) {
			transition(TurnPhase.EnvironmentSinking);
		} else {
			EnemiesHelpers.TellNextActorToMisbehave();
		}
	}
	private void doMonstersAction() {
		Actor player = PlayerBrain.Instance.Body;
		// A pending player tantrum goes before enemy attacks. When it finishes, this method is
		// re-entered.
		if(player.WantsToThrowATantrum) {
			player.ThrowTantrumNowPlease();
		} else if(EnemiesHelpers.AllEnemiesAreDoneAttacking) {
			transition(TurnPhase.MonstersMove);
		} else {
			EnemiesHelpers.TellNextEnemyToAttack();
		}
	}
	private void doMonstersLateAction() {
		if(!EnemiesHelpers.TryNextEnemyLateAction()) {
			transition(TurnPhase.Oxygen);
		}
	}
	private void doTurnPhaseOxygen() {
		// This method moves all the air - its instant so we simply
		// move to the OxygenMovement phase
		AirManager.Instance.MoveAir();
		
		// I always thought about the air as moving... This also pushes actors
		// (which is expensive)
		transition(TurnPhase.OxygenMovement);
	}
	private void doTurnPhaseOxygenMovement() {
		// There is a period of tiem while actors are being pushed after the
		// air moves, the TurnPhase is set to OxygenMovement for all that time

		// Every time onAbilityHasFinished gets the ability == ability_move command
		// it checks for this phase and tries to push all the actors in the air
		// pathway queue

		// If that queue is empty then AND if this is phase 2, 
		// it progresses to phase 3
		int numActorsMoved = AirMovementHelpers.MovePushedActors();

		// With nothing pushed the turn goes straight to Fire. Otherwise the first finished move
		// advances it.
		if(numActorsMoved == 0) {
			transition(TurnPhase.Fire);
		}
	}
	private void doTurnPhaseFire() {
		
		// Fire has nothing to hook into, so let's publish a command here
		MetagameEvents.OxygenHasFinishedMoving.Publish(GameEventArgs.Empty);
		
		// Spread fire Needs to happen AFTER Oxygen movements... Mysterious behavior occurs
		// otherwise
		FireManager.Instance.SpreadFire();
		// SpreadFire is synchronous, so Burning always sees the new fire state.
		transition(TurnPhase.Burning);
	}
	private void doTurnPhaseBurning() {
		// We should start a timer using Unity Core but I didn't
		// have the energy to set up delegates twice... so it just
		// happens without an OnAbilityHasFinished command
		FireManager.Instance.BurnEverything();
		transition(TurnPhase.Ending);
	}
	private void doMonstersMove() {
		if(EnemiesHelpers.AllEnemiesAreDoneMoving) {
			transition(TurnPhase.MonstersLateAction);
		}
	}
}
