/*
 * Turns raw swipes, taps and holds from MonoInput into game-level Event values and hands them to
 * subscribers of InputOccuredEvent. Awake makes this object MonoInput's listener, so every gesture
 * reaches one of the three handlers. Each handler returns Ignore when its kind of input is
 * switched off or nobody is subscribed, and Consume once it has raised an event. The private
 * helpers raise tile_clicked and button events the same way, and an extension maps the move events
 * back to a Dpad.
 */
using System;
using PixGUI;
using UniRx;
using UnityEngine;

public static class ExtensionMethods {
	/// <summary>
	/// Only the four move events have a direction; any other Event throws ArgumentException.
	/// </summary>
	public static Dpad ToDPad(this GUIAndInputManager.Event evt) {
		switch(evt) {
			case GUIAndInputManager.Event.move_east: return Dpad.East;
			case GUIAndInputManager.Event.move_west: return Dpad.West;
			case GUIAndInputManager.Event.move_north: return Dpad.North;
			case GUIAndInputManager.Event.move_south: return Dpad.South;
			default: throw new ArgumentException();
		}
	}
}

public class GUIAndInputManager : MonoBehaviour, InputReceiver {
	public static GUIAndInputManager Instance;

	public MonoHealthBar healthBar;
	public MonoInput input;

	public GameObject[] bottomAnchor;
	public GameObject[] topAnchor;

	public bool SwipeAllowed = true;
	public bool ClickAllowed = true;
	public bool HoldAllowed = true;

    private MonoActionButton[] buttons;

	/// <summary>
	/// actionButtonPressedEvent converts integers to these values by position, so their order
	/// matters.
	/// </summary>
	public enum Event {
		button_rest,
		button_attack,
		button_jump,
		button_push,
		button_special,
		button_cancel,
		button_gameover,
		button_settings,
		move_north,
		move_south,
		move_east,
		move_west,
		tap,
		hold,
		tile_clicked,
	}
	/// <summary>
	/// The payload is a Point for tap, hold and tile_clicked, and null for moves and buttons.
	/// </summary>
	public delegate void InputOccured(Event inputEvent, object payload);
	public event InputOccured InputOccuredEvent;

	// --------------------------------------------------------------------
	// ---------------------------------------------
	// ---------------------
	// CARDINAL SWIPE - the default way to control the game
	public MonoInput.InputResponse CardinalSwipe(Dpad dir, float time) {
		if(!SwipeAllowed) { return MonoInput.InputResponse.Ignore; }
		if(InputOccuredEvent == null) { return MonoInput.InputResponse.Ignore; }
		// A Dpad value other than the four directions raises nothing but still returns Consume.
		switch(dir) { 
			case Dpad.East: InputOccuredEvent.Invoke(Event.move_east, null); break;
			case Dpad.North: InputOccuredEvent.Invoke(Event.move_north, null); break;
			case Dpad.South: InputOccuredEvent.Invoke(Event.move_south, null); break;
			case Dpad.West: InputOccuredEvent.Invoke(Event.move_west, null); break;
		}
		return MonoInput.InputResponse.Consume;
	}

	// ---------------------
	// TAP OR CLICK - used to identify single clicks
	public MonoInput.InputResponse TapOrClick(Point point, float time) {
		if(!ClickAllowed) { return MonoInput.InputResponse.Ignore; }
		if(InputOccuredEvent == null) { return MonoInput.InputResponse.Ignore; }
		
		InputOccuredEvent.Invoke(Event.tap, point);
		return MonoInput.InputResponse.Consume;
	}

	// ---------------------
	// HOLD - used to identify press and hold events
	public MonoInput.InputResponse Hold(Point point) {
		// Global hold should be an existing signal
		MetagameEvents.RedrawAll.Publish(GameEventArgs.Empty);

		// The redraw above is published before these checks, so it happens even when holds are
		// disabled or unheard.
		if(!HoldAllowed) { return MonoInput.InputResponse.Ignore; }
		if(InputOccuredEvent == null) { return MonoInput.InputResponse.Ignore; }

		InputOccuredEvent.Invoke(Event.hold, point);
		return MonoInput.InputResponse.Consume;
	}

	// --------------------------------------------------------------------
	// This is the internal implementation of the class

#region Initialization

	private void Awake() {
		// Setting the listener here routes every MonoInput gesture to the handlers above.
		Instance = this;
		
		// Setup all the actions
		input.Listener = this;
	}
#endregion
	

	// --------------------------------------------------------------------
	// Helper methods

	private void tileWasClickedHandler(int x, int y) {
		// Wraps the coordinates in a Point so subscribers get the same payload type as for tap and
		// hold.
		if(InputOccuredEvent != null) {
			InputOccuredEvent.Invoke(Event.tile_clicked, new Point(x, y));
		}
	}
	private void actionButtonPressedEvent(object payload) {
		// The payload must be a boxed int matching an Event value; for example 2 becomes
		// button_jump.
		Event evt = (Event)((int)payload);
		if(InputOccuredEvent != null) {
			InputOccuredEvent.Invoke(evt, null);
		}
	}
}
