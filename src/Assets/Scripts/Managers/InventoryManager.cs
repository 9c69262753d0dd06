/*
 * Handles pressing an inventory item: it swaps the button panel for a cancel button, records the
 * item, announces an item selection and starts that item's use. Knife, bomb and teleport set up
 * targeting overlays around the player at item-specific ranges, while hourglass, freeze and
 * possession are used at once on the player's own cell. A cancel press publishes a selection of no
 * ability, which restores the buttons through onPlayerSelectAction.
 */
using UniRx;
using UnityEngine;

public class InventoryManager : CommandMonoBehaviour {
	public static InventoryManager Instance;

	[SerializeField] private GameObject _allButtonsAnchor;
	[SerializeField] private GameObject _buttonCancel;

	/// <summary>
	/// Set on every item press and not cleared when the selection is cancelled.
	/// </summary>
	public Item CurrentlySelectedItem = Item.None;

	private void Awake() {
		Instance = this;

        this.Subscribe<GameEventArgs<Item>>(MetagameEvents.InventoryItemWasPressed, a => onInventoryItemWasPressed(a.Value));
		this.Subscribe<GameEventArgs<string>>(MetagameEvents.InputButtonWasPressed, a => onInputButtonWasPressed(a.Value));
		this.Subscribe<GameEventArgs<Ability>>(MetagameEvents.PlayerSelectAction, a => onPlayerSelectAction(a.Value));
	}
	private void onPlayerSelectAction(Ability action) {
		// Only the none selection restores the buttons; choosing a real action leaves the panel as
		// it is.
		if(action == Ability.none) {
			_allButtonsAnchor.SetActive(true);
			_buttonCancel.SetActive(false);
		}
	}

	private void onInventoryItemWasPressed(Item item) {
		_allButtonsAnchor.SetActive(false);
		_buttonCancel.SetActive(true);

		CurrentlySelectedItem = item;
		// Published before the switch, so listeners see the item selection before any targets are
		// laid out.
		MetagameEvents.PlayerSelectAction.Publish(new GameEventArgs<Ability>(Ability.item));
		ActorManager.Instance.Player.AwaitingAction = Ability.item;

		switch(item) {
			case Item.Knife: doKnife(); break;
			case Item.Hourglass: doHourglass(); break;
			case Item.Bomb: doBomb(); break;
			case Item.Teleport: doTeleport(); break;
			case Item.Freeze: doFreeze(); break;
			case Item.Possession: doPossession(); break;
			default: Log.Error("Do not recognize item {0}", item); break;
		}
	}
	private void onInputButtonWasPressed(string payload) {
		if(payload == "cancel") {
			MetagameEvents.PlayerSelectAction.Publish(new GameEventArgs<Ability>(Ability.none));
		}
	}

	private void doKnife() {
		Actor player = ActorManager.Instance.Player;
		// The upgrade raises only the maximum range by ItemKnifeRangeUpgradeIncrease; the minimum
		// range stays the same.
		int range = player.Abilities.HasAbility(Ability.upgrade_knife_further) ? 
			Settings.ItemKnifeMaxRange + Settings.ItemKnifeRangeUpgradeIncrease :
			Settings.ItemKnifeMaxRange;
		TargettingOverlayHelper.SetupRangedTargets(
			player.X, 
			player.Y,
			Settings.ItemKnifeMinRange, 
			range);
	}
	private void doHourglass() {
		Actor player = ActorManager.Instance.Player;
		ItemExecutor.UseItem(new Point(player.X, player.Y), Item.Hourglass);
	}
	private void doBomb() {
		Actor player = ActorManager.Instance.Player;
		// The bomb upgrade adds a flat 2.0 to the range, so a base of 3 becomes 5.
		float range = player.Abilities.HasAbility(Ability.upgrade_bomb_further) ?
			Settings.ItemBombMaxRange + 2.0f :
			Settings.ItemBombMaxRange;
		TargettingOverlayHelper.SetupBombTargets(
			player.X, 
			player.Y, 
			range);
	}
	private void doTeleport() {
		Actor player = ActorManager.Instance.Player;
		TargettingOverlayHelper.SetupTeleportTargets(
			player.X, 
			player.Y,
			Settings.ItemTeleportMaxRange);
	}
	private void doFreeze() {
		Actor player = ActorManager.Instance.Player;
		ItemExecutor.UseItem(new Point(player.X, player.Y), Item.Freeze);
	}
	private void doPossession() {
		Actor player = ActorManager.Instance.Player;
		ItemExecutor.UseItem(new Point(player.X, player.Y), Item.Possession);
	}
}
