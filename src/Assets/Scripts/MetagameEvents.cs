/// <summary>
/// Declares the game's named events as shared static fields, each a GameEvent whose type argument
/// fixes the payload subscribers receive, from a bare GameEventArgs to one or two typed values.
/// Publishers and subscribers meet only through these fields: Actor, for example, subscribes to
/// turn-phase, animation-tick, spritesheet and oxygen events and publishes health, death and
/// ability events. Each field is created once in the static initializer with a name string and a
/// persist flag, and only the two animation tick events pass persist as true.
/// </summary>
public static class MetagameEvents
{
	public static readonly GameEvent<GameEventArgs> RedrawAll = new GameEvent<GameEventArgs>("RedrawAll", persist: false);

	public static readonly GameEvent<GameEventArgs> PlayerGainedAbility = new GameEvent<GameEventArgs>("PlayerGainedAbility", persist: false);

	public static readonly GameEvent<GameEventArgs> StartNextLevel = new GameEvent<GameEventArgs>("StartNextLevel", persist: false);
	
	public static readonly GameEvent<GameEventArgs> StartNewGame = new GameEvent<GameEventArgs>("StartNewGame", persist: false);
	
	public static readonly GameEvent<GameEventArgs> SetupNextLevel = new GameEvent<GameEventArgs>("SetupNextLevel", persist: false);

	public static readonly GameEvent<GameEventArgs> EndCurrentLevel = new GameEvent<GameEventArgs>("EndCurrentLevel", persist: false);
	
	public static readonly GameEvent<GameEventArgs> LoadGame = new GameEvent<GameEventArgs>("LoadGame", persist: false);
	
	public static readonly GameEvent<GameEventArgs<bool>> EndGame = new GameEvent<GameEventArgs<bool>>("EndGame", persist: false);
	
	public static readonly GameEvent<GameEventArgs> PCGHasDesignedEverything = new GameEvent<GameEventArgs>("PCGHasDesignedEverything", persist: false);
	
	public static readonly GameEvent<GameEventArgs<Dpad>> InputMove = new GameEvent<GameEventArgs<Dpad>>("InputMove", persist: false);
	
	public static readonly GameEvent<GameEventArgs<Point>> InputHold = new GameEvent<GameEventArgs<Point>>("InputHold", persist: false);
	
	public static readonly GameEvent<GameEventArgs<string>> InputButtonWasPressed = new GameEvent<GameEventArgs<string>>("InputButtonWasPressed", persist: false);
	
	public static readonly GameEvent<GameEventArgs<Point>> TileWasClicked = new GameEvent<GameEventArgs<Point>>("TileWasClicked", persist: false);

	public static readonly GameEvent<GameEventArgs> RedrawUINeeded = new GameEvent<GameEventArgs>("RedrawUINeeded", persist: false);
	
	public static readonly GameEvent<GameEventArgs> PlayerHealthOrOxygenChanged = new GameEvent<GameEventArgs>("PlayerHealthOrOxygenChanged", persist: false);
	
	/// <summary>
	/// Actor publishes this for changes to health, maximum health, oxygen and maximum oxygen alike,
	/// passing itself as the payload.
	/// </summary>
	public static readonly GameEvent<GameEventArgs<Actor>> ActorHealthChanged = new GameEvent<GameEventArgs<Actor>>("ActorHealthChanged", persist: false);
	
	public static readonly GameEvent<GameEventArgs<Ability>> PlayerSelectAction = new GameEvent<GameEventArgs<Ability>>("PlayerSelectAction", persist: false);
	
	/// <summary>
	/// Actor publishes this from KillSelf after its Brain is told to die and before ActorManager
	/// removes it.
	/// </summary>
	public static readonly GameEvent<GameEventArgs<Actor>> ActorJustDied = new GameEvent<GameEventArgs<Actor>>("ActorJustDied", persist: false);
	
	public static readonly GameEvent<GameEventArgs<TileState>> OverlayHasChanged = new GameEvent<GameEventArgs<TileState>>("OverlayHasChanged", persist: false);
	
	public static readonly GameEvent<GameEventArgs<GameState>> GameStateTransition = new GameEvent<GameEventArgs<GameState>>("GameStateTransition", persist: false);
	
