/// <summary>
/// Item pickup: announces its item through PlayerAcquiresInventory, which PlayerBrain turns into an
/// inventory amount, then removes itself.
/// </summary>
public class PowerupItemBrain : Brain
{
	Item _item;

	public PowerupItemBrain (Actor body, Item item) : base(body)
	{
		_item = item;
	}

    public override void CollectAsPowerup()
	{
		MetagameEvents.PlayerAcquiresInventory.Publish (new GameEventArgs<Item> (_item));
		ActorManager.Instance.KillActor (Body);
    }
}
