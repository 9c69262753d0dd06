/*
 * Holds one subscriber ID drawn at construction; every Subscribe and Unsubscribe uses it, so
 * unsubscribing needs only the event, not the handler.
 */
using System;

public class EventSubscriber
{
	readonly int _subscriberId;
	public EventSubscriber ()
	{
		_subscriberId = GameEventHelper.GetValidSubscriberID ();
	}

	public void Subscribe<TEventArgs> (GameEvent<TEventArgs> gameEvent, Action<TEventArgs> action) where TEventArgs : GameEventArgs
	{
		gameEvent.Subscribe (_subscriberId, action);
	}

	public void Unsubscribe<TEventArgs> (GameEvent<TEventArgs> gameEvent) where TEventArgs : GameEventArgs
	{
		gameEvent.UnSubscribe (_subscriberId);
	}
}
