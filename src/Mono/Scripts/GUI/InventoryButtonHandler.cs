/*
 * Keeps the six item buttons on the toolbar in step with the player's inventory and turns button
 * presses into inventory events. Awake subscribes to two events: acquiring an item shows that
 * item's button at once, and each Beginning turn phase shows or hides every button from the
 * player's current item counts. Start hides all six first, so a button appears only after one of
 * those events. A press arrives as a string, is matched against item names and is published again
 * as InventoryItemWasPressed.
 */
using UnityEngine;

/// <summary>
/// Handles OnPress and OnClick for buttons in the toolbar,
/// and enabling the buttons based on current inventory.
/// This is 100% layout-specific, so you'll need to replace this
/// if you change the buttons around.
/// </summary>
public class InventoryButtonHandler : CommandMonoBehaviour {

	public GameObject _buttonKnife;
	public GameObject _buttonHourglass;
	public GameObject _buttonBomb;
	public GameObject _buttonTeleport;
	public GameObject _buttonFreeze;
	public GameObject _buttonPossession;

	void Awake() {
		Subscribe<GameEventArgs<Item>>(MetagameEvents.PlayerAcquiresInventory, a => onPlayerAcquiresInventory(a.Value));
		Subscribe<GameEventArgs<TurnPhase>>(MetagameEvents.NextTurnPhase, a => onNextTurnPhase(a.Value));
	}

	// Use this for initialization
	void Start () {
		_buttonKnife.SetActive(false);
		_buttonHourglass.SetActive(false);
		_buttonBomb.SetActive(false);
		_buttonTeleport.SetActive(false);
		_buttonFreeze.SetActive(false);
		_buttonPossession.SetActive(false);
	}

	/// <summary>
	/// Every phase other than Beginning is ignored, so the full visibility rebuild runs once per
	/// turn.
	/// </summary>
	void onNextTurnPhase(TurnPhase phase) {
		if (phase == TurnPhase.Beginning) {
			calcButtonVisibility();
		}
	}

	/// <summary>
	/// buttonString must equal an item's ToString() name exactly; any other string, including null
	/// or empty, matches no branch and falls back to Knife, the starting value.
	/// </summary>
	public void OnButtonWasPressed(string buttonString) {
		Item item = Item.Knife;
		if (buttonString == Item.Knife.ToString()) {
			item = Item.Knife;
		}
		if (buttonString == Item.Hourglass.ToString()) {
			item = Item.Hourglass;
		}
		if (buttonString == Item.Bomb.ToString()) {
			item = Item.Bomb;
		}
		if (buttonString == Item.Teleport.ToString()) {
			item = Item.Teleport;
		}
		if (buttonString == Item.Freeze.ToString()) {
			item = Item.Freeze;
		}
		if (buttonString == Item.Possession.ToString()) {
			item = Item.Possession;
		}

		MetagameEvents.InventoryItemWasPressed.Publish(new GameEventArgs<Item>(item));
	}

	/// <summary>
	/// This only ever turns a button on, and an item with no case leaves all buttons unchanged. A
	/// button whose item is used up stays shown until the next Beginning phase rebuilds visibility.
	/// </summary>
	void onPlayerAcquiresInventory(Item item) {
		switch(item) {
			case Item.Knife: _buttonKnife.SetActive(true); break;
			case Item.Hourglass: _buttonHourglass.SetActive(true); break;
			case Item.Bomb: _buttonBomb.SetActive(true); break;
			case Item.Teleport: _buttonTeleport.SetActive(true); break;
			case Item.Freeze: _buttonFreeze.SetActive(true); break;
			case Item.Possession: _buttonPossession.SetActive(true); break;
		}
	}

	/// <summary>
	/// A button is shown when its count is above zero, so a count of 0 hides it. The player is read
	/// from ActorManager on each call.
	/// </summary>
	void calcButtonVisibility() {
		Actor player = ActorManager.Instance.Player;

		_buttonKnife.SetActive(player.GetInventoryCountFor(Item.Knife) > 0);
		_buttonHourglass.SetActive(player.GetInventoryCountFor(Item.Hourglass) > 0);
		_buttonBomb.SetActive(player.GetInventoryCountFor(Item.Bomb) > 0);
		_buttonTeleport.SetActive(player.GetInventoryCountFor(Item.Teleport) > 0);
		_buttonFreeze.SetActive(player.GetInventoryCountFor(Item.Freeze) > 0);
		_buttonPossession.SetActive(player.GetInventoryCountFor(Item.Possession) > 0);
	}

}
