/// <summary>
/// Enumerations for an actor's cause of death, how it was moved, its special state and its
/// animation.
/// </summary>
public enum DeathType
{
	Damage,
	Actor,
	BashingIntoWall,
	Drowning,
	EndOfWorld,
	Telefragged,
}

public enum MovementType
{
	Placement,
	Walking,
	Airflow,
}

public enum ActorSpecialState
{
	None,
	Stunned,
}

public enum ActorAnimation
{
	Idle,
	TakeDamage,
	Death,
	AttackNorth,
	AttackSouth,
	AttackEast,
	AttackWest,
}
