/// <summary>
/// Game-wide state, gameplay substate and turn phases. Host treats PlayerIdling and
/// PlayerSelectAction as the game waiting for input.
/// </summary>
public enum GameState
{
	Uninitialized,
	Intro,
	Gameplay,
	GainAbility,
	Gameover,
}

public enum GameplaySubstate
{
	Play,
	Stats,
	Gameover,
}

public enum TurnPhase
{
	Uninitialized,
	Beginning,
	PlayerIdling,
	PlayerSelectAction,
	PlayerAction,
	PlayerUpgrading,
	PlayerMovement,
	PlayerLateAction,
	EnvironmentAction,
	EnvironmentSinking,
	MonstersAction,
	MonstersMove,
	MonstersLateAction,
	Oxygen,
	OxygenMovement,
	Fire,
	Burning,
	Ending,
	TurnIsOver,
}
