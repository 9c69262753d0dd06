/// <summary>
/// Heart pickup: raises the player's max health by one up to the game's cap, heals one point and
/// removes itself.
/// </summary>
public class PowerupHeartBrain : Brain
{
	public PowerupHeartBrain (Actor body) : base(body)
	{
	}

    public override void CollectAsPowerup()
	{
		var player = ActorManager.Instance.Player;
		// Only increase max health up to a maximum
		if (player.MaxHealth < Settings.GameplayHighestPossiblePlayerHealth) {
			player.MaxHealth++;
		}
		player.SetHealth (player.Health + 1, DamageType.Healing);
		ActorManager.Instance.KillActor (Body);
    }
}
