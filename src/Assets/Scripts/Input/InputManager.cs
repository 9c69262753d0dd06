/*
 * Translates GUI input events into events on the MetagameEvents bus. It subscribes to
 * GUIAndInputManager only during initialization phase 0, so that manager's Instance must already
 * be set by then. Moves become InputMove with a Dpad and holds become InputHold with a rounded
 * Point; other events are dropped.
 */
using System;
using UniRx;
using UnityEngine;

public class InputManager : CommandMonoBehaviour {

	private void Awake() {
        this.Subscribe<GameEventArgs<int>>(MetagameEvents.GameInitialization, a => onGameInitialization(a.Value));
    }

	private void onGameInitialization(int phase) {
		if(phase == 0) {
			GUIAndInputManager.Instance.InputOccuredEvent += onInputOccuredEvent;
		}
	}

	private void onInputOccuredEvent(GUIAndInputManager.Event inputEvent, object payload) {
		switch(inputEvent) {
			case GUIAndInputManager.Event.move_north: MetagameEvents.InputMove.Publish(new GameEventArgs<Dpad>(Dpad.North)); break;
			case GUIAndInputManager.Event.move_south: MetagameEvents.InputMove.Publish(new GameEventArgs<Dpad>(Dpad.South)); break;
			case GUIAndInputManager.Event.move_east: MetagameEvents.InputMove.Publish(new GameEventArgs<Dpad>(Dpad.East)); break;
			case GUIAndInputManager.Event.move_west: MetagameEvents.InputMove.Publish(new GameEventArgs<Dpad>(Dpad.West)); break;
			case GUIAndInputManager.Event.hold:
				Point pt = (Point)payload;
				// Adding one half before truncating rounds a non-negative coordinate to the
				// nearest whole number.
				pt.X = (int)(pt.X + 0.5f);
				pt.Y = (int)(pt.Y + 0.5f);
				MetagameEvents.InputHold.Publish(new GameEventArgs<Point>(pt));
				break;
		}
	}
}