	/// <summary>
	/// Its name string is GameplaySubstate, not the field name.
	/// </summary>
	public static readonly GameEvent<GameEventArgs<GameplaySubstate>> GameplaySubstateTransition = new GameEvent<GameEventArgs<GameplaySubstate>>("GameplaySubstate", persist: false);
	
	/// <summary>
	/// Actor ignores this while its GameObject is inactive, and a dormant Actor is unsubscribed
	/// from it altogether.
	/// </summary>
	public static readonly GameEvent<GameEventArgs<TurnPhase>> NextTurnPhase = new GameEvent<GameEventArgs<TurnPhase>>("NextTurnPhase", persist: false);

	/// <summary>
	/// Actor publishes this from DoAbility with itself and the chosen ability.
	/// </summary>
	public static readonly GameEvent<GameEventArgs<Actor, Ability>> AbilityHasStarted = new GameEvent<GameEventArgs<Actor, Ability>>("AbilityHasStarted", persist: false);

	/// <summary>
	/// Actor publishes this when a move, teleport or bash finishes, passing Ability.move for walk,
	/// airflow and teleport moves and Ability.bash for bashes.
	/// </summary>
	public static readonly GameEvent<GameEventArgs<Actor, Ability>> AbilityHasFinished = new GameEvent<GameEventArgs<Actor, Ability>>("AbilityHasFinished", persist: false);

	/// <summary>
	/// Each time this fires, an Actor standing in a cell with no air loses one oxygen, or one
	/// health once its oxygen is zero.
	/// </summary>
	public static readonly GameEvent<GameEventArgs> OxygenHasFinishedMoving = new GameEvent<GameEventArgs>("OxygenHasFinishedMoving", persist: false);

	public static readonly GameEvent<GameEventArgs<Item>> PlayerAcquiresInventory = new GameEvent<GameEventArgs<Item>>("PlayerAcquiresInventory", persist: false);

	public static readonly GameEvent<GameEventArgs<Item>> InventoryItemWasPressed = new GameEvent<GameEventArgs<Item>>("InventoryItemWasPressed", persist: false);

	public static readonly GameEvent<GameEventArgs<int>> GameInitialization = new GameEvent<GameEventArgs<int>>("GameInitialization", persist: false);
	
	/// <summary>
	/// Actor ignores the bool payload and only redraws its sprite frame on each tick.
	/// </summary>
	public static readonly GameEvent<GameEventArgs<bool>> AnimationTick = new GameEvent<GameEventArgs<bool>>("AnimationTick", persist: true);

	public static readonly GameEvent<GameEventArgs> AnimationMicroTick = new GameEvent<GameEventArgs>("AnimationMicroTick", persist: true);

	/// <summary>
	/// Actor refetches its current sprite from SpritesheetManager on this.
	/// </summary>
	public static readonly GameEvent<GameEventArgs> SpritesheetWasJustReplaced = new GameEvent<GameEventArgs>("SpritesheetWasJustReplaced", persist: false);
	
	public static readonly GameEvent<GameEventArgs> RedrawFireAndOxygen = new GameEvent<GameEventArgs>("RedrawFireAndOxygen", persist: false);

	public static readonly GameEvent<GameEventArgs<Actor>> PlayerSwipedInteractable = new GameEvent<GameEventArgs<Actor>>("PlayerSwipedInteractable", persist: false);

	public static readonly GameEvent<GameEventArgs<int, AbilityGroup>> SetFountainReadinessState = new GameEvent<GameEventArgs<int, AbilityGroup>>("SetFountainReadinessState", persist: false);
	
	/// <summary>
	/// Its name string is PlayerWillUpgrade.
	/// </summary>
	public static readonly GameEvent<GameEventArgs<AbilityGroup>> PlayerWillUpgradeNow = new GameEvent<GameEventArgs<AbilityGroup>>("PlayerWillUpgrade", persist: false);
	
	public static readonly GameEvent<GameEventArgs<Ability>> PlayerDidReceiveUpgrade = new GameEvent<GameEventArgs<Ability>>("PlayerDidReceiveUpgrade", persist: false);
}
