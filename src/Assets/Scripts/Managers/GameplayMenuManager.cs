/*
 * Shows the stats and inventory windows together while the gameplay substate is Stats and hides
 * them for any other substate. Start fills the stats window with three blank lines and gives the
 * inventory a close line. Choosing that line publishes a move back to Play, which in turn hides
 * both windows.
 */
using System;
using PixGUI;
using UniRx;
using UnityEngine;

public class GameplayMenuManager : CommandMonoBehaviour {
	[SerializeField] private ClicklineWindow statsMenu;
	[SerializeField] private ClicklineWindow inventoryMenu;

	private void Awake() {
        this.Subscribe<GameEventArgs<GameplaySubstate>>(MetagameEvents.GameplaySubstateTransition, a => onGameplaySubstateTransition(a.Value));
		inventoryMenu.Accept = btn => onInventoryClicked(btn);
	}
	private void Start() {
		for(int i = 0; i < 3; i++) {
			statsMenu.AddLine(String.Empty, false);
		}
		inventoryMenu.AddLine("> > > Close < < <");
		statsMenu.gameObject.SetActive(false);
		inventoryMenu.gameObject.SetActive(false);
	}

	private void onGameplaySubstateTransition(GameplaySubstate substate) {
		var toggle = substate == GameplaySubstate.Stats;
		statsMenu.gameObject.SetActive(toggle);
		inventoryMenu.gameObject.SetActive(toggle);
	}
	private void onInventoryClicked(string btn) {
		// Any line whose text contains Close returns to Play; other lines do nothing.
		if(btn.Contains("Close")) {
			var substate = new GameEventArgs<GameplaySubstate>(GameplaySubstate.Play);
			MetagameEvents.GameplaySubstateTransition.Publish(substate);
		}
	}
}
